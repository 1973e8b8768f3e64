using BranoMex.Elements.System;

#pragma warning disable 109, 114, 219, 162, 628, 612
using SharpDX;
using SharpDX.Direct3D9;
namespace Internal
{
  /// <summary>
  /// Shared slot for image file information; zero-filled until a load assigns it.
  /// </summary>
  internal static class ImageInformationHolder
  {
    public static SharpDX.Direct3D9.ImageInformation Value;
  } // end of class ImageInformationHolder
} // end of namespace Internal
