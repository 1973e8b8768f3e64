using System;
using System.Windows.Forms;
using C1.Util.Win;

/// <summary>
/// Checks whether the foreground window belongs to the current process.
/// </summary>
class ForegroundProcessChecker
{
	public static bool IsForegroundProcess
	{
		get
		{
			int compareProcessId = Win32.GetCurrentProcessId();
			IntPtr hwndFg = Win32.GetForegroundWindow();
			int hwndFgProcessId = 0;
			// If no window is in the foreground, the id stays 0 and the result is false.
			Win32.GetWindowThreadProcessId(hwndFg, ref hwndFgProcessId);
			return compareProcessId == hwndFgProcessId;
		}
	}
}
