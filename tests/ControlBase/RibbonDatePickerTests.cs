using System;
using System.Reflection;
using System.Windows.Forms;
using C1.Win.Ribbon;
using Xunit;

namespace Tests.ControlBase
{
    [Collection("ControlBase WinForms")]
    public class RibbonDatePickerTests
    {
        // The picker's edit box shows the date in the picker's format; a null value shows nothing.
        [Fact]
        public void TheEditBoxShowsTheDateInTheFormat()
        {
            var picker = new RibbonDatePicker { Format = "yyyy-MM-dd", Value = new DateTime(2024, 3, 5) };
            // Neither the element nor its edit box is public, so both are reached by name through
            // reflection. A rename fails this test at run time, not at compile time.
            object element = typeof(RibbonItem).GetProperty("XRibbonElement", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(picker);
            TextBox box = (TextBox)element.GetType().GetProperty("EditBox", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(element);
            Assert.Equal("2024-03-05", box.Text);
            picker.Value = new DateTime(2025, 12, 31);
            Assert.Equal("2025-12-31", box.Text);
            // Setting ValueIsNull must clear the text rather than keep showing the last date.
            picker.ValueIsNull = true;
            Assert.Equal("", box.Text);
        }
    }
}
