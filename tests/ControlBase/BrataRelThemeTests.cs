using System.Collections.Generic;
using System.Reflection;
using C1.Win.BrataRel;
using Xunit;

namespace Tests.ControlBase
{
    [Collection("ControlBase WinForms")]
    public class BrataRelThemeTests
    {
        // A theme as the panel's reader sees it: brushes kept as text under their keys.
        private class Theme
        {
            internal readonly Dictionary<string, string> Brushes = new Dictionary<string, string>();
            public bool HasValue(string path) { return Brushes.ContainsKey(path); }
            public string GetBackgroundBrushStr(string path) { return Brushes[path]; }
        }

        // A theme holding both the state-less and the unchecked check box background gives unchecked boxes the
        // unchecked one.
        [Fact]
        public void StateCheckBoxBackgroundWinsOverTheGenericOne()
        {
            var theme = new Theme();
            theme.Brushes[@"BrataRel\Elements\CheckBox\Box\Unchecked\Default\Background"] = "ThemeSolidBrush\rRed";
            theme.Brushes[@"BrataRel\Elements\CheckBox\Box\Default\Background"] = "ThemeSolidBrush\rBlue";
            using (var panel = new BrataRel())
            {
                panel.ThemeChanged(theme);
                object source = typeof(StyleBrushSet).GetMethod("GetSource", BindingFlags.Instance | BindingFlags.NonPublic)
                    .Invoke(panel.InputStyle.BrushSet, new object[] { (int)StyleBrush.CheckBox });
                Assert.Equal(System.Drawing.Color.Red.ToArgb(), ((StyleColorSource)source).Color.ToArgb());
            }
        }
    }
}
