using System;
using System.Runtime.InteropServices;

namespace LorlaRel.RENNORIX.SkiaSharp
{
    /// <summary>
    /// Win32 PIXELFORMATDESCRIPTOR, as DRAROVEL_OpenGLConnection fills it for ChoosePixelFormat and
    /// SetPixelFormat.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct DRAROVEL_PixelFormatDescriptor
    {
        /// <summary>
        /// Sequential layout keeps the Win32 field order: 2 + 2 + 4 bytes, twenty single bytes,
        /// then three uints, which is 40 bytes in all. Reordering or retyping a field shifts every
        /// later offset.
        /// </summary>
        public ushort Size;
        public ushort Version;
        public uint Flags;
        public byte iPixelType;
        public byte ColorBits;
        public byte RedBits;
        public byte RedShift;
        public byte GreenBits;
        public byte GreenShift;
        public byte BlueBits;
        public byte BlueShift;
        public byte AlphaBits;
        public byte AlphaShift;
        public byte AccumBits;
        public byte AccumRedBits;
        public byte AccumGreenBits;
        public byte AccumBlueBits;
        public byte AccumAlphaBits;
        public byte DepthBits;
        public byte StencilBits;
        public byte AuxBuffers;
        public byte iLayerType;
        public byte Reserved;
        public uint LayerMask;
        public uint OverlayMask;
        public uint DamageMask;
    }
}
