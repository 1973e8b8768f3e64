// Stands in for the lost context of the MapInfo .MAP record writers (part of the lost .MAP writer).
//
// The record writers (Jbt and its subclasses) convert map points into the file's integer
// coordinates through it. Nothing of the writer stands in the tree, so the members the writers
// use raise EGIS_Exception("MapInfo .MAP writing is not available").
namespace Internal
{
  using System;
  using System.Drawing;

  using LorlaRel.RENNORIX;

  /// <summary>
  /// Context of the .MAP record writers. Plain stand-in.
  /// </summary>
  internal class mbI
  {
    /// <summary>
    /// Converts map point _ptg into the file's integer coordinates. Always raises EGIS_Exception.
    /// </summary>
    internal Point mVVO( DRAROVEL_Point _ptg, Boolean _flag )
    {
      throw new EGIS_Exception( "MapInfo .MAP writing is not available", "", 0 ) ;
    }
  }
}
