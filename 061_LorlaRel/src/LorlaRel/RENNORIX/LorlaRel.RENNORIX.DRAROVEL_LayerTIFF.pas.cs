/*
 * Reads TIFF raster data for a pixel layer: it pulls lines of raw samples from the file's strips
 * or tiles, or through a codec path, converts them from the stored band data type into floats or
 * interleaved bytes, and turns them into alpha, RGB or colour-ramped grid lines. getNativeLine is
 * the main entry for sample values and hands band-separated layouts to getNativeLine2 or
 * getNativeLine2Bytes; prepareMinMaxZ, getNativeValue and getGridAsARGBLine build on it.
 * prepareMinMaxZ fills FMinZ and FMaxZ and clears vVsP, which the height getters and grid
 * colouring check first. Build, ReOpen and doDestroy set up, reset and release the shared streams
 * and cached tables.
 */
namespace LorlaRel.RENNORIX
{
    public partial class DRAROVEL_LayerTIFF : DRAROVEL_LayerPixel
    {
        /// <summary>
        /// Fills _bytes alpha values for one line into _buffer at _offset and returns _bytes. It
        /// uses the base alpha only when the image has at most three bands, no nodata colour and no
        /// partial transparency; otherwise it takes alpha from lineAlphaBuffer or from the top byte
        /// of oBitmap pixels.
        /// </summary>
        protected internal override int getAlphaLine(byte[] _buffer, int _offset, int _linenr, int _start, int _bytes)
        {
            if (bandsNo <= 3 && !isColorNoDataGDAL && !isPartialTransparent)
            {
                return base.getAlphaLine(_buffer, _offset, _linenr, _start, _bytes);
            }
            // lineAlphaBuffer is copied from its index 0, so it must already hold the alpha for
            // this line starting at _start.
            if (lineAlphaBuffer != null)
            {
                for (int i = 0; i < _bytes; i++)
                {
                    _buffer[i + _offset] = lineAlphaBuffer[i];
                }
            }
            else
            {
                // With neither source of alpha present, the base alpha is the only answer left.
                if (oBitmap == null)
                {
                    return base.getAlphaLine(_buffer, _offset, _linenr, _start, _bytes);
                }
                int pos = _linenr * imageWidth + _start;
                for (int i = 0; i < _bytes; i++)
                {
                    // The shift by 24 keeps the top byte of each 32-bit pixel, which this code
                    // takes as alpha.
                    _buffer[i + _offset] = (byte)(oBitmap[pos] >> 24);
                    pos++;
                }
            }
            return _bytes;
        }

        /// <summary>
        /// Reads _count pixels of the first three bands, each stored apart, and interleaves them
        /// into _buffer as R, G, B (two bytes per band when 48 bits per pixel, one otherwise).
        /// _buffer must hold 3 or 6 bytes per pixel. The result is always _count, whatever the
        /// stream really delivered.
        /// </summary>
        protected internal int getNativeLine2Bytes(byte[] _buffer, int _linenr, int _startIdx, int _count)
        {
            // step, lineBytes and readStart turn pixel counts into byte counts: sample size 2 for
            // 48-bit images, 1 otherwise.
            int step, lineBytes, readStart;
            if (is48BitsPerPixel)
            {
                step = 2;
                lineBytes = 2 * _count;
                readStart = 2 * _startIdx;
            }
            else
            {
                step = 1;
                lineBytes = _count;
                readStart = _startIdx;
            }

            // One temporary line per band, so the three bands can be read one after another and
            // merged at the end.
            byte[][] bandLines = new byte[3][];
            for (int k = 0; k < 3; k++)
            {
                bandLines[k] = new byte[lineBytes];
            }

            // The file row is _linenr scaled by AVvz; the constructor sets AVvz to 1, so by
            // default the two are equal.
            int line = _linenr * AVvz;
            if (useCodecData && !isTiled)
            {
                int bandOffset = (imageLength + rowsPerStrip - 1) / rowsPerStrip * rowsPerStrip;
                eVFa(bandLines[0], 0, line, _startIdx, _count, -1);
                line += bandOffset;
                eVFa(bandLines[1], 0, line, _startIdx, _count, -1);
                line += bandOffset;
                eVFa(bandLines[2], 0, line, _startIdx, _count, -1);
            }
            else
            {
                // Bytes in one full image row of one band, used to step to the wanted row within a
                // strip.
                int rowBytes = is48BitsPerPixel ? 2 * imageWidth : imageWidth;
                // Tile indices of a band are laid out one band after another, each band taking
                // SVvm * nVv8 entries of stripInfo.
                int tilesPerBand = SVvm * nVv8;
                int firstTile, tileCount, rowInTile, colInTile, tileRowStart;
                // For tiles, the span of columns may cross tile edges; it runs from tile firstTile
                // for tileCount tiles, starting colInTile columns into the first one.
                if (isTiled)
                {
                    firstTile = _startIdx / tileWidth;
                    // Example: tileWidth 256, start 300, count 400 gives firstTile 1, lastTile 699
                    // / 256 = 2, tileCount 2 and colInTile 44.
                    int lastTile = (_startIdx + _count - 1) / tileWidth;
                    tileCount = lastTile - firstTile + 1;
                    rowInTile = line % tileHeight;
                    colInTile = _startIdx % tileWidth;
                    // SVvm is multiplied by the tile-row index to get the first stripInfo entry of
                    // this row of tiles.
                    tileRowStart = line / tileHeight * SVvm;
                }
                else
                {
                    tileRowStart = 0;
                    rowInTile = 0;
                    colInTile = 0;
                    firstTile = 0;
                    tileCount = 1;
                }

                for (int band = 0; band < 3; band++)
                {
                    // Only the first tile is entered part-way along; skip is reset to 0 after each
                    // read.
                    int skip = colInTile;
                    int read = 0;
                    for (int n = 0; n < tileCount; n++)
                    {
                        long offset;
                        int toRead;
                        if (isTiled)
                        {
                            // bandsMap picks which stored band fills output channel band, so the
                            // channel order can differ from the file's band order.
                            int stripNum = tileRowStart + firstTile + n + bandsMap[band] * tilesPerBand;
                            DRAROVEL_FileTIFF_StripInfo64 strip = stripInfo[stripNum];
                            offset = strip.StripOffsets + tileWidth * rowInTile + skip;
                            // The last tile takes whatever is still missing; with the example
                            // above the first tile gives 256 - 44 = 212 bytes and the last 400 -
                            // 212 = 188.
                            if (n == tileCount - 1)
                            {
                                toRead = _count - read;
                            }
                            else if (n == 0)
                            {
                                toRead = tileWidth - skip;
                            }
                            else
                            {
                                toRead = tileWidth;
                            }
                        }
                        else
                        {
                            // For strips, each band owns a run of ceil(imageLength / rowsPerStrip)
                            // strips, and the row picks the strip within that run.
                            int stripNum = bandsMap[band] * ((imageLength + rowsPerStrip - 1) / rowsPerStrip) + line / rowsPerStrip;
                            rowInTile = line % rowsPerStrip;
                            DRAROVEL_FileTIFF_StripInfo64 strip = stripInfo[stripNum];
                            // Offset is the strip start plus whole rows before this one plus the
                            // byte start of the wanted pixels.
                            offset = strip.StripOffsets + rowBytes * rowInTile + readStart;
                            toRead = lineBytes;
                        }
                        fileStream.Position = offset;
                        // read accumulates bytes read so the next tile's data lands straight after
                        // the previous one in the same band line.
                        read += fileStream.Read(bandLines[band], read, toRead);
                        skip = 0;
                    }
                }
            }

            int pos = 0;
            // In 48-bit mode each output pixel takes six bytes, two per band, copied in file byte
            // order with no swap.
            if (is48BitsPerPixel)
            {
                int src = 0;
                for (int i = 0; i < _count; i++)
                {
                    _buffer[pos] = bandLines[0][src];
                    pos++;
                    _buffer[pos] = bandLines[0][src + 1];
                    pos++;
                    _buffer[pos] = bandLines[1][src];
                    pos++;
                    _buffer[pos] = bandLines[1][src + 1];
                    pos++;
                    _buffer[pos] = bandLines[2][src];
                    pos++;
                    _buffer[pos] = bandLines[2][src + 1];
                    pos++;
                    src += step;
                }
            }
            else
            {
                for (int i = 0; i < _count; i++)
                {
                    _buffer[pos] = bandLines[0][i];
                    pos++;
                    _buffer[pos] = bandLines[1][i];
                    pos++;
                    _buffer[pos] = bandLines[2][i];
                    pos++;
                }
            }
            return _count;
        }

        /// <summary>
        /// Colours one grid line into 3-byte pixels in _buffer at _offset; _bytes and _start are
        /// byte counts, so they are divided by 3 to get pixel counts. Values equal to FNoDataValue
        /// (or at most FNoDataValue in some branches) get colorNoData and set makeTransparent;
        /// other values go through GetColorRamp. Any failure is rethrown as a file-read
        /// EGIS_Exception.
        /// </summary>
        protected internal int getGridAsARGBLine(byte[] _buffer, int _offset, int _linenr, int _start, int _bytes)
        {
            DRAROVEL_Color lastPixel, pixel;
            float[] lineBuffer = null;
            try
            {
                int count = _bytes / 3;
                int start = _start / 3;
                // A fresh native read happens only when _linenr differs from XVsR; otherwise
                // lineBuffer stays null and values come from one of the arrays WVsN, gVsT or PVsc,
                // chosen by YVsS and hVsO.
                if (XVsR != _linenr)
                {
                    // Refreshes the Z range first when vVsP is set, so GetColorRamp works with a
                    // current FMinZ and FMaxZ.
                    if (vVsP)
                    {
                        prepareMinMaxZ(-1d);
                    }
                    System.Array.Resize<float>(ref lineBuffer, count);
                    getNativeLine(lineBuffer, _linenr, start, count);
                }
                int o = 0;
                if (lineBuffer != null)
                {
                    // All pixels but the last are written through R, G and B; the last one is
                    // handled after the loop.
                    for (int i = 0; i < count - 1; i++)
                    {
                        if (lineBuffer[i] == FNoDataValue)
                        {
                            pixel = colorNoData;
                            _buffer[_offset + o] = pixel.R;
                            _buffer[_offset + o + 1] = pixel.G;
                            _buffer[_offset + o + 2] = pixel.B;
                            makeTransparent = true;
                        }
                        else
                        {
                            pixel = GetColorRamp(lineBuffer[i]);
                            _buffer[_offset + o] = pixel.R;
                            _buffer[_offset + o + 1] = pixel.G;
                            _buffer[_offset + o + 2] = pixel.B;
                        }
                        o += 3;
                    }
                    if (lineBuffer[count - 1] == FNoDataValue)
                    {
                        lastPixel = colorNoData;
                        makeTransparent = true;
                    }
                    else
                    {
                        lastPixel = GetColorRamp(lineBuffer[count - 1]);
                    }
                    // The last pixel is written from its packed ARGB value, lowest byte first,
                    // shifting right by 8 between bytes; the alpha byte is never written.
                    _buffer[_offset + o] = (byte)(lastPixel.ARGB & 255u);
                    lastPixel.ARGB = lastPixel.ARGB >> 8;
                    _buffer[_offset + o + 1] = (byte)(lastPixel.ARGB & 255u);
                    lastPixel.ARGB = lastPixel.ARGB >> 8;
                    _buffer[_offset + o + 2] = (byte)(lastPixel.ARGB & 255u);
                }
                else if (YVsS)
                {
                    for (int i = 0; i < count - 1; i++)
                    {
                        if (WVsN[i] <= FNoDataValue)
                        {
                            pixel = colorNoData;
                            makeTransparent = true;
                        }
                        else
                        {
                            pixel = GetColorRamp(WVsN[i]);
                        }
                        _buffer[_offset + o] = pixel.R;
                        _buffer[_offset + o + 1] = pixel.G;
                        _buffer[_offset + o + 2] = pixel.B;
                        o += 3;
                    }
                    if (WVsN[count - 1] == FNoDataValue)
                    {
                        lastPixel = colorNoData;
                        makeTransparent = true;
                    }
                    else
                    {
                        lastPixel = GetColorRamp(WVsN[count - 1]);
                    }
                    _buffer[_offset + o] = (byte)(lastPixel.ARGB & 255u);
                    lastPixel.ARGB = lastPixel.ARGB >> 8;
                    _buffer[_offset + o + 1] = (byte)(lastPixel.ARGB & 255u);
                    lastPixel.ARGB = lastPixel.ARGB >> 8;
                    _buffer[_offset + o + 2] = (byte)(lastPixel.ARGB & 255u);
                }
                else if (hVsO)
                {
                    for (int i = 0; i < count - 1; i++)
                    {
                        if (gVsT[i] <= FNoDataValue)
                        {
                            pixel = colorNoData;
                            makeTransparent = true;
                        }
                        else
                        {
                            pixel = GetColorRamp(gVsT[i]);
                        }
                        _buffer[_offset + o] = pixel.R;
                        _buffer[_offset + o + 1] = pixel.G;
                        _buffer[_offset + o + 2] = pixel.B;
                        o += 3;
                    }
                    if (gVsT[count - 1] <= FNoDataValue)
                    {
                        lastPixel = colorNoData;
                        makeTransparent = true;
                    }
                    else
                    {
                        lastPixel = GetColorRamp(gVsT[count - 1]);
                    }
                    _buffer[_offset + o] = (byte)(lastPixel.ARGB & 255u);
                    lastPixel.ARGB = lastPixel.ARGB >> 8;
                    _buffer[_offset + o + 1] = (byte)(lastPixel.ARGB & 255u);
                    lastPixel.ARGB = lastPixel.ARGB >> 8;
                    _buffer[_offset + o + 2] = (byte)(lastPixel.ARGB & 255u);
                }
                else
                {
                    for (int i = 0; i < count - 1; i++)
                    {
                        if (PVsc[i] == FNoDataValue)
                        {
                            pixel = colorNoData;
                            makeTransparent = true;
                        }
                        else
                        {
                            pixel = GetColorRamp(PVsc[i]);
                        }
                        _buffer[_offset + o] = pixel.R;
                        _buffer[_offset + o + 1] = pixel.G;
                        _buffer[_offset + o + 2] = pixel.B;
                        o += 3;
                    }
                    if (PVsc[count - 1] == FNoDataValue)
                    {
                        lastPixel = colorNoData;
                        makeTransparent = true;
                    }
                    else
                    {
                        lastPixel = GetColorRamp(PVsc[count - 1]);
                    }
                    _buffer[_offset + o] = (byte)(lastPixel.ARGB & 255u);
                    lastPixel.ARGB = lastPixel.ARGB >> 8;
                    _buffer[_offset + o + 1] = (byte)(lastPixel.ARGB & 255u);
                    lastPixel.ARGB = lastPixel.ARGB >> 8;
                    _buffer[_offset + o + 2] = (byte)(lastPixel.ARGB & 255u);
                }
            }
            catch (System.Exception)
            {
                throw new EGIS_Exception(__Global._rsrc(__Global.GIS_RS_ERR_FILEREAD), Path, 0);
            }
            return _bytes;
        }

        /// <summary>
        /// Sets FMinZ and FMaxZ, and the Z range of FExtent3D, either from the first available
        /// statistics result or by scanning sampled lines. Scanning may also change the nodata
        /// value when it meets extreme or -99999 samples. vVsP is cleared at the start, so the
        /// height getters and grid colouring stop calling back here.
        /// </summary>
        protected internal override void prepareMinMaxZ(double _zoom = -1d)
        {
            float[] line = null;
            // The starting values sit near float limits so any real sample replaces them; they
            // also mark a bound the statistics did not fill.
            FMinZ = 3.4e+38f;
            FMaxZ = -3.4e+38f;
            vVsP = false;
            LorlaRel.RTL.TList<string> results = Statistics.AvailableResults;
            if (results.Count > 0)
            {
                DRAROVEL_StatisticsLayerResult stats = Statistics.Get(results[0]);
                if (!LorlaRel.RTL.__Global.IsNan(stats.Min.Value))
                {
                    FMinZ = (float)stats.Min.Value;
                }
                if (!LorlaRel.RTL.__Global.IsNan(stats.Max.Value))
                {
                    FMaxZ = (float)stats.Max.Value;
                }
                // Statistics are used only when they give both bounds; if either is NaN, a full
                // scan follows.
                if (FMinZ != 3.4e+38f && FMaxZ != -3.4e+38f)
                {
                    FExtent3D.ZMin = FMinZ;
                    FExtent3D.ZMax = FMaxZ;
                    return;
                }
            }
            Alive();
            int lines;
            // A zoom in (0, 1] samples that share of the rows, at least 1; for example 1000 rows
            // at zoom 0.25 give 250 lines. Without a zoom at most 900 lines are read.
            if (_zoom > 0d && _zoom <= 1d)
            {
                lines = (int)LorlaRel.RTL.__Global.RoundS(imageLength * _zoom);
                if (lines == 0)
                {
                    lines = 1;
                }
            }
            else if (900 > imageLength)
            {
                lines = imageLength;
            }
            else
            {
                lines = 900;
            }
            // The codec path needs decoders, so they are made here if none exist.
            if (useCodecData)
            {
                int decoders = this.decoders != null ? this.decoders.Length : 0;
                if (decoders == 0)
                {
                    prepareDecoders();
                }
            }
            // Sampled rows are spread evenly over the height; 1800 rows and 900 lines give a step
            // of 2 and rows 0, 2, ..., 1798.
            double lineStep = 1d * imageLength / lines;
            // Multi-band images with no grid band chosen, or RGB images shown as a grid, are read
            // as a gray grid rather than as raw native values.
            bool grayGrid = (!FIsNativeGridImage && rgbAsGrid && FGridBand == 0) ||
                            (FGridBand == 0 && FBandsCount > 1);
            System.Array.Resize<float>(ref line, imageWidth);
            for (int l = 0; l < lines; l++)
            {
                int row = (int)LorlaRel.RTL.__Global.TruncS(l * lineStep);
                if (grayGrid)
                {
                    getNativeLineGrayGrid(line, row, 0, imageWidth);
                }
                else
                {
                    getNativeLine(line, row, 0, imageWidth);
                }
                for (int m = 0; m < imageWidth; m++)
                {
                    if (line[m] != FNoDataValue)
                    {
                        // Samples at float limits or equal to -99999 are taken as nodata: they
                        // replace FNoDataValue and the layer's GridNoValue and are kept out of the
                        // range.
                        if (line[m] <= -3.4e+38 || line[m] >= 3.4e+38)
                        {
                            Params.Pixel.GridNoValue = line[m];
                            FNoDataValue = line[m];
                        }
                        else if (line[m] == -99999f)
                        {
                            Params.Pixel.GridNoValue = line[m];
                            FNoDataValue = line[m];
                        }
                        else
                        {
                            if (line[m] < FMinZ)
                            {
                                FMinZ = line[m];
                            }
                            if (line[m] > FMaxZ)
                            {
                                FMaxZ = line[m];
                            }
                        }
                    }
                }
            }
            // The line buffer is released and the found range is copied into the 3D extent, even
            // if no valid sample was found and the starting values remain.
            System.Array.Resize<float>(ref line, 0);
            FExtent3D.ZMin = FMinZ;
            FExtent3D.ZMax = FMaxZ;
        }

        /// <summary>
        /// Reads the values of one pixel at _pt into _ar and returns false when the value is nodata
        /// or the line is too short. Native grids read a single value, other grids read the whole
        /// line from the base reader, and 48-bit images read up to four 16-bit words. Read failures
        /// in the last two cases are rethrown as a file-read EGIS_Exception.
        /// </summary>
        protected internal override bool getNativeValue(System.Drawing.Point _pt, double[] _ar)
        {
            ushort[] words = new ushort[4];
            float[] line = null;
            bool result = true;
            if (FIsNativeGridImage)
            {
                // The buffer is sized to the full width though only one value is asked for.
                System.Array.Resize<float>(ref line, FCellWidth);
                getNativeLine(line, _pt.Y, _pt.X, 1);
                _ar[0] = line[0];
                if (_ar[0] == FNoDataValue)
                {
                    result = false;
                }
                System.Array.Resize<float>(ref line, 0);
                return result;
            }
            try
            {
                if (FIsGridImage)
                {
                    System.Array.Resize<float>(ref line, FCellWidth);
                    int read = base.getNativeLine(line, _pt.Y, 0, FCellWidth);
                    // read counts values the base reader delivered; if it is below _pt.X the pixel
                    // is treated as absent.
                    if (read >= _pt.X)
                    {
                        _ar[0] = line[_pt.X];
                        if (_ar[0] == FNoDataValue)
                        {
                            result = false;
                        }
                    }
                    else
                    {
                        result = false;
                    }
                    System.Array.Resize<float>(ref line, 0);
                }
                else if (is48BitsPerPixel)
                {
                    // Without codec data, 48-bit samples are read straight from the strip at a
                    // computed byte offset.
                    if (!useCodecData)
                    {
                        int stripNum = _pt.Y / rowsPerStrip;
                        int row = _pt.Y % rowsPerStrip;
                        // Offset is strip start plus 2 * realLineWidth bytes per row plus two
                        // bytes per band per pixel; for example row 3, realLineWidth 100, 3 bands
                        // and X 5 give 600 + 30 = 630 bytes.
                        long offset = stripInfo[stripNum].StripOffsets +
                                      (long)(uint)(2 * realLineWidth * row + FBandsCount * _pt.X * 2);
                        fileStream.Position = offset;
                        fileStream.ReadWord(ref words[0], 2);
                        fileStream.ReadWord(ref words[1], 2);
                        fileStream.ReadWord(ref words[2], 2);
                        // A fourth word is read only for four-band images; for three bands _ar
                        // gets three values.
                        if (FBandsCount == 4)
                        {
                            fileStream.ReadWord(ref words[3], 2);
                        }
                        for (int i = 0; i < FBandsCount; i++)
                        {
                            _ar[i] = words[i];
                        }
                    }
                    else
                    {
                        System.Array.Resize<float>(ref line, FBandsCount);
                        // With codec data the 48-bit reader decodes one pixel of all bands.
                        getNativeLine48(line, _pt.Y, _pt.X, 1);
                        for (int i = 0; i < FBandsCount; i++)
                        {
                            _ar[i] = line[i];
                        }
                        System.Array.Resize<float>(ref line, 0);
                    }
                }
            }
            catch (System.Exception)
            {
                throw new EGIS_Exception(__Global._rsrc(__Global.GIS_RS_ERR_FILEREAD), Path, 0);
            }
            return result;
        }

        /// <summary>
        /// Reads _count samples of line _linenr starting at column _startIdx and converts them from
        /// the stored data type to floats in _buffer. The returned count comes from the lower-level
        /// reader in pixels, not from the conversion. Read and conversion failures are rethrown as
        /// a file-read EGIS_Exception.
        /// </summary>
        protected internal override int getNativeLine(float[] _buffer, int _linenr, int _startIdx, int _count)
        {
            float[] values = null;
            byte[] raw = null;
            byte[] unpacked = null;
            int lineBytes;
            int gridBand = 0;
            bool reallocated = false;
            int result = 0;
            double sample;
            // Layers made by Build are read through the base class.
            if (isBuilt)
            {
                return base.getNativeLine(_buffer, _linenr, _startIdx, _count);
            }

            try
            {
                // Conversion always handles bandsNo values per pixel, so when _buffer is used
                // directly it must hold bandsNo * _count floats.
                int valueCount = bandsNo * _count;
                // For multi-band grids a temporary array receives all bands unless _buffer already
                // has room for every band; only then is one band picked out after conversion.
                if (FIsGridImage && bandsNo > 1)
                {
                    int bufferLength = _buffer != null ? _buffer.Length : 0;
                    if (bufferLength == _count * bandsNo)
                    {
                        reallocated = false;
                        values = _buffer;
                    }
                    else
                    {
                        reallocated = true;
                        System.Array.Resize<float>(ref values, valueCount);
                    }
                    // GridBand is 1-based; 0 or less falls back to the first band.
                    gridBand = Params.Pixel.GridBand - 1;
                    if (gridBand < 0)
                    {
                        gridBand = 0;
                    }
                    lineBytes = _count * bytesPerPixel;
                }
                else
                {
                    reallocated = false;
                    values = _buffer;
                    lineBytes = _count * bytesPerPixel;
                }

                // raw is sized to also cover the columns before _startIdx.
                if (isPlanar1)
                {
                    System.Array.Resize<byte>(ref raw, lineBytes + bytesPerPixel * _startIdx);
                    // Sample widths that are not whole bytes must be unpacked to bytes before
                    // conversion.
                    if (bitsPerBand[0] % 8u != 0u)
                    {
                        lineBytes = _count * bytesPerPixel;
                        System.Array.Resize<byte>(ref unpacked, _count * bytesPerPixel);
                        // 12-bit codec data goes through getLineBits with dVvS set to true around
                        // the call, and no unpacking step follows.
                        if (useCodecData && bitsPerBand[0] == 12u)
                        {
                            System.Array.Resize<byte>(ref raw, lineBytes);
                            dVvS(true);
                            result = getLineBits(raw, 0, _linenr, _startIdx, _count) / bytesPerPixel;
                            dVvS(false);
                        }
                        else
                        {
                            result = getLineBits(raw, 0, _linenr, _startIdx, _count) / bytesPerPixel;
                            // Unpacked bytes replace raw so the type switch below reads from one
                            // array in every case.
                            convertBitsStringToBytes(raw, 0, unpacked, 0, _startIdx, _count);
                            System.Array.Resize<byte>(ref raw, 0);
                            raw = unpacked;
                        }
                    }
                    else
                    {
                        result = getLineBits(raw, 0, _linenr, _startIdx, _count) / bytesPerPixel;
                    }
                }
                else
                {
                    // When aVvd is set, the float-per-band reader does both the reading and the
                    // conversion, and its result is returned directly.
                    if (aVvd)
                    {
                        return getNativeLine2(_buffer, _linenr, _startIdx, _count);
                    }

                    System.Array.Resize<byte>(ref raw, lineBytes);
                    // Band-separated data is gathered and interleaved into raw before conversion.
                    result = getNativeLine2Bytes(raw, _linenr, _startIdx, _count) / bytesPerPixel;
                }

                // Each case swaps to little-endian first when the file is big-endian, so
                // BitConverter reads the values correctly on this machine.
                switch (savedDataType)
                {
                    case DRAROVEL_BandDataType.dtU8:
                        for (int i = 0; i < valueCount; i++)
                        {
                            values[i] = raw[i];
                        }
                        break;
                    case DRAROVEL_BandDataType.dtU16:
                        if (bigEndian)
                        {
                            convertLineToLE(raw, 2);
                        }
                        for (int i = 0; i < valueCount; i++)
                        {
                            values[i] = System.BitConverter.ToUInt16(raw, 2 * i);
                        }
                        break;
                    case DRAROVEL_BandDataType.dtS16:
                        if (bigEndian)
                        {
                            convertLineToLE(raw, 2);
                        }
                        for (int i = 0; i < valueCount; i++)
                        {
                            values[i] = System.BitConverter.ToInt16(raw, 2 * i);
                        }
                        break;
                    case DRAROVEL_BandDataType.dtU32:
                        if (bigEndian)
                        {
                            convertLineToLE(raw, 4);
                        }
                        for (int i = 0; i < valueCount; i++)
                        {
                            values[i] = System.BitConverter.ToUInt32(raw, 4 * i);
                        }
                        break;
                    case DRAROVEL_BandDataType.dtS32:
                        if (bigEndian)
                        {
                            convertLineToLE(raw, 4);
                        }
                        for (int i = 0; i < valueCount; i++)
                        {
                            values[i] = System.BitConverter.ToInt32(raw, 4 * i);
                        }
                        break;
                    case DRAROVEL_BandDataType.dtF32:
                        if (bigEndian)
                        {
                            convertLineToLE(raw, 4);
                        }
                        for (int i = 0; i < valueCount; i++)
                        {
                            values[i] = System.BitConverter.ToSingle(raw, 4 * i);
                            // NaN floats become the layer's nodata value so they are skipped by
                            // range scans and colouring.
                            if (LorlaRel.RTL.__Global.IsNan(values[i]))
                            {
                                values[i] = FNoDataValue;
                            }
                        }
                        break;
                    case DRAROVEL_BandDataType.dtF64:
                        if (bigEndian)
                        {
                            convertLineToLE(raw, 8);
                        }
                        for (int i = 0; i < valueCount; i++)
                        {
                            sample = System.BitConverter.ToDouble(raw, 8 * i);
                            if (LorlaRel.RTL.__Global.IsNan(sample))
                            {
                                values[i] = FNoDataValue;
                            }
                            else if (sample < -3.4e+38 || sample > 3.4e+38)
                            {
                                values[i] = -99999f;
                            }
                            else
                            {
                                values[i] = (float)sample;
                            }
                        }
                        break;
                    // For other data types values are left unconverted and only the read count is
                    // returned.
                    default:
                        return result;
                }
            }
            catch (System.Exception)
            {
                throw new EGIS_Exception(__Global._rsrc(__Global.GIS_RS_ERR_FILEREAD), Path, 0);
            }

            // With a temporary array, one band is copied out with stride bandsNo; for example
            // bandsNo 3 and GridBand 2 take indices 1, 4, 7 and so on. With no band chosen, the
            // first _buffer.Length values are copied as they are.
            if (reallocated)
            {
                if (Params.Pixel.GridBand > 0)
                {
                    for (int i = 0; i < _count; i++)
                    {
                        _buffer[i] = values[i * bandsNo + gridBand];
                    }
                }
                else
                {
                    int bufferLength = _buffer != null ? _buffer.Length : 0;
                    for (int i = 0; i < bufferLength; i++)
                    {
                        _buffer[i] = values[i];
                    }
                }
                System.Array.Resize<float>(ref values, 0);
            }
            return result;
        }

        /// <summary>
        /// Reads float or double samples for one line when each band is stored apart: one chosen
        /// grid band, or the first three bands through bandsMap interleaved as _buffer[3 * i +
        /// band]. Only F32 and F64 are converted; for other types it returns _count without filling
        /// _buffer. The result is always _count.
        /// </summary>
        protected internal int getNativeLine2(float[] _buffer, int _linenr, int _startIdx, int _count)
        {
            float[] values = null;
            byte[] raw = null;
            int[] bands = new int[20];
            if (isBuilt)
            {
                return base.getNativeLine(_buffer, _linenr, _startIdx, _count);
            }

            try
            {
                // The sample size comes from the first band and is used for every band read.
                int sampleBytes = (int)bytesPerBand[0];
                int start = _startIdx;
                int lineBytes = sampleBytes * _count;
                int lastBand;
                // A grid with a chosen band reads only that band (FGridBand is 1-based); otherwise
                // three bands are read.
                if (FIsGridImage && FGridBand > 0)
                {
                    lastBand = 0;
                    bands[0] = FGridBand - 1;
                }
                else
                {
                    lastBand = 2;
                    for (int i = 0; i <= 2; i++)
                    {
                        bands[i] = bandsMap[i];
                    }
                }
                System.Array.Resize<float>(ref values, _count);
                System.Array.Resize<byte>(ref raw, lineBytes);

                int firstTile, tileCount, rowInTile, tileRowStart;
                if (isTiled)
                {
                    firstTile = start / tileWidth;
                    int lastTile = (start + _count - 1) / tileWidth;
                    tileCount = lastTile - firstTile + 1;
                    rowInTile = _linenr % tileHeight;
                    tileRowStart = _linenr / tileHeight * SVvm;
                    // start becomes the column within the first tile; for example tileWidth 256
                    // and start 300 give firstTile 1 and start 44.
                    start -= firstTile * tileWidth;
                }
                else
                {
                    tileRowStart = 0;
                    rowInTile = 0;
                    firstTile = 0;
                    tileCount = 1;
                }
                int tilesPerBand = SVvm * nVv8;

                for (int band = 0; band <= lastBand; band++)
                {
                    // skip is a byte offset; with 4-byte samples and start 44 the first read
                    // begins 176 bytes into the tile row.
                    int skip = start * sampleBytes;
                    int read = 0;
                    for (int n = 0; n < tileCount; n++)
                    {
                        long offset;
                        int toRead;
                        if (isTiled)
                        {
                            int stripNum = tileRowStart + firstTile + n + bands[band] * tilesPerBand;
                            // The tile index is capped at the last stripInfo entry, so a computed
                            // index past the end reads the final tile.
                            if (stripNum >= numberOfStrips)
                            {
                                stripNum = numberOfStrips - 1;
                            }
                            DRAROVEL_FileTIFF_StripInfo64 strip = stripInfo[stripNum];
                            offset = strip.StripOffsets + tileWidth * rowInTile * sampleBytes + skip;
                            // With 4-byte samples, tileWidth 256 and count 400, the first tile
                            // gives 1024 - 176 = 848 bytes and the last 1600 - 848 = 752.
                            if (n == tileCount - 1)
                            {
                                toRead = sampleBytes * _count - read;
                            }
                            else if (n == 0)
                            {
                                toRead = sampleBytes * tileWidth - skip;
                            }
                            else
                            {
                                toRead = sampleBytes * tileWidth;
                            }
                        }
                        else
                        {
                            int stripNum = bands[band] * ((imageLength + rowsPerStrip - 1) / rowsPerStrip) + _linenr / rowsPerStrip;
                            rowInTile = _linenr % rowsPerStrip;
                            DRAROVEL_FileTIFF_StripInfo64 strip = stripInfo[stripNum];
                            offset = strip.StripOffsets + tileWidth * rowInTile * sampleBytes + skip;
                            toRead = lineBytes;
                        }
                        fileStream.Position = offset;
                        read += fileStream.Read(raw, read, toRead);
                        skip = 0;
                    }
                    // Byte order is fixed per band right after reading, before the band's values
                    // are decoded.
                    if (bigEndian)
                    {
                        convertLineToLE(raw, (ushort)sampleBytes);
                    }
                    if (savedDataType == DRAROVEL_BandDataType.dtF32)
                    {
                        for (int i = 0; i < _count; i++)
                        {
                            values[i] = System.BitConverter.ToSingle(raw, 4 * i);
                            if (LorlaRel.RTL.__Global.IsNan(values[i]))
                            {
                                values[i] = FNoDataValue;
                            }
                        }
                    }
                    else if (savedDataType == DRAROVEL_BandDataType.dtF64)
                    {
                        for (int i = 0; i < _count; i++)
                        {
                            values[i] = (float)System.BitConverter.ToDouble(raw, 8 * i);
                            if (LorlaRel.RTL.__Global.IsNan(values[i]))
                            {
                                values[i] = FNoDataValue;
                            }
                        }
                    }
                    else
                    {
                        return _count;
                    }

                    // With a chosen band, the single band fills _buffer straight.
                    if (FGridBand > 0)
                    {
                        for (int i = 0; i < _count; i++)
                        {
                            _buffer[i] = values[i];
                        }
                    }
                    else
                    {
                        for (int i = 0; i < _count; i++)
                        {
                            _buffer[3 * i + band] = values[i];
                        }
                    }
                }
            }
            catch (System.Exception)
            {
                throw new EGIS_Exception(__Global._rsrc(__Global.GIS_RS_ERR_FILEREAD), Path, 0);
            }
            System.Array.Resize<byte>(ref raw, 0);
            System.Array.Resize<float>(ref values, 0);
            return _count;
        }

        /// <summary>
        /// The working source rectangle covers the whole image with inclusive bounds, 0 to width -
        /// 1 and 0 to height - 1.
        /// </summary>
        protected internal override void setUpInternal()
        {
            workSrcRect = LorlaRel.RTL.__Global.Rect(0, 0, FCellWidth - 1, FCellHeight - 1);
        }

        /// <summary>
        /// Switches to the page set in the layer parameters on first read after it changes, so page
        /// data is loaded only when needed.
        /// </summary>
        protected internal override int fget_Page()
        {
            if (FCurrentPage != Params.Pixel.Page)
            {
                setPage(Params.Pixel.Page);
            }
            return Params.Pixel.Page;
        }

        /// <summary>
        /// Rescans heights when vVsP is set, so the value returned reflects current data.
        /// </summary>
        protected internal override float fget_MinHeight()
        {
            if (vVsP)
            {
                prepareMinMaxZ(-1d);
            }
            return FMinZ;
        }

        protected internal override float fget_MaxHeight()
        {
            if (vVsP)
            {
                prepareMinMaxZ(-1d);
            }
            return FMaxZ;
        }

        /// <summary>
        /// Lists the sub-formats a temporary TIFF file object reports, copying each one so the
        /// result does not share objects with that object, which is freed in the finally block.
        /// Entries from the base list are cleared, so only TIFF formats remain.
        /// </summary>
        protected internal override LorlaRel.RTL.TList<DRAROVEL_LayerPixelSubFormat> fget_Capabilities()
        {
            DRAROVEL_FileTIFF tiff;
            LorlaRel.RTL.TList<DRAROVEL_LayerPixelSubFormat> result = base.fget_Capabilities();
            tiff = new DRAROVEL_FileTIFF();
            try
            {
                result.Clear();
                LorlaRel.RTL.TList<DRAROVEL_LayerPixelSubFormat> formats = tiff.Capabilities;
                if (formats != null)
                {
                    System.Collections.Generic.List<DRAROVEL_LayerPixelSubFormat>.Enumerator enumerator =
                        formats.GetEnumerator();
                    try
                    {
                        while (enumerator.MoveNext())
                        {
                            DRAROVEL_LayerPixelSubFormat format = enumerator.Current;
                            result.Add(format.CreateCopy());
                        }
                    }
                    finally
                    {
                        enumerator.Dispose();
                    }
                }
            }
            finally
            {
                object tiffObj = tiff;
                LorlaRel.RTL.__Global.FreeObject(ref tiffObj);
                tiff = (DRAROVEL_FileTIFF)tiffObj;
            }
            return result;
        }

        /// <summary>
        /// Puts the layer into the dormant state, then frees AVvj, tiffFile and fileStream in that
        /// order and drops cached tables before the base teardown.
        /// </summary>
        protected internal override void doDestroy()
        {
            Dormant();
            object _disposableObj;
            if (AVvj != null)
            {
                _disposableObj = AVvj;
                LorlaRel.RTL.__Global.FreeObject(ref _disposableObj);
                AVvj = (LorlaRel.RTL.DRAROVEL_BaseStream)(_disposableObj);
                // fileStream is reassigned from the field just freed, so the final block acts on
                // that value rather than on the stream object it held before.
                fileStream = AVvj;
            }
            if (tiffFile != null)
            {
                _disposableObj = tiffFile;
                LorlaRel.RTL.__Global.FreeObject(ref _disposableObj);
                tiffFile = (LorlaRel.RTL.DRAROVEL_BaseStream)(_disposableObj);
                fileStream = tiffFile;
            }
            if (fileStream != null)
            {
                _disposableObj = fileStream;
                LorlaRel.RTL.__Global.FreeObject(ref _disposableObj);
                fileStream = (LorlaRel.RTL.DRAROVEL_BaseStream)(_disposableObj);
            }
            jpegTables = null;
            offsetValues = null;
            fVvl = null;
            HVvk = null;
            fVvZ = null;
            base.doDestroy();
        }

        /// <summary>
        /// AVvz starts at 1, so row numbers in getNativeLine2Bytes are used unscaled; FSubType gets
        /// its two low bits set on top of what it already holds.
        /// </summary>
        public DRAROVEL_LayerTIFF()
        {
            wordDivider = 1;
            AVvz = 1;
            isValid = false;
            FSubType |= 3;
        }

        /// <summary>
        /// Cached tables, tags and the native-grid flag are cleared before the base reopen, so a
        /// reopened file is read fresh instead of reusing earlier header data.
        /// </summary>
        public override void ReOpen()
        {
            jpegTables = null;
            offsetValues = null;
            fVvl = null;
            HVvk = null;
            fVvZ = null;
            tags = null;
            FIsNativeGridImage = false;
            base.ReOpen();
        }

        /// <summary>
        /// Creates a new TIFF raster at _path and refuses to overwrite an existing file. After the
        /// base build, the layer is marked partly transparent and read through the isPlanar1 path
        /// of getNativeLine.
        /// </summary>
        public override void Build(string _path, bool _grid, DRAROVEL_CSCoordinateSystem _cs, DRAROVEL_Extent _ext,
                                    int _width, int _height, DRAROVEL_LayerPixelSubFormat _subformat)
        {
            if (__Global.SafeFileExists(_path))
            {
                throw new EGIS_Exception(__Global._rsrc(__Global.GIS_RS_ERR_FILEEXIST), _path, 0);
            }

            base.Build(_path, _grid, _cs, _ext, _width, _height, _subformat);

            isPartialTransparent = true;
            isPlanar1 = true;
            // When the base build left both dimensions at zero, they are taken from the bitmap
            // size so the line readers have a width and height.
            if (imageLength == 0 && imageWidth == 0)
            {
                imageLength = FBitHeight;
                imageWidth = FBitWidth;
            }
            FIsOpened = true;
        }
    }
}
