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
    internal int opcode ;
    /// <summary>Brush colour (ARGB).</summary>
    internal uint brushColor ;
    /// <summary>Brush style.</summary>
    internal DRAROVEL_BrushStyle brushStyle ;
    /// <summary>Pen colour (ARGB).</summary>
    internal uint penColor ;
    /// <summary>Pen width times 1000 plus 1; 0 hides the pen.</summary>
    internal int penWidth ;
    /// <summary>Pen style.</summary>
    internal DRAROVEL_PenStyle penStyle ;
    /// <summary>Line cap.</summary>
    internal DRAROVEL_LineCap lineCapStyle ;
    /// <summary>Line join.</summary>
    internal DRAROVEL_LineJoin lineJoinStyle ;
    /// <summary>Number of points that follow.</summary>
    internal int pointCount ;
    /// <summary>Visibility: 0 hidden.</summary>
    internal byte visible ;

    /// <summary>
    /// Writes the record to _stream.
    /// </summary>
    internal void Write( DRAROVEL_MemoryStream _stream )
    {
      _stream.WriteInteger( opcode ) ;
      _stream.WriteCardinal( brushColor ) ;
      _stream.WriteInteger( (int)brushStyle ) ;
      _stream.WriteCardinal( penColor ) ;
      _stream.WriteInteger( penWidth ) ;
      _stream.WriteInteger( (int)penStyle ) ;
      _stream.WriteInteger( (int)lineCapStyle ) ;
      _stream.WriteInteger( (int)lineJoinStyle ) ;
      _stream.WriteInteger( pointCount ) ;
      _stream.WriteByte( visible, 1 ) ;
    }

    /// <summary>
    /// Reads the record from _stream, as Write wrote it.
    /// </summary>
    internal void Read( DRAROVEL_MemoryStream _stream )
    {
      int i = 0 ;

      _stream.ReadInteger( ref opcode ) ;
      _stream.ReadCardinal( ref brushColor ) ;
      _stream.ReadInteger( ref i ) ;
      brushStyle = (DRAROVEL_BrushStyle)i ;
      _stream.ReadCardinal( ref penColor ) ;
      _stream.ReadInteger( ref penWidth ) ;
      _stream.ReadInteger( ref i ) ;
      penStyle = (DRAROVEL_PenStyle)i ;
      _stream.ReadInteger( ref i ) ;
      lineCapStyle = (DRAROVEL_LineCap)i ;
      _stream.ReadInteger( ref i ) ;
      lineJoinStyle = (DRAROVEL_LineJoin)i ;
      _stream.ReadInteger( ref pointCount ) ;
      _stream.ReadByte( ref visible ) ;
    }
  }
}
