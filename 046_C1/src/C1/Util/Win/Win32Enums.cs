namespace C1.Util.Win
{
	/// <summary>Window messages that the list's controls send or handle (Windows API values).</summary>
	internal enum WindowMessage
	{
		WM_SETFOCUS = 0x0007,
		WM_PAINT = 0x000F,
		WM_CANCELMODE = 0x001F,
		WM_MOUSEACTIVATE = 0x0021,
		WM_NCCALCSIZE = 0x0083,
		WM_NCHITTEST = 0x0084,
		WM_NCPAINT = 0x0085,
		WM_NCACTIVATE = 0x0086,
		WM_KEYDOWN = 0x0100,
		WM_SYSCOMMAND = 0x0112,
		WM_MOUSEMOVE = 0x0200,
		WM_LBUTTONDOWN = 0x0201,
		WM_LBUTTONUP = 0x0202,
		WM_MOUSELEAVE = 0x02A3,
	}

	/// <summary>Window styles and extended styles (Windows API values), with the index of the extended style.</summary>
	internal enum WindowStyle : uint
	{
		WS_CHILD = 0x40000000,
		WS_CLIPSIBLINGS = 0x04000000,
		WS_CLIPCHILDREN = 0x02000000,
		WS_THICKFRAME = 0x00040000,
		WS_EX_TOPMOST = 0x00000008,
		WS_EX_TOOLWINDOW = 0x00000080,
		WS_EX_RTLREADING = 0x00002000,
		GWL_EXSTYLE = 0xFFFFFFEC,
	}

	/// <summary>Flags of SetWindowPos (Windows API values).</summary>
	[System.Flags]
	internal enum SetWindowPosFlags
	{
		SWP_NOSIZE = 0x0001,
		SWP_NOMOVE = 0x0002,
		SWP_NOZORDER = 0x0004,
		SWP_NOACTIVATE = 0x0010,
		SWP_FRAMECHANGED = 0x0020,
		SWP_NOOWNERZORDER = 0x0200,
	}

	/// <summary>Commands of WM_SYSCOMMAND (Windows API values).</summary>
	internal enum SysCommand
	{
		SC_CLOSE = 0xF060,
		SC_KEYMENU = 0xF100,
	}
}

namespace C1.Util.Win
{
	/// <summary>Modes of CombineRgn (Windows API values).</summary>
	internal enum RegionCombineMode
	{
		RGN_AND = 1,
		RGN_OR = 2,
		RGN_XOR = 3,
		RGN_DIFF = 4,
		RGN_COPY = 5,
	}

	/// <summary>Window class styles (Windows API values).</summary>
	internal enum ClassStyles
	{
		CS_SAVEBITS = 0x0800,
	}
}
