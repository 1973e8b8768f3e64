/*
 * Holds two uints packed back to back, giving eight bytes with no padding.
 */
using System.Runtime.InteropServices;

namespace Internal {
	[StructLayout( LayoutKind.Sequential, Pack = 1 )]
	internal struct NativeUInt32Pair
	{
		internal uint First ;
		internal uint Second ;
	}
}
