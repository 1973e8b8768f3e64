using BranoMex.Elements.System;
namespace Internal
{
  /// <summary>
  /// Icon header fields in declaration order; each count field is a signed 16-bit value.
  /// </summary>
  internal struct IconHeader
  {
    internal short Reserved;

    internal short ImageType;

    internal short ImageCount;

    internal sV0 Entry;

    internal short ColorPlanes;

    internal short BitsPerPixel;
  } // end of class IconHeader
} // end of namespace Internal
