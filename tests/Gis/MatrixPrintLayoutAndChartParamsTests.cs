using System;
using System.Drawing;
using System.Linq;
using System.Reflection;
using LorlaRel.RENNORIX;
using Xunit;

namespace Tests.Gis
{
    public class MatrixPrintLayoutAndChartParamsTests
    {
        /// <summary>
        /// Rows are cloned so the expected arrays stay apart from the ones handed to the matrix.
        /// </summary>
        static double[][] Copy(double[][] rows) => rows.Select(r => (double[])r.Clone()).ToArray();

        static double[][] Elements(DRAROVEL_SquareMatrix m) =>
            Enumerable.Range(0, m.Dimension).Select(i => Enumerable.Range(0, m.Dimension).Select(j => m[i, j]).ToArray()).ToArray();

        /// <summary>
        /// By the first row, the first matrix gives −2·(3·2 − 1·1) + 1·(3·1 − 0·1) = −7. The second
        /// gives −1·(1·0 − 1·2) = 2.
        /// </summary>
        public static TheoryData<double[][], double> ZeroDiagonals => new TheoryData<double[][], double>
        {
            // Zeros on the first two diagonal places.
            { new[] { new double[] { 0, 2, 1 }, new double[] { 3, 0, 1 }, new double[] { 1, 1, 2 } }, -7 },
            // Two row exchanges that share a row.
            { new[] { new double[] { 0, 1, 0 }, new double[] { 1, 1, 1 }, new double[] { 2, 0, 0 } }, 2 },
        };

        [Theory]
        [MemberData(nameof(ZeroDiagonals))]
        public void DeterminantWithZeroDiagonalIsRightAndLeavesTheMatrix(double[][] rows, double det)
        {
            var m = new DRAROVEL_SquareMatrix(Copy(rows));
            Assert.Equal(det, m.Determinant(), 9);
            // Row exchanges made while pivoting must not be left in the stored elements.
            Assert.Equal(rows, Elements(m));
        }

        [Fact]
        public void SolveWithZeroDiagonalLeavesTheMatrix()
        {
            var m = new DRAROVEL_SquareMatrix(new[] { new double[] { 0, 1 }, new double[] { 2, 3 } });
            // The first row gives y = 1, then 2x + 3 = 8 gives x = 2.5. The zero at [0,0] calls
            // for a row exchange.
            Assert.Equal(new[] { 2.5, 1 }, m.Solve(new double[] { 1, 8 }));
            // Solving again must give the same answer, which fails if the first solve left the
            // rows exchanged or reduced.
            Assert.Equal(new[] { 2.5, 1 }, m.Solve(new double[] { 1, 8 }));
        }

        [Fact]
        public void CofactorOfATwoByTwoMatrixIsTheOtherElement()
        {
            var m = new DRAROVEL_SquareMatrix(new[] { new double[] { 1, 2 }, new double[] { 3, 4 } });
            // Each cofactor is (−1)^(i+j) times the element outside row i and column j: 4, −3, −2,
            // 1.
            Assert.Equal(new[] { 4.0, -3, -2, 1 }, new[] { m.Cofactor(0, 0), m.Cofactor(0, 1), m.Cofactor(1, 0), m.Cofactor(1, 1) });
        }

        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void DraggedEdgeAnchoredToThePageBorderKeepsItsDistance(bool top)
        {
            // The printable area starts 50 px right of and 40 px below the page corner; the edge is
            // dropped 120 px (left) or 100 px (top) into the area.
            DRAROVEL_PrintLayoutLocation loc = DRAROVEL_PrintLayoutLocation.CreateDefault();
            loc.Left = new DRAROVEL_PrintLayoutPosition(0, DRAROVEL_PrintLayoutUnits.uPx, DRAROVEL_PrintLayoutAnchor.aLeftBorder);
            loc.Top = new DRAROVEL_PrintLayoutPosition(0, DRAROVEL_PrintLayoutUnits.uPx, DRAROVEL_PrintLayoutAnchor.aTopBorder);
            loc.UpdateRectangle(Rectangle.FromLTRB(120, 100, 300, 200), !top, top, false, false,
                DRAROVEL_PrintLayoutSnap.CreateDefault(), Rectangle.FromLTRB(50, 40, 750, 1060), 800, 1100, 96);
            // Border-anchored values count from the page edge, so the printable offset is added:
            // 120 + 50 = 170 and 100 + 40 = 140.
            Assert.Equal(top ? 140 : 170, top ? loc.Top.Value : loc.Left.Value);
        }

        [Fact]
        public void TenChartColorsKeepTheNineSlots()
        {
            var chart = new DRAROVEL_ParamsChart();
            chart.Colors = string.Join(",", Enumerable.Repeat("1:2:3:255", 10));
            // Ten colors are given but only nine slots are kept, so the tenth is dropped rather
            // than growing the array.
            Assert.Equal(9, chart.ColorsInternal.Length);
        }

        [Fact]
        public void ColorsSetOnACopyLeaveTheSourceChart()
        {
            var chart = new DRAROVEL_ParamsChart();
            string colors = chart.Colors;
            var copy = new DRAROVEL_ParamsChart();
            // Assign must not share the color storage. Setting Colors on the copy must leave the
            // source string unchanged.
            copy.Assign(chart);
            copy.Colors = "1:2:3:255";
            Assert.Equal(colors, chart.Colors);
        }

        [Fact]
        public void GreatCircleFootPointLiesOnTheNearestPlace()
        {
            // Segment from 20°E 0°N to 30°E 2°N, test point 25°E 3°N; inputs are in radians.
            Func<double, double> rad = d => d * Math.PI / 180;
            var arc = new DRAROVEL_ShapeArc(null, null, false, -1, null, DRAROVEL_DimensionType.XY);
            MethodInfo foot = typeof(DRAROVEL_Shape).GetMethod("distanceToGreatCircleSegment", BindingFlags.Instance | BindingFlags.NonPublic);
            // The last argument is an out parameter. Invoke writes it back into args, which is why
            // args[4] is read afterwards.
            object[] args = { __Global.GisPoint(rad(25), rad(3)), __Global.GisPoint(rad(20), rad(0)), __Global.GisPoint(rad(30), rad(2)), true, null };
            foot.Invoke(arc, args);
            var nearest = (DRAROVEL_Point)args[4];
            // The result is converted back to degrees and compared to 4 decimal places.
            Assert.Equal(25.38458, nearest.X * 180 / Math.PI, 4);
            Assert.Equal(1.08112, nearest.Y * 180 / Math.PI, 4);
        }
    }
}
