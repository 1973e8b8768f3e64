/*
 * Describes one subfield of a record field and decodes its raw bytes. SetFormat turns a short
 * format code into a width, a data type and a binary layout. GetStringData, GetIntData and
 * GetFloatData read those settings, so SetFormat must run before them. Each getter reports through
 * consumedBytes how many bytes the caller should skip to reach the next subfield. Text values are
 * found by GetDataLength and then parsed. Binary values are decoded through an 8-byte scratch
 * buffer. ParseWidth reads the owner's format through a FormatCursor.
 */
using System;

using BranoMex.Elements.System;
using LorlaRel.RENNORIX;
using LorlaRel.RTL;
namespace LorlaRel.RENNORIX
{
	public class DRAROVEL_DDFSubfieldDefn : DRAROVEL_Object  
	{
	internal DRAROVEL_DDFModule module;
	internal string name;
	internal string format;
	/// <summary>
	/// True when the value's length is found by scanning for a terminator rather than taken from
	/// formatWidth.
	/// </summary>
	internal bool isVariable;
	internal DRAROVEL_DDFDataType dataType;
	/// <summary>
	/// Terminator that GetDataLength scans for, along with byte 30. The constructor sets it to 31.
	/// </summary>
	internal Byte unitDelimiter;
	/// <summary>
	/// Character count for text formats and byte count for binary formats. A value of 0 marks a
	/// variable-length text subfield.
	/// </summary>
	internal int formatWidth;
	internal DRAROVEL_DDFBinaryFormat binaryFormat;
	internal byte[] stringBuffer;
	internal int stringBufferSize;
	/// <summary>
	/// For fixed formats, returns formatWidth capped at maxBytes. For variable formats, scans for a
	/// terminator and returns the length before it; consumedBytes also counts the terminator.
	/// Example: bytes 'A','B',31 with maxBytes 5 give length 2 and consumedBytes 3.
	/// </summary>
	internal int GetDataLength( byte[] data, int maxBytes, ref int consumedBytes ) 
	{
		  int  length, extraConsumed;
		  bool asciiField;
		  if ( !isVariable ) 
		  {
			  if ( formatWidth > maxBytes ) 
			  { 
				  consumedBytes = maxBytes; 
				  return maxBytes; 
			  }
			  
			  consumedBytes = formatWidth;
			  return formatWidth;
		  }
		  
		  length = 0;
		  asciiField = true;
		  extraConsumed = 0;
		  // Empty or null data returns 0 and leaves consumedBytes unchanged.
		  if ((((data != null) ? data.Length : 0) == 0)) 
			  return 0;
		  
		  // If the last two bytes are a terminator followed by 0, the field is treated as two-byte
		  // terminated. The scan then looks for a terminator-then-0 pair instead of a single
		  // terminator byte.
		  if ( ( maxBytes > 1 ) 
			  && ( 
					  ( data[ maxBytes - 2 ] == unitDelimiter ) 
					  || 
					  ( data[ maxBytes - 2 ] == 30 )
				  ) 
			  && ( data[ maxBytes - 1 ] == 0 )
			  ) 
		  {
			  asciiField = false;
		  }
		  
		  for (; length < maxBytes; length++ ) 
		  {
			  if ( asciiField ) 
			  {
				  if ( ( data[ length ] == unitDelimiter ) 
					  || 
					  ( data[ length ] == 30 ) 
					  )
					  break;
			  }
			  else if ( ( length > 0 ) 
					  && ( ( data[ length - 1 ] == unitDelimiter ) 
							  || 
							  ( data[ length - 1 ] == 30 ) 
					  ) 
					  && ( data[ length ] == 0 ) 
					  ) 
			  {
				  // A byte 30 right after the pair is also consumed, so the caller skips it too.
				  if ( ( length + 1 < maxBytes ) 
					  && ( data[ length + 1 ] == 30 ) 
					  ) 
					  extraConsumed++;
				  
				  break;
			  }
			  
		  } /* for */
		  // The +1 skips the terminator itself. With maxBytes 0 no byte was examined, so nothing
		  // extra is counted.
		  if ( maxBytes == 0 ) 
			  consumedBytes = length + extraConsumed;
		  else 
			  consumedBytes = length + extraConsumed + 1;
		  
		  return length;
	}
	
	protected internal override void doDestroy()
	{
		  base.doDestroy();
	}
	
	
	public DRAROVEL_DDFSubfieldDefn( DRAROVEL_DDFModule _module )  
	{
			name = "";
			isVariable =  true;
			formatWidth = 0;
			unitDelimiter = 31;
			binaryFormat = DRAROVEL_DDFBinaryFormat.NotBinary;
			dataType  = DRAROVEL_DDFDataType.String;
			format = "";
			stringBufferSize = 0;
			stringBuffer = null;
			module = _module;
	}
		
	public void SetName(string _newName)
	{
	  name = _newName;
	}
	
	/// <summary>
	/// The first character selects the type and a "(n)" suffix gives the width. "A(5)" is a
	/// 5-character string, while "A" or "A(0)" stays variable. Returns false for any unlisted first
	/// character.
	/// </summary>
	public bool SetFormat( string _sFormat )
	{
		  FormatCursor  cursor, init;
		  init = new FormatCursor();
		  cursor = init;
		  
		cursor.owner = this;
		
		format = _sFormat;
		if (( ( ( format != null ) ? format.Length : 0 ) > 1 ) 
		   && ( format[ 1 ] == '(' )
		   )
		{
			// ParseWidth starts at index 2, the first character after '('.
			formatWidth = ParseWidth( ref cursor, 3 );
			isVariable = formatWidth == 0;
		}
		else 
			isVariable = true;
		
		switch( format[ 0 ] ) 
		{
			case 'A': dataType = DRAROVEL_DDFDataType.String; break;
			case 'C': dataType = DRAROVEL_DDFDataType.String; break;
			case 'R': dataType = DRAROVEL_DDFDataType.Float; break;
			case 'I': dataType = DRAROVEL_DDFDataType.Int; break;
			case 'S': dataType = DRAROVEL_DDFDataType.Int; break;
			case 'B':
			case 'b': 
				  {
					  // Binary subfields are always fixed width, whatever the text branch above
					  // decided.
					  isVariable = false;
					  if ( format[ 1 ] == '(' ) 
	                {
						  // The width in parentheses is in bits. "B(16)" gives 2 bytes, read as a
						  // signed Int; 5 bytes or more become a BinaryString.
						  formatWidth = ParseWidth( ref cursor, 3 ) / 8;
						  binaryFormat = DRAROVEL_DDFBinaryFormat.SInt;
						  if ( formatWidth < 5 ) 
							  dataType = DRAROVEL_DDFDataType.Int;
						  else 
							  dataType = DRAROVEL_DDFDataType.BinaryString;
					  }
					  else 
					  {
						  // The digit after the letter is cast straight to the enum, and the next
						  // single digit is the width in bytes. "b24" gives enum value 2 and width
						  // 4.
						  binaryFormat = (DRAROVEL_DDFBinaryFormat)(format[ 1 ] - '0');
						  formatWidth = RTL.__Global.StrToInt( new string( format[ 2 ], 1 ));
						  if ( ( binaryFormat == DRAROVEL_DDFBinaryFormat.SInt ) 
							  || ( binaryFormat == DRAROVEL_DDFBinaryFormat.UInt ) 
							  ) 
							  dataType = DRAROVEL_DDFDataType.Int;
						  else
							  dataType = DRAROVEL_DDFDataType.Float;
					  }
					  break;
				  }
			default: return false;
		} /* switch */
		
		return true;
	}
	
	/// <summary>
	/// Copies the first length bytes found by GetDataLength. The terminator is not included, and
	/// consumedBytes still counts it.
	/// </summary>
	public byte[] GetStringData( byte[] _sourceData, int _maxBytes, ref int _consumedBytes )
	{
	  DRAROVEL_DDFSubfieldDefn  self = this;
	  int        length = self.GetDataLength( _sourceData, _maxBytes, ref _consumedBytes );
	  
	  if ( stringBufferSize < length + 1 ) 
	  {
		  stringBuffer = null;
		  stringBufferSize = length + 1;
		  System.Array.Resize<Byte>( ref stringBuffer, stringBufferSize );
	  }
	  
	  stringBuffer = RTL.__Global.Copy( _sourceData, 0, length );
	  return stringBuffer;
	}
	
	public double GetFloatData( byte[] _sourceData, int _maxBytes, ref int _consumedBytes )
	{
	  DRAROVEL_DDFSubfieldDefn  self = this;
	  byte[] bytes = null;
	  int pos = 0;
	  double  value = 0;
	  int  last;
	  // Scratch buffer of 8 bytes, the largest width decoded below. IsBinaryWidthReadable rejects
	  // any wider formatWidth.
	  System.Array.Resize<Byte>( ref bytes, 8 );
	  switch (format[0])
	  {
		  case 'A':
		  case 'C':
		  case 'I':
		  case 'R':
		  case 'S':
			  // Text formats go through GetStringData, module.DDFScanString and Val, so even 'A'
			  // fields can yield a number.
			  RTL.__Global.Val(module.DDFScanString(self.GetStringData( _sourceData, _maxBytes, ref _consumedBytes ),0, 32767),ref value,ref pos);
			  break;
		  case 'b':
		  case 'B':
			  // Set before the readability check, so a rejected read still advances the caller by
			  // formatWidth.
			  _consumedBytes = formatWidth;
			  if ( !IsBinaryWidthReadable( _sourceData, bytes.Length ) ) 
				  return 0;
			  if ( format[ 0 ] == 'B' ) 
			  {
				  // 'B' data has its byte order reversed before BitConverter reads it; 'b' data is
				  // copied as stored.
				  for (  last = formatWidth - 1, pos = 0; pos <= last; pos++ ) 
					  bytes[ formatWidth - pos - 1 ] = _sourceData[ pos ];
			  }
			  else 
				  bytes = RTL.__Global.Copy( _sourceData, 0, formatWidth );
			  // Only widths 1, 2 and 4 (integers) or 4 and 8 (FPReal) decode; any other width or
			  // format yields 0.
			  switch ( binaryFormat ) 
			  {
				  case DRAROVEL_DDFBinaryFormat.UInt:
					  if ( formatWidth == 1 ) 
						  value = (int)bytes[ 0 ];
					  else if ( formatWidth == 2 ) 
						  value = BitConverter.ToUInt16( bytes, 0 );
					  else if ( formatWidth == 4 ) 
						  value = BitConverter.ToUInt32( bytes, 0 );
					  else 
						  value = 0;
					  break;
				  case DRAROVEL_DDFBinaryFormat.SInt:
					  if ( formatWidth == 1 ) 
						  value = (sbyte)bytes[ 0 ];
					  else if ( formatWidth == 2 ) 
						  value = BitConverter.ToInt16( bytes, 0 );
					  else if ( formatWidth == 4 ) 
						  value = BitConverter.ToInt32( bytes, 0 );
					  else 
						  value = 0;
					  break;
				  case DRAROVEL_DDFBinaryFormat.FPReal:
					  if ( formatWidth == 4 ) 
						  value = System.BitConverter.ToSingle( bytes, 0 );
					  else if ( formatWidth == 8 ) 
						  value = System.BitConverter.ToDouble( bytes, 0 );
					  else 
						  value = 0;
					  break;
				  case DRAROVEL_DDFBinaryFormat.NotBinary:
				  case DRAROVEL_DDFBinaryFormat.FloatReal:
				  case DRAROVEL_DDFBinaryFormat.FloatComplex:
					  value = 0;
					  break;
			  } /* switch */
			  break;
	  } /* switch */
	  return value;
	}
	
	public int GetIntData( byte[] _sourceData, int _maxBytes, ref int _consumedBytes )
	{
	  DRAROVEL_DDFSubfieldDefn  self = this;
	  byte[]  bytes = null;
	  int     pos = 0;
	  int  value = 0;
	  int  last;
	  System.Array.Resize<Byte>( ref bytes, 8 );
	  switch ( format[ 0 ] )
	  {
		  case 'A':
		  case 'C':
		  case 'I':
		  case 'R':
		  case 'S':
			  // Same text path as GetFloatData, with Val filling an int.
			  RTL.__Global.Val(module.DDFScanString(self.GetStringData( _sourceData, _maxBytes, ref _consumedBytes ),0, 32767),ref value,ref pos);
			  break;
		  case 'b':
		  case 'B':
			  _consumedBytes = formatWidth;
			  if ( !IsBinaryWidthReadable( _sourceData, bytes.Length ) ) 
				  return 0;
			  if ( format[ 0 ] == 'B' ) 
			  {
				  for (  last = formatWidth - 1, pos = 0; pos <= last; pos++ ) 
					  bytes[ formatWidth - pos - 1 ] = _sourceData[ pos ];
			  }
			  else 
			  {
				  System.Array.Resize<Byte>( ref bytes, formatWidth );
				  Buffer.BlockCopy( _sourceData, 0, bytes, 0, formatWidth );
			  }
			  switch ( binaryFormat ) 
			  {
				  case DRAROVEL_DDFBinaryFormat.UInt:
					  if ( formatWidth == 1 ) 
						  value = (int)bytes[ 0 ];
					  else if ( formatWidth == 2 ) 
						  value = (int)BitConverter.ToUInt16( bytes, 0 );
					  else if ( formatWidth == 4 ) 
						  value = (int)BitConverter.ToUInt32( bytes, 0 );
					  else  
						  value = 0;
					  break;
				  case DRAROVEL_DDFBinaryFormat.SInt:
					  if ( formatWidth == 1 ) 
						  value = (int)(sbyte)bytes[ 0 ];
					  else if ( formatWidth == 2 ) 
						  value = (int)BitConverter.ToInt16( bytes, 0 ) ;
					  else if ( formatWidth == 4 ) 
						  value = BitConverter.ToInt32( bytes, 0 ) ;
					  else 
						  value = 0;
					  break;
				  case DRAROVEL_DDFBinaryFormat.FPReal:
					  // Floating values are truncated toward zero by the int cast, so 2.9 becomes
					  // 2 and -2.9 becomes -2.
					  if ( formatWidth == 4 ) 
						  value = (int)System.BitConverter.ToSingle( bytes, 0 );
					  else if ( formatWidth == 8 ) 
						  value = (int)System.BitConverter.ToDouble( bytes, 0 );
					  else 
						  value = 0;
					  break;
				  case DRAROVEL_DDFBinaryFormat.NotBinary:
				  case DRAROVEL_DDFBinaryFormat.FloatReal:
				  case DRAROVEL_DDFBinaryFormat.FloatComplex:
					  value = 0;
					  break;
			  } /* switch */
			  break;
	  } /* switch */
	  return value;
	}
	
	public int Width
	{
		get 
		{
			return formatWidth;
		}
	} 
	
	public string Name
	{
		get 
		{
			return name;
		}
	} 
	
	public DRAROVEL_DDFDataType DataType
	{
		get 
		{
			return dataType;
		}
	} 
	
	public string Format
	{
		get 
		{
			return format;
		}
	} 

	/// <summary>
	/// Requires formatWidth to fit both the scratch buffer and the source array, and a non-null
	/// source.
	/// </summary>
	private bool IsBinaryWidthReadable( byte[] _sourceData, int _bufferSize )
	{
		  return ( formatWidth >= 0 ) 
			  && ( formatWidth <= _bufferSize ) 
			  && ( _sourceData != null ) 
			  && ( formatWidth <= _sourceData.Length );
	}

	/// <summary>
	/// Reads from index start-1 up to the first ')' and parses that text with StrToInt. For "A(12)"
	/// with start 3 this gives 12. The scanned text is left in cursor.str.
	/// </summary>
	internal static int ParseWidth( ref FormatCursor cursor, int start ) 
	{
		  int  count = 0;
		  int  first = start - 1;
		  while (( count < RTL.__Global.StringLast(cursor.owner.format) - first ) 
			  && ( cursor.owner.format[ first + count ] != ')' ) 
			  )
				 count++;
		  cursor.str = RTL.__Global.Copy( cursor.owner.format, first, count );
		  
		  int width = RTL.__Global.StrToInt( cursor.str );
		  return width;
	}
	
	/// <summary>
	/// Counts characters from index 0 up to the first ')'. It then parses the text that begins at
	/// index 1 and leaves it in cursor.str.
	/// </summary>
	internal static int ParseParenthesized( ref FormatCursor cursor ) 
	{
		  int  count = 0;
		  while (( 0 + count ) < (cursor.owner.format != null ? cursor.owner.format.Length : 0) 
			    && ( cursor.owner.format[ 0 + count ] != ')' ) )
			    count++;
		  cursor.str = RTL.__Global.Copy( cursor.owner.format, 0 + 1, count );
		  
		  int value = RTL.__Global.StrToInt( cursor.str );
		  return value;
	}
	
	/// <summary>
	/// Lets the static parsers reach the owning subfield's format and keep the last scanned text.
	/// </summary>
	internal struct FormatCursor
	{
		public DRAROVEL_DDFSubfieldDefn owner;
		public string str;
	}

	}
}
