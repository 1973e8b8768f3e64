using System;
using System.Data;
using System.Windows.Forms;
using C1.Chart;
using C1.Win.Chart;
using C1.Win.Chart.Interaction;
using Xunit;

namespace Tests.Grids
{
    public class FlexChartDataAndBehaviorTests
    {
        public class Item
        {
            public TimeSpan Span { get; set; }
            public double? Amount { get; set; }
        }

        class CountingBehavior : IBehavior
        {
            public int Detached;
            public FlexChart Chart { get; set; }
            public void OnAttach() { }
            public void OnDetach() { Detached++; }
        }

        // A max-y trend line is the horizontal line at the largest y across the x range.
        [Fact]
        public void MaxYTrendLineIsAHorizontalLineAtTheLargestY()
        {
            var calc = new TrendLineCalculator { FitType = FitType.MaxY };

            Assert.True(calc.Calculate(new double[] { 0, 1, 2, 3 }, new double[] { 1, 7, 5, 3 }));

            Assert.Equal(new double[] { 0, 3 }, calc.XVals);
            Assert.Equal(new double[] { 7, 7 }, calc.YVals);
        }

        // Clearing the behaviors detaches each of them from the chart.
        [Fact]
        public void ClearingTheBehaviorsDetachesThem()
        {
            using (var chart = new FlexChart())
            {
                var behavior = new CountingBehavior();
                chart.Behaviors.Add(behavior);

                chart.Behaviors.Clear();

                Assert.Equal(1, behavior.Detached);
                Assert.Null(behavior.Chart);
            }
        }

        // A large collection is read through compiled getters: a property with no number in it
        // reads as NaN, and a nullable number gives its value.
        [Fact]
        public void LargeCollectionReadsStructAndNullableValues()
        {
            var item = new Item { Span = TimeSpan.FromHours(1), Amount = 2.5 };

            Assert.True(double.IsNaN(new DataSeriesReader(2000, "Span").GetValue(item)));
            Assert.Equal(2.5, new DataSeriesReader(2000, "Amount").GetValue(item));
        }

        // A row added to a bound data table shows up in the pie's values.
        [Fact]
        public void PieBoundToADataTableTakesAnAddedRow()
        {
            var table = new DataTable();
            table.Columns.Add("V", typeof(double));
            table.Rows.Add(1.0);
            table.Rows.Add(2.0);
            using (var pie = new FlexPie { Binding = "V" })
            {
                pie.BindingContext = new BindingContext();
                pie.DataSource = table;
                Assert.Equal(new double[] { 1, 2 }, ((IPieChart)pie).GetValues());

                table.Rows.Add(3.0);

                Assert.Equal(new double[] { 1, 2, 3 }, ((IPieChart)pie).GetValues());
            }
        }
    }
}
