/*
 * Holds two internal helpers. IfcBusyNotifier forwards progress to the busy events of a shared
 * static file object and remembers the caption across calls. GeorasterBlockLayer reads a Georaster
 * through the YNun reader one block at a time. setUp opens the reader and derives bit depth,
 * palette, extent and coordinate system. Each drawing or grid call sets a scope and walks blocks
 * with MoveFirst, Eof and MoveNext. For every block it calls setUpBlock and points the layer
 * extent at that block, so inherited drawing code handles one block. It then restores the saved
 * values. getLine and getNativeLine serve rows from the current block's band buffers.
 */
using System;

using System.Drawing;
using System.IO;

using LorlaRel.RENNORIX;

namespace Internal
{
internal class IfcBusyNotifier : object
{
	/// <summary>
	/// Shared by every caller: DoBusy does nothing until this file and its zNw4 member are set.
	/// </summary>
	internal static LorlaRel.RENNORIX.DRAROVEL_FileIFC IfcFile;
	/// <summary>
	/// Persists between calls; while it is non-empty, later calls keep the old caption unless pos
	/// is -1.
	/// </summary>
	internal static string BusyCaption;

	/// <summary>
	/// Busy indication.
	/// </summary>
	/// <param name="pos">
	/// current value
	/// </param>
	/// <param name="caption">
	/// caption of the busy operation
	/// </param>
	public static void DoBusy( int pos, object caption ) {
		// Without a zNw4 target, no event is raised and the caption is not updated.
		if ( IfcFile.zNw4 == null )
			return ;

		// The pos value -1 restarts the indicator: release, then prepare with the new caption. An
		// empty stored caption also triggers this on the first call.
		if ( pos == -1 || LorlaRel.RTL.__Global.IsStringEmpty( BusyCaption ) ) {
			BusyCaption = LorlaRel.RTL.__Global.VarToString( caption ) ;
			IfcFile.zNw4.RaiseBusyRelease( IfcFile.zNw4 ) ;
			IfcFile.zNw4.RaiseBusyPrepare( IfcFile.zNw4, BusyCaption ) ;
		}

		if ( pos != -1 ) {
			// Progress is clamped to a 0..100 scale, so pos 150 is reported as 100 of 100.
			IfcFile.zNw4.RaiseBusyShake( IfcFile.zNw4, LorlaRel.RTL.__Global.Min( pos, 100 ), 100 ) ;
		}		
	}
}
}
namespace Internal
{
/// <summary>
/// Does not hold data itself. It opens a reader on the parent layer's table and exposes the
/// reader's current block through the inherited raster pipeline.
/// </summary>
internal class GeorasterBlockLayer : LorlaRel.RENNORIX.DRAROVEL_LayerGeoraster
{
	internal LorlaRel.RENNORIX.DRAROVEL_LayerGeoraster ParentLayer;
	/// <summary>
	/// <inheritdoc/>
	/// </summary>
	protected internal override void doDestroy (  ) {
		base.doDestroy (  ) ;
	}

	/// <summary>
	/// <inheritdoc/>
	/// </summary>
	protected internal override void setUp (  ) {
		GeorasterBlockLayer p = this;
		try {
			// The reader takes the parent layer's SQL parameters and table name, so ParentLayer
			// must be assigned before setUp runs.
			YNun.Db = oGisDb ;
			YNun.SQLParameters = ParentLayer.FSQLParameters ;
			YNun.TableName = ParentLayer.YNun.TableName ;
			YNun.Open (  ) ;

			FBitWidth = YNun.RasterColumns ;
			FBitHeight = YNun.RasterRows ;

			// Multi-band images and grids are rendered as 24-bit RGB, and anything else as 8-bit
			// indexed.
			if ( YNun.RasterBands > 1 ||
				 YNun.IsGrid ) {
				realBitCount = 24 ;
				// Bytes per row are rounded up to whole bytes. For 10 columns at 24 bits, (240 +
				// 7) / 8 gives 30.
				realLineWidth = ( FBitWidth * realBitCount + 7 ) / 8 ;
				intLineWidth = realLineWidth ;
			}
			else {
				realBitCount = 8 ;
				realLineWidth = ( FBitWidth * realBitCount + 7 ) / 8 ;
				colorsNo = (uint)( 1 << realBitCount ) ;
			}

			p.IsGridImage = YNun.IsGrid ;
			FIsNativeGridImage = YNun.IsGrid ;
			FAntialias = p.IsGridImage ;

			if ( realBitCount == 1  ||
				 realBitCount == 4  ||
				 realBitCount == 8  ) {
				// Indexed rows are expanded to three bytes per pixel internally. For 10 columns,
				// intLineWidth is 30, while realLineWidth stays 10.
				intLineWidth = FBitWidth * 3 ;
				setBitmapPalette (  ) ;

				if ( realBitCount == 8 ) {
					isGrayScaleImage = true ;
				}

				// Colours are only counted when the reader supplies a colour map; otherwise
				// colorsNo is 0.
				if ( YNun.FillColorMap( ref bitPalette ) )
					colorsNo = (uint)( 1 << realBitCount ) ;
				else
					colorsNo = 0 ;
			}
			else {
				intLineWidth = realLineWidth ;
			}

			// A file info text that is already set is kept; only an empty one is built from the
			// reader's raster metadata.
			if ( LorlaRel.RTL.__Global.IsStringEmpty( FFileInfo ) ) {
				if ( YNun.IsGrid ) {
					FFileInfo = LorlaRel.RTL.__Global.Format( "Oracle Georaster Grid Layer\r\nSize: %d x %d; Blocks: %d x %d; Bands: %d; DataType: %s; Compression: %s",
								YNun.RasterColumns, YNun.RasterRows,
								YNun.ColumnBlockSize, YNun.RowBlockSize,
								YNun.RasterBands, YNun.CellDepth, YNun.CompressionType
							   ) ;
				}
				else {
					FFileInfo = LorlaRel.RTL.__Global.Format( "Oracle Georaster Image Layer\r\nSize: %d x %d; Blocks: %d x %d; Bands: %d; DataType: %s; Compression: %s",
								YNun.RasterColumns, YNun.RasterRows,
								YNun.ColumnBlockSize, YNun.RowBlockSize,
								YNun.RasterBands, YNun.CellDepth, YNun.CompressionType
							   ) ;
				}
			}

			p.setUpInternal2 (  ) ;

			scaleX = YNun.PixelSizeX ;
			// Pixel height is forced negative, so image rows advance downwards in map Y.
			scaleY = YNun.PixelSizeY ; if ( scaleY > 0 ) scaleY = - scaleY ;

			p.Extent = YNun.Extent ;

			SetCSByWKT( YNun.GetProjectionWKT(  ) ) ;

			if ( YNun.IsGrid ) {
				FBandsCount = 1 ;

				// Grids use -32767 as the no-data value; getLine and prepareMinMaxZ compare cells
				// against it.
				p.Params.Pixel.GridNoValue = -32767 ;
				FNoDataValue = (float)( p.Params.Pixel.GridNoValue );

				// When the Z range is not yet known (min not below max), reader statistics are
				// tried first. If they fail, every block is scanned through prepareMinMaxZ.
				if ( FMinZ >= FMaxZ ) {
					if ( !YNun.GetStatistic( ref FMinZ, ref FMaxZ, ref FNoDataValue ) )
					   prepareMinMaxZ( -1 );
				}

				Extent3D = LorlaRel.RENNORIX.__Global.GisExtent3D( p.Extent.XMin, p.Extent.YMin, FMinZ,
																p.Extent.XMax, p.Extent.YMax, FMaxZ ) ;

				redTransp[0] = 1 ;
				greenTransp[0] = 1 ;
				blueTransp[0] = 1 ;
			}

			// Reached only when every step above succeeded; any exception skips it and is rethrown
			// below.
			FIsOpened = true ;
		}
		catch( Exception e )
		{
			// Any failure during opening is rethrown as a layer SQL error. The message names the
			// table when the layer has no path, and the sanitised path otherwise.
			if( p.Path == "" )
				throw new LorlaRel.RENNORIX.EGIS_Exception( LorlaRel.RENNORIX.__Global._rsrc( LorlaRel.RENNORIX.__Global.GIS_RS_ERR_LAYERSQLERROR ), LorlaRel.RTL.__Global.Format( "%s; %s", YNun.TableName, e.Message ), 0 ) ;
			else
				throw new LorlaRel.RENNORIX.EGIS_Exception( LorlaRel.RENNORIX.__Global._rsrc( LorlaRel.RENNORIX.__Global.GIS_RS_ERR_LAYERSQLERROR ), LorlaRel.RTL.__Global.Format( "%s; %s", LorlaRel.RENNORIX.__Global.GetSafeSQLPath( p.Path ), e.Message ), 0 ) ;
		}
	}

	/// <summary>
	/// <inheritdoc/>
	/// </summary>
	protected internal override int getLine (
			  byte[] buffer, int offset, int xTile, int xoff, int xsiz
			  ) {
		GeorasterBlockLayer p = this;
		int xsiz3, col, bt, start, end, len;
		LorlaRel.RENNORIX.DRAROVEL_Color color ;
		int resulti = 0 ;
		// A raster with zero bands produces no bytes.
		if ( YNun.RasterBands == 0 ) return resulti;

		if ( YNun.IsGrid ) {
			try {
				// For grids, xTile is a row index into the current block's cell grid; rows past
				// the block return 0 bytes.
				if ( xTile >= ( YNun.BandR.CellGrid == null ? 0 : YNun.BandR.CellGrid.Length ) ) {
					return 0 ;
				}
				// xoff and xsiz count bytes, three per pixel. For xoff 6 and xsiz 12, col is 2 and
				// xsiz3 is 4.
				xsiz3 = xsiz / 3 ;
				bt = xTile ;
				resulti = xsiz ;
				col = xoff / 3 ;
				len = 0 ;

				// The pixel count is clipped to the row length. With 5 cells and col 2, xsiz3
				// becomes 3.
				if ( ( col + xsiz3 ) > ( YNun.BandR.CellGrid[0] == null ? 0 : YNun.BandR.CellGrid[0].Length ) )
					xsiz3 = ( ( YNun.BandR.CellGrid[0] == null ? 0 : YNun.BandR.CellGrid[0].Length ) - col ) ;

				// The loop colours every pixel except the last. For col 2 and xsiz3 4, it writes
				// cells 2 to 4 at byte offsets 0, 3 and 6, and the last cell goes to offset 9
				// below.
				end = col + xsiz3 - 2 ;
				start = col ;
				if ( start <= end ) {
					do {
						// No-data cells get the no-data colour and set makeTransparent, so the
						// rendered line gains transparency.
						if ( YNun.BandR.CellGrid[bt][start] == FNoDataValue ) {
							color = colorNoData ;
							buffer[offset + len]       = color.B ;
							buffer[offset + len + 1] = color.G ;
							buffer[offset + len + 2] = color.R ;
							makeTransparent = true;
						}
						else {
							color = GetColorRamp( YNun.BandR.CellGrid[bt][start] ) ;
							buffer[offset + len]       = color.B ;
							buffer[offset + len + 1] = color.G ;
							buffer[offset + len + 2] = color.R ;
						}
						len += 3 ;
						start++;
					} while ( start <= end ) ;
				}

				if ( ( ( YNun.BandR.CellGrid[bt][col + xsiz3 - 1] ) == FNoDataValue ) ) {
					makeTransparent = true ;
					color = colorNoData ;
				}
				else {
					color = GetColorRamp( YNun.BandR.CellGrid[bt][col + xsiz3 - 1] ) ;
				}

				// Stores the current shading state in this row's two-slot gridCol entry;
				// resetGridCol clears these slots between block rows.
				gridCol[bt][0] = (float)prevShadowValue ;
				gridCol[bt][1] = (float)prevShadowDelta ;

				// The value returned is the requested xsiz, even when the pixel count was clipped
				// above.
				buffer[offset + len]       = color.B ;
				buffer[offset + len + 1] = color.G ;
				buffer[offset + len + 2] = color.R ;
			}
			catch( System.Exception)
			{
				throw new LorlaRel.RENNORIX.EGIS_Exception( LorlaRel.RENNORIX.__Global._rsrc( LorlaRel.RENNORIX.__Global.GIS_RS_ERR_FILEREAD ),
													   LorlaRel.RENNORIX.__Global.GetSafeSQLPath( p.Path ), 0
													 ) ;
			}
		}
		else {
			try {
				col = 0 ;
				len = 0 ;
				// For images, xTile is the row within the block; rows at or past RowBlockSize
				// return 0.
				if ( xTile >= YNun.RowBlockSize ) {
					return 0 ;
				}

				if ( realBitCount == 24 ) {
					xsiz3 = xsiz / 3 ;
					bt = xoff / 3 ;
					// Start of the row in the block's band buffers. With ColumnBlockSize 256,
					// xTile 2 and xoff 30, bt is 10 and end is 522.
					end = xTile * YNun.ColumnBlockSize + bt ;

					// Pixels are clipped to the block width, so a request running past the block
					// edge is shortened.
					if ( ( bt + xsiz3 ) > YNun.ColumnBlockSize )
						xsiz3 = ( YNun.ColumnBlockSize - bt ) ;
					// Bands are written in B, G, R order to match the pixel layout used for grids.
					// Output starts at buffer index offset.
					while ( col < xsiz3 ) {
						buffer[offset + len]     = YNun.BandB.CellBuffer[col + end] ;
						buffer[offset + len + 1] = YNun.BandG.CellBuffer[col + end] ;
						buffer[offset + len + 2] = YNun.BandR.CellBuffer[col + end] ;
						col++ ;
						len += 3 ;
					}
				}
				else {
					byte[] cb = YNun.BandR.CellBuffer ;
					// Single-band data is copied byte for byte, xsiz bytes from the row start plus
					// xoff, with no palette lookup here.
					end = xTile * YNun.ColumnBlockSize + xoff;
					Buffer.BlockCopy(cb, end, buffer, offset, xsiz);
				}

				resulti= xsiz ;
			}
			catch( Exception )
			{
				throw new LorlaRel.RENNORIX.EGIS_Exception( LorlaRel.RENNORIX.__Global._rsrc( LorlaRel.RENNORIX.__Global.GIS_RS_ERR_FILEREAD ),
													   LorlaRel.RENNORIX.__Global.GetSafeSQLPath( p.Path ), 0
													 ) ;
			}
		}
		return resulti;
	}

	/// <summary>
	/// <inheritdoc/>
	/// </summary>
	protected internal override int getNativeLine ( float[] buffer, int xTile, int xoff, int xsiz ) {
		GeorasterBlockLayer p = this;
		int elem ;
		int resulti = 0 ;
		if ( YNun.RasterBands == 0 ) return resulti;

		if ( YNun.IsGrid ) {
			try {
				// Returns the raw float cells of grid row xTile from column xoff. Non-grid rasters
				// are handled by the base class.
				if ( ( xTile <  0    ) ||
					 ( xTile > FBitHeight ) ) {
					return resulti ;
				}

				resulti = xsiz ;

				elem = xsiz - 1 ;
				for( int i = 0 ; i <= elem ; i++ ) {
					// xoff + xsiz must not exceed the row length; an out-of-range index is
					// rethrown as a read error.
					buffer[i] = YNun.BandR.CellGrid[xTile][i + xoff];
				}
			}
			catch( System.Exception )
			{
				throw new LorlaRel.RENNORIX.EGIS_Exception( LorlaRel.RENNORIX.__Global._rsrc( LorlaRel.RENNORIX.__Global.GIS_RS_ERR_FILEREAD ),
													   LorlaRel.RENNORIX.__Global.GetSafeSQLPath( p.Path ), 0
													 ) ;
			}
		}
		else {
			resulti = base.getNativeLine( buffer, xTile, xoff, xsiz ) ;
		}
		return resulti;
	}

	/// <summary>
	/// <inheritdoc/>
	/// </summary>
	protected internal override bool getNativeValue ( Point point, double[] retValue ) {
		bool resultb = false ;
		if ( YNun.RasterBands == 0 ) return resultb;

		resultb = true ;
		// The cell grid is row-major, so Y selects the row and X selects the column of the current
		// block.
		retValue[0] = YNun.BandR.CellGrid[point.Y ][point.X ] ;

		return resultb ;
	}

	/// <summary>
	/// <inheritdoc/>
	/// </summary>
	protected internal override void prepareMinMaxZ ( double scale = -1 ) {
		GeorasterBlockLayer p = this;
		int xTileNo, yTileNo;
		double res;
		if ( YNun.RasterBands == 0 ) return ;

		// The range is seeded at opposite extremes near float limits, so the first valid cell sets
		// both min and max.
		FMaxZ = -3.4e38f ;
		FMinZ = 3.4e38f ;

		// Resolution has the same form as pixScale in GetBitmap, as if the full extent were 500
		// pixels wide.
		res = 500  / ( p.Extent.XMax - p.Extent.XMin ) ;
		YNun.SetScope( p.Extent, res ) ;
		YNun.MoveFirst (  ) ;
		while( !YNun.Eof( ) ) {
			setUpBlock( ) ;

			yTileNo = YNun.RowBlockSize - 1 ;
			for( int row = 0 ; row <= yTileNo ; row++ ) {
				xTileNo = YNun.ColumnBlockSize - 1 ;
				for( int col = 0 ; col <= xTileNo ; col++ ) {
					// Cells equal to the no-data value are skipped, so an all-no-data raster
					// leaves min and max at their seeds.
					if ( YNun.BandR.CellGrid[ row ][ col ] != p.NoDataValue ) {
						if ( ( YNun.BandR.CellGrid[row][col] ) < ( FMinZ ) ) FMinZ = YNun.BandR.CellGrid[row][col] ;
						if ( ( YNun.BandR.CellGrid[row][col] ) > ( FMaxZ ) ) FMaxZ = YNun.BandR.CellGrid[row][col] ;
					}
				}
			}
			YNun.MoveNext (  ) ;
		}
	}

	protected internal void setUpBlock (  ) {
		GeorasterBlockLayer p = this;
		// gridCol is allocated once, with two floats per row, sized by FCellHeight at the time of
		// the first call.
		if( p.IsGridImage && ( gridCol == null ) )
		{
			int xTileNo = 0 ;
			int yTileNo = 0 ;
			yTileNo = 0 ;
			if( null != gridCol  )
			       yTileNo = gridCol.Length ;
			if( ( yTileNo > 0 ) && ( gridCol[0].Length != 2 ) )
				yTileNo = 0 ;
			Array.Resize<float[]>( ref gridCol, FCellHeight ) ;
			xTileNo = FCellHeight - 1 ;
			for( int i = yTileNo ; i <= xTileNo ; i++ )
				Array.Resize<float>( ref gridCol[ i ], 2 );
		}
		// Cell size follows the current block, so every block may report its own dimensions.
		FCellWidth = YNun.ColumnBlockSize ;
		baseCellWidth = FCellWidth ;
		FCellHeight = YNun.RowBlockSize ;
		baseCellHeight = FCellHeight ;
		realLineWidth = ( YNun.ColumnBlockSize * realBitCount + 7 ) / 8 ;

		// Non-RGB rasters are reset to 8 bits, with the row width taken from the full raster
		// width.
		if ( realBitCount != 24 ) {
			realBitCount = 8 ;
			realLineWidth = ( FBitWidth * realBitCount + 7 ) / 8 ;
		}
		else
			intLineWidth = realLineWidth ;

		// setUpInternal runs last, after all cell sizes and line widths for this block are in
		// place.
		setUpInternal (  ) ;
	}

	/// <summary>
	/// <inheritdoc/>
	/// </summary>
	protected internal override bool getBitmapData (
			  LorlaRel.RENNORIX.DRAROVEL_Extent extent,
			  int[] @out, int width, int height
			  ) {
		GeorasterBlockLayer p = this;
		LorlaRel.RENNORIX.DRAROVEL_Extent cextent;
		double it ;
		double yyMin;
		int kCellWidth;
		int kCellHeight;
		int sCellWidth;
		int sCellHeight;
		LorlaRel.RENNORIX.DRAROVEL_Extent sExtent;
		LorlaRel.RENNORIX.DRAROVEL_Extent sProjectedExtent;
		LorlaRel.RENNORIX.DRAROVEL_Extent kBlockExt;
		bool resultb = true ;
		if ( YNun.RasterBands == 0 ) return resultb;

		// Scale for the reader scope: viewer zoom times the ratio of projected width to layer
		// width.
		it = ( ( p.Viewer.Ref.Zoom ) * ( baseProjectedExtent.XMax -
									   baseProjectedExtent.XMin
									 ) / ( FExtent.XMax - FExtent.XMin ) ) ;

		cextent = extent ;

		kCellWidth = baseCellWidth ;
		kCellHeight = baseCellHeight ;
		sCellWidth = FCellWidth ;
		sCellHeight = FCellHeight ;
		// Cell sizes and extents are saved here, because each block temporarily overwrites them
		// and they are restored after the loop.
		sExtent = FExtent ;
		sProjectedExtent = FProjectedExtent ;

		cextent = LorlaRel.RENNORIX.__Global.GisCommonExtent( cextent, FExtent ) ;
		// When the request does not overlap the layer, nothing is drawn, yet the result is true.
		if ( ( cextent.XMax <= cextent.XMin ) ||
			 ( cextent.YMax <= cextent.YMin ) ) {
			return resultb ;
		}

		YNun.SetScope( cextent, it ) ;
		YNun.MoveFirst (  ) ;

		yyMin = 0 ;
		// For grid images, shading state in gridCol starts cleared. The first block's bottom edge
		// is remembered to detect moves to a new row of blocks.
		if( p.IsGridImage ) {
			resetGridCol();
			kBlockExt = YNun.BandR.CellExtent;
			yyMin = kBlockExt.YMin;
		}
		while( !YNun.Eof( ) ) {
			// HourglassShake returning true stops the walk early; saved sizes and extents are
			// still restored below.
			if( p.HourglassShake (  ) )
				break ;

			setUpBlock( ) ;
			// The inherited getBitmapData draws only the current block, so both extents are set to
			// the block extent and restored right after.
			FProjectedExtent = YNun.BandR.CellExtent ;
			FExtent = FProjectedExtent ;

			// Each block overwrites the result, so the value returned comes from the last block
			// drawn.
			resultb = base.getBitmapData( extent, @out, width, height ) ;

			FExtent = sExtent ;
			FProjectedExtent = sProjectedExtent ;
			YNun.MoveNext (  ) ;

			if( p.IsGridImage ) {

				kBlockExt = YNun.BandR.CellExtent;

				it = kBlockExt.YMin;
				// A different bottom edge means the reader moved to a new row of blocks, so the
				// shading carried between rows is cleared.
				if(yyMin != it)
					resetGridCol();

				yyMin = it ;
			}
		}

		baseCellWidth = kCellWidth ;
		baseCellHeight = kCellHeight ;
		FCellWidth = sCellWidth ;
		FCellHeight = sCellHeight ;
		FExtent = sExtent ;
		FProjectedExtent = sProjectedExtent ;

		return resultb ;
	}

	/// <summary>
	/// <inheritdoc/>
	/// </summary>
	protected internal override bool getGridData (
			  LorlaRel.RENNORIX.DRAROVEL_Extent extent,
			  float[][] buffer
			  ) {
		GeorasterBlockLayer p = this;
		bool fromCellStats;
		double res;
		LorlaRel.RENNORIX.DRAROVEL_Extent yExt, sExtent, cExtent ;

		bool resultb = false ;
		if ( YNun.RasterBands == 0 ) return resultb;

		sExtent = p.Extent ;
		yExt = FExtent ;
		cExtent = extent ;

		// Resolution is buffer columns per map unit. For 100 columns over a 50-unit-wide extent,
		// it is 2.
		res = ( buffer[0] == null ? 0 : buffer[0].Length ) / ( cExtent.XMax - cExtent.XMin ) ;
		YNun.SetScope( cExtent, res ) ;
		YNun.MoveFirst (  ) ;
		while( !YNun.Eof( ) ) {
			setUpBlock( ) ;
			FExtent = YNun.BandR.CellExtent ;
			fromCellStats = getGridDataEx( cExtent, buffer ) ;
			// The result is true if any block supplied data.
			resultb = ( resultb || fromCellStats ) ;
			FExtent = yExt ;
			YNun.MoveNext (  ) ;
		}

		FExtent = yExt ;
		return resultb ;
	}

	/// <summary>
	/// Create an instance.
	/// </summary>
	public GeorasterBlockLayer (  ) : base (  ) {
		// Marks the layer as persistent in addition to any subtype flags set by the base
		// constructor.
		FSubType |= LorlaRel.RENNORIX.DRAROVEL_LayerSubType.Persistent ;
	}

	/// <summary>
	/// <inheritdoc/>
	/// </summary>
	public override bool DrawEx ( LorlaRel.RENNORIX.DRAROVEL_Extent extent ) {
		bool resultb = DrawEx2( extent ) ;
		return resultb;
	}

	/// <summary>
	/// <inheritdoc/>
	/// </summary>
	public override bool GetGrid ( LorlaRel.RENNORIX.DRAROVEL_Extent extent, float[][] buffer ) {
		// Returns true whatever getGridData reports.
		bool res = true ;
		getGridData( extent, buffer ) ;
		return res ;
	}

	/// <summary>
	/// <inheritdoc/>
	/// </summary>
	public override bool GetBitmap ( LorlaRel.RENNORIX.DRAROVEL_Extent extent, int[] buffer, int width, int height ) {
		GeorasterBlockLayer p = this;
		bool fromStats  ;
		double pixScale;
		LorlaRel.RENNORIX.DRAROVEL_Extent vProjectedExtent, vExtent, resetExtent;

		bool resultb = false ;
		if ( YNun.RasterBands == 0 ) return resultb;

		// The projected extent is saved here and restored after the block loop.
		resetExtent = p.ProjectedExtent ;
		p.FProjectedExtent = p.Extent ;
		if ( buffer == null ) return resultb;

		// When layer and viewer both have EPSG codes and they differ, the requested extent is
		// converted into the layer's coordinate system. Otherwise it is used as given.
		if ( ( p.CS.EPSG > 0 ) && ( p.Viewer.Ref.CS.EPSG > 0 ) && ( p.CS.EPSG != p.Viewer.Ref.CS.EPSG ) ) {
			vProjectedExtent = p.CS.ExtentFromCS( p.Viewer.Ref.CS, extent ) ;
			vProjectedExtent = LorlaRel.RENNORIX.__Global.GisCommonExtent( vProjectedExtent, p.Extent ) ;
		}
		else {
			vProjectedExtent = extent ;
		}

		vExtent = LorlaRel.RENNORIX.__Global.GisCommonExtent( vProjectedExtent, p.Extent ) ;

		// Pixels per map unit across the visible part of the layer.
		pixScale = ( width / ( vExtent.XMax - vExtent.XMin ) ) ;
		YNun.SetScope( vExtent, pixScale ) ;
		YNun.MoveFirst (  ) ;
		while( !YNun.Eof( ) ) {
			p.setUpBlock( ) ;
			p.FProjectedExtent = YNun.BandR.CellExtent ;
			// Each block is drawn through getBitmapInternal2 into the same buffer, and the result
			// is true if any block drew.
			fromStats = p.getBitmapInternal2( vProjectedExtent, buffer, width, height ) ;
			resultb = ( resultb || fromStats ) ;
			YNun.MoveNext (  ) ;
		}

		p.FProjectedExtent = resetExtent ;
		return resultb ;
	}

	/// <summary>
	/// <inheritdoc/>
	/// </summary>
	public override LorlaRel.RENNORIX.DRAROVEL_Layer.MetaClass GetMetaClass (  )
							 { return MetaClass.Instance ; }

	/// <summary>
	/// Clears shading state: both prev values and the two slots of each of the first baseCellHeight
	/// gridCol rows become no-data. gridCol must already hold that many rows.
	/// </summary>
	internal void resetGridCol (  ) {
		GeorasterBlockLayer p = this;
		prevShadowValue = FNoDataValue ;
		prevShadowDelta = FNoDataValue ;

		int elem  ;
		elem = baseCellHeight - 1 ;
		for( int i = 0 ; i <= elem ; i++ ) {
			gridCol[i][0] = p.NoDataValue ;
			gridCol[i][1] = p.NoDataValue ;
		}
	}

	   /// <summary>
	   /// MetaFactory for layer class.
	   /// </summary>
   public class MetaClass : LorlaRel.RENNORIX.DRAROVEL_LayerGeoraster.MetaClass 
   {
	      /// <summary>
	      /// Metaclass instance.
	      /// </summary>
	   new public static readonly GeorasterBlockLayer.MetaClass Instance = new GeorasterBlockLayer.MetaClass(  );

		  /// <summary>
		  /// Protected for inheritance.
		  /// </summary>
      protected internal MetaClass (  ) : base(  ) {}

		   /// <summary>
		   /// <inheritdoc/>
		   /// </summary>
      public override System.Type ActualType (  ) {
	         // Lets the layer registry create this layer type by name through Instance.
	         return typeof( GeorasterBlockLayer );
	      }
		
		  /// <summary>
		  /// <inheritdoc/>
		  /// </summary>
      public override object @new (  ) {
	         return new GeorasterBlockLayer (  );
	      }
   }
}
}
