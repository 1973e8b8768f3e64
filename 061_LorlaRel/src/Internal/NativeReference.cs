/*
 * Wraps a single native pointer used as a reference.
 */
using System;

namespace Internal {
	internal struct NativeReference
	{
		public IntPtr Pointer    ;
	}
}
