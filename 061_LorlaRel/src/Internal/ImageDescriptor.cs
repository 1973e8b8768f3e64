/*
 * Fixed-layout image description for native interop, with pointer-sized dimensions and pitches.
 */
using System;
using BranoMex.Elements.System;
namespace Internal
{
  /// <summary>
  /// Pack = 1 removes padding, so the size is 4+6x8+4+4+8 = 68 bytes in 64-bit processes and
  /// 4+6x4+4+4+4 = 40 in 32-bit ones.
  /// </summary>
  [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Pack = 1)]
  internal struct ImageDescriptor
  {
    internal uint ImageType;

    internal nuint ImageWidth;

    internal nuint ImageHeight;

    internal nuint ImageDepth;

    internal nuint ImageArraySize;

    internal nuint ImageRowPitch;

    internal nuint ImageSlicePitch;

    internal uint MipLevelCount;

    internal uint SampleCount;

    internal nint Buffer;
  } // end of class ImageDescriptor
} // end of namespace Internal
