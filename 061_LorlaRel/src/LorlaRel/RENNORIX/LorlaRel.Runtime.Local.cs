/*
 * Reads a raster layer's cells for a requested map extent into either a float grid or an ARGB
 * bitmap, resampling between the layer's cell size and the output pixel size. GetGrid and
 * GetBitmap hand off to getGridData and getBitmapData. Each of those rejects requests that are
 * empty or miss the layer extent, picks a file scale through setFileScaleXY or setFileScale, works
 * out a source window, passes it to setFileView and polls getAsyncState until the read is no
 * longer pending. In the grid path each read line passes through cubicQR and is then copied one to
 * one, stepped nearest-neighbour, or resampled by filterShiftY or filterShiftX through a
 * ScaleContext. The value -99999 marks no data, and the zoom fields, scaled sizes and FAntialias
 * are shared layer state that getGridData changes and resets before sub-layers in writableLocks or
 * pixelLocks draw over the same output.
 */
using System;
using LorlaRel.RENNORIX;
using System.Drawing;
using LorlaRel.RTL;

namespace LorlaRel.RENNORIX
{
	public partial class DRAROVEL_LayerPixel : DRAROVEL_Layer
	{
		/// <summary>
		/// Fills _grid with the layer's values for _extent (see getGridData); layers that read their
		/// data elsewhere override it.
		/// </summary>
		public virtual bool GetGrid( DRAROVEL_Extent _extent, float[][] _grid )
		{
			return getGridData( _extent, _grid ) ;
		}

		/// <summary>
		/// Renders _extent into the ARGB array _bitmap of _width x _height (see getBitmapData);
		/// layers that read their data elsewhere override it.
		/// </summary>
		public virtual bool GetBitmap( DRAROVEL_Extent _extent, int[] _bitmap, int _width, int _height )
		{
			return getBitmapData( _extent, _bitmap, _width, _height ) ;
		}

		/// <summary>
		/// Returns true without writing anything when the request is empty, misses the layer or has
		/// nothing to read; otherwise it returns the success flag of the asynchronous read. Source
		/// values equal to -99999 are never written, so grid cells the layer does not cover keep
		/// whatever the caller put there.
		/// </summary>
		protected internal virtual bool getGridData( DRAROVEL_Extent _extent, float[][] _grid )
		{
			DRAROVEL_LayerPixel self = this;
			// ctx carries the output offsets (ol, ot), the input and output run sizes, the line
			// buffer and the per-axis scale factors shared with cubicQR, filterShiftY and
			// filterShiftX.
			DRAROVEL_LayerPixel.ScaleContext ctx = new DRAROVEL_LayerPixel.ScaleContext() ;
			ctx.self = this;
			int srcIdx, inHeight, gridWidth, gridHeight;
			double outCellX, outCellY, firstCellX, firstCellY, cellX, cellY;
			int startCol, startRow, offsetX, offsetY;
			Rectangle viewRect;
			DRAROVEL_Extent common;
			double scale;
			int row, col, line;
			double nativeCellX, nativeCellY, epsY, epsX;
			int padLeft, padTop, padRight, padBottom;
			double srcPixelsX, dstPixelsX, dstPerUnitX, srcPerUnitX, srcPixelsY, dstPixelsY, dstPerUnitY, srcPerUnitY, pixelSizeX, pixelSizeY;
			bool abort, success, pending;
			int prevWidth;
			float[][] tmpGrid;
			int lastRow;
			double startPosX, posX, startPosY, posY;
			int bufLen;
			bool grayGrid, oldAntialias;
			double delta;
			long outStepsX, inStepsX, outStepsY, inStepsY;

			bool result = true;

			// An empty or inverted request returns true with the grid untouched.
			if( ( _extent.XMin >= _extent.XMax ) ||
				( _extent.YMin >= _extent.YMax )
			) return result;
			// Strict comparisons mean an extent that only touches the layer edge still counts as
			// overlapping.
			if( ( _extent.XMin > FExtent.XMax ) || ( _extent.XMax < FExtent.XMin ) ||
				( _extent.YMin > FExtent.YMax ) || ( _extent.YMax < FExtent.YMin )
			) return result;
			// Zero cell counts would divide by zero in nativeCellX and nativeCellY below.
			if( ( FCellWidth == 0 ) || ( FCellHeight == 0 ) )
				return result;

			gridHeight = ( _grid != null ) ? _grid.Length : 0;
			// Width is taken from the first row only, so every later loop indexes each row up to
			// that width.
			gridWidth = ( _grid[0] != null ) ? _grid[0].Length : 0;

			// Map units per output column; a request 100 units wide over 50 columns gives 2.
			pixelSizeX  = ( _extent.XMax - _extent.XMin ) / gridWidth;
			pixelSizeY  = ( _extent.YMax - _extent.YMin ) / gridHeight;
			// Base file cells per map unit; the matching dstPerUnit values are output pixels per
			// map unit.
			srcPerUnitX = baseCellWidth  / ( FExtent.XMax - FExtent.XMin );
			dstPerUnitX = ( gridWidth ) / ( _extent.XMax - _extent.XMin );
			nativeCellX = ( FExtent.XMax - FExtent.XMin ) / FCellWidth;
			srcPerUnitY = baseCellHeight / ( FExtent.YMax - FExtent.YMin );
			dstPerUnitY = ( gridHeight ) / ( _extent.YMax - _extent.YMin );
			nativeCellY = ( FExtent.YMax - FExtent.YMin ) / FCellHeight;
			// srcPixelsX is how many base cells the request spans, and dstPixelsX reduces to
			// gridWidth. Example: a layer 1000 units wide with 500 cells and a 100-unit request on
			// 200 columns gives srcPixelsX 50 and dstPixelsX 200.
			srcPixelsX  = ( _extent.XMax - _extent.XMin ) * srcPerUnitX;
			dstPixelsX  = srcPixelsX * ( dstPerUnitX / srcPerUnitX );

			srcPixelsY  = ( _extent.YMax - _extent.YMin ) * srcPerUnitY;
			dstPixelsY  = srcPixelsY * ( dstPerUnitY / srcPerUnitY );

			// The saved flag is restored on the main exit paths, and it, not the live flag,
			// selects the 2D resampling branch below.
			oldAntialias = FAntialias;
			FAntialias = false;

			scale = setFileScaleXY( dstPixelsX, srcPixelsX, dstPixelsY, srcPixelsY );
			// When setFileScaleXY returns 1, one uniform scale is chosen from the axis that needs
			// more magnification. For example, ratios of 4 in X and 2 in Y make setFileScale use
			// the X pair.
			if( scale == 1 ) {
				// A zero scaledWidth means no scaled size is recorded yet, so the base size seeds
				// it.
				if( scaledWidth == 0 ) {
					scaledWidth  = baseCellWidth;
					scaledHeight = baseCellHeight;
				}
				prevWidth = scaledWidth;

				if( dstPixelsX / srcPixelsX > dstPixelsY / srcPixelsY ) {
					scale = setFileScale( dstPixelsX, srcPixelsX );
				}
				else {
					scale = setFileScale( dstPixelsY, srcPixelsY );
				}

				if (
					( scale != 1 ) && FAntialias &&
					( ( scaledWidth <= 1 ) || ( scaledHeight <= 1 ) )
				   ) return result;

				// Both axes get the same factor. A 500-cell width at scale 0.25 becomes
				// scaledWidth 125.
				extZoomY = scale;
				extZoomX = scale;

				if( scale != 1 ) {
					scaledWidth  = (int) LorlaRel.RTL.__Global.RoundS( baseCellWidth  * extZoomX );
					scaledHeight = (int) LorlaRel.RTL.__Global.RoundS( baseCellHeight * extZoomY );
				}
			}
			else {
				// In this branch the per-axis factors already held in extZoomX and extZoomY set
				// the scaled sizes, and an axis at 1 keeps its previous scaled size.
				if( extZoomX != 1 )
					scaledWidth = (int) LorlaRel.RTL.__Global.RoundS( baseCellWidth * extZoomX );
				if( extZoomY != 1 )
					scaledHeight = (int) LorlaRel.RTL.__Global.RoundS( baseCellHeight * extZoomY );
			}
			// extZoom holds the chosen scale only for this read and is put back to 1 before the
			// normal return.
			extZoom = scale;

			Alive();
			if( extZoom != 1 ) {
				// Map units per cell at the scaled resolution; 1000 units over 125 scaled cells
				// gives 8.
				cellX = ( FExtent.XMax - FExtent.XMin ) / ( scaledWidth );
				cellY = ( FExtent.YMax - FExtent.YMin ) / ( scaledHeight );
			}
			else {
				cellX = ( FExtent.XMax - FExtent.XMin ) / ( baseCellWidth ); //cell size in coordinates
				cellY = ( FExtent.YMax - FExtent.YMin ) / ( baseCellHeight );
			}
			outCellX = ( _extent.XMax - _extent.XMin ) / gridWidth;
			outCellY = ( _extent.YMax - _extent.YMin ) / gridHeight;
			// A zero output cell size would make the later stepping loops never advance.
			if( ( outCellX == 0 ) || ( outCellY == 0 ) )
				return result;

			// One 8192nd of a cell is added before each floor so an edge that sits on a cell
			// boundary but is off by rounding error is not pushed into the previous cell.
			epsY = cellY / 8192;
			epsX = cellX / 8192;

			// X extent and offset
			if( _extent.XMin > FExtent.XMin ) {
					// The request starts inside the layer, so there is no left padding and
					// startCol is the cell holding the left edge. With cellX 8 and the edge 20
					// units in, startCol = 2 and firstCellX = 3*8 - 20 = 4, the visible part of
					// that first cell.
					common.XMin = _extent.XMin;
				ctx.ol = 0;

				startCol = LorlaRel.RTL.__Global.FloorS( ( _extent.XMin - FExtent.XMin + epsX ) / cellX);
				if( outCellX < cellX )
					firstCellX = ( startCol + 1 ) * cellX - ( _extent.XMin - FExtent.XMin );
				else
					firstCellX = cellX;
				if( firstCellX < 0 )
					firstCellX = 0;
			}
			else {
				// The request starts left of the layer, so reading begins at column 0 and ol
				// shifts writes right past the gap. A 10-unit gap at outCellX 2 gives ol = 5.
				common.XMin = FExtent.XMin;
				startCol = 0;
				ctx.ol = (int) LorlaRel.RTL.__Global.RoundS( ( FExtent.XMin - _extent.XMin ) / outCellX );
				firstCellX = cellX;
			}
			// The two nested conditions snap the output cell size to the source cell size when
			// they differ by less than a native cell per source pixel and the ratio is above one
			// half, so stepping does not drift across a row.
			if( LorlaRel.RTL.__Global.Abs( outCellX - cellX ) < nativeCellX / srcPixelsX )
			if( outCellX / cellX > 0.5 ) {
				outCellX = cellX;
				firstCellX = cellX;
			}

			// Y extent and offset
			if( _extent.YMin > FExtent.YMin ) {
				// common becomes the intersection of the request with the layer extent, built one
				// side at a time.
				common.YMin = _extent.YMin;
			}
			else {
				common.YMin = FExtent.YMin;
			}

			if( _extent.XMax < FExtent.XMax ) {
				common.XMax = _extent.XMax;
			}
			else {
				common.XMax = FExtent.XMax;
			}

			// Rows count downward from the layer's top edge. With cellY 8 and the top 20 units
			// below the layer top, startRow = 2 and firstCellY = 8 - (20 - 16) = 4.
			if( _extent.YMax <= FExtent.YMax ) {
				common.YMax = _extent.YMax;
				startRow = LorlaRel.RTL.__Global.FloorS( ( FExtent.YMax - _extent.YMax + epsY ) / cellY );
				ctx.ot = 0;

				if( outCellY < cellY ) {
					firstCellY = cellY - ( FExtent.YMax - startRow * cellY - _extent.YMax );
				}
				else {
					firstCellY = cellY;
				}
			}
			else {
				common.YMax = FExtent.YMax;
				startRow = 0;
				// The request reaches above the layer, so ot is the number of output rows left
				// empty at the top.
				ctx.ot = (int)LorlaRel.RTL.__Global.RoundS( ( _extent.YMax - FExtent.YMax ) / outCellY );
				
				if( outCellY < cellY ) {
					firstCellY = outCellY;
				}
				else {
					firstCellY = cellY;
				}
			}
			if( LorlaRel.RTL.__Global.Abs( outCellY - cellY ) < nativeCellY / srcPixelsY )
			if( outCellY / cellY > 0.5 ) {
				outCellY = cellY;
				firstCellY = cellY;
			}
			if( LorlaRel.RTL.__Global.Abs( dstPixelsX - srcPixelsX ) > 1 / srcPixelsX ) { // smaller scale
				if( dstPixelsX / srcPixelsX < 64 ) {
					// Counts the source cells covering the common range. A small bias is added to
					// both edges, or a whole cell when the zoom ratio is 64 or more. With common
					// 16 to 96 units from the layer edge and cellX 8, the count is 12 - 2 + 1 =
					// 11.
					ctx.iwidth = LorlaRel.RTL.__Global.FloorS( ( common.XMax - FExtent.XMin + cellX/srcPixelsX    ) / cellX ) -
								 LorlaRel.RTL.__Global.FloorS( ( common.XMin - FExtent.XMin + cellX/srcPixelsX  ) / cellX ) + 1;
				}
				else {
					ctx.iwidth = LorlaRel.RTL.__Global.FloorS( ( common.XMax - FExtent.XMin + cellX    ) / cellX ) -
								 LorlaRel.RTL.__Global.FloorS( ( common.XMin - FExtent.XMin + cellX  ) / cellX ) + 1;
				}
				// owidth counts the output columns over the same common range with the matching
				// output-side bias.
				ctx.owidth = LorlaRel.RTL.__Global.FloorS( ( common.XMax - _extent.XMin     + outCellX/dstPixelsX   ) / outCellX ) -
							 LorlaRel.RTL.__Global.FloorS( ( common.XMin - _extent.XMin   + outCellX/dstPixelsX ) / outCellX ) + 1;
			}
			else { // bigger scale
				// At near-equal scale the counts are simply the rounded pixel totals.
				ctx.owidth = (int) LorlaRel.RTL.__Global.RoundS( dstPixelsX );
				ctx.iwidth = (int) LorlaRel.RTL.__Global.RoundS( srcPixelsX );
			}

			if( LorlaRel.RTL.__Global.Abs( dstPixelsY - srcPixelsY ) > 1 / srcPixelsY ) { // smaller scale
				if( dstPixelsY / srcPixelsY < 64 ) {
					inHeight = LorlaRel.RTL.__Global.FloorS( ( common.YMax - FExtent.YMin + cellY/srcPixelsY ) / cellY ) -
							LorlaRel.RTL.__Global.FloorS( ( common.YMin - FExtent.YMin + cellY/srcPixelsY  ) / cellY ) + 1;

				}
				else {
					inHeight = LorlaRel.RTL.__Global.FloorS( ( common.YMax - FExtent.YMin + cellY ) / cellY ) -
							LorlaRel.RTL.__Global.FloorS( ( common.YMin - FExtent.YMin + cellY  ) / cellY ) + 1;
				}
				ctx.oheight = LorlaRel.RTL.__Global.FloorS( ( common.YMax - _extent.YMin     + outCellY/dstPixelsY   ) / outCellY ) -
							  LorlaRel.RTL.__Global.FloorS( ( common.YMin - _extent.YMin   + outCellY/dstPixelsY ) / outCellY ) + 1;
			}
			else { // bigger scale
				ctx.oheight = (int) LorlaRel.RTL.__Global.RoundS( dstPixelsY );
				inHeight = (int) LorlaRel.RTL.__Global.RoundS( srcPixelsY );
			}

			// Keeps the output run inside the grid; without a top offset the whole grid height is
			// used.
			if( ( ctx.oheight + ctx.ot ) > gridHeight ) {
				if( ctx.ot > 0 ) {
					ctx.oheight = gridHeight - ctx.ot;
				}
				else {
					ctx.oheight = gridHeight;
					ctx.ot = 0;
				}
			}
			if( ( ctx.owidth + ctx.ol ) > gridWidth ) {
				if( ctx.ol > 0 ) {
					ctx.owidth = gridWidth - ctx.ol;
				}
				else {
					ctx.owidth = gridWidth;
					ctx.ol = 0;
				}
			}

			// bufLen is the larger of the base and scaled widths, so a line read at either
			// resolution fits the buffer.
			if( baseCellWidth > scaledWidth ) bufLen = baseCellWidth;
			else bufLen = scaledWidth;

			if( scale != 1 ) {
				if( ( ctx.iwidth + startCol ) > scaledWidth ) {
					// When input and output runs were equal, both are clipped together so the
					// one-to-one copy path below still applies.
					if( ctx.iwidth == ctx.owidth ) {
						ctx.iwidth = scaledWidth - startCol;
						ctx.owidth = ctx.iwidth;
					}
					else {
						ctx.iwidth = scaledWidth - startCol;
					}
				}
				// A negative start or run resets the window to the whole scaled row.
				if( ( ctx.iwidth < 0 ) || ( startCol < 0 ) ) {
					startCol = 0;
					ctx.iwidth = scaledWidth;
				}
				if( ( inHeight + startRow ) > scaledHeight ) {
					if( inHeight == ctx.oheight ) {
						inHeight = scaledHeight - startRow;
						ctx.oheight = inHeight;
					}
					else {
						inHeight = scaledHeight - startRow;
					}
				}
				if( ( inHeight < 0 ) || ( startRow < 0 ) ) {
					startRow = 0;
					inHeight = scaledHeight;
				}
			}
			else {
				// At scale 1 the scaled sizes fall back to the base image, and the same clipping
				// is done against it.
				scaledWidth = baseCellWidth;
				scaledHeight = baseCellHeight;
				if( ( ctx.iwidth + startCol ) > baseCellWidth ) {
					if( ctx.iwidth == ctx.owidth ) {
						ctx.iwidth = baseCellWidth - startCol;
						ctx.owidth = ctx.iwidth;
					}
					else {
						ctx.iwidth = baseCellWidth - startCol;
					}
				}
				if( ( ctx.iwidth < 0 ) || ( startCol < 0 ) ) {
					startCol = 0;
					ctx.iwidth = baseCellWidth;
				}
				if( ( inHeight + startRow ) > baseCellHeight ) {
					if( inHeight == ctx.oheight ) {
						inHeight = baseCellHeight - startRow;
						ctx.oheight = inHeight;
					}
					else {
						inHeight = baseCellHeight - startRow;
					}
				}
				if( ( inHeight < 0 ) || ( startRow < 0 ) ) {
					startRow = 0;
					inHeight = baseCellHeight;
				}
			}

			// An empty source window restores the shared state and returns true with nothing read.
			if( ( ctx.iwidth <= 0 ) || ( inHeight <= 0 ) ) {
				extZoom = 1;
				FAntialias = oldAntialias;
				return result;
			}

			viewRect = LorlaRel.RTL.__Global.Rect( startCol, startRow, startCol + ctx.iwidth, startRow + inHeight );
			setFileView( viewRect );
			// grayGrid makes lines read as gray values when the layer is not a native grid image,
			// no band is chosen (FGridBand <= 0) and rgbAsGrid is set.
			grayGrid = false;
			if( !FIsNativeGridImage )
				if( ( FGridBand <= 0 ) && rgbAsGrid )
					grayGrid = true;
			// An inverted Z range is treated as not yet known, so prepareMinMaxZ fills it first.
			if( FMinZ > FMaxZ ) {
				prepareMinMaxZ( -1 );
			}

			pending = true; abort = false; success = false;
			// Spins on getAsyncState until pending clears. If the Viewer's HourglassShake returns
			// true before success, the read is cancelled by a second call with abort set, and the
			// method returns true without filling the grid.
			while( pending ) {
				getAsyncState( ref abort, ref success, ref pending );
				if( !success ) {
					if(
						( self.Viewer != null )
					)
					{
						if( self.Viewer.Ref.HourglassShake() ) {
							result = true;
							abort = true; getAsyncState( ref abort, ref success, ref pending );
							extZoom = 1;
							FAntialias = oldAntialias;
							return result;
						}
					}
				}
			}
			result = success;
			// Offsets in map units from the layer's left and top edges to the first sample. When
			// the first cell is whole (firstCellX equal to cellX), this is just startCol cells.
			startPosX = cellX * startCol + ( cellX - firstCellX );
			startPosY = cellY * startRow + ( cellY - firstCellY );
			// The output run sizes are recomputed here from padding alone. A 200-column grid with
			// padLeft 5 and no right padding gets owidth 195.
			if( FExtent.XMin > _extent.XMin )
				padLeft = (int)LorlaRel.RTL.__Global.RoundS( ( FExtent.XMin - _extent.XMin ) / pixelSizeX );
			else
				padLeft = 0;
			if( _extent.XMax > FExtent.XMax )
				padRight = (int)LorlaRel.RTL.__Global.RoundS( ( _extent.XMax - FExtent.XMax ) / pixelSizeX );
			else
				padRight = 0;
			ctx.owidth = gridWidth - padLeft - padRight;
			
			if( _extent.YMax > FExtent.YMax )
				padTop = (int)LorlaRel.RTL.__Global.RoundS( ( _extent.YMax - FExtent.YMax ) / pixelSizeY );
			else
				padTop = 0;
			if( FExtent.YMin > _extent.YMin )
				padBottom = (int)LorlaRel.RTL.__Global.RoundS( ( FExtent.YMin - _extent.YMin ) / pixelSizeY );
			else
				padBottom = 0;
			ctx.oheight = gridHeight - padTop - padBottom;

			lastRow = -1; posY = startPosY;

			// One-to-one path: each source row fills one grid row at column offset ol.
			if( ( ctx.iwidth == ctx.owidth ) && ( inHeight == ctx.oheight ) ) {
				row = startRow;
				// Array.Resize allocates the buffer when it is null and grows or shrinks it to
				// bufLen.
				System.Array.Resize( ref ctx.buf, bufLen );
				for( line = ctx.ot ; line <= ctx.oheight + ctx.ot - 1 ; line++ ) {
					if( grayGrid )
						getNativeLineGrayGrid( ctx.buf, row, startCol, ctx.iwidth );
					else
						getNativeLine( ctx.buf, row, startCol, ctx.iwidth );
					cubicQR( ref ctx );
					row++;
					for( col = 0 ; col <= ctx.owidth - 1 ; col++ )
						if( ctx.buf[ col ] != -99999 ) {
							_grid[line][col + ctx.ol] = ctx.buf[col];
						}
				}
			}
			else if( !( oldAntialias && ( ctx.oheight >= inHeight ) && ( ctx.owidth != ctx.iwidth ) ) ) {
				// Nearest-neighbour path, taken unless the saved antialias flag was on, the output
				// is at least as tall as the input and the widths differ.
				System.Array.Resize( ref ctx.buf, bufLen );
				// Output columns per source cell; cellX 8 over outCellX 2 gives 4.
				ctx.scalePixX = (float)( cellX / outCellX );
				for( line = ctx.ot ; line <= ctx.oheight + ctx.ot - 1 ; line++ ) {
					// Maps the line's map offset to a source row, clamped to the last scaled row.
					row = (int)LorlaRel.RTL.__Global.TruncS( posY / cellY );
					if( row >= scaledHeight )
						row = scaledHeight - 1;
					// A new source row is read. The else branch copies the previous grid line
					// instead of re-reading; it cannot run on the first line because lastRow
					// starts at -1.
					if( lastRow != row ) {
						if( grayGrid )
							getNativeLineGrayGrid( ctx.buf, row, startCol, ctx.iwidth );
						else
							getNativeLine( ctx.buf, row, startCol, ctx.iwidth );
						cubicQR( ref ctx );
						lastRow = row;
					}
					else {
						for( col = ctx.ol ; col <= ctx.owidth + ctx.ol - 1 ; col++ )
							if( _grid[line - 1][col] != -99999 )
								_grid[line][col] = _grid[line - 1][col];
						posY += outCellY;
						continue;
					}
					if(
						!FAntialias )
					{
						posX = startPosX;
						for( col = ctx.ol ; col <= ctx.owidth + ctx.ol - 1 ; col++ )
						{
							// Source cell under this column, relative to the window start and
							// clamped into the buffer. posX 20, cellX 8 and startCol 2 give index
							// 0.
							srcIdx = (int)( LorlaRel.RTL.__Global.TruncS( posX / cellX ) - startCol );
							if( srcIdx < 0 ) {
								srcIdx = 0;
							}
							else if( srcIdx >= bufLen ) {
								srcIdx = bufLen - 1;
							}
							if( ctx.buf[ srcIdx ] != -99999 ) {
								_grid[line][col] = ctx.buf[ srcIdx ];
							}
							posX += outCellX;
						}
					}
					else {
						if( ctx.ol == 0 )
						{
							// Number of output pixels of the partly visible first cell. cellX 8,
							// firstCellX 4 and outCellX 2 give round(0.5 * 4) = 2.
							if( firstCellX > 0 )
								offsetX = (int)LorlaRel.RTL.__Global.RoundS( ((cellX - firstCellX)/cellX) * (cellX / outCellX) );
							else
								offsetX = 0;
						}
						else
							offsetX = 0;
						filterShiftY( ref ctx, ctx.buf, _grid[line], offsetX );
					}
					posY += outCellY;
				}
				ctx.buf = null;
			}
			else {
				// 2D resampling branch: a tile of source cells is read into tmpGrid, then filterShiftX
				// scales it. The offsets are how many output pixels of the first cell fall before
				// the request edge.
				ctx.scalePixX = (float)( cellX / outCellX );
				// Example: delta 20, outCellX 2 and cellX 8 give outStepsX 10, inStepsX 2 and
				// scalePixX 4, so offsetX = 10 - 8 = 2. A negative result reads one more cell to
				// the left and adds one cell's worth of output pixels to the offset.
				offsetX = 0;
				if( startCol > 0 ) {
					delta = _extent.XMin - FExtent.XMin;
					outStepsX = LorlaRel.RTL.__Global.TruncS( delta / outCellX );
					inStepsX = LorlaRel.RTL.__Global.TruncS( delta / cellX );
					offsetX = (int)LorlaRel.RTL.__Global.TruncS( outStepsX - inStepsX * ctx.scalePixX );
					if( offsetX < 0 ) {
						startCol--;
						ctx.iwidth = ctx.iwidth + 1;
						offsetX = (int)( LorlaRel.RTL.__Global.RoundS( ctx.scalePixX ) + offsetX );
					}
				}

				ctx.scalePixY = (float)( cellY / outCellY );
				offsetY = 0;
				if( startRow > 0 ) {
					delta = FExtent.YMax - _extent.YMax;
					outStepsY = LorlaRel.RTL.__Global.TruncS( delta / outCellY );
					inStepsY = LorlaRel.RTL.__Global.TruncS( delta / cellY );
					offsetY = (int)LorlaRel.RTL.__Global.TruncS( outStepsY - inStepsY * ctx.scalePixY );
					if( offsetY < 0 ) {
						startRow--;
						inHeight++;
						offsetY = (int)( LorlaRel.RTL.__Global.RoundS( ctx.scalePixY ) + offsetY );
					}
				}

				// Reads one more row and column past the window when the scaled image has them,
				// giving the resampler an extra source cell at the trailing edge.
				if( startRow + inHeight < scaledHeight ) {
					inHeight++;
				}
				if( startCol + ctx.iwidth < scaledWidth ) {
					ctx.iwidth = ctx.iwidth + 1;
				}

				// The tile starts filled with -99999, so cells a read leaves unset stay marked as
				// no data.
				tmpGrid = 
					 __Global.InitializeGrid(inHeight,ctx.iwidth);
				self.setNoDataTable( tmpGrid );
				lastRow = -1;
				
				for( line = startRow ; line <= inHeight + startRow - 1 ; line++ ) {
					row = line;
					if( row >= scaledHeight )
						row = scaledHeight - 1;
					if( lastRow != row )
					{
						// ctx.buf points at the tile row itself, so each line read and cubicQR
						// write straight into tmpGrid.
						ctx.buf = tmpGrid[line - startRow];
						if( grayGrid )
							getNativeLineGrayGrid( ctx.buf, row, startCol, ctx.iwidth );
						else
							getNativeLine( ctx.buf, row, startCol, ctx.iwidth );

						cubicQR( ref ctx );
						lastRow = row;
					}
					else {
						for( col = startCol ; col <= ctx.iwidth + startCol - 1 ; col++ )
							tmpGrid[line][col] = tmpGrid[line - 1][col];
					}
				}
				// When the tile already matches the output run it is copied directly, skipping
				// no-data cells; otherwise filterShiftX resamples it into the grid at the computed
				// offsets.
				if( ( ctx.owidth == ctx.iwidth ) && ( ctx.oheight == inHeight )
				) {
					for( line = ctx.ot ; line <= ctx.oheight + ctx.ot - 1 ; line++ )
						for( col = ctx.ol ; col <= ctx.owidth + ctx.ol - 1 ; col++ )
							if( tmpGrid[line - ctx.ot][col - ctx.ol] != -99999 )
								_grid[line][col] = tmpGrid[line - ctx.ot][col - ctx.ol];
				}
				else
					filterShiftX( ref ctx, tmpGrid, _grid, offsetX, offsetY );

				tmpGrid = null;
			}

			// Restores the shared state. Sub-layers that read from the same band then fill the
			// same grid with the restored antialias flag, overwriting cells where they hold data.
			extZoom = 1;
			FAntialias = oldAntialias;

			if( writableLocks != null ) {
				for( col = 0 ; col <= writableLocks.Count - 1 ; col++ ) {
					if( fromBand == writableLocks[col].fromBand ) {
						writableLocks[col].FAntialias = FAntialias;
						writableLocks[col].getGridData( _extent, _grid );
					}
				}
			}
			return result;
		}

		/// <summary>
		/// Sets every cell to -99999, the no-data value the copy loops skip. An empty outer array
		/// returns at once, and the row width is taken from the first row.
		/// </summary>
		protected internal void setNoDataTable( float[][] _grid ) {
			int a, b;
			int c = ( ( _grid != null ) ? _grid.Length : 0 ) - 1;
			if( c < 0 )
				return;
			int d = ( ( _grid[0] != null ) ? _grid[0].Length : 0 ) - 1;
			for( a = 0; a <= c ; a++ ) {
				for( b = 0; b <= d ; b++ ) {
					_grid[a][b] = -99999;
				}
			}
		}

		/// <summary>
		/// Does nothing here; subclasses override it to receive the source window before the
		/// asynchronous read starts.
		/// </summary>
		protected internal virtual void setFileView( Rectangle _viewRect ) { }

		/// <summary>
		/// Returns true without drawing for an empty, non-overlapping or zero-sized request, or
		/// when the bitmap has fewer than _width * _height entries; otherwise it returns the read's
		/// success flag.
		/// </summary>
		protected internal virtual bool getBitmapData( DRAROVEL_Extent _extent, int[] _bitmap, int _width, int _height )		
		{
			DRAROVEL_LayerPixel self = this;
			int color;
			int[] lineBuf = null;
			int srcIdx, outHeight, outWidth, inHeight, inWidth, width, height, startCol, startRow, padLeft, padTop, padRight, padBottom;
			Rectangle viewRect;
			DRAROVEL_Extent common;
			double scale;
			int row, col, line;
			double cellX, cellY, pixelX, pixelY, ratioX, ratioY, srcPixelsX, dstPixelsX, srcPixelsY, dstPixelsY;
			bool abort, success, pending;
			int prevWidth;
			float[][] tmpGrid;
			int lastRow, offset, prevOffset;
			double startPosX, posX, endPosX, endPosY, startPosY, posY;
			int bufLen;
			bool sameScale;

			bool result = true;
			if( ( _extent.XMin >= _extent.XMax ) ||
				( _extent.YMin >= _extent.YMax )
			) return result;

			if( ( _extent.XMin > FExtent.XMax ) || ( _extent.XMax < FExtent.XMin ) ||
				( _extent.YMin > FExtent.YMax ) || ( _extent.YMax < FExtent.YMin )
			) return result;

			if( ( FCellWidth == 0 ) || ( FCellHeight == 0 ) )
				return result;

			if( ( _width <= 0 ) | ( _height <= 0 ) )
				return result;
			if( ( _width * _height ) > ( ( _bitmap != null ) ? _bitmap.Length : 0 ) )
				return result;

			// native grid image - return already scaled values
			if( FIsNativeGridImage ) {
				// Native grid images are read as values through getGridData into a no-data-filled
				// grid of the bitmap's size, then coloured by gridToARGBTable.
				tmpGrid = 
					 __Global.InitializeGrid(
					 _height, _width);

				self.setNoDataTable( tmpGrid );
				result = getGridData( _extent, tmpGrid );
				if( result ) {
					self.gridToARGBTable( _extent, _bitmap, tmpGrid, _width, _height );
				}
				tmpGrid = null;

				return result;
			}

			height = _height; width = _width;
			// srcPixelsX reduces to the base cell count and dstPixelsX to the layer width in
			// output pixels. A 1000-unit layer with 500 cells shown 100 units over 200 pixels
			// gives pixelX 0.5, srcPixelsX 500 and dstPixelsX 2000.
			cellX  = ( FExtent.XMax - FExtent.XMin ) / baseCellWidth;
			cellY  = ( FExtent.YMax - FExtent.YMin ) / baseCellHeight;
			pixelX = ( _extent.XMax - _extent.XMin ) / width;
			pixelY = ( _extent.YMax - _extent.YMin ) / height;
			srcPixelsX = ( FExtent.XMax - FExtent.XMin ) / cellX;
			dstPixelsX = ( FExtent.XMax - FExtent.XMin ) / pixelX;
			srcPixelsY = ( FExtent.YMax - FExtent.YMin ) / cellY;
			dstPixelsY = ( FExtent.YMax - FExtent.YMin ) / pixelY;
			scale  = setFileScaleXY( dstPixelsX, srcPixelsX, dstPixelsY, srcPixelsY );

			if( scale != 1 ) {
				cellX = ( FExtent.XMax - FExtent.XMin ) / ( baseCellWidth * extZoomX );
				cellY = ( FExtent.YMax - FExtent.YMin ) / ( baseCellHeight * extZoomY );
			}

			if( scale == 1 ) {
				if( scaledWidth == 0 ) {
					scaledWidth  = baseCellWidth;
					scaledHeight = baseCellHeight;
				}
				// setupParams reruns when the scaled width that was set before this call differs
				// from the one left after setFileScale.
				prevWidth = scaledWidth;
				scaledWidth  = baseCellWidth;
				scaledHeight = baseCellHeight;
				if( dstPixelsX / srcPixelsX > dstPixelsY / srcPixelsY ) {
					scale = setFileScale( dstPixelsX, srcPixelsX );
				}
				else {
					scale = setFileScale( dstPixelsY, srcPixelsY );
				}
				if( prevWidth != scaledWidth )
					setupParams();

				if( ( scale != 1 ) && FAntialias &&
					( ( scaledWidth <= 1 ) || ( scaledHeight <= 1 ) )
				)
					return result;

				extZoomY = scale;
				extZoomX = scale;
				if( scale != 1 ) {
					// Unlike the grid path, cellX and cellY are refreshed here for the new uniform
					// scale.
					scaledWidth  = (int) LorlaRel.RTL.__Global.RoundS( baseCellWidth  * scale );
					scaledHeight = (int) LorlaRel.RTL.__Global.RoundS( baseCellHeight * scale );
					cellX = ( FExtent.XMax - FExtent.XMin ) / ( baseCellWidth * extZoomX );
					cellY = ( FExtent.YMax - FExtent.YMin ) / ( baseCellHeight * extZoomY );
				}
			}
			else {
				if( extZoomX != 1 )
					scaledWidth = (int) LorlaRel.RTL.__Global.RoundS( baseCellWidth * extZoomX );
				if( extZoomY != 1 )
					scaledHeight = (int) LorlaRel.RTL.__Global.RoundS( baseCellHeight * extZoomY );
			}
			extZoom = scale;

			if( ( _extent.XMin > FExtent.XMin ) ) {
				// No epsilon is added here, unlike the grid path.
				startCol = LorlaRel.RTL.__Global.FloorS( ( _extent.XMin - FExtent.XMin ) / cellX );
			}
			else {
				startCol = 0;
			}

			// The scaled columns from startCol, minus whole cells lying right of the request.
			// scaledWidth 500, startCol 10 and 400 units at cellX 2 give 500 - 10 - 200 = 290; a
			// result of 0 becomes 1.
			inWidth = scaledWidth - startCol;
			if( FExtent.XMax > _extent.XMax ) {
				inWidth = (int) ( inWidth - LorlaRel.RTL.__Global.TruncS( ( FExtent.XMax - _extent.XMax ) / cellX ) );
				if( inWidth == 0 )
					inWidth++;
			}
			if( FExtent.YMax > _extent.YMax ) {
				startRow = LorlaRel.RTL.__Global.FloorS( ( FExtent.YMax - _extent.YMax ) / cellY );
			}
			else {
				startRow = 0;
			}

			inHeight = scaledHeight - startRow;
			// Rows below the request are removed only when there are no more of them than rows
			// remaining.
			if( ( _extent.YMin > FExtent.YMin ) && ( LorlaRel.RTL.__Global.RoundS( ( _extent.YMin - FExtent.YMin ) / cellY ) <= inHeight ) )
				inHeight = (int) ( inHeight - LorlaRel.RTL.__Global.RoundS( ( _extent.YMin - FExtent.YMin ) / cellY ) );

			if( FExtent.XMin > _extent.XMin ) {
				padLeft = (int)LorlaRel.RTL.__Global.RoundS( ( FExtent.XMin - _extent.XMin ) / pixelX );
			}
			else {
				padLeft = 0;
			}
			
			if( _extent.XMax > FExtent.XMax ) {
				padRight = (int)LorlaRel.RTL.__Global.RoundS( ( _extent.XMax - FExtent.XMax ) / pixelX );
			}
			else {
				padRight = 0;
			}
			// Output columns left after padding for the parts of the request outside the layer.
			outWidth = width - padLeft - padRight;

			if( _extent.YMax > FExtent.YMax ) {
				padTop = (int)LorlaRel.RTL.__Global.RoundS( ( _extent.YMax - FExtent.YMax ) / pixelY );
			}
			else {
				padTop = 0;
			}
			if( FExtent.YMin > _extent.YMin ) {
				padBottom = (int)LorlaRel.RTL.__Global.RoundS( ( FExtent.YMin - _extent.YMin ) / pixelY );
			}
			else {
				padBottom = 0;
			}
			
			outHeight = height - padTop - padBottom;
			// Pixel counts are now taken over the overlap only, so sameScale compares the same
			// region at both resolutions.
			common = __Global.GisCommonExtent( _extent, FExtent );
			srcPixelsX = ( common.XMax - common.XMin ) / cellX;
			dstPixelsX = ( common.XMax - common.XMin ) / pixelX;
			srcPixelsY = ( common.YMax - common.YMin ) / cellY;
			dstPixelsY = ( common.YMax - common.YMin ) / pixelY;

			Alive();
			// Within one pixel of each other the layer is copied line by line without stepping.
			if( LorlaRel.RTL.__Global.Abs( dstPixelsX - srcPixelsX ) < 1 ) {
				sameScale = true;
			}
			else {
				sameScale = false;
			}

			viewRect = LorlaRel.RTL.__Global.Rect( startCol, startRow, startCol + inWidth, startRow + inHeight );
			setFileView( viewRect );
			pending = true; 
			abort = false; success = false;
			while( pending ) { 
				getAsyncState( ref abort, ref success, ref pending );
				if( success == false ) {
					if(
						( self.Viewer != null )
						)
					{
						if( self.Viewer.Ref.HourglassShake() ) {
							result = true;
							abort = true; getAsyncState( ref abort, ref success, ref pending );
							return result;
						}
					}
				}
			}
			result = success;

			// Sample positions are map offsets from the layer's left and top edges, and the loops
			// stop at endPosX and endPosY.
			if( common.XMin > FExtent.XMin )
				startPosX = common.XMin - FExtent.XMin;
			else
				startPosX = 0;
			endPosX = common.XMax - common.XMin + startPosX;
			if( common.YMax < FExtent.YMax ) {
				startPosY = FExtent.YMax - common.YMax;
				endPosY = FExtent.YMax - common.YMin;
			}
			else {
				startPosY = 0;
				endPosY = common.YMax - common.YMin;
			}
			posY = startPosY;

			lastRow = -1;
			if( sameScale ) {
				// The read run is widened to the rounded source pixel count, then clipped so
				// padLeft + inWidth fits the bitmap width.
				if( inWidth < LorlaRel.RTL.__Global.RoundS( srcPixelsX ) )
					inWidth = (int)LorlaRel.RTL.__Global.RoundS( srcPixelsX );
				if( inHeight < LorlaRel.RTL.__Global.RoundS( srcPixelsY ) )
					inHeight = (int)LorlaRel.RTL.__Global.RoundS( srcPixelsY );
				if( padLeft + inWidth > width ) {
					if( width - padLeft >= 0 )
						inWidth = width - padLeft;
					else
						padLeft = width - inWidth;
				}
				// Start index of the first drawn pixel; width 200, padTop 3 and padLeft 5 give
				// 605.
				offset = width * padTop + padLeft;
				row = startRow;
				for( line = 0 ; line <= inHeight - 1 ; line++ ) {
					// Stops at the last scaled row, the end of the bitmap or after the last bitmap
					// line.
					if( row >= scaledHeight )
						break;
					if( offset >= ( ( _bitmap != null ) ? _bitmap.Length : 0 ) )
						break;

					getLinePixels( _bitmap, offset, row, startCol, inWidth );
					row++;
					offset += width;
					if( offset >= width * height )
						break;
				}
			}
			else {				
				// Source cells per output pixel; outHeight and outWidth become the overlap's size
				// in output pixels and bound the copy below.
				ratioX = pixelX / cellX;
				ratioY = pixelY / cellY;
				
				outHeight = (int)LorlaRel.RTL.__Global.RoundS( srcPixelsY / ratioY );
				outWidth = (int)LorlaRel.RTL.__Global.RoundS( srcPixelsX / ratioX );

				// lineBuf holds a full row at the larger of the scaled and base widths, which also
				// sets the clamp range for srcIdx.
				if( scaledWidth > baseCellWidth ) {
					System.Array.Resize(ref lineBuf, scaledWidth);
					bufLen = scaledWidth;
				}
				else {
					System.Array.Resize(ref lineBuf, baseCellWidth);
					bufLen = baseCellWidth;
				}
				line = padTop;

				while( posY < endPosY )
				{
					// Stops before a row whose outWidth pixels would run past the bitmap.
					offset = width * line;
					if( ( offset + outWidth ) > ( ( _bitmap != null ) ? _bitmap.Length : 0 ) )
						break;
					row = (int)LorlaRel.RTL.__Global.TruncS( posY / cellY );
					if( row >= scaledHeight )
						row = scaledHeight - 1;

					if( lastRow != row )
					{
						getLinePixels( lineBuf, 0, row, startCol, inWidth );
						lastRow = row;
					}
					else
					{
						// The same source row as the line above is not re-read; the previous
						// bitmap row's pixels are copied down.
						prevOffset = offset - width;
						for( col = padLeft ; col <= outWidth + padLeft - 1 ; col++ )
							_bitmap[ offset + col ] = _bitmap[ prevOffset + col ];
						posY += pixelY;
						line++;
						continue;
					}
					posX = startPosX;
					col = padLeft;
					while( posX < endPosX ) {
						// Source cell under this pixel, relative to startCol and clamped into the
						// line buffer.
						srcIdx = (int)( LorlaRel.RTL.__Global.TruncS( posX / cellX ) - startCol );

						if( srcIdx < 0 )
							srcIdx = 0;
						else if( srcIdx >= bufLen )
							srcIdx = bufLen - 1;

						// With bandsMap[3] at -1 the pixel is forced opaque. Otherwise a non-zero
						// bandMask keeps the masked bits of the existing pixel and ORs in the new
						// colour, and without a mask only pixels whose alpha byte is non-zero are
						// written, leaving the rest of the bitmap as it was.
						if( bandsMap[3] == -1 ) {
							color = lineBuf[srcIdx] | unchecked((int)0xFF000000);
							_bitmap[ offset + col ] = color;
						}
						else {
							if( srcIdx >= ( ( lineBuf != null ) ? lineBuf.Length : 0 ) )
								return result;
							color = lineBuf[srcIdx];
							if( bandMask != 0 ) {
								_bitmap[offset + col] = ( _bitmap[offset + col] & bandMask )|color;
							}
							else if( ( (uint)color & 0xFF000000 ) != 0 ) {
								_bitmap[offset + col] = color;
							}
						}
						
						posX += pixelX;
						col++;
						// Clips at the bitmap's right edge even if posX has not reached endPosX.
						if( col >= width )
							break;
					}
					posY += pixelY;
					line++;
				}
			}
			lineBuf = null;

			// Sub-layers are drawn on top only when their coordinate system has the same EPSG
			// code. pixelLocks is used only when writableLocks is null.
			if( writableLocks != null ) {
				for( col = 0 ; col <= writableLocks.Count - 1; col ++ ) {
					if(
						( writableLocks[col].CS != null ) && ( self.CS != null ) &&
						( writableLocks[col].CS.EPSG == self.CS.EPSG )
					)
						writableLocks[col].getBitmapData( _extent, _bitmap, _width, _height );
				}
			}
			else if( pixelLocks != null ) {
				for( col = 0 ; col <= pixelLocks.Count - 1; col ++ ) {
					// Every pixelLocks layer draws over the bitmap with the same request, with no
					// coordinate system check.
					pixelLocks[col].getBitmapData( _extent, _bitmap, _width, _height );
				}
			}

			// When bandsMappingChanging returns true, finalARGBMap runs a last pass over the whole
			// bitmap after all sub-layers.
			if( bandsMappingChanging() ) {
				self.finalARGBMap(_bitmap, _width, _height);
			}
			return result;
		}
	}

}
