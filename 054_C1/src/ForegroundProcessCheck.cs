using System;
using System.Diagnostics.CodeAnalysis;
using C1.Util.Win;

/// <summary>
/// Determines whether the foreground window belongs to the current process.
/// </summary>
internal class ForegroundProcessCheck
{
    /// <summary>
    /// False when there is no foreground window or it belongs to another process. The pid output
    /// then stays 0 or holds the other process's id.
    /// </summary>
    public static bool IsOwnProcessForeground
    {
        get
        {
            int currentPid = Win32.GetCurrentProcessId();
            IntPtr hwnd = Win32.GetForegroundWindow();

            int someOtherPid = 0;
            // Only the process id output is used, and the returned thread id is discarded.
            Win32.GetWindowThreadProcessId(hwnd, ref someOtherPid);

            bool isRunning = currentPid == someOtherPid;
            return isRunning;
        }
    }
}
