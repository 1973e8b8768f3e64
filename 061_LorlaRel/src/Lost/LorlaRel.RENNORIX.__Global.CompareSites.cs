using System;

namespace LorlaRel.RENNORIX
{
  public static partial class __Global
  {
    /// <summary>
    ///   Written from its caller (VoronoiSolver of GisVectorization.cs, which sorts its sites
    ///   before the sweep): order of the Voronoi sites by Y, ties by X, the order in which the
    ///   sweep takes them ("ascending Y (ties by X)"), so coincident sites end up next to each
    ///   other.
    /// </summary>
    internal static int CompareSites( object _item1, object _item2 )
    {
      var s1 = (global::Internal.VoronoiSite)_item1 ;
      var s2 = (global::Internal.VoronoiSite)_item2 ;
      if ( s1.Coord.Y < s2.Coord.Y ) return -1 ;
      if ( s1.Coord.Y > s2.Coord.Y ) return 1 ;
      if ( s1.Coord.X < s2.Coord.X ) return -1 ;
      if ( s1.Coord.X > s2.Coord.X ) return 1 ;
      return 0 ;
    }
  }
}
