using System;
using System.Windows.Forms;
using Xunit;
using C1.Win.C1SplitContainer;

namespace Tests.ControlBase
{
    [Collection("ControlBase WinForms")]
    public class SplitContainerTests
    {
        public enum OtherStyle { Windows7, Office2010Blue, NotAStyle }

        private class Host : Panel
        {
            public OtherStyle VisualStyle { get; set; }
        }

        // An ambient value that is not set comes from the nearest ancestor whose property of that
        // name holds a matching member (an enum of another type matches by name); a set value wins.
        [Fact]
        public void AmbientValueFollowsTheNearestAncestorByMemberName()
        {
            Type ambient = typeof(VisualStyle).Assembly.GetType("AmbientValue`1").MakeGenericType(typeof(VisualStyle));
            using (var outer = new Host { VisualStyle = OtherStyle.Windows7 })
            using (var inner = new Host { VisualStyle = OtherStyle.Office2010Blue })
            using (var middle = new Panel())
            using (var child = new Control())
            {
                outer.Controls.Add(inner);
                inner.Controls.Add(middle);
                middle.Controls.Add(child);
                object value = Activator.CreateInstance(ambient, child, "VisualStyle", VisualStyle.Custom);
                Func<object> get = () => ambient.GetMethod("GetValue").Invoke(value, null);
                Assert.Equal(VisualStyle.Office2010Blue, get());
                inner.VisualStyle = OtherStyle.NotAStyle;
                Assert.Equal(VisualStyle.Windows7, get());
                outer.VisualStyle = OtherStyle.NotAStyle;
                Assert.Equal(VisualStyle.Custom, get());
                ambient.GetMethod("SetValue").Invoke(value, new object[] { VisualStyle.System });
                Assert.Equal(VisualStyle.System, get());
            }
        }

        // A panel's ratio of the remaining area is kept between 0 and 100, to three decimals.
        [Fact]
        public void SizeRatioIsClampedAndRounded()
        {
            using (var panel = new C1SplitterPanel())
            {
                panel.SizeRatio = 12.34567;
                Assert.Equal(12.346, panel.SizeRatio);
                panel.SizeRatio = -5;
                Assert.Equal(0, panel.SizeRatio);
                panel.SizeRatio = 150;
                Assert.Equal(100, panel.SizeRatio);
            }
        }

        // Without a licence key the container is not built: the licence manager shows its message
        // (dismissed here as a user would) and the constructor throws.
        [Fact]
        public void ContainerIsNotBuiltWithoutALicence()
        {
            string shown = null;
            using (var dismiss = new Timer { Interval = 100 })
            {
                dismiss.Tick += (o, e) =>
                {
                    foreach (Form f in new System.Collections.ArrayList(Application.OpenForms))
                        if (f.Modal)
                        {
                            shown = f.Text;
                            f.Close();
                        }
                };
                dismiss.Start();
                Assert.Throws<System.ComponentModel.LicenseException>(() => new C1SplitContainer());
            }
            Assert.Equal("License", shown);
        }
    }
}
