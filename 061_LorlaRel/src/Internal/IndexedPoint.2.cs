using System;
using BranoMex.Elements.System;
using LorlaRel.RENNORIX;
namespace Internal
{
  /// <summary>
  /// Point tagged with its index and a distance, as used when sorting by distance.
  /// </summary>
  internal struct IndexedPoint
  {
    internal int Index;

    internal double Distance;

    internal LorlaRel.RENNORIX.DRAROVEL_Point Point;
  } // end of class IndexedPoint
} // end of namespace Internal
