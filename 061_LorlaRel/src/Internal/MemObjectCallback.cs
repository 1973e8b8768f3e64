/*
 * Unsafe callback that receives a native memory-object handle and a raw user-data pointer.
 */
namespace Internal {
using System;

    internal unsafe delegate void MemObjectCallback(
          IntPtr _memob
        ,void* _user_data
    ); // class MemObjectCallback
} // namespace
