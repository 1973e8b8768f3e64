/*
 * Reads GIF files into a pixel layer. setUp checks the header, reads the palettes and the graphic
 * control extension, and skips other blocks up to the first image. It then sizes a
 * one-byte-per-pixel buffer and calls decompress. decompress joins the image's data sub-blocks
 * into one buffer and decodes them through the static LZW helpers, which share all state through a
 * GifLzwDecoder passed by reference. The stream offset of the image data is kept, so Alive can
 * decode again after Dormant has released the buffer.
 */
using System;
using System.IO;
using System.Resources;
using System.Drawing;
using System.Drawing.Imaging;
using LorlaRel.RTL;

#pragma warning disable 1591

namespace Internal {
   internal class GdfShapeAttributeIds
   {
       internal string[] attributeIds;
   }

	internal class GdfRecordDescription {
		internal int recordType;
		internal int UVfH;
		internal string QVfA;
		internal string[] fieldNames;
	}

	internal class GdfPointFeature {
		internal string pointId;
		internal int KVfl;
		internal string featureCode;
		internal int nodeCount;
		internal string[] nodeIds;
		internal int attributeCount;
		internal string[] attributeIds;
	}

	internal class GdfLineFeature {
		internal string lineId;
		internal int RVf9;
		internal string featureCode;
		internal int mVfM;
		internal int edgeCount;
		internal OKX[] edges;
		internal int attributeCount;
		internal string[] attributeIds;
	}

	internal class GdfComplexFeature {
		internal uint MVfs;
		internal int fVfg;
		internal string featureCode;
		internal int pVf0;
		internal int memberCount;
		internal GdfComplexMember[] members;
		internal int attributeCount;
		internal string[] attributeIds;
	}

	internal class GdfAttributeRecord {
		internal int recordDescriptor;
		internal uint attributeSetId;
		internal int from;
		internal int to;
		internal string absRel;
		internal string attributeDirection;
		internal int attributeCount;
		internal BKR[] attributes;
	}
}

namespace  LorlaRel.RENNORIX
{
	public class Unit_GisLayerGIF {
		/// <summary>
		/// Adds this layer to the global registry under "DK-GIF" as a local pixel format for the
		/// .gif extension, with the MetaClass singleton as its factory.
		/// </summary>
		public static void SelfRegisterLayer() {
			__Global.RegisterLayer("DK-GIF", "Graphic Interchange Format", DRAROVEL_LayerGIF.MetaClass.Instance, ".gif", DRAROVEL_RegisteredLayerType.Pixel, DRAROVEL_RegisteredFormatType.Local, 1, false);
		}
	}

	public partial class DRAROVEL_LayerGIF : DRAROVEL_LayerPixel {
		public class MetaClass : DRAROVEL_LayerPixel.MetaClass {
			public static readonly DRAROVEL_LayerGIF.MetaClass Instance ;
			protected internal MetaClass ( ) { }
			static MetaClass ( ) {
				Instance = new DRAROVEL_LayerGIF.MetaClass(  );
			}
			public override Type ActualType() { return typeof(LorlaRel.RENNORIX.DRAROVEL_LayerGIF); }
			public override Object @new() { return new DRAROVEL_LayerGIF(); }
		}

		/// <summary>
		/// Palette indexes, one byte per pixel, rows top to bottom, FBitWidth * FBitHeight bytes.
		/// It is null after Dormant or doDestroy until Alive fills it again.
		/// </summary>
		internal byte[] pixelBuffer;
		internal bool isInterlaced;
		/// <summary>
		/// Stream offset of the LZW minimum code size byte, saved by decompress so Alive can decode
		/// again without reading the headers.
		/// </summary>
		internal long dataPosition;

		/// <summary>
		/// All LZW state. The static helpers take it by ref so they work on one copy; passed by
		/// value, updates to sp, px and the row counters would be lost.
		/// </summary>
		internal struct GifLzwDecoder {
			public global::Internal.GifLzwState dec_state;
			public LorlaRel.RENNORIX.DRAROVEL_LayerGIF nh;
			public Byte[] data;
			/// <summary>
			/// decode_dat is a stack holding one decoded string, last byte first; sp is how many
			/// bytes it holds.
			/// </summary>
			public Byte[] decode_dat;
			public int sp;
			/// <summary>
			/// String table: entry n is the string of entry prefix[n] followed by the byte
			/// suffix[n]; 4096 entries cover every 12-bit code.
			/// </summary>
			public int[] suffix;
			public int[] prefix;
			/// <summary>
			/// Index in pixelBuffer of the next pixel to write.
			/// </summary>
			public int px;
			public UInt16 in_buf;
			public Boolean _interlaced;
		}

		/// <summary>
		/// Parses the headers up to the first image, sets size, palette and transparency, then
		/// decodes the pixels. Any exception inside, including the format check, leaves as the
		/// generic file-read EGIS_Exception from the outer catch.
		/// </summary>
		protected internal override  void setUp ( )
		{
			DRAROVEL_LayerGIF _gis = this ;
			global::Internal.GifHeader _header = new global::Internal.GifHeader();
			global::Internal.GifScreenDescriptor _screen = new global::Internal.GifScreenDescriptor();
			global::Internal.GifImageDescriptor _image = new global::Internal.GifImageDescriptor();
			int _size ;
			byte _r = (byte)0 ;
			byte _g = (byte)0 ;
			byte _b = (byte)0 ;
			byte _chr = (byte)0 ;
			UInt16 _func = (ushort)0 ;
			String _doc ;
			String _ver ;
			int    _i ;
			global::Internal.GifGraphicControl _gce = new global::Internal.GifGraphicControl();

			try {
				// Stream input is copied whole into memory so the parser can seek in it; otherwise
				// the file at Path is opened.
				if( _gis.Stream != null ) {
					_gis.Stream.Position = 0 ;
					fileStream = new DRAROVEL_MemoryStream() ;
					LorlaRel.RTL.TStreamExtender.CopyFrom( fileStream, _gis.Stream, LorlaRel.RTL.TStreamExtender.Size( _gis.Stream ) ) ;
					fileStream.Position = 0 ;
				}
				else {
					fileStream = new DRAROVEL_FileStream( _gis.Path, 32u ) ;
				}
				try {
					Array.Resize<byte>(ref _header.signature, 3) ;
					Array.Resize<byte>(ref _header.version, 3) ;
					fileStream.Read( _header.signature, 3 ) ;
					fileStream.Read( _header.version, 3 ) ;
					_doc = LorlaRel.RTL.__Global.ConvertAnsiString( _header.signature, 3 ) ;
					_ver = LorlaRel.RTL.__Global.ConvertAnsiString( _header.version, 3 ) ;
					if( ( _doc != "GIF" ) || ( ( _ver != "87a" ) && ( _ver != "89a" ) ) ) {
						throw new EGIS_Exception( "This is not valid Graphics Interchange Format", _gis.Path, 0 ) ;
					}
					_screen.Read( fileStream ) ;
					if( ( _screen.Flags & 0x80 ) != 0 ) {
						// The table has 2 << n entries: n = 7 gives 256 RGB triples, n = 0 gives
						// 2.
						_size = ( 2 << ( _screen.Flags & 0x07 ) ) ;
						for( _i = 0; _i <= _size - 1; _i++ ) {
							fileStream.ReadByte( ref  _r, 1 ) ;
							fileStream.ReadByte( ref _g, 1 ) ;
							fileStream.ReadByte( ref _b, 1 ) ;
							bitPalette[_i] = DRAROVEL_Color.FromRGB( _r, _g, _b ) ;
						}
					}

					// Scans blocks until the image separator 0x2C. Bytes other than the extension
					// introducer 0x21 are passed over one at a time, and reaching the end first is
					// an error.
					do {
						if( fileStream.Position >= fileStream.Length ) {
							throw new EGIS_Exception( "This is not valid Graphics Interchange Format", _gis.Path, 0 ) ;
						}
						fileStream.ReadByte( ref  _chr ) ;
						if( _chr == 0x21 ) {
							// The word holds the extension label in its low byte and the first
							// sub-block length in its high byte, so 0x04F9 is a graphic control
							// extension with its 4-byte block.
							fileStream.ReadWord( ref  _func ) ;
							if( _func == 0x04F9 ) {
								_gce.Read( fileStream ) ;
							}
							else {
								// Any other extension: skip each sub-block by its length byte
								// until a zero length ends it.
								_chr = (byte)( _func >> 8 ) ;
								while( _chr != 0 ) {
									fileStream.Position = fileStream.Position + _chr ;
									if( fileStream.ReadByte( ref  _chr, 1 ) == 0 ) {
										throw new EGIS_Exception( "This is not valid Graphics Interchange Format", _gis.Path, 0 ) ;
									}
								}
							}
						}
					}
					while( _chr != 0x2C ) ;

					_image.Read( fileStream ) ;
					// A local color table overwrites the first entries of the global palette for
					// this image.
					if( ( _image.Flags & 0x80 ) != 0 ) {
						_size = ( 2 << ( _image.Flags & 0x07 ) ) ;
						for( _i = 0; _i <= _size - 1; _i++ ) {
						fileStream.ReadByte( ref _r, 1 ) ;
						fileStream.ReadByte( ref _g, 1 ) ;
						fileStream.ReadByte( ref _b, 1 ) ;
						bitPalette[_i] = DRAROVEL_Color.FromRGB( _r, _g, _b ) ;
						}
					}
					// Bit 0 of the graphic control flags marks a transparent index, whose palette
					// colour with alpha 0 becomes the transparent colour. Without that extension
					// _gce stays zero and nothing is set.
					if( ( _gce.Flags & 1 ) != 0 ) {
						internalTransparentColor = DRAROVEL_Color.FromARGB( 0, bitPalette[(int)_gce.TransparentIndex].R, bitPalette[(int)_gce.TransparentIndex].G, bitPalette[(int)_gce.TransparentIndex].B  ) ;
					}
					FBitWidth  = _image.Width ;
					FBitHeight = _image.Height ;
					realBitCount = 8 ;
					realLineWidth = FBitWidth ;
					if( ( _image.Flags & 0x40 ) != 0 ) {
						isInterlaced   = true ;
					}
					else {
						isInterlaced = false ;
					}
					if( realBitCount == 8 ) {
						// Three bytes per pixel, rounded up to a multiple of 4: width 10 gives 30,
						// padded to 32.
						intLineWidth = FBitWidth * 3 ;
						while( intLineWidth % 4 != 0 ) {
							intLineWidth += 1 ;
						}
						colorsNo = 0 ;
					}
					else {
						intLineWidth = realLineWidth ;
					}

					// The world file lookup tries .gfw first and falls back to .gifw when the
					// extent is still all zeros.
					_gis.setWorldFile( ".gfw" );
					if( __Global.GisIsSameExtent( _gis.Extent, __Global.GisExtent( 0, 0, 0, 0 ) ) ) {
						_gis.setWorldFile( ".gifw" );
					}

					// Only the first image in the file is decoded.
					_size = FBitHeight * FBitWidth ;
					Array.Resize<byte>(ref pixelBuffer, _size);

					_gis.decompress( isInterlaced ) ;

				}
				finally {
					{
						Object tmpObject = fileStream;
						LorlaRel.RTL.__Global.FreeObject( ref tmpObject );
						fileStream = ( LorlaRel.RTL.DRAROVEL_BaseStream )tmpObject;
					};
				}
				// base.setUp runs after the stream is freed, with size and palette already set.
				base.setUp() ;

				if( __Global.SafeFileExists( _gis.Path ) ) {
					FAge = __Global.GisFileAge( _gis.Path ) ;
				}

				FFileInfo = LorlaRel.RTL.__Global.Format( "Graphics Interchange Format (GIF)\r\n%d x %d; %d bit",
														   new System.Object[] { FBitWidth, FBitHeight, realBitCount } ) ;

			}
			catch(Exception)
			{
				throw new EGIS_Exception ( __Global._rsrc( __Global.GIS_RS_ERR_FILEREAD ), _gis.Path, 0 ) ;
			}
		}


		/// <summary>
		/// Returns the next row of an interlaced image and changes pass when row b plus step c
		/// passes the bottom. Starting from step 8, pass 0, the rows run 0, 8, 16…, then 4, 12…
		/// with step 8, then 2, 6… with step 4, then 1, 3… with step 2. The step is halved from the
		/// second pass change on, and each new pass starts at half the step.
		/// </summary>
		internal static int NextInterlacedRow(ref DRAROVEL_LayerGIF.GifLzwDecoder a, int b, ref int c, ref int d)
		{
			int Result = b ;
			Result += c ;
			if( Result >= a.nh.BitHeight ) {
				do {
					if( d > 0 ) {
						c = c / 2 ;
					}
					d += 1 ;
					Result = c / 2 ;
				}
				while( Result >= a.nh.BitHeight ) ;
			}
			return Result ;
		}

		/// <summary>
		/// Starts the LZW decoder for the minimum code size b read before the image data: clear
		/// code 2^b, end code 2^b + 1, codes of b + 1 bits, output from the first pixel. A size
		/// outside 2..11 is not valid LZW data and gives false.
		/// </summary>
		internal static bool InitDecoder(ref DRAROVEL_LayerGIF.GifLzwDecoder a, byte b)
		{
			if( ( b < 2 ) || ( b > 11 ) )
				return false ;
			a.dec_state.minCodeSize = b ;
			a.dec_state.codeSize = b + 1 ;
			a.dec_state.clearCode = 1 << b ;
			a.dec_state.endCode = a.dec_state.clearCode + 1 ;
			// Codes up to lastLiteral are single pixel values and end the prefix chains in
			// outputString; for b = 8 that is 0..255, with clear 256 and end 257.
			a.dec_state.lastLiteral = a.dec_state.clearCode - 1 ;
			a.dec_state.dataCount = 0 ;
			a.dec_state.dataPos = 0 ;
			a.dec_state.bitsUsed = 0 ;
			a.dec_state.row = 0 ;
			// Row 0, step 8, pass 0 is the start of the interlace order that NextInterlacedRow
			// follows.
			a.dec_state.step = 8 ;
			a.dec_state.pass = 0 ;
			return true ;
		}

		/// <summary>
		/// Reads the next code of the current code size from the data, least significant bits
		/// first; dataPos moves to the next byte once all eight bits of a byte are used.
		/// </summary>
		internal static ushort ReadCode(ref DRAROVEL_LayerGIF.GifLzwDecoder a)
		{
			int code = 0 ;
			int n = 0 ;
			while( ( n < a.dec_state.codeSize ) && ( a.dec_state.dataPos < a.dec_state.dataCount ) ) {
				// A code may span bytes: with 9-bit codes and 3 bits already used, 5 bits come
				// from this byte and 4 from the next. If the data ends early, the code returns
				// with only the bits read.
				int take = Math.Min( 8 - a.dec_state.bitsUsed, a.dec_state.codeSize - n ) ;
				code |= ( ( a.data[ a.dec_state.dataPos ] >> a.dec_state.bitsUsed ) & ( ( 1 << take ) - 1 ) ) << n ;
				n += take ;
				a.dec_state.bitsUsed += take ;
				if( a.dec_state.bitsUsed == 8 ) {
					a.dec_state.bitsUsed = 0 ;
					a.dec_state.dataPos += 1 ;
				}
			}
			return (ushort)code ;
		}

		/// <summary>
		/// After a new table entry: once the next free code b reaches the limit c of the code
		/// size, codes grow by a bit; at 12 bits the table is full, no entry is added any more and
		/// d tells that a clear code must follow.
		/// </summary>
		internal static void GrowCodeSize(ref DRAROVEL_LayerGIF.GifLzwDecoder a, ref ushort b, ref ushort c, ref bool d)
		{
			if( (uint)b < (uint)c )
				return ;
			if( a.dec_state.codeSize < 12 ) {
				a.dec_state.codeSize += 1 ;
				c = (ushort)( 1 << a.dec_state.codeSize ) ;
			}
			else {
				// At 12 bits the limit drops to 4095, so the caller's check nextAvailable <= limit
				// fails and the 4096-entry table is not written past its end.
				c = (ushort)( ( 1 << 12 ) - 1 ) ;
				d = true ;
			}
		}

		/// <summary>
		/// Writes the decoded string (held backwards in decode_dat) to the pixel buffer from
		/// pixel px on; at the end of a line the next line follows, in the four passes of NextInterlacedRow for
		/// an interlaced image. Pixels below the last line are dropped.
		/// </summary>
		internal static void WritePixels(ref DRAROVEL_LayerGIF.GifLzwDecoder a)
		{
			int width = a.nh.FBitWidth ;
			for( int i = a.sp - 1; i >= 0; i-- ) {
				if( a.dec_state.row < a.nh.FBitHeight )
					a.nh.pixelBuffer[ a.px ] = a.decode_dat[ i ] ;
				a.px += 1 ;
				if( a.px >= ( a.dec_state.row + 1 ) * width ) {
					if( a._interlaced )
						a.dec_state.row = NextInterlacedRow( ref a, a.dec_state.row, ref a.dec_state.step, ref a.dec_state.pass ) ;
					else
						a.dec_state.row += 1 ;
					a.px = a.dec_state.row * width ;
				}
			}
			a.sp = 0 ;
		}

		/// <summary>
		/// Pushes the string of code b onto decode_dat by walking the prefix chain down to a
		/// literal, so its last byte lands first. On return b holds that literal, the string's
		/// first byte, which the caller uses as the suffix of the next table entry.
		/// </summary>
		internal static void outputString(ref DRAROVEL_LayerGIF.GifLzwDecoder a, ref ushort b)
		{
			while( (uint)b > (uint)a.dec_state.lastLiteral ) {
				a.decode_dat[ a.sp ] = (byte) a.suffix[ (int)b ] ;
				b = (ushort) a.prefix[ (int)b ] ;
				a.sp += 1 ;
			}

			a.decode_dat[ a.sp ] = (byte) b ;
			a.sp += 1 ;
		}

		/// <summary>
		/// Decodes the image data at the current stream position into pixelBuffer. A bad code size,
		/// a code beyond the next free one, an end code right after a clear, or no clear code after
		/// the table fills stop it and rewind the stream to the data start. Running out of data
		/// just returns, and pixels already written stay.
		/// </summary>
		protected internal  void decompress ( bool _interlaced )
		{
			Boolean Result = true ;
			DRAROVEL_LayerGIF.GifLzwDecoder  _rec = new DRAROVEL_LayerGIF.GifLzwDecoder() ;
			_rec.nh   = this ;
			_rec._interlaced = _interlaced ;
			_rec.decode_dat = new byte[0x1000] ;
			_rec.prefix = new int[0x1000] ;
			_rec.suffix = new int[0x1000] ;

			byte _start = (byte)0 ;
			UInt16 _old           = (ushort)0 ;
			UInt16 _nextAvailable = (ushort)0 ;
			byte _dataLength   = (byte)0 ;
			UInt16 _code          = (ushort)0 ;
			UInt16 _first         = (ushort)0 ;
			int    _base        = 0 ;

			_base = (int)fileStream.Position;
			dataPosition = _base;

			fileStream.ReadByte( ref _start, 1 ) ;
			if( ! InitDecoder( ref _rec, _start ) ) {
					fileStream.Position = _base ;
					return ;
				}

			_rec.px = _rec.dec_state.row * FBitWidth ;

			// Sized to all bytes left in the stream, enough for the contents of every sub-block.
			Int32 _toRead = (int)(fileStream.Size() - _base);
			Array.Resize<byte>(ref _rec.data, _toRead);
			// Joins the length-prefixed sub-blocks into one buffer so ReadCode can read codes that
			// cross block boundaries; a zero length or the end of the stream ends it.
			while( true ) {
				if( fileStream.ReadByte( ref _dataLength, 1 ) == 0 ) {
					break ;
				}
				if( _dataLength == 0 ) {
					break ;
				}
				byte _dataRead = (byte)fileStream.Read(_rec.data, _rec.dec_state.dataCount, _dataLength);
				_rec.dec_state.dataCount += ( _dataRead & 0xFF ) ;
			}

			_rec.dec_state.dataPos = 0 ;
			_first = (ushort)0 ;
			_rec.sp = 0 ;
			_rec.in_buf = 1;
			bool _codeResetedBegin = false;
			if( _rec.dec_state.dataPos >= _rec.dec_state.dataCount ) {
				_rec.data = null ;
				return ;
			}

			_code = ReadCode( ref _rec ) ;
			while( _code != _rec.dec_state.endCode ) {
				// Clear code: reset the code size and cut the table back to the literals plus
				// clear and end. Repeated clear codes are skipped, then the next code is emitted
				// as a single pixel.
				if( _code == _rec.dec_state.clearCode ) {
					_rec.dec_state.codeSize = _rec.dec_state.minCodeSize + 1 ;
					_nextAvailable = (ushort)( _rec.dec_state.endCode + 1 ) ;
					// _old is the code limit for the current size, 512 for 9-bit codes.
					_old           = (ushort)( 1 << _rec.dec_state.codeSize ) ;
					while( _code == _rec.dec_state.clearCode ) {
						if( _rec.dec_state.dataPos >= _rec.dec_state.dataCount ) {
							_rec.data = null ;
							return ;
						}
						_code = ReadCode( ref _rec ) ;
					}
					if( _code == _rec.dec_state.endCode ) {
						_rec.data = null ;
						fileStream.Position = _base ;
						return ;
					}
					// A code after a clear must be a literal; an out-of-range one becomes pixel 0.
					if( (uint)_code >= (uint)_nextAvailable ) {
						_code = (ushort)0 ;
					}

					_first = _code ;
					_rec.decode_dat[ _rec.sp ] = (byte)_code ;
					_rec.sp += 1 ;
				}
				else {
					UInt16 _c = _code ;
					// Known code: output its string, then add the previous string plus this
					// string's first byte (_c after outputString) as the next entry.
					if( (uint)_c < (uint)_nextAvailable ) {
						outputString( ref _rec, ref _c ) ;
						if( (uint)_nextAvailable <= (uint)_old ) {
							_rec.suffix[(int)_nextAvailable] = _c ;
							_rec.prefix[(int)_nextAvailable] = _first ;
							_nextAvailable += 1 ;
							GrowCodeSize( ref _rec, ref _nextAvailable, ref _old, ref _codeResetedBegin ) ;
							_first = _code ;
						}
					}
					else {
						// A code not yet in the table is valid only if it is the very next one,
						// whose string is the previous string plus its own first byte.
						if( _c != _nextAvailable ) {
							_rec.data = null ;
							fileStream.Position = _base ;
							return ;
						}
						// Walks the previous code's chain to its first byte, which becomes the
						// suffix of the new entry, so the new code can then be output by
						// outputString.
						UInt16 _temp = _first ;
						while( (uint)_first > (uint)_rec.dec_state.lastLiteral ) {
							_rec.decode_dat[ _rec.sp ] = (byte)_rec.suffix[(int)_first] ;
							_first = (ushort)_rec.prefix[(int)_first] ;
						}
						_rec.decode_dat[ _rec.sp ] = (byte)_first ;
						if( (uint)_nextAvailable <= (uint)_old ) {
							_rec.suffix[(int)_nextAvailable] = _first ;
							_rec.prefix[(int)_nextAvailable] = _temp ;
							_nextAvailable += 1 ;
							GrowCodeSize( ref _rec, ref _nextAvailable, ref _old, ref _codeResetedBegin ) ;
						}
						outputString( ref _rec, ref _c ) ;
						_first = _code ;
					}
				}

				WritePixels( ref _rec ) ;

				if( _rec.dec_state.dataPos >= _rec.dec_state.dataCount ) {
					_rec.data = null ;
					return ;
				}

				_code = ReadCode( ref _rec ) ;
				// Result stays true, so this holds when the table filled on this step; the next
				// code must then be a clear code or decoding stops.
				if( ( _codeResetedBegin == ( Result ) ) && ( _code != _rec.dec_state.clearCode ) ) {
					_rec.data = null ;
					fileStream.Position = _base ;
					return ;
				}

				// Reset each round, so only the code right after the table fills is checked.
				_codeResetedBegin = false;
			}

			_rec.data = null ;
		}

		/// <summary>
		/// Rebuilds pixelBuffer after Dormant dropped it by reopening the source and decoding again
		/// from dataPosition; while the buffer exists it does nothing.
		/// </summary>
		public override void Alive()
		{
			DRAROVEL_LayerGIF _lgif = this ;

			if (pixelBuffer != null)
				return ;

			int _size = FBitHeight * _lgif.BitWidth;
			Array.Resize<byte>(ref pixelBuffer, _size);

			if( _lgif.Stream != null ) {
					_lgif.Stream.Position = 0 ;
					fileStream = new DRAROVEL_MemoryStream() ;
					LorlaRel.RTL.TStreamExtender.CopyFrom( fileStream, _lgif.Stream, LorlaRel.RTL.TStreamExtender.Size( _lgif.Stream ) ) ;
					fileStream.Position = 0 ;
				}
			else {
					fileStream = new DRAROVEL_FileStream( _lgif.Path, 32u ) ;
				}
				try {
					fileStream.Position = dataPosition;
					_lgif.decompress( isInterlaced ) ;
				}
				finally {
					{
						Object tmpObject = fileStream;
						LorlaRel.RTL.__Global.FreeObject( ref tmpObject );
						fileStream = ( LorlaRel.RTL.DRAROVEL_BaseStream )tmpObject;
					};
				}
		}

		// DOC in base method
		public override int DormantGain()
		{
			DRAROVEL_LayerGIF _lgif = this ;

			// Reports 0 when dormant mode is Off, and 1 otherwise, when Dormant frees the pixel
			// buffer.
			return _lgif.DormantMode == DRAROVEL_LayerDormantMode.Off ? 0 : 1;

		}

		// DOC in base method
		public override void Dormant()
		{
			DRAROVEL_LayerGIF _lgif = this ;

			// With dormant mode Off the buffer is kept; otherwise it is dropped after the base
			// work, and Alive restores it.
			if( _lgif.DormantMode == DRAROVEL_LayerDormantMode.Off )
				return ;
			base.Dormant();
			pixelBuffer = null ;
		}



		protected internal override  void doDestroy ( )
		{
			pixelBuffer = null ;
			base.doDestroy();
		}



		public DRAROVEL_LayerGIF(  )
		{
			FSubType |= 1;
		}

		public override DRAROVEL_Layer.MetaClass GetMetaClass()
		{
			return LorlaRel.RENNORIX.DRAROVEL_LayerGIF.MetaClass.Instance;
		}
	}
}


namespace Internal
{
	internal struct GifScreenDescriptor
	{
		 internal ushort Width ;
		 internal ushort Height ;
		 internal byte Flags ;
		 internal byte BackgroundIndex ;
		 internal byte AspectRatio ;

		/// <summary>
		/// Reads the 7-byte logical screen descriptor that follows the signature and version; the
		/// result is the sum of what the reads return.
		/// </summary>
		public int Read(LorlaRel.RTL.DRAROVEL_BaseStream a)
		 {
			int Result = a.ReadWord(ref Width, 2) + a.ReadWord(ref Height, 2) + a.ReadByte(ref Flags, 1) + a.ReadByte(ref BackgroundIndex, 1) + a.ReadByte(ref AspectRatio, 1);
			return Result;
		}
	}
}

namespace Internal
{
	internal struct GifImageDescriptor
	{
		 internal ushort Left ;
		 internal ushort Top ;
		 internal ushort Width ;
		 internal ushort Height ;
		 internal byte Flags ;

		 /// <summary>
		 /// Reads the 9-byte image descriptor that follows the 0x2C separator, which setUp has
		 /// already consumed.
		 /// </summary>
		 public int Read(LorlaRel.RTL.DRAROVEL_BaseStream a)
		 {
			int Result = a.ReadWord(ref Left, 2) + a.ReadWord(ref Top, 2) + a.ReadWord(ref Width, 2) + a.ReadWord(ref Height, 2) + a.ReadByte(ref Flags, 1);
			return Result;
		}

	}
}

namespace Internal
{
	internal struct GifGraphicControl
	{
		 internal byte Flags ;
		 internal ushort DelayTime ;
		 internal byte TransparentIndex ;
		 internal byte Terminator ;
		 /// <summary>
		 /// Reads the graphic control block after its label and size word: flags, delay,
		 /// transparent index and the zero terminator byte.
		 /// </summary>
		 public int Read(LorlaRel.RTL.DRAROVEL_BaseStream a)
		 {
			int Result = a.ReadByte(ref Flags, 1) + a.ReadWord(ref DelayTime, 2) + a.ReadByte(ref TransparentIndex, 1) + a.ReadByte(ref Terminator, 1);
			return Result;
		}

	}
}
