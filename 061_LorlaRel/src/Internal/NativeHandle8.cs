/*
 * A separate struct type, so its handle cannot be assigned across kinds.
 */
namespace Internal {
using System;

    internal struct NativeHandle8 {
        public IntPtr Handle ;
    }
} // namespace
