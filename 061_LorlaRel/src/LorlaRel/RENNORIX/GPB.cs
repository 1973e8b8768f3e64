/*
 * Encodes and decodes base-128 varints, where each byte carries seven value bits, low group first,
 * and a set high bit means another byte follows; signed values use a zigzag mapping.
 * DRAROVEL_VarIntReader wraps a byte array with a position that each read advances by the number
 * of bytes its varint used. DRAROVEL_GPBReader adds protocol-buffer wire handling on top:
 * splitting field keys, reading length-prefixed UTF-8 text and skipping fields by wire type.
 * initBuffer must run before any read, as the GPBReader constructor ensures.
 */
using System;
using System.Text;

namespace LorlaRel.RENNORIX
{
public partial struct DRAROVEL_VarInt  // uint varint unzigzag
{
/// <summary>
/// Zigzag decoding maps even values to val/2 and odd values to -(val+1)/2, so 0, 1, 2 and 3 become
/// 0, -1, 1 and -2.
/// </summary>
public sbyte  unzigzag8(byte _val )
{
   return (sbyte)( ((_val & 1) != 0) ? -1*((sbyte)(_val+1 >> 1)) : _val >>1);
}

public int  unzigzag32(uint _val) 
{
   return  ((_val & 1) != 0) ? -(int)(_val+1 >> 1) : (int)(_val >>1); 
}

public long  unzigzag64(ulong _val) 
{
   return  ((_val & 1) != 0) ? -(long)(_val+1 >> 1) : (long)(_val >>1); 
}

public long  varint_s64_decode(byte[] _buf,uint _start,uint _end, ref uint _size ) 
{
  return unzigzag64( varint_u64_decode( _buf, _start, _end, ref _size ) );
}

/// <summary>
/// Reads from _start up to _end. For example, bytes 0xAC 0x02 give 0x2C | 2 &lt;&lt; 7 = 300 with
/// _size 2. If no byte without the high bit appears before _end, the result is 0 and _size keeps
/// the caller's value.
/// </summary>
public ulong varint_u64_decode( byte[] _buf,uint _start,uint _end, ref uint _size ) 
{ 
 ulong result =0; 
 int t1; byte t2;
 ulong val = 0;
 t1 = 0;
 for(uint t3 = _start; t3 < _end ; ) {
  t2 = _buf[t3];
  if ((t2 & 0x80) != 0) {
   val |=(ulong)((t2 & 0x7f)) << t1;
   t3++;
   t1 = t1 + 7;
  }
  else { t3 ++ ; _size = t3 - _start; result = val | ((ulong)(t2)<< t1); return result; }
 }
 return result; 
}

/// <summary>
/// Same loop as varint_u64_decode in signed arithmetic, returning the raw value without zigzag
/// decoding.
/// </summary>
public long  varint_64_decode(byte[] _buf,uint _start,uint _end, ref uint  _size ) 
{ 
 long result =0; 
 int t1; byte t2;
 long val = 0;
 t1 = 0;
 for( uint t3 = _start; t3 < _end ; ) {
  t2 = _buf[t3];
  if ((t2 & 0x80) != 0 )  {
   val |=(long)((t2 & 0x7f)) << t1;
   t3++;
   t1 = t1 + 7;
  }
  else { t3 ++ ; _size = t3 - _start;result = val | ((long)(t2)<< t1); return result; }
 }
 return result; 
}

public int varint_s32_decode(byte[] _buf,uint _start ,uint _end, ref uint _size )
{
   return unzigzag32( varint_u32_decode( _buf, _start, _end, ref _size ) );
}
 
 
/// <summary>
/// Groups past 32 bits are dropped, so encodings longer than five bytes keep the low 32 bits of
/// the value.
/// </summary>
public int varint_32_decode(byte[] _buf,uint _start,uint _end, ref uint _size ) 
{ 
 int result =0; 
 int t1; byte t2;
 int val = 0;
 t1 = 0;
 for (uint t3 = _start; t3 < _end ; ) {
  t2 = _buf[t3];
  if ((t2 & 0x80) != 0) {
   if (t1 < 32) val |=(t2 & 0x7f) << t1;
   t3++; 
   t1 = t1 + 7;
  }
  else { t3 ++ ; _size = t3 - _start; result = val | (t1 < 32 ? ((t2)<< t1) : 0); return result; }
 }
 return result;
}


public uint varint_u32_decode(byte[] _buf,uint _start,uint _end, ref uint _size ) 
{
 uint result =0; 
 int t1; byte t2;
 uint val = 0;
 t1 = 0;
 for(uint t3 = _start; t3 < _end ; ) {
  t2 = _buf[t3];
  if ((t2 & 0x80) != 0) {
   val |=(uint)((t2 & 0x7f) << t1);                  
   t3++;
   t1 = t1 + 7;
  }
  else { t3 ++ ; _size = t3 - _start; result = val | ((uint)t2<< t1); return result; }
 }
 return result;
} 


public uint varint_u32_encode_buf(uint _val, byte[] _buf )
{ 
   return varint_u64_encode_buf(_val,_buf);
}

public uint varint_s32_encode_buf(int _val, byte[] _buf )
{ 
   return varint_u64_encode_buf(zigzag32(_val),_buf);
}

/// <summary>
/// Writes seven-bit groups low first from _buf[0], setting the high bit on every byte but the last,
/// and returns the byte count. For example, 300 becomes 0xAC 0x02 and 0 becomes a single 0 byte.
/// _buf must hold up to ten bytes for 64-bit values.
/// </summary>
public uint  varint_u64_encode_buf(ulong _val, byte[] _buf )
{ 
 byte t1 ;
 ulong val =_val;
 byte t3 = 0; 
 uint result= 0;
 while (true) 
 {
  t1 = (byte) ( (0x7f) & val );
  val >>= 7;
  if ( val > 0UL)
  {
   _buf[t3] = (byte)(0x80 | t1);
   t3++;
  } 
  else
  {  /* stop of stream */
   _buf[t3] = t1; 
   t3++ ; 
   result=t3; 
   return result ;
  }
 }
}

public uint  varint_s64_encode_buf(long _val, byte[] _buf )
{ 
   return varint_u64_encode_buf( zigzag64(_val),_buf);
}

/// <summary>
/// Counts bytes up to and including the first one without the high bit; 0 means no complete varint
/// lies before _end.
/// </summary>
public uint  varint_size(byte[] _buf,uint _start, uint _end )
{
  for(uint t = _start; t < _end ; t ++) 
     if ( ( _buf[t] & 0x80) == 0) { t++; return (t - _start); }
  return 0;
}



} // DRAROVEL_VarInt ends 



/// <summary>
/// Varint reads are bounded by bufferLen through the decoders' _end argument; Position can be set
/// directly.
/// </summary>
public class DRAROVEL_VarIntReader 
{
  internal DRAROVEL_VarInt varInt =new DRAROVEL_VarInt();
  internal long bufferPos = 0;
  internal  byte [] buffer = null;
  internal long bufferLen = 0;

public byte readByte()
{ 
  byte t = buffer[bufferPos] ; bufferPos ++; return t;
}

/// <summary>
/// Each read passes the size in as 0, so a truncated varint returns 0 and leaves Position
/// unchanged.
/// </summary>
public int readVarInt32()
{  uint t = 0; int t2 =  varInt.varint_32_decode(buffer,(uint)bufferPos,(uint)bufferLen, ref t ); bufferPos += (long)t; return t2;
}

public int readVarSInt32() 
{ uint t = 0; int t2 =  varInt.varint_s32_decode(buffer,(uint)bufferPos,(uint)bufferLen, ref t ); bufferPos += (long)t; return t2;
}

public uint readVarUInt32() 
{ uint t = 0; uint t2 = varInt.varint_u32_decode(buffer,(uint)bufferPos,(uint)bufferLen, ref t ); bufferPos += (long)t; return t2;
}

public long readVarInt64() 
{ uint t = 0; long t2 =  varInt.varint_64_decode(buffer,(uint)bufferPos,(uint)bufferLen, ref t ); bufferPos += (long)t; return t2;
}

public long readVarSInt64() 
{ uint t = 0; long t2 =  varInt.varint_s64_decode(buffer,(uint)bufferPos,(uint)bufferLen, ref t ); bufferPos += (long)t; return t2;
}

public ulong readVarUInt64() 
{ uint t = 0; ulong t2 =  varInt.varint_u64_decode(buffer,(uint)bufferPos,(uint)bufferLen, ref t ); bufferPos += (long)t; return t2;
}

/// <summary>
/// Fixed-point value: a zigzag varint divided by _factor, so 12345 with factor 100 gives 123.45.
/// </summary>
public double readDouble(double _factor) 
{ uint t = 0; double t2 =  ((double)varInt.varint_s64_decode(buffer,(uint)bufferPos,(uint)bufferLen, ref t ))/_factor ; bufferPos += (long)t; return t2;
}

/// <summary>
/// Advances past one varint of any width; at a truncated varint varint_size is 0 and nothing moves.
/// </summary>
public void skipVarInt64() 
{ uint t = varInt.varint_size( buffer,(uint)bufferPos, (uint)bufferLen); bufferPos += (long)t ;
}

public void skipBytes(uint _len) 
{ bufferPos += _len ;
}

public void readBuffer(byte[] _buf, uint _offset, uint _len ) 
{ Buffer.BlockCopy(buffer,(int)bufferPos,_buf,(int)_offset, (int)_len ); bufferPos += _len;
}

public long Position { get { return bufferPos; } set { bufferPos=value;}}
public long Size { get { return bufferLen; } }

/// <summary>
/// Resets the position to the start of _buf; _len bounds the varint reads.
/// </summary>
public void initBuffer( byte[] _buf, uint _len) { buffer = _buf; bufferLen = _len; bufferPos=0; }

public sbyte unzigzag8(byte _val) 
{ 
  return varInt.unzigzag8(_val);
}
} // DRAROVEL_VarIntReader

public partial class DRAROVEL_GPBReader : DRAROVEL_VarIntReader 
{
// https://developers.google.com/protocol-buffers/docs/encoding
public const int WT_VARINT = 0;
public const int WT_64BIT = 1;
public const int WT_DATA = 2;
public const int WT_STARTGROUP = 3;
public const int WT_ENDGROUP = 4;
public const int WT_32BIT = 5;


public DRAROVEL_GPBReader( byte[] _buf, uint _len ) 
{
  initBuffer(_buf,_len);
}

/// <summary>
/// A key packs the field number above three wire-type bits. Field 1 with WT_DATA is 1 &lt;&lt; 3 |
/// 2 = 10, which splits back into wire type 2 and field 1.
/// </summary>
public int GetWireType(int _key) { return (_key & 7); }
public int GetFieldNumber(int _key) { return (_key>>3); }
public int MakeKey(int _field, int _wireType) { return (_field<<3) | _wireType; }
public int MakeKey(int _field, DRAROVEL_GPBWireTyped _wireType) { return MakeKey(_field, (int)_wireType); }
public uint ReadSize() { return readVarUInt32(); }
public int ReadFieldKey() { lastKey = readVarInt32(); return lastKey; }

/// <summary>
/// Reads a varint byte length, then that many bytes as UTF-8. A zero length gives an empty string
/// with no further read. A length beyond the remaining bytes throws ArgumentException, and any
/// exception while decoding yields an empty string.
/// </summary>
public string ReadText()
{
  string result;uint size=0,s=0; byte[] buffer=null ;
  size = ReadSize();
  if (size>0) 
  {
    if ((long)size > Size - Position)
      throw new ArgumentException("Text length exceeds the remaining buffer data.");
    // The array gets one spare byte, but only size bytes are read and decoded.
    s=size+1;
    System.Array.Resize(ref buffer,(int)s);
    s=size;
    readBuffer(buffer,0,s);
    try 
    {
      result = System.Text.Encoding.UTF8.GetString( buffer, 0, (int)(size));
    }
    catch (Exception ) 
    { result="";}
  }
  else result="";

  return result;
}

/// <summary>
/// Skips the value that follows an already-read key, according to its wire type, and returns how
/// many bytes Position moved. For WT_DATA the count includes the length prefix. Group markers and
/// unlisted wire types skip nothing and return 0.
/// </summary>
public int SkipUnknownField( int _key, bool _verbose ) 
{
int result, pos1;
  pos1=(int)Position;
  result = GetWireType(_key);
  if (_verbose) GetFieldNumber(_key);
  switch (result) 
  {
      case WT_VARINT : skipVarInt64(); break;
      case WT_64BIT : skipBytes(8); break; 
      case WT_DATA : skipBytes(ReadSize()); break;
      case WT_STARTGROUP : break;
      case WT_ENDGROUP : break;
      case WT_32BIT : skipBytes(4); break;
  }
  pos1=(int)(Position-pos1);
  return pos1;
}



} // DRAROVEL_GPBReader ends
}
