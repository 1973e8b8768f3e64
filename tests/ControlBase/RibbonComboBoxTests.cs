using System.Reflection;
using System.Windows.Forms;
using C1.Win.Ribbon;
using Xunit;

namespace Tests.ControlBase
{
    [Collection("ControlBase WinForms")]
    public class RibbonComboBoxTests
    {
        // Picking an item of the list puts its text into the edit box and tells the item's
        // SelectedIndexChanged handlers; typing an item's text (in any case) selects that item.
        [Fact]
        public void PickingAnItemShowsItsTextAndTypingTheTextSelectsIt()
        {
            var combo = new RibbonComboBox();
            combo.Items.Add(new RibbonButton { Text = "Red" });
            combo.Items.Add(new RibbonButton { Text = "Green" });
            int changes = 0;
            combo.SelectedIndexChanged += (o, e) => changes++;
            object element = typeof(RibbonItem).GetProperty("XRibbonElement", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(combo);
            TextBox box = (TextBox)element.GetType().GetProperty("EditTextBox", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(element);
            combo.SelectedIndex = 1;
            Assert.Equal("Green", box.Text);
            Assert.Equal(1, changes);
            box.Text = "red";
            element.GetType().GetMethod("SyncSelection", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(element, new object[] { true });
            Assert.Equal(0, combo.SelectedIndex);
            Assert.Equal(2, changes);
        }

        // The label shows beside the edit box (set before or after the element is built), and the
        // cue banner is the box's greyed hint.
        [Fact]
        public void LabelAndCueBannerReachTheEditBox()
        {
            var combo = new RibbonComboBox { Label = "Size:" };
            object element = typeof(RibbonItem).GetProperty("XRibbonElement", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(combo);
            combo.CueBanner = "pick a size";
            Assert.Equal("Size:", element.GetType().GetProperty("Label", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(element));
            Assert.Equal("pick a size", element.GetType().GetProperty("CueText", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(element));
        }
    }
}
