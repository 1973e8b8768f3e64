#pragma warning disable 1591
using LorlaRel.RENNORIX;

namespace Internal
{

  /// <summary>
  ///   Helper defintion structure.
  /// </summary>
  internal struct ProcessParams
  {
    /// <summary>
    ///   True if process
    /// </summary>
    internal bool Process;
    /// <summary>
    /// The meaning of these values is assigned by the code that fills this structure; Process tells
    /// whether they are applied.
    /// </summary>
    internal double Value1;
    internal double Value2;
    internal double Value3;
    internal double Value4;
    internal double Value5;
    internal double Value6;
    internal double Value7;
  }
}
