using BranoMex.Elements.System;
namespace Internal
{
  /// <summary>
  /// Packed with no padding so both fields line up with a native image format.
  /// </summary>
  [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Pack = 1)]
  internal struct ImageFormat
  {
    internal uint ChannelOrder;

    internal uint ChannelDataType;
  } // end of class ImageFormat
} // end of namespace Internal
