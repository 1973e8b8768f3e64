/*
 * Serves a pixel layer from a tiled file pixel store held in FStore. setUp opens the store and
 * derives the bitmap size, cell size, grid flags and Z range from it. getBitmapData and
 * getGridData scope the store to the requested extent, walk its cells, and set the layer extent to
 * each cell before calling the base implementation. The line readers then serve pixels from the
 * current cell's bitmap, from its scaled copy, or from its float grid arGrid. With antialiasing,
 * scaled copies are cached per cell in scaledBmpList, and setFileScale builds or reuses the entry
 * for cellNr. Writing runs through Build and then ImportLayer, which fills 512-pixel tiles level
 * by level through LockPixels, importTile and UnlockPixels, between InitializeWrite and
 * FinalizeWrite.
 */
using System;
using System.IO;
using System.Linq;

using LorlaRel;
using LorlaRel.RTL;
using LorlaRel.RENNORIX;
using System.Drawing;
using static LorlaRel.RTL.__Global;
using static LorlaRel.RENNORIX.__Global;

namespace LorlaRel.RENNORIX
{
    /// <summary>
    ///   Layer built over a pixel store.
    ///   Abstract storage for all supported pixel stores.
    /// </summary>
    public class DRAROVEL_LayerPixelStoreAbstract : DRAROVEL_LayerPixelSqlAbstract
    {
        /// <summary>
        /// Scaled pixels of the current cell, read by getLinePixels and getScaledLine when extZoom
        /// is not 1; it refers to the same array as scaledBmpList[cellNr] once setFileScale or
        /// getBitmapData has picked that entry.
        /// </summary>
        internal Int32[] scaledBitmap;
        /// <summary>
        /// Unscaled pixels of the store's current cell, row-major with the cell bitmap's width;
        /// setFileScale resizes it to width*height and fills it through LockPixels.
        /// </summary>
        internal Int32[] currentBitmap;
        /// <summary>
        /// Per-cell cache of scaled bitmaps, indexed by cellNr = nNC*row + column of the cell
        /// within the full extent; a null entry means that cell has not been scaled yet.
        /// </summary>
        internal Int32[][] scaledBmpList;
        /// <summary>
        /// Index of the cell being drawn within scaledBmpList, clamped in getBitmapData to
        /// 0..scaledBmpCount-1.
        /// </summary>
        internal Int32 cellNr;
        /// <summary>
        /// Widths of the cached scaled bitmaps, kept parallel to scaledBmpList and resized with it.
        /// </summary>
        internal Int32[] scaledBmpEXWidthArray;
        /// <summary>
        /// Heights of the cached scaled bitmaps, parallel to scaledBmpList.
        /// </summary>
        internal Int32[] scaledBmpEXHeightArray;
        /// <summary>
        /// Length of scaledBmpList, or -1 after setUp, Dormant or doDestroy, so the next
        /// antialiased getBitmapData reallocates the cache.
        /// </summary>
        internal Int32 scaledBmpCount;
        internal Int32 reserved;

        /// <summary>
        ///  Underlying pixel store.
        /// </summary>
        protected internal DRAROVEL_FilePixelStoreAbstract FStore;

        /// <summary>
        ///  Grid of the current cell.
        /// </summary>
        protected internal float[][] arGrid;

        #region META

        /// <summary>
        /// Meta information: interface to reflect the object metastructure
        /// </summary>
        public class MetaClass : DRAROVEL_LayerPixelSqlAbstract.MetaClass
        {
            /// <summary>
            /// Constructor.
            /// </summary>
            protected internal MetaClass()
            { }

            /// <summary>
            /// Creates the shared Instance once, so every GetMetaClass call returns the same
            /// object.
            /// </summary>
            static MetaClass()
            {
                Instance = new DRAROVEL_LayerPixelStoreAbstract.MetaClass();
            }

            /// <inheritdoc/>>
            public override Type ActualType()
            {
                return typeof(DRAROVEL_LayerPixelStoreAbstract);
            }

            /// <inheritdoc/>>
            public override Object @new()
            {
                return new DRAROVEL_LayerPixelStoreAbstract();
            }

            /// <summary>
            /// Shared instance
            /// </summary>
            public static readonly MetaClass
                   Instance;
        }

        /// <summary>
        /// Return an object of DRAROVEL_LayerPixelStoreAbstract.MetaClass type.
        /// </summary>
        public override DRAROVEL_Layer.MetaClass GetMetaClass()
        {
          return DRAROVEL_LayerPixelStoreAbstract.MetaClass.Instance;
        } // GetMetaClass
        #endregion

        /// <summary>
        /// State carried from ImportLayer into importTile for each tile: the target layer, tile
        /// extent, pyramid level, tile offsets and source layer.
        /// </summary>
        internal struct LPD
        {
            public DRAROVEL_LayerPixelStoreAbstract pk;
            public DRAROVEL_Extent ext;
            public int level;
            /// <summary>
            /// row and cell are pixel offsets that grow by 512 for each tile, not tile counts;
            /// importTile passes them to LockPixels as the tile row and column.
            /// </summary>
            public int row;
            public int cell;
            public DRAROVEL_LayerPixel _layer;
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        public DRAROVEL_LayerPixelStoreAbstract(
           ) : base()
        {
            // set what this layer could do
            FSubType |= (int)DRAROVEL_LayerSubType.Basemap;
            // Marks the layer as tiled, in addition to adding the Basemap subtype bit.
            FIsTiled = true;
        }

        /// <inheritdoc/>>
        public override void Build(
                                   String _path,
                                   Boolean _grid,
                                   DRAROVEL_CSCoordinateSystem _cs,
                                   DRAROVEL_Extent _ext,
                                   Int32 _width,
                                   Int32 _height,
                                   DRAROVEL_LayerPixelSubFormat _subformat
                                  )
        {

            // An empty path keeps the layer's current Path.
            if ( !IsStringEmpty( _path ) )
                Path = _path;

            // A grid build sets both grid flags, so the grid branches of getLine, getNativeLine
            // and getBitmapData are taken.
            FIsGridImage = _grid;
            FIsNativeGridImage = _grid;

            // Only non-grid ARGB builds replace NoDataColor; grid builds keep theirs.
            if ( (_subformat.PixelFormat == DRAROVEL_PixelFormat.ARGB) &&
                 !( _grid ) )
                NoDataColor = DRAROVEL_Color.Maroon;

            // The work buffer matches the 512x512 tiles ImportLayer writes: grids get a fresh
            // oGrid, and images allocate oBitmap only when none exists yet.
            if ( FIsGridImage ) // if grid force grid
                oGrid = __Global.InitializeGrid(512, 512);
            else
            {
                if (oBitmap == null)
                    Array.Resize(ref oBitmap, 512 * 512);
            }

            DRAROVEL_FilePixelStoreAbstract _store;
            Int32 _width_ = _width;
            Int32 _height_ = _height;

            // A zero width is derived from the height and the extent's aspect, e.g. an extent 2000
            // by 1000 map units with height 500 gives width 1000; a zero-height extent skips this
            // and leaves 0.
            if ((_width_ == 0) && (Abs(_ext.YMax - _ext.YMin) != 0))
                _width_ = (Int32)RoundS(Abs(_ext.XMax - _ext.XMin) * _height_ / Abs(_ext.YMax - _ext.YMin));
            // Runs after the width step, so a width derived above feeds this formula; if both
            // sizes are 0, both stay 0.
            if ((_height_ == 0) && (Abs(_ext.XMax - _ext.XMin) != 0))
                _height_ = (Int32)RoundS(Abs(_ext.YMax - _ext.YMin) * _width_ / Abs(_ext.XMax - _ext.XMin));

            FCS            = _cs;
            FExtent        = _ext;
            FProjectedExtent = _ext;
            FBitWidth      = _width_;
            FBitHeight     = _height_;
            FCellWidth     = _width_ ;
            FCellHeight    = _height_ ;
            baseCellWidth  = _width_ ;
            baseCellHeight = _height_ ;
            // Map units per pixel on each axis, e.g. an extent 1000 by 500 over 1000 by 500 pixels
            // gives (1, 1).
            FPixelSize     = __Global.GisPoint(
                               (FExtent.XMax-FExtent.XMin)/FBitWidth ,
                               (FExtent.YMax-FExtent.YMin)/FBitHeight
                              );

            // Forces square pixels: the pixel size of the longer side wins and the other side's
            // extent is recalculated. Example: 1000 by 400 pixels over X 0..1000 and Y 0..500
            // gives X 1 and Y 1.25, so Y becomes 1 and YMin becomes 500 - 400 = 100. Equal sizes
            // take the else branch.
            if ( _width_ > _height_ ) {
                FPixelSize.Y = FPixelSize.X ;
                FExtent.YMin = FExtent.YMax - _height_*FPixelSize.Y ;
            }
            else {
                FPixelSize.X = FPixelSize.Y ;
                FExtent.XMax = FExtent.XMin + _width_ *FPixelSize.X ;
            }

            FProjectedExtent = FExtent ;
            FSubFormat = _subformat ;

            // FStore must already be assigned, because its runtime type is read here; an instance
            // of that type is created through the constructor that takes these arguments and is
            // released in the finally block below.
            _store = Activator.CreateInstance( 
                       FStore.GetType(),
                       Path,
                       FProjectedExtent, // for .pro
                       CellWidth,
                       CellHeight,
                       FSubFormat,
                       96,
                       CS
                     ) as DRAROVEL_FilePixelStoreAbstract ;
            try
            {
                // FStore receives the layer path and name, and a relative path from the viewer's
                // project when one is loaded, before it is opened and given the subformat.
                FStore.Path = Path;
                FStore.Name = Name;
                if (Viewer != null)
                    if (Viewer.Ref.ProjectFile != null)
                        FStore.RelativePath = Viewer.Ref.ProjectName;
                FStore.Open();
                FStore.UpdateSubFormat(FSubFormat);
            }
            finally
            {
                object obj = _store;
                FreeObject(ref obj);
                _store = (DRAROVEL_FilePixelStoreAbstract)obj;
            }
        }

        /// <summary>
        /// Zoom is changed internally, in this function reallocation of scaled bitmap buffer
        /// which would suits zoom factor passed to routine
        /// </summary>
        /// <param name="_dwidth">
        /// destination width
        /// </param>
        /// <param name="_swidth">
        /// source width
        /// </param>
        protected internal   override double setFileScale( double _dwidth,
                                                   double _swidth )
        {
            double scale_x = 1.0;
            int i_newScaledWidth;
            int i_newScaledHeight;
            double zoom;
            int sz;

            // Only antialiased non-grid layers use scaled bitmaps; every other layer takes the
            // else branch, loads unscaled pixels and returns zoom 1.
            if ( FAntialias && !FIsGridImage ) {
                // A difference under half a pixel counts as no scaling; otherwise scale = (dest +
                // 0.5) / source, e.g. 383.5 over 512 gives 384/512 = 0.75.
                if ( System.Math.Abs( _dwidth - _swidth ) < 0.5 )
                    scale_x = 1;
                else
                    scale_x = ( _dwidth + 0.5 ) / _swidth;

                // At scale 1 the cell pixels are copied into currentBitmap and the cache is left
                // untouched; enlargement is capped at 2.
                if ( scale_x == 1 ) {
                    zoom = 1.0;
                    sz = FStore.CurrentCell().Bitmap.Width * FStore.CurrentCell().Bitmap.Height;
                    Array.Resize<Int32 >( ref currentBitmap, sz );
                    FStore.CurrentCell().Bitmap.LockPixels( ref currentBitmap );
                    return zoom;
                }
                else
                    if ( scale_x > 2 )
                        scale_x = 2;

                // The scaled size is the cell size times the scale, at least 1 pixel, e.g. a
                // 512-pixel cell at 0.75 gives 384 by 384.
                i_newScaledWidth = (Int32)RoundS( FStore.CurrentCell().Bitmap.Width * scale_x );
                if ( i_newScaledWidth < 1 )
                    i_newScaledWidth = 1;
                i_newScaledHeight = (Int32)RoundS( FStore.CurrentCell().Bitmap.Height * scale_x );
                if ( i_newScaledHeight < 1 )
                    i_newScaledHeight = 1;

                
                zoom = scale_x;
                // A 1x1 result records the size and returns without building or caching a bitmap.
                if ( ( i_newScaledWidth == 1 ) && ( i_newScaledHeight == 1 ) ) {
                    scaledWidth = 1 ;
                    scaledHeight = 1 ;
                    return zoom;
                }

                // The cached entry for cellNr, if any, becomes scaledBitmap along with its size;
                // with no cache at all nothing is built and only the zoom is returned.
                if ( scaledBmpList != null ) {
                    if ( scaledBmpList[cellNr] != null ) {
                        scaledBitmap = scaledBmpList[cellNr];
                        scaledWidth = scaledBmpEXWidthArray[cellNr];
                        scaledHeight = scaledBmpEXHeightArray[cellNr];
                    }
                }
                else
                  return zoom;

                // A size change rebuilds the entry: the old array is emptied, an array of w*h is
                // allocated, its size is recorded, and the cell's pixels are scaled into it.
                // Because scaledBitmap refers to the same array as the cache slot, ScaleBitmap
                // writes straight into the cache.
                if ( i_newScaledWidth != scaledWidth ||
                     i_newScaledHeight != scaledHeight ) {

                    scaledWidth = i_newScaledWidth ;
                    scaledHeight = i_newScaledHeight ;

                    if ( scaledBitmap != null )
                        Array.Resize<Int32 >( ref scaledBmpList[cellNr], 0 );

                    sz = i_newScaledWidth * i_newScaledHeight;
                    Array.Resize<Int32 >( ref scaledBmpList[cellNr],
                                          sz
                                        ) ;

                    scaledBitmap = scaledBmpList[cellNr];
                    scaledBmpEXWidthArray[cellNr]  = i_newScaledWidth;
                    scaledBmpEXHeightArray[cellNr] = i_newScaledHeight;

                    scaledWidth = i_newScaledWidth ;
                    scaledHeight = i_newScaledHeight ;

                    sz = FStore.CurrentCell().Bitmap.Width *
                         FStore.CurrentCell().Bitmap.Height;
                    Array.Resize<Int32 >( ref currentBitmap, sz );
                    FStore.CurrentCell().Bitmap.LockPixels( ref currentBitmap ) ;
                    DRAROVEL_Bitmap.ScaleBitmap(
                      currentBitmap,
                      FStore.CurrentCell().Bitmap.Width,
                      FStore.CurrentCell().Bitmap.Height,
                      scaledBitmap,
                      i_newScaledWidth,
                      i_newScaledHeight,
                      DRAROVEL_ScalingFilter.Linear
                    );
                }
                else {
                    // Same size as the cached entry, so it is reused without rescaling.
                    scaledBitmap = scaledBmpList[cellNr];
                }
            }
            else {
                // Grid layers and non-antialiased layers read the unscaled cell pixels through
                // currentBitmap.
                zoom = 1.0;
                sz = FStore.CurrentCell().Bitmap.Width *
                     FStore.CurrentCell().Bitmap.Height;
                Array.Resize<Int32 >( ref currentBitmap, sz );
                FStore.CurrentCell().Bitmap.LockPixels( ref currentBitmap );
            }

            return zoom;
        }

        /// <inheritdoc/>>
        protected internal   override int getLinePixels( Int32[] _buffer,
           Int32 _offset,
           Int32 _linenr,
           Int32 _pixStart,
           Int32 _pixCount )
        {
            Int32 idx, bytes_buffer_len, pos, i ;
            Int32 w = _pixCount, j1, i1, i2, RcX1, RcX2;
            Int32 pixCount = _pixCount ;

            i1 = _linenr ;
            i2 = _pixStart ;
            // Unscaled read: rows past the cell bitmap are clamped to its last row, and _pixCount
            // values are copied from row i1 starting at column _pixStart, but only when that start
            // index lies inside currentBitmap. The requested count is returned whether or not
            // anything was copied.
            if ( extZoom == 1 ) {
                bytes_buffer_len = currentBitmap?.Length ?? 0 ;

                if ( i1 >= FStore.CurrentCell().Bitmap.Height )
                    i1 = FStore.CurrentCell().Bitmap.Height - 1;
                idx = i1 * FStore.CurrentCell().Bitmap.Width + i2;
                if ( idx < bytes_buffer_len ) {
                    j1 = w - 1;
                    for ( i = 0 ; i <= j1 ; i++ )
                        _buffer[_offset + i] = currentBitmap[idx + i];
                }

                Int32 RESULT = pixCount;
                return RESULT;
            }
            else {
                // Scaled read: rows past scaledHeight are clamped to the last scaled row.
                if ( i1 >= scaledHeight )
                    i1 = scaledHeight - 1;

                RcX1 = scaledWidth;
                RcX2 = i2 + pixCount ;

                // A span running past the scaled row is shifted left to keep its length when it
                // starts after 0, or shortened otherwise. With scaledWidth 384, start 300 and
                // count 100, the start becomes 284; a count above 384 becomes start 0 and count
                // 384.
                if ( RcX2 > RcX1 ) {
                    if ( i2 > 0 ) {
                        i2 = RcX1 - pixCount ;
                        if ( i2 < 0 ) {
                            i2 = 0;
                            pixCount = RcX1;
                        }
                    }
                    else
                        pixCount = RcX1 - i2 ;
                }

                // Nothing fits in the row, so nothing is copied and 0 is returned.
                if ( pixCount <= 0 ) {
                    Int32 RESULT = 0;
                    return RESULT;
                }

                pos = _offset ;

                if ( ( i2 + pixCount ) > scaledWidth ) {
                    i2 = scaledWidth - pixCount ;
                    if ( i2 < 0 ) {
                        i2 = 0;
                        pixCount = scaledWidth;
                    }
                }

                // Row-major index into the scaled bitmap; the return value is the count after
                // clamping, which can be smaller than _pixCount.
                idx = i1 * scaledWidth + i2 ;

                j1 = pixCount - 1 ;
                for ( i = 0 ; i <= j1 ; i++ )
                    _buffer[_offset + i] = scaledBitmap[idx + i];

                Int32 RESULT2 = pixCount;
                return RESULT2;
            }
        }

        /// <inheritdoc/>>
        protected internal   override int getLine( Byte[] _buffer,
           Int32 _offset,
           Int32 _linenr,
           Int32 _start,
           Int32 _bytes )
        {
            Int32 posOut, xStart, len, i, j, bpx, bufferLen, pos;
            // Offsets and lengths are in bytes of 3-byte pixels, e.g. _start 30 and _bytes 300
            // read 100 pixels starting at pixel 10.
            Int32 pixCount = _bytes / 3;

            i = _linenr;
            DRAROVEL_Color d;
            Int32 bytes = _bytes;

            xStart = _start / 3;

            posOut = 0 ;
            // Grid path: each float becomes a colour from GetColorRamp, or colorNoData for
            // FNoDataValue, written as B, G, R; a no-data value also sets makeTransparent.
            if ( ( IsGridImage ) || ( IsNativeGridImage ) ) {
                try {
                    int x = xStart + pixCount;
                    float[] p = arGrid[0];
                    // The pixel count is shortened to the length of the first grid row when the
                    // span would run past it.
                    if ( x > ( p?.Length ?? 0 ) ) {
                        float[] p1 = arGrid[0];
                        pixCount = ( p1?.Length ?? 0 ) - xStart;
                    }
                    // A line beyond the grid yields 0 bytes.
                    if ( _linenr >= (arGrid?.Length ?? 0) ) {
                        bytes = 0;
                        return bytes;
                    }

                    // The loop writes every pixel but the last, which is coloured after the loop
                    // at position 3*(pixCount-1).
                    len = xStart + pixCount - 2;
                    for ( bpx = xStart ; bpx <= len ; bpx++ ) {
                        if ( arGrid[i][bpx] == FNoDataValue ) {
                            d = colorNoData;
                            _buffer[_offset + posOut] = (Byte)( d.B );
                            _buffer[_offset + posOut + 1] = (Byte)( d.G );
                            _buffer[_offset + posOut + 2] = (Byte)( d.R );
                            makeTransparent = true;
                        }
                        else {
                            d = GetColorRamp( arGrid[i][bpx] );
                            _buffer[_offset + posOut] = (Byte)( d.B );
                            _buffer[_offset + posOut + 1] = (Byte)( d.G );
                            _buffer[_offset + posOut + 2] = (Byte)( d.R );
                        }
                        posOut = posOut + 3;
                    }

                    if ( arGrid[i][xStart + pixCount - 1] == FNoDataValue ) {
                        makeTransparent = true;
                        d = colorNoData;
                    }
                    else
                        d = GetColorRamp( arGrid[i][xStart + pixCount - 1] );

                    // Stores the running shadow value and delta for row i in gridCol, so gridCol
                    // must already have a row for every line read, as checkGridCol allocates it.
                    gridCol[i][0] = (float)prevShadowValue ;
                    gridCol[i][1] = (float)prevShadowDelta ;

                    _buffer[_offset + posOut ] = (Byte)( d.B );
                    _buffer[_offset + posOut + 1] = (Byte)( d.G );
                    _buffer[_offset + posOut + 2] = (Byte)( d.R );
                }

                catch ( Exception )
                {
                    // Any failure while reading the grid is rethrown as a file-read EGIS_Exception
                    // naming the layer path.
                    throw new EGIS_Exception( _rsrc( __Global.GIS_RS_ERR_FILEREAD ),
                                          GetSafeSQLPath( Path ), 0 );
                }
            }
            else
            {
                // Image path: each Int32 contributes its low three bytes, lowest first, so
                // 0x00RRGGBB is written as B, G, R.
                bpx = 0;

                bufferLen = currentBitmap?.Length ?? 0;

                // Rows past the cell bitmap are clamped to its last row.
                if ( i >= FStore.CurrentCell().Bitmap.Height )
                    i = FStore.CurrentCell().Bitmap.Height - 1;

                pos = i * FStore.CurrentCell().Bitmap.Width + xStart;
                if ( pos < bufferLen ) {
                    len = pixCount - 1;

                    for ( j = 0 ; j <= len ; j++ ) {
                        _buffer[_offset + bpx] = (Byte)( currentBitmap[pos] & 0xff );
                        _buffer[_offset + bpx + 1] = (Byte)( ( currentBitmap[pos] >> 8 ) & 0xFF );
                        _buffer[_offset + bpx + 2] = (Byte)( ( currentBitmap[pos] >> 16 ) & 0xFF );
                        bpx = bpx + 3;
                        pos = pos + 1;
                        // Copying stops at the end of currentBitmap; _bytes is returned even when
                        // fewer bytes were written.
                        if ( pos >= bufferLen ) {
                            pos = 0;
                            break;
                        }
                    } // for
                }
                bytes = _bytes;
            }

            return bytes;
        }
        
        /// <summary>
        /// Read a line of data from a imagepyramid file.
        /// </summary>
        /// <param name="_buffer">
        /// buffer to store data
        /// </param>
        /// <param name="_offset">
        /// offset where to store data
        /// </param>
        /// <param name="_linenr">
        /// line number to read
        /// </param>
        /// <param name="_start">
        /// start byte
        /// </param>
        /// <param name="_bytes">
        /// number of bytes to read
        /// </param>
        /// <returns>
        /// number of bytes read
        /// </returns>
        protected internal int getScaledLine ( Byte[] _buffer,
                                               Int32        _offset,
                                               Int32        _linenr,
                                               Int32        _start,
                                               Int32        _bytes
                                             )
        {
          Int32 posOut, xStart, len, i, j, bpx, width;
          Int32 pixC;

          // At zoom 1 the unscaled reader does the work.
          if ( extZoom == 1.0  ) {
            len = getLine(
                _buffer,
                _offset,
                _linenr,
                _start,
                _bytes
              ) ;
            return len;
          }

          i    = _linenr;
          // pixC stays in bytes and width is the scaled row length in bytes; the span is shifted
          // or shortened against it in the same way as in getLinePixels.
          pixC = _bytes;
          xStart = _start / 3;

          if ( i >=  scaledHeight   )
            i =  scaledHeight - 1;
          width = scaledWidth  * 3;

          if ( ( xStart + pixC ) >  width ) {
            if ( xStart > 0 ) {
              xStart = width - pixC;
              if ( xStart < 0 ) {
                xStart = 0;
                pixC = width;
              }
            }
            else
              pixC = width - xStart;
          }

          // len is the pixel count; a second fit keeps xStart + len within scaledWidth pixels.
          len = pixC / 3 ;
          if ( pixC <= 0 ) {
            Int32 RESULT = 0;
            return RESULT;
          }

          posOut = _offset ;

          if ( ( xStart + len ) >  scaledWidth  ) {
            xStart = scaledWidth - len ;
            if ( xStart < 0 ) {
              xStart = 0;
              len = scaledWidth ;
            }
          }

          // Row-major pixel index; each scaled pixel is decoded with FromARGB and written as B, G,
          // R from _offset on, and the byte count pixC is returned.
          bpx = i *  scaledWidth  + xStart ;
          DRAROVEL_Color RGB;

          for ( j = 1 ; j <= len ; j++ ) {
            @RGB = DRAROVEL_Color.FromARGB( (UInt32)( scaledBitmap[bpx] ) );
            _buffer[posOut] = (Byte)@RGB.B;
            posOut = posOut + 1;
            _buffer[posOut] = (Byte)@RGB.G;
            posOut = posOut + 1;
            _buffer[posOut] = (Byte)@RGB.R;
            posOut = posOut + 1;

            bpx = bpx + 1;
          }
          Int32 nRESULT = pixC;
          return nRESULT;
        }

        /// <summary>
        /// Destroy all scaled bitmaps
        /// </summary>
        protected internal   void freeScaledBmpList(
               )
        {
          Int32 k;
          Int32[] lptrScaledBitmap;
          // Sets every cached entry to null but keeps the list itself; doDestroy clears the list
          // afterwards.
          if ( scaledBmpList != null )
            for ( k = 1 ; k <= ( scaledBmpList?.Length ?? 0 ) ; k++ ) {
              lptrScaledBitmap = scaledBmpList[k -1 ];
              if ( lptrScaledBitmap != null ) {
                lptrScaledBitmap = null ;
                scaledBmpList[k -1 ] = null ;
              }
            }
        }

        /// <inheritdoc/>>
        protected internal   override Boolean getNativeValue( Point _pt,
                                                    Double[] _ar
                                                   )
        {
          Boolean result = true;
          // Reads from the current cell's grid, so the point must lie inside arGrid; the result is
          // always true.
          _ar[0] = (Double)( arGrid[_pt.Y][_pt.X] );
          return result;
        }

        /// <inheritdoc/>>
        protected internal   override Int32 getNativeLine( Single[] _buffer,
                                        Int32  _linenr,
                                        Int32  _startIdx,
                                        Int32  _count )
        {
          Int32 bytesRead;
          Int32 bpx;

          // Native grids copy _count floats of row _linenr from column _startIdx in arGrid; a
          // negative line or one past FBitHeight returns 0, and indexes outside the grid surface
          // as a file-read EGIS_Exception. Other layers use the base reader.
          if ( IsNativeGridImage ) {
            bytesRead = 0;

            try {
              if ( ( _linenr < 0 ) || ( _linenr > FBitHeight ) ) {
                return bytesRead;
              }

              bytesRead = _count;

              for ( bpx = 0 ; bpx <= ( _count - 1 ) ; ++bpx ) {
                _buffer[bpx] = arGrid[_linenr][bpx + _startIdx];
              } // until endcount

            }

            catch ( Exception )
            {
              throw new EGIS_Exception(_rsrc(__Global.GIS_RS_ERR_FILEREAD),
                                       GetSafeSQLPath(Path),
                                       0);
            }
          }
          else
            bytesRead = base.getNativeLine( _buffer,
                                  _linenr,
                                  _startIdx,
                                  _count
                             );

          return bytesRead;
        }

        /// <summary>
        /// ComputeRange minZ and maxZ
        /// </summary>
        /// <param name="_zoom">
        /// if -1 full image is taken into account;
        /// if >0 only the visible resolution level
        /// is taken into account
        /// </param>
        protected internal   override void prepareMinMaxZ( Double _zoom = -1.0 )
        {
          Int32 i, j, ly, lx ;
          Double scale ;

          // The range starts inverted at about ±3.4e38, so the first valid value replaces both
          // bounds.
          FMaxZ = -3.4e+38f ;
          FMinZ = 3.4e+38f ;

          // The scope zoom puts 1024 pixels across the shorter side of the extent, e.g. a 2000 by
          // 1000 extent gives 1024/1000 = 1.024 pixels per map unit.
          if ( ( Extent.XMax - Extent.XMin ) <
               ( Extent.YMax - Extent.YMin ) )
            scale = 1024 / ( Extent.XMax - Extent.XMin ) ;
          else
            scale = 1024 / ( Extent.YMax - Extent.YMin ) ;

          FStore.SetScope( Extent, scale ) ;
          FStore.MoveFirst();
          while ( ! FStore.Eof() ) {
            // RGB layers read as grid with band 0 take their range per cell from
            // prepareMinMaxZGray at zoom 1 instead of scanning a float grid.
            if ( ( rgbAsGrid ) && ( FGridBand == 0 ) ) {
              extZoom = 1.0 ;
              prepareMinMaxZGray();
              FStore.MoveNext();
              continue;
            }

            checkGridCol() ;

            // Every value of each cell grid except NoDataValue widens the range; each cell grid is
            // expected to have at least one row.
            arGrid = FStore.CurrentCell().Grid.Grid;

            ly = ( arGrid?.Length ?? 0 ) ;
            lx = ( arGrid[0]?.Length ?? 0 )  ;

            for ( i = 0 ; i <= ( ly - 1 ) ; i++ ) {
              for ( j = 0 ; j <= ( lx - 1 ) ; j++ ) {
                if ( arGrid[i][j] != NoDataValue ) {
                  if ( arGrid[i][j] < FMinZ )
                    FMinZ = arGrid[i][j] ;

                  if ( arGrid[i][j] > FMaxZ )
                    FMaxZ = arGrid[i][j];
                }
              }
            }
            FStore.MoveNext();
          }
        }

		/// <inheritdoc/>>
        protected internal override TList<DRAROVEL_LayerPixelSubFormat> fget_Capabilities()
        {
            // Without a store the base capabilities are returned unchanged.
            TList<DRAROVEL_LayerPixelSubFormat> result = base.fget_Capabilities();
            DRAROVEL_FilePixelStoreAbstract _store;

            if (FStore == null)
                return result;

            // A temporary store of FStore's type supplies its capabilities, which are copied so
            // the returned list keeps its own entries after the temporary store is freed.
            _store = Activator.CreateInstance(
                       FStore.GetType()
                     ) as DRAROVEL_FilePixelStoreAbstract;
            try
            {
                result.Clear();
                TList<DRAROVEL_LayerPixelSubFormat> lst = _store.Capabilities;

                if (lst != null)
                    foreach (DRAROVEL_LayerPixelSubFormat fmt in lst)
                        result.Add(fmt.CreateCopy());
            }
            finally
            {
                object obj = _store;
                FreeObject(ref obj);
                _store = (DRAROVEL_FilePixelStoreAbstract)obj;
            }

            return result;
        }

        /// <inheritdoc/>>
        protected internal   override Boolean getBitmapData
        (
          DRAROVEL_Extent _extent ,
          Int32[] _bitmap ,
          Int32 _width ,
          Int32 _height
        )
        {
            double npX, npY, nX, IdxR, IdxC, zoom, gpp, ext;
            Int32 nNR, nNC, len, i;
            DRAROVEL_Extent drawingEXt, cExt;
            Int32 cellWidth, cellHeight, FCellWid, FCellHei;
            DRAROVEL_Extent Extm, ExtFull;
            float[][] grid;
            Boolean r;
            DRAROVEL_Extent extT;

            // Native grids are read into a fresh height-by-width grid that is pre-filled with
            // no-data, then converted into _bitmap through the colour ramp; the read result is
            // returned.
            if ( FIsNativeGridImage ) {
                grid = __Global.InitializeGrid( _height, _width);
                setNoDataTable( grid );
                r = getGridData(_extent, grid);
                if (r)
                    // return data converted to ramp table passed via GridData
                    gridToARGBTable(_extent, _bitmap, grid, _width, _height);
                grid = null;

              return r ;
            }

            r = true;

            // calculate pixels units per map unit
            zoom = _width / (_extent.XMax - _extent.XMin) ;

            if (Viewer != null)
              gpp = Viewer.Ref.PPI / 96.0 ;
            else
              gpp = 1 ;

            zoom = zoom / gpp;

            drawingEXt = _extent;

            // Cell sizes and extents are saved here, forced to 512 during the cell loop, and
            // restored after it.
            cellWidth = baseCellWidth;
            cellHeight = baseCellHeight;

            FCellWid = FCellWidth;
            FCellHei = FCellHeight;

            Extm = FExtent;
            ExtFull = FProjectedExtent;

            baseCellWidth = 512 ;
            baseCellHeight = 512 ;
            FCellWidth     = 512 ;
            FCellHeight    = 512 ;

            // The request is clipped to the layer extent; an empty intersection returns true
            // without drawing.
            drawingEXt = __Global.GisCommonExtent(drawingEXt, FExtent);

            if (drawingEXt.XMax <= drawingEXt.XMin || drawingEXt.YMax <= drawingEXt.YMin)
                return r;

            FStore.SetScope( drawingEXt, zoom ) ;

            FStore.MoveFirst();

            // With antialiasing, the first cell's extent gives the cell size in map units, and the
            // full extent divided by it gives the cache grid, e.g. 9800 units wide with 1000-unit
            // cells gives (9800+500)/1000 = 10.3, so 10 columns.
            if (Antialias)
            {
                extT = Store.CurrentCell().Extent;
                npX = extT.XMax - FStore.CurrentCell().Extent.XMin;
                extT = Store.CurrentCell().Extent;
                npY = extT.YMax - FStore.CurrentCell().Extent.YMin;

                nNR = (int)RoundS((Extm.YMax - Extm.YMin + npY / 2) / npY);
                nNC = (int)RoundS((Extm.XMax - Extm.XMin + npX / 2) / npX);

                len = nNR * nNC;
                // A changed cell count, or no cache yet, drops the old cache through Dormant and
                // allocates len empty slots with matching size arrays.
                if ((len != scaledBmpCount) || (scaledBmpList == null))
                {
                    Dormant();
                    Array.Resize<Int32[]>(ref scaledBmpList, len);
                    for (i = 0; i < len; i++)
                        scaledBmpList[i] = null;
                    scaledBmpCount = len ;
                    Array.Resize<Int32 >(ref scaledBmpEXWidthArray, len) ;
                    Array.Resize<Int32 >(ref scaledBmpEXHeightArray, len) ;
                }
            }
            else
            {
                // Without antialiasing no cache index is computed; nNC 0 is only a placeholder.
                npX = 1.0;
                npY = 1.0;
                nNC = 0;
            }

            ext = 0.0;

            // Grid layers reset their shading state with setG, and ext tracks the current row of
            // cells by its YMin, so the state is reset again whenever the next cell starts a new
            // row.
            if ((IsGridImage) || (IsNativeGridImage))
            {
                setG();
                extT = FStore.CurrentCell().Extent;
                ext = extT.YMin;
            }

            while (!FStore.Eof())
            {
                // The cell loop stops early when HourglassShake returns true.
                if (HourglassShake())
                    break;

                checkGridCol();

                // The layer extent becomes the cell extent, so each base call draws this one cell.
                cExt = FStore.CurrentCell().Extent;
                FExtent = cExt;
                FProjectedExtent = cExt;
                // allign
                if (Antialias)
                {
                    // The cell's row and column in the cache grid come from its offset to the full
                    // extent's top-left corner, e.g. YMax 6000 against a cell YMax of 4000 with
                    // 1000-unit cells gives row 2, column 3 gives cellNr 10*2 + 3 = 23.
                    IdxR = (int)RoundS((Extm.YMax - cExt.YMax) / npY);
                    IdxC = (int)RoundS((cExt.XMin - Extm.XMin) / npX);

                    if (IdxC < 0)
                        IdxC = 0;
                    if (IdxR < 0)
                        IdxR = 0;
                    cellNr = (int)(nNC * IdxR + IdxC);

                    if (cellNr < 0)
                        cellNr = 0;
                    if (cellNr >= scaledBmpCount)
                        cellNr = scaledBmpCount - 1;

                    // The cached scaled bitmap and its size are loaded before the base call, and
                    // whatever scaledBitmap and the sizes hold afterwards are written back into
                    // the slot.
                    scaledBitmap = scaledBmpList[cellNr];

                    if (scaledBitmap != null)
                    {
                        scaledWidth = (int)scaledBmpEXWidthArray[cellNr];
                        scaledHeight = (int)scaledBmpEXHeightArray[cellNr];
                    }
                    else
                    {
                        scaledWidth = 0;
                        scaledHeight = 0; 
                    }

                        r = base.getBitmapData(_extent, _bitmap, _width, _height);

                    scaledBmpList[cellNr] = scaledBitmap;
                    scaledBmpEXWidthArray[cellNr] = scaledWidth;
                    scaledBmpEXHeightArray[cellNr] = scaledHeight;
                }
                else
                {
                    r = base.getBitmapData(_extent, _bitmap, _width, _height);
                }

                FStore.MoveNext();

                if ((IsGridImage) || (IsNativeGridImage))
                {
                    extT = FStore.CurrentCell().Extent;
                    nX = extT.YMin;

                    if (ext != nX)
                        setG();

                    ext = nX;
                }
            }
            baseCellWidth  = cellWidth;
            baseCellHeight = cellHeight;

            FCellWidth = FCellWid;
            FCellHeight = FCellHei;

            FExtent = Extm;
            FProjectedExtent = ExtFull;

            // A band map other than the identity 0,1,2,3 is applied to the finished bitmap; the
            // result of the last cell drawn is returned.
            if ((bandsMap[0] != 0) || (bandsMap[1] != 1) || (bandsMap[2] != 2) || (bandsMap[3] != 3))
                finalARGBMap(_bitmap, _width, _height);

            return r;
        }

        /// <inheritdoc/>>
        protected internal   override Boolean getGridData
        (
          DRAROVEL_Extent _extent ,
          float[][] _grid
        )
        {
          Double zoom, gpp ;
          DRAROVEL_Extent drawingEXt, cExt;
          Boolean result = false ;
          DRAROVEL_Extent tmpExt ;

          // A non-native layer whose range was never set, so FMinZ > FMaxZ, gets the range 0..255
          // and zoom 1.
          if (( FMinZ > FMaxZ ) && (! IsNativeGridImage )) {
            extZoom = 1.0;
            FMinZ = 0;
            FMaxZ = 255;
          }

          tmpExt = this.Extent;

          drawingEXt = _extent;
          // The zoom is grid columns per map unit, adjusted for screen density as in
          // getBitmapData.
          zoom = ( _grid[0]?.Length ?? 0 ) / (drawingEXt.XMax - drawingEXt.XMin);

          if (Viewer != null)
              gpp = Viewer.Ref.PPI / 96.0 ;
          else
              gpp = 1 ;

          zoom = zoom / gpp;

          FStore.SetScope( drawingEXt, zoom );

          FStore.MoveFirst();

          // Each cell in scope becomes the layer extent and is passed, with the full drawing
          // extent and the same grid, to the base reader.
          while (!FStore.Eof())
          {
            checkGridCol();

            cExt = FStore.CurrentCell().Extent;
            FExtent = cExt;

            baseCellWidth = 512;
            baseCellHeight = 512;

            Boolean r = base.getGridData(drawingEXt, _grid);

            // The result becomes true as soon as any cell's read succeeds.
            result = ( !result )? r : true;
            FStore.MoveNext();
          }

          // Only the extent is restored here; the 512 base cell sizes stay set.
          FExtent = tmpExt;

          return result ;
        }

        /// <summary>
        /// Should be called from descendants.
        /// </summary>
        protected internal   override void doDestroy(
               )
        {
          // Releases the shading rows, the scaled cache and the store, with the password handler
          // detached first, before the base class cleans up.
          if ( gridCol != null )
            Array.Resize( ref gridCol, 0 );
          if ( scaledBmpList != null ) {
            freeScaledBmpList();
            scaledBmpList = null;
            scaledBmpCount = -1;
          }

          if ( FStore != null ) {
            FStore.FPasswordEvent = null;
            object obj = FStore;
            FreeObject( ref obj );
            FStore = (DRAROVEL_FilePixelStoreAbstract)obj;
          }
          base.doDestroy();
        }

        internal void checkGridCol()
        {
          // Only grid layers use this: arGrid is pointed at the current cell's grid, and gridCol
          // is allocated once with FCellHeight rows of two floats holding the shadow value and
          // delta.
          if ( IsGridImage || IsNativeGridImage ) {
              arGrid = FStore.CurrentCell().Grid.Grid;
              if ( gridCol == null ) {
                Int32 len , i ;
                len = gridCol != null ? gridCol.Length : 0;
                if ( ( len > 0 ) && ( gridCol[0].Length != 2  ) )
                  len = 0;

                Array.Resize( ref gridCol, FCellHeight );
                for ( i = len ; i <= ( FCellHeight - 1 ) ; i++ ) {
                  Array.Resize( ref gridCol[i], 2 );
                }
              }
          }
        }

        /// <inheritdoc/>>
        protected internal   override void setUp(
           )
        {

          try {
            // The store gets the layer path, name and project-relative path, the cache is marked
            // empty, and the password handler is hooked up before Open.
            FStore.Path = Path ;
            FStore.Name = Name ;
            if (Viewer != null)
              if (Viewer.Ref.ProjectFile != null)
                FStore.RelativePath = Viewer.Ref.ProjectName;

            scaledBmpCount = -1;

            FStore.FPasswordEvent = FOnPassword ;
            FStore.Open();

             // The Y scale is negative, so pixel rows run downward from the top of the extent.
             scaleX = FStore.PixelSize ;
             scaleY = -FStore.PixelSize ;

             // Sizes start at 0 and stay 0 when the store reports pixel size 0; otherwise they
             // come from the extent, e.g. 0..5120 at pixel size 10 gives 512 pixels.
             FBitWidth = 0;
             FCellWidth = 0;
             FBitHeight = 0;
             FCellHeight = 0 ;

             // if initial open fails open gives only
             // basic file information
             if ( FStore.PixelSize != 0 ) {

                 FBitWidth      = (int)RoundS((FStore.Extent.XMax-FStore.Extent.XMin) / FStore.PixelSize) ;
                 FBitHeight     = (int)RoundS((FStore.Extent.YMax-FStore.Extent.YMin) / FStore.PixelSize) ;
                 FCellHeight    = FStore.CellSize;
                 FCellWidth     = FStore.CellSize;
                 baseCellHeight = FStore.CellSize;
                 baseCellWidth  = FStore.CellSize;
             }
             // Layers are treated as 24-bit; for grids, a 1000-pixel row gives realLineWidth
             // (24000+7)/8 = 3000 bytes and a single band.
             realBitCount = 24;
             FIsNativeGridImage = FStore.IsGrid;

             // finally decide about the image type
            if ( FStore.IsGrid ) {
                realLineWidth = ( FBitWidth * realBitCount + 7 ) / 8;
                intLineWidth  = FBitWidth * 3 ;
                // Default file info is set only when none exists yet.
                if ( IsStringEmpty( FFileInfo ) )
                  FFileInfo = Format("PixelStore Grid Layer\r\n%d x %d",
                        new object[] { FBitWidth, FBitHeight }) ;

                FBandsCount = 1 ;
            }
            else {
                if ( IsStringEmpty( FFileInfo ) )
                  FFileInfo = Format("PixelStore Image Layer\r\n%d x %d",
                        new object[] { FBitWidth, FBitHeight });
            }

            // After the base setup, the CS, extent and grid flag are taken from the store.
            base.setUp();

            SetCSByWKT(FStore.WKT);
            Extent = FStore.Extent;
            IsGridImage = FStore.IsGrid;

            // Grid layers compute their Z range only when it is still inverted, then publish it in
            // Extent3D.
            if ((FIsGridImage) || (IsNativeGridImage))
                {
                if ( FMinZ > FMaxZ ) //if not set compute
                    prepareMinMaxZ();

                Extent3D = __Global.GisExtent3D(Extent.XMin, Extent.YMin, FMinZ,
                                                Extent.XMax, Extent.YMax, FMaxZ);
                }

            // Antialiasing is switched on only when setup completes without error.
            FAntialias = true;
          }

          catch ( Exception error ) {
            // Any setup failure is rethrown as a layer SQL error naming the store table when there
            // is no path, or the path otherwise, together with the original message.
            if (IsStringEmpty(Path))
            {
                throw new EGIS_Exception(_rsrc(__Global.GIS_RS_ERR_LAYERSQLERROR),
                                    Format( "%s; %s",
                                    new object[] { FStore.Table, error.Message}),
                                    0);
            }
            else
            {
                throw new EGIS_Exception(_rsrc(__Global.GIS_RS_ERR_LAYERSQLERROR),
                                    Format("%s; %s",
                                    new object[] { GetSafeSQLPath(Path), error.Message}),
                                    0);
            }
          }
        }

        /// <inheritdoc/>>
        public override void Dormant()
        {
            // Empties every cached scaled bitmap and the size arrays and sets the count to -1, so
            // the next antialiased draw rebuilds the cache.
            if (scaledBmpList != null)
            {
                int i, len;
                len = scaledBmpList?.Length ?? 0;
                for (i = 0; i < len; i++)
                {
                    if (scaledBmpList[i] != null)
                        Array.Resize(ref scaledBmpList[i], 0);
                }
                Array.Resize(ref scaledBmpList, 0);
                Array.Resize(ref scaledBmpEXWidthArray, 0);
                Array.Resize(ref scaledBmpEXHeightArray, 0);
                scaledBmpCount = -1;
            }
        }

        /// <inheritdoc/>>
        public override TList<DRAROVEL_LayerInfo> GetAvailableLayers(
          )
        {
          // Path and name are copied to the store before it is asked for its layers.
          FStore.Path = Path;
          FStore.Name = Name;
          return FStore.GetAvailableLayers();
        }

        /// <inheritdoc/>>
        public override DRAROVEL_LayerPixelLock LockPixels(
                                                        System.Drawing.Rectangle _rct,
                                                        DRAROVEL_Extent _ext,
                                                        int _tilelevel,
                                                        int _tilerow,
                                                        int _tilecolumn,
                                                        bool _writable
                                                      )
        {
            System.Drawing.Rectangle rct = _rct;

                // The locked rectangle is clamped to one store cell, e.g. 1024 by 600 with
                // 512-pixel cells becomes 512 by 512; its position is unchanged.
                if (rct.Width > FStore.CellSize)
                    rct.Width = FStore.CellSize;
            if (rct.Height > FStore.CellSize)
                rct.Height = FStore.CellSize;

            DRAROVEL_LayerPixelLock result = base.LockPixels(
                                                         rct,
                                                         _ext,
                                                         _tilelevel,
                                                         _tilerow,
                                                         _tilecolumn,
                                                         _writable
                                                        );

            return result;
        }

        /// <inheritdoc/>>
        public override void UnlockPixels(ref DRAROVEL_LayerPixelLock _lock)
        {
            try
            {
                // Writable locks are written back: the bitmap when present, with Bounds plus one
                // as the pixel size, otherwise the grid at the tile's column, row and level.
                if (_lock.Writable)
                {
                    if ( _lock.Bitmap != null )
                        FStore.Write(_lock.Extent,
                                     _lock.TileInfo.Level,
                                     _lock.Bitmap,
                                     _lock.Bounds.Width + 1,
                                     _lock.Bounds.Height + 1);
                    else
                        FStore.WriteGrid(
                                         _lock.Extent,
                                         _lock.TileInfo.Column,
                                         _lock.TileInfo.Row,
                                         _lock.TileInfo.Level,
                                         _lock.Grid
                                        );
                }
            }
            finally
            {
                // The lock is freed in every case, including read-only locks and failed writes.
                object obj = _lock;
                FreeObject(ref obj);
                _lock = (DRAROVEL_LayerPixelLock)obj;
            }
        }

        /// <inheritdoc/>>
        public override void SaveData()
        {
            if ( IsStringEmpty( Path ) )
                return;
        }

        /// <inheritdoc/>>
        public override void InitializeWrite()
        {
            // ImportLayer calls this before its first tile, and FinalizeWrite in a finally block
            // after the last.
            FStore.InitializeWrite();
        }

        /// <inheritdoc/>>
        public override void FinalizeWrite()
        {
            FStore.FinalizeWrite();
        }

        internal void setG( )
        {
            Int32 i, nM;

            // gridCol must have at least baseCellHeight rows; each row's shadow pair and the
            // running shadow state are reset to no-data.
            nM = baseCellHeight - 1 ;
            for ( i = 0 ; i <= nM ; i++ ) {
              gridCol[i][0] = NoDataValue ;
              gridCol[i][1] = NoDataValue ;
            }
            prevShadowValue = FNoDataValue ;
            prevShadowDelta = FNoDataValue ;
        }

        /// <inheritdoc/>>
        public override void ImportLayer(
                                          DRAROVEL_LayerPixel _layer,
                                          DRAROVEL_Extent _extent,
                                          DRAROVEL_CSCoordinateSystem _cs,
                                          UInt32 _width,
                                          UInt32 _height,
                                          DRAROVEL_LayerPixelSubFormat _subformat
                                        )
        {
            LPD d;
            d = default(LPD);
            d.pk = this;
            d._layer = _layer;

            // Nothing is imported for a no-world extent, a read-only layer or a missing source
            // layer.
            if (GisIsNoWorld(_extent))
                return;

            if (IsReadOnly)
                return;

            if (d._layer == null)
                return;

            d.ext = _extent;

            Double oScaleX, oScaleY;
            Int32 FBmpHeight,
                  FBmpWidth;

            // The target size keeps the source resolution, e.g. a source 10000 units wide with
            // 5000 pixels and an import extent 2000 units wide gives 1000 pixels.
            oScaleX = d._layer.Extent.XMax - d._layer.Extent.XMin;
            oScaleY = d._layer.Extent.YMax - d._layer.Extent.YMin;

            FBmpHeight = (Int32)RoundS((d.ext.YMax - d.ext.YMin) / oScaleY * d._layer.BitHeight);
            FBmpWidth  = (Int32)RoundS((d.ext.XMax - d.ext.XMin) / oScaleX * d._layer.BitWidth);

            MinHeight = d._layer.MinHeight;
            MaxHeight = d._layer.MaxHeight;

            // YMax is rederived so that pixels are square at the X pixel size, e.g. 2000 units
            // over 1000 pixels with a height of 600 pixels gives YMax = YMin + 1200.
            DRAROVEL_Extent extC = GisExtent(
                                          d.ext.XMin,
                                          d.ext.YMin,
                                          d.ext.XMax,
                                          d.ext.YMin + (d.ext.XMax - d.ext.XMin) / FBmpWidth * FBmpHeight
                                        );

            // A GRID subformat builds a grid store; any other builds an image store.
            if (_subformat.Subformat == DRAROVEL_PixelSubFormat.GRID)
                Build(Path, true, d._layer.CS, extC, FBmpWidth, FBmpHeight, _subformat);
            else
                Build(Path, false, d._layer.CS, extC, FBmpWidth, FBmpHeight, _subformat);

            System.Drawing.Rectangle rct;

            Int32 iNR, iNC, iTR, acRP, acRT ;
            Double posX, posY;
            Double stdScaleX, stdScaleY;
            Boolean aborted ;

            aborted = false ;
            // The requested size defaults to a height of 1024 when both sizes are 0; a missing
            // side follows the aspect of extC, e.g. 2000 by 1200 at height 1024 gives width about
            // 1707.
            rct = new System.Drawing.Rectangle(0,0,(Int32)_width, (Int32)_height);

            if ( ( rct.Width == 0 ) && ( rct.Height == 0 ) )
                    rct.Height = 1024;

            if ( rct.Width == 0 )
                rct.Width = (Int32)RoundS( (( extC.XMax - extC.XMin ) /
                                            ( extC.YMax - extC.YMin ))
                                           * rct.Height
                                         );

            if ( rct.Height == 0 )
                rct.Height = (Int32)RoundS(( (extC.YMax - extC.YMin) /
                                             (extC.XMax - extC.XMin))
                                            * rct.Width
                                          );

            // Busy events with -1, -1 mark the start and, from the outer finally, the end of the
            // import.
            if ( FOnBusy != null )
                FOnBusy( this, new DRAROVEL_BusyEventArgs(-1, -1, aborted ));

            try
            {
                // The tile counts round up, and iTR is floor(log2 of the larger count) + 1, e.g.
                // 1300 by 1024 pixels gives 3 by 2 tiles and iTR = trunc(1.58) + 1 = 2.
                iNC = rct.Width / 512;
                if (rct.Width % 512 > 0)
                    iNC++;
                iNR = rct.Height / 512;
                if (rct.Height % 512 > 0)
                    iNR++;
                iTR = (Int32)(TruncS(Ln(Max(iNC, iNR)) / Ln(2.0)) + 1);

                acRT = 0;
                acRP = 0;
                // Progress total: for each level below iTR, (trunc(w/512/2^l)+1) *
                // (trunc(h/512/2^l)+1) tiles; 1300 by 1024 gives 9 at level 0 and 4 at level 1, 13
                // in all.
                for (d.level = 0; d.level < iTR; d.level++)
                {
                    acRT += (Int32)((TruncS(rct.Width / 512.0 / Power(2, d.level)) + 1) *
                                    (TruncS(rct.Height / 512.0 / Power(2, d.level)) + 1));
                }

                try
                {
                    InitializeWrite();

                    // Levels run from iTR down to 0, and a tile's map size doubles per level, e.g.
                    // 2000 units over 1000 pixels gives 1024-unit tiles at level 0 and 2048 at
                    // level 1.
                    for (d.level = iTR; d.level >= 0; d.level--)
                    {
                        stdScaleX = ((extC.XMax - extC.XMin) /
                                        (rct.Width / 512.0) * Power(2, d.level));
                        stdScaleY = ((extC.YMax - extC.YMin) /
                                        (rct.Height / 512.0) * Power(2, d.level));

                        posY = extC.YMax;
                        d.row = 0;

                        // Tiles go top to bottom and left to right from the corner of extC; the
                        // last row and column may extend past extC.
                        while (posY > extC.YMin)
                        {
                            posX = extC.XMin;
                            d.cell = 0;
                            while (posX < extC.XMax)
                            {

                                d.ext = GisExtent(posX, posY - stdScaleY, posX + stdScaleX, posY);
                                System.Drawing.Rectangle r = Rect(d.cell, d.row, d.cell + 512, d.row + 512);
                                importTile(ref d, r);

                                d.cell = d.cell + 512;
                                posX += stdScaleX;
                                // Progress is reported after each tile as tiles done against the
                                // acRT estimate.
                                if (FOnBusy != null) {
                                  FOnBusy( this, new DRAROVEL_BusyEventArgs((Int64 )(acRP), (Int64 )(acRT), aborted ) ) ;
                                }
                                if (aborted)
                                    break;
                                acRP++;
                            }
                            posY -= stdScaleY;
                            d.row = d.row + 512;
                            if (aborted)
                                break;
                        }
                    }
                }

                finally
                {
                    // The store's write is finalized even when a tile fails.
                    FinalizeWrite();
                }
            }
            finally
            {
                if (FOnBusy != null)
                    FOnBusy(this, new DRAROVEL_BusyEventArgs(-1, -1, aborted));
            }
        }

        internal static void importTile(ref LPD d, System.Drawing.Rectangle bounds) {
          Int32 my, mz, rowLen, lineLen, left, top, pos;
          DRAROVEL_LayerPixelLock pxlock;
          // Empty bounds write nothing and take no lock.
          if ( ( bounds.Width == 0 ) || ( bounds.Height == 0 ) )
              return;

          int bmp_width, bmp_height, FBufferLen;
          Int32[] FBitmap = null;

          bmp_width = 512;
          bmp_height = 512;

          // A writable lock for the tile; UnlockPixels in the finally block writes it to the store
          // and frees it.
          pxlock = d.pk.LockPixels( bounds, d.ext, d.level, d.row, d.cell, true );

          try
          {
              // Images: the source renders the tile extent into a 512x512 buffer. When the lock's
              // row-1 position equals 512 and Bounds.Height + 1 equals 512, one block copy is
              // enough; otherwise rows 0..Bounds.Height are copied one at a time, Bounds.Width + 1
              // pixels each.
              if ( ! d.pk.IsGridImage )
              {
                  FBufferLen = bmp_width * bmp_height;
                  Array.Resize<Int32>(ref FBitmap, FBufferLen);
                  d._layer.GetBitmap( d.ext, FBitmap, bmp_width, bmp_height ) ;

                  lineLen = pxlock.BitmapPos(0, 1);
                  top = pxlock.Bounds.Top;
                  left = pxlock.Bounds.Left;
                  if ((bmp_width == lineLen) && (bmp_height == pxlock.Bounds.Height + 1))
                  {
                      pos = pxlock.BitmapPos(left, top);
                      Int32[] FCurrentBitmap = pxlock.Bitmap;
                      FBufferLen = bmp_height * bmp_width;
                      Array.Copy(FBitmap, 0, FCurrentBitmap, pos, FBufferLen);
                  }
                  else {
                      rowLen = pxlock.Bounds.Width + 1;
                      FBufferLen = pxlock.Bounds.Height;
                      for ( my = 0 ; my <= FBufferLen ; my ++ )
                      {
                          pos = pxlock.BitmapPos( left, top + my );
                          mz = my*bmp_width;
                          Int32[] FCurrentBitmap = pxlock.Bitmap;
                          Array.Copy(FBitmap, mz, FCurrentBitmap, pos, rowLen);
                      }
                  }
              }
              else
              {
                  // Grids: the lock's grid is pre-filled with no-data before the source writes its
                  // values for the tile extent.
                  d.pk.setNoDataTable(pxlock.Grid);
                  d._layer.GetGrid(d.ext, pxlock.Grid);
              }
          }
          finally
          {
              d.pk.UnlockPixels(ref pxlock);
          }
        }

        /// <summary>
        ///  FileStore object.
        /// </summary>
        public  DRAROVEL_FilePixelStoreAbstract Store {
            // Read-only access to the underlying store, used by getBitmapData for cell extents.
            get {
                return FStore;
            }
        }
    }
}
