using System;
using System.Globalization;
using System.IO;
using System.Text;

using LorlaRel.RTL;

namespace LorlaRel.RENNORIX
{
  /// <summary>
  /// Attribute table of a shape file: a dBASE III/IV table (header, field descriptors, fixed-width
  /// records) read and written with the fields of its layer.
  /// </summary>
  public class DRAROVEL_FileDBF : DRAROVEL_BufferedFileStream
  {
    internal const int  HEADER_SIZE       = 32 ;
    internal const int  DESCRIPTOR_SIZE   = 32 ;
    internal const byte HEADER_TERMINATOR = 0x0D ;
    internal const byte END_MARKER        = 0x1A ;

    /// <summary>
    /// One field descriptor; LayerName is the layer field it stands for.
    /// </summary>
    internal class T_FieldDBF
    {
      public string LayerName ;
      public string Name ;
      public char   Type ;
      public int    Width ;
      public int    Decimal ;
      public int    Offset ;
    }

    internal DRAROVEL_LayerVector layer ;
    internal DRAROVEL_StreamMode  mode ;
    internal T_FieldDBF[]         fields = new T_FieldDBF[ 0 ] ;
    internal byte                 version = 0x03 ;
    internal byte                 languageDriver ;
    internal int                  recordCount ;
    internal int                  headerLength ;
    internal int                  recordLength ;

    /// <summary>
    /// Code page of the texts; 0 for the system's ANSI code page.
    /// </summary>
    public int CodePage ;

    /// <summary>
    /// If true no end-of-file marker is written on close, so records can be appended later.
    /// </summary>
    public bool SkipEndMarker ;

    /// <summary>
    /// Opens a table. An existing table opened for reading gives its fields to the layer.
    /// </summary>
    public DRAROVEL_FileDBF( string               _path,
                             DRAROVEL_LayerVector _layer,
                             DRAROVEL_StreamMode  _mode,
                             DRAROVEL_ReadWriteEvent _onread,
                             DRAROVEL_ReadWriteEvent _onwrite
                           ) : base( _path, _mode, _onread, _onwrite )
    {
      layer = _layer ;
      mode  = _mode ;
      // A file shorter than a header opened for reading keeps no fields, and its recordCount stays
      // 0.
      if ( _mode == DRAROVEL_StreamMode.Read && Size >= HEADER_SIZE )
        ReadHeader( true ) ;
    }

    internal Encoding encoding()
    {
      try {
        // Code page 0 or less uses 1252. If the code page is not available, 28591 is used instead.
        return Encoding.GetEncoding( CodePage > 0 ? CodePage : 1252 ) ;
      } catch ( Exception ) {
        return Encoding.GetEncoding( 28591 ) ;
      }
    }

    internal void readExact( byte[] _buf, int _count )
    {
      // Read may return fewer bytes than asked, so the loop continues. A return of zero or less
      // means the file ended early and is reported as a bad format.
      int done = 0 ;
      while ( done < _count ) {
        int n = Read( _buf, done, _count - done ) ;
        if ( n <= 0 )
          throw new EGIS_Exception( __Global._rsrc( __Global.GIS_RS_ERR_FILEBADFORMAT ), Path, 0 ) ;
        done += n ;
      }
    }

    /// <summary>
    /// Reads the header and the field descriptors.
    /// </summary>
    /// <param name="_addFields">if true the fields are added to the layer</param>
    public void ReadHeader( bool _addFields )
    {
      byte[] hdr = new byte[ HEADER_SIZE ] ;
      Position = 0 ;
      readExact( hdr, HEADER_SIZE ) ;
      version        = hdr[ 0 ] ;
      recordCount    = BitConverter.ToInt32( hdr, 4 ) ;
      headerLength   = BitConverter.ToUInt16( hdr, 8 ) ;
      recordLength   = BitConverter.ToUInt16( hdr, 10 ) ;
      languageDriver = hdr[ 29 ] ;

      // The header length counts the 32-byte header, 32 bytes per descriptor and one terminator
      // byte. For example, 129 gives (129 - 32 - 1) / 32 = 3 fields.
      int count = ( headerLength - HEADER_SIZE - 1 ) / DESCRIPTOR_SIZE ;
      fields = new T_FieldDBF[ 0 ] ;
      byte[] first = new byte[ 1 ] ;
      byte[] tail  = new byte[ DESCRIPTOR_SIZE - 1 ] ;
      // Byte 0 of every record is the deletion flag, so the first field starts at offset 1.
      int offset = 1 ;
      for ( int i = 0 ; i < count ; i++ ) {
        readExact( first, 1 ) ;
        if ( first[ 0 ] == HEADER_TERMINATOR )
          break ;
        readExact( tail, DESCRIPTOR_SIZE - 1 ) ;
        byte[] desc = new byte[ DESCRIPTOR_SIZE ] ;
        desc[ 0 ] = first[ 0 ] ;
        Array.Copy( tail, 0, desc, 1, DESCRIPTOR_SIZE - 1 ) ;
        T_FieldDBF fld = new T_FieldDBF() ;
        // Names occupy 11 bytes padded with NULs. Only the part before the first NUL is kept.
        fld.Name    = Encoding.ASCII.GetString( desc, 0, 11 ).Split( '\0' )[ 0 ].Trim() ;
        fld.Type    = char.ToUpperInvariant( (char)desc[ 11 ] ) ;
        fld.Width   = desc[ 16 ] ;
        fld.Decimal = desc[ 17 ] ;
        fld.Offset  = offset ;
        fld.LayerName = fld.Name ;
        if ( layer != null )
          foreach ( DRAROVEL_FieldInfo fi in layer.Fields )
            if ( String.Equals( fi.ExportName, fld.Name, StringComparison.OrdinalIgnoreCase ) ) {
              fld.LayerName = fi.Name ;
              break ;
            }
        offset += fld.Width ;
        Array.Resize( ref fields, fields.Length + 1 ) ;
        fields[ fields.Length - 1 ] = fld ;

        // Fields already in the layer are not added again.
        if ( _addFields && layer != null && layer.FindField( fld.Name ) < 0 )
          layer.AddFieldInternal( fld.Name, fieldType( fld ), fld.Width, fld.Decimal ) ;
      }
      // Records always start at headerLength. This holds even when the terminator ended the
      // descriptor list before count was reached.
      Position = headerLength ;
    }

    internal static DRAROVEL_FieldType fieldType( T_FieldDBF _fld )
    {
      switch ( _fld.Type ) {
        case 'N' : return _fld.Decimal > 0 ? DRAROVEL_FieldType.Float : DRAROVEL_FieldType.Number ;
        case 'F' : return DRAROVEL_FieldType.Float ;
        case 'L' : return DRAROVEL_FieldType.Boolean ;
        case 'D' : return DRAROVEL_FieldType.Date ;
        default  : return DRAROVEL_FieldType.String ;
      }
    }

    internal static char fieldChar( DRAROVEL_FieldType _type )
    {
      switch ( _type ) {
        case DRAROVEL_FieldType.Number  : return 'N' ;
        case DRAROVEL_FieldType.Float   : return 'F' ;
        case DRAROVEL_FieldType.Boolean : return 'L' ;
        case DRAROVEL_FieldType.Date    : return 'D' ;
        default                         : return 'C' ;
      }
    }

    /// <summary>
    /// Writes the header (record count, lengths, date) and returns to where the stream was.
    /// </summary>
    public void WriteHeader()
    {
      long pos = Position ;
      byte[] hdr = new byte[ HEADER_SIZE ] ;
      DateTime now = DateTime.Now ;
      hdr[ 0 ] = version ;
      hdr[ 1 ] = (byte)( now.Year % 100 ) ;
      hdr[ 2 ] = (byte)now.Month ;
      hdr[ 3 ] = (byte)now.Day ;
      BitConverter.GetBytes( recordCount ).CopyTo( hdr, 4 ) ;
      BitConverter.GetBytes( (ushort)headerLength ).CopyTo( hdr, 8 ) ;
      BitConverter.GetBytes( (ushort)recordLength ).CopyTo( hdr, 10 ) ;
      hdr[ 29 ] = languageDriver ;
      Position = 0 ;
      Write( hdr, 0, HEADER_SIZE ) ;
      // The stream returns to where it was, but never to a position inside the 32-byte header.
      Position = pos > HEADER_SIZE ? pos : HEADER_SIZE ;
    }

    /// <summary>
    /// Takes the fields from the layer (saved, not deleted, not temporary) and writes their
    /// descriptors after the header.
    /// </summary>
    public void WriteStructure()
    {
      fields = new T_FieldDBF[ 0 ] ;
      int offset = 1 ;
      if ( layer != null )
        for ( int i = 0 ; i < layer.Fields.Count ; i++ ) {
          DRAROVEL_FieldInfo fi = layer.Fields[ i ] ;
          if ( fi.Deleted || fi.Temporary || !fi.Saved )
            continue ;
          T_FieldDBF fld = new T_FieldDBF() ;
          fld.LayerName = fi.Name ;
          fld.Name      = String.IsNullOrEmpty( fi.ExportName ) ? fi.Name : fi.ExportName ;
          // Descriptor names hold at most 10 characters. Two long names with the same first 10
          // characters give equal names here.
          if ( fld.Name.Length > 10 )
            fld.Name = fld.Name.Substring( 0, 10 ) ;
          fld.Type      = fieldChar( fi.FieldType ) ;
          // Logical fields are 1 byte and dates 8 bytes. Other widths are clamped to 1..254, so
          // width 0 becomes 1 and 300 becomes 254.
          fld.Width     = fld.Type == 'L' ? 1 : fld.Type == 'D' ? 8 : Math.Max( 1, Math.Min( fi.Width, 254 ) ) ;
          fld.Decimal   = ( fld.Type == 'N' || fld.Type == 'F' ) ? fi.Decimal : 0 ;
          fld.Offset    = offset ;
          offset += fld.Width ;
          Array.Resize( ref fields, fields.Length + 1 ) ;
          fields[ fields.Length - 1 ] = fld ;
        }
      writeDescriptors() ;
    }

    internal void writeDescriptors()
    {
      // For 2 fields the header is 32 + 2*32 + 1 = 97 bytes. The record length is 1 plus the field
      // widths.
      headerLength = HEADER_SIZE + fields.Length * DESCRIPTOR_SIZE + 1 ;
      recordLength = 1 ;
      foreach ( T_FieldDBF fld in fields )
        recordLength += fld.Width ;

      Position = HEADER_SIZE ;
      foreach ( T_FieldDBF fld in fields ) {
        byte[] desc = new byte[ DESCRIPTOR_SIZE ] ;
        Encoding.ASCII.GetBytes( fld.Name, 0, Math.Min( fld.Name.Length, 10 ), desc, 0 ) ;
        desc[ 11 ] = (byte)fld.Type ;
        desc[ 16 ] = (byte)fld.Width ;
        desc[ 17 ] = (byte)fld.Decimal ;
        Write( desc, 0, DESCRIPTOR_SIZE ) ;
      }
      Write( new byte[] { HEADER_TERMINATOR }, 0, 1 ) ;
    }

    internal string formatValue( T_FieldDBF _fld, object _value )
    {
      if ( _value == null || _value is DBNull || LorlaRel.RTL.__Global.VarIsNull( _value ) )
        return "" ;
      switch ( _fld.Type ) {
        case 'N' :
        case 'F' :
          double d = Convert.ToDouble( _value, CultureInfo.InvariantCulture ) ;
          string s = d.ToString( "F" + _fld.Decimal, CultureInfo.InvariantCulture ) ;
          // A number that does not fit becomes all asterisks. For example, width 5 with value
          // 123456 gives "*****". Shorter numbers are right-aligned.
          return s.Length > _fld.Width ? new string( '*', _fld.Width ) : s.PadLeft( _fld.Width ) ;
        case 'L' :
          return Convert.ToBoolean( _value, CultureInfo.InvariantCulture ) ? "T" : "F" ;
        case 'D' :
          return Convert.ToDateTime( _value, CultureInfo.InvariantCulture ).ToString( "yyyyMMdd", CultureInfo.InvariantCulture ) ;
        default :
          return Convert.ToString( _value, CultureInfo.InvariantCulture ) ;
      }
    }

    internal byte[] encodeRecord( Func<T_FieldDBF, object> _value )
    {
      // Filling with spaces leaves the flag byte blank and pads every field. Fields whose value
      // formats to "" stay all spaces.
      byte[] rec = new byte[ recordLength ] ;
      for ( int i = 0 ; i < rec.Length ; i++ )
        rec[ i ] = (byte)' ' ;
      Encoding enc = encoding() ;
      foreach ( T_FieldDBF fld in fields ) {
        byte[] txt = enc.GetBytes( formatValue( fld, _value( fld ) ) ) ;
        // Text longer than the field is cut at the byte count. A multi-byte character can
        // therefore be split at the end.
        Array.Copy( txt, 0, rec, fld.Offset, Math.Min( txt.Length, fld.Width ) ) ;
      }
      return rec ;
    }

    /// <summary>
    /// Appends a record with the shape's attribute values.
    /// </summary>
    public void AddRecord( DRAROVEL_Shape _shape )
    {
      byte[] rec = encodeRecord( fld => _shape.GetField( fld.LayerName ) ) ;
      Write( rec, 0, rec.Length ) ;
      recordCount++ ;
    }

    internal object parseValue( T_FieldDBF _fld, byte[] _rec )
    {
      string s = encoding().GetString( _rec, _fld.Offset, _fld.Width ) ;
      switch ( _fld.Type ) {
        case 'N' :
        case 'F' :
          s = s.Trim() ;
          double d ;
          if ( !double.TryParse( s, NumberStyles.Float, CultureInfo.InvariantCulture, out d ) )
            return LorlaRel.RTL.__Global.Unassigned() ;
          // N fields without decimals come back as long while the magnitude fits. Otherwise they
          // come back as double.
          if ( _fld.Decimal == 0 && _fld.Type == 'N' && Math.Abs( d ) < long.MaxValue )
            return (long)d ;
          return d ;
        case 'L' :
          s = s.Trim().ToUpperInvariant() ;
          if ( s == "T" || s == "Y" ) return true ;
          if ( s == "F" || s == "N" ) return false ;
          return LorlaRel.RTL.__Global.Unassigned() ;
        case 'D' :
          DateTime dt ;
          if ( DateTime.TryParseExact( s.Trim(), "yyyyMMdd", CultureInfo.InvariantCulture,
                                       DateTimeStyles.None, out dt ) )
            return dt ;
          return LorlaRel.RTL.__Global.Unassigned() ;
        default :
          // Character values lose trailing spaces and NULs, but keep leading ones.
          return s.TrimEnd( ' ', '\0' ) ;
      }
    }

    internal byte[] readRecord( long _recno )
    {
      // A record outside 0..recordCount-1 gives null, which GetField turns into Unassigned.
      if ( _recno < 0 || _recno >= recordCount )
        return null ;
      byte[] rec = new byte[ recordLength ] ;
      // For example, headerLength 97, recordLength 41 and record 2 give position 97 + 2*41 = 179.
      Position = headerLength + _recno * recordLength ;
      readExact( rec, recordLength ) ;
      return rec ;
    }

    /// <summary>
    /// Value of a field of the shape with given uid (record uid-1).
    /// </summary>
    /// <param name="_name">layer field name, or empty to use _field</param>
    /// <param name="_field">index of the field in the layer's Fields</param>
    public object GetField( long _uid, string _name, int _field )
    {
      string name = _name ;
      if ( String.IsNullOrEmpty( name ) && layer != null && _field >= 0 && _field < layer.Fields.Count )
        name = layer.Fields[ _field ].Name ;
      T_FieldDBF fld = null ;
      foreach ( T_FieldDBF f in fields )
        if ( String.Equals( f.LayerName, name, StringComparison.OrdinalIgnoreCase ) ) {
          fld = f ;
          break ;
        }
      // Uids are 1-based, so uid 1 reads record 0.
      byte[] rec = fld == null ? null : readRecord( _uid - 1 ) ;
      if ( rec == null )
        return LorlaRel.RTL.__Global.Unassigned() ;
      return parseValue( fld, rec ) ;
    }

    /// <summary>
    /// Gives the table's version, language driver and code page to another table.
    /// </summary>
    public void CopyHeader( DRAROVEL_FileDBF _target )
    {
      _target.version        = version ;
      _target.languageDriver = languageDriver ;
      _target.CodePage       = CodePage ;
    }

    /// <summary>
    /// Appends all records to another table, field by field of the same name; the target's
    /// fields come from its own layer (_layer).
    /// </summary>
    public void CopyRecords( DRAROVEL_FileDBF _target, DRAROVEL_LayerVector _layer )
    {
      for ( long r = 0 ; r < recordCount ; r++ ) {
        byte[] src = readRecord( r ) ;
        byte[] rec = _target.encodeRecord( fld => {
          foreach ( T_FieldDBF f in fields )
            if ( String.Equals( f.LayerName, fld.LayerName, StringComparison.OrdinalIgnoreCase ) ) {
              object v = parseValue( f, src ) ;
              // An empty source value becomes null so the target field is written blank.
              return LorlaRel.RTL.__Global.VarIsEmpty( v ) ? null : v ;
            }
          return null ;
        } ) ;
        // The target record keeps the source's first byte (the deletion flag) instead of the blank
        // that encodeRecord sets.
        rec[ 0 ] = src[ 0 ] ;
        _target.Write( rec, 0, rec.Length ) ;
        _target.recordCount++ ;
      }
      // The header is rewritten so the target's record count includes the appended records.
      _target.WriteHeader() ;
    }

    /// <summary>
    /// A table written to gets its final header and, unless skipped, its end marker.
    /// </summary>
    protected internal override void doDestroy()
    {
      // headerLength stays 0 until a header is read or a structure is written. A table that never
      // got one gets no header or marker here.
      if ( mode != DRAROVEL_StreamMode.Read && headerLength > 0 ) {
        WriteHeader() ;
        if ( !SkipEndMarker ) {
          // The marker goes directly after the last record, at the position computed from
          // recordCount.
          Position = headerLength + (long)recordCount * recordLength ;
          Write( new byte[] { END_MARKER }, 0, 1 ) ;
        }
      }
      base.doDestroy() ;
    }
  }
}
