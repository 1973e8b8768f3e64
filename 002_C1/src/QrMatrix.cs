/*
 * Rectangular grid of signed byte cells stored row by row and addressed as (x, y), with y choosing
 * the row. Cells are read and written one at a time, reset with Fill, dumped as text, or converted
 * to an 8-bit indexed bitmap of the same size.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;


sealed class QrMatrix
{
    private sbyte[][] bytes;
    private int width, height;

    public QrMatrix(int width, int height)
    {
        bytes = new sbyte[height][];
        for (int i = 0; i < height; i++)
        {
            bytes[i] = new sbyte[width];
        }
        this.width = width;
        this.height = height;
    }

    public sbyte GetValue(int x, int y)
    {
        return bytes[y][x];
    }

    public void SetValue(int x, int y, sbyte value)
    {
        bytes[y][x] = value;
    }

    public void SetIntValue(int x, int y, int value)
    {
        bytes[y][x] = (sbyte)value;
    }

    public void Fill(sbyte value)
    {
        for (int y = 0; y < height; ++y)
        {
            for (int x = 0; x < width; ++x)
            {
                bytes[y][x] = value;
            }
        }
    }

    public override String ToString()
    {
        System.Text.StringBuilder result = new System.Text.StringBuilder(2 * width * height + 2);
        for (int y = 0; y < height; ++y)
        {
            for (int x = 0; x < width; ++x)
            {
                // The text dump uses two characters per cell: 0 and 1 print as digits, and any
                // other value, such as one left by Fill(-1), prints as blanks.
                switch (bytes[y][x])
                {
                    case 0:
                        result.Append(" 0");
                        break;
                    case 1:
                        result.Append(" 1");
                        break;
                    default:
                        result.Append("  ");
                        break;
                }
            }
            result.Append('\n');
        }
        return result.ToString();
    }

    public int Height
    {
        get
        {
            return height;
        }
    }

    public int Width
    {
        get
        {
            return width;
        }
    }

    /// <summary>
    /// Exposes the live row arrays, so writes through it change the matrix.
    /// </summary>
    public sbyte[][] Cells
    {
        get
        {
            return bytes;
        }
    }

    public Bitmap ToBitmap()
    {
        #region Bytematrix bitmap conversion method
        sbyte[][] Matrix = this.Cells;
        int matrixWidth = width;
        int matrixHeight = height;
        byte[] rgbValues = new byte[matrixWidth];

        // One pixel per cell, and each pixel byte is a palette index.
        Bitmap bitmap = new Bitmap(matrixWidth, matrixHeight, PixelFormat.Format8bppIndexed);
        BitmapData bitmapdata = bitmap.LockBits(new Rectangle(0, 0, bitmap.Width, bitmap.Height), ImageLockMode.WriteOnly, bitmap.PixelFormat);

        for (int y = 0; y < matrixHeight; y++)
        {
            int row = bitmapdata.Stride;

            for (int k = 0; k < matrixWidth; k++)
            {
                // Zero cells get palette index 0, and every other value, negatives included, gets
                // index 255.
                rgbValues[k] = Matrix[y][k] == 0 ? (byte)0 : (byte)255;
            }

            // Rows are copied one at a time to Scan0 + y·Stride because Stride can exceed the
            // width through row padding; for example, a width of 21 gives a stride of 24.
            System.Runtime.InteropServices.Marshal.Copy(rgbValues, 0, (IntPtr)((long)bitmapdata.Scan0 + (y * bitmapdata.Stride)), rgbValues.Length);

        }

        bitmap.UnlockBits(bitmapdata);
        return bitmap;
        #endregion
    }
}
