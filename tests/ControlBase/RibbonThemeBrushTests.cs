using System.Reflection;
using C1.Win.Ribbon;
using Xunit;

namespace Tests.ControlBase
{
    [Collection("ControlBase WinForms")]
    public class RibbonThemeBrushTests
    {
        private static readonly Assembly Ribbon = typeof(RibbonTab).Assembly;

        // A ribbon theme brush from its stored text (lines separated by '\r'); each parse gives its own Blend
        // or ColorBlend.
        private static object Parse(params string[] lines)
        {
            var args = new object[] { string.Join("\r", lines), null };
            Assert.True((bool)Ribbon.GetType("ThemeBrush").GetMethod("TryParseBrush").Invoke(null, args));
            return args[1];
        }

        // Gradient brushes that Equals calls equal (a named colour and its ARGB value, each its own blend of
        // the same content) hash alike, so a hashed collection finds one by the other.
        [Theory]
        [InlineData("ThemeTwoColorLinearBrush", "true\r90\r", "\rBlue\r0,0;0.5,0.8;1,1")]
        [InlineData("ThemeTwoColorRadialBrush", "30,60\r", "\rBlue\r0,0;0.5,0.8;1,1")]
        [InlineData("ThemeMultiColorLinearBrush", "true\r90\r0#", ";1#Blue")]
        [InlineData("ThemeMultiColorRadialBrush", "30,60\r0#", ";1#Blue")]
        public void EqualGradientBrushesHashAlike(string id, string before, string after)
        {
            object named = Parse(id, before + "Red" + after);
            object unnamed = Parse(id, before + "255, 0, 0" + after);

            Assert.True(named.Equals(unnamed));
            Assert.Equal(named.GetHashCode(), unnamed.GetHashCode());
        }
    }
}
