using System;
using LorlaRel.RENNORIX;

namespace Internal
{
  /// <summary>
  /// Buffer of vectors and matching indices, three entries per item.
  /// </summary>
  internal class VectorBuffer : object
  {
    public DRAROVEL_SingleVector[] Vectors ;
    public Int32[] Indices;
    public Int32 Capacity;
    public VectorBuffer(Int32 a) : base()
    {
      // Example: a = 4 gives 12 slots in each array. A negative a makes Array.Resize throw.
      Capacity = a * 3;
      // Resizing a null array allocates a new one, so both arrays begin filled with default
      // values.
      System.Array.Resize(ref Vectors, Capacity);
      System.Array.Resize(ref Indices, Capacity);
    }

    /// <summary>
    /// Releases the buffers.
    /// </summary>
    public virtual void Destroy()
    {
      // Capacity is not reset, so it no longer matches the arrays after this call.
      Vectors = null;
      Indices = null;
    }

  }
  /// <summary>
  /// 4x4 matrix.
  /// </summary>
  internal struct Matrix4
  {
    internal Double[,] Cells;
    internal Int32 Kind;

    public Matrix4()
    {
      // Arrays are references, so copies of this struct share one Cells array.
      Cells = new double[4, 4];
      Kind = 0;
    }
  }
}
