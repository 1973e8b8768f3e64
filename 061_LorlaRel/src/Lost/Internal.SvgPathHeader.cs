namespace Internal
{
  using System;

  using LorlaRel.RENNORIX;

  /// <summary>
  /// Header of one path record in the SVG symbol's drawing stream (LT2): WritePath fills it from the
  /// current style and writes it in front of the path points, Finish writes one with opcode 0 to
  /// end the stream, and the drawing loop reads it back before each path. Its fields are written
  /// and read in the same order.
  /// </summary>
  internal class SvgPathHeader
  {
    /// <summary>Path opcode: 0 end of stream, 1 polyline, 2 closed path, 3 text, 4 path with sub-arcs.</summary>
    internal int CDHd ;
    /// <summary>Brush colour (ARGB).</summary>
    internal uint VDHv ;
    /// <summary>Brush style.</summary>
    internal DRAROVEL_BrushStyle TDHj ;
    /// <summary>Pen colour (ARGB).</summary>
    internal uint FDHN ;
    /// <summary>Pen width times 1000 plus 1; 0 hides the pen.</summary>
    internal int cDHY ;
    /// <summary>Pen style.</summary>
    internal DRAROVEL_PenStyle PDHH ;
    /// <summary>Line cap.</summary>
    internal DRAROVEL_LineCap CDHs ;
    /// <summary>Line join.</summary>
    internal DRAROVEL_LineJoin MDHK ;
    /// <summary>Number of points that follow.</summary>
    internal int uDH2 ;
    /// <summary>Visibility: 0 hidden.</summary>
    internal byte jDHI ;

    /// <summary>
    /// Writes the record to _stream.
    /// </summary>
    internal void ADHx( DRAROVEL_MemoryStream _stream )
    {
      _stream.WriteInteger( CDHd ) ;
      _stream.WriteCardinal( VDHv ) ;
      _stream.WriteInteger( (int)TDHj ) ;
      _stream.WriteCardinal( FDHN ) ;
      _stream.WriteInteger( cDHY ) ;
      _stream.WriteInteger( (int)PDHH ) ;
      _stream.WriteInteger( (int)CDHs ) ;
      _stream.WriteInteger( (int)MDHK ) ;
      _stream.WriteInteger( uDH2 ) ;
      _stream.WriteByte( jDHI, 1 ) ;
    }

    /// <summary>
    /// Reads the record from _stream, as ADHx wrote it.
    /// </summary>
    internal void yDHu( DRAROVEL_MemoryStream _stream )
    {
      int i = 0 ;

      _stream.ReadInteger( ref CDHd ) ;
      _stream.ReadCardinal( ref VDHv ) ;
      _stream.ReadInteger( ref i ) ;
      TDHj = (DRAROVEL_BrushStyle)i ;
      _stream.ReadCardinal( ref FDHN ) ;
      _stream.ReadInteger( ref cDHY ) ;
      _stream.ReadInteger( ref i ) ;
      PDHH = (DRAROVEL_PenStyle)i ;
      _stream.ReadInteger( ref i ) ;
      CDHs = (DRAROVEL_LineCap)i ;
      _stream.ReadInteger( ref i ) ;
      MDHK = (DRAROVEL_LineJoin)i ;
      _stream.ReadInteger( ref uDH2 ) ;
      _stream.ReadByte( ref jDHI ) ;
    }
  }
}
