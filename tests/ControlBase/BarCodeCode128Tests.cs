using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using C1.BarCode;
using C1.Win.BarCode;
using Xunit;

namespace Tests.ControlBase
{
    [Collection("ControlBase WinForms")]
    public class BarCodeCode128Tests
    {
        // Plain Code 128 B: start B (104), "H" (40), "i" (73), the check (104 + 40 + 2 x 73) mod 103
        // = 84 and the stop, as bar and space widths in modules; no FNC1 follows the start as in
        // GS1-128. Set A has no lower case letters and says so.
        [Fact]
        public void ControlDrawsCode128InItsCodeSet()
        {
            using (var form = new Form())
            {
                var control = new C1BarCode { AutoSize = false, Width = 500, Height = 60, CodeType = CodeType.Code_128_B, Text = "Hi" };
                form.Controls.Add(control);
                string error = null;
                control.EncodingError += (s, e) => error = e.Text;
                form.Show();
                using (var image = (Bitmap)control.Image)
                {
                    int y = image.Height / 2, x = 0, last = image.Width - 1;
                    while (image.GetPixel(x, y).R >= 128) x++;
                    while (image.GetPixel(last, y).R >= 128) last--;
                    double module = (last - x + 1) / 57.0;
                    var widths = new System.Text.StringBuilder();
                    while (x <= last)
                    {
                        bool dark = image.GetPixel(x, y).R < 128;
                        int n = 0;
                        while (x <= last && (image.GetPixel(x, y).R < 128) == dark) { n++; x++; }
                        widths.Append((int)Math.Round(n / module));
                    }
                    Assert.Equal("211214" + "231113" + "142112" + "124112" + "2331112", widths.ToString());
                }
                Assert.Null(error);
                control.CodeType = CodeType.Code_128_A;
                using (control.Image) { }
                Assert.Equal("Code 128 has no character for byte 105.", error);
            }
        }
    }
}
