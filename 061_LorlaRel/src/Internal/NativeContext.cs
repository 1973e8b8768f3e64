/*
 * Wraps a single native pointer used as a context value.
 */
using System;

namespace Internal {
	internal struct NativeContext
	{
		public IntPtr Pointer     ;
	}
}
