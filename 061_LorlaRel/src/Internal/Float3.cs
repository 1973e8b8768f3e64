/*
 * Holds three single-precision floats, X, Y and Z, as one value.
 */
using System;

namespace Internal {
	[System.CLSCompliant(false)]
	internal struct Float3
	{
		internal float X ;
		internal float Y ;
		internal float Z ;
	}
}
