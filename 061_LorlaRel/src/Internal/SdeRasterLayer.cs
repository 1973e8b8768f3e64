/*
 * Reads a tiled, multi-level raster stored in database tables and serves it as a layer. setUp
 * connects, calls readBands to load per-band metadata and auxiliary blobs, and fixes the output
 * pixel format. Drawing and grid requests call startBlocks to pick a pyramid level and block
 * range, then walk that range with firstBlock and nextBlock. For each band, readBlock fetches and
 * decodes the block blob into that band's byte or float buffer. Each rendering loop narrows
 * FExtent or FProjectedExtent to the current block so the base class handles one block at a time,
 * then restores it; decoded blocks go through a cache keyed by level, block position and band.
 */
namespace Internal
{
    using System;
    using LorlaRel.RENNORIX;

    /// <summary>
    /// Band rows supply the metadata, and layer-wide geometry comes from the first band only: size,
    /// block size, levels, compression and pixel size. The per-block buffers live on the WLO band
    /// objects.
    /// </summary>
    internal class SdeRasterLayer : LorlaRel.RENNORIX.DRAROVEL_LayerSqlSdeRaster
    {
        /// <summary>
        /// Holds one WLO per row returned by the bands query, in query order; readBlock indexes it
        /// 1-based, getBandAt 0-based.
        /// </summary>
        internal LorlaRel.RTL.TObjectList<System.Object> bandList;
        internal int objectId;
        /// <summary>
        /// True when the first band's pixel type takes more than one byte per pixel; blocks are
        /// then converted into float grids instead of kept as bytes.
        /// </summary>
        internal bool gridRaster;
        internal int imageWidth;
        internal int imageHeight;
        internal int bandCount;
        internal int levelCount;
        internal int blockWidth;
        internal int blockHeight;
        internal double pixelSizeX;
        internal double pixelSizeY;
        /// <summary>
        /// Taken from the first band's pixel-type mapping in readBands: 1, 2, 4 or 8 for the
        /// recognised types.
        /// </summary>
        internal int bytesPerPixel;
        internal LorlaRel.RENNORIX.DRAROVEL_CompressionType blockCompression;
        /// <summary>
        /// The first three bands in query order; getLine builds 24-bit pixels from them, writing
        /// the third band's byte first.
        /// </summary>
        internal WLO firstBand;
        internal WLO secondBand;
        internal WLO thirdBand;
        /// <summary>
        /// Cleared by startBlocks for a non-empty extent and set by nextBlock when the rows run
        /// out; blocksDone reports it.
        /// </summary>
        internal bool blocksEof;
        /// <summary>
        /// Half-open block range at the chosen level: columns Left..Right-1 and rows Top..Bottom-1.
        /// </summary>
        internal System.Drawing.Rectangle blockRange;
        /// <summary>
        /// Current block column and row; startBlocks puts X at Left-1 so the first nextBlock lands
        /// on Left.
        /// </summary>
        internal System.Drawing.Point blockPos;
        internal int blockLevel;
        /// <summary>
        /// Together with buffersLevel, lets startBlocks skip resizing band buffers when the level
        /// is unchanged.
        /// </summary>
        internal bool buffersReady;
        internal int buffersLevel;
        internal int lastBlock;
        /// <summary>
        /// Bytes in one decoded block, width*height*bytesPerPixel; ExpandPixelBits expands into
        /// this size.
        /// </summary>
        internal int blockBufferSize;
        internal LorlaRel.RENNORIX.DRAROVEL_Point blockOrigin;
        /// <summary>
        /// Distance of the layer's left and top edges from the block origin, in level-0 blocks;
        /// readBlock divides it by 2^level to turn a local column or row into the stored block
        /// index.
        /// </summary>
        internal LorlaRel.RENNORIX.DRAROVEL_Point blockOffset;
        /// <summary>
        /// Set by startBlocks and overwritten by readBlock for uncompressed, JPEG and JP2 blocks,
        /// but not for LZ77; ExpandPixelBits reads it as the packed size.
        /// </summary>
        internal int blockDataSize;
        /// <summary>
        /// Reused across JP2 blocks: the stream is cleared for each block and the decoder layer
        /// stays bound to it.
        /// </summary>
        internal LorlaRel.RENNORIX.DRAROVEL_MemoryStream jp2Stream;
        internal LorlaRel.RENNORIX.DRAROVEL_LayerMrSID jp2Layer;
        /// <summary>
        /// Set to 4 by decodeBandFlags; every blob read skips this many leading bytes.
        /// </summary>
        internal int blobHeaderSize;
        /// <summary>
        /// Turned on by the constructor; readBlock checks blockCache before querying and stores
        /// each block after decoding.
        /// </summary>
        internal bool useBlockCache;
        internal System.Object blockCache;

        /// <summary>
        /// Formats command template 13 with the schema and raster column id; readBands uses the
        /// result as the bands table.
        /// </summary>
        protected internal string getBandsTableSql()
        {
            string result = LorlaRel.RTL.__Global.Format(getCmd(13), new object[] { strSchema, rasterColumnId });
            return result;
        }

        /// <summary>
        /// Formats command template 14 the same way; readBlock uses it as the blocks table.
        /// </summary>
        protected internal string getBlocksTableSql()
        {
            string result = LorlaRel.RTL.__Global.Format(getCmd(14), new object[] { strSchema, rasterColumnId });
            return result;
        }

        /// <summary>
        /// Formats command template 15 the same way; readBands uses it for each band's auxiliary
        /// rows.
        /// </summary>
        protected internal string getAuxTableSql()
        {
            string result = LorlaRel.RTL.__Global.Format(getCmd(15), new object[] { strSchema, rasterColumnId });
            return result;
        }

        /// <summary>
        /// Works in three passes. One query reads every band row and decodes its flags, compression
        /// and pixel type. A loop over the collected bands copies the first band's geometry to the
        /// layer, fills firstBand..thirdBand and loads each band's auxiliary blobs. Finally the
        /// caption is read from the raster table. All queries use slot 0.
        /// </summary>
        protected internal void readBands()
        {
            WLO band;
            int index;
            object value;
            int compressionCode = 0;
            oGisDb.sqlQueryOpen(LorlaRel.RTL.__Global.Format(getCmd(4), new object[] { RasterTable, BandsTable(), GetObjectId() }), 0);
            LorlaRel.RENNORIX.DRAROVEL_Extent extent;
            int last;
            while (!oGisDb.sqlQueryEof(0))
            {
                band = new WLO();
                bandList.Add(band);
                band.yANr = LorlaRel.RTL.__Global.VarToInt32(oGisDb.sqlQueryGetField("RASTERBAND_ID", 0));
                band.fANS = LorlaRel.RTL.__Global.VarToInt32(oGisDb.sqlQueryGetField("BAND_FLAGS", 0));
                band.KAN4 = LorlaRel.RTL.__Global.VarToInt32(oGisDb.sqlQueryGetField("BAND_WIDTH", 0));
                band.jANf = LorlaRel.RTL.__Global.VarToInt32(oGisDb.sqlQueryGetField("BAND_HEIGHT", 0));
                band.oANc = LorlaRel.RTL.__Global.VarToInt32(oGisDb.sqlQueryGetField("BAND_TYPES", 0));
                band.dANI = LorlaRel.RTL.__Global.VarToInt32(oGisDb.sqlQueryGetField("BLOCK_WIDTH", 0));
                band.BANY = LorlaRel.RTL.__Global.VarToInt32(oGisDb.sqlQueryGetField("BLOCK_HEIGHT", 0));
                band.tAN1.X = LorlaRel.RTL.__Global.VarToDouble(oGisDb.sqlQueryGetField("BLOCK_ORIGIN_X", 0));
                band.tAN1.Y = LorlaRel.RTL.__Global.VarToDouble(oGisDb.sqlQueryGetField("BLOCK_ORIGIN_Y", 0));
                band.AANB = LorlaRel.RTL.__Global.VarToDouble(oGisDb.sqlQueryGetField("EMINX", 0));
                band.RANJ = LorlaRel.RTL.__Global.VarToDouble(oGisDb.sqlQueryGetField("EMINY", 0));
                band.cANm = LorlaRel.RTL.__Global.VarToDouble(oGisDb.sqlQueryGetField("EMAXX", 0));
                band.dANZ = LorlaRel.RTL.__Global.VarToDouble(oGisDb.sqlQueryGetField("EMAXY", 0));
                // Besides filling the band's level count and flag fields, this writes the layer's
                // blobHeaderSize, so its value is the one from the last band read.
                decodeBandFlags(band.fANS, band.oANc, ref band.WAN5, ref band.GANv, ref band.VANU, ref band.cANO, ref band.YANz, ref compressionCode, ref band.AAAd, ref blobHeaderSize);
                // Maps codes 0..3; any other code leaves the band's compression at its default.
                switch (compressionCode)
                {
                    case 0:
                        {
                            band.cANL = LorlaRel.RENNORIX.DRAROVEL_CompressionType.None;
                            break;
                        }

                    case 1:
                        {
                            band.cANL = LorlaRel.RENNORIX.DRAROVEL_CompressionType.LZ77;
                            break;
                        }

                    case 2:
                        {
                            band.cANL = LorlaRel.RENNORIX.DRAROVEL_CompressionType.JPEG;
                            break;
                        }

                    case 3:
                        {
                            band.cANL = LorlaRel.RENNORIX.DRAROVEL_CompressionType.JP2;
                            break;
                        }
                }

                // Maps the pixel type to bits per pixel (nAAt) and bytes per pixel (gAAi). Some
                // types also set xAAb, the stored value that readBlock replaces with the layer's
                // no-data value. For example, type 129 gives 16 bits, 2 bytes and -32767. Unknown
                // types leave all three untouched.
                switch (band.AAAd)
                {
                    case 8:
                        {
                            band.nAAt = 1;
                            band.gAAi = 1;
                            break;
                        }

                    case 32:
                        {
                            band.nAAt = 4;
                            band.gAAi = 1;
                            break;
                        }

                    case 64:
                    case 65:
                        {
                            band.nAAt = 8;
                            band.gAAi = 1;
                            break;
                        }

                    case 128:
                        {
                            band.nAAt = 16;
                            band.gAAi = 2;
                            break;
                        }

                    case 129:
                        {
                            band.nAAt = 16;
                            band.gAAi = 2;
                            band.xAAb = -32767f;
                            break;
                        }

                    case 256:
                        {
                            band.nAAt = 32;
                            band.gAAi = 4;
                            break;
                        }

                    case 257:
                        {
                            band.nAAt = 32;
                            band.gAAi = 4;
                            band.xAAb = -32767f;
                            break;
                        }

                    case 258:
                        {
                            band.nAAt = 32;
                            band.gAAi = 4;
                            band.xAAb = 0f;
                            break;
                        }

                    case 512:
                        {
                            band.nAAt = 64;
                            band.gAAi = 8;
                            band.xAAb = -32767f;
                            break;
                        }
                }

                oGisDb.sqlQueryMoveNext(0);
            }

            oGisDb.sqlQueryClose(0);
            // Second pass over the bands collected above.
            last = bandList.Count - 1;
            for (index = 0; index <= last; index++)
            {
                band = (bandList[index] as WLO);

                // Layer-wide values come from the first band only; the sizes of later bands are
                // not compared with it.
                if (index == 0)
                {
                    if (band.gAAi > 1)
                    {
                        gridRaster = true;
                    }
                    else
                    {
                        gridRaster = false;
                    }

                    bytesPerPixel = band.gAAi;
                    imageWidth = band.KAN4;
                    imageHeight = band.jANf;
                    levelCount = band.WAN5;
                    bandCount = bandList.Count;
                    blockWidth = band.dANI;
                    blockHeight = band.BANY;
                    blockCompression = band.cANL;
                    extent.XMin = band.AANB;
                    extent.YMin = band.RANJ;
                    extent.XMax = band.cANm;
                    extent.YMax = band.dANZ;
                    // A zero maximum falls back to one map unit per pixel. For example, XMin 100
                    // and width 400 give XMax 500.
                    if (extent.XMax == 0)
                    {
                        extent.XMax = extent.XMin + imageWidth;
                    }

                    if (extent.YMax == 0)
                    {
                        extent.YMax = extent.YMin + imageHeight;
                    }

                    Extent = extent;
                    blockOrigin = band.tAN1;
                    // Pixel size is the extent span divided by the pixel count: 400 map units
                    // across 200 pixels give 2.
                    pixelSizeX = (FExtent.XMax - FExtent.XMin) / imageWidth;
                    pixelSizeY = (FExtent.YMax - FExtent.YMin) / imageHeight;
                    // Converts the origin-to-edge distance into level-0 blocks. For example,
                    // origin X 0, XMin 1024, block width 256 and pixel size 2 give 1024/256/2 = 2
                    // blocks.
                    blockOffset.X = LorlaRel.RTL.__Global.Abs(blockOrigin.X - FExtent.XMin) / blockWidth / pixelSizeX;
                    blockOffset.Y = LorlaRel.RTL.__Global.Abs(blockOrigin.Y - FExtent.YMax) / blockHeight / pixelSizeY;
                }

                // Only the first three bands get named fields; any others are reached through the
                // indexer.
                switch (index)
                {
                    case 0:
                        {
                            firstBand = band;
                            break;
                        }

                    case 1:
                        {
                            secondBand = band;
                            break;
                        }

                    case 2:
                        {
                            thirdBand = band;
                            break;
                        }
                }

                // Auxiliary rows per band: TYPE 2 holds the statistics blob used by
                // readStatistics, TYPE 3 the colormap blob used by readPalette, and TYPE 4 is kept
                // in mANP. Other types are ignored, and a later row of the same type overwrites an
                // earlier one.
                oGisDb.sqlQueryOpen(LorlaRel.RTL.__Global.Format(getCmd(6), new object[] { AuxTable(), band.yANr }), 0);
                while (!oGisDb.sqlQueryEof(0))
                {
                    value = oGisDb.sqlQueryGetGeomVAR("OBJECT", "", 0, false);
                    switch ((int)oGisDb.sqlQueryGetField("TYPE", 0))
                    {
                        case 2:
                            {
                                band.pANj = (value as byte[]);
                                break;
                            }

                        case 3:
                            {
                                band.BAN2 = (value as byte[]);
                                break;
                            }

                        case 4:
                            {
                                band.mANP = (value as byte[]);
                                break;
                            }
                    }

                    oGisDb.sqlQueryMoveNext(0);
                }
            }

            // Any failure while reading the caption is swallowed, and the layer keeps its previous
            // caption.
            try
            {
                // Queried only when rasterColumnMask is zero. The object id limits the raster
                // table to this raster's row, and the last non-null NAME wins.
                if (rasterColumnMask == 0)
                {
                    oGisDb.sqlQueryOpen(LorlaRel.RTL.__Global.Format(getCmd(9), new object[]
                {
                    strSchema,
                    rasterTableName,
                    LorlaRel.RTL.__Global.Format(" T WHERE T.OBJECTID=%d", new object[] { objectId
                     })
                }), 0);

                    while (!oGisDb.sqlQueryEof(0))
                    {
                        value = oGisDb.sqlQueryGetField("NAME", 0);
                        if (!LorlaRel.RTL.__Global.VarIsNull(value))
                        {
                            FCaption = LorlaRel.RTL.__Global.VarToString(value);
                        }

                        oGisDb.sqlQueryMoveNext(0);
                    }
                }
            }
            catch (Exception)
            {
            }

        }

        /// <summary>
        /// Loads one band's block at a pyramid level into that band's buffer. bandNo is 1-based.
        /// col and row count from the layer's first block at that level and are shifted by the
        /// scaled blockOffset before querying. The cache lookup and store use blockPos rather than
        /// col and row, so callers must pass blockPos as the position, as nextBlock does. Any
        /// exception is rethrown as a file-read EGIS_Exception that names the raster table.
        /// </summary>
        protected internal void readBlock(int bandNo, int level, int col, int row)
        {
            object blob; WLO band;
            byte[] data; int size;
            int decodedSize = 0;
            try
            {
                band = (bandList[bandNo - 1] as WLO);
                // When the cache reports the block, return at once without querying or decoding.
                if (useBlockCache && ((blockCache as lLW).TAgD(level, blockPos, bandNo, bandNo)))
                {
                    return;
                }

                int i, k, lineOffset; LorlaRel.RENNORIX.DRAROVEL_JPEGDecoder decoder; LorlaRel.RENNORIX.DRAROVEL_MemoryStream stream;
                // For example, blockOffset.X 8 at level 2 gives RoundS(8/4) = 2, and col 3 then
                // addresses stored column 5.
                int blockCol = (int)(LorlaRel.RTL.__Global.RoundS(blockOffset.X / LorlaRel.RTL.__Global.Power(2, level)) + col);
                int blockRow = (int)(LorlaRel.RTL.__Global.RoundS(blockOffset.Y / LorlaRel.RTL.__Global.Power(2, level)) + row);
                // Template 7 selects a block by band id, level, row and column; only the first
                // returned row is used.
                oGisDb.sqlQueryOpen(LorlaRel.RTL.__Global.Format(getCmd(7), new object[]
            {
              BlocksTable(),
              band.yANr,
              level,
              blockRow,
              blockCol
            }), 0);
                byte[] buffer;
                int lastRow; object obj;
                int lastCol;
                if (!oGisDb.sqlQueryEof(0))
                {
                    blob = oGisDb.sqlQueryGetGeomVAR("BLOCK_DATA", "", 0, false);
                    data = (blob as byte[]);
                    switch (band.cANL)
                    {
                        case LorlaRel.RENNORIX.DRAROVEL_CompressionType.None:
                            {
                                int length;
                                // A null blob counts as length zero.
                                if (data != null)
                                {
                                    length = data.Length;
                                }
                                else
                                {
                                    length = 0;
                                }

                                // Uncompressed: the payload is the blob minus its header, copied
                                // unchanged into the resized band buffer.
                                size = length - blobHeaderSize;
                                band.sANu(size);
                                blockDataSize = size;
                                buffer = band.gANo();
                                Buffer.BlockCopy(data, blobHeaderSize, buffer, 0, size);
                                break;
                            }

                        case LorlaRel.RENNORIX.DRAROVEL_CompressionType.JPEG:
                            {
                                // JPEG output is sized for a full block at bytesPerPixel bytes per
                                // pixel.
                                size = blockHeight * blockWidth * bytesPerPixel;
                                band.sANu(size);
                                blockDataSize = size;
                                decoder = new LorlaRel.RENNORIX.DRAROVEL_JPEGDecoder();
                                try
                                {
                                    decoder.Scale = 1;
                                    stream = new LorlaRel.RENNORIX.DRAROVEL_MemoryStream();
                                    try
                                    {
                                        // Searches past the header for the four marker bytes where
                                        // the JPEG data starts. If none is found before index
                                        // size, i ends at size and the stream is written from
                                        // there.
                                        for (i = blobHeaderSize; i < size; i++)
                                        {
                                            if (data[i] == 255 && data[i + 1] == 216 && data[i + 2] == 255 && data[i + 3] == 224)
                                            {
                                                break;
                                            }
                                        }

                                        stream.Write(data, i, ((data != null ? data.Length : 0) - i));
                                        decoder.LoadFromStream(stream);
                                        decoder.Initialize(LorlaRel.RENNORIX.DRAROVEL_LayerDormantMode.Standard);
                                        if (bytesPerPixel == 1)
                                        {
                                            decoder.DecodeMode = 3;
                                        }
                                        else
                                        {
                                            decoder.DecodeMode = 2;
                                        }

                                        // Decoded lines are placed one after another, lineOffset
                                        // growing by bytesPerPixel*blockHeight per line. A
                                        // decoding error ends the loop and keeps the lines already
                                        // written.
                                        lineOffset = 0;
                                        try
                                        {
                                            lastRow = blockHeight - 1;
                                            for (i = 0; i <= lastRow; i++)
                                            {
                                                decoder.DecodeLine(band.gANo(), lineOffset, i, 0, blockHeight);
                                                lineOffset += bytesPerPixel * blockHeight;
                                            }
                                        }
                                        catch (Exception)
                                        {
                                        }
                                    }
                                    finally
                                    {
                                        // Stream and decoder are released in nested finally
                                        // blocks, so both are freed even when decoding throws.
                                        obj = stream;
                                        LorlaRel.RTL.__Global.FreeObject(ref obj);
                                        stream = (LorlaRel.RENNORIX.DRAROVEL_MemoryStream)obj;
                                    }
                                }
                                finally
                                {
                                    obj = decoder;
                                    LorlaRel.RTL.__Global.FreeObject(ref obj);
                                    decoder = (LorlaRel.RENNORIX.DRAROVEL_JPEGDecoder)obj;
                                }
                                break;
                            }

                        case LorlaRel.RENNORIX.DRAROVEL_CompressionType.LZ77:
                            {
                                // Deflate data is inflated straight into the band buffer yAAN,
                                // which is then sized to the decoded length. blockDataSize keeps
                                // the value left by startBlocks or an earlier block.
                                LorlaRel.RENNORIX.__Global.DecompressDeflateBuffer(
    data,
    blobHeaderSize,
    (data != null ? data.Length : 0) - blobHeaderSize,
    ref band.yAAN, ref decodedSize);
                                band.sANu(decodedSize);

                                break;
                            }

                        case LorlaRel.RENNORIX.DRAROVEL_CompressionType.JP2:
                            {
                                // Created once and reused for every JP2 block.
                                if (jp2Stream == null)
                                {
                                    jp2Stream = new LorlaRel.RENNORIX.DRAROVEL_MemoryStream();
                                }

                                // Searches past the header for the marker bytes where the JPEG
                                // 2000 data starts. If none is found, i equals the blob length and
                                // nothing is decoded, so the band buffer keeps its previous
                                // contents.
                                for (i = blobHeaderSize; i < (data != null ? data.Length : 0); i++)
                                {
                                    if (data[i] == 255 && data[i + 1] == 79 && data[i + 2] == 255 && data[i + 3] == 81)
                                    {
                                        break;
                                    }
                                }

                                // Cleared before writing, so a shorter block keeps no bytes from
                                // the previous one.
                                jp2Stream.SetLength(0);
                                if (i < (data != null ? data.Length : 0))
                                {
                                    jp2Stream.Write(data, i, ((data != null ? data.Length : 0) - i));
                                    // The decoder layer is built on first use with an empty path
                                    // and reads from jp2Stream; later blocks only refill that
                                    // stream.
                                    if (jp2Layer == null)
                                    {
                                        jp2Layer = new LorlaRel.RENNORIX.DRAROVEL_LayerMrSID();
                                        jp2Layer.Path = "";
                                        jp2Layer.Stream = jp2Stream;
                                    }

                                    // JP2 output is sized at one byte per pixel.
                                    size = blockHeight * blockWidth;
                                    band.sANu(size);
                                    blockDataSize = size;
                                    try
                                    {
                                        jp2Layer.DecodeImageInternal(band.yAAN);
                                    }
                                    catch (Exception)
                                    {
                                    }
                                }

                                break;
                            }
                    }

                    // Pixels of 1 or 4 bits are expanded from blockDataSize packed bytes to
                    // blockBufferSize bytes.
                    if ((band.nAAt == 1) || (band.nAAt == 4))
                    {
                        LorlaRel.RENNORIX.__Global.ExpandPixelBits(blockDataSize, blockBufferSize, ref band.yAAN, band.nAAt);
                    }

                    // Grid bands convert raw bytes into floats row by row, each pixel starting at
                    // (i*blockWidth + k)*bytesPerPixel. For example, row 1, column 3 of a 256-wide
                    // block with 4-byte pixels starts at (256+3)*4 = 1036. Types 128/129 use
                    // SwapSmallInt, 256/257 CVw, 258 SwapSingle and 512 PVq.
                    if (gridRaster)
                    {
                        lastRow = blockHeight - 1;
                        for (i = 0; i <= lastRow; i++)
                        {
                            lastCol = blockWidth - 1;
                            for (k = 0; k <= lastCol; k++)
                            {
                                switch (band.AAAd)
                                {
                                    case 128:
                                        {
                                            band.oAAA[i][k] = LorlaRel.RENNORIX.__Global.SwapSmallInt(band.gANo(), (i * blockWidth * bytesPerPixel) + (k * bytesPerPixel));
                                            break;
                                        }

                                    case 129:
                                        {
                                            band.oAAA[i][k] = LorlaRel.RENNORIX.__Global.SwapSmallInt(band.gANo(), (i * blockWidth * bytesPerPixel) + (k * bytesPerPixel));
                                            break;
                                        }

                                    case 256:
                                        {
                                            band.oAAA[i][k] = LorlaRel.RENNORIX.__Global.CVw(band.gANo(), (i * blockWidth * bytesPerPixel) + (k * bytesPerPixel));
                                            break;
                                        }

                                    case 257:
                                        {
                                            band.oAAA[i][k] = LorlaRel.RENNORIX.__Global.CVw(band.gANo(), (i * blockWidth * bytesPerPixel) + (k * bytesPerPixel));
                                            break;
                                        }

                                    case 258:
                                        {
                                            band.oAAA[i][k] = LorlaRel.RENNORIX.__Global.SwapSingle(band.gANo(), (i * blockWidth * bytesPerPixel) + (k * bytesPerPixel));
                                            break;
                                        }

                                    case 512:
                                        {
                                            band.oAAA[i][k] = (float)LorlaRel.RENNORIX.__Global.PVq(band.gANo(), (i * blockWidth * bytesPerPixel) + (k * bytesPerPixel));
                                            break;
                                        }
                                }

                                // Pixels equal to the band's xAAb value become FNoDataValue, so
                                // later code tests only against the layer's no-data value.
                                if (band.oAAA[i][k] == band.xAAb)
                                {
                                    band.oAAA[i][k] = FNoDataValue;
                                }
                            }
                        }
                    }
                }
                else
                {
                    // No stored block: grids are filled with no-data and images zeroed up to
                    // blockDataSize bytes.
                    if (gridRaster)
                    {
                        lastRow = blockHeight - 1;
                        for (i = 0; i <= lastRow; i++)
                        {
                            lastCol = blockWidth - 1;
                            for (k = 0; k <= lastCol; k++)
                            {
                                band.oAAA[i][k] = FNoDataValue;
                            }
                        }
                    }
                    else
                    {
                        lastRow = blockDataSize - 1;
                        for (i = 0; i <= lastRow; i++)
                        {
                            band.gANo()[i] = 0;
                        }
                    }
                }

                // Reached only when decoding raised no exception, so only completed blocks are
                // stored.
                if (useBlockCache)
                {
                    (blockCache as lLW).nAgF(level, blockPos, bandNo);
                }
            }
            catch (Exception)
            {
                throw new LorlaRel.RENNORIX.EGIS_Exception(LorlaRel.RENNORIX.__Global._rsrc(LorlaRel.RENNORIX.__Global.GIS_RS_ERR_FILEREAD), LorlaRel.RENNORIX.__Global.GetSafeSQLPath(RasterTable), 0);
            }
        }

        /// <summary>
        /// 0-based access into bandList; backs the indexer.
        /// </summary>
        protected internal WLO getBandAt(int index)
        {
            WLO band = (bandList[index] as WLO);
            return band;
        }

        /// <summary>
        /// Fills palette from the first band's colormap blob and returns true; it returns false
        /// only when the colormap flag is clear. Three byte-swapped 32-bit words after the header
        /// give colour type, sample size and entry count, and the count also lands in colorsNo.
        /// Entries start at the header size squared, which is 16 for the 4-byte header. An
        /// unrecognised type or sample size leaves palette untouched but still returns true.
        /// </summary>
        protected internal bool readPalette(ref LorlaRel.RENNORIX.DRAROVEL_Color[] palette)
        {
            int pos, count;
            ushort sampleSize, colorType;
            int offset; bool result = false;
            if (firstBand.VANU == 0)
            {
                return result;
            }

            // pos only bounds the loop against the blob length; it moves by the entry stride in
            // step with offset.
            pos = 15;
            count = 0;
            colorType = (ushort)LorlaRel.RENNORIX.__Global.SwapLongInt(BitConverter.ToUInt32(firstBand.BAN2, blobHeaderSize));
            sampleSize = (ushort)LorlaRel.RENNORIX.__Global.SwapLongInt(BitConverter.ToUInt32(firstBand.BAN2, (blobHeaderSize + 4)));
            colorsNo = LorlaRel.RENNORIX.__Global.SwapLongInt(BitConverter.ToUInt32(firstBand.BAN2, (blobHeaderSize + 8)));
            offset = blobHeaderSize * blobHeaderSize;
            switch (colorType)
            {
                case 1:
                    {
                        switch (sampleSize)
                        {
                            case 0:
                                {
                                    // Type 1 with sample size 0 uses 3 bytes per entry. For
                                    // example, the first entry passes bytes 18, 17 and 16 to
                                    // FromBGR in that order.
                                    for (; count < (int)colorsNo && pos < firstBand.BAN2.Length - 1; pos = pos + 3, count++)
                                    {
                                        palette[count] = LorlaRel.RENNORIX.DRAROVEL_Color.FromBGR(firstBand.BAN2[offset + 2], firstBand.BAN2[offset + 1], firstBand.BAN2[offset]);
                                        offset += 3;
                                    }

                                    break;
                                }

                            case 1:
                                {
                                    // Sample size 1 uses 6 bytes per entry, and only bytes 0, 2
                                    // and 4 of each entry are read.
                                    for (; count < (int)colorsNo && pos < firstBand.BAN2.Length - 1; pos = pos + 6, count++)
                                    {
                                        palette[count] = LorlaRel.RENNORIX.DRAROVEL_Color.FromBGR(firstBand.BAN2[offset + 4], firstBand.BAN2[offset + 2], firstBand.BAN2[offset]);
                                        offset += 6;
                                    }

                                    break;
                                }
                        }

                        break;
                    }

                case 2:
                    {
                        switch (sampleSize)
                        {
                            case 0:
                                {
                                    // Type 2 entries carry a fourth byte that is skipped: stride
                                    // 4, or 8 with sample size 1.
                                    for (; count < (int)colorsNo && pos < firstBand.BAN2.Length - 1; pos = pos + 4, count++)
                                    {
                                        palette[count] = LorlaRel.RENNORIX.DRAROVEL_Color.FromBGR(firstBand.BAN2[offset + 2], firstBand.BAN2[offset + 1], firstBand.BAN2[offset]);
                                        offset += 4;
                                    }

                                    break;
                                }

                            case 1:
                                {
                                    for (; count < (int)colorsNo && pos < firstBand.BAN2.Length - 1; pos = pos + 8, count++)
                                    {
                                        palette[count] = LorlaRel.RENNORIX.DRAROVEL_Color.FromBGR(firstBand.BAN2[offset + 4], firstBand.BAN2[offset + 2], firstBand.BAN2[offset]);
                                        offset += 8;
                                    }

                                    break;
                                }
                        }

                        break;
                    }
            }

            result = true;
            return result;
        }

        /// <summary>
        /// Reads the minimum and maximum as 8-byte values at the header and at header+8 of the
        /// first band's statistics blob, narrowed to float. Returns false without touching them
        /// when the statistics flag is clear; noData is never written.
        /// </summary>
        protected internal bool readStatistics(ref float minZ, ref float maxZ, ref float noData)
        {
            bool result = false;
            if (firstBand.cANO == 0)
            {
                return result;
            }

            minZ = (float)LorlaRel.RENNORIX.__Global.PVq(firstBand.pANj, blobHeaderSize);
            maxZ = (float)LorlaRel.RENNORIX.__Global.PVq(firstBand.pANj, (blobHeaderSize + 8));
            result = true;
            return result;
        }

        /// <summary>
        /// Sets the base class's cell and line geometry to one block before it is rendered. On the
        /// first call for a grid image it allocates gridCol with one two-float row per cell row,
        /// using the FCellHeight in effect before this call updates it. setUpInternal then runs
        /// with the new values.
        /// </summary>
        protected internal void prepareBlock()
        {
            if (IsGridImage && gridCol == null)
            {
                int i = 0;
                int start = 0; start = 0;
                if (gridCol != null)
                {
                    start = gridCol.Length;
                }

                if (start > 0 && !(gridCol[0].Length == 2))
                {
                    start = 0;
                }

                System.Array.Resize<float[]>(ref gridCol, FCellHeight);
                int last = FCellHeight - 1;
                for (i = start; i <= last; i++)
                {
                    System.Array.Resize<float>(ref gridCol[i], 2);
                }
            }

            FCellWidth = BlockWidth();
            FCellHeight = BlockHeight();
            baseCellWidth = BlockWidth();
            baseCellHeight = BlockHeight();
            // For example, 24-bit output and block width 256 give (256*24+7)/8 = 768 bytes. Any
            // other bit count is forced to 8, with the width taken from FBitWidth.
            realLineWidth = (BlockWidth() * realBitCount + 7) / 8;
            if (realBitCount != 24)
            {
                realBitCount = 8;
                realLineWidth = (FBitWidth * realBitCount + 7) / 8;
            }
            else
            {
                intLineWidth = realLineWidth;
            }

            setUpInternal();
        }

        /// <summary>
        /// Chooses the pyramid level for a zoom, resizes band buffers when the level changes, and
        /// sets blockRange and blockPos for firstBlock and nextBlock. A degenerate extent returns
        /// with blocksEof set, so the iteration yields no blocks. A positive zoom is screen pixels
        /// per map unit and is multiplied by the pixel size. A non-positive zoom is taken as an
        /// absolute ratio and the search starts one level lower.
        /// </summary>
        protected internal void startBlocks(LorlaRel.RENNORIX.DRAROVEL_Extent extent, double zoom)
        {
            double scale = zoom;
            blocksEof = true;
            if (((extent.XMax == extent.XMin)) || ((extent.YMax == extent.YMin)))
            {
                return;
            }

            if (zoom > 0)
            {
                blockLevel = LevelCount();
                scale *= PixelSizeX();
            }
            else
            {
                blockLevel = LevelCount() - 1;
                scale = LorlaRel.RTL.__Global.Abs(scale);
            }

            // Descends to the highest level whose factor 2^level is at most 1/scale. For example,
            // scale 0.25 gives 1/scale = 4; starting at level 5, the factors 32, 16 and 8 exceed
            // 4, so level 2 is chosen.
            while (blockLevel > 0)
            {
                if (LorlaRel.RTL.__Global.Power(2, blockLevel) <= 1 / scale)
                {
                    break;
                }

                blockLevel--;
            }

            // Buffers are resized and each band's level is set only when the level differs from
            // the last call; lastBlock is also reset to -1 then.
            if (!buffersReady || (buffersLevel != blockLevel))
            {
                buffersReady = true;
                // Computed as width*height*FBandsCount*bytesPerPixel/8. For example, 256*256*1*1/8
                // = 8192.
                blockDataSize = blockWidth * blockHeight * FBandsCount * bytesPerPixel / 8;
                blockBufferSize = blockWidth * blockHeight * bytesPerPixel;
                buffersLevel = blockLevel;
                lastBlock = -1;
                int i;
                int last = BandCount() - 1;
                for (i = 0; i <= last; i++)
                {
                    if (gridRaster)
                    {
                        // Grid bands get a blockHeight-by-blockWidth float grid, and image bands a
                        // byte buffer of blockBufferSize.
                        this[i].UANE(blockHeight, blockWidth);
                    }
                    else
                    {
                        this[i].sANu(blockBufferSize);
                    }

                    this[i].cANw(buffersLevel);
                }
            }

            // Passing 2^level makes the resulting block indices refer to the chosen level.
            blockRange = getBlockRange((int)LorlaRel.RTL.__Global.TruncS(LorlaRel.RTL.__Global.Power(2, blockLevel)), extent);
            blockPos.X = blockRange.Left;
            blockPos.Y = blockRange.Top;
            blockPos.X = blockPos.X - 1;
            blocksEof = false;
        }

        /// <summary>
        /// Picks a level by halving the level number itself and comparing it, not 2^level, with
        /// 1/scale. For example, LevelCount 5 and scale 0.25: 5 exceeds 4, halving gives 2, which
        /// is at most 4, so 2 is returned. The result is 0 when no level passes.
        /// </summary>
        protected internal int findLevel(double zoom)
        {
            double scale = zoom;
            int level;
            if (zoom > 0)
            {
                level = LevelCount();
                scale = zoom * PixelSizeX();
            }
            else
            {
                level = LevelCount() - 1;
                scale = LorlaRel.RTL.__Global.Abs(zoom);
            }

            for (; level > 0; level /= 2)
            {
                if (level <= 1 / scale)
                {
                    break;
                }
            }

            int result = level;
            return result;
        }

        /// <summary>
        /// Identical to nextBlock; the first step moves blockPos from Left-1 onto Left.
        /// </summary>
        protected internal void firstBlock()
        {
            nextBlock();
        }

        /// <summary>
        /// Moves blockPos along the row, wraps to the next row at Right, and sets blocksEof once
        /// the row reaches Bottom. While not done, it reads every band's block at blockLevel and
        /// gives each band that block's map extent. For example, with block width 256, pixel size 1
        /// and factor 2, column 1 spans XMin+512 to XMin+1024, and row 0 spans YMax-2*BlockHeight
        /// to YMax.
        /// </summary>
        protected internal void nextBlock()
        {
            blockPos.X = blockPos.X + 1;
            if (blockPos.X >= blockRange.Right)
            {
                blockPos.X = blockRange.Left;
                blockPos.Y = blockPos.Y + 1;
            }

            if (blockPos.Y >= blockRange.Bottom)
            {
                blocksEof = true;
            }

            if (!blocksDone())
            {
                int i;
                double factor = LorlaRel.RTL.__Global.Power(2, blockLevel);
                int count = BandCount();
                // Band numbers are 1-based for readBlock and 0-based for the indexer.
                for (i = 1; i <= count; i++)
                {
                    readBlock(i, blockLevel, blockPos.X, blockPos.Y);
                    this[i - 1].SANq(LorlaRel.RENNORIX.__Global.GisExtent((blockPos.X + 0) * BlockWidth() * PixelSizeX() * factor + Extent.XMin, Extent.YMax - (blockPos.Y + 1) * BlockHeight() * PixelSizeY() * factor, (blockPos.X + 1) * BlockWidth() * PixelSizeX() * factor + Extent.XMin, Extent.YMax - (blockPos.Y + 0) * BlockHeight() * PixelSizeY() * factor));
                }
            }
        }

        protected internal bool blocksDone()
        {
            bool result = blocksEof;
            return result;
        }

        /// <summary>
        /// Turns a map extent into a half-open block rectangle at a level whose blocks span factor
        /// level-0 blocks. X is measured from the layer's left edge and Y downward from its top
        /// edge, so the request's top gives the first row and its bottom the last. Left and top are
        /// floored, right and bottom ceiled, each with a 1e-7 tolerance.
        /// </summary>
        protected internal System.Drawing.Rectangle getBlockRange(int factor, LorlaRel.RENNORIX.DRAROVEL_Extent extent)
        {
            double value;
            int number;
            bool adjust;
            LorlaRel.RENNORIX.DRAROVEL_Extent relative;
            relative.XMin = extent.XMin - Extent.XMin;
            relative.XMax = extent.XMax - Extent.XMin;
            relative.YMin = Extent.YMax - extent.YMin;
            relative.YMax = Extent.YMax - extent.YMax;
            value = relative.XMin / PixelSizeX() / blockWidth / factor;
            number = (int)LorlaRel.RTL.__Global.RoundS(value);
            // For example, 2.6 rounds to 3 and is 0.4 below it, so left becomes 2; 1.99999999
            // rounds to 2 and is within the tolerance, so it stays 2.
            adjust = value - number < -1e-07;
            if (adjust)
            {
                number--;
            }

            int left = number;
            value = relative.XMax / PixelSizeX() / blockWidth / factor;
            number = (int)LorlaRel.RTL.__Global.TruncS(value);
            // For example, 5.3 truncates to 5 and is 0.3 above it, so right becomes 6, and with
            // left 2 the columns visited are 2..5.
            adjust = value - number > 1e-07;
            if (adjust)
            {
                number++;
            }

            int right = number;
            value = relative.YMax / PixelSizeY() / blockHeight / factor;
            number = (int)LorlaRel.RTL.__Global.RoundS(value);
            adjust = value - number < -1e-07;
            if (adjust)
            {
                number--;
            }

            int top = number;
            value = relative.YMin / PixelSizeY() / blockHeight / factor;
            number = (int)LorlaRel.RTL.__Global.TruncS(value);
            adjust = value - number > 1e-07;
            if (adjust)
            {
                number++;
            }

            int bottom = number;
            {
                // Rect takes left, top, right and bottom; nextBlock treats Right and Bottom as
                // exclusive.
                System.Drawing.Rectangle rect = LorlaRel.RTL.__Global.Rect(left, top, right, bottom);
                return rect;
            }
        }

        /// <summary>
        /// Releases the owned band list, the JP2 stream and decoder, and the block cache before the
        /// base class tears down.
        /// </summary>
        protected internal override void doDestroy()
        {
            object obj = bandList;
            LorlaRel.RTL.__Global.FreeObject(ref obj);
            bandList = (LorlaRel.RTL.TObjectList<object>)obj;
            obj = jp2Stream;
            LorlaRel.RTL.__Global.FreeObject(ref obj);
            jp2Stream = (LorlaRel.RENNORIX.DRAROVEL_MemoryStream)obj;
            obj = jp2Layer;
            LorlaRel.RTL.__Global.FreeObject(ref obj);
            jp2Layer = (LorlaRel.RENNORIX.DRAROVEL_LayerMrSID)obj;
            obj = blockCache;
            LorlaRel.RTL.__Global.FreeObject(ref obj);
            blockCache = obj;
            base.doDestroy();
        }

        /// <summary>
        /// Opens the layer: it connects, loads band metadata, then derives the output pixel format,
        /// palette, file info, scales and coordinate system, plus the no-data value and Z range for
        /// grids. Any failure is rethrown as a layer SQL error with the original message and either
        /// the table name or, when Path is set, the safe form of Path. FIsOpened is set only after
        /// every step succeeds.
        /// </summary>
        protected internal override void setUp()
        {
            LorlaRel.RENNORIX.__Global.EnableEnterprise(this);
            try
            {
                macroConnect();
                readBands();
                FBitWidth = ImageWidth();
                FBitHeight = ImageHeight();
                // Multi-band images and grids render as 24-bit colour; a single band otherwise
                // renders as 8-bit with 256 colours.
                if ((BandCount() > 1) || IsGridRaster())
                {
                    realBitCount = 24;
                    realLineWidth = (FBitWidth * realBitCount + 7) / 8;
                    intLineWidth = realLineWidth;
                }
                else
                {
                    realBitCount = 8;
                    realLineWidth = (FBitWidth * realBitCount + 7) / 8;
                    colorsNo = (uint)(1 << realBitCount);
                }

                IsGridImage = IsGridRaster();
                FIsNativeGridImage = IsGridRaster();
                FAntialias = IsGridRaster();
                // Paletted output still takes three bytes per pixel in intLineWidth.
                if (((realBitCount == 1) || (realBitCount == 4)) || (realBitCount == 8))
                {
                    intLineWidth = FBitWidth * 3;
                    setBitmapPalette();
                    if (realBitCount == 8)
                    {
                        isGrayScaleImage = true;
                    }

                    // A stored colormap sets colorsNo to 256, replacing the entry count that
                    // readPalette wrote. Without one, one-byte bands fall back to a two-entry
                    // white/black palette.
                    if (readPalette(ref bitPalette))
                    {
                        colorsNo = (uint)(1 << realBitCount);
                    }
                    else if (bytesPerPixel == 1)
                    {
                        colorsNo = 2;
                        bitPalette[0] = LorlaRel.RENNORIX.DRAROVEL_Color.FromRGB(255, (byte)255, (byte)255);
                        bitPalette[1] = LorlaRel.RENNORIX.DRAROVEL_Color.FromRGB(0, (byte)0, (byte)0);
                    }
                }
                else
                {
                    intLineWidth = realLineWidth;
                }

                int compression = (int)BlockCompression();
                if (LorlaRel.RTL.__Global.IsStringEmpty(FFileInfo))
                {
                    if (IsGridRaster())
                    {
                        FFileInfo = LorlaRel.RTL.__Global.Format("ArcSDE Raster Grid Layer\r\nSize: %d x %d; Blocks: %d x %d; Bands: %d; DataSize: %d; Compression: %d", new object[] { ImageWidth(), ImageHeight(), BlockWidth(), BlockHeight(), BandCount(), BytesPerPixel(), compression });
                    }
                    else
                    {
                        FFileInfo = LorlaRel.RTL.__Global.Format("ArcSDE Raster Image Layer\r\nSize: %d x %d; Blocks: %d x %d; Bands: %d; DataSize: %d; Compression: %d", new object[] { ImageWidth(), ImageHeight(), BlockWidth(), BlockHeight(), BandCount(), BytesPerPixel(), compression });
                    }
                }

                setUpInternal2();
                scaleX = PixelSizeX();
                scaleY = PixelSizeY();
                // The Y scale is made negative because block rows run downward from the top edge.
                if (scaleY > 0)
                {
                    scaleY = -scaleY;
                }

                // With SRID -1 the coordinate system comes from EPSG 0 instead of from stored WKT.
                if (rasterSrid != -1)
                {
                    SetCSByWKT(getProjectionWKT(rasterSrid));
                }
                else
                {
                    SetCSByEPSG(0);
                }

                // Grids render one band. Two-byte pixels use -32768 as no-data and four-byte
                // pixels 3.4e38; other widths keep the existing GridNoValue.
                if (IsGridRaster())
                {
                    FBandsCount = 1;
                    switch (BytesPerPixel())
                    {
                        case 2:
                            {
                                Params.Pixel.GridNoValue = -32768;
                                break;
                            }

                        case 4:
                            {
                                Params.Pixel.GridNoValue = 3.4E+38;
                                break;
                            }
                    }

                    FNoDataValue = (float)Params.Pixel.GridNoValue;
                    // The Z range is filled only when it is not already valid: from stored
                    // statistics when present, otherwise by scanning all blocks in prepareMinMaxZ.
                    if (FMinZ >= FMaxZ)
                    {
                        if (!readStatistics(ref FMinZ, ref FMaxZ, ref FNoDataValue))
                        {
                            prepareMinMaxZ(-1);
                        }
                    }

                    Extent3D = LorlaRel.RENNORIX.__Global.GisExtent3D(Extent.XMin, Extent.YMin, FMinZ, Extent.XMax, Extent.YMax, FMaxZ);
                    redTransp[0] = 1;
                    greenTransp[0] = 1;
                    blueTransp[0] = 1;
                }

                FIsOpened = true;
            }
            catch (Exception e)
            {
                if (LorlaRel.RTL.__Global.IsStringEmpty(Path))
                {
                    throw new LorlaRel.RENNORIX.EGIS_Exception(LorlaRel.RENNORIX.__Global._rsrc(LorlaRel.RENNORIX.__Global.GIS_RS_ERR_LAYERSQLERROR), LorlaRel.RTL.__Global.Format("%s; %s", new object[] { rasterTableName, e.Message }), 0);
                }
                else
                {
                    throw new LorlaRel.RENNORIX.EGIS_Exception(LorlaRel.RENNORIX.__Global._rsrc(LorlaRel.RENNORIX.__Global.GIS_RS_ERR_LAYERSQLERROR), LorlaRel.RTL.__Global.Format("%s; %s", new object[] { LorlaRel.RENNORIX.__Global.GetSafeSQLPath(Path), e.Message }), 0);
                }
            }

        }

        /// <summary>
        /// Produces one line of 3-byte BGR pixels, or raw bytes for 8-bit images, from the
        /// currently loaded block. start and bytes are byte positions in the output line, so the
        /// pixel values are start/3 and bytes/3. Returns bytes, or 0 when lineNr is past the
        /// block's rows; failures become file-read EGIS_Exceptions.
        /// </summary>
        protected internal override int getLine(byte[] buffer, int offset, int lineNr, int start, int bytes)
        {
            int pixels, x, outIdx, first, srcIdx, outOfs, row;
            LorlaRel.RENNORIX.DRAROVEL_Color color;
            int result, limit;
            if (IsGridRaster())
            {
                try
                {
                    if (lineNr >= (FirstBand().hAN8() != null ? FirstBand().hAN8().Length : 0))
                    {
                        return 0;
                    }

                    // For example, start 30 and bytes 300 give first 10 and 100 pixels. With
                    // 64-column rows, pixels drops to 54, the loop colours columns 10..62, and
                    // column 63 is written after it. The return value stays at the requested
                    // bytes.
                    pixels = bytes / 3;
                    row = lineNr;
                    result = bytes;
                    first = start / 3;
                    outOfs = 0;
                    int rowLength = (FirstBand().hAN8()[0] != null ? FirstBand().hAN8()[0].Length : 0);
                    if (first + pixels > rowLength)
                    {
                        pixels = rowLength - first;
                    }

                    for (limit = first + pixels - 2, x = first; x <= limit; x++)
                    {
                        // No-data pixels take colorNoData and set makeTransparent; other values
                        // are coloured through GetColorRamp.
                        if (FirstBand().hAN8()[row][x] == FNoDataValue)
                        {
                            color = colorNoData;
                            buffer[offset + outOfs] = color.B;
                            buffer[offset + outOfs + 1] = color.G;
                            buffer[offset + outOfs + 2] = color.R;
                            makeTransparent = true;
                        }
                        else
                        {
                            color = GetColorRamp(FirstBand().hAN8()[row][x]);
                            buffer[offset + outOfs] = color.B;
                            buffer[offset + outOfs + 1] = color.G;
                            buffer[offset + outOfs + 2] = color.R;
                        }

                        outOfs += 3;
                    }

                    if (FirstBand().hAN8()[row][first + pixels - 1] == FNoDataValue)
                    {
                        makeTransparent = true;
                        color = colorNoData;
                    }
                    else
                    {
                        color = GetColorRamp(FirstBand().hAN8()[row][first + pixels - 1]);
                    }

                    // The shadow values current after the row's last pixel are saved in gridCol
                    // for that row.
                    gridCol[row][0] = (float)prevShadowValue;
                    gridCol[row][1] = (float)prevShadowDelta;
                    buffer[offset + outOfs] = color.B;
                    buffer[offset + outOfs + 1] = color.G;
                    buffer[offset + outOfs + 2] = color.R;
                }
                catch (Exception)
                {
                    throw new LorlaRel.RENNORIX.EGIS_Exception(LorlaRel.RENNORIX.__Global._rsrc(LorlaRel.RENNORIX.__Global.GIS_RS_ERR_FILEREAD), LorlaRel.RENNORIX.__Global.GetSafeSQLPath(Path), 0);
                }
            }
            else
            {
                try
                {
                    x = 0;
                    outIdx = 0;
                    if (lineNr >= BlockHeight())
                    {
                        return 0;
                    }

                    // 24-bit lines interleave the third, second and first bands in that byte
                    // order, written from index 0 of buffer; pixels are clamped to the block
                    // width.
                    if (realBitCount == 24)
                    {
                        pixels = bytes / 3;
                        first = start / 3;
                        srcIdx = lineNr * BlockWidth() + first;
                        if (first + pixels > BlockWidth())
                        {
                            pixels = BlockWidth() - first;
                        }

                        while (x < pixels)
                        {
                            buffer[outIdx] = ThirdBand().gANo()[x + srcIdx];
                            buffer[outIdx + 1] = SecondBand().gANo()[x + srcIdx];
                            buffer[outIdx + 2] = FirstBand().gANo()[x + srcIdx];
                            x++;
                            outIdx += 3;
                        }
                    }
                    else
                    {
                        // 8-bit lines copy bytes bytes straight from the line's start plus start,
                        // written from index 0 of buffer.
                        byte[] source = FirstBand().gANo();
                        limit = lineNr * BlockWidth() + start;
                        System.Buffer.BlockCopy(source, limit, buffer, 0, bytes);
                    }

                    result = bytes;
                }
                catch (Exception)
                {
                    throw new LorlaRel.RENNORIX.EGIS_Exception(LorlaRel.RENNORIX.__Global._rsrc(LorlaRel.RENNORIX.__Global.GIS_RS_ERR_FILEREAD), LorlaRel.RENNORIX.__Global.GetSafeSQLPath(Path), 0);
                }
            }

            return result;
        }

        /// <summary>
        /// Scans every block of the first band for the Z range, skipping no-data. A zoom of 500
        /// over the extent width asks startBlocks for the level nearest 500 screen pixels across
        /// rather than full resolution. The extremes start at ±3.4e38, so the first valid value
        /// replaces them; if every pixel is no-data they keep those starting values.
        /// </summary>
        protected internal override void prepareMinMaxZ(double size = -1)
        {
            FMaxZ = -3.4e+38f;
            FMinZ = 3.4e+38f;
            int i, j;
            double zoom = 500 / (Extent.XMax - Extent.XMin);
            startBlocks(Extent, zoom);
            firstBlock();
            while (!blocksDone())
            {
                prepareBlock();
                int lastI = BlockWidth() - 1;
                for (i = 0; i <= lastI; i++)
                {
                    int lastJ = BlockHeight() - 1;
                    for (j = 0; j <= lastJ; j++)
                    {
                        if (FirstBand().hAN8()[i][j] != NoDataValue)
                        {
                            if (FirstBand().hAN8()[i][j] < FMinZ)
                            {
                                FMinZ = FirstBand().hAN8()[i][j];
                            }

                            if (FirstBand().hAN8()[i][j] > FMaxZ)
                            {
                                FMaxZ = FirstBand().hAN8()[i][j];
                            }
                        }
                    }
                }

                nextBlock();
            }
        }

        /// <summary>
        /// For grids, copies bytes float values from row lineNr of the first band, starting at
        /// column start; lineNr below 0 or above FBitHeight returns 0. Other rasters defer to the
        /// base class.
        /// </summary>
        protected internal override int getNativeLine(float[] buffer, int lineNr, int start, int bytes)
        {
            int i, result;
            if (IsGridRaster())
            {
                result = 0;
                try
                {
                    if ((lineNr < 0) || (lineNr > FBitHeight))
                    {
                        return result;
                    }

                    result = bytes;
                    for (i = 0; i <= bytes - 1; i++)
                    {
                        buffer[i] = FirstBand().hAN8()[lineNr][i + start];
                    }
                }
                catch (Exception)
                {
                    throw new LorlaRel.RENNORIX.EGIS_Exception(LorlaRel.RENNORIX.__Global._rsrc(LorlaRel.RENNORIX.__Global.GIS_RS_ERR_FILEREAD), LorlaRel.RENNORIX.__Global.GetSafeSQLPath(Path), 0);
                }
            }
            else
            {
                result = base.getNativeLine(buffer, lineNr, start, bytes);
            }

            return result;
        }

        /// <summary>
        /// Reads the first band's grid at row pt.Y, column pt.X and always returns true.
        /// </summary>
        protected internal override bool getNativeValue(System.Drawing.Point pt, double[] values)
        {
            bool result = true;
            values[0] = FirstBand().hAN8()[pt.Y][pt.X];
            return result;
        }

        /// <summary>
        /// Marks the layer persistent and creates the band list and a block cache bound to this
        /// layer; caching is on by default.
        /// </summary>
        public SdeRasterLayer()
        {
            FSubType = FSubType | LorlaRel.RENNORIX.DRAROVEL_LayerSubType.Persistent;
            bandList = new LorlaRel.RTL.TObjectList<object>();
            useBlockCache = true;
            blockCache = new lLW(this);
            blockPos = LorlaRel.RTL.__Global.Point(0, 0);
        }

        /// <summary>
        /// Renders the visible part of the layer block by block. The viewer zoom is scaled by the
        /// ratio of projected to native width, so startBlocks gets screen pixels per native unit.
        /// For each block, FExtent and FProjectedExtent are narrowed to that block while
        /// getBitmapDataEx draws it, then restored. Cell sizes and extents are restored at the end,
        /// also after an HourglassShake break. An empty overlap returns true without drawing.
        /// </summary>
        protected internal override bool getBitmapData(LorlaRel.RENNORIX.DRAROVEL_Extent extent, int[] bitmap, int width, int height)
        {
            LorlaRel.RENNORIX.DRAROVEL_Extent visible, blockExtent;
            double zoom, prevY, currY;
            int savedBaseWidth, savedBaseHeight, savedCellWidth, savedCellHeight;
            LorlaRel.RENNORIX.DRAROVEL_Extent savedExtent, savedProjectedExtent, bandExtent;
            bool result = true;
            zoom = Viewer.Ref.Zoom * (baseProjectedExtent.XMax - baseProjectedExtent.XMin) / (FExtent.XMax - FExtent.XMin);
            visible = extent;
            savedBaseWidth = baseCellWidth;
            savedBaseHeight = baseCellHeight;
            savedCellWidth = FCellWidth;
            savedCellHeight = FCellHeight;
            savedExtent = FExtent;
            savedProjectedExtent = FProjectedExtent;
            visible = LorlaRel.RENNORIX.__Global.GisCommonExtent(visible, FExtent);
            if ((visible.XMax <= visible.XMin) || (visible.YMax <= visible.YMin))
            {
                return result;
            }

            startBlocks(visible, zoom);
            firstBlock();
            prevY = 0;
            if (IsGridImage)
            {
                // prepareBlock runs first so gridCol exists before resetShadowCache clears it;
                // prevY tracks the current block row.
                prepareBlock();
                resetShadowCache();
                bandExtent = FirstBand().GANC();
                prevY = bandExtent.YMin;
            }

            while (!blocksDone())
            {
                if (HourglassShake())
                {
                    break;
                }

                prepareBlock();
                blockExtent = FirstBand().GANC();
                FExtent = blockExtent;
                FProjectedExtent = blockExtent;
                result = getBitmapDataEx(extent, bitmap, width, height);
                FExtent = savedExtent;
                FProjectedExtent = savedProjectedExtent;
                nextBlock();
                if (IsGridImage)
                {
                    bandExtent = FirstBand().GANC();
                    currY = bandExtent.YMin;
                    // The shadow cache carries across blocks in one row and is cleared when the
                    // next block's bottom edge differs, which marks a new block row.
                    if (prevY != currY)
                    {
                        resetShadowCache();
                    }

                    prevY = currY;
                }
            }

            baseCellWidth = savedBaseWidth;
            baseCellHeight = savedBaseHeight;
            FCellWidth = savedCellWidth;
            FCellHeight = savedCellHeight;
            FExtent = savedExtent;
            FProjectedExtent = savedProjectedExtent;
            return result;
        }

        /// <summary>
        /// Fills grid from every block that covers extent; zoom is grid columns per map unit.
        /// result becomes true once any block reports data. FExtent ends as the layer Extent, and
        /// FProjectedExtent as it was.
        /// </summary>
        protected internal override bool getGridData(LorlaRel.RENNORIX.DRAROVEL_Extent extent, float[][] grid)
        {
            LorlaRel.RENNORIX.DRAROVEL_Extent layerExtent;
            bool done;
            double zoom;
            LorlaRel.RENNORIX.DRAROVEL_Extent requested, savedExtent, savedProjectedExtent;
            bool result = false;
            layerExtent = Extent;
            savedExtent = FExtent;
            savedProjectedExtent = FProjectedExtent;
            requested = extent;
            zoom = (grid[0] != null ? grid[0].Length : 0) / (requested.XMax - requested.XMin);
            startBlocks(requested, zoom);
            firstBlock();
            while (!blocksDone())
            {
                prepareBlock();
                FExtent = FirstBand().GANC();
                done = getGridDataEx(requested, grid);
                // Equivalent to result || done.
                result = !result ? done : true;
                FExtent = savedExtent;
                FProjectedExtent = savedProjectedExtent;
                nextBlock();
            }

            FExtent = layerExtent;
            return result;
        }

        public override bool DrawEx(LorlaRel.RENNORIX.DRAROVEL_Extent extent)
        {
            bool result = DrawEx2(extent);
            return result;
        }

        /// <summary>
        /// Returns true whatever getGridData reports.
        /// </summary>
        public override bool GetGrid(LorlaRel.RENNORIX.DRAROVEL_Extent extent, float[][] grid)
        {
            bool result = true;
            getGridData(extent, grid);
            return result;
        }

        /// <summary>
        /// Draws into bitmap block by block, like getBitmapData but through getBitmapInternal2.
        /// When both coordinate systems have positive and different EPSG codes, the request is
        /// first converted into the layer's system. Returns false for a null bitmap, otherwise true
        /// once any block draws.
        /// </summary>
        public override bool GetBitmap(LorlaRel.RENNORIX.DRAROVEL_Extent extent, int[] bitmap, int width, int height)
        {
            bool done;
            double zoom;
            LorlaRel.RENNORIX.DRAROVEL_Extent common, viewExtent, savedProjectedExtent;
            bool result = false;
            savedProjectedExtent = ProjectedExtent;
            // Blocks are drawn against their own extents; the saved projected extent is put back
            // after each block and after the loop.
            FProjectedExtent = Extent;
            if (bitmap == null)
            {
                return result;
            }

            if (((CS.EPSG > 0) && (Viewer.Ref.CS.EPSG > 0)) && (CS.EPSG != Viewer.Ref.CS.EPSG))
            {
                viewExtent = LorlaRel.RENNORIX.__Global.GisCommonExtent(CS.ExtentFromCS(Viewer.Ref.CS, extent), Extent);
            }
            else
            {
                viewExtent = extent;
            }

            common = LorlaRel.RENNORIX.__Global.GisCommonExtent(viewExtent, Extent);
            // Zoom here is screen pixels per map unit; startBlocks converts it to raster pixels.
            zoom = width / (common.XMax - common.XMin);
            startBlocks(common, zoom);
            firstBlock();
            while (!blocksDone())
            {
                prepareBlock();
                FProjectedExtent = FirstBand().GANC();
                done = getBitmapInternal2(viewExtent, bitmap, width, height);
                result = !result ? done : true;
                FProjectedExtent = savedProjectedExtent;
                nextBlock();
            }

            FProjectedExtent = savedProjectedExtent;
            return result;
        }

        public int GetObjectId()
        {
            return objectId;
        }

        public void SetObjectId(int value)
        {
            objectId = value;
        }

        public string BandsTable()
        {
            string result = getBandsTableSql();
            return result;
        }

        public string BlocksTable()
        {
            string result = getBlocksTableSql();
            return result;
        }

        public string AuxTable()
        {
            string result = getAuxTableSql();
            return result;
        }

        public bool IsGridRaster()
        {
            return gridRaster;
        }

        public int ImageWidth()
        {
            return imageWidth;
        }

        public int ImageHeight()
        {
            return imageHeight;
        }

        public int BandCount()
        {
            return bandCount;
        }

        public int LevelCount()
        {
            return levelCount;
        }

        public int BlockWidth()
        {
            return blockWidth;
        }

        public int BlockHeight()
        {
            return blockHeight;
        }

        public double PixelSizeX()
        {
            return pixelSizeX;
        }

        public double PixelSizeY()
        {
            return pixelSizeY;
        }

        public int BytesPerPixel()
        {
            return bytesPerPixel;
        }

        public LorlaRel.RENNORIX.DRAROVEL_CompressionType BlockCompression()
        {
            return blockCompression;
        }

        /// <summary>
        /// Set by readBands; null before then. SecondBand and ThirdBand stay null when there are
        /// fewer bands.
        /// </summary>
        public WLO FirstBand()
        {
            return firstBand;
        }

        public WLO SecondBand()
        {
            return secondBand;
        }

        public WLO ThirdBand()
        {
            return thirdBand;
        }

        /// <summary>
        /// 0-based band access; nextBlock and startBlocks use it.
        /// </summary>
        [System.Runtime.CompilerServices.IndexerName("Band")]
        public WLO this[int index]
        {
            get
            {
                return getBandAt(index);
            }
        }

        public override LorlaRel.RENNORIX.DRAROVEL_Layer.MetaClass GetMetaClass()
        {
            return MetaClass.Instance;
        }

        /// <summary>
        /// Splits the band's flag and type words. Levels are the high word of flags. The low two
        /// bits go to lowBits, and bits 0x1000, 0x2000 and 0x8000 of the low word give the mask,
        /// colormap and statistics flags. Compression is bits 10..15 of the low word of types,
        /// pixel type is its high word, and the header size is always 4. For example, types
        /// 0x01000400 give compression 1 (LZ77) and pixel type 256 (32-bit, 4 bytes).
        /// </summary>
        internal static void decodeBandFlags(int flags, int types, ref int levels, ref int lowBits, ref int hasColormap, ref int hasStatistics, ref int hasMask, ref int compressionCode, ref int pixelType, ref int headerSize)
        {
            levels = LorlaRel.RTL.__Global.HiWord((uint)flags);
            lowBits = ((ushort)flags & 3);
            hasColormap = (((ushort)flags & 0x2000) == 0x2000) ? 1 : 0;
            hasStatistics = (((ushort)flags & 0x8000) == 0x8000) ? 1 : 0;
            hasMask = (((ushort)flags & 0x1000) == 0x1000) ? 1 : 0;
            compressionCode = ((ushort)types >> 10);
            pixelType = LorlaRel.RTL.__Global.HiWord((uint)types);
            headerSize = 4;
        }

        /// <summary>
        /// Clears the shadow state used by grid rendering. The running values get FNoDataValue and
        /// each of the first baseCellHeight gridCol rows gets NoDataValue, so gridCol must already
        /// hold at least that many rows.
        /// </summary>
        internal void resetShadowCache()
        {
            prevShadowValue = FNoDataValue;
            prevShadowDelta = FNoDataValue;
            int i;
            int last = baseCellHeight - 1;
            for (i = 0; i <= last; i++)
            {
                gridCol[i][0] = NoDataValue;
                gridCol[i][1] = NoDataValue;
            }
        }

        /// <summary>
        /// Class factory.
        /// </summary>
        public class MetaClass : LorlaRel.RENNORIX.DRAROVEL_LayerSqlSdeRaster.MetaClass
        {
            /// <summary>
            ///  MetaClass internal initialization.
            /// </summary>
            static MetaClass()
            {
                // The single shared factory instance, created once by the static constructor.
                Instance = new MetaClass();
            }

            protected internal MetaClass()
            {
            }

            public static readonly MetaClass Instance;

            /// <summary>
            /// Reports SdeRasterLayer as the type this factory builds.
            /// </summary>
            public override System.Type ActualType()
            {
                return typeof(Internal.SdeRasterLayer);
            }

            /// <summary>
            /// Create new instance of actual class.
            /// </summary>
            /// <returns>
            /// Instance of actual class.
            /// </returns>
            public override object @new()
            {
                SdeRasterLayer retValue = new SdeRasterLayer();
                return retValue;
            }
        }
    }
}
