using System;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using C1.BarCode;
using C1.Win.BarCode;
using Xunit;

namespace Tests.ControlBase
{
    [Collection("ControlBase WinForms")]
    public class BarCodeLinearTests
    {
        // Draws the text in the control and reads its middle row back as modules ('1' dark), from
        // the first bar to the last, which span the given number of modules.
        private static string Modules(CodeType type, string text, int modules, out string error)
        {
            using (var form = new Form())
            {
                var control = new C1BarCode { AutoSize = false, Width = 600, Height = 60, CodeType = type, Text = text };
                form.Controls.Add(control);
                string message = null;
                control.EncodingError += (s, e) => message = e.Text;
                form.Show();
                using (var image = (Bitmap)control.Image)
                {
                    error = message;
                    int y = image.Height / 2, x = 0, last = image.Width - 1;
                    while (x < last && image.GetPixel(x, y).R >= 128) x++;
                    while (last > x && image.GetPixel(last, y).R >= 128) last--;
                    double module = (last - x + 1) / (double)modules;
                    var row = new StringBuilder();
                    while (x <= last)
                    {
                        bool dark = image.GetPixel(x, y).R < 128;
                        int n = 0;
                        while (x <= last && (image.GetPixel(x, y).R < 128) == dark) { n++; x++; }
                        row.Append(dark ? '1' : '0', (int)Math.Round(n / module));
                    }
                    return row.ToString();
                }
            }
        }

        // EAN-8 "1234567" gets its check digit 0: guards, four odd-set digits, the centre guard,
        // four right-hand digits; a wrong check digit is named.
        [Fact]
        public void Ean8DigitsAndCheckDigit()
        {
            string row = Modules(CodeType.EAN_8, "1234567", 67, out string error);
            Assert.Null(error);
            Assert.Equal("101" + "0011001" + "0010011" + "0111101" + "0100011" + "01010"
                + "1001110" + "1010000" + "1000100" + "1110010" + "101", row);
            Modules(CodeType.EAN_8, "12345678", 67, out error);
            Assert.Equal("The check digit of this EAN-8 number is 0.", error);
        }

        // Code 93 "HELLO 93" with its check characters C (weights 1-20 from the right: 696 mod 47
        // = 38, the space) and K (weights 1-15 over the data and C: 881 mod 47 = 35, "Z").
        [Fact]
        public void Code93CarriesBothCheckCharacters()
        {
            int[] characters = { 0x15E, 0x164, 0x192, 0x158, 0x158, 0x12C, 0x1D2, 0x10A, 0x142, 0x1D2, 0x13A, 0x15E };
            var expected = new StringBuilder();
            foreach (int c in characters) expected.Append(Convert.ToString(c, 2).PadLeft(9, '0'));
            expected.Append('1');
            Assert.Equal(expected.ToString(), Modules(CodeType.Code_93, "HELLO 93", expected.Length, out string error));
            Assert.Null(error);
        }

        // PostNet "12345": each digit two full bars of five (weights 7, 4, 2, 1, 0) and the check
        // digit 5 that brings the sum to 20, between full frame bars.
        [Fact]
        public void PostNetBarsCarryDigitsAndCheckDigit()
        {
            using (var form = new Form())
            {
                var control = new C1BarCode { AutoSize = false, Width = 400, Height = 60, CodeType = CodeType.PostNet, Text = "12345" };
                form.Controls.Add(control);
                form.Show();
                using (var image = (Bitmap)control.Image)
                {
                    int bottom = image.Height - 1;
                    while (bottom > 0 && !HasDark(image, bottom)) bottom--;
                    int top = 0;
                    while (!HasDark(image, top)) top++;
                    var bars = new StringBuilder();
                    for (int x = 0; x < image.Width; x++)
                        if (image.GetPixel(x, bottom).R < 128 && (x == 0 || image.GetPixel(x - 1, bottom).R >= 128))
                            bars.Append(image.GetPixel(x, top + 1).R < 128 ? '1' : '0');
                    Assert.Equal("1" + "00011" + "00101" + "00110" + "01001" + "01010" + "01010" + "1", bars.ToString());
                }
            }
        }

        private static bool HasDark(Bitmap image, int y)
        {
            for (int x = 0; x < image.Width; x++)
                if (image.GetPixel(x, y).R < 128) return true;
            return false;
        }
    }
}
