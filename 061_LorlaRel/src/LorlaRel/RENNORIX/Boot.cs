/*
 * Reads and writes binary geometry data through numbered cursors. DRAROVEL_FileSHP decodes each
 * record header into a type and dimension, loads the record body into a reusable buffer for that
 * cursor, and writes record headers and geometry blocks. DRAROVEL_FileSHX reads and writes fixed
 * 8-byte index entries, counted from the stream position after the header.
 * DRAROVEL_FileTAB_MAPInternal reads a header at fixed offsets into public fields and derives a
 * bounding extent from it. For the cursor classes, CursorOpen must run before ReadRecord on a
 * cursor, because it allocates the slot and reads the header. Each class has a singleton MetaClass
 * that reports its type and, in the concrete classes, builds new instances.
 */
namespace LorlaRel.RENNORIX
{
	using System ;
	public class DRAROVEL_FileSHP : DRAROVEL_FileSHPInternal {
		/// <summary>
		/// Holds the state for one cursor: whether the cursor is open, the last decoded record, and
		/// a byte buffer that is reused between records. curBufSize is the buffer's length, tracked
		/// separately so it only grows.
		/// </summary>
		public struct T_cursorStateSHP {
			public bool curInUse ;
			public DRAROVEL_RecordSHP curRec ;
			public byte[] curBuf ;
			public int curBufSize ;
		}
		/// <summary>
		/// Indexed by cursor number and grown on demand by CursorOpen. All cursors share this
		/// instance's single stream position.
		/// </summary>
		internal T_cursorStateSHP[] cursorStates ;
		/// <summary>
		/// Grows the array so that index _cursor exists, marks the slot open and reads the header.
		/// A slot that already exists keeps its earlier buffer. Example: with a null array,
		/// CursorOpen(2) creates three default slots and marks only slot 2 in use.
		/// </summary>
		public override void CursorOpen ( int _cursor ) {
			DRAROVEL_FileSHP self = this ;
			int cursor = _cursor ;
			T_cursorStateSHP[] states = cursorStates ;
			int count ;
			if ( states != null ) {
				count = ((System.Array)states).Length ;
			}
			else
			{
				count = 0 ;
			}
			if ( cursor >= count )
			{
				int newLength = _cursor + 1 ;
				// Array.Resize on a null array allocates a new one. Added slots start with
				// curInUse false and a null buffer.
				System.Array.Resize<T_cursorStateSHP > ( ref cursorStates , newLength ) ;
			}
			cursorStates [ _cursor ].curInUse = true ;
			self.ReadHeader ( _cursor ) ;
		}
		/// <summary>
		/// Marks the slot closed, then trims closed slots from the end of the array until it
		/// reaches an open one. Example: states [open, closed, open]; closing 2 leaves length 1.
		/// Closing a middle slot does not change the length. If every slot is closed, the array
		/// ends with length 0, not null.
		/// </summary>
		public override void CursorClose ( int _cursor ) {
			cursorStates [ _cursor ].curInUse = false ;
			int i ;
			int stop = 0 ;
			i = cursorStates.Length - 1 ;
			if ( i >= stop ) {
				// stop becomes -1, so the loop can reach index 0 and end after it.
				stop -- ;
				do {
					if ( ! cursorStates [ i ].curInUse ) {
						System.Array.Resize<T_cursorStateSHP > ( ref cursorStates , i ) ;
					}
					else
					{
						break ;
					}
					i -- ;
				} while ( i != stop ) ;
			}
		}
	    /// <summary>
	    /// _cursor is not used; the header read is the same for every cursor.
	    /// </summary>
	    public void ReadHeader ( int _cursor )
		{
			base.ReadHeader ( ) ;
		}
		/// <summary>
		/// Reads from the current stream position and does not seek, so the caller must place the
		/// stream at a record start. The record header is two big-endian integers and one
		/// little-endian integer; the body is then loaded by ReadOffset. The returned struct is the
		/// cursor's curRec, whose Contents object is reused on later reads.
		/// </summary>
		public void ReadRecord ( ref DRAROVEL_RecordSHP _result , int _cursor ) {
			DRAROVEL_FileSHP self = this ;

			cursorStates[ _cursor ].curRec.RecordNumber = self.readIntegerBE( ) ;
			cursorStates[ _cursor ].curRec.ContentLength = self.readIntegerBE( ) ;
			cursorStates[ _cursor ].curRec.ShapeTypeEx = self.readIntegerLE( ) ;

			int size ;
			// Maps the numeric type code to a shape and dimension pair. For example, 13 gives Arc
			// with XYZM and 25 gives Polygon with XYM. Code 0 and any unlisted code both give
			// Unknown/Unknown.
			switch ( cursorStates[ _cursor ].curRec.ShapeTypeEx )
			{
				case 0: {
					cursorStates[ _cursor ].curRec.ShapeType = DRAROVEL_ShapeType.Unknown ;
					cursorStates[ _cursor ].curRec.Dimension = DRAROVEL_DimensionType.Unknown ;
					break ;
				}
				case 1: {
					cursorStates[ _cursor ].curRec.ShapeType = DRAROVEL_ShapeType.Point ;
					cursorStates[ _cursor ].curRec.Dimension = DRAROVEL_DimensionType.XY ;
					break ;
				}
				case 8: {
					cursorStates[ _cursor ].curRec.ShapeType = DRAROVEL_ShapeType.MultiPoint ;
					cursorStates[ _cursor ].curRec.Dimension = DRAROVEL_DimensionType.XY ;
					break ;
				}
				case 3: {
					cursorStates[ _cursor ].curRec.ShapeType = DRAROVEL_ShapeType.Arc ;
					cursorStates[ _cursor ].curRec.Dimension = DRAROVEL_DimensionType.XY ;
					break ;
				}
				case 5: {
					cursorStates[ _cursor ].curRec.ShapeType = DRAROVEL_ShapeType.Polygon ;
					cursorStates[ _cursor ].curRec.Dimension = DRAROVEL_DimensionType.XY ;
					break ;
				}
				case 11: {
					cursorStates[ _cursor ].curRec.ShapeType = DRAROVEL_ShapeType.Point ;
					cursorStates[ _cursor ].curRec.Dimension = DRAROVEL_DimensionType.XYZM ;
					break ;
				}
				case 18: {
					cursorStates[ _cursor ].curRec.ShapeType = DRAROVEL_ShapeType.MultiPoint ;
					cursorStates[ _cursor ].curRec.Dimension = DRAROVEL_DimensionType.XYZM ;
					break ;
				}
				case 13: {
					cursorStates[ _cursor ].curRec.ShapeType = DRAROVEL_ShapeType.Arc ;
					cursorStates[ _cursor ].curRec.Dimension = DRAROVEL_DimensionType.XYZM ;
					break ;
				}
				case 15: {
					cursorStates[ _cursor ].curRec.ShapeType = DRAROVEL_ShapeType.Polygon ;
					cursorStates[ _cursor ].curRec.Dimension = DRAROVEL_DimensionType.XYZM ;
					break ;
				}
				case 21: {
					cursorStates[ _cursor ].curRec.ShapeType = DRAROVEL_ShapeType.Point ;
					cursorStates[ _cursor ].curRec.Dimension = DRAROVEL_DimensionType.XYM ;
					break ;
				}
				case 28: {
					cursorStates[ _cursor ].curRec.ShapeType = DRAROVEL_ShapeType.MultiPoint ;
					cursorStates[ _cursor ].curRec.Dimension = DRAROVEL_DimensionType.XYM ;
					break ;
				}
				case 23: {
					cursorStates[ _cursor ].curRec.ShapeType = DRAROVEL_ShapeType.Arc ;
					cursorStates[ _cursor ].curRec.Dimension = DRAROVEL_DimensionType.XYM ;
					break ;
				}
				case 25: {
					cursorStates[ _cursor ].curRec.ShapeType = DRAROVEL_ShapeType.Polygon ;
					cursorStates[ _cursor ].curRec.Dimension = DRAROVEL_DimensionType.XYM ;
					break ;
				}
				case 31: {
					cursorStates[ _cursor ].curRec.ShapeType = DRAROVEL_ShapeType.MultiPatch ;
					cursorStates[ _cursor ].curRec.Dimension = DRAROVEL_DimensionType.XYZM ;
					break ;
				}
				default: {
					cursorStates[ _cursor ].curRec.ShapeType = DRAROVEL_ShapeType.Unknown ;
					cursorStates[ _cursor ].curRec.Dimension = DRAROVEL_DimensionType.Unknown ;
					break ;
				}
			}

			// Must come after ContentLength is stored above, because ReadOffset derives the byte
			// count from it. It may also replace curBuf.
			size = self.ReadOffset( _cursor ) ;

			// The first record on a cursor wraps the buffer in a new DRAROVEL_Bytes. Later records
			// re-point the same object with Recreate, passing the actual size.
			if ( cursorStates[ _cursor ].curRec.Contents == null )
				cursorStates[ _cursor ].curRec.Contents = new DRAROVEL_Bytes( cursorStates[ _cursor ].curBuf, 0 ) ;
			else
				cursorStates[ _cursor ].curRec.Contents.Recreate( cursorStates[ _cursor ].curBuf, 0, size ) ;

			_result = cursorStates[ _cursor ].curRec ;

			return ;
		}
		/// <summary>
		/// Writes only the three header integers, in the same byte orders that ReadRecord reads.
		/// The geometry body is written separately, for example by WriteGeometry.
		/// </summary>
		public void WriteRecord ( DRAROVEL_RecordSHP _value ) {
			DRAROVEL_FileSHP self = this ;

			self.writeIntegerBE( (int)_value.RecordNumber ) ;
			self.writeIntegerBE( _value.ContentLength ) ;
			self.writeIntegerLE( self.ShapeTypeToInt( _value.ShapeType, _value.Dimension ) ) ;
		}
		/// <summary>
		/// Turns the record's ContentLength into a byte count, ensures the cursor buffer can hold
		/// it, and reads that many bytes. It returns the count read, or 0. Example: ContentLength
		/// 10 gives 10*2-4 = 16 bytes.
		/// </summary>
		public int ReadOffset ( int _cursor ) {
			DRAROVEL_FileSHP self = this ;

			int size ;

			// A negative ContentLength is treated as an empty body. ContentLength 0 gives -4,
			// which fails the range check below.
			if ( cursorStates[ _cursor ].curRec.ContentLength >= 0 )
				size = cursorStates[ _cursor ].curRec.ContentLength * 2 - 4 ;
			else
				size = 0 ;

			// Accepts sizes from 0 up to 134217728 exclusive. Anything else clears the buffer and
			// throws the bad-format exception.
			if ( ( size >= 0 ) && ( size < 134217728 ) ) {
				if ( size > cursorStates[ _cursor ].curBufSize ) {
					// Grows in whole 65536-byte steps above the need. Example: size 16 gives
					// (0+1)*65536 = 65536, and size 70000 gives 131072. The buffer never shrinks
					// here.
					cursorStates[ _cursor ].curBufSize = ( size / 65536 + 1 ) * 65536 ;
					System.Array.Resize<byte>( ref cursorStates[ _cursor ].curBuf, cursorStates[ _cursor ].curBufSize ) ;
				}
			}
			else
			{
				cursorStates[ _cursor ].curBufSize = 0 ;
				cursorStates[ _cursor ].curBuf = null ;

				// Bad file format
				throw new EGIS_Exception( __Global._rsrc( __Global.GIS_RS_ERR_FILEBADFORMAT ), Path, 65536 ) ;

			}

			if ( size > 0 ) {
				self.Read( cursorStates[ _cursor ].curBuf, size ) ;
				return size ;
			}
			else
				return 0 ;
		}
		/// <summary>
		/// Writes the geometry body in this order: the parts buffer, part types (MultiPatch only),
		/// points, then an optional Z block, then an optional M block. MultiPatch always gets both
		/// Z and M blocks, whatever its Dimension. A Point writes one value per block; other shapes
		/// write min, max and the per-point array.
		/// </summary>
		public void WriteGeometry ( DRAROVEL_Shape _shp ) {
			DRAROVEL_FileSHP self = this ;
			double val ;
			bool hasZ ;
			bool hasM ;

			self.WriteBuffer( _shp.Parts, _shp.PartsSize ) ;

			if ( _shp.ShapeType == DRAROVEL_ShapeType.MultiPatch )
				self.WriteBuffer( _shp.PartTypes, _shp.PartTypesSize ) ;

			self.WriteBuffer( _shp.Points, _shp.PointsSize ) ;

			switch ( _shp.Dimension )
			{
				case DRAROVEL_DimensionType.XYZ      :
				case DRAROVEL_DimensionType.XYZM     :
					hasZ = true ;
					break ;
				default :
					hasZ = false ;
					break ;
			}

			// Z is written for XYZ and XYZM dimensions, and always for MultiPatch.
			if ( hasZ || ( _shp.ShapeType == DRAROVEL_ShapeType.MultiPatch ) )
			{
				// A point writes only its own Z, taken from part 0 and point 0, with no min/max
				// pair.
				if ( _shp.ShapeType == DRAROVEL_ShapeType.Point )
				{
					val = _shp.GetPoint3D( 0, 0 ).Z ;
					self.WriteDouble( val ) ;
				}
				else
				{
					val = _shp.PointsZMin ;
					self.WriteDouble( val ) ;

					val = _shp.PointsZMax ;
					self.WriteDouble( val ) ;

					self.WriteBuffer( _shp.PointsZ, _shp.PointsZSize ) ;
				}
			}

			switch ( _shp.Dimension )
			{
				case DRAROVEL_DimensionType.XYM      :
				case DRAROVEL_DimensionType.XYZM     :
					hasM = true ;
					break ;
				default :
					hasM = false ;
					break ;
			}

			// When M is absent but Z was written, the else branch below writes zero placeholders
			// of the same layout, so XYZ output still carries an M block.
			if ( hasM || ( _shp.ShapeType == DRAROVEL_ShapeType.MultiPatch ) )
			{
				if ( _shp.ShapeType == DRAROVEL_ShapeType.Point )
				{
					val = _shp.GetPoint3D( 0, 0 ).M ;
					self.WriteDouble( val ) ;
				}
				else
				{
					val = _shp.PointsMMin ;
					self.WriteDouble( val ) ;

					val = _shp.PointsMMax ;
					self.WriteDouble( val ) ;

					self.WriteBuffer( _shp.PointsM, _shp.PointsMSize ) ;
				}
			}
			else
			if ( hasZ )
			{
				if ( _shp.ShapeType == DRAROVEL_ShapeType.Point )
				{
					val = 0 ;
					self.WriteDouble( val ) ;
				}
				else
				{
					val = 0 ;
					self.WriteDouble( val ) ;
					val = 0 ;
					self.WriteDouble( val ) ;

					// The number of zero bytes equals PointsZSize, matching the length of the Z
					// buffer written above.
					WriteZeros( _shp.PointsZSize ) ;
				}
			}
		}
		/// <summary>
		/// Shrinks each cursor buffer to zero length before the base class tears down the stream.
		/// With no cursors ever opened, the loop does nothing.
		/// </summary>
		protected internal override void doDestroy ( ) {
			T_cursorStateSHP[] states = cursorStates ;
			int count ;
			if ( states != null ) {
				count = ((System.Array)states).Length ;
			}
			else
			{
				count = 0 ;
			}
			for ( int i = 0 , last = count - 1 ; i <= last ; i ++ ) {
				System.Array.Resize<byte>( ref cursorStates [ i ].curBuf, 0 ) ;
			}

			base.doDestroy( ) ;
		}
		public class MetaClass : DRAROVEL_FileSHPInternal.MetaClass
		{
			public static readonly MetaClass Instance ;
			static MetaClass()
			{
				Instance = new MetaClass() ;
			}

			protected internal MetaClass()
				: base()
			{}

			public override System.Type ActualType()
			{
				return typeof( DRAROVEL_FileSHP );
			}

			public override object @new( string _path, DRAROVEL_StreamMode _mode, DRAROVEL_ReadWriteEvent _onread, DRAROVEL_ReadWriteEvent _onwrite)
			{
				return new LorlaRel.RENNORIX.DRAROVEL_FileSHP(_path, _mode, _onread, _onwrite);
			}

		}

		public override DRAROVEL_FileSHPInternal.MetaClass GetMetaClass()
		{
			return MetaClass.Instance;
		}

		public DRAROVEL_FileSHP( System.String _path, DRAROVEL_StreamMode _mode, DRAROVEL_ReadWriteEvent _onread, DRAROVEL_ReadWriteEvent _onwrite )
			: base( _path, _mode, _onread, _onwrite )
		{}
		/// <summary>
		/// Writes _count zero bytes from a fresh buffer allocated on each call. A count of zero or
		/// less writes nothing.
		/// </summary>
		internal void WriteZeros ( int _count ) {
			DRAROVEL_FileSHP self = this ;
			byte[] buf = null ;
			
			if ( _count > 0 ) {
				// Resizing from null allocates a new zero-filled array, so the loop below only
				// restates those zeros.
				System.Array.Resize<byte>( ref buf, _count ) ;
				for ( int i = 0 , last = _count - 1 ; i <= last ; i ++ ) {
					buf [ i ] = 0 ;
				}
				self.WriteBuffer( buf, _count ) ;
				buf = null ;
			}
		}
	}

	public class DRAROVEL_FileSHX : DRAROVEL_FileSHPInternal {

		/// <summary>
		/// Holds the state for one cursor over the index: whether it is open, the last entry
		/// decoded, and curPos, the stream position where entries begin.
		/// </summary>
		public struct T_cursorStateSHX {
			public bool curInUse ;
			public DRAROVEL_RecordSHX curRec ;
			public long curPos ;
		}
		internal T_cursorStateSHX[] cursorStates ;
		/// <summary>
		/// Same slot growth and header read as the SHP CursorOpen, applied to the index state
		/// array.
		/// </summary>
		public override void CursorOpen ( int _cursor ) {
			DRAROVEL_FileSHX self = this ;
			int cursor = _cursor ;
			T_cursorStateSHX[] states = cursorStates ;
			int count ;
			if ( states != null ) {
				count = ((System.Array)states).Length ;
			}
			else
			{
				count = 0 ;
			}
			if ( cursor >= count )
			{
				int newLength = _cursor + 1 ;
				System.Array.Resize<T_cursorStateSHX > ( ref cursorStates , newLength ) ;
			}
			cursorStates [ _cursor ].curInUse = true ;
			self.ReadHeader ( _cursor ) ;
		}
		/// <summary>
		/// Trims closed slots from the end of the array, in the same way as the SHP CursorClose.
		/// </summary>
		public override void CursorClose ( int _cursor ) {
			cursorStates [ _cursor ].curInUse = false ;
			int i ;
			int stop = 0 ;
			i = cursorStates.Length - 1 ;
			if ( i >= stop ) {
				stop -- ;
				do {
					if ( ! cursorStates [ i ].curInUse ) {
						System.Array.Resize<T_cursorStateSHX > ( ref cursorStates , i ) ;
					}
					else
					{
						break ;
					}
					i -- ;
				} while ( i != stop ) ;
			}
		}
		/// <summary>
		/// Set by ReadHeader. The last cursor to read a header determines the value.
		/// </summary>
		internal int recordsCount ;
	    public void ReadHeader ( int _cursor )
		{
			DRAROVEL_FileSHX self = this ;
			base.ReadHeader ( ) ;

			// The position just after the base header is taken as the start of the fixed-size
			// entry table.
			cursorStates[ _cursor ].curPos = Position ;

			// Each entry is 8 bytes. Example: Size 180 with curPos 100 gives 10 entries; a
			// trailing partial entry is dropped by integer division.
			recordsCount = (int)( ( self.Size - cursorStates[ _cursor ].curPos ) / 8 ) ;
		}
		/// <summary>
		/// _uid is 1-based: it seeks straight to the entry and reads its two big-endian integers.
		/// Example: curPos 100 and _uid 3 seek to 116. A _uid of 0 seeks 8 bytes before the table.
		/// </summary>
		public DRAROVEL_RecordSHX ReadRecord ( long _uid , int _cursor ) {
			DRAROVEL_FileSHX self = this ;
			Position = cursorStates[ _cursor ].curPos + ( _uid - 1 ) * 8;

			// The stored offset is multiplied by 2 here and halved in WriteRecord.
			cursorStates[ _cursor ].curRec.Offset = self.readIntegerBE( ) * 2 ;
			cursorStates[ _cursor ].curRec.ContentLength = self.readIntegerBE( ) ;

			return cursorStates[ _cursor ].curRec ;
		}
		public void WriteRecord ( int _offset , DRAROVEL_RecordSHP _value ) {
			DRAROVEL_FileSHX self = this ;
			// Integer division drops the low bit, so only even offsets return unchanged through
			// ReadRecord.
			self.writeIntegerBE( _offset / 2 ) ;
			self.writeIntegerBE( _value.ContentLength ) ;
		}
		/// <summary>
		///   [Read-only] Records count.</summary>
		public int RecordsCount
		{
			get
			{
				return recordsCount ;
			}
		}
		public class MetaClass : DRAROVEL_FileSHPInternal.MetaClass
		{
			public static readonly MetaClass Instance ;
			static MetaClass()
			{
				Instance = new MetaClass() ;
			}

			protected internal MetaClass()
				: base()
			{}

			public override System.Type ActualType()
			{
				return typeof( DRAROVEL_FileSHX );
			}

			public override object @new( string _path, DRAROVEL_StreamMode _mode, DRAROVEL_ReadWriteEvent _onread, DRAROVEL_ReadWriteEvent _onwrite)
			{
				return new LorlaRel.RENNORIX.DRAROVEL_FileSHX(_path, _mode, _onread, _onwrite);
			}

		}

		public override DRAROVEL_FileSHPInternal.MetaClass GetMetaClass()
		{
			return MetaClass.Instance;
		}

		public DRAROVEL_FileSHX( System.String _path, DRAROVEL_StreamMode _mode, DRAROVEL_ReadWriteEvent _onread, DRAROVEL_ReadWriteEvent _onwrite )
			: base( _path, _mode, _onread, _onwrite )
		{}
	}

	/// <summary>
	///   Defines reading as well as writing capabilities
	///    of the MapInfo file format's 'map' file.
	/// </summary>
	public abstract class DRAROVEL_FileTAB_MAPInternal : DRAROVEL_BufferedFileStream {
		/// <summary>
		///   Opens the 'map' file _path: created for writing when _write, else for reading.
		/// </summary>
		public DRAROVEL_FileTAB_MAPInternal( String _path, bool _write )
			: base( _path, _write ? DRAROVEL_StreamMode.Create : DRAROVEL_StreamMode.Read )
		{
		}

		/// <summary>
		/// Filled by ReadHeader from fixed byte positions. ProjParams and DatumParams are written
		/// by index and must already hold at least 6 and 5 elements.
		/// </summary>
		public ushort VersionNumber ;
		public ushort BlockSize ;
		public double Coord2DistUnits ;
		public int XMin ;
		public int YMin ;
		public int XMax ;
		public int YMax ;
		public uint FirstIndexBlock ;
		public uint FirstGarbageBlock ;
		public uint FirstToolBlock ;
		public uint NumPointObjects ;
		public uint NumLineObjects ;
		public uint NumRegionObjects ;
		public uint NumTextObjects ;
		public uint MaxCoordBufSize ;
		public byte DistUnitsCode ;
		public byte MaxSpIndexDepth ;
		public byte CoordPrecision ;
		public byte CoordOriginQuadrant ;
		public byte ReflectXAxisCoord ;
		public byte MaxObjLenArrayId ;
		public byte NumPenDefs ;
		public byte NumBrushDefs ;
		public byte NumSymbolDefs ;
		public byte NmFontDefs ;
		public ushort NumMapToolBlocks ;
		public DRAROVEL_TABPenDef[] TabPenDef ;
		public DRAROVEL_TABBrushDef[] TabBrushDef ;
		public DRAROVEL_TABSymbolDef[] TabSymbolDef ;
		public DRAROVEL_TABFontDef[] TabFontDef ;
		public byte ProjId ;
		public ushort DatumId ;
		public byte EllipsoidId ;
		public byte UnitsId ;
		public double XScale ;
		public double YScale ;
		public double XDispl ;
		public double YDispl ;
		public double[] ProjParams ;
		public double DatumShiftX ;
		public double DatumShiftY ;
		public double DatumShiftZ ;
		public double[] DatumParams ;
		/// <summary>
		/// Derived in ReadHeader from the integer bounds, scale, displacement and origin quadrant.
		/// It is set to GisNoWorld when those values are all zero.
		/// </summary>
		internal DRAROVEL_Extent extent ;
		/// <summary>
		///   [Read-only] Bounding box of all shapes in the file.</summary>
		public DRAROVEL_Extent Extent
		{
			get
			{
				return extent ;
			}
		}

		/// <summary>
		///   Read all tool definitions from the MAP file.
		///  </summary>
		public abstract void ReadAllToolDefs () ;

		/// <summary>
		///   Reads necessary view information from the MAP file.
		/// </summary>
		public virtual void ReadHeader () {
			// The header is read in groups, and each group starts with a seek to an absolute
			// position. The last reads depend on earlier fields: VersionNumber, CoordPrecision,
			// CoordOriginQuadrant and the tool block fields.
			DRAROVEL_FileTAB_MAPInternal self = this ;

			Position = 260 ;
			self.ReadWord( ref this.VersionNumber, 2 ) ;
			self.ReadWord( ref this.BlockSize, 2 ) ;
			self.ReadDouble( ref this.Coord2DistUnits, 8 ) ;
			self.ReadInteger( ref this.XMin, 4 ) ;
			self.ReadInteger( ref this.YMin, 4 ) ;
			self.ReadInteger( ref this.XMax, 4 ) ;
			self.ReadInteger( ref this.YMax, 4 ) ;

			Position = 304 ;
			self.ReadCardinal( ref this.FirstIndexBlock, 4 ) ;
			self.ReadCardinal( ref this.FirstGarbageBlock, 4 ) ;
			self.ReadCardinal( ref this.FirstToolBlock, 4 ) ;
			self.ReadCardinal( ref this.NumPointObjects, 4 ) ;
			self.ReadCardinal( ref this.NumLineObjects, 4 ) ;
			self.ReadCardinal( ref this.NumRegionObjects, 4 ) ;
			self.ReadCardinal( ref this.NumTextObjects, 4 ) ;
			self.ReadCardinal( ref this.MaxCoordBufSize, 4 ) ;

			Position = 350 ;
			self.ReadByte( ref this.DistUnitsCode, 1 ) ;
			self.ReadByte( ref this.MaxSpIndexDepth, 1 ) ;
			self.ReadByte( ref this.CoordPrecision, 1 ) ;
			self.ReadByte( ref this.CoordOriginQuadrant, 1 ) ;
			self.ReadByte( ref this.ReflectXAxisCoord, 1 ) ;
			self.ReadByte( ref this.MaxObjLenArrayId, 1 ) ;
			self.ReadByte( ref this.NumPenDefs, 1 ) ;
			self.ReadByte( ref this.NumBrushDefs, 1 ) ;
			self.ReadByte( ref this.NumSymbolDefs, 1 ) ;
			self.ReadByte( ref this.NmFontDefs, 1 ) ;
			self.ReadWord( ref this.NumMapToolBlocks, 2  ) ;

			// DatumId is read only from version 500 on. Older versions get 0, and their next group
			// starts at the following absolute seek in either case.
			if ( this.VersionNumber >= 500 ) {
				self.ReadWord( ref this.DatumId, 2 ) ;
			}
			else
			{
				this.DatumId = 0 ;
			}

			Position = 365 ;
			self.ReadByte( ref this.ProjId, 1 ) ;
			self.ReadByte( ref this.EllipsoidId, 1 ) ;
			self.ReadByte( ref this.UnitsId, 1 ) ;
			self.ReadDouble( ref this.XScale, 8 ) ;
			self.ReadDouble( ref this.YScale, 8 ) ;
			self.ReadDouble( ref this.XDispl, 8 ) ;
			self.ReadDouble( ref this.YDispl, 8 ) ;

			// For version 100 or lower, the scales read from the file are replaced by 10 raised to
			// CoordPrecision, and the displacements by zero. Example: CoordPrecision 3 gives a
			// scale of 1000.
			if ( this.VersionNumber <= 100 ) {
				this.XScale = LorlaRel.RTL.__Global.Power( 10, this.CoordPrecision ) ;
				this.YScale = this.XScale ;
				this.XDispl = 0 ;
				this.YDispl = 0 ;
			}

			for ( int i = 0 , last = 5 ; i <= last ; i ++ ) {
				self.ReadDouble( ref this.ProjParams [ i ], 8 ) ;
			}

			self.ReadDouble( ref this.DatumShiftX, 8 ) ;
			self.ReadDouble( ref this.DatumShiftY, 8 ) ;
			self.ReadDouble( ref this.DatumShiftZ, 8 ) ;
			// All five values are always read, so the stream advances 40 bytes even when version
			// 200 or lower zeroes them afterwards.
			for ( int i = 0 , last = 4 ; i <= last ; i ++ ) {
				self.ReadDouble( ref this.DatumParams [ i ], 8 ) ;

				if (this.VersionNumber <= 200)
					// earlier version did not have unused 5-th parameter
					this.DatumParams[i] = 0;

			}


			// Origin quadrants 0, 2 and 3 negate X. Example: XMin 1000, XMax 3000, XDispl 0,
			// XScale 1000 gives -1 and -3, and the swap below makes the range -3 to -1. Quadrant 1
			// would give 1 to 3.
			if ( ( this.CoordOriginQuadrant == 2 ) ||
				 ( this.CoordOriginQuadrant == 3 ) ||
				 ( this.CoordOriginQuadrant == 0 )
				) {
				extent.XMin = - ( XMin + XDispl ) / XScale ;
				extent.XMax = - ( XMax + XDispl ) / XScale ;
			} 
			else {
				extent.XMin = ( XMin - XDispl ) / XScale ;
				extent.XMax = ( XMax - XDispl ) / XScale ;
			}
			
			// Negation can reverse the order of the bounds, so they are swapped to keep XMin no
			// greater than XMax.
			if ( extent.XMax < extent.XMin ) {
				double tmp = extent.XMax ;
				extent.XMax = extent.XMin ;
				extent.XMin = tmp ;
			}

			// Origin quadrants 0, 3 and 4 negate Y, followed by the same ordering swap.
			if ( ( this.CoordOriginQuadrant == 3 ) ||
				 ( this.CoordOriginQuadrant == 4 ) ||
				 ( this.CoordOriginQuadrant == 0 )
				) {
				extent.YMin = - ( YMin + YDispl ) / YScale ;
				extent.YMax = - ( YMax + YDispl ) / YScale ;
			} 
			else {
				extent.YMin = ( YMin - YDispl ) / YScale ;
				extent.YMax = ( YMax - YDispl ) / YScale ;
			}

			if ( extent.YMax < extent.YMin ) {
				double tmp = extent.YMax ;
				extent.YMax = extent.YMin ;
				extent.YMin = tmp ;
			}

			// All six raw values being zero marks an empty header, and the computed extent is
			// replaced.
			if ( ( XDispl == 0 ) && ( XMin == 0 ) && ( XMax == 0 ) &&
				 ( YDispl == 0 ) && ( YMin == 0 ) && ( YMax == 0 ) ) {
				extent = __Global.GisNoWorld() ;
			}

			// Both calls seek to the tool blocks and restore the position afterwards, so reading
			// the header leaves the stream where the last header group ended.
			self.ReadPenDef() ;
			self.ReadBrushDef() ;
		}

		/// <summary>
		///   Reads all style definition related to the line layer
		///   (called "pen").
		/// </summary>
		public void ReadPenDef () {
			// With no tool blocks, nothing is read. Otherwise ReadAllToolDefs starts 8 bytes past
			// FirstToolBlock, and the finally block restores the caller's position even when it
			// throws. ReadBrushDef has the same body, so ReadHeader calls ReadAllToolDefs twice
			// when tool blocks exist.
			if ( NumMapToolBlocks > 0 ) {
				long oldPos = Position ;

				try {
					Position = (long)( FirstToolBlock + 8 ) ;
					ReadAllToolDefs() ;
				}
				finally {
					Position = oldPos ;
				}
			}
		}

		/// <summary>
		///   Reads all style definition related to the layers
		///   having both line as well as interior styles
		///   (called "brush").
		/// </summary>
		public void ReadBrushDef () {
			if ( NumMapToolBlocks > 0 ) {
				long oldPos = Position ;

				try {
					Position = (long)( FirstToolBlock + 8 ) ;
					ReadAllToolDefs() ;
				}
				finally {
					Position = oldPos ;
				}
			}
		}

		protected internal override void doDestroy ( ) {
			base.doDestroy( ) ;
		}
		public class MetaClass
		{
			public static readonly MetaClass Instance ;
			static MetaClass()
			{
				Instance = new MetaClass() ;
			}

			public virtual System.Type ActualType()
			{
				return typeof( DRAROVEL_FileTAB_MAPInternal );
			}
			protected internal MetaClass()
				: base()
			{}
			public static implicit operator System.Type(MetaClass aInst)
			{
				return aInst.ActualType();
			}

			public virtual object @new( string _path, bool _write )
			{
				throw new System.Exception("abstract method");
			}

		}

		/// <summary>
		/// Derived classes can override this to return their own MetaClass singleton.
		/// </summary>
		public virtual MetaClass GetMetaClass()
		{
			return MetaClass.Instance;
		}
	}
}
