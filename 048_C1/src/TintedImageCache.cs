/*
 * Produces recolored copies of one base image for each button state. The image's shape serves as
 * an alpha mask filled with the state's ForeColor, and one bitmap is cached per color. The base
 * image's pixels are read into an array once, on first use. Each new color rewrites that array's
 * color bits and copies it into a new bitmap. Setting a different BaseImage drops the array and
 * disposes the cached bitmaps, Dispose disposes only the cached bitmaps, and the base image itself
 * is never disposed here.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Runtime.InteropServices;

using Win = System.Windows.Forms;
using C1.Framework;

/// <summary>
/// Paint info.
/// </summary>
internal class TintedImageCache : IDisposable
{
	private Image image;
	private int[] pixels;
	private Size size;

	/// <summary>
	/// Keyed by the whole Color value, so two colors with equal RGB but different alpha get
	/// separate bitmaps, even though alpha is ignored when tinting.
	/// </summary>
	private readonly Dictionary<Color, Image> stateCache = new Dictionary<Color, Image>();

	private readonly StateAppearance defaultState = new StateAppearance();
	private readonly StateAppearance selectedState = new StateAppearance();
	private readonly StateAppearance hotState = new StateAppearance();
	private readonly StateAppearance disabledState = new StateAppearance();

	public StateAppearance DefaultState
	{
		get { return defaultState; }
	}

	public StateAppearance SelectedState
	{
		get { return selectedState; }
	}

	public StateAppearance HotState
	{
		get { return hotState; }
	}

	public StateAppearance DisabledState
	{
		get { return disabledState; }
	}

	public Image BaseImage
	{
		get { return image; }
		set	
		{ 
			if (image != value)
			{
				image = value;
				pixels = null;
				Clear();
			}
		}
	}

	/// <summary>
	/// Selected, Hot and Disabled map to their own state, and any other value uses DefaultState.
	/// Only ForeColor chooses the tint.
	/// </summary>
	internal Image GetImage(ButtonDrawState state)
	{
		switch (state)
		{
			case ButtonDrawState.Selected: return GetStateImage(selectedState.ForeColor);
			case ButtonDrawState.Hot:      return GetStateImage(hotState.ForeColor);
			case ButtonDrawState.Disabled: return GetStateImage(disabledState.ForeColor);
			default: return GetStateImage(defaultState.ForeColor);
		}
	}

	internal Color GetBackColor(ButtonDrawState state)
	{
		switch (state)
		{
			case ButtonDrawState.Selected: return selectedState.BackColor;
			case ButtonDrawState.Hot:      return hotState.BackColor;
			case ButtonDrawState.Disabled: return disabledState.BackColor;
		}
		return defaultState.BackColor;
	}

	internal Thickness GetMargin(ButtonDrawState state)
	{
		switch (state)
		{
			case ButtonDrawState.Selected: return selectedState.Margin;
			case ButtonDrawState.Hot:      return hotState.Margin;
			case ButtonDrawState.Disabled: return disabledState.Margin;
		}
		return defaultState.Margin;
	}

	internal Color GetBorderColor(ButtonDrawState state)
	{
		switch (state)
		{
			case ButtonDrawState.Selected: return selectedState.BorderColor;
			case ButtonDrawState.Hot:      return hotState.BorderColor;
			case ButtonDrawState.Disabled: return disabledState.BorderColor;
		}
		return defaultState.BorderColor;
	}

	public void Dispose()
	{
		Clear();
	}

	void Clear()
	{
		foreach (Image i in stateCache.Values)
		{
			if (i != null)
			{
				i.Dispose();
			}
		}
		stateCache.Clear();
	}

	private Image GetStateImage(Color c)
	{
		// Keeps only the low 24 bits (the RGB), so the color's alpha never reaches the image; for
		// example 0x80FF0000 becomes 0x00FF0000.
		int pixel = c.ToArgb() & 0xffffff;

		Image image;
		if (!stateCache.TryGetValue(c, out image))
		{
			image = this.image;
			// With no base image, null is returned and nothing is cached, so the cache can still
			// fill after a later BaseImage set.
			if (image != null)
			{
				if (pixels == null)
				{
					int width = image.Width;
					int height = image.Height;
					size = new Size(width, height);
					// Size is captured along with the pixels, so later calls reuse both without
					// reading the image again.
					pixels = GetPixels(image, width, height);
				}

				image = GetStateImage(pixels, pixel, size);

				stateCache.Add(c, image);
			}
		}
		return image;
	}

	private static int[] GetPixels(Image image, int width, int height)
	{
		int length = width*height;
		int[] pixels = new int[length];

		// Redrawing onto a 32bpp ARGB bitmap gives one fixed pixel format whatever the source. Its
		// stride is exactly width times 4 bytes, so one Marshal.Copy of width*height ints reads
		// all rows with no padding.
		Bitmap bitmap = new Bitmap(width, height, System.Drawing.Imaging.PixelFormat.Format32bppArgb);
		using (Graphics g = Graphics.FromImage(bitmap))
		{
			g.DrawImage(image, 0, 0, width, height);
		}
		System.Drawing.Imaging.BitmapData bdata = bitmap.LockBits(new Rectangle(0,0,width,height), System.Drawing.Imaging.ImageLockMode.ReadOnly, System.Drawing.Imaging.PixelFormat.Format32bppArgb);
		Marshal.Copy(bdata.Scan0, pixels, 0, length);
		bitmap.UnlockBits(bdata);
		bitmap.Dispose();

		// invert alpha channel
		for (int i = 0; i < length; ++i)
		{
			// Complementing and shifting left by 8 puts 255 minus the source red in the top byte.
			// An opaque black pixel (0xFF000000) becomes 0xFFFFFF00, fully opaque, and an opaque
			// white one (0xFFFFFFFF) becomes 0x00000000, fully clear. The lower 24 bits are
			// overwritten when a color is applied.
			pixels[i] = ~pixels[i]<<8;
		}

		return pixels;
	}

	private static Image GetStateImage(int[] pixels, int color, Size size)
	{
		int length = size.Width * size.Height;

		// set rgb in pixels
		for (int i = 0; i < length; ++i)
		{
			// Rewrites the shared array in place, keeping the top byte and replacing the rest with
			// the color, so the same array serves every later color. Example: 0xFFFFFF00 with
			// color 0x00FF0000 becomes 0xFFFF0000.
			pixels[i] = (pixels[i] & unchecked((int)0xff000000)) | color;
		}

		Bitmap bitmap = new Bitmap(size.Width, size.Height, System.Drawing.Imaging.PixelFormat.Format32bppArgb);
		System.Drawing.Imaging.BitmapData bdata = bitmap.LockBits(new Rectangle(0,0,size.Width,size.Height), System.Drawing.Imaging.ImageLockMode.WriteOnly, System.Drawing.Imaging.PixelFormat.Format32bppArgb);
		Marshal.Copy(pixels, 0, bdata.Scan0, length);
		bitmap.UnlockBits(bdata);
		
		// The returned bitmap is stored in stateCache, and Clear disposes it.
		return bitmap;
	}
}
