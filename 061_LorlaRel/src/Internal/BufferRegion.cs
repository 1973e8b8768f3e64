/*
 * Start address and length of a memory region, packed byte by byte for native interop.
 */
namespace Internal {
using System;

    [System.Runtime.InteropServices.StructLayout(
        System.Runtime.InteropServices.LayoutKind.Sequential ,
        Pack = 1
    )]
    internal struct BufferRegion {
        public UIntPtr Origin ;
        public UIntPtr Size ;
    } // class BufferRegion
}
