using System;
using C1.Win.BrataRel;
using Xunit;

namespace Tests.ControlBase
{
    [Collection("ControlBase WinForms")]
    public class BrataRelPanelTests
    {
        // The components stand outside the check. Typed text is read as a number kept in range.
        [Fact]
        public void NumericBoxReadsTypedTextWithinItsRange()
        {
            var box = new InputNumericBox { Minimum = 0, Maximum = 10 };
            box.Text = "25";
            Assert.Equal(10m, box.Value);
            box.Text = 7.5m.ToString(System.Globalization.CultureInfo.CurrentCulture);
            Assert.Equal(7.5m, box.Value);
            box.Text = "-3";
            Assert.Equal(0m, box.Value);
        }

        // The time picker's element keeps the time of day only and reports the set value as not empty.
        [Fact]
        public void TimePickerKeepsTheTimeOfDay()
        {
            var picker = new InputTimePicker();
            picker.Value = new DateTime(2020, 5, 3, 14, 30, 0);
            Assert.Equal(new DateTime(1, 1, 1, 14, 30, 0), picker.Value);
            Assert.False(picker.ValueIsNull);
        }
    }
}
