using System;
using System.Linq;
using System.Reflection;
using Xunit;

namespace Tests.Gis
{
    public class ShapeCommandQgisSlopeAndRendererTests
    {
        static readonly Assembly kernel = typeof(LorlaRel.RENNORIX.__Global).Assembly;
        const BindingFlags any = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static;

        [Fact]
        public void CommentBetweenRecordsKeepsItsNewlineWhenCompactedAndFormatted()
        {
            Type parserType = kernel.GetType("Internal.ShapeCommandParser", true);
            object parser = Activator.CreateInstance(parserType, true);
            // Compact shortens MOVE to M. The comment after the semicolon must keep its newline.
            string compact = (string)parserType.GetMethod("Compact").Invoke(parser, new object[] { "GOTO(1);note\nMOVE(1,2)" });
            Assert.Equal(";note\nM(1,2)", compact.Substring(compact.IndexOf(';')));
            // Reset clears parser state so nothing from Compact affects Format.
            parserType.GetMethod("Reset").Invoke(parser, null);
            string formatted = (string)parserType.GetMethod("Format").Invoke(parser, new object[] { "G(1);note\nM(1,2)" });
            // Format expands M back to MOVE and ends records with CRLF, while the comment keeps
            // its own \n.
            Assert.Equal(";note\nMOVE(1,2)\r\n", formatted.Substring(formatted.IndexOf(';')));
        }

        [Fact]
        public void QgisLineStyleSetsTheLinePenStyle()
        {
            var doc = new LorlaRel.XML.DRAROVEL_XMLDocument();
            doc.LoadFromXML("<symbol name=\"0\" type=\"line\" alpha=\"1\"><layer><prop k=\"line_style\" v=\"dash\"/></layer></symbol>");
            var symbol = new LorlaRel.RENNORIX.T_symbol();
            // The public T_symbol and the internal QgisSymbol must both map line_style dash to the
            // same pen style.
            symbol.readXML(doc.DocumentElement);
            Assert.Equal(LorlaRel.RENNORIX.DRAROVEL_PenStyle.Dash, symbol.Style);
            Type qgisType = kernel.GetType("Internal.QgisSymbol", true);
            object qgis = Activator.CreateInstance(qgisType, true);
            qgisType.GetMethod("Parse").Invoke(qgis, new object[] { doc.DocumentElement });
            Assert.Equal(LorlaRel.RENNORIX.DRAROVEL_PenStyle.Dash, qgisType.GetProperty("Style").GetValue(qgis));
        }

        [Fact]
        public void PercentSlopeIsRiseOverRun()
        {
            Type genType = kernel.GetType("Internal.SlopeMapGeneratorCpu", true);
            Type stateType = genType.GetNestedType("SlopeMapState", any);
            // grid is a factory, so src and dst get separate arrays and writing the output cannot
            // alter the input.
            Func<float[][]> grid = () => new[] { new float[] { 0, 2, 4 }, new float[] { 0, 2, 4 }, new float[] { 0, 2, 4 } };
            var src = new LorlaRel.RENNORIX.DRAROVEL_LayerPixelLock();
            var dst = new LorlaRel.RENNORIX.DRAROVEL_LayerPixelLock();
            FieldInfo grd = typeof(LorlaRel.RENNORIX.DRAROVEL_LayerPixelLock).GetField("grd", any);
            grd.SetValue(src, grid());
            grd.SetValue(dst, grid());
            object state = Activator.CreateInstance(stateType);
            stateType.GetField("_srcLock").SetValue(state, src);
            stateType.GetField("_dstLock").SetValue(state, dst);
            stateType.GetField("_srcNoData").SetValue(state, -9999f);
            stateType.GetField("window").SetValue(state, new double[8]);
            stateType.GetField("_pxSizeX").SetValue(state, 1.0);
            stateType.GetField("_pxSizeY").SetValue(state, 1.0);
            stateType.GetField("owner").SetValue(state, Activator.CreateInstance(genType, true));
            // Only cell (1,1) is computed. A rise of 2 per 1-unit pixel in x and none in y gives
            // 2/1 = 200 percent.
            genType.GetMethod("slopemap_compute", any).Invoke(null, new object[] { state, 1, 1 });
            Assert.Equal(200f, dst.Grid[1][1], 3);
        }

        [Fact]
        public void TrianglesAreSortedPastAnUnusedMaterial()
        {
            Type bufferType = kernel.GetType("Internal.Renderer3DVertexBuffer", true);
            // The constructor is taken without naming its parameter types. Only the first three
            // arguments are set, and the rest stay null.
            ConstructorInfo ctor = bufferType.GetConstructors().Single();
            object[] args = new object[7];
            args[0] = 5u;
            args[1] = 0u;
            args[2] = Enum.ToObject(ctor.GetParameters()[2].ParameterType, 82);
            object buffer = ctor.Invoke(args);
            FieldInfo groups = bufferType.GetField("groups", any);
            // Color index 1 has no triangles. The sort must still place 2 and 3 after 0.
            groups.SetValue(buffer, new[] { 3, 2, 0, 3, 2 });
            bufferType.GetMethod("sortByColorIndexExtremly").Invoke(buffer, new object[] { 4 });
            Assert.Equal(new[] { 0, 2, 2, 3, 3 }, (int[])groups.GetValue(buffer));
        }
    }
}
