/*
 * Holds seven slots, each a uint count followed by a native pointer.
 */
using System;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Windows.Forms;

namespace Internal {
	[System.CLSCompliant(false)]
	internal struct NativeArrayTable {
		/// <summary>
		/// With the default sequential layout and no Pack, each IntPtr is aligned to its own size,
		/// so a 64-bit process pads four bytes after every count.
		/// </summary>
		internal uint Count0 ;
		internal IntPtr Data0 ;
		internal uint Count1 ;
		internal IntPtr Data1 ;
		internal uint Count2 ;
		internal IntPtr Data2 ;
		internal uint Count3 ;
		internal IntPtr Data3 ;
		internal uint Count4 ;
		internal IntPtr Data4 ;
		internal uint Count5 ;
		internal IntPtr Data5 ;
		internal uint Count6 ;
		internal IntPtr Data6 ;
	}
}
