using System.Reflection;
using C1.Framework;
using C1.Win.Ribbon;
using Xunit;

namespace Tests.ControlBase
{
    [Collection("ControlBase WinForms")]
    public class RibbonTrackBarTests
    {
        private static ButtonElement StepButton(RibbonTrackBar bar, string field)
        {
            object element = typeof(RibbonItem).GetProperty("XRibbonElement", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(bar);
            return (ButtonElement)element.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(element);
        }

        // The step buttons move the thumb to the next or previous multiple of the step counted from
        // Minimum (a value between steps goes to the nearer step on that side), never past the ends.
        [Fact]
        public void StepButtonsMoveToTheNeighbouringStep()
        {
            var bar = new RibbonTrackBar { Minimum = 0, Maximum = 35, StepFrequency = 10, Value = 23 };
            int scrolls = 0;
            bar.Scroll += (o, e) => scrolls++;
            ButtonElement plus = StepButton(bar, "_rightButton"), minus = StepButton(bar, "_leftButton");
            plus.PerformClick();
            Assert.Equal(30, bar.Value);
            plus.PerformClick();
            Assert.Equal(35, bar.Value);
            plus.PerformClick();
            Assert.Equal(35, bar.Value);
            minus.PerformClick();
            Assert.Equal(30, bar.Value);
            minus.PerformClick();
            Assert.Equal(20, bar.Value);
            Assert.Equal(4, scrolls);
        }
    }
}
