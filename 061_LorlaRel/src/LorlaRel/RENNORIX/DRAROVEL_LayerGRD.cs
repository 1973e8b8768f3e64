/*
 * Reads elevation grids stored in a binary format with a version 6 or version 7 header, or in a
 * keyword-based text format, shows them as 24-bit colour-ramped images, and writes grid data back
 * out through DRAROVEL_FileGRD. On setUp the source is opened (a supplied Stream is first copied
 * into memory), testFormat picks binary or text, setHdrInfo fills size, extent, cell scale and
 * no-data value, checkDimensions rejects sizes the source cannot hold, and prepareImage loads the
 * values. Smaller grids are held whole in oGrid, while text grids over 200,000,000 cells keep only
 * each row's stream position and first value, and getLine, getNativeLine and getNativeValue
 * re-read tokens from the stream; this is why setUp keeps the stream open only when rowsPos was
 * allocated. Header parsing and value reading share fileToken, so the token that ends the header
 * is the first data value prepareImage consumes. SaveData and importPixelData write the grid in
 * horizontal strips of at most 256 rows.
 */
namespace LorlaRel.RENNORIX
{
	using System;
	using System.Linq;
	using System.Drawing ;
	using System.IO;

	using LorlaRel.RTL ;
	
	/// <summary>
	///   Grid layer. Grid layers consist of Grid (DEM) files.
	/// </summary>
	public class DRAROVEL_LayerGRD : DRAROVEL_LayerPixel
	{
		/// <summary>
		///   Metaobject (described and implements a class).
		/// </summary>
		public new class MetaClass : DRAROVEL_LayerPixel.MetaClass
				{
					/// <summary>
					///   Create an instance of the metaobject.
					/// </summary>
					protected internal MetaClass()
					{
					}

					/// <summary>
					///   Create an instance of an associated object.
					/// </summary>
					/// <returns>
					///   Instance of an object.
					/// </returns>
					public override object @new()
					{
						return new DRAROVEL_LayerGRD() ;
					}

					/// <summary>
					///   Returns a type of an associated object.
					/// </summary>
					/// <returns>
					///   Type of an object.
					/// </returns>
					public override Type ActualType()
					{
						return typeof( DRAROVEL_LayerGRD ) ;
					}
				
					/// <summary>
					///  Instance of the metaobject (described and implements a class).
					/// </summary>
					public static readonly new MetaClass Instance = new MetaClass() ;			
				}
		
		/// <summary>
		///   for GRD.
		/// </summary>
		internal struct __VectorOfFloat { public float[][] _array ; }

		/// <summary>
		/// Stream position just after the first token of each row. It is non-null only for
		/// streaming text grids, and its presence keeps fileStream open after setUp.
		/// </summary>
		protected internal long[]  rowsPos;
		/// <summary>
		/// First value of each row in streaming mode, kept separately because rowsPos points past
		/// it.
		/// </summary>
		protected internal float[] firstCol;

		/// <summary>
		/// Path of the source file; setUp sets it only for .GRD, .AGR and .ASC paths.
		/// </summary>
		protected internal string  fileName;
		
		/// <summary>
		/// Reader for header and values, a buffered wrapper over memoryStream or over the file.
		/// </summary>
		protected internal DRAROVEL_Stream fileStream;

		/// <summary>
		/// In-memory copy of a caller-supplied Stream, or null when reading from a file.
		/// </summary>
		protected internal System.IO.Stream memoryStream;

		/// <summary>
		/// Most recent token from getToken; after setHdrInfo on a text grid it holds the first data
		/// value.
		/// </summary>
		protected internal string fileToken;
		protected internal float[] lineBuffer;
		/// <summary>
		/// Lower-left cell centre from XLLCENTER/YLLCENTER, turned into a corner extent in
		/// setHdrInfo.
		/// </summary>
		protected internal Double xllCenter;
		protected internal Double yllCenter;
		protected internal Double xllCorner;
		protected internal Double yllCorner;
		/// <summary>
		/// Set from the BYTEORDER keyword.
		/// </summary>
		protected internal bool bigEndian;
		/// <summary>
		/// True when the first stored row is the bottom row (binary and DSAA); prepareImage then
		/// fills oGrid from the last index upward.
		/// </summary>
		protected internal bool reversedRowOrder;
		protected internal bool isBinary;
		/// <summary>
		/// 6 or 7 for binary grids, chosen by testFormat; selects header layout, value size and
		/// data offset.
		/// </summary>
		protected internal int surferVersion;
		/// <summary>
		/// Offset of the first value in a version 7 file, found while parsing its header.
		/// </summary>
		protected internal Int64 dataPosition;

		internal string getToken()
		{
			// Advances the stream by one token and keeps it in fileToken, which isToken and the
			// value parsers in prepareImage, getLine and getNativeLine read afterwards; callers
			// treat an empty token as end of input.
			fileToken = fileStream.ReadToken();
			string lResult = fileToken;
			return lResult ;
		}

		private long sourceSize()
		{
			// Uses the size of the memory copy when one exists, otherwise the length of fileName
			// on disk; this bounds the header and dimension checks.
			if( memoryStream != null )
				return TStreamExtender.Size( memoryStream ) ;
			return new System.IO.FileInfo( fileName ).Length ;
		}

		private void checkDimensions()
		{
			long size = sourceSize() ;

			// Neither dimension can exceed the byte count, since each cell needs at least one
			// byte, so both are bounded before they are multiplied in 64 bits.
			if( ( FBitWidth < 0 ) || ( FBitHeight < 0 ) || ( FBitWidth > size ) || ( FBitHeight > size ) )
				throw new EGIS_Exception( __Global._rsrc(__Global.GIS_RS_ERR_FILEREAD), this.Path, 0 );

			// Minimum bytes per cell and start of values: 1 byte from 0 for text, 4 bytes from 56
			// for version 6, 8 bytes from dataPosition for version 7. A 100 x 100 version 6 grid
			// needs 10,000 cells within (size - 56) / 4, so the source must hold at least 40,056
			// bytes.
			long cells = (long)FBitWidth * FBitHeight ;
			long bytes = isBinary ? ( surferVersion == 7 ? 8 : 4 ) : 1 ;
			long start = isBinary ? ( surferVersion == 7 ? dataPosition : 56 ) : 0 ;

			if( cells > ( size - start ) / bytes )
				throw new EGIS_Exception( __Global._rsrc(__Global.GIS_RS_ERR_FILEREAD), this.Path, 0 );
		}

		/// <summary>
		///   Import pixel data an external source (layer).
		/// </summary>
		/// <param name="_layer">
		///   layer source
		/// </param>
		/// <returns>
		///   True if successfully performed.
		/// </returns>
		protected internal override bool importPixelData(
			DRAROVEL_LayerPixel _layer
		)
		{
			
			DRAROVEL_Extent tmp_ext = new DRAROVEL_Extent() ;
			int block_x, blocks_x, xleft, block_w;
			int block_y, blocks_y, yleft, block_h;
			DRAROVEL_FileGRD fgr;
			bool result ;
			double bw, bh;
			__VectorOfFloat v = new __VectorOfFloat() ;

			result = false ;
			if( LorlaRel.RTL.__Global.IsStringEmpty( Path ) )
				return result ;

			// The height is recomputed from the extent using the x cell size, so cells stay
			// square: an extent 1000 wide and 500 tall with FBitWidth 200 gives bw 5 and
			// FBitHeight 100; if that differs, scaleY becomes -bw to match.
			bw = (  this.FExtent.XMax - this.FExtent.XMin  ) / FBitWidth ;
			if( LorlaRel.RTL.__Global.RoundS( ( this.FExtent.YMax - this.FExtent.YMin ) / bw ) != FBitHeight )
			{
				FBitHeight = (int)LorlaRel.RTL.__Global.RoundS( ( this.FExtent.YMax - this.FExtent.YMin ) / bw ) ;

				this.scaleY = -bw ;
			}

			fgr = new DRAROVEL_FileGRD(
				this.Path,
				this.FExtent,
				FBitWidth,
				FBitHeight,
				FSubFormat,
				96,
				this.CS
			);
			if( fgr == null )
				return result ;
			try
			{
				// The writer may settle on a different height; the layer adopts it and again makes
				// the y scale the negative of the x scale.
				if( FBitHeight != fgr.Height )
				{
					FBitHeight = fgr.Height ;

					this.scaleY = -scaleX ;
				}

				// Strips are full width and at most 256 rows tall. For 600 rows this gives
				// blocks_y 2 and yleft 88, so strips start at rows 0 and 256 and the 88-row
				// remainder starts at row 512. Because block_w equals FBitWidth, blocks_x is 1 and
				// xleft is 0 for any positive width.
				if( FBitHeight <= 256 )
					block_h = FBitHeight ;
				else
					block_h = 256;
				block_w = FBitWidth;

				blocks_x = FBitWidth/block_w;
				xleft = FBitWidth % block_w;
				blocks_y = FBitHeight/block_h;
				yleft = FBitHeight % block_h;

				bw = (  this.FExtent.XMax - this.FExtent.XMin  ) / FBitWidth ;
				bh = (  this.FExtent.YMax - this.FExtent.YMin  ) / FBitHeight ;

				if( blocks_y > 0 )
				{
					if( blocks_x == 0 )
					{
						blocks_x = 1;
						block_w = xleft;
						xleft = 0;
					}

					v._array = __Global.InitializeGrid( block_h, block_w ) ;
				}

				for( block_y = 0 ; block_y < blocks_y ; block_y++ )
				{
					// Strip extents are counted down from the top edge, since row 0 of each block
					// is its top row; with 256-row blocks, strip 1 spans FExtent.YMax - 512*bh to
					// FExtent.YMax - 256*bh.
					tmp_ext.YMax = this.FExtent.YMax - block_y * ( block_h * bh );
					tmp_ext.YMin = tmp_ext.YMax - block_h * bh ;

					for( block_x = 0 ; block_x < blocks_x ; block_x++ )
					{
						tmp_ext.XMin = this.FExtent.XMin + block_x * ( block_w * bw );
						tmp_ext.XMax = tmp_ext.XMin + block_w * bw ;

						// Each block is first filled with no-data, then overwritten with whatever
						// the source layer supplies for that extent, then cells equal to -99999
						// become -9999 before the block is written at its pixel offset.
						setNoDataTable( v._array );
						_layer.GetGrid( tmp_ext, v._array );
						__const_v2( ref v );

						fgr.WriteGrid(
							block_x * block_w,
							block_y * block_h,
							v._array
						);
					}

					if( xleft != 0 )
					{
						v._array = null ;
                        v._array = __Global.InitializeGrid(block_h, xleft);

						tmp_ext.XMin = this.FExtent.XMax - xleft * bw;
						tmp_ext.XMax = this.FExtent.XMax ;
						setNoDataTable( v._array );

						_layer.GetGrid( tmp_ext, v._array );

						__const_v2( ref v );

						fgr.WriteGrid(
							blocks_x * block_w,
							block_y * block_h,
							v._array
						);
						
						v._array = null ;
						v._array = __Global.InitializeGrid( block_h, block_w ) ;
					}
				}

				// The last partial strip of yleft rows is taken from the bottom edge of the extent
				// and written after the full strips, at row blocks_y * block_h.
				if( yleft != 0 )
				{
					tmp_ext.YMin = this.FExtent.YMin ;
					tmp_ext.YMax = this.FExtent.YMin + yleft * bh ;

					if( blocks_x > 0 )
					{
						v._array = null ;
						v._array = __Global.InitializeGrid( yleft, block_w ) ;
						setNoDataTable( v._array );

						for( block_x = 0 ; block_x < blocks_x ; block_x++ )
						{
							tmp_ext.XMin = this.FExtent.XMin + block_x * ( block_w * bw );
							tmp_ext.XMax = tmp_ext.XMin + block_w * bw ;

							_layer.GetGrid( tmp_ext, v._array );
							__const_v2( ref v );

							fgr.WriteGrid(
								block_x * block_w,
								blocks_y * block_h,
								v._array
							);
						}
					}

					if( xleft != 0 )
					{
						tmp_ext.XMin = this.FExtent.XMax - xleft * bw;
						tmp_ext.XMax = this.FExtent.XMax ;

						v._array = null ;
						v._array = __Global.InitializeGrid( yleft, xleft ) ;
						setNoDataTable( v._array );

						_layer.GetGrid( tmp_ext, v._array );
						__const_v2( ref v );

						fgr.WriteGrid(
							blocks_x * block_w,
							blocks_y * block_h,
							v._array
						);
					}
				}
				v._array = null ;
			}
			finally
			{
				object obj = fgr ;
				// The writer is released in every case; if GetGrid or WriteGrid throws, the
				// exception propagates and true is not returned.
				LorlaRel.RTL.__Global.FreeObject( ref obj );
				fgr = (DRAROVEL_FileGRD)obj ;
			}

			result = true ;
			return result ;
		}

		/// <summary>
		///   Internal procedure to be called as a constructor;
		/// </summary>
		protected internal override void setUp()
		{
			// Layers created through Build are already built and skip loading from a source.
			if( this.isBuilt ) return ;

			DRAROVEL_Extent tmpext = __Global.GisExtent( 0,0,0,0 ) ;

			try
			{
				RaiseBusyPrepare( this, LorlaRel.RTL.__Global.Format( __Global._rsrc(__Global.GIS_RS_BUSY_READ), new object[] { Name } ) ) ;
				try
				{

					// Only these three extensions set fileName, which the file branch below and
					// sourceSize both rely on.
					string ext = LorlaRel.RTL.__Global.UpperCase( __Global.GetFileExt( this.Path ) );
					if( ( ext == ".GRD" ) || ( ext == ".AGR" ) || ( ext == ".ASC" )  )
						this.fileName = this.Path ;

					// When a Stream was supplied, its whole content is copied from position 0 into
					// a memory stream, so later seeks and sourceSize work on that copy and not on
					// the caller's stream.
					if( this.Stream != null )
					{
						this.Stream.Position = 0 ;
						memoryStream = new DRAROVEL_MemoryStream() ;
						TStreamExtender.CopyFrom( this.memoryStream, this.Stream, TStreamExtender.Size( this.Stream ) ) ;
						memoryStream.Position = 0 ;

						this.fileStream = new DRAROVEL_BufferedStream( memoryStream ) ;

					}
					else
						this.fileStream = new DRAROVEL_BufferedFileStream( this.fileName, DRAROVEL_StreamMode.Read ) ;

					// testFormat must run first because setHdrInfo branches on isBinary and
					// surferVersion. A header that fails to parse is not fatal here: scale and
					// extent are reset to zero, and checkDimensions then decides whether the
					// dimensions read so far are usable.
					try
					{
						this.testFormat();
						this.setHdrInfo();
					}
					catch (Exception) { scaleX = 0 ; scaleY = 0 ; Extent = tmpext ; }

					this.checkDimensions();

					realBitCount = 24;

					colorsNo = 0;

					// Each pixel is rendered as 3 bytes, so a width of 100 gives realLineWidth
					// (2400 + 7) / 8 = 300 and intLineWidth 300.
					realLineWidth = (FBitWidth * realBitCount + 7) / 8;

					intLineWidth = FBitWidth * 3 ;

					// lineBuffer holds one full row; getLine and getNativeLine fill it in
					// streaming mode and convertLineToLE works on it.
					System.Array.Resize<float>( ref lineBuffer, FBitWidth ) ;

					// A Z range of 0..0 means no range was known (the header gave none). It is set
					// inverted so that any value read by prepareImage widens it.
					if( ( this.FMaxZ == 0 ) && ( this.FMinZ == 0 ) )
					{
						this.FMaxZ = -3.4e+38f ;
						this.FMinZ = 3.4e+38f ;
					}

					this.prepareImage() ;

					FIsGridImage = true ;
					FIsNativeGridImage = true ;

					// If the range is still inverted after loading (for example binary data with
					// no usable header range, since prepareImage only tracks values for text), it
					// is rebuilt by scanning the in-memory grid.
					if( this.FMaxZ < this.FMinZ )
					{
						FMaxZ = -3.4e+38f ;
						FMinZ = 3.4e+38f ;

						prepareMinMaxZ() ;
					}

					this.Extent3D = __Global.GisExtent3D(
						Extent.XMin, Extent.YMin, FMinZ,
						Extent.XMax, Extent.YMax, FMaxZ
					);

					base.setUp();

					// FAge is only set when Path names an existing file.
					if ( __Global.SafeFileExists( Path ) )
						FAge = __Global.GisFileAge( Path ) ;

					if( isBinary )
						FFileInfo = LorlaRel.RTL.__Global.Format( "Golden Software %d Binary Grid Format (GRD)\r\n%d x %d", new object[] { surferVersion,  FBitWidth, FBitHeight } );
					else
                    {
                        if (reversedRowOrder)
                            FFileInfo = LorlaRel.RTL.__Global.Format("Golden Software Surfer ASCII Grid Format (GRD)\r\n%d x %d", new object[] { FBitWidth, FBitHeight });
                        else
                            FFileInfo = LorlaRel.RTL.__Global.Format("Arc/Info ASCII Grid Format (GRD)\r\n%d x %d", new object[] { FBitWidth, FBitHeight });
					} 
				}
				finally
				{
					// The stream is closed here unless prepareImage allocated rowsPos, because
					// streaming mode keeps re-reading rows from it.
					if ( this.rowsPos == null )
					{
						object obj = fileStream ;
						LorlaRel.RTL.__Global.FreeObject( ref obj );
						fileStream = (DRAROVEL_Stream)obj ;
					}
						
					RaiseBusyRelease( this );
				}
			}
			catch ( Exception )
			{
				// Any failure during loading, including from checkDimensions or prepareImage, is
				// rethrown as a file-read EGIS_Exception naming Path.
				throw new EGIS_Exception( __Global._rsrc(__Global.GIS_RS_ERR_FILEREAD), this.Path, 0 );
			}			
		}

		/// <summary>
		///   Set header information.
		/// </summary>
		protected internal  void setHdrInfo()
		{
			DRAROVEL_Extent Extent ;
			bool XY_Center ;
			UInt16 W;
			double DWA;
			int BitLen, BitRead;
			int Head;
			int RecSize;

			// The header range starts inverted and only replaces the layer's range at the end if
			// the header supplied a valid one.
			float ZMax = -3.4e+38f ;
			float ZMin = 3.4e+38f ;

			this.reversedRowOrder = false ;
			XY_Center = false ;

			Extent = new DRAROVEL_Extent();

			W = 0;
			DWA = 0;
			BitLen = 0;
			BitRead = 0;
			Head = 0;
			RecSize = 0;


			if( isBinary )
			{
				// Binary grids use this fixed no-data value unless the version 7 header overrides
				// it below; any cell equal to it is treated as missing.
				this.Params.Pixel.GridNoValue = 1.701410009187828e+38;

				if( this.surferVersion == 6 )
				{
					// Version 6 header: the 4-byte signature is followed by width and height as
					// 2-byte words, then X min, X max, Y min, Y max, Z min and Z max as doubles,
					// ending at byte 4 + 2 + 2 + 6 x 8 = 56, where prepareImage starts reading
					// values.
					fileStream.Position = 4;

					this.fileStream.ReadWord( ref W , 2 );
					FBitWidth = W;

					this.fileStream.ReadWord( ref W , 2 );
					this.FBitHeight = W;
					
					this.fileStream.ReadDouble( ref DWA, 8 );
					Extent.XMin = DWA;

					this.fileStream.ReadDouble( ref DWA, 8 );
					Extent.XMax = DWA;

					this.fileStream.ReadDouble( ref DWA, 8 );
					Extent.YMin = DWA;

					this.fileStream.ReadDouble( ref DWA, 8 );
					Extent.YMax = DWA;

					this.fileStream.ReadDouble( ref DWA, 8 );
					ZMin = (float)DWA;

					this.fileStream.ReadDouble( ref DWA, 8 );
					ZMax = (float)DWA;
				}
				else if( this.surferVersion == 7 )
				{
					// Version 7 is a sequence of tagged records. The first 12 bytes (tag, size and
					// a third integer) are read, then tag/size pairs are read and each record body
					// is skipped until the tag equals 1145655879, whose record supplies the grid
					// header. Bounds checks turn a truncated file or a bad size into a read error
					// instead of a seek past the end.
					fileStream.Position = 0;

					this.fileStream.ReadInteger( ref Head , 4 );
					this.fileStream.ReadInteger( ref RecSize , 4 );
					this.fileStream.ReadInteger( ref BitRead , 4 );

					long size = sourceSize() ;

					while( Head != 1145655879 )
					{
						if( fileStream.Position + 8 > size )
							throw new EGIS_Exception( __Global._rsrc(__Global.GIS_RS_ERR_FILEREAD), this.Path, 0 );

						this.fileStream.ReadInteger( ref Head , 4 );
						this.fileStream.ReadInteger( ref RecSize , 4 );

						if( Head != 1145655879 )
						{
							if( ( RecSize < 0 ) || ( fileStream.Position + RecSize > size ) )
								throw new EGIS_Exception( __Global._rsrc(__Global.GIS_RS_ERR_FILEREAD), this.Path, 0 );

							fileStream.Position = fileStream.Position + RecSize;
						}
					}

					// Unlike version 6, rows come before columns here.
					this.fileStream.ReadInteger( ref BitLen , 4 );
					FBitHeight = BitLen;

					this.fileStream.ReadInteger( ref BitLen , 4 );
					FBitWidth = BitLen;

					this.fileStream.ReadDouble( ref DWA , 8 );
					Extent.XMin = DWA;

					this.fileStream.ReadDouble( ref DWA , 8 );
					Extent.YMin = DWA;

					this.fileStream.ReadDouble( ref DWA , 8 );
					// The header gives the lower-left node and the spacing, so the far node is
					// origin + spacing x (count - 1); for 3 columns from X 0 with spacing 10, XMax
					// is 20. The half-scale widening at the end of this method is then applied to
					// these values.
					Extent.XMax = Extent.XMin + DWA * ( FBitWidth - 1 );

					this.fileStream.ReadDouble( ref DWA , 8 );
					Extent.YMax = Extent.YMin + DWA * ( FBitHeight - 1 );

					this.fileStream.ReadDouble( ref DWA , 8 );
					ZMin = (float)DWA;

					this.fileStream.ReadDouble( ref DWA , 8 );
					ZMax = (float)DWA;

					// One double is read and discarded before the no-data value.
					this.fileStream.ReadDouble( ref DWA , 8 );
					this.fileStream.ReadDouble( ref DWA , 8 );
					this.Params.Pixel.GridNoValue = DWA;

					// The tag and size of the next record are skipped so dataPosition lands on the
					// first value; values here are 8-byte doubles.
					this.fileStream.ReadInteger( ref Head , 4 );
					this.fileStream.ReadInteger( ref RecSize , 4 );

					this.dataPosition = fileStream.Position ;
				}

				this.FNoDataValue = (float)this.Params.Pixel.GridNoValue ;

				this.redTransp[0] = 1 ;
				this.greenTransp[0] = 1 ;
				this.blueTransp[0] = 1 ;

				// scaleY is negative because each row step lowers Y. Binary rows are stored bottom
				// row first, hence reversedRowOrder.
				this.scaleX = ( Extent.XMax - Extent.XMin ) / FBitWidth ;
				this.scaleY = ( Extent.YMin - Extent.YMax ) / FBitHeight ;
				this.reversedRowOrder = true ;
			}
			else
			{
				// Text header: tokens are read one by one and matched against keywords. A token
				// starting with a letter that matches no keyword is passed over. The first token
				// starting with anything else ends the loop and stays in fileToken as the first
				// data value for prepareImage. An empty token means end of input.
				do
				{
					this.getToken() ;

					if ( LorlaRel.RTL.__Global.IsStringEmpty( this.fileToken ) )
						break ;

					if (isToken("NCOLS"))
					{
						FBitWidth = LorlaRel.RTL.__Global.StrToInt(this.getToken()) ;
					}
					else if (isToken("NROWS"))
					{
						FBitHeight = LorlaRel.RTL.__Global.StrToInt(this.getToken()) ;
					}
					else if (isToken("XLLCORNER"))
					{
						Extent.XMin = LorlaRel.RTL.__Global.DotStrToFloat(this.getToken()) ;
					}
					else if (isToken("YLLCORNER"))
					{
						Extent.YMin = LorlaRel.RTL.__Global.DotStrToFloat(this.getToken()) ;
					}
					else if (isToken("XLLCENTER"))
					{
						xllCenter = LorlaRel.RTL.__Global.DotStrToFloat(this.getToken()) ;

						XY_Center = true ;
					}
					else if (isToken("YLLCENTER"))
					{
						yllCenter = LorlaRel.RTL.__Global.DotStrToFloat(this.getToken()) ;

						XY_Center = true ;
					}
					else if (isToken("CELLSIZE"))
					{
						this.scaleX = LorlaRel.RTL.__Global.DotStrToFloat(this.getToken());
					}
					else if (isToken("XDIM"))
					{
						this.scaleX = LorlaRel.RTL.__Global.DotStrToFloat(this.getToken());
					}
					else if (isToken("YDIM"))
					{
						this.scaleY = LorlaRel.RTL.__Global.DotStrToFloat(this.getToken());
					}
					else if (isToken("DX"))
					{
						this.scaleX = LorlaRel.RTL.__Global.DotStrToFloat(this.getToken());
					}
					else if (isToken("DY"))
					{
						this.scaleY = LorlaRel.RTL.__Global.DotStrToFloat(this.getToken());
					}
					else if (isToken("NODATA_VALUE"))
					{
						// A no-data value also sets the first entry of each transparency table, as
						// the binary and DSAA branches do.
						this.Params.Pixel.GridNoValue = LorlaRel.RTL.__Global.DotStrToFloat(this.getToken()) ;
						this.FNoDataValue = (float)this.Params.Pixel.GridNoValue ;

						this.redTransp[0] = 1 ;
						this.greenTransp[0] = 1 ;
						this.blueTransp[0] = 1 ;
					}
					else if (isToken("BYTEORDER"))
					{	this.getToken() ;
				
						// BYTEORDER takes the following token as its value; only MSBFIRST sets
						// bigEndian.
						if (isToken("MSBFIRST"))
							bigEndian = true ;
						else
							bigEndian = false ;
					}
					else if (isToken("DSAA"))
					{
						// The DSAA signature is followed by exactly eight values in fixed order:
						// columns, rows, X min, X max, Y min, Y max, Z min, Z max. Rows are stored
						// bottom row first, and the extents are widened by half a scale step at
						// the end, like the binary extents.
						this.reversedRowOrder = true;

						this.FBitWidth = LorlaRel.RTL.__Global.StrToInt(this.getToken()) ;
						this.FBitHeight = LorlaRel.RTL.__Global.StrToInt(this.getToken()) ;
						Extent.XMin = LorlaRel.RTL.__Global.DotStrToFloat(this.getToken()) ;
						Extent.XMax = LorlaRel.RTL.__Global.DotStrToFloat(this.getToken()) ;
						Extent.YMin = LorlaRel.RTL.__Global.DotStrToFloat(this.getToken()) ;
						Extent.YMax = LorlaRel.RTL.__Global.DotStrToFloat(this.getToken()) ;
						ZMin        = (float)LorlaRel.RTL.__Global.DotStrToFloat(this.getToken()) ;
						ZMax        = (float)LorlaRel.RTL.__Global.DotStrToFloat(this.getToken()) ;

						this.scaleX = ( Extent.XMax - Extent.XMin ) / FBitWidth ;
						this.scaleY = ( Extent.YMin - Extent.YMax ) / FBitHeight ;

						this.Params.Pixel.GridNoValue = 1.701410009187828e+38 ;
						this.FNoDataValue = (float)this.Params.Pixel.GridNoValue ;

						this.redTransp[0] = 1 ;
						this.greenTransp[0] = 1 ;
						this.blueTransp[0] = 1 ;
					}
					else if ( !( ( this.fileToken[0] >= 'A' && this.fileToken[0] <= 'Z' )
							  || ( this.fileToken[0] >= 'a' && this.fileToken[0] <= 'z' ) ) )
						break;

				} while ( !LorlaRel.RTL.__Global.IsStringEmpty( this.fileToken ) );
			}

			// The header range is adopted only if the layer has no range yet (max <= min, which
			// includes the initial 0..0) and the header range is valid.
			if( ( FMaxZ <= FMinZ ) && ( ZMax >= ZMin ) )
			{
				FMaxZ = ZMax ;
				FMinZ = ZMin ;
			}

            // Headers with a single CELLSIZE leave scaleY at 0; it then mirrors scaleX with a
            // negative sign.
            if (this.scaleY == 0)
                this.scaleY = -this.scaleX ;

			// Cell-centre headers: the lower-left centre is moved half a cell out to the corner.
			// With cellsize 10, xllcenter 5 and yllcenter 5, scaleY is -10, so XMin is 0 and YMin
			// is 5 + (-10)/2 = 0. The upper edges add width and height times the absolute cell
			// size.
			if( XY_Center )
			{
				Extent.XMin = xllCenter - this.scaleX / 2 ;
				Extent.YMin = yllCenter + this.scaleY / 2 ;

				Extent.XMax = Extent.XMin + FBitWidth * Math.Abs(this.scaleX);
				Extent.YMax = Extent.YMin + FBitHeight * Math.Abs(this.scaleY);
			}
			else if( this.isBinary || this.reversedRowOrder )
			{
				// Binary and DSAA extents are widened by half a scale step on every side; since
				// scaleY is negative, YMax grows and YMin shrinks.
				Extent.XMin = Extent.XMin - this.scaleX / 2 ;
				Extent.XMax = Extent.XMax + this.scaleX / 2 ;

				Extent.YMax = Extent.YMax - this.scaleY / 2 ;
				Extent.YMin = Extent.YMin + this.scaleY / 2 ;
			}
			else
			{
				// Corner headers keep the lower-left corner and place the upper edges one full
				// cell per column or row away; XLLCORNER 100 with 50 columns of size 2 gives XMax
				// 200.
				Extent.XMax = Extent.XMin + FBitWidth * Math.Abs(this.scaleX);
				Extent.YMax = Extent.YMin + FBitHeight * Math.Abs(this.scaleY);
			}

			this.Extent = Extent ;
		}

		/// <summary>
		///  Test format
		/// </summary>
		protected internal void testFormat()
		{
			string buf = null ;

			// Only the first four characters decide the format. Anything other than the two binary
			// signatures, including DSAA and keyword headers, is left to the text parser. The
			// position is rewound afterwards so the header is read from the start.
			fileStream.Position = 0 ;

			this.fileStream.ReadAsciiString( ref buf, 4 );
			buf = LorlaRel.RTL.__Global.UpperCase( buf );


			if (buf == "DSBB")
			{
				this.isBinary = true;
				this.surferVersion = 6 ;
			}
			else if (buf == "DSRB")
			{
				this.isBinary = true;
				this.surferVersion = 7 ;
			}
			else
			{
				this.isBinary = false;
			}

			fileStream.Position = 0 ;
		}

		/// <summary>
		///  Convert line from BigEndian to LittleEndian.
		/// </summary>
		protected internal void convertLineToLE()
		{
			int j;

			// Reverses the byte order of each of the first FBitWidth values in lineBuffer in
			// place.
			for( j = 0 ; j < FBitWidth ; j ++ )
				lineBuffer[j] = __Global.SwapSingle( lineBuffer[j] ) ;
		}

		/// <summary>
		///  Test min-max Z;
		/// </summary>
		protected internal override void prepareMinMaxZ( double _zoom = -1 )
		{
			int i, j;

			// Widens FMinZ/FMaxZ over every cell not equal to FNoDataValue. In streaming mode
			// oGrid is null and the range is left unchanged; _zoom is not used here.
			if( oGrid != null )
			{
				for( i = 0 ; i < FBitHeight ; i++ )
					for( j = 0 ; j < FBitWidth ; j++ )
					{
						if( oGrid[i][j] != FNoDataValue )
						{
							if( oGrid[i][j] < FMinZ )
								FMinZ = oGrid[i][j] ;

							if( oGrid[i][j] > FMaxZ )
								FMaxZ = oGrid[i][j];
						}
					}
			}
		} //prepareMinMaxZ

		/// <summary>
		/// Prepare image, read file...
		/// </summary>
		protected internal void prepareImage()
		{
			
			int i, j, count ;
			int lineIndex ;
			bool stopAsked ;
			double tmpd = 0 ;
			float tmpf = 0 ;
			float minZ ;
			float maxZ ;

			minZ = 3.4e+38f ;
			maxZ = -3.4e+38f ;
			// Binary grids are always loaded whole. Text grids above 200,000,000 cells (for
			// example 20,000 x 20,000) switch to streaming mode: they keep one stream position and
			// one first value per row, and oGrid is not allocated.
			if( isBinary )
				oGrid = __Global.InitializeGrid( FBitHeight, FBitWidth ) ;
			else
			{
				if( (long)FBitHeight * FBitWidth > 200000000 )
				{
					System.Array.Resize<long>( ref rowsPos, FBitHeight ) ;
					System.Array.Resize< float>( ref firstCol, FBitHeight ) ;
				}
				else
					oGrid = __Global.InitializeGrid( FBitHeight, FBitWidth ) ;
			}

			count = 0 ;

			// Moves to the first value: offset 56 for version 6, the position found in the header
			// for version 7. Text reading simply continues from the token where header parsing
			// stopped.
			if( isBinary )
				switch( this.surferVersion )
				{
					case 6 :
						fileStream.Position = 56 ;
						break ;
					case 7 :
						fileStream.Position = dataPosition ;
						break ;
					default :
						break;
				}

			for( i = 0 ; i < FBitHeight ; i ++ )
			{
				// With reversedRowOrder the first stored row is the bottom one: in a 100-row grid,
				// file row 0 goes to index 99 and file row 99 to index 0.
				if( reversedRowOrder )
					lineIndex = FBitHeight - 1 - i ;
				else
					lineIndex = i ;

				// The busy callback runs on rows 0, 200, 400 and so on (count is 1, 201, 401 ...).
				// If it reports a stop, the remaining rows are left unread.
				if( ++count % 200 == 1 )
				{
					stopAsked = RaiseBusyShake( this, i, FBitHeight ) ;

					if( stopAsked )
						break;
				}

				for( j = 0 ; j < FBitWidth ; j ++ )
				{
					if( isBinary )
					{
						switch( this.surferVersion )
						{
							case 6 :

								this.fileStream.ReadSingle( ref tmpf, 4 );
								oGrid[lineIndex][j] = tmpf ;
								break;

							case 7 :

								this.fileStream.ReadDouble( ref tmpd, 8 );
								oGrid[lineIndex][j] = (float)tmpd ;
								break;
							default:
								break;
						}
					}
					else
					{
						// Running out of tokens ends loading early, and the Z range update and
						// FSubFormat assignment at the end are then skipped.
						if( LorlaRel.RTL.__Global.IsStringEmpty( fileToken ) )
							return;

						// Any token not starting with a digit or sign, such as a word or a value
						// starting with a point, becomes FNoDataValue. A lone sign, or a sign
						// followed by a non-digit such as "-" or "+x", does too.
						if( !( ( fileToken[0] >= '0' && fileToken[0] <= '9' )
							 || ( fileToken[0] == '-' ) || (fileToken[0] == '+' )
						   )
						  )
						{
							tmpf = FNoDataValue ;
						}
						else
						{
							if( ( ( fileToken[0] == '-' ) || (fileToken[0] == '+' ) )
								&& ( ( fileToken.Length < 2 ) || !( fileToken[1] >= '0' && fileToken[1] <= '9' ) ) )
							{
								tmpf = FNoDataValue ;
							}
							else
								tmpf = (float)LorlaRel.RTL.__Global.DotStrToFloat( fileToken ) ;

						}

						if( tmpf != FNoDataValue )
						{
							if( tmpf < minZ )
								minZ = tmpf ;
							if( tmpf > maxZ )
								maxZ = tmpf ;
						}

						// In streaming mode only column 0 is stored, together with the stream
						// position just after that token. Every token is still read, so the next
						// row's start is found.
						if( rowsPos != null )
						{
							if ( j == 0 )
							{
								firstCol[lineIndex] = tmpf ;
								rowsPos[lineIndex] = this.fileStream.Position ;
							}
						}
						else
							oGrid[lineIndex][j] = tmpf;

						this.getToken();

					}

				}//for j
			}

			// A valid range found in text data (max > min) replaces the layer range only if that
			// range is still empty or inverted.
			if( ( FMaxZ <= FMinZ ) && ( maxZ > minZ ) )
			{
				FMaxZ = maxZ ;
				FMinZ = minZ ;
			}

			// The first listed subformat becomes the layer's subformat.
			this.FSubFormat = Capabilities[0] ;
		}

		/// <summary>
		/// Fill buffer with that one scan line. Does not properly create
		/// the DIB header, so your buffer should be big enough to fit a whole
		/// RawBitmap - i.e. use (Width+3) AND Not 3. Overloaded.
		/// </summary>
		/// <param name="_buffer"> 
		/// Buffer address into which to place the generated data
		/// </param>
		/// <param name="_offset">
		/// Buffer offset where start to place the data
		/// </param>
		/// <param name="_linenr">
		/// ScanLine number (starting at 0)
		/// </param>
		/// <param name="_start">
		/// Starting row
		/// </param>
		/// <param name="_bytes">
		/// Number of bat
		/// </param>
		/// <returns>
		/// Number of bytes read.
		/// </returns>
		protected internal override int getLine(
			byte[] _buffer  ,
			int    _offset  ,
			int    _linenr  ,
			int    _start   ,
			int    _bytes
		)
		{
			DRAROVEL_Color color ;
			int j, startpos, pixCnt, rowIdx;
			int readcount;
			
			try
			{
				// _bytes and _start count 3 bytes per pixel, so _start 30 and _bytes 60 mean
				// pixels 10 to 29. Pixels are written as blue, green, red; no-data pixels take
				// colorNoData and set makeTransparent. The returned count is always _bytes.
				pixCnt = (int)(_bytes/3);
				rowIdx = _linenr;
				readcount = _bytes;
				startpos = (int)(_start/3);
				j = 0;
				// Streaming mode rebuilds the row from its first value and stored stream position.
				// Later tokens can only be reached in order, so every value from column 1 up to
				// the last requested pixel is parsed into lineBuffer, including those left of
				// startpos.
				if( rowsPos != null )
				{
					this.lineBuffer[0] = firstCol[rowIdx];
					this.fileStream.Position = rowsPos[rowIdx];

					for( int i = 1 ; i < startpos + pixCnt ; i++ )
					{
						getToken();
						this.lineBuffer[i] = (float)LorlaRel.RTL.__Global.DotStrToFloat( fileToken );
					}
					// The loop handles all pixels but the last, which is written after it, so
					// pixCnt must be at least 1.
					for( int i = startpos; i < startpos + pixCnt -1; i++ )
					{
						if( lineBuffer[i] == FNoDataValue )
						{
							color = colorNoData ;
							_buffer[_offset + j] = color.B;
							_buffer[_offset + j + 1] = color.G;
							_buffer[_offset + j + 2] = color.R;

							this.makeTransparent = true ;
						}
						else
						{
							color = GetColorRamp( lineBuffer[i] );
							_buffer[_offset + j] = color.B;
							_buffer[_offset + j + 1] = color.G;
							_buffer[_offset + j + 2] = color.R;
						}
						j = j + 3 ;
					}
					if( lineBuffer[startpos + pixCnt - 1] == FNoDataValue)
					{
						this.makeTransparent = true ;

						color = colorNoData ;
					}
					else
						color = GetColorRamp( lineBuffer[startpos + pixCnt -1 ] );

					_buffer[_offset + j] = color.B ;
					_buffer[_offset + j + 1] = color.G ;
					_buffer[_offset + j + 2] = color.R ;

					return readcount ;
				}

				// In-memory mode reads the same pixel range straight from oGrid.
				for( int i = startpos ; i < startpos + pixCnt - 1 ; i++ )
				{
					if( oGrid[rowIdx][i] == FNoDataValue )
					{
						color = colorNoData ;
						_buffer[_offset + j] = color.B;
						_buffer[_offset + j + 1] = color.G;
						_buffer[_offset + j + 2] = color.R;

						this.makeTransparent = true ;
					}
					else
					{
						color = GetColorRamp( oGrid[rowIdx][i] );
						_buffer[_offset + j] = color.B;
						_buffer[_offset + j + 1] = color.G;
						_buffer[_offset + j + 2] = color.R;
					}
					j = j + 3 ;
				}

				if( oGrid[rowIdx][startpos + pixCnt - 1] == FNoDataValue)
				{
					this.makeTransparent = true ;

					color = colorNoData ;
				}
				else
					color = GetColorRamp( oGrid[rowIdx][startpos + pixCnt -1 ] );

				_buffer[_offset + j] = color.B ;
				_buffer[_offset + j + 1] = color.G ;
				_buffer[_offset + j + 2] = color.R ;
			}
			catch (Exception) { throw new EGIS_Exception(__Global._rsrc(__Global.GIS_RS_ERR_FILEREAD), Path, 0); }

			return readcount ;

		}

		/// <summary>
		///   For a given pixel (internal only), return its value.
		/// </summary>
		/// <param name="_pt">
		///   pixel
		///  </param>
		/// <param name="_ar">
		///   falue
		///  </param>
		/// <returns>
		///   True if returned; otherwise False.
		/// </returns>
		protected internal override bool getNativeValue(
			System.Drawing.Point _pt,
			double[] _ar
		)
		{
			float[] tarr = null;
			bool bres ;

			try
			{
				bres = true ;
				if( ( _pt.Y < 0 ) || ( _pt.Y >= FBitHeight ) )
					return bres ;

				// Streaming mode reads the row prefix up to and including column X through
				// getNativeLine and takes its last element; the result is false only when that
				// value equals FNoDataValue.
				if( rowsPos != null )
				{
					System.Array.Resize( ref tarr, _pt.X + 1 );
					this.getNativeLine( tarr, _pt.Y, 0, _pt.X + 1 );
					_ar[0] = tarr[ _pt.X ];
					if( _ar[0] == FNoDataValue )
						bres = false ;
					return bres;
				}

				_ar[0] = oGrid[ _pt.Y ][ _pt.X ];
				if (_ar[0] == FNoDataValue)
					bres = false;
			}
			catch (Exception) { throw new EGIS_Exception(__Global._rsrc(__Global.GIS_RS_ERR_FILEREAD), Path, 0); }
			return bres ;
		}

		/// <summary>
		///   For a given row (only internal), return its values.
		/// </summary>
		/// <param name="_buffer">
		///   buffer
		///  </param>
		/// <param name="_linenr">
		///   line number - only internal !
		///  </param>
		/// <param name="_startIdx">
		///   start index
		///  </param>
		/// <param name="_count">
		///   how many values starting from index
		///  </param>
		/// <returns>
		///   How many values have been canceled.
		/// </returns>
		protected internal override int getNativeLine(
			float[] _buffer, 
			int _linenr, 
			int _startIdx, int _count
		)
		{
			int i, readcount ;

			readcount = 0 ;
			try
			{
				// Rows outside 0..FBitHeight-1 return 0 values. Layers created by Build keep their
				// data in the base class and are served there.
				if( ( _linenr < 0 ) || ( _linenr >= FBitHeight ) )
					return readcount ;

				if( isBuilt )
				{
					readcount = base.getNativeLine( _buffer, _linenr, _startIdx, _count );
					return readcount ;
				}

				readcount = _count ;
				// Streaming mode works as in getLine: after the first value is restored, tokens 1
				// through _startIdx + _count - 1 are parsed in order and the requested slice is
				// copied. For _startIdx 5 and _count 3, tokens 1 to 7 are read and
				// lineBuffer[5..7] is returned.
				if( rowsPos != null )
				{
					this.lineBuffer[0] = firstCol[_linenr];
					this.fileStream.Position = rowsPos[_linenr];

					for( i = 1 ; i < _startIdx + _count ; i++ )
					{
						getToken();
						this.lineBuffer[i] = (float)LorlaRel.RTL.__Global.DotStrToFloat( fileToken );
					}

					// for posibility to use an existing grid buffer
					for( i = 0; i < _count; i++ )
						_buffer[i] = lineBuffer[i + _startIdx] ;

					return readcount ;
				}

				// for posibility to use an existing grid buffer
				for( i = 0; i < _count; i++ )
					_buffer[i] = oGrid[_linenr][i + _startIdx];
			}
			catch (Exception) { throw new EGIS_Exception(__Global._rsrc(__Global.GIS_RS_ERR_FILEREAD), Path, 0); }

			return readcount ;
		}
	
		/// <summary>
		///   Lists available subformats (capabilities).
		/// </summary>
		/// <returns>
		///   TList of DRAROVEL_LayerPixelSubFormat.
		/// </returns>
		protected internal override TList<DRAROVEL_LayerPixelSubFormat> fget_Capabilities()
		{
			TList<DRAROVEL_LayerPixelSubFormat> lst ;
			DRAROVEL_FileGRD fileGRD;
			
			// The base list is cleared and refilled with CreateCopy results of every subformat a
			// temporary DRAROVEL_FileGRD reports; the temporary writer is freed in all cases.
			lst = base.fget_Capabilities();
			fileGRD = new DRAROVEL_FileGRD();

			try
			{
				lst.Clear();
				if( fileGRD.Capabilities != null )
					foreach( DRAROVEL_LayerPixelSubFormat subf in fileGRD.Capabilities )
						( lst as TList<DRAROVEL_LayerPixelSubFormat> ).Add( subf.CreateCopy() );
			}
			finally
			{
				object obj = fileGRD ;
				LorlaRel.RTL.__Global.FreeObject( ref obj );
				fileGRD = (DRAROVEL_FileGRD)obj ;
			}

			return lst ;
		}

		/// <summary>
		///   Destroy a given layer.
		/// </summary>
		protected internal override void doDestroy()
		{
			int r;
			int rows = 0 ;

			// Dormant runs first, then the grid arrays are shrunk to empty before the base class
			// is destroyed.
			Dormant();

			rows = 0;
			if( oGrid != null )
				rows = oGrid.Length ;

			if( ( rows > 0 ) && ( oGrid[0].Length != 0 ) )
				rows = 0;

			System.Array.Resize<float[]>( ref oGrid, 0 );

			for( r = 0; r <= rows - 1 ; r++ )
				System.Array.Resize<float>( ref oGrid[r], 0 );

			// Row positions, first values and both streams are released only while fileStream is
			// still set.
			if( fileStream != null )
			{
				System.Array.Resize<float>( ref this.firstCol, 0 );
				System.Array.Resize<long>( ref this.rowsPos, 0 );

				object obj = fileStream ;
				LorlaRel.RTL.__Global.FreeObject( ref obj );
				fileStream = (DRAROVEL_Stream)obj ;
				obj = memoryStream ;
				LorlaRel.RTL.__Global.FreeObject( ref obj );
				memoryStream = (System.IO.Stream)obj ;
			}
			base.doDestroy();
		}

		public DRAROVEL_LayerGRD()
		{
			// A new layer has one band and is marked as a native grid image. memoryStream stays
			// null, so sourceSize uses the file length unless setUp copies a Stream.
			FSubType |= 3 ;

			FIsGridImage = true ;
			FIsNativeGridImage = true ;

			FBandsCount = 1 ;

			this.memoryStream = null;
		}

		public override void Build( string _path, bool _grid, DRAROVEL_CSCoordinateSystem _cs, DRAROVEL_Extent _ext,
															 int _width, int _height, DRAROVEL_LayerPixelSubFormat _subformat )
		{

			// Building a new grid refuses a path that already exists instead of overwriting it.
			if( __Global.SafeFileExists( _path ) )
				throw new EGIS_Exception(__Global._rsrc(__Global.GIS_RS_ERR_FILEEXIST), _path, 0) ;

			base.Build( _path, _grid, _cs, _ext, _width, _height, _subformat ) ;
		}

		/// <summary>
		///   Export a layer to a Path.
		/// </summary>
		public override void SaveData()
		{
			__VectorOfFloat v = new __VectorOfFloat() ;
			int block_x, blocks_x, xleft, block_w;
			int block_y, blocks_y, yleft, block_h;
			DRAROVEL_FileGRD fgr ;
			DRAROVEL_Extent tmp_ext = new DRAROVEL_Extent() ;
			double bw, bh;

			// Writes only for a layer that has a Path, needs saving and was created through Build.
			// Data comes from getGridData in the same strips of at most 256 rows as
			// importPixelData (for 600 rows: strips at 0 and 256, then 88 rows at 512), and -99999
			// cells become -9999 before each WriteGrid.
			if( LorlaRel.RTL.__Global.IsStringEmpty( Path ) )
				return ;

			if( !this.MustSave() )
				return ;

			if ( !this.isBuilt )
				return;

			fgr = new DRAROVEL_FileGRD(
				Path,
				this.FExtent,
				FBitWidth,
				FBitHeight,
				FSubFormat,
				96,
				CS
			);
			try
			{
				if( fgr == null )
					return ;

				if (FBitHeight <= 256)
					block_h = FBitHeight;
				else
					block_h = 256;
				block_w = FBitWidth;

				blocks_x = FBitWidth/block_w;
				xleft = FBitWidth % block_w;
				blocks_y = FBitHeight/block_h;
				yleft = FBitHeight % block_h;

				bw = (  this.FExtent.XMax - this.FExtent.XMin  ) / FBitWidth ;
				bh = (  this.FExtent.YMax - this.FExtent.YMin  ) / FBitHeight ;

				if( blocks_y > 0 )
				{
					if( blocks_x == 0 )
					{
						blocks_x = 1;
						block_w = xleft;
						xleft = 0;
					}

					v._array = __Global.InitializeGrid( block_h, block_w ) ;
				}

				for( block_y = 0 ; block_y < blocks_y ; block_y++ )
				{
					tmp_ext.YMax = this.FExtent.YMax - block_y * ( block_h * bh );
					tmp_ext.YMin = tmp_ext.YMax - block_h * bh ;

					for( block_x = 0 ; block_x < blocks_x ; block_x++ )
					{
						tmp_ext.XMin = this.FExtent.XMin + block_x * ( block_w * bw );
						tmp_ext.XMax = tmp_ext.XMin + block_w * bw ;

						setNoDataTable( v._array ) ;
						getGridData( tmp_ext, v._array ) ;
						__const_v( ref v ) ;

						fgr.WriteGrid(
							block_x * block_w,
							block_y * block_h,
							v._array
						);
					}

					if( xleft != 0 )
					{
						v._array = null ;

						v._array = __Global.InitializeGrid( block_h, xleft ) ;

						tmp_ext.XMin = this.FExtent.XMax - xleft * bw;
						tmp_ext.XMax = this.FExtent.XMax ;
						setNoDataTable( v._array ) ;

						getGridData( tmp_ext, v._array ) ;
						__const_v( ref v ) ;

						fgr.WriteGrid(
							blocks_x * block_w,
							block_y * block_h,
							v._array
						);

						v._array = null ;
						v._array = __Global.InitializeGrid( block_h, block_w ) ;
					}

				}


				if( yleft != 0 )
				{
					tmp_ext.YMin = this.FExtent.YMin ;
					tmp_ext.YMax = this.FExtent.YMin + yleft * bh ;

					if( blocks_x > 0 )
					{
						v._array = null ;

						v._array = __Global.InitializeGrid( yleft, block_w ) ;

						for( block_x = 0 ; block_x < blocks_x ; block_x++ )
						{
							tmp_ext.XMin = this.FExtent.XMin + block_x * ( block_w * bw );
							tmp_ext.XMax = tmp_ext.XMin + block_w * bw ;

							getGridData( tmp_ext, v._array ) ;
							__const_v( ref v ) ;

							fgr.WriteGrid(
								block_x * block_w,
								blocks_y * block_h,
								v._array
							);
						}

					}

					if( xleft != 0 )
					{
						tmp_ext.XMin = this.FExtent.XMax - xleft * bw;
						tmp_ext.XMax = this.FExtent.XMax ;

						v._array = null ;
						v._array = __Global.InitializeGrid( yleft, xleft ) ;
						setNoDataTable( v._array ) ;

						getGridData( tmp_ext, v._array ) ;
						__const_v( ref v ) ;

						fgr.WriteGrid(
							blocks_x * block_w,
							blocks_y * block_h,
							v._array
						);
					}

				}

				v._array = null ;
			}
			finally
			{
				// The writer is freed even if a strip fails to write.
				object obj = fgr ;
				LorlaRel.RTL.__Global.FreeObject( ref obj );
				fgr = (DRAROVEL_FileGRD)obj ;
			}
		}

		/// <summary>
		///   Perform a lightweight prerecognize routine to see if the file
		///   path points to a valid file format.
		/// </summary>
		/// <param name="_path">
		///   path to be checked
		/// </param>
		/// <returns>
		///   True if format is corred
		/// </returns>
		public override bool PreRecognize( string _path, ref string _new_path
										 )
		{
			string buf = null ;

			bool result ;

			// Only an existing file is opened and checked. A path that does not exist passes this
			// check, and the result then rests on base.PreRecognize alone.
			if( __Global.SafeFileExists( _path ) )
			{
				fileStream = new DRAROVEL_BufferedFileStream(_path, DRAROVEL_StreamMode.Read ) ;

				try
				{

					fileStream.Position = 0 ;

					// For .ASC files 10 characters are read, so NCOL or NROW anywhere in them
					// counts; other files are judged by their first four characters.
					if( LorlaRel.RTL.__Global.UpperCase( __Global.GetFileExt( _path ) ) == ".ASC" )
						fileStream.ReadAsciiString( ref buf, 10 );
					else
						fileStream.ReadAsciiString( ref buf, 4 );

					buf = LorlaRel.RTL.__Global.UpperCase( LorlaRel.RTL.__Global.Trim(buf) ) ;

					// Accepted: the two binary signatures, DSAA, or any buffer containing NCOL or
					// NROW. Everything else is rejected.
					if (buf == "DSBB")
						result = true ;
					else if (buf == "DSRB")
						result = true ;
					else if (buf == "DSAA")
						result = true ;
					else if( ( LorlaRel.RTL.__Global.Pos( "NCOL", buf ) >= 0 ) ||
							 ( LorlaRel.RTL.__Global.Pos( "NROW", buf ) >= 0 )
						   )
						result = true ;
					else if( buf == "HGPC" )
						result = false ;
					else
						result = false ;
						
				}
				finally
				{
					if ( rowsPos == null )
					{
						object obj = fileStream ;
						LorlaRel.RTL.__Global.FreeObject( ref obj );
						fileStream = (DRAROVEL_Stream)obj ;
					}

				}

			}
			else
				result = true ;

			// The base check always runs, and both checks must agree for the path to be accepted.
			result = ( base.PreRecognize( _path, ref _new_path ) ) && result ;

			return result ;
		}

		/// <summary>
		///   Get MetaClass of the object.
		/// </summary>
		/// <returns>
		///   MetaClass.
		/// </returns>
		public override DRAROVEL_Layer.MetaClass GetMetaClass() { return DRAROVEL_LayerGRD.MetaClass.Instance ; } 


		/// <summary>
		/// Replaces every cell equal to -99999 with -9999 in place. Each row's length is taken from
		/// row 0, and a null array is left alone. Used by SaveData.
		/// </summary>
		internal static void __const_v( ref __VectorOfFloat a )
		{
			int x, y, row, col  ;

			row = a._array != null ? ((global::System.Array)a._array).Length : 0 ;
			for( x = 0; x <= row - 1 ; x++ )
			{
				col = a._array[0] != null ? ((global::System.Array)a._array[0]).Length : 0 ;
				for( y = 0; y <= col - 1 ; y++ )
				{
					if( a._array[x][y] == -99999 )
						a._array[x][y] = -9999 ;
				}
			}
		}

		internal bool isToken( string _token )
		{
			// True when the current fileToken matches _token according to CompareText; the token
			// is not advanced.
			bool result =
				LorlaRel.RTL.__Global.CompareText( fileToken, _token ) == 0;
			return result;
		}

		/// <summary>
		/// Same replacement as __const_v, used by importPixelData.
		/// </summary>
		internal static void __const_v2( ref __VectorOfFloat a )
		{
			int x, y, row, col  ;

			row = a._array != null ? ((global::System.Array)a._array).Length : 0 ;
			for( x = 0; x <= row - 1 ; x++ )
			{
				col = a._array[0] != null ? ((global::System.Array)a._array[0]).Length : 0 ;
				for( y = 0; y <= col - 1 ; y++ )
				{
					if( a._array[x][y] == -99999 )
						a._array[x][y] = -9999 ;
				}
			}
		}

	}
}
