/*
 * Builds window regions with cut corners for ribbon forms and popups, and tracks the active
 * visual-style mode. The static constructor first detects the mode. It then cuts four corner masks
 * from each of two embedded images, turning all-zero pixels into region rectangles. The region
 * builders subtract those masks at each corner by moving the shared static regions into place and
 * back. Overlapping calls would therefore see shifted masks.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Windows.Forms.VisualStyles;
using System.Runtime.InteropServices;

using C1.Util.Win;
using C1.Win.Ribbon;

static class RibbonRegions
{
    static readonly Region
        _cornerMaskTopLeft,
        _cornerMaskTopRight,
        _cornerMaskBottomLeft,
        _cornerMaskBottomRight,

        _cornerMaskTopLeftCS,
        _cornerMaskTopRightCS,
        _cornerMaskBottomLeftCS,
        _cornerMaskBottomRightCS;

    const int CORNER_MASK_SIZE = 4;
    const int CORNER_MASK_SIZE_CS = 2;

    /// <summary>
    /// ButtonState is only a four-value tag here: Normal is composited, Hover non-composited,
    /// Disabled standard, and Pressed classic.
    /// </summary>
    static ButtonState _type = ButtonState.Normal;

    static RibbonRegions()
    {
        // initialize form type detection
        TrySetTheme(true, false);

        // Each mask image holds four equal columns, in the order top-left, top-right, bottom-left,
        // bottom-right.
        using (Image maskImage = ImageUtil.LoadImage("FormCornerMask.png"))
        {
            using (Bitmap maskImgPart = (Bitmap)UiHelpers.ExtractImageColumn(maskImage, 0, 4))
                _cornerMaskTopLeft = CalculateMaskRegion(maskImgPart);
            using (Bitmap maskImgPart = (Bitmap)UiHelpers.ExtractImageColumn(maskImage, 1, 4))
                _cornerMaskTopRight = CalculateMaskRegion(maskImgPart);
            using (Bitmap maskImgPart = (Bitmap)UiHelpers.ExtractImageColumn(maskImage, 2, 4))
                _cornerMaskBottomLeft = CalculateMaskRegion(maskImgPart);
            using (Bitmap maskImgPart = (Bitmap)UiHelpers.ExtractImageColumn(maskImage, 3, 4))
                _cornerMaskBottomRight = CalculateMaskRegion(maskImgPart);
        }

        using (Image maskImage = ImageUtil.LoadImage("PopupCornerMask.png"))
        {
            using (Bitmap maskImgPart = (Bitmap)UiHelpers.ExtractImageColumn(maskImage, 0, 4))
                _cornerMaskTopLeftCS = CalculateMaskRegion(maskImgPart);
            using (Bitmap maskImgPart = (Bitmap)UiHelpers.ExtractImageColumn(maskImage, 1, 4))
                _cornerMaskTopRightCS = CalculateMaskRegion(maskImgPart);
            using (Bitmap maskImgPart = (Bitmap)UiHelpers.ExtractImageColumn(maskImage, 2, 4))
                _cornerMaskBottomLeftCS = CalculateMaskRegion(maskImgPart);
            using (Bitmap maskImgPart = (Bitmap)UiHelpers.ExtractImageColumn(maskImage, 3, 4))
                _cornerMaskBottomRightCS = CalculateMaskRegion(maskImgPart);
        }
    }

    static Region CalculateMaskRegion(Bitmap bmp)
    {
        int imgWidth = bmp.Width;
        int imgHeight = bmp.Height;

        System.Drawing.Imaging.BitmapData data = bmp.LockBits(
            new Rectangle(0, 0, imgWidth, imgHeight), 
            System.Drawing.Imaging.ImageLockMode.ReadOnly,
            System.Drawing.Imaging.PixelFormat.Format32bppArgb);

        IntPtr firstPixelPointer = data.Scan0;

        // The stride is converted from bytes to 32-bit pixels per row.
        int stride = data.Stride >> 2;

        int arrayLength = imgWidth * imgHeight;
        int[] pixels = new Int32[arrayLength];
        Marshal.Copy(firstPixelPointer, pixels, 0, arrayLength);

        // The pixels are already copied out, so the bitmap can be unlocked before the scan.
        bmp.UnlockBits(data);

        Region maskRegion = new Region();
        maskRegion.MakeEmpty();

        for (int y = 0, row = 0; y < imgHeight; ++y, row += stride)
            for (int x = 0; x < imgWidth; ++x)
                if (pixels[row + x] == 0)
                {
                    int x0 = x;
                    do { ++x; } while (x < imgWidth && (pixels[row + x] == 0));
                    maskRegion.Union(new Rectangle(x0, y, x - x0, 1));
                }

        return maskRegion;
    }

    internal static Region CreateFormRegion(int width, int height, bool putGroupCaption, bool frameStyling)
    {
        Region region = new Region(new Rectangle(0, 0, width, height));
        // The top-left mask is built at the origin, so it needs no translation.
        region.Exclude(_cornerMaskTopLeft);

        int maxX = width - CORNER_MASK_SIZE;
        // This moves the shared mask to the right edge, excludes it, then moves it back so the
        // next call finds it at the origin. For width 100 the offset is 96.
        _cornerMaskTopRight.Translate(maxX, 0);
        region.Exclude(_cornerMaskTopRight);
        _cornerMaskTopRight.Translate(-maxX, 0);

        // With a group caption the bottom corners stay square.
        if (!putGroupCaption)
        {
            int maxY = height - CORNER_MASK_SIZE;
            _cornerMaskBottomLeft.Translate(0, maxY);
            region.Exclude(_cornerMaskBottomLeft);
            _cornerMaskBottomLeft.Translate(0, -maxY);

            _cornerMaskBottomRight.Translate(maxX, maxY);
            region.Exclude(_cornerMaskBottomRight);
            _cornerMaskBottomRight.Translate(-maxX, -maxY);
        }

        // When frameStyling is set, the whole region moves 9 pixels left.
        if (frameStyling)
            region.Translate(-9, 0);
 
        return region;
    }

    internal static Region CreatePopupRegion(int width, int height)
    {
        Region region = new Region(new Rectangle(0, 0, width, height));
        region.Exclude(_cornerMaskTopLeftCS);

        // Popups use 2-pixel corner masks, so a 50 × 30 popup places them at x 48 and y 28.
        int maxX = width - CORNER_MASK_SIZE_CS;
        int maxY = height - CORNER_MASK_SIZE_CS;

        _cornerMaskTopRightCS.Translate(maxX, 0);
        region.Exclude(_cornerMaskTopRightCS);
        _cornerMaskTopRightCS.Translate(-maxX, 0);

        _cornerMaskBottomLeftCS.Translate(0, maxY);
        region.Exclude(_cornerMaskBottomLeftCS);
        _cornerMaskBottomLeftCS.Translate(0, -maxY);

        _cornerMaskBottomRightCS.Translate(maxX, maxY);
        region.Exclude(_cornerMaskBottomRightCS);
        _cornerMaskBottomRightCS.Translate(-maxX, -maxY);

        return region;
    }

    internal static bool IsCompositionTheme
    {
        get
        {
            return _type == ButtonState.Normal;
        }
    }

    internal static bool IsBasicTheme
    {
        get
        {
            return _type == ButtonState.Hover;
        }
    }

    internal static bool IsXpTheme
    {
        get 
        {
            return _type == ButtonState.Disabled;
        }
    }

    internal static bool IsClassicTheme
    {
        get 
        {
            return _type == ButtonState.Pressed;
        }
    }

    /// <summary>
    /// Returns false only when the stored mode already equals the mode implied by the current
    /// system state. On Vista or later only the non-composited mode is compared.
    /// </summary>
    internal static bool IsThemeSupported(bool allowClassic)
	{
		if (!VisualStyleInformation.IsEnabledByUser)
		{ // classic
			if (_type == ButtonState.Pressed) 
				return false;
		}
		else if (!UiHelpers.IsVistaOrLater)
		{ // standard
			if (_type == ButtonState.Disabled) 
				return false;
		}
		else
		{ // either composited or non-composited
            if (_type == ButtonState.Hover)
				return false;
		}
		return true;		
	}

    /// <summary>
    /// Stores the mode that matches the current system state and returns true. When allowClassic is
    /// false and that mode is already stored, it returns false and changes nothing. The static
    /// constructor passes true, so detection always sets the mode.
    /// </summary>
    internal static bool TrySetTheme(bool allowClassic, bool legacyComposition)
    {
        if (!VisualStyleInformation.IsEnabledByUser)
        { // classic
            if ((!allowClassic && _type == ButtonState.Pressed))
                return false;
            
            _type = ButtonState.Pressed;
        }
        else if (!UiHelpers.IsVistaOrLater)
        { // standard
            if ((!allowClassic && _type == ButtonState.Disabled))  
                return false;

            _type = ButtonState.Disabled;
        }
        else
        { // either composited or non-composited
            // This is the same composition test that DpiMetrics.UpdateMetrics uses to choose its
            // composited metrics.
            if (!legacyComposition && Win32.DwmIsCompositionEnabled() &&
                (Application.VisualStyleState & VisualStyleState.ClientAndNonClientAreasEnabled) == VisualStyleState.ClientAndNonClientAreasEnabled)
            { // composited
                if ((!allowClassic && _type == ButtonState.Normal))
                    return false;

                _type = ButtonState.Normal;
            }
            else
            { // non-composited
                if ((!allowClassic && _type == ButtonState.Hover))
                    return false;

                _type = ButtonState.Hover;
            }
        }
        return true;
    }
}
