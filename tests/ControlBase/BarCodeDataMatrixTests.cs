using System;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using C1.BarCode;
using C1.Win.BarCode;
using Xunit;

namespace Tests.ControlBase
{
    [Collection("ControlBase WinForms")]
    public class BarCodeDataMatrixTests
    {
        // "123456" is three ASCII digit-pair codewords (142, 164, 186): the smallest ECC 200
        // symbol, 10 x 10 modules with its L finder and clock track around one 8 x 8 data region.
        [Fact]
        public void ControlDrawsDataMatrixEcc200()
        {
            using (var form = new Form())
            {
                var control = new C1BarCode();
                form.Controls.Add(control);
                string error = null;
                control.EncodingError += (s, e) => error = e.Text;
                control.CodeType = CodeType.DataMatrix;
                control.Text = "123456";
                form.Show();
                using (var image = (Bitmap)control.Image)
                {
                    Assert.Null(error);
                    int height = 0;
                    while (height < image.Height && image.GetPixel(1, height).R < 128) height++;
                    double module = height / 10.0;
                    bool[,] m = new bool[10, 10];
                    for (int r = 0; r < 10; r++)
                        for (int c = 0; c < 10; c++)
                            m[r, c] = image.GetPixel((int)((c + 0.5) * module), (int)((r + 0.5) * module)).R < 128;
                    for (int i = 0; i < 10; i++)
                    {
                        Assert.True(m[i, 0] && m[9, i]);
                        Assert.Equal(i % 2 == 0, m[0, i]);
                        Assert.Equal(i % 2 == 1, m[i, 9]);
                    }
                    // The first codeword's eight modules (the standard's placement from row 4,
                    // column 0 of the data region, wrapped), most significant bit first: 142.
                    int[,] at = { { 2, 6 }, { 2, 7 }, { 3, 6 }, { 3, 7 }, { 3, 0 }, { 4, 6 }, { 4, 7 }, { 4, 0 } };
                    int codeword = 0;
                    for (int k = 0; k < 8; k++)
                        codeword = codeword << 1 | (m[at[k, 0] + 1, at[k, 1] + 1] ? 1 : 0);
                    Assert.Equal(142, codeword);
                }
            }
        }

        // Structured append in EDIFACT: the first symbol (144 x 144, 1558 data codewords) holds the
        // 4-codeword header, the latch and 2068 characters in 517 blocks of three codewords; its
        // 2069th character goes out in ASCII in one of the 2 codewords left, and the other is
        // padding, not the next symbol's data.
        [Fact]
        public void EdifactSegmentTailStaysWithinTheSegment()
        {
            Assembly part = typeof(DataMatrixOptions).Assembly;
            object code = Activator.CreateInstance(part.GetType("DataMatrixBarCode2"), true);
            Type type = code.GetType();
            type.GetField("EncodingMode").SetValue(code, DataMatrixEcc200EncodingMode.EDIFACT);
            type.GetField("IsEnabled").SetValue(code, true);
            type.GetField("ModuleCount").SetValue(code, 0);
            type.GetProperty("Text").SetValue(code, new string('A', 2069) + new string('B', 100));
            type.GetMethod("EnsurePrepared").Invoke(code, null);
            var codewords = (byte[])part.GetType("BarCodeRenderer").GetField("secondaryBytes", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(code);
            Assert.Equal(new byte[] { 'A' + 1, 129 }, new[] { codewords[1556], codewords[1557] });
        }
    }
}
