using System;
using System.Globalization;
using System.Reflection;
using System.Windows.Forms;
using C1.Win.Ribbon;
using Xunit;

namespace Tests.ControlBase
{
    public class RibbonEditItemTests
    {
        // Text typed into a text box item's edit box becomes the item's text when Enter is pressed.
        [Fact]
        public void TextBoxTakesTypedTextOnEnter()
        {
            var item = new RibbonTextBox();
            object element = typeof(RibbonItem).GetProperty("XRibbonElement", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(item);
            var box = (TextBox)element.GetType().GetProperty("EditTextBox", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(element);
            box.Text = "typed";
            typeof(TextBox).GetMethod("OnKeyPress", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(box, new object[] { new KeyPressEventArgs('\r') });
            Assert.Equal("typed", item.Text);
        }

        // A number typed into a numeric box is read and kept inside the box's range; text that is no number leaves the value.
        [Fact]
        public void NumericBoxReadsTypedNumberIntoItsRange()
        {
            var box = new RibbonNumericBox { Maximum = 50 };
            box.Text = 75.ToString(CultureInfo.CurrentCulture);
            Assert.Equal(50m, box.Value);
            box.Text = "abc";
            Assert.Equal(50m, box.Value);
        }

        // Digits typed into a time picker's fields on a ribbon group become its value on Enter.
        [Fact]
        public void TimePickerOnARibbonTakesTheTypedTime()
        {
            var group = new RibbonGroup { Text = "Time" };
            var picker = new RibbonTimePicker { Format = "HH:mm", Value = new TimeSpan(1, 2, 0) };
            group.Items.Add(picker);
            int changes = 0;
            picker.ValueChanged += (o, e) => changes++;
            object element = typeof(RibbonItem).GetProperty("XRibbonElement", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(picker);
            var box = (TextBox)element.GetType().GetProperty("TextBox", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(element);
            Assert.Equal("01:02", box.Text);
            foreach (char c in "1430")
                typeof(TextBox).GetMethod("OnKeyPress", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(box, new object[] { new KeyPressEventArgs(c) });
            Assert.Equal(new TimeSpan(1, 2, 0), picker.Value);
            typeof(TextBox).GetMethod("OnKeyDown", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(box, new object[] { new KeyEventArgs(Keys.Return) });
            Assert.Equal(new TimeSpan(14, 30, 0), picker.Value);
            Assert.Equal("14:30", box.Text);
            Assert.Equal(1, changes);
        }

        // A progress bar keeps its value between its minimum and maximum, also when the range shrinks.
        [Fact]
        public void ProgressBarClampsItsValue()
        {
            var bar = new RibbonProgressBar { Value = 150 };
            Assert.Equal(100, bar.Value);
            bar.Maximum = 40;
            Assert.Equal(40, bar.Value);
        }
    }
}
