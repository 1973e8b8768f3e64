/*
 * Image description passed to native code with one-byte packing, so no padding is added. Sizes and
 * pitches are pointer-sized unsigned integers whose width follows process bitness. Mip levels and
 * samples are uint, and the last field is a buffer pointer.
 */
namespace Internal {
using System;

    [System.Runtime.InteropServices.StructLayout(
        System.Runtime.InteropServices.LayoutKind.Sequential ,
        Pack = 1 
    )]
    internal struct ImageDescriptor {
        public uint ImageType ;
        public UIntPtr Width ;
        public UIntPtr Height ;
        public UIntPtr Depth ;
        public UIntPtr ArraySize ;
        public UIntPtr RowPitch ;
        public UIntPtr SlicePitch ;
        public uint MipLevels ;
        public uint Samples ;
        public IntPtr Buffer ;
    }
} // namespace
