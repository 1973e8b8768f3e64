// Stands in for the lost context of the MapInfo .MAP record writers (part of the lost .MAP writer).
//
// The record writers (MapRecordWriter and its subclasses) convert map points into the file's integer
// coordinates through it, take the coordinate block from it and register their styles with it. Nothing of the writer stands in the tree, so the members the writers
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

    /// <summary>
    /// Converts the distance _dist (x and y in map units) into the file's integer units. Always
    /// raises EGIS_Exception.
    /// </summary>
    internal Point JVV6( DRAROVEL_Point _dist )
    {
      throw new EGIS_Exception( TabMapWriter.NOT_AVAILABLE, "mbI.JVV6", 0 ) ;
    }

    /// <summary>
    /// Coordinate block that the current shape's coordinates go to. Always raises
    /// EGIS_Exception.
    /// </summary>
    internal pbx KVVn
    {
      get { throw new EGIS_Exception( TabMapWriter.NOT_AVAILABLE, "mbI.KVVn", 0 ) ; }
    }

    /// <summary>
    /// Adds pen _pen to the file's style table and gives its index. Always raises
    /// EGIS_Exception.
    /// </summary>
    internal int wVVP( DRAROVEL_TABPenDef _pen )
    {
      throw new EGIS_Exception( TabMapWriter.NOT_AVAILABLE, "mbI.wVVP", 0 ) ;
    }

    /// <summary>
    /// Adds symbol _symbol to the file's style table and gives its index. Always raises
    /// EGIS_Exception.
    /// </summary>
    internal int YVVo( DRAROVEL_TABSymbolDef _symbol )
    {
      throw new EGIS_Exception( TabMapWriter.NOT_AVAILABLE, "mbI.YVVo", 0 ) ;
    }

    /// <summary>
    /// Adds font _font to the file's style table and gives its index. Always raises
    /// EGIS_Exception.
    /// </summary>
    internal int QVVr( DRAROVEL_TABFontDef _font )
    {
      throw new EGIS_Exception( TabMapWriter.NOT_AVAILABLE, "mbI.QVVr", 0 ) ;
    }
  }
}
