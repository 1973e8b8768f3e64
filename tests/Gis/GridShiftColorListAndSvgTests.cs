using System;
using System.Reflection;
using LorlaRel.RENNORIX;
using Xunit;

namespace Tests.Gis
{
    public class GridShiftColorListAndSvgTests
    {
        static readonly Assembly kernel = typeof(LorlaRel.RENNORIX.__Global).Assembly;
        const BindingFlags all = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

        [Fact]
        public void APointOnTheTopRowAndLastColumnOfAGridShiftTakesTheCornerShift()
        {
            Type gridType = kernel.GetType("Internal.T_GridShiftGsb", true);
            object grid = Activator.CreateInstance(gridType, new object[] { null });
            gridType.GetField("ColumnCount", all).SetValue(grid, 2);
            gridType.GetField("RowCount", all).SetValue(grid, 2);
            gridType.GetField("CellWidth", all).SetValue(grid, 1.0);
            gridType.GetField("CellHeight", all).SetValue(grid, 1.0);
            gridType.GetField("Extent", all).SetValue(grid, __Global.GisExtent(0, 0, 1, 1));
            gridType.GetField("Shifts", all).SetValue(grid, new[] {
                new DRAROVEL_Point(0, 0), new DRAROVEL_Point(0, 0), new DRAROVEL_Point(0, 0), new DRAROVEL_Point(0.5, 0.25) });

            var args = new object[] { new DRAROVEL_Point3D { X = 1, Y = 1 } };
            gridType.GetMethod("Transform").Invoke(grid, args);
            Assert.Equal(1.5, ((DRAROVEL_Point3D)args[0]).X, 9);
            Assert.Equal(1.25, ((DRAROVEL_Point3D)args[0]).Y, 9);

            args = new object[] { new DRAROVEL_Point3D { X = 1.5, Y = 1.25 }, new DRAROVEL_Point3D { X = 1, Y = 1 } };
            gridType.GetMethod("Inverse").Invoke(grid, args);
            Assert.Equal(1.0, ((DRAROVEL_Point3D)args[1]).X, 9);
            Assert.Equal(1.0, ((DRAROVEL_Point3D)args[1]).Y, 9);
        }

        [Fact]
        public void AOneCharacterColourListEntryIsParsed()
        {
            Type parserType = kernel.GetType("Internal.ColorListParser", true);
            object parser = Activator.CreateInstance(parserType, "5,BGR");
            var color = (DRAROVEL_Color)parserType.GetMethod("GetColor").Invoke(parser, new object[] { 0 });
            Assert.Equal(__Global.ParamColor("5", DRAROVEL_Color.Black).ARGB, color.ARGB);
        }

        [Fact]
        public void AnSvgTranslateWithOneValueLeavesTheVerticalOffsetAtZero()
        {
            Type svgType = kernel.GetType("Internal.LT2", true);
            object svg = Activator.CreateInstance(svgType);
            svgType.GetMethod("OpenGroup").Invoke(svg, null);
            svgType.GetMethod("ApplyTransform").Invoke(svg, new object[] { "translate(5)" });
            object stack = svgType.GetField("StyleStack", all).GetValue(svg);
            object top = stack.GetType().GetMethod("Peek").Invoke(stack, null);
            var matrix = (double[])top.GetType().GetField("CDHo", all).GetValue(top);
            Assert.Equal(5.0, matrix[4]);
            Assert.Equal(0.0, matrix[5]);
        }
    }
}
