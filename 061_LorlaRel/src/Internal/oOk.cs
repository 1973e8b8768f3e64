/*
 * Unsafe event callback that receives an event pointer, an int and a raw pointer.
 */
namespace Internal {
using System;

    internal unsafe delegate void EventCallback (
            IntPtr   _event
          , int      _cl_int
          , void*    _p
    ) ;
} // namespace
