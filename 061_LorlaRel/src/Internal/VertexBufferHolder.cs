using BranoMex.Elements.System;

#pragma warning disable 109, 114, 219, 162, 628, 612
using SharpDX;
using SharpDX.Direct3D9;
namespace Internal
{
  /// <summary>
  /// Holds a vertex buffer reference, null until assigned; nothing here releases it.
  /// </summary>
  internal static class VertexBufferHolder
  {
    public static SharpDX.Direct3D9.VertexBuffer Value;
  } // end of class VertexBufferHolder
} // end of namespace Internal
