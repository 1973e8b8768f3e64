/*
 * Decodes LAS point data records from a DRAROVEL_Stream into typed fields and exposes them through
 * one set of virtual getters. TLAS_PointDataRecordFormat holds the X, Y, Z and intensity that
 * begin every format. Each numbered subclass calls base.Read first and then reads its own trailing
 * fields, so the inheritance chain fixes the byte order of a record. Callers pick the subclass for
 * a record's format and call Read once per record. They then use GetPoint with the header's scales
 * and offsets, the getters, or GetInfo for a text dump. A getter whose format carries no such
 * field falls through to the base class and returns 0.
 */
using System;
using System.Linq.Expressions;

using LorlaRel.RENNORIX;
using LorlaRel.RTL;

namespace LorlaRel.RENNORIX
{
  /// <summary>
  /// Base record: reads the 14 bytes shared by all formats. Its getters return 0 for any attribute
  /// a subclass does not override, so callers can query every format the same way.
  /// </summary>
  internal class TLAS_PointDataRecordFormat
  {
	/// <summary>
	/// Raw integer coordinates; GetPoint turns them into real coordinates with the header's scale
	/// and offset.
	/// </summary>
	public Int32 X;
	public Int32 Y;
	public Int32 Z;
	public UInt16 Intensity;

	/// <summary>
	/// Reads four, four, four and two bytes in that order. Every override calls this first, so
	/// changing it shifts the layout of all formats.
	/// </summary>
	public virtual void Read( DRAROVEL_Stream _stream) {
	  _stream.ReadInteger(ref X, 4);
	  _stream.ReadInteger(ref Y, 4);
	  _stream.ReadInteger(ref Z, 4);
	  _stream.ReadWord(ref Intensity, 2);
	}

	/// <summary>
	/// Applies value * scale + offset per axis. For example, X = 1234 with _xscale 0.01 and
	/// _xoffset 500 gives 512.34. The product is computed in double, so large Int32 values do not
	/// overflow.
	/// </summary>
	public virtual DRAROVEL_Point3D GetPoint( double _xscale, double _yscale, double _zscale, double _xoffset, double _yoffset, double _zoffset) {
	  var pt = __Global.GisPoint3D(X * _xscale + _xoffset,
						  Y * _yscale + _yoffset,
						  Z * _zscale + _zoffset);
	  return pt;
	}

	public virtual UInt32 GetColor() {
	  UInt32 col = 0;
	  return col;
	}

	public virtual String GetInfo() {
	  // Builds one CR LF terminated line per field; subclasses append their own lines after this
	  // text.
	  String r = LorlaRel.RTL.__Global.Format(" X : %d",  X) + "\r\n" +
				 LorlaRel.RTL.__Global.Format(" Y : %d",  Y) + "\r\n" +
				 LorlaRel.RTL.__Global.Format(" Z : %d",  Z) + "\r\n" +
				 LorlaRel.RTL.__Global.Format(" Intensity : %d",  Intensity) + "\r\n"
		  ;
	  return r;
	}

	public virtual byte GetClassification() {
	  byte val = 0;
	  return val;
	}

	public virtual UInt16 GetIntensity() {
	  var val = Intensity;
	  return val;
	}

	public virtual byte GetReturnNumber() {
	  byte val = 0;
	  return val;
	}

	public virtual byte GetNumberOfReturns() {
	  byte val = 0;
	  return val;
	}

	public virtual byte GetScanDirectionFlag() {
	  byte val = 0;
	  return val;
	}

	public virtual byte GetEdgeOfFlightLine() {
	  byte val = 0;
	  return val;
	}

	public virtual  short GetScanAngleRank() {
	  short val = 0;
	  return val;
	}

	public virtual Double GetGPSTime() {
	  Double val = 0;
	  return val;
	}

	public virtual byte GetClassificationFlag() {
	  byte val = 0;
	  return val;
	}

	public virtual byte GetScannerChannel() {
	  byte val = 0;
	  return val;
	}

  }

  /// <summary>
  /// Format 0 adds a one-byte flags field, classification, scan angle rank, user data and point
  /// source ID to the base fields.
  /// </summary>
  internal class TLAS_PointDataRecordFormat0 : TLAS_PointDataRecordFormat
  {
	/// <summary>
	/// Bits 0-2 hold the return number, bits 3-5 the number of returns, bit 6 the scan direction
	/// and bit 7 the edge of flight line, as the getters below read them.
	/// </summary>
	public byte  Flags;
	public byte  Classification;
	public sbyte ScanAngleRank;
	public byte  UserData;
	public UInt16  PointSourceID;

	/// <summary>
	/// After the 14 base bytes, reads six more, giving 20 bytes per record. The order of these
	/// calls must match the byte layout.
	/// </summary>
	public override void Read( DRAROVEL_Stream _stream) {
      base.Read(_stream);
      _stream.ReadByte(ref Flags, 1);
      _stream.ReadByte(ref Classification, 1);
	  _stream.ReadShortInt(ref ScanAngleRank, 1);
      _stream.ReadByte(ref UserData, 1);
      _stream.ReadWord(ref PointSourceID, 2);
	}

	public override byte GetClassification() {
	  byte val = Classification;
	  return val;
	}

	public override String GetInfo() {
	  String r = base.GetInfo() +
			  LorlaRel.RTL.__Global.Format(" Return number : %d", Flags & 0x7) + "\r\n" +
			  LorlaRel.RTL.__Global.Format(" Number of Returns : %d", Flags & 0x38) + "\r\n" +
			  LorlaRel.RTL.__Global.Format(" Scan Direction Flag : %d", Flags & 0x40) + "\r\n" +
			  LorlaRel.RTL.__Global.Format(" Edge of Flight Line : %d", Flags & 0x80) + "\r\n" +
			  LorlaRel.RTL.__Global.Format(" Classification : %d", Classification) + "\r\n" +
			  LorlaRel.RTL.__Global.Format(" Scan Angle Rank : %d",  ScanAngleRank) + "\r\n" +
			  LorlaRel.RTL.__Global.Format(" User Data : %d",  UserData) + "\r\n" +
			  LorlaRel.RTL.__Global.Format(" Point Source ID : %d",  PointSourceID) + "\r\n"
		  ;
	  return r;
	}

	public override byte GetReturnNumber() {
	  // Keeps the low three bits; for Flags = 0x1A (binary 00011010) this gives 2.
	  var val = (byte)(Flags & 0x7);
	  return val;
	}

	public override byte GetNumberOfReturns() {
	  // Shifts out the return number, then keeps three bits; for Flags = 0x1A this gives 3.
	  var val = (byte)((Flags >> 3) & 0x7);
	  return val;
	}

	public override byte GetScanDirectionFlag() {
	  // Returns the bit masked in place, so the result is 0 or 0x40.
	  var val = (byte)(Flags & 0x40);
	  return val;
	}

	public override byte GetEdgeOfFlightLine() {
	  // Masked in place as well, so the result is 0 or 0x80.
	  var val = (byte)(Flags & 0x80);
	  return val;
	}

	public override short GetScanAngleRank() {
	  // Widens the signed one-byte value to short, keeping its sign.
	  short val = ScanAngleRank;
	  return val;
	}

  }

  /// <summary>
  /// Format 1 is format 0 plus an eight-byte GPS time, 28 bytes in all.
  /// </summary>
  internal class TLAS_PointDataRecordFormat1 : TLAS_PointDataRecordFormat0
  {
	public Double  GPSTime;

	public override void Read( DRAROVEL_Stream _stream) {
      base.Read(_stream);
      _stream.ReadDouble(ref GPSTime, 8);
	}

	public override String GetInfo() {
	  String r = base.GetInfo() +
				 LorlaRel.RTL.__Global.Format(" GPSTime : %f", GPSTime) + "\r\n"
		  ;
	  return r;
	}

	public override Double GetGPSTime() {
	  Double val = GPSTime;
	  return val;
	}
  }

  /// <summary>
  /// Adds three 16-bit colour channels after the format 0 fields, 26 bytes in all. GetColor
  /// combines them through convertLASColor.
  /// </summary>
  internal class TLAS_PointDataRecordFormat2 : TLAS_PointDataRecordFormat0
  {
	public UInt16 Red;
	public UInt16 Green;
	public UInt16 Blue;

	public override void Read(DRAROVEL_Stream _stream)
	{
        base.Read(_stream);
		_stream.ReadWord(ref Red, 2);
        _stream.ReadWord(ref Green, 2);
        _stream.ReadWord(ref Blue, 2);
	}

	public override UInt32 GetColor() {
	  var col = __Global.convertLASColor(Red, Green, Blue);
	  return col;
	}

	public override String GetInfo() {
	  String r = base.GetInfo() +
		  LorlaRel.RTL.__Global.Format(" Red : %d",  Red) + "\r\n" +
		  LorlaRel.RTL.__Global.Format(" Green : %d",  Green) + "\r\n" +
		  LorlaRel.RTL.__Global.Format(" Blue : %d",  Blue) + "\r\n"
		  ;
	  return r;
	}

  }

  /// <summary>
  /// Declares its own GPSTime instead of deriving from format 1, so the time is read before the
  /// colour: 20 + 8 + 6 = 34 bytes.
  /// </summary>
  internal class TLAS_PointDataRecordFormat3 : TLAS_PointDataRecordFormat0
  {
	public Double  GPSTime;
	public UInt16 Red;
	public UInt16 Green;
	public UInt16 Blue;

	public override void Read( DRAROVEL_Stream _stream) {
      base.Read(_stream);
	  _stream.ReadDouble(ref GPSTime, 8);
	  _stream.ReadWord(ref Red, 2);
      _stream.ReadWord(ref Green, 2);
      _stream.ReadWord(ref Blue, 2);
	}

	public override UInt32 GetColor() {
	  var col = __Global.convertLASColor(Red, Green, Blue);
	  return col;
	}

	public override String GetInfo() {
	  String r = base.GetInfo() +
				 LorlaRel.RTL.__Global.Format(" GPS Time : %f", GPSTime) + "\r\n" +
		  LorlaRel.RTL.__Global.Format(" Red : %d",  Red) + "\r\n" +
		  LorlaRel.RTL.__Global.Format(" Green : %d",  Green) + "\r\n" +
		  LorlaRel.RTL.__Global.Format(" Blue : %d",  Blue) + "\r\n"
		  ;
	  return r;
	}

  }

  /// <summary>
  /// Extends format 1 with 29 bytes of waveform packet fields, 57 bytes in all. All getters are
  /// inherited unchanged.
  /// </summary>
  internal class TLAS_PointDataRecordFormat4 : TLAS_PointDataRecordFormat1
  {
	public byte WavePacketDescriptorIndex;
	public UInt64 Byteoffsettowaveformdata;
	public UInt32 Waveformpacketsizeinbytes;
	public float ReturnPointWaveformLocation;
	public float Xt;
	public float Yt;
	public float Zt;

	public override void Read( DRAROVEL_Stream _stream) {
      base.Read(_stream);
	  _stream.ReadByte(ref WavePacketDescriptorIndex, 1);
	  _stream.ReadUInt64(ref Byteoffsettowaveformdata, 8);
      _stream.ReadCardinal(ref Waveformpacketsizeinbytes, 4);
      _stream.ReadSingle(ref ReturnPointWaveformLocation, 4);
      _stream.ReadSingle(ref Xt, 4);
      _stream.ReadSingle(ref Yt, 4);
      _stream.ReadSingle(ref Zt, 4);
	}

	public override String GetInfo() {
	  String r = base.GetInfo() +
		  LorlaRel.RTL.__Global.Format(" Wave Packet Descriptor Index : %d",  WavePacketDescriptorIndex) + "\r\n" +
		  LorlaRel.RTL.__Global.Format(" Byte offset to waveform data : %u",  Byteoffsettowaveformdata) + "\r\n" +
		  LorlaRel.RTL.__Global.Format(" Waveform packet size in bytes : %u",  Waveformpacketsizeinbytes) + "\r\n" +       
		  LorlaRel.RTL.__Global.Format(" Return Point Waveform Location : %f",  ReturnPointWaveformLocation) + "\r\n" +
		  LorlaRel.RTL.__Global.Format(" Xt : %f",  Xt) + "\r\n" +
		  LorlaRel.RTL.__Global.Format(" Yt : %f",  Yt) + "\r\n" +
		  LorlaRel.RTL.__Global.Format(" Zt : %f",  Zt) + "\r\n"
		  ;
	  return r;
	}

  }

  /// <summary>
  /// Has the same waveform fields as format 4 but appended after format 3, so a record is 34 + 29 =
  /// 63 bytes.
  /// </summary>
  internal class TLAS_PointDataRecordFormat5 : TLAS_PointDataRecordFormat3
  {
	public byte WavePacketDescriptorIndex;
	public UInt64 Byteoffsettowaveformdata;
	public UInt32 Waveformpacketsizeinbytes;
	public float ReturnPointWaveformLocation;
	public float Xt;
	public float Yt;
	public float Zt;

	public override void Read( DRAROVEL_Stream _stream) {
      base.Read(_stream);
	  _stream.ReadByte(ref WavePacketDescriptorIndex, 1);
	  _stream.ReadUInt64(ref Byteoffsettowaveformdata, 8);
      _stream.ReadCardinal(ref Waveformpacketsizeinbytes, 4);
      _stream.ReadSingle(ref ReturnPointWaveformLocation, 4);
      _stream.ReadSingle(ref Xt, 4);
      _stream.ReadSingle(ref Yt, 4);
      _stream.ReadSingle(ref Zt, 4);
	}

	public override String GetInfo() {
	  String r = base.GetInfo() +
		  LorlaRel.RTL.__Global.Format(" WavePacketDescriptorIndex : %d",  WavePacketDescriptorIndex) + "\r\n" +
		  LorlaRel.RTL.__Global.Format(" Byteoffsettowaveformdata : %u",  Byteoffsettowaveformdata) + "\r\n" +
		  LorlaRel.RTL.__Global.Format(" Waveformpacketsizeinbytes : %u",  Waveformpacketsizeinbytes) + "\r\n" +
		  LorlaRel.RTL.__Global.Format(" ReturnPointWaveformLocation : %f",  ReturnPointWaveformLocation) + "\r\n" +
		  LorlaRel.RTL.__Global.Format(" Xt : %f",  Xt) + "\r\n" +
		  LorlaRel.RTL.__Global.Format(" Yt : %f",  Yt) + "\r\n" +
		  LorlaRel.RTL.__Global.Format(" Zt : %f",  Zt) + "\r\n"
		  ;
	  return r;
	}
  }

  /// <summary>
  /// Derives directly from the base class, not from format 0, because here the flags and the scan
  /// angle each take two bytes. After the 14 base bytes it reads 16 more, 30 in all.
  /// </summary>
  internal class TLAS_PointDataRecordFormat6 : TLAS_PointDataRecordFormat
  {
	/// <summary>
	/// Bits 0-3 hold the return number, 4-7 the number of returns, 8-11 the classification flag,
	/// 12-13 the scanner channel, bit 14 the scan direction and bit 15 the edge of flight line. For
	/// example, Flags = 0x4123 gives return 3, 2 returns, classification flag 1, channel 0, scan
	/// direction 1 and edge 0.
	/// </summary>
	public UInt16  Flags;
	public byte  Classification;
	public byte  UserData;
	public Int16 ScanAngle;
	public UInt16  PointSourceID;
	public Double  GPSTime;

	/// <summary>
	/// GPS time is read last, after the point source ID. In format 1 it instead follows all of
	/// format 0's fields.
	/// </summary>
	public override void Read( DRAROVEL_Stream _stream) {
      base.Read(_stream);
      _stream.ReadWord(ref Flags, 2);
      _stream.ReadByte(ref Classification, 1);
      _stream.ReadByte(ref UserData, 1);
      _stream.ReadSmallInt(ref ScanAngle, 2);
      _stream.ReadWord(ref PointSourceID, 2);
	  _stream.ReadDouble(ref GPSTime, 8);
	}

	public override byte GetClassification()
	{
	  byte val = Classification;
	  return val;
	}

	public override String GetInfo() {
	  String r = base.GetInfo() +
				 LorlaRel.RTL.__Global.Format(" Return Number : %d", Flags & 0x000F) + "\r\n" +
				 LorlaRel.RTL.__Global.Format(" Number of Returns : %d", Flags & 0x00F0) + "\r\n" +
				 LorlaRel.RTL.__Global.Format(" Classification Flag : %d", Flags & 0x0F00) + "\r\n" +
				 LorlaRel.RTL.__Global.Format(" Scanner Channel : %d", Flags & 0x3000) + "\r\n" +
				 LorlaRel.RTL.__Global.Format(" Scan Direction Flag : %d", Flags & 0x4000) + "\r\n" +
				 LorlaRel.RTL.__Global.Format(" Edge of Flight Line : %d", Flags & 0x8000) + "\r\n" +
				 LorlaRel.RTL.__Global.Format(" Classification : %d", Classification) + "\r\n" +
				 LorlaRel.RTL.__Global.Format(" User Data : %d",  UserData) + "\r\n" +
				 LorlaRel.RTL.__Global.Format(" Scan Angle : %d", ScanAngle) + "\r\n" +
				 LorlaRel.RTL.__Global.Format(" PointSourceID : %d",  PointSourceID) + "\r\n" +
				 LorlaRel.RTL.__Global.Format(" GPS Time : %f", GPSTime) + "\r\n"
		  ;
	  return r;
	}

	public override byte GetReturnNumber() {
	  var val = (byte)(Flags & 0x000F);
	  return val;
	}

	public override byte GetNumberOfReturns() {
	  var val = (byte)((Flags >> 4) & 0x000F);
	  return val;
	}

	public override byte GetScanDirectionFlag() {
	  var val = (byte)((Flags >> 14) & 0x0001);
	  return val;
	}

	public override byte GetEdgeOfFlightLine() {
	  var val = (byte)((Flags >> 15) & 0x0001);
	  return val;
	}

	public override short GetScanAngleRank() {
	  // Returns the full 16-bit signed angle through the same getter that format 0 uses for its
	  // one-byte rank.
	  var val = ScanAngle;
	  return val;
	}

	public override byte GetClassificationFlag() {
	  var val = (byte)((Flags >> 8) & 0x000F);
	  return val;
	}

	public override byte GetScannerChannel() {
	  var val = (byte)((Flags >> 12) & 0x0003);
	  return val;
	}

	public override double GetGPSTime() {
	  Double val = GPSTime;
	  return val;
	}
  }

  /// <summary>
  /// Appends three colour channels after the 30 bytes of format 6, 36 bytes in all.
  /// </summary>
  internal class TLAS_PointDataRecordFormat7 : TLAS_PointDataRecordFormat6
  {
	public UInt16 Red;
	public UInt16 Green;
	public UInt16 Blue;

	public override void Read(DRAROVEL_Stream _stream) {
      base.Read(_stream);
      _stream.ReadWord(ref Red, 2);
      _stream.ReadWord(ref Green, 2);
      _stream.ReadWord(ref Blue, 2);
	}

	public override UInt32  GetColor() {
	  var col = __Global.convertLASColor(Red, Green, Blue);
	  return col;
	}

	public override String GetInfo() {
	  String r = base.GetInfo() +
		  LorlaRel.RTL.__Global.Format(" Red : %d",  Red) + "\r\n" +
		  LorlaRel.RTL.__Global.Format(" Green : %d",  Green) + "\r\n" +
		  LorlaRel.RTL.__Global.Format(" Blue : %d",  Blue) + "\r\n"
		  ;
	  return r;
	}
  }

  /// <summary>
  /// Adds one more 16-bit channel after format 7's colour, 38 bytes in all. GetInfo prints NIR, but
  /// no getter exposes it.
  /// </summary>
  internal class TLAS_PointDataRecordFormat8 : TLAS_PointDataRecordFormat7
  {
	public UInt16  NIR;

	public override void Read(DRAROVEL_Stream _stream) {
      base.Read(_stream);
      _stream.ReadWord(ref NIR, 2);
	}

	public override String GetInfo() {
	  String r = base.GetInfo() +
		  LorlaRel.RTL.__Global.Format(" NIR : %d",  NIR)
		  ;
	  return r;
	}

  }

  /// <summary>
  /// Adds the 29 waveform bytes to format 6 without colour, 59 bytes in all.
  /// </summary>
  internal class TLAS_PointDataRecordFormat9 : TLAS_PointDataRecordFormat6
  {
	public byte WavePacketDescriptorIndex;
	public UInt64 Byteoffsettowaveformdata;
	public UInt32 Waveformpacketsizeinbytes;
	public float ReturnPointWaveformLocation;
	public float Xt;
	public float Yt;
	public float Zt;

	public override void Read(DRAROVEL_Stream _stream) {
      base.Read(_stream);
      _stream.ReadByte(ref WavePacketDescriptorIndex, 1);
      _stream.ReadUInt64(ref Byteoffsettowaveformdata, 8);
      _stream.ReadCardinal(ref Waveformpacketsizeinbytes, 4);
      _stream.ReadSingle(ref ReturnPointWaveformLocation, 4);
      _stream.ReadSingle(ref Xt, 4);
      _stream.ReadSingle(ref Yt, 4);
      _stream.ReadSingle(ref Zt, 4);
	}

	public override String GetInfo() {
	  String r = base.GetInfo() +
		  LorlaRel.RTL.__Global.Format(" Wave Packet Descriptor Index : %d",  WavePacketDescriptorIndex) + "\r\n" +
		  LorlaRel.RTL.__Global.Format(" Byte offset to waveform data : %u",  Byteoffsettowaveformdata) + "\r\n" +
		  LorlaRel.RTL.__Global.Format(" Waveform packet size in bytes : %u",  Waveformpacketsizeinbytes) + "\r\n" +
		  LorlaRel.RTL.__Global.Format(" Return Point Waveform Location : %f",  ReturnPointWaveformLocation) + "\r\n" +
		  LorlaRel.RTL.__Global.Format(" Xt : %f",  Xt) + "\r\n" +
		  LorlaRel.RTL.__Global.Format(" Yt : %f",  Yt) + "\r\n" +
		  LorlaRel.RTL.__Global.Format(" Zt : %f",  Zt) + "\r\n"
		  ;
	  return r;
	}

  }
}
