using BranoMex.Elements.System;

#pragma warning disable 109, 114, 219, 162, 628, 612
using SharpDX;
using SharpDX.Direct3D9;
namespace Internal
{
  /// <summary>
  /// Holds a texture reference, null until assigned; nothing here releases it.
  /// </summary>
  internal static class TextureHolder
  {
    public static SharpDX.Direct3D9.Texture Value;
  } // end of class TextureHolder
} // end of namespace Internal
