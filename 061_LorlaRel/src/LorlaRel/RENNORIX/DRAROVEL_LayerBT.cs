/*
 * Opens a BT grid of Z values as a single-band pixel layer. setUp reads the fixed header through
 * T_HeaderBT, checks that the file is long enough, and sets the size, scale, extent and coordinate
 * system. It also finds the Z range when none is set. setUp must run before any read, since it
 * opens fileStream and sizes the row buffers. Samples are stored column by column from byte 256,
 * with rows counted from the bottom, so getLine, getNativeLine and getNativeValue seek once per
 * cell. getLine and getNativeLine share a one-row cache keyed by lastLine and lastScale, and use
 * the fileScale set by setFileScale to skip columns when zoomed out.
 */
namespace LorlaRel.RENNORIX {
	using System;
	using System.IO;
	using System.Drawing;
	using LorlaRel.RTL;
	using _Global = LorlaRel.RTL.__Global;

	/// <summary>
	///   BT class layer. Adds support for BT class formated layer.
	/// </summary>
	public class DRAROVEL_LayerBT : DRAROVEL_LayerPixel
	{
		#region MetaClass

		/// <summary>
		///   Meta class for DRAROVEL_LayerBT class.
		/// </summary>
		public new class MetaClass : DRAROVEL_LayerPixel.MetaClass
		{
			/// <summary>
			///   Meta class object which provides access to layer invariant properties.
			/// </summary>
			public new static readonly DRAROVEL_LayerBT.MetaClass Instance ;

			/// <inheritdoc cref="DRAROVEL_Object.ActualType"/>
			public override Type ActualType() {
				return typeof( DRAROVEL_LayerBT );
			}

			/// <inheritdoc cref="DRAROVEL_Object.new"/>
			public override Object @new() {
				return new DRAROVEL_LayerBT();
			}

		#region mandatory code for every layer!

			protected internal MetaClass()
				: base()
			{
			}

			static MetaClass()
			{
				Instance = new DRAROVEL_LayerBT.MetaClass() ;
			}

		#endregion mandatory code for every layer!
	}

		#endregion MetaClass
		/// <summary>
		/// Bundles the layer and its parsed header so that the static setupCS can read header
		/// fields and set the layer's CS.
		/// </summary>
		internal struct  T_LoadContext {
			public DRAROVEL_LayerBT Layer ;
			public global::Internal.T_HeaderBT Header ;
		}

		/// <summary>
		/// Bytes per sample from the header: 2 means 16-bit integers, and any other value is read
		/// as 4-byte floats.
		/// </summary>
		internal ushort dataSize ;
		/// <summary>
		/// Holds one decoded row for getLine and getNativeLine; setUp sizes only the array that
		/// matches dataSize.
		/// </summary>
		internal short[] lineInts ;
		/// <summary>
		/// Together with lastLine, identifies the row held in the cache; lastLine -1 forces a file
		/// read.
		/// </summary>
		internal Double   lastScale ;
		/// <summary>
		/// Fraction of source columns kept per output cell, in (0,1] when set by setFileScale.
		/// </summary>
		internal Double   fileScale ;
		internal float[]  lineFloats  ;
		internal int      lastLine ;

		#region Private

		// Layer structure preparation.
		protected internal override void setUp() {
            DRAROVEL_LayerBT.T_LoadContext ctx ;
            DRAROVEL_Extent ext;
            DRAROVEL_LayerBT.T_LoadContext empty;
            empty = default(DRAROVEL_LayerBT.T_LoadContext);
            ctx = empty;
			ctx.Layer = this ;
			ext = __Global.GisExtent( 0, 0, 0, 0 ) ;

			try {
				// Set default values
				realBitCount = 24 ;
				colorsNo = 0 ;
				FAntialias = true ;

				// open image file
				fileStream = openBufferedFileStream( Path ) ;

				// The header is read from the start of the stream; all sizes below come from it.
				ctx.Header.ReadFrom( fileStream ) ;

				FBitWidth  = ctx.Header.Columns ;
				FBitHeight = ctx.Header.Rows ;
				dataSize = ctx.Header.DataSize ;

				// Zero or negative dimensions are rejected before any buffer size is computed from
				// them.
				if( ( FBitWidth <= 0 ) || ( FBitHeight <= 0 ) )
					throw new EGIS_Exception(__Global._rsrc(__Global.GIS_RS_ERR_FILEREAD ), Path, 0);

				if( _Global.SafeFileExists( Path ) ) {
					// For example, 100 columns by 50 rows of 2-byte integers need 100*50*2+256 =
					// 10256 bytes; a shorter file is rejected. The check runs only when Path is an
					// existing file.
					long dataBytes = (long)FBitWidth * (long)FBitHeight *
									 ( dataSize == 2 ? 2L : 4L ) + 256L ;
					if( dataBytes > new FileInfo( Path ).Length )
						throw new EGIS_Exception(__Global._rsrc(__Global.GIS_RS_ERR_FILEREAD ), Path, 0);
				}

				// At 24 bits, 100 columns give (2400+7)/8 = 300 bytes, which matches intLineWidth:
				// three bytes (B, G, R) per pixel.
				realLineWidth = ((FBitWidth * realBitCount + 7) / 8) ;

				intLineWidth = (FBitWidth * 3) ;

				if( dataSize == 2 )
					System.Array.Resize<short>( ref lineInts, FBitWidth) ;
				else
					System.Array.Resize<float>( ref lineFloats,  FBitWidth) ;

				// -1 matches no row, so the first getLine reads from the file.
				lastLine   = -1 ;
				fileScale  = 1 ;
				lastScale  = 1 ;


				// For example, Left 0, Right 1000 and 100 columns give scaleX 10 per cell; a
				// nonzero VerticalScale then multiplies scaleY.
				scaleX = (ctx.Header.Right - ctx.Header.Left) / FBitWidth;
				scaleY = (ctx.Header.Bottom - ctx.Header.Top) / FBitHeight;
				if( ctx.Header.VerticalScale != 0 ) {
					scaleY *= ctx.Header.VerticalScale;
				}

				ext.XMin = ctx.Header.Left;
				// Bottom goes to YMin and Top to YMax.
				ext.YMin = ctx.Header.Bottom;
				ext.XMax = ctx.Header.Right;
				ext.YMax = ctx.Header.Top;

				Extent = ext;
				setupCS( ref ctx );

				// no MinZ/MaxZ in img header
				// prepare it manually
				if( FMaxZ <= FMinZ ) {
					FMaxZ = -3.4e+38f;
					FMinZ = 3.4e+38f;
					prepareMinMaxZ( 1 );
				}

				Extent3D = __Global.GisExtent3D( Extent.XMin, Extent.YMin, FMinZ,
												Extent.XMax, Extent.YMax, FMaxZ);

				// Runs after Extent and Extent3D are set.
				base.setUp();

				if( _Global.SafeFileExists( Path ) )
					FAge = __Global.GisFileAge( Path ) ;

				FFileInfo = RTL.__Global.Format (
							"Binary Terrian Grid Format(BT)\r\n%d x %d; " ,
							FBitWidth, FBitHeight
						) ;

				if( dataSize == 2 )
					FFileInfo += "integers";
				else
					FFileInfo += "floats";

			}
			catch( System.Exception ) {
				// Any failure, including the explicit throws above, comes out as the same
				// file-read EGIS_Exception naming Path.
				throw new EGIS_Exception(__Global._rsrc(__Global.GIS_RS_ERR_FILEREAD ), Path, 0);
			}
		}

		#endregion Private

		#region Protected / Internal

		/// <inheritdoc cref="DRAROVEL_LayerPixel.setFileScale"/>
		protected internal override double setFileScale( double _dwidth,
														 double _swidth
														) {
			double scale ;

			// Ratio of displayed width to source width, for example 50/200 = 0.25; a zero source
			// width gives 1.
			if( _swidth != 0 )
				scale = _dwidth / _swidth;
			else
				scale = 1;

			// A ratio above 1, or exactly 0, becomes 1, so columns are skipped but never repeated.
			if( ( scale > 1) || ( scale == 0) )
				scale = 1;

			fileScale = scale;

			return scale;
		}

		/// <inheritdoc cref="DRAROVEL_LayerPixel.getLine"/>
		protected internal override int getLine( byte[] _buffer     ,
												 int    _offset     ,
												 int    _linenr     ,
												 int    _start      ,
												 int    _bytes
												) {
			int idx, i, startCol, row, count, pos;
			DRAROVEL_Color color;
			Double acc;
			int result;
			DRAROVEL_LayerBT self = this;
			try {
				count = ( _bytes ) / 3;
				row = (int)( FBitHeight - _Global.RoundS( _linenr / fileScale ) - 1 );
				if( row < 0 )   row = 0;
				result   = _bytes;
				// _start is a byte offset; dividing by 3 gives the pixel, and dividing by
				// fileScale gives the source column.
				startCol  = (int)_Global.RoundS( (_start / 3) / fileScale );
				// The file is read again only when the row or the scale has changed.
				if( ( lastLine != row ) ||
					( lastScale  != fileScale  )
				) {
					idx   = 0;
					// The accumulator starts at half a step and gains fileScale per source column;
					// a sample is taken each time it reaches 1. With fileScale 0.5 it goes 0.75
					// (skip), 1.25 (take, back to 0.25), 0.75 (skip), so every second column is
					// kept. Reading stops after count samples.
					acc = fileScale / 2;
					if( dataSize == 4 ) {
						// Each column holds FBitHeight samples, so a cell sits at (row +
						// col*FBitHeight)*4+256, and the same row in the next column is
						// FBitHeight*4 bytes further on.
						pos = ( row + startCol * FBitHeight ) * 4 + 256;
						for( i = 0; i < FBitWidth; i++ ) {
							acc = acc + fileScale ;
							if (acc >= 1) {
								fileStream.Seek(pos, SeekOrigin.Begin);
								fileStream.ReadSingle(ref lineFloats[idx], 4);
								acc = acc - 1;
								idx++;
								if (idx == count)
									break ;
							}
							pos += FBitHeight * 4;
						}
					}
					else {
						pos = ( row + startCol * FBitHeight ) * 2 + 256;
						for( i = 0; i < FBitWidth; i++ ) {
							acc = acc + fileScale ;
							if (acc >= 1) {
								fileStream.Seek(pos, SeekOrigin.Begin);
								fileStream.ReadSmallInt(ref lineInts[idx], 2);
								acc = acc - 1;
								idx++;
								if (idx == count)
									break ;
							}
							pos += FBitHeight * 2;
						}
					}
					lastScale  = fileScale;
					lastLine   = row;
				}
				// Each sample goes through GetColorRamp and is written as B, G, R; the last pixel
				// is written after the loop.
				pos = 0;
				for( i = 0; i < count - 1; i++ ) {
					if (dataSize == 2)
					{
						color = GetColorRamp(lineInts[i]);
						_buffer[_offset + pos + 0] = color.B;
						_buffer[_offset + pos + 1] = color.G;
						_buffer[_offset + pos + 2] = color.R;
					} else {
						color = GetColorRamp(lineFloats[i]);
						_buffer[( _offset ) + pos + 0] = color.B;
						_buffer[( _offset ) + pos + 1] = color.G;
						_buffer[( _offset ) + pos + 2] = color.R;
					}
					pos += 3;
				}
				if (dataSize == 2)
				{
					color = GetColorRamp(lineInts[count-1]);
				}
				else
				{
					color = GetColorRamp(lineFloats[count-1]);
				}
				_buffer[_offset + pos + 0] = color.B;
				_buffer[_offset + pos + 1] = color.G;
				_buffer[_offset + pos + 2] = color.R;
			}
			catch( System.Exception ) {
				throw new EGIS_Exception( __Global._rsrc( __Global.GIS_RS_ERR_FILEREAD ), self.Path, 0 );
			}
			return result ;
		}


		/// <inheritdoc/>
		protected internal override bool getNativeValue(
			System.Drawing.Point _pt, Double[] _ar
		) {
			int pos;
			short ival = 0 ;
			float fval = 0 ;
			bool result;
			DRAROVEL_LayerBT self = this;

			try {
				result = true ;

				if ( dataSize == 2 ) {
					// ((X+1)*H - Y - 1) equals X*H + (H-1-Y), so Y counts from the top, as in
					// getLine. With H 50, X 2 and Y 0 this gives cell 149, at byte 149*2+256 =
					// 554.
					pos = (( _pt.X + 1) * FBitHeight - _pt.Y - 1) * 2 + 256;
					fileStream.Seek(pos, SeekOrigin.Begin);
					fileStream.ReadSmallInt(ref ival, 2);
					_ar[0] = ival;
				}
				else {
					pos = (( _pt.X + 1) * FBitHeight - _pt.Y - 1) * 4 + 256;
					fileStream.Seek(pos, SeekOrigin.Begin);
					fileStream.ReadSingle(ref fval, 4);
					_ar[0] = fval;
				}
			}
			catch( System.Exception ) {
				throw new EGIS_Exception( __Global._rsrc( __Global.GIS_RS_ERR_FILEREAD ), self.Path, 0 );
			}

			// True on success; every failure throws instead.
			return result ;
		}

		/// <inheritdoc/>
		protected internal override int getNativeLine(
			float[] _buffer, int _linenr, int _startIdx, int _count
		) {
			int idx, i, startCol, row, count;
			long pos;
			Double acc;
			int result ;
			DRAROVEL_LayerBT self = this;

			try {
				count = ( _count ) ;
				row = (int)( FBitHeight - _Global.RoundS( _linenr / fileScale ) - 1 );
				if( row < 0 )   row = 0;

				// When dataSize is 2, setUp sizes only lineInts, but this method also returns
				// values through lineFloats.
				if( lineFloats == null )
					System.Array.Resize<float>( ref lineFloats,  FBitWidth) ;

				result   = _count ;
				// _startIdx is a cell index, unlike the byte offset used by getLine.
				startCol  = (int)_Global.RoundS( _startIdx / fileScale );
				if( ( lastLine != row ) ||
					( lastScale  != fileScale  )
				) {
					idx   = 0;
					acc = fileScale / 2;
					if( dataSize == 4 ) {
						pos = ( row + startCol * FBitHeight ) * 4 + 256;
						for( i = 0; i < FBitWidth; i++ ) {
							acc = acc + fileScale ;
							if (acc >= 1) {
								fileStream.Seek(pos, SeekOrigin.Begin);
								fileStream.ReadSingle(ref lineFloats[idx], 4);
								acc = acc - 1;
								idx++;
								if (idx == count)
									break ;
							}
							pos += FBitHeight * 4;
						}
					}
					else {
						pos = ( row + startCol * FBitHeight ) * 2 + 256;
						for( i = 0; i < FBitWidth; i++ ) {
							acc = acc + fileScale ;
							if (acc >= 1) {
								fileStream.Seek(pos, SeekOrigin.Begin);
								fileStream.ReadSmallInt(ref lineInts[idx], 2);
								acc = acc - 1;
								idx++;
								if (idx == count)
									break ;
							}
							pos += FBitHeight * 2;
						}

						// Integer samples are copied into lineFloats so both types are returned
						// from one array.
						for( i = 0; i < count; i++ ) {
							lineFloats[i] = lineInts[i] ;
						}
					}
					lastScale  = fileScale;
					lastLine   = row;
				}
				for( i = 0; i < count; i++ ) {
					_buffer[i] = lineFloats[i] ;
				}
			}
			catch( System.Exception ) {
				throw new EGIS_Exception( __Global._rsrc( __Global.GIS_RS_ERR_FILEREAD ), self.Path, 0 );
			}
			return result ;
		}


		/// <inheritdoc/>
		protected internal override void prepareMinMaxZ(
			Double _zoom = -1
		) {
			int col, row, k ;
			Double step, cols, acc;
			long colSize ;
			long pos ;
			float[] floats = null ;
			short[] ints = null ;

			if( dataSize == 2 ) {
				System.Array.Resize<short>( ref ints, FBitHeight) ;
				colSize = FBitHeight * 2 ;
			}
			else {
				System.Array.Resize<float>( ref floats, FBitHeight) ;
				colSize = FBitHeight * 4 ;
			}

			// A zoom in (0,1] keeps that fraction of columns, at least one; otherwise up to 200
			// columns are scanned. With width 1000 and the default, step is 0.2 and acc starts at
			// 0.1, so every fifth column is read.
			if( _zoom > 0 && _zoom <= 1 ) {
				cols = _Global.RoundS( FBitWidth * _zoom ) ;
				if( cols == 0 ) cols = 1 ;
			}
			else {
				if( 200 > FBitWidth )
					cols = FBitWidth ;
				else
					cols = 200 ;
			}

			step = cols / FBitWidth ;
			acc = step / 2 ;
			for( col = 0; col < FBitWidth; col++ ) {
				acc = acc + step ;
			    if ( acc >= 1 ) {
			    	acc -= 1 ;

				    // Column starts lie colSize bytes apart, so each sampled column needs one seek
				    // and then a sequential read of all its rows.
				    pos = colSize * col + 256 ;
				    fileStream.Seek(pos, SeekOrigin.Begin);
				    if( dataSize == 2 ) {
						for( row = 0; row < FBitHeight; row++ ) {
							fileStream.ReadSmallInt(ref ints[row], 2);
						}
				    }
				    else {
						for( row = 0; row < FBitHeight; row++ ) {
							fileStream.ReadSingle(ref floats[row], 4);
						}
				    }

				    // This only widens FMinZ and FMaxZ, so the caller must set their starting
				    // values first.
				    if( dataSize == 2 ) {
						for( k = 0; k < FBitHeight; k++ ) {
							if (ints[k] < FMinZ) FMinZ = ints[k];
							if (ints[k] > FMaxZ) FMaxZ = ints[k];
						}
				    }
				    else {
						for( k = 0; k < FBitHeight; k++ ) {
							if (floats[k] < FMinZ) FMinZ = floats[k];
							if (floats[k] > FMaxZ) FMaxZ = floats[k];
						}
				    }
				}
			}
			// Frees the temporary column buffers.
			if( dataSize == 2 ) {
				System.Array.Resize<short>( ref ints, 0) ;
			}
			else {
				System.Array.Resize<float>( ref floats,  0) ;
			}
		}

		// Destroy current layer.
		protected internal override void doDestroy() {
			//   free all resources (dynamic arrays, strings, objects)
			Dormant() ;

			// Dormant runs before the base teardown.
			base.doDestroy();
		}
#endregion Protected / Internal

#region Public

		/// <summary>
		///   Create objects instances and initialize it to default.
		/// </summary>
		public DRAROVEL_LayerBT() : base()
		{
			// Marks the layer as persistent, a native grid image and single-band; the no-data
			// value -9999 is also copied into Params.Pixel.GridNoValue.
			FSubType    |= (int)DRAROVEL_LayerSubType.Persistent ;
			FIsGridImage = true ;
			FNoDataValue = -9999 ;
			Params.Pixel.GridNoValue = FNoDataValue ;

			FIsNativeGridImage = true ;

			FBandsCount = 1 ;
		}

		/// <inheritdoc/>
		public override LorlaRel.RENNORIX.DRAROVEL_Layer.MetaClass GetMetaClass() {
			return DRAROVEL_LayerBT.MetaClass.Instance;
		}


		/// <summary>
		/// Uses the matching .prj file when the header's ExternalProjection is 1 and that file
		/// exists; otherwise builds the CS from the header's datum code and optional UTM fields.
		/// </summary>
		internal static void setupCS( ref T_LoadContext a ) {
			string prjPath ;
			DRAROVEL_CSDatum datum ;
			DRAROVEL_CSGeographicCoordinateSystem gcs ;
			DRAROVEL_CSAbstract unit ;
			DRAROVEL_CSProjParameters prms ;
			string name ;
			int epsg;

			prjPath = _Global.GetPathNoExt( a.Layer.Path ) + ".prj" ;
			if( ( a.Header.ExternalProjection == 1 ) && _Global.SafeFileExists(prjPath) ) {
				a.Layer.SetCSByWKTFile( prjPath ) ;
			}
			else {
				// Header codes 0 to 23 select an EPSG datum code; any other code is treated like
				// 23.
				switch( a.Header.Datum ) {
					case 0 : epsg = 6201; break;
					case 1 : epsg = 6209; break;
					case 2 : epsg = 6210; break;
					case 3 : epsg = 6202; break;
					case 4 : epsg = 6203; break;
					case 5 : epsg = 6715; break;
					case 6 : epsg = 6222; break;
					case 7 : epsg = 6230; break;
					case 8 : epsg = 6668; break;
					case 9 : epsg = 6631; break;
					case 10 : epsg = 6738; break;
					case 11 : epsg = 6236; break;
					case 12 : epsg = 6240; break;
					case 13 : epsg = 6267; break;
					case 14 : epsg = 6269; break;
					case 15 : epsg = 6135; break;
					case 16 : epsg = 106206; break;
					case 17 : epsg = 6277; break;
					case 18 : epsg = 6139; break;
					case 19 : epsg = 6178; break;
					case 20 : epsg = 6248; break;
					case 21 : epsg = 6301; break;
					case 22 : epsg = 6322; break;
					case 23 : epsg = 6326; break;
					default : epsg = 6326; break;
				}

				datum = __Global.CSDatumList().ByEPSG( epsg );
				// If a lookup fails, the method returns and leaves the layer's CS unchanged.
				if( datum == null )
					return ;

				gcs = __Global.CSGeographicCoordinateSystemList().Prepare(
										-1, "GCS_" + datum.WKT, datum.EPSG,
										8901, 9122
									) ;
				if( gcs == null )
					return ;
				// A positive HorizontalUnits gives a UTM projected system using the header's zone;
				// zero or below keeps the geographic system. Unit codes 1 to 3 pick a unit by EPSG
				// code, and any other code is treated like 1.
				if( a.Header.HorizontalUnits > 0 ) {
					prms = __Global.CSProjectedCoordinateSystemList().DefaultParamsForUTM( a.Header.UtmZone ) ;
					switch( a.Header.HorizontalUnits ) {
						case 1 : unit = __Global.CSUnitsList().ByEPSG(9001); break;
						case 2 : unit = __Global.CSUnitsList().ByEPSG(9002); break;
						case 3 : unit = __Global.CSUnitsList().ByEPSG(9003); break;
						default : unit = __Global.CSUnitsList().ByEPSG(9001); break;
					}
					// A positive zone is named N; zero or a negative zone is named S.
					if( a.Header.UtmZone > 0 )
						name = _Global.Format( "UTM Zone %dN", a.Header.UtmZone ) ;
					else
						name = _Global.Format( "UTM Zone %dS", a.Header.UtmZone ) ;
					// If the unit lookup fails, the layer gets an unknown coordinate system.
					if ( ( gcs != null ) && ( unit!= null) )
					{
						a.Layer.CS = __Global.CSProjectedCoordinateSystemList().Prepare(
							-1, name, gcs.EPSG, unit.EPSG,
							9807,
							prms
							) ;
					}
					else
						a.Layer.CS = __Global.CSUnknownCoordinateSystem() ;
				}
				else {
					a.Layer.CS = gcs ;
				}
			}
		}
#endregion Public
	}
}

namespace Internal
{
	using System;

	/// <summary>
	/// Fields are in file order; their read sizes add up to 66 bytes, and the samples start at byte
	/// 256.
	/// </summary>
	internal struct T_HeaderBT {
		internal Byte[]     Marker  ;
		internal int        Columns ;
		internal int        Rows ;
		internal ushort     DataSize ;
		internal ushort     FloatingPoint     ;
		internal ushort     HorizontalUnits   ;
		internal short      UtmZone ;
		internal short      Datum ;
		internal Double       Left  ;
		internal Double       Right ;
		internal Double       Bottom   ;
		internal Double       Top  ;
		internal ushort     ExternalProjection     ;
		internal float      VerticalScale       ;

		public int ReadFrom( LorlaRel.RTL.DRAROVEL_BaseStream a ) {
			// Marker is allocated once, with 10 bytes, and reused on later reads.
			if ( Marker == null )
				System.Array.Resize<byte>( ref Marker, 10);

			int total = a.Read( Marker, 10 ) +
			 a.ReadInteger(ref Columns, 4) +
			 a.ReadInteger(ref Rows, 4) +
			 a.ReadWord(ref DataSize, 2) +
			 a.ReadWord(ref FloatingPoint, 2) +
			 a.ReadWord(ref HorizontalUnits, 2) +
			 a.ReadSmallInt(ref UtmZone, 2) +
			 a.ReadSmallInt(ref Datum, 2) +
			 a.ReadDouble(ref Left, 8) +
			   a.ReadDouble(ref Right, 8) +
			 a.ReadDouble(ref Bottom, 8) +
			 a.ReadDouble(ref Top, 8) +
			 a.ReadWord(ref ExternalProjection, 2) +
			 a.ReadSingle(ref VerticalScale, 4) ;
			// Returns the sum of the values returned by the individual reads.
			return total ;
		}
	}
}
