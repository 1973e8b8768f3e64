using System;
using System.IO;
using System.Text;

namespace LorlaRel.RENNORIX.Internal
{
  /// <summary>
  ///   Reader of a TrueType font file (.ttf), written from its callers in DRAROVEL_FontReader: it
  ///   reads the tables that the PDF font embedding and the font registry use (head, hhea, maxp,
  ///   hmtx, loca, glyf, cmap, name, OS/2, post). A font is opened from a file
  ///   (FontRegisterByName) or by face name and style, looked up in the font registry
  ///   (__Global.FontAll).
  /// </summary>
  internal class TTFFont
  {
    /// <summary>
    ///   Font-wide values: names (name table), em and box (head), ascender and descender (hhea).
    /// </summary>
    internal struct THead
    {
      public String FamilyName ;
      public String FullName ;
      public UInt16 unitsPerEm ;
      public Int16 xMin ;
      public Int16 yMin ;
      public Int16 xMax ;
      public Int16 yMax ;
      public Int16 Ascender ;
      public Int16 Descender ;
    }

    /// <summary>
    ///   Values of the post table.
    /// </summary>
    internal struct TPost
    {
      public double ItalicAngle ;
      public UInt32 isFixedPitch ;
    }

    /// <summary>
    ///   Raw values of the OS/2 table. fsFlags is no field of the OS/2 table: it stays 0, which
    ///   the callers read as no flags.
    /// </summary>
    internal struct TOS2
    {
      public UInt16 usWeightClass ;
      public UInt16 usWidthClass ;
      public UInt16 fsType ;
      public UInt16 sFamilyClass ;
      public UInt16 fsSelection ;
      public UInt16 fsFlags ;
    }

    /// <summary>
    ///   Names of the name table.
    /// </summary>
    internal struct TNames
    {
      public String FaceName ;
      public String FullName ;
    }

    /// <summary>
    ///   Horizontal metrics of a glyph (hmtx).
    /// </summary>
    internal struct THorizontalMetrics
    {
      public UInt16 advanceWidth ;
      public Int16 lsb ;
    }

    /// <summary>
    ///   A group of the 32-bit character map (cmap format 12).
    /// </summary>
    internal struct TCoverage1
    {
      public UInt32 firstchar ;
      public UInt32 lastchar ;
      public UInt32 firstglyph ;
    }

    /// <summary>
    ///   A segment of the 16-bit character map (cmap format 4).
    /// </summary>
    internal struct TCoverage2
    {
      public UInt16 startCode ;
      public UInt16 endCode ;
      public Int16 idDelta ;
      public UInt16 idRangeOffset ;
      /// <summary>Position of the segment's idRangeOffset entry in the file.</summary>
      public int rangePos ;
    }

    private byte[] data ;
    private int posHead, posHhea, posMaxp, posHmtx, posLoca, posGlyf, posCmap, posName, posOS2, posPost ;
    private THead head ;
    private TPost post ;
    private UInt16 numGlyphs ;
    private UInt16 numberOfHMetrics ;
    private bool longLoca ;

    public TOS2 OS2raw ;
    public TNames Names ;
    /// <summary>Groups of the format 12 map; null when the font has none.</summary>
    public TCoverage1[] Coverageraw1 ;
    /// <summary>Segments of the format 4 map; null when the font has none.</summary>
    public TCoverage2[] Coverageraw2 ;

    /// <summary>
    ///   Creates an empty reader; FontRegisterByName loads a file into it.
    /// </summary>
    public TTFFont()
    {
    }

    /// <summary>
    ///   Opens the registered font of a face name and style: the entry of the same face and
    ///   style, else the first entry of the face. The registry is filled first when it is empty.
    /// </summary>
    public TTFFont( String _facename, bool _bold, bool _italic )
    {
      String path = null ;

      if( LorlaRel.RENNORIX.__Global.FontAll == null )
        DRAROVEL_FontReader.RegisterFont( "" ) ;

      if( LorlaRel.RENNORIX.__Global.FontAll != null )
      {
        foreach( FontEntity fe in LorlaRel.RENNORIX.__Global.FontAll )
        {
          if( ( fe.FirstFaceName == _facename ) && ( fe.IsBold == _bold ) && ( fe.IsItallic == _italic ) )
          {
            path = fe.FilePath ;
            break ;
          }
        }
        if( path == null )
        {
          foreach( FontEntity fe in LorlaRel.RENNORIX.__Global.FontAll )
          {
            if( fe.FirstFaceName == _facename )
            {
              path = fe.FilePath ;
              break ;
            }
          }
        }
      }

      if( path == null )
        throw new EGIS_Exception( "TTFFont: no registered font file for the face " + _facename, _facename, 0 ) ;

      FontRegisterByName( path ) ;
    }

    private UInt16 u16( int _pos )
    {
      return (UInt16)( ( data[_pos] << 8 ) | data[_pos + 1] ) ;
    }

    private Int16 i16( int _pos )
    {
      return (Int16)u16( _pos ) ;
    }

    private UInt32 u32( int _pos )
    {
      return ( (UInt32)u16( _pos ) << 16 ) | u16( _pos + 2 ) ;
    }

    /// <summary>
    ///   Loads and reads a font file.
    /// </summary>
    /// <param name="_path">path of the .ttf file</param>
    public void FontRegisterByName( String _path )
    {
      data = File.ReadAllBytes( _path ) ;

      int count = u16( 4 ) ;
      posHead = posHhea = posMaxp = posHmtx = posLoca = posGlyf = posCmap = posName = posOS2 = posPost = -1 ;
      for( int i = 0 ; i < count ; i++ )
      {
        int rec = 12 + i * 16 ;
        String tag = Encoding.ASCII.GetString( data, rec, 4 ) ;
        int offset = (int)u32( rec + 8 ) ;
        switch( tag )
        {
          case "head" : posHead = offset ; break ;
          case "hhea" : posHhea = offset ; break ;
          case "maxp" : posMaxp = offset ; break ;
          case "hmtx" : posHmtx = offset ; break ;
          case "loca" : posLoca = offset ; break ;
          case "glyf" : posGlyf = offset ; break ;
          case "cmap" : posCmap = offset ; break ;
          case "name" : posName = offset ; break ;
          case "OS/2" : posOS2  = offset ; break ;
          case "post" : posPost = offset ; break ;
        }
      }
      if( ( posHead < 0 ) || ( posHhea < 0 ) || ( posMaxp < 0 ) || ( posHmtx < 0 ) || ( posCmap < 0 ) )
        throw new EGIS_Exception( "TTFFont.FontRegisterByName: not a TrueType font", _path, 0 ) ;

      head = new THead() ;
      head.unitsPerEm = u16( posHead + 18 ) ;
      head.xMin = i16( posHead + 36 ) ;
      head.yMin = i16( posHead + 38 ) ;
      head.xMax = i16( posHead + 40 ) ;
      head.yMax = i16( posHead + 42 ) ;
      longLoca = i16( posHead + 50 ) != 0 ;
      head.Ascender = i16( posHhea + 4 ) ;
      head.Descender = i16( posHhea + 6 ) ;
      numberOfHMetrics = u16( posHhea + 34 ) ;
      numGlyphs = u16( posMaxp + 4 ) ;

      post = new TPost() ;
      if( posPost >= 0 )
      {
        post.ItalicAngle = (Int32)u32( posPost + 4 ) / 65536.0 ;
        post.isFixedPitch = u32( posPost + 12 ) ;
      }

      OS2raw = new TOS2() ;
      if( posOS2 >= 0 )
      {
        OS2raw.usWeightClass = u16( posOS2 + 4 ) ;
        OS2raw.usWidthClass = u16( posOS2 + 6 ) ;
        OS2raw.fsType = u16( posOS2 + 8 ) ;
        OS2raw.sFamilyClass = u16( posOS2 + 30 ) ;
        OS2raw.fsSelection = u16( posOS2 + 62 ) ;
      }

      Names = new TNames() ;
      Names.FaceName = readName( 1 ) ;
      Names.FullName = readName( 4 ) ;
      head.FamilyName = Names.FaceName ;
      head.FullName = Names.FullName ;

      readCmap() ;
    }

    // Name of a name id: the Windows Unicode record (US English first), else the Macintosh
    // Roman one; an empty string when the font has neither.
    private String readName( int _id )
    {
      if( posName < 0 )
        return "" ;

      int count = u16( posName + 2 ) ;
      int strings = posName + u16( posName + 4 ) ;
      String win = null, winUS = null, mac = null ;
      for( int i = 0 ; i < count ; i++ )
      {
        int rec = posName + 6 + i * 12 ;
        int platform = u16( rec ) ;
        int language = u16( rec + 4 ) ;
        if( u16( rec + 6 ) != _id )
          continue ;
        int length = u16( rec + 8 ) ;
        int offset = strings + u16( rec + 10 ) ;
        if( platform == 3 )
        {
          String s = Encoding.BigEndianUnicode.GetString( data, offset, length ) ;
          if( language == 0x409 )
            winUS = s ;
          else if( win == null )
            win = s ;
        }
        else if( ( platform == 1 ) && ( mac == null ) )
          mac = Encoding.GetEncoding( 28591 ).GetString( data, offset, length ) ;
      }
      return winUS ?? win ?? mac ?? "" ;
    }

    // Character maps: the Unicode format 12 and format 4 subtables.
    private void readCmap()
    {
      Coverageraw1 = null ;
      Coverageraw2 = null ;

      int count = u16( posCmap + 2 ) ;
      for( int i = 0 ; i < count ; i++ )
      {
        int rec = posCmap + 4 + i * 8 ;
        int platform = u16( rec ) ;
        int encoding = u16( rec + 2 ) ;
        int sub = posCmap + (int)u32( rec + 4 ) ;
        if( !( ( platform == 0 ) || ( ( platform == 3 ) && ( ( encoding == 1 ) || ( encoding == 10 ) ) ) ) )
          continue ;

        int format = u16( sub ) ;
        if( ( format == 12 ) && ( Coverageraw1 == null ) )
        {
          int groups = (int)u32( sub + 12 ) ;
          Coverageraw1 = new TCoverage1[groups] ;
          for( int g = 0 ; g < groups ; g++ )
          {
            int pos = sub + 16 + g * 12 ;
            Coverageraw1[g].firstchar = u32( pos ) ;
            Coverageraw1[g].lastchar = u32( pos + 4 ) ;
            Coverageraw1[g].firstglyph = u32( pos + 8 ) ;
          }
        }
        else if( ( format == 4 ) && ( Coverageraw2 == null ) )
        {
          int segs = u16( sub + 6 ) / 2 ;
          int ends = sub + 14 ;
          int starts = ends + segs * 2 + 2 ;
          int deltas = starts + segs * 2 ;
          int ranges = deltas + segs * 2 ;
          // The closing segment 0xFFFF..0xFFFF maps nothing and is left out.
          int n = segs ;
          if( ( n > 0 ) && ( u16( starts + ( n - 1 ) * 2 ) == 0xFFFF ) )
            n-- ;
          Coverageraw2 = new TCoverage2[n] ;
          for( int s = 0 ; s < n ; s++ )
          {
            Coverageraw2[s].endCode = u16( ends + s * 2 ) ;
            Coverageraw2[s].startCode = u16( starts + s * 2 ) ;
            Coverageraw2[s].idDelta = i16( deltas + s * 2 ) ;
            Coverageraw2[s].idRangeOffset = u16( ranges + s * 2 ) ;
            Coverageraw2[s].rangePos = ranges + s * 2 ;
          }
        }
      }
    }

    /// <summary>
    ///   Glyph index of a character; 0 (the missing glyph) when the font does not map it.
    /// </summary>
    public UInt16 CharIndex( char _char )
    {
      UInt32 code = (UInt32)_char ;

      if( Coverageraw1 != null )
      {
        foreach( TCoverage1 g in Coverageraw1 )
        {
          if( ( code >= g.firstchar ) && ( code <= g.lastchar ) )
            return (UInt16)( g.firstglyph + ( code - g.firstchar ) ) ;
        }
        return 0 ;
      }

      if( Coverageraw2 != null )
      {
        foreach( TCoverage2 s in Coverageraw2 )
        {
          if( ( code < s.startCode ) || ( code > s.endCode ) )
            continue ;
          if( s.idRangeOffset == 0 )
            return (UInt16)( ( code + s.idDelta ) & 0xFFFF ) ;
          int pos = s.rangePos + s.idRangeOffset + (int)( code - s.startCode ) * 2 ;
          UInt16 glyph = u16( pos ) ;
          if( glyph == 0 )
            return 0 ;
          return (UInt16)( ( glyph + s.idDelta ) & 0xFFFF ) ;
        }
      }
      return 0 ;
    }

    /// <summary>
    ///   Tells whether the font maps a character to a glyph.
    /// </summary>
    public bool CharPresent( char _char )
    {
      return CharIndex( _char ) != 0 ;
    }

    /// <summary>
    ///   Font-wide values.
    /// </summary>
    public THead HeadItem()
    {
      return head ;
    }

    /// <summary>
    ///   Values of the post table.
    /// </summary>
    public TPost PostItem()
    {
      return post ;
    }

    /// <summary>
    ///   Horizontal metrics of a glyph; glyphs past the last full entry take its advance width.
    /// </summary>
    public THorizontalMetrics HorizontalMetrics( UInt16 _index )
    {
      THorizontalMetrics res = new THorizontalMetrics() ;
      if( numberOfHMetrics == 0 )
        return res ;

      if( _index < numberOfHMetrics )
      {
        res.advanceWidth = u16( posHmtx + _index * 4 ) ;
        res.lsb = i16( posHmtx + _index * 4 + 2 ) ;
      }
      else
      {
        res.advanceWidth = u16( posHmtx + ( numberOfHMetrics - 1 ) * 4 ) ;
        res.lsb = i16( posHmtx + numberOfHMetrics * 4 + ( _index - numberOfHMetrics ) * 2 ) ;
      }
      return res ;
    }

    /// <summary>
    ///   A glyph with the bounding box of its outline.
    /// </summary>
    public TTFGlyph GlyphItem( UInt16 _index )
    {
      TTFGlyph res = new TTFGlyph() ;
      res.Index = _index ;
      res.unitsPerEm = head.unitsPerEm ;

      if( ( posLoca < 0 ) || ( posGlyf < 0 ) || ( _index >= numGlyphs ) )
        return res ;

      int start, next ;
      if( longLoca )
      {
        start = (int)u32( posLoca + _index * 4 ) ;
        next = (int)u32( posLoca + _index * 4 + 4 ) ;
      }
      else
      {
        start = u16( posLoca + _index * 2 ) * 2 ;
        next = u16( posLoca + _index * 2 + 2 ) * 2 ;
      }
      if( next > start )
      {
        int pos = posGlyf + start ;
        res.Bounds.xMin = i16( pos + 2 ) ;
        res.Bounds.yMin = i16( pos + 4 ) ;
        res.Bounds.xMax = i16( pos + 6 ) ;
        res.Bounds.yMax = i16( pos + 8 ) ;
      }
      return res ;
    }

    /// <summary>Italic style (OS/2 fsSelection bit 0).</summary>
    public bool IsItalic
    {
      get { return ( OS2raw.fsSelection & 1 ) != 0 ; }
    }

    /// <summary>Bold style (OS/2 fsSelection bit 5).</summary>
    public bool IsBold
    {
      get { return ( OS2raw.fsSelection & 32 ) != 0 ; }
    }

    /// <summary>Fixed pitch (post isFixedPitch).</summary>
    public bool IsMonospaced
    {
      get { return post.isFixedPitch != 0 ; }
    }
  }
}
