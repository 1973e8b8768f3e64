/*
 * Renders a Micro QR code as a square grid of dark modules. Validate encodes Text with the
 * version, error level, character set and mask hints into a matrix that the other overrides read,
 * so it needs to run before them. AdjustModuleSize picks the module size, and GetContentSize turns
 * it into the square's pixel size. DrawModules then paints each set cell using the baseHeight that
 * GetContentSize stored.
 */
using System;
using System.Drawing;
using System.Collections;

using C1.BarCode;
using C1.Win.Interop;

internal class MicroQrBarCode : BarCodeRenderer
{
    private const double MinModuleSize = 250d;

    private QrMatrix matrix;

    public MicroQRCodeErrorLevel ErrorLevel = MicroQRCodeErrorLevel.L;

    public MicroQRCodeMask MaskPattern = MicroQRCodeMask.Auto;

    public MicroQRVersion Version = MicroQRVersion.Auto;

    /// <summary>
    /// The code page is resolved through Encoding.GetEncoding, and its WebName becomes the
    /// character-set hint for the encoder.
    /// </summary>
    public int CodePage;

    protected override void AdjustModuleSize()
    {
        // The matrix is treated as square, so the row count is also the column count.
        double lenM = this.matrix.Cells.Length;
        this.ModuleSize = Math.Max(this.ModuleSize, MinModuleSize);
        if (Dpi != -1)
        {
            ApplyResolution();
        }
        if (RequestedSize.Width > 0)
        {
            // Grows modules to fill a requested width but never below the minimum: with 11 rows, a
            // width of 2200 gives 200, so 250 stays.
            this.ModuleSize = Math.Max(RequestedSize.Width / lenM, this.ModuleSize);
        }
    }
    protected override C1.Win.Interop.Size GetContentSize()
    {
        double lenM = this.matrix.Cells.Length;

        baseHeight = this.ModuleSize;
        if (Dpi != -1)
        {
            // Module size is rescaled to screen resolution and used for both height and width,
            // so modules stay square.
            baseHeight = baseHeight * ScreenDpi / Dpi;
        }

        // Keeps every module at least one unit, so heavy downscaling cannot collapse the code to
        // nothing.
        if (baseHeight < 1)
        {
            baseHeight = 1;
        }

        baseWidth = lenM * baseHeight;
        // Casting truncates, for example 250 * 96 / 300 = 80 per module, times 11 rows = 880.
        return new C1.Win.Interop.Size((int)baseWidth, (int)(lenM * baseHeight));
    }
    protected override void Validate()
    {
        base.Validate();

        MicroQrEncoder qrEncoder = new MicroQrEncoder();
        this.matrix = qrEncoder.Encode(this.Text, new Hashtable
		{
			{
				EncodeHintType.Version,
				this.Version
			},
			{
				EncodeHintType.ErrorCorrection,
				this.ErrorLevel
			},
			{
				EncodeHintType.CharacterSet,
				global::System.Text.Encoding.GetEncoding(this.CodePage).WebName
			},
			{
				EncodeHintType.Mask,
				this.MaskPattern
			}
		});
    }
    protected override void DrawModules(IDrawingDevice dd, Color ed)
    {
        int lenM = matrix.Cells.Length;
        double width = 0;

        // Despite its name, width holds the top offset of the current row.
        for (int l = 0; l < lenM; l++)
        {
            double left = 0;
            // Columns and rows both advance by baseHeight, matching GetContentSize.
            for (int j = 0; j < lenM; j++)
            {
                // Only cells equal to 1 are drawn; all others stay as background.
                if (matrix.Cells[l][j] == 1)
                {
                    DrawBar(dd, ed, left, width, left + baseHeight, width + baseHeight);
                }
                left += baseHeight;
            }
            width += baseHeight;
        }
    }
}
