/*
 * Reads a georaster layer block by block from a store opened on its parent's table and SQL
 * parameters. setUp opens the store and derives bit depth, palette, extent, coordinate system and,
 * for grids, the Z range and no-data value. GetBitmap, getBitmapData, getGridData and
 * prepareMinMaxZ set the store's scope to an extent and resolution, walk blocks with MoveFirst,
 * Eof and MoveNext, call prepareCell for each block, and around the base routines swap FExtent or
 * FProjectedExtent to the block's extent before restoring them. getLine and getNativeLine then
 * serve rows of the current block: grid cells are colored through the color ramp, image bands are
 * copied as B, G, R bytes.
 */
namespace LorlaRel.RENNORIX {

    using System;
    using System.Drawing;

    internal class T_subLayerGeoraster : DRAROVEL_LayerGeoraster {

        /// <summary>
        /// Source of the SQL parameters and table name that setUp hands to FStore; it must be set
        /// before setUp runs.
        /// </summary>
        internal DRAROVEL_LayerGeoraster FParent;

        protected internal override void doDestroy()
        {
            base.doDestroy();
        }

        protected internal override void setUp()
        {
            T_subLayerGeoraster local = this;
            try
            {
                // The store is configured from this layer's database and the parent's table before
                // Open, because raster sizes, band count and the grid flag are read from it only
                // afterwards.
                this.FStore.Db = this.oGisDb;
                this.FStore.SQLParameters = this.FParent.FSQLParameters;
                this.FStore.TableName = this.FParent.FStore.TableName;
                this.FStore.Open();
                this.FBitWidth = this.FStore.RasterColumns;
                this.FBitHeight = this.FStore.RasterRows;
                // Single-band images become 8-bit with one byte per pixel: a width of 1000 gives
                // (8000 + 7) / 8 = 1000 bytes and 256 colors. Grids and multi-band images become
                // 24-bit, so the same width gives 3000 bytes.
                if ((this.FStore.RasterBands <= 1) && !this.FStore.IsGrid)
                {
                    this.realBitCount = 8;
                    this.realLineWidth = ((this.FBitWidth * 8) + 7) / 8;
                    this.colorsNo = (uint) (((int) 1) << (this.realBitCount & 0x3f));
                }
                else
                {
                    this.realBitCount = 0x18;
                    this.realLineWidth = ((this.FBitWidth * 0x18) + 7) / 8;
                    this.intLineWidth = this.realLineWidth;
                }
                local.IsGridImage = this.FStore.IsGrid;
                this.FIsNativeGridImage = this.FStore.IsGrid;
                this.FAntialias = local.IsGridImage;
                // Only 8 can reach this branch, since the step above sets 8 or 24; the internal
                // line still holds 3 bytes per pixel, and a missing color map leaves colorsNo at
                // 0.
                if ((this.realBitCount == 1) || (this.realBitCount == 4) || (this.realBitCount == 8))
                {
                    this.intLineWidth = this.FBitWidth * 3;
                    local.setBitmapPalette();
                    if (this.realBitCount == 8)
                    {
                        this.isGrayScaleImage = true;
                    }
                    if (this.FStore.FillColorMap(ref this.bitPalette))
                    {
                        this.colorsNo = (uint) (((int) 1) << (this.realBitCount & 0x3f));
                    }
                    else
                    {
                        this.colorsNo = 0;
                    }
                }
                else
                {
                    this.intLineWidth = this.realLineWidth;
                }
                // The description is built only when none is set, so a preset FFileInfo is kept.
                if (LorlaRel.RTL.__Global.IsStringEmpty(this.FFileInfo))
                {
                    if (!this.FStore.IsGrid)
                    {
                        this.FFileInfo = LorlaRel.RTL.__Global.Format((string) "Oracle Georaster Image Layer\r\nSize: %d x %d; Blocks: %d x %d; Bands: %d; DataType: %s; Compression: %s", new object[] { this.FStore.RasterColumns, this.FStore.RasterRows, this.FStore.ColumnBlockSize, this.FStore.RowBlockSize, this.FStore.RasterBands, this.FStore.CellDepth, this.FStore.CompressionType });
                    }
                    else
                    {
                        this.FFileInfo = LorlaRel.RTL.__Global.Format((string) "Oracle Georaster Grid Layer\r\nSize: %d x %d; Blocks: %d x %d; Bands: %d; DataType: %s; Compression: %s", new object[] { this.FStore.RasterColumns, this.FStore.RasterRows, this.FStore.ColumnBlockSize, this.FStore.RowBlockSize, this.FStore.RasterBands, this.FStore.CellDepth, this.FStore.CompressionType });
                    }
                }
                local.setUpInternal2();
                this.scaleX = this.FStore.PixelSizeX;
                this.scaleY = this.FStore.PixelSizeY;
                // A positive pixel height is negated, for example 0.5 becomes -0.5, while a
                // negative one is kept as it is.
                if (this.scaleY > 0.0)
                {
                    this.scaleY = -this.scaleY;
                }
                local.Extent = this.FStore.Extent;
                local.SetCSByWKT(this.FStore.GetProjectionWKT());
                // Grids expose one band. -32767 is the no-data default, which GetStatistic may
                // replace; the Z range is looked up only when FMinZ is not below FMaxZ, and when
                // the store has no statistics prepareMinMaxZ scans the blocks instead.
                if (this.FStore.IsGrid)
                {
                    this.FBandsCount = 1;
                    this.FNoDataValue = -32767f;
                    if ((this.FMinZ >= this.FMaxZ) && !this.FStore.GetStatistic(ref this.FMinZ, ref this.FMaxZ, ref this.FNoDataValue))
                    {
                        this.prepareMinMaxZ(-1.0);
                    }
                    T_subLayerGeoraster local2 = this;
                    local2.Extent3D=__Global.GisExtent3D(local.Extent.XMin, local.Extent.YMin, (double) this.FMinZ, local.Extent.XMax, local.Extent.YMax, (double) this.FMaxZ);
                    local.Params.Pixel.GridNoValue = (float) this.FNoDataValue;
                    this.redTransp[0] = 1;
                    this.greenTransp[0] = 1;
                    this.blueTransp[0] = 1;
                }
                // Set only after every step above has succeeded.
                this.FIsOpened = true;
            }
            catch (Exception exception)
            {
                if (local.Path == "")
                {
                    throw new EGIS_Exception(__Global._rsrc(__Global.GIS_RS_ERR_LAYERSQLERROR), LorlaRel.RTL.__Global.Format("%s; %s", new object[] { this.FStore.TableName, exception.Message }), 0);
                }
                throw new EGIS_Exception(__Global._rsrc(__Global.GIS_RS_ERR_LAYERSQLERROR), LorlaRel.RTL.__Global.Format("%s; %s", new object[] { __Global.GetSafeSQLPath(local.Path), exception.Message }), 0);
            }
        }

        /// <summary>
        /// Fills _buffer from _offset with row _linenr of the current block and returns _bytes, or
        /// 0 when there are no bands or the row lies past the block. For grids and 24-bit images
        /// _start and _bytes count three bytes per pixel in B, G, R order; 8-bit rows are copied
        /// one byte per pixel.
        /// </summary>
        protected internal override int getLine(byte[] _buffer, int _offset, int _linenr, int _start, int _bytes)
        {
            int count;
            int firstCell;
            DRAROVEL_Color color;
            T_subLayerGeoraster local = this;
            int result = 0;
            if (this.FStore.RasterBands == 0)
            {
                return result;
            }
            if (this.FStore.IsGrid)
            {
                try
                {
                    int rowCount;
                    float[][] cellGrid = this.FStore.BandR.CellGrid;
                    if (cellGrid != null)
                    {
                        rowCount = cellGrid.Length;
                    }
                    else
                    {
                        rowCount = 0;
                    }
                    if (_linenr >= rowCount)
                    {
                        return 0;
                    }
                    // For example _start 30 and _bytes 60 select cells 10 to 29. When that runs
                    // past the row, count is cut to what remains: with 256 columns and firstCell
                    // 250, count becomes 6.
                    count = _bytes / 3;
                    int row = _linenr;
                    result = _bytes;
                    firstCell = _start / 3;
                    int bufferPos = 0;
                    int endCell = firstCell + count;
                    float[] firstRow = this.FStore.BandR.CellGrid[0];
                    int columnCount;
                    if (firstRow != null)
                    {
                        columnCount = firstRow.Length;
                    }
                    else
                    {
                        columnCount = 0;
                    }
                    if (endCell > columnCount)
                    {
                        float[] firstRowAgain = this.FStore.BandR.CellGrid[0];
                        int availableCount;
                        if (firstRowAgain != null)
                        {
                            availableCount = firstRowAgain.Length;
                        }
                        else
                        {
                            availableCount = 0;
                        }
                        count = availableCount - firstCell;
                    }
                    // The loop writes every cell but the last. The last one is colored after it,
                    // so prevShadowValue and prevShadowDelta as left by that GetColorRamp call are
                    // saved into this row of gridCol before its triple is written.
                    int lastButOne = (firstCell + count) - 2;
                    for (int i = firstCell; i <= lastButOne; i++)
                    {
                        // Cells exactly equal to FNoDataValue get colorNoData and set
                        // makeTransparent.
                        if (this.FStore.BandR.CellGrid[row][i] == this.FNoDataValue)
                        {
                            color = this.colorNoData;
                            _buffer[_offset + bufferPos] = color.B;
                            _buffer[(_offset + bufferPos) + 1] = color.G;
                            _buffer[(_offset + bufferPos) + 2] = color.R;
                            this.makeTransparent = true;
                        }
                        else
                        {
                            color = this.GetColorRamp((double) this.FStore.BandR.CellGrid[row][i]);
                            _buffer[_offset + bufferPos] = color.B;
                            _buffer[(_offset + bufferPos) + 1] = color.G;
                            _buffer[(_offset + bufferPos) + 2] = color.R;
                        }
                        bufferPos += 3;
                    }
                    if (this.FStore.BandR.CellGrid[row][(firstCell + count) - 1] == this.FNoDataValue)
                    {
                        this.makeTransparent = true;
                        color = this.colorNoData;
                    }
                    else
                    {
                        color = this.GetColorRamp((double) this.FStore.BandR.CellGrid[row][(firstCell + count) - 1]);
                    }
                    this.gridCol[row][0] = (float) this.prevShadowValue;
                    this.gridCol[row][1] = (float) this.prevShadowDelta;
                    _buffer[_offset + bufferPos] = color.B;
                    _buffer[(_offset + bufferPos) + 1] = color.G;
                    _buffer[(_offset + bufferPos) + 2] = color.R;
                }
                catch (Exception)
                {
                    throw new EGIS_Exception(__Global._rsrc(__Global.GIS_RS_ERR_FILEREAD), __Global.GetSafeSQLPath(local.Path), 0);
                }
            }
            else
            {
                try
                {
                    int cell = 0;
                    int bufferPos = 0;
                    if (_linenr >= this.FStore.RowBlockSize)
                    {
                        return 0;
                    }
                    if (this.realBitCount == 0x18)
                    {
                        // For example row 2 in a block 256 columns wide with firstCell 10 starts
                        // at index 2 * 256 + 10 = 522 of each band buffer.
                        count = _bytes / 3;
                        firstCell = _start / 3;
                        int index = (_linenr * this.FStore.ColumnBlockSize) + firstCell;
                        if ((firstCell + count) > this.FStore.ColumnBlockSize)
                        {
                            count = this.FStore.ColumnBlockSize - firstCell;
                        }
                        while (cell < count)
                        {
                            // Bytes go out in B, G, R order, taken from three separate band
                            // buffers. Output starts at buffer index _offset.
                            _buffer[_offset + bufferPos] = this.FStore.BandB.CellBuffer[cell + index];
                            _buffer[_offset + bufferPos + 1] = this.FStore.BandG.CellBuffer[cell + index];
                            _buffer[_offset + bufferPos + 2] = this.FStore.BandR.CellBuffer[cell + index];
                            cell++;
                            bufferPos += 3;
                        }
                    }
                    else
                    {
                        // 8-bit data holds one byte per pixel, so _start and _bytes address the
                        // band buffer directly and the row is block-copied.
                        byte[] cellBuffer = this.FStore.BandR.CellBuffer;
                        int sourcePos = (_linenr * this.FStore.ColumnBlockSize) + _start;
                        Buffer.BlockCopy(cellBuffer, sourcePos, _buffer, _offset, _bytes);
                    }
                    result = _bytes;
                }
                catch (Exception)
                {
                    throw new EGIS_Exception(__Global._rsrc(__Global.GIS_RS_ERR_FILEREAD), __Global.GetSafeSQLPath(local.Path), 0);
                }
            }
            return result;
        }

        /// <summary>
        /// For grids, copies _count cells of row _linenr from column _startIdx into _buffer and
        /// returns _count; image layers defer to the base class. Any failure becomes a file read
        /// error.
        /// </summary>
        protected internal override int getNativeLine(float[] _buffer, int _linenr, int _startIdx, int _count)
        {
            T_subLayerGeoraster local = this;
            int result = 0;
            if (this.FStore.RasterBands == 0)
            {
                return result;
            }
            if (this.FStore.IsGrid)
            {
                result = 0;
                try
                {
                    if ((_linenr < 0) || (_linenr > this.FBitHeight))
                    {
                        return 0;
                    }
                    result = _count;
                    int last = _count - 1;
                    for (int i = 0; i <= last; i++)
                    {
                        _buffer[i] = this.FStore.BandR.CellGrid[_linenr][i + _startIdx];
                    }
                }
                catch (Exception)
                {
                    throw new EGIS_Exception(__Global._rsrc(__Global.GIS_RS_ERR_FILEREAD), __Global.GetSafeSQLPath(local.Path), 0);
                }
            }
            else
            {
                result = base.getNativeLine(_buffer, _linenr, _startIdx, _count);
            }
            return result;
        }

        /// <summary>
        /// Reads the cell at _pt, row Y and column X, of the current block's first band into
        /// _ar[0]; returns false only when there are no bands.
        /// </summary>
        protected internal override bool getNativeValue(Point _pt, double[] _ar)
        {
            bool flag = false;
            if (this.FStore.RasterBands == 0)
            {
                return flag;
            }
            flag = true;
            _ar[0] = this.FStore.BandR.CellGrid[_pt.Y][_pt.X];
            return flag;
        }

        /// <summary>
        /// Scans every block of the full extent at a scope of about 500 cells across, so an extent
        /// 10000 units wide uses 0.05. Min and max start at opposite extremes so the first valid
        /// cell replaces both; cells equal to NoDataValue are skipped, and when every cell is,
        /// FMinZ stays above FMaxZ.
        /// </summary>
        protected internal override void prepareMinMaxZ(double _zoom = -1)
        {
            T_subLayerGeoraster local = this;
            if (this.FStore.RasterBands != 0)
            {
                this.FMaxZ = -3.4E+38f;
                this.FMinZ = 3.4E+38f;
                double scope = 500.0 / (local.Extent.XMax - local.Extent.XMin);
                this.FStore.SetScope(local.Extent, scope);
                this.FStore.MoveFirst();
                while (!this.FStore.Eof())
                {
                    local.prepareCell();
                    int lastColumn = this.FStore.ColumnBlockSize - 1;
                    for (int i = 0; i <= lastColumn; i++)
                    {
                        int lastRow = this.FStore.RowBlockSize - 1;
                        for (int j = 0; j <= lastRow; j++)
                        {
                            // The first index runs over rows and the second over columns.
                            if (this.FStore.BandR.CellGrid[j][i] != local.NoDataValue)
                            {
                                if (this.FStore.BandR.CellGrid[j][i] < this.FMinZ)
                                {
                                    this.FMinZ = this.FStore.BandR.CellGrid[j][i];
                                }
                                if (this.FStore.BandR.CellGrid[j][i] > this.FMaxZ)
                                {
                                    this.FMaxZ = this.FStore.BandR.CellGrid[j][i];
                                }
                            }
                        }
                    }
                    this.FStore.MoveNext();
                }
            }
        }

        /// <summary>
        /// Sizes the per-block fields from the store's current block and runs after each MoveFirst
        /// or MoveNext, before rows are read. For grid images it also allocates gridCol once, two
        /// floats per row, to hold the saved shadow value and delta.
        /// </summary>
        protected internal void prepareCell()
        {
            T_subLayerGeoraster local = this;
            if (local.IsGridImage && (this.gridCol == null))
            {
                int first = 0;
                if (this.gridCol != null)
                {
                    first = this.gridCol.Length;
                }
                if ((first > 0) && (this.gridCol[0].Length != 2))
                {
                    first = 0;
                }
                Array.Resize<float[]>(ref this.gridCol, this.FCellHeight);
                int last = this.FCellHeight - 1;
                for (int i = first; i <= last; i++)
                {
                    Array.Resize<float>(ref this.gridCol[i], 2);
                }
            }
            this.FCellWidth = this.FStore.ColumnBlockSize;
            this.FCellHeight = this.FStore.RowBlockSize;
            this.baseCellWidth = this.FStore.ColumnBlockSize;
            this.baseCellHeight = this.FStore.RowBlockSize;
            // 24-bit blocks use block columns times 3 bytes; any other depth is forced to 8-bit
            // with a line as wide as the whole raster.
            this.realLineWidth = ((this.FStore.ColumnBlockSize * this.realBitCount) + 7) / 8;
            if (this.realBitCount != 0x18)
            {
                this.realBitCount = 8;
                this.realLineWidth = ((this.FBitWidth * 8) + 7) / 8;
            }
            else
            {
                this.intLineWidth = this.realLineWidth;
            }
            this.setUpInternal();
        }

        /// <summary>
        /// Draws each block within the overlap of _extent and the layer extent, and returns true
        /// without drawing when there are no bands or no overlap. The result is that of the last
        /// block drawn.
        /// </summary>
        protected internal override bool getBitmapData(DRAROVEL_Extent _extent, int[] _bitmap, int _width, int _height)
        {
            T_subLayerGeoraster local = this;
            bool flag = true;
            if (this.FStore.RasterBands == 0)
            {
                return flag;
            }
            // Scope is the viewer zoom times the ratio of projected to native extent width; for
            // example zoom 2 with a projected width of 1000 and a native width of 500 gives 4.
            double scope = local.Viewer.Ref.Zoom * (this.baseProjectedExtent.XMax - this.baseProjectedExtent.XMin) / (this.FExtent.XMax - this.FExtent.XMin);
            DRAROVEL_Extent extent = _extent;
            // Cell sizes and extents are saved here because prepareCell and the per-block swap
            // below overwrite them; they are restored after the loop.
            int savedBaseCellWidth = this.baseCellWidth;
            int savedBaseCellHeight = this.baseCellHeight;
            int fCellWidth = this.FCellWidth;
            int fCellHeight = this.FCellHeight;
            DRAROVEL_Extent fExtent = this.FExtent;
            DRAROVEL_Extent savedProjectedExtent = this.FProjectedExtent;
            extent = __Global.GisCommonExtent(extent, this.FExtent);
            if ((extent.XMax <= extent.XMin) || (extent.YMax <= extent.YMin))
            {
                return flag;
            }
            this.FStore.SetScope(extent, scope);
            this.FStore.MoveFirst();
            double lastYMin = 0.0;
            if (local.IsGridImage)
            {
                this.resetShadow();
                DRAROVEL_Extent cellExtent = this.FStore.BandR.CellExtent;
                lastYMin = cellExtent.YMin;
            }
            while (!this.FStore.Eof())
            {
                // A true result from HourglassShake stops the loop, leaving the remaining blocks
                // undrawn.
                if (local.HourglassShake())
                {
                    break;
                }
                local.prepareCell();
                DRAROVEL_Extent blockExtent = this.FStore.BandR.CellExtent;
                // The base routine sees one block as if it were the whole layer, then the real
                // extents are put back.
                this.FExtent = blockExtent;
                this.FProjectedExtent = blockExtent;
                flag = base.getBitmapData(_extent, _bitmap, _width, _height);
                this.FExtent = fExtent;
                this.FProjectedExtent = savedProjectedExtent;
                this.FStore.MoveNext();
                // For grid images the shadow state is cleared whenever the next block starts at a
                // different YMin, so it does not run on from one row of blocks into the next.
                if (!local.IsGridImage)
                {
                    continue;
                }
                DRAROVEL_Extent nextExtent = this.FStore.BandR.CellExtent;
                double yMin = nextExtent.YMin;
                if (lastYMin != yMin)
                {
                    this.resetShadow();
                }
                lastYMin = yMin;
            }
            this.baseCellWidth = savedBaseCellWidth;
            this.baseCellHeight = savedBaseCellHeight;
            this.FCellWidth = fCellWidth;
            this.FCellHeight = fCellHeight;
            this.FExtent = fExtent;
            this.FProjectedExtent = savedProjectedExtent;
            return flag;
        }

        /// <summary>
        /// Fills _grid block by block and returns true if any block supplied data. _grid needs at
        /// least one row, since its first row's length sets the scope: 512 columns over 1024 units
        /// gives 0.5.
        /// </summary>
        protected internal override bool getGridData(DRAROVEL_Extent _extent, float[][] _grid)
        {
            T_subLayerGeoraster local = this;
            bool flag = false;
            if (this.FStore.RasterBands == 0)
            {
                return flag;
            }
            DRAROVEL_Extent extent = local.Extent;
            DRAROVEL_Extent savedExtent = this.FExtent;
            DRAROVEL_Extent gridExtent = _extent;
            int length;
            float[] firstRow = _grid[0];
            if (firstRow != null)
            {
                length = firstRow.Length;
            }
            else
            {
                length = 0;
            }
            double scope = length / (gridExtent.XMax - gridExtent.XMin);
            this.tileRect = LorlaRel.RTL.__Global.Rect(0, 0, 0, 0);
            this.FStore.SetScope(gridExtent, scope);
            this.FStore.MoveFirst();
            while (!this.FStore.Eof())
            {
                local.prepareCell();
                this.FExtent = this.FStore.BandR.CellExtent;
                bool gridDataEx = this.getGridDataEx(gridExtent, _grid);
                flag = flag || gridDataEx;
                this.FExtent = savedExtent;
                this.FStore.MoveNext();
            }
            this.FExtent = savedExtent;
            return flag;
        }

        public T_subLayerGeoraster()
        {
            // Adds the persistent flag to whatever subtype flags the base set.
            this.FSubType |= DRAROVEL_LayerSubType.Persistent;
        }

        public override bool DrawEx(DRAROVEL_Extent _extent)
        {
            bool flag = this.DrawEx2(_extent);
            return flag;
        }

        /// <summary>
        /// Returns true whatever getGridData reports.
        /// </summary>
        public override bool GetGrid(DRAROVEL_Extent _extent, float[][] _grid)
        {
            bool flag = true;
            this.getGridData(_extent, _grid);
            return flag;
        }

        /// <summary>
        /// Returns false when there are no bands or _bitmap is null, otherwise true if any block
        /// was drawn. FProjectedExtent is saved and set to the native extent while blocks are
        /// drawn.
        /// </summary>
        public override bool GetBitmap(DRAROVEL_Extent _extent, int[] _bitmap, int _width, int _height)
        {
            T_subLayerGeoraster local = this;
            bool flag = false;
            if (this.FStore.RasterBands == 0)
            {
                return flag;
            }
            DRAROVEL_Extent extent = local.ProjectedExtent;
            this.FProjectedExtent = local.Extent;
            if (_bitmap == null)
            {
                return flag;
            }
            DRAROVEL_Extent extent2 = _extent;
            // The requested extent is converted from the viewer's coordinate system only when both
            // have positive EPSG codes that differ; otherwise it is used as given.
            if ((local.CS.EPSG > 0) && (local.Viewer.Ref.CS.EPSG > 0))
            {
                if (local.CS.EPSG != local.Viewer.Ref.CS.EPSG)
                {
                    extent2 = __Global.GisCommonExtent(local.CS.ExtentFromCS(local.Viewer.Ref.CS, _extent), local.Extent);
                }
            }
            else
            {
                extent2 = _extent;
            }
            DRAROVEL_Extent extent4 = __Global.GisCommonExtent(extent2, local.Extent);
            // The scope is in output pixels per map unit, as in the other SetScope calls; for
            // example, 1000 px over 2000 units gives 0.5.
            double scope = ((double) _width) / (extent4.XMax - extent4.XMin);
            this.FStore.SetScope(extent4, scope);
            this.FStore.MoveFirst();
            while (!this.FStore.Eof())
            {
                local.prepareCell();
                // Each block is drawn by getBitmapInternal2 with its own extent as the projected
                // extent, against extent2 rather than the extent4 used for the scope.
                this.FProjectedExtent = this.FStore.BandR.CellExtent;
                bool bitmapInternal = local.getBitmapInternal2(extent2, _bitmap, _width, _height);
                flag = flag || bitmapInternal;
                this.FStore.MoveNext();
            }
            this.FProjectedExtent = extent;
            return flag;
        }

        public override DRAROVEL_Layer.MetaClass GetMetaClass()
        {
            return MetaClass.Instance;
        }

        /// <summary>
        /// Sets the saved shadow value and delta, and both gridCol entries of each of the first
        /// baseCellHeight rows, to the no-data value; gridCol must already hold that many rows.
        /// </summary>
        public void resetShadow()
        {
            T_subLayerGeoraster local = this;
            this.prevShadowValue = this.FNoDataValue;
            this.prevShadowDelta = this.FNoDataValue;
            int last = this.baseCellHeight - 1;
            for (int i = 0; i <= last; i++)
            {
                this.gridCol[i][0] = local.NoDataValue;
                this.gridCol[i][1] = local.NoDataValue;
            }
        }

        public class MetaClass : DRAROVEL_LayerGeoraster.MetaClass
        {
            public static readonly T_subLayerGeoraster.MetaClass Instance = new T_subLayerGeoraster.MetaClass();

            protected internal MetaClass()
            {
            }

            public override object @new()
            {
                return new T_subLayerGeoraster();
            }

            public override Type ActualType()
            {
                return typeof(T_subLayerGeoraster);
            }
        }
    }
}
