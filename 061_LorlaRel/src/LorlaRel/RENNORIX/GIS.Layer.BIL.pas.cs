/*
 * Reads Band Interleaved by Line rasters: readHeader parses the companion .hdr file into row,
 * column, band, bit depth, byte order, no-data and placement values, and setUp turns those into
 * line sizes, a grayscale palette, a world file choice and, for single-band data, grid row buffers
 * and a Z range. Rendering goes through getLine, which copies bytes, scales 16-bit samples to
 * bytes, or reads three band segments and interleaves them through the colour tables with
 * mergeBands. Elevation access goes through getNativeValue and getNativeLine, the latter caching
 * one decoded row in floatLine keyed by lastLineNr. prepareMinMaxZ decodes rows into the same
 * buffers, so setUp must size them before calling it.
 */
namespace LorlaRel.RENNORIX
{
    using System;
    using System.IO;
    using System.Drawing;
    using LorlaRel.RTL;
    using RC = LorlaRel.RTL;
    using LorlaRel.RENNORIX;

    /// <summary>
    ///   One of raster layers. Implements Band Interleaved by Line file format
    ///   (.BIL).
    /// </summary>
    public class DRAROVEL_LayerBIL : DRAROVEL_LayerPixel
    {
        /// <summary>
        /// Bytes per file row; setUp copies it from totalRowBytes and derives lineStride from it.
        /// </summary>
        internal int rowBytes;

        /// <summary>
        /// Byte distance from the start of one file row to the next; getLine multiplies the line
        /// number by it. Because realBitCount is 8 when setUp computes it, it equals rowBytes:
        /// (1000*8+7)/8 = 1000.
        /// </summary>
        internal int lineStride;

        /// <summary>
        /// Row and column counts from the NROWS and NCOLS header keys; setUp copies them into
        /// FBitHeight and FBitWidth.
        /// </summary>
        internal int rowsCount;

        internal int colsCount;

        /// <summary>
        /// Value of the BANDROWBYTES header key, 0 when the key is absent.
        /// </summary>
        internal int bandRowBytes;

        internal int bandGapBytes;

        /// <summary>
        /// Bytes per row over all bands, taken from TOTALROWBYTES or, when that key is absent or 0,
        /// computed at the end of readHeader.
        /// </summary>
        internal int totalRowBytes;

        /// <summary>
        /// True only when the BYTEORDER value is exactly M; it selects the swap path for 16-bit and
        /// 32-bit native reads.
        /// </summary>
        internal bool isBigEndian;

        /// <summary>
        /// Set when NBITS is 16 or 32; readHeader then reports realBitCount as 8, and these flags
        /// keep the real sample width.
        /// </summary>
        internal bool is16Bit;

        internal bool is32Bit;

        /// <summary>
        /// Sample width for native reads: 16 or 32 from the flags, otherwise the final realBitCount
        /// (8 or 24). Any value other than 8 or 16 is read as 4-byte floats.
        /// </summary>
        internal int nativeBits;

        /// <summary>
        /// Row buffers for single-band data, sized to FBitWidth in setUp: byteLine only for 8-bit,
        /// shortLine only for 16-bit, floatLine always; floatLine holds the decoded row as floats.
        /// </summary>
        internal byte[] byteLine;

        internal short[] shortLine;

        internal float[] floatLine;

        /// <summary>
        /// Line number currently decoded in floatLine; setUp sets -1 so the first getNativeLine
        /// call always reads from the file.
        /// </summary>
        internal int lastLineNr;

        /// <summary>
        /// 256-entry lookup tables that mergeBands applies to each band byte; identity by default,
        /// stretched by prepareCBTables for more than three bands.
        /// </summary>
        internal byte[] redTable;

        internal byte[] greenTable;

        internal byte[] blueTable;

        /// <summary>
        /// Parses the .hdr file beside the layer one key/value line at a time until an empty line
        /// or end of file, and returns false if that file is missing or LAYOUT is not BIL.
        /// readHeaderLine upper-cases keys and values, so case in the file does not matter; unknown
        /// keys are skipped, and a blank line stops parsing even if more keys follow. scaleX and
        /// scaleY are reset to 0 first, so a header without XDIM or YDIM leaves them 0.
        /// </summary>
        internal bool readHeader()
        {
            DRAROVEL_LayerBIL h = this;
            DRAROVEL_LayerBIL.HeaderReader a;
            DRAROVEL_Extent b;
            double c;
            double d;
            DRAROVEL_LayerBIL.HeaderReader e = default(DRAROVEL_LayerBIL.HeaderReader);
            a = e;
            a.txt = new string[2];
            bool f = false;
            scaleX = 0;
            scaleY = 0;
            c = 0;
            d = 0;
            if (!__Global.SafeFileExists(__Global.GetPathNoExt(h.Path) + ".hdr"))
            {
                return f;
            }

            // The finally block frees the stream on every exit, including the early return for a
            // LAYOUT other than BIL.
            a.ffile = new DRAROVEL_BufferedFileStream(__Global.GetPathNoExt
            (h.Path) + ".hdr", DRAROVEL_StreamMode.Read);
            try
            {
                do
                {
                    readHeaderLine(ref a);
                    if (RTL.__Global.IsStringEmpty(a.txt[0]))
                    {
                        break;
                    }

                    if (a.txt[0] == "BYTEORDER")
                    {
                        // Any value other than M, or no value at all, leaves the data
                        // little-endian.
                        if (a.txt[1] == new string('M', 1))
                        {
                            isBigEndian = true;
                        }
                        else
                        {
                            isBigEndian = false;
                        }
                    }
                    else if (a.txt[0] == "LAYOUT")
                    {
                        if (a.txt[1] != "BIL")
                        {
                            return f;
                        }
                    }
                    else if (a.txt[0] == "NROWS")
                    {
                        rowsCount = RTL.__Global.StrToInt(a.txt[1]);
                    }
                    else if (a.txt[0] == "NCOLS")
                    {
                        colsCount = RTL.__Global.StrToInt(a.txt[1]);
                    }
                    else if (a.txt[0] == "ULXMAP")
                    {
                        c = RTL.__Global.DotStrToFloat(a.txt[1]);
                    }
                    else if (a.txt[0] == "ULYMAP")
                    {
                        d = RTL.__Global.DotStrToFloat(a.txt[1]);
                    }
                    else if (a.txt[0] == "XDIM")
                    {
                        scaleX = RTL.__Global.DotStrToFloat(a.txt[1]);
                    }
                    else if (a.txt[0] == "YDIM")
                    {
                        // Stored negated, so a YDIM of 0.5 becomes a scaleY of -0.5.
                        scaleY = -RTL.__Global.DotStrToFloat(a.txt[1]);
                    }
                    else if (a.txt[0] == "NODATA")
                    {
                        // Kept both as the double parameter and as the float that getNativeValue
                        // and prepareMinMaxZ compare samples with.
                        h.Params.Pixel.GridNoValue = RTL.__Global.DotStrToFloat(a.txt[1]);
                        FNoDataValue = (float)h.Params.Pixel.GridNoValue;
                    }
                    else if (a.txt[0] == "NBANDS")
                    {
                        FBandsCount = RTL.__Global.StrToInt(a.txt[1]);
                    }
                    else if (a.txt[0] == "NBITS")
                    {
                        realBitCount = RTL.__Global.StrToInt(a.txt[1]);
                    }
                    else if (a.txt[0] == "BANDROWBYTES")
                    {
                        bandRowBytes = RTL.__Global.StrToInt(a.txt[1]);
                    }
                    else if (a.txt[0] == "BANDGAPBYTES")
                    {
                        bandGapBytes = RTL.__Global.StrToInt(a.txt[1]);
                    }
                    else if (a.txt[0] == "TOTALROWBYTES")
                    {
                        totalRowBytes = RTL.__Global.StrToInt(a.txt[1]);
                    }
                }
                while (!RTL.__Global.IsStringEmpty(a.txt[0]));
            }
            finally
            {
                object g = a.ffile; RTL.__Global.FreeObject(ref g); a.ffile = (DRAROVEL_BufferedFileStream)g;
            }

            // From here 16-bit and 32-bit samples are reported as 8-bit; is16Bit and is32Bit keep
            // the real width for getLine and nativeBits.
            if (realBitCount == 16)
            {
                realBitCount = 8;
                is16Bit = true;
            }
            else if (realBitCount == 32)
            {
                realBitCount = 8;
                is32Bit = true;
            }

            // The extent set here is the single point ULXMAP, ULYMAP, with 0 for a missing key.
            b.XMin = c;
            b.XMax = c;
            b.YMin = d;
            b.YMax = d;
            if (totalRowBytes == 0)
            {
                // Uses realBitCount after the 16/32-bit remap, so it counts one byte per column:
                // 1000 columns, NBITS 16 and 3 bands give (1000*8+7)/8*3 = 3000.
                totalRowBytes = (colsCount * realBitCount + 7) / 8 * FBandsCount;
            }

            FExtent = b;
            f = true;
            return f;
        }

        /// <summary>
        /// Interleaves three band planes into RGB triplets: c holds d red bytes, then d green, then
        /// d blue, and pixel e goes to a[b+3e], a[b+3e+1] and a[b+3e+2] after lookup in the
        /// matching table. With d = 100, pixel 5 reads c[5], c[105] and c[205]. a must hold at
        /// least b+3d bytes and c at least 3d; d of 0 or less writes nothing.
        /// </summary>
        internal void mergeBands(byte[] a, int b, byte[] c, int d)
        {
            int e;
            int f;
            int g;
            int h;
            f = 2 * d;
            h = d - 1;
            e = 0;
            {
                int for_end = h;
                if (e <= for_end)
                {
                    h++;
                    do
                    {
                        g = c[e];
                        a[b + 3 * e] = redTable[g];
                        g = c[e + d];
                        a[b + 3 * e + 1] = greenTable[g];
                        g = c[e + f];
                        a[b + 3 * e + 2] = blueTable[g];
                        e++;
                    } while (e != h);
                }
            }
        }

        /// <summary>
        /// Opens the file and derives geometry from the header, then picks a world file, the native
        /// sample width and single-band grid state before calling base.setUp; the colour tables are
        /// built after it. Any exception in these steps is rethrown as an EGIS_Exception with the
        /// file-read message and the path. When readHeader returns false, the file is not opened
        /// here and the remaining steps run with the fields' current values.
        /// </summary>
        protected internal override void setUp( )
        {
            DRAROVEL_LayerBIL s = this;
            try
            {
                int a;
                string b;
                int c = 0;
                if (s.readHeader())
                {
                    fileStream = s.openBufferedFileStream(s.Path);
                    FBitWidth = colsCount;
                    rowBytes = totalRowBytes;
                    FBitHeight = rowsCount;
                    // Bytes of one band row, which getLine uses as the per-band offset step: 1000
                    // columns at 8 bits give 1000.
                    realLineWidth = (FBitWidth * realBitCount + 7) / 8;
                    lineStride = (rowBytes * realBitCount + 7) / 8;
                    // From here realBitCount describes the rendered pixel: 24-bit RGB for three or
                    // more bands, otherwise 8-bit.
                    if (FBandsCount >= 3)
                    {
                        realBitCount = 24;
                    }
                    else
                    {
                        realBitCount = 8;
                        colorsNo = 255;
                    }

                    // Fills entries 0 to 255 of bitPalette with opaque grays, entry a having red,
                    // green and blue equal to a.
                    c = 255;
                    a = 0;
                    {
                        int for_end = c;
                        if (a <= for_end)
                        {
                            c++;
                            do
                            {
                                bitPalette[a] = DRAROVEL_Color.FromARGB((byte)255, (byte)a, (byte)a, (byte)a);
                                a++;
                            } while (a != c);
                        }
                    }
                }

                // For 8-bit output intLineWidth is ((FBitWidth+1)*3/4)*4 bytes: 100 columns give
                // 303/4 = 75, times 4 = 300. colorsNo is reset to 0 here, replacing the 255 set
                // above; a 24-bit layer keeps realLineWidth.
                if ((realBitCount == 1) || (realBitCount == 4) || (realBitCount == 8))
                {
                    intLineWidth = ((FBitWidth + 1) * 3 / 4) * 4;
                    colorsNo = 0;
                }
                else
                {
                    intLineWidth = realLineWidth;
                }

                // The extension check is case-insensitive; for .BIL a .blw world file is preferred
                // over .bilw, for .DEM .dmw over .demw, and no world file is set when neither
                // exists or the extension is another one.
                if (RTL.__Global.UpperCase(__Global.GetFileExt(s.Path)) == ".BIL")
                {
                    if (__Global.SafeFileExists(__Global.GetPathNoExt(s.Path) + ".blw"))
                    {
                        s.setWorldFile(".blw");
                    }
                    else if (__Global.SafeFileExists(__Global.GetPathNoExt(s.Path) + ".bilw"))
                    {
                        s.setWorldFile(".bilw");
                    }
                }
                else if (RTL.__Global.UpperCase(__Global.GetFileExt(s.Path)) == ".DEM")
                {
                    if (__Global.SafeFileExists(__Global.GetPathNoExt(s.Path) + ".dmw"))
                    {
                        s.setWorldFile(".dmw");
                    }
                    else if (__Global.SafeFileExists(__Global.GetPathNoExt(s.Path) + ".demw"))
                    {
                        s.setWorldFile(".demw");
                    }
                }

                if (is16Bit)
                {
                    nativeBits = 16;
                }
                else if (is32Bit)
                {
                    nativeBits = 32;
                }
                else
                {
                    nativeBits = realBitCount;
                }

                // A single band is treated as a native grid: floatLine and the byte or short
                // buffer for its width are sized here, since getNativeLine and prepareMinMaxZ read
                // rows straight into them.
                if (FBandsCount == 1)
                {
                    FIsGridImage = true;
                    FIsNativeGridImage = true;
                    FAntialias = true;
                    Array.Resize<float>(ref floatLine, FBitWidth);
                    lastLineNr = -1;
                    redTransp[0] = 1;
                    greenTransp[0] = 1;
                    blueTransp[0] = 1;
                    if (nativeBits == 8)
                    {
                        Array.Resize<byte>(ref byteLine, FBitWidth);
                    }
                    else if (nativeBits == 16)
                    {
                        Array.Resize<short>(ref shortLine, FBitWidth);
                    }

                    // When no valid Z range is known yet, FMaxZ and FMinZ are set to opposite
                    // extremes so the first sample that is not no-data replaces both, then
                    // prepareMinMaxZ scans the file.
                    if (FMaxZ <= FMinZ)
                    {
                        FMaxZ = -3.4E38F;
                        FMinZ = 3.4E38F;
                        prepareMinMaxZ();
                    }

                    this.Extent3D = __Global.GisExtent3D(s.Extent.XMin, s.Extent.YMin, FMinZ, s.Extent.XMax,
                        s.Extent.YMax, FMaxZ);
                }

                base.setUp();
                // The tables start as identity, so mergeBands passes band bytes through unchanged
                // unless prepareCBTables replaces them; they are allocated only for three or more
                // bands, the only case in which getLine calls mergeBands.
                if (FBandsCount >= 3)
                {
                    Array.Resize<byte>(ref redTable, 256);
                    Array.Resize<byte>(ref greenTable, 256);
                    Array.Resize<byte>(ref blueTable, 256);
                    c = 255;
                    a = 0;
                    {
                        int for_end = c;
                        if (a <= for_end)
                        {
                            c++;
                            do
                            {
                                redTable[a] = (byte)a;
                                greenTable[a] = (byte)a;
                                blueTable[a] = (byte)a;
                                a++;
                            } while (a != c);
                        }
                    }

                    // Only a layer that is not a grid and has more than three bands gets the
                    // stretched tables.
                    if (FBandsCount > 3 && (!FIsGridImage))
                    {
                        s.prepareCBTables();
                    }
                }

                if (__Global.SafeFileExists(s.Path))
                {
                    FAge = __Global.GisFileAge(s.Path);
                }

                // Gives text such as "1000 x 800; 16 bit; 1 band(s)" on the second line, with the
                // bit value from nativeBits rather than realBitCount.
                FFileInfo = RTL.__Global.Format(
                    "Band Interleaved by Line Format - (BIL/SPOT)\r\n%d x %d; %d bit; %d band(s)",
                    new object[]{ FBitWidth, FBitHeight, nativeBits, FBandsCount });
            }
            catch (Exception e)
            {
                throw new EGIS_Exception(__Global._rsrc(__Global.GIS_RS_ERR_FILEREAD), s.Path, 0);
            }
        }

        /// <summary>
        /// Fills _buffer from _offset with _bytes bytes of rendered line _linenr, starting at byte
        /// _start of that line, and returns the count from the reads: bytes for the 8-bit and
        /// multi-band paths, samples for the 16-bit and 32-bit paths. Read failures become an
        /// EGIS_Exception.
        /// </summary>
        protected internal override int getLine( byte[] _buffer, int _offset, int _linenr, int _start, int _bytes )
        {
            DRAROVEL_LayerBIL k = this;
            int a;
            int b;
            byte[] c = null;
            int d;
            int e;
            ushort f = 0;
            int g = 0;
            try
            {
                // With three or more bands, _start and _bytes count RGB bytes, so each band
                // supplies _bytes/3 bytes from offset _start/3 of its own band row, found at band
                // index * realLineWidth past the row start. With _bytes = 300, the three bands
                // give 100 bytes each into c at 0, 100 and 200, which mergeBands then interleaves.
                if (FBandsCount >= 3)
                {
                    Array.Resize<byte>(ref c, _bytes);
                    a = bandsMap[0] * realLineWidth + (_linenr * lineStride) + (_start / 3);
                    b = _bytes / 3;
                    fileStream.Seek(a, SeekOrigin.Begin);
                    g = fileStream.Read(c, b);
                    a = bandsMap[1] * realLineWidth + (_linenr * lineStride) + (_start / 3);
                    fileStream.Seek(a, SeekOrigin.Begin);
                    g += fileStream.Read(c, b, b);
                    a = bandsMap[2] * realLineWidth + (_linenr * lineStride) + (_start / 3);
                    fileStream.Seek(a, SeekOrigin.Begin);
                    g += fileStream.Read(c, 2 * b, b);
                    k.mergeBands(_buffer, _offset, c, b);
                    Array.Resize<byte>(ref c, 0);
                }
                else if (!(is16Bit || is32Bit))
                {
                    // Plain 8-bit data is copied straight from the file into the caller's buffer.
                    a = (_linenr * lineStride) + _start;
                    fileStream.Seek(a, SeekOrigin.Begin);
                    g = fileStream.Read(_buffer, _offset, _bytes);
                }
                else if (is16Bit)
                {
                    // Each output byte needs two file bytes, so 2*_bytes bytes are read from
                    // 2*_start past the row start, and each pair, after SwapWord, is scaled into
                    // one byte: a value of 16364 gives 2*16364-32728 = 0, then 0/256+128 = 128.
                    int h = 2 * _bytes;
                    Array.Resize<byte>(ref c, h);
                    a = (_linenr * lineStride) + (2 * _start);
                    fileStream.Seek(a, SeekOrigin.Begin);
                    g = fileStream.Read(c, 2 * _bytes) / 2;
                    h = _bytes - 1;
                    d = 0;
                    {
                        int for_end = h;
                        if (d <= for_end)
                        {
                            h++;
                            do
                            {
                                f = (ushort)__Global.SwapWord(c, 2 * d);
                                e = (2 * (int)f) - 32728;
                                e = (e / 256) + 128;
                                f = (ushort)e;
                                _buffer[_offset + d] = (byte)f;
                                d++;
                            } while (d != h);
                        }
                    }

                    Array.Resize<byte>(ref c, 0);
                }
                else if (is32Bit)
                {
                    // The file offset advances 4 bytes per sample, _bytes raw bytes are copied
                    // into the caller's buffer, and the result is that byte count divided by 4.
                    a = (_linenr * lineStride) + (4 * _start);
                    fileStream.Seek(a, SeekOrigin.Begin);
                    g = fileStream.Read(_buffer, _offset, _bytes) / 4;
                }
            }
            catch (Exception ex)
            {
                throw new EGIS_Exception(__Global._rsrc(__Global.GIS_RS_ERR_FILEREAD), k.Path, 0);
            }

            return g;
        }

        /// <summary>
        /// Reads the single sample at _pt into _ar[0], swapping byte order for 16-bit and 32-bit
        /// data when the header said M, and returns false when the value equals FNoDataValue. The
        /// offset is (Y*FBitWidth + X) * sample size: point (10, 2) in a 100-wide 16-bit file gives
        /// 2*100*2 + 20 = 420. 8-bit values need no swap, so both branches store e.
        /// </summary>
        protected internal override bool getNativeValue( System.Drawing.Point _pt, double[] _ar )
        {
            DRAROVEL_LayerBIL i = this;
            int a;
            int b;
            ushort c;
            float d = 0;
            byte e = (byte)(0);
            short f = (short)(0);
            bool g;
            try
            {
                g = true;
                if (nativeBits == 8)
                {
                    c = (ushort)(1);
                }
                else if (nativeBits == 16)
                {
                    c = (ushort)(2);
                }
                else
                {
                    c = (ushort)(4);
                }

                a = _pt.X * c;
                b = (_pt.Y * FBitWidth * c) + a;
                fileStream.Seek(b, SeekOrigin.Begin);
                if (nativeBits == 8)
                {
                    fileStream.ReadByte(ref e, 1);
                }
                else if (nativeBits == 16)
                {
                    fileStream.ReadSmallInt(ref f, 2);
                }
                else
                {
                    fileStream.ReadSingle(ref d, 4);
                }

                if (isBigEndian)
                {
                    if (nativeBits == 8)
                    {
                        _ar[0] = e;
                    }
                    else if (nativeBits == 16)
                    {
                        _ar[0] = __Global.SwapSmallint(f);
                    }
                    else
                    {
                        _ar[0] = __Global.SwapSingle(d);
                    }
                }
                else
                {
                    if (nativeBits == 8)
                    {
                        _ar[0] = e;
                    }
                    else if (nativeBits == 16)
                    {
                        _ar[0] = f;
                    }
                    else
                    {
                        _ar[0] = d;
                    }
                }

                // Exact comparison with the float no-data value; it is -9999 from the constructor
                // unless the header sets NODATA.
                if (_ar[0] == FNoDataValue)
                {
                    g = false;
                }
            }
            catch (Exception ex)
            {
                throw new EGIS_Exception(__Global._rsrc(__Global.GIS_RS_ERR_FILEREAD), i.Path, 0);
            }

            return g;
        }

        /// <summary>
        /// Returns _count elevation values of line _linenr starting at column _startIdx, decoding
        /// the whole row into floatLine only when it differs from lastLineNr, so repeated calls on
        /// one row read the file once. Layers that are not native grids go to the base
        /// implementation. The result is _count, or 0 when _count is not positive; _startIdx+_count
        /// must not exceed FBitWidth, or the copy fails and an EGIS_Exception is thrown.
        /// </summary>
        protected internal override int getNativeLine( float[] _buffer, int _linenr, int _startIdx, int _count )
        {
            DRAROVEL_LayerBIL i = this;
            int a;
            int b;
            long c;
            long d;
            int e;
            int f;
            if (!FIsNativeGridImage)
            {
                f = base.getNativeLine(_buffer, _linenr, _startIdx, _count);
                return f;
            }

            f = 0;
            try
            {
                c = _linenr;
                if (lastLineNr != c)
                {
                    if (nativeBits == 8)
                    {
                        e = FBitWidth * 1;
                    }
                    else if (nativeBits == 16)
                    {
                        e = FBitWidth * 2;
                    }
                    else
                    {
                        e = FBitWidth * 4;
                    }

                    // Rows are located at line * FBitWidth * sample size: row 3 of a 100-wide
                    // 16-bit file starts at 3*200 = 600.
                    d = c * e;
                    fileStream.Seek(d, SeekOrigin.Begin);
                    if (nativeBits == 8)
                    {
                        fileStream.Read(byteLine, 0, e);
                        {
                            int for_end = FBitWidth - 1;
                            b = 0;
                            if (b <= for_end)
                            {
                                for_end++;
                                do
                                {
                                    floatLine[b] = byteLine[b];
                                    b++;
                                } while (b != for_end);
                            }
                        }
                    }
                    else if (nativeBits == 16)
                    {
                        {
                            int for_end = FBitWidth - 1;
                            a = 0;
                            if (a <= for_end)
                            {
                                for_end++;
                                do
                                {
                                    // 16-bit samples are read one at a time, then swapped only for
                                    // big-endian data.
                                    fileStream.ReadSmallInt(ref shortLine[a], 2);
                                    a++;
                                } while (a != for_end);
                            }
                        }
                        if (isBigEndian)
                        {
                            {
                                int for_end = FBitWidth - 1;
                                b = 0;
                                if (b <= for_end)
                                {
                                    for_end++;
                                    do
                                    {
                                        floatLine[b] = __Global.SwapSmallint(shortLine[b]);
                                        b++;
                                    } while (b != for_end);
                                }
                            }
                        }
                        else
                        {
                            {
                                int for_end = FBitWidth - 1;
                                b = 0;
                                if (b <= for_end)
                                {
                                    for_end++;
                                    do
                                    {
                                        floatLine[b] = shortLine[b];
                                        b++;
                                    } while (b != for_end);
                                }
                            }
                        }
                    }
                    else
                    {
                        {
                            int for_end = FBitWidth - 1;
                            a = 0;
                            if (a <= for_end)
                            {
                                for_end++;
                                do
                                {
                                    fileStream.ReadSingle(ref floatLine[a], 4);
                                    a++;
                                } while (a != for_end);
                            }
                        }
                        if (isBigEndian)
                        {
                            // Big-endian floats are read as they are and swapped in place
                            // afterwards by convertLineToLE.
                            i.convertLineToLE();
                        }
                    }

                    // Recorded only after the row is fully decoded.
                    lastLineNr = (int)c;
                }

                {
                    int for_end = _count - 1;
                    b = 0;
                    if (b <= for_end)
                    {
                        for_end++;
                        do
                        {
                            _buffer[b] = floatLine[b + _startIdx];
                            b++;
                        } while (b != for_end);
                    }
                }

                if (_count > 0)
                {
                    f = _count;
                }
            }
            catch (Exception ex)
            {
                throw new EGIS_Exception(__Global._rsrc(__Global.GIS_RS_ERR_FILEREAD), i.Path, 0);
            }

            return f;
        }

        /// <summary>
        /// Passes each of the FBitWidth values in floatLine through SwapSingle in place; both
        /// callers use it right after reading a big-endian 32-bit row.
        /// </summary>
        protected internal void convertLineToLE( )
        {
            int a;
            {
                int for_end = FBitWidth - 1;
                a = 0;
                if (a <= for_end)
                {
                    for_end++;
                    do
                    {
                        floatLine[a] = __Global.SwapSingle(floatLine[a]);
                        a++;
                    } while (a != for_end);
                }
            }
        }

        /// <summary>
        /// Widens FMinZ and FMaxZ over a sample of rows, skipping values equal to FNoDataValue. It
        /// never resets them, so callers set them to opposite extremes first, as setUp does. Rows
        /// are decoded into floatLine the same way getNativeLine decodes them.
        /// </summary>
        protected internal override void prepareMinMaxZ( double _zoom = -1 )
        {
            DRAROVEL_LayerBIL l = this;
            Alive();
            int a;
            int b;
            int c;
            double d;
            long e;
            if (nativeBits == 8)
            {
                e = FBitWidth * 1;
            }
            else if (nativeBits == 16)
            {
                e = FBitWidth * 2;
            }
            else
            {
                e = FBitWidth * 4;
            }

            long f;
            double g;
            // The target row count g is RoundS(FBitHeight*_zoom), raised to 1 if that is 0, for a
            // zoom in (0, 1]; otherwise it is the row count up to 900, and 900 beyond that.
            if ((_zoom > 0) && (_zoom <= 1))
            {
                g = LorlaRel.RTL.__Global.RoundS(FBitHeight * _zoom);
                if (g == 0)
                {
                    g = 1;
                }
            }
            else if (900 > FBitHeight)
            {
                g = FBitHeight;
            }
            else
            {
                g = 900;
            }

            // Rows are chosen with an accumulator: h starts at d/2 and gains d = g/FBitHeight per
            // row, and a row is read each time h reaches 1. With 1800 rows and no zoom, d = 0.5:
            // row 0 brings h to 0.75, row 1 to 1.25, so row 1 is read and h drops to 0.25, giving
            // every second row.
            d = g / FBitHeight;
            double h;
            h = d / 2;
            int for_end = FBitHeight - 1;
            a = 0;
            if (a <= for_end)
            {
                for_end++;
                do
                {
                    h = h + d;
                    if (h >= 1)
                    {
                        h--;
                        f = e * a;
                        fileStream.Seek(f, SeekOrigin.Begin);
                        if (nativeBits == 8)
                        {
                            fileStream.Read(byteLine, 0, (int)e);
                            int for_end_1 = FBitWidth - 1;
                            b = 0;
                            if (b <= for_end_1)
                            {
                                for_end_1++;
                                do
                                {
                                    floatLine[b] = byteLine[b];
                                    b++;
                                } while (b != for_end_1);
                            }
                        }
                        else if (nativeBits == 16)
                        {
                            {
                                int for_end_2 = FBitWidth - 1;
                                c = 0;
                                if (c <= for_end_2)
                                {
                                    for_end_2++;
                                    do
                                    {
                                        fileStream.ReadSmallInt(ref shortLine[c], 2);
                                        c++;
                                    } while (c != for_end_2);
                                }
                            }
                            if (isBigEndian)
                            {
                                {
                                    int for_end_3 = FBitWidth - 1;
                                    b = 0;
                                    if (b <= for_end_3)
                                    {
                                        for_end_3++;
                                        do
                                        {
                                            floatLine[b] = __Global.SwapSmallint(shortLine[b]);
                                            b++;
                                        } while (b != for_end_3);
                                    }
                                }
                            }
                            else
                            {
                                {
                                    int for_end_4 = FBitWidth - 1;
                                    b = 0;
                                    if (b <= for_end_4)
                                    {
                                        for_end_4++;
                                        do
                                        {
                                            floatLine[b] = shortLine[b];
                                            b++;
                                        } while (b != for_end_4);
                                    }
                                }
                            }
                        }
                        else
                        {
                            {
                                int for_end_5 = FBitWidth - 1;
                                c = 0;
                                if (c <= for_end_5)
                                {
                                    for_end_5++;
                                    do
                                    {
                                        fileStream.ReadSingle(ref floatLine[c], 4);
                                        c++;
                                    } while (c != for_end_5);
                                }
                            }
                            if (isBigEndian)
                            {
                                l.convertLineToLE();
                            }
                        }

                        {
                            int for_end_6 = FBitWidth - 1;
                            b = 0;
                            if (b <= for_end_6)
                            {
                                for_end_6++;
                                do
                                {
                                    // No-data samples are left out of the range.
                                    if (floatLine[b] != FNoDataValue)
                                    {
                                        if (floatLine[b] < FMinZ)
                                        {
                                            FMinZ = floatLine[b];
                                        }

                                        if (floatLine[b] > FMaxZ)
                                        {
                                            FMaxZ = floatLine[b];
                                        }
                                    }

                                    b++;
                                } while (b != for_end_6);
                            }
                        }
                    }

                    a++;
                } while (a != for_end);
            }
        }

        /// <summary>
        /// Fills the three tables with the stretches a*110/21, a*110/18 and a*110/46 in integer
        /// arithmetic, clipped to 255. For red, 48 maps to 5280/21 = 251 and 49 to 256, which is
        /// clipped to 255. The tables must already hold 256 entries, which setUp ensures before
        /// calling.
        /// </summary>
        protected internal void prepareCBTables( )
        {
            int a;
            int b;
            int c = 255;
            a = 0;
            {
                int for_end = c;
                if (a <= for_end)
                {
                    c++;
                    do
                    {
                        b = ((a * 110) / 21);
                        if (b < 255)
                        {
                            redTable[a] = (byte)(b);
                        }
                        else
                        {
                            redTable[a] = 255;
                        }

                        b = ((a * 110) / 18);
                        if (b < 255)
                        {
                            greenTable[a] = (byte)(b);
                        }
                        else
                        {
                            greenTable[a] = 255;
                        }

                        b = ((a * 110) / 46);
                        if (b < 255)
                        {
                            blueTable[a] = (byte)(b);
                        }
                        else
                        {
                            blueTable[a] = 255;
                        }

                        a++;
                    } while (a != c);
                }
            }
        }

        /// <summary>
        /// Switches to grid mode when a grid band is set, and otherwise fills unset RGB bands with
        /// 3, 2 and 1 before the base class processes the parameters. For a grid, all three
        /// bandsMap entries then hold the zero-based index FGridBand-1, so getLine reads the same
        /// band three times.
        /// </summary>
        protected internal override void setupParams( )
        {
            DRAROVEL_LayerBIL a = this;
            if ((!FIsGridImage) && (a.Params.Pixel.GridBand > 0))
            {
                FIsGridImage = true;
            }

            if ((!FIsGridImage))
            {
                if (a.Params.Pixel.RedBand == 0)
                {
                    a.Params.Pixel.RedBand = 3;
                }

                if (a.Params.Pixel.GreenBand == 0)
                {
                    a.Params.Pixel.GreenBand = 2;
                }

                if (a.Params.Pixel.BlueBand == 0)
                {
                    a.Params.Pixel.BlueBand = 1;
                }
            }

            base.setupParams();
            if (FIsGridImage)
            {
                bandsMap[0] = FGridBand - 1;
                bandsMap[1] = bandsMap[0];
                bandsMap[2] = bandsMap[0];
            }
        }

        /// <summary>
        ///   Create a layer.
        /// </summary>
        public DRAROVEL_LayerBIL()
            : base()
        {
            // Sets the lowest bit of FSubType and a default no-data value of -9999, which a NODATA
            // header key later replaces.
            FSubType |= 1;
            Params.Pixel.GridNoValue = -9999;
            FNoDataValue = (float)Params.Pixel.GridNoValue;
        }

        /// <inheritdoc/>
        public override bool PreRecognize( string _path, ref string _new_path )
        {
            // A path is accepted only when the base check passes and a .hdr file with the same
            // name sits beside it, the same file readHeader opens.
            bool a = base.PreRecognize(_path, ref _new_path);
            if (!__Global.SafeFileExists(__Global.GetPathNoExt(_path) + ".hdr"))
            {
                a = false;
            }

            return a;
        }

        /// <inheritdoc/>
        public override DRAROVEL_Layer.MetaClass GetMetaClass()
        {
            return MetaClass.Instance;
        }

        /// <summary>
        /// Splits the next header line into at most two upper-cased tokens, the key in txt[0] and
        /// the value in txt[1], both reset to empty first. Only space and carriage return separate
        /// tokens; leading separators are skipped, and a separator after a non-empty value ends the
        /// line, dropping anything after it. For "nrows  480 x" the result is NROWS and 480; at end
        /// of file both stay empty.
        /// </summary>
        internal static void readHeaderLine( ref DRAROVEL_LayerBIL.HeaderReader a )
        {
            int b;
            int c;
            a.txt[0] = "";
            a.txt[1] = "";
            if (!a.ffile.Eof())
            {
                a.lineStrBuffer = a.ffile.ReadLine();
                c = 0;
                {
                    int for_end = RTL.__Global.StringLast(a.lineStrBuffer);
                    b = 0;
                    if (b <= for_end)
                    {
                        for_end++;
                        do
                        {
                            switch (a.lineStrBuffer[b])
                            {
                                case '\r':
                                case ' ':
                                {
                                    if (((c == 0) && (!RTL.__Global.IsStringEmpty(a.txt[0]))))
                                    {
                                        c = 1;
                                    }
                                    else if (((c == 1) && (!RTL.__Global.IsStringEmpty(a.txt[1]))))
                                    {
                                        return;
                                    }

                                    break;
                                }

                                default:
                                {
                                    a.txt[c] = a.txt[c] + new string(RTL.__Global.UpCase(a.lineStrBuffer[b]), 1);
                                    break;
                                }
                            }

                            b++;
                        } while (b != for_end);
                    }
                }
            }
        }

        /// <inheritdoc/>
        public class MetaClass : DRAROVEL_LayerPixel.MetaClass
        {
            /// <summary>
            ///  Layer metadata information for Viewer GUI.
            /// </summary>
            public static readonly DRAROVEL_LayerBIL.MetaClass Instance;

            #pragma warning disable 1591
            protected internal MetaClass() : base()
            {
            }
            #pragma warning restore 1591

            static MetaClass()
            {
                Instance = new DRAROVEL_LayerBIL.MetaClass();
            }

            public override Type ActualType()
            {
                return typeof(DRAROVEL_LayerBIL);
            }

            public override object @new( )
            {
                return new DRAROVEL_LayerBIL();
            }
        }

        /// <summary>
        /// State shared between readHeader and readHeaderLine: the open header stream, the last raw
        /// line and the two-token result, passed by ref so all three persist from line to line.
        /// </summary>
        internal struct HeaderReader
        {
            public string[] txt;

            public DRAROVEL_BufferedFileStream ffile;

            public string lineStrBuffer;
        }
    }
}
