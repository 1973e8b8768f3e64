using System;
using System.Runtime.InteropServices;

namespace C1.Util.Win
{
	/// <summary>
	/// Windows API calls of this assembly.
	/// </summary>
	internal static class Win32
	{
		[DllImport("shell32.dll", CharSet = CharSet.Auto)]
		internal static extern IntPtr ShellExecute(IntPtr hwnd, string lpOperation, string lpFile, string lpParameters, string lpDirectory, int nShowCmd);
	}
}
