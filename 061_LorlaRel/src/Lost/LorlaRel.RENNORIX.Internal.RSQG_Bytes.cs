namespace LorlaRel.RENNORIX.Internal
{
  using System;
  using LorlaRel.RENNORIX;

  /// <summary>
  /// Header of a GeoPackage geometry blob: magic "GP", version, flags (bit 0 byte order of the
  /// header, bits 1-3 envelope kind, bit 4 empty geometry), srs id, envelope; the WKB follows.
  /// </summary>
  internal struct RSQG_Header
  {
    public byte            version ;
    public byte            flags ;
    public int             srsId ;
    public bool            isEmpty ;
    public int             envelopeKind ;
    public DRAROVEL_Extent envelope ;
    /// <summary>Offset of the WKB after the header.</summary>
    public int             size ;
  }

  /// <summary>
  /// Reads and writes the GeoPackage geometry blob of the GeoPackage layer.
  /// </summary>
  internal class RSQG_Bytes
  {
    public RSQG_Header header ;

    /// <summary>Byte count of the envelope for each envelope kind (0 none, 1 xy, 2 xyz, 3 xym, 4 xyzm).</summary>
    private static readonly int[] envelopeSizes = { 0, 32, 48, 48, 64 } ;

    /// <summary>
    /// Reads the header of _blob into header; false when it is no GeoPackage blob.
    /// </summary>
    public bool parseHeader( byte[] _blob )
    {
      header = new RSQG_Header() ;
      if ( _blob == null || _blob.Length < 8 || _blob[0] != (byte)'G' || _blob[1] != (byte)'P' )
        return false ;

      header.version = _blob[2] ;
      header.flags   = _blob[3] ;
      bool little = ( header.flags & 0x01 ) != 0 ;
      header.envelopeKind = ( header.flags >> 1 ) & 0x07 ;
      header.isEmpty = ( header.flags & 0x10 ) != 0 ;
      if ( header.envelopeKind >= envelopeSizes.Length )
        return false ;
      header.size = 8 + envelopeSizes[header.envelopeKind] ;
      if ( _blob.Length < header.size )
        return false ;

      header.srsId = readInt32( _blob, 4, little ) ;
      if ( header.envelopeKind > 0 ) {
        // The envelope is stored as minx, maxx, miny, maxy.
        header.envelope.XMin = readDouble( _blob,  8, little ) ;
        header.envelope.XMax = readDouble( _blob, 16, little ) ;
        header.envelope.YMin = readDouble( _blob, 24, little ) ;
        header.envelope.YMax = readDouble( _blob, 32, little ) ;
      }
      return true ;
    }

    /// <summary>
    /// Shape of a GeoPackage blob; null for an empty geometry or a blob that is no GeoPackage blob.
    /// </summary>
    public DRAROVEL_Shape gpkgShpFromGeometry( byte[] _blob )
    {
      if ( !parseHeader( _blob ) || header.isEmpty || _blob.Length <= header.size )
        return null ;

      byte[] wkb = new byte[_blob.Length - header.size] ;
      Array.Copy( _blob, header.size, wkb, 0, wkb.Length ) ;
      return DRAROVEL_GeometryFactory.GisCreateShapeFromWKB( wkb ) ;
    }

    /// <summary>
    /// GeoPackage blob of a shape: little-endian header with an xy envelope (none for an empty
    /// shape), srs id 0, then the shape's WKB.
    /// </summary>
    public byte[] gpkgGeometryFromShape( DRAROVEL_Shape _shp )
    {
      if ( _shp == null )
        return null ;

      object wkbVar = null ;
      _shp.ExportToWKB( ref wkbVar ) ;
      byte[] wkb = wkbVar as byte[] ?? new byte[0] ;

      bool empty = _shp.IsEmpty ;
      int envSize = empty ? 0 : 32 ;
      byte[] result = new byte[8 + envSize + wkb.Length] ;
      result[0] = (byte)'G' ;
      result[1] = (byte)'P' ;
      result[2] = 0 ;
      result[3] = (byte)( 0x01 | ( empty ? 0x10 : 0x02 ) ) ;
      BitConverter.GetBytes( 0 ).CopyTo( result, 4 ) ;
      if ( !empty ) {
        DRAROVEL_Extent ext = _shp.Extent ;
        writeDouble( result,  8, ext.XMin ) ;
        writeDouble( result, 16, ext.XMax ) ;
        writeDouble( result, 24, ext.YMin ) ;
        writeDouble( result, 32, ext.YMax ) ;
      }
      Array.Copy( wkb, 0, result, 8 + envSize, wkb.Length ) ;
      return result ;
    }

    internal static int readInt32( byte[] _buf, int _pos, bool _little )
    {
      byte[] b = new byte[4] ;
      Array.Copy( _buf, _pos, b, 0, 4 ) ;
      if ( _little != BitConverter.IsLittleEndian )
        Array.Reverse( b ) ;
      return BitConverter.ToInt32( b, 0 ) ;
    }

    internal static double readDouble( byte[] _buf, int _pos, bool _little )
    {
      byte[] b = new byte[8] ;
      Array.Copy( _buf, _pos, b, 0, 8 ) ;
      if ( _little != BitConverter.IsLittleEndian )
        Array.Reverse( b ) ;
      return BitConverter.ToDouble( b, 0 ) ;
    }

    private static void writeDouble( byte[] _buf, int _pos, double _value )
    {
      byte[] b = BitConverter.GetBytes( _value ) ;
      if ( !BitConverter.IsLittleEndian )
        Array.Reverse( b ) ;
      b.CopyTo( _buf, _pos ) ;
    }
  }

  /// <summary>
  /// Reads the header values of a GeoPackage geometry blob that the SQL functions ST_IsEmpty and
  /// ST_SRID give back.
  /// </summary>
  internal class RSQG_RawGpkgParser
  {
    public bool isEmpty ;
    public int  srsId ;

    /// <summary>
    /// Reads _blob's header; a blob that is no GeoPackage blob reads as empty with srs id 0.
    /// </summary>
    public void parse( byte[] _blob )
    {
      var bytes = new RSQG_Bytes() ;
      if ( bytes.parseHeader( _blob ) ) {
        isEmpty = bytes.header.isEmpty ;
        srsId   = bytes.header.srsId ;
      }
      else {
        isEmpty = true ;
        srsId   = 0 ;
      }
    }
  }
}
