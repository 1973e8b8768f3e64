/*
 * Unsafe delegate receiving a name, a data pointer with its size, and a second pointer.
 */
using System;

namespace Internal {
	internal unsafe delegate void NativeDataCallback (
		String _name ,
		void *_data ,
		UIntPtr _size ,
		void *_data2
	) ;
}
