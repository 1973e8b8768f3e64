using System;
using System.Runtime.InteropServices;
using C1.Util.DX;

namespace C1.Util.Win
{
	/// <summary>
	/// Windows API calls of this assembly that 006's shared Win32.cs does not hold: locale strings,
	/// global memory, and the print ticket of a printer's DEVMODE.
	/// </summary>
	internal static partial class Win32
	{
		/// <summary>
		/// Fields must keep this order and these types. The marshaller lays them out sequentially,
		/// so a moved or resized field shifts every later offset. Being a class, it is passed to
		/// native calls by reference.
		/// </summary>
		[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
		public class DEVMODE
		{
			/// <summary>
			/// ByValTStr with SizeConst 32 embeds a fixed 32-character buffer, and longer names are
			/// truncated to fit.
			/// </summary>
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

		/// <summary>
		/// length counts characters, not bytes. The caller must keep buffer fixed for the duration
		/// of the call.
		/// </summary>
		[DllImport("kernel32.dll", EntryPoint = "GetLocaleInfoW", CharSet = CharSet.Unicode)]
		public static extern unsafe int GetLocaleInfoUnsafe(uint locale, uint type, char* buffer, int length);

		[DllImport("kernel32.dll")]
		public static extern IntPtr GlobalLock(IntPtr hMem);

		[DllImport("kernel32.dll")]
		public static extern bool GlobalUnlock(IntPtr hMem);

		[DllImport("kernel32.dll")]
		public static extern IntPtr GlobalFree(IntPtr hMem);

		[DllImport("ole32.dll", EntryPoint = "CreateStreamOnHGlobal")]
		private static extern int CreateStreamOnHGlobalNative(IntPtr hGlobal, bool deleteOnRelease, ref IntPtr stream);

		/// <summary>
		/// Each wrapper turns the raw HRESULT int into an HResult, so every caller tests success
		/// the same way.
		/// </summary>
		public static HResult CreateStreamOnHGlobal(IntPtr hGlobal, bool deleteOnRelease, ref IntPtr stream)
		{
			return new HResult(CreateStreamOnHGlobalNative(hGlobal, deleteOnRelease, ref stream));
		}

		/// <summary>
		/// CharSet.Unicode marshals printerName as a UTF-16 string, which is how the native call
		/// takes it.
		/// </summary>
		[DllImport("prntvpt.dll", EntryPoint = "PTOpenProvider", CharSet = CharSet.Unicode)]
		private static extern int PTOpenProviderNative(string printerName, int version, ref IntPtr provider);

		public static HResult PTOpenProvider(string printerName, int version, ref IntPtr provider)
		{
			return new HResult(PTOpenProviderNative(printerName, version, ref provider));
		}

		[DllImport("prntvpt.dll", EntryPoint = "PTConvertDevModeToPrintTicket")]
		private static extern int PTConvertDevModeToPrintTicketNative(IntPtr provider, int devModeSize, IntPtr devMode, int scope, IntPtr printTicket);

		public static HResult PTConvertDevModeToPrintTicket(IntPtr provider, int devModeSize, IntPtr devMode, int scope, IntPtr printTicket)
		{
			return new HResult(PTConvertDevModeToPrintTicketNative(provider, devModeSize, devMode, scope, printTicket));
		}

		[DllImport("prntvpt.dll", EntryPoint = "PTCloseProvider")]
		private static extern int PTCloseProviderNative(IntPtr provider);

		/// <summary>
		/// A provider obtained from PTOpenProvider must be closed here once its conversions are
		/// done.
		/// </summary>
		public static HResult PTCloseProvider(IntPtr provider)
		{
			return new HResult(PTCloseProviderNative(provider));
		}
	}
}
