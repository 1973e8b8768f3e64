namespace LorlaRel.RENNORIX
{
    using System.IO;
    using System.Drawing;
    using System;
    using System.Threading;
    using LorlaRel.RTL;
    using System.Resources;
    using static LorlaRel.RTL.__Global;
    using static LorlaRel.RENNORIX.__Global;

    /// <summary>
    /// Class implementing single bitmap.
    /// </summary>
    public partial class DRAROVEL_LayerPixel:
                 DRAROVEL_Layer
    {
        /// <summary>
        ///  Scale Grid.
        /// <br />
        /// </summary>
        /// <param name="_srcGrid">
        /// 2D array representing source table
        /// </param>
        /// <param name="_dstGrid">
        /// 2D array representing destination table
        /// </param>
        /// <param name="_lstart">
        /// the column number of left side in destination table
        /// </param>
        /// <param name="_tstart">
        /// the row number of top side in destination table
        /// </param>
        /// <param name="_filtering">
        /// linear or sharp
        /// </param>
        /*$DRAROVEL_LayerPixel.ScaleGrid$*/
        public void ScaleGrid(float[][] _srcGrid, float[][] _dstGrid,
                              int _lstart, int _tstart,
                              DRAROVEL_ScalingFilter _filtering
                             )
        {
            #region in
            /*$DRAROVEL_LayerPixel.in$*/
            var _ng = new TScaleGridData()
            {
            _tstart = _tstart,
            _lstart = _lstart,
            _srcGrid = _srcGrid,
            _dstGrid = _dstGrid
            };
            #endregion
            float[] tmp = null;
            Internal.TContributorList[] contributions = null;
            // Returns without touching the destination when either grid is null, so a caller's
            // buffer keeps its previous contents.
            if ((_ng._srcGrid == null) || (_ng._dstGrid == null)) return;

            // Only the first row is measured for width; every other row is assumed to be at least
            // this long, because the loops index all rows up to srcWidth and dstWidth.
            _ng.srcHeight = _ng._srcGrid.Length;
            _ng.srcWidth = (_ng._srcGrid[0] != null) ? _ng._srcGrid[0].Length : 0;

            _ng.dstHeight = _ng._dstGrid.Length;
            _ng.dstWidth = (_ng._dstGrid[0] != null) ? _ng._dstGrid[0].Length : 0;

            // An empty dimension on either side leaves nothing to resample, and carrying on would
            // divide by zero in the scale ratio below.
            if ((_ng.srcWidth == 0) || (_ng.dstWidth == 0)) return;
            if ((_ng.srcHeight == 0) || (_ng.dstHeight == 0)) return;

            float resz;
            // Destinations six or fewer columns wide use a filter support of 1 instead of 3, which
            // keeps the kernel from reaching far beyond a tiny source.
            if (_ng.dstWidth <= 6)
                resz = 1f;
            else
                resz = 3f;
            try
            {
                // scaleX is a layer field, so a positive value left by an earlier call or by
                // SetCurrentFileScale wins over the ratio of these two grids. Only a zero or
                // negative value is replaced by destination over source, for example 1000 source
                // columns into 250 destination columns gives 0.25.
                if (scaleX <= 0)
                    scaleX = (double)_ng.dstWidth / _ng.srcWidth;
                _ng.scalex1 = (float)scaleX;
                // The vertical scale is the horizontal scale corrected by the ratio of the two
                // axis ratios. For 1000x500 into 250x250, the horizontal scale is 0.25, the axis
                // ratios are 4 and 2, so scaley1 = 0.25 * (4 / 2) = 0.5.
                _ng.scaley1 = (float)(_ng.scalex1 *
                                      ((double)_ng.srcWidth / _ng.dstWidth /
                                       ((double)_ng.srcHeight / _ng.dstHeight)
                                      )
                                     );
                // Without antialiasing a plain stretch is used and none of the filter buffers
                // below are allocated.
                if (!FAntialias)
                    SimpleStretch(ref _ng);
                else
                {
                    // The contributor list is indexed both by destination column and by
                    // destination row, so it must hold the larger destination side.
                    int iResizeWidth = _ng.dstWidth;
                    if (_ng.dstWidth < _ng.dstHeight)
                        iResizeWidth = _ng.dstHeight;
                    
                    int iResizeHeight;

                    // currLine holds one source row in the first pass and one source column in the
                    // second, so it needs the larger source side. It is also never smaller than
                    // the contributor list size.
                    if (_ng.srcHeight > _ng.srcWidth)
                        iResizeHeight = _ng.srcHeight;
                    else
                        iResizeHeight = _ng.srcWidth;
                    
                    if (iResizeHeight < iResizeWidth)
                        iResizeHeight = iResizeWidth;
                    
                    Array.Resize(ref _ng.currLine, iResizeHeight);
                    // tmp stores the intermediate image of srcHeight rows by dstWidth columns.
                    // iResizeWidth * iResizeHeight is at least that large, because iResizeHeight
                    // >= srcHeight and iResizeWidth >= dstWidth.
                    int oSize = iResizeWidth * iResizeHeight;
                    Array.Resize(ref tmp, oSize);
                    Array.Resize(ref contributions, iResizeWidth);

                    float xwidth, ywidth;
                    // When shrinking (scale below 1) the filter support widens in proportion, so
                    // each output cell averages over every source cell it covers. With resz 3 and
                    // scale 0.5 the support is 6.
                    if (_ng.scalex1 < 1.0)
                        xwidth = resz / _ng.scalex1;
                    else
                        xwidth = resz;
                    if (_ng.scaley1 < 1.0)
                        ywidth = resz / _ng.scaley1;
                    else
                        ywidth = resz;

                    // The kernel touches at most about 2*width+1 source cells per output cell. The
                    // extra 3 slots added when W is resized cover rounding at the Floor/Ceil ends.
                    int maxContributors;
                    if (xwidth > ywidth)
                        maxContributors = (int)TruncS(2f * xwidth + 1f);
                    else
                        maxContributors = (int)TruncS(2f * ywidth + 1f);

                    Internal.TFilterFunction fscale;
                    // Any filter other than Lanczos3 falls back to linear.
                    if (_filtering == DRAROVEL_ScalingFilter.Lanczos3)
                        fscale = new Internal.TFilterFunction(lanczos3);
                    else
                        fscale = new Internal.TFilterFunction(linear);

                    // Upsampling/downsampling

                    /*$DRAROVEL_LayerPixel.resample_horiz$*/
                    {
                        float center;
                        int  iLeft, iRight;

                        int i = _ng._lstart;
                        // The loop runs over absolute destination columns from _lstart, so center
                        // is measured in the full image's coordinates, while idx keeps the slot
                        // relative to this tile.
                        int xsize = _ng.dstWidth + _ng._lstart;
                        while (i < xsize)
                        {
                            int idx = i - _ng._lstart;
                            contributions[idx].n = 0;
                            Array.Resize(ref contributions[idx].W, maxContributors + 3);
                            // Filter calculations
                            center = (float)((double)i / _ng.scalex1);
                            iLeft = FloorS(center - xwidth);
                            iRight = CeilS(center + xwidth);
                            for (int j = iLeft; j <= iRight; ++j)
                            {
                                // When shrinking, the kernel argument and result are both scaled
                                // by the scale factor, so the weights of a stretched kernel still
                                // add up to about the same total as an unstretched one. The factor
                                // 256 is applied in both branches alike.
                                if (_ng.scalex1 < 1.0)
                                    _ng.weight = fscale((center - j) * _ng.scalex1) * _ng.scalex1 * 256;
                                else
                                    _ng.weight = fscale(center - j) * 256;
                                // Zero-weight taps are skipped so that n counts only taps that
                                // contribute.
                                if (_ng.weight != 0.0)
                                {
                                    int k;
                                    // Taps outside the source are mirrored back inside. For
                                    // srcWidth 10: j = -2 maps to 2, and j = 11 maps to (10 - 11)
                                    // + 10 - 1 = 8.
                                    if (j < 0)
                                        k = -j;
                                    else if (j >= _ng.srcWidth)
                                        k = (_ng.srcWidth - j) + _ng.srcWidth - 1;
                                    else
                                        k = j;
                                    // n is read before it is incremented, so taps fill W from slot
                                    // 0 upward in order.
                                    int pixel = contributions[idx].n;
                                    contributions[idx].n++;
                                    contributions[idx].W[pixel].Pixel = k;
                                    contributions[idx].W[pixel].weight = _ng.weight;
                                }
                            }
                            i++;
                        }

                        // Apply filter to source row and place into Temp buffer.
                        for (int row = 0; row < _ng.srcHeight; ++row)
                        {
                            // The row is copied into currLine because H_Project reads its input
                            // through _ng rather than through a parameter.
                            for (int k = 0; k < _ng.srcWidth; ++k)
                                _ng.currLine[k] = _ng._srcGrid[row][k];

                            // tmp is laid out row-major with stride dstWidth, which the vertical
                            // pass depends on when it reads column col at col + k * dstWidth.
                            int target_pos = row * _ng.dstWidth;
                            for (int j = 0; j < _ng.dstWidth; j++)
                            {
                                float pixel = H_Project(
                                                        ref _ng,
                                                        contributions[j].n,
                                                        contributions[j].W
                                                       );
                                tmp[target_pos + j] = pixel;
                            }
                        }
                    }
                    /*$DRAROVEL_LayerPixel.resample_vert$*/
                    {
                        float center;

                        int iBottom, iTop;

                        // The vertical contributors overwrite the horizontal ones in the same
                        // array. This is only possible because the horizontal pass has already
                        // consumed all of its taps into tmp.
                        int i = _ng._tstart;
                        int xsize = _ng.dstHeight + _ng._tstart;
                        while( i < xsize)
                        {
                            int idx = i - _ng._tstart;
                            contributions[idx].n = 0;
                            Array.Resize(ref contributions[idx].W, maxContributors + 3);
                            // Filter calculations
                            center = (float)((double)i / _ng.scaley1);
                            iBottom = FloorS(center - ywidth);
                            iTop = CeilS(center + ywidth);
                            for (int j = iBottom; j <= iTop; ++j)
                            {
                                if (_ng.scaley1 < 1.0)
                                    _ng.weight = fscale((center - j) * _ng.scaley1) * _ng.scaley1 * 256;
                                else
                                    _ng.weight = fscale(center - j) * 256;
                                if (_ng.weight != 0.0)
                                {
                                    int k;
                                    // Mirroring at the top and bottom edges follows the same rule
                                    // as the horizontal pass, but uses srcHeight.
                                    if (j < 0)
                                        k = -j;
                                    else if (j >= _ng.srcHeight)
                                        k = (_ng.srcHeight - j) + _ng.srcHeight - 1;
                                    else
                                        k = j;

                                    int pixel = contributions[idx].n;
                                    contributions[idx].n++;
                                    contributions[idx].W[pixel].Pixel = k;
                                    contributions[idx].W[pixel].weight = _ng.weight;
                                }
                            }

                            i++;
                        }

                        // Apply filter to source col and place into destination buffer.
                        for (int col = 0; col < _ng.dstWidth; ++col)
                        {
                            for (int k = 0; k < _ng.srcHeight; ++k)
                            {
                                _ng.currLine[k] = tmp[col + k * _ng.dstWidth];
                            }
        
                            for (int j = 0; j < _ng.dstHeight; j++)
                            {
                                float pixel = H_Project(
                                                        ref _ng,
                                                        contributions[j].n,
                                                        contributions[j].W
                                                       );
                                // A result equal to -99999 is not written, so the destination cell
                                // keeps its previous value instead of receiving the no-data
                                // marker.
                                if (pixel != -99999.0f)
                                    _ng._dstGrid[j][col] = pixel;
                            }
                        }
                        // Free temporary arrays
                        for (int k = iResizeWidth - 1; k > -1; k--)
                        {
                            Array.Resize(ref contributions[k].W, 0);
                        }
                    }
                    // End: anti aliasing render.
                    Array.Resize(ref contributions, 0);
                }
            }
            finally
            {
                // The finally block drops the scratch buffers even when resampling throws, so a
                // large currLine is not kept alive on the layer data.
                tmp = null;
                _ng.currLine = null;
            }
        }


        /// <summary>
        /// Working data of ScaleGrid: the grids, their sizes, the scales (destination over
        /// source) and the line being filtered.
        /// </summary>
        internal struct TScaleGridData
        {
            public float[][] _srcGrid;
            public float[][] _dstGrid;
            public int _lstart;
            public int _tstart;
            public int srcWidth;
            public int srcHeight;
            public int dstWidth;
            public int dstHeight;
            public float scalex1;
            public float scaley1;
            public float weight;
            public float[] currLine;
        }

        /// <summary>
        /// Filters one output cell from currLine by its contributors; no-data cells do not
        /// contribute. Gives the no-data value when only no-data cells contribute and -99999
        /// when nothing contributes.
        /// </summary>
        internal float H_Project(ref TScaleGridData _ng, int _n, Internal.TContributor[] _w)
        {
            double sum = 0;
            double wsum = 0;
            bool nodata = false;
            float v;

            for (int i = 0; i < _n; i++)
            {
                v = _ng.currLine[_w[i].Pixel];
                if ((v == FNoDataValue) || (v == -99999f))
                {
                    nodata = true;
                    continue;
                }
                sum += v * _w[i].weight;
                wsum += _w[i].weight;
            }

            if (wsum != 0)
                return (float)(sum / wsum);
            if (nodata)
                return FNoDataValue;
            return -99999f;
        }

        /// <summary>
        /// ScaleGrid without antialiasing: each output cell takes the source cell it falls on.
        /// </summary>
        internal void SimpleStretch(ref TScaleGridData _ng)
        {
            int r, c;

            for (int j = 0; j < _ng.dstHeight; j++)
            {
                r = (int)TruncS((j + _ng._tstart) / _ng.scaley1);
                if (r >= _ng.srcHeight) r = _ng.srcHeight - 1;
                if (r < 0) r = 0;
                for (int i = 0; i < _ng.dstWidth; i++)
                {
                    c = (int)TruncS((i + _ng._lstart) / _ng.scalex1);
                    if (c >= _ng.srcWidth) c = _ng.srcWidth - 1;
                    if (c < 0) c = 0;
                    _ng._dstGrid[j][i] = _ng._srcGrid[r][c];
                }
            }
        }

        /// <summary>
        /// Sets antialiasing of the layer (used for grid and tiled layers).
        /// </summary>
        /// <param name="_value">antialiasing on or off</param>
        public void ApplyAntialiasSettings(bool _value)
        {
            fset_Antialias(_value);
        }

        /// <summary>
        /// Imports the part _extent of _layer at the layer's own resolution, in its coordinate
        /// system.
        /// </summary>
        /// <param name="_layer">source layer</param>
        /// <param name="_extent">extent to import</param>
        public void ImportLayer(DRAROVEL_LayerPixel _layer, DRAROVEL_Extent _extent)
        {
            if (_layer == null)
                return;
            ImportLayer(_layer, _extent, _layer.CS, 0, 0);
        }

        /// <summary>
        /// Imports the part _extent of _layer, in _cs, as a grid when the source is a grid and as
        /// an image otherwise.
        /// </summary>
        /// <param name="_layer">source layer</param>
        /// <param name="_extent">extent to import</param>
        /// <param name="_cs">coordinate system of the new image</param>
        /// <param name="_width">width in pixels; 0 to follow the height or the source</param>
        /// <param name="_height">height in pixels; 0 to follow the width or the source</param>
        public void ImportLayer(DRAROVEL_LayerPixel _layer, DRAROVEL_Extent _extent,
                                DRAROVEL_CSCoordinateSystem _cs, UInt32 _width, UInt32 _height)
        {
            if (_layer == null)
                return;
            if (_layer.IsGridImage)
                ImportLayer(_layer, _extent, _cs, _width, _height,
                            new DRAROVEL_LayerPixelSubFormat(DRAROVEL_PixelFormat.Custom, false,
                                                             DRAROVEL_PixelSubFormat.GRID,
                                                             DRAROVEL_CompressionType.None, 1));
            else
                ImportLayer(_layer, _extent, _cs, _width, _height, DefaultSubFormat);
        }

        /// <summary>
        /// Builds this layer over _extent with _subformat and fills it from _layer. With no size
        /// given, the pixel size of the source is kept; with one size given, the other follows
        /// the extent's aspect ratio.
        /// </summary>
        /// <param name="_layer">source layer</param>
        /// <param name="_extent">extent to import</param>
        /// <param name="_cs">coordinate system of the new image</param>
        /// <param name="_width">width in pixels</param>
        /// <param name="_height">height in pixels</param>
        /// <param name="_subformat">format of the new image</param>
        public virtual void ImportLayer(DRAROVEL_LayerPixel _layer, DRAROVEL_Extent _extent,
                                        DRAROVEL_CSCoordinateSystem _cs, UInt32 _width, UInt32 _height,
                                        DRAROVEL_LayerPixelSubFormat _subformat)
        {
            DRAROVEL_LayerPixelLock lck;
            bool grid;
            int w, h;

            if ((_layer == null) || GisIsNoWorld(_extent))
                return;
            if ((_extent.XMax <= _extent.XMin) || (_extent.YMax <= _extent.YMin))
                return;

            w = (int)_width;
            h = (int)_height;
            if ((w == 0) && (h == 0))
            {
                w = (int)RoundS((_extent.XMax - _extent.XMin) / (_layer.Extent.XMax - _layer.Extent.XMin) * _layer.BitWidth);
                h = (int)RoundS((_extent.YMax - _extent.YMin) / (_layer.Extent.YMax - _layer.Extent.YMin) * _layer.BitHeight);
            }
            else if (w == 0)
                w = (int)RoundS((_extent.XMax - _extent.XMin) / (_extent.YMax - _extent.YMin) * h);
            else if (h == 0)
                h = (int)RoundS((_extent.YMax - _extent.YMin) / (_extent.XMax - _extent.XMin) * w);
            if (w < 1) w = 1;
            if (h < 1) h = 1;

            grid = _subformat.Subformat == DRAROVEL_PixelSubFormat.GRID;
            Build(Path, grid, _cs, _extent, w, h, _subformat);

            lck = LockPixels(_extent, _cs, true);
            try
            {
                if (grid)
                    _layer.GetGrid(_extent, lck.Grid);
                else
                    _layer.GetBitmap(_extent, lck.Bitmap, w, h);
            }
            finally
            {
                UnlockPixels(ref lck);
            }
        }

        /*$DRAROVEL_LayerPixel.SetCurrentFileScale$*/
        /// <summary>
        /// Set current file scale for internal use only.
        /// For internal use only.
        /// </summary>
        /// <param name="_dwidth">
        /// destination width
        /// </param>
        /// <param name="_swidth">
        /// source width
        /// </param>
        public void SetCurrentFileScale(double _dwidth, double _swidth)
        {
            setFileScale(_dwidth, _swidth);
        }

        /*$DRAROVEL_LayerPixel.Build1$*/
        /// <summary>
        /// Create new image using current Format and SubFormat.<br/>
        /// For shared layer this method will work only once, before any lock.<br/>
        /// Newly allocated rectangular area represents single pixel with the 
        /// value of -99999. Whole image is covered with single color
        /// specified by a configuration parameter pixel.grid.color.
        /// </summary>
        /// <param name="_path">
        /// layer path; ignored if empty
        /// </param>
        /// <param name="_cs">
        /// coordinate system or null if same as the containing layer
        /// </param>
        /// <param name="_ext">
        /// extent of new image in _cs system
        /// </param>
        /// <param name="_width">
        /// new image width; if 0 then computed from _height and _ext,
        /// should be multiply of DRAROVEL_PixelSubFormat.Alignment
        /// </param>
        /// <param name="_height">
        /// new image height; if 0 then computed from _width and _ext
        /// </param>
        /*$DRAROVEL_LayerPixel.Build1$*/
        public virtual void Build(String _path, DRAROVEL_CSCoordinateSystem _cs, DRAROVEL_Extent _ext, int _width, int _height)
        {
            Build(_path, FIsNativeGridImage, _cs, _ext, _width, _height , DefaultSubFormat);
        }

        /*$DRAROVEL_LayerPixel.Build2$*/
        /// <summary>
        /// Create new image using specified Format and SubFormat.<br/>
        /// For shared layer this method will work only once, before any lock.<br/>
        /// Newly allocated rectangular area represents single pixel with the 
        /// value of -99999. Whole image is covered with single color
        /// specified by a configuration parameter pixel.grid.color.
        /// </summary>
        /// <param name="_path">
        /// layer path; ignored if empty
        /// </param>
        /// <param name="_grid">
        /// true if should be a grid image, false otherwise
        /// </param>
        /// <param name="_cs">
        /// coordinate system or null if same as the containing layer
        /// </param>
        /// <param name="_ext">
        /// extent of new image in _cs system
        /// </param>
        /// <param name="_width">
        /// new image width; if 0 then computed from _height and _ext,
        /// should be multiply of DRAROVEL_PixelSubFormat.Alignment
        /// </param>
        /// <param name="_height">
        /// new image height; if 0 then computed from _width and _ext
        /// </param>
        /// <param name="_subformat">
        /// bitmap subformat
        /// </param>
        /*$DRAROVEL_LayerPixel.Build2$*/
        public virtual void Build (String _path,
                                   bool   _grid,
                                   DRAROVEL_CSCoordinateSystem _cs,
                                   DRAROVEL_Extent _ext,
                                   int    _width,
                                   int    _height,
                                   DRAROVEL_LayerPixelSubFormat _subformat
                                  )
        {
            int iY;
            long loc, cnt;
            double dwidth, dheight;
            DRAROVEL_Extent ext;
            bool lng;

            int i;

            byte[] bt; byte[] byConvCol = null;

            if (!String.IsNullOrEmpty(_path))
                this.Path = _path;

            lng = false;
            loc = _width;
            cnt = _height;
            ext = _ext;

            // When neither size is given, the width defaults to 512 and the height is then derived
            // from the extent.
            if ((loc <= 0) &&
                (cnt <= 0))
                loc = 512;

            dwidth = ext.XMax - ext.XMin;
            // A degenerate extent returns before any state changes, leaving the layer as it was.
            if (dwidth == 0)
                return;
            // A reversed extent is normalised so that XMin < XMax. XMax becomes the old XMax plus
            // |dx|, which keeps the old XMax as the new minimum.
            if (dwidth < 0)
            {
                dwidth = -dwidth;
                ext.XMin = ext.XMax;
                ext.XMax = ext.XMin + dwidth;
            }
            dheight = ext.YMax - ext.YMin;
            if (dheight == 0)
                return;
            if (dheight < 0)
            {
                dheight = -dheight;
                ext.YMin = ext.YMax;
                ext.YMax = ext.YMin + dheight;
            }

            // A missing side is derived from the extent's aspect ratio. For a 2000x1000 extent
            // with width 512, the height is 256.
            if (loc <= 0)
                loc = RoundS(dwidth * cnt / dheight);
            if (cnt <= 0)
                cnt = RoundS(dheight * loc / dwidth);

            FIsGridImage = _grid;
            FIsNativeGridImage = _grid;
            
            isGrayScaleImage = _subformat.GrayScale;
            Params.Pixel.GrayScale = isGrayScaleImage;

            // isBuilt is set before allocation, so it is already true on the large-layer path even
            // if writing the temp file later fails.
            isBuilt = true;

            // The memory limit is configured in megabytes and divided by 4 bytes per cell. The
            // default of 100 allows 26214400 cells, about 5120x5120. Larger layers go to a temp
            // file.
            var MaxPixels = GisMetadataAsInteger("DRAROVEL_LayerPixel.MemoryLayerLimit", 100) * 1024 * 1024 / 4;

            if (FIsGridImage)
            {
                FNoDataValue = (float)Params.Pixel.GridNoValue;

                // cnt and loc are long, so this product does not overflow before the comparison.
                // Below the limit the int casts are in range.
                if (cnt * loc <= MaxPixels)
                {
                    oGrid = InitializeGrid((int)cnt, (int)loc);
                    setNoDataTable(oGrid);
                }
                else
                {
                    lng = true;
                }

                // Grid layers always use the custom single-band GRID subformat; the _subformat
                // argument only affects the grayscale flags here.
                FSubFormat = new DRAROVEL_LayerPixelSubFormat(
                                    DRAROVEL_PixelFormat.Custom, 
                                    false,
                                    DRAROVEL_PixelSubFormat.GRID,
                                    DRAROVEL_CompressionType.None, 
                                    0);
           }
            else
            {
                if (cnt * loc <= MaxPixels)
                {
                    // The bitmap is reallocated only when the cell count changes, so rebuilding
                    // with the same total size reuses the array and its old pixel values.
                    if ((oBitmap == null) ||
                        (loc * cnt != FBitWidth * FBitHeight)
                       )
                    {
                        // alocate memory
                        int oSize = (int)(loc * cnt);
                        Array.Resize<int>(ref oBitmap, oSize);
                    }
                } 
                else
                {
                    lng = true;
                }
                FSubFormat = _subformat;
            }


            isPartialTransparent = true;
            defaultPartialTransparent = true;
            FCS = _cs;
            FExtent = ext;
            FProjectedExtent = ext;
            FBitWidth = (int)loc;
            FBitHeight = (int)cnt;
            FCellWidth = (int)loc;
            FCellHeight = (int)cnt;
            baseCellWidth = (int)loc;
            baseCellHeight = (int)cnt;
            // The pixel size is taken from the normalised extent. scaleY is negated because raster
            // rows run downward while map Y runs upward.
            FPixelSize = GisPoint((FExtent.XMax - FExtent.XMin) / FBitWidth,
                                  (FExtent.YMax - FExtent.YMin) / FBitHeight);
            scaleX = FPixelSize.X;
            scaleY = -FPixelSize.Y;
            FIsModified = true;

            // Pixel formats not listed here leave FBandsCount unchanged.
            switch (FSubFormat.PixelFormat)
            {
                case DRAROVEL_PixelFormat.Custom:
                    {
                        FBandsCount = 1;
                        break;
                    }
                case DRAROVEL_PixelFormat.Bit1:
                    {
                        FBandsCount = 1;
                        break;
                    }
                case DRAROVEL_PixelFormat.Bit4:
                    {
                        FBandsCount = 1;
                        break;
                    }
                case DRAROVEL_PixelFormat.RGB:
                    {
                        FBandsCount = 3;
                        break;
                    }
                case DRAROVEL_PixelFormat.ARGB:
                    {
                        FBandsCount = 4;
                        break;
                    }
                case DRAROVEL_PixelFormat.Bit8:
                    {
                        FBandsCount = 1;
                        break;
                    }
            }
            // if new layer ---> create a temp file
            if (lng)
            {
                // Any temp file from an earlier build is removed before a new name is taken, so
                // repeated builds do not leave files behind.
                if (FileExists(tempFileName))
                    DeleteFile(tempFileName);

                tempFileName = GetTempFileName();
                tempFileStream = new DRAROVEL_FileStream(tempFileName,
                                                     0xFF00u
                                                    );

                try
                {
                    if (FIsGridImage)
                    {
                        tempFileStream.Position = 0;

                        // A large grid is filled row by row with -99999 as four-byte floats, which
                        // matches the no-data value that the in-memory grid path sets.
                        bt = BitConverter.GetBytes((float)-99999);
                        
                        i = (int)(loc * 4);
                        Array.Resize<byte>(ref byConvCol, i);

                        for (int kk = 0; kk <= loc - 1; kk++)
                            for (int j = 0; j < bt.Length; j++)
                                byConvCol[kk * 4 + j] = bt[j];

                        for (iY = 0; iY <= cnt - 1; iY++)
                            tempFileStream.Write(byConvCol,
                                                 (int)(loc * 4));
                        Array.Resize<byte>(ref byConvCol, 0);
                    }
                    else
                        tempFileStream.Size = ((long)FBitWidth * (long)FBitHeight * 4);
                }
                catch (Exception)
                {
                }
            }
        }

        /*$DRAROVEL_LayerPixel.Build3_1$*/
        /// <summary>
        /// Create new image using current Format and SubFormat.<br/>
        /// For shared layer this method will work only once, before any lock.<br/>
        /// Newly allocated rectangular area represents single pixel with the 
        /// value of -99999. Whole image is covered with single color
        /// specified by a configuration parameter pixel.grid.color.
        /// </summary>
        /// <param name="_grid">
        /// true if should be a grid image, false otherwise
        /// </param>
        /// <param name="_cs">
        /// coordinate system or null if same as the containing layer
        /// </param>
        /// <param name="_ext">
        /// extent of new image in _cs system
        /// </param>
        /// <param name="_width">
        /// new image width; if 0 then computed from _height and _ext,
        /// should be multiply of DRAROVEL_PixelSubFormat.Alignment
        /// </param>
        /// <param name="_height">
        /// new image height; if 0 then computed from _width and _ext
        /// </param>
        /*$DRAROVEL_LayerPixel.Build3_1$*/
        public virtual void Build(bool _grid, 
                                  DRAROVEL_CSCoordinateSystem _cs,
                                  DRAROVEL_Extent _ext,
                                  int _width,
                                  int _height
                                 )
        {
            // A layer that is natively a grid always rebuilds as a grid, whatever _grid says.
            Build("", FIsNativeGridImage ?
                      true
                      :
                      _grid,
                _cs,
                _ext,
                _width,
                _height,
                DefaultSubFormat
            );
        }

        /*$DRAROVEL_LayerPixel.Build4_1$*/
        /// <summary>
        /// Create new image using specified Format and SubFormat.<br/>
        /// For shared layer this method will work only once, before any lock.<br/>
        /// Newly allocated rectangular area represents single pixel with the 
        /// value of -99999. Whole image is covered with single color
        /// specified by a configuration parameter pixel.grid.color.
        /// </summary>
        /// <param name="_path">
        /// layer path; ignored if empty
        /// </param>
        /// <param name="_grid">
        /// true if should be a grid image, false otherwise
        /// </param>
        /// <param name="_cs">
        /// coordinate system or null if same as the containing layer
        /// </param>
        /// <param name="_ext">
        /// extent of new image in _cs system
        /// </param>
        /// <param name="_pixelsize">
        /// pixel size of new image;
        /// </param>
        /// <param name="_subformat">
        /// bitmap subformat
        /// </param>
        /*$DRAROVEL_LayerPixel.Build4_1$*/
        public virtual void Build(String _path,
                                  bool _grid, 
                                  DRAROVEL_CSCoordinateSystem _cs, 
                                  DRAROVEL_Extent _ext, 
                                  double _pixelsize, 
                                  DRAROVEL_LayerPixelSubFormat _subformat
                                 )
        {
            // A non-positive pixel size would give a division by zero or negative sizes, so it is
            // rejected.
            if (_pixelsize <= 0)
                throw new EGIS_Exception(
                    _rsrc(GIS_RS_ERR_BADPARAM), "_pixelsize", 0);

            // Sizes are rounded up and the extent is stretched to match, so the cells stay exactly
            // square. For a width of 10 at pixel size 3, loc is 4 and XMax becomes XMin + 12.
            int    loc = CeilS((_ext.XMax - _ext.XMin) / _pixelsize);
            int    cnt = CeilS((_ext.YMax - _ext.YMin) / _pixelsize);
            DRAROVEL_Extent ext = GisExtent(
                                _ext.XMin,
                                _ext.YMin,
                                _ext.XMin + loc * _pixelsize,
                                _ext.YMin + cnt * _pixelsize
                             );

            Build(_path, _grid, _cs, ext, loc, cnt, _subformat);
        }

        /*$DRAROVEL_LayerPixel.Build3_2$*/
        /// <summary>
        /// Create new image using current Format and SubFormat.<br/>
        /// For shared layer this method will work only once, before any lock.<br/>
        /// Newly allocated rectangular area represents single pixel with the 
        /// value of -99999. Whole image is covered with single color
        /// specified by a configuration parameter pixel.grid.color.
        /// </summary>
        /// <param name="_path">
        /// layer path; ignored if empty
        /// </param>
        /// <param name="_cs">
        /// coordinate system or null if same as the containing layer
        /// </param>
        /// <param name="_ext">
        /// extent of new image in _cs system
        /// </param>
        /// <param name="_pixelsize">
        /// pixel size of new image;
        /// </param>
        /*$DRAROVEL_LayerPixel.Build3_2$*/
        public virtual void Build(String _path,
                                  DRAROVEL_CSCoordinateSystem _cs,
                                  DRAROVEL_Extent _ext,
                                  double _pixelsize
                                 )
        {
            Build(_path, FIsNativeGridImage, _cs, _ext, _pixelsize, DefaultSubFormat);
        }

        /*$DRAROVEL_LayerPixel.Build4_2$*/
        /// <summary>
        /// Create new image using current Format and SubFormat.<br/>
        /// For shared layer this method will work only once, before any lock.<br/>
        /// Newly allocated rectangular area represents single pixel with the 
        /// value of -99999. Whole image is covered with single color
        /// specified by a configuration parameter pixel.grid.color.
        /// </summary>
        /// <param name="_grid">
        /// true if should be a grid image, false otherwise
        /// </param>
        /// <param name="_cs">
        /// coordinate system or null if same as the containing layer
        /// </param>
        /// <param name="_ext">
        /// extent of new image in _cs system
        /// </param>
        /// <param name="_pixelsize">
        /// pixel size of new image;
        /// </param>
        /*$DRAROVEL_LayerPixel.Build4_2$*/
        public virtual void Build(bool _grid,
                                  DRAROVEL_CSCoordinateSystem _cs,
                                  DRAROVEL_Extent _ext,
                                  double _pixelsize
                                 )
        {
            Build("",
                  FIsNativeGridImage ?
                      true
                      :
                      _grid,
                  _cs, _ext, _pixelsize, DefaultSubFormat);
        }

        /*$DRAROVEL_LayerPixel.LockEstimate$*/
        /// <summary>
        /// Estimate a size for using given locking options. 
        /// If no lock will be occurred as determine by a size of return 0,
        /// method should not be used.
        /// </summary>
        /// <param name="_ext">
        /// extent of lock
        /// </param>
        /// <param name="_cs">
        /// coordinate system in which the _ext parameter is expressed
        /// </param>
        /// <param name="_pixelsize">
        /// pixel size of the final locking bitmap; use 0 if default
        /// </param>
        /// <returns>
        /// estimated size of the new pixel bitmap
        /// </returns>
        /*$DRAROVEL_LayerPixel.LockEstimate$*/
        public int LockEstimate(DRAROVEL_Extent _ext,
                                DRAROVEL_CSCoordinateSystem _cs,
                                double _pixelsize)
        {
            double ps;
            Rectangle rct;
            int loc, cnt;

            double pixelSize;
            int dBitWidth;
            int dBitHeight;

            int ret = 0;

            ps = _pixelsize;
            // A zero pixel size means the layer's own horizontal resolution.
            if (ps == 0)
                ps = (FExtent.XMax - FExtent.XMin) / BitWidth;

            // A layer with no in-memory data (file-backed) estimates the size from the extent. The
            // estimate is 0 when a cached writable lock already covers the request.
            if ((oBitmap == null) && (oGrid == null))
            {
                if (writableLocks == null)
                {
                    loc = (int)RoundS((_ext.XMax - _ext.XMin) / ps);
                    cnt = (int)RoundS((_ext.YMax - _ext.YMin) / ps);
                    ret = loc * cnt;
                }
                else if (findProperPixelLock(_ext,
                                             _cs,
                                             ps,
                                             0,
                                             true) == -1)
                {
                    loc = (int)RoundS((_ext.XMax - _ext.XMin) / ps);
                    cnt = (int)RoundS((_ext.YMax - _ext.YMin) / ps);
                    ret = loc * cnt;
                }
                return ret;
            }

            dBitWidth = FBitWidth;
            dBitHeight = FBitHeight;
            pixelSize = (FExtent.XMax - FExtent.XMin) / dBitWidth;

            /*$DRAROVEL_LayerPixel.LockEstimate.if1$*/
            if (!IsTiled && (Math.Abs(pixelSize - ps) < 0.0000000001))
            {
                // A negative result signals that the whole untiled layer would be used directly at
                // native resolution. Its absolute value is the full pixel count.
                ret = -dBitWidth * dBitHeight;
            }
            else
            {
                DRAROVEL_LayerPixelLock lck = new DRAROVEL_LayerPixelLock(this);
                try
                {
                    // prepare DRAROVEL_LayerPixelLock class
                    lck.extent = _ext;
                    lck.cs_cell_size = GisPoint(_pixelsize, _pixelsize);
                    // current mapping
                    lck.cs = CS;
                    rct = lck.MapToRasterRect(_ext, CS);
                    ret = rct.Width * rct.Height;
                }
                finally
                {
                    object lckObj = lck;
                    FreeObject(ref lckObj);
                }

            }
            return ret;
        }

        /*$DRAROVEL_LayerPixel.LockPixels2__1$*/
        /// <summary>
        /// Locks within map units. Prepares and returns a bitmap memory that
        ///  can be accessed directly or as a wrapping object if any compatible
        ///  Format is specified. If specified extent is outside of DRAROVEL_Layer
        /// extent then no bitmap will be created e.g. it has both Width and 
        /// Height set to 0.<br />
        /// For writable layers a current memory pointer is returned. In the
        /// case of multiply LockPixel statements nested method will attempt
        /// to return a pointer to the smallest available bitmap in which
        /// requested extent is fully covered. If none available then new one
        /// is created and a pointer to the target memory is returned. New
        /// bitmap will contain pixels copied from any overlapped parents, 
        /// however it is not guaranteed that all of the result bitmap extent
        /// will be filled with a data.<br />
        /// For non-writable layers current layer data will be used or smallest
        /// available cached bitmap.<br />
        /// </summary>
        /// <param name="_ext">
        /// extent on map, in current CS
        /// </param>
        /// <param name="_cs">
        /// coordinate system in which the _ext parameter is expressed
        /// </param>
        /// <param name="_writable">
        /// if true, DRAROVEL_Layer is considered as writable
        /// </param>
        /// <returns>
        /// bitmap
        /// </returns>
        /*$DRAROVEL_LayerPixel.LockPixels2__1$*/
        public virtual DRAROVEL_LayerPixelLock LockPixels(DRAROVEL_Extent _ext,
                                              DRAROVEL_CSCoordinateSystem _cs,
                                              bool _writable
                                             )
        {
            DRAROVEL_LayerPixelLock result = LockPixels(_ext, _cs, 0, 0, _writable);
            return result;
        }

        /*$DRAROVEL_LayerPixel.LockPixels3__1$*/
        /// <summary>
        /// Locks within map units. Prepares and returns a bitmap memory that
        /// can be accessed directly or as a wrapping object if any compatible
        /// Format is specified. If specified extent is outside of DRAROVEL_Layer
        /// extent then no bitmap will be created e.g. it has both Width and 
        /// Height set to 0. Pixel size should be always equal or bigger than
        /// the current DRAROVEL_LayerPixel Pixel Size. Upon success a resulting
        /// bitmap will closely respect _pixelsize parameter. However it
        /// should not be considered as 1:1 correspondence e.g. a result
        /// bitmap extent will be slightly bigger than requesteded to have a
        /// whole number of pixels on each side.<br />
        /// For writable layers a current memory pointer is returned. In the
        /// case of multiply LockPixel statements nested method will attempt
        /// to return a pointer to the smallest available bitmap in which
        /// requested extent is fully covered. If none available then new one
        /// is created and a pointer to the target memory is returned. New
        /// bitmap will contain pixels copied from any overlapped parents, 
        /// however it is not guaranteed that all of the result bitmap extent
        /// will be filled with a data.<br />
        /// For non-writable layers current layer data will be used or smallest
        /// available cached bitmap.<br />
        /// Note that protection against calling GetBitmap within LockPixel and
        /// UnlockPixel is not guaranteed.
        /// </summary>
        /// <param name="_ext">
        /// extent on map, in current CS
        /// </param>
        /// <param name="_cs">
        /// coordinate system in which the _ext parameter is expressed
        /// </param>
        /// <param name="_pixelsize">
        /// pixel size of the final locking bitmap; use 0 for default
        /// </param>
        /// <param name="_writable">
        /// if true, DRAROVEL_Layer is considered as writable
        /// </param>
        /// <returns>
        /// bitmap or null if no layer found
        /// </returns>
        /*$DRAROVEL_LayerPixel.LockPixels3__1$*/
        public virtual DRAROVEL_LayerPixelLock LockPixels(DRAROVEL_Extent _ext,
                                              DRAROVEL_CSCoordinateSystem _cs,
                                              double _pixelsize,
                                              bool _writable
                                             )
        {
            DRAROVEL_LayerPixelLock result = LockPixels(_ext, _cs,
                                                   _pixelsize, 0,
                                                   _writable
                                                  );
            return result;
        }

        /*$DRAROVEL_LayerPixel.LockPixels4__1$*/
        /// <summary>
        /// Locks raster pixels. Returns the internal memory bitmap that
        /// can be accessed directly or as a wrapping object if any compatible
        /// Format is specified. Pixel size will be equal to current
        /// DRAROVEL_LayerPixel pixel size. If specified rectangle is outside of
        /// DRAROVEL_Layer then resulting bitmap might be empty (e.g. have the Width
        /// and the Height set to 0).<br/>
        /// For writable layers a current memory pointer is returned. In the
        /// case of multiply LockPixel statements nested method will attempt
        /// to return a pointer to the smallest available bitmap in which
        /// requested extent is fully covered. If none available then new one
        /// is created and a pointer to the target memory is returned. New
        /// bitmap will contain pixels copied from any overlapped parents, 
        /// however it is not guaranteed that all of the result bitmap extent
        /// will be filled with a data.<br />
        /// For non-writable layers current layer data will be used or smallest
        /// available cached bitmap.<br />
        /// </summary>
        /// <param name="_rct">
        /// pixel resolution rectangle
        /// </param>
        /// <param name="_writable">
        /// if true, DRAROVEL_Layer is considered as writable
        /// </param>
        /// <returns>
        /// bitmap, or null if error
        /// </returns>
        /*$DRAROVEL_LayerPixel.LockPixels4__1$*/
        public virtual DRAROVEL_LayerPixelLock LockPixels(Rectangle _rct,
                                              bool _writable
                                             )
        {
            DRAROVEL_LayerPixelLock result = LockPixels(_rct, 0, _writable);
            return result;
        }

        /*$DRAROVEL_LayerPixel.LockPixels2$*/
        /// <summary> 
        /// Locks within map units. Prepares and returns a bitmap memory that
        /// can be accessed directly or as a wrapping object if any compatible
        /// Format is specified. If specified extent is outside of DRAROVEL_Layer
        /// extent then no bitmap will be created e.g. it has both Width and 
        /// Height set to 0.<br />
        /// For writable layers a current memory pointer is returned. In the
        /// case of multiply LockPixel statements nested method will attempt
        /// to return a pointer to the smallest available bitmap in which
        /// requested extent is fully covered. If none available then new one
        /// is created and a pointer to the target memory is returned. New
        /// bitmap will contain pixels copied from any overlapped parents, 
        /// however it is not guaranteed that all of the result bitmap extent
        /// will be filled with a data.<br />
        /// For non-writable layers current layer data will be used or smallest
        /// available cached bitmap.<br />
        /// Note that protection against calling GetBitmap within LockPixel and
        /// UnlockPixel is not guaranteed.
        /// </summary>
        /// <param name="_ext">
        /// extent on map, in current CS
        /// </param>
        /// <param name="_cs">
        /// coordinate system in which the _ext parameter is expressed
        /// </param>
        /// <param name="_pixelsize">
        /// pixel size of the final locking bitmap; use 0 for default
        /// </param>
        /// <param name="_band">
        /// if >0 then create a locking bitmap suitable only for reading
        /// and pointing at a band. Exactly identical lock is required for 
        /// overwriting the bitmap with a data.
        /// </param>
        /// <param name="_writable">
        /// if true, DRAROVEL_Layer is considered as writable
        /// </param>
        /// <returns>
        /// bitmap or null if no layer found
        /// </returns>
        /*$DRAROVEL_LayerPixel.LockPixels2$*/
        public virtual DRAROVEL_LayerPixelLock LockPixels(DRAROVEL_Extent _ext,
                                              DRAROVEL_CSCoordinateSystem _cs,
                                              double _pixelsize,
                                              int _band,
                                              bool _writable
                                             )
        {
            // A band outside 0..FBandsCount returns null before any layer state is changed.
            if ((_band > FBandsCount) ||
                (_band < 0)
               )
              return null;

            DRAROVEL_Extent r2;
            double pixelSize;
            DRAROVEL_LayerPixelLock el = null;
            Rectangle rct;
            int loc, cnt;
            int cw;
            double nx, ny, px, py;
            int ix, iy;
            DRAROVEL_LayerPixel outBitmap = null;

            bool fbway =  false;

            DRAROVEL_CSCoordinateSystem savedCS;
            LorlaRel.RTL.TObjectList<DRAROVEL_LayerPixel> bts = null;

            bool wasGridImage = FIsGridImage;
            int imgBand;
            imgBand = Params.Pixel.GridBand;
            // outCS and GridBand are changed temporarily during the lock and are restored in
            // finally, whatever path returns.
            savedCS = outCS;
            try
            {                
                fbway = false;
                if (_cs != null)
                    outCS = _cs;
                else
                    outCS = CS;
                
                // Writable and read-only locks keep separate caches, so a read-only copy is never
                // handed out for writing.
                if (_writable)
                    bts = writableLocks;
                else
                    bts = readableLocks;

                forViewer = false;

                DRAROVEL_Extent r;
                if (CS != null)
                {
                    // The layer extent is reprojected only when the EPSG codes differ. Otherwise
                    // it is used as it is.
                    if (outCS.EPSG != CS.EPSG)
                    {
                        global::Internal.GridReprojector extent = new global::Internal.GridReprojector(this);
                        r = extent.ProjectExtent(FExtent);
                        object extentObj = extent;
                        FreeObject(ref extentObj);
                    }
                    else
                        r = FExtent;
                }
                else
                    r = FExtent;

                r2 = GisCommonExtent(_ext, r);
                // An empty overlap with a non-empty request yields an empty lock object. A request
                // that is itself degenerate carries on to the code below.
                if ((r2.XMin == r2.XMax) ||
                 (r2.YMin == r2.YMax)
                )
                {
                    if (!(_ext.XMin == _ext.XMax) &&
                        !(_ext.YMin == _ext.YMax)
                       )
                    {
                        el = new DRAROVEL_LayerPixelLock(this);
                        return el;
                    }
                }
                
                if ( (_band > 0) && 
                     (_band <= FBandsCount) 
                   )
                    fromBand = _band;
               
                asWritable = _writable;

                // Requesting a band, or a configured grid band, switches the layer to grid mode
                // for the lock. The original mode is restored from wasGridImage afterwards.
                if ((Params.Pixel.GridBand > 0) || (_band > 0))
                {
                    IsGridImage = true;
                    if ((_band > 0) && (Params.Pixel.GridBand != _band))
                    {
                        Params.Pixel.GridBand = _band;
                        setupParams();
                    }
                }

                el = new DRAROVEL_LayerPixelLock(this);
                px = _pixelsize;
                if (px == 0)
                    px = (r.XMax - r.XMin) / BitWidth;
                nx = px;
                py = (r.XMax - r.XMin) / BitWidth;
                ny = (r.YMax - r.YMin) / BitHeight;
                // When the requested pixel size differs from the native one, the vertical size is
                // scaled by the same factor, and the lock must use a resampled copy rather than
                // the layer itself.
                if (nx != py)
                {
                    ny = ny * (px / py);
                    fbway = true;
                }

                // align between pixels
                r2.XMin = RoundS((r2.XMin - r.XMin) / nx) * nx + r.XMin;
                r2.XMax = RoundS((r2.XMax - r.XMin) / nx) * nx + r.XMin;
                if (r2.XMax > r.XMax)
                    r2.XMax = r.XMax;
                if (GisIsSameValue(r2.XMin, r2.XMax))
                    r2.XMax = r2.XMax + nx;

                r2.YMin = RoundS((r2.YMin - r.YMin) / ny) * ny + r.YMin;
                r2.YMax = RoundS((r2.YMax - r.YMin) / ny) * ny + r.YMin;
                if (r2.YMax > r.YMax)
                    r2.YMax = r.YMax;
                if (GisIsSameValue(r2.YMin, r2.YMax))
                    r2.YMax = r2.YMax + ny;

                // A layer without in-memory data can only be served through a copy.
                if ((oBitmap == null) && (oGrid == null))
                    fbway = true;

                if (fbway)
                {
                    // take only what's needed
                    loc = (int)RoundS((r2.XMax - r2.XMin) / nx);
                    cnt = (int)RoundS((r2.YMax - r2.YMin) / ny);

                    // An existing cached copy that covers the request is reused along with its
                    // size. Otherwise a new copy is imported and added to the cache.
                    ix = findProperPixelLock(r2, this.CS, nx, fromBand, _writable);
                    if (ix >= 0)
                    {
                        outBitmap = bts[ix];
                        loc = outBitmap.BitWidth;
                        cnt = outBitmap.BitHeight;
                    }
                    else
                    {                        
                        outBitmap = new DRAROVEL_LayerPixel();
                        outBitmap.fromBand = fromBand;
                        outBitmap.asWritable = asWritable;
                        outBitmap.FIsGridImage = FIsGridImage;

                        if (!IsGridImage)
                            outBitmap.FBandsCount = 4;
                        else
                            outBitmap.FBandsCount = 1;

                        // ImportLayer can change this layer's band count, so the count is saved
                        // and restored around the call.
                        cw = FBandsCount;
                        outBitmap.ImportLayer(this,
                                              r2,
                                              this.outCS,
                                              (uint)loc,
                                              (uint)cnt
                                             );
                        FBandsCount = cw;
                        if (bts == null)
                            bts = new LorlaRel.RTL.TObjectList<DRAROVEL_LayerPixel>();
                        bts.Add(outBitmap);
                    }
                    el.bitmap_width = loc;
                    el.bitmap_height = cnt;
                }

                pixelSize = (r.XMax - r.XMin) / FBitWidth;
                // The tolerance for treating the requested size as native is one pixel's size
                // divided by the bitmap width.
                px = nx / FBitWidth;
 
                bool cnd = false;

                // The whole layer can be locked directly only if the data for the requested band
                // or mode is in memory.
                if (fromBand > 0)
                    cnd = cnd || (oBand != null);
                else if (FIsGridImage)
                    cnd = cnd || (oGrid != null);
                else
                    cnd = cnd || ((oBitmap != null) && (fromBand == 0));

                // take whole layer
                if (cnd && !IsTiled && (Math.Abs(pixelSize - nx) < px))
                {
                    el.bitmap_width = FBitWidth;
                    el.bitmap_height = FBitHeight;
                } else
                if (outBitmap == null)
                {
                    outBitmap = new DRAROVEL_LayerPixel();
                    outBitmap.fromBand = fromBand;
                    outBitmap.asWritable = asWritable;
                    outBitmap.FIsGridImage = FIsGridImage;
                    if (!IsGridImage)
                        outBitmap.FBandsCount = 4;
                    else
                        outBitmap.FBandsCount = 1;

                    loc = (int)RoundS((r2.XMax - r2.XMin) / nx);
                    cnt = (int)RoundS((r2.YMax - r2.YMin) / ny);

                    // A request narrower than half a pixel rounds to zero cells. It is forced to
                    // one cell aligned to the pixel grid.
                    if (loc == 0)
                    {
                        r2.XMin = FloorS(r2.XMin / nx) * nx;
                        r2.XMax = r2.XMin + nx;
                        loc = 1;
                    }

                    if (cnt == 0)
                    {
                        r2.YMin = FloorS(r2.YMin / ny) * ny;
                        r2.YMax = r2.YMin + ny;
                        cnt = 1;
                    }

                    cw = FBandsCount;
                    outBitmap.ImportLayer(this,
                                          r2,
                                          this.CS,
                                          (uint)loc,
                                          (uint)cnt
                                         );
                    FBandsCount = cw;

                    if (bts == null)
                        bts = new LorlaRel.RTL.TObjectList<DRAROVEL_LayerPixel>();
                    bts.Add(outBitmap);

                    el.bitmap_width = loc;
                    el.bitmap_height = cnt;
                }

                if (outBitmap == null)
                {
                    // Writable locks and locks with in-memory data use the layer itself. Other
                    // read-only locks get an imported copy.
                    if (_writable || cnd)
                        outBitmap = this;
                    else
                    {
                        outBitmap = new DRAROVEL_LayerPixel();
                        outBitmap.fromBand = fromBand;
                        outBitmap.asWritable = asWritable;
                        outBitmap.FIsGridImage = FIsGridImage;
                        if (!IsGridImage)
                            outBitmap.FBandsCount = 4;
                        else
                            outBitmap.FBandsCount = 1;
                        loc = (int)RoundS((r2.XMax - r2.XMin) / nx);
                        cnt = (int)RoundS((r2.YMax - r2.YMin) / ny);

                        if (loc == 0)
                        {
                            r2.XMin = FloorS(r2.XMin / nx) * nx;
                            r2.XMax = r2.XMin + nx;
                            loc = 1;
                        }

                        if (cnt == 0)
                        {
                            r2.YMin = FloorS(r2.YMin / ny) * ny;
                            r2.YMax = r2.YMin + ny;
                            cnt = 1;
                        }

                        cw = FBandsCount;
                        outBitmap.ImportLayer(this,
                                              r2,
                                              this.CS,
                                              (uint)loc,
                                              (uint)cnt
                                             );
                        FBandsCount = cw;
                        if (bts == null)
                            bts = new LorlaRel.RTL.TObjectList<DRAROVEL_LayerPixel>();
                        bts.Add(outBitmap);

                        el.bitmap_width = loc;
                        el.bitmap_height = cnt;
                    }
                }

                // prepare DRAROVEL_LayerPixelLock class
                rct = outBitmap.MapToRasterRect(r2,
                                                this.CS);
                // The raster rectangle is clipped to the lock's bitmap size. Rect receives right
                // and bottom as inclusive limits, hence the minus one.
                if (rct.Right > el.bitmap_width)
                    ix = el.bitmap_width;
                else
                    ix = rct.Right;
                if (rct.Bottom > el.bitmap_height)
                    iy = el.bitmap_height;
                else
                    iy = rct.Bottom;

                el.extent = outBitmap.FExtent;
                el.bounds = Rect(rct.Left,
                                   rct.Top,
                                   ix - 1,
                                   iy - 1);
                el.cs_cell_size = GisPoint(nx, ny);
                // A lock on the layer itself is always writable, even when a read-only lock was
                // requested.
                el.writable = _writable || (outBitmap == this);
                el.cs = this.CS;
                el.bandno = fromBand;
                FIsGridImage = wasGridImage;

                if (FIsGridImage)
                {
                    el.grd = outBitmap.oGrid;
                }
                else
                    el.bmap = outBitmap.oBitmap;
                    
                if (fromBand != 0)
                    el.band = outBitmap.oBand;
            }
            finally
            {
                outCS = savedCS;
                Params.Pixel.GridBand = imgBand;
                forViewer = true;

                    // Cached copies count their users, and the cache list is stored back so that a
                    // list created during this call is kept.
                    if ((outBitmap != this) && (outBitmap != null))
                    {
                        outBitmap.lockUsingNo += 1;
                        if (_writable)
                            writableLocks = bts;
                        else
                            readableLocks = bts;
                    }
            }
            return el;
        }

        /*$DRAROVEL_LayerPixel.LockPixels3$*/
        /// <summary>
        /// Locks within map units. Prepares and returns a bitmap memory that
        /// can be accessed directly or as a wrapping object if any compatible
        /// Format is specified. If specified extent is outside of DRAROVEL_Layer
        /// extent then no bitmap will be created e.g. it has both Width and 
        /// Height set to 0. Pixel size should be always equal or bigger than
        /// the current DRAROVEL_LayerPixel Pixel Size. Upon success a resulting
        /// bitmap will closely respect _pixelsize parameter. However it
        /// should not be considered as 1:1 correspondence e.g. a result
        /// bitmap extent will be slightly bigger than required to have a
        /// whole number of pixels on each side.<br />
        /// For writable layers a current memory pointer is returned. In the
        /// case of multiply LockPixel statements nested method will attempt
        /// to return a pointer to the smallest available bitmap in which
        /// requested extent is fully covered. If none available then new one
        /// is created and a pointer to the target memory is returned. New
        /// bitmap will contain pixels copied from any overlapped parents, 
        /// however it is not guaranteed that all of the result bitmap extent
        /// will be filled with a data. If target writable layer uses a 
        /// different internal format than a current format of this layer, than 
        /// destination bitmap will be internally stored in native format of 
        /// the writable layer.<br />
        /// For non-writable layers current layer data will be used or smallest
        /// available cached bitmap.<br />
        /// </summary>
        /// <param name="_ext">
        /// extent on map, in given _cs
        /// </param>
        /// <param name="_cs">
        /// coordinate system in which the _ext parameter is expressed
        /// </param>
        /// <param name="_band">
        /// reference band number; important for grid or non-8bit images 
        /// only; for grid images use 0 if you wich to have a full colored version
        /// of image (if data is inconsistence grey shift is used).
        /// </param>
        /// <param name="_writable">
        /// if true, DRAROVEL_Layer is considered as writable
        /// </param>
        /// <returns>
        /// bitmap
        /// </returns>
        /*$DRAROVEL_LayerPixel.LockPixels3$*/
        public virtual DRAROVEL_LayerPixelLock LockPixels(DRAROVEL_Extent _ext,
                                              DRAROVEL_CSCoordinateSystem _cs,
                                              int _band,
                                              bool _writable
                                             )
        {
            DRAROVEL_LayerPixelLock result = LockPixels(_ext,
                                                   _cs,
                                                   0,
                                                   _band,
                                                   _writable
                                                  );
            return result;
        }

        /*$DRAROVEL_LayerPixel.LockPixels4$*/
        /// <summary>
        /// Locks raster pixels. Returns the internal memory bitmap that
        /// can be accessed directly or as a wrapping object if any compatible
        /// Format is specified. Pixel size will be equal to current
        /// DRAROVEL_LayerPixel pixel size. If specified rectangle is outside of
        /// DRAROVEL_Layer then resulting bitmap might be empty (e.g. have the Width
        /// and the Height set to 0).<br/>
        /// For writable layers a current memory pointer is returned. In the
        /// case of multiply LockPixel statements nested method will attempt
        /// to return a pointer to the smallest available bitmap in which
        /// requested extent is fully covered. If none available then new one
        /// is created and a pointer to the target memory is returned. New
        /// bitmap will contain pixels copied from any overlapped parents, 
        /// however it is not guaranteed that all of the result bitmap extent
        /// will be filled with a data.<br />
        /// For non-writable layers current layer data will be used or smallest
        /// available cached bitmap.<br />
        /// </summary>
        /// <param name="_rct">
        /// pixel resolution rectangle
        /// </param>
        /// <param name="_band">
        /// if band >0 then the bitmap is returned as single band bitmap;
        /// for grid bitmaps band>0 is equal to 1.
        /// </param>
        /// <param name="_writable">
        /// if true, DRAROVEL_Layer is considered as writable
        /// </param>
        /// <returns>
        /// bitmap, or null if error
        /// </returns>
        /*$DRAROVEL_LayerPixel.LockPixels4$*/
        public virtual DRAROVEL_LayerPixelLock LockPixels(Rectangle _rct,
                                              int _band,
                                              bool _writable)
        {
            DRAROVEL_LayerPixel l = this;
            // The pixel rectangle is turned into map units in the layer's own CS, and a lock at
            // native pixel size is then taken.
            DRAROVEL_Extent ext = RasterToMapRect(_rct,
                                              l.CS
                                             );
            DRAROVEL_LayerPixelLock result = LockPixels(ext,
                                                   l.CS,
                                                   0,
                                                   _band,
                                                   _writable);
            return result;
        }

        /*$DRAROVEL_LayerPixel.LockPixels9*/
        /// <summary>
        /// Lock pixels (ExtentPyramid and GridPyramid ONLY). 
        /// Prepares and returns a bitmap memory that can be accessed.
        /// Pixel size and bitmap size is directly determined by row and column.
        /// Extent can be use for computing the proper world coordinates.
        /// Pyramids should be enough for do the job, but in a custom cases 
        /// _extd may be directly provided.
        /// </summary>
        /// <param name="_rct">
        /// pixel resolution rectangle
        /// </param>
        /// <param name="_ext">
        /// pyramid extent, prefeered computed with calculateExtentByRow
        /// </param>
        /// <param name="_tilelevel">
        /// tile level
        /// </param>
        /// <param name="_tilerow">
        /// tile row
        /// </param>
        /// <param name="_tilecolumn">
        /// tile column
        /// </param>
        /// <param name="_writable">
        /// if true, DRAROVEL_Layer is considered as writable
        /// </param>
        /// <returns>
        /// bitmap, or null if error
        /// </returns>
        /*$DRAROVEL_LayerPixel.LockPixels9$*/
        public virtual DRAROVEL_LayerPixelLock LockPixels(Rectangle _rct,
                                              DRAROVEL_Extent _ext,
                                              int _tilelevel,
                                              int _tilerow,
                                              int _tilecolumn,
                                              bool _writable)
        {
            DRAROVEL_LayerPixel l = this;
            DRAROVEL_LayerPixelLock el;
            Rectangle rct;
            int loc, cnt;
            double nx, ny, px, py;
            int ix, iy;


            // A tile lock never reads or imports data. It only describes the tile and points at
            // this layer's arrays.
            el = new DRAROVEL_LayerPixelLock(this);

            DRAROVEL_Extent extd = _ext;
            if ((extd.XMin == extd.XMax) ||
                (extd.YMin == extd.YMax)
               ) return el;

            // take only what's needed
            px = (_ext.XMax - _ext.XMin) / _rct.Width;
            py = (_ext.XMax - _ext.XMin) / _rct.Width;
            ny = (_ext.YMax - _ext.YMin) / _rct.Height;
            ny = ny * (px / py);
            nx = px;

            loc = (int)RoundS((extd.XMax - extd.XMin) / nx);
            cnt = (int)RoundS((extd.YMax - extd.YMin) / ny);

            if (loc == 0)
            {
                extd.XMin = FloorS(extd.XMin / px) * nx;
                extd.XMax = extd.XMin + nx;
                loc = 1;
            }

            if (cnt == 0)
            {
                extd.YMin = FloorS(extd.YMin / ny) * ny;
                extd.YMax = extd.YMin + ny;
                cnt = 1;
            }

            // Subtracting each FloorS from itself makes the origin (0, 0). The size comes from the
            // difference of floored cell indices, each nudged by 0.1 pixel against floating-point
            // rounding.
            rct = Rect(FloorS((extd.XMin + 0.1 * nx) / nx) - FloorS((extd.XMin + 0.1 * nx) / nx),
                       FloorS((extd.YMax + 0.1 * ny) / ny) - FloorS((extd.YMax + 0.1 * ny) / ny),
                       FloorS((extd.XMax + 0.1 * nx) / nx) - FloorS((extd.XMin + 0.1 * nx) / nx),
                       FloorS((extd.YMax + 0.1 * ny) / ny) - FloorS((extd.YMin + 0.1 * ny) / ny));

            // prepare DRAROVEL_LayerPixelLock class
            el.bitmap_width = loc;
            el.bitmap_height = cnt;
            el.extent = extd;
            if (rct.Right > el.bitmap_width)
                ix = el.bitmap_width;
            else
                ix = rct.Right;
            if (rct.Bottom > el.bitmap_height)
                iy = el.bitmap_height;
            else
                iy = rct.Bottom;

            el.bounds = Rect(rct.Left,
                               rct.Top,
                               ix - 1,
                               iy - 1);
            el.cs_cell_size = GisPoint(nx, ny);
            el.writable = _writable;
            el.cs = l.CS;
            
            el.grd = this.oGrid;
            el.bmap = this.oBitmap;

            el.tiled = true;
            el.tile_info.Level = _tilelevel;
            el.tile_info.Row = _tilerow;
            el.tile_info.Column = _tilecolumn;
            return el;
        }


    }
}
