using System;
using System.Data;
using System.Drawing;
using System.Globalization;
using System.Threading;
using C1.Win.GaldaTia;
using C1.Win.GaldaTia.Util;
using Xunit;

namespace Tests.Grids
{
    public class GaldaTiaFilterAndStyleTests
    {
        // A star in the typed text is matched as a star, not taken as a wildcard the filter
        // engine rejects.
        [Fact]
        public void ContainsConditionMatchesAWildcardCharacterLiterally()
        {
            var table = new DataTable();
            table.Columns.Add("Name");
            table.Rows.Add("xa*by");
            table.Rows.Add("ab");
            var condition = new Condition(null) { Operator = ConditionOperator.Contains, Parameter = "a*b", ParameterText = "a*b" };

            // The built expression goes straight to DataTable.Select, so it must be valid
            // DataColumn expression syntax.
            DataRow[] rows = table.Select(condition.BuildExpression("Name", typeof(string), ""));

            Assert.Single(rows);
            Assert.Equal("xa*by", rows[0]["Name"]);
        }

        [Fact]
        public void MediumTimeSeparatesHoursAndMinutesWithAColon()
        {
            CultureInfo saved = Thread.CurrentThread.CurrentCulture;
            // The invariant culture fixes the separator and the AM/PM designators. The finally
            // block restores the culture.
            Thread.CurrentThread.CurrentCulture = CultureInfo.InvariantCulture;
            try
            {
                // 14:30 in 12-hour form with a leading zero is 02:30 PM.
                Assert.Equal("02:30 PM", NumberFormat.FormatValue(new DateTime(2020, 1, 1, 14, 30, 0), "Medium Time", null));
            }
            finally
            {
                Thread.CurrentThread.CurrentCulture = saved;
            }
        }

        // A collection not yet attached to a grid removes a style without failing half way.
        [Fact]
        public void StyleCollectionWithoutAGridRemovesAStyle()
        {
            var styles = new GridStyleCollection();
            var style = new Style();
            styles.Add(style);

            styles.RemoveAt(0);

            Assert.Empty(styles);
            // Looking up the removed style by name gives null rather than throwing.
            Assert.Null(styles[style.Name]);
        }

        [Fact]
        public void ResetTurnsTheConditionsOfAnEditedStyleBackOn()
        {
            var style = new Style();
            style.BackColor = Color.Red;

            // After a property has been set, Reset must leave conditions enabled.
            style.Reset();

            Assert.True(style.ConditionsEnabled);
        }
    }
}
