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
