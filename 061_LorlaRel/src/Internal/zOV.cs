/*
 * Unsafe notify callback that receives a name, two raw pointers and a size.
 */
namespace Internal {
using System;

    internal unsafe delegate void ContextNotifyCallback (
         string _name ,
         void*  _data ,
         UIntPtr _size,
         void*  _data2
    ) ;
} // namespace
