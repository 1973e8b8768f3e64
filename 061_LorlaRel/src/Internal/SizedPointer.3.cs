namespace Internal {
using System;

    /// <summary>
    /// Size gives the byte length of the block at Pointer.
    /// </summary>
    internal struct SizedPointer {
        public uint Size ;
        public IntPtr Pointer ;
    } // class struct SizedPointer
} // namespace
