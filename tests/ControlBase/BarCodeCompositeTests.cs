using System.Drawing;
using System.Windows.Forms;
using C1.BarCode;
using C1.Win.BarCode;
using Xunit;

namespace Tests.ControlBase
{
    [Collection("ControlBase WinForms")]
    public class BarCodeCompositeTests
    {
        private static int DarkRows(C1BarCode control)
        {
            // Disposed after reading; a row counts when any pixel has red below 128.
            using (var image = (Bitmap)control.Image)
            {
                int rows = 0;
                for (int y = 0; y < image.Height; y++)
                    for (int x = 0; x < image.Width; x++)
                        if (image.GetPixel(x, y).R < 128) { rows++; break; }
                return rows;
            }
        }

        // A DataBar Limited symbol with a CC-A component: the component's rows stand over the
        // linear symbol, which the control draws alone when the component has no value.
        [Fact]
        public void CompositeComponentStandsOverTheLinearSymbol()
        {
            using (var form = new Form())
            {
                var control = new C1BarCode { AutoSize = false, Width = 400, Height = 200, CodeType = CodeType.RSSLimited, Text = "0115012345678907" };
                form.Controls.Add(control);
                string error = null;
                control.EncodingError += (s, e) => error = e.Text;
                form.Show();
                int linear = DarkRows(control);
                control.GS1CompositeOptions.Type = GS1CompositeType.CCA;
                control.GS1CompositeOptions.Value = "21A12345678";
                // The second count must come from an image drawn after the composite value is set.
                control.Invalidate();
                int composite = DarkRows(control);
                Assert.Null(error);
                // The message reports both counts when the composite adds no rows.
                Assert.True(composite > linear, composite + " rows, the linear symbol alone " + linear);
            }
        }
    }
}
