using System;
using System.Drawing;
using System.Reflection;
using C1.Win.C1SplitContainer;
using Xunit;

namespace Tests.ControlBase
{
    [Collection("ControlBase WinForms")]
    public class ThemeBrushTests
    {
        private static readonly Assembly SplitContainer = typeof(VisualStyle).Assembly;

        // A theme brush from its stored text (lines separated by '\r'); each parse gives its own Blend or
        // ColorBlend.
        private static object Parse(params string[] lines)
        {
            var args = new object[] { string.Join("\r", lines), null };
            Assert.True((bool)SplitContainer.GetType("ThemeBrush").GetMethod("TryParse").Invoke(null, args));
            return args[1];
        }

        // Brushes that Equals calls equal (same ARGB colours, each its own blend of the same content) hash
        // alike, so a hashed collection finds one by the other.
        [Theory]
        [InlineData("ThemeTwoColorLinearBrush", "true\r90\r", "\rBlue\r0,0;0.5,0.8;1,1")]
        [InlineData("ThemeTwoColorRadialBrush", "30,60\r", "\rBlue\r0,0;0.5,0.8;1,1")]
        [InlineData("ThemeMultiColorLinearBrush", "true\r90\r0#", ";1#Blue")]
        [InlineData("ThemeMultiColorRadialBrush", "30,60\r0#", ";1#Blue")]
        public void EqualBrushesHashAlike(string id, string before, string after)
        {
            object named = Parse(id, before + "Red" + after);
            object unnamed = Parse(id, before + "255, 0, 0" + after);

            Assert.True(named.Equals(unnamed));
            Assert.Equal(named.GetHashCode(), unnamed.GetHashCode());
        }

        // So do solid brushes of a named colour and of its ARGB value, the ribbon's own copy as well.
        [Fact]
        public void SolidBrushesOfOneColourHashAlike()
        {
            foreach (Assembly part in new[] { SplitContainer, typeof(C1.Win.Ribbon.RibbonTab).Assembly })
            {
                Type solid = part.GetType("ThemeSolidBrush");
                object named = Activator.CreateInstance(solid, Color.Red);
                object unnamed = Activator.CreateInstance(solid, Color.FromArgb(255, 0, 0));

                Assert.True(named.Equals(unnamed));
                Assert.Equal(named.GetHashCode(), unnamed.GetHashCode());
            }
        }

        // A multi-colour brush whose colours were never set paints nothing instead of throwing.
        [Theory]
        [InlineData("ThemeMultiColorLinearBrush")]
        [InlineData("PathGradientInterpolationBrush")]
        public void MultiColourBrushWithoutColoursGivesNoBrush(string type)
        {
            object brush = Activator.CreateInstance(SplitContainer.GetType(type));
            MethodInfo create = brush.GetType().GetMethod("CreateBrush");

            Assert.Null(create.Invoke(brush, new object[] { new Rectangle(0, 0, 40, 20) }));
        }
    }
}
