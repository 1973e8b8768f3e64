/*
 * Presents a raster file, opened through a DRAROVEL_FileGDAL object kept in oGdal, as a pixel
 * layer that can be drawn, queried for grid values and written back. setUp opens the dataset,
 * either directly or through a .ttkps/.ttklayer config whose Path and Layer values name the file
 * and subdataset, and reads size, extent, rotation and band properties to decide between a grid
 * image and an RGB or palette image. setFileView reads the visible window, at the fileScale last
 * stored by setFileScale, into per-band byte buffers or the float gridBuffer and records viewTop,
 * viewLeft and bufferWidth. getLine, getLinePixels, getAlphaLine, getNativeLine and getNativeValue
 * then index those buffers relative to that view. importPixelData and SaveData create a new
 * dataset at the layer's path and write it tile by tile through a separate file object.
 */
namespace LorlaRel.RENNORIX
{
	using System;
	using System.Drawing;
	using LorlaRel.RTL;

	public partial class DRAROVEL_LayerGDAL : LorlaRel.RENNORIX.DRAROVEL_LayerPixel
	{
		#region fields

		/// <summary>
		/// Held as object and cast to DRAROVEL_FileGDAL at every use; created on first need by
		/// setUp, PreRecognize, GetMetadata, SetConfigOption, SetCreateOption or
		/// GetAvailableLayers, and then reused by all of them until doDestroy frees it.
		/// </summary>
		internal object oGdal ;
		/// <summary>
		/// Band width reported by GetRasterBandProperties; getLine passes it as the row length when
		/// it reads one grid row from the file.
		/// </summary>
		internal int bandWidth ;
		internal int bandLineSize ;
		/// <summary>
		/// Each band buffer holds the current view window, one row per bufferWidth samples of
		/// dataTypeSize bytes; setFileView sizes and fills it.
		/// </summary>
		internal byte[] redBuffer ;
		internal byte[] greenBuffer ;
		internal byte[] blueBuffer ;
		internal byte[] alphaBuffer ;
		/// <summary>
		/// Float values of the view window for grid images, indexed as row * bufferWidth + column;
		/// getLine and getNativeLine also read file rows into this same array.
		/// </summary>
		internal float[] gridBuffer ;
		internal int gridLine ;
		/// <summary>
		/// True when samples are two bytes wide; such samples are divided by bandScales before
		/// being reduced to one byte.
		/// </summary>
		internal bool isWordData ;
		/// <summary>
		/// Divisors indexed by band number minus one; set to the band maximum divided by 255, with
		/// 1 used in place of zero.
		/// </summary>
		internal double[] bandScales ;
		internal string FDLLPath ;
		internal string FSQLPath ;
		internal int bandsNo ;
		internal string FSubDatasetPath ;
		/// <summary>
		/// Ratio of display width to file width, never above 1 once setFileScale has run; the
		/// constructor starts it at 1.
		/// </summary>
		internal double fileScale ;
		internal int viewWidth ;
		internal int bufferWidth ;
		internal int bufferHeight ;
		internal int viewTop ;
		internal int viewHeight ;
		internal int viewLeft ;
		/// <summary>
		/// Bytes per sample from the band properties; while it is 0, getLine and getAlphaLine
		/// return the byte count without writing anything.
		/// </summary>
		internal int dataTypeSize ;
		/// <summary>
		/// 1 for a grid or single gray band, 3 for RGB and 4 for RGBA; getLinePixels chooses its
		/// fill routine from it.
		/// </summary>
		internal int bufferKind ;
		internal bool isRGBABuffer ;
		internal bool isRGBBuffer ;
		/// <summary>
		/// Set when the file gave no usable value range, so the first getNativeLine call scans the
		/// data through prepareMinMaxZ.
		/// </summary>
		internal bool makeMinMaxZ ;

		#endregion"fields"

		/// <summary>
		/// Opens the dataset and turns its properties into layer state; base.setUp runs only after
		/// extent, band map, grid flags, line widths, palette and Z range are set, and the
		/// coordinate system is applied from the WKT afterwards.
		/// </summary>
		protected internal override void setUp()
		{
			#region preinit

			string prj_wkt        ;
			double xrot           ;
			double yrot           ;
			int[] bmap            ;
			string fileName       ;
			string projection     ;
			int overview_no       ;
			DRAROVEL_Extent tmp       ;
			float minEntry        ;
			float maxEntry        ;
			float tmpNoData       ;
			DRAROVEL_LayerGDAL bh        ;
			bh        = this ;
			prj_wkt = null;
			bmap = null;
			fileName = null;
			projection = null;
			overview_no = 0;
			tmp = new DRAROVEL_Extent();
			xrot = 0; yrot = 0;
			minEntry = 0; maxEntry = 0;
			makeMinMaxZ  = false;
			// Seeded with the current no-data value and passed by ref to every
			// GetRasterBandProperties call, so the grid branch adopts whatever the last call left
			// in it.
			tmpNoData = FNoDataValue;


			#endregion"gen.preinit"

			// Config files are parsed first: their Path value, resolved against the config file's
			// own directory, names the raster, and their Layer value becomes the subdataset.
			if (  LorlaRel.RTL.__Global.CompareText( __Global.GetFileExt( bh.Path ), ".ttkps" ) == 0 ||
					LorlaRel.RTL.__Global.CompareText( __Global.GetFileExt( bh.Path ), ".ttklayer" ) == 0 )
			{
				var templateParams = new LorlaRel.RTL.TStringList();
				try
				{
					bh.parseConfig(bh.Path, templateParams);
					var fPath = templateParams.get_Values("Path");
					this.FSubDatasetPath = templateParams.get_Values("Layer");

					fPath = LorlaRel.RENNORIX.__Global.GetPathAbsolute(LorlaRel.RENNORIX.__Global.GetFileDir(bh.Path), fPath);

					// An oGdal left by PreRecognize is reused here, so only the subdataset is set
					// before opening; DLLPath is copied only when the object is created.
					if ( this.oGdal  == null )
					{
						this.oGdal  = new DRAROVEL_FileGDAL( fPath ) ;
						(this.oGdal  as DRAROVEL_FileGDAL ).DLLPath = this.FDLLPath;
					}
					( this.oGdal  as DRAROVEL_FileGDAL ).SubDataset = this.FSubDatasetPath;
					( this.oGdal  as DRAROVEL_FileGDAL ).OpenDataset() ;
				}
				finally
				{
					// The parameter list is freed even when opening the dataset throws.
					object obj = templateParams ;
					LorlaRel.RTL.__Global.FreeObject( ref obj ) ;
				}

			}
			else
			{
				// For a plain path the subdataset is assigned only when the object is created
				// here, so an object made earlier keeps whatever subdataset it had.
				if ( this.oGdal  == null )
				{
					this.oGdal  = new DRAROVEL_FileGDAL( bh.Path ) ;
					(this.oGdal  as DRAROVEL_FileGDAL ).DLLPath = this.FDLLPath;
					( this.oGdal  as DRAROVEL_FileGDAL ).SubDataset = this.FSubDatasetPath;
				}
				(this.oGdal  as DRAROVEL_FileGDAL ).OpenDataset() ;
			}
			(this.oGdal  as DRAROVEL_FileGDAL ).GetDatasetProperties( ref FBitWidth,
						ref FBitHeight,
						ref prj_wkt,
						ref tmp,
						ref scaleX,
						ref scaleY,
						ref xrot,
						ref yrot,
						ref this.bandsNo,
						ref bmap ) ;


			// With rotation terms the factor is 1 minus the product of the two rotation ratios,
			// and baseRotation is set only when that factor is neither 0 nor 1. Example: xrot 0,
			// yrot 0.5, scaleX 1 gives ratios 0.5 and 0, a product of 0 and a factor of 1, so
			// baseRotation stays as it was; both terms must be nonzero.
			if ( xrot != 0 || yrot != 0 )
			{
				yRotDivSc = yrot / scaleX;
				xRotDivSc = xrot / scaleY;

				scxF_yRotDivScxRotDivSMcsyF = 1 - yRotDivSc * xRotDivSc;
				scyF_yRotDivScxRotDivSMcsxF = scxF_yRotDivScxRotDivSMcsyF;

				if ( ( scyF_yRotDivScxRotDivSMcsxF != 0 ) && 
				   ( scyF_yRotDivScxRotDivSMcsxF != 1 ) )
				{
					baseRotation = true;
				}
			}
			else
			{
				// Without rotation a positive scaleY is negated and scaleYFactor becomes -1; the
				// two factors are then recomputed from the current field values, and baseRotation
				// is set only when both are nonzero.
				if ( scaleY > 0 )
				{
					scaleY = -scaleY; // WORKAROUND Y axis is inverted in DRAROVEL
					scaleYFactor = -1;

					scxF_yRotDivScxRotDivSMcsyF = scaleXFactor -
						yRotDivSc * xRotDivSc *
						((double)scaleYFactor);
					scyF_yRotDivScxRotDivSMcsxF = scaleYFactor -
						yRotDivSc * xRotDivSc *
						((double)scaleXFactor);

					if ( ( scxF_yRotDivScxRotDivSMcsyF != 0 ) && 
				   ( scyF_yRotDivScxRotDivSMcsxF != 0 ) )
					{
						baseRotation = true;
					}
				}
			}

			FExtent = tmp ;

			// The first band-map entry becomes the red band; the band used for bandWidth and
			// dataTypeSize is the grid band when it lies in 1..bandsNo, otherwise the red band.
			if ( bmap != null && bmap.Length  > 0 )
			{
				bh.Params.Pixel.RedBand = bmap[ 0 ];
			}

			// get image data type

			if ( ( bh.Params.Pixel.GridBand > 0 ) &&
				( bh.Params.Pixel.GridBand <= this.bandsNo  ) )
			{
				(this.oGdal  as DRAROVEL_FileGDAL ).GetRasterBandProperties( bh.Params.Pixel.GridBand,
						ref this.bandWidth,
						ref projection,
						ref this.dataTypeSize,
						ref(minEntry),
						ref(maxEntry),
						ref tmpNoData,
						ref fileName,
						ref overview_no ) ;
			}
			else
			{
				(this.oGdal  as DRAROVEL_FileGDAL ).GetRasterBandProperties( bh.Params.Pixel.RedBand,
						ref this.bandWidth,
						ref projection,
						ref this.dataTypeSize,
						ref(minEntry),
						ref(maxEntry),
						ref tmpNoData,
						ref fileName,
						ref overview_no ) ;
			}

			// Bytes in one full band row; for example 1000 pixels of 2-byte samples give 2000.
			this.bandLineSize = this.bandWidth * this.dataTypeSize ;
			this.isWordData = this.dataTypeSize == 2;

			this.FBandsCount = this.bandsNo ;

			// Every scale starts at 1, then the red band's scale becomes its maximum over 255.
			// Example: a maximum of 4095 gives about 16.06, so a sample of 4095 maps to 255 and
			// 1000 maps to about 62 in getLine. A zero maximum keeps the scale at 1 so no sample
			// is divided by zero.
			if ( this.isWordData )
			{
				System.Array.Resize<double>( ref this.bandScales, this.bandsNo ) ;
				for ( int i = 0; i < this.bandsNo ; ++i )
				{
					this.bandScales[ i ] = 1;
				}
				this.bandScales[ bh.Params.Pixel.RedBand - 1] =
					( maxEntry / 255 );
				if (this.bandScales[ bh.Params.Pixel.RedBand - 1] == 0)
					this.bandScales[ bh.Params.Pixel.RedBand - 1] = 1;

			}

			// With three or more bands the band map supplies green and blue; for 2-byte data each
			// band's own maximum is read again before its scale is set.
			if ( this.bandsNo >= 3 )
			{
				bh.Params.Pixel.GreenBand = bmap[ 1 ];
				if ( this.isWordData )
				{
					(this.oGdal  as DRAROVEL_FileGDAL ).GetRasterBandProperties( bh.Params.Pixel.GreenBand,
						ref this.bandWidth,
						ref projection,
						ref this.dataTypeSize,
						ref(minEntry),
						ref(maxEntry),
						ref tmpNoData,
						ref fileName,
						ref overview_no ) ;
					this.bandScales[ bh.Params.Pixel.GreenBand - 1] = 
						( maxEntry / 255 );
					if (this.bandScales[ bh.Params.Pixel.GreenBand - 1] == 0)
						this.bandScales[ bh.Params.Pixel.GreenBand - 1] = 1;

				}
				bh.Params.Pixel.BlueBand = bmap[ 2 ];
				if ( this.isWordData )
				{
					(this.oGdal  as DRAROVEL_FileGDAL ).GetRasterBandProperties( bh.Params.Pixel.BlueBand,
						ref this.bandWidth,
						ref projection,
						ref this.dataTypeSize,
						ref(minEntry),
						ref(maxEntry),
						ref tmpNoData,
						ref fileName,
						ref overview_no ) ;
					this.bandScales[ bh.Params.Pixel.BlueBand - 1] =
						( maxEntry / 255 );
					if (this.bandScales[ bh.Params.Pixel.BlueBand - 1] == 0)
						this.bandScales[ bh.Params.Pixel.BlueBand - 1] = 1;

				}
			}

			// Only exactly four bands with a usable fourth entry give an alpha band, which turns
			// on partial transparency and cached drawing.
			if ( this.bandsNo == 4 &&
				( bmap[ 3 ] != -1 ) )
			{
				bh.Params.Pixel.AlphaBand = bmap[ 3 ];
				isPartialTransparent = true;
				forceCachedMode = true;
			}

			// Extra bands from the fourth on get a scale only for 2-byte data with a band-map
			// entry other than -1; the band number read is bmap[i] while the scale is stored at
			// index i.
			for ( var i = 3; i < this.bandsNo ; ++i )
			{
				if ( this.isWordData &&
					( bmap[ i ] != -1 ) )
				{
					(this.oGdal  as DRAROVEL_FileGDAL ).GetRasterBandProperties( bmap[ i ],
						ref this.bandWidth,
						ref projection,
						ref this.dataTypeSize,
						ref(minEntry),
						ref(maxEntry),
						ref tmpNoData,
						ref fileName,
						ref overview_no ) ;
					this.bandScales[ i ] =
						( maxEntry / 255 );
					if (this.bandScales[ i ] == 0)
						this.bandScales[ i ] = 1;
				}
			}

			// Since && binds tighter than ||, the test is: one band of two or more bytes, or any
			// grid band set, or any bands of four or more bytes. A single 16-bit band is a grid;
			// three 8-bit bands with no grid band are not.
			if ( this.bandsNo == 1 && (this.dataTypeSize >= 2 ) || bh.Params.Pixel.GridBand > 0
				|| ( this.bandsNo > 0 ) && ( this.dataTypeSize >= 4 ) )
			{
				FIsGridImage = true;
				FIsNativeGridImage = true;
				FAntialias = true;
				if ( bh.Params.Pixel.GridBand == 0 )
				{
					bh.Params.Pixel.GridBand = bh.Params.Pixel.RedBand;
				}
				FNoDataValue = tmpNoData;
				bh.Params.Pixel.GridNoValue = FNoDataValue;
				// workaround to make some palette colors not transparent if they are first
				redTransp[0] = 1;
				greenTransp[0] = 1;
				blueTransp[0] = 1;
			}

			// The value returned in overview_no is also the palette entry count read below. A
			// 24-bit line takes three bytes per pixel: width 1000 gives (24000 + 7) / 8 = 3000
			// bytes; an 8-bit line of the same width gives 1000 bytes and gets a palette.
			if ( ( ( overview_no == 0 ) || FIsGridImage ) &&
				( this.bandsNo >= 3 ) )
			{
				realBitCount = 24;
				realLineWidth = (int)( ( ( long )FBitWidth *
					( long )realBitCount + 7 ) / 8 );
				intLineWidth = realLineWidth;
			}
			else
			{
				realBitCount = 8;
				realLineWidth = (int)( ( ( long )FBitWidth *
					( long )realBitCount + 7 ) / 8 );
				colorsNo = 256;

				bh.setBitmapPalette() ;
			}

			// For 1, 4 and 8-bit data the internal line is still three bytes per pixel, so width
			// 1000 gives 3000, and colorsNo is cleared after setBitmapPalette has run.
			if ( ( ( realBitCount == 1 ) ||
				( realBitCount == 4 ) ) ||
				( realBitCount == 8 ) )
			{
				intLineWidth = FBitWidth * 3;
				colorsNo = 0;
			}
			else
			{
				intLineWidth = realLineWidth;
			}

			// Each palette entry is built from the red band's colour table, each channel masked to
			// one byte and passed in alpha, red, green, blue order.
			for ( int idxColor = 0; idxColor < overview_no; ++idxColor )
			{
				bitPalette [idxColor] = DRAROVEL_Color.FromARGB
				(
						(byte)( 255 &
									(this.oGdal as DRAROVEL_FileGDAL).GetRasterBandGetColorEntry
									(
											bh.Params.Pixel.RedBand,
											idxColor,
											(int)DRAROVEL_RasterGDALEnums.GetColorEntry.ALPHA ) ),
						(byte)( 255 &
									(this.oGdal as DRAROVEL_FileGDAL ).GetRasterBandGetColorEntry
									(
														bh.Params.Pixel.RedBand,
														idxColor,
														(int)DRAROVEL_RasterGDALEnums.GetColorEntry.RED ) ),
						(byte)( 255 &
									(this.oGdal as DRAROVEL_FileGDAL ).GetRasterBandGetColorEntry
									(
														bh.Params.Pixel.RedBand,
														idxColor,
														(int)DRAROVEL_RasterGDALEnums.GetColorEntry.GREEN ) ),
						(byte)( 255 &
									(this.oGdal as DRAROVEL_FileGDAL ).GetRasterBandGetColorEntry
									(
														bh.Params.Pixel.RedBand,
														idxColor,
														(int)DRAROVEL_RasterGDALEnums.GetColorEntry.BLUE ) )
				);

				// A fully transparent palette entry sets the internal transparent colour only when
				// the layer does not already use partial transparency.
				if ( ( bitPalette[idxColor].A == 0 ) &&
					 !isPartialTransparent )
				{
					internalTransparentColor.ARGB = 0xffffffff;
				}
			}

			// The inner test runs only when no Z range is known yet: a band range with max above
			// min is taken as is; otherwise the range is inverted to ±3.4e38 so the first real
			// value sets both ends during the later scan.
			if ( FMinZ >= FMaxZ )
			if ( maxEntry > minEntry )
			{
				FMinZ = minEntry;
				FMaxZ = maxEntry;
			}
			else
			{
				FMaxZ = -3.4e+38f;
				FMinZ = 3.4e+38f;
				makeMinMaxZ = true;
			}
			FExtent3D.ZMin = FMinZ;
			FExtent3D.ZMax = FMaxZ;

			// Base setup runs after all derived fields above are filled.
			base.setUp();

			SetCSByWKT( prj_wkt );

			// The file age is taken only for an existing local file, so config-free server paths
			// leave it unset.
			if ( __Global.SafeFileExists( bh.Path ) )
			{
				FAge = __Global.GisFileAge( bh.Path );
			}

			FFileInfo = (this.oGdal  as DRAROVEL_FileGDAL ).GetInfo();
			#region postinit

			#endregion"gen.postinit"
		}

		/// <summary>
		/// Writes one display line of BGR bytes. Grid images read the row from the file and colour
		/// each value through the colour ramp; other images copy or scale bytes from the view
		/// buffers that setFileView filled. Any exception becomes an EGIS_Exception carrying the
		/// file-read message and the layer path.
		/// </summary>
		protected internal override int getLine( byte[] _buffer ,
			int _offset,
			int _linenr,
			int _start ,
			int _bytes )
		{
			#region preinit

			int i           = default(int) ;
			int j           = default(int) ;
			int bytes_no    = default(int) ;
			DRAROVEL_Color color     ;
			UInt16 shift_val    = default(ushort);
			int scanline_no = default(int); // screen line number

			DRAROVEL_LayerGDAL hq     ;
			hq     = this ;
			bytes_no = _bytes;

			#endregion"gen.preinit"

			if ( this.dataTypeSize  == 0 )
			{
				return bytes_no;
			}

			try
			{
				if ( FIsGridImage )
				{
					// _start and _bytes are byte counts of three per pixel. Example: _start 30,
					// _bytes 300 give pos 10 and count 110; the loop writes pixels 10 to 108 and
					// pixel 109 is written after it at byte offset 297, 100 pixels in all.
					var count  = _bytes / 3 ;
					bytes_no = _bytes;
					var pos  = _start / 3 ;
					var off  = 0 ;
					count = count + pos ;
					gridLine = _linenr;
					(this.oGdal  as DRAROVEL_FileGDAL ).ReadRasterBandGrid( hq.Params.Pixel.GridBand,
													   0,
													   _linenr,
													   bandWidth,
													   1,
													   gridBuffer,
													   bandWidth,
													   1 ) ;

					// With no grid data only one no-data pixel is written, at the start of the
					// output.
					if ( this.gridBuffer == null || this.gridBuffer.Length  == 0 )
					{
						color = colorNoData;
					}
					else
					{
						for ( i = pos; i <= count - 2; ++i )
						{
							// No-data values get the no-data colour and mark the layer for
							// transparency; every other value is coloured by GetColorRamp.
							if ( gridBuffer[ i ] == FNoDataValue )
							{
								color = colorNoData;
								_buffer[ _offset + off ]     = color.B  ;
								_buffer[ _offset + off + 1 ] = color.G  ;
								_buffer[ _offset + off + 2 ] = color.R  ;
								makeTransparent = true;
							}
							else
							{
								color = GetColorRamp( gridBuffer[ i ] );
								_buffer[ _offset + off ] = color.B  ;
								_buffer[ _offset + off + 1 ] = color.G  ;
								_buffer[ _offset + off + 2 ] = color.R  ;
							}
							off = off + 3;
						}
						if ( gridBuffer[ count - 1 ] == FNoDataValue )
						{
							color = colorNoData;
							makeTransparent = true;
						}
						else
						{
							color = GetColorRamp( gridBuffer[ count - 1 ] );
						}
					}

					_buffer[ _offset + off ]     = color.B  ;
					_buffer[ _offset + off + 1 ] = color.G  ;
					_buffer[ _offset + off + 2 ] = color.R  ;
				}
				else
				{
					i = 0;
					j = 0;

					// For 24-bit images _start arrives as a byte offset and is turned into a pixel
					// index.
					if ( realBitCount == 24 )
					{
						bytes_no = _bytes;
						_start = _start / 3;
					}
					else
					{
						bytes_no = _bytes;
					}

					var left  = _start - this.viewLeft;
					if ( left < 0 )
					{
						left = 0;
					}

					var cday = (int)LorlaRel.RTL.__Global.RoundS( FBitHeight * this.fileScale ) ;
					if ( _linenr >= cday )
					{
						var ehq  = cday - 1;
						scanline_no = ehq;
					}
					else
					{
						scanline_no = _linenr ;
					}

					if ( scanline_no < this.viewTop )
					{
						scanline_no = this.viewTop ;
					}
					scanline_no = scanline_no - this.viewTop;
					// Byte offset of the pixel inside the band buffers. Example: row 3,
					// bufferWidth 200, dataTypeSize 2, left 5 give 3 * 200 * 2 + 2 * 5 = 1210.
					_start = scanline_no * this.bufferWidth * this.dataTypeSize + this.dataTypeSize *  left;


					// i counts output bytes and j source samples; each present band adds one byte
					// per pixel in blue, green, red order, so a gray image with only redBuffer
					// gives one byte per pixel.
					while ( i < bytes_no )
					{
						// Two-byte samples are read with BitConverter.ToInt16, divided by the
						// band's scale, rounded and capped at 255; j then moves by two bytes.
						if (this.isWordData ) // grayscale image
						{
							if ( this.blueBuffer != null )
							{
								shift_val = (ushort)BitConverter.ToInt16( this.blueBuffer, j + _start );
								if ( hq.Params.Pixel.BlueBand > 0 )
								{
									shift_val = (ushort)LorlaRel.RTL.__Global.RoundS( shift_val /
									this.bandScales[ hq.Params.Pixel.BlueBand - 1] );
								}
								
								if ( shift_val > 255 )
								{
									shift_val = 255;
								}
								_buffer[ i ] = (byte)shift_val;
								i++;
							}

							if ( this.greenBuffer != null )
							{
								shift_val = (ushort)BitConverter.ToInt16( this.greenBuffer, j + _start );
								if ( hq.Params.Pixel.GreenBand > 0 )
								{
									shift_val = (ushort)LorlaRel.RTL.__Global.RoundS( shift_val /
									this.bandScales[ hq.Params.Pixel.GreenBand - 1] );
								}
								
								if ( shift_val > 255 )
								{
									shift_val = 255;
								}
								_buffer[ i ] = (byte)shift_val;
								i++ ;
							}

							if ( this.redBuffer != null )
							{
								shift_val = (ushort)BitConverter.ToInt16( this.redBuffer, j + _start );
								if ( hq.Params.Pixel.RedBand > 0 )
								{
									shift_val = (ushort)LorlaRel.RTL.__Global.RoundS( shift_val /
									this.bandScales[ hq.Params.Pixel.RedBand - 1] );
								}
								if ( shift_val > 255 )
								{
									shift_val = 255;
								}
								_buffer[ i ] = (byte)shift_val;
								i++;
							}
							j = j + 2;
						}
						else
						{
							// One-byte samples are copied unchanged and j moves by one byte.
							if ( this.blueBuffer != null )
							{
								_buffer[ i ] = this.blueBuffer[ j + _start ];
								i++;
							}
							if ( this.greenBuffer != null )
							{
								_buffer[ i ] = this.greenBuffer[ j + _start ];
								i++;
							}
							if ( this.redBuffer != null )
							{
								_buffer[ i ] = this.redBuffer[ j + _start ];
								i++;
							}
							j++;
						}
					} // while i
				}
			}
			catch( Exception )
			{
				throw new EGIS_Exception( __Global._rsrc( __Global.GIS_RS_ERR_FILEREAD ), hq.Path, 0 );
			}

			return bytes_no;
		}

		/// <summary>
		/// Fills 32-bit pixels for one line through a context holding the output buffer, the
		/// view-relative source offset and the band order. The return value is the context's pixel
		/// count, which starts at _pixCount; when dataTypeSize is 0, or bufferKind is 3 without all
		/// three colour buffers, no branch runs and _pixCount comes back unchanged.
		/// </summary>
		protected internal override int getLinePixels( int[] _buffer , 
			int _offset, 
			int _linenr ,
			int _pixStart ,
			int _pixCount )
		{
			#region preinit

			int i				= default(int) ;
			int j				= default(int) ;
			int scanline_no	= default(int) ;

			DRAROVEL_LayerGDAL.T_pixelsContext hp;
			hp = default(DRAROVEL_LayerGDAL.T_pixelsContext) ;
			hp.layer = this ;

			hp._buffer = _buffer ;
			hp._offset = _offset ;
			hp.rgba = new byte[4] ;
			DRAROVEL_LayerGDAL hq     ;
			hq     = this ;
			i = _pixStart;

			#endregion"gen.preinit"

			hp.off = 0;

			// The source offset uses the same clamping and view-relative row rule as getLine,
			// scaled by dataTypeSize.
			var left  = i - this.viewLeft ;
			if ( left < 0 )
			{
				left = 0;
			}

			hp.pixels = _pixCount;

			var cday = (int)LorlaRel.RTL.__Global.RoundS( FBitHeight * this.fileScale ) ;
			if ( _linenr >= cday )
			{
				var ehq  = cday - 1;
				scanline_no = ehq;
			}
			else
			{
				scanline_no = _linenr ;
			}

			if ( scanline_no < this.viewTop )
			{
				scanline_no = this.viewTop ;
			}

			j = scanline_no - this.viewTop;
			hp.off = j * this.bufferWidth * this.dataTypeSize + this.dataTypeSize *  left;

			// With up to four bands the band order comes from bandsMap: entries 0, 1, 2 give rr 2,
			// rg 1, rb 0. More bands always use 2, 1, 0.
			if ( hq.BandsCount <= 4 )
			{
				hp.rr = ( 2 - bandsMap[0] );
				hp.rg = ( 2 - bandsMap[1] );
				hp.rb = ( 2 - bandsMap[2] );
			}
			else
			{
				hp.rr = 2;
				hp.rg = 1;
				hp.rb = 0;
			}

			if ( this.dataTypeSize > 0 )
			{
				if (this.isWordData ) // grayscale image
				{
					fillWordPixels(ref hp) ;
				}
				else
				{
					// A single gray byte band is converted by convertBitsToPixels, whose result
					// replaces the pixel count.
					if ( this.bufferKind == 1 ) // gray byte image
					{
						hp.pixels = convertBitsToPixels(this.redBuffer, hp.off,
							hp._buffer, hp._offset, _pixStart, _pixCount);
					}
					else if ( this.bufferKind == 3 &&
						this.isRGBBuffer ) // RGB palette
					{
						fillRGBPixels(ref hp) ;
					}
					else if ( this.bufferKind == 4 ) // RGBA palette
					{
						if ( this.isRGBABuffer ) // RGBA palette
						{
							fillRGBAPixels(ref hp) ;
						}
						else
						{
							fillRGBPixels(ref hp) ;
						}
					}
				}
			} // this.dataTypeSize > 0

			var pixelsProcessed  = hp.pixels ;
			return pixelsProcessed;
		}

		/// <summary>
		/// Returns the grid value under a screen point. The value comes from gridBuffer at the
		/// computed view-relative offset.
		/// </summary>
		protected internal override bool getNativeValue( System.Drawing.Point _pt ,
			double[] _ar )
		{
			#region preinit

			int off           ;
			int x, y		  ;
			int max_y ;
			

			bool retvalue = true ;
			#endregion"gen.preinit"

			// The point is clamped like a line: x is made view-relative and kept at 0 or more, y
			// is limited to the last scaled row and to the view's first row.
			x = _pt.X - this.viewLeft ;
			if ( x < 0 )
			{
				x = 0 ;
			}

			max_y = (int)LorlaRel.RTL.__Global.RoundS( FBitHeight * this.fileScale ) ;
			if ( _pt.Y >= max_y )
			{
				y = max_y - 1;
			} 
			else 
			{
				y = _pt.Y ;
			}
			if ( y < this.viewTop )
			{
				y = this.viewTop ;
			}
			y = y - this.viewTop ;

			// gridBuffer holds floats, so the offset counts values, not bytes. Example: y 4 after
			// subtracting viewTop, bufferWidth 300, x 12 give 1212.
			off = y * this.bufferWidth + x;

			// Only the first slot of _ar is written, and the result is always true.
			_ar[ 0 ] = gridBuffer[ off ];
			return retvalue;
		}

		/// <summary>
		/// Copies one line of grid values into _buffer and returns _count, or 0 for a line below 0
		/// or above FBitHeight. A buffer sized for all bands is filled from the file band by band;
		/// otherwise values come from the view window in gridBuffer, or straight from the grid band
		/// when there is no window.
		/// </summary>
		protected internal override int getNativeLine( float[] _buffer , int _linenr ,
			int _startIdx ,
			int _count )
		{
			#region preinit

			int i, off, 
				scanline_no;
			int max_y;
			int count        ;
			int countBuffer  ;

			DRAROVEL_LayerGDAL yn     ;
			yn     = this ;

			int value = 0;

			#endregion"gen.preinit"

			if ( ( _linenr < 0 ) ||
					( _linenr > FBitHeight ) )
			{
				return value;
			}

			// prepareMinMaxZ clears makeMinMaxZ before it calls back into this method, so the scan
			// does not start again.
			if ( makeMinMaxZ )
			{
				prepareMinMaxZ( -1 ) ;
			}

			var left  = _startIdx - this.viewLeft ;
			if ( left < 0 )
			{
				left = 0;
			}

			max_y = (int)LorlaRel.RTL.__Global.RoundS( FBitHeight * this.fileScale ) ;
			if ( _linenr >= max_y )
			{
				scanline_no = max_y - 1;
			} 
			else 
			{
				scanline_no = _linenr ;
			}
			if ( scanline_no < this.viewTop )
			{
				scanline_no = this.viewTop ;
			}

			scanline_no = scanline_no - this.viewTop ;

			off = scanline_no * this.bufferWidth + left;

			countBuffer = ( _buffer != null ) ? _buffer.Length : 0 ;
			count = FBandsCount * _count;

			// Values are interleaved per pixel. Example: 3 bands and _count 100 need a 300-slot
			// buffer; band 2, pixel 7 lands at 7 * 3 + 1 = 22. A single band with a buffer of
			// exactly _count slots also takes this path, as prepareMinMaxZ does.
			if ( countBuffer == count )
			{
				// count now keeps gridBuffer's old length so the array can be restored to it after
				// the band reads.
				count = ( this.gridBuffer != null ) ? this.gridBuffer.Length : 0;
				System.Array.Resize<float>( ref this.gridBuffer, _count ) ;
				for ( i = 0; i < FBandsCount ; ++i )
				{
					(this.oGdal  as DRAROVEL_FileGDAL ).ReadRasterBandGrid( i + 1,
						_startIdx,
						_linenr,
						_count,
						1,
						gridBuffer,
						_count, 1 ) ;
					for ( off = 0; off < _count; ++off )
					{
						_buffer[ off * FBandsCount + i ] = gridBuffer[ off ];
					}
				}
				System.Array.Resize<float>( ref this.gridBuffer, count ) ;
			}
			else
			{
				// Without an interleaved buffer the values come from the view window at the
				// view-relative offset computed above.
				if ( this.gridBuffer != null && this.gridBuffer.Length > 0 )
				{
					for ( i = 0; i < _count ; ++i )
					{
						_buffer[ i ] = gridBuffer[ i + off ];
					}
				}
				else if( yn.Params.Pixel.GridBand > 0 )
				{
					(this.oGdal  as DRAROVEL_FileGDAL ).ReadRasterBandGrid( yn.Params.Pixel.GridBand,
						_startIdx,
						_linenr,
						countBuffer,
						1,
						_buffer,
						FBitWidth,
						FBitHeight ) ;
				}
			}

			value = _count;
			return value;
		}

		/// <summary>
		/// Writes one alpha byte per pixel and returns _bytes. A single band takes alpha from the
		/// palette entry of each red byte at _start without view offset; other images copy the
		/// view-relative alpha buffer, or write 255 when there is none.
		/// </summary>
		protected internal override int getAlphaLine( byte[] _buffer , 
			int _offset,
			int _linenr,
			int _start ,
			int _bytes )
		{
			#region preinit

			int scanline_no	;
			int i, left, max_y, 
				off ;
			int value = _bytes;
			if ( dataTypeSize == 0 )
			{
				return value;
			}

			#endregion"gen.preinit"

			var bytes_no = _bytes;
			if ( this.bandsNo == 1 )
			{
				for ( i = 0; i <= bytes_no - 1; ++i )
				{
					_buffer[ i + _offset ] = bitPalette[(int)this.redBuffer[ i + _start ]].A ;
				}
			}
			else
			{
				left = _start - this.viewLeft;
				if ( left < 0 )
				{
					left = 0;
				}

				max_y = (int )LorlaRel.RTL.__Global.RoundS( FBitHeight * this.fileScale ) ;
				if ( _linenr >= max_y )
				{
					scanline_no = max_y - 1;
				}
				else
				{
					scanline_no = _linenr ;
				}
				if ( scanline_no < this.viewTop )
				{
					scanline_no = this.viewTop ;
				}

				scanline_no = scanline_no - this.viewTop;
				off = scanline_no * this.bufferWidth + left;

				if ( this.alphaBuffer != null )
				{
					for ( i = 0; i <= bytes_no - 1; ++i )
					{
						_buffer[ i + _offset ] = this.alphaBuffer[ i + off ];
					}
				}
				else
				{
					for ( i = 0; i <= bytes_no - 1; ++i )
					{
						_buffer[ i + _offset ] = 255;
					}

				}
			}
			value = _bytes;
			return value;
		}

		/// <summary>
		/// Stores a new scale only when it moves by more than half a display pixel. Example:
		/// _dwidth 500 and _swidth 2000 give 0.25 with a threshold of 0.001; a stored 0.2502
		/// differs by 0.0002, so 0.2502 is kept and returned. A zero _swidth gives 1, and a zero
		/// _dwidth makes the threshold infinite.
		/// </summary>
		protected internal override double setFileScale( double _dwidth ,
			double _swidth )
		{
			#region preinit

			double value = default(double) ;
			#endregion"gen.preinit"

			if ( _swidth != 0 )
			{
				value = _dwidth  / _swidth ;
			}
			else
			{
				value = 1 ;
			}
			if (value > 1)
			{
				value = 1 ;
			}

			if ( LorlaRel.RTL.__Global.Abs(LorlaRel.RTL.__Global.Abs(this.fileScale) - LorlaRel.RTL.__Global.Abs(value)) > 
				( 0.5 / _dwidth) )
			{
				this.fileScale = value ;
				}
			else
			{
				value = this.fileScale ;
			}

			return value;
		}

		/// <summary>
		/// Maps the display rectangle to a source cell window by dividing by fileScale, clamps it
		/// to the image, and reads that window into gridBuffer or the band buffers. bufferWidth and
		/// viewTop set here are what the line readers use to index those buffers.
		/// </summary>
		protected internal override void setFileView( System.Drawing.Rectangle _viewRect )
		{
			#region preinit

			int bottom, left, top		;
			int right, cellRightCover    ;

			DRAROVEL_LayerGDAL hr     ;
			hr     = this ;

			bottom = _viewRect.Bottom;
			right = _viewRect.Right;
			top   = _viewRect.Top;
			left  = _viewRect.Left;

			#endregion"gen.preinit"

			// Bottom and right are limited to the scaled image size.
			if ( bottom >= LorlaRel.RTL.__Global.RoundS( FBitHeight * this.fileScale ) )
			{
				bottom = (int)LorlaRel.RTL.__Global.RoundS( FBitHeight * this.fileScale ) ;
			}

			if ( right >= LorlaRel.RTL.__Global.RoundS( FBitWidth * this.fileScale ) )
			{
				right = (int)LorlaRel.RTL.__Global.RoundS( FBitWidth * this.fileScale ) ;
			}

			this.viewTop = top;
			this.viewLeft = left;
			// At a scale of 1 or more the left edge moves one pixel left when it can, and again
			// below if the view runs past the image width.
			if ( this.fileScale >= 1 )
			if ( this.viewLeft > 0 )
			{
				this.viewLeft--;
			}

			this.viewHeight = bottom - top;

			this.viewWidth = right - this.viewLeft;
			if ( this.fileScale >= 1 )
			if ( this.viewLeft + this.viewWidth > FBitWidth )
			{
				if ( this.viewLeft > 0 )
				{
					this.viewLeft--;
				}
				this.viewWidth = FBitWidth - this.viewLeft;
			}

			// fill and clear boundary gaps
			cellRightCover = (int)LorlaRel.RTL.__Global.TruncS( this.viewTop /
				this.fileScale );
			var cellCover  = 
				(int)LorlaRel.RTL.__Global.TruncS( bottom / this.fileScale ) ;

			
			if ( cellCover >= FBitHeight )
			{
				var cellBottomCover  = cellCover - FBitHeight ;
				cellCover = cellCover - cellBottomCover ;
				cellRightCover = cellRightCover - cellBottomCover ;

				if ( cellRightCover < 0 )
				{
					cellRightCover = 0 ;
				}
			}

			// Source columns run from viewLeft to right divided by fileScale, the end capped at
			// FBitWidth.
			var cellWidthCover  =
				(int)LorlaRel.RTL.__Global.TruncS( this.viewLeft / this.fileScale ) ;
			var cellWidthCoverR  =
				(int)LorlaRel.RTL.__Global.TruncS( right / this.fileScale ) ;

			if ( cellWidthCoverR >= FBitWidth )
			{
				cellWidthCoverR = FBitWidth ;
			}

			if ( this.fileScale >= 1 )
			if ( ( this.viewTop + this.viewHeight ) > FBitHeight )
			{
				this.viewHeight = FBitHeight - this.viewTop;
			}

			// The view is never wider or taller than the source window it is read from.
			if ( this.viewWidth > ( cellWidthCoverR - cellWidthCover ) )
			{
				this.viewWidth = cellWidthCoverR - cellWidthCover ;
			}

			if ( this.viewHeight > ( cellCover - cellRightCover ) )
			{
				this.viewHeight = cellCover - cellRightCover ;
			}

			this.bufferWidth = this.viewWidth ;
			this.bufferHeight = this.viewHeight ;

			int max_size        ;
			// The buffers get three extra rows and four extra columns. Example: a 200 by 100 view
			// of 1-byte samples gives 103 * 204 = 21012 bytes.
			max_size = (int)( bottom - top + 3 ) * ( right - left + 4 ) * this.dataTypeSize ;

			int width      ;
			int height     ;

			// width and height are the source cell window; bufferWidth and bufferHeight are passed
			// as the size the data is read into.
			width = cellWidthCoverR - cellWidthCover;
			height = cellCover - cellRightCover;

			if ( FIsGridImage )
			{
				System.Array.Resize<float>( ref this.gridBuffer, max_size ) ;

				(this.oGdal  as DRAROVEL_FileGDAL ).ReadRasterBandGrid( hr.Params.Pixel.GridBand >= 1 ? hr.Params.Pixel.GridBand : 1,
						  cellWidthCover,
						  cellRightCover,
						  width,
						  height,
						  this.gridBuffer,
						  this.bufferWidth,
						  this.bufferHeight ) ;
				this.bufferKind  = 1; // grid 32bit
			}
			else
			{
				// Red is always sized, green and blue only with three or more bands, alpha only
				// with partial transparency; buffers left null are skipped by the reads and by
				// getLine.
				System.Array.Resize<byte>( ref this.redBuffer, max_size ) ;
				if ( this.bandsNo >= 3 )
				{
					System.Array.Resize<byte>( ref this.greenBuffer, max_size ) ;
					System.Array.Resize<byte>( ref this.blueBuffer, max_size ) ;

				}

				if ( isPartialTransparent )
				{
					System.Array.Resize<byte>( ref this.alphaBuffer, max_size ) ;
				}

				if ( this.redBuffer != null )
				{
					(this.oGdal  as DRAROVEL_FileGDAL ).ReadRasterBandRGB( hr.Params.Pixel.RedBand,
						  cellWidthCover,
						  cellRightCover,
						  width,
						  height,
						  this.redBuffer,
						  this.bufferWidth,
						  this.bufferHeight );
				}
				if ( this.greenBuffer != null )
				{
					(this.oGdal  as DRAROVEL_FileGDAL ).ReadRasterBandRGB( hr.Params.Pixel.GreenBand,
						  cellWidthCover,
						  cellRightCover,
						  width,
						  height,
						  this.greenBuffer,
						  this.bufferWidth,
						  this.bufferHeight );
				}
				if ( this.blueBuffer != null )
				{
					(this.oGdal  as DRAROVEL_FileGDAL ).ReadRasterBandRGB( hr.Params.Pixel.BlueBand,
						  cellWidthCover,
						  cellRightCover,
						  width,
						  height,
						  this.blueBuffer,
						  this.bufferWidth,
						  this.bufferHeight );
				}

				if (this.alphaBuffer != null )
				{
					(this.oGdal  as DRAROVEL_FileGDAL ).ReadRasterBandRGB( (int)DRAROVEL_RasterGDALEnums.RasterBand.ALPHA,
						  cellWidthCover,
						  cellRightCover,
						  width,
						  height,
						  this.alphaBuffer,
						  this.bufferWidth,
						  this.bufferHeight ) ;
				}

				// The RGB and RGBA flags are true only when every buffer they need is present;
				// getLinePixels checks them before filling.
				this.isRGBABuffer = false;
				this.isRGBBuffer = false;

				if ( this.bandsNo >= 3 )
				{
					this.bufferKind  = 3; // rgb 24bit
					this.isRGBBuffer = (this.blueBuffer != null) &&
						(this.greenBuffer != null) &&
						(this.redBuffer != null);
					if ( this.bandsNo >= 4 )
					{
						this.bufferKind ++;
						this.isRGBABuffer = (this.alphaBuffer != null) &&
							(this.blueBuffer != null) &&
							(this.greenBuffer != null) &&
							(this.redBuffer != null);
					}
				}
				else
				{
					this.bufferKind  = 1; // gray 8bit
				}
			}
		}

		/// <summary>
		/// Rewrites the layer's own file from another pixel layer in tiles of at most 1024 by 1024,
		/// pulling each tile as a grid or bitmap for its map rectangle. Creation options are copied
		/// from oGdal first, so SetCreateOption calls made earlier apply. An empty Path returns
		/// false; the busy event brackets the work with -1 counts.
		/// </summary>
		protected internal override bool importPixelData( DRAROVEL_LayerPixel _layer )
		{
			#region preinit

			int i, j, nr, nb, nc,
				left, right, nh   = default(int) ;

			DRAROVEL_FileGDAL gdal     ;
			int[] bmp      = 
				default(int[]) ;
			DRAROVEL_Extent rect     = default(DRAROVEL_Extent) ;
			double dx      ;
			double dy      ;
			float[][] grid       = default;
			bool pro   = false ;
			int count    ,
				inc          ;
			LorlaRel.RTL.TStrings opts     ;
			DRAROVEL_PixelFormat pf        ;
			bool retvalue = false ;

			DRAROVEL_LayerGDAL al     ;
			al     = this ;

			#endregion"gen.preinit"

			if ( LorlaRel.RTL.__Global.IsStringEmpty( al.Path ) )
			{
				return retvalue;
			}

			gdal = new DRAROVEL_FileGDAL( al.Path,
				FExtent,
				FBitWidth,
				FBitHeight,
				FSubFormat,
				96,
				al.CS ) ;
			if ( FOnBusy != null )
			{
				FOnBusy(this, new DRAROVEL_BusyEventArgs( -1, -1 , pro)) ; //-V3030
			}
			try
			{
				opts = (this.oGdal  as DRAROVEL_FileGDAL ).GetCreateOptions() ;
				for ( i = 0; i <= opts.Count - 1; ++i )
				{
					gdal.SetCreateOption( opts.get_Names( i ),  opts.get_ValueFromIndex( i ) ) ;
				}

				if ( gdal.CanCreateDataset( FIsGridImage ) )
				{
					gdal.BuildDataset( FIsGridImage ) ;
				}
				else
				{
					throw new EGIS_Exception( __Global._rsrc( __Global.GIS_RS_ERR_LAYERUNKNOWN ), al.Path, 0 ) ;
				}

				// Tile counts round up. Example: width 2500 gives tiles of 1024 and 2 full columns
				// plus a remainder of 452, so 3 columns; height 700 gives one row of 700, so 3
				// tiles and busy counts 0 to 2.
				if ( FBitHeight <= 1024 )
				{
					nb = FBitHeight;
				}
				else
				{
					nb = 1024;
				}

				if ( FBitWidth <= 1024 )
				{
					nc = FBitWidth;
				}
				else
				{
					nc = 1024;
				}

				right = FBitWidth / nc;
				left = FBitWidth % nc;
				if ( left > 0 )
				{
					right++;
				}

				nh = FBitHeight / nb;
				nr = FBitHeight % nb;
				if ( nr > 0 )
				{
					nh++ ;
				}

				// dx and dy are the map size of one pixel; each tile rectangle steps from the
				// top-left of the extent by tile size times that pixel size.
				dx = ( FExtent.XMax - FExtent.XMin ) /
					FBitWidth ;
				dy = ( FExtent.YMax - FExtent.YMin ) /
					FBitHeight ;

				if ( right == 0 )
				{
					right = 1;
					nc = left;
					left = 0;
				}

				try
				{
					count = nh * right ;
					inc = 0;
					if ( gdal.PixelFormat == DRAROVEL_PixelFormat.Custom )
					{
						grid = new float[ nb ][] ;
						for ( int row = 0; row < nb; ++row )
						{
							grid[ row ] = new float[ nc ] ;
						}

						for ( i = 0; i <= nh - 1; ++i )
						{
							rect.YMax = FExtent.YMax - i * ( nb * dy ) ;
							rect.YMin = rect.YMax - nb * dy ;

							for ( j = 0; j <= right - 1; ++j )
							{
								rect.XMin = FExtent.XMin + j * ( nc * dx ) ;
								rect.XMax = rect.XMin + nc * dx ;

								this.setNoDataTable( grid );

								_layer.GetGrid( rect, grid ) ;

								gdal.WriteGrid( j * nc, i * nb, grid ) ;

								if ( ( FOnBusy != null ) )
								{
									FOnBusy( this,
										new DRAROVEL_BusyEventArgs( inc, count, pro ) ) ;
								}
								++inc;
							} // for j
						} // for i
					}
					else
					{
						pf = gdal.PixelFormat ;

						bmp = new Int32[nc * nb] ;
						for ( i = 0; i <= nh - 1; ++i )
						{
							rect.YMax = FExtent.YMax - i * ( nb * dy ) ;
							rect.YMin = rect.YMax - nb * dy ;

							for ( j = 0; j <= right - 1; ++j )
							{
								rect.XMin = FExtent.XMin + j * ( nc * dx ) ;
								rect.XMax = rect.XMin + nc * dx ;

								this.setBmpTransparent( bmp );

								_layer.GetBitmap( rect, bmp, nc, nb );

								gdal.Write( j * nc, i * nb, bmp, pf, nc, nb );

								if ( ( FOnBusy != null ) )
								{
									FOnBusy( this,
										new DRAROVEL_BusyEventArgs( inc, count, pro ) ) ; // -V3106
								}
								++inc;

							} // for j
						} // for i
					} // not a grid
				} // try
				finally
				{
					// Only the tile buffer of the branch that ran is dropped.
					if ( gdal.PixelFormat == DRAROVEL_PixelFormat.Custom )
					{
						grid = null;
					}
					else
					{
						bmp = null;
					}
				}
				// Reached only when every tile has been written; any exception passes on after the
				// new file object is freed and the final busy event is raised.
				retvalue = true;
			}
			finally
			{
				object obj = gdal ;
				LorlaRel.RTL.__Global.FreeObject( ref obj ) ;
				if ( FOnBusy != null )
				{
					FOnBusy(this, new DRAROVEL_BusyEventArgs( -1, -1, pro )) ;
				}
			}

			return retvalue;
		}

        /// <summary>
        /// Reads parameters from the path and then runs their text through TemplateProducer, which
        /// is given passwordCallBack to supply token values.
        /// </summary>
        protected internal   void parseConfig(string _path, LorlaRel.RTL.TStrings _params)
        {
            #region preinit

            #endregion"gen.preinit"

            __Global.ReadSQLParamsFromPath(_path, _params);

            _params.Text = __Global.TemplateProducer(_params.Text, null, new DRAROVEL_TemplateProducerCallBack(passwordCallBack), false);
        }



        /// <summary>
        /// Returns the value stored for this layer's Name and the token. When none is stored it
        /// asks FOnPassword, or uses the token itself when no handler is set, and stores the answer
        /// so later lookups for the same name and token reuse it.
        /// </summary>
        protected internal string passwordCallBack( string _token )
        {
            #region preinit

            string value;

            DRAROVEL_LayerGDAL as1      ;
            as1      = this;

            #endregion"gen.preinit"

            value = __Global.GisPasswordList().Get(as1.Name, _token);
            if (LorlaRel.RTL.__Global.IsStringEmpty(value))
            {
                if (FOnPassword != null)
                 value = FOnPassword( this,
                   new DRAROVEL_TemplateProducerEventArgs( _token ) );
                else
                    value = _token;

                __Global.GisPasswordList().Add(as1.Name, _token, value);
            }
            return value;
        }


		/// <summary>
		/// Replaces the base capabilities with copies of those reported by DRAROVEL_FileGDAL, so the
		/// returned list owns its own entries.
		/// </summary>
		protected internal override LorlaRel.RTL.TList<DRAROVEL_LayerPixelSubFormat> fget_Capabilities()
		{
			#region preinit

			DRAROVEL_FileGDAL test  = default(DRAROVEL_FileGDAL) ;

			LorlaRel.RTL.TList<DRAROVEL_LayerPixelSubFormat> value = default(LorlaRel.RTL.TList<DRAROVEL_LayerPixelSubFormat>) ;
			#endregion"gen.preinit"

			value = base.fget_Capabilities();

			// A temporary file object is made only to read its capabilities and is freed in the
			// finally block even if copying fails.
			test = new DRAROVEL_FileGDAL() ;
			try
			{
				value.Clear() ;
				LorlaRel.RTL.TList<DRAROVEL_LayerPixelSubFormat> _tmp ;
				_tmp = test.Capabilities ;
				if ( _tmp != null )
				{
					foreach ( DRAROVEL_LayerPixelSubFormat s in _tmp )
					{
						value.Add( s.CreateCopy() ) ;
					}
				}
			}
			finally
			{
				object obj = test ;
				LorlaRel.RTL.__Global.FreeObject( ref obj ) ;
			}
			return value;
		}

		/// <summary>
		/// Finds the Z range by reading up to 900 rows spread evenly over the view and taking the
		/// lowest and highest values that are not no-data. Example: a view 3000 rows high gives a
		/// step of about 3.33, so the last sample is row 2996; 500 rows are all read.
		/// </summary>
		protected internal override void prepareMinMaxZ(double _zoom = -1 )
		{
			#region preinit

			int row, i;
			double smpl      ;
			float[] ss = default        ;
			int count        ;

			DRAROVEL_LayerGDAL i4     ;
			i4     = this ;

			#endregion"gen.preinit"

			// Cleared first so the getNativeLine calls below do not call back into this method.
			makeMinMaxZ  = false;
			this.Alive() ;

			// Without a view the full bitmap size is used instead.
			if ( this.viewHeight <= 0 )
			{
				this.viewHeight = i4.BitHeight;
			}
			if ( this.viewWidth <= 0 )
			{
				this.viewWidth = i4.BitWidth;
			}

			count = (900 > this.viewHeight ) ? this.viewHeight : 900;
			smpl = ( 1.0 * this.viewHeight / count );

			System.Array.Resize<float>( ref ss, this.viewWidth ) ;

			for ( row = 0; row <= count - 1; ++row ) // read file
			{
				var i1  = (int)LorlaRel.RTL.__Global.TruncS( row * smpl ) ;
				getNativeLine( ss, i1, 0, this.viewWidth ) ;
				for ( i = 0; i <= this.viewWidth - 1; ++i )
				{
					if ( ss[ i ] != FNoDataValue )
					{
						// Each value is tested against both the minimum and the maximum. With the
						// inverted start from setUp, the first value sets both.
						if ( ss[ i ] < FMinZ )
						{
							FMinZ = ss[ i ] ;
						}
						if ( ss[ i ] > FMaxZ )
						{
							FMaxZ = ss[ i ] ;
						}
					}
				}
			}
			// The row array is released and the range copied into the 3D extent.
			System.Array.Resize<float>( ref ss, 0 ) ;
			FExtent3D.ZMin = FMinZ;
			FExtent3D.ZMax = FMaxZ;
		}

		/// <summary>
		/// Drops the band buffers and frees oGdal; whatever FreeObject writes back through its ref
		/// parameter is stored back in oGdal.
		/// </summary>
		protected internal override void doDestroy()
		{
			#region preinit

			#endregion"gen.preinit"

			this.redBuffer  = null;
			this.greenBuffer  = null;
			this.blueBuffer  = null;
			this.alphaBuffer  = null;

			object _tmp	;
			_tmp = this.oGdal ;
			LorlaRel.RTL.__Global.FreeObject( ref _tmp ) ;
			this.oGdal  = _tmp ;
			base.doDestroy();
		}


		/// <summary>
		/// fileScale starts at 1, so view arithmetic before the first setFileScale works at full
		/// scale; the layer is marked persistent and exportable.
		/// </summary>
		public DRAROVEL_LayerGDAL()
		{
			#region preinit

			this.oGdal = null;
			this.redBuffer = null;
			this.greenBuffer = null;
			this.blueBuffer = null;
			this.alphaBuffer = null;
			this.FSQLPath = "";
			this.useAltitudeZones = false ;
			this.fileScale = 1;
			#endregion"gen.preinit"

			FSubType |= (int)(DRAROVEL_LayerSubType.Persistent |
				DRAROVEL_LayerSubType.Exportable) ;
		}

		/// <summary>
		/// The base check runs first. A failing probe of DRAROVEL_FileGDAL can only turn the result to
		/// false, never to true. Server paths are always rejected.
		/// </summary>
		public   override bool PreRecognize(
			string _path,
			ref string _new_path)
		{
			#region preinit

			string fPath        ;

			DRAROVEL_LayerGDAL gp     ;
			gp     = this ;
			bool retvalue = false;
			#endregion"gen.preinit"

			retvalue = base.PreRecognize(_path, ref _new_path);

			// A config path is parsed and its Path resolved against the config directory before
			// the file is probed.
			if (  LorlaRel.RTL.__Global.CompareText( __Global.GetFileExt( _path ), ".ttkps" ) == 0 ||
				LorlaRel.RTL.__Global.CompareText( __Global.GetFileExt( _path ), ".ttklayer" ) == 0 )
			{
				var templateParams1 = new LorlaRel.RTL.TStringList();
				try
				{
					gp.parseConfig(_path, templateParams1);
					fPath = templateParams1.get_Values("Path");
					fPath = LorlaRel.RENNORIX.__Global.GetPathAbsolute(LorlaRel.RENNORIX.__Global.GetFileDir(_path), fPath);

					// The object created here is kept in oGdal and reused by setUp, so DLLPath
					// must be set before this runs.
					if ( this.oGdal  == null )
					{
						this.oGdal  = new DRAROVEL_FileGDAL( fPath ) ;
						(this.oGdal  as DRAROVEL_FileGDAL ).DLLPath = this.FDLLPath;
					}
					if ( ! ( this.oGdal  as DRAROVEL_FileGDAL ).PreRecognize() )
					{
						retvalue = false;
					}
				}
				finally
				{
					object obj = templateParams1 ;
					LorlaRel.RTL.__Global.FreeObject( ref obj ) ;
				}

			}
			else if ( __Global.SafeFileExists( _path ) )
			{
				if ( this.oGdal  == null )
				{
					this.oGdal  = new DRAROVEL_FileGDAL( _path ) ;
					(this.oGdal  as DRAROVEL_FileGDAL ).DLLPath = this.FDLLPath;
				}
				if ( ! ( this.oGdal  as DRAROVEL_FileGDAL ).PreRecognize() )
				{
					retvalue = false;
				}
			}
			else if ( __Global.IsServerPath( _path ) )
			{
				retvalue = false;
			}
			return retvalue;
		}

		/// <summary>
		/// Creates oGdal for Path when missing and asks it for metadata without opening the dataset
		/// here.
		/// </summary>
		public LorlaRel.RTL.TStrings GetMetadata( string _domain )
		{
			#region preinit

			LorlaRel.RTL.TStrings value = default;
			#endregion"gen.preinit"

			DRAROVEL_LayerGDAL bj     ;
			bj     = this ;

			if ( this.oGdal  == null )
			{
				this.oGdal  = new DRAROVEL_FileGDAL( bj.Path ) ;
				(this.oGdal  as DRAROVEL_FileGDAL ).DLLPath = this.FDLLPath;
			}

			value = (this.oGdal  as DRAROVEL_FileGDAL ).GetMetadata( _domain ) ;
			return value;
		}

		/// <summary>
		/// Options go to the shared oGdal, creating it for Path if needed; setting them before
		/// setUp means they are in place when it opens the dataset.
		/// </summary>
		public void SetConfigOption( string _key,
			string _val )
		{
			#region preinit

			DRAROVEL_LayerGDAL bk     ;
			bk     = this ;
			#endregion"gen.preinit"

			if ( this.oGdal  == null )
			{
				this.oGdal  = new DRAROVEL_FileGDAL( bk.Path ) ;
				(this.oGdal  as DRAROVEL_FileGDAL ).DLLPath = this.FDLLPath;
			}
			(this.oGdal  as DRAROVEL_FileGDAL ).SetConfigOption( _key, _val ) ;
		}

		/// <summary>
		/// Create options stored on oGdal are copied into the new file object by importPixelData.
		/// </summary>
		public void SetCreateOption( string _key ,
			string _val )
		{
			#region preinit

			DRAROVEL_LayerGDAL bl     ;
			bl     = this ;
			#endregion"gen.preinit"

			if ( this.oGdal  == null )
			{
				this.oGdal  = new DRAROVEL_FileGDAL( bl.Path ) ;
				(this.oGdal  as DRAROVEL_FileGDAL ).DLLPath = this.FDLLPath;
			}
			(this.oGdal  as DRAROVEL_FileGDAL ).SetCreateOption( _key, _val ) ;
		}

		/// <summary>
		/// Refuses an existing file, lets the base build run, then creates the dataset only when
		/// CanCreateDataset allows it; otherwise nothing is written and no error is raised.
		/// </summary>
		public override void Build(string _path ,
			Boolean _grid ,
			DRAROVEL_CSCoordinateSystem _cs ,
			DRAROVEL_Extent _ext ,
			int _width ,
			int _height ,
			DRAROVEL_LayerPixelSubFormat _subformat )
		{
			#region preinit

			DRAROVEL_LayerGDAL bm     ;
			bm     = this ;
			#endregion"gen.preinit"

			if (__Global.SafeFileExists( _path ))
			{
				throw new EGIS_Exception( __Global._rsrc( __Global.GIS_RS_ERR_FILEEXIST ), _path, 0 ) ;
			}
			base.Build( _path, _grid, _cs, _ext, _width, _height, _subformat ) ;

			var gdal  = new DRAROVEL_FileGDAL( _path, _ext, _width, _height, _subformat, 300, bm.CS ) ;
			try
			{
				if ( gdal.CanCreateDataset( _grid ) )
				{
					gdal.BuildDataset( _grid ) ;
				}
			}
			finally
			{
				object obj = gdal ;
				LorlaRel.RTL.__Global.FreeObject( ref obj ) ;
			}
		}

		/// <summary>
		/// Writes the layer to its path when it has a path and MustSave is true. Colour images go
		/// out in one piece when oBitmap exists, otherwise in tiles of at most 1024 filled by
		/// getBitmapData; grids go through getGridData, with remainder strips written separately.
		/// </summary>
		public override void SaveData()
		{
			#region preinit

			int i, j, nr, nb, nh, left, right, top  ;
			DRAROVEL_FileGDAL gdal    ;
			int[] bmp     = default(int[]);
			DRAROVEL_Extent rect    = default(DRAROVEL_Extent);
			double dx     ;
			double dy     ;
			float[][] grid      = default(float[][]);
			int count   ;
			DRAROVEL_PixelFormat pf       ;

			DRAROVEL_LayerGDAL u     ;
			u     = this ;

			#endregion"gen.preinit"

			if ( LorlaRel.RTL.__Global.IsStringEmpty( u.Path ) )
			{
				return ;
			}

			if ( !MustSave () )
			{
				return ;
			}

			gdal = new DRAROVEL_FileGDAL( u.Path,
				FExtent,
				FBitWidth,
				FBitHeight,
				FSubFormat,
				96,
				u.CS ) ;
			try
			{
				if ( gdal.CanCreateDataset( FIsGridImage ) )
				{
					gdal.BuildDataset( FIsGridImage ) ;
				}
				else
				{
					throw new EGIS_Exception( __Global._rsrc( __Global.GIS_RS_ERR_LAYERUNKNOWN ), u.Path, 0 ) ;
				}

				right = FBitWidth;
				nb = FBitHeight;
				if ( !FIsGridImage )
				{
					if ( oBitmap != null )
					{
						right = FBitWidth;
						nb = FBitHeight;
					}
					else
					{
						if ( FBitHeight <= 1024 )
						{
							nb = FBitHeight;
						}
						else
						{
							nb = 1024;
						}

						if ( FBitWidth <= 1024 )
						{
							right = FBitWidth;
						}
						else
						{
							right = 1024;
						}
					}

					// top is the number of tile columns and right the tile width. Example: width
					// 2500 gives right 1024 and top 2, plus one for the 452-pixel remainder, so 3.
					top = FBitWidth / right;
					left = FBitWidth % right;
					if ( left > 0 )
					{
						left = 0;
						top++;
					}

					nh = FBitHeight / nb;
					nr = FBitHeight % nb;
					if ( nr > 0 )
					{
						nr = 0;
						nh++;
					}

					dx = ( FExtent.XMax - FExtent.XMin ) /
						FBitWidth ;
					dy = ( FExtent.YMax - FExtent.YMin ) /
						FBitHeight ;

					if ( top == 0 )
					{
						top = 1;
						right = left;
						left = 0;
					}

					try
					{
						// oBitmap is written directly; otherwise one tile buffer of right * nb
						// pixels is reused for every tile.
						if ( oBitmap == null )
						{
							count = right * nb;
							System.Array.Resize<Int32>( ref bmp, count ) ;
						}
						else
						{
							bmp = oBitmap;
						}

						pf = DRAROVEL_PixelFormat.RGB ;
						for ( i = 0; i <= nh - 1; ++i )
						{
							rect.YMax = FExtent.YMax - i * ( nb * dy ) ;
							rect.YMin = rect.YMax - nb * dy ;

							for ( j = 0; j <= top - 1; ++j )
							{
								rect.XMin = FExtent.XMin + j * ( right * dx ) ;
								rect.XMax = rect.XMin + right * dx ;

								if ( oBitmap == null )
								{
									getBitmapData( rect, bmp,
										right, nb ) ;
								}
								gdal.Write( j * right, i * nb, bmp,
									pf, right, nb ) ;

							} // for j
						} // for i
					} // try
					finally
					{
						// The shared oBitmap is never cleared here, only the local tile buffer.
						if ( bmp != oBitmap )
						{
							bmp = null;
						}
					}
				}
				else
				{
					// In this branch right and nb are still the full width and height, so top and
					// nh are 1 and both remainders are 0: the whole grid is written as one piece
					// at 0, 0.
					top = FBitWidth / right;
					left = FBitWidth % right;
					nh = FBitHeight / nb;
					nr = FBitHeight % nb;

					dx = ( FExtent.XMax - FExtent.XMin ) /
						FBitWidth ;
					dy = ( FExtent.YMax - FExtent.YMin ) /
						FBitHeight ;

					if ( nh > 0 )
					{
						if ( top == 0 )
						{
							top = 1;
							right = left;
							left = 0;
						}
						grid = __Global.InitializeGrid( nb, right ) ;
					}


					for ( i = 0; i <= nh - 1; ++i )
					{
						rect.YMax = FExtent.YMax - i * ( nb * dy );
						rect.YMin = rect.YMax - nb * dy ;

						for ( j = 0; j <= top - 1; ++j )
						{
							rect.XMin = FExtent.XMin + j * ( right * dx );
							rect.XMax = rect.XMin + right * dx;

							getGridData( rect, grid ) ;
							gdal.WriteGrid( j * right, i * nb, grid ) ;
						} // j

						// A right-hand remainder strip is read from the extent's right edge and
						// written after the full columns, and the buffer is then rebuilt at full
						// tile width.
						if ( left != 0 )
						{
							grid = null;
							grid = __Global.InitializeGrid( nb, left ) ;
							rect.XMin = FExtent.XMax - left * dx;
							rect.XMax = FExtent.XMax;

							getGridData( rect, grid ) ;
							gdal.WriteGrid( top * right, i * nb, grid ) ;

							grid = null;
							grid = __Global.InitializeGrid( nb, right ) ;
						}
					} // i

					// A bottom remainder of nr rows is read from the extent's bottom edge and
					// written below the full tile rows.
					if ( nr != 0 )
					{
						rect.YMin = FExtent.YMin ;
						rect.YMax = FExtent.YMin + nr * dy;

						if ( top > 0 )
						{
							grid = null;
							grid = __Global.InitializeGrid( nr, right ) ;
							for ( j = 0; j <= top - 1; ++j )
							{
								rect.XMin = FExtent.XMin + j * ( right * dx );
								rect.XMax = rect.XMin + right * dx;

								getGridData( rect, grid ) ;

								gdal.WriteGrid( j * right, nh * nb, grid ) ;
							} // j
						}

						if ( left != 0 )
						{
							rect.XMin = FExtent.XMax - left * dx;
							rect.XMax = FExtent.XMax;

							grid = null;
							grid = __Global.InitializeGrid( nr, left ) ;
							getGridData( rect, grid ) ;
							gdal.WriteGrid( top * right, nh * nb, grid ) ;
						}
					}
					grid = null;
				}
			}
			finally
			{
				object obj = gdal ;
				LorlaRel.RTL.__Global.FreeObject( ref obj ) ;
			}
		}

		/// <summary>
		/// Lists the layers in the file: one entry per SUBDATASET_n_NAME metadata name, or one
		/// entry named after the file when there are no subdatasets. An EGIS_Exception is logged
		/// and the list built so far is returned.
		/// </summary>
		public override LorlaRel.RTL.TList<DRAROVEL_LayerInfo> GetAvailableLayers()
        {
            #region preinit

            string fPath    ;

            var value = default( LorlaRel.RTL.TList<DRAROVEL_LayerInfo> );
            LorlaRel.RTL.TStringList templateParams  = default(LorlaRel.RTL.TStringList);
            LorlaRel.RTL.TStrings  md   = default(LorlaRel.RTL.TStrings);
            int i, idx;
            DRAROVEL_LayerGDAL al     ;
            al     = this ;
            #endregion"gen.preinit"

            value = new LorlaRel.RTL.TList<DRAROVEL_LayerInfo>();
            try
            {
                if ( LorlaRel.RTL.__Global.CompareText( __Global.GetFileExt( al.Path ), ".ttkps" ) == 0 ||
                   LorlaRel.RTL.__Global.CompareText( __Global.GetFileExt( al.Path ), ".ttklayer" ) == 0 )
                {
                    templateParams = new LorlaRel.RTL.TStringList();
                    try
                    {

                        al.parseConfig(al.Path, templateParams);
                        fPath = templateParams.get_Values("Path");
                        fPath = LorlaRel.RENNORIX.__Global.GetPathAbsolute(LorlaRel.RENNORIX.__Global.GetFileDir(al.Path), fPath);


                        if ( this.oGdal  == null )
                        {
                            this.oGdal  = new DRAROVEL_FileGDAL( fPath ) ;
                            (this.oGdal  as DRAROVEL_FileGDAL ).DLLPath = this.FDLLPath;
                        }
                        (this.oGdal  as DRAROVEL_FileGDAL ).OpenDataset() ;
                    }
                    finally
                    {
                        object obj = templateParams ;
                        LorlaRel.RTL.__Global.FreeObject( ref obj ) ;
                    }

                }
                else
                {
                    if ( this.oGdal  == null )
                    {
                        this.oGdal  = new DRAROVEL_FileGDAL( al.Path ) ;
                        (this.oGdal  as DRAROVEL_FileGDAL ).DLLPath = this.FDLLPath;
                    }
                    ( this.oGdal  as DRAROVEL_FileGDAL ).OpenDataset() ;
                }

                // Names must appear with n rising from 1, because n only advances on a match.
                // Example: SUBDATASET_1_NAME, SUBDATASET_1_DESC, SUBDATASET_2_NAME give two
                // layers; a list starting at SUBDATASET_2_NAME gives none.
                md = ( this.oGdal  as DRAROVEL_FileGDAL ).GetMetadata( "SUBDATASETS" ) ;
                try
                {
                    if ( md.Count  > 0 )
                    {
                        idx = 1;
                        for ( i = 0; i <= md.Count  - 1; ++i )
                        {
                            if ( md.get_Names( i ) == LorlaRel.RTL.__Global.Format( "SUBDATASET_%d_NAME", new object[] { idx } ) )
                            {
                                value.Add( new DRAROVEL_LayerInfo( extractLayerName( md.get_ValueFromIndex( i ) ), DRAROVEL_RegisteredLayerType.Pixel, DRAROVEL_ShapeType.Unknown ) ) ;
                                idx++;
                            }
                        }
                    }
                    else
                    {
                        value.Add( new DRAROVEL_LayerInfo( __Global.GetFileNameNoExt( al.Path ), DRAROVEL_RegisteredLayerType.Pixel, DRAROVEL_ShapeType.Unknown ) ) ;
                    }
                }
                finally
                {
                    object obj = md ;
                    LorlaRel.RTL.__Global.FreeObject( ref obj ) ;
                }
            }
            catch (EGIS_Exception exception)
            {
                LorlaRel.RENNORIX.DRAROVEL_Logger.AsError(__Global.GetClassName(this), exception.Message);
            }
            return value;
        }

		public override DRAROVEL_Layer.MetaClass GetMetaClass()
		{
			return DRAROVEL_LayerGDAL.MetaClass.Instance ;
		}

		/// <summary>
		/// Splits the name on colons and returns the third part only when there are exactly three
		/// parts. Example: "A:b:c" gives "c", while "A:b" is returned unchanged.
		/// </summary>
		internal static string extractLayerName( string _name )
		{
			#region preinit

			DRAROVEL_Tokenizer tkn ;
			string value = _name ;
			#endregion"gen.preinit"

			tkn = new DRAROVEL_Tokenizer() ;
			try
			{
				tkn.Execute( _name, new char[] { ':' }, true ) ;
				if ( tkn.Result.Count == 3 )
				{
					value = tkn.Result[ 2 ] ;
				}
			}
			finally
			{
				object obj = tkn ;
				LorlaRel.RTL.__Global.FreeObject( ref obj ) ;
			}
			return value ;
		}

        #region gen.declared

       /// <summary>
		/// Allows to set a directory to search GDAL file.
		/// </summary>
		public string DLLPath
		{
			// Copied into oGdal only when that object is created, so a later change has no effect
			// on an existing one.
			get
			{ 
				return FDLLPath ;
			}
			set
			{
				FDLLPath = value;
			}
		}

       /// <summary>
		/// Allows to specify a path to the file with config SQL parameters.
		/// </summary>
		public string SQLPath
		{
			get
			{ 
				return FSQLPath ;
			}
			set
			{
				FSQLPath = value ;
			}
		}

       /// <summary>
		/// Allows to specify the subdataset to be opened.
		/// </summary>
		public string SubDatasetPath
		{
			// setUp replaces this value with the Layer entry when the layer path is a config file.
			get
			{ 
				return FSubDatasetPath ;
			}
			set
			{
				FSubDatasetPath = value ;
			}
		}
        #endregion"gen.declared"

		#region MetaFactory
		public class MetaClass :  DRAROVEL_LayerPixel.MetaClass
		{
			#region data

			/// <summary>
			/// Hides the base class Instance so lookups through this class get the GDAL layer's
			/// factory.
			/// </summary>
			public static readonly new DRAROVEL_LayerGDAL.MetaClass Instance =
				new DRAROVEL_LayerGDAL.MetaClass();
			#endregion"data"

			#region constructor

			protected internal   MetaClass()
			{
			}
			#endregion"constructor"

			#region virtualwrappers

			public   override System.Type ActualType(){
				return typeof( DRAROVEL_LayerGDAL ) ;
			}

			public   override object @new(){
				return new DRAROVEL_LayerGDAL() ;
			}


			#endregion"virtualwrappers"

		} // "MetaClass" subclass
		#endregion"MetaFactory"


	}
} // LorlaRel.RENNORIX
