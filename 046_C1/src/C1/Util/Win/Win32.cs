using System;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace C1.Util.Win
{
	/// <summary>
	/// Windows API declarations used by this assembly (this assembly's own copy of the shared piece).
	/// </summary>
	internal static class Win32
	{
		#region constants
		public const int HTNOWHERE = 0;
		public const int HTCLIENT = 1;
		public const int HTTRANSPARENT = -1;

		public const int WM_SETFOCUS = 0x0007;
		public const int WM_KILLFOCUS = 0x0008;
		public const int WM_KEYDOWN = 0x0100;
		public const int WM_KEYUP = 0x0101;
		public const int WM_CHAR = 0x0102;
		public const int WM_SYSKEYDOWN = 0x0104;
		public const int WM_SYSKEYUP = 0x0105;
		public const int WM_SYSCHAR = 0x0106;
		public const int WM_MOUSEWHEEL = 0x020A;
		public const int WM_IME_CHAR = 0x0286;

		public const int LOGPIXELSX = 88;
		public const int LOGPIXELSY = 90;

		public const int MM_ANISOTROPIC = 8;

		public const short DC_PAPERS = 2;
		public const short DC_PAPERSIZE = 3;

		public const int DM_ORIENTATION = 0x00000001;
		public const int DM_PAPERSIZE = 0x00000002;
		public const int DM_DEFAULTSOURCE = 0x00000200;
		public const int DM_PRINTQUALITY = 0x00000400;
		public const int DM_COLOR = 0x00000800;
		public const int DM_YRESOLUTION = 0x00002000;
		public const int DM_OUT_BUFFER = 2;

		public const short DMORIENT_LANDSCAPE = 2;
		public const short DMCOLOR_COLOR = 2;

		public const short DMRES_DRAFT = -1;
		public const short DMRES_LOW = -2;
		public const short DMRES_MEDIUM = -3;
		public const short DMRES_HIGH = -4;

		public const short DMBIN_UPPER = 1;
		public const short DMBIN_LOWER = 2;
		public const short DMBIN_MIDDLE = 3;
		public const short DMBIN_MANUAL = 4;
		public const short DMBIN_ENVELOPE = 5;
		public const short DMBIN_ENVMANUAL = 6;
		public const short DMBIN_AUTO = 7;
		public const short DMBIN_TRACTOR = 8;
		public const short DMBIN_SMALLFMT = 9;
		public const short DMBIN_LARGEFMT = 10;
		public const short DMBIN_LARGECAPACITY = 11;

		public enum BlitOps : uint
		{
			SRCCOPY = 0x00CC0020,
		}

		public static class LOCALE
		{
			public const int LOCALE_SYSTEM_DEFAULT = 0x0800;
		}
		#endregion

		#region structures
		[StructLayout(LayoutKind.Sequential)]
		public struct RECT
		{
			public int left;
			public int top;
			public int right;
			public int bottom;

			public RECT(int left, int top, int right, int bottom)
			{
				this.left = left;
				this.top = top;
				this.right = right;
				this.bottom = bottom;
			}

			public RECT(Rectangle r)
				: this(r.Left, r.Top, r.Right, r.Bottom)
			{
			}

			public static RECT FromXYWH(int x, int y, int width, int height)
			{
				return new RECT(x, y, x + width, y + height);
			}

			public Rectangle ToRectangle()
			{
				return Rectangle.FromLTRB(left, top, right, bottom);
			}

			public int Height
			{
				get { return bottom - top; }
			}

			public void Offset(int dx, int dy)
			{
				left += dx;
				right += dx;
				top += dy;
				bottom += dy;
			}
		}

		[StructLayout(LayoutKind.Sequential)]
		public struct NCCALCSIZE_PARAMS
		{
			public RECT rgrc0;
			public RECT rgrc1;
			public RECT rgrc2;
			public IntPtr lppos;
		}

		[StructLayout(LayoutKind.Sequential)]
		public struct STYLESTRUCT
		{
			public int styleOld;
			public int styleNew;
		}

		/// <summary>Header of a placeable (Aldus) Windows metafile.</summary>
		[StructLayout(LayoutKind.Sequential, Pack = 2)]
		public class WMF_SPECIAL_HEADER
		{
			public uint Key;
			public ushort Handle;
			public short Left;
			public short Top;
			public short Right;
			public short Bottom;
			public ushort Inch;
			public uint Reserved;
			public ushort Checksum;
		}

		[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
		public class LOGFONT
		{
			public int lfHeight;
			public int lfWidth;
			public int lfEscapement;
			public int lfOrientation;
			public int lfWeight;
			public byte lfItalic;
			public byte lfUnderline;
			public byte lfStrikeOut;
			public byte lfCharSet;
			public byte lfOutPrecision;
			public byte lfClipPrecision;
			public byte lfQuality;
			public byte lfPitchAndFamily;
			[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
			public string lfFaceName;
		}

		[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
		public class PRINTER_INFO_2
		{
			public IntPtr pServerName;
			public IntPtr pPrinterName;
			public IntPtr pShareName;
			public IntPtr pPortName;
			public IntPtr pDriverName;
			public IntPtr pComment;
			public IntPtr pLocation;
			public IntPtr pDevMode;
			public IntPtr pSepFile;
			public IntPtr pPrintProcessor;
			public IntPtr pDatatype;
			public IntPtr pParameters;
			public IntPtr pSecurityDescriptor;
			public int Attributes;
			public int Priority;
			public int DefaultPriority;
			public int StartTime;
			public int UntilTime;
			public int Status;
			public int cJobs;
			public int AveragePPM;
		}

		[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
		public class DEVMODE
		{
			[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
			public string dmDeviceName;
			public short dmSpecVersion;
			public short dmDriverVersion;
			public short dmSize;
			public short dmDriverExtra;
			public int dmFields;
			public short dmOrientation;
			public short dmPaperSize;
			public short dmPaperLength;
			public short dmPaperWidth;
			public short dmScale;
			public short dmCopies;
			public short dmDefaultSource;
			public short dmPrintQuality;
			public short dmColor;
			public short dmDuplex;
			public short dmYResolution;
			public short dmTTOption;
			public short dmCollate;
			[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
			public string dmFormName;
			public short dmLogPixels;
			public int dmBitsPerPel;
			public int dmPelsWidth;
			public int dmPelsHeight;
			public int dmDisplayFlags;
			public int dmDisplayFrequency;
		}
		#endregion

		#region word helpers
		public static int LOWORD(int n)
		{
			return n & 0xFFFF;
		}

		public static int LOWORD(IntPtr n)
		{
			return LOWORD(unchecked((int)(long)n));
		}

		public static int HIWORD(int n)
		{
			return (n >> 16) & 0xFFFF;
		}

		public static int HIWORD(IntPtr n)
		{
			return HIWORD(unchecked((int)(long)n));
		}

		public static int GET_X_LPARAM(IntPtr lParam)
		{
			return (short)LOWORD(lParam);
		}

		public static int GET_Y_LPARAM(IntPtr lParam)
		{
			return (short)HIWORD(lParam);
		}

		public static int GET_WHEEL_DELTA_WPARAM(IntPtr wParam)
		{
			return (short)HIWORD(wParam);
		}

		public static IntPtr IntPtrFromPoint(Point pt)
		{
			return (IntPtr)((pt.Y << 16) | (pt.X & 0xFFFF));
		}
		#endregion

		/// <summary>
		/// Draws a reversible line between two client points of control (screen coordinates are taken
		/// from the control); drawing the same line again erases it.
		/// </summary>
		public static void DrawReversibleLine(Control control, Point start, Point end)
		{
			ControlPaint.DrawReversibleLine(control.PointToScreen(start), control.PointToScreen(end), control.BackColor);
		}

		/// <summary>
		/// Restores the floating point control word around calls into printer drivers that change it
		/// (the runtime keeps its own settings, so nothing is left to restore here).
		/// </summary>
		public sealed class FixFpu : IDisposable
		{
			public void Dispose()
			{
			}
		}

		/// <summary>Same as <see cref="FixFpu"/>, as a single call.</summary>
		public static void FixFPU()
		{
		}

		/// <summary>Name of the default printer, or null when there is none.</summary>
		public static string GetDefaultPrinter()
		{
			try
			{
				string name = new System.Drawing.Printing.PrinterSettings().PrinterName;
				return string.IsNullOrEmpty(name) ? null : name;
			}
			catch (Exception)
			{
				return null;
			}
		}

		#region user32
		[DllImport("user32.dll", CharSet = CharSet.Auto)]
		public static extern int SendMessage(IntPtr hWnd, int msg, IntPtr wParam, IntPtr lParam);

		[DllImport("user32.dll", EntryPoint = "SendMessage", CharSet = CharSet.Auto)]
		public static extern int SendMessageRect(IntPtr hWnd, int msg, IntPtr wParam, ref RECT lParam);

		[DllImport("user32.dll", CharSet = CharSet.Auto)]
		public static extern int PostMessage(IntPtr hWnd, int msg, IntPtr wParam, IntPtr lParam);

		[DllImport("user32.dll")]
		public static extern IntPtr GetFocus();

		[DllImport("user32.dll")]
		public static extern IntPtr SetFocus(IntPtr hWnd);

		[DllImport("user32.dll")]
		public static extern IntPtr SetParent(IntPtr hWndChild, IntPtr hWndNewParent);

		[DllImport("user32.dll")]
		public static extern bool IsWindow(IntPtr hWnd);

		[DllImport("user32.dll")]
		public static extern bool LockWindowUpdate(IntPtr hWnd);

		[DllImport("user32.dll")]
		public static extern bool SetWindowPos(IntPtr hWnd, IntPtr hWndInsertAfter, int x, int y, int cx, int cy, int flags);

		[DllImport("user32.dll")]
		public static extern bool SetWindowPos(IntPtr hWnd, IntPtr hWndInsertAfter, int x, int y, int cx, int cy, SetWindowPosFlags flags);

		[DllImport("user32.dll", CharSet = CharSet.Auto)]
		public static extern int GetWindowLong(IntPtr hWnd, int index);

		[DllImport("user32.dll", CharSet = CharSet.Auto)]
		public static extern int SetWindowLong(IntPtr hWnd, int index, int value);

		[DllImport("user32.dll", EntryPoint = "SetWindowLongPtr")]
		private static extern IntPtr SetWindowLongPtr64(IntPtr hWnd, int index, IntPtr value);

		/// <summary>A window long that holds a handle (SetWindowLongPtr in a 64-bit process).</summary>
		public static IntPtr SetWindowLong(IntPtr hWnd, int index, IntPtr value)
		{
			if (IntPtr.Size == 8)
				return SetWindowLongPtr64(hWnd, index, value);
			return new IntPtr(SetWindowLong(hWnd, index, value.ToInt32()));
		}

		[DllImport("user32.dll", CharSet = CharSet.Auto)]
		public static extern bool SetWindowText(IntPtr hWnd, string text);

		[DllImport("user32.dll")]
		public static extern IntPtr GetDC(IntPtr hWnd);

		[DllImport("user32.dll")]
		public static extern IntPtr GetWindowDC(IntPtr hWnd);

		[DllImport("user32.dll")]
		public static extern int ReleaseDC(IntPtr hWnd, IntPtr hDC);

		[DllImport("user32.dll")]
		public static extern int ScrollWindowEx(IntPtr hWnd, int dx, int dy, ref RECT scroll, ref RECT clip, IntPtr hrgnUpdate, ref RECT update, int flags);
		#endregion

		#region gdi32
		[DllImport("gdi32.dll")]
		public static extern int GetDeviceCaps(IntPtr hdc, int index);

		[DllImport("gdi32.dll")]
		public static extern bool DeleteDC(IntPtr hdc);

		[DllImport("gdi32.dll")]
		public static extern bool DeleteObject(IntPtr obj);

		[DllImport("gdi32.dll")]
		public static extern IntPtr SelectObject(IntPtr hdc, IntPtr obj);

		[DllImport("gdi32.dll")]
		public static extern IntPtr CreateCompatibleDC(IntPtr hdc);

		[DllImport("gdi32.dll")]
		public static extern IntPtr CreateCompatibleBitmap(IntPtr hdc, int width, int height);

		[DllImport("gdi32.dll")]
		public static extern bool BitBlt(IntPtr hdcDest, int x, int y, int width, int height, IntPtr hdcSrc, int xSrc, int ySrc, uint rop);

		[DllImport("gdi32.dll", CharSet = CharSet.Auto)]
		public static extern IntPtr CreateIC(string driver, string device, IntPtr output, IntPtr devMode);

		[DllImport("gdi32.dll", CharSet = CharSet.Auto)]
		public static extern IntPtr CreateFontIndirect([In, MarshalAs(UnmanagedType.LPStruct)] LOGFONT logfont);

		[DllImport("gdi32.dll")]
		public static extern IntPtr CreateRectRgnIndirect(ref RECT rect);

		[DllImport("gdi32.dll")]
		public static extern int CombineRgn(IntPtr dest, IntPtr src1, IntPtr src2, int mode);

		[DllImport("gdi32.dll")]
		public static extern int SelectClipRgn(IntPtr hdc, IntPtr hrgn);

		[DllImport("gdi32.dll")]
		public static extern uint GetEnhMetaFileBits(IntPtr hemf, uint size, IntPtr bits);

		[DllImport("gdi32.dll")]
		public static extern uint GetEnhMetaFileBits(IntPtr hemf, uint size, byte[] bits);

		[DllImport("gdi32.dll")]
		public static extern uint GetMetaFileBitsEx(IntPtr hmf, uint size, IntPtr bits);

		[DllImport("gdi32.dll")]
		public static extern uint GetMetaFileBitsEx(IntPtr hmf, uint size, byte[] bits);

		[DllImport("gdi32.dll")]
		public static extern IntPtr SetEnhMetaFileBits(uint size, byte[] bits);

		[DllImport("gdi32.dll")]
		public static extern bool DeleteEnhMetaFile(IntPtr hemf);

		[DllImport("gdi32.dll")]
		public static extern bool DeleteMetaFile(IntPtr hmf);

		[DllImport("gdiplus.dll")]
		public static extern uint GdipEmfToWmfBits(IntPtr hemf, uint size, byte[] bits, int mapMode, int flags);
		#endregion

		#region winspool and kernel32
		[DllImport("winspool.drv", CharSet = CharSet.Auto, SetLastError = true)]
		public static extern bool OpenPrinter(string printerName, ref IntPtr printer, IntPtr defaults);

		[DllImport("winspool.drv", SetLastError = true)]
		public static extern bool ClosePrinter(IntPtr printer);

		[DllImport("winspool.drv", CharSet = CharSet.Auto, SetLastError = true)]
		public static extern bool GetPrinter(IntPtr printer, int level, IntPtr buffer, int size, ref int needed);

		[DllImport("winspool.drv", CharSet = CharSet.Auto, SetLastError = true)]
		public static extern bool EnumPrinters(int flags, string name, int level, IntPtr buffer, int size, out int needed, out int returned);

		[DllImport("winspool.drv", CharSet = CharSet.Auto, SetLastError = true)]
		public static extern int DocumentProperties(IntPtr hwnd, IntPtr printer, string deviceName, IntPtr devModeOutput, IntPtr devModeInput, int mode);

		[DllImport("winspool.drv", CharSet = CharSet.Auto, SetLastError = true)]
		public static extern int DeviceCapabilities(string device, string port, short capability, IntPtr output, IntPtr devMode);

		[DllImport("kernel32.dll", CharSet = CharSet.Auto)]
		public static extern int GetLocaleInfo(int locale, int type, string data, int size);
		#endregion
	}
}
