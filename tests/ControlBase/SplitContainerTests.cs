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
    }
}
