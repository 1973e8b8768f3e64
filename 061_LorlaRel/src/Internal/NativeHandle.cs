/*
 * Wraps a single native pointer used as a handle.
 */
using System;

namespace Internal {
	internal struct NativeHandle
	{
		public IntPtr Handle     ;
	}
}
