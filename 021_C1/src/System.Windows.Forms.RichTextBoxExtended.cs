using System;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;

/// <summary>
/// Renders the RTF content of an internal RichTextBox onto GDI+ graphics.
/// </summary>
internal class RichTextFormatter : IDisposable
{
    // Constant value was found in the "windows.h" header file.
    /// <summary>EM_FORMATRANGE (WM_USER + 57)</summary>
    internal const int EmFormatRangeMessage = 1081;  // WM_USER + 57;

    private RichTextBox _richTextBox;
    private FormatRange _rtfPage;

    [DllImport("USER32.dll", CharSet = CharSet.Auto)]
    private static extern int SendMessage(
        IntPtr hWnd, int msg, int wParam, ref FormatRange lp);

    /// <summary>
    /// Communicates directly with the RichTextBox.
    /// </summary>
    [DllImport("USER32.dll", CharSet = CharSet.Auto)]
    private static extern int SendMessage(
        IntPtr hWnd, int msg, int wParam, IntPtr lp);

    /// <summary>
    /// A range of Min 0 and Max -1 tells EM_FORMATRANGE to format all of the text.
    /// </summary>
    public RichTextFormatter()
    {
        _rtfPage.Range.Min = 0;
        _rtfPage.Range.Max = -1;
    }

    public void Dispose()
    {
        if (_richTextBox != null)
        {
            _richTextBox.Dispose();
            _richTextBox = null;
        }
    }

    /// <summary>
    /// The control is created on first use. Dispose clears the field, so a later call creates a
    /// fresh, empty control.
    /// </summary>
    private RichTextBox RichTextBox
    {
        get
        {
            if (_richTextBox == null)
            {
                _richTextBox = new RichTextBox();
            }
            return _richTextBox;
        }
    }
    
    public Color EditorBackColor
    {
        get 
        {
            return RichTextBox.BackColor;
        }
        set
        {
            // Transparent is ignored. Any other colour that is not fully opaque is forced to alpha
            // 255 and keeps its RGB.
            if (value != Color.Transparent)
            {
                if (value.A != 0xff)
                { 
                    RichTextBox.BackColor = Color.FromArgb(0xff, value);
                }
                else if (RichTextBox.BackColor != value)
                { 
                    RichTextBox.BackColor = value;
                }
            }
        }
    }

    public string EditorRtf 
    {
        get 
        { 
            return RichTextBox.Rtf; 
        }
        set 
        { 
            // Setting Rtf re-parses the document, so it is skipped when the text is unchanged.
            if (RichTextBox.Rtf != value) 
            { 
                RichTextBox.Rtf = value; 
            } 
        } 
    }

    public int MeasureTextHeight(Graphics gs, int width)
    {
        Graphics @ref = null;
        int consumedHeight = 0;
        try
        {
            // For printing, target rendering must change from gs to @ref,
            // or fonts are too small
            @ref = RichTextBox.CreateGraphics();

            // _rtfPage.Area
            _rtfPage.Area.Left = 0;
            // EM_FORMATRANGE works in twips, 1440 per inch. For example, 300 px at 96 DPI gives
            // 1440*300/96 = 4500 twips.
            _rtfPage.Area.Right = (int)(1440 * width / @ref.DpiX);
            _rtfPage.Area.Top = 0;
            // 14400 twips is ten inches, the upper limit on the height that can be measured.
            _rtfPage.Area.Bottom = 14400;

            // _rtfPage.PageArea
            _rtfPage.PageArea = _rtfPage.Area;

            // Get the device context of the reference graphics
            IntPtr @hdc = @ref.GetHdc();
            _rtfPage.Hdc = @hdc;
            _rtfPage.HdcTarget = @hdc;

            // wParam 0 formats without drawing. The control writes the bottom of the formatted
            // text back into Area.Bottom.
            SendMessage(this.RichTextBox.Handle, RichTextFormatter.EmFormatRangeMessage, 0, ref _rtfPage);

            // The HDC must be released before the Graphics is disposed.
            @ref.ReleaseHdc(@hdc);
            // This converts the twips back to pixels. For example, 2880 twips at 96 DPI is 192 px.
            consumedHeight = (int)(_rtfPage.Area.Bottom * @ref.DpiY / 1440f);
        }
        finally
        {
            if (@ref != null)
            {
                @ref.Dispose();
            }
        }
        return consumedHeight;
    }

    /// <summary> 
    ///  Sends EM_FORMATRANGE to the System.Windows.Forms.RichTextBox
    ///  to render the RichTextBox's content to the specified device (like GDI+ Graphics)
    /// </summary> 
    /// <param name="gs">
    /// Graphics object where RTF should be rendered to.
    /// </param>
    /// <param name="x">
    /// X target location in graphics.
    /// </param>
    /// <param name="y">
    /// Y target location in graphics.
    /// </param>
    /// <param name="width">
    /// Width of RTF document.
    /// </param>
    /// <param name="height">
    /// Height of RTF document.
    /// </param>
    public void DrawTextRegion(Graphics gs, int x, int y, int width, int height)
    {
        // Pixel coordinates are converted to twips at the target's own DPI, so the text lands at
        // x, y on that device.
        _rtfPage.Area.Left = (int)(1440 * x / gs.DpiX);
        _rtfPage.Area.Right = (int)(1440 * (x + width) / gs.DpiX);
        _rtfPage.Area.Top = (int)(1440 * y / gs.DpiY);
        _rtfPage.Area.Bottom = (int)(1440 * (y + height) / gs.DpiY);

        _rtfPage.PageArea = _rtfPage.Area;

        // Get the device context of the graphics context
        IntPtr @hdc = gs.GetHdc();
        _rtfPage.Hdc = @hdc;
        _rtfPage.HdcTarget = @hdc;

        // wParam 1 renders the text into Hdc, where 0 would only measure it.
        SendMessage(this.RichTextBox.Handle, 1081, 1, ref _rtfPage);

        // While the HDC is held, gs cannot be used for GDI+ drawing, so it is released right after
        // the message.
        gs.ReleaseHdc(@hdc);
    }

    public void DrawTextAsImage(Graphics gs, int x, int y, int width, int height)
    {
        System.Drawing.Imaging.Metafile mf = null;
        System.Drawing.Graphics gsMetafile = null;
        System.Drawing.Graphics @ref = null;
        IntPtr @hdcref = IntPtr.Zero;

        // A metafile needs a positive size, so nothing is drawn for an empty or negative area.
        if (width <= 0 || height <= 0)
        {
            return;
        }

        try
        {
            // Get reference HDC and close it early to avoid 'object in use' exceptions.
            @ref = RichTextBox.CreateGraphics();
            // The reference HDC is only needed to create the metafile. It is released straight
            // away below.
            @hdcref = @ref.GetHdc();
            mf = new System.Drawing.Imaging.Metafile(@hdcref,
                                                     new Rectangle(0, 0, width, height),
                                                     System.Drawing.Imaging.MetafileFrameUnit.Pixel,
                                                     System.Drawing.Imaging.EmfType.EmfPlusOnly); // Very important - EmfType!!!!
            if (@ref != null)
            {
                if (@hdcref != IntPtr.Zero)
                {
                    @ref.ReleaseHdc(@hdcref);
                    @hdcref = IntPtr.Zero;
                }
                @ref.Dispose();
                @ref = null;
            }
            gsMetafile = Graphics.FromImage(mf);

            _rtfPage.Area.Left = (int)(1440 * 0 / gsMetafile.DpiX);
            _rtfPage.Area.Right = (int)(1440 * width / gsMetafile.DpiX);
            // Top is 0 whatever the DPI, so the Graphics used here does not matter.
            _rtfPage.Area.Top = (int)(1440 * 0 / gs.DpiY);
            _rtfPage.Area.Bottom = (int)(1440 * height / gsMetafile.DpiY);
            _rtfPage.PageArea = _rtfPage.Area;

            // Get the device context of the metafile
            IntPtr @hdc = gsMetafile.GetHdc();
            _rtfPage.Hdc = @hdc;
            _rtfPage.HdcTarget = @hdc;

            // This renders the text into the metafile, which is then scaled onto gs as one image.
            SendMessage(this.RichTextBox.Handle, 1081, 1, ref _rtfPage);

            gsMetafile.ReleaseHdc(@hdc);

            // Very important: Dispose before copying to dest device!
            if (gsMetafile != null)
            {
                gsMetafile.Dispose();
                gsMetafile = null;
            }

            gs.DrawImage(mf, x, y, width, height);
            return;
        }
        catch
        {
            return;
        }
        finally 
        {
            if (@ref != null)
            {
                if (@hdcref != IntPtr.Zero)
                {
                    @ref.ReleaseHdc(@hdcref);
                    @hdcref = IntPtr.Zero;
                }
                @ref.Dispose();
            }
            if (gsMetafile != null)
            {
                gsMetafile.Dispose();
            }
            if (mf != null)
            {
                mf.Dispose();
            }
        }
    }

    public void ClearFormatCache()
    {
        // A null lParam makes EM_FORMATRANGE free the formatting data the control has cached.
        SendMessage(RichTextBox.Handle, 1081, 0, IntPtr.Zero);
    }

    #region Structs

    /// <summary>
    /// The fields must keep the order and layout of the native FORMATRANGE, because the struct is
    /// passed by ref to SendMessage.
    /// </summary>
    private struct FormatRange
    {
        public IntPtr Hdc;
        public IntPtr HdcTarget;
        public TwipsRect Area;
        public TwipsRect PageArea;
        public CharRange Range;
    }

    private struct TwipsRect
    {
        public int Left;
        public int Top;
        public int Right;
        public int Bottom;
    }

    private struct CharRange
    {
        public int Min;
        public int Max;
    }                
    #endregion
}
