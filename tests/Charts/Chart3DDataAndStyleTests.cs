using System.ComponentModel;
using System.Drawing;
using System.IO;
using C1.Win.C1Chart3D;
using Xunit;

namespace Tests.Charts
{
    public class Chart3DDataAndStyleTests
    {
        [Fact]
        public void PointDataFileKeepsItsHoleValue()
        {
            string file = Path.GetTempFileName();
            try
            {
                // One series of two points; the second has the hole value -5 as its Z.
                File.WriteAllText(file, "POINT 1\n-5\n2 0 0 1 1 1 -5\n");
                using (var chart = new C1Chart3D())
                {
                    chart.ChartGroups[0].ChartData.LoadDataFromFile(file, DataFormatEnum.Chart7);
                    Assert.Equal(-5.0, chart.ChartGroups[0].ChartData.Set.Hole);
                }
            }
            finally
            {
                File.Delete(file);
            }
        }

        [Fact]
        public void PointTextConvertsBackToThePoint()
        {
            var text = new Chart3DPoint(1.5, -2, 3).ToString();
            var point = (Chart3DPoint)TypeDescriptor.GetConverter(typeof(Chart3DPoint)).ConvertFromInvariantString(text);
            Assert.Equal(new[] { 1.5, -2, 3 }, new[] { point.X, point.Y, point.Z });
        }

        [Fact]
        public void GrownIrregularGridKeepsPositiveGaps()
        {
            var ds = new Chart3DDataSetIrGrid(new double[] { 1, 3, 7 }, new double[] { 0, 1 }, new double[3, 2]);
            ds.ColumnCount = 5;
            ds.RowCount = 3;
            Assert.Equal(new double[] { 0, 2, 4, 4, 4 }, ds.ColumnDeltaArray);
            Assert.Equal(new double[] { 0, 1, 1 }, ds.RowDeltaArray);
        }

        [Fact]
        public void ReselectedColorSetReplacesEditedColours()
        {
            using (var chart = new C1Chart3D())
            {
                var styles = chart.ChartGroups.ContourStyles;
                styles.ColorSet = ColorSetEnum.Rainbow;
                styles.Colors.Add(Color.Black);
                styles.ColorSet = ColorSetEnum.Rainbow;
                Assert.Equal(7, styles.Colors.Count);
            }
        }

        [Fact]
        public void SingleColourPaletteReadsAsCustom()
        {
            using (var chart = new C1Chart3D())
            {
                var styles = chart.ChartGroups.ContourStyles;
                styles.ColorSet = ColorSetEnum.Rainbow;
                styles.Colors.Clear();
                styles.Colors.Add(Color.Red);
                Assert.Equal(ColorSetEnum.Custom, styles.ColorSet);
            }
        }
    }
}
