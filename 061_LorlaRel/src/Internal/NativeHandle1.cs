namespace Internal {
using System;

    /// <summary>
    /// Wraps a raw native pointer; copying the struct copies only the pointer, not what it points
    /// to.
    /// </summary>
    internal struct NativeHandle1 {
        public IntPtr Handle;
    } // class struct NativeHandle1
} // namespace
