/*
 * Reads binary point records from a stream into a class hierarchy with one class per record
 * layout, and exposes them through one shared set of getters. Each Read override calls base.Read
 * first and then reads its own fields, so a record's bytes arrive in order from the base class
 * down to the most derived class. The getters in LasPointBase return zero for any attribute that a
 * layout lacks, so callers can query any record the same way. The structs mirror fixed-size
 * header, variable-record and point blocks for marshaling, and their bool? constructors allocate
 * the inline arrays. LaszipPointReader ignores the stream and copies a LaszipPoint out of
 * unmanaged memory instead.
 */
using System;
using System.Runtime.InteropServices;
using System.Security.Permissions;
using System.ComponentModel;
using System.Drawing;

using LorlaRel.RTL;
using LorlaRel.RENNORIX;

namespace Internal
{
/// <summary>
/// Root of the record hierarchy: it holds the fields that every layout begins with and supplies
/// zero defaults for the attributes that only some layouts carry.
/// </summary>
class LasPointBase
        {
            /// <summary>
            /// X, Y and Z hold raw integer counts exactly as read; they become coordinates only
            /// through the scale and offset in GetPoint.
            /// </summary>
            public int X;
            public int Y;
            public int Z;
            public ushort Intensity;

            /// <summary>
            /// Reads 4 + 4 + 4 + 2 = 14 bytes, in field order, and each argument after the ref
            /// matches that field's size. Every subclass calls this first, so these 14 bytes always
            /// lead a record, and changing their order shifts every layout.
            /// </summary>
            virtual public void Read(  LorlaRel.RENNORIX.DRAROVEL_Stream stream )
              {
                stream.ReadInteger( ref X , 4 ) ;
                stream.ReadInteger( ref Y , 4 ) ;
                stream.ReadInteger( ref Z , 4 ) ;
                stream.ReadWord( ref Intensity , 2 ) ;
              }
            /// <summary>
            /// Each axis is computed as raw * scale + offset. For example, X = 12345 with scaleX =
            /// 0.01 and offsetX = 1000 gives 123.45 + 1000 = 1123.45. The other two axes follow the
            /// same rule, each with its own scale and offset.
            /// </summary>
            virtual public LorlaRel.RENNORIX.DRAROVEL_Point3D GetPoint( double scaleX , double scaleY , double scaleZ , double offsetX , double offsetY , double offsetZ )
              {
                LorlaRel.RENNORIX.DRAROVEL_Point3D point = LorlaRel.RENNORIX.__Global.GisPoint3D( X * scaleX + offsetX , Y * scaleY + offsetY , Z * scaleZ + offsetZ ) ;
                return point ;
              }
            /// <summary>
            /// Layouts without color fields keep this 0. LasPoint2, LasPoint3, LasPoint7 and
            /// LaszipPointReader override it, and LasPoint5, LasPoint8 and LasPoint10 inherit one
            /// of those overrides.
            /// </summary>
            virtual public uint GetColor(  )
              {
                uint result = 0u ;
                return result ;
              }
            /// <summary>
            /// Builds one " Name : value" line per field, each ending in "\r\n". Subclasses put
            /// base.GetInfo() in front, so the text lists fields in the same order that Read
            /// consumes them.
            /// </summary>
            virtual public string GetInfo(  )
              {
                string result = LorlaRel.RTL.__Global.Format( " X : %d" , X ) + "\r\n" + LorlaRel.RTL.__Global.Format( " Y : %d" , Y ) + "\r\n" + LorlaRel.RTL.__Global.Format( " Z : %d" , Z ) + "\r\n" + LorlaRel.RTL.__Global.Format( " Intensity : %d" , Intensity ) + "\r\n" ;
                return result ;
              }
            /// <summary>
            /// This and the other zero-returning getters below stand in for attributes that the
            /// base layout does not store. A subclass that reads the matching field overrides the
            /// getter; any other subclass reports 0.
            /// </summary>
            virtual public byte GetClassification(  )
              {
                byte result = (byte)0 ;
                return result ;
              }
            /// <summary>
            /// This is the only attribute getter here that reads a stored field. LaszipPointReader
            /// overrides it because it keeps its values in Record, not in these fields.
            /// </summary>
            virtual public ushort GetIntensity(  )
              {
                ushort result = Intensity ;
                return result ;
              }
            virtual public byte GetReturnNumber(  )
              {
                byte result = (byte)0 ;
                return result ;
              }
            virtual public byte GetNumberOfReturns(  )
              {
                byte result = (byte)0 ;
                return result ;
              }
            virtual public byte GetScanDirectionFlag(  )
              {
                byte result = (byte)0 ;
                return result ;
              }
            virtual public byte GetEdgeOfFlightLine(  )
              {
                byte result = (byte)0 ;
                return result ;
              }
            virtual public short GetScanAngle(  )
              {
                short result = (short)0 ;
                return result ;
              }
            /// <summary>
            /// Stays 0 for any class that does not override it, including LasPoint2, whose layout
            /// carries no time value.
            /// </summary>
            virtual public double GetGpsTime(  )
              {
                double result = 0d ;
                return result ;
              }
            virtual public byte GetClassificationFlags(  )
              {
                byte result = (byte)0 ;
                return result ;
              }
            /// <summary>
            /// Only the LasPoint6 family and LaszipPointReader override this, and LaszipPointReader
            /// also returns 0.
            /// </summary>
            virtual public byte GetScannerChannel(  )
              {
                byte result = (byte)0 ;
                return result ;
              }
        }

/// <summary>
/// Adds 1 + 1 + 1 + 1 + 2 = 6 bytes to the 14 base bytes, which makes a 20-byte record. Several
/// later layouts extend it.
/// </summary>
class LasPoint0 :  LasPointBase
        {
            /// <summary>
            /// Packs several small values into one byte. Going by the masks used below, bits 0–2
            /// hold the return number, bits 3–5 the number of returns, bit 6 the scan direction and
            /// bit 7 the edge flag.
            /// </summary>
            internal byte ReturnFlags ;
            internal byte Classification ;
            internal sbyte ScanAngleRank ;
            internal byte UserData ;
            internal ushort PointSourceId ;

            /// <summary>
            /// The base fields must be read first, because the calls below take the next six bytes
            /// in the order the fields are declared.
            /// </summary>
            override public void Read(  LorlaRel.RENNORIX.DRAROVEL_Stream stream )
              {
                base.Read(stream) ;
                stream.ReadByte( ref ReturnFlags , 1 ) ;
                stream.ReadByte( ref Classification , 1 ) ;
                // Read as a signed byte, so the value ranges from -128 to 127.
                stream.ReadShortInt( ref ScanAngleRank , 1 ) ;
                stream.ReadByte( ref UserData , 1 ) ;
                stream.ReadWord( ref PointSourceId , 2 ) ;
              }
            override public byte GetClassification(  )
              {
                byte result = Classification ;
                return result ;
              }
            /// <summary>
            /// Appends this layout's lines after the 14-byte base lines.
            /// </summary>
            override public string GetInfo(  )
              {
                string result = base.GetInfo(  ) + LorlaRel.RTL.__Global.Format( " Return number : %d" , ReturnFlags & 7 ) + "\r\n" + LorlaRel.RTL.__Global.Format( " Number of Returns : %d" , ReturnFlags & 56 ) + "\r\n" + LorlaRel.RTL.__Global.Format( " Scan Direction Flag : %d" , ReturnFlags & 64 ) + "\r\n" + LorlaRel.RTL.__Global.Format( " Edge of Flight Line : %d" , ReturnFlags & 128 ) + "\r\n" + LorlaRel.RTL.__Global.Format( " Classification : %d" , Classification ) + "\r\n" + LorlaRel.RTL.__Global.Format( " Scan Angle Rank : %d" , ScanAngleRank ) + "\r\n" + LorlaRel.RTL.__Global.Format( " User Data : %d" , UserData ) + "\r\n" + LorlaRel.RTL.__Global.Format( " Point Source ID : %d" , PointSourceId ) + "\r\n" ;
                return result ;
              }
            /// <summary>
            /// Keeps the low three bits, which gives 0–7. For example, ReturnFlags = 82 (binary
            /// 01010010) gives 82 &amp; 7 = 2.
            /// </summary>
            override public byte GetReturnNumber(  )
              {
                byte result = (byte)(ReturnFlags & 7) ;
                return result ;
              }
            override public byte GetNumberOfReturns(  )
              {
                // Same mask as in GetInfo, shifted down so results are counts from 0 to 7.
                byte result = (byte)((ReturnFlags & 56) >> 3) ;
                return result ;
              }
            /// <summary>
            /// Returns the masked bit without shifting it, so the result is either 0 or 64, never
            /// 1. Test it against zero.
            /// </summary>
            override public byte GetScanDirectionFlag(  )
              {
                byte result = (byte)(ReturnFlags & 64) ;
                return result ;
              }
            /// <summary>
            /// Like the scan direction, the bit is not shifted, so the result is 0 or 128.
            /// </summary>
            override public byte GetEdgeOfFlightLine(  )
              {
                byte result = (byte)(ReturnFlags & 128) ;
                return result ;
              }
            /// <summary>
            /// Widens the signed byte to short; the sign is kept, so -5 stays -5.
            /// </summary>
            override public short GetScanAngle(  )
              {
                short result = ScanAngleRank ;
                return result ;
              }
        }

/// <summary>
/// Appends an 8-byte time to the 20-byte LasPoint0 record, which makes 28 bytes. LasPoint4 builds
/// on this class.
/// </summary>
class LasPoint1 :  LasPoint0
        {
            public double GpsTime ;

            override public void Read(  LorlaRel.RENNORIX.DRAROVEL_Stream stream )
              {
                base.Read(stream) ;
                stream.ReadDouble( ref GpsTime , 8 ) ;
              }
            override public string GetInfo(  )
              {
                string result = base.GetInfo(  ) + LorlaRel.RTL.__Global.Format( " GPSTime : %f" , GpsTime ) + "\r\n" ;
                return result ;
              }
            /// <summary>
            /// Returns the time stored by Read, replacing the base default of 0.
            /// </summary>
            override public double GetGpsTime(  )
              {
                double result = GpsTime ;
                return result ;
              }
        }

/// <summary>
/// Derives from LasPoint0, not from LasPoint1, so there is no time field. It adds three 2-byte
/// channels, which makes a 26-byte record.
/// </summary>
class LasPoint2 :  LasPoint0
        {
            public ushort Red ;
            public ushort Green ;
            public ushort Blue ;

            override public void Read(  LorlaRel.RENNORIX.DRAROVEL_Stream stream )
              {
                base.Read(stream) ;
                stream.ReadWord( ref Red , 2 ) ;
                stream.ReadWord( ref Green , 2 ) ;
                stream.ReadWord( ref Blue , 2 ) ;
              }
            /// <summary>
            /// Passes the three raw 16-bit channels to convertLASColor and returns its result
            /// unchanged.
            /// </summary>
            override public uint GetColor(  )
              {
                uint result = LorlaRel.RENNORIX.__Global.convertLASColor( Red , Green , Blue ) ;
                return result ;
              }
            override public string GetInfo(  )
              {
                string result = base.GetInfo(  ) + LorlaRel.RTL.__Global.Format( " Red : %d" , Red ) + "\r\n" + LorlaRel.RTL.__Global.Format( " Green : %d" , Green ) + "\r\n" + LorlaRel.RTL.__Global.Format( " Blue : %d" , Blue ) + "\r\n" ;
                return result ;
              }
        }

/// <summary>
/// Derives from LasPoint0 and declares its own time and color fields, so they are separate from
/// those in LasPoint1 and LasPoint2, and a type test for either of those classes does not match
/// this one. The 8-byte time comes before the colors: 20 + 8 + 6 = 34 bytes.
/// </summary>
class LasPoint3 :  LasPoint0
        {
            public double GpsTime ;
            public ushort Red ;
            public ushort Green ;
            public ushort Blue ;

            /// <summary>
            /// The order is base fields, then time, then Red, Green and Blue. Reordering these
            /// calls would misread every value after the first one that moved.
            /// </summary>
            override public void Read(  LorlaRel.RENNORIX.DRAROVEL_Stream stream )
              {
                base.Read(stream) ;
                stream.ReadDouble( ref GpsTime , 8 ) ;
                stream.ReadWord( ref Red , 2 ) ;
                stream.ReadWord( ref Green , 2 ) ;
                stream.ReadWord( ref Blue , 2 ) ;
              }
            override public uint GetColor(  )
              {
                uint result = LorlaRel.RENNORIX.__Global.convertLASColor( Red , Green , Blue ) ;
                return result ;
              }
            override public string GetInfo(  )
              {
                string result = base.GetInfo(  ) + LorlaRel.RTL.__Global.Format( " GPS Time : %f" , GpsTime ) + "\r\n" + LorlaRel.RTL.__Global.Format( " Red : %d" , Red ) + "\r\n" + LorlaRel.RTL.__Global.Format( " Green : %d" , Green ) + "\r\n" + LorlaRel.RTL.__Global.Format( " Blue : %d" , Blue ) + "\r\n" ;
                return result ;
              }
        }

/// <summary>
/// Adds a waveform block of 1 + 8 + 4 + 4×4 = 29 bytes after the 28-byte LasPoint1 record, which
/// makes 57 bytes. The 29 matches the length of LaszipPoint.WavePacket.
/// </summary>
class LasPoint4 :  LasPoint1
        {
            public byte WavePacketDescriptorIndex ;
            /// <summary>
            /// A 64-bit value read with 8 bytes. GetInfo prints it with %u.
            /// </summary>
            public ulong ByteOffsetToWaveformData ;
            public uint WaveformPacketSize ;
            public float ReturnPointWaveformLocation ;
            public float Xt ;
            public float Yt ;
            public float Zt ;

            /// <summary>
            /// The stream position after base.Read sits just past the time value, and the waveform
            /// block is read from there.
            /// </summary>
            override public void Read(  LorlaRel.RENNORIX.DRAROVEL_Stream stream )
              {
                base.Read(stream) ;
                stream.ReadByte( ref WavePacketDescriptorIndex , 1 ) ;
                stream.ReadUInt64( ref ByteOffsetToWaveformData , 8 ) ;
                stream.ReadCardinal( ref WaveformPacketSize , 4 ) ;
                stream.ReadSingle( ref ReturnPointWaveformLocation , 4 ) ;
                stream.ReadSingle( ref Xt , 4 ) ;
                stream.ReadSingle( ref Yt , 4 ) ;
                stream.ReadSingle( ref Zt , 4 ) ;
              }
            override public string GetInfo(  )
              {
                string result = base.GetInfo(  ) + LorlaRel.RTL.__Global.Format( " Wave Packet Descriptor Index : %d" , WavePacketDescriptorIndex ) + "\r\n" + LorlaRel.RTL.__Global.Format( " Byte offset to waveform data : %u" , ByteOffsetToWaveformData ) + "\r\n" + LorlaRel.RTL.__Global.Format( " Waveform packet size in bytes : %u" , WaveformPacketSize ) + "\r\n" + LorlaRel.RTL.__Global.Format( " Return Point Waveform Location : %f" , ReturnPointWaveformLocation ) + "\r\n" + LorlaRel.RTL.__Global.Format( " Xt : %f" , Xt ) + "\r\n" + LorlaRel.RTL.__Global.Format( " Yt : %f" , Yt ) + "\r\n" + LorlaRel.RTL.__Global.Format( " Zt : %f" , Zt ) + "\r\n" ;
                return result ;
              }
        }

/// <summary>
/// Same 29-byte waveform block as LasPoint4, but appended to the 34-byte LasPoint3 record, which
/// makes 63 bytes. The fields are declared again here because this class does not derive from
/// LasPoint4.
/// </summary>
class LasPoint5 :  LasPoint3
        {
            public byte WavePacketDescriptorIndex ;
            public ulong ByteOffsetToWaveformData ;
            public uint WaveformPacketSize ;
            public float ReturnPointWaveformLocation ;
            public float Xt ;
            public float Yt ;
            public float Zt ;

            override public void Read(  LorlaRel.RENNORIX.DRAROVEL_Stream stream )
              {
                base.Read(stream) ;
                stream.ReadByte( ref WavePacketDescriptorIndex , 1 ) ;
                stream.ReadUInt64( ref ByteOffsetToWaveformData , 8 ) ;
                stream.ReadCardinal( ref WaveformPacketSize , 4 ) ;
                stream.ReadSingle( ref ReturnPointWaveformLocation , 4 ) ;
                stream.ReadSingle( ref Xt , 4 ) ;
                stream.ReadSingle( ref Yt , 4 ) ;
                stream.ReadSingle( ref Zt , 4 ) ;
              }
            override public string GetInfo(  )
              {
                string result = base.GetInfo(  ) + LorlaRel.RTL.__Global.Format( " WavePacketDescriptorIndex : %d" , WavePacketDescriptorIndex ) + "\r\n" + LorlaRel.RTL.__Global.Format( " Byteoffsettowaveformdata : %u" , ByteOffsetToWaveformData ) + "\r\n" + LorlaRel.RTL.__Global.Format( " Waveformpacketsizeinbytes : %u" , WaveformPacketSize ) + "\r\n" + LorlaRel.RTL.__Global.Format( " ReturnPointWaveformLocation : %f" , ReturnPointWaveformLocation ) + "\r\n" + LorlaRel.RTL.__Global.Format( " Xt : %f" , Xt ) + "\r\n" + LorlaRel.RTL.__Global.Format( " Yt : %f" , Yt ) + "\r\n" + LorlaRel.RTL.__Global.Format( " Zt : %f" , Zt ) + "\r\n" ;
                return result ;
              }
        }

/// <summary>
/// A second family that also starts from the 14 base bytes but widens the flags to 16 bits and puts
/// the time inside its base part: 14 + 2 + 1 + 1 + 2 + 2 + 8 = 30 bytes. LasPoint7, LasPoint8,
/// LasPoint9 and LasPoint10 all build on it.
/// </summary>
class LasPoint6 :  LasPointBase
        {
            /// <summary>
            /// Going by the masks below, bits 0–3 hold the return number, bits 4–7 the number of
            /// returns, bits 8–11 the classification flags, bits 12–13 the scanner channel, bit 14
            /// the scan direction and bit 15 the edge flag.
            /// </summary>
            public ushort ReturnFlags ;
            public byte Classification ;
            public byte UserData ;
            /// <summary>
            /// A 16-bit signed angle, read with two bytes, in place of LasPoint0's signed byte.
            /// </summary>
            public short ScanAngle ;
            public ushort PointSourceId ;
            public double GpsTime ;

            /// <summary>
            /// The field order differs from LasPoint0: here the user data comes before the scan
            /// angle, and the time is read last.
            /// </summary>
            override public void Read(  LorlaRel.RENNORIX.DRAROVEL_Stream stream )
              {
                base.Read(stream) ;
                stream.ReadWord( ref ReturnFlags , 2 ) ;
                stream.ReadByte( ref Classification , 1 ) ;
                stream.ReadByte( ref UserData , 1 ) ;
                stream.ReadSmallInt( ref ScanAngle , 2 ) ;
                stream.ReadWord( ref PointSourceId , 2 ) ;
                stream.ReadDouble( ref GpsTime , 8 ) ;
              }
            override public byte GetClassification(  )
              {
                byte result = Classification ;
                return result ;
              }
            override public string GetInfo(  )
              {
                string result = base.GetInfo(  ) + LorlaRel.RTL.__Global.Format( " Return Number : %d" , ReturnFlags & 15 ) + "\r\n" + LorlaRel.RTL.__Global.Format( " Number of Returns : %d" , ReturnFlags & 240 ) + "\r\n" + LorlaRel.RTL.__Global.Format( " Classification Flag : %d" , ReturnFlags & 3840 ) + "\r\n" + LorlaRel.RTL.__Global.Format( " Scanner Channel : %d" , ReturnFlags & 12288 ) + "\r\n" + LorlaRel.RTL.__Global.Format( " Scan Direction Flag : %d" , ReturnFlags & 16384 ) + "\r\n" + LorlaRel.RTL.__Global.Format( " Edge of Flight Line : %d" , ReturnFlags & 32768 ) + "\r\n" + LorlaRel.RTL.__Global.Format( " Classification : %d" , Classification ) + "\r\n" + LorlaRel.RTL.__Global.Format( " User Data : %d" , UserData ) + "\r\n" + LorlaRel.RTL.__Global.Format( " Scan Angle : %d" , ScanAngle ) + "\r\n" + LorlaRel.RTL.__Global.Format( " PointSourceID : %d" , PointSourceId ) + "\r\n" + LorlaRel.RTL.__Global.Format( " GPS Time : %f" , GpsTime ) + "\r\n" ;
                return result ;
              }
            /// <summary>
            /// For example, ReturnFlags = 0x4321 gives a return number of 1, a number of returns of
            /// 2, classification flags of 3, a scanner channel of 0 and a scan direction of 1, each
            /// traced through its own getter.
            /// </summary>
            override public byte GetReturnNumber(  )
              {
                byte result = (byte)(ReturnFlags & 15) ;
                return result ;
              }
            override public byte GetNumberOfReturns(  )
              {
                // The mask 240 fits in a byte, and the shift moves bits 4 to 7 down to a count.
                byte result = (byte)((ReturnFlags & 240) >> 4) ;
                return result ;
              }
            override public byte GetScanDirectionFlag(  )
              {
                // The masked bit lies above bit 7, so it is shifted down before the cast to byte.
                byte result = (byte)((ReturnFlags & 16384) >> 14) ;
                return result ;
              }
            override public byte GetEdgeOfFlightLine(  )
              {
                byte result = (byte)((ReturnFlags & 32768) >> 15) ;
                return result ;
              }
            override public short GetScanAngle(  )
              {
                short result = ScanAngle ;
                return result ;
              }
            /// <summary>
            /// 3840 is 0x0F00; shifting right by 8 gives 0–15. For 0x4321 this is 0x0300 &gt;&gt; 8
            /// = 3.
            /// </summary>
            override public byte GetClassificationFlags(  )
              {
                byte result = (byte)((ReturnFlags & 3840) >> 8) ;
                return result ;
              }
            /// <summary>
            /// 12288 is 0x3000; shifting right by 12 gives 0–3. For 0x4321 the masked value is 0,
            /// so the channel is 0.
            /// </summary>
            override public byte GetScannerChannel(  )
              {
                byte result = (byte)((ReturnFlags & 12288) >> 12) ;
                return result ;
              }
            override public double GetGpsTime(  )
              {
                double result = GpsTime ;
                return result ;
              }
        }

/// <summary>
/// Adds three 2-byte color channels after the 30-byte LasPoint6 record, which makes 36 bytes.
/// LasPoint8 and LasPoint10 inherit this GetColor.
/// </summary>
class LasPoint7 :  LasPoint6
        {
            public ushort Red ;
            public ushort Green ;
            public ushort Blue ;

            override public void Read(  LorlaRel.RENNORIX.DRAROVEL_Stream stream )
              {
                base.Read(stream) ;
                stream.ReadWord( ref Red , 2 ) ;
                stream.ReadWord( ref Green , 2 ) ;
                stream.ReadWord( ref Blue , 2 ) ;
              }
            override public uint GetColor(  )
              {
                uint result = LorlaRel.RENNORIX.__Global.convertLASColor( Red , Green , Blue ) ;
                return result ;
              }
            override public string GetInfo(  )
              {
                string result = base.GetInfo(  ) + LorlaRel.RTL.__Global.Format( " Red : %d" , Red ) + "\r\n" + LorlaRel.RTL.__Global.Format( " Green : %d" , Green ) + "\r\n" + LorlaRel.RTL.__Global.Format( " Blue : %d" , Blue ) + "\r\n" ;
                return result ;
              }
        }

/// <summary>
/// Adds one 2-byte channel after the colors, which makes a 38-byte record.
/// </summary>
class LasPoint8 :  LasPoint7
        {
            public ushort Nir ;

            override public void Read(  LorlaRel.RENNORIX.DRAROVEL_Stream stream )
              {
                base.Read(stream) ;
                stream.ReadWord( ref Nir , 2 ) ;
              }
            /// <summary>
            /// Appends a single NIR line after the color lines from LasPoint7.
            /// </summary>
            override public string GetInfo(  )
              {
                string result = base.GetInfo(  ) + LorlaRel.RTL.__Global.Format( " NIR : %d" , Nir ) ;
                return result ;
              }
        }

/// <summary>
/// Appends the 29-byte waveform block straight after the 30-byte LasPoint6 record, with no color
/// fields, which makes 59 bytes.
/// </summary>
class LasPoint9 :  LasPoint6
        {
            public byte WavePacketDescriptorIndex ;
            public ulong ByteOffsetToWaveformData ;
            public uint WaveformPacketSize ;
            public float ReturnPointWaveformLocation ;
            public float Xt ;
            public float Yt ;
            public float Zt ;

            override public void Read(  LorlaRel.RENNORIX.DRAROVEL_Stream stream )
              {
                base.Read(stream) ;
                stream.ReadByte( ref WavePacketDescriptorIndex , 1 ) ;
                stream.ReadUInt64( ref ByteOffsetToWaveformData , 8 ) ;
                stream.ReadCardinal( ref WaveformPacketSize , 4 ) ;
                stream.ReadSingle( ref ReturnPointWaveformLocation , 4 ) ;
                stream.ReadSingle( ref Xt , 4 ) ;
                stream.ReadSingle( ref Yt , 4 ) ;
                stream.ReadSingle( ref Zt , 4 ) ;
              }
            override public string GetInfo(  )
              {
                string result = base.GetInfo(  ) + LorlaRel.RTL.__Global.Format( " Wave Packet Descriptor Index : %d" , WavePacketDescriptorIndex ) + "\r\n" + LorlaRel.RTL.__Global.Format( " Byte offset to waveform data : %u" , ByteOffsetToWaveformData ) + "\r\n" + LorlaRel.RTL.__Global.Format( " Waveform packet size in bytes : %u" , WaveformPacketSize ) + "\r\n" + LorlaRel.RTL.__Global.Format( " Return Point Waveform Location : %f" , ReturnPointWaveformLocation ) + "\r\n" + LorlaRel.RTL.__Global.Format( " Xt : %f" , Xt ) + "\r\n" + LorlaRel.RTL.__Global.Format( " Yt : %f" , Yt ) + "\r\n" + LorlaRel.RTL.__Global.Format( " Zt : %f" , Zt ) + "\r\n" ;
                return result ;
              }
        }

/// <summary>
/// The longest chain here: the 30-byte LasPoint6 record, then the colors, then NIR, then the
/// waveform block, giving 30 + 6 + 2 + 29 = 67 bytes.
/// </summary>
class LasPoint10 :  LasPoint8
        {
            public byte WavePacketDescriptorIndex ;
            public ulong ByteOffsetToWaveformData ;
            public uint WaveformPacketSize ;
            public float ReturnPointWaveformLocation ;
            public float Xt ;
            public float Yt ;
            public float Zt ;

            override public void Read(  LorlaRel.RENNORIX.DRAROVEL_Stream stream )
              {
                base.Read(stream) ;
                stream.ReadByte( ref WavePacketDescriptorIndex , 1 ) ;
                stream.ReadUInt64( ref ByteOffsetToWaveformData , 8 ) ;
                stream.ReadCardinal( ref WaveformPacketSize , 4 ) ;
                stream.ReadSingle( ref ReturnPointWaveformLocation , 4 ) ;
                stream.ReadSingle( ref Xt , 4 ) ;
                stream.ReadSingle( ref Yt , 4 ) ;
                stream.ReadSingle( ref Zt , 4 ) ;
              }
            override public string GetInfo(  )
              {
                string result = base.GetInfo(  ) + LorlaRel.RTL.__Global.Format( " Wave Packet Descriptor Index : %d" , WavePacketDescriptorIndex ) + "\r\n" + LorlaRel.RTL.__Global.Format( " Byte offset to waveform data : %u" , ByteOffsetToWaveformData ) + "\r\n" + LorlaRel.RTL.__Global.Format( " Waveform packet size in bytes : %u" , WaveformPacketSize ) + "\r\n" + LorlaRel.RTL.__Global.Format( " Return Point Waveform Location : %f" , ReturnPointWaveformLocation ) + "\r\n" + LorlaRel.RTL.__Global.Format( " Xt : %f" , Xt ) + "\r\n" + LorlaRel.RTL.__Global.Format( " Yt : %f" , Yt ) + "\r\n" + LorlaRel.RTL.__Global.Format( " Zt : %f" , Zt ) + "\r\n" ;
                return result ;
              }
        }

/// <summary>
/// Its fields are laid out in declaration order for marshaling, and the two ByValArray members are
/// stored inline with the sizes given in SizeConst.
/// </summary>
struct LasVariableRecord
        {
            internal ushort Reserved ;
            [MarshalAsAttribute(UnmanagedType.ByValArray, SizeConst=16)]
            internal byte[] UserId ;
            internal ushort RecordId ;
            internal ushort RecordLengthAfterHeader ;
            [MarshalAsAttribute(UnmanagedType.ByValArray, SizeConst=32)]
            internal byte[] Description ;
            /// <summary>
            /// An unmanaged pointer that this struct stores but never allocates or frees.
            /// </summary>
            internal System.IntPtr Data ;

            /// <summary>
            /// The argument is never used; the constructor only allocates both arrays at their
            /// SizeConst lengths. A default instance leaves UserId and Description null.
            /// </summary>
            public LasVariableRecord (bool? dummy) : this()
            {
                UserId = new byte[16] ;
                Description = new byte[32] ;
            }
        }

/// <summary>
/// Holds one value per header field, sized to match how each field is declared. The ByValArray
/// sizes fix the inline array lengths for marshaling.
/// </summary>
struct LasHeader
        {
            public ushort FileSourceId ;
            public ushort GlobalEncoding ;
            public uint ProjectIdData1 ;
            public ushort ProjectIdData2 ;
            public ushort ProjectIdData3 ;
            [MarshalAsAttribute(UnmanagedType.ByValArray, SizeConst=8)]
            public byte[] ProjectIdData4 ;
            public byte VersionMajor ;
            public byte VersionMinor ;
            [MarshalAsAttribute(UnmanagedType.ByValArray, SizeConst=32)]
            public byte[] SystemIdentifier ;
            [MarshalAsAttribute(UnmanagedType.ByValArray, SizeConst=32)]
            public byte[] GeneratingSoftware ;
            public ushort FileCreationDay ;
            public ushort FileCreationYear ;
            public ushort HeaderSize ;
            public uint OffsetToPointData ;
            public uint NumberOfVariableLengthRecords ;
            public byte PointDataFormat ;
            public ushort PointDataRecordLength ;
            public uint NumberOfPointRecords ;
            /// <summary>
            /// Holds five per-return counts. ExtendedNumberOfPointsByReturn below holds fifteen, as
            /// 64-bit values.
            /// </summary>
            [MarshalAsAttribute(UnmanagedType.ByValArray, SizeConst=5)]
            public uint[] NumberOfPointsByReturn ;
            public double XScaleFactor ;
            public double YScaleFactor ;
            public double ZScaleFactor ;
            public double XOffset ;
            public double YOffset ;
            public double ZOffset ;
            public double MaxX ;
            public double MinX ;
            public double MaxY ;
            public double MinY ;
            public double MaxZ ;
            public double MinZ ;
            public ulong StartOfWaveformData ;
            public ulong StartOfFirstExtendedRecord ;
            public uint NumberOfExtendedRecords ;
            public ulong ExtendedNumberOfPointRecords ;
            [MarshalAsAttribute(UnmanagedType.ByValArray, SizeConst=15)]
            public ulong[] ExtendedNumberOfPointsByReturn ;
            /// <summary>
            /// Each of the two user-data pointers is paired with a size field. The struct stores
            /// these pointers but does not allocate or free their memory.
            /// </summary>
            public uint UserDataInHeaderSize ;
            public System.IntPtr UserDataInHeader ;
            public System.IntPtr VariableRecords ;
            public uint UserDataAfterHeaderSize ;
            public System.IntPtr UserDataAfterHeader ;

            /// <summary>
            /// Allocates every inline array at its SizeConst length: 8, 32, 32, 5 and 15 entries.
            /// The argument is not used.
            /// </summary>
            public LasHeader (bool? dummy) : this()
            {
                ProjectIdData4 = new byte[8] ;
                SystemIdentifier = new byte[32] ;
                GeneratingSoftware = new byte[32] ;
                NumberOfPointsByReturn = new uint[5] ;
                ExtendedNumberOfPointsByReturn = new ulong[15] ;
            }
        }

/// <summary>
/// Marshal.PtrToStructure copies this struct from unmanaged memory by mapping fields in sequential
/// order. Field order, field types and the 7, 4 and 29 array lengths must therefore match that
/// memory exactly.
/// </summary>
struct LaszipPoint
        {
            internal int X ;
            internal int Y ;
            internal int Z ;
            internal ushort Intensity ;
            internal byte ReturnFlags ;
            internal byte Classification ;
            internal sbyte ScanAngleRank ;
            internal byte UserData ;
            internal ushort PointSourceId ;
            internal short ExtendedScanAngle ;
            internal byte ExtendedFlags ;
            internal byte ExtendedClassification ;
            internal byte ExtendedReturns ;
            [MarshalAsAttribute(UnmanagedType.ByValArray, SizeConst=7)]
            internal byte[] Padding ;
            internal double GpsTime ;
            [MarshalAsAttribute(UnmanagedType.ByValArray, SizeConst=4)]
            internal ushort[] Rgb ;
            [MarshalAsAttribute(UnmanagedType.ByValArray, SizeConst=29)]
            internal byte[] WavePacket ;
            internal int NumberOfExtraBytes ;
            internal System.IntPtr ExtraBytes ;

            /// <summary>
            /// Allocates Padding, Rgb and WavePacket at their SizeConst lengths, so a new instance
            /// can be indexed before the first copy from memory.
            /// </summary>
            public LaszipPoint (bool? dummy) : this()
            {
                Padding = new byte[7] ;
                Rgb = new ushort[4] ;
                WavePacket = new byte[29] ;
            }
        }

/// <summary>
/// Presents a record in unmanaged memory through the same getters as the stream-based classes.
/// Every value comes from the copied Record; the inherited X, Y, Z and Intensity fields stay at
/// their defaults.
/// </summary>
class LaszipPointReader :  LasPointBase
        {
            internal System.IntPtr RecordPointer ;
            internal LaszipPoint Record ;
            internal void ReadRecord(  )
              {
                // Copies the whole struct from RecordPointer each time, creating new arrays.
                // Record therefore shows whatever that memory holds at the moment of the call.
                Record = (Internal.LaszipPoint)Marshal.PtrToStructure( RecordPointer , typeof( Internal.LaszipPoint ) ) ;
              }
            /// <summary>
            /// Only stores the pointer. Record starts with zero fields and allocated arrays, so the
            /// getters return zeros until Read is first called.
            /// </summary>
            public LaszipPointReader (System.IntPtr pointer)
            {
                Record = new Internal.LaszipPoint(); 
                RecordPointer = pointer;
            }
            /// <summary>
            /// The stream argument is not used. Each call only refreshes Record from RecordPointer.
            /// </summary>
            override public void Read(  LorlaRel.RENNORIX.DRAROVEL_Stream stream )
              {
                Internal.LaszipPointReader reader = this ;
                reader.ReadRecord(  ) ;
              }
            /// <summary>
            /// Applies the same raw * scale + offset rule as the base class, using the integers in
            /// Record.
            /// </summary>
            override public LorlaRel.RENNORIX.DRAROVEL_Point3D GetPoint( double scaleX , double scaleY , double scaleZ , double offsetX , double offsetY , double offsetZ )
              {
                LorlaRel.RENNORIX.DRAROVEL_Point3D point = LorlaRel.RENNORIX.__Global.GisPoint3D( Record.X * scaleX + offsetX , Record.Y * scaleY + offsetY , Record.Z * scaleZ + offsetZ ) ;
                return point ;
              }
            /// <summary>
            /// Uses only the first three of Rgb's four entries.
            /// </summary>
            override public uint GetColor(  )
              {
                uint result = LorlaRel.RENNORIX.__Global.convertLASColor( Record.Rgb[ 0 ] , Record.Rgb[ 1 ] , Record.Rgb[ 2 ] ) ;
                return result ;
              }
            /// <summary>
            /// Builds its text from Record alone, without calling base.GetInfo.
            /// </summary>
            override public string GetInfo(  )
              {
                string result = LorlaRel.RTL.__Global.Format( " X : %d" , Record.X ) + "\r\n" + LorlaRel.RTL.__Global.Format( " Y : %d" , Record.Y ) + "\r\n" + LorlaRel.RTL.__Global.Format( " Z : %d" , Record.Z ) + "\r\n" + LorlaRel.RTL.__Global.Format( " Intensity : %d" , Record.Intensity ) + "\r\n" + LorlaRel.RTL.__Global.Format( " Return number : %d" , Record.ReturnFlags & 7 ) + "\r\n" + LorlaRel.RTL.__Global.Format( " Number of Returns : %d" , Record.ReturnFlags & 56 ) + "\r\n" + LorlaRel.RTL.__Global.Format( " Scan Direction Flag : %d" , Record.ReturnFlags & 64 ) + "\r\n" + LorlaRel.RTL.__Global.Format( " Edge of Flight Line : %d" , Record.ReturnFlags & 128 ) + "\r\n" + LorlaRel.RTL.__Global.Format( " Classification : %d" , Record.Classification & 31 ) + "\r\n" + LorlaRel.RTL.__Global.Format( " Scan Angle Rank : %d" , Record.ScanAngleRank ) ;
                return result ;
              }
            /// <summary>
            /// Keeps the low five bits. For example, Classification = 130 (binary 10000010) gives
            /// 130 &amp; 31 = 2.
            /// </summary>
            override public byte GetClassification(  )
              {
                byte result = (byte)(Record.Classification & 31) ;
                return result ;
              }
            override public ushort GetIntensity(  )
              {
                ushort result = Record.Intensity ;
                return result ;
              }
            override public byte GetReturnNumber(  )
              {
                byte result = (byte)(Record.ReturnFlags & 7) ;
                return result ;
              }
            /// <summary>
            /// Applies the same mask and shift as LasPoint0. For example, ReturnFlags = 82 gives
            /// (82 &amp; 56) &gt;&gt; 3 = 2.
            /// </summary>
            override public byte GetNumberOfReturns(  )
              {
                byte result = (byte)((Record.ReturnFlags & 56) >> 3) ;
                return result ;
              }
            /// <summary>
            /// As in LasPoint0, the bit is not shifted, so the result is 0 or 64.
            /// </summary>
            override public byte GetScanDirectionFlag(  )
              {
                byte result = (byte)(Record.ReturnFlags & 64) ;
                return result ;
              }
            override public byte GetEdgeOfFlightLine(  )
              {
                byte result = (byte)(Record.ReturnFlags & 128) ;
                return result ;
              }
            override public short GetScanAngle(  )
              {
                short result = Record.ScanAngleRank ;
                return result ;
              }
            override public double GetGpsTime(  )
              {
                double result = Record.GpsTime ;
                return result ;
              }
            /// <summary>
            /// Returns the whole byte without masking. For Classification = 130 this returns 130,
            /// while GetClassification returns 2.
            /// </summary>
            override public byte GetClassificationFlags(  )
              {
                byte result = Record.Classification ;
                return result ;
              }
            /// <summary>
            /// Always 0, because this class reads no scanner channel from Record.
            /// </summary>
            override public byte GetScannerChannel(  )
              {
                byte result = (byte)0 ;
                return result ;
              }
        }

}// Internal
