using System;
using System.IO;
using System.Text;

using LorlaRel.RTL;

namespace LorlaRel.RENNORIX
{
	/// <summary>
	/// An ISO 8211 file: its data descriptive record (leader, directory, field definitions) and
	/// sequential access to its data records.
	/// </summary>
	public class DRAROVEL_DDFModule : DRAROVEL_ObjectDisposable
	{
	internal const int DDF_LEADER_SIZE = 24;
	internal const byte DDF_UNIT_TERMINATOR = 31;
	internal const byte DDF_FIELD_TERMINATOR = 30;

	internal Stream stream;
	internal int fieldControlLength;
	internal long firstRecordOffset;
	internal DRAROVEL_DDFFieldDefn[] fieldDefns = new DRAROVEL_DDFFieldDefn[0];
	internal DRAROVEL_DDFRecord record;

	/// <summary>
	/// Opens an ISO 8211 file and reads its field definitions.
	/// </summary>
	/// <returns>false if the file is missing or is no ISO 8211 file</returns>
	public bool Open( string _path )
	{
		Close();
		if ( !File.Exists( _path ) )
			return false;
		stream = new FileStream( _path, FileMode.Open, FileAccess.Read, FileShare.ReadWrite );

		byte[] leader = readBytes( DDF_LEADER_SIZE );
		if ( leader == null || !isDigits( leader, 0, 5 ) || !isDigits( leader, 12, 5 ) )
		{
			Close();
			return false;
		}
		int recLength    = DDFScanInt( leader, 0, 5 );
		fieldControlLength = DDFScanInt( leader, 10, 2 );
		int fieldAreaStart = DDFScanInt( leader, 12, 5 );
		int sizeFieldLength = leader[ 20 ] - '0';
		int sizeFieldPos    = leader[ 21 ] - '0';
		int sizeFieldTag    = leader[ 23 ] - '0';
		if ( recLength < DDF_LEADER_SIZE || fieldAreaStart < DDF_LEADER_SIZE || sizeFieldTag <= 0 )
		{
			Close();
			return false;
		}
		byte[] rest = readBytes( recLength - DDF_LEADER_SIZE );
		if ( rest == null )
		{
			Close();
			return false;
		}
		byte[] ddr = new byte[ recLength ];
		Array.Copy( leader, ddr, DDF_LEADER_SIZE );
		Array.Copy( rest, 0, ddr, DDF_LEADER_SIZE, rest.Length );

		int entryLength = sizeFieldTag + sizeFieldLength + sizeFieldPos;
		int count = ( fieldAreaStart - DDF_LEADER_SIZE - 1 ) / entryLength;
		fieldDefns = new DRAROVEL_DDFFieldDefn[ 0 ];
		for ( int i = 0; i < count; i++ )
		{
			int entry = DDF_LEADER_SIZE + i * entryLength;
			string tag = Encoding.ASCII.GetString( ddr, entry, sizeFieldTag );
			int length = DDFScanInt( ddr, entry + sizeFieldTag, sizeFieldLength );
			int pos = DDFScanInt( ddr, entry + sizeFieldTag + sizeFieldLength, sizeFieldPos );
			DRAROVEL_DDFFieldDefn defn = new DRAROVEL_DDFFieldDefn();
			if ( defn.Initialize( this, tag, length, ddr, fieldAreaStart + pos ) )
			{
				Array.Resize( ref fieldDefns, fieldDefns.Length + 1 );
				fieldDefns[ fieldDefns.Length - 1 ] = defn;
			}
		}
		firstRecordOffset = stream.Position;
		return true;
	}

	/// <summary>
	/// Closes the file.
	/// </summary>
	public void Close()
	{
		stream?.Dispose();
		stream = null;
	}

	/// <summary>
	/// Returns to the first data record.
	/// </summary>
	public void Rewind()
	{
		if ( stream != null )
			stream.Position = firstRecordOffset;
	}

	/// <summary>
	/// Reads the next data record. The record object is reused by the next read; Clone it to keep it.
	/// </summary>
	/// <returns>record or null at the end of the file</returns>
	public DRAROVEL_DDFRecord ReadRecord()
	{
		if ( stream == null )
			return null;
		if ( record == null )
			record = new DRAROVEL_DDFRecord( this );
		return record.Read() ? record : null;
	}

	/// <summary>
	/// Field definition of given tag.
	/// </summary>
	/// <returns>definition or null</returns>
	public DRAROVEL_DDFFieldDefn FindFieldDefn( string _tag )
	{
		foreach ( DRAROVEL_DDFFieldDefn defn in fieldDefns )
			if ( defn.Name == _tag )
				return defn;
		return null;
	}

	/// <summary>
	/// Length of the field controls that precede each field definition.
	/// </summary>
	public int GetFieldControlLength()
	{
		return fieldControlLength;
	}

	/// <summary>
	/// Text from given position up to a unit or field terminator, at most _maxChars characters.
	/// </summary>
	public string DDFScanString( byte[] _data, int _start, int _maxChars )
	{
		if ( _data == null )
			return "";
		int end = _start;
		while ( end < _data.Length && end - _start < _maxChars
			  && _data[ end ] != DDF_UNIT_TERMINATOR && _data[ end ] != DDF_FIELD_TERMINATOR )
			end++;
		return _start >= end ? "" : Encoding.GetEncoding( 1252 ).GetString( _data, _start, end - _start );
	}

	/// <summary>
	/// Integer written as text from given position, at most _maxChars characters.
	/// </summary>
	public int DDFScanInt( byte[] _data, int _start, int _maxChars )
	{
		string s = DDFScanString( _data, _start, _maxChars ).Trim();
		int value;
		return int.TryParse( s, out value ) ? value : 0;
	}

	/// <summary>
	/// Text from given position up to either delimiter, at most _maxChars characters.
	/// </summary>
	/// <param name="_consumed">characters used, the delimiter included</param>
	public string DDFFetchVariable( byte[] _record, int _offset, int _maxChars, int _delim1, int _delim2,
									ref int _consumed )
	{
		int i = 0;
		while ( i < _maxChars - 1 && _offset + i < _record.Length
			  && _record[ _offset + i ] != _delim1 && _record[ _offset + i ] != _delim2 )
			i++;
		_consumed = i + 1;
		return i == 0 ? "" : Encoding.GetEncoding( 1252 ).GetString( _record, _offset, i );
	}

	internal byte[] readBytes( int _count )
	{
		if ( _count < 0 )
			return null;
		byte[] buf = new byte[ _count ];
		int done = 0;
		while ( done < _count )
		{
			int n = stream.Read( buf, done, _count - done );
			if ( n <= 0 )
				return null;
			done += n;
		}
		return buf;
	}

	internal static bool isDigits( byte[] _data, int _start, int _count )
	{
		for ( int i = _start; i < _start + _count; i++ )
			if ( _data[ i ] < '0' || _data[ i ] > '9' )
				return false;
		return true;
	}

	protected internal override void doDestroy()
	{
		Close();
		base.doDestroy();
	}
	}

	/// <summary>
	/// One field of a data record: its definition and where its data lies in the record's Data.
	/// </summary>
	public class DRAROVEL_DDFField
	{
	internal DRAROVEL_DDFFieldDefn fieldDefn;
	internal int data;
	internal int dataSize;

	public DRAROVEL_DDFField( DRAROVEL_DDFFieldDefn _defn, int _data, int _dataSize )
	{
		fieldDefn = _defn;
		data = _data;
		dataSize = _dataSize;
	}

	/// <summary>
	/// Definition of the field.
	/// </summary>
	public DRAROVEL_DDFFieldDefn FieldDefn
	{
		get { return fieldDefn; }
	}

	/// <summary>
	/// Offset of the field's data in the record's Data.
	/// </summary>
	public int Data
	{
		get { return data; }
	}

	/// <summary>
	/// Size of the field's data, its terminator included.
	/// </summary>
	public int DataSize
	{
		get { return dataSize; }
	}

	/// <summary>
	/// How many times the subfields repeat in given record.
	/// </summary>
	public int GetRepeatCount( DRAROVEL_DDFRecord _record )
	{
		if ( !fieldDefn.IsRepeating )
			return 1;
		if ( fieldDefn.FixedWidth > 0 )
			return dataSize / fieldDefn.FixedWidth;

		int offset = data;
		int remaining = dataSize;
		int count = 0;
		while ( remaining > 0 && _record.Data[ offset ] != DRAROVEL_DDFModule.DDF_FIELD_TERMINATOR )
		{
			for ( int i = 0; i < fieldDefn.SubfieldCount && remaining > 0; i++ )
			{
				int consumed = 0;
				fieldDefn.GetSubfield( i ).GetDataLength(
					RTL.__Global.Copy( _record.Data, offset, remaining ), remaining, ref consumed );
				if ( consumed <= 0 )
					return count;
				offset += consumed;
				remaining -= consumed;
			}
			count++;
		}
		return count;
	}

	/// <summary>
	/// Offset in the record's Data of a subfield's value in the _index-th repetition.
	/// </summary>
	/// <param name="_maxBytes">bytes left in the field from there</param>
	/// <returns>offset or -1 if not found</returns>
	public int GetSubfieldData( DRAROVEL_DDFRecord _record, DRAROVEL_DDFSubfieldDefn _sfDefn,
								ref int _maxBytes, int _index = 0 )
	{
		if ( _sfDefn == null )
			return -1;
		int offset = data;
		int remaining = dataSize;
		if ( _index > 0 && fieldDefn.FixedWidth > 0 )
		{
			offset += _index * fieldDefn.FixedWidth;
			remaining -= _index * fieldDefn.FixedWidth;
			_index = 0;
		}
		while ( _index >= 0 && remaining > 0 )
		{
			for ( int i = 0; i < fieldDefn.SubfieldCount; i++ )
			{
				DRAROVEL_DDFSubfieldDefn sf = fieldDefn.GetSubfield( i );
				if ( sf == _sfDefn && _index == 0 )
				{
					_maxBytes = remaining;
					return offset;
				}
				int consumed = 0;
				sf.GetDataLength( RTL.__Global.Copy( _record.Data, offset, remaining ), remaining, ref consumed );
				offset += consumed;
				remaining -= consumed;
			}
			_index--;
		}
		return -1;
	}
	}

	/// <summary>
	/// A data record of an ISO 8211 file: its bytes (field area) and its fields.
	/// </summary>
	public class DRAROVEL_DDFRecord : DRAROVEL_ObjectDisposable
	{
	internal DRAROVEL_DDFModule module;
	internal byte[] data;
	internal DRAROVEL_DDFField[] fields = new DRAROVEL_DDFField[0];

	public DRAROVEL_DDFRecord( DRAROVEL_DDFModule _module )
	{
		module = _module;
	}

	/// <summary>
	/// The module the record was read from.
	/// </summary>
	public DRAROVEL_DDFModule DDFModule
	{
		get { return module; }
	}

	/// <summary>
	/// Field area of the record.
	/// </summary>
	public byte[] Data
	{
		get { return data; }
	}

	/// <summary>
	/// Number of fields.
	/// </summary>
	public int FieldCount
	{
		get { return fields.Length; }
	}

	/// <summary>
	/// Field at given position.
	/// </summary>
	public DRAROVEL_DDFField GetField( int _i )
	{
		if ( _i < 0 || _i >= fields.Length )
			return null;
		return fields[ _i ];
	}

	/// <summary>
	/// The _index-th field of given tag.
	/// </summary>
	public DRAROVEL_DDFField FindField( string _tag, int _index )
	{
		foreach ( DRAROVEL_DDFField f in fields )
			if ( f.FieldDefn.Name == _tag && _index-- == 0 )
				return f;
		return null;
	}

	/// <summary>
	/// Integer value of a subfield; 0 if there is none.
	/// </summary>
	public int GetIntSubfield( string _field, int _fieldIndex, string _subfield, int _subfieldIndex )
	{
		int maxBytes = 0;
		DRAROVEL_DDFSubfieldDefn sf;
		byte[] bytes = subfieldBytes( _field, _fieldIndex, _subfield, _subfieldIndex, out sf, ref maxBytes );
		int consumed = 0;
		return bytes == null ? 0 : sf.GetIntData( bytes, maxBytes, ref consumed );
	}

	/// <summary>
	/// Floating point value of a subfield; 0 if there is none.
	/// </summary>
	public double GetFloatSubfield( string _field, int _fieldIndex, string _subfield, int _subfieldIndex )
	{
		int maxBytes = 0;
		DRAROVEL_DDFSubfieldDefn sf;
		byte[] bytes = subfieldBytes( _field, _fieldIndex, _subfield, _subfieldIndex, out sf, ref maxBytes );
		int consumed = 0;
		return bytes == null ? 0 : sf.GetFloatData( bytes, maxBytes, ref consumed );
	}

	/// <summary>
	/// Text value of a subfield; null if there is none.
	/// </summary>
	public string GetStringSubfield( string _field, int _fieldIndex, string _subfield, int _subfieldIndex )
	{
		int maxBytes = 0;
		DRAROVEL_DDFSubfieldDefn sf;
		byte[] bytes = subfieldBytes( _field, _fieldIndex, _subfield, _subfieldIndex, out sf, ref maxBytes );
		int consumed = 0;
		return bytes == null ? null : module.DDFScanString( sf.GetStringData( bytes, maxBytes, ref consumed ), 0, maxBytes );
	}

	/// <summary>
	/// A copy that the next ReadRecord leaves alone.
	/// </summary>
	public DRAROVEL_DDFRecord Clone()
	{
		DRAROVEL_DDFRecord copy = new DRAROVEL_DDFRecord( module );
		copy.data = data == null ? null : (byte[])data.Clone();
		copy.fields = (DRAROVEL_DDFField[])fields.Clone();
		return copy;
	}

	internal byte[] subfieldBytes( string _field, int _fieldIndex, string _subfield, int _subfieldIndex,
								   out DRAROVEL_DDFSubfieldDefn _sf, ref int _maxBytes )
	{
		_sf = null;
		DRAROVEL_DDFField f = FindField( _field, _fieldIndex );
		if ( f == null )
			return null;
		_sf = f.FieldDefn.FindSubfieldDefn( _subfield );
		int offset = f.GetSubfieldData( this, _sf, ref _maxBytes, _subfieldIndex );
		if ( offset < 0 )
			return null;
		return RTL.__Global.Copy( data, offset, _maxBytes );
	}

	/// <summary>
	/// Reads the next record of the module: leader, directory and field area.
	/// </summary>
	/// <returns>false at the end of the file or on a damaged record</returns>
	internal bool Read()
	{
		byte[] leader = module.readBytes( DRAROVEL_DDFModule.DDF_LEADER_SIZE );
		if ( leader == null || !DRAROVEL_DDFModule.isDigits( leader, 0, 5 ) )
			return false;
		int recLength = module.DDFScanInt( leader, 0, 5 );
		int fieldAreaStart = module.DDFScanInt( leader, 12, 5 );
		int sizeFieldLength = leader[ 20 ] - '0';
		int sizeFieldPos    = leader[ 21 ] - '0';
		int sizeFieldTag    = leader[ 23 ] - '0';
		byte[] rest = module.readBytes( recLength - DRAROVEL_DDFModule.DDF_LEADER_SIZE );
		if ( rest == null || fieldAreaStart < DRAROVEL_DDFModule.DDF_LEADER_SIZE || sizeFieldTag <= 0 )
			return false;

		int dirLength = fieldAreaStart - DRAROVEL_DDFModule.DDF_LEADER_SIZE;
		data = RTL.__Global.Copy( rest, dirLength, rest.Length - dirLength );
		int entryLength = sizeFieldTag + sizeFieldLength + sizeFieldPos;
		int count = ( dirLength - 1 ) / entryLength;
		fields = new DRAROVEL_DDFField[ 0 ];
		for ( int i = 0; i < count; i++ )
		{
			int entry = i * entryLength;
			string tag = Encoding.ASCII.GetString( rest, entry, sizeFieldTag );
			int length = module.DDFScanInt( rest, entry + sizeFieldTag, sizeFieldLength );
			int pos = module.DDFScanInt( rest, entry + sizeFieldTag + sizeFieldLength, sizeFieldPos );
			DRAROVEL_DDFFieldDefn defn = module.FindFieldDefn( tag );
			if ( defn == null )
				continue;
			Array.Resize( ref fields, fields.Length + 1 );
			fields[ fields.Length - 1 ] = new DRAROVEL_DDFField( defn, pos, length );
		}
		return true;
	}
	}
}
