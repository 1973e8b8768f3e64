using System;
using System.ComponentModel;
using System.Reflection;
using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Drawing2D;
using System.IO;
using C1.Util.Win;

//**********************************************************************************
// ImageTools

internal class ImageTools
{
	// vars
	// dots per inch
	private static float 		GDIPLUS_DPI_X;
	/// <summary>
	/// All of these values come from ReadDeviceDpi and can be read again through RefreshDpi.
	/// </summary>
	private static float 		GDIPLUS_DPI_Y;
	private static float 		GDILIB_DPI_X;
	private static float 		GDILIB_DPI_Y;
	// printer DPI
	private static float		GDIPLUS_PRINTER_DPI_X = 0;
	private static float		GDIPLUS_PRINTER_DPI_Y = 0;

	// cached reflection info
	private static System.Reflection.MethodInfo _miFindEncoder;
	private static System.Reflection.FieldInfo _fiInterpolationColorsWasSet;

	// constructor
	static ImageTools()
	{
		// vars
		ReadDeviceDpi(out GDIPLUS_DPI_X, out GDIPLUS_DPI_Y, out GDILIB_DPI_X, out GDILIB_DPI_Y, 
			out GDIPLUS_PRINTER_DPI_X, out GDIPLUS_PRINTER_DPI_Y);

		// Private framework members are looked up by reflection; a missing member leaves the
		// cached field null.
		_miFindEncoder = typeof(System.Drawing.Imaging.ImageFormat).GetMethod("FindEncoder",
			BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, new System.Type[0], null);

		_fiInterpolationColorsWasSet = typeof(LinearGradientBrush).GetField("interpolationColorsWasSet",
			BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
	}

	internal static double ComputeAngle(double cross, double dy, double dx, double vx, double vy)
	{
		// The angle is the arccosine of dx over the vector length, from 0 to π; a negative cross
		// product maps it to 2π minus that value. dy=0 with dx=0 gives NaN.
		double num1 = Math.Acos(dx / Math.Sqrt((dy * dy) + (dx * dx)));

		if (cross < 0.0)
			num1 = ((2.0 * 3.1415926535897931) - num1);

		return num1;
	}

	internal static Color IdentityColor(Color clr)
	{
		return clr;
	}

	internal static bool HasInterpolationColors(LinearGradientBrush br)
	{
		return _fiInterpolationColorsWasSet != null && (bool)_fiInterpolationColorsWasSet.GetValue(br);
	}

	public static Metafile MetafileFromBytes(byte[] data)
	{
        // The bytes are first tried as raw EMF bits; if that fails, they are parsed as a stream
        // through GDI+.
        var hmf = Win32.SetEnhMetaFileBits((uint)data.Length, data);
        if (hmf != IntPtr.Zero)
            return new Metafile(hmf, true);

		MemoryStream ms = new MemoryStream();
		ms.Write(data, 0, data.Length);
		ms.Seek(0, SeekOrigin.Begin);

		try
		{
			return new Metafile(ms);
		}
		catch
		{
			return null;
		}
	}

	public static byte[] MetafileToBytes(Metafile mf)
	{
		// The work is done on a clone, so the caller's metafile is never disposed or changed.
		using (Metafile clone = (Metafile)mf.Clone())
		{
			MetafileHeader header = clone.GetMetafileHeader();

			// WMF (return WMF bits)
			if (header.IsWmf())
			{
				// get parameters
				int width = clone.Width;
				int height = clone.Height;
				float vRes = clone.VerticalResolution;

				// convert
				IntPtr henh = clone.GetHenhmetafile();

				// extract WMF data
				uint emfSize = Win32.GdipEmfToWmfBits(henh, 0, null, Win32.MM_ANISOTROPIC, 0);
				if (emfSize > 0)
				{
					// create Aldus placeable metafile header
					Win32.WMF_SPECIAL_HEADER special = new Win32.WMF_SPECIAL_HEADER();

					// This is the fixed key of the placeable metafile header.
					special.Key = (uint)Convert.ChangeType(0x9AC6CDD7, typeof(uint), null);
					special.Handle = 0;
					special.Left = 0;
					special.Top = 0;
					special.Right = (short)width;
					special.Bottom = (short)height;
					// The units per inch come from the vertical resolution, cut down to ushort.
					special.Inch = (ushort) vRes;
					special.Reserved = 0;

					// compute checksum
					special.Checksum = 0;
					special.Checksum ^= (ushort)(special.Key);
					special.Checksum ^= (ushort)((special.Key & 0xFFFF0000) >> 16);
					special.Checksum ^= special.Handle;
					special.Checksum ^= (ushort)special.Left;
					special.Checksum ^= (ushort)special.Top;
					special.Checksum ^= (ushort)special.Right;
					special.Checksum ^= (ushort)special.Bottom;
					special.Checksum ^= special.Inch;
					special.Checksum ^= (ushort)(special.Reserved);
					special.Checksum ^= (ushort)((special.Reserved & 0xFFFF0000) >> 16);

					// get wmf bits
					byte[] bits = new byte[emfSize];
					Win32.GdipEmfToWmfBits(henh, emfSize, bits, Win32.MM_ANISOTROPIC, 0);
					Win32.DeleteEnhMetaFile(henh);

					// convert enh to wmf
					MemoryStream stm = new MemoryStream();
					BinaryWriter wr = new BinaryWriter(stm);
					// The field order matches the on-disk header layout and must not change.
					wr.Write(special.Key);
					wr.Write(special.Handle);
					wr.Write(special.Left);
					wr.Write(special.Top);
					wr.Write(special.Right);
					wr.Write(special.Bottom);
					wr.Write(special.Inch);
					wr.Write(special.Reserved);
					wr.Write(special.Checksum);
					wr.Write(bits, 0, bits.Length);
					wr.Close();
					return stm.ToArray();
				}
				else
					return null;
			}
			// EMF (return EMF bits)
			else if (header.IsEmfOrEmfPlus())
			{
				// convert
				IntPtr henh = clone.GetHenhmetafile();

				// extract EMF data
				uint emfSize = Win32.GetEnhMetaFileBits(henh, 0, IntPtr.Zero);
				if (emfSize > 0)
				{
					// extract data
					byte[] bits = new byte[emfSize];
					Win32.GetEnhMetaFileBits(henh, emfSize, bits);
					Win32.DeleteEnhMetaFile(henh);
					return bits;
				}
				else
					return null;
			}

			// Any other metafile type gives null, so WriteMetafile returns false.
			return null;
		}
	}

	public static bool WriteMetafile(Metafile image, Stream stream)
	{
		byte[] buffer = ImageTools.MetafileToBytes(image);
		if (buffer == null)
			return false;
		stream.Write(buffer, 0, buffer.Length);
		return true;
	}

	public static bool SaveMetafile(Metafile image, string filename)
	{
		using(FileStream stream = new FileStream(filename, System.IO.FileMode.Create))
			return ImageTools.WriteMetafile(image, stream);
	}

	// save image to memory stream
	public static MemoryStream ImageToStream(Image image, ImageFormat format)
	{
		return SaveImageToStream(image, format, true);
	}

	public static MemoryStream SaveImageToStream(Image image, ImageFormat format, bool supportMf)
	{
		MemoryStream bufferStream = new MemoryStream();

		try
		{
			bool saved = false;

			// Metafiles keep their vector bits; if that fails they fall through to raster
			// encoding.
			if (supportMf && image is Metafile)
				saved = ImageTools.WriteMetafile((Metafile)image, bufferStream);
			
			if (!saved)
			{
				// If cannot find codec info, then can't do Image.Save
				if (FindImageEncoder(format) == null)
					// save as png
					image.Save(bufferStream, System.Drawing.Imaging.ImageFormat.Png);
				else
				{
					// save with the selected ImageFormat
					try
					{
						image.Save(bufferStream, format);
					}
					catch
					{
						// If the chosen format fails and it was not already PNG, PNG is tried
						// once; a PNG failure gives null.
						if (format.Guid != System.Drawing.Imaging.ImageFormat.Png.Guid)
							// save as png
							image.Save(bufferStream, System.Drawing.Imaging.ImageFormat.Png);
						else
						{
							return null;
						}
					}
				}
			}

			// An empty stream counts as failure and is closed rather than returned.
			if (bufferStream.Length > 0)
				return bufferStream;
			bufferStream.Close();
			return null;
		}
		catch
		{
			return null;
		}
	}		// SaveImageToStream

	//**********************************************************************************
	// ImageToBytes

	// save image to bytes
	public static byte[] ImageToBytes(Image image, ImageFormat format, bool supportMf)
	{
		MemoryStream bufferStream = null;
		try
		{
			bufferStream = SaveImageToStream(image, format, supportMf);
			return (bufferStream == null ? null : bufferStream.ToArray());
		}
		finally
		{
			if (bufferStream != null)
				bufferStream.Dispose();
		}
	}		// ImageToBytes

	//**********************************************************************************
	// ImageFromBytes

	// load image from bytes
	public static Image ImageFromBytes(byte[] bytes)
	{
		if (bytes == null || bytes.Length == 0)
			return null;

		MemoryStream bufferStream = new MemoryStream();
		bufferStream.Write(bytes, 0, bytes.Length);
		bufferStream.Seek(0, SeekOrigin.Begin);

		try
		{
			// The stream stays open on success because Image.FromStream needs it for the image's
			// lifetime.
			return Image.FromStream(bufferStream);
		}
		catch
		{
			bufferStream.Dispose();
			return null;
		}
	}		// ImageFromBytes

	//**********************************************************************************
	// FindImageEncoder

	// get image codec info
	public static ImageCodecInfo FindImageEncoder(ImageFormat format)
	{
		try
		{
			return (_miFindEncoder == null) ? null :
				_miFindEncoder.Invoke(format, null) as ImageCodecInfo;
		}
		catch
		{
			return null;
		}
	}		// FindImageEncoder

	//**********************************************************************************
	// ReadDeviceDpi

	// set screen DPIs
	public static void ReadDeviceDpi(out float gdiPlusX, out float gdiPlusY, 
		out float gdiX, out float gdiY,
		out float gdiPlus_PrinterX, out float gdiPlus_PrinterY)
	{
		try
		{
			// A window handle of zero gives the screen context.
			using (Graphics gdiPlus = Graphics.FromHwnd(IntPtr.Zero))
			{
				gdiPlusX = gdiPlus.DpiX;
				gdiPlusY = gdiPlus.DpiY;
				IntPtr dc = gdiPlus.GetHdc();
				int horzsize = Win32.GetDeviceCaps(dc, 4);	// HORZSIZE
				int vertsize = Win32.GetDeviceCaps(dc, 6);	// VERTSIZE
				int physicalWidth = Win32.GetDeviceCaps(dc, 118);	// DESKTOPHORZRES
				int physicalHeight = Win32.GetDeviceCaps(dc, 117);	// DESKTOPVERTRES
				int horzres = Win32.GetDeviceCaps(dc, 8);		// HORZRES
				int vertres = Win32.GetDeviceCaps(dc, 10);		// VERTRES

				// gdi
				gdiX = (float)(horzres * 25.4 / horzsize);
				gdiY = (float)(vertres * 25.4 / vertsize);
				// gdi plus, printer
				gdiPlus_PrinterX = (float)Math.Round(gdiPlusX * physicalWidth / horzres);
				gdiPlus_PrinterY = (float)Math.Round(gdiPlusY * physicalHeight / vertres);
				// release
				gdiPlus.ReleaseHdc(dc);
			}

		}
		catch
		{
			// Without a screen, the values all fall back to the default bitmap resolution.
			using(Bitmap bmp = new Bitmap(1, 1))
			{
				gdiPlusX = bmp.HorizontalResolution;
				gdiPlusY = bmp.VerticalResolution;
			}

			gdiX = gdiPlusX;
			gdiY = gdiPlusY;
			gdiPlus_PrinterX = gdiPlusX;
			gdiPlus_PrinterY = gdiPlusY;
		}
	}

	//**********************************************************************************
	// RefreshDpi
	[EditorBrowsable(EditorBrowsableState.Never)]
	public static void RefreshDpi()
	{
		// vars
		ReadDeviceDpi(out GDIPLUS_DPI_X, out GDIPLUS_DPI_Y, out GDILIB_DPI_X, out GDILIB_DPI_Y,
			out GDIPLUS_PRINTER_DPI_X, out GDIPLUS_PRINTER_DPI_Y);
	}

	// get handle for Font using screen DC
	[EditorBrowsable(EditorBrowsableState.Never)]
	public static IntPtr GetFontHandle(Font font)
	{
		using(Bitmap bmp = new Bitmap(1, 1))
		{
			using (Graphics g = Graphics.FromImage(bmp))
			{
				// The font handle outlives the bitmap and the Graphics; the caller owns it.
				return CreateFontHandle(font, g);
			}
		}
	}

	// get handle for Font using supplied Graphics object
	[EditorBrowsable(EditorBrowsableState.Never)]
	public static IntPtr CreateFontHandle(Font font, Graphics g)
	{
        Win32.LOGFONT logfont = new Win32.LOGFONT();
		font.ToLogFont(logfont, g);
		return Win32.CreateFontIndirect(logfont);
	}

	//**********************************************************************************
	// Properties
	public static float ScreenDpiX
	{
		get { return GDIPLUS_DPI_X; }
	}

    public static float ScreenDpiY
    {
        get { return GDIPLUS_DPI_Y; }
    }

	public static float PhysicalDpiX
	{
		get { return GDILIB_DPI_X; }
	}

    public static float PhysicalDpiY
    {
        get { return GDILIB_DPI_Y; }
    }

	/// <summary>
	/// Despite the name, these return the scaled printer DPI.
	/// </summary>
	public static float OffsetX
	{
		get { return GDIPLUS_PRINTER_DPI_X; }
	}

	public static float OffsetY
	{
		get { return GDIPLUS_PRINTER_DPI_Y; }
	}
}		// ImageTools

namespace C1.TalreNex
{
	//**********************************************************************************
	// GraphicsHolder

	/// <summary>
	/// Wraps "Graphics" instance that was completely (finally) prepared for printing or drawing in UI.
	/// Also, this class supports proper cleanup of any resources that are temporarily allocated and/or
	/// remain alive after creation of "Graphics" instance.
	/// </summary>
	[EditorBrowsable(EditorBrowsableState.Never)]
	public class GraphicsHolder : IDisposable
	{
		/// <summary>
		/// Gets the "Graphics" instance, properly initialized and prepared for printing or drawing in UI.
		/// </summary>
		public Graphics Graphics { get; private set; }
		/// <summary>
		/// Gets horizontal resolution of the Graphics.
		/// </summary>
		public float DpiX { get; private set; }
		/// <summary>
		/// Gets vertical resolution of the Graphics.
		/// </summary>
		public float DpiY { get; private set; }

		private IntPtr _hDC = IntPtr.Zero;
		private Bitmap _bmp = null;
		private bool _allocated = false;

		/// <summary>
		/// When an instance is obtained with this factory method,
		/// it will also take care to cleanup any allocated resources
		/// when <see cref="Dispose"/> is called.
		/// </summary>
		public static GraphicsHolder FromDC(IntPtr dc)
		{
			return new GraphicsHolder(System.Drawing.Graphics.FromHdc(dc), dc, null, true);
		}
		/// <summary>
		/// When an instance is obtained with this factory method,
		/// it will NOT take care to cleanup any allocated resources
		/// when <see cref="Dispose"/> is called.
		/// </summary>
		public static GraphicsHolder FromGraphics(Graphics g)
		{
			return new GraphicsHolder(g, IntPtr.Zero, null, false);
		}
		/// <summary>
		/// When an instance is obtained with this factory method,
		/// it will also take care to cleanup any allocated resources
		/// when <see cref="Dispose"/> is called.
		/// </summary>
		public static GraphicsHolder FromScreen()
		{
			try
			{
				// The Graphics is created from the desktop window, so no HDC is stored and none is
				// deleted.
				return new GraphicsHolder(System.Drawing.Graphics.FromHwnd(IntPtr.Zero), IntPtr.Zero, null, true);
			}
			catch
			{
				// sometimes the screen device context is unavailable
				// (e.g. running under a console session - only accessible via remote desktop connection)
				return FromBitmap();
			}
		}
		/// <summary>
		/// When an instance is obtained with this factory method,
		/// it will also take care to cleanup any allocated resources
		/// when <see cref="Dispose"/> is called.
		/// </summary>
		public static GraphicsHolder FromBitmap()
		{
			var bmp = new Bitmap(1, 1);
			return new GraphicsHolder(Graphics.FromImage(bmp), IntPtr.Zero, bmp, true);
		}
		private GraphicsHolder(Graphics g, IntPtr dc, Bitmap bmp, bool allocated)
		{
			Graphics = g;
			// The DPI is captured once at construction, so it stays readable after Dispose.
			DpiX = g != null ? g.DpiX : 0;
			DpiY = g != null ? g.DpiY : 0;
			_hDC = dc;
			_bmp = bmp;
			_allocated = allocated;
		}
		private GraphicsHolder()
			: this(null, IntPtr.Zero, null, false)
		{
		}
		/// <summary>
		/// Disposes the underlying "Graphics" object, and frees up all resources that may have
		/// been allocated internally or during the initialization of graphics context.
		/// </summary>
		public void Dispose()
		{
			// Holders made by FromGraphics have allocated false, so the caller's Graphics is left
			// alive.
			if (_allocated)
			{
				if (Graphics != null)
					Graphics.Dispose();
				if (_hDC != IntPtr.Zero)
					Win32.DeleteDC(_hDC);
				if (_bmp != null)
					_bmp.Dispose();
			}
			// The fields are cleared, so a second Dispose does nothing.
			Graphics = null;
			_hDC = IntPtr.Zero;
			_bmp = null;
		}
		/// <summary>
		/// Gets empty instance of the GraphicsHolder, which doesn't hold the "Graphics" instance.
		/// </summary>
		public static readonly GraphicsHolder Empty = new GraphicsHolder();
	}	// GraphicsHolder
}
