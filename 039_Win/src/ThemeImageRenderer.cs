/*
 * Draws an image into a target rectangle under one of several ImageScaling modes. DrawThemeImage
 * is the only entry point and picks the path by mode: a plain stretch, the nine-slice DrawTile,
 * texture tiling, or a zoom step followed by Align and clipping for Scale and Clip. The class is
 * static and keeps no state between calls.
 */
using System;
using System.Drawing;

/// <summary>
/// Provides a set of static methods for drawing images with scaling and alignment.
/// </summary>
internal static class ThemeImageRenderer
{
  #region Alignment

  /// <summary>
  /// Expects imageSize to already sit at the area's origin and only shifts it by the leftover
  /// space. For a 100x50 area, a 40x20 image and CenterCenter, dw=60 and dh=30, so it moves by
  /// (30,15). An oversized image gives negative offsets. LeftTop and any unlisted value leave it
  /// unmoved.
  /// </summary>
  private static Rectangle Align(Rectangle areaSize, Rectangle imageSize, C1.Win.C1Themes.Shared.ImageAlignment alignment)
  {
    int dw = areaSize.Width - imageSize.Width;
    int dh = areaSize.Height - imageSize.Height;

    switch (alignment)
    {
      case C1.Win.C1Themes.Shared.ImageAlignment.RightTop:
        imageSize.Offset(dw, 0);
        break;

      case C1.Win.C1Themes.Shared.ImageAlignment.CenterTop:
        imageSize.Offset(dw / 2, 0);
        break;

      case C1.Win.C1Themes.Shared.ImageAlignment.LeftCenter:
        imageSize.Offset(0, dh / 2);
        break;

      case C1.Win.C1Themes.Shared.ImageAlignment.RightCenter:
        imageSize.Offset(dw, dh / 2);
        break;

      case C1.Win.C1Themes.Shared.ImageAlignment.CenterCenter:
        imageSize.Offset(dw / 2, dh / 2);
        break;

      case C1.Win.C1Themes.Shared.ImageAlignment.LeftBottom:
        imageSize.Offset(0, dh);
        break;

      case C1.Win.C1Themes.Shared.ImageAlignment.RightBottom:
        imageSize.Offset(dw, dh);
        break;

      case C1.Win.C1Themes.Shared.ImageAlignment.CenterBottom:
        imageSize.Offset(dw / 2, dh);
        break;

      case C1.Win.C1Themes.Shared.ImageAlignment.LeftTop:
        break;
    }

    return imageSize;
  }
  #endregion

  #region Drawing

  private static void DrawTile(System.Drawing.Graphics g, System.Drawing.Image image, System.Drawing.Rectangle rect, C1.Win.C1Themes.Shared.ImageScaling scale)
  {
    // Sets the border size for a nine-slice draw: a third of the image or of the target, whichever
    // is smaller, and at least 1. A 30x30 image into 120x60 gives 10x10, the same slice width on
    // source and target.
    System.Drawing.Size size = new System.Drawing.Size(Math.Max(1, Math.Min(image.Width / 3, rect.Width / 3)), Math.Max(1, Math.Min(image.Height / 3, rect.Height / 3)));

    // A zero height drops the top and bottom rows, including the corners, so only the left and
    // right strips and the center are drawn. A zero width does the same for the columns.
    switch (scale)
    {
      case C1.Win.C1Themes.Shared.ImageScaling.TileStretchHorizontal:
        size.Height = 0;
        break;
      case C1.Win.C1Themes.Shared.ImageScaling.TileStretchVertical:
        size.Width = 0;
        break;
      default:
        break;
    }

    System.Drawing.Rectangle dst, src;
    
    // Corners are copied at their source size, in the order top-left, top-right, bottom-left,
    // bottom-right.
    if (size.Height > 0 && size.Width > 0)
    {
      dst = new System.Drawing.Rectangle(rect.Location, size);
      src = new System.Drawing.Rectangle(System.Drawing.Point.Empty, size);
      g.DrawImage(image, dst, src, GraphicsUnit.Pixel);
      
      dst.X = rect.Right - size.Width;
      src.X = image.Width - size.Width;
      g.DrawImage(image, dst, src, GraphicsUnit.Pixel);

      dst = new System.Drawing.Rectangle(new System.Drawing.Point(rect.X, rect.Bottom - size.Height), size);
      src = new System.Drawing.Rectangle(new System.Drawing.Point(0, image.Height - size.Height), size);
      g.DrawImage(image, dst, src, GraphicsUnit.Pixel);

      dst.X = rect.Right - size.Width;
      src.X = image.Width - size.Width;
      g.DrawImage(image, dst, src, GraphicsUnit.Pixel);
    }

    // The top and bottom edges stretch only horizontally across the span between the corners.
    if (size.Height > 0)
    {
      dst = new System.Drawing.Rectangle(rect.X + size.Width, rect.Y, rect.Width - 2 * size.Width, size.Height);
      src = new System.Drawing.Rectangle(size.Width, 0, image.Width - 2 * size.Width, size.Height);
      g.DrawImage(image, dst, src, GraphicsUnit.Pixel);

      dst.Y = rect.Bottom - size.Height;
      src.Y = image.Height - size.Height;
      g.DrawImage(image, dst, src, GraphicsUnit.Pixel);
    }

    if (size.Width > 0)
    {
      dst = new System.Drawing.Rectangle(rect.X, rect.Y + size.Height, size.Width, rect.Height - 2 * size.Height);
      src = new System.Drawing.Rectangle(0, size.Height, size.Width, image.Height - 2 * size.Height);
      g.DrawImage(image, dst, src, GraphicsUnit.Pixel);

      dst.X = rect.Right - size.Width;
      src.X = image.Width - size.Width;
      g.DrawImage(image, dst, src, GraphicsUnit.Pixel);
    }

    // The center cell is always drawn and stretched both ways. With both slice sizes zeroed, it
    // covers the whole rectangle.
    dst = new System.Drawing.Rectangle(rect.X + size.Width, rect.Y + size.Height, rect.Width - 2 * size.Width, rect.Height - 2 * size.Height);
    src = new System.Drawing.Rectangle(size.Width, size.Height, image.Width - 2 * size.Width, image.Height - 2 * size.Height);
    g.DrawImage(image, dst, src, GraphicsUnit.Pixel);
  }

  /// <summary>
  /// Draws the image within the specified rectangle, using the specified scaling and alignment styles.
  /// </summary>
  internal static void DrawThemeImage(System.Drawing.Graphics g, System.Drawing.Image image, System.Drawing.Rectangle rect, C1.Win.C1Themes.Shared.ImageScaling scale, C1.Win.C1Themes.Shared.ImageAlignment alignment)
  {
    float zx = 1, zy = 1;
    System.Drawing.Size size;
    System.Drawing.Rectangle r;

    switch (scale)
    {
      case C1.Win.C1Themes.Shared.ImageScaling.Hide:
        break;

      case C1.Win.C1Themes.Shared.ImageScaling.Stretch:
        g.DrawImage(image, rect);
        break;

      case C1.Win.C1Themes.Shared.ImageScaling.TileStretch:
      case C1.Win.C1Themes.Shared.ImageScaling.TileStretchHorizontal:
      case C1.Win.C1Themes.Shared.ImageScaling.TileStretchVertical:
        DrawTile(g, image, rect, scale);
        break;

      case C1.Win.C1Themes.Shared.ImageScaling.Tile:
        // Translating the brush to the rectangle's origin starts the tile pattern at rect's
        // top-left corner, not at the surface origin.
        using (System.Drawing.TextureBrush brush = new TextureBrush(image, System.Drawing.Drawing2D.WrapMode.Tile))
        {
          brush.TranslateTransform(rect.X, rect.Y);
          g.FillRectangle(brush, rect);
        }
        break;

      case C1.Win.C1Themes.Shared.ImageScaling.Scale:
      case C1.Win.C1Themes.Shared.ImageScaling.Clip:
        if (scale == C1.Win.C1Themes.Shared.ImageScaling.Scale)
        {
          size = image.Size;
          // The size check avoids dividing by zero. A zero-sized image keeps a zoom of 1. Using
          // the smaller ratio keeps the aspect ratio: 200x100 into 100x100 gives 0.5, so the image
          // is drawn at 100x50.
          if (size.Width > 0 && size.Height > 0)
            zx = zy = Math.Min(rect.Width / (float)size.Width, rect.Height / (float)size.Height);
        }

        r = rect;
        // Clip keeps a zoom of 1, so the image keeps its own size. Adding 0.5 rounds the scaled
        // size to the nearest pixel.
        r.Width = (int)(image.Width * zx + 0.5f);
        r.Height = (int)(image.Height * zy + 0.5f);
        r = Align(rect, r, alignment);
        
        if (rect.Contains(r))
        {
          g.DrawImage(image, r);
        }
        else
        {
          // A metafile is copied to a bitmap before the clipped draw.
          if (image is System.Drawing.Imaging.Metafile) image = new System.Drawing.Bitmap(image);

          // The current clip is saved, narrowed to rect for the draw, and then restored, so the
          // caller's clip is unchanged afterwards.
          using (System.Drawing.Region clip = g.Clip)
          {
            g.IntersectClip(rect);
            g.DrawImage(image, r);
            g.Clip = clip;
          }
        }
        break;
    }
  }
  #endregion
}
