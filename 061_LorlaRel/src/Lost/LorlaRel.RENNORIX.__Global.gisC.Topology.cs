namespace LorlaRel.RENNORIX
{
  public static partial class __Global
  {
    /// <summary>
    /// Processing order of the parts of the topology structure TopologyShape: the largest part (by the
    /// size of its doubledArea) first, so that each part is checked only against the
    /// larger parts before it, the outer ring leading.
    /// </summary>
    internal static int Xd( global::Internal.TopologyPart _a, global::Internal.TopologyPart _b )
    {
      return System.Math.Abs( _b.doubledArea ).CompareTo( System.Math.Abs( _a.doubledArea ) ) ;
    }

    /// <summary>
    /// Source order of the parts of TopologyShape: by the index each part got when it was added (sourceIndex),
    /// so that the list matches the source parts one to one again.
    /// </summary>
    internal static int zy( global::Internal.TopologyPart _a, global::Internal.TopologyPart _b )
    {
      return _a.sourceIndex.CompareTo( _b.sourceIndex ) ;
    }
  }
}
