using System;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using Xunit;
using Size = C1.Win.Interop.Size;

namespace Tests.ControlBase
{
    [Collection("ControlBase WinForms")]
    public class BarCodeTests
    {
        private static readonly Assembly Part = typeof(C1.BarCode.QRCodeOptions).Assembly;

        private static object Call(object target, string method, params object[] args)
        {
            return target.GetType().GetMethod(method).Invoke(target, args);
        }

        // Makes one of the part's (internal) bar code classes, sets its text, draws it through the
        // part's GDI device and reads it back as dark/light cells.
        private static bool[,] Draw(string codeClass, string text, bool checkDigit, int width, int cell, out Size size)
        {
            object code = Activator.CreateInstance(Part.GetType(codeClass), true);
            Call(code, "SetData", text, checkDigit);
            size = (Size)Call(code, "CalculateSize", new Size(width, 0));
            using (var bitmap = new Bitmap((int)size.Width + 1, (int)size.Height + 1))
            using (var g = Graphics.FromImage(bitmap))
            {
                g.Clear(Color.White);
                object device = Activator.CreateInstance(Part.GetType("GdiDrawingDevice"), g, SystemFonts.DefaultFont, HorizontalAlignment.Left);
                Call(code, "Draw", device, Color.Black, new C1.Win.Interop.Point(0, 0));
                var cells = new bool[(int)size.Width / cell, (int)size.Height / cell];
                for (int x = 0; x < cells.GetLength(0); x++)
                    for (int y = 0; y < cells.GetLength(1); y++)
                        cells[x, y] = bitmap.GetPixel(x * cell + cell / 2, y * cell + cell / 2).R < 128;
                return cells;
            }
        }

        [Fact]
        public void QrCodeEncodesTextIntoModules()
        {
            bool[,] m = Draw("QrCodeBarCode", "HELLO", false, 84, 4, out Size size);
            Assert.Equal(21, m.GetLength(0));   // version 1
            Assert.True(m[0, 0] && m[6, 6] && !m[1, 1] && m[3, 3] && m[20, 0] && m[0, 20] && !m[7, 7]);
            // Format bits beside the top left finder: level L and the mask, then BCH-checked.
            int format = 0;
            for (int i = 0; i <= 5; i++) format |= (m[8, i] ? 1 : 0) << i;
            format |= (m[8, 7] ? 1 : 0) << 6 | (m[8, 8] ? 1 : 0) << 7 | (m[7, 8] ? 1 : 0) << 8;
            for (int i = 9; i < 15; i++) format |= (m[14 - i, 8] ? 1 : 0) << i;
            format ^= 0x5412;
            Assert.Equal(1, format >> 13);
            int mask = (format >> 10) & 7, rem = format;
            for (int i = 14; i >= 10; i--) if (((rem >> i) & 1) != 0) rem ^= 0x537 << (i - 10);
            Assert.Equal(0, rem);
            // First 12 data bits from the bottom right, unmasked: byte mode (0100), 5 bytes.
            int bits = 0;
            for (int k = 0; k < 12; k++)
            {
                int x = 20 - k % 2, y = 20 - k / 2;
                bool invert = new[] { (x + y) % 2 == 0, y % 2 == 0, x % 3 == 0, (x + y) % 3 == 0, (x / 3 + y / 2) % 2 == 0,
                    x * y % 2 + x * y % 3 == 0, (x * y % 2 + x * y % 3) % 2 == 0, ((x + y) % 2 + x * y % 3) % 2 == 0 }[mask];
                bits = bits << 1 | ((m[x, y] ^ invert) ? 1 : 0);
            }
            Assert.Equal(0x405, bits);
        }

        [Fact]
        public void MicroQrCodeEncodesDigitsIntoM2()
        {
            bool[,] m = Draw("MicroQrCodeBarCode", "01234567", false, 52, 4, out Size size);
            Assert.Equal(13, m.GetLength(0));   // M2
            Assert.True(m[0, 0] && m[6, 6] && !m[1, 1] && m[3, 3] && !m[7, 7] && m[8, 0] && !m[9, 0] && m[0, 10] && !m[0, 11]);
            // The one copy of the format bits: symbol number 1 (M2-L) and the mask, BCH-checked.
            int format = 0;
            for (int i = 0; i < 8; i++) format |= (m[8, i + 1] ? 1 : 0) << i | (m[i + 1, 8] ? 1 : 0) << (14 - i);
            format ^= 0x4445;
            Assert.Equal(1, format >> 12);
            int mask = (format >> 10) & 3, rem = format;
            for (int i = 14; i >= 10; i--) if (((rem >> i) & 1) != 0) rem ^= 0x537 << (i - 10);
            Assert.Equal(0, rem);
            // First data bits from the bottom right, unmasked: numeric mode (0), count 8 (1000).
            int bits = 0;
            for (int k = 0; k < 5; k++)
            {
                int x = 12 - k % 2, y = 12 - k / 2;
                bool invert = new[] { y % 2 == 0, (y / 2 + x / 3) % 2 == 0, (x * y % 2 + x * y % 3) % 2 == 0, ((x + y) % 2 + x * y % 3) % 2 == 0 }[mask];
                bits = bits << 1 | ((m[x, y] ^ invert) ? 1 : 0);
            }
            Assert.Equal(8, bits);
        }

        [Fact]
        public void Pdf417RowsCarryCodewordsWithErrorCorrection()
        {
            bool[,] m = Draw("Pdf417BarCode", "PDF417", false, 172, 2, out Size size);
            Assert.Equal(86, m.GetLength(0));   // start, left indicator, one data column, right indicator, stop
            int rows = m.GetLength(1) / 3;
            var clusters = (int[][])Part.GetType("Pdf417Patterns").GetField("Clusters").GetValue(null);
            var codewords = new System.Collections.Generic.List<int>();
            for (int r = 0; r < rows; r++)
            {
                Func<int, int, int> read = (x0, n) => { int v = 0; for (int x = x0; x < x0 + n; x++) v = v << 1 | (m[x, r * 3 + 1] ? 1 : 0); return v; };
                Assert.Equal(0x1fea8, read(0, 17));
                Assert.Equal(0x3fa29, read(68, 18));
                int left = Array.IndexOf(clusters[r % 3], read(17, 17));
                Assert.Equal(30 * (r / 3) + new[] { (rows - 1) / 3, 2 * 3 + (rows - 1) % 3, 0 }[r % 3], left);
                codewords.Add(Array.IndexOf(clusters[r % 3], read(34, 17)));
            }
            // Length descriptor, "PDF" in alpha, a latch to mixed, "417" and a pad shift, level 2's 8 checks.
            Assert.Equal(new[] { 5, 15 * 30 + 3, 5 * 30 + 28, 4 * 30 + 1, 7 * 30 + 29 }, codewords.GetRange(0, 5));
            Assert.Equal(13, rows);
            for (int j = 1, root = 3; j <= 8; j++, root = root * 3 % 929)
            {
                long sum = 0;
                foreach (int c in codewords) sum = (sum * root + c) % 929;
                Assert.Equal(0, sum);
            }
        }

        [Fact]
        public void MaxiCodeDrawsFixedModulesModeAndBullseye()
        {
            bool[,] px = Draw("MaxiCodeBarCode", "HELLO MAXICODE", false, 300, 1, out Size size);
            var map = (short[,])Part.GetType("MaxiCodeRenderer").GetField("ModuleMap", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
            double w = size.Width / 30.0;
            Func<int, int, bool> module = (x, y) => px[(int)((x + 0.5 + y % 2 * 0.5) * w), (int)(w / Math.Sqrt(3) + y * w * Math.Sqrt(3) / 2)];
            int mode = 0;
            for (int y = 0; y < 33; y++)
                for (int x = 0; x < 30; x++)
                {
                    if (map[y, x] == -2 || map[y, x] == -1) Assert.Equal(map[y, x] == -2, module(x, y));
                    if (map[y, x] >= 0 && map[y, x] < 6 && module(x, y)) mode |= 32 >> map[y, x];
                }
            Assert.Equal(4, mode);   // the primary message's first codeword
            // Bullseye at the centre: light spot, then dark, light, dark outwards along the row.
            int cx = (int)(15 * w), cy = (int)(w / Math.Sqrt(3) + 16 * w * Math.Sqrt(3) / 2);
            var along = new System.Text.StringBuilder();
            for (int x = cx; x < cx + 4 * w; x++) if (along.Length == 0 || along[along.Length - 1] != (px[x, cy] ? '1' : '0')) along.Append(px[x, cy] ? '1' : '0');
            Assert.StartsWith("010101", along.ToString());
        }

        [Fact]
        public void Code49RowsCarryCheckedWords()
        {
            bool[,] m = Draw("Code49BarCode", "Code 49 rows", false, 162, 2, out Size size);
            Assert.Equal(81, m.GetLength(0));
            int rows = (m.GetLength(1) - 1) / 9;
            Assert.Equal(4, rows);   // 19 characters: lower case letters take a shift each
            var patterns = (string[])Part.GetType("Code49Renderer").GetField("Patterns", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
            string[] parity = { "1001", "0101", "1100", "0000" };
            for (int r = 0; r < rows; r++)
            {
                int y = r * 9 + 5, x = 12, sum = 0;
                Assert.True(m[40, r * 9] && !m[0, 9] && m[10, y] && !m[11, y] && m[76, y] && m[79, y] && !m[80, y]);
                var chars = new int[8];
                for (int w = 0; w < 4; w++)
                {
                    var widths = new System.Text.StringBuilder();
                    for (int e = 0; e < 8; e++)
                    {
                        int n = 0;
                        while (m[x, y] == (e % 2 == 0)) { n++; x++; }
                        widths.Append(n);
                    }
                    int value = 0;
                    while (string.CompareOrdinal(patterns[parity[r][w] - '0'], value * 8, widths.ToString(), 0, 8) != 0) value++;
                    chars[w * 2] = value / 49;
                    chars[w * 2 + 1] = value % 49;
                }
                for (int k = 0; k < 7; k++) sum += chars[k];
                Assert.Equal(sum % 49, chars[7]);
                if (r == rows - 1) Assert.Equal(2 * 7 + 0, chars[6]);   // row count character: four rows, mode 0
            }
        }

        [Fact]
        public void MicroPdf417RowsCarryCodewordsWithErrorCorrection()
        {
            Type type = Part.GetType("BarcodeEncoder");
            object encoder = Activator.CreateInstance(type, true);
            type.GetField("o_").SetValue(encoder, "Hello MicroPDF417");
            Call(encoder, "ac");
            var m = (bool[,])Call(encoder, "a");
            Assert.Equal(20, m.GetLength(0));   // 12 data codewords: one column of 20 rows, 8 checks
            Assert.Equal(38, m.GetLength(1));   // left address, codeword, right address, stop bar
            var clusters = (int[][])Part.GetType("Pdf417Patterns").GetField("Clusters").GetValue(null);
            var codewords = new System.Collections.Generic.List<int>();
            for (int r = 0; r < 20; r++)
            {
                int pattern = 0;
                for (int x = 10; x < 27; x++) pattern = pattern << 1 | (m[r, x] ? 1 : 0);
                codewords.Add(Array.IndexOf(clusters[(r + 18) % 3], pattern));   // rows start at address 19
                Assert.True(m[r, 0] && m[r, 37] && !m[r, 36]);
            }
            Assert.Equal(new[] { 7 * 30 + 27, 4 * 30 + 11, 11 * 30 + 14 }, codewords.GetRange(0, 3));   // "H", latch lower, "el", "lo"
            for (int j = 1, root = 3; j <= 8; j++, root = root * 3 % 929)
            {
                long sum = 0;
                foreach (int c in codewords) sum = (sum * root + c) % 929;
                Assert.Equal(0, sum);
            }
        }

        [Fact]
        public void CcaComponentRowsMatchTheStandardsLayout()
        {
            // "(21)A12345678(240)abc%def" (FNC1 after the serial number) in three columns: seven
            // rows of 72 modules, no left address pattern; the rows as the BWIPP library draws the
            // same CC-A component.
            object code = Activator.CreateInstance(Part.GetType("TextBarCode"), 3);
            code.GetType().GetProperty("Text").SetValue(code, "21A12345678\n240abc%def");
            Call(code, "EnsurePrepared");
            object layout = code.GetType().GetField("layout", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(code);
            var m = (bool[,])Call(layout, "f");
            var rows = new[]
            {
                "101000010011110001011010000101011100011111101000110010111000011001010001",
                "111001001101111001001010000100110110001000001100100111001111011001011001",
                "100101111000001001001011000100110111110000101001111110100110011001011101",
                "100011011001111001001011100111110101110000101011100000101100011001001101",
                "111101111001101101011011100111010001011100001011100011100001011001101101",
                "110000110011110101011011110111000110111001001111101110111011011101101101",
                "101111000001000101011001110101110100000110001101111101000100011100101101",
            };
            Assert.Equal(rows.Length, m.GetLength(0));
            for (int r = 0; r < rows.Length; r++)
            {
                var row = new System.Text.StringBuilder();
                for (int x = 0; x < m.GetLength(1); x++) row.Append(m[r, x] ? '1' : '0');
                Assert.Equal(rows[r], row.ToString());
            }
        }

        // A CC-A component built again for a new text holds the new text alone: its rows are those
        // of a component built once for that text.
        [Fact]
        public void CcaComponentBuiltAgainMatchesOneBuiltOnce()
        {
            var rows = new string[2];
            for (int k = 0; k < 2; k++)
            {
                object code = Activator.CreateInstance(Part.GetType("TextBarCode"), 3);
                if (k == 1)
                {
                    code.GetType().GetProperty("Text").SetValue(code, "10ABC123");
                    Call(code, "EnsurePrepared");
                }
                code.GetType().GetProperty("Text").SetValue(code, "21A12345678\n240abc%def");
                Call(code, "EnsurePrepared");
                object layout = code.GetType().GetField("layout", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(code);
                var m = (bool[,])Call(layout, "f");
                var text = new System.Text.StringBuilder();
                for (int r = 0; r < m.GetLength(0); r++, text.Append('/'))
                    for (int x = 0; x < m.GetLength(1); x++) text.Append(m[r, x] ? '1' : '0');
                rows[k] = text.ToString();
            }
            Assert.Equal(rows[0], rows[1]);
        }

        [Fact]
        public void DataBarExpandedStackedRowsMatchTheStandardsLayout()
        {
            // "(21)ABC-12" in at most two rows: six characters, four to a row, the second row
            // shifted by a module; its rows and separators as the BWIPP library draws them.
            object code = Activator.CreateInstance(Part.GetType("RssExpandedStackedRenderer"), true);
            code.GetType().GetField("RowCount").SetValue(code, 2);
            code.GetType().GetProperty("Text").SetValue(code, "21ABC-12");
            Call(code, "EnsurePrepared");
            var m = (bool[][])code.GetType().GetField("Pattern", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(code);
            var rows = new[]
            {
                "010100001110011000101111111100001010000010000100110101111110011110101011110000001110011101111100010101",
                "000011110001100111010000000010100101111101111011001010000001100001010100001010100001100010000011100000",
                "000001010101010101010101010101010101010101010101010101010101010101010101010101010101010101010101010000",
                "000000010000110001101010000001010010010011100000100000000000000000000000000000000000000000000000000000",
                "001011101111001110010001111110000101101100011111011010000000000000000000000000000000000000000000000000",
            };
            Assert.Equal(rows.Length, m.Length);
            for (int r = 0; r < rows.Length; r++)
            {
                var row = new System.Text.StringBuilder();
                foreach (bool dark in m[r]) row.Append(dark ? '1' : '0');
                Assert.Equal(rows[r], row.ToString());
            }
        }

        [Fact]
        public void DataBarLimitedCompositeRowMatchesTheStandardsLayout()
        {
            // GTIN 15012345678907 with the composite linkage flag: two data characters with the
            // check character between them, as the BWIPP library draws the same symbol.
            object code = Activator.CreateInstance(Part.GetType("CompositePlainRenderer"), true);
            code.GetType().GetField("CompositeType").SetValue(code, C1.BarCode.GS1CompositeType.CCA);
            code.GetType().GetProperty("Text").SetValue(code, "0115012345678907");
            Call(code, "EnsurePrepared");
            var m = (bool[][])code.GetType().GetField("Pattern", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(code);
            var row = new System.Text.StringBuilder();
            foreach (bool dark in m[0]) row.Append(dark ? '1' : '0');
            Assert.Equal("01010001010011110111101001110100101011010011010010010110001101110011001101", row.ToString());
        }

        // The DataBar text shows the GTIN with its check digit, the GS1 modulo 10 weighted 3 and 1
        // from the right, also for a GTIN that begins with a zero.
        [Fact]
        public void DataBarTextCarriesTheGtinCheckDigit()
        {
            foreach (string gtin in new[] { "15012345678907", "09501101530003" })
            {
                object code = Activator.CreateInstance(Part.GetType("Rss14Omnidirectional"), true);
                code.GetType().GetProperty("Text").SetValue(code, "01" + gtin);
                Call(code, "EnsurePrepared");
                Assert.Equal("(01)" + gtin, code.GetType().GetProperty("DisplayText").GetValue(code));
            }
        }

        // With the composite flag a DataBar value beyond the symbol's range is refused as too big.
        [Fact]
        public void DataBarCompositeValueBeyondTheRangeIsRefused()
        {
            object code = Activator.CreateInstance(Part.GetType("Rss14Omnidirectional"), true);
            code.GetType().GetField("CompositeType").SetValue(code, C1.BarCode.GS1CompositeType.CCA);
            code.GetType().GetProperty("Text").SetValue(code, "1112345678901231");
            var e = Assert.Throws<TargetInvocationException>(() => Call(code, "EnsurePrepared"));
            Assert.Equal(C1.BarCode.BarCodeException.EnumErrorCode.TooBigValue, Assert.IsType<C1.BarCode.BarCodeException>(e.InnerException).ErrorCode);
        }

        // Text that Code 39 cannot encode is refused each time it is asked for, not only the
        // first time: a later call does not hand back the refused text as the caption.
        [Fact]
        public void RefusedTextStaysRefusedOnLaterCalls()
        {
            object code = Activator.CreateInstance(Part.GetType("Code39BarCode"), true);
            Call(code, "SetData", "ABC", false);
            Assert.Equal("ABC", code.GetType().GetProperty("EncodedValue").GetValue(code));
            Call(code, "SetData", "ABC\u00e9", false);
            for (int k = 0; k < 2; k++)
            {
                var e = Assert.Throws<TargetInvocationException>(() => code.GetType().GetProperty("EncodedValue").GetValue(code));
                Assert.IsType<C1.BarCode.BarCodeException>(e.InnerException);
            }
        }

        // Without the text and with no scale set, the bars are still fitted to a visible size.
        [Fact]
        public void SymbolWithoutTextAndScaleHasItsSize()
        {
            object code = Activator.CreateInstance(Part.GetType("Code39BarCode"), true);
            code.GetType().GetProperty("ShowText").SetValue(code, false);
            Call(code, "SetData", "ABC", false);
            var size = (Size)Call(code, "CalculateSize", new Size(0, 0));
            Assert.True(size.Width > 0 && size.Height > 0);
        }

        [Fact]
        public void BarCodeControlDrawsRss14Bars()
        {
            using (var form = new Form())
            {
                var control = new C1.Win.BarCode.C1BarCode();
                form.Controls.Add(control);
                control.CodeType = C1.BarCode.CodeType.RSS14Truncated;
                control.Text = "0123456789012";
                form.Show();
                using (var image = (Bitmap)control.Image)
                {
                    int most = 0;
                    for (int y = 0; y < image.Height; y++)
                    {
                        int bars = 0;
                        for (int x = 0; x < image.Width; x++)
                            if (image.GetPixel(x, y).R < 128 && (x == 0 || image.GetPixel(x - 1, y).R >= 128)) bars++;
                        most = Math.Max(most, bars);
                    }
                    Assert.Equal(23, most);
                }
            }
        }
    }
}
