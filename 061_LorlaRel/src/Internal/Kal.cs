/*
 * Resamples a pixel layer's raster into a caller-supplied pixel array or float grid that covers a
 * requested view extent. ReadBitmap and ReadGrid first call PrepareExtents, which maps the view
 * extent back into layer coordinates through reprojection, rotation and transform as needed. It
 * then snaps that extent to block boundaries and stores the source buffer size, block grid, scales
 * and optional clipping contour in public fields. The caller fetches layer data into SourcePixels
 * or SourceGrid, starts four worker objects built with this instance, and polls FinishedThreads
 * before releasing the intermediate buffers. The point and extent helpers convert between layer
 * and output coordinates in opposite orders, so each pair undoes the other.
 */
using System;
using System.Drawing;
using LorlaRel.RENNORIX;
using LorlaRel.RTL;
using static LorlaRel.RENNORIX.__Global;
using static LorlaRel.RTL.__Global;

namespace Internal {
    /// <summary>
    /// Results of PrepareExtents live in public fields because the worker objects receive this
    /// instance rather than separate parameters.
    /// </summary>
    internal class Kal {
        /// <summary>
        /// Taken from the layer in the constructor; ReadBitmap replaces it with DRAROVEL_Color.None
        /// when the layer colour has zero alpha.
        /// </summary>
        private DRAROVEL_Color transparentColor;

        /// <summary>
        /// Pixel rectangle in layer bitmap coordinates, built as left, top, right, bottom. Right
        /// and bottom are the last covered column and row (rounded end minus one), so the covered
        /// width is Right - Left + 1.
        /// </summary>
        private Rectangle sourceRect;
        /// <summary>
        /// Clipping polygon in the viewer coordinate system, or null when the layer has no usable
        /// cutting polygon; the constructor owns this copy.
        /// </summary>
        private DRAROVEL_ShapePolygon cuttingShape;
        /// <summary>
        /// Size in source-buffer pixels of the clipped polygon's extent, used to size the contour
        /// raster.
        /// </summary>
        private int contourWidth;
        private int contourHeight;
        /// <summary>
        /// Filled by PrepareContourInternal and used to turn map distances into contour pixel
        /// positions.
        /// </summary>
        private double contourScale;
        /// <summary>
        /// Reused: first source pixels per view unit for contour sizing, later the current column
        /// or row coordinate in the map-building loops.
        /// </summary>
        private double workX;
        private double workY;
        /// <summary>
        /// Offset returned with the contour raster; it is added to every RowMap and ColumnMap
        /// entry.
        /// </summary>
        private Point contourOffset;
        /// <summary>
        /// Contour position of the view's top-left corner, relative to the contour offset.
        /// </summary>
        private int contourShiftX;
        private int contourShiftY;
        /// <summary>
        /// Worker objects started by ReadGrid and ReadBitmap and freed after FinishedThreads
        /// reaches the worker count.
        /// </summary>
        private TThread worker0;
        private TThread worker1;
        private TThread worker2;
        private TThread worker3;

        /// <summary>
        /// Carries the owner with the layer extent and the requested view extent, so the static
        /// helpers can read both while they change Owner.SourceExtent.
        /// </summary>
        internal struct ExtentFrame {
            public Kal Owner;
            public DRAROVEL_Extent lextent;
            public DRAROVEL_Extent _inImageExtent;
        }

        public DRAROVEL_LayerPixel Layer = null;

        /// <summary>
        /// Copied from the layer in the constructor. When either flag is set, extents and points
        /// pass through the layer's base rotation before or after transformation.
        /// </summary>
        public Boolean AffineRotation = false;
        public Boolean InternalRotation = false;

        /// <summary>
        /// Requested output area in viewer coordinates, as passed to PrepareExtents.
        /// </summary>
        public DRAROVEL_Extent ViewExtent;
        /// <summary>
        /// Area to read from the layer in layer coordinates. It is intersected with the layer
        /// extent and snapped to block boundaries by AlignSourceExtent.
        /// </summary>
        public DRAROVEL_Extent SourceExtent;
        /// <summary>
        /// Block size in source pixels: 10x4 by default, or 3x3 when the output needs fewer than
        /// 100 blocks in both directions.
        /// </summary>
        public int BlockHeight;
        public int BlockWidth;
        /// <summary>
        /// Map units per output pixel, taken from ViewExtent and the output size.
        /// </summary>
        public double ViewCellWidth;
        public double ViewCellHeight;
        /// <summary>
        /// Lower-left corner of the part of the layer that is visible in the view.
        /// </summary>
        public double OriginX;
        public double OriginY;
        public int ViewMaxRow;
        public int ViewMaxColumn;
        public int BlockRows;
        public int BlockColumns;
        /// <summary>
        /// First holds bitmap pixels per layer unit while sourceRect is built, then is reassigned
        /// to layer units per source-buffer pixel.
        /// </summary>
        public double SourceScaleX;
        public double SourceScaleY;
        public double BlockCellWidth;
        public double BlockCellHeight;
        /// <summary>
        /// Offset in output pixels from the view's lower-left corner to that of the visible part.
        /// </summary>
        public int ViewShiftX;
        public int ViewShiftY;
        public int SourceWidth;
        public int SourceHeight;
        public int OutputWidth;
        public int OutputHeight;
        /// <summary>
        /// For each output row or column, the matching contour raster index, or -1 when it lies
        /// outside the clipping shape.
        /// </summary>
        public int[] RowMap;
        public int[] ColumnMap;
        public int[] ContourData;
        public int ContourSize;
        /// <summary>
        /// Source pixels, row-major, SourceWidth * SourceHeight entries, zero-filled before the
        /// layer writes into it.
        /// </summary>
        public int[] SourcePixels;
        public float[][] SourceGrid;
        /// <summary>
        /// Polled by the readers until it reaches the number of started workers.
        /// </summary>
        public int FinishedThreads;
        public int[] OutputPixels;
        public float[][] OutputGrid;
        /// <summary>
        /// Set by ProjectPoint when either projected coordinate lies beyond plus or minus 1e30.
        /// </summary>
        public Boolean OutOfRange;

        /// <summary>
        /// Computes every geometry field for one read. It leaves early, with some fields unchanged,
        /// on a degenerate layer extent, a non-positive size, a failed conversion or an
        /// out-of-layer area. _width and _height become zero only when the clip shape misses the
        /// view.
        /// </summary>
        internal void PrepareExtents( DRAROVEL_Extent _extent, ref int _width, ref int _height ) {
            ExtentFrame frame;
            double layerScaleX, layerScaleY, cellWidth, cellHeight, pixelWidth, pixelHeight, stepX, stepY, ratio;
            DRAROVEL_Extent unrotated, projected, viewPart;
            Boolean rotate, reproject;
            DRAROVEL_CSCoordinateSystem cs;
            DRAROVEL_CSProjectedCoordinateSystem pcs;
            double meridian;
            Rectangle savedRect;
            DRAROVEL_Extent layerRotExtent;
            Boolean done;
            int attempts;
            DRAROVEL_Extent clipExtent, shapeExtent;
            DRAROVEL_Point origin;
            int idx;
            double stepColumn, stepRow;
            DRAROVEL_ShapePolygon clipped;
            int maxWidth, maxHeight, limitWidth, limitHeight;
            DRAROVEL_Extent layerViewExtent, layerOutExtent;
            frame.Owner = this;
            frame._inImageExtent = _extent;
            // Merged layers are measured by ViFC instead of FExtent.
            if ( Layer.isMerged ) frame.lextent = Layer.ViFC;
            else frame.lextent = Layer.FExtent;
            // A layer extent with zero width or height would divide by zero in the scale
            // computations below.
            if ( ( GisIsSameValue( frame.lextent.YMax, frame.lextent.YMin ) ) || ( GisIsSameValue( frame.lextent.XMax, frame.lextent.XMin ) ) ) return;
            if ( ( _height <= 0 ) || ( _width <= 0 ) ) return;
            // layerOutExtent is the layer in viewer coordinates before view rotation;
            // layerRotExtent is the same after view rotation. Both are used later to bound the
            // visible part.
            layerViewExtent = ToViewerExtent( frame.lextent );
            layerOutExtent = layerViewExtent;
            if ( Layer.forViewer ) layerViewExtent = Layer.Viewer.Ref.RotatedExtent( layerViewExtent );
            layerRotExtent = layerViewExtent;
            // Any of these conditions means view coordinates differ from layer coordinates, so the
            // view extent must go through ToLayerExtent. Otherwise the unrotated view extent is
            // used as is.
            reproject = ( ( ( Layer.projectionNeed() ) || ( AffineRotation ) ) || ( Layer.activeTransform ) ) || ( InternalRotation );
            rotate = Layer.rotationNeed();
            // Negated so that steps computed with it follow the bitmap's downward row direction.
            layerScaleY = -Layer.scaleY;
            layerScaleX = Layer.scaleX;
            ViewExtent = frame._inImageExtent;
            // Map units per output pixel for the requested view.
            pixelWidth = ( ViewExtent.XMax - ViewExtent.XMin ) / _width;
            pixelHeight = ( ViewExtent.YMax - ViewExtent.YMin ) / _height;
            cellHeight = ( Layer.FExtent.YMax - Layer.FExtent.YMin ) / Layer.BitHeight;
            cellWidth = ( Layer.FExtent.XMax - Layer.FExtent.XMin ) / Layer.BitWidth;
            // With view rotation, the rotated view is unrotated and cut to the layer's viewer
            // extent, so the source covers only the layer's part of the view.
            if ( !rotate ) unrotated = ViewExtent;
            else {
                unrotated = Layer.Viewer.Ref.UnrotatedExtent( ViewExtent );
                unrotated = GisCommonExtent( unrotated, layerOutExtent );
            }
            // Example: an 801x601 output gives (801+9)/10 = 81 columns and (601+3)/4 = 151 rows,
            // so 10x4 stays. A 250x202 output gives about 26x51 blocks, both under 100, so 3x3
            // blocks give 252/3 = 84 columns and 204/3 = 68 rows.
            BlockWidth = 10;
            BlockHeight = 4;
            BlockColumns = (int)RoundS( ( 1.0 * _width + BlockWidth - 1.0 ) / BlockWidth );
            BlockRows = (int)RoundS( ( 1.0 * _height + BlockHeight - 1.0 ) / BlockHeight );
            if ( ( BlockColumns < 100 ) && ( BlockRows < 100 ) ) {
                BlockWidth = 3;
                BlockHeight = 3;
                BlockColumns = (int)RoundS( ( 1.0 * _width + BlockWidth - 1.0 ) / BlockWidth );
                BlockRows = (int)RoundS( ( 1.0 * _height + BlockHeight - 1.0 ) / BlockHeight );
            }
            if ( reproject ) {
                SourceExtent = ToLayerExtent( unrotated );
                // Coordinates above 1e38 or an inverted X range mean the conversion to layer
                // coordinates did not give a usable extent, so preparation stops.
                if ( ( SourceExtent.XMin > 1e+38 ) || ( SourceExtent.YMin > 1e+38 ) || ( SourceExtent.XMax > 1e+38 ) ) return;
                if ( SourceExtent.XMin > SourceExtent.XMax ) return;
                cs = Layer.outCS;
                meridian = 0;
                if ( cs is DRAROVEL_CSProjectedCoordinateSystem ) {
                    pcs = cs as DRAROVEL_CSProjectedCoordinateSystem;
                    if ( !IsNan( pcs.Projection.CentralMeridian ) ) {
                        // The central meridian is applied only when both X bounds of the layer
                        // extent lie within plus or minus 189. It is read in radians and converted
                        // to degrees.
                        if ( ( pcs.Projection.CentralMeridian != 0 ) && ( Abs( frame.lextent.XMin ) <= 189 ) && ( Abs( frame.lextent.XMax ) <= 189 ) ) {
                            meridian = pcs.Projection.CentralMeridian * 180 / Math.PI;
                        }
                    }
                }
                // Limits the source to one turn around the meridian. Example: a meridian of pi/2
                // (90 degrees) clamps X to the range -90 to 270.
                if ( meridian != 0 ) {
                    if ( SourceExtent.XMin < meridian - 180 ) SourceExtent.XMin = meridian - 180;
                    if ( SourceExtent.XMax > meridian + 180 ) SourceExtent.XMax = meridian + 180;
                }
                SourceExtent = GisCommonExtent( frame.lextent, SourceExtent );
                // An active transform can leave parts of the view uncovered; ExpandSourceExtent
                // grows the source until it reports full cover, at most 10 times. The result is
                // then cut back to the layer extent.
                if ( Layer.activeTransform ) {
                    attempts = 0;
                    do {
                        done = ExpandSourceExtent( ref frame );
                        attempts++;
                        if ( attempts >= 10 ) break;
                    } while ( done == false );
                    SourceExtent = GisCommonExtent( frame.lextent, SourceExtent );
                }
            }
            else SourceExtent = unrotated;
            // Snapping to block boundaries means neighbouring reads start their blocks at the same
            // layer columns and rows.
            AlignSourceExtent( ref frame );
            ViewCellWidth = ( ViewExtent.XMax - ViewExtent.XMin ) / _width;
            ViewCellHeight = ( ViewExtent.YMax - ViewExtent.YMin ) / _height;
            OriginX = ViewExtent.XMin;
            OriginY = ViewExtent.YMin;
            // Maps the final source extent back to viewer coordinates and then into the rotated
            // view, giving the visible part viewPart, whose corner becomes the origin.
            if ( reproject ) {
                projected = ToViewerExtent( SourceExtent );
                projected = GisCommonExtent( projected, layerOutExtent );
            }
            else projected = SourceExtent;
            if ( rotate ) {
                viewPart = Layer.Viewer.Ref.RotatedExtent( projected );
                viewPart = GisCommonExtent( viewPart, layerRotExtent );
            }
            else viewPart = projected;
            OriginX = viewPart.XMin;
            OriginY = viewPart.YMin;
            // Bitmap pixels per layer unit, used only to build sourceRect.
            SourceScaleY = Layer.BitHeight / ( frame.lextent.YMax - frame.lextent.YMin );
            SourceScaleX = Layer.BitWidth / ( frame.lextent.XMax - frame.lextent.XMin );
            // Example: a layer X range of 0 to 1000 over 2000 pixels gives a scale of 2; a source
            // X range of 100 to 400 gives left trunc(200) = 200 and right round(800) - 1 = 799.
            // Rows are measured down from YMax.
            sourceRect =
              Rect(
                (int)TruncS( ( SourceExtent.XMin - frame.lextent.XMin ) * SourceScaleX ),
                (int)TruncS( ( frame.lextent.YMax - SourceExtent.YMax ) * SourceScaleY ),
                (int)( RoundS( ( SourceExtent.XMax - frame.lextent.XMin ) * SourceScaleX ) - 1 ),
                (int)( RoundS( ( frame.lextent.YMax - SourceExtent.YMin ) * SourceScaleY ) - 1 )
              );
            // A rectangle wholly outside the bitmap gives an empty source, which the callers
            // detect through SourceWidth and SourceHeight.
            if ( ( sourceRect.Left >= Layer.BitWidth ) || ( sourceRect.Right <= 0 ) ||
                  ( sourceRect.Top >= Layer.BitHeight ) || ( sourceRect.Bottom < 0 )
            ) {
                SourceWidth = 0;
                SourceHeight = 0;
                return;
            }
            // For the viewer, the step is scaled by the output pixel size, so the source
            // resolution follows the display resolution.
            if ( Layer.forViewer ) {
                stepX = ( cellWidth * pixelWidth ) / layerScaleX;
                stepY = ( cellHeight * pixelHeight ) / layerScaleY;
            }
            else {
                stepX = layerScaleX;
                stepY = layerScaleY;
            }
            SourceWidth = (int)RoundS( ( SourceExtent.XMax - SourceExtent.XMin ) / stepX );
            SourceHeight = (int)RoundS( ( SourceExtent.YMax - SourceExtent.YMin ) / stepY );
            // A zero or negative size, for example from a huge step, falls back to the output
            // size.
            if ( ( SourceWidth <= 0 ) || ( SourceHeight <= 0 ) ) {
                SourceWidth = _width;
                SourceHeight = _height;
            }
            else {
                // Far more source pixels than output pixels on both axes: the width drops to the
                // output width with the aspect ratio kept. Example: 4000x3000 for a 1000x700
                // output becomes 1000 by round(1000/1.333) = 750.
                if ( ( SourceWidth > 2 * _width ) && ( SourceHeight > 2 * _height ) ) {
                    ratio = (double)SourceWidth / (double)SourceHeight;
                    SourceWidth = _width;
                    SourceHeight = (int)RoundS( SourceWidth / ratio );
                }
                else {
                    // Output pixels actually covered by the visible part; larger source sizes are
                    // capped to the source rectangle, the bitmap size or the output size.
                    maxWidth = (int)RoundS( ( viewPart.XMax - viewPart.XMin ) / ( ViewExtent.XMax - ViewExtent.XMin ) * _width );
                    maxHeight = (int)RoundS( ( viewPart.YMax - viewPart.YMin ) / ( ViewExtent.YMax - ViewExtent.YMin ) * _height );
                    if ( ( SourceWidth > maxWidth ) && ( SourceHeight > maxHeight ) ) {
                        if ( ( SourceWidth > _width ) || ( SourceWidth == 0 ) ) SourceWidth = sourceRect.Right - sourceRect.Left + 1;
                        if ( SourceWidth > Layer.BitWidth ) SourceWidth = Layer.BitWidth;
                        else if ( ( SourceWidth > maxWidth ) || ( SourceWidth < _width ) ) SourceWidth = _width;
                        if ( ( SourceHeight > _height ) || ( SourceHeight == 0 ) ) SourceHeight = sourceRect.Bottom - sourceRect.Top + 1;
                        if ( SourceHeight > Layer.BitHeight ) SourceHeight = Layer.BitHeight;
                        else if ( ( SourceHeight > maxHeight ) || ( SourceHeight < _height ) ) SourceHeight = _height;
                    }
                }
            }
            // With rotation the larger side is capped near 1.315 times the output, keeping the
            // extent aspect. Example: a 1000x800 output gives limits 1315x1052; a wider 2000x1500
            // source with a 4:3 extent becomes round(1052*4/3) = 1403 by 1052.
            if ( rotate ) {
                limitWidth = (int)RoundS( _width * 1.315 );
                limitHeight = (int)RoundS( _height * 1.315 );
                if ( ( SourceWidth > limitWidth ) && ( SourceHeight > limitHeight ) ) {
                    if ( SourceWidth > SourceHeight ) {
                        SourceHeight = limitHeight;
                        SourceWidth = (int)RoundS( SourceHeight * ( ( SourceExtent.XMax - SourceExtent.XMin ) / ( SourceExtent.YMax - SourceExtent.YMin ) ) );
                    }
                    else {
                        SourceWidth = limitWidth;
                        SourceHeight = (int)RoundS( SourceWidth * ( ( SourceExtent.YMax - SourceExtent.YMin ) / ( SourceExtent.XMax - SourceExtent.XMin ) ) );
                    }
                }
            }
            if ( ( SourceWidth <= 0 ) || ( SourceHeight <= 0 ) ) return;
            // Block counts are recomputed from the final source size, because the workers divide
            // the source buffer, not the output.
            BlockColumns = (int)RoundS( ( 1.0 * SourceWidth + BlockWidth - 1.0 ) / BlockWidth );
            BlockRows = (int)RoundS( ( 1.0 * SourceHeight + BlockHeight - 1.0 ) / BlockHeight );
            // Zero output cell sizes would divide by zero in the shift and row computations.
            if ( ( GisIsSameValue( ViewCellWidth, 0 ) ) || ( GisIsSameValue( ViewCellHeight, 0 ) ) ) {
                return;
            }
            ViewShiftX = (int)RoundS( ( ViewExtent.XMin - viewPart.XMin ) / ViewCellWidth );
            ViewShiftY = (int)RoundS( ( ViewExtent.YMin - viewPart.YMin ) / ViewCellHeight );
            BlockCellHeight = ( SourceExtent.YMax - SourceExtent.YMin ) / BlockRows;
            BlockCellWidth = ( SourceExtent.XMax - SourceExtent.XMin ) / BlockColumns;
            if ( ( SourceHeight == 0 ) || ( SourceWidth == 0 ) ) return;
            // From here the scales mean layer units per source-buffer pixel.
            SourceScaleY = ( SourceExtent.YMax - SourceExtent.YMin ) / SourceHeight;
            SourceScaleX = ( SourceExtent.XMax - SourceExtent.XMin ) / SourceWidth;
            ViewMaxRow = (int)RoundS( ( viewPart.YMax - viewPart.YMin ) / ViewCellHeight );
            ViewMaxColumn = (int)RoundS( ( viewPart.XMax - viewPart.XMin ) / ViewCellWidth );
            // Layer.workSrcRect is saved and restored around setFileScale, so the call leaves the
            // layer's work rectangle as it was.
            savedRect = Layer.workSrcRect;
            if ( ( sourceRect.Right - sourceRect.Left == 0 ) || ( sourceRect.Bottom - sourceRect.Top == 0 ) ) Layer.setFileScale( SourceWidth, SourceWidth );
            else {
                // The axis with the larger ratio of buffer pixels to file pixels picks the file
                // zoom level stored in extZoom.
                if ( ( (double)SourceWidth / (double)( sourceRect.Right - sourceRect.Left ) ) > ( (double)SourceHeight / (double)( sourceRect.Bottom - sourceRect.Top ) ) ) {
                    Layer.extZoom = Layer.setFileScale( SourceWidth, ( sourceRect.Right - sourceRect.Left ) );
                }
                else {
                    Layer.extZoom = Layer.setFileScale( SourceHeight, ( sourceRect.Bottom - sourceRect.Top ) );
                }
            }
            Layer.workSrcRect = savedRect;
            // Below zoom 1 the rectangle is scaled into reduced-file pixels. At the right edge the
            // right bound is truncated rather than rounded, keeping it at or below the scaled last
            // column.
            if ( Layer.extZoom < 1 ) {
                if ( sourceRect.Right == Layer.baseCellWidth - 1 ) {
                    sourceRect =
                    Rect(
                        (int)TruncS( sourceRect.Left * Layer.extZoom ),
                        (int)TruncS( sourceRect.Top * Layer.extZoom ),
                        (int)TruncS( sourceRect.Right * Layer.extZoom ),
                        (int)RoundS( sourceRect.Bottom * Layer.extZoom )
                    );
                }
                else {
                    sourceRect =
                        Rect(
                            (int)TruncS( sourceRect.Left * Layer.extZoom ),
                            (int)TruncS( sourceRect.Top * Layer.extZoom ),
                            (int)RoundS( sourceRect.Right * Layer.extZoom ),
                            (int)RoundS( sourceRect.Bottom * Layer.extZoom )
                        );
                }
            }
            // At full zoom the right bound is clamped to the last base column.
            if ( ( Layer.extZoom == 1 ) && ( sourceRect.Right >= Layer.baseCellWidth ) ) {
                sourceRect = Rect( sourceRect.Left, sourceRect.Top, Layer.baseCellWidth - 1, sourceRect.Bottom );
            }
            ContourSize = 0;
            // The clipping shape becomes a contour raster plus per-row and per-column lookup
            // tables, so workers can test each output pixel without geometry calls.
            if ( cuttingShape != null ) {
                shapeExtent = cuttingShape.ProjectedExtent;
                clipExtent = GisCommonExtent( shapeExtent, ViewExtent );
                workX = SourceWidth / ( ViewExtent.XMax - ViewExtent.XMin );
                workY = SourceHeight / ( ViewExtent.YMax - ViewExtent.YMin );
                // Only a shape that reaches beyond the view is intersected with it; a shape
                // already inside is used directly.
                if ( ( cuttingShape.ProjectedExtent.XMin < ViewExtent.XMin ) || ( cuttingShape.ProjectedExtent.XMax > ViewExtent.XMax )
                      || ( cuttingShape.ProjectedExtent.YMin < ViewExtent.YMin ) || ( cuttingShape.ProjectedExtent.YMax > ViewExtent.YMax ) ) {
                    clipped = cuttingShape.GetIntersection( clipExtent, false ) as DRAROVEL_ShapePolygon;
                }
                else clipped = cuttingShape;
                // No intersection means nothing is visible, so the output size is zeroed to tell
                // the caller.
                if ( clipped == null ) {
                    _width = 0;
                    _height = 0;
                    return;
                }
                shapeExtent = clipped.Extent;
                contourWidth = (int)RoundS( ( shapeExtent.XMax - shapeExtent.XMin ) * workX );
                contourHeight = (int)RoundS( ( shapeExtent.YMax - shapeExtent.YMin ) * workY );
                // The contour raster is square, 50 pixels larger than the bigger side and at least
                // 512. Example: a 300x700 contour gives max(350, 750) = 750.
                ContourSize = Math.Max( contourWidth + 50, contourHeight + 50 );
                ContourSize = Math.Max( ContourSize, 512 );
                clipped.PrepareContourInternal( ContourSize, false, ref ContourData, ref contourScale, ref contourOffset );
                contourShiftX = (int)( RoundS( ( shapeExtent.XMin - ViewExtent.XMin ) * contourScale ) - contourOffset.X );
                contourShiftY = (int)( RoundS( ( ViewExtent.YMax - shapeExtent.YMax ) * contourScale ) - contourOffset.Y );
                // Resized to the output size, so existing maps are reused when the size stays the
                // same.
                Array.Resize<int>( ref RowMap, _height );
                Array.Resize<int>( ref ColumnMap, _width );
                stepRow = ( ViewExtent.YMax - ViewExtent.YMin ) / _height;
                stepColumn = ( ViewExtent.XMax - ViewExtent.XMin ) / _width;
                origin = GisPoint( ViewExtent.XMin, ViewExtent.YMax );
                // Walks output rows from the top (YMax) down but stores them from the end, so
                // RowMap[0] belongs to the bottom row. Rows within half a row of the shape get a
                // contour row measured from the shape's top.
                for ( idx = 0; idx <= RowMap.GetLength( 0 ) - 1; idx++ ) {
                    workY = origin.Y - ( idx * stepRow );
                    if ( ( workY < shapeExtent.YMax + stepRow / 2 ) && ( workY > shapeExtent.YMin - stepRow / 2 ) ) {
                        RowMap[_height - idx - 1] = (int)( RoundS( ( shapeExtent.YMax - workY ) * contourScale ) + contourOffset.Y );
                    }
                    else {
                        RowMap[_height - idx - 1] = -1;
                    }
                }
                // Columns run left to right from XMin; within half a column of the shape they get
                // the contour column measured from the shape's left edge.
                for ( idx = 0; idx <= ColumnMap.GetLength( 0 ) - 1; idx++ ) {
                    workX = origin.X + ( idx * stepColumn );
                    if ( ( workX < shapeExtent.XMax + stepColumn / 2 ) && ( workX > shapeExtent.XMin - stepColumn / 2 ) ) {
                        ColumnMap[idx] = (int)( RoundS( ( workX - shapeExtent.XMin ) * contourScale ) + contourOffset.X );
                    }
                    else {
                        ColumnMap[idx] = -1;
                    }
                }
                // Only an intersection created above is freed; cuttingShape itself is kept for
                // later reads.
                if ( clipped != cuttingShape ) {
                    object obj = clipped;
                    FreeObject( ref obj );
                    clipped = (DRAROVEL_ShapePolygon)obj;
                }
            }
        }

        /// <summary>
        /// Converts a layer extent to viewer coordinates: base rotation first, then the layer
        /// transform, then reprojection from the layer CS to outCS when that gives a valid extent.
        /// With neither viewer nor output CS, the result is Layer.FExtent, rotated afterwards when
        /// rotation is on, whatever the argument.
        /// </summary>
        internal DRAROVEL_Extent ToViewerExtent( DRAROVEL_Extent _extent ) {
            DRAROVEL_Extent res, src, tmp;
            Boolean rotateAfter = true;
            if ( ( Layer.Viewer != null ) || ( Layer.outCS != null ) ) {
                if ( ( AffineRotation ) || ( InternalRotation ) ) src = Layer.baseRotatedExtent( _extent );
                else src = _extent;
                rotateAfter = false;
                res = Layer.transformExtent( true, src );
                if ( Layer.outCS != null ) {
                    tmp = Layer.outCS.ExtentFromCS( Layer.CS, res );
                    if ( GisIsValidExtent( tmp ) ) {
                        res = tmp;
                    }
                }
            }
            else res = Layer.FExtent;
            if ( ( ( AffineRotation ) || ( InternalRotation ) ) && ( rotateAfter ) ) return Layer.baseRotatedExtent( res );
            else return res;
        }

        /// <summary>
        /// Reverse of ToViewerExtent: reprojection from outCS to the layer CS, then base
        /// unrotation, then the inverse layer transform.
        /// </summary>
        internal DRAROVEL_Extent ToLayerExtent( DRAROVEL_Extent _extent ) {
            DRAROVEL_Extent src = Layer.CS.ExtentFromCS( Layer.outCS, _extent );
            DRAROVEL_Extent res;
            if ( ( AffineRotation ) || ( InternalRotation ) ) res = Layer.baseUnrotatedExtent( src );
            else res = src;
            res = Layer.transformExtent( false, res );
            return res;
        }

        /// <summary>
        /// Maps a layer point to output coordinates, through the layer's Project for viewer layers
        /// or through TransformToOutput otherwise. OutOfRange is reset on every call, so it must be
        /// read before the next one.
        /// </summary>
        internal DRAROVEL_Point ProjectPoint( DRAROVEL_Point _ptg ) {
            OutOfRange = false;
            DRAROVEL_Point res = _ptg;
            if ( ( AffineRotation ) || ( InternalRotation ) ) {
                res = Layer.basePointRot( res );
            }
            if ( Layer.forViewer ) {
                res = Layer.Project( res );
            }
            else res = TransformToOutput( res );
            if ( ( res.X > +1e30 ) || ( res.Y > +1e30 ) ) {
                OutOfRange = true;
            }
            else
              if ( ( res.X < -1e30 ) || ( res.Y < -1e30 ) ) {
                OutOfRange = true;
            }
            return res;
        }

        /// <summary>
        /// Inverse of ProjectPoint; rotation is undone last because ProjectPoint applied it first.
        /// </summary>
        internal DRAROVEL_Point UnprojectPoint( DRAROVEL_Point _ptg ) {
            DRAROVEL_Point res;
            if ( Layer.forViewer ) {
                res = Layer.Unproject( _ptg );
            }
            else res = TransformFromOutput( _ptg );
            if ( ( AffineRotation ) || ( InternalRotation ) ) res = Layer.basePointUnRot( res );
            return res;
        }

        /// <summary>
        /// Resamples layer grid values into _grid. Returns true when PrepareExtents yields no
        /// source, otherwise the result of getGridData.
        /// </summary>
        internal Boolean ReadGrid( float[][] _grid, DRAROVEL_Extent _extent, ref int _width, ref int _height ) {
            int threadCount;
            Boolean res = true;
            object obj;
            // Preset for callers; PrepareExtents replaces them when it gets past its size checks.
            ViewMaxRow = _height - 1;
            ViewMaxColumn = _width - 1;
            PrepareExtents( _extent, ref _width, ref _height );
            if ( ( SourceHeight <= 0 ) || ( SourceWidth <= 0 ) ) return res;
            SourceGrid = InitializeGrid( SourceHeight, SourceWidth );
            // The no-data table is set on the fresh grid before the layer fills it.
            Layer.setNoDataTable( SourceGrid );
            res = Layer.getGridData( SourceExtent, SourceGrid );
            OutputGrid = _grid;
            OutputWidth = _width;
            OutputHeight = _height;
            // The worker count is fixed at 4. Each worker gets its index 0 to 3 and this instance,
            // and reads the fields prepared above.
            threadCount = 4;
            if ( threadCount > 1 ) {
                worker0 = new ta1( 0, this );
                worker1 = new ta1( 1, this );
                worker2 = new ta1( 2, this );
                worker3 = new ta1( 3, this );
                worker0.Start();
                worker1.Start();
                worker2.Start();
                worker3.Start();
            }
            else {
                worker0 = new ta1( 0, this );
                worker0.Start();
            }
            // Polls every millisecond until FinishedThreads reaches the number started, then frees
            // the workers in reverse order.
            switch ( threadCount ) {
                case 0:
                case 1:
                    while ( FinishedThreads < 1 ) Sleep( 1 );
                    obj = worker0;
                    FreeObject( ref obj );
                    worker0 = (TThread)obj;
                    break;
                default:
                    while ( FinishedThreads < 4 ) Sleep( 1 );
                    obj = worker3;
                    FreeObject( ref obj );
                    worker3 = (TThread)obj;
                    obj = worker2;
                    FreeObject( ref obj );
                    worker2 = (TThread)obj;
                    obj = worker1;
                    FreeObject( ref obj );
                    worker1 = (TThread)obj;
                    obj = worker0;
                    FreeObject( ref obj );
                    worker0 = (TThread)obj;
                    break;
            }
            // Drops the source grid and, when a contour was built, its raster and lookup maps, so
            // the next read starts without them.
            SourceGrid = null;
            if ( ContourData != null ) {
              ContourData = null;
              ColumnMap = null;
              RowMap = null;
            }

            return res;
        }

        /// <summary>
        /// Resamples layer pixels into _pixels. An empty source or all-zero source data returns
        /// early, leaving _pixels untouched, with the result of the layer read or true.
        /// </summary>
        internal Boolean ReadBitmap( int[] _pixels, DRAROVEL_Extent _extent, ref int _width, ref int _height ) {
            Boolean empty;
            int idx, threadCount;
            Boolean res = true;
            object obj;
            ViewMaxRow = _height - 1;
            ViewMaxColumn = _width - 1;
            // A transparent color with zero alpha is replaced by DRAROVEL_Color.None on both this
            // object and the layer.
            if ( Layer.internalTransparentColor.A == 0 ) {
                transparentColor = DRAROVEL_Color.None;
                Layer.internalTransparentColor = transparentColor;
            }
            PrepareExtents( _extent, ref _width, ref _height );
            // Checks the output size rather than the source size, because PrepareExtents zeroes
            // _width and _height when the clip shape misses the view.
            if ( ( _width <= 0 ) || ( _height <= 0 ) ) return res;
            // The buffer is zeroed first so the emptiness test below sees only pixels the layer
            // wrote.
            Array.Resize<int>( ref SourcePixels, SourceWidth * SourceHeight );
            for ( idx = 0; idx <= SourceWidth * SourceHeight - 1; idx++ ) {
                SourcePixels[idx] = 0;
            }
            res = Layer.getBitmapData( SourceExtent, SourcePixels, SourceWidth, SourceHeight );
            empty = true;
            // Stops at the first non-zero pixel; an all-zero buffer needs no workers.
            for ( idx = 0; idx <= SourceWidth * SourceHeight - 1; idx++ ) {
                if ( SourcePixels[idx] != 0 ) {
                    empty = false;
                    break;
                }
            }
            if ( empty ) return res;
            OutputPixels = _pixels;
            OutputWidth = _width;
            OutputHeight = _height;
            // Same four-worker scheme as ReadGrid, writing to OutputPixels.
            threadCount = 4;
            if ( threadCount > 1 ) {
                worker0 = new ta1( 0, this );
                worker1 = new ta1( 1, this );
                worker2 = new ta1( 2, this );
                worker3 = new ta1( 3, this );
                worker0.Start();
                worker1.Start();
                worker2.Start();
                worker3.Start();
            }
            else {
                worker0 = new ta1( 0, this );
                worker0.Start();
            }
            // Polls every millisecond until FinishedThreads reaches the number started, then frees
            // the workers in reverse order.
            switch ( threadCount ) {
                case 0:
                case 1:
                    while ( FinishedThreads < 1 ) Sleep( 1 );
                    obj = worker0;
                    FreeObject( ref obj );
                    worker0 = (TThread)obj;
                    break;
                default:
                    while ( FinishedThreads < 4 ) Sleep( 1 );
                    obj = worker3;
                    FreeObject( ref obj );
                    worker3 = (TThread)obj;
                    obj = worker2;
                    FreeObject( ref obj );
                    worker2 = (TThread)obj;
                    obj = worker1;
                    FreeObject( ref obj );
                    worker1 = (TThread)obj;
                    obj = worker0;
                    FreeObject( ref obj );
                    worker0 = (TThread)obj;
                    break;
            }
            // Drops the source pixels and, when a contour was built, its raster and lookup maps.
            SourcePixels = null;
            if ( ContourData != null ) {
              ContourData = null;
              ColumnMap = null;
              RowMap = null;
            }

            return res;
        }

        /// <summary>
        /// Captures the layer, a private clipping polygon in viewer coordinates, the transparent
        /// colour and both rotation flags.
        /// </summary>
        public Kal( DRAROVEL_LayerPixel _layer ) {
            Layer = _layer;
            DRAROVEL_ShapePolygon poly;
            Boolean ownCopy = false;
            // No clipping when the layer has no cutting polygon, or has a transform that is not
            // active.
            if ( ( Layer.CuttingPolygon == null ) || ( ( Layer.Transform != null ) && ( !Layer.activeTransform ) ) ) {
                cuttingShape = null;
            }
            else {
                int part, point;
                // With a transform, a new polygon is built from every point of every part passed
                // through Layer.Transform.
                if ( Layer.Transform != null ) {
                    poly = new DRAROVEL_ShapePolygon();
                    for ( part = 0; part <= Layer.CuttingPolygon.GetNumParts() - 1; part++ ) {
                        poly.AddPart();
                        for ( point = 0; point <= Layer.CuttingPolygon.GetPartSize( part ) - 1; point++ ) {
                            poly.AddPoint( Layer.Transform.Transform( Layer.CuttingPolygon.GetPoint( part, point ) ) );
                        }
                    }
                }
                else if ( Layer.Viewer != null ) {
                    // A rotated viewer gets a point-by-point copy of the polygon; without rotation
                    // the layer's polygon is used directly.
                    if ( Layer.Viewer.Ref.RotationAngle != 0 ) {
                        poly = new DRAROVEL_ShapePolygon();
                        ownCopy = true;
                        for ( part = 0; part <= Layer.CuttingPolygon.GetNumParts() - 1; part++ ) {
                            poly.AddPart();
                            for ( point = 0; point <= Layer.CuttingPolygon.GetPartSize( part ) - 1; point++ ) {
                                poly.AddPoint( Layer.CuttingPolygon.GetPoint( part, point ) );
                            }
                        }
                    }
                    else poly = Layer.CuttingPolygon;
                }
                else poly = Layer.CuttingPolygon;
                // The kept shape is always a new object: a copy when the layer and viewer
                // coordinate systems match or there is no viewer, otherwise a reprojection into
                // the viewer CS.
                if ( ( Layer.Viewer == null ) || ( Layer.CS == Layer.Viewer.Ref.CS ) ) cuttingShape = poly.CreateCopy() as DRAROVEL_ShapePolygon;
                else cuttingShape = DRAROVEL_GeometryFactory.GisCreateReprojectedShape( poly, Layer.CS, Layer.Viewer.Ref.CS ) as DRAROVEL_ShapePolygon;
                // Frees the temporary polygon built above; the layer's own polygon is never freed
                // here.
                if ( ( Layer.Transform != null ) || ( ownCopy ) ) {
                    object obj = poly;
                    FreeObject( ref obj );
                }
            }
            transparentColor = Layer.internalTransparentColor;
            AffineRotation = Layer.baseRotation;
            InternalRotation = Layer.internalRotation;
        }

        /// <summary>
        /// Snaps the owner's SourceExtent outward to block boundaries measured from the layer
        /// extent's lower-left corner. The max sides are extended by half a block or snapped to the
        /// layer edge.
        /// </summary>
        internal static void AlignSourceExtent( ref ExtentFrame _frame ) {
            double start;
            int cells, rest, blocks;
            double blockW, blockH;
            double cellW = ( _frame.Owner.Layer.FExtent.XMax - _frame.Owner.Layer.FExtent.XMin ) / _frame.Owner.Layer.BitWidth;
            double cellH = ( _frame.Owner.Layer.FExtent.YMax - _frame.Owner.Layer.FExtent.YMin ) / _frame.Owner.Layer.BitHeight;
            blockW = cellW * _frame.Owner.BlockWidth;
            blockH = cellH * _frame.Owner.BlockHeight;
            // Example with cellW 1, BlockWidth 10 and layer XMin 0: XMin 37 gives block 3, start
            // 30, rest 7, which is at least (10+1)/2 = 5, so XMin becomes 30. XMin 32 has rest 2
            // and becomes 20; XMin 5 is within the first block and becomes 0.
            if ( _frame.Owner.SourceExtent.XMin > _frame.lextent.XMin ) {
                cells = (int)TruncS( ( _frame.Owner.SourceExtent.XMin - _frame.lextent.XMin ) / cellW );
                if ( cells > 0 ) {
                    blocks = (int)TruncS( ( _frame.Owner.SourceExtent.XMin - _frame.lextent.XMin ) / blockW );
                    if ( blocks == 0 ) _frame.Owner.SourceExtent.XMin = _frame.lextent.XMin;
                    else {
                        start = _frame.lextent.XMin + blocks * blockW;
                        rest = (int)TruncS( ( _frame.Owner.SourceExtent.XMin - start ) / cellW );
                        if ( rest >= ( _frame.Owner.BlockWidth + 1 ) / 2 ) _frame.Owner.SourceExtent.XMin = start;
                        else _frame.Owner.SourceExtent.XMin = start - blockW;
                    }
                }
            }
            // Here blocks counts cells, not blocks, up to the layer edge. With 5 or more cells
            // left (BlockWidth 10) XMax grows by 5 cells; otherwise it snaps to the layer edge.
            // The integer division happens before multiplying by cellW.
            if ( _frame.lextent.XMax > _frame.Owner.SourceExtent.XMax ) {
                blocks = (int)TruncS( ( _frame.lextent.XMax - _frame.Owner.SourceExtent.XMax ) / cellW );
                if ( blocks >= ( _frame.Owner.BlockWidth + 1 ) / 2 ) _frame.Owner.SourceExtent.XMax = _frame.Owner.SourceExtent.XMax + ( ( _frame.Owner.BlockWidth + 1 ) / 2 * cellW );
                else _frame.Owner.SourceExtent.XMax = _frame.lextent.XMax;
            }
            // Same snapping for the Y minimum, using cell and block heights.
            if ( _frame.Owner.SourceExtent.YMin > _frame.lextent.YMin ) {
                cells = (int)TruncS( ( _frame.Owner.SourceExtent.YMin - _frame.lextent.YMin ) / cellH );
                if ( cells > 0 ) {
                    blocks = (int)TruncS( ( _frame.Owner.SourceExtent.YMin - _frame.lextent.YMin ) / blockH );
                    if ( blocks == 0 ) _frame.Owner.SourceExtent.YMin = _frame.lextent.YMin;
                    else {
                        start = _frame.lextent.YMin + blocks * blockH;
                        rest = (int)TruncS( ( _frame.Owner.SourceExtent.YMin - start ) / cellH );
                        if ( rest >= ( _frame.Owner.BlockHeight + 1 ) / 2 ) _frame.Owner.SourceExtent.YMin = start;
                        else _frame.Owner.SourceExtent.YMin = start - blockH;
                    }
                }
            }
            // Same rule for the Y maximum, growing by (BlockHeight+1)/2 cells or snapping to the
            // layer edge.
            if ( _frame.lextent.YMax > _frame.Owner.SourceExtent.YMax ) {
                blocks = (int)TruncS( ( _frame.lextent.YMax - _frame.Owner.SourceExtent.YMax ) / cellH );
                if ( blocks >= ( _frame.Owner.BlockHeight + 1 ) / 2 ) _frame.Owner.SourceExtent.YMax = _frame.Owner.SourceExtent.YMax + ( ( _frame.Owner.BlockHeight + 1 ) / 2 * cellH );
                else _frame.Owner.SourceExtent.YMax = _frame.lextent.YMax;
            }
        }

        /// <summary>
        /// Converts the current source extent to viewer coordinates and, for each side that falls
        /// short of the requested view, grows the source in proportion. Returns false after any
        /// growth so the caller converts again.
        /// </summary>
        internal static Boolean ExpandSourceExtent( ref ExtentFrame _frame ) {
            DRAROVEL_Extent ext;
            double dxMin, dxMax, viewW, srcW, dyMin, dyMax, viewH, srcH, cellW, cellH;
            int margin;
            Boolean res = true;
            ext = _frame.Owner.ToViewerExtent( _frame.Owner.SourceExtent );
            viewW = _frame._inImageExtent.XMax - _frame._inImageExtent.XMin;
            srcW = _frame.Owner.SourceExtent.XMax - _frame.Owner.SourceExtent.XMin;
            viewH = _frame._inImageExtent.YMax - _frame._inImageExtent.YMin;
            srcH = _frame.Owner.SourceExtent.YMax - _frame.Owner.SourceExtent.YMin;
            if ( ext.XMin > _frame._inImageExtent.XMin ) dxMin = ext.XMin - _frame._inImageExtent.XMin;
            else dxMin = 0;
            if ( ext.XMax < _frame._inImageExtent.XMax ) dxMax = _frame._inImageExtent.XMax - ext.XMax;
            else dxMax = 0;
            // Example: view width 100, source width 50, left side 10 short and right side covered:
            // XMin moves left by 50*10/100 = 5 units.
            if ( dxMin != 0 ) {
                res = false;
                _frame.Owner.SourceExtent.XMin = _frame.Owner.SourceExtent.XMin - ( srcW * dxMin / ( viewW - dxMax ) );
            }
            if ( dxMax != 0 ) {
                res = false;
                _frame.Owner.SourceExtent.XMax = _frame.Owner.SourceExtent.XMax + ( srcW * dxMax / ( viewW - dxMin ) );
            }
            if ( ext.YMin > _frame._inImageExtent.YMin ) dyMin = ext.YMin - _frame._inImageExtent.YMin;
            else dyMin = 0;
            if ( ext.YMax < _frame._inImageExtent.YMax ) dyMax = _frame._inImageExtent.YMax - ext.YMax;
            else dyMax = 0;
            if ( dyMin != 0 ) {
                res = false;
                _frame.Owner.SourceExtent.YMin = _frame.Owner.SourceExtent.YMin - ( srcH * dyMin / ( viewH - dyMax ) );
            }
            if ( dyMax != 0 ) {
                res = false;
                _frame.Owner.SourceExtent.YMax = _frame.Owner.SourceExtent.YMax + ( srcH * dyMax / ( viewH - dyMin ) );
            }
            // Once every side covers the view, a 100 base-cell margin is added on all sides before
            // returning true.
            if ( res ) {
                cellW = ( _frame.Owner.Layer.FExtent.XMax - _frame.Owner.Layer.FExtent.XMin ) / _frame.Owner.Layer.baseCellWidth;
                cellH = ( _frame.Owner.Layer.FExtent.YMax - _frame.Owner.Layer.FExtent.YMin ) / _frame.Owner.Layer.baseCellHeight;
                margin = 100;
                _frame.Owner.SourceExtent.XMax = _frame.Owner.SourceExtent.XMax + ( margin * cellW );
                _frame.Owner.SourceExtent.XMin = _frame.Owner.SourceExtent.XMin - ( margin * cellW );
                _frame.Owner.SourceExtent.YMax = _frame.Owner.SourceExtent.YMax + ( margin * cellH );
                _frame.Owner.SourceExtent.YMin = _frame.Owner.SourceExtent.YMin - ( margin * cellH );
            }
            return res;
        }

        /// <summary>
        /// Layer point to output CS: the active transform first, then layer CS to WGS and WGS to
        /// outCS. An exception in either conversion is caught, and the X and Y held in pt3 at that
        /// moment are returned.
        /// </summary>
        internal DRAROVEL_Point TransformToOutput( DRAROVEL_Point _ptg ) {
            DRAROVEL_Point3D pt3;
            pt3.X = _ptg.X;
            pt3.Y = _ptg.Y;
            pt3.Z = 0;
            pt3.M = 0;
            if ( ( Layer.Transform != null ) && ( Layer.Transform.Active ) ) {
                Layer.Transform.Transform3D_Ref( ref pt3 );
            }
            try {
                Layer.CS.ToWGS3D_Ref( ref pt3 );
                Layer.outCS.FromWGS3D_Ref( ref pt3 );
            }
            catch ( Exception ) {
            }
            DRAROVEL_Point res;
            res.X = pt3.X;
            res.Y = pt3.Y;
            return res;
        }

        /// <summary>
        /// Reverse of TransformToOutput: outCS to WGS, WGS to layer CS, then the inverse transform.
        /// There is no exception handling here, so conversion errors reach the caller.
        /// </summary>
        internal DRAROVEL_Point TransformFromOutput( DRAROVEL_Point _ptg ) {
            DRAROVEL_Point3D pt3;
            pt3.X = _ptg.X;
            pt3.Y = _ptg.Y;
            pt3.Z = 0;
            pt3.M = 0;
            Layer.outCS.ToWGS3D_Ref( ref pt3 );
            Layer.CS.FromWGS3D_Ref( ref pt3 );
            if ( ( Layer.Transform != null ) && ( Layer.Transform.Active ) ) {
                Layer.Transform.Untransform3D_Ref( ref pt3 );
            }
            DRAROVEL_Point res;
            res.X = pt3.X;
            res.Y = pt3.Y;
            return res;
        }
    }
}
