/*
 * Reads an Esri Arc/Info binary grid, which is a directory of .adf files, and serves it as a
 * single-band pixel layer colored through a color ramp. setUp reads the header, statistics and
 * bounds files, opens the data and index streams, and derives the pixel size, the tile layout and
 * the number of part files. getLine, getNativeValue and getNativeLine all call readLine, which
 * fills the shared lineValues row. For each tile the row touches, readLine loads the tile's record
 * with initTileInfo and calls that record's reader, chosen from the tile's type byte. tileInfos
 * holds one record per tile column, and the cache fields track which row lineValues holds; Dormant
 * frees the streams and records and Alive rebuilds them.
 */
using System ;
using System.Drawing ;
using System.IO ;

using LorlaRel.RENNORIX ;

using LorlaRel.RTL ;

namespace LorlaRel.RENNORIX
{
    /// <summary>
    /// Reader of the Esri grid layer representation (*.adf).
    /// </summary>

    public partial class DRAROVEL_LayerADF : DRAROVEL_LayerPixel
    {

        /// <summary>
        /// Create an instance.
        /// </summary>
        public DRAROVEL_LayerADF() {
            // Marks the layer as persistent and as a native one-band grid image; the bands count
            // is never changed elsewhere in this class.
            FSubType = FSubType | (int)DRAROVEL_LayerSubType.Persistent;
            FIsGridImage = true;
            FIsNativeGridImage = true;
            FBandsCount = 1;
            stateFlag = false;
        }

#region protected

        protected internal override void setUp() {
            string s;
            uint _num;
            int j;
            Internal.WKJ _tileinfo;

            // Carries the layer and the file name being probed, so the static fillPartNames can
            // work on this instance.
            var localRecordFile = default(SetupState);
            localRecordFile.layer = this;

            _num = 0;

            // An all-zero extent, assigned whenever one of the component files is absent.
            var extent = __Global.GisExtent(0, 0, 0, 0);
            try {
                s = __Global.GetFileExt(Path);
                // When Path names any .adf file in the grid directory, gridDir becomes that
                // directory and Path is redirected to w001001.adf, the data file; any other
                // extension leaves gridDir as it was.
                if (s == ".adf") {
                    gridDir = __Global.GetFileDir(Path);
                    // Appends the platform separator only when gridDir is non-empty and does not
                    // already end with it, so every later file name can be built by plain
                    // concatenation.
                    if (!(((gridDir == null) || (gridDir.Length <= 0)) ||
                        LorlaRel.RTL.__Global.IsStringEmpty(gridDir)) && (gridDir[LorlaRel.RTL.__Global.StringLast(gridDir)] != __Global.GisEnvironmentInfo().DirSep)) {
                        gridDir = gridDir + new string(__Global.GisEnvironmentInfo().DirSep, 1);
                    }
                    Path = gridDir + "w001001.adf";
                }

                localRecordFile.fileName = gridDir + "hdr.adf";
                // binary header info
                if (__Global.SafeFileExists(localRecordFile.fileName)) {
                    try {
                        // Header integers are big-endian, so each raw value passes through
                        // SwapLongInt before use.
                        fileStream = openBufferedFileStream(localRecordFile.fileName);

                        fileStream.Seek(16L, System.IO.SeekOrigin.Begin);
                        fileStream.ReadCardinal(ref _num, 4);
                        cellType = __Global.SwapLongInt(_num);
                        // The cell type at byte 16 selects the no-data value; any value other than
                        // 1 or 2 aborts, and the outer catch turns that into a file-read
                        // EGIS_Exception.
                        if (cellType == 1) {
                            // integer grid 
                            Params.Pixel.GridNoValue = -2147483647;
                        }
                        else if (cellType == 2) {
                            // float grid 
                            Params.Pixel.GridNoValue = -3.4028234663852886E+38;
                        }
                        else {
                            LorlaRel.RTL.__Global.Abort();
                        }
                        // The renderer compares with <=, so any value at or below this threshold
                        // is drawn as no-data.
                        FNoDataValue = (float) Params.Pixel.GridNoValue;

                        redTransp[0] = 1;
                        greenTransp[0] = 1;
                        blueTransp[0] = 1;

                        // Two big-endian doubles at byte 256 give the cell size; Y is stored
                        // negated, and the row count later divides by -scaleY to get a positive
                        // height.
                        fileStream.Seek(256L, System.IO.SeekOrigin.Begin);
                        scaleX = readDoubleBE();
                        scaleY = -readDoubleBE();

                        // Five consecutive big-endian integers start at byte 288: tiles per row,
                        // tiles per column, tile width, one value that is skipped, and tile
                        // height.
                        fileStream.Seek(288L, System.IO.SeekOrigin.Begin);
                        fileStream.ReadCardinal(ref _num, 4);
                        tilesPerRow = (int) __Global.SwapLongInt(_num);
                        fileStream.ReadCardinal(ref _num, 4);
                        tilesPerColumn = (int) __Global.SwapLongInt(_num);
                        fileStream.ReadCardinal(ref _num, 4);
                        tileWidth = (int) __Global.SwapLongInt(_num);
                        fileStream.ReadCardinal(ref _num, 4);
                        fileStream.ReadCardinal(ref _num, 4);
                        tileHeight = (int) __Global.SwapLongInt(_num);

                    }
                    finally {
                        // Freed in finally so a failed read still releases the file, and the field
                        // is left as returned so later code opens a new stream.
                        fileStream = drarovelObjectDisposeAndNil(fileStream) as
                            DRAROVEL_BaseStream;
                    }
                }
                else {
                    Extent = extent;
                }
                // statistics file
                localRecordFile.fileName = gridDir + "sta.adf";
                if (__Global.SafeFileExists(localRecordFile.fileName)) {

                    try {
                        fileStream = openBufferedFileStream(localRecordFile.fileName);

                        // The first two big-endian doubles become the Z range only while that
                        // range is not already set, i.e. min is not below max.
                        if (FMinZ >= FMaxZ) {
                            FMinZ = (float) readDoubleBE();
                            FMaxZ = (float) readDoubleBE();
                        }
                    }
                    finally {
                        fileStream = drarovelObjectDisposeAndNil(fileStream) as
                            DRAROVEL_BaseStream;
                    }
                }
                else {
                    Extent = extent;
                }

                localRecordFile.fileName = gridDir + "dblbnd.adf";
                // Four big-endian doubles give XMin, YMin, XMax, YMax. On a read error both scales
                // are zeroed, which makes the scale check below abort.
                if (__Global.SafeFileExists(localRecordFile.fileName)) {

                    try {
                        fileStream = openBufferedFileStream(localRecordFile.fileName);

                        DRAROVEL_Extent ext;
                        ext.XMin = readDoubleBE();
                        ext.YMin = readDoubleBE();
                        ext.XMax = readDoubleBE();
                        ext.YMax = readDoubleBE();
                        Extent = ext;
                    }
                    catch (System.Exception) {
                        scaleX = 0;
                        scaleY = 0;
                        Extent = extent;
                    }
                    finally {
                        fileStream = drarovelObjectDisposeAndNil(fileStream) as
                            DRAROVEL_BaseStream;
                    }
                }
                else {
                    Extent = extent;
                }

                localRecordFile.fileName = gridDir + "w001001.adf";
                indexPath = gridDir + "w001001x.adf";
                // Data and index must both exist. One WKJ record is created per tile column and
                // reused for every tile row, because readLine only ever needs one row of tiles at
                // a time.
                if (__Global.SafeFileExists(localRecordFile.fileName) &&
                    __Global.SafeFileExists(indexPath)) {

                    try {
                        fileStream = openBufferedFileStream(localRecordFile.fileName);

                        indexStream = openBufferedFileStream(indexPath);
                        tileInfos = new TObjectList<object>(false);
                        for (j = 0; j <= (tilesPerRow - 1); j++) {
                            _tileinfo = new Internal.WKJ();
                            tileInfos.Add(_tileinfo);

                        }
                    }
                    catch (System.Exception) {
                        LorlaRel.RTL.__Global.Abort();
                    }
                }
                else {
                    Extent = extent;
                }

                // Output is always 24-bit RGB, three bytes per pixel, with no palette.
                realBitCount = 24;
                colorsNo = 0;
                FAntialias = true;

                // compute number of rows and columns       
                if ((scaleX == 0) || (scaleY == 0)) {
                    LorlaRel.RTL.__Global.Abort();
                }
                // Rows and columns come from extent divided by cell size, rounded; e.g. height
                // 1000 with scaleY -10 gives 100 rows, width 500 with scaleX 10 gives 50 columns.
                FBitHeight = (int) LorlaRel.RTL.__Global.RoundS((FExtent.YMax - FExtent.YMin) / -scaleY);
                FBitWidth = (int) LorlaRel.RTL.__Global.RoundS((FExtent.XMax - FExtent.XMin) / scaleX);

                // Ceiling division gives the number of tile rows; 100 rows with tileHeight 4 gives
                // 25.
                j = (FBitHeight + tileHeight - 1) / tileHeight;

                // When the grid has more tile rows than one data file holds, it is split into
                // parts; e.g. 25 tile rows with tilesPerColumn 10 gives (25+9)/10 = 3 parts.
                if (j > tilesPerColumn) {
                    partsCount = ((j + tilesPerColumn) - 1) / tilesPerColumn;
                    fillPartNames(ref localRecordFile);
                }
                else {
                    partsCount = 1;
                }
                currentPart = 0;

                // Both widths are in bytes for 24-bit pixels; 50 pixels give 150 each.
                realLineWidth = ((FBitWidth * realBitCount) + 7) / 8;
                intLineWidth = FBitWidth * 3;

                // lineValues covers whole tile columns, so a reader writing a full tileWidth into
                // the last, partial tile stays inside the array; e.g. 4 tiles of 256 give 1024
                // entries.
                j = tilesPerRow * tileWidth;

                Array.Resize(ref lineValues, j);

                // -1 marks that no row is cached, so the first read always decodes.
                cachedLine = -1;
                cachedStart = -1;
                cachedPointLine = -1;
                // When neither statistics nor earlier state gave a range, min and max start at
                // opposite extremes and prepareMinMaxZ samples rows to find the real range.
                if ((FMaxZ == 0) && (FMinZ == 0)) {
                    FMaxZ = -3.4E+38f;
                    FMinZ = 3.4E+38f;
                    prepareMinMaxZ();
                }

                // Combines the 2D extent with the Z range found above, so setUp must finish the
                // range first.
                Extent3D = __Global.GisExtent3D(
                                                                Extent.XMin,
                                                                Extent.YMin,
                                                                FMinZ,
                                                                Extent.XMax,
                                                                Extent.YMax,
                                                                (double) FMaxZ);

                // The base setup runs only after the size, extent and Z range are set.
                base.setUp();

                // The coordinate system is built from prj.adf in the grid directory.
                CS = DRAROVEL_CSFactoryEsri.BuildCsFromFile(gridDir + "prj.adf");

                if (__Global.SafeFileExists(Path)) {
                    FAge = __Global.GisFileAge(Path);
                }

                // Produces text such as "Arc/Info Binary Grid (ADF)", a line break, then "50 x
                // 100; integers".
                FFileInfo = LorlaRel.RTL.__Global.Format ( "Arc/Info Binary Grid (ADF)\r\n%d x %d; ", new object[] { FBitWidth, FBitHeight } );
                if (cellType == 1) {
                    FFileInfo = FFileInfo + "integers";
                }
                else {
                    FFileInfo = FFileInfo + "floats";
                }
            }
            catch (System.Exception) {
                // Every failure during setup, including the aborts above, surfaces as a file-read
                // error that names Path.
                throw new EGIS_Exception(__Global._rsrc(__Global.GIS_RS_ERR_FILEREAD),
                    Path, 0);
            }
        }

        // Gets a given line.
        protected internal override int getLine(
            byte[] _buffer,
            int _offset,
            int _linenr,
            int _start,
            int _bytes
        ) {
            int i;
            int end;
            int startPixel;
            int lineNr;

            // _start and _bytes count bytes at three per pixel; e.g. _start 30 and _bytes 60 give
            // startPixel 10 and pixels 10 to 29.
            int len = _bytes / 3;
            lineNr = _linenr;
            int pos;
            DRAROVEL_Color color;
            int result = _bytes;
            startPixel = _start / 3;
            // Decodes only when this row is not the fully cached one; lineValues is indexed by
            // absolute column either way.
            if (cachedLine != lineNr) {
                readLine(lineNr, startPixel, len);
            }
            pos = 0;
            len += startPixel;
            // The loop covers every requested pixel except the last one, which is written after
            // the loop so that its color is always set before the final store.
            end = len - 2;
            for (i = startPixel; i <= end; i++) {
                // No-data pixels get colorNoData and set makeTransparent so the layer knows
                // transparency is needed.
                if (lineValues[i] <= FNoDataValue) {
                    color = colorNoData;
                    // Bytes are written in B, G, R order.
                    _buffer[_offset + pos] = color.B;
                    _buffer[_offset + pos + 1] = color.G;
                    _buffer[_offset + pos + 2] = color.R;
                    makeTransparent = true;
                }
                else {
                    color = GetColorRamp(lineValues[i]);
                    _buffer[_offset + pos] = color.B;
                    _buffer[_offset + pos + 1] = color.G;
                    _buffer[_offset + pos + 2] = color.R;
                }
                pos = pos + 3;
            }
            // Handles the last requested pixel at index len - 1; pos already points at its three
            // bytes.
            if (lineValues[len - 1] <= FNoDataValue) {
                color = colorNoData;
                makeTransparent = true;
            }
            else {
                color = GetColorRamp(lineValues[len - 1]);
            }
            _buffer[_offset + pos] = color.B;
            _buffer[_offset + pos + 1] = color.G;
            _buffer[_offset + pos + 2] = color.R;
            return result;
        }

        // Gets a real value of the pixel's native format in a given position.
        protected internal override bool getNativeValue(Point _pt, double[] _ar) {
            // A row that is not cached is decoded for just this one pixel, starting at column x.
            int x = _pt.X;
            if (cachedLine != _pt.Y) {
                readLine(_pt.Y, x, 1);
            }
            _ar[0] = lineValues[x];
            return true;
        }

        // Gets a real value of the pixel's native format in a given position.
        protected internal override int getNativeLine(
            float[] _buffer,
            int _linenr,
            int _startIdx,
            int _count
            ) {
            int count;

            int result = 0;
            // A negative line number returns 0 and leaves the buffer untouched.
            if ((_linenr < 0) || (_linenr > FBitHeight)) {
                return result;
            }
            result = _count;
            if (cachedLine != _linenr) {
                readLine(_linenr, _startIdx, _count);
            }
            // Copies _count values from absolute column _startIdx into the start of _buffer.
            for (count = 0; count <= (_count - 1); count++) {
                _buffer[count] = lineValues[count + _startIdx];
            }
            return result;
        }


        // <inheritdoc/>
        protected internal override void prepareMinMaxZ(
            double _zoom = -1
        ) {
            float[] data;
            int linenr;
            int col;
            int stepxy;

            // A zoom in (0, 1] samples round(FBitHeight × zoom) rows, at least 1; any other value
            // samples up to 200 rows, or every row of a shorter grid.
            if ((_zoom > 0) && (_zoom <= 1)) {
                stepxy = (int)(LorlaRel.RTL.__Global.RoundS(FBitHeight * _zoom));
                if(stepxy == 0) stepxy = 1;
            }
            else {
                if (200 > FBitHeight) {
                    stepxy = FBitHeight;
                }
                else {
                    stepxy = 200;
                }
            }

            // Spreads the samples evenly: with 1000 rows and 200 samples the ratio is 0.2, so rows
            // 0, 5, 10 … 995 are read.
            var linetozoom = (double)(stepxy) / (double)((FBitHeight));

            data = new float[FBitWidth];
            for (linenr = 0; linenr <= (stepxy - 1); linenr++) {
                getNativeLine(data, (int)LorlaRel.RTL.__Global.RoundS(linenr/linetozoom), 0, FBitWidth);

                for (col = 0; col <= (FBitWidth - 1); col++) {
                    // Only values exactly equal to FNoDataValue are skipped; others can widen the
                    // range in either direction.
                    if (data[col] != FNoDataValue) {
                        if (data[col] < FMinZ) {
                            FMinZ = data[col];
                        }
                        if (data[col] > FMaxZ) {
                            FMaxZ = data[col];
                        }
                    }
                }
            }
            Array.Resize(ref data, 0);
        }

        /// <exclude/>
        protected internal override void doDestroy() {
            // Dormant runs first to free per-tile decoders and records; the streams are released
            // afterwards in case Dormant returned early.
            Dormant();
            indexStream = drarovelObjectDisposeAndNil(indexStream) as DRAROVEL_BaseStream;
            fileStream = drarovelObjectDisposeAndNil(fileStream) as DRAROVEL_BaseStream;

            base.doDestroy();
        }
        #endregion protected

#region Internal

        /// <summary>
        /// Index file of the part currently open; openPart replaces it when switching parts.
        /// </summary>
        internal string indexPath;
        internal string gridDir;
        /// <summary>
        /// File stems of the part files, indexed by part number; entries stay null for parts whose
        /// files were not found.
        /// </summary>
        internal string[] partNames;
        internal int partsCount;
        /// <summary>
        /// Part whose data and index streams are open; readLine compares against it before
        /// switching.
        /// </summary>
        internal int currentPart;
        internal DRAROVEL_BaseStream indexStream;
        internal int tileWidth;
        internal int tileHeight;
        internal int tilesPerRow;
        internal int tilesPerColumn;
        /// <summary>
        /// One tile record per tile column, indexed by column; each holds the reader and decoder
        /// for the tile last loaded in that column.
        /// </summary>
        internal TObjectList<object> tileInfos;
        internal uint cellType;
        /// <summary>
        /// Row held in lineValues across its full width, or -1; a partial read sets -1 and records
        /// its start column and row in cachedStart and cachedPointLine.
        /// </summary>
        internal int cachedLine;
        internal int cachedStart;
        internal int cachedPointLine;
        internal float[] lineValues;
        /// <summary>
        /// Set to false by the constructor and not read in the code shown here.
        /// </summary>
        internal bool stateFlag;
        /// <summary>
        /// Set after openPart fills lineValues with no-data for a missing part, so repeated reads
        /// do not refill; cleared whenever a row is decoded.
        /// </summary>
        internal bool lineCleared;

        /// <summary>
        /// Frees the object through FreeObject and returns the resulting reference, so callers
        /// assign it back to their field.
        /// </summary>
        internal static object drarovelObjectDisposeAndNil(object _obj) {
            LorlaRel.RTL.__Global.FreeObject(ref _obj);
            return _obj;
        }

        /// <summary>
        /// Every tile reader receives the destination array, the index where the tile's first pixel
        /// goes, the row inside the tile and the tile record. This one ignores the row and writes
        /// the tile's base value EV61 to tileWidth entries.
        /// </summary>
        internal void readConstantTile(
            float[] outBuffer,
            int offset,
            int i,
            object tilecalc
        ) {
            var d = outBuffer;
            int pt = offset;
            for(int x = 1; x <= tileWidth; x ++) {
                d[pt] = ((tilecalc as Internal.WKJ)).EV61;
                pt += 1;
            }
        }

        internal void readBitTile(
            float[] outBuffer,
            int offset,
            int i,
            object tilecalc
        ) {
            float[] buffer;
            int pt;
            byte[] scanlineread;
            int posbit;
            byte bitmask;
            int bitw;
            byte[] barray = null;

            // Each row is packed one bit per pixel, rounded up to whole bytes; 232 pixels need 29
            // bytes. Row i starts i × bitw bytes past the tile data offset.
            bitw = (((tilecalc as Internal.WKJ)).gV6R + 7) >> 3;
            Array.Resize(ref barray, bitw);
            fileStream.Seek((((tilecalc as Internal.WKJ)).HV6X[0]).StripOffsets + (long)(uint)(i * bitw), System.IO.SeekOrigin.Begin);
            fileStream.Read(barray, bitw);

            scanlineread = barray;
            posbit = 0;
            buffer = outBuffer;
            pt = offset;
            bitmask = 128;

            for (int x = 0; x <= ((tilecalc as Internal.WKJ)).gV6R - 1; x++)
            {

                // Bits are read most significant first; a set bit gives EV61 + 1 and a clear bit
                // gives EV61.
                if ((scanlineread[posbit] & bitmask) == bitmask) {
                    buffer[pt] = ((tilecalc as Internal.WKJ)).EV61 + 1;
                }
                else {
                    buffer[pt] = ((tilecalc as Internal.WKJ)).EV61;
                }
                pt += 1;
                bitmask = unchecked((byte)(bitmask >> 1));

                // After eight pixels the mask runs out, so reading moves to the next byte and
                // restarts at the high bit.
                if (bitmask == 0) {
                    posbit += 1;
                    bitmask = 128;
                }
            }
            Array.Resize(ref barray, 0);
        }

        internal void readByteTile(
            float[] outBuffer,
            int offset,
            int i,
            object tilecalc
        ) {
            float[] buffer;
            int pt;
            int bitw;
            byte[] barray = null;

            buffer = outBuffer;
            pt = offset;
            // One unsigned byte per pixel, so row i starts i × gV6R bytes into the tile and each
            // value is EV61 plus the byte.
            bitw = (((tilecalc as Internal.WKJ)).gV6R);

            Array.Resize(ref barray, bitw);

            fileStream.Seek((((tilecalc as Internal.WKJ)).HV6X[0]).StripOffsets + (long)(uint)(i * bitw), System.IO.SeekOrigin.Begin);
            fileStream.Read(barray, bitw);

            for (int vx = 0; vx <= bitw - 1; vx++)
            {
                buffer[pt] = ((tilecalc as
                    Internal.WKJ)).EV61 + barray[vx];
                pt += 1;
            }
            Array.Resize(ref barray, 0);
        }

        internal void readFloatTile(
            float[] outBuffer,
            int offset,
            int i,
            object tilecalc
        ) {
            float[] buffer;
            int pt;
            int bitw;
            int bpp;
            byte[] barray = null;

            buffer = outBuffer;
            pt = offset;

            bitw = (((tilecalc as Internal.WKJ)).gV6R);
            bpp = bitw * 4;

            // A tile with zero bytes, or with more than four bytes per cell of a square tileWidth
            // tile, is written entirely as no-data without reading the file.
            if ((((tilecalc as Internal.WKJ)).HV6X[0]).StripByteCounts == 0 ||
                (((tilecalc as Internal.WKJ)).HV6X[0]).StripByteCounts >
                (4 * LorlaRel.RTL.__Global.Sqr((double)tileWidth)))
            {

                for (int x = 0; x <= bitw - 1; x++)
                {
                    buffer[pt + x] = FNoDataValue;
                }
                return;
            }

            Array.Resize(ref barray, bpp);
            // Rows are addressed at four bytes times tileWidth each; every value is then converted
            // from a big-endian single with SwapSingle.
            fileStream.Seek((((tilecalc as Internal.WKJ)).HV6X[0]).StripOffsets + (long)(uint)(i * (tileWidth * 4)), System.IO.SeekOrigin.Begin);
            fileStream.Read(barray, bpp);

            for (int vx = 0; vx <= bitw - 1; vx++)
            {
                buffer[pt + vx] = __Global.SwapSingle(barray, 4 * vx);
            }
            Array.Resize(ref barray, 0);
        }

        internal void readRleTile(
            float[] outBuffer,
            int offsetInput,
            int i,
            object tilecalc
        ) {
            float[] buffer;
            int pt;
            int x;
            byte[] barray = null;
            int loc;
            int count;
            int tilew;
            int rowno;
            int rowsread;
            int incr;
            int remaining;
            bool literal;

            buffer = outBuffer;
            pt = offsetInput;
            // The whole compressed tile is read into memory; loc is its byte length and also the
            // loop's stop point.
            loc = (int)(((tilecalc as
                Internal.WKJ)).HV6X[0]).StripByteCounts;
            Array.Resize(ref barray, loc);
            fileStream.Seek((((tilecalc as Internal.WKJ)).HV6X[0]).StripOffsets, System.IO.SeekOrigin.Begin);
            fileStream.Read(barray, loc);
            tilew = ((tilecalc as Internal.WKJ)).gV6R;

            rowsread = 0;
            x = 0;
            rowno = x;
            count = 0;
            incr = 1;

            while (true) {
                int runLength;

                // A marker byte above 127 starts a run of 256 - b no-data pixels with no data
                // bytes (0xFE gives 2); a smaller marker b is followed by b literal bytes, each
                // added to EV61.
                if (barray[x] > 127) {
                    runLength = 256 - barray[x];
                    x += 1;
                    // fill
                    literal = false;
                }
                else {
                    runLength = barray[x];
                    x += 1;
                    rowno = x;
                    x += runLength;
                    // normal 
                    literal = true;
                }
                if (runLength > 0) {
                    remaining = runLength;
                    // count accumulates pixels across runs. While the target row is not reached,
                    // each full tileWidth advances rowsread and carries the surplus into the next
                    // row; rowno skips the literal bytes that belonged to earlier rows.
                    count += remaining;
                    do
                    {
                        if (i == rowsread) {

                            // On the target row at most tilew pixels are written, and tilew drops
                            // by the amount written, so the row ends exactly at the tile width.
                            if (count > tilew) {
                                count = tilew;
                            }
                            for(int vx = 1; vx <= count; vx ++) {
                                if (!literal) {
                                    buffer[pt] = FNoDataValue;
                                }
                                else {
                                    buffer[pt] = barray[rowno] +
                                        (tilecalc as
                                        Internal.WKJ).EV61;
                                    rowno += 1;
                                }
                                pt += 1;
                            }

                            remaining = 0;
                            tilew -= count;
                            count = 0;
                        }
                        else if (count >= tileWidth) {

                            rowsread += 1;
                            count -= tileWidth;
                            remaining = count;
                            rowno += (runLength - remaining) * incr;
                        }
                        else {
                            remaining = 0;
                        }
                    } while (remaining > 0);
                }
                // Stops when the target row is complete or when the tile's bytes are used up,
                // whichever comes first.
                if (tilew <= 0)
                {
                    break;
                }
                if (x >= loc)
                {
                    break;
                }
            } // while
            Array.Resize(ref barray, 0);
        }

        /// <summary>
        /// Each byte is one run on its own: above 127 gives 256 - b no-data pixels, otherwise b
        /// pixels of EV61 (0x05 gives five base values). No value bytes follow the marker.
        /// </summary>
        internal void readRunLengthTile(
            float[] outBuffer,
            int offsetInput,
            int i,
            object tilecalc
        ) {
            float[] buffer;
            int pt;
            int z;
            byte[] barray = null;
            int size;
            int count;
            int tilew;
            int rowsread;
            int remaining;

            buffer = outBuffer;
            pt = offsetInput;
            size = (int)(((tilecalc as
                Internal.WKJ)).HV6X[0]).StripByteCounts;
            Array.Resize(ref barray, size);
            fileStream.Seek((((tilecalc as Internal.WKJ)).HV6X[0]).StripOffsets, System.IO.SeekOrigin.Begin);
            fileStream.Read(barray, size);
            tilew = ((tilecalc as Internal.WKJ)).gV6R;

            rowsread = 0;
            z = 0;
            count = 0;

            int runLength;
            float nd;

            while (true)
            {
                if (barray[z] > 127) {
                    runLength = 256 - barray[z];
                    nd = FNoDataValue;
                }
                else {
                    runLength = barray[z];
                    nd = ((tilecalc as Internal.WKJ)).EV61;
                }
                z += 1;
                if (runLength > 0) {
                    remaining = runLength;
                    count += remaining;
                    do
                    {
                        // Row tracking matches readRleTile: runs before the target row only count
                        // pixels, and runs on it fill up to the remaining tile width.
                        if (i == rowsread) {
                            if (count > tilew) {
                                count = tilew;
                            }
                            for(int vx = 1; vx <= count; vx ++) {
                                buffer[pt] = nd;
                                pt += 1;
                            }
                            remaining = 0;
                            tilew -= count;
                            count = 0;
                        }
                        else if (count >= tileWidth) {

                            rowsread += 1;
                            count -= tileWidth;
                            remaining = count;
                        }
                        else {
                            remaining = 0;
                        }
                    } while (remaining > 0);
                }
                if (tilew <= 0)
                {
                    break;
                }
                if (z >= size)
                {
                    break;
                }
            } // while
            Array.Resize(ref barray, 0);
        }

        internal void readHuffmanTile(
            float[] outBuffer,
            int offset,
            int i,
            object tilecalc
        ) {
            float[] buffer;
            int pt;
            byte[] p;
            int ofs;

            var t = tilecalc as Internal.WKJ;
            // Without a decoder, set by initDecoder for type-255 tiles, the destination is left
            // unchanged.
            if (t.hV6O == null)
            {
                return;
            }

            // Decodes row i into the decoder state's line buffer, which is then expanded one bit
            // per pixel, most significant bit first, exactly as in readBitTile.
            t.hV6O.HuffmanRLEDecodeLine(i, -1);

            ofs = 0;

            DRAROVEL_FileTIFFDecodeState state = t.hV6O.DecodeState;
            p = state.LineBuffer;

            buffer = outBuffer;
            pt = offset;

            byte bitmask = 128;

            for (int x = 0; x <= tileWidth - 1; x++)
            {
                if ((p[ofs] & bitmask) == bitmask) {
                    buffer[pt] = ((tilecalc as Internal.WKJ)).EV61 + 1;
                }
                else {
                    buffer[pt] = ((tilecalc as Internal.WKJ)).EV61;
                }
                pt += 1;
                bitmask = unchecked((byte)(bitmask >> 1));

                if (bitmask == 0) {
                    ofs += 1;
                    bitmask = 128;
                }
            }
        }

        /// <summary>
        /// Fills lineValues for columns x to x + w - 1 of grid row _y, one tile per column that the
        /// span touches. With width 1000, tiles 256 × 4, 4 tiles per row, x 300, w 200, y 10: first
        /// tile 8, plus column 1 gives 9; last tile 11 minus 1 gives 10; tile row 2.
        /// </summary>
        internal void readLine(int _y, int x, int w) {
            int firstTile;
            int i;
            int lastTile;
            int n;

            var self = this;
            var partState = default(PartState);
            partState.layer = this;
            try {
                i = _y;

                if (cachedLine != i) {

                    // Repeats a single-pixel request for the same column and row without decoding
                    // again.
                    if (cachedLine == -1) {
                        if (((w == 1) && (cachedStart == x)) && (cachedPointLine == _y))
                        {
                            return;
                        }
                    }

                    if (partsCount <= 1) {
                        // Tile numbers run row-major over the tile grid; the subtraction drops
                        // whole tiles to the right of the requested span.
                        firstTile = (i / tileHeight) * tilesPerRow;
                        lastTile = (firstTile + (FBitWidth + tileWidth - 1) / tileWidth) - 1;
                        n = x / tileWidth;
                        firstTile += n;
                        lastTile -= (FBitWidth - x - w) / tileWidth;
                    }
                    else {
                        int partIndex;
                        int partsize;

                        // Each part holds tilesPerColumn × tileHeight rows; when the row falls in
                        // another part that part is opened, and if its files are missing the line
                        // has already been filled with no-data, so the method returns.
                        partsize = tilesPerColumn * tileHeight;
                        partIndex = i / partsize;

                        partState.partno = partIndex;
                        if (partState.partno != currentPart && !openPart(ref partState)) return;

                        // Makes the row relative to the opened part, since tile numbers restart in
                        // every part file.
                        i -= partState.partno * partsize;
                        firstTile = (i / tileHeight) * tilesPerRow;

                        lastTile = (firstTile + (FBitWidth + tileWidth - 1) / tileWidth) - 1;
                        n = x / tileWidth;
                        firstTile += n;
                        lastTile -= (FBitWidth - x - w) / tileWidth;

                    }
                    int pos = tileWidth * n;
                    int col = n;
                    int row = i % tileHeight;
                    // col matches tilenr modulo tilesPerRow, because every tile row starts at a
                    // multiple of tilesPerRow, so initTileInfo and the reader call use the same
                    // record.
                    for(int tilenr = firstTile; tilenr <= lastTile; tilenr ++) {
                        self.initTileInfo(tilenr);
                        (tileInfos[col] as
                            Internal.WKJ).DV6o(lineValues, pos, row, tileInfos[col]);
                        col += 1;
                        pos += tileWidth;
                    }
                    // Only a full-width read can serve later calls for the same row; partial reads
                    // record where they were taken.
                    if (w == FBitWidth) {
                        cachedLine = _y;
                    }
                    else {
                        cachedLine = -1;
                        cachedStart = x;
                        cachedPointLine = _y;
                    }
                    lineCleared = false;
                }
            }
            catch (System.Exception) {
                // Any read or decode failure is reported as a file-read error naming the layer
                // path.
                throw new EGIS_Exception(__Global._rsrc(__Global.GIS_RS_ERR_FILEREAD),
                    self.Path, 0);
            }
        }

        /// <summary>
        /// Init decoder for partial file tile.
        /// </summary>
        /// <param name="_tileIdx">STile index.</param>
        protected internal void initDecoder(int _tileIdx) {

            Internal.WKJ localtile;

            // Replaces the column's decoder with a fresh CCITT Huffman RLE decoder over the data
            // stream, treating the tile as one strip of tileHeight rows of (tileWidth + 7) / 8
            // bytes. CurStripLine -1 means no row has been decoded yet.
            localtile = tileInfos[_tileIdx % tilesPerRow] as
                Internal.WKJ;

            if (localtile.hV6O != null) {
                localtile.hV6O = drarovelObjectDisposeAndNil(localtile.hV6O) as DRAROVEL_FileTIFFDecoder;
            }

            localtile.hV6O = new DRAROVEL_FileTIFFDecoder();

            DRAROVEL_FileTIFFDecodeState localstate = default(DRAROVEL_FileTIFFDecodeState);

            localstate.Compression = DRAROVEL_CompressionType.CCITTHuffmanRLE;
            localstate.TiffStream = fileStream;
            localstate.StripList = localtile.HV6X;
            localstate.RowsPerStrip = (uint)tileHeight;
            localstate.RowBytes = (tileWidth + 7) / 8;
            localstate.RowPixels = (uint)tileWidth;
            localstate.TotalRowsNo = tileHeight;
            localstate.CurStrip = 0;
            localstate.CurStripLine = -1;

            localtile.hV6O.DecodeState = localstate;
            localtile.hV6O.SetUp();
        }

        /// <summary>
        /// Init tile info based on index.
        /// </summary>
        /// <param name="_tileIdx">STile index.</param>
        protected internal void initTileInfo(int _tileIdx) {
            Internal.WKJ temptile;
            int wWidth_;
            short wMinColor_ = 0;
            uint dMinColor_ = 0;
            uint dStripEtc_ = 0;
            byte bHeader_ = 0;
            int j;
            int statIdx = 0;

            // The record of the tile's column is reused; when it is already loaded for this exact
            // tile index nothing is read.
            j = _tileIdx % tilesPerRow;
            temptile = tileInfos[j] as Internal.WKJ;

            // tile is found, fast out
            if ((temptile.PV6t) && (temptile.EV6S == _tileIdx)) {
                return;
            }
            temptile.EV6S = _tileIdx;

            // The last tile column is clipped to the grid width: width 1000 with tileWidth 256
            // gives 256 - (1024 - 1000) = 232 pixels for column 3.
            wWidth_ = (j + 1) * tileWidth;
            if (FBitWidth < wWidth_) {
                temptile.gV6R = tileWidth - (wWidth_ - FBitWidth);
            }
            else {
                temptile.gV6R = tileWidth;
            }

            // Index entries are 8 bytes each after 100 leading bytes (tile 5 is at byte 140).
            // Offset and size are big-endian values multiplied by 2 to get bytes.
            indexStream.Seek((long)(100 + _tileIdx * 8), System.IO.SeekOrigin.Begin);
            indexStream.ReadCardinal(ref dStripEtc_, 4);
            temptile.HV6X[0].StripOffsets = __Global.SwapLongInt(dStripEtc_) * 2u;
            indexStream.ReadCardinal(ref dStripEtc_, 4);
            temptile.HV6X[0].StripByteCounts = __Global.SwapLongInt(dStripEtc_) * 2u;

            // The type byte sits two bytes into the tile; the base-size byte read later follows it
            // directly.
            fileStream.Seek(temptile.HV6X[0].StripOffsets, System.IO.SeekOrigin.Begin);
            fileStream.ReadSmallInt(ref wMinColor_, 2);
            wMinColor_ = __Global.SwapSmallint(wMinColor_);
            fileStream.Seek(temptile.HV6X[0].StripOffsets + 2, System.IO.SeekOrigin.Begin);
            fileStream.ReadByte(ref temptile.xV6P, 1);

            // Integer grids choose the row reader from the type byte; an unknown type falls back
            // to the constant reader and resets the type to 0.
            if (cellType == 1) {

                switch (temptile.xV6P) {
                    case 0:
                        temptile.DV6o = new Internal.AdfTileRowReader(readConstantTile);
                        break;
                    case 1:
                        temptile.DV6o = new Internal.AdfTileRowReader(readBitTile);
                        break;
                    case 4:
                        temptile.DV6o = new Internal.AdfTileRowReader(oVL9);
                        break;
                    case 8:
                        temptile.DV6o = new Internal.AdfTileRowReader(readByteTile);
                        break;
                    case 16:
                        temptile.DV6o = new Internal.AdfTileRowReader(JVLM);
                        break;
                    case 207:
                        temptile.DV6o = new Internal.AdfTileRowReader(wVL7);
                        break;
                    case 215:
                        temptile.DV6o = new Internal.AdfTileRowReader(readRleTile);
                        break;
                    case 223:
                        temptile.DV6o = new Internal.AdfTileRowReader(readRunLengthTile);
                        break;
                    case 224:
                    case 240:
                    case 248:
                    case 252:
                        temptile.DV6o = new Internal.AdfTileRowReader(aVLF);
                        break;
                    case 255:
                        temptile.DV6o = new Internal.AdfTileRowReader(readHuffmanTile);
                        break;
                    default:
                        temptile.DV6o = new Internal.AdfTileRowReader(readConstantTile);
                        temptile.xV6P = 0;
                        break;
                }

                // When this condition holds, the tile's type byte is tallied in the global tables
                // uRD and NR2. The search stops at a matching type or at an entry equal to 51; a
                // 51 entry is then claimed with count 1, and a match has its count incremented.
                if (((j % tilesPerRow) != (tilesPerRow - 1)) || ((((_tileIdx + 1) / tilesPerRow) >= (FBitHeight / 4) - 2))) {

                    if (__Global.uRD != null) {
                        for (
                            statIdx = 0; statIdx < __Global.uRD.Length; statIdx++) {
                            if (__Global.uRD[statIdx] != 51) {
                                if (temptile.xV6P == __Global.uRD[statIdx])
                                    break;
                            }
                            else
                                break;
                        }
                    }

                    if (__Global.uRD[statIdx] == 51) {
                        __Global.uRD[statIdx] = temptile.xV6P;
                        __Global.NR2[statIdx] = 1;
                    }
                    else {

                        __Global.NR2[statIdx] = __Global.NR2[statIdx] + 1;
                    }
                }

                // This byte gives the size of the base value EV61 that follows: 0 means base 0, 1
                // reads one byte, 2 a big-endian short, and 4 or 8 a big-endian 32-bit value. 127
                // and any unknown size are treated as 4, and unknown sizes read nothing.
                fileStream.ReadByte(ref bHeader_, 1);
                if (bHeader_ == 127) {
                    bHeader_ = 4;
                }

                switch (bHeader_) {
                    case 0:
                        temptile.EV61 = 0;
                        break;
                    case 1:
                        temptile.EV61 = 0;
                        fileStream.ReadInteger(ref temptile.EV61, 1);
                        break;
                    case 2:
                        fileStream.ReadSmallInt(ref wMinColor_, 2);
                        temptile.EV61 = __Global.SwapSmallint(wMinColor_);
                        break;
                    case 4:
                        fileStream.ReadCardinal(ref dMinColor_, 4);
                        temptile.EV61 = (int)__Global.SwapLongInt(dMinColor_);
                        break;
                    case 8:
                        fileStream.ReadCardinal(ref dStripEtc_, 4);
                        temptile.EV61 = (int)__Global.SwapLongInt(dStripEtc_);
                        break;
                    default:
                        bHeader_ = 4;
                        break;
                }
                // Moves past the tile header and the base value; e.g. a 2-byte base advances the
                // offset by 6 and reduces the byte count by 4, so the readers start at the pixel
                // data.
                temptile.HV6X[0].StripByteCounts = temptile.HV6X[0].StripByteCounts - 2 - bHeader_;
                temptile.HV6X[0].StripOffsets = temptile.HV6X[0].StripOffsets + 4 + bHeader_;
                temptile.PV6t = false;

                // The Huffman decoder is built only after the offsets are adjusted, so its strip
                // starts at the first data byte.
                if ((temptile.xV6P == 255) && (!temptile.PV6t)) {
                    initDecoder(_tileIdx);
                }
                temptile.PV6t = true;
            }
            else {
                // Float grids ignore the type byte, always use readFloatTile, and start the data
                // two bytes into the tile.
                temptile.DV6o = new Internal.AdfTileRowReader(readFloatTile);
                temptile.HV6X[0].StripOffsets = temptile.HV6X[0].StripOffsets + 2;
                temptile.PV6t = true;
            }
        }
        #endregion Internal

        /// <summary>
        /// Metaclass for DRAROVEL_LayerADF.
        /// </summary>
        public new class MetaClass : DRAROVEL_LayerPixel.MetaClass {
            /// <summary>
             /// Get instance.
             /// </summary>
            public static readonly MetaClass Instance;

            /// <summary>
            /// Create an instance.
            /// </summary>
            protected internal MetaClass() {
            }

            static MetaClass() {
                // A single shared instance, created once by the static constructor.
                Instance = new MetaClass();
            }

            /// <inheritdoc/>
            public override System.Type ActualType()
            {
                return typeof(DRAROVEL_LayerADF) ;
            }

            /// <inheritdoc/>
            public override object @new()
            {
                return new DRAROVEL_LayerADF() ;
            }

        };


#region Additional

        /// <inheritdoc/>
        public override void Alive() {
            // A no-data value still at -99999 is reset from the cell type, as in setUp, so the
            // threshold matches the grid's cell type.
            if (Params.Pixel.GridNoValue == -99999) {
                if (cellType == 1) {
                    // integer grid 
                    Params.Pixel.GridNoValue = -2147483647;
                }
                else {
                    // float grid 
                    Params.Pixel.GridNoValue = -3.4028234663852886E+38;
                }
                FNoDataValue = (float) Params.Pixel.GridNoValue;
            }

            // An open data stream means the layer is already active, so nothing is reopened.
            if (fileStream != null)
                return;

            // Reopens Path and the current index file and rebuilds one empty tile record per
            // column; every tile then reloads on first use.
            fileStream = openBufferedFileStream(Path);
            indexStream = openBufferedFileStream(indexPath);
            tileInfos = new TObjectList<object>(false);

            for (int ind = 0; ind <= (tilesPerRow - 1); ind++) {
                Internal.WKJ tif2 = new Internal.WKJ();
                tileInfos.Add(tif2);
            }
        }

        /// <inheritdoc/>
        public override int DormantGain() {
            // Dormancy reports a gain of 5 when a dormant mode is on and 0 when it is off.
            return DormantMode == DRAROVEL_LayerDormantMode.Off ? 0 : 5;
        }

        /// <inheritdoc/>
        public override void Dormant() {
            // Acts only when a dormant mode is on and the streams and records exist. It frees each
            // column's decoder and record, then the list and both streams, which Alive recreates.
            if (DormantMode == DRAROVEL_LayerDormantMode.Off) return;
            if (fileStream == null)
                return;
            if (tileInfos == null)
                return;

            for (int ind = tilesPerRow - 1; ind >= 0; ind--) {
                Internal.WKJ tif2 = tileInfos[ind] as Internal.WKJ;
                if (tif2.hV6O != null)
                    tif2.hV6O = drarovelObjectDisposeAndNil(tif2.hV6O)
                        as DRAROVEL_FileTIFFDecoder;

                tif2 = drarovelObjectDisposeAndNil(tif2) as Internal.WKJ;
            }

            tileInfos = drarovelObjectDisposeAndNil(tileInfos) as TObjectList<object>;
            indexStream = drarovelObjectDisposeAndNil(indexStream) as DRAROVEL_BaseStream;
            fileStream = drarovelObjectDisposeAndNil(fileStream) as
                DRAROVEL_BaseStream;
        }

        /// <inheritdoc/>
        public override DRAROVEL_Layer.MetaClass GetMetaClass() {
            return MetaClass.Instance;
        }


        /// <summary>
        /// State passed to fillPartNames during setup: the layer and the file name being checked.
        /// </summary>
        internal struct SetupState {
            public DRAROVEL_LayerADF layer;
            public string fileName;
        }
        /// <summary>
        /// State passed to openPart: the layer, the part to open and the data file name built for
        /// it.
        /// </summary>
        internal struct PartState {
            public DRAROVEL_LayerADF layer;
            public int partno;
            public string fileName;
        }


        /// <summary>
        /// When the part's stem is known, it closes the current streams, opens the part's data and
        /// index files and marks every tile record unloaded so initTileInfo rereads them. Otherwise
        /// it fills lineValues with no-data once and returns false.
        /// </summary>
        internal static bool openPart(ref PartState Captured) {
            bool result;
            int i;

            if (Captured.layer.partNames[Captured.partno] != null) {
                Captured.layer.fileStream = drarovelObjectDisposeAndNil(
                    Captured.layer.fileStream)
                    as DRAROVEL_BaseStream;
                Captured.layer.indexStream = drarovelObjectDisposeAndNil(
                    Captured.layer.indexStream) as DRAROVEL_BaseStream;

                Captured.fileName = Captured.layer.gridDir +
                    Captured.layer.partNames[Captured.partno] + ".adf";
                Captured.layer.indexPath = Captured.layer.gridDir +
                    Captured.layer.partNames[Captured.partno] + "x.adf";
                Captured.layer.fileStream = Captured.layer.openBufferedFileStream(
                    Captured.fileName);
                Captured.layer.indexStream = Captured.layer.openBufferedFileStream(
                    Captured.layer.indexPath);
                Captured.layer.currentPart = Captured.partno;
                for (i = 0; i <= Captured.layer.tilesPerRow - 1; i++) {
                    (Captured.layer.tileInfos[i] as Internal.WKJ).PV6t = false;
                }

                result = true;
            }
            else {
                if (!Captured.layer.lineCleared) {
                    if (Captured.layer.lineValues != null) {
                        int last = Captured.layer.lineValues.Length - 1;
                        for (i = 0; i <= last; i++) {
                            Captured.layer.lineValues[i] = Captured.layer.FNoDataValue;
                        }
                    }
                    Captured.layer.lineCleared = true;
                }
                result = false;
            }

            return result;
        }

        /// <summary>
        /// Fills the names of the grid part files.
        /// </summary>
        internal static void fillPartNames(ref SetupState Captured) {
            // Part 0 is always w001001. Part 1 is w001000 when both its data and index files
            // exist. Part loc from 2 on is z00100 followed by loc - 1 (part 2 is z001001), and
            // parts whose files are missing stay null.
            Array.Resize(ref Captured.layer.partNames, Captured.layer.partsCount);

            Captured.layer.partNames[
                0] = "w001001";
            Captured.fileName = Captured.layer.gridDir + "w001000.adf";

            if (__Global.SafeFileExists(Captured.fileName)) {
                Captured.fileName = Captured.layer.gridDir + "w001000x.adf";
                if (__Global.SafeFileExists(Captured.fileName)) {
                    Captured.layer.partNames[
                        1] = "w001000";
                }
            }

            string temppath = "z00100";
            for (int last = (Captured.layer.partsCount - 1), loc = 2 ; loc <= last; loc += 1)
            {
                Captured.fileName = Captured.layer.gridDir + temppath +
                    LorlaRel.RTL.__Global.IntToStr((loc-1)) + ".adf";
                if (__Global.SafeFileExists(Captured.fileName)) {
                    Captured.fileName = Captured.layer.gridDir + temppath +
                        LorlaRel.RTL.__Global.IntToStr((loc-1)) + "x.adf";
                    if (__Global.SafeFileExists(Captured.fileName)) {
                        Captured.layer.partNames[loc
                            ] = temppath + LorlaRel.RTL.__Global.IntToStr((loc-1));
                    }
                }
            }
        }
#endregion Additional
    }
}
