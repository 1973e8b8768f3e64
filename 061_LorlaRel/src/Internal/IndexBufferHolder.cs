using BranoMex.Elements.System;

#pragma warning disable 109, 114, 219, 162, 628, 612
using SharpDX;
using SharpDX.Direct3D9;
namespace Internal
{
  /// <summary>
  /// Holds an index buffer reference, null until assigned; nothing here releases it.
  /// </summary>
  internal static class IndexBufferHolder
  {
    public static SharpDX.Direct3D9.IndexBuffer Value;
  } // end of class IndexBufferHolder
} // end of namespace Internal
