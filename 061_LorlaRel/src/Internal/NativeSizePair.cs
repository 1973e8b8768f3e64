/*
 * Holds two pointer-sized unsigned values laid out back to back for native calls.
 */
using System;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;
using LorlaRel.RENNORIX;
using System.IO.Compression;
using System.Management;

namespace Internal {
	/// <summary>
	/// With Pack = 1, the size is 16 bytes in 64-bit and 8 in 32-bit.
	/// </summary>
	[StructLayout( LayoutKind.Sequential, Pack = 1 )]
	internal struct NativeSizePair
	{
		internal UIntPtr First      ;
		internal UIntPtr Second     ;
	}
}
