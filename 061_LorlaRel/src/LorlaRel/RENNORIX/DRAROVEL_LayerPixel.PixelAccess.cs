/*
 * Reads and writes the pixels of a pixel layer, and turns grid values into colours. The storage a
 * call uses depends on shared state. The write methods and getNativeLine go to tempFileStream
 * first when it is set; the 24-bit and ARGB line readers look at oBitmap first, then at oGrid. The
 * native readers feed the gray reader and the min/max scans, and those scans leave FMinZ and
 * FMaxZ, which set the height range GetColorRamp colours against. getBitmapPixels renders an
 * extent into an ARGB bitmap, either through a reprojector or by a direct read, and then applies
 * the layer's colour steps. LocateEx reads one cell through getNativeValue.
 */
namespace LorlaRel.RENNORIX
{
    public partial class DRAROVEL_LayerPixel : DRAROVEL_Layer
    {
    #region Private methods
        /// <summary>
        /// Copies a caller's ARGB bitmap, which covers _extent with _width by _height pixels, into
        /// the layer. With a temporary file, the overlapping pixels go straight into it at 4 bytes
        /// each and the result is true even when nothing overlaps. Without a file, the bitmap is
        /// resampled into oBitmap through a temporary layer, and the result is false when a check
        /// below fails.
        /// </summary>
        protected internal bool putBitmapRawData(   DRAROVEL_Extent _extent,
                                                    int[]  _bitmap,
                                                    int    _width,
                                                    int    _height
                                                  )
        {
            int         k               ;
            DRAROVEL_LayerPixel tmpLayer        ;

            int         i               ;
            int         j               ;
            int         startx          ;
            int         starty          ;
            int         ww              ;
            int         hh              ;
            long        pos1             ;

            byte[]      buf             ;

            int         oldw            ;
            int         oldh            ;
            int         linepos         ;
            int         row             ;
            int         lastRow         ;
            long        lineSize        ;
            bool        result          ;
            int[]       oldBitmap       ;

            if ( tempFileStream != null )
            {
                // When the layer starts right of the source, startx skips that many source columns
                // and i is 0; otherwise source column 0 lands on layer column i. Example:
                // FExtent.XMin 100, _extent.XMin 90 and pixel size 2 give startx 5 and i 0.
                if ( (FExtent.XMin) > (_extent.XMin) )
                {
                    startx = (int)(  LorlaRel.RTL.__Global.RoundS    ( (FExtent.XMin - _extent.XMin) / FPixelSize.X )  );
                    i  = 0;
                }
                else
                {
                    startx = 0;
                    i  = (int)(  LorlaRel.RTL.__Global.RoundS    ( (_extent.XMin - FExtent.XMin) / FPixelSize.X )  );
                }

                // Rows count down from YMax. A source top above the layer's top skips starty
                // source rows; otherwise source row 0 lands on layer row j.
                if ( (FExtent.YMax) < (_extent.YMax) )
                {
                    starty = (int)(  LorlaRel.RTL.__Global.RoundS    ( (_extent.YMax - FExtent.YMax) / FPixelSize.Y )  );
                    j  = 0;
                }
                else
                {
                    starty = 0;
                    j  = (int)(  LorlaRel.RTL.__Global.RoundS    ( (FExtent.YMax - _extent.YMax) / FPixelSize.Y )  );
                }
                // ww is the number of source columns left after the skipped ones, clipped at the
                // layer's right edge. Example: _width 200, startx 5, i 0 and FBitWidth 150 give
                // 195, clipped to 150.
                ww = _width - startx;

                if ( ( i + ww ) > FBitWidth )
                    ww = FBitWidth - i;

                hh = _height - starty;

                if ( ( j + hh ) > FBitHeight )
                    hh = FBitHeight - j;

                // When either count is zero or negative, nothing is written, yet the method still
                // returns true below.
                if ( ( ww > 0 ) && ( hh > 0 ) )
                {
                    // Byte offset of layer pixel (i, j) in the file, whose rows hold FBitWidth
                    // pixels of 4 bytes each; the long arithmetic keeps large rasters from
                    // overflowing int. Example: FBitWidth 1000, j 3 and i 10 give 4 × 3010 =
                    // 12040.
                    pos1 = 4L*( (long)FBitWidth*j + i );
                    // Index of the first copied pixel in the caller's bitmap, whose rows are
                    // _width long.
                    linepos = starty * _width + startx;
                    lastRow = j + hh - 1;

                    for ( row = j ; row <= lastRow ; row++ )
                    {
                        // The position is set again for each row because only ww of the row's
                        // FBitWidth pixels are written, so the stream does not reach the next row
                        // by itself.
                        tempFileStream.Position = pos1;
                        lineSize = (long)(FBitWidth*4);
                        for ( k = 0 ; k < ww ; k++ )
                        {
                            // BitConverter turns each ARGB int into its 4 bytes in the machine's
                            // byte order.
                            buf = System.BitConverter.GetBytes( _bitmap[ linepos + k ] );
                            tempFileStream.Write( buf, 0, ( buf ).Length );
                        }

                        pos1 = pos1 + lineSize;
                        linepos = linepos + _width;
                    }
                }

                result = true;

                return result ;
            }

            result = false;

            // The in-memory path needs oBitmap, a non-empty source extent that overlaps the layer,
            // and a bitmap holding exactly _width × _height entries.
            if ( oBitmap == null )
                return result ;

            if ( ( _extent.XMax <= _extent.XMin ) || ( _extent.YMax <= _extent.YMin ) )
                return result ;

            if ( ( FExtent.XMin >= _extent.XMax ) || ( FExtent.XMax <= _extent.XMin ) || ( FExtent.YMin >= _extent.YMax ) || ( FExtent.YMax <= _extent.YMin ) )
                return result ;

            if ( _bitmap == null )
                return result ;

            if ( ( _width == 0 ) || ( _height == 0 ) )
                return result ;

            // Example: a 100 by 50 source must hold exactly 5000 entries.
            if ( ( _bitmap == null ? 0 : ( _bitmap ).Length ) != ( _width * _height ) )
                return result ;

            oldw  = _width;
            oldh  = _height;
            // The temporary layer is built over _extent at the source size. Its getBitmapPixels
            // can then resample the source into this layer's pixel grid over FProjectedExtent,
            // writing into oBitmap directly.
            tmpLayer = new DRAROVEL_LayerPixel();

            tmpLayer.Build( "", FCS, _extent, oldw, oldh );

            // The caller's array is lent to the temporary layer as its bitmap, and the layer's own
            // array is put back before it is freed, so the freed layer holds only its own bitmap.
            oldBitmap = tmpLayer.oBitmap;
            tmpLayer.oBitmap = _bitmap;
            // The Viewer is shared because getBitmapPixels takes Viewer.Ref.CS when a transform is
            // needed and outCS is not set.
            tmpLayer.Viewer = this.Viewer;
            tmpLayer.getBitmapPixels( FProjectedExtent, oBitmap, FBitWidth, FBitHeight );
            tmpLayer.oBitmap = oldBitmap;
            {
                // FreeObject takes the reference through an object variable and hands back what it
                // leaves in it.
                object t1 = tmpLayer;
                LorlaRel.RTL.__Global.FreeObject( ref t1 );
                tmpLayer = (LorlaRel.RENNORIX.DRAROVEL_LayerPixel)t1;
            }

            result = true;

            return result ;
        }

        /// <summary>
        /// Writes a grid of values back into the layer over _extent, the write side of
        /// getGridData. The grid's cells are taken as the layer's own cells (as locks and tiles
        /// hand them), row 0 at the top (YMax). With a temporary file the rows go into it
        /// (writeGridToFile); otherwise into oGrid. The layer's value range is widened by the
        /// values written.
        /// </summary>
        public virtual void PutGrid(   DRAROVEL_Extent _extent,
                                       float[][]   _grid
                                     )
        {
            // ctx carries the grid, the extent and the grid sizes to updateMinMaxZ and
            // writeGridToFile, which both take it by reference. The sizes come from row 0, so
            // every row is taken to be as long as the first.
            DRAROVEL_LayerPixel.GridContext ctx = new DRAROVEL_LayerPixel.GridContext() ;
            int fileRow, gridRow, fileCol, gridCol, ow, oh, row, col ;

            // An empty grid, or one without a first row, writes nothing and leaves the value range
            // as it was.
            if ( ( _grid == null ) || ( _grid.Length == 0 ) || ( _grid[0] == null ) )
                return ;

            ctx.self    = this ;
            ctx._grid   = _grid ;
            ctx.wgrid   = _grid ;
            ctx._extent = _extent ;
            ctx.oh      = _grid.Length ;
            ctx.ow      = _grid[0].Length ;

            // The range is widened before a storage is chosen, so it grows even when neither a
            // file nor oGrid takes the values.
            updateMinMaxZ( ref ctx ) ;

            if ( tempFileStream != null )
            {
                writeGridToFile( ref ctx ) ;
                return ;
            }

            if ( oGrid == null )
                return ;

            // The same placement as writeGridToFile: grid rows and columns outside the layer
            // are skipped, and nothing is written past the layer's right or bottom edge.
            if ( FExtent.YMax >= _extent.YMax )
            {
                // The Y distance is divided by the negated scaleY to give a row count. Example
                // with scaleY -10: FExtent.YMax 1000 and _extent.YMax 980 give fileRow 2 and
                // gridRow 0.
                fileRow = (int)( LorlaRel.RTL.__Global.RoundS( ( FExtent.YMax - _extent.YMax ) / ( -scaleY ) ) ) ;
                gridRow = 0 ;
            }
            else
            {
                fileRow = 0 ;
                gridRow = (int)( LorlaRel.RTL.__Global.RoundS( ( _extent.YMax - FExtent.YMax ) / ( -scaleY ) ) ) ;
            }
            if ( _extent.XMin >= FExtent.XMin )
            {
                // Example: _extent.XMin 50, FExtent.XMin 0 and scaleX 10 give fileCol 5 and
                // gridCol 0.
                fileCol = (int)( LorlaRel.RTL.__Global.RoundS( ( _extent.XMin - FExtent.XMin ) / scaleX ) ) ;
                gridCol = 0 ;
            }
            else
            {
                fileCol = 0 ;
                gridCol = (int)( LorlaRel.RTL.__Global.RoundS( ( FExtent.XMin - _extent.XMin ) / scaleX ) ) ;
            }

            // ow and oh are the grid cells left after the skipped rows and columns, then clipped
            // to oGrid's width (taken from its row 0) and to its height.
            ow = ctx.ow - gridCol ;
            oh = ctx.oh - gridRow ;
            if ( ow + fileCol > oGrid[0].Length )
                ow = oGrid[0].Length - fileCol ;
            if ( oh + fileRow > oGrid.Length )
                oh = oGrid.Length - fileRow ;

            for ( row = 0 ; row < oh ; row++ )
                for ( col = 0 ; col < ow ; col++ )
                    oGrid[ fileRow + row ][ fileCol + col ] = _grid[ gridRow + row ][ gridCol + col ] ;
        }

        /// <summary>
        /// Writes the layer's world file beside its file, named as setWorldFile looks for it
        /// (".tif" gives ".tfw"): six lines of x pixel size, two rotation terms (0), negative y
        /// pixel size, then the centre of the top-left pixel, as DRAROVEL_FilePixel writes them.
        /// A layer without a file extension of three letters gets none.
        /// </summary>
        internal void writeWorldFile(   ref DRAROVEL_LayerPixel.LockContext _context
                                               )
        {
            // The world file extension is built from the second and fourth characters of ext plus
            // "w", so ext must hold more than three characters, as ".tif" does.
            string ext = __Global.GetFileExt( this.Path ) ;
            double scalex, scaley ;

            if ( ( ext == null ) || ( ext.Length <= 3 ) )
                return ;

            // Pixel sizes are the extent divided by the bitmap size. Example: an X range of 0 to
            // 1000 over 500 pixels gives 2.
            scalex = ( FExtent.XMax - FExtent.XMin ) / FBitWidth ;
            scaley = ( FExtent.YMax - FExtent.YMin ) / FBitHeight ;

            System.IO.File.WriteAllText(
                __Global.GetPathNoExt( this.Path ) + "." + ext[1] + ext[3] + "w",
                LorlaRel.RTL.__Global.DotFloatToStr( scalex )                        + "\r\n" +
                "0\r\n" +
                "0\r\n" +
                LorlaRel.RTL.__Global.DotFloatToStr( -scaley )                       + "\r\n" +
                LorlaRel.RTL.__Global.DotFloatToStr( FExtent.XMin + 0.5 * scalex )   + "\r\n" +
                LorlaRel.RTL.__Global.DotFloatToStr( FExtent.YMax - 0.5 * scaley )   + "\r\n",
                System.Text.Encoding.ASCII
            ) ;
        }

        /// <summary>
        /// Sets every entry to 0, which in ARGB is black with alpha 0. A null array is left alone
        /// because last becomes -1.
        /// </summary>
        protected internal void setBmpTransparent(   int[] _bitmap
                                                  )
        {
            int i, last;
            last = ((_bitmap) == null ? 0 : (_bitmap).Length) - 1;

            for ( i = 0 ; i <= last ; i++ )
            {
                _bitmap[i] = 0;
            }
        }

        /// <summary>
        /// The base reports the data as ready and present, and leaves _abort as it was.
        /// prepareMinMaxZGray polls this, so an overriding layer that loads in the background can
        /// hold that loop until its data is ready.
        /// </summary>
        protected internal virtual void getAsyncState(   ref bool _abort,
                                            ref bool _ready,
                                            ref bool _nodata
                                          )
        {
            _ready = true ;
            _nodata = false ;
        }

        /// <summary>
        /// Fills _buffer from _offset with one line at 3 bytes per pixel, in blue, green, red
        /// order. _start and _bytes are byte counts and are divided by 3 into pixels. Returns the
        /// bytes written, which is 0 when the line lies outside the raster or there is no bitmap or
        /// grid.
        /// </summary>
        protected internal virtual int getLine(   byte[] _buffer,
                                    int _offset,
                                    int _linenr,
                                    int _start,
                                    int _bytes
                                  )
        {
            int sx, dx, mw, mc, dox, i, last;
            DRAROVEL_Color mt,
                       zt ;

            int         psw             ;
            psw = 0 ;

            if ( oBitmap != null )
            {
                if ( _linenr < FBitHeight )
                {
                    // Example: _start 6 and _bytes 15 read 5 pixels from pixel 2, fewer if the row
                    // ends sooner.
                    dox = _bytes / 3;
                    sx = _start / 3;
                    mw = FBitWidth - sx;

                    if ( mw < dox )
                        dox = mw;

                    if ( dox > 0 )
                    {
                        psw = dox * 3;
                        mc = _linenr * FBitWidth + sx;
                        last = dox - 1;

                        for ( i = 0 ; i <= last ; i++ )
                        {
                            // The three low bytes of the ARGB value are blue, green and red; alpha
                            // is dropped.
                            _buffer[ _offset + i * 3 + 0 ] = (byte)( oBitmap[ mc + i ]       );
                            _buffer[ _offset + i * 3 + 1 ] = (byte)( oBitmap[ mc + i ] >> 8  );
                            _buffer[ _offset + i * 3 + 2 ] = (byte)( oBitmap[ mc + i ] >> 16 );
                        }
                    }
                }
            }
            else if ( ( oGrid != null ) && ( _linenr < FCellHeight ) )
            {
                // The grid path colours each cell through GetColorRamp. A no-data cell gets
                // colorNoData and sets makeTransparent, which getBitmapPixels checks to add
                // transparency.
                dox = _bytes / 3;
                sx = _start / 3;
                mw = FCellWidth - sx;

                if ( mw < dox )
                    dox = mw;

                if ( dox > 0 )
                {
                    psw   = 3*dox;
                    dx = 0;

                    // dox now names the column one past the last. The loop covers columns sx to
                    // dox - 2, and the final column is written after it. Example: sx 2 with 5
                    // pixels gives dox 7; the loop writes columns 2 to 5, and column 6 goes at dx
                    // 12.
                    dox = dox + sx;

                    GetColorRamp( FNoDataValue ) ;

                    last = dox - 2;

                    for ( i = sx ; i <= last ; i++ )
                    {
                        if ( oGrid[ _linenr ][ i ] == FNoDataValue )
                        {
                            mt = colorNoData ;
                            _buffer[ _offset + dx + 0 ] = mt.B ;
                            _buffer[ _offset + dx + 1 ] = mt.G ;
                            _buffer[ _offset + dx + 2 ] = mt.R ;

                            makeTransparent = true ;
                        }
                        else
                        {
                            mt = GetColorRamp(oGrid[_linenr][i]) ;
                            _buffer[_offset + dx + 0] = mt.B;
                            _buffer[_offset + dx + 1] = mt.G;
                            _buffer[_offset + dx + 2] = mt.R;
                        }
                        dx = dx + 3;
                    }

                    // The final column is written at the dx the loop left, with the same no-data
                    // rule as inside the loop.
                    if ( oGrid[ _linenr ][ dox - 1 ] == FNoDataValue )
                    {
                        zt = colorNoData ;
                        makeTransparent = true ;
                    }
                    else
                    {
                        zt = GetColorRamp(oGrid[_linenr][dox - 1]) ;
                    }

                    _buffer[ _offset + dx + 0 ] = zt.B ;
                    _buffer[ _offset + dx + 1 ] = zt.G ;
                    _buffer[ _offset + dx + 2 ] = zt.R ;
                }
            }

            return psw ;
        }

        /// <summary>
        /// The base writes nothing to _buffer and reports all _pixCount pixels as delivered.
        /// </summary>
        protected internal virtual int getLineBits(   byte[] _buffer,
                                        int _offset,
                                        int _linenr,
                                        int _pixStart,
                                        int _pixCount
                                      )
        {
            int psw;
            psw = _pixCount ;

            return psw ;
        }

        /// <summary>
        /// Fills _buffer from _offset with the ARGB pixels of line _linenr, from column _pixStart.
        /// A built layer copies them from its own bitmap; otherwise the 24-bit line of getLine is
        /// taken and each pixel is made opaque. Returns the pixels delivered, clipped to the row.
        /// </summary>
        protected internal virtual int getLinePixels(   int[] _buffer,
                                            int _offset,
                                            int _linenr,
                                            int _pixStart,
                                            int _pixCount
                                          )
        {
            int cnt = 0 ;

            if ( oBitmap != null )
            {
                if ( _linenr < FBitHeight )
                {
                    // Example: FBitWidth 100, _pixStart 95 and _pixCount 10 copy 5 pixels. A start
                    // past the row gives a negative count, which is reset to 0.
                    cnt = System.Math.Min( _pixCount, FBitWidth - _pixStart ) ;
                    if ( cnt > 0 )
                        System.Array.Copy( oBitmap, _linenr * FBitWidth + _pixStart, _buffer, _offset, cnt ) ;
                    else
                        cnt = 0 ;
                }
            }
            else
            {
                // A 24-bit line is fetched into a temporary buffer. getLine's byte count divided
                // by 3 gives the pixel count.
                byte[] line = new byte[ 3 * _pixCount ] ;
                cnt = getLine( line, 0, _linenr, 3 * _pixStart, 3 * _pixCount ) / 3 ;
                // Each pixel is built from the blue, green and red bytes with alpha 0xFF, so it
                // comes out opaque.
                for ( int i = 0 ; i < cnt ; i++ )
                    _buffer[ _offset + i ] = unchecked( (int)0xFF000000 ) | ( line[ 3 * i + 2 ] << 16 ) |
                                             ( line[ 3 * i + 1 ] << 8 ) | line[ 3 * i ] ;
            }

            return cnt ;
        }

        /// <summary>
        /// Applies the band order of bandsMap to an ARGB bitmap: output band k (0 red, 1 green,
        /// 2 blue, 3 alpha) takes the pixel's band bandsMap[k]. An unused colour band (negative)
        /// turns black; an unused alpha band keeps the pixel's alpha.
        /// </summary>
        protected internal void finalARGBMap( int[] _bitmap, int _width, int _height )
        {
            // src holds red, green, blue and alpha at indexes 0 to 3, the numbering that bandsMap
            // uses.
            int[] src = new int[ 4 ] ;
            // The count keeps the loop inside a bitmap that is shorter than _width × _height.
            int count = System.Math.Min( _bitmap.Length, _width * _height ) ;

            for ( int i = 0 ; i < count ; i++ )
            {
                int p = _bitmap[ i ] ;
                src[ 0 ] = ( p >> 16 ) & 0xFF ;
                src[ 1 ] = ( p >> 8  ) & 0xFF ;
                src[ 2 ] =   p         & 0xFF ;
                src[ 3 ] = ( p >> 24 ) & 0xFF ;

                // Entries below 0 or from 4 up both count as unused. Example: bandsMap {2, 1, 0,
                // -1} turns pixel 0xFF112233 into 0xFF332211; red and blue swap and alpha is kept.
                int r = ( bandsMap[ 0 ] >= 0 && bandsMap[ 0 ] < 4 ) ? src[ bandsMap[ 0 ] ] : 0 ;
                int g = ( bandsMap[ 1 ] >= 0 && bandsMap[ 1 ] < 4 ) ? src[ bandsMap[ 1 ] ] : 0 ;
                int b = ( bandsMap[ 2 ] >= 0 && bandsMap[ 2 ] < 4 ) ? src[ bandsMap[ 2 ] ] : 0 ;
                int a = ( bandsMap[ 3 ] >= 0 && bandsMap[ 3 ] < 4 ) ? src[ bandsMap[ 3 ] ] : src[ 3 ] ;

                _bitmap[ i ] = ( a << 24 ) | ( r << 16 ) | ( g << 8 ) | b ;
            }
        }

        /// <summary>
        /// Same body as the base getLine but not virtual, so a call here gets this reading even
        /// when a derived layer overrides getLine.
        /// </summary>
        protected internal int getLineBasic(   byte[] _buffer,
                                    int _offset,
                                    int _linenr,
                                    int _start,
                                    int _bytes
                                  )
        {
            int sx, dx, mw, mc, dox, i, last;
            DRAROVEL_Color mt,
                       zt ;

            int         psw             ;
            psw = 0 ;

            if ( oBitmap != null )
            {
                if ( _linenr < FBitHeight )
                {
                    dox = _bytes / 3;
                    sx = _start / 3;
                    mw = FBitWidth - sx;

                    if ( mw < dox )
                        dox = mw;

                    if ( dox > 0 )
                    {
                        psw = dox * 3;
                        mc = _linenr * FBitWidth + sx;
                        last = dox - 1;

                        for ( i = 0 ; i <= last ; i++ )
                        {
                            _buffer[ _offset + i * 3 + 0 ] = (byte)( oBitmap[ mc + i ]       );
                            _buffer[ _offset + i * 3 + 1 ] = (byte)( oBitmap[ mc + i ] >> 8  );
                            _buffer[ _offset + i * 3 + 2 ] = (byte)( oBitmap[ mc + i ] >> 16 );
                        }
                    }
                }
            }
            else if ( ( oGrid != null ) && ( _linenr < FCellHeight ) )
            {
                dox = _bytes / 3;
                sx = _start / 3;
                mw = FCellWidth - sx;

                if ( mw < dox )
                    dox = mw;

                if ( dox > 0 )
                {
                    psw   = 3*dox;
                    dx = 0;

                    dox = dox + sx;

                    GetColorRamp( FNoDataValue ) ;

                    last = dox - 2;

                    for ( i = sx ; i <= last ; i++ )
                    {
                        if ( oGrid[ _linenr ][ i ] == FNoDataValue )
                        {
                            mt = colorNoData ;
                            _buffer[ _offset + dx + 0 ] = mt.B ;
                            _buffer[ _offset + dx + 1 ] = mt.G ;
                            _buffer[ _offset + dx + 2 ] = mt.R ;

                            makeTransparent = true ;
                        }
                        else
                        {
                            mt = GetColorRamp(oGrid[_linenr][i]) ;
                            _buffer[_offset + dx + 0] = mt.B;
                            _buffer[_offset + dx + 1] = mt.G;
                            _buffer[_offset + dx + 2] = mt.R;
                        }
                        dx = dx + 3;
                    }

                    if ( oGrid[ _linenr ][ dox - 1 ] == FNoDataValue )
                    {
                        zt = colorNoData ;
                        makeTransparent = true ;
                    }
                    else
                    {
                        zt = GetColorRamp(oGrid[_linenr][dox - 1]) ;
                    }

                    _buffer[ _offset + dx + 0 ] = zt.B ;
                    _buffer[ _offset + dx + 1 ] = zt.G ;
                    _buffer[ _offset + dx + 2 ] = zt.R ;
                }
            }

            return psw ;
        }

        /// <summary>
        /// Fills _buffer from _offset with one alpha byte per pixel, for _bytes pixels from pixel
        /// _start. It returns _bytes whichever source is used, and leaves the buffer unchanged when
        /// there is no bitmap and the layer is not partly transparent.
        /// </summary>
        protected internal virtual int getAlphaLine(   byte[] _buffer,
                                        int _offset,
                                        int _linenr,
                                        int _start,
                                        int _bytes
                                      )
        {
            int mc, i, last;
            DRAROVEL_Color  it  = new DRAROVEL_Color();
            DRAROVEL_ParamsSectionPixel ips      ;
            int         jj                   ;

            int         psw             ;
            psw = _bytes;

            if ( oBitmap != null )
            {
                // Bitmap rows are stepped by baseCellWidth here, not by FBitWidth.
                mc = _linenr * baseCellWidth + _start;
                last = _bytes -1;

                for ( i = 0 ; i <= last ; i++ )
                {
                    // DRAROVEL_Color takes the ARGB value, and its A gives the top byte.
                    it.ARGB = (uint)( oBitmap[ mc + i ] );
                    _buffer[ i + _offset ] = it.A ;
                }
            }
            else if ( isPartialTransparent )
            {
                ips = Params    ;
                // AlphaBand counts from 1. workAlpha holds 3 bytes per pixel from index 0, and jj
                // picks the byte of that band. Example: AlphaBand 3 gives jj 2, so workAlpha[3i +
                // 2].
                jj  = ips.Pixel.AlphaBand - 1;

                if ( workAlpha != null )
                {
                    last = _bytes -1;

                    for ( i = 0 ; i <= last ; i++ )
                    {
                        _buffer[ i + _offset ] = workAlpha[ 3*i + jj ] ;
                    }
                }
                else
                {
                    last = _bytes -1;

                    for ( i = 0 ; i <= last ; i++ )
                    {
                        // Without alpha data every pixel is fully opaque.
                        _buffer[ i + _offset ] = 255 ;
                    }
                }
            }

            return psw ;
        }

        /// <summary>
        /// Symmetric: the weight depends on |_dval| and is 0 from a distance of 3 outward. Inside
        /// that, it is nyquistSinc of the distance times nyquistSinc of a third of it.
        /// </summary>
        protected internal float lanczos3(   float _dval
                                  )
        {
            float           res             ;

            if ( _dval < 0 )
                _dval = -_dval;

            if ( _dval < 3 )
                res = nyquistSinc( _dval ) * nyquistSinc( _dval / 3 ) ;
            else
                res = 0;

            return res ;
        }

        /// <summary>
        /// A triangle weight: 1 at 0, falling to 0 at a distance of 1. Example: 0.25 gives 0.75 and
        /// -0.5 gives 0.5.
        /// </summary>
        protected internal float linear(   float _dval
                                )
        {
            float res;

            if ( _dval < 0 )
                _dval = -_dval;

            if ( _dval < 1 )
                res = 1 - _dval;
            else
                res = 0;

            return res ;
        }

        /// <summary>
        /// Reads the cell at column _pt.X and row _pt.Y into _ar: one value for a grid, three bands
        /// for an image. Returns false when _ar is too short or when getNativeLine does not deliver
        /// exactly one value.
        /// </summary>
        protected internal virtual bool getNativeValue(   System.Drawing.Point _pt,
                                            double[] _ar
                                          )
        {
            float[]     temp            = null ;
            int         datacnt         ;

            int         kk              ;

            bool        result          ;

            if ( IsGridImage )
                datacnt = 1 ;
            else
                datacnt = 3 ;

            if ( ( _ar == null ? 0 : ( _ar ).Length ) < datacnt )
            {
                result = false ;
                return result ;
            }

            // temp holds exactly datacnt floats, so for an image getNativeLine's length test sees
            // 3 × 1 and picks the RGB layout.
            System.Array.Resize<float>( ref temp, datacnt);
            result = getNativeLine( temp, _pt.Y, _pt.X, 1 ) == 1 ;

            if ( result )
            {
                for ( kk = 0 ; kk < datacnt ; kk++ )
                {
                    _ar[ kk ] = temp[ kk ];
                }
            }

            System.Array.Resize<float>( ref temp, datacnt);

            return result ;
        }

        /// <summary>
        /// Reads up to _count values of row _linenr, from column _startIdx, into _buffer from index
        /// 0, and returns how many it delivered. It reads from the temporary file, from oGrid, or
        /// from pixels, in that order of preference.
        /// </summary>
        protected internal virtual int getNativeLine(   float[] _buffer,
                                          int _linenr,
                                          int _startIdx,
                                          int _count
                                        )
        {
            int[]      _rgbValues     = null ;
            int         i               ;
            int         j               ;
            int         len             ;
            int psw;
            psw = 0;

            if ( _buffer == null )
            {
                psw = 0 ;
                return psw ;
            }

            // The count is clipped to baseCellWidth. Example: baseCellWidth 100, _startIdx 90 and
            // _count 20 deliver 10; a start at or past the row's end delivers 0.
            if ( _startIdx + _count > baseCellWidth )
                psw = baseCellWidth - _startIdx ;
            else
                psw = _count ;

            if ( psw <= 0 )
            {
                psw = 0 ;
                return psw ;
            }

            j = psw;

            if (tempFileStream != null)
            {
                // The file holds 4-byte floats with rows of baseCellWidth; the long arithmetic
                // keeps the offset from overflowing int.
                tempFileStream.Position = ( ( (long)_linenr*baseCellWidth + _startIdx ) * 4L );

                for ( i = 0 ; i < psw ; i++ )
                {
                    tempFileStream.ReadSingle( ref _buffer[i], 4 );
                }
            }
            else if ( oGrid != null )
            {
                // For oGrid the row is checked against FBitHeight; a row past it delivers 0.
                if (_linenr < FBitHeight)
                {
                    for ( i = 0 ; i < psw ; i++ )
                    {
                        _buffer[i] = (float)oGrid[_linenr][i + _startIdx];
                    }
                }
                else
                    psw = 0;
            }
            else
            {
                // Pixel source: an ARGB line is fetched and the buffer's length decides the
                // layout.
                System.Array.Resize<int>( ref _rgbValues, j);

                getLinePixels( _rgbValues, 0, _linenr, _startIdx, j ) ;

                len = ( _buffer ).Length ;

                // Example with psw 10: a buffer of 30 gets red, green, blue per pixel, and one of
                // 40 adds alpha. Another length at 1 to 8 bits per pixel gets palette indexes;
                // otherwise one band is chosen by GridBand.
                if ( len == 3 * psw )
                {
                    for ( i = 0 ; i < psw ; i++ )
                    {
                        _buffer[i * FBandsCount + 0] = ( _rgbValues[i] >> 16 & 255 );
                        _buffer[i * FBandsCount + 1] = ( _rgbValues[i] >>  8 & 255 );
                        _buffer[i * FBandsCount + 2] = ( _rgbValues[i] >>  0 & 255 );
                    }
                }
                else if ( len == 4 * psw )
                {
                    for ( i = 0 ; i < psw ; i++ )
                    {
                        _buffer[i * FBandsCount + 0] = ( _rgbValues[i] >> 16 & 255 );
                        _buffer[i * FBandsCount + 1] = ( _rgbValues[i] >>  8 & 255 );
                        _buffer[i * FBandsCount + 2] = ( _rgbValues[i] >>  0 & 255 );
                        _buffer[i * FBandsCount + 3] = ( _rgbValues[i] >> 24 & 255 );
                    }
                }
                else if ( ( bitsPerPixel >= 1 ) && ( bitsPerPixel <= 8 ) )
                {
                    for ( i = 0 ; ( i < len ) && ( i < psw ) ; i++ )
                    {
                        // paletteIndex maps each ARGB value to the float stored for that pixel.
                        _buffer[ i ] = paletteIndex( _rgbValues[ i ] );
                    }
                }
                else
                {
                    // len is clipped to the fetched line, so a buffer longer than psw is not
                    // filled from past it.
                    if ( len > ( _rgbValues ).Length )
                        len = ( _rgbValues ).Length ;

                    // GridBand 1 reads red, 2 green and 3 blue. Any other value leaves the buffer
                    // as it is, though psw is still returned.
                    switch(GridBand)
                    {
                        case 1:
                        {
                            for ( i = 0 ; i < len ; i++ )
                            {
                                _buffer[i] = (float)( _rgbValues[i] >> 16 & 255 );
                            }

                            break;
                        }

                        case 2:
                        {
                            for ( i = 0 ; i < len ; i++ )
                            {
                                _buffer[i] = (float)( _rgbValues[i] >>  8 & 255 );
                            }

                            break;
                        }

                        case 3:
                        {
                            for ( i = 0 ; i < len ; i++ )
                            {
                                _buffer[i] = (float)( _rgbValues[i] & 255 );
                            }

                            break;
                        }
                    }
                }

                _rgbValues = null ;
            }
            return psw ;
        }

        /// <summary>
        /// Gives one gray value per pixel of the line, using the weights 0.299, 0.587 and 0.114 for
        /// red, green and blue. -99999 marks pixels that are transparent, or whose associated alpha
        /// is 0; the min/max scans skip that value.
        /// </summary>
        protected internal virtual int getNativeLineGrayGrid(   float[] _buffer,
                                                 int _linenr,
                                                 int _startIdx,
                                                 int _count
                                               )
        {
            int         psw             ;
            int         i               ;
            int         j               ;
            float[]     temp            = null ;
            int[] val = null;
            int red                     ;
            int cnt                     ;
            int bpp                     ;
            int idx                     ;

            int         nbpb            ;

            psw = 0 ;

            if ( _buffer == null )
            {
                psw = 0 ;
                return psw ;
            }

            if ( ( _startIdx + _count ) > baseCellWidth )
                psw = baseCellWidth - _startIdx ;
            else
                psw = _count ;

            if ( psw <= 0 )
            {
                psw = 0 ;
                return psw ;
            }

            // A bitsPerPixel of 0 is replaced by 8 bits per band, and the field keeps the new
            // value for later calls.
            if ( bitsPerPixel == 0 )
                bitsPerPixel = ( 8*FBandsCount ) ;

            // i, j and cnt are the offsets of the three weighted bands within a pixel's bpp
            // values. For a single band all three are 0, so the weights add to 1 and the value
            // passes through unchanged: 200 gives 200.
            i = 0;
            j = 1;
            cnt = 2;

            // bpp is the number of values per pixel in temp: the band count for planar data,
            // otherwise 3 for several bands, and the band count (normally 1) for one band.
            if ( FBandsCount > 1 )
            {
                if ( isPlanar1 )
                    red = FBandsCount;
                else
                    red = 3 ;

                bpp = red;
            }
            else
            {
                if ( ( bitsPerPixel <= 8 ) || ( FBandsCount == 1 ) )
                {
                    bpp = FBandsCount;

                    if ( bpp == 1 )
                    {
                        j = 0;

                        cnt = 0;
                    }
                }
                else
                    bpp = 3;
            }


            // red is reused here as the buffer size, bpp × psw.
            red = bpp * psw;

            // nbpb is the bits per band. Example: 24 bits over 3 bands gives 8 and takes the ARGB
            // path; 48 over 3 gives 16 and takes the native path.
            if ( FBandsCount > 0 )
                nbpb = bitsPerPixel / FBandsCount;
            else
                nbpb = 8 ;

            if ( nbpb <= 8 )
            {
                System.Array.Resize<int>( ref val, red);

                getLinePixels( val, 0, _linenr, _startIdx, psw ) ;

                // With partial transparency an alpha below 127 gives -99999. Example: red 100,
                // green 200 and blue 50 give 29.9 + 117.4 + 5.7 = 153.0.
                if ( isPartialTransparent )
                {
                    for ( idx = 0 ; idx < psw ; idx++ )
                    {
                        if ( ( ( val[ idx ] >> 24 & 255 ) ) < 127 )
                            _buffer[ idx ] = -99999.0f ;
                        else
                            _buffer[ idx ] = (float)( ( ( val[ idx ] >> 16 & 255 ) ) * 0.299 + ( ( val[ idx ] >> 8 & 255 ) ) * 0.587 + ( ( val[ idx ] >> 0 & 255 ) ) * 0.114 );
                    }
                }
                else
                {
                    for ( idx = 0 ; idx < psw ; idx++ )
                    {
                        _buffer[ idx ] = (float)( ( val[ idx ] >> 16 & 255 ) * 0.299 + ( val[ idx ] >> 8 & 255 ) * 0.587 + ( val[ idx ] >> 0 & 255 ) * 0.114 );
                    }
                }

                val = null;
            }
            else
            {
                System.Array.Resize<float>( ref temp, red);

                getNativeLine( temp, _linenr, _startIdx, psw ) ;

                // With two bands and associated alpha, a second band of 0 marks the pixel
                // transparent. Otherwise the first band's value is used without weighting.
                if ( ( FBandsCount == 2 ) && ( alphaAssociated ) )
                {
                    for ( idx = 0 ; idx < psw ; idx++ )
                    {
                        if ( temp[ 2*idx + 1 ] == 0 )
                            _buffer[ idx ] = -99999.0f ;
                        else
                            _buffer[ idx ] = temp[ 2*idx ] ;
                    }
                }
                else
                {
                    for ( idx = 0 ; idx < psw ; idx++ )
                    {
                        _buffer[ idx ] = (float)( temp[bpp * idx + i] * 0.299 + temp[bpp * idx + j] * 0.587 + temp[bpp * idx + cnt] * 0.114 );
                    }
                }

                temp = null;
            }
            return psw ;
        }

        /// <summary>
        /// Scans sampled rows for the smallest and largest valid value and stores them in FMinZ,
        /// FMaxZ and FExtent3D. If no valid value is found, the starting values stay: FMinZ 3.4e+38
        /// above FMaxZ -3.4e+38.
        /// </summary>
        protected internal virtual void prepareMinMaxZ(   double _zoom = -1.0
                                         )
        {
            int         i               ;
            int         j               ;
            int         k               ;
            int         pixct           ;
            double      vl              ;
            float[]     ln              = null ;

            FMinZ =  3.4e+38f ;
            FMaxZ = -3.4e+38f ;

            // mmzgbn records which band the range was scanned for.
            mmzgbn = FGridBand ;

            // FMinZ and FMaxZ are already reset above, and prepareMinMaxZGray relies on that
            // because it does not reset them itself.
            if ( ( FGridBand == 0 ) && ( rgbAsGrid ) )
            {
                // use the version expecting the ramp to be applied to grayscale image as
                // the same version will be used to generated from pixel value to elevation
                prepareMinMaxZGray(-1) ;
                return ;
            }

            Alive();

            // A zoom in (0, 1] samples FBitHeight × zoom rows, rounded and at least 1; otherwise
            // at most 900 rows. Example: 3000 rows at zoom 0.1 give 300.
            if ( ( _zoom > 0 ) && ( _zoom <= 1 ) )
            {
                int rows = (int)(  LorlaRel.RTL.__Global.RoundS    ( FBitHeight*_zoom )  );

                if ( rows == 0 )
                    pixct = 1 ;
                else
                    pixct = rows;
            }
            else
            {
                if ( 900 > FBitHeight )
                    pixct = FBitHeight;
                else
                    pixct = 900;
            }

            // vl is the step between sampled rows. Example: 3000 rows over 900 samples gives
            // 3.333, so rows 0, 3, 6, 9, 13 and so on.
            vl = ( (double)FBitHeight / pixct );

            // The buffer is sized for all bands, but only the first FBitWidth entries are scanned.
            System.Array.Resize<float>( ref ln, ( FBitWidth * FBandsCount ) ) ;

            for ( k = 0 ; k < pixct ; k++ )
            {
                i = (int)(  LorlaRel.RTL.__Global.TruncS    ( (double)k * vl )  );
                getNativeLine( ln, i, 0, FBitWidth ) ;

                for (j = 0; j < FBitWidth; j++)
                {
                    // -99999 is the marker from getNativeLineGrayGrid. A value at or beyond
                    // ±3.4e+38 is taken as no-data and stored in Params and FNoDataValue, so the
                    // rest of the scan skips it.
                    if ( ( ln[ j ] != FNoDataValue ) && ( ln[ j ] != -99999.0f ) )
                    {
                        if ( ( ln[ j ] <= -3.4e+38 ) || ( ln[ j ] >= 3.4e+38 ) )
                        {
                            Params.Pixel.GridNoValue = ln[ j ];
                            FNoDataValue = (float)Params.Pixel.GridNoValue ;
                        }
                        else
                        {
                            if ( ln[ j ] < FMinZ )
                                FMinZ = ln[ j ];
                            if ( ln[ j ] > FMaxZ )
                                FMaxZ = ln[ j ] ;
                        }
                    }
                }
            }

            System.Array.Resize<float>( ref ln, 0 );

            FExtent3D.ZMin = FMinZ ;
            FExtent3D.ZMax = FMaxZ ;
        }

        /// <summary>
        /// Scans the same sampled rows as prepareMinMaxZ but on gray values. It first sets a file
        /// scale and view and waits on getAsyncState. It only widens FMinZ and FMaxZ from whatever
        /// values they already hold.
        /// </summary>
        protected internal virtual void prepareMinMaxZGray(   double _zoom = -1.0
                                            )
        {
            int         i               ;
            int         j               ;
            int         k               ;
            int         pixct           ;
            double      vl              ;
            float[]     ln              = null ;

            int wdth                    ;
            int hgt                     ;
            int got                     ;

            System.Drawing.Rectangle vr ;

            bool        fin             ;
            bool        hr              ;
            bool        an              ;

            Alive();

            if ( ( _zoom > 0 ) && ( _zoom <= 1 ) )
            {
                int rows = (int)(  LorlaRel.RTL.__Global.RoundS    ( FBitHeight*_zoom )  );

                if ( rows == 0 )
                    pixct = 1 ;
                else
                    pixct = rows;
            }
            else
            {
                if ( 900 > FBitHeight )
                    pixct = FBitHeight;
                else
                    pixct = 900;
            }

            hgt = pixct ;
            // The scale that setFileScale returns sizes the requested width, wdth = trunc(scale ×
            // FBitWidth), and the rectangle handed to setFileView. Example: 0.5 with FBitWidth
            // 4000 gives 2000.
            vl = setFileScale(((double)FBitHeight / hgt), FBitHeight);

            wdth = (int)(  LorlaRel.RTL.__Global.TruncS    ( vl*FBitWidth )  );

            vr = LorlaRel.RTL.__Global.Rect( 0, 0, wdth, hgt ) ;
            setFileView(vr);

            // Below 1 the scale also shrinks the row step. Example: scale 0.5, FBitHeight 3000 and
            // pixct 900 give a step of 1.667.
            if ( vl < 1 )
               vl = vl*FBitHeight/pixct ;
            else
               vl = ( (double)FBitHeight / pixct );

            fin = true ;
            hr = false ;
            an = false ;

            // The loop repeats while getAsyncState leaves fin (its no-data flag) true; the base
            // sets it false, so the loop makes one pass. If the data is not yet ready and the
            // viewer's HourglassShake reports true, the read is aborted and the range is set to 0
            // to 255.
            while (fin)
            {
                getAsyncState(ref hr, ref an, ref fin);

                if ( ( !an ) && ( Viewer != null ) && ( Viewer.Ref.HourglassShake() ) )
                {
                    hr = true ;
                    getAsyncState(ref hr, ref an, ref fin);

                    FMaxZ = 255 ;
                    FMinZ = 0 ;

                    FExtent3D.ZMin = FMinZ ;
                    FExtent3D.ZMax = FMaxZ ;

                    return ;
                }
            }
            System.Array.Resize<float>( ref ln, FBitWidth ) ;

            for ( k = 0 ; k < pixct ; k++ )
            {
                i = (int)(  LorlaRel.RTL.__Global.TruncS    ( (double)k * vl )  );
                // Only wdth pixels are requested, and only the entries actually filled are scanned.
                got = getNativeLineGrayGrid( ln, i, 0, wdth ) ;

                // Only the entries the gray reader filled are scanned, with the same no-data rules
                // as prepareMinMaxZ.
                for (j = 0; j < got; j++)
                {
                    if ( ( ln[ j ] != FNoDataValue ) && ( ln[ j ] != -99999.0f ) )
                    {
                        if ( ( ln[ j ] <= -3.4e+38 ) || ( ln[ j ] >= 3.4e+38 ) )
                        {
                            Params.Pixel.GridNoValue = ln[ j ];
                            FNoDataValue = (float)Params.Pixel.GridNoValue ;
                        }
                        else
                        {
                            if ( ln[ j ] < FMinZ )
                                FMinZ = ln[ j ];
                            if ( ln[ j ] > FMaxZ )
                                FMaxZ = ln[ j ] ;
                        }
                    }
                }
            }

            System.Array.Resize<float>( ref ln, 0 );

            FExtent3D.ZMin = FMinZ ;
            FExtent3D.ZMax = FMaxZ ;
        }

        // Calculates the pixel size of the current pixel layer informaion
        //   based on a given pixel size (_pixelsize) (0 default).
        protected internal double calculatePixelsize(   double _pixelsize
                                        )
        {
            double      ratio           ;
            double      d               ;
            double      vl              ;

            // The square root of X × X is the absolute pixel width.
            vl = LorlaRel.RTL.__Global.Sqrt( FPixelSize.X * FPixelSize.X );

            if ( _pixelsize == 0 )
                d = vl ;
            else
            {
                // A negative size returns the layer's own pixel width, with no viewer scaling.
                if ( _pixelsize < 0 )
                {
                    d = vl;
                    return d;
                }

                d = _pixelsize ;
            }

            if ( Viewer == null ) 
                return d ;

            // ratio compares the projected width with the layer's own width. Example: |X| 2, a
            // projected width of 2000 over an extent of 1000 gives ratio 2; at zoom 0.5 the
            // default is 2 / 2 / 0.5 = 2, and a given size of 4 gives 2.
            ratio = ( ProjectedExtent.XMax - ProjectedExtent.XMin ) / ( Extent.XMax - Extent.XMin ) ;

            if ( _pixelsize == 0 )
                d = vl / ratio / Viewer.Ref.Zoom ;
            else
                d = _pixelsize / ratio ;

            return d ;
        }
    #endregion Private methods

        /// <summary>
        /// Renders the layer over _extent into the _width by _height ARGB bitmap. A needed
        /// transform or a rotation goes through a GridReprojector; otherwise the data is read
        /// directly. Grids are coloured by gridToARGBTable, after an optional grid operation, and
        /// images get the colour steps unless importMode is set. Empty sizes return true at once.
        /// </summary>
        protected internal virtual bool getBitmapPixels(
                                            DRAROVEL_Extent _extent,
                                            int[]  _bitmap,
                                            int    _width,
                                            int    _height
                                          )
        {
            bool        dec             ;
            DRAROVEL_Extent viewExt         ;

            int         k               ;
            int         j               ;
            global::Internal.GridReprojector lyr ;

            float       dbmn            = 0 ;
            float       dbmx            = 0 ;

            float       val             ;
            float       vax             ;
            int         cnt             ;

            int[] tbl = null;

            bool        result          ;

            result = true ;

            if ( ( _width == 0 ) || ( _height == 0 ) )
                return result ;

            if ( ( FBitWidth == 0 ) || ( FBitHeight == 0 ) )
                return result ;

            dec = transformNeed()  ||  baseRotation ;

            // j is the row count and k the column count. Both go by reference to the reprojector,
            // and the later steps use the values it leaves.
            j  = _height ;
            k  = _width ;

            if ( dec )
            {
                // When outCS is not set it takes the viewer's coordinate system, so later calls
                // take the else branch. The extent is then cut to its common part with
                // FProjectedExtent.
                if ( outCS == null )
                {
                    outCS = Viewer.Ref.CS ;
                    viewExt = __Global.GisCommonExtent( _extent, FProjectedExtent ) ;
                }
                else
                    viewExt = _extent ;

                // An empty common extent draws nothing and still returns true.
                if( ( viewExt.XMin == viewExt.XMax )  ||  ( viewExt.YMin == viewExt.YMax )  )
                    return result ;

                lyr = new global::Internal.GridReprojector( this );

                try
                {
                    if ( FIsGridImage )
                    {
                        srcGrid = __Global.InitializeGrid( j, k );

                        setNoDataTable( srcGrid ) ;
                        result = lyr.ReprojectGrid( srcGrid, _extent, ref k, ref j );

                        if ( (FGridOperation != null) && (!importMode) )
                        {
                            dstGrid = __Global.InitializeGrid( j, k );

                            setNoDataTable( dstGrid ) ;
                            // The grid operation fills dstGrid and reports its own range in dbmn
                            // and dbmx. FMinZ and FMaxZ hold that range only while dstGrid is
                            // coloured, and are then restored. Thresholds outside the restored
                            // range are pulled in and stored in Params; for example, FMinZ 0
                            // raises an FMinThresholdZ of -5 to 0.
                            if ( FGridOperation( this, _extent, srcGrid, ref dstGrid, k, j, ref dbmn, ref dbmx ) )
                            {
                                vax = FMinZ;
                                val = FMaxZ;
                                FMinZ = dbmn;
                                FMaxZ = dbmx;
                                gridToARGBTable( _extent, _bitmap, dstGrid, k, j );
                                FMinZ = vax;

                                if ( FMinThresholdZ < FMinZ )
                                {
                                    FMinThresholdZ = FMinZ;
                                    Params.Pixel.MinHeightThreshold = FMinZ;
                                }

                                FMaxZ = val;
                                if ( FMaxThresholdZ > FMaxZ )
                                {
                                    FMaxThresholdZ = FMaxZ;
                                    Params.Pixel.MaxHeightThreshold = FMaxZ;
                                }
                                // When the operation returns false, the unchanged srcGrid is
                                // coloured instead.
                                dstGrid = null;
                            }
                            else
                                gridToARGBTable( _extent, _bitmap, srcGrid, k, j );
                        }
                        else
                            gridToARGBTable( _extent, _bitmap, srcGrid, k, j );

                        srcGrid = null;
                    }
                    else
                    {
                        // For images, the reprojected ARGB pixels are written straight into
                        // _bitmap.
                        result = lyr.ReprojectBitmap( _bitmap, _extent, ref k, ref j ) ;

                        if ( ! importMode )
                        {
                            // addTransparency is given _width and _height, while the later steps
                            // use the k and j the reprojection left. The steps run in the order
                            // written: transparency, simple RGB, full RGB, pixel operation, gray,
                            // then full correction.
                            if ( makeTransparent )
                                addTransparency( _bitmap, _width, _height ) ;

                            // Simple correction
                            if ( makeRGBMap )
                                simpleRGBCorrection( _bitmap, k, j ) ;

                            // to full color
                            if ( makeFullRGBMap )
                                this.fullRGBCorrection( _bitmap, k, j ) ;

                            // do Pixel operation
                            if ( FPixelOperation != null )
                            {
                                // The pixel operation writes into tbl of k × j entries, which is
                                // copied back over _bitmap only when it returns true.
                                cnt = j*k;

                                System.Array.Resize< int > ( ref tbl, cnt ) ;

                                if ( FPixelOperation( this, _extent, _bitmap, ref tbl, k, j ) )
                                {
                                    cnt = k*j;
                                    System.Array.Copy (  (System.Array)tbl, 0, (System.Array)_bitmap, 0, cnt  );
                                }

                                tbl = null;
                            }
                            // colors correction
                            if ( ( Params.Pixel.GrayScale ) || ( isGrayScaleImage ) )
                                ARGB2Gray( _bitmap, ( k * j )) ;

                            // Colors processing
                            if ( ( makeSomeCorrection ) || ( makeColorsByVals ) )
                                fullCorrection( _bitmap, k, j ) ;

                        } // !importMode
                    }
                }
                finally
                {
                    {
                        // The reprojector is freed in finally, so this also happens when
                        // reprojection or a colour step throws.
                        object t2 = lyr;
                        LorlaRel.RTL.__Global.FreeObject( ref t2 );
                        lyr = (global::Internal.GridReprojector)t2;
                    }
                }
            }
            else
            if ( FIsGridImage )
            {
                // The direct grid path matches the reprojected one, except that getGridData fills
                // srcGrid.
                srcGrid = __Global.InitializeGrid( j, k );

                setNoDataTable( srcGrid ) ;

                result = getGridData( _extent, srcGrid ) ;


                if ( (FGridOperation != null) && (!importMode) )
                {
                    dstGrid = __Global.InitializeGrid( j, k );

                    setNoDataTable( dstGrid ) ;

                    if ( FGridOperation( this, _extent, srcGrid, ref dstGrid, k, j, ref dbmn, ref dbmx ) )
                    {
                        vax = FMinZ;
                        val = FMaxZ;
                        FMinZ = dbmn;
                        FMaxZ = dbmx;
                        gridToARGBTable( _extent, _bitmap, dstGrid, k, j );
                        FMinZ = vax;

                        if ( FMinThresholdZ < FMinZ )
                        {
                            FMinThresholdZ = FMinZ;
                            Params.Pixel.MinHeightThreshold = FMinZ;
                        }

                        FMaxZ = val;
                        if ( FMaxThresholdZ > FMaxZ )
                        {
                            FMaxThresholdZ = FMaxZ;
                            Params.Pixel.MaxHeightThreshold = FMaxZ;
                        }

                        dstGrid = null;
                    }
                    else
                        gridToARGBTable( _extent, _bitmap, srcGrid, k, j );
                }
                else
                    gridToARGBTable( _extent, _bitmap, srcGrid, k, j );

                srcGrid = null;
            }
            else
            {
                // Unlike the reprojected path, makeColorsByVals also triggers fullRGBCorrection
                // here, and the pixel operation runs only when the read succeeded.
                result = getBitmapData( _extent, _bitmap, k, j ) ;
                // Colors processing
                if ( ! importMode )
                {
                    if ( makeTransparent )
                        addTransparency( _bitmap, _width, _height ) ;

                    // Simple correction
                    if ( makeRGBMap )
                        simpleRGBCorrection( _bitmap, _width, _height ) ;

                    // to full color
                    if ( ( makeFullRGBMap ) || ( makeColorsByVals ) )
                        fullRGBCorrection( _bitmap, _width, _height ) ;

                    // do Pixel operation
                    if ( (FPixelOperation != null) && (result) )
                    {
                        cnt = j*k;

                        System.Array.Resize< int > ( ref tbl, cnt ) ;

                        if ( FPixelOperation( this, _extent, _bitmap, ref tbl, k, j ) )
                        {
                            cnt = k*j;
                            System.Array.Copy (  (System.Array)tbl, 0, (System.Array)_bitmap, 0, cnt  );
                        }

                        tbl = null;
                    }
                    // Colors correction
                    if ( ( Params.Pixel.GrayScale ) || ( isGrayScaleImage ) )
                        ARGB2Gray( _bitmap, ( k * j )) ;

                    // Colors processing
                    if ( ( makeSomeCorrection ) || ( makeColorsByVals ) )
                        fullCorrection( _bitmap, k, j ) ;

                } // !importMode
            }

            return result ;
        }

        protected internal LorlaRel.RTL.DRAROVEL_BaseStream openBufferedFileStream(   string _path
                                                                          )
        {
            LorlaRel.RTL.DRAROVEL_BaseStream result ;

            // Returns a new read-mode buffered stream over _path; the caller owns it.
            result = new DRAROVEL_BufferedFileStream( _path, DRAROVEL_StreamMode.Read ) ;

            return result ;
        }
    
        /// <summary>
        /// Colour of a grid value: the altitude zones when set, else the colour ramp over the
        /// height range, else grey from black (lowest) to white (highest); shaded when the grid is
        /// shaded. The no-data value gives colorNoData.
        /// </summary>
        /// <param name="_val">grid value</param>
        /// <returns>colour of the value</returns>
        public DRAROVEL_Color GetColorRamp( double _val )
        {
            ColorContext ctx ;
            DRAROVEL_Color res ;
            double pos ;
            int i ;

            // No-data is checked first, so neither the altitude zones nor the ramp ever see it.
            if ( _val == FNoDataValue )
                return colorNoData ;

            ctx.self = this ;
            ctx._val = (float)_val ;

            // d5ff keeps the zone found last as the first guess for the next value.
            if ( useAltitudeZones )
                return altitudeZonesColor( ref ctx, (float)_val, ref d5ff ) ;

            // Position on the height range in percent, as the ramp indexes are.
            if ( FMaxZ > FMinZ )
                pos = ( _val - FMinZ ) / ( FMaxZ - FMinZ ) * 100 ;
            else
                pos = 0 ;
            pos = LorlaRel.RTL.__Global.Max( 0d, LorlaRel.RTL.__Global.Min( 100d, pos ) ) ;

            if ( useColorRamp && ( assignedColorRamp != null ) && ( assignedColorRamp.Length > 0 ) )
            {
                // A position above every ramp index takes the last colour. Otherwise the first
                // stop whose Index is not below pos is interpolated in RGB with the stop before
                // it. Example: stops at 0, 50 and 100 with pos 25 give the colour halfway between
                // the stops at 0 and 50; pos at or below the first index gives the first colour.
                res = assignedColorRamp[ assignedColorRamp.Length - 1 ].RGB ;
                for ( i = 0 ; i < assignedColorRamp.Length ; i++ )
                {
                    if ( pos > assignedColorRamp[ i ].Index )
                        continue ;
                    if ( i == 0 )
                        res = assignedColorRamp[ 0 ].RGB ;
                    else
                        res = __Global.GradientColor( assignedColorRamp[ i - 1 ].RGB, assignedColorRamp[ i ].RGB,
                                                      assignedColorRamp[ i - 1 ].Index, assignedColorRamp[ i ].Index,
                                                      pos, DRAROVEL_ColorInterpolationMode.RGB, 1 ) ;
                    break ;
                }
            }
            else
            {
                // Grey runs from 0 at pos 0 to 255 at pos 100. When FMaxZ is not above FMinZ, pos
                // is 0 and the colour is black.
                byte g = (byte)LorlaRel.RTL.__Global.RoundS( pos * 255 / 100 ) ;
                res = DRAROVEL_Color.FromRGB( g, g, g ) ;
            }

            // Shading is applied last, to either the ramp colour or the grey.
            if ( isShadow )
                res = shadowColor( ref ctx, res ) ;

            return res ;
        }

        /// <summary>
        /// Reads _count native grid values of row _line from column _start into _buffer, which
        /// is grown when it is too short.
        /// </summary>
        /// <param name="_buffer">values read</param>
        /// <param name="_line">row number</param>
        /// <param name="_start">first column</param>
        /// <param name="_count">number of values</param>
        /// <returns>number of values read</returns>
        public int ReadGridLine( ref float[] _buffer, int _line, int _start, int _count )
        {
            // The buffer is grown but never shrunk, and ref hands any new array back to the
            // caller. Values are written from index 0, not from _start.
            if ( ( _buffer == null ) || ( _buffer.Length < _count ) )
                System.Array.Resize<float>( ref _buffer, _count ) ;
            return getNativeLine( _buffer, _line, _start, _count ) ;
        }

        /// <summary>
        /// Reads the pixel at a map point: its colour, its native value(s) (one for a grid, three
        /// bands for an image) and whether it is transparent (a grid no-data value).
        /// </summary>
        /// <param name="_ptg">point in the layer's units</param>
        /// <param name="_rgbMapped">colour of the pixel</param>
        /// <param name="_nativesVals">native values of the pixel</param>
        /// <param name="_transparency">true if the pixel is transparent</param>
        /// <returns>true if the point lies on the layer and the pixel could be read</returns>
        public virtual bool Locate( DRAROVEL_Point _ptg,
                                    ref DRAROVEL_Color _rgbMapped,
                                    ref double[] _nativesVals,
                                    ref bool _transparency
                                  )
        {
            // Locate passes 0 as the pixel size, which the base LocateEx does not use.
            return LocateEx( _ptg, ref _rgbMapped, ref _nativesVals, ref _transparency, 0 ) ;
        }

        /// <summary>
        /// As Locate; _pixelsize is the map size of a screen pixel, for layers that read from a
        /// resolution level.
        /// </summary>
        /// <param name="_ptg">point in the layer's units</param>
        /// <param name="_rgbMapped">colour of the pixel</param>
        /// <param name="_nativesVals">native values of the pixel</param>
        /// <param name="_transparency">true if the pixel is transparent</param>
        /// <param name="_pixelsize">map size of a screen pixel</param>
        /// <returns>true if the point lies on the layer and the pixel could be read</returns>
        public virtual bool LocateEx( DRAROVEL_Point _ptg,
                                      ref DRAROVEL_Color _rgbMapped,
                                      ref double[] _nativesVals,
                                      ref bool _transparency,
                                      double _pixelsize
                                    )
        {
            System.Drawing.Point pt ;
            double[] vals ;

            // The extent test includes its edges.
            if ( ( _ptg.X < Extent.XMin ) || ( _ptg.X > Extent.XMax ) ||
                 ( _ptg.Y < Extent.YMin ) || ( _ptg.Y > Extent.YMax ) )
                return false ;

            // The cell from MapToRaster must lie within FCellWidth and FCellHeight.
            pt = MapToRaster( _ptg, null ) ;
            if ( ( pt.X < 0 ) || ( pt.Y < 0 ) || ( pt.X >= FCellWidth ) || ( pt.Y >= FCellHeight ) )
                return false ;

            // A new array is made on each call, and the caller's array is replaced only when the
            // read succeeds.
            vals = new double[ IsGridImage ? 1 : 3 ] ;
            if ( !getNativeValue( pt, vals ) )
                return false ;

            _nativesVals = vals ;
            if ( IsGridImage )
            {
                // Grid cells get their colour from GetColorRamp. Image bands are cast to bytes and
                // are never reported as transparent.
                _transparency = vals[ 0 ] == FNoDataValue ;
                _rgbMapped = GetColorRamp( vals[ 0 ] ) ;
            }
            else
            {
                _transparency = false ;
                _rgbMapped = DRAROVEL_Color.FromRGB( (byte)vals[ 0 ], (byte)vals[ 1 ], (byte)vals[ 2 ] ) ;
            }

            return true ;
        }
    }
}
