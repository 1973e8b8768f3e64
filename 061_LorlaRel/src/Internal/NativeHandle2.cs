namespace Internal {
using System;

    /// <summary>
    /// Wraps a raw native pointer; copying the struct copies only the pointer.
    /// </summary>
    internal struct NativeHandle2 {
        public IntPtr Handle;
    } // class struct NativeHandle2
} // namespace
