/*
 * Keeps a bitmap snapshot of a chart selected into an off-screen GDI device context so that parts
 * of it can be copied back onto another surface. The constructor renders the chart once.
 * CopyRegion then block-copies each scan rectangle of a region from that memory context to a
 * destination Graphics, at the same coordinates. The memory context, its GDI bitmap and the
 * snapshot live until Dispose, which releases them in reverse order. MemoryGraphics exposes the
 * same context for drawing in between.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Runtime.InteropServices;

using C1.Win.C1Chart;
using Point = System.Drawing.Point;
using Rectangle = System.Drawing.Rectangle;
using System.Drawing.Imaging;

internal class ChartImageBlitter : IDisposable 
{
	[DllImport("gdi32.dll", SetLastError = true, ExactSpelling = true)]
	public static extern IntPtr CreateCompatibleDC(IntPtr hDC);

	[DllImport("gdi32.dll", SetLastError = true, ExactSpelling = true)]	
	public static extern bool DeleteDC(IntPtr hdc);

	[DllImport("gdi32.dll",  ExactSpelling = true)]
	public static extern IntPtr SelectObject(IntPtr hdc, IntPtr hgdiobj);

	[DllImport("gdi32.dll", SetLastError = true, ExactSpelling =true)]
	public static extern bool DeleteObject(IntPtr hgdiobj);

    [DllImport("gdi32.dll", SetLastError = true, ExactSpelling = true)]
	public static extern IntPtr CreateCompatibleBitmap(IntPtr hDC, int width, int height);

    [DllImport("GDI32.dll")]
    public static extern bool BitBlt(IntPtr hdc, int dstx, int dsty, int width, int height, IntPtr hSrc, int srcx, int srcy, int rop);

	[DllImport("Gdi32.DLL", CharSet = CharSet.Auto)]
	public static extern int GetDeviceCaps(IntPtr hdc, int nIndex);

	private Bitmap _bitmap;
	private IntPtr _dcHandle = IntPtr.Zero;
	private IntPtr _dcObjBitmap = IntPtr.Zero;
	/// <summary>
	/// The bitmap that the new memory context held before ours was selected. It is put back before
	/// the GDI bitmap is deleted.
	/// </summary>
	private IntPtr _dcOldBitmap = IntPtr.Zero;

	private Graphics _graphics;
	private Matrix _matrix;

	public ChartImageBlitter(C1Chart chart)
	{
		_bitmap = (Bitmap)chart.GetImage(ImageFormat.Bmp);

		using (Graphics g = chart.CreateGraphics())
		{
			// The chart's screen context is only borrowed to create a compatible memory context
			// and is released at once. The memory context keeps the selected bitmap and outlives
			// this block.
			IntPtr hdc = g.GetHdc();
			_dcHandle = CreateCompatibleDC(hdc);
			_dcObjBitmap = _bitmap.GetHbitmap();
			_dcOldBitmap = SelectObject(_dcHandle, _dcObjBitmap);
			_graphics = Graphics.FromHdc(_dcHandle);
			g.ReleaseHdc(hdc);
		}

		_matrix = new Matrix();
	}

	public void CopyRegion(Graphics graphics, Region region)
	{
		// An identity matrix leaves the scan rectangles in the region's own coordinates, which
		// serve as both source and destination.
		RectangleF[] regionScans = region.GetRegionScans(_matrix);


		if (regionScans != null && regionScans.Length != 0)
		{
			// Both handles stay locked until the loop ends, so neither Graphics may be drawn on
			// with GDI+ while the copies run.
			IntPtr hdcDest = graphics.GetHdc();
			IntPtr hdcSrc = this.MemoryGraphics.GetHdc();
			for (int i = 0; i < regionScans.Length; i++)
			{
				System.Drawing.Rectangle rect = Rectangle.Round(regionScans[i]);
				BitBlt(hdcDest, rect.X, rect.Y, rect.Width, rect.Height, hdcSrc, rect.X, rect.Y, 0xCC0020);
			}
			graphics.ReleaseHdc(hdcDest);
			this.MemoryGraphics.ReleaseHdc(hdcSrc);
		}
	}


	public void Dispose()
	{
		if (_graphics != null)
		{
			_graphics.Dispose();
			_graphics = null;
		}
		if (_dcHandle != IntPtr.Zero)
		{
			// The bitmap must be deselected from the context before it can be deleted, so the
			// saved one is selected back first.
			if (_dcObjBitmap != IntPtr.Zero)
			{
				if (_dcOldBitmap != IntPtr.Zero)
				{
					SelectObject(_dcHandle, _dcOldBitmap);
					_dcOldBitmap = IntPtr.Zero;
				}
				DeleteObject(_dcObjBitmap);
				_dcObjBitmap = IntPtr.Zero;
			}
			DeleteDC(_dcHandle);
			_dcHandle = IntPtr.Zero;
		}
		if (_matrix != null)
		{
			_matrix.Dispose();
			_matrix = null;
		}
		if (_bitmap != null)
		{
			_bitmap.Dispose();
			_bitmap = null;
		}
	}

	public Graphics MemoryGraphics
	{
		get { return _graphics; }
	}

	/// <summary>
	/// Returns the second device capability divided by the first for the desktop context. A zero
	/// first value yields infinity or NaN rather than an exception.
	/// </summary>
	public static float GetDisplayScale()
	{
		using (Graphics graphics = Graphics.FromHwnd(IntPtr.Zero))
		{
			IntPtr hdc = graphics.GetHdc();
			float hordpi = GetDeviceCaps(hdc, 10);
			float verdpi = GetDeviceCaps(hdc, 117);

			graphics.ReleaseHdc(hdc);

			return verdpi / hordpi;
		}
	}

	internal class ChartCodes
	{
		public const int Code0 = 0, Code2 = 2, Code4 = 4, Code6 = 6, Code8 = 8, Code10 = 10, Code12 = 12, Code14 = 14, Code16 = 16, Code18 = 18, Code20 = 20, Code22 = 22, Code24 = 24, Code26 = 26, Code28 = 28, Code30 = 30, Code32 = 32, Code34 = 34, Code36 = 36, Code38 = 38, Code40 = 40, Code42 = 42, Code44 = 44;
		public const int Code88 = 88, Code90 = 90, Code110 = 110, Code111 = 111, Code112 = 112, Code113 = 113, Code114 = 114, Code115 = 115, Code116 = 116, Code117 = 117;
		public const int Code118 = 118;
	}
}
