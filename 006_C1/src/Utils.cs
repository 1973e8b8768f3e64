/*
 * Draws an image into a target rectangle in one of several scaling modes, and defines the solid
 * theme brush. DrawScaledImage stretches the image, or scales it uniformly or keeps it unscaled
 * and then aligns and clips it, or draws it nine-slice through TileStretchImage, or tiles it.
 * ThemeSolidBrush holds one color, writes and reads it as one line, compares by ARGB, and makes no
 * GDI+ brush for an empty or transparent color.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using C1.Win.C1Themes.Shared;

internal static class ImageRenderer
{
	/// <summary>
	/// The caller places bounds at the container's top-left; this shifts them by the free space,
	/// halving with integer division. Example: a 100x50 container with 40x20 bounds and
	/// CenterCenter gives dx 60, dy 30 and an offset of 30,15. Oversized bounds make dx or dy
	/// negative, moving left or up.
	/// </summary>
	private static Rectangle Align(Rectangle containingRectangle, Rectangle bounds, ImageAlignment alignment)
	{
		int dx = containingRectangle.Width - bounds.Width;
		int dy = containingRectangle.Height - bounds.Height;
		switch (alignment)
		{
			case ImageAlignment.RightTop:
				bounds.Offset(dx, 0);
				break;
			case ImageAlignment.CenterTop:
				bounds.Offset(dx / 2, 0);
				break;
			case ImageAlignment.LeftCenter:
				bounds.Offset(0, dy / 2);
				break;
			case ImageAlignment.RightCenter:
				bounds.Offset(dx, dy / 2);
				break;
			case ImageAlignment.CenterCenter:
				bounds.Offset(dx / 2, dy / 2);
				break;
			case ImageAlignment.LeftBottom:
				bounds.Offset(0, dy);
				break;
			case ImageAlignment.RightBottom:
				bounds.Offset(dx, dy);
				break;
			case ImageAlignment.CenterBottom:
				bounds.Offset(dx / 2, dy);
				break;
			// LeftTop, and any value not listed, keeps the original position.
			default:
				// no need to offset
				break;
		}
		return bounds;
	}

	/// <summary>
	/// Nine-slice drawing: corners are copied 1:1, edges are stretched along one axis and the
	/// centre along both. A slice is a third of the smaller of image and target, at least 1 pixel.
	/// Example: a 30x30 image in 200x60 gives 10x10 corners and a 180x40 centre. The horizontal
	/// mode zeroes the height, leaving the side columns and a full-height centre.
	/// </summary>
	private static void TileStretchImage(System.Drawing.Graphics graphics, Image image, Rectangle targetBounds, C1.Win.C1Themes.Shared.ImageScaling scaling)
	{
		// size of the sides:
		Size side = new Size(Math.Max(1, Math.Min(image.Width / 3, targetBounds.Width / 3)),
			Math.Max(1, Math.Min(image.Height / 3, targetBounds.Height / 3)));
		if (scaling == C1.Win.C1Themes.Shared.ImageScaling.TileStretchHorizontal)
		{
			side.Height = 0;
		}
		if (scaling == C1.Win.C1Themes.Shared.ImageScaling.TileStretchVertical)
		{
			side.Width = 0;
		}

		Rectangle rn; // screen rectangle
		Rectangle ri; // image rectangle

		// corners:
		if (side.Height > 0 && side.Width > 0)
		{
			rn = new Rectangle(targetBounds.Location, side);
			ri = new Rectangle(Point.Empty, side);
			graphics.DrawImage(image, rn, ri, GraphicsUnit.Pixel);

			// Same size as the first corner, moved to the right edge of both the target and the
			// image.
			rn.X = targetBounds.Right - side.Width;
			ri.X = image.Width - side.Width;
			graphics.DrawImage(image, rn, ri, GraphicsUnit.Pixel);

			rn = new Rectangle(new Point(targetBounds.X, targetBounds.Bottom - side.Height), side);
			ri = new Rectangle(new Point(0, image.Height - side.Height), side);
			graphics.DrawImage(image, rn, ri, GraphicsUnit.Pixel);

			rn.X = targetBounds.Right - side.Width;
			ri.X = image.Width - side.Width;
			graphics.DrawImage(image, rn, ri, GraphicsUnit.Pixel);
		}

		// horizontal sides:
		if (side.Height > 0)
		{
			rn = new Rectangle(targetBounds.X + side.Width, targetBounds.Y, targetBounds.Width - 2 * side.Width, side.Height);
			ri = new Rectangle(side.Width, 0, image.Width - 2 * side.Width, side.Height);
			graphics.DrawImage(image, rn, ri, GraphicsUnit.Pixel);

			rn.Y = targetBounds.Bottom - side.Height;
			ri.Y = image.Height - side.Height;
			graphics.DrawImage(image, rn, ri, GraphicsUnit.Pixel);
		}

		// vertical sides:
		if (side.Width > 0)
		{
			rn = new Rectangle(targetBounds.X, targetBounds.Y + side.Height, side.Width, targetBounds.Height - 2 * side.Height);
			ri = new Rectangle(0, side.Height, side.Width, image.Height - 2 * side.Height);
			graphics.DrawImage(image, rn, ri, GraphicsUnit.Pixel);

			rn.X = targetBounds.Right - side.Width;
			ri.X = image.Width - side.Width;
			graphics.DrawImage(image, rn, ri, GraphicsUnit.Pixel);
		}

		// central rectangle:
		rn = new Rectangle(targetBounds.X + side.Width,
			targetBounds.Y + side.Height,
			targetBounds.Width - 2 * side.Width,
			targetBounds.Height - 2 * side.Height);
		ri = new Rectangle(side.Width,
			side.Height,
			image.Width - 2 * side.Width,
			image.Height - 2 * side.Height);
		// A zeroed side makes the centre span that whole dimension, which is what stretches the
		// middle in the one-axis modes.
		graphics.DrawImage(image, rn, ri, GraphicsUnit.Pixel);
	}

	/// <summary>
	/// A scaling value not handled by the switch draws nothing.
	/// </summary>
	internal static void DrawScaledImage(System.Drawing.Graphics graphics, Image image, Rectangle targetBounds, C1.Win.C1Themes.Shared.ImageScaling scaling, C1.Win.C1Themes.Shared.ImageAlignment alignment)
	{
		float scaleX = 1;
		float scaleY = 1;
		switch (scaling)
		{
			case C1.Win.C1Themes.Shared.ImageScaling.Hide:
				// do nothing
				break;
			case C1.Win.C1Themes.Shared.ImageScaling.Stretch:
				graphics.DrawImage(image, targetBounds);
				break;
			case C1.Win.C1Themes.Shared.ImageScaling.Scale:
			case C1.Win.C1Themes.Shared.ImageScaling.Clip:
				{
					Size imageSize = image.Size;
					// Clip keeps scale 1, and so does a zero-sized image. Example: a 100x50 image
					// in 60x60 gives min(0.6, 1.2) = 0.6, so 60x30.
					if (scaling == C1.Win.C1Themes.Shared.ImageScaling.Scale && imageSize.Width > 0 && imageSize.Height > 0)
					{
						// find max stretch factor that fits into the target rectangle
						scaleX = scaleY = Math.Min((float)targetBounds.Width / (float)imageSize.Width, (float)targetBounds.Height / (float)imageSize.Height);
					}
					// scale image accordingly
					Rectangle bounds2 = targetBounds;
					// Adding 0.5 before the int cast rounds positive sizes to the nearest pixel.
					bounds2.Width = (int)(image.Width * scaleX + 0.5f);
					bounds2.Height = (int)(image.Height * scaleY + 0.5f);
					// align image within the target rectangle
					bounds2 = Align(targetBounds, bounds2, alignment);
					// draw scaled image
					if (targetBounds.Contains(bounds2))
					{
						graphics.DrawImage(image, bounds2);
					}
					else
					{
						if (image is Metafile)  // clipping does not work for metafiles
						{
							image = new Bitmap(image);
						}
						// Graphics.Clip returns a copy of the region, which is restored after
						// drawing and disposed by the using block.
						using (var saveRegion = graphics.Clip)
						{
							graphics.IntersectClip(targetBounds);
							graphics.DrawImage(image, bounds2);
							graphics.Clip = saveRegion;
						}
					}
					break;
				}
			case C1.Win.C1Themes.Shared.ImageScaling.TileStretch:
			case C1.Win.C1Themes.Shared.ImageScaling.TileStretchHorizontal:
			case C1.Win.C1Themes.Shared.ImageScaling.TileStretchVertical:
				TileStretchImage(graphics, image, targetBounds, scaling);
				break;
			case C1.Win.C1Themes.Shared.ImageScaling.Tile:
				using (var brush = new TextureBrush(image, WrapMode.Tile))
				{
					// Anchors the texture at the target's top-left corner instead of the graphics
					// origin.
					brush.TranslateTransform(targetBounds.X, targetBounds.Y);
					graphics.FillRectangle(brush, targetBounds);
				}
				break;
		}
	}
}

/// <summary>
/// Defines a solid background brush.
/// </summary>
internal class ThemeSolidBrush : ThemeBrush
{
	/// <summary>
	/// With this default, a new brush paints nothing, because CreateBrush returns null for it.
	/// </summary>
	private static readonly Color DefaultColor = Color.Transparent;

	private Color _solidColor = DefaultColor;

	public ThemeSolidBrush()
	{
	}

	public ThemeSolidBrush(Color color)
	{
		_solidColor = color;
	}

	protected override void WriteTo(SettingsTextBuffer sb)
	{
		sb.Add(GradientConverter.ColorToString(_solidColor));
	}

	protected override bool ReadFrom(SettingsTextBuffer reader)
	{
		// As an out argument, _solidColor is overwritten by the parser even when parsing fails. A
		// failed ReadLine leaves it unchanged.
		if (!reader.ReadLine() || !GradientConverter.TryParseColor(reader.CurrentLine, out _solidColor))
		{
			return false;
		}
		return true;
	}

	/// <summary>
	/// A brush of another type is ignored and the color is kept.
	/// </summary>
	public override void CopyFrom(ThemeBrush brush)
	{
		var solidBrush = brush as ThemeSolidBrush;
		if (solidBrush != null)
		{
			_solidColor = solidBrush._solidColor;
		}
	}

	/// <summary>
	/// Callers must handle null. A returned SolidBrush is theirs to dispose.
	/// </summary>
	public override System.Drawing.Brush CreateBrush(Rectangle bounds)
	{
		return (_solidColor.IsEmpty || _solidColor == Color.Transparent) ? null : new SolidBrush(Color);
	}

	public override bool IsGradient()
	{
		return false;
	}

	/// <summary>
	/// Hash and Equals both use ARGB only, so a named color and an unnamed one with the same value
	/// are equal.
	/// </summary>
	public override int GetHashCode()
	{
		return _solidColor.ToArgb();
	}

	public override bool Equals(object obj)
	{
		var other = obj as ThemeSolidBrush;
		return (other != null) && (_solidColor.ToArgb() == other._solidColor.ToArgb());
	}

	public Color Color
	{
		get { return _solidColor; }
		set { _solidColor = value; }
	}
}
