using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace Tests.Gis
{
    public class LegendFieldPanelTests
    {
        static readonly Assembly kernel = typeof(LorlaRel.RENNORIX.__Global).Assembly;

        [Fact]
        public void ALegendFieldPanelDocksItsLabel()
        {
            // The second argument true lets Activator reach a non-public constructor.
            var panel = (Panel)System.Activator.CreateInstance(kernel.GetType("Internal.LegendFieldPanel", true), true);
            panel.Size = new Size(150, 40);
            var label = (Label)panel.GetType().GetField("lblField", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(panel);
            // After the resize, the label has to cover the client area exactly.
            Assert.Equal(panel.ClientSize, label.Size);
        }
    }
}
