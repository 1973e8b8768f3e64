/*
 * Keeps one source Image per StyleGlyph value for a ribbon style, together with an unscaled clone
 * of it, a per-glyph ownership flag and two caches for tinted output. Update replaces a glyph's
 * source and its clone, and SetDpiImage rebuilds the current image from that clone for a device
 * resolution. GetColored turns a glyph into an alpha mask array, cached per glyph, and paints it
 * in a requested color. The resulting bitmap is cached per glyph, color and flip direction. Update
 * and SetDpiImage dispose all tinted bitmaps and drop that glyph's mask whenever they store a
 * different image, then notify the owning RibbonStyle.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Collections;
using System.Runtime.InteropServices;
using System.Drawing.Imaging;
using C1.Framework;

namespace C1.Win.Ribbon
{
  /// <summary>
  /// Provides access to the glyph images of a <see cref="RibbonStyle"/>.
  /// To change the settings for a style, access the style's <see cref="RibbonStyle.GlyphSet"/> property.
  /// For more information, see <see cref="RibbonStyle.GlyphSet"/>.
  /// </summary>
  public class StyleGlyphSet
  {
    static StyleGlyphSet() {
      styleGlyphNames = Enum.GetNames(typeof(StyleGlyph));
      styleGlyphCount = styleGlyphNames.Length;
    }

    #region Indexing
    static string[] styleGlyphNames;
    static int styleGlyphCount;

    static bool FindName(string name, out int index) {
      if (!string.IsNullOrEmpty(name)) {
        for (int i = 1; i < styleGlyphCount; i++) {
          if (name.Equals(styleGlyphNames[i], StringComparison.OrdinalIgnoreCase)) {
            index = i;
            return true;
          }
        }
      }
      index = 0;
      return false;
    }
    #endregion

    RibbonStyle owner;
    Image[] images;
    /// <summary>
    /// Marks glyphs whose image this set disposes when the image is replaced or cleared.
    /// </summary>
    BitArray glyphsWithOwnership;
    /// <summary>
    /// Per-glyph mask arrays from ExtractImageData; only one flip direction is held at a time,
    /// recorded in localizedImagesCacheFlip, with the image size kept in localizedImagesSize.
    /// </summary>
    int[][] localizedImagesCache;
    BitArray localizedImagesCacheFlip;
    Size[] localizedImagesSize;
    Image[] originalImages;
    /// <summary>
    /// Tinted bitmaps keyed by glyph index, RGB color and flip direction; all of them are disposed
    /// together whenever a glyph image changes.
    /// </summary>
    Dictionary<int, Image> localizedImagesCacheDirectory = new Dictionary<int, Image>();

    internal StyleGlyphSet(RibbonStyle parent) {
      owner = parent;
      images = new Image[styleGlyphCount];
      glyphsWithOwnership = new BitArray(styleGlyphCount, false);
      localizedImagesCache = new int[styleGlyphCount][];
      localizedImagesCacheFlip = new BitArray(styleGlyphCount, false);
      localizedImagesSize = new Size[styleGlyphCount];

      originalImages = new Image[styleGlyphCount];

    }

    /// <summary>
    /// Returns the source image of a specified glyph.
    /// </summary>
    public Image this[StyleGlyph styleGlyph]
    {
      get
      {
        return images[(int)styleGlyph];
      }
    }

    /// <summary>
    /// Sets the source image of a specified glyph.
    /// </summary>
    public void Update(StyleGlyph styleGlyph, Image img, bool owns)
    {
      int index = (int)styleGlyph;
      if (index <= 0)
        return;

      Image oldImage = images[index];
      bool oldImageOwned = glyphsWithOwnership[index];
      // Ownership is recorded before the equality check, so passing the same image again still
      // updates the flag.
      glyphsWithOwnership[index] = owns && img != null;
      if (oldImage == img)
        return;

      images[index] = img;

      Image oldOriginalImage = originalImages[index];
      if (oldOriginalImage != null) {
        oldOriginalImage.Dispose();
      }
      // SetDpiImage scales from this clone, so repeated DPI changes start from the image passed
      // here rather than from an already scaled copy.
      originalImages[index] = ImageExtensions.CloneImage(img);

      if (localizedImagesCacheDirectory.Count > 0)
        _ClearLocalizedImages();
      localizedImagesCache[index] = null;
      // The previous image is disposed last, after the slot already points at the new one.
      if (oldImageOwned)
        oldImage.Dispose();
      owner.Changed();
    }

    internal void SetDpiImage(StyleGlyph styleGlyph, Image image, int deviceResolution, ISupportDpi dpiSupport)
    {
      int index = (int)styleGlyph;
      if (index <= 0)
        return;
      // A fresh clone is made on each call so that scaling never touches the stored original; a
      // null original leaves the glyph without an image.
      Image changedImage = ImageExtensions.CloneImage(originalImages[index]);
      if (changedImage != null)
      {
        // Scaling happens only upward: when the device resolution does not exceed the clone's
        // horizontal resolution, the clone is used as it is.
        if (deviceResolution > changedImage.HorizontalResolution)
        {
          Bitmap imageScaled = (Bitmap)changedImage;     // We are sure we have retrived a new Bitmap. No need to clone.
          dpiSupport.ScaleBitmapLogicalToDevice(ref imageScaled);
          changedImage = imageScaled;
        }
      }
      Image oldImage = images[index];
      bool oldImageOwned = glyphsWithOwnership[index];
      // The ownership flag carries over from the previous image and is cleared if no image
      // results.
      glyphsWithOwnership[index] = glyphsWithOwnership[index] && changedImage != null;
      if (oldImage == changedImage)
        return;
      images[index] = changedImage;
      if (localizedImagesCacheDirectory.Count > 0)
        _ClearLocalizedImages();
      localizedImagesCache[index] = null;
      if (oldImageOwned)
        oldImage.Dispose();
      owner.Changed();
    }

    /// <summary>
    /// Initializes a C1PathIcon with the appropriate Path for the specified glyph.
    /// This icon may optionally be used as Icon for tools in the ribbon.
    /// </summary>
    /// <returns>
    /// An initialized C1PathIcon.
    /// </returns>
    public C1PathIcon CreateIcon(StyleGlyph styleGlyph)
    {
      // Only the five caption buttons get template path data, each sized 10 by 10. The help icon
      // alone keeps smoothing on and declares a 26 by 26 view box; other glyphs get a
      // default-constructed icon.
      switch (styleGlyph) {
        case StyleGlyph.CloseButton:
          C1PathIcon pathIconCloseButton = new C1PathIcon();
          pathIconCloseButton.Data = C1IconTemplate.CloseButton;
          pathIconCloseButton.AllowSmoothing = false;
          pathIconCloseButton.Size = new Size(10, 10);

          return pathIconCloseButton;
        case StyleGlyph.RestoreButton:
          C1PathIcon pathIconRestoreButton = new C1PathIcon();
          pathIconRestoreButton.Data = C1IconTemplate.RestoreButton;
          pathIconRestoreButton.Size = new Size(10, 10);
          pathIconRestoreButton.AllowSmoothing = false;

          return pathIconRestoreButton;
        case StyleGlyph.MinimizeButton:
          C1PathIcon pathIconMinimizeButton = new C1PathIcon();
          pathIconMinimizeButton.Data = C1IconTemplate.MinimizeButton;
          pathIconMinimizeButton.Size = new Size(10, 10);
          pathIconMinimizeButton.AllowSmoothing = false;

          return pathIconMinimizeButton;
        case StyleGlyph.MaximizeButton:
          C1PathIcon pathIconMaximizeButton = new C1PathIcon();
          pathIconMaximizeButton.Data = C1IconTemplate.MaximizeButton;
          pathIconMaximizeButton.Size = new Size(10, 10);
          pathIconMaximizeButton.AllowSmoothing = false;

          return pathIconMaximizeButton;
        case StyleGlyph.HelpButton:
          C1PathIcon pathIconHelpButton = new C1PathIcon();
          pathIconHelpButton.Data = C1IconTemplate.HelpButton;
          pathIconHelpButton.AllowSmoothing = true;
          pathIconHelpButton.Size = new Size(10, 10);
          pathIconHelpButton.ViewBox = new Rectangle(0, 0, 26, 26); 
          return pathIconHelpButton;
        default:
          return new C1PathIcon();
      }
    }

    /// <summary>
    /// Gets a colorized version of the <see cref="Image"/> of a specified glyph.
    /// </summary>
    public Image GetColored(StyleGlyph styleGlyph, Color foreColor, bool flipRtl)
    {
      int index = (int)styleGlyph;

      // The key packs the glyph index into the top byte and the color's RGB into the low 24 bits,
      // ignoring alpha; e.g. glyph 3 in pure red gives 0x03FF0000, and flipRtl negates that to
      // keep mirrored bitmaps apart.
      int foreKey = foreColor.ToArgb() & 0xffffff;
      int key = index << 24 | foreKey;
      if (flipRtl)
        key = -key;     // negation gives a different key

      Image picture;
      if (!localizedImagesCacheDirectory.TryGetValue(key, out picture))
      {
        picture = images[index];
        if (picture != null)
        {
          // monochrome image

          int[] localizedPicture = localizedImagesCache[index];
          // The mask is rebuilt when it is absent or was extracted for the other flip direction,
          // so alternating directions re-extract it each time.
          if (localizedPicture == null || localizedImagesCacheFlip[index] != flipRtl)
          {
            int width = picture.Width;
            int height = picture.Height;
            localizedImagesSize[index] = new Size(width, height);
            localizedPicture = ExtractImageData(picture, width, height, flipRtl);
            localizedImagesCache[index] = localizedPicture;
            localizedImagesCacheFlip[index] = flipRtl;
          }

          // PaintAlpha rewrites the cached mask in place, which is harmless because only each
          // pixel's top byte is read on later calls.
          picture = PaintAlpha(localizedPicture, foreKey, localizedImagesSize[index]);
          localizedImagesCacheDirectory.Add(key, picture);
        }
      }
      return picture;
    }
    /// <summary>
    /// Returns the size of the <see cref="Image"/> of a specified glyph.
    /// </summary>
    public Size GetSize(StyleGlyph styleGlyph)
    {
      int index = (int)styleGlyph;
      // When a mask exists, the size recorded at extraction time is returned instead of reading
      // the image.
      if (localizedImagesCache[index] != null)
        return localizedImagesSize[index];

      Image img = images[index];
      if (img != null)
        return new Size(img.Width, img.Height);
      else
        return Size.Empty;
    }

    /// <summary>
    /// Releases tinted bitmaps, masks, sources and clones from slot 1 up; sources are disposed only
    /// where the ownership flag is set.
    /// </summary>
    internal void Clear() {
      if (localizedImagesCacheDirectory.Count > 0) {
        _ClearLocalizedImages();
      }
      for (int i = 1; i < styleGlyphCount; i++) {
        localizedImagesCache[i] = null;
        Image image = images[i];
        images[i] = null;
        if (glyphsWithOwnership[i]) {
          image.Dispose();
        }
        Image originalImage = originalImages[i];
        if (originalImage != null)
          originalImage.Dispose();
        originalImages[i] = null;
      }
      glyphsWithOwnership.SetAll(false);
    }
    /// <summary>
    /// Disposes every cached tinted bitmap before emptying the dictionary; these are the same
    /// instances GetColored returned to callers.
    /// </summary>
    private void _ClearLocalizedImages()
    {
      foreach (KeyValuePair<int, Image> kv in localizedImagesCacheDirectory)
      {
        if (kv.Value != null)
          kv.Value.Dispose();
      }
      localizedImagesCacheDirectory.Clear();
    }

    #region Image / Array conversion


    // Converts an image to an array of Vector 32 bits (Alpha + RGB).
    private static int[] ExtractImageData(Image image, int width, int height, bool flip)
    {
      int len = width * height;
      int[] result = new int[len];

      // The image is first redrawn onto a 32bpp ARGB bitmap of the given size, optionally mirrored
      // horizontally, so LockBits yields one int per pixel in a known layout.
      Bitmap bmp = new Bitmap(width, height, PixelFormat.Format32bppArgb);
      using (Graphics g = Graphics.FromImage(bmp))
        g.DrawImage(image, 0, 0, width, height);
      if (flip)
        bmp.RotateFlip(RotateFlipType.RotateNoneFlipX);
      BitmapData data = bmp.LockBits(new Rectangle(0, 0, width, height), ImageLockMode.ReadOnly, PixelFormat.Format32bppArgb);
      System.Runtime.InteropServices.Marshal.Copy(data.Scan0, result, 0, len);
      bmp.UnlockBits(data);
      bmp.Dispose();

      // Each pixel 0xAARRGGBB is inverted and shifted left one byte, leaving 255 minus the red
      // channel in the top byte; e.g. red 0x20 gives 0xDF, so darker source pixels become more
      // opaque.
      for (int i = 0; i < len; ++i)
        result[i] = ~result[i] << 8;

      return result;
    }

    // Converts an array of Vector 32 bits (Alpha + RGB) to an image, using specified foreground color.
    private static Image PaintAlpha(int[] picture, int foreColor, Size size)
    {
      int len = size.Width * size.Height;
      for (int i = 0; i < len; ++i)
        picture[i] = (picture[i] & unchecked((int)0xff000000)) | foreColor;

      Bitmap bmp = new Bitmap(size.Width, size.Height, PixelFormat.Format32bppArgb);
      BitmapData data = bmp.LockBits(new Rectangle(0, 0, size.Width, size.Height), ImageLockMode.WriteOnly, PixelFormat.Format32bppArgb);
      System.Runtime.InteropServices.Marshal.Copy(picture, 0, data.Scan0, len);
      bmp.UnlockBits(data);
      return bmp;
    }

    #endregion
  }
}
