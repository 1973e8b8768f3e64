// Linearization parameters of the circular arc (Internal.CircularArc.Params, SetParams); the
// type is lost from the tree and is written from the arc's uses: nf8 is the allowed gap between
// chord and arc (0 or less means 0.1), ofB the smallest number of segments.
namespace Internal
{
  /// <summary>
  /// Linearization parameters of a circular arc.
  /// </summary>
  internal struct ArcLinearizationParams
  {
    /// <summary>
    /// Allowed gap between a chord and the arc; 0 or less means 0.1.
    /// </summary>
    public double nf8 ;

    /// <summary>
    /// Smallest number of segments, used when Linearize gets no count.
    /// </summary>
    public int ofB ;
  }
}
