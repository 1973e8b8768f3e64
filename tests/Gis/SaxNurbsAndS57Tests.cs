using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Text;
using LorlaRel.RENNORIX;
using LorlaRel.RTL;
using Xunit;

namespace Tests.Gis
{
    public class SaxNurbsAndS57Tests
    {
        static readonly Assembly kernel = typeof(LorlaRel.RENNORIX.__Global).Assembly;

        /// <summary>
        /// Records each closing qname in the order the parser reports them.
        /// </summary>
        class EndCollector : LorlaRel.XML.DRAROVEL_SAXContentHandler
        {
            public readonly List<string> Ends = new List<string>();

            public override void EndElement(string _uri, string _lname, string _qname)
            {
                base.EndElement(_uri, _lname, _qname);
                Ends.Add(_qname);
            }
        }

        [Fact]
        public void AMismatchedEndTagLeavesTheOuterElementsOpen()
        {
            var handler = new EndCollector();
            // </b> arrives while c is still open. Neither c nor b may be reported as closed, but a
            // and x still close in order.
            handler.LoadFromStream(new MemoryStream(Encoding.ASCII.GetBytes("<x><a><b><c></b></a></x>")));
            Assert.Equal(new[] { "a", "x" }, handler.Ends);
        }

        [Fact]
        public void NurbsCurvesEvaluatePastTheirEnd()
        {
            var points = new[] { new DRAROVEL_Point3D(), new DRAROVEL_Point3D(), new DRAROVEL_Point3D(), new DRAROVEL_Point3D() };
            for (int i = 0; i < points.Length; i++)
                points[i].X = i;
            // The array and list evaluators get the same four points on the x axis, and neither
            // PointAt call may throw at 1.25.
            object array = Activator.CreateInstance(kernel.GetType("Internal.NurbsArrayEvaluator", true), true);
            array.GetType().GetMethod("Prepare").Invoke(array, new object[] { 2, points, null, null });
            array.GetType().GetMethod("PointAt").Invoke(array, new object[] { 1.25 });
            object list = Activator.CreateInstance(kernel.GetType("Internal.NurbsListEvaluator", true), true);
            list.GetType().GetMethod("Prepare").Invoke(list, new object[] { 2, new TList<DRAROVEL_Point3D>(points), null, null });
            list.GetType().GetMethod("PointAt").Invoke(list, new object[] { 1.25 });
        }

        [Fact]
        public void AnS57CellWithoutFeaturesSortsItsEmptyList()
        {
            object reader = Activator.CreateInstance(kernel.GetType("LorlaRel.RENNORIX.T_S57Reader", true), "", null);
            // On a reader with no features this call must not throw; the test has no assert beyond
            // that.
            reader.GetType().GetMethod("cpz").Invoke(reader, new object[] { 0, -1 });
        }
    }
}
