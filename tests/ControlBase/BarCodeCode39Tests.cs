using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using C1.Win.BarCode;
using Xunit;

namespace Tests.ControlBase
{
    [Collection("ControlBase WinForms")]
    public class BarCodeCode39Tests
    {
        // The characters' nine elements as the standard gives them (1 = wide), bar first.
        private static readonly Dictionary<string, char> Chars = new Dictionary<string, char>
        {
            { "010010100", '*' }, { "100001001", 'A' }, { "001001001", 'B' }, { "101001000", 'C' }, { "000011001", 'D' },
            { "100011000", 'E' }, { "000011100", 'J' }, { "100010010", 'O' }, { "001010010", 'P' }, { "100000110", 'R' },
            { "010001010", '+' },
        };

        // Reads the bars along the middle row as narrow and wide elements, nine to a character.
        private static string Read(C1BarCode control)
        {
            using (var image = (Bitmap)control.Image)
            {
                int y = image.Height / 2, x = 0;
                var runs = new List<int>();
                while (image.GetPixel(x, y).R >= 128) x++;
                while (x < image.Width)
                {
                    bool dark = image.GetPixel(x, y).R < 128;
                    int n = 0;
                    while (x < image.Width && (image.GetPixel(x, y).R < 128) == dark) { n++; x++; }
                    runs.Add(n);
                }
                int narrow = int.MaxValue;
                foreach (int n in runs) narrow = System.Math.Min(narrow, n);
                var text = new System.Text.StringBuilder();
                for (int i = 0; i + 9 <= runs.Count; i += 10)
                {
                    var pattern = new System.Text.StringBuilder();
                    for (int k = 0; k < 9; k++) pattern.Append(runs[i + k] > 1.5 * narrow ? '1' : '0');
                    text.Append(Chars.TryGetValue(pattern.ToString(), out char c) ? c : '?');
                }
                return text.ToString();
            }
        }

        // The control's own defaults: "BARCODE" in Code 39 with its modulo 43 check character;
        // a lower case letter takes '+' before its capital; a letter outside ASCII is reported.
        [Fact]
        public void DefaultControlDrawsCode39WithCheckCharacter()
        {
            using (var form = new Form())
            {
                var control = new C1BarCode { AutoSize = false, Width = 400, Height = 60 };
                form.Controls.Add(control);
                string error = null;
                control.EncodingError += (s, e) => error = e.Text;
                form.Show();
                Assert.Equal("*BARCODEP*", Read(control));
                control.Text = "Ab";
                Assert.Equal("*A+BJ*", Read(control));
                Assert.Null(error);
                control.Text = "Grüße";
                using (control.Image) { }
                Assert.Equal("Code 39 has no character for byte 252.", error);
            }
        }
    }
}
