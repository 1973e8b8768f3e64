using System;
using System.Runtime.InteropServices;

/// <summary>
/// The User32 clipboard calls that put an enhanced metafile on the clipboard.
/// </summary>
internal class ClipboardMetafileHelper
{
	[DllImport("User32.dll")]
	public static extern bool OpenClipboard(IntPtr owner);
	[DllImport("User32.dll")]
	public static extern IntPtr GetClipboardOwner();
	[DllImport("User32.dll")]
	public static extern bool EmptyClipboard();
	[DllImport("User32.dll")]
	public static extern IntPtr SetClipboardData(int format, IntPtr data);
	[DllImport("User32.dll")]
	public static extern bool CloseClipboard();
}
