/*
 * Cdecl native callback receiving a context pointer, an argument count and an argument pointer.
 */
using System;
using System.Runtime.InteropServices;

namespace Internal
{
	[UnmanagedFunctionPointer( CallingConvention.Cdecl )]
	internal delegate void NativeFunctionCallback(
		IntPtr _ctx ,
		int _nargs ,
		IntPtr _args
	) ;
}
