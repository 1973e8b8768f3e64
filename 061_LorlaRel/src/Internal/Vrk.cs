/*
 * Reads binary VPF tables and their companion index files, and holds the column definitions,
 * triplet ids and column values taken from them. VpfFileReader opens a buffered stream in its
 * constructor and at once calls the virtual ReadHeader, so each subclass decides how the header is
 * parsed before any record is touched. When the header reports a negative record length, the
 * reader opens a VpfVariableIndexReader on the companion file, and SeekRecord looks up each
 * record's position there. Otherwise positions are computed from the fixed header and record
 * lengths. ReadInt32 and ReadFloat32 both go through ReadBytes, which applies the byte order given
 * at construction. TiffTagTemplate stands apart and only prepares a fixed table of TIFF directory
 * entries.
 */
using System;
using LorlaRel.RENNORIX;
using LorlaRel.RTL;

namespace Internal
{
	// <summary>
	// This class is a generic index record
	// </summary>
	internal class VpfIndexRecord
	{

	}

	// <summary>
	// This class is a generic metadata class
	// </summary>
	internal class VpfFileHeader
	{
        /// <summary>
        /// Both lengths default to -1 in the base. A negative record length is what makes
        /// VpfFileReader open a companion index and seek through it.
        /// </summary>
        public virtual int GetLength ( )
		{
			int result = -1   ; 
			return result;
		}
		public virtual int GetRecordLength()
		{
			int result = -1   ; 
			return result;
		}
	}
	// <summary>
	// This class is a index metadata class
	// </summary>
	internal class VpfIndexHeader : VpfFileHeader
	{
		private int recordCount      ; 
		private int dataLength      ; 

		public VpfIndexHeader(int _recordCount, int _dataLength )
		{
			this.recordCount = _recordCount;
			this.dataLength = _dataLength;
		}
		/// <summary>
		/// The header read by VpfVariableIndexReader.ReadHeader is two Int32 values, record count
		/// then data length, so it is 8 bytes.
		/// </summary>
		public override int GetLength ( )
		{
			int result = 8   ;
			return result;
		}

		/// <summary>
		/// Each index entry is two Int32 values (the offset and length read by
		/// VpfVariableIndexReader.ReadIndexRecord), hence 8. Because this is non-negative, the
		/// index reader never opens an index of its own.
		/// </summary>
		public override int GetRecordLength()
		{
			int result = 8   ;
			return result;
		}
	}
    // <summary>
    // This class is a primitive metadata class
    // </summary>
    internal class VpfPrimitiveHeader : VpfFileHeader
	{
		private int primitiveCount      ; 
		private double xMin      ; 
		private double yMin      ; 
		private double xMax      ; 
		private double yMax      ; 
		private int nodeCount      ; 

		public VpfPrimitiveHeader(int _primitiveCount, double _xMin, double _yMin, double _xMax, double _yMax, int _nodeCount)
		{
			this.primitiveCount = _primitiveCount;
			this.xMin = _xMin;
			this.yMin = _yMin;
			this.xMax = _xMax;
			this.yMax = _yMax;
			this.nodeCount = _nodeCount;
		}

		public override int GetLength ( )
		{
			// Returns 24 as the header size, although the fields read in VpfSpatialIndexReader.ReadHeader take 4 + 4*8 + 4
			// = 40 bytes.
			int result = 24   ;
			return result;
		}

		/// <summary>
		/// -1 marks primitive records as variable length, so a VpfSpatialIndexReader positions each
		/// record through the companion index file.
		/// </summary>
		public override int GetRecordLength()
		{
			int result = -1   ;
			return result;
		}
	}

	// <summary>
	// This class holds data and methods to read a VPF index file
	// </summary>
	internal class VpfFileReader : LorlaRel.RTL.DRAROVEL_ObjectDisposable
	{
		public class MetaClass
		{
			public static readonly MetaClass Instance = new MetaClass();
			protected internal MetaClass()
			{
			}
			public virtual Type ActualType()
			{
				return typeof(VpfFileReader);
			}
			public static implicit operator Type(MetaClass aInst)
			{
				return aInst.ActualType();
			}
			public virtual object @new( string _file, char _byteOrder)
			{
				return new VpfFileReader(_file, _byteOrder);
			}
		}
		protected LorlaRel.RENNORIX.DRAROVEL_Stream stream ;
		protected VpfFileHeader header ;
		protected string fileName ;
		/// <summary>
		/// Set only when the header's record length is negative. SeekRecord reads entries through
		/// it, and doDestroy frees it.
		/// </summary>
		protected VpfFileReader indexReader ;
		/// <summary>
		/// Passed on unchanged to the companion index reader. Only 'L' causes ReadBytes to reverse
		/// bytes.
		/// </summary>
		protected char byteOrder ;

		/// <summary>
		/// Runs inside the base constructor, so overrides must not depend on fields that a subclass
		/// constructor body sets. The base version returns null, which leaves the reader with no
		/// header.
		/// </summary>
		protected internal virtual VpfFileHeader ReadHeader()
		{
			VpfFileHeader result = null   ; 
			return result;
		}
		/// <summary>
		/// A file named exactly "fcs" maps to "fcz". Any other name is cut by Copy(fileName, 0,
		/// Length - 1) and gets "x" appended. The comparison is against the whole fileName as
		/// passed in, including any path.
		/// </summary>
		protected internal string GetIndexFileName()
		{
			string result = ""   ; 
			if (LorlaRel.RENNORIX.__Global.StringEqual(fileName, ("fcs"))) { result = ("fcz"); }
			else { result = LorlaRel.RTL.__Global.Copy(fileName, (0), (fileName).Length-(1))+"x"; }
			return result;
		}
		protected internal int ReadInt32()
		{
			VpfFileReader self = this;
			// Reads four bytes in the reader's byte order and converts them with
			// VPFUtils.BytesToInt32. Each call advances the stream by 4.
			int result = VPFUtils.BytesToInt32(self.ReadBytes(4))   ; 
			return result;
		}
		protected internal double ReadFloat32()
		{
			VpfFileReader self = this;
			double result = VPFUtils.BytesToFloat32(self.ReadBytes(4))   ; 
			return result;
		}
		protected internal byte[] ReadBytes(
			int _count
		)
		{
			VpfFileReader self = this;
			byte[] result = null   ; 
			// Resizing the null array allocates a new byte array of _count elements, which
			// ReadBytesCnt then fills from the current stream position.
			System.Array.Resize<byte> (ref result, _count);
			self.stream.ReadBytesCnt(result, _count);
			// Bytes are reordered through VPFUtils.ReverseBytes only when the byte order is 'L'; any other
			// value leaves them as read.
			if (self.byteOrder == ('L')) { result = VPFUtils.ReverseBytes(result); }
			return result;
		}
		protected internal override void doDestroy()
		{
			// Each field goes through an object local because a ref argument must match the
			// parameter type exactly. Whatever FreeObject leaves in the local is cast and stored
			// back before the base teardown runs.
			object obj = stream;
			LorlaRel.RTL.__Global.FreeObject( ref obj  );
			stream = (LorlaRel.RENNORIX.DRAROVEL_Stream)obj;
			obj = header;
			LorlaRel.RTL.__Global.FreeObject( ref obj  );
			header = (VpfFileHeader)obj;
			obj = indexReader;
			LorlaRel.RTL.__Global.FreeObject( ref obj  );
			indexReader = (VpfFileReader)obj;
			base.doDestroy ( );
		}
		/// <summary>
		/// Opens the stream and reads the header right away, so the stream must be positioned at 0
		/// when ReadHeader runs. A variable-length header also opens the companion index here.
		/// </summary>
		public VpfFileReader(
			string _file,
			char _byteOrder
		)
		{
			// fileName must be set before the stream opens, and byteOrder before ReadHeader,
			// because ReadBytes uses it during header parsing.
			fileName = _file;
			byteOrder = _byteOrder;
			stream = new DRAROVEL_BufferedFileStream(fileName, LorlaRel.RENNORIX.DRAROVEL_StreamMode.Read);
			// ReadHeader is virtual, so a subclass override runs here, before the subclass
			// constructor body.
			header = ReadHeader();
			// A null header (the base class) skips the companion index, so SeekRecord would fail on it.
			if ((header != null) && (header.GetRecordLength()<0)) { indexReader = new VpfVariableIndexReader(GetIndexFileName(), byteOrder); }
		}
		public virtual VpfIndexRecord ReadIndexRecord(
			int _index
		)
		{
			VpfIndexRecord result = null   ; 
			// The stream is positioned first, so the parameterless overload reads the record at
			// _index. For fixed-length records that index counts from 1.
			SeekRecord(_index);
			result = ReadIndexRecord();
			return result;
		}
		public virtual VpfIndexRecord ReadIndexRecord()
		{
			VpfIndexRecord result = null   ; 
			return result;
		}
		/// <summary>
		/// For fixed-length records the position is the header length plus (_index - 1) record
		/// lengths. With an 8-byte header and 8-byte records, index 1 lands at 8 and index 3 at 8 +
		/// 2 * 8 = 24.
		/// </summary>
		public virtual void SeekRecord(
			long _index
		)
		{
			VpfFileReader self = this;
			FieldSizeEntry record;
			if (self.header.GetRecordLength() < 0)
			{
				// Casts to FieldSizeEntry without checking; a null result fails at the next line.
				record = self.indexReader.ReadIndexRecord((int)(_index)) as FieldSizeEntry;
				self.stream.Position = (long)record.Field;
				object obj = record;
				// The index entry is only needed for its position, so it is freed as soon as
				// Position is set.
				LorlaRel.RTL.__Global.FreeObject(ref obj);
				record = (FieldSizeEntry)(obj);
			}
			else { self.stream.Position = (self.header).GetLength()+(_index-1)*(self.header).GetRecordLength(); }
		}
		public virtual MetaClass GetMetaClass()
		{
			return MetaClass.Instance;
		}
	}

	internal class VpfVariableIndexReader : VpfFileReader
	{
		public new class MetaClass : VpfFileReader.MetaClass
		{
			public new static readonly MetaClass Instance = new MetaClass();
			protected internal MetaClass()
			{
			}
			public override Type ActualType()
			{
				return typeof(VpfVariableIndexReader);
			}
			public override object @new(string _file, char _byteOrder)
			{
				return new VpfVariableIndexReader(_file, _byteOrder);
			}
		}

		/// <summary>
		/// Reads two Int32 values from the start of the file, the record count and then the total
		/// data length.
		/// </summary>
		protected internal override VpfFileHeader ReadHeader()
		{
			VpfFileHeader result = null   ; 
			int recordCount, dataLength;
			VpfVariableIndexReader self;
			self = this;
			recordCount = self.ReadInt32();
			dataLength = self.ReadInt32();

			result = new VpfIndexHeader(recordCount, dataLength);
			return result;
		}

		public VpfVariableIndexReader(
			string _file,
			char _byteOrder
		) : base(_file, _byteOrder)
		{
		}

		/// <summary>
		/// Reads one 8-byte index entry at the current position, an Int32 offset followed by an
		/// Int32 length, and wraps it in a FieldSizeEntry. VpfFileReader.SeekRecord first seeks
		/// this reader to entry n, then uses the entry's Field as the data file position.
		/// </summary>
		public override VpfIndexRecord ReadIndexRecord()
		{
			VpfIndexRecord result = null   ; 
			int offset, length;
			VpfVariableIndexReader self;
			self = this;
			offset = self.ReadInt32();
			length = self.ReadInt32();

			result = new FieldSizeEntry(offset, length);
			return result;
		}

		public override VpfFileReader.MetaClass GetMetaClass()
		{
			return MetaClass.Instance;
		}
	}

	internal class VpfSpatialIndexReader : VpfFileReader
	{
		public new class MetaClass : VpfFileReader.MetaClass
		{
			public new static readonly MetaClass Instance = new MetaClass();
			protected internal MetaClass()
			{
			}
			public override Type ActualType()
			{
				return typeof(VpfSpatialIndexReader);
			}
			public override object @new(string _file, char _byteOrder)
			{
				return new VpfSpatialIndexReader(_file, _byteOrder);
			}
		}

		/// <summary>
		/// Field order is fixed: an Int32 primitive count, four Float32 bounds (xMin, yMin, xMax,
		/// yMax), then an Int32 node count.
		/// </summary>
		protected internal override VpfFileHeader ReadHeader()
		{
			VpfFileHeader result = null;
			int primitiveCount, nodeCount;
			double xMin, yMin, xMax, yMax;
			VpfSpatialIndexReader self;
			self = this;
			primitiveCount = self.ReadInt32();
			xMin = self.ReadFloat32();
			yMin = self.ReadFloat32();
			xMax = self.ReadFloat32();
			yMax = self.ReadFloat32();
			nodeCount = self.ReadInt32();

			result = new VpfPrimitiveHeader(primitiveCount, xMin, yMin, xMax, yMax, nodeCount);
			return result;
		}
		public VpfSpatialIndexReader(
			string _file,
			char _byteOrder
		) : base(_file, _byteOrder)
		{
		}
		public override VpfIndexRecord ReadIndexRecord ( )
		{
			VpfIndexRecord result = null   ; 
			return result;
		}

		/// <summary>
		/// Records have variable length, so seeking goes through the companion index as in the
		/// base SeekRecord.
		/// </summary>
		public override void SeekRecord(
			long _index
		)
		{
			VpfSpatialIndexReader self;
			self = this;
			base.SeekRecord(_index);
		}
		public override VpfFileReader.MetaClass GetMetaClass()
		{
			return MetaClass.Instance;
		}
	}

	//! <exclude/>
	internal class  TiffTagTemplate
	{
       public DRAROVEL_FileTIFF_Tag[] Tags;
		/// <summary>
		/// VarType codes follow the TIFF field types: 2 ASCII, 3 SHORT, 4 LONG, 5 RATIONAL and 12
		/// DOUBLE. Count is the element count and Value is the inline value, for example 3 samples
		/// per pixel for tag 277 and 1 for planar configuration, tag 284. The tags cover image size
		/// and layout, resolution, strips (273, 278, 279), tiles (322 to 325) and the GeoTIFF
		/// entries 33550, 33922 and 34735 to 34737.
		/// </summary>
		internal void FillTags()
		{
			Tags[0].Tag = 254;
			Tags[0].VarType = 4;
			Tags[0].Count = (uint)1;
			Tags[0].Value = (uint)(0);
			Tags[1].Tag = 256;
			Tags[1].VarType = 4;
			Tags[1].Count = (uint)1;
			Tags[1].Value = (uint)(0);
			Tags[2].Tag = 257;
			Tags[2].VarType = 4;
			Tags[2].Count = (uint)1;
			Tags[2].Value = (uint)(0);
			Tags[3].Tag = 258;
			Tags[3].VarType = 3;
			Tags[3].Count = (uint)3;
			Tags[3].Value = (uint)(0);
			Tags[4].Tag = 259;
			Tags[4].VarType = 3;
			Tags[4].Count = (uint)1;
			Tags[4].Value = (uint)1;
			Tags[5].Tag = 262;
			Tags[5].VarType = 3;
			Tags[5].Count = (uint)1;
			Tags[5].Value = (uint)2;
			Tags[6].Tag = 277;
			Tags[6].VarType = 3;
			Tags[6].Count = (uint)1;
			Tags[6].Value = (uint)3;
			Tags[7].Tag = 282;
			Tags[7].VarType = 5;
			Tags[7].Count = (uint)1;
			Tags[7].Value = (uint)(0);
			Tags[8].Tag = 283;
			Tags[8].VarType = 5;
			Tags[8].Count = (uint)1;
			Tags[8].Value = (uint)(0);
			Tags[9].Tag = 284;
			Tags[9].VarType = 3;
			Tags[9].Count = (uint)1;
			Tags[9].Value = (uint)1;
			Tags[10].Tag = 296;
			Tags[10].VarType = 3;
			Tags[10].Count = (uint)1;
			Tags[10].Value = (uint)2;
			Tags[11].Tag = 305;
			Tags[11].VarType = 2;
			Tags[11].Count = (uint)1;
			Tags[11].Value = (uint)2;
			Tags[12].Tag = 34735;
			Tags[12].VarType = 3;
			Tags[12].Count = (uint)4;
			Tags[12].Value = (uint)(0);
			Tags[13].Tag = 33922;
			Tags[13].VarType = 12;
			Tags[13].Count = (uint)6;
			Tags[13].Value = (uint)(0);
			Tags[14].Tag = 33550;
			Tags[14].VarType = 12;
			Tags[14].Count = (uint)3;
			Tags[14].Value = (uint)(0);
			Tags[15].Tag = 278;
			Tags[15].VarType = 4;
			Tags[15].Count = (uint)1;
			Tags[15].Value = (uint)(0);
			Tags[16].Tag = 279;
			Tags[16].VarType = 4;
			Tags[16].Count = (uint)1;
			Tags[16].Value = (uint)(0);
			Tags[17].Tag = 273;
			Tags[17].VarType = 4;
			Tags[17].Count = (uint)1;
			Tags[17].Value = (uint)(0);
			Tags[18].Tag = 322;
			Tags[18].VarType = 3;
			Tags[18].Count = (uint)1;
			Tags[18].Value = (uint)(0);
			Tags[19].Tag = 323;
			Tags[19].VarType = 3;
			Tags[19].Count = (uint)1;
			Tags[19].Value = (uint)3;
			Tags[20].Tag = 324;
			Tags[20].VarType = 4;
			Tags[20].Count = (uint)1;
			Tags[20].Value = (uint)(0);
			Tags[21].Tag = 325;
			Tags[21].VarType = 4;
			Tags[21].Count = (uint)1;
			Tags[21].Value = (uint)(0);
			Tags[22].Tag = 317;
			Tags[22].VarType = 3;
			Tags[22].Count = (uint)1;
			Tags[22].Value = (uint)2;
			Tags[23].Tag = 320;
			Tags[23].VarType = 3;
			Tags[23].Count = (uint)0;
			Tags[23].Value = (uint)(0);
			Tags[24].Tag = 34736;
			Tags[24].VarType = 12;
			Tags[23].Count = (uint)0;
			Tags[24].Value = (uint)(0);
			Tags[25].Tag = 34737;
			Tags[25].VarType = 2;
			Tags[25].Count = (uint)0;
			Tags[25].Value = (uint)(0);
			Tags[26].Tag = 338;
			Tags[26].VarType = 3;
			Tags[26].Count = (uint)1;
			Tags[26].Value = (uint)(0);
			Tags[27].Tag = 339;
			Tags[27].VarType = 3;
			Tags[27].Count = (uint)1;
			Tags[27].Value = (uint)2;
			Tags[28].Tag = 42113;
			Tags[28].VarType = 2;
			Tags[28].Count = (uint)7;
			Tags[28].Value = (uint)2;
		}
		public TiffTagTemplate()
		{
			// The array must hold 29 entries, because FillTags writes indexes 0 through 28.
			Tags = new DRAROVEL_FileTIFF_Tag[29];
			FillTags();
		}
	}

	// <summary>
	// This class holds the definition of a VPF table column
	// </summary>
	internal class VpfColumnDefinition
	{
		private string columnName ; 
		private bool isSet ; 
		private int elementCount ; 
		private string narrativeTable ; 
		private char keyType ; 
		private string description ; 
		private string thematicIndex ; 
		private char fieldType ; 
		private string valueDescriptionTable ; 

		/// <summary>
		/// The width in bytes is VPFUtils.TypeLength of the field type times the element count. If
		/// TypeLength gives 4 and the count is 3, the result is 12, and a count of 0 gives 0. A
		/// negative count returns -1, which ColumnSize passes on unchanged.
		/// </summary>
		internal int GetByteWidth()
		{
			VpfColumnDefinition self = this;
			int result = 0   ; 
			if ((self.GetElementCount()) > -1) { result = (VPFUtils.TypeLength((self).GetFieldType()) * (self).GetElementCount()); }
			else { result = -1; }
			return result;
		}
		public VpfColumnDefinition(
			string _name,
			char _fieldType,
			int _elementCount,
			char _keyType,
			string _description,
			string _valueDescriptionTable,
			string _thematicIndex,
			string _narrativeTable
		)
		{
			isSet = false;
			elementCount = _elementCount;
			narrativeTable = _narrativeTable;
			keyType = _keyType;
			description = _description;
			thematicIndex = _thematicIndex;
			fieldType = _fieldType;
			valueDescriptionTable = _valueDescriptionTable;
			columnName = _name;
		}
		public string GetNameAndType ( )
		{
			VpfColumnDefinition self = this;
			string result = ""   ; 
			// Produces the name followed by the one-character field type in parentheses. For
			// example, name "id" with type 'I' gives "id(I)".
			result = (((((self.Name)+("("))+(LorlaRel.RENNORIX.__Global.CharToStr((self).GetFieldType()))))+(")"));
			return result;
		}
		public string Name
		{
			get { return columnName; }
		}
		[System.Runtime.CompilerServices.SpecialName]
		public char GetFieldType (  ) 
		{
			return fieldType; 
		}
		[System.Runtime.CompilerServices.SpecialName]
		public int GetElementCount (  ) 
		{
			return elementCount; 
		}
		public int ColumnSize
		{
			get {
				VpfColumnDefinition self = this;
				return self.GetByteWidth(); }
		}
	}

	// <summary>
	// This class holds data and methods to read a VPF triplet identifier
	// </summary>
	internal class NrO
	{
		private byte[] bytes ;
		/// <summary>
		/// Sums the part sizes coded in bits 2-3, 4-5 and 6-7 of _type, where code 0 adds 0 bytes,
		/// 1 adds 1, 2 adds 2 and 3 adds 4. Bits 0-1 are ignored. For _type 228 (binary 11100100)
		/// the codes are 1, 2 and 3, giving 1 + 2 + 4 = 7.
		/// </summary>
		public static int CalculateDataSize(
			byte _type
		)
		{
			int size = 0   ; 
			byte[] parts = null   ; 
			int i;
			System.Array.Resize<byte>(ref parts, 3);
			parts[0] = (byte)((_type >> 2)&(3));
			parts[1] = (byte)((_type >> 4)&(3));
			parts[2] = (byte)((_type >> 6)&(3));

			int lastPart = 2;
			i = 0;
			// The if and do-while pair runs i from 0 through 2. lastPart is raised to 3 so the
			// while test stops after parts[2].
			if (i  <= lastPart) { 
				lastPart++;
				do 
				{
					switch (parts[i]) { case 0:
						break;
					case 1:
						size = size+1;
						break;
					case 2:
						size = size+2;
						break;
					case 3:
						size = size+4;
						break;
					default :
						break;
					}
					i++;
				} while (i  != lastPart);
			}
			return size;
		}
		public NrO(
			byte[] _bytes
		)
		{
			bytes = _bytes;
		}
		/// <summary>
		/// Decodes only the first id part. Its size code is in the top two bits of bytes[0]. The
		/// value is read little-endian from bytes[1..count], with code 3 read as 4 bytes.
		/// </summary>
		public int GetId()
		{
			int count, i, result;
			result = 0;
			count = bytes[0] >> 6 &  3;
			if (count == 3) count = 4;
			if (count > 0)
			{
                int lastByte = count - 1;
				i = 0;
				if (i <= lastByte)
				{
                    lastByte++;
					do
					{
						byte b = bytes[i + 1];
						int val;
						if (b >= 0) val = b;
						else val = (int)(b + ((int)LorlaRel.RTL.__Global.RoundS(40000000.0f))); 
						// Byte i + 1 supplies bits 8*i upward. For example, bytes {0x80, 0x34,
						// 0x12} carry code 2 and yield 0x34 + (0x12 << 8) = 0x1234 = 4660.
						result += val << (8 * i);
						i++;
					} while (i != lastByte);
				}
			}
			return result;
		}
		[System.Runtime.CompilerServices.SpecialName]
		public int GetIntValue (  ) 
		{
			NrO self = this;
			return self. GetId (  ); 
		}
		[System.Runtime.CompilerServices.SpecialName]
		public byte[] GetRawData (  ) 
		{
			return bytes; 
		}
	}

	// <summary>
	// This class holds data and methods to read a VPF column value
	// </summary>
	internal class VpfColumnValue : LorlaRel.RTL.DRAROVEL_Object
	{
		/// <summary>
		/// Holds the scalar payload (string, double, int or Unassigned) read by the ValueTo*
		/// conversions. Object payloads such as triplet ids and point lists go to fieldData
		/// instead, and doDestroy frees only fieldData.
		/// </summary>
		private object fieldValue      ; 
		private object fieldData      ; 
		private string fieldName      ; 
		private LorlaRel.RENNORIX.DRAROVEL_FieldType fieldType      ; 

		protected internal double ValueToDouble()
		{
			double result = 0   ; 
			result = LorlaRel.RTL.__Global.VarToDouble(fieldValue);
			return result;
		}
		protected internal string ValueToString()
		{
			string result = ""   ; 
			result = LorlaRel.RTL.__Global.VarToString(fieldValue);
			return result;
		}
		protected internal int ValueToInt()
		{
			int result = 0   ; 
			result = LorlaRel.RTL.__Global.VarToInt32(fieldValue);
			return result;
		}
		protected internal bool DataIsPointList()
		{
			bool result = false   ; 
			result = (null != fieldData)&&(fieldData is LorlaRel.RENNORIX.DRAROVEL_Point3DList);
			return result;
		}
		protected internal NrO DataToTripletId()
		{
			VpfColumnValue self = this;
			NrO result = null   ; 
			// This is a direct cast: a null fieldData yields null and any non-NrO object throws
			// InvalidCastException, so callers check GetIsTripletId first.
			result = ((NrO)(self.fieldData));
			return result;
		}
		protected internal LorlaRel.RENNORIX.DRAROVEL_Point3DList DataToPointList()
		{
			VpfColumnValue self = this;
			LorlaRel.RENNORIX.DRAROVEL_Point3DList result = null   ; 
			// The same cast rule applies as for triplet ids. Check GetIsPointList before calling.
			result = ((LorlaRel.RENNORIX.DRAROVEL_Point3DList)(self.fieldData));
			return result;
		}
		protected internal bool DataIsTripletId()
		{
			bool result = false   ; 
			result = (null != fieldData)&&(fieldData is NrO);
			return result;
		}
		protected internal override void doDestroy()
		{
			object obj = fieldData;
			LorlaRel.RTL.__Global.FreeObject( ref obj  );
			fieldData = (object)obj;
			base.doDestroy ( );
		}
		/// <summary>
		/// C# overload resolution picks this constructor for string arguments, the double and int
		/// overloads for numbers, and the object overloads for other payloads. Only the object
		/// overloads set fieldData.
		/// </summary>
		public VpfColumnValue(
			string _name,
			string _value,
			LorlaRel.RENNORIX.DRAROVEL_FieldType _type
		)
		{
			fieldName = _name;
			fieldValue = _value;
			fieldType  =_type;
		}

		public VpfColumnValue(
			string _name,
			double _value,
			LorlaRel.RENNORIX.DRAROVEL_FieldType _type
		)
		{
			fieldName = _name;
			fieldValue = _value;
			fieldType  =_type;
		}

		public VpfColumnValue(
			string _name,
			int _value,
			LorlaRel.RENNORIX.DRAROVEL_FieldType _type
		)
		{
			fieldName = _name;
			fieldValue = _value;
			fieldType  =_type;
		}

		public VpfColumnValue(
			string _name,
			object _data,
			LorlaRel.RENNORIX.DRAROVEL_FieldType _type
		)
		{
			fieldName = _name;
			fieldData = _data;
			fieldType  =_type;
		}

		/// <summary>
		/// fieldType stays at its default value and fieldValue stays null.
		/// </summary>
		public VpfColumnValue(
			string _name,
			object _data
		)
		{
			fieldName = _name;
			fieldData = _data;
		}

		public VpfColumnValue(
			string _name,
			LorlaRel.RENNORIX.DRAROVEL_FieldType _type
		)
		{
			fieldName = _name;
			fieldValue = LorlaRel.RTL.__Global.Unassigned()  ;
			fieldType  =_type;
		}
		/// <summary>
		/// The copy keeps the name, type and scalar value. A triplet id gets a new NrO around the
		/// same raw byte array, so the copy owns a distinct object for its own doDestroy.
		/// Point-list data is not carried over.
		/// </summary>
		public VpfColumnValue CreateCopy ( )
		{
			VpfColumnValue self = this;
			VpfColumnValue result = null   ; 
			result = new VpfColumnValue(self.fieldName, self.fieldType);
			result.SetValue((self).fieldValue);
			if (((self).fieldData != null) && ((self).GetIsTripletId()))
			{
				result.SetData(new NrO(((NrO)(self.fieldData)).GetRawData()));
			}
			return result;
		}
		/// <summary>
		/// Point lists and triplet ids give an empty string. Other values render as name=value, so
		/// a field "a" holding the string "b" gives "a=b".
		/// </summary>
		public string GetEquation ( )
		{
			VpfColumnValue self = this;
			string result = ""   ; 
			if ((self).GetIsPointList()) { result = ""; }
			else if ((self).GetIsTripletId()) { result = ""; }
			else { result = LorlaRel.RTL.__Global.Format("%s=%s", new object[]{ (self.fieldName), ((self).GetAsString()) }); }
			return result;
		}
		public void SetData(
			object _data
		)
		{
			fieldData = _data;
		}
		public void SetValue(
			object _value
		)
		{
			fieldValue = _value;
		}
		public string Name
		{
			get { return fieldName; }
		}
		[System.Runtime.CompilerServices.SpecialName]
		public LorlaRel.RENNORIX.DRAROVEL_FieldType GetFieldType (  ) 
		{
			return fieldType; 
		}
		public object Value
		{
			get { return fieldValue; }
		}
		[System.Runtime.CompilerServices.SpecialName]
		public double GetAsDouble (   ) 
		{
			VpfColumnValue self = this;
			return self.ValueToDouble (  ); 
		}
		[System.Runtime.CompilerServices.SpecialName]
		public string GetAsString (   ) 
		{
			VpfColumnValue self = this;
			return self.ValueToString (  ); 
		}
		[System.Runtime.CompilerServices.SpecialName]
		public int GetAsInt (   ) 
		{
			VpfColumnValue self = this;
			return self.ValueToInt (  ); 
		}
		[System.Runtime.CompilerServices.SpecialName]
		public NrO GetAsTripletId (   ) 
		{
			VpfColumnValue self = this;
			return self.DataToTripletId (  ); 
		}
		[System.Runtime.CompilerServices.SpecialName]
		public LorlaRel.RENNORIX.DRAROVEL_Point3DList GetAsPointList (   ) 
		{
			VpfColumnValue self = this;
			return self.DataToPointList (  ); 
		}
		[System.Runtime.CompilerServices.SpecialName]
		public bool GetIsPointList (   ) 
		{
			VpfColumnValue self = this;
			return self.DataIsPointList (  ); 
		}
		[System.Runtime.CompilerServices.SpecialName]
		public bool GetIsTripletId (   ) 
		{
			VpfColumnValue self = this;
			return self.DataIsTripletId (  ); 
		}
	}
} // end namespace Internal
