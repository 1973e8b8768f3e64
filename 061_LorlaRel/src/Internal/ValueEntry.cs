/*
 * Pairs a uint identifier with a single-precision float value.
 */
using System;

namespace Internal {
	[System.CLSCompliant(false)]
	internal struct ValueEntry
	{
		internal uint Id ;
		internal float Value ;
	}
}
