using BranoMex.Elements.System;

#pragma warning disable 109, 114, 219, 162, 628, 612
using SharpDX;
using SharpDX.Direct3D9;
namespace Internal
{
  /// <summary>
  /// Static slot shared by every caller in the process, so a later write replaces the value for all
  /// readers; it starts as the enum's zero value.
  /// </summary>
  internal static class TextureAddressHolder
  {
    public static SharpDX.Direct3D9.TextureAddress Value;
  } // end of class TextureAddressHolder
} // end of namespace Internal
