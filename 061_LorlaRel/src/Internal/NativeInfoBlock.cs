/*
 * Fixed-layout block for native interop: a size field, six pointer-sized values, flags and a data
 * pointer.
 */
using System;
using System.Runtime.InteropServices;
using LorlaRel.RENNORIX;

namespace Internal {
	/// <summary>
	/// Pack = 1 removes all padding: in 64-bit, the layout is 4 + 6×8 + 4 + 4 + 8 = 68 bytes, and
	/// in 32-bit it is 40.
	/// </summary>
	[StructLayout( LayoutKind.Sequential, Pack = 1 )]
	internal struct NativeInfoBlock
	{
		internal uint Size          ;
		internal UIntPtr Value1     ;
		internal UIntPtr Value2     ;
		internal UIntPtr Value3     ;
		internal UIntPtr Value4     ;
		internal UIntPtr Value5     ;
		internal UIntPtr Value6     ;
		internal uint Flags         ;
		internal uint Reserved      ;
		internal IntPtr Data        ;
	}
}
