/*
 * Reads one VPF table file. The constructor opens a buffered read stream and parses the header
 * into FieldList. The header holds a length, a byte-order marker, two tokens, and field
 * definitions that end with ';'. If any column size is negative, the header step also builds an
 * index object from a companion file name. Records are then decoded from the current stream
 * position by ReadRecord, which dispatches on each field's type char. GoToRecord, ReadRecord,
 * HasNext and readToken's stepBack all move that one shared position. Every multi-byte read
 * reverses its bytes when m_bo is 'L', then decodes them as big-endian.
 */
namespace Internal {

	using System;
	using LorlaRel.RENNORIX;
	using LorlaRel.RTL;
	using Global = LorlaRel.RTL.__Global;

	/// <summary>
	///   VPF table file processor.
	/// </summary>
	internal class VPFTableReader : DRAROVEL_ObjectDisposable
	{
		/// <summary>
		/// Byte-order marker from the header. Only 'L' changes behaviour: it makes every numeric
		/// read reverse its bytes before decoding.
		/// </summary>
		private char m_bo ;
		private LorlaRel.RTL.TObjectList<object> FieldList ;
		private string Doc ;
		/// <summary>
		/// Header length taken from the first four bytes. Fixed-length records start at fHdrOffset
		/// + 4.
		/// </summary>
		private int fHdrOffset ;
		private LorlaRel.RENNORIX.DRAROVEL_Stream FJoin ;
		private string lic ;
		private string fFilename ;
		/// <summary>
		/// Record index. It is only created when recordLength is negative, and it is only used by
		/// GoToRecord in that case.
		/// </summary>
		private prs idx ;
		/// <summary>
		/// Scratch buffers reused by readFloat32 (f4) and readInt32 (f8), both sized 4. They are
		/// allocated after readHeader, so header parsing must not call those two readers.
		/// </summary>
		private byte[] f4 ;
		private byte[] f8 ;

		internal void readHeader(
							)
		{
			VPFTableReader self1 ;
			byte[] ltag;
			char ch1 ;

			self1 = this ;
			ltag = null ;

			// The length bytes are read before the byte order is known, so any reversal is applied
			// to them afterwards.
			System.Array.Resize<byte>( ref ltag, 4 ) ;
			// get header length
			FJoin.ReadBytesCnt( ltag, 4 ) ;

			// get endianess
			m_bo = self1.readChar();
			ch1 = m_bo;
			// A ';' right after the length means no marker was written: the order is taken as 'L'
			// and ch1 already holds the separator. Otherwise the marker is followed by a char that
			// must be ';'. For example, "B;" keeps m_bo = 'B' and leaves the length unreversed.
			if (m_bo == ';')
				m_bo = 'L';
			else
				ch1 = self1.readChar();

			// get byteorder
			if( m_bo == 'L' )
				ltag = VPFUtils.ReverseBytes( ltag ) ;
			// get offset
			fHdrOffset = VPFUtils.BytesToInt32( ltag ) ;

			if( ch1 != ';' )
				throw new LorlaRel.RENNORIX.EGIS_Exception( "Header format does not fit VPF file definition.", "", 0 ) ;

			// Two ';'-terminated tokens follow the marker. A token that is exactly "-" is stored
			// as an empty string.
			Doc = self1.readToken( new string( ';', 1 ) ) ;
			lic = self1.readToken( new string( ';', 1 ) ) ;
			// readFieldDef returns null when it meets ';', which ends the field list. Each
			// definition must be followed by ':'. readToken steps back over that ':' so that the
			// check below can read it.
			for( Rr9 field1 = self1.readFieldDef(); field1 != null; field1 = self1.readFieldDef() )
			{
				FieldList.Add( field1 ) ;
				ch1 = self1.readChar();
				if( ch1 != ':' )
					throw new LorlaRel.RENNORIX.EGIS_Exception( "Header format does not fit VPF file definition.", "", 0 ) ;
			}

			// get indexes if fixed
			if( self1.recordLength() < 0 )
				idx = new WrR( self1.indexFileName(), m_bo ) ;
		}

		internal char readChar(
							)
		{
			byte tmpB = (byte)0;
			char result ;

			// One raw byte becomes one char, with no charset decoding.
			FJoin.ReadByte( ref tmpB, 1 ) ;
			result = (char)tmpB ;
			return result ;
		}

		internal double readFloat64(
							)
		{
			VPFTableReader self1 ;
			double result ;

			self1 = this ;

			// readBytes returns a fresh array that is already reversed for 'L', so the 8 bytes
			// decode as big-endian.
			result = VPFUtils.BytesToFloat64( self1.readBytes( 8 ) ) ;
			return result ;
		}

		internal double readFloat32(
							)
		{
			double result ;

			// The four bytes are swapped in place in the shared f4 buffer. A NaN result or any
			// decoding exception yields 0.
			FJoin.ReadBytesCnt( f4, 4 ) ;
			if( m_bo == 'L' )
			{
				byte temp;
				temp = f4[0];
				f4[0] = f4[3];
				f4[3] = temp;
				temp = f4[1];
				f4[1] = f4[2];
				f4[2] = temp;
			}

			try
			{
				result = (double)VPFUtils.BytesToFloat32(f4);

				if (Global.IsNan(result))
					result = 0;
			}
			catch (System.Exception)
			{
				result = 0;
			}
			return result ;
		}

		internal Rr9 readFieldDef(
							)
		{
			VPFTableReader self1 ;
			char n ;
			string nn ;
			char dd ;
			string cc ;
			int ss ;
			char tt ;
			string mtch ;
			string vmap;
			string imap;
			string jmap;
			Rr9 result = null ;

			self1 = this ;
			n = self1.readChar();
			if( n == ';' )
				return result ;

			// The name is the char already read plus everything up to '='. A one-char data type
			// follows, then ',' and a count up to ','. A count of '*' becomes -1. Then come a
			// key-type char, ',' and four tokens ended by ',' or ':'. For example,
			// "ID=I,1,P,-,-,-,-:" gives name "ID", type 'I', count 1, four empty tokens, and
			// leaves ':' unread.
			nn = new string( n, 1 ) + self1.readToken( new string( '=', 1 ) ) ;
			dd = self1.readChar() ;
			n  = self1.readChar();
			if( n != ',' )
				throw new LorlaRel.RENNORIX.EGIS_Exception( "Header format does not fit VPF file definition.", "", 0 ) ;
			cc = Global.Trim( self1.readToken( new string( ',', 1 ) ) ) ;
			if( cc == new string( '*', 1 ) )
				cc = "-1";
			ss = Global.StrToInt( cc ) ;
			tt = self1.readChar();
			n  = self1.readChar();
			if( n != ',' )
				throw new LorlaRel.RENNORIX.EGIS_Exception( "Header format does not fit VPF file definition.", "", 0 ) ;
			mtch = self1.readToken( ",:" ) ;
			vmap = self1.readToken( ",:" ) ;
			imap = self1.readToken( ",:" ) ;
			jmap = self1.readToken( ",:" ) ;
			result = new Rr9( nn, dd, ss, tt, mtch, vmap, imap, jmap ) ;

			return result ;
		}

		internal int readInt32(
							)
		{
			int result ;

			// This works like readFloat32 but uses f8 and decodes an Int32. Any decoding exception
			// yields 0.
			FJoin.ReadBytesCnt( f8, 4 ) ;
			if( m_bo == 'L' )
			{
				byte temp;
				temp = f8[ 0 ] ;
				f8[ 0 ] = f8[ 3 ] ;
				f8[ 3 ] = temp ;
				temp = f8[ 1 ] ;
				f8[ 1 ] = f8[ 2 ] ;
				f8[ 2 ] = temp ;
			}
			try
			{
				result = (int)VPFUtils.BytesToInt32(f8);

				if (Global.IsNan(result))
					result = 0;
			}
			catch (System.Exception)
			{
				result = 0;
			}

			return result ;
		}

		internal string readToken(
								string mtch
							)
		{
			VPFTableReader self1 ;
			System.Text.StringBuilder sb ;
			char c ;
			string result ;

			self1 = this ;
			sb = new System.Text.StringBuilder();
			try
			{
				c = self1.readChar() ;
				// An empty token is returned when the first char is already a terminator.
				if( Global.Pos( new string( c, 1 ), mtch ) >= 0 ) // end of tag
				{
					// A ':' is pushed back because it closes a whole field definition, which
					// readHeader checks separately.
					if( c == ':' )
						self1.stepBack( 1 );
					result = "";
				}
				else
				{
					// Chars accumulate until one of them appears in mtch.
					while( Global.Pos( new string( c, 1 ), mtch ) < 0 )
					{
						sb.Append( c );
						c = self1.readChar() ;
					}
					if( c == ':' )
						self1.stepBack( 1 );
					if( sb.ToString() == new string( '-', 1 ) )
						result = "";
					else
						result = sb.ToString() ;
				}
			}
			finally
			{
				object tmp = sb ;
				Global.FreeObject( ref tmp ) ;
				sb = (System.Text.StringBuilder)tmp ;
			}
			return result ;
		}

		internal byte[] readBytes(
							 int cnt
							)
		{
			byte[] lbt ;
			byte[] result ;

			lbt  = null ;

			// A new array of cnt bytes is allocated on every call, and the whole array is reversed
			// for 'L'.
			System.Array.Resize<byte>( ref lbt, cnt ) ;
			FJoin.ReadBytesCnt( lbt, cnt ) ;

			// reverse endian order
			if( m_bo == 'L' )
			{
				lbt = VPFUtils.ReverseBytes( lbt ) ;
			}

			result = lbt ;
			return result ;
		}

		internal UInt16 readUInt16(
							)
		{
			VPFTableReader self1 ;
			UInt16 result ;

			self1 = this ;

			result = VPFUtils.BytesToUInt16( self1.readBytes( 2 ) ) ;
			return result ;
		}

		internal zrJ readKey(
						   )
		{
			byte tmpB = (byte)0;
			int bcnt;
			byte[] temp  = null;
			zrJ result ;

			FJoin.ReadByte( ref tmpB, 1 ) ;
			// The first byte decides, through zrJ.RWEY, how many more bytes follow. They are read
			// into the buffer from offset 1, so the buffer holds the lead byte plus bcnt bytes.
			bcnt = zrJ.RWEY( tmpB ) ;

			// copy bit array
			System.Array.Resize<byte>( ref temp, bcnt + 1 ) ;
			temp[ 0 ] = tmpB ;
			if( bcnt > 0 )
				FJoin.ReadBytesCnt( ref temp, bcnt, 1 ) ;

			result = new zrJ( temp ) ;
			return result ;
		}

		internal brO readColumn(
							   string name,
							   char dtype,
							   int length
							  )
		{
			VPFTableReader self1 ;
			byte[] tmp  = null;
			int llen;
			brO result ;

			result = null;

			self1 = this ;
			switch (dtype)
			{
				case 'T': // Text [Char X n]
				case 'L': // Char [logical],
				case 'N': // Char [null-terminated],
				case 'M': // Long (4-byte binary) [member ID],
				case 'D': // Date
					// Text-like types read length times the per-char size. 'D' uses 20 bytes per
					// element, so 'T' with length 12 reads 12 bytes. The bounds check throws on a
					// negative or oversized count before any read.
					self1.checkAvailable( (long)length * VPFUtils.TypeLength( dtype ) ) ;
					llen = (int)length * VPFUtils.TypeLength( dtype ) ;

					System.Array.Resize<byte>( ref tmp, llen ) ;
					// A zero length reads nothing and yields a null String value. A type char not
					// listed in this switch returns null.
					if( llen > 0 )
					{
						FJoin.ReadBytesCnt( tmp, llen ) ;
						result = new brO( name, Global.VarToString( VPFUtils.BytesToValue( tmp, dtype ) ), LorlaRel.RENNORIX.DRAROVEL_FieldType.String ) ;
					}
					else
						result = new brO( name, Global.NullVar(), LorlaRel.RENNORIX.DRAROVEL_FieldType.String ) ;
					break;

				case 'F': // Float32
					result = new brO( name, self1.readFloat32(), LorlaRel.RENNORIX.DRAROVEL_FieldType.Float ) ;
					break;

				case 'R': // Float64
					result = new brO( name, self1.readFloat64(), LorlaRel.RENNORIX.DRAROVEL_FieldType.Float ) ;
					break;

				case 'S': // uInt16
					result = new brO( name, (int)self1.readUInt16(), LorlaRel.RENNORIX.DRAROVEL_FieldType.Number ) ;
					break;

				case 'I': // Int32 [Coord-Buffer ID]
					result = new brO( name, self1.readInt32(), LorlaRel.RENNORIX.DRAROVEL_FieldType.Number ) ;
					break;

				case 'X': // null
					result = new brO( name, Global.NullVar(), LorlaRel.RENNORIX.DRAROVEL_FieldType.String ) ;
					break;

				case 'K': // Map Foreign Key (unsupported)
					result = new brO( name, (object)self1.readKey() ) ;
					break;

				case 'C': // Complex128
					// For coordinate types, length is the point count. 'C' and 'Z' read 4-byte
					// floats, while 'B' and 'Y' read 8-byte floats, with 2 or 3 values per point.
					result = new brO( name, self1.readCoordinates( length, 2, false ) ) ;
					break;

				case 'B': // Complex256
					result = new brO( name, self1.readCoordinates( length, 2, true ) ) ;
					break;

				case 'Z': // Integer3
					result = new brO( name, self1.readCoordinates( length, 3, false ) ) ;
					break;

				case 'Y': // Real3
					result = new brO( name, self1.readCoordinates( length, 3, true ) ) ;
					break;
			}

			return result ;
		}

		internal brO readVarColumn(
						   string name,
						   char dtype
						  )
		{
			VPFTableReader self1 ;
			int llen;
			brO result ;

			self1 = this ;

			// Variable columns are preceded by a 4-byte element count, which then serves as the
			// length for readColumn.
			llen = self1.readInt32() ;
			result = self1.readColumn( name, dtype, llen ) ;

			return result ;
		}

		internal object readCoordinates(
							  int cnt,
							  int dim,
							  bool is64
							 )
		{
			VPFTableReader self1 ;
			int i;
			LorlaRel.RENNORIX.DRAROVEL_Point3DList p3dlist;
			LorlaRel.RENNORIX.DRAROVEL_Point3D p3d;
			object result ;

			p3d = default( LorlaRel.RENNORIX.DRAROVEL_Point3D ) ;

			self1 = this ;
			// The whole coordinate block is checked up front: for example, 10 points × 3 dims × 8
			// bytes = 240 bytes must remain. C# evaluates the arguments left to right, so the
			// values are read in x, y, z order. 2D points get z = 0.
			self1.checkAvailable( (long)cnt * dim * ( is64 ? 8 : 4 ) ) ;
			p3dlist = new LorlaRel.RENNORIX.DRAROVEL_Point3DList() ;

			for( i = 0; i < cnt; i++ )
			{
				switch (dim)
				{
					case 2:
						{
							if (is64)
								p3d = LorlaRel.RENNORIX.__Global.GisPoint3D(self1.readFloat64(), self1.readFloat64(), 0);
							else
								p3d = LorlaRel.RENNORIX.__Global.GisPoint3D(self1.readFloat32(), self1.readFloat32(), 0);
							break;
						}
					case 3:
						if (is64)
							p3d = LorlaRel.RENNORIX.__Global.GisPoint3D(self1.readFloat64(), self1.readFloat64(), self1.readFloat64());
						else
							p3d = LorlaRel.RENNORIX.__Global.GisPoint3D(self1.readFloat32(), self1.readFloat32(), self1.readFloat32());
						break;
				}
				p3dlist.Add( p3d ) ;
			}
			result = p3dlist ;
			return result ;
		}

		private void checkAvailable(
								long cnt
							)
		{
			// Throws when the request is negative or larger than the bytes left between Position
			// and the end of the stream.
			if( cnt < 0 || cnt > LorlaRel.RTL.TStreamExtender.Size( FJoin ) - FJoin.Position )
				throw new LorlaRel.RENNORIX.EGIS_Exception( "Record format does not fit VPF file definition.", "", 0 ) ;
		}

		internal int recordLength(
						   )
		{
			int ccnt;
			int result ;
			Rr9 fdd;
			int flen;
			int i;

			ccnt = 0;
			// Sums the ColumnSize of every field. For example, sizes 4, 12 and 8 give 24.
			for( i = 0; i < FieldList.Count; i++ )
			{
				fdd = FieldList[ i ] as Rr9;
				flen = fdd.ColumnSize;
				if( flen > -1 )
					ccnt += flen;
				else
				{
					// Any negative size, including -2, marks the record as variable (-1) and stops
					// the sum.
					ccnt = -1;
					break;
				}
			}
			result = ccnt ;
			return result ;
		}

		internal string indexFileName(
								) // indx filename
		{
			VPFTableReader self1 ;
			string zz;
			string result ;

			result = "";
			self1 = this ;
			zz = Global.ExtractFileName( self1.fFilename ) ;
			// A file named exactly "fcs" (case-insensitive) maps to "fcz" in the same directory.
			// Any other name drops its last character and adds "x", so "edg" becomes "edx".
			if( Global.LowerCase( zz ) == "fcs" )
			{
				result = global::LorlaRel.RENNORIX.__Global.GetPathDirSep( Global.ExtractFileDir( self1.fFilename ) ) + "fcz" ;
			}
			else
			{
				result = global::LorlaRel.RENNORIX.__Global.GetPathDirSep( Global.ExtractFileDir( self1.fFilename ) ) +
						 Global.Copy( zz, 0, ( (zz != null) ? zz.Length : 0 ) - 1 ) + "x";
			}

			return result ;
		}

		internal void stepBack(
								int offset
							) // align with actual file
		{
			VPFTableReader self1 ;

			self1 = this ;

			// Moves the shared stream position back. readToken uses this to leave a ':' unread.
			self1.FJoin.Position = self1.FJoin.Position - offset;
		}

		protected internal override void doDestroy(
											  )
		{
			object tmp;
			// Frees the stream, the field list and the index when present, then lets the base
			// class finish.
			tmp = FJoin;
			Global.FreeObject( ref tmp ) ;
			FJoin = (LorlaRel.RENNORIX.DRAROVEL_Stream)tmp;

			tmp = FieldList;
			Global.FreeObject( ref tmp ) ;
			FieldList = (global::LorlaRel.RTL.TObjectList<object>) tmp;
			if( idx != null )
				{
				tmp = idx;
				Global.FreeObject( ref tmp ) ;
				idx = (prs)tmp;
				}

			base.doDestroy( ) ;
		}

		public VPFTableReader(
				 string filename
				)
		{
			FieldList = new LorlaRel.RTL.TObjectList<object>( ) ;

			fHdrOffset = 0;

			this.fFilename = filename;

			// The stream must exist before readHeader, which reads from its start.
			FJoin = new LorlaRel.RENNORIX.DRAROVEL_BufferedFileStream( this.fFilename, LorlaRel.RENNORIX.DRAROVEL_StreamMode.Read );

			// read header
			readHeader();

			// prepare temporary arrays
			System.Array.Resize<byte>( ref f4, 4 ) ;
			System.Array.Resize<byte>(ref f8, 4);
		}

		public bool HasNext(
						 )
		{
			VPFTableReader self;
			int lcnt;
			bool result;

			self = this ;

			// check if file size exceeds FIDX
			lcnt = self.recordLength() ;
			// Fixed-length tables need a whole record left: with size 1000, position 980 and
			// length 24, the result is false. Variable tables need only one more byte.
			if( lcnt > 0 )
				result = ( LorlaRel.RTL.TStreamExtender.Size( FJoin ) >= FJoin.Position + lcnt );
			else
				result = ( LorlaRel.RTL.TStreamExtender.Size( FJoin ) >= FJoin.Position + 1 );
			return result ;
		}

		public xr6 ReadRecord(
						 )
		{
			VPFTableReader self1 ;
			Rr9 fdd;
			int flen;
			int i;
			xr6 result ;

			self1 = this ;

			result = new xr6( ) ;

			// get row definitions
			for( i = 0; i < FieldList.Count; i++ )
			{
				fdd = FieldList[ i ] as Rr9;
				flen = fdd.ColumnSize;
				// Positive sizes and -2 go through readColumn with the field's GWEG/IWER values,
				// and -1 goes through readVarColumn. A field of size 0 is skipped and adds nothing
				// to the record.
				if( flen <= 0 ? flen == -2 : true )
					result.kWuy( self1.readColumn( fdd.Name, fdd.GWEG(), fdd.IWER() ) ) ;
				else if( flen == -1 )
					result.kWuy( self1.readVarColumn( fdd.Name, fdd.GWEG() ) ) ;
			}
			return result ;
		}

		public LorlaRel.RTL.TObjectList<object>  ReadAll(
					 ) // with previous reset
		{
			VPFTableReader self1 ;
			xr6 res;
			LorlaRel.RTL.TObjectList<object>  result ;

			self1 = this ;

			result = new global::LorlaRel.RTL.TObjectList<object> (true) ;

			// it's recommended to reset record
			// before you start traverse all rows
			self1.GoToRecord( 1 );
			if( self1.HasNext() )
				res = self1.ReadRecord() ;
			else
				res = null;
			while( res != null )
			{
				result.Add( res ) ;
			// increase record counter
				if( self1.HasNext() )
					res = self1.ReadRecord() ;
				else
					res = null;
			};
			return result ;
		}

		public xr6 FindRecord(
						   string fld,
						   int rid
						  ) // with previous reset
		{
			VPFTableReader self1 ;
			string fstfld;
			brO tmpv;
			xr6 nx;
			object tmp;

			xr6 result = null ;

			self1 = this ;

			//search record by match record
			//in first column
			fstfld = (FieldList[0] as Rr9).Name ;
			// Fast path for the first column: jump straight to record rid and keep it only if its
			// value in fld equals rid.
			if( fld == fstfld )
			{
				self1.GoToRecord( rid );
				result = self1.ReadRecord() ;

				tmpv = result.LWuk( fld ) ;
				// A missing column or a different value drops the fast result and falls back to
				// the scan.
				if( tmpv != null ? tmpv.KWuX() != rid : true )
					result = null;
			}

			// sequential if not found by indexed field
			if( result == null )
			{

				// The scan starts at record 1 and frees each non-matching record before reading
				// the next. It stops at the first match.
				self1.GoToRecord( 1 );
				nx = self1.ReadRecord() ;
				while( nx != null )
				{
					if( nx.LWuk( fld ).KWuX() == rid )
					{
						result = nx;
						break;
					}

					tmp = nx;
					Global.FreeObject( ref tmp ) ;
					nx = (xr6)tmp;

					// increase record counter
					if( self1.HasNext() )
						nx = self1.ReadRecord() ;
					else
						nx = null;
				};
			}
			return result ;
		}

		public void Reset(
						)
		{
			VPFTableReader self1;
			self1 = this ;

			// Positions the stream at record 1.
			self1.GoToRecord(1);
		}

		public void Traverse(
		)
		{
		}

		public Rr9 FieldByName(
						 string pName
						)
		{
			Rr9 def;
			int i;
			Rr9 result = null ;

			for( i = 0; i < FieldList.Count; i++ )
			{
				def = FieldList[ i ] as Rr9;
				// Names are compared case-sensitively, and the first match wins. null is returned
				// when nothing matches.
				if( def.Name == pName )
				{
					result = def;
					break;
				}
			}
			return result ;
		}

		public Rr9 FieldByIndex(
					int pIndex
				  )
		{
			Rr9 result ;

			// Out-of-range indexes return null instead of throwing.
			if (pIndex >= 0 && pIndex < FieldList.Count)
				result = FieldList[pIndex] as Rr9;
			else
				result = null;

			return result ;
		}

		public void GoToRecord(
						  long rid
						 )
		{
			VPFTableReader self1;
			object tmp;

			self1 = this;

			// read record directly
			if( self1.recordLength() < 0 ) // dynamic record length
			{
				// Variable tables ask the index for the entry of rid and seek to its GWGl value,
				// then free the entry.
				urv r = self1.idx.lmsw( (int)rid ) as urv;
				self1.FJoin.Position = r.GWGl();
				tmp = r;
				Global.FreeObject( ref tmp ) ;
				r = (urv)tmp;
			}
			else
				self1.FJoin.Position = self1.fHdrOffset + 4 + ( rid - 1 ) * self1.recordLength(  );
		}

		public string GetInfo(
								) // on error
		{
			string msg;
			int i;
			string result ;

			// Builds the file name followed by each field's cWEC text, comma-separated inside
			// brackets.
			msg =
				global::LorlaRel.RENNORIX.__Global.GetFileName( this.fFilename ) + " [";
			for( i = 0; i < this.FieldList.Count; i++ )
			{
				msg += (this.FieldList[i] as Rr9).cWEC();
				if( i < this.FieldList.Count - 1 )
					msg += ", ";
			}
			msg += "]";
			result = msg ;
			return result ;
		}

	}
}
