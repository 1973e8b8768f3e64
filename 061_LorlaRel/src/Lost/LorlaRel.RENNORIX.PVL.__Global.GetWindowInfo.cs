using System;
using System.Runtime.InteropServices;

namespace LorlaRel.RENNORIX.PVL
{
	public static partial class __Global
	{
		[DllImport("user32.dll", EntryPoint = "GetWindowInfo")]
		private static extern bool GetWindowInfoW(IntPtr _wnd, ref global::Internal.WINDOWINFO _info);

		/// <summary>
		/// Window information of a native window (user32); false, with the structure left as it
		/// was, where there is no window system to give it.
		/// </summary>
		internal static bool GetWindowInfo(IntPtr _wnd, ref global::Internal.WINDOWINFO _info)
		{
			try
			{
				return GetWindowInfoW(_wnd, ref _info);
			}
			catch (Exception)
			{
				return false;
			}
		}
	}
}
