using System;
using LorlaRel.RTL;

namespace LorlaRel.RENNORIX
{
  /// <summary>
  ///   Public header block of a LAS file (versions 1.0 to 1.4), as TLAS_Reader reads it from the
  ///   file and T_LASZipLib.ReadHeader fills it from a LAZ header.
  /// </summary>
  internal class TLAS_PublicHeaderBlock
  {
    /// <summary>
    /// Clean leaves this empty and Read replaces it with a new 4-byte array, so Check fails on a
    /// header that was never read.
    /// </summary>
    public byte[]   FileSignature ;
    public UInt16   FileSourceID ;
    public UInt16   GlobalEncoding ;
    public UInt32   ProjectIDGUIDdata1 ;
    public UInt16   ProjectIDGUIDdata2 ;
    public UInt16   ProjectIDGUIDdata3 ;
    public Byte[]   ProjectIDGUIDdata4 ;
    public Byte     VersionMajor ;
    public Byte     VersionMinor ;
    public Byte[]   SystemIdentifier ;
    public Byte[]   GeneratingSoftware ;
    public UInt16   FileCreationDayofYear ;
    public UInt16   FileCreationYear ;
    public UInt16   HeaderSize ;
    public UInt32   OffsetToPointData ;
    public UInt32   NumberofVariableLengthRecords ;
    public Byte     PointDataFormatID ;
    public UInt16   PointDataRecordLength ;
    public UInt32   Numberofpointrecords ;
    public UInt32[] Numberofpointsbyreturn ;
    public double   Xscalefactor ;
    public double   Yscalefactor ;
    public double   Zscalefactor ;
    public double   Xoffset ;
    public double   Yoffset ;
    public double   Zoffset ;
    public double   MaxX ;
    public double   MinX ;
    public double   MaxY ;
    public double   MinY ;
    public double   MaxZ ;
    public double   MinZ ;
    // LAS 1.3 and later
    public UInt64   StartofWaveformDataPacketRecord ;
    // LAS 1.4 and later
    public UInt64   StartoffirstExtendedVariableLengthRecord ;
    public UInt32   NumberofExtendedVariableLengthRecords ;
    public UInt64   ExNumberofpointrecords ;
    public UInt64[] ExNumberofpointsbyreturn ;

    /// <summary>
    /// Clean runs here so the fixed-size arrays exist before Read fills them in place.
    /// </summary>
    public TLAS_PublicHeaderBlock()
    {
      Clean() ;
    }

    /// <summary>
    ///   Resets every field; the byte arrays get their sizes of the file layout.
    /// </summary>
    public void Clean()
    {
      FileSignature = new byte[0] ;
      FileSourceID = 0 ;
      GlobalEncoding = 0 ;
      ProjectIDGUIDdata1 = 0 ;
      ProjectIDGUIDdata2 = 0 ;
      ProjectIDGUIDdata3 = 0 ;
      // Read fills these arrays in place with fixed counts (8, 32, 32, 5 and 15 entries), so the
      // sizes here must match those counts.
      ProjectIDGUIDdata4 = new Byte[8] ;
      VersionMajor = 0 ;
      VersionMinor = 0 ;
      SystemIdentifier = new Byte[32] ;
      GeneratingSoftware = new Byte[32] ;
      FileCreationDayofYear = 0 ;
      FileCreationYear = 0 ;
      HeaderSize = 0 ;
      OffsetToPointData = 0 ;
      NumberofVariableLengthRecords = 0 ;
      PointDataFormatID = 0 ;
      PointDataRecordLength = 0 ;
      Numberofpointrecords = 0 ;
      Numberofpointsbyreturn = new UInt32[5] ;
      Xscalefactor = 0 ; Yscalefactor = 0 ; Zscalefactor = 0 ;
      Xoffset = 0 ; Yoffset = 0 ; Zoffset = 0 ;
      MaxX = 0 ; MinX = 0 ; MaxY = 0 ; MinY = 0 ; MaxZ = 0 ; MinZ = 0 ;
      StartofWaveformDataPacketRecord = 0 ;
      StartoffirstExtendedVariableLengthRecord = 0 ;
      NumberofExtendedVariableLengthRecords = 0 ;
      ExNumberofpointrecords = 0 ;
      ExNumberofpointsbyreturn = new UInt64[15] ;
    }

    /// <summary>
    ///   Reads the header from the current position; the stream is left at the end of the header
    ///   (HeaderSize), where the variable length records start.
    /// </summary>
    public void Read( DRAROVEL_Stream _stream )
    {
      // Read does not reset anything: optional fields it skips keep their previous values, so call
      // Clean before reusing an instance. Fields are read in file order, with Max before Min for
      // each axis.
      long start = _stream.Position ;
      byte[] sig = new byte[4] ;
      int i ;

      _stream.ReadBytesCnt( sig, 4 ) ;
      FileSignature = sig ;
      _stream.ReadWord( ref FileSourceID, 2 ) ;
      _stream.ReadWord( ref GlobalEncoding, 2 ) ;
      _stream.ReadCardinal( ref ProjectIDGUIDdata1, 4 ) ;
      _stream.ReadWord( ref ProjectIDGUIDdata2, 2 ) ;
      _stream.ReadWord( ref ProjectIDGUIDdata3, 2 ) ;
      _stream.ReadBytesCnt( ProjectIDGUIDdata4, 8 ) ;
      _stream.ReadByte( ref VersionMajor, 1 ) ;
      _stream.ReadByte( ref VersionMinor, 1 ) ;
      _stream.ReadBytesCnt( SystemIdentifier, 32 ) ;
      _stream.ReadBytesCnt( GeneratingSoftware, 32 ) ;
      _stream.ReadWord( ref FileCreationDayofYear, 2 ) ;
      _stream.ReadWord( ref FileCreationYear, 2 ) ;
      _stream.ReadWord( ref HeaderSize, 2 ) ;
      _stream.ReadCardinal( ref OffsetToPointData, 4 ) ;
      _stream.ReadCardinal( ref NumberofVariableLengthRecords, 4 ) ;
      _stream.ReadByte( ref PointDataFormatID, 1 ) ;
      _stream.ReadWord( ref PointDataRecordLength, 2 ) ;
      _stream.ReadCardinal( ref Numberofpointrecords, 4 ) ;
      for ( i = 0 ; i < 5 ; i++ )
        _stream.ReadCardinal( ref Numberofpointsbyreturn[i], 4 ) ;
      _stream.ReadDouble( ref Xscalefactor, 8 ) ;
      _stream.ReadDouble( ref Yscalefactor, 8 ) ;
      _stream.ReadDouble( ref Zscalefactor, 8 ) ;
      _stream.ReadDouble( ref Xoffset, 8 ) ;
      _stream.ReadDouble( ref Yoffset, 8 ) ;
      _stream.ReadDouble( ref Zoffset, 8 ) ;
      _stream.ReadDouble( ref MaxX, 8 ) ;
      _stream.ReadDouble( ref MinX, 8 ) ;
      _stream.ReadDouble( ref MaxY, 8 ) ;
      _stream.ReadDouble( ref MinY, 8 ) ;
      _stream.ReadDouble( ref MaxZ, 8 ) ;
      _stream.ReadDouble( ref MinZ, 8 ) ;

      // The fixed part through MinZ is 227 bytes, and the waveform start adds 8, giving 235. A 1.3
      // header that declares less is read without this field.
      if ( ( VersionMajor == 1 ) && ( VersionMinor >= 3 ) && ( HeaderSize >= 235 ) )
        _stream.ReadUInt64( ref StartofWaveformDataPacketRecord, 8 ) ;

      // The extended fields add 8 + 4 + 8 + 15 × 8 = 140 bytes to the 235, giving 375.
      if ( ( VersionMajor == 1 ) && ( VersionMinor >= 4 ) && ( HeaderSize >= 375 ) )
      {
        _stream.ReadUInt64( ref StartoffirstExtendedVariableLengthRecord, 8 ) ;
        _stream.ReadCardinal( ref NumberofExtendedVariableLengthRecords, 4 ) ;
        _stream.ReadUInt64( ref ExNumberofpointrecords, 8 ) ;
        for ( i = 0 ; i < 15 ; i++ )
          _stream.ReadUInt64( ref ExNumberofpointsbyreturn[i], 8 ) ;
      }

      // A header longer than the fields read carries user data; the records follow it.
      if ( _stream.Position < start + HeaderSize )
        _stream.Position = start + HeaderSize ;
    }

    /// <summary>
    ///   True for a LAS 1.x header with a point record layout.
    /// </summary>
    public bool Check()
    {
      // Only the major version is tested, so any 1.x minor version passes; a zero record length
      // rejects the header.
      return ( LorlaRel.RTL.__Global.ConvertAnsiString( FileSignature ) == "LASF" ) &&
             ( VersionMajor == 1 ) &&
             ( PointDataRecordLength > 0 ) ;
    }

    /// <summary>
    ///   Text description of the header.
    /// </summary>
    public string GetInfo()
    {
      // The 32-bit point count is shown when it is non-zero. A zero count falls back to the 64-bit
      // count, which only a 1.4 header fills.
      return
        LorlaRel.RTL.__Global.Format( " Version : %d.%d", (Int32)VersionMajor, (Int32)VersionMinor ) + "\r\n" +
        LorlaRel.RTL.__Global.Format( " System Identifier : %s", LorlaRel.RTL.__Global.ConvertAnsiString( SystemIdentifier, 32 ) ) + "\r\n" +
        LorlaRel.RTL.__Global.Format( " Generating Software : %s", LorlaRel.RTL.__Global.ConvertAnsiString( GeneratingSoftware, 32 ) ) + "\r\n" +
        LorlaRel.RTL.__Global.Format( " File Creation Day/Year : %d/%d", (Int32)FileCreationDayofYear, (Int32)FileCreationYear ) + "\r\n" +
        LorlaRel.RTL.__Global.Format( " Point Data Format : %d", (Int32)PointDataFormatID ) + "\r\n" +
        LorlaRel.RTL.__Global.Format( " Point Data Record Length : %d", (Int32)PointDataRecordLength ) + "\r\n" +
        " Number of Point Records : " + ( Numberofpointrecords > 0 ? (UInt64)Numberofpointrecords : ExNumberofpointrecords ).ToString() + "\r\n" +
        " Scale : " + LorlaRel.RTL.__Global.DotFloatToStr( Xscalefactor ) + " " + LorlaRel.RTL.__Global.DotFloatToStr( Yscalefactor ) + " " + LorlaRel.RTL.__Global.DotFloatToStr( Zscalefactor ) + "\r\n" +
        " Offset : " + LorlaRel.RTL.__Global.DotFloatToStr( Xoffset ) + " " + LorlaRel.RTL.__Global.DotFloatToStr( Yoffset ) + " " + LorlaRel.RTL.__Global.DotFloatToStr( Zoffset ) + "\r\n" +
        " Min : " + LorlaRel.RTL.__Global.DotFloatToStr( MinX ) + " " + LorlaRel.RTL.__Global.DotFloatToStr( MinY ) + " " + LorlaRel.RTL.__Global.DotFloatToStr( MinZ ) + "\r\n" +
        " Max : " + LorlaRel.RTL.__Global.DotFloatToStr( MaxX ) + " " + LorlaRel.RTL.__Global.DotFloatToStr( MaxY ) + " " + LorlaRel.RTL.__Global.DotFloatToStr( MaxZ ) ;
    }
  }
}
