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

        // The step buttons repeat with the track bar's press delay and interval, set before or after
        // its element is built.
        [Fact]
        public void StepButtonsRepeatWithTheBarsTiming()
        {
            var bar = new RibbonTrackBar { ButtonPressDelay = 900 };
            var plus = (RepeatButtonElement)StepButton(bar, "_rightButton");
            bar.ButtonPressInterval = 40;
            Assert.Equal(900, plus.Delay);
            Assert.Equal(40, ((RepeatButtonElement)StepButton(bar, "_leftButton")).Interval);
        }
    }
}
