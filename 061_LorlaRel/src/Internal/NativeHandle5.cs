/*
 * A separate struct type, so its handle cannot be assigned across kinds.
 */
namespace Internal {
using System;

    internal struct NativeHandle5 {
        public IntPtr Handle;
    }
} // namespace
