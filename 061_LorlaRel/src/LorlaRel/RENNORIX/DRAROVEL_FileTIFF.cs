/*
 * Writes georeferenced TIFF files. The constructor writes fixed header material (resolution
 * rationals, per-sample sizes, no-data text, software name) and records where pixel data begins.
 * Write and WriteGrid convert each caller block into FPixelBuffer and pass it row by row to
 * writeLine. Uncompressed rows go to computed positions, so blocks may arrive in any order. LZW
 * rows are encoded into tiles whose offsets and byte counts build up in lzwr. doDestroy then
 * writes the directory, color map, tile tables and geo keys taken from cs at the end of the file,
 * and patches the directory offset into the header.
 */
using System;

namespace LorlaRel.RENNORIX {

  /// <summary>
  ///   Class implementing TIFF file write functionality.
  /// </summary>
  public partial class DRAROVEL_FileTIFF : DRAROVEL_FilePixel {

    /// <summary>
    /// Compression chosen through the constructor's subformat. LZW switches writeLine to the tile
    /// encoder; any value other than None makes doDestroy write Compression 5 and read the tile
    /// bookkeeping in lzwr.
    /// </summary>
    internal DRAROVEL_CompressionType FCompression ;
    /// <summary>
    /// When set, 8-bit output uses Photometric 1 with no color map, and paletteIndex returns the
    /// blue byte of each pixel unchanged as the index.
    /// </summary>
    internal bool FGrayScale;
    /// <summary>
    /// Set only by the writing constructor. doDestroy emits the directory only when it is true, so
    /// an instance made by the parameterless constructor writes nothing on destroy.
    /// </summary>
    internal bool FWriting ;
    /// <summary>
    /// Stream position right after the header material. Uncompressed rows are addressed from it,
    /// and it is the strip offset in the single-strip layout.
    /// </summary>
    internal uint FDataOffset;
    /// <summary>
    /// Offsets of the X and Y resolution rationals the constructor writes; doDestroy uses them as
    /// the values of tags 282 and 283.
    /// </summary>
    internal uint FXResOffset;
    internal uint FYResOffset;
    /// <summary>
    /// Offset of the eight-byte software name, used as the value of tag 305.
    /// </summary>
    internal uint FSoftwareOffset;
    /// <summary>
    /// Position where writeDirectory starts the directory. doDestroy writes it into bytes 4 to 7,
    /// where the TIFF header keeps the first directory offset.
    /// </summary>
    internal uint FIfdOffset;
    /// <summary>
    /// Where the per-sample bit sizes for RGB and ARGB are written; tag 258 points here when it has
    /// more than one value.
    /// </summary>
    internal uint FBitsPerSampleOffset;
    /// <summary>
    /// Offset of the no-data text written for Custom float grids, used as the value of tag 42113.
    /// </summary>
    internal uint FNoDataOffset;
    /// <summary>
    /// Extent given to the constructor; doDestroy derives the tiepoint and the cell size from it.
    /// </summary>
    internal DRAROVEL_Extent FExtent ;
    /// <summary>
    /// Color table filled by paletteIndex for palette formats. writeColorMap reads 256, 16 or 2
    /// entries from it.
    /// </summary>
    internal DRAROVEL_Color[] FPalette;
    /// <summary>
    /// Number of palette entries in use; paletteIndex appends new colors at this index, and the
    /// count carries over from block to block.
    /// </summary>
    internal int FPaletteCount;
    /// <summary>
    /// Set once the palette array has its final size. doDestroy appends the ColorMap tag only when
    /// this is set and FGrayScale is not.
    /// </summary>
    internal bool FPaletteReady;
    internal bool FTiled;
    internal byte[] FTileBuffer;
    /// <summary>
    /// Staging buffer for one caller block. It is sized from the first block and reused for every
    /// later one, with rows byteTileWidth bytes apart.
    /// </summary>
    internal byte[] FPixelBuffer ;
    /// <summary>
    /// Opened by the writing constructor and released in doDestroy.
    /// </summary>
    protected internal DRAROVEL_FileStream fileStream;
    /// <summary>
    /// Bytes in one full image row; for example, 1000 RGB pixels give 3000. Only the uncompressed
    /// layout uses it, for row positions and the strip byte count.
    /// </summary>
    protected internal int byteLineWidth;
    /// <summary>
    /// Row stride of FPixelBuffer, fixed from the first block's width and never recomputed, so
    /// later blocks must not be wider.
    /// </summary>
    protected internal int byteTileWidth;
    /// <summary>
    /// Bytes actually written per row of the current block after clipping, recomputed on every
    /// Write or WriteGrid.
    /// </summary>
    protected internal int byteRTileWidth;
    /// <summary>
    /// Encoder state and tile bookkeeping, created on the first block only when compression is LZW,
    /// and null otherwise.
    /// </summary>
    protected internal DRAROVEL_FileTIFFLZWCompRecord lzwr ;
    protected internal DRAROVEL_CSCoordinateSystem cs;

    /// <summary>
    /// Runs the LZW encoder over _count bytes of _data from _pos and returns how many encoded bytes
    /// it placed at the start of lzwr.outBuff. Mode 0 starts a fresh tile: it allocates outBuff
    /// once at 15 bytes per input byte, resets the bit accumulator and sets the first code width to
    /// 9 bits. Mode 2 ends the tile without new input. Any other mode feeds more input into the
    /// running tile. The count restarts at 0 on every call, so the caller must write outBuff before
    /// calling again.
    /// </summary>
    internal int lzwEncode( byte[] _data, int _pos, int _count, int _mode ) {
      // state.res counts the bytes lzwFlush copies into outBuff during this call.
      var state = new LzwState();
      int size;
      state.owner = this;
      state.res = 0;
      switch( _mode ) {
        case 0:
          {
            lzwr.inData = _data;
            // outBuff is sized from the first tile's row length and is not grown afterward.
            if( lzwr.outBuff is null ) {
              size = 15 * _count;
              Array.Resize( ref lzwr.outBuff, size );
            }
            lzwr.currAccum = 0;
            lzwr.currBits = 0;
            lzwr.countDown = _count;
            lzwr.freeEnt = 0;
            lzwr.inPos = _pos;
            lzwr.initBits = 9;
            JVSZ( ref state, 0 );
            break;
          }
        case 2:
          {
            JVSZ( ref state, _mode );
            break;
          }
        default:
          {
            lzwr.countDown = _count;
            lzwr.inData = _data;
            lzwr.inPos = _pos;
            JVSZ( ref state, 1 );
            break;
          }
      }
      return state.res;
    }

    /// <summary>
    /// Writes one row taken _bytes-wide from _buffer at _idx and returns the bytes written, or 0
    /// when the row finished a tile. Uncompressed rows go straight to their place in the image. LZW
    /// rows are appended to the current tile, whose index comes from the order of writes, not from
    /// _start or _linenr. Blocks must therefore be written left to right and top to bottom, the
    /// order TIFF expects for tile offsets. Any failure is rethrown as EGIS_Exception carrying the
    /// path.
    /// </summary>
    protected internal override int writeLine( byte[] _buffer, int _idx, int _linenr, int _start,
                                                      int _bytes ) {
        var mainThis = this;
        var line = new LineState();
        byte[] buff;
        int res, j, st;

        long pos;
        line._idx = _idx;
        line.owner = this;
        line._buffer = _buffer;
        line._bytes = _bytes;
        // st is the byte offset of column _start within an image row; sub-byte formats round up,
        // so Bit4 column 5 gives 3 and Bit1 column 9 gives 2.
        st = 0;
        try {
        switch (FPixelFormat) {
            case DRAROVEL_PixelFormat.RGB:
                st = 3 * _start;
                // The horizontal predictor rewrites _buffer in place before encoding, so the
                // buffer no longer holds the original samples afterward.
                if (FCompression == DRAROVEL_CompressionType.LZW)
                    applyPredictorRGB(ref line);
                break;
            case DRAROVEL_PixelFormat.ARGB:
                st = 4 * _start;
                if (FCompression == DRAROVEL_CompressionType.LZW)
                    applyPredictorARGB(ref line);
                break;
            case DRAROVEL_PixelFormat.Custom:
                st = 4 * _start;
                break;
            case DRAROVEL_PixelFormat.Bit8: st = _start; break;
            case DRAROVEL_PixelFormat.Bit4:
                st = (_start + 1) / 2;
                break;
            case DRAROVEL_PixelFormat.Bit1:
                st = (_start + 7) / 8;
                break;
        }

        // Row j of the current tile; 0 marks a tile's first row, which assumes each block starts
        // at a multiple of tileLength.
        if (FCompression == DRAROVEL_CompressionType.LZW) {
            j = _linenr % lzwr.tileLength;
            if (j == 0) {
                res = lzwEncode(_buffer, _idx, byteRTileWidth, 0);
                // A tile starts at the current stream position, which follows all earlier tiles
                // because encoded bytes are written as soon as they are produced.
                lzwr.tileOffsets[lzwr.currTile] = (uint)fileStream.Position;
                lzwr.tileBytes[lzwr.currTile] = (uint)res;
            } else {
                res = lzwEncode(_buffer, _idx, byteRTileWidth, 1);
                // Later rows add their output to the running byte count of the same tile.
                lzwr.tileBytes[lzwr.currTile] = (uint)res + lzwr.tileBytes[lzwr.currTile];
            }

            buff = lzwr.outBuff;

            // On a block's last row the pending output is written first, because the end step
            // below refills outBuff from index 0. The end step's bytes are then written and
            // counted, and the tile index advances only when that step produced bytes.
            if (lzwr.finishTile) {
                if (res > 0)
                    fileStream.Write(lzwr.outBuff, res);
                res = lzwEncode(null, 0, 0, 2);
                if (res > 0) {
                    fileStream.Write(lzwr.outBuff, res);
                    lzwr.tileBytes[lzwr.currTile] = (uint)res + lzwr.tileBytes[lzwr.currTile];
                    res = 0;
                    ++lzwr.currTile;
                }
            }

            // Compressed output is appended, so the position stays where the writes left it.
            pos = fileStream.Position;
        } else {
            // res is the clipped row length, so columns past the image edge are not written.
            res = byteRTileWidth;
            // Uncompressed rows are placed by arithmetic. For example, RGB width 1000 gives
            // byteLineWidth 3000, so row 10 starting at column 256 lands at FDataOffset + 768 +
            // 30000.
            pos = FDataOffset + st + (long)_linenr * byteLineWidth;
            buff = _buffer;
        }

            fileStream.Position = pos;
            // After a finished tile res is 0, so the last row of an LZW block writes nothing here
            // and returns 0.
            if (res > 0) {
                if (FCompression == DRAROVEL_CompressionType.LZW) {
                    fileStream.Write(buff, res);
                    return res;
                } else {
                    fileStream.Write(_buffer, _idx, res);
                    return res;
                }
            }

            return 0;

        } catch (Exception) {
            throw new EGIS_Exception(__Global._rsrc(__Global.GIS_RS_ERR_FILEREAD), mainThis.Path, 0);
        }
    }


    /// <summary>
    /// Adds fourteen subformats to the inherited list. The same seven layouts are registered twice,
    /// once uncompressed and once with LZW: RGB, ARGB, Custom with the GRID subformat, Bit8 twice
    /// with different boolean arguments, Bit4 and Bit1.
    /// </summary>
    protected internal override void prepareCapabilities( )
    {
        var mainThis = this;

        base.prepareCapabilities();

        Capabilities.Add( new DRAROVEL_LayerPixelSubFormat(
                          DRAROVEL_PixelFormat.RGB,
                          false,
                          DRAROVEL_PixelSubFormat.None,
                          DRAROVEL_CompressionType.None, 0
                        ));

        Capabilities.Add( new DRAROVEL_LayerPixelSubFormat(
                          DRAROVEL_PixelFormat.ARGB,
                          false,
                          DRAROVEL_PixelSubFormat.None,
                          DRAROVEL_CompressionType.None, 0
                        ));

        Capabilities.Add( new DRAROVEL_LayerPixelSubFormat(
                          DRAROVEL_PixelFormat.Custom,
                          false,
                          DRAROVEL_PixelSubFormat.GRID,
                          DRAROVEL_CompressionType.None, 0
                        ));

        Capabilities.Add( new DRAROVEL_LayerPixelSubFormat(
                          DRAROVEL_PixelFormat.Bit8,
                          false,
                          DRAROVEL_PixelSubFormat.None,
                          DRAROVEL_CompressionType.None, 0
                        ));

        Capabilities.Add( new DRAROVEL_LayerPixelSubFormat(
                          DRAROVEL_PixelFormat.Bit8,
                          true,
                          DRAROVEL_PixelSubFormat.None,
                          DRAROVEL_CompressionType.None, 0
                        ));

        Capabilities.Add( new DRAROVEL_LayerPixelSubFormat(
                          DRAROVEL_PixelFormat.Bit4,
                          false,
                          DRAROVEL_PixelSubFormat.None,
                          DRAROVEL_CompressionType.None, 0
                        ));

        Capabilities.Add( new DRAROVEL_LayerPixelSubFormat(
                          DRAROVEL_PixelFormat.Bit1,
                          false,
                          DRAROVEL_PixelSubFormat.None,
                          DRAROVEL_CompressionType.None, 0
                        ));

        Capabilities.Add( new DRAROVEL_LayerPixelSubFormat(
                          DRAROVEL_PixelFormat.RGB,
                          false,
                          DRAROVEL_PixelSubFormat.None,
                          DRAROVEL_CompressionType.LZW, 0
                        ));

        Capabilities.Add( new DRAROVEL_LayerPixelSubFormat(
                          DRAROVEL_PixelFormat.ARGB,
                          false,
                          DRAROVEL_PixelSubFormat.None,
                          DRAROVEL_CompressionType.LZW, 0
                        ));

        Capabilities.Add( new DRAROVEL_LayerPixelSubFormat(
                          DRAROVEL_PixelFormat.Custom,
                          false,
                          DRAROVEL_PixelSubFormat.GRID,
                          DRAROVEL_CompressionType.LZW, 0
                        ));

        Capabilities.Add( new DRAROVEL_LayerPixelSubFormat(
                          DRAROVEL_PixelFormat.Bit8,
                          false,
                          DRAROVEL_PixelSubFormat.None,
                          DRAROVEL_CompressionType.LZW, 0
                        ));

        Capabilities.Add( new DRAROVEL_LayerPixelSubFormat(
                          DRAROVEL_PixelFormat.Bit8,
                          true,
                          DRAROVEL_PixelSubFormat.None,
                          DRAROVEL_CompressionType.LZW, 0
                        ));

        Capabilities.Add( new DRAROVEL_LayerPixelSubFormat(
                          DRAROVEL_PixelFormat.Bit4,
                          false,
                          DRAROVEL_PixelSubFormat.None,
                          DRAROVEL_CompressionType.LZW, 0
                        ));

        Capabilities.Add( new DRAROVEL_LayerPixelSubFormat(
                          DRAROVEL_PixelFormat.Bit1,
                          false,
                          DRAROVEL_PixelSubFormat.None,
                          DRAROVEL_CompressionType.LZW, 0
                        ));
    }


    /// <summary>
    /// When writing, builds the image directory after the pixel data and links it from the header.
    /// The finally block then releases the tag template, stream, buffers and LZW state, and calls
    /// the base, whether or not writing succeeded. Extra data (color map, tile tables, geo keys,
    /// parameters, tiepoint, pixel scale) goes to the current end of the stream. Each tag's Value
    /// is set to the position just before its data, so these steps must keep their write order.
    /// Tags are gathered as template indices in tagsarr, sorted by tag number and written last.
    /// </summary>
    protected internal override void doDestroy() {
      var mainThis = this;
      var state = new TagState();
      int i, tag, out_of_scope;
      double param, ce_w, ce_h;
      int ret;
      bool tst;
      state.owner = this;
      // Fixed room for 27 directory entries and 23 double parameters; added tags must stay within
      // 27.
      state.tagsarr = new int[27];
      state.d_params = new double[23];
      try {
        // tst stays true for RGB, ARGB and Custom, where tag 317 (Predictor) is appended under
        // compression; palette and bilevel formats clear it.
        tst = true;
        state.tiff_ta = null;
        if( FWriting )
        {
          state.tiff_ta = new global::Internal.TiffTagTemplate() ;
          state.tagsarrIdx = 0;
          // The first twelve template entries are always emitted. Entries set below without being
          // appended to tagsarr reach the file only if their index is among those twelve.
          for( i = 0 ; i <= 11 ; i++ )
            state.tagsarr[i] = i;
          state.tagsarrIdx = 12;
          tag = findTag( ref state, 256 );
          state.tiff_ta.Tags[tag].Value = (uint)mainThis.Width ;
          tag = findTag( ref state, 257 );
          state.tiff_ta.Tags[tag].Value = (uint)mainThis.Height ;
          // Per-format sample layout: tag 258 BitsPerSample, 262 Photometric and 277
          // SamplesPerPixel. ARGB also appends 338 ExtraSamples; Custom appends 339 SampleFormat
          // set to 3 (floating point) plus the no-data tag.
          switch( FPixelFormat ) {
            case DRAROVEL_PixelFormat.ARGB:
              tag = findTag( ref state, 258 );
              state.tiff_ta.Tags[tag].Count = 4;
              // With several samples, tag 258 holds the offset of the per-sample sizes the
              // constructor wrote rather than a value.
              state.tiff_ta.Tags[tag].Value = FBitsPerSampleOffset;
              tag = findTag( ref state, 262 );
              state.tiff_ta.Tags[tag].Value = 2;
              tag = findTag( ref state, 277 );
              state.tiff_ta.Tags[tag].Value = 4;
              tag = findTag( ref state, 338 );
              state.tagsarr[state.tagsarrIdx] = tag;
              state.tagsarrIdx++;
              break;
            case DRAROVEL_PixelFormat.RGB:
              tag = findTag( ref state, 258 );
              state.tiff_ta.Tags[tag].Count = 3;
              state.tiff_ta.Tags[tag].Value = FBitsPerSampleOffset;
              tag = findTag( ref state, 262 );
              state.tiff_ta.Tags[tag].Value = 2;
              tag = findTag( ref state, 277 );
              state.tiff_ta.Tags[tag].Value = 3;
              break;
            case DRAROVEL_PixelFormat.Custom:
              tag = findTag( ref state, 258 );
              state.tiff_ta.Tags[tag].Count = 1;
              state.tiff_ta.Tags[tag].Value = 32;
              tag = findTag( ref state, 262 );
              state.tiff_ta.Tags[tag].Value = 1;
              tag = findTag( ref state, 277 );
              state.tiff_ta.Tags[tag].Value = 1;
              tag = findTag( ref state, 317 );
              state.tiff_ta.Tags[tag].Value = 1;
              tag = findTag( ref state, 339 );
              state.tiff_ta.Tags[tag].Value = 3;
              state.tagsarr[state.tagsarrIdx] = tag;
              state.tagsarrIdx++;
              tag = findTag( ref state, 42113 );
              state.tiff_ta.Tags[tag].Value = FNoDataOffset;
              state.tagsarr[state.tagsarrIdx] = tag;
              state.tagsarrIdx++;
              break;
            case DRAROVEL_PixelFormat.Bit8:
              tst = false;
              tag = findTag( ref state, 258 );
              state.tiff_ta.Tags[tag].Count = 1;
              state.tiff_ta.Tags[tag].Value = 8;
              tag = findTag( ref state, 262 );
              // Grayscale 8-bit uses Photometric 1 and no color map; otherwise it uses Photometric
              // 3 with a 256-entry color map.
              if( FGrayScale ) {
                state.tiff_ta.Tags[tag].Value = 1;
              } else {
                state.tiff_ta.Tags[tag].Value = 3;
              }
              tag = findTag( ref state, 277 );
              state.tiff_ta.Tags[tag].Value = 1;
              if( !FGrayScale ) {
                writeColorMap( ref state, 256 );
              }
              break;
            case DRAROVEL_PixelFormat.Bit4:
              tst = false;
              tag = findTag( ref state, 258 );
              state.tiff_ta.Tags[tag].Count = 1;
              state.tiff_ta.Tags[tag].Value = 4;
              tag = findTag( ref state, 262 );
              state.tiff_ta.Tags[tag].Value = 3;
              tag = findTag( ref state, 277 );
              state.tiff_ta.Tags[tag].Value = 1;
              writeColorMap( ref state, 16 );
              break;
            case DRAROVEL_PixelFormat.Bit1:
              // Bit1 uses Photometric 1 but still writes a two-entry color map; its ColorMap tag
              // is appended below only when FPaletteReady is set and FGrayScale is not.
              tst = false;
              tag = findTag( ref state, 258 );
              state.tiff_ta.Tags[tag].Count = 1;
              state.tiff_ta.Tags[tag].Value = 1;
              tag = findTag( ref state, 262 );
              state.tiff_ta.Tags[tag].Value = 1;
              tag = findTag( ref state, 277 );
              state.tiff_ta.Tags[tag].Value = 1;
              writeColorMap( ref state, 2 );
              break;
          }
          // Any compression is recorded as Compression 5, which is LZW.
          if( FCompression != DRAROVEL_CompressionType.None )
          {
            tag = findTag( ref state, 259 );
            state.tiff_ta.Tags[tag].Value = 5;
            if( tst ) {
              state.tagsarr[state.tagsarrIdx] = findTag( ref state, 317 );
              state.tagsarrIdx++;
            }
            // More than one tile gives TileWidth, TileLength, TileOffsets and TileByteCounts, with
            // each array written here as 4-byte values and its tag pointing at it. A single tile
            // is stored as one strip of Height rows, whose offset is FDataOffset (where the first
            // tile began) and whose size is tileBytes[0]. For example, a 1000x600 image in 256x256
            // blocks has 12 tiles.
            if( FTiled && lzwr.numberOfTiles > 1 ) {
              tag = findTag( ref state, 322 );
              state.tagsarr[state.tagsarrIdx] = tag;
              state.tagsarrIdx++;
              state.tiff_ta.Tags[tag].Value = (uint)lzwr.tileWidth;
              tag = findTag( ref state, 323 );
              state.tagsarr[state.tagsarrIdx] = tag;
              state.tagsarrIdx++;
              state.tiff_ta.Tags[tag].Value = (uint)lzwr.tileLength;
              tag = findTag( ref state, 324 );
              state.tagsarr[state.tagsarrIdx] = tag;
              state.tagsarrIdx++;
              state.tiff_ta.Tags[tag].Value = (uint)fileStream.Position;
              state.tiff_ta.Tags[tag].Count = (uint)lzwr.numberOfTiles;
              out_of_scope = ( lzwr.tileOffsets != null ? lzwr.tileOffsets.Length : 0 ) - 1;
              for( i = 0 ; i <= out_of_scope ; i++ )
                fileStream.WriteCardinal( ref lzwr.tileOffsets[i], 4 );
              tag = findTag( ref state, 325 );
              state.tagsarr[state.tagsarrIdx] = tag;
              state.tagsarrIdx++;
              state.tiff_ta.Tags[tag].Value = (uint)fileStream.Position;
              state.tiff_ta.Tags[tag].Count = (uint)lzwr.numberOfTiles;
              out_of_scope = ( lzwr.tileBytes != null ? lzwr.tileBytes.Length : 0 ) - 1;
              for( i = 0 ; i <= out_of_scope ; i++ )
                fileStream.WriteCardinal( ref lzwr.tileBytes[i], 4 );
            } else {
                tag = findTag( ref state, 278 );
              state.tagsarr[state.tagsarrIdx] = tag;
              state.tagsarrIdx++;
              state.tiff_ta.Tags[tag].Value = (uint)mainThis.Height ;
              tag = findTag( ref state, 279 );
              state.tagsarr[state.tagsarrIdx] = tag;
              state.tagsarrIdx++;
              state.tiff_ta.Tags[tag].Value = lzwr.tileBytes[0];
              tag = findTag( ref state, 273 );
              state.tagsarr[state.tagsarrIdx] = tag;
              state.tagsarrIdx++;
              state.tiff_ta.Tags[tag].Value = FDataOffset;
            }
          } else
          {
              tag = findTag( ref state, 278 );
            state.tagsarr[state.tagsarrIdx] = tag;
            state.tagsarrIdx++;
            state.tiff_ta.Tags[tag].Value = (uint)mainThis.Height ;
            tag = findTag( ref state, 279 );
            state.tagsarr[state.tagsarrIdx] = tag;
            state.tagsarrIdx++;
            // Uncompressed data is one strip holding every row; for example, 3000 bytes per row by
            // 600 rows gives 1800000 bytes.
            state.tiff_ta.Tags[tag].Value = (uint)(byteLineWidth * mainThis.Height);
            tag = findTag( ref state, 273 );
            state.tagsarr[state.tagsarrIdx] = tag;
            state.tagsarrIdx++;
            state.tiff_ta.Tags[tag].Value = FDataOffset;
          }
          // Resolution and software tags point at the data the constructor wrote.
          tag = findTag( ref state, 282 );
          state.tiff_ta.Tags[tag].Value = FXResOffset;
          tag = findTag( ref state, 283 );
          state.tiff_ta.Tags[tag].Value = FYResOffset;
          tag = findTag( ref state, 305 );
          state.tiff_ta.Tags[tag].Value = FSoftwareOffset;
          if( FPaletteReady && !FGrayScale ) {
            state.tagsarr[state.tagsarrIdx] = findTag( ref state, 320 );
            state.tagsarrIdx++;
          }
          // The GeoKey directory holds four shorts per entry: a header plus s_count fixed keys
          // plus one key per non-NaN projection parameter. writeGeoKeys must emit exactly that
          // many. For example, a projected system with WKT and four parameters gives (1+11+4)*4 =
          // 64.
          ret = countProjectionParams( ref state );
          tag = findTag( ref state, 34735 );
          state.tiff_ta.Tags[tag].Count = (uint)( ( 1 + state.s_count + ret ) * 4 );
          state.tiff_ta.Tags[tag].Value = (uint)fileStream.Position;
          state.tagsarr[state.tagsarrIdx] = tag;
          state.tagsarrIdx++;
          // Header entry: version 1, revision 1, minor revision 0, and the number of keys that
          // follow.
          state.geo_key.KeyID = 1;
          state.geo_key.KeyType = 1;
          state.geo_key.Count = 0;
          state.geo_key.Value_Index = (ushort)( state.s_count + ret );
          __Global.WriteFGK( fileStream, ref state.geo_key );
          // With no coordinate system only the header is written, which matches the zero counts
          // from countProjectionParams.
          if( cs != null ) {
            writeGeoKeys( ref state );
            if( state.d_count > 0 ) {
              tag = findTag( ref state, 34736 );
              state.tiff_ta.Tags[tag].Count = (uint)state.d_count;
              state.tiff_ta.Tags[tag].Value = (uint)fileStream.Position;
              state.tagsarr[state.tagsarrIdx] = tag;
              state.tagsarrIdx++;
              writeDoubleParams( ref state );
            }
            if( state.a_count > 0 ) {
              tag = findTag( ref state, 34737 );
              state.tiff_ta.Tags[tag].Count = (uint)state.a_count;
              state.tiff_ta.Tags[tag].Value = (uint)fileStream.Position;
              state.tagsarr[state.tagsarrIdx] = tag;
              state.tagsarrIdx++;
              writeAsciiParams( ref state );
            }
          }
          // ModelTiepoint ties raster point (0,0,0) to model point (XMin, YMax, 0), the upper-left
          // corner of the extent.
          tag = findTag( ref state, 33922 );
          state.tiff_ta.Tags[tag].Value = (uint)fileStream.Position;
          state.tagsarr[state.tagsarrIdx] = tag;
          state.tagsarrIdx++;
          // Cell size per pixel; for example, an extent 2000 wide over 1000 columns gives 2 units.
          ce_w = ( FExtent.XMax - FExtent.XMin ) / mainThis.Width;
          ce_h = ( FExtent.YMax - FExtent.YMin ) / mainThis.Height;
          param = 0d ;
          fileStream.WriteDouble( param, 8 ) ;
          fileStream.WriteDouble( param, 8 ) ;
          fileStream.WriteDouble( param, 8 ) ;
          param = FExtent.XMin ;
          fileStream.WriteDouble( param, 8 ) ;
          param = FExtent.YMax ;
          fileStream.WriteDouble( param, 8 ) ;
          param = 0d;
          fileStream.WriteDouble( param, 8 ) ;
          // ModelPixelScale receives the two cell sizes right after the tiepoint.
          tag = findTag( ref state, 33550 );
          state.tiff_ta.Tags[tag].Value = (uint)fileStream.Position;
          state.tagsarr[state.tagsarrIdx] = tag;
          state.tagsarrIdx++;
          fileStream.WriteDouble( ce_w, 8 ) ;
          fileStream.WriteDouble( ce_h, 8 ) ;
          // Directory entries must be in ascending tag order, so sorting waits until every tag is
          // appended.
          sortTags( ref state );
          writeDirectory( ref state );
          // A 4-byte zero after the entries marks that no further directory follows. The header is
          // then patched at byte 4 with the directory offset.
          ret = 0;
          fileStream.WriteInteger( ret, 4 );
          fileStream.Seek( 4, System.IO.SeekOrigin.Begin );
          fileStream.WriteCardinal( ref FIfdOffset, 4 );
        }
      } finally {
        // Cleanup also runs when writing failed, so the stream is released on both paths.
        object obj = state.tiff_ta;
        LorlaRel.RTL.__Global.FreeObject( ref obj );
        state.tiff_ta = (global::Internal.TiffTagTemplate)obj;
        obj = fileStream;
        LorlaRel.RTL.__Global.FreeObject( ref obj );
        fileStream = (DRAROVEL_FileStream)obj;
        if( FPixelBuffer != null ) {
          FPixelBuffer = null;
        }
        if( FTileBuffer != null ) {
          FTileBuffer = null;
        }
        if( lzwr != null ) {
          lzwr.tileOffsets = null;
          lzwr.tileBytes = null;
          if( lzwr.outBuff != null ) {
            lzwr.outBuff = null;
          }
          obj = lzwr;
          LorlaRel.RTL.__Global.FreeObject( ref obj );
          lzwr = (DRAROVEL_FileTIFFLZWCompRecord)obj;
        }
        if( FPaletteReady ) {
          FPalette = null;
        }
        obj = state.tiff_ta;
        LorlaRel.RTL.__Global.FreeObject( ref obj );
        state.tiff_ta = (global::Internal.TiffTagTemplate)obj;

        base.doDestroy();
      }
    }

    /// <summary>
    ///   Create an instance of the class.
    /// </summary>
    public DRAROVEL_FileTIFF() : base(){}


    /// <summary>
    ///   Create an instance of the class.
    /// </summary>
    /// <param name="_path">
    ///   pathname of new tiff file
    /// </param>
    /// <param name="_ext">
    ///   extent of tiff
    /// </param>
    /// <param name="_width">
    ///   width of tiff
    /// </param>
    /// <param name="_height">
    ///   height of tiff
    /// </param>
    /// <param name="_subformat">
    ///   subformat requested from DRAROVEL_FileTIFF.Capabilities
    /// </param>
    /// <param name="_ppi">
    ///   image PPI (pixel per inch)
    /// </param>
    /// <param name="_cs">
    ///   coordinate system associated with a file (can be left blank
    ///   for no WKT stored inside the file)
    /// </param>
    public DRAROVEL_FileTIFF( string _path,
                                 DRAROVEL_Extent _ext,
                                 int _width,
                                 int _height,
                                 DRAROVEL_LayerPixelSubFormat _subformat,
                                 int _ppi,
                                 DRAROVEL_CSCoordinateSystem _cs
                               ) : base( _path, _ext,
                                         _width, _height, _subformat, _ppi, _cs  )
    {
      // Stores the subformat settings, computes the row width and writes the header material,
      // recording each piece's offset for doDestroy. Unsupported pixel formats throw before the
      // stream is opened.
      FCompression = _subformat.Compression;
      FGrayScale   = _subformat.GrayScale;
      cs           = _cs;
      FWriting     = true;
      FExtent      = _ext;

      // Resolution is stored as the rational nRY / pRI, that is PPI*10 over 10; PPI 300 gives
      // 3000/10. These are shared static fields, set here right before they are written.
      __Global.pRI = 10;
      __Global.nRY = PPI * __Global.pRI;

      // Rows round up to whole bytes: width 5 gives 3 bytes for Bit4, and width 10 gives 2 bytes
      // for Bit1.
      switch( PixelFormat ) {
        case DRAROVEL_PixelFormat.ARGB:
          byteLineWidth = 4 * _width;
          break;
        case DRAROVEL_PixelFormat.RGB:
          byteLineWidth = 3 * _width;
          break;
        case DRAROVEL_PixelFormat.Custom:
          byteLineWidth = 4 * _width;
          break;
        case DRAROVEL_PixelFormat.Bit8:
          byteLineWidth = _width;
          // 8-bit output starts with an empty 256-entry palette that paletteIndex fills.
          if( FPalette == null )
          {
            System.Array.Resize<DRAROVEL_Color>( ref FPalette, 256 );
            FPaletteCount = 0;
          }
          break;
        case DRAROVEL_PixelFormat.Bit4:
          byteLineWidth = (_width + 1) / 2;
          break;
        case DRAROVEL_PixelFormat.Bit1:
          byteLineWidth = (_width + 7) / 8;
          break;
        default :
          throw new EGIS_Exception( __Global._rsrc( __Global.GIS_RS_ERR_BADPIXELFORMAT ), "", 0 );
      }

      writeWorldFile( _ext, ".tfw", _cs );

      // The palette is marked ready only once Write or fill1Bit has sized it.
      FPaletteReady = false;

      try {
        fileStream = new DRAROVEL_FileStream( _path, 65280u );
        // Header bytes come first; doDestroy later overwrites bytes 4 to 7 with the directory
        // offset.
        fileStream.Write( __Global.QRx, __Global.QRx != null ? __Global.QRx.Length : 0 ) ;
        FXResOffset = (uint)fileStream.Position;
        fileStream.WriteInteger(__Global.nRY, 4);
        fileStream.WriteInteger(__Global.pRI, 4);
        FYResOffset = (uint)fileStream.Position;
        fileStream.WriteInteger(__Global.nRY, 4);
        fileStream.WriteInteger(__Global.pRI, 4);
        // Per-sample bit sizes follow for RGB and ARGB only; other formats store their single bit
        // size directly in tag 258.
        FBitsPerSampleOffset = (uint)fileStream.Position ;

        if( FPixelFormat == DRAROVEL_PixelFormat.ARGB ) {
          if( __Global.IRf != null )
            for( int i = 0 ; i < __Global.IRf.Length ; i++ )
              fileStream.WriteWord( ref __Global.IRf[i] , 2);
        }
        else
        if ( FPixelFormat == DRAROVEL_PixelFormat.RGB ) {
          if( __Global.nRC != null )
            for( int i = 0 ; i < __Global.nRC.Length ; i++ )
              fileStream.WriteWord( ref __Global.nRC[i], 2);
        }

        if( PixelFormat == DRAROVEL_PixelFormat.Custom ) {
          FNoDataOffset = (uint)fileStream.Position ;
          // Float grids get the no-data value as its decimal text, -99999.
          fileStream.Write(
                            LorlaRel.RTL.__Global.BytesOf( LorlaRel.RTL.__Global.IntToStr( -99999 ) ),
                            LorlaRel.RTL.__Global.IntToStr( -99999 ) != null ? LorlaRel.RTL.__Global.IntToStr( -99999 ).Length : 0
                          ) ;
        }

        FSoftwareOffset = (uint)fileStream.Position;
        // Exactly eight bytes of the name are written for tag 305.
        fileStream.Write( LorlaRel.RTL.__Global.BytesOf( "LorlaRel" ), 8 ) ;
        // Everything written after this position is pixel data.
        FDataOffset = (uint)fileStream.Position ;
      }
      catch ( Exception ) {
        // Any failure while opening the file or writing the header becomes EGIS_Exception with the
        // file-write message.
        throw new EGIS_Exception( __Global._rsrc( __Global.GIS_RS_ERR_FILEWRITE ), Path, 0 ) ;
      }
    }


    /// <extract>inherited</extract>
    public override void Write( int     _x,
                                       int     _y,
                                       int[]   _pixels,
                                       DRAROVEL_PixelFormat _pformat,
                                       int     _width,
                                       int     _height
                                )
    {
        // Converts one block of packed 32-bit pixels into FPixelBuffer in the file's layout and
        // writes it row by row through writeLine. The first call fixes the buffer size, row stride
        // and palette size, plus the tile grid for LZW, from this block's size; later blocks reuse
        // them. For example, a 1000x600 image written in 256x256 blocks gives tileColumns 4,
        // tileRows 3 and 12 tiles.
        var mainThis = this;
        var state = new PixelState();
        int i, j, t, width, height, w;
        byte[] b_tile ;
        state.owner = this;
        state._height = _height;
        state._width = _width;
        state._pixels = _pixels;
        // FPixelBuffer is allocated only while it is null, so its size comes from the first block.
        switch( FPixelFormat ) {
            case DRAROVEL_PixelFormat.ARGB:
                if( FPixelBuffer == null ) {
                    t = 4 * _width * _height;
                    Array.Resize<byte>( ref FPixelBuffer, t ) ;
                }
                fillARGB( ref state ) ;
                break;
            case DRAROVEL_PixelFormat.RGB:
                if( FPixelBuffer == null )
                    {
                    t = 3 * _width * _height;
                    Array.Resize<byte>( ref FPixelBuffer, t ) ;
                }
                fillRGB( ref state ) ;
                break;
            case DRAROVEL_PixelFormat.Bit8:
                if( FPixelBuffer == null ) {
                    t = _width * _height;
                    Array.Resize<byte>( ref FPixelBuffer, t ) ;
                }
                fill8Bit( ref state ) ;
                break;
            case DRAROVEL_PixelFormat.Bit4:
                if( FPixelBuffer == null ) {
                    t = (_width + 1) / 2 * _height;
                    Array.Resize<byte>( ref FPixelBuffer, t ) ;
                }
                RVSU( ref state ) ;
                break;
            case DRAROVEL_PixelFormat.Bit1:
                if( FPixelBuffer == null ) {
                    t = (_width + 7) / 8 * _height;
                    Array.Resize<byte>( ref FPixelBuffer, t ) ;
                }
                fill1Bit( ref state ) ;
                break;
            default :
                throw new EGIS_Exception( __Global._rsrc( __Global.GIS_RS_ERR_BADPIXELFORMAT ), "", 0 );
        }

        height = _height;
        width = _width;

        // Runs once, because byteTileWidth is 0 only before the first block.
        if ( byteTileWidth == 0 ) {
            switch( FPixelFormat ) {
            case DRAROVEL_PixelFormat.ARGB:
                byteTileWidth = 4 * _width;
                break;
            case DRAROVEL_PixelFormat.RGB:
                byteTileWidth = 3 * _width;
                break;
            case DRAROVEL_PixelFormat.Bit8: byteTileWidth = _width; break;
            case DRAROVEL_PixelFormat.Bit4:
                byteTileWidth = (_width + 1) / 2;
                break;
            case DRAROVEL_PixelFormat.Bit1:
                byteTileWidth = (_width + 7) / 8;
                break;
            default :
                throw new EGIS_Exception( __Global._rsrc( __Global.GIS_RS_ERR_BADPIXELFORMAT ), "", 0 );
            }

            // Palette arrays are sized here for 8-bit (256 entries) and 4-bit (16 entries); the
            // 1-bit palette is set up in fill1Bit.
            if( FPixelFormat == DRAROVEL_PixelFormat.Bit8 )
            {
            if( !FPaletteReady )
            {
                System.Array.Resize<DRAROVEL_Color>( ref FPalette, 256 );
                FPaletteReady = true;
            }
            } else
                if ( FPixelFormat == DRAROVEL_PixelFormat.Bit4 )
                {
                if( !FPaletteReady )
                {
                    System.Array.Resize<DRAROVEL_Color>( ref FPalette, 16 );
                    FPaletteReady = true;
                }
            }

            if( FCompression == DRAROVEL_CompressionType.LZW ) {
                lzwr = new DRAROVEL_FileTIFFLZWCompRecord( );
                lzwr.currTile = 0 ;
                lzwr.outBuff = null ;
                FTileBuffer = null ;
                FTiled = true ;
                lzwr.tileWidth = _width;
                lzwr.tileLength = _height;
                // Tile counts round up: Height 600 with 256-row blocks gives (600+255)/256 = 3
                // rows of tiles.
                lzwr.tileRows = ( mainThis.Height + _height - 1 ) / _height;
                lzwr.tileColumns = ( mainThis.Width + _width - 1 ) / _width;

                lzwr.numberOfTiles = lzwr.tileRows * lzwr.tileColumns;
                System.Array.Resize<uint>( ref lzwr.tileOffsets, lzwr.numberOfTiles );
                System.Array.Resize<uint>( ref lzwr.tileBytes, lzwr.numberOfTiles );
            }
        };

        // Blocks are clipped to the image only when uncompressed or when a single tile column
        // spans the image. Other tile grids keep edge tiles at full size. Example: image width 1000, _x
        // 768 and block width 256 give 232.
        if( ( FCompression == DRAROVEL_CompressionType.None ) ||
              ( lzwr != null && ( lzwr.tileColumns == 1 ) ) ) {
          if( width + _x > FWidth )
            width = FWidth - _x;

          if( height + _y > FHeight )
            height = FHeight - _y;
        }

        // A 256-pixel RGB block clipped to 232 columns writes 696 bytes per row, while rows stay
        // byteTileWidth = 768 bytes apart in the buffer.
        switch( FPixelFormat ) {
        case DRAROVEL_PixelFormat.ARGB:
            byteRTileWidth = 4 * width;
            break;
        case DRAROVEL_PixelFormat.RGB:
            byteRTileWidth = 3 * width;
            break;
        case DRAROVEL_PixelFormat.Bit8: byteRTileWidth = width; break;
        case DRAROVEL_PixelFormat.Bit4:
            byteRTileWidth = (width + 1) / 2;
            break;
        case DRAROVEL_PixelFormat.Bit1:
              byteRTileWidth = (width + 7) / 8;
              break;
        default :
            throw new EGIS_Exception( __Global._rsrc( __Global.GIS_RS_ERR_BADPIXELFORMAT ), "", 0 );
        }

        // finishTile is cleared so that only the block's last row ends the tile.
        if( lzwr != null )
            lzwr.finishTile = false ;

        b_tile = FPixelBuffer;

        for( i = 0 ; i <= height - 1 ; i++ ) {
            // Row i starts i strides into the buffer; writeLine reads only its first
            // byteRTileWidth bytes.
            j = i * byteTileWidth;
            if ( ( i == height - 1 )
                 && lzwr != null )
                 lzwr.finishTile = true ;
            w = writeLine( b_tile, j,
                           _y + i, _x, byteTileWidth );

        }
    }


    /// <extract>inherited</extract>
    public override void WriteGrid( int       _x,
                                        int       _y,
                                        float[][] _grd )
    {
        // Same flow as Write, for float grids. Each value's four bytes go into FPixelBuffer, the
        // first grid fixes the stride and (for LZW) the tile grid, and each row goes through
        // writeLine. The grid needs at least one row, and every row is read for as many values as
        // row 0 holds.
        var mainThis = this;
        var state = new GridState();
        int i, j, y;
        byte[] b_grid;

        state._grd = _grd;
        state.owner = this;
        state.grdheight = state._grd != null ? state._grd.Length : 0;
        state.grdwidth = state._grd[0] != null ? state._grd[0].Length : 0;

        if( FPixelBuffer is null )
        {
            y = 4 * state.grdwidth * state.grdheight;
            Array.Resize<byte>( ref FPixelBuffer , y ) ;
        }

        // The buffer is filled before clipping, so a clipped block still copies its full width;
        // only the written length shrinks.
        fillGrid( ref state );

        if( byteTileWidth == 0 ) {

            byteTileWidth = 4 * state.grdwidth;

            if( FCompression == DRAROVEL_CompressionType.LZW ) {
                lzwr = new DRAROVEL_FileTIFFLZWCompRecord( );
                lzwr.currTile = 0 ;
                lzwr.outBuff = null ;
                FTileBuffer = null ;
                FTiled = true ;
                lzwr.tileWidth = state.grdwidth;
                lzwr.tileLength = state.grdheight;
                lzwr.tileRows = ( mainThis.Height + state.grdheight - 1 ) / state.grdheight;
                lzwr.tileColumns = ( mainThis.Width + state.grdwidth - 1 ) / state.grdwidth;

                lzwr.numberOfTiles = lzwr.tileRows * lzwr.tileColumns;
                System.Array.Resize<uint>( ref lzwr.tileOffsets, lzwr.numberOfTiles );
                System.Array.Resize<uint>( ref lzwr.tileBytes, lzwr.numberOfTiles );
            }
        };

        if( ( FCompression == DRAROVEL_CompressionType.None ) ||
              ( lzwr != null && ( lzwr.tileColumns == 1 ) ) ) {
          if( state.grdwidth + _x > FWidth )
            state.grdwidth = FWidth - _x;

          if( state.grdheight + _y > FHeight )
            state.grdheight = FHeight - _y;
        }

        // Four bytes per float value.
        byteRTileWidth = 4 * state.grdwidth;

        if( lzwr != null )
            lzwr.finishTile = false;

        b_grid = FPixelBuffer;

        for( i = 0; i <= state.grdheight - 1 ; i++ ) {
            j = i * byteTileWidth;

            if( ( i == state.grdheight - 1 )
                && lzwr != null )
                lzwr.finishTile = true;

            y = writeLine( b_grid, j,
                           _y + i, _x, byteTileWidth );
        }
    }

    /// <extract>inherited</extract>
    public override DRAROVEL_FilePixel.MetaClass GetMetaClass()
    {
        // Returns the shared metadata instance, whose @new overloads create writers without naming
        // this type.
        return DRAROVEL_FileTIFF.MetaClass.Instance;
    }

    #region MetaClass

    /// <summary>
    ///   Class for the meta class.
    /// </summary>
    public new class MetaClass : DRAROVEL_FilePixel.MetaClass
    {
      /// <summary>
      ///   Class metadata (shortcut version for metaClass).
      /// </summary>
      public static readonly new MetaClass Instance ;


      #region Constructors

      /// <summary>
      ///   Creates an instance of a class.
      /// </summary>
      protected internal MetaClass() : base()
      { }

      /// <summary>
      /// Creates the single Instance returned by GetMetaClass.
      /// </summary>
      static MetaClass()
      {
          Instance = new MetaClass() ;
      }
      #endregion
      /// <summary>
      ///   Return the type of the actual (derived) class.
      /// </summary>
      /// <returns>
      ///   Type of the actual class
      /// </returns>
      public override System.Type ActualType()
      {
		  return typeof( DRAROVEL_FileTIFF );
      }

      /// <extract>inherited</extract>
      public override object @new() {
          return new DRAROVEL_FileTIFF();
      }

      /// <extract>inherited</extract>
      public override object @new(string _path,
                                    DRAROVEL_Extent _ext,
                                    int _width,
                                    int _height,
                                    DRAROVEL_LayerPixelSubFormat _subformat,
                                    int _ppi,
                                    DRAROVEL_CSCoordinateSystem _cs) {
          // Factory form of the writing constructor.
          return new DRAROVEL_FileTIFF( _path, _ext,
                                    _width, _height, _subformat, _ppi, _cs );
      }

    }
    #endregion
    /// <summary>
    /// Per-call encoder context: the owning writer, and the count of bytes placed in outBuff so
    /// far, which lzwFlush advances.
    /// </summary>
    internal struct LzwState
    {
      public DRAROVEL_FileTIFF owner;
      public int res;
    }


    /// <summary>
    /// Working data for doDestroy: the tag template; the template indices to emit (tagsarr,
    /// tagsarrIdx of them); the projection doubles and their count; the WKT text and its length;
    /// the number of fixed geo keys; and one scratch key reused for every key written.
    /// </summary>
    internal struct TagState
    {
      public global::Internal.TiffTagTemplate tiff_ta;
      public ushort tagsarrIdx;
      public int[] tagsarr;
      public DRAROVEL_FileTIFF owner;
      public int d_count;
      public double[] d_params;
      public string txt;
      public int a_count;
      public int s_count;
      public DRAROVEL_FileTIFF_GeoKey geo_key;
    }


    /// <summary>
    /// Block being converted, the palette size limit paletteIndex enforces (256 or 2), and lr, the
    /// last index paletteIndex returned.
    /// </summary>
    internal struct PixelState
    {
      public DRAROVEL_FileTIFF owner;
      public int lr;
      public int palettesize;
      public int _height;
      public int _width;
      public int[] _pixels;
      public int av;
    }


    /// <summary>
    /// Row location handed to the predictors: _buffer from _idx, _bytes long.
    /// </summary>
    internal struct LineState
    {
      public int _idx;
      public DRAROVEL_FileTIFF owner;
      public byte[] _buffer;
      public int _bytes;
    }


    /// <summary>
    /// Grid block and its size, which clipping in WriteGrid may shrink after the buffer is filled.
    /// </summary>
    internal struct GridState
    {
      public int grdheight;
      public int grdwidth;
      public float[][] _grd;
      public DRAROVEL_FileTIFF owner;
    }


    /// <summary>
    /// Returns the next input byte and advances inPos, or -1 once countDown reaches 0, which marks
    /// the end of the bytes given to this lzwEncode call.
    /// </summary>
    internal static int lzwGetByte(ref DRAROVEL_FileTIFF.LzwState a)
    {
        int res;
        if (a.owner.lzwr.countDown==0)
            {  res=-1;
                return res;
            }
        a.owner.lzwr.countDown=a.owner.lzwr.countDown-1;
        res=a.owner.lzwr.inData[a.owner.lzwr.inPos];
        a.owner.lzwr.inPos=a.owner.lzwr.inPos+1;
        return res;
    }


    /// <summary>
    /// Sets hTab[0] through hTab[b-1] to -1, sixteen at a time from the top, then the rest one by
    /// one. For b = 20 the loop fills 4 to 19 and leaves i at -12, and the tail loop fills 3 down
    /// to 0. b must be at least 16, since the first pass always writes c-16.
    /// </summary>
    internal static void lzwClearHash(ref DRAROVEL_FileTIFF.LzwState a,int b)
    {
        int c=0;
        c+=b;
        int i;
        int v=-1;
        i=b-16;
        do {
            a.owner.lzwr.hTab[c-16]=v;
            a.owner.lzwr.hTab[c-15]=v;
            a.owner.lzwr.hTab[c-14]=v;
            a.owner.lzwr.hTab[c-13]=v;
            a.owner.lzwr.hTab[c-12]=v;
            a.owner.lzwr.hTab[c-11]=v;
            a.owner.lzwr.hTab[c-10]=v;
            a.owner.lzwr.hTab[c-9]=v;
            a.owner.lzwr.hTab[c-8]=v;
            a.owner.lzwr.hTab[c-7]=v;
            a.owner.lzwr.hTab[c-6]=v;
            a.owner.lzwr.hTab[c-5]=v;
            a.owner.lzwr.hTab[c-4]=v;
            a.owner.lzwr.hTab[c-3]=v;
            a.owner.lzwr.hTab[c-2]=v;
            a.owner.lzwr.hTab[c-1]=v;
            c-=16;i-=16;
            }while (i>=0);
        for (i+=16;i>0;i--)
            {  c-=1;
                a.owner.lzwr.hTab[c]=v;
            }
    }


    /// <summary>
    /// Appends the aCount buffered bytes to outBuff starting at res, advances res by that many and
    /// empties the buffer.
    /// </summary>
    internal static void lzwFlush(ref DRAROVEL_FileTIFF.LzwState a)
    {
        if (a.owner.lzwr.aCount>0)
            {  int i,to_do;
                to_do=a.owner.lzwr.aCount-1;
                for (i=0;i<=to_do;i++)
                    {  a.owner.lzwr.outBuff[a.res]=a.owner.lzwr.accum[i];
                        a.res=a.res+1;
                    }
                a.owner.lzwr.aCount=0;
            }
    }


    /// <summary>
    /// Buffers one output byte and flushes once 254 are held, so outBuff grows in runs of up to 254
    /// bytes.
    /// </summary>
    internal static void lzwPutByte(ref DRAROVEL_FileTIFF.LzwState a,int b)
    {
        a.owner.lzwr.accum[a.owner.lzwr.aCount]=(byte)b;
        a.owner.lzwr.aCount=a.owner.lzwr.aCount+1;
        if (a.owner.lzwr.aCount>=254)
        {  lzwFlush(ref a);}
    }


    /// <summary>
    /// Resets the string table: clears the hash and sets the next free code two past clearCode,
    /// since under TIFF LZW the code after the clear code is reserved for end of information. It
    /// then sets clearFlag and passes clearCode to xVSl.
    /// </summary>
    internal static void lzwClearBlock(ref DRAROVEL_FileTIFF.LzwState a)
    {
        lzwClearHash(ref a,119001);
        a.owner.lzwr.freeEnt=a.owner.lzwr.clearCode+2;
        a.owner.lzwr.clearFlag=1;
        xVSl(ref a,a.owner.lzwr.clearCode);
    }


    /// <summary>
    /// Swaps the first and third byte of each 3-byte pixel for byteRTileWidth/3 pixels from _idx,
    /// so 10,20,30 becomes 30,20,10.
    /// </summary>
    internal static void swapRedBlue(ref DRAROVEL_FileTIFF.LineState a)
    {
        int i,j,to_do;
        var t=a._idx;
        for (i=a.owner.byteRTileWidth/3,j=1;j<=i;j++,t+=3)
            {  to_do=a._buffer[t];
                a._buffer[t]=a._buffer[t+2];
                a._buffer[t+2]=(byte)to_do;
            }
    }


    /// <summary>
    /// Horizontal differencing in place: each pixel after the first becomes its difference from its
    /// left neighbor, byte by byte, modulo 256. It walks right to left so every subtraction still
    /// sees the original neighbor. For example, 10,20,30 followed by 15,25,35 becomes 10,20,30
    /// followed by 5,5,5; a difference of 5 minus 10 is stored as 251.
    /// </summary>
    internal static void applyPredictorRGB(ref DRAROVEL_FileTIFF.LineState a)
    {
        int w=a._bytes/3-1;
        var j=a._idx+a._bytes-3;
        int i,r,g,b;
        for (i=1;i<=w;i++,j-=3)
            {  r=a._buffer[j-3];
                g=a._buffer[j-2];
                b=a._buffer[j-1];
                a._buffer[j]=(byte)(a._buffer[j]-r);
                a._buffer[j+1]=(byte)(a._buffer[j+1]-g);
                a._buffer[j+2]=(byte)(a._buffer[j+2]-b);
            }
    }


    /// <summary>
    /// Same differencing for 4-byte pixels, covering _bytes/4 - 1 pixels from the right; all four
    /// bytes are differenced, including the last one, which holds alpha.
    /// </summary>
    internal static void applyPredictorARGB(ref DRAROVEL_FileTIFF.LineState a)
    {
        int w=(a._bytes>>2)-1;
        var j=a._idx+a._bytes-4;
        int i,t,r,g,b;
        for (i=1;i<=w;i++,j-=4)
            {  t=a._buffer[j-4];
                r=a._buffer[j-3];
                g=a._buffer[j-2];
                b=a._buffer[j-1];
                a._buffer[j]=(byte)(a._buffer[j]-t);
                a._buffer[j+1]=(byte)(a._buffer[j+1]-r);
                a._buffer[j+2]=(byte)(a._buffer[j+2]-g);
                a._buffer[j+3]=(byte)(a._buffer[j+3]-b);
            }
    }


    /// <summary>
    /// Linear search of template entries 0 to 28 for tag id b. Returns the first matching index, or
    /// -1, which callers use directly as an array index.
    /// </summary>
    internal static int findTag(ref DRAROVEL_FileTIFF.TagState a,ushort b)
    {
        int res;
        int tag,par;
        res=-1;
        tag=0;
        par=28;
        for (;tag<=par;tag++)
            if (a.tiff_ta.Tags[tag].Tag==b)
            {  res=tag;
                return res;
            }
        return res;
    }


    /// <summary>
    /// Bubble sort of tagsarr by tag id, repeating passes until one pass makes no swap.
    /// </summary>
    internal static void sortTags(ref DRAROVEL_FileTIFF.TagState a)
    {
        int i,t;
        bool _continue;
        do {
            _continue=true;
            for (i=0;i<=a.tagsarrIdx-2;i++)
                if (a.tiff_ta.Tags[a.tagsarr[i]].Tag>a.tiff_ta.Tags[a.tagsarr[i+1]].Tag)
                {  t=a.tagsarr[i];
                    a.tagsarr[i]=a.tagsarr[i+1];
                    a.tagsarr[i+1]=t;
                    _continue=false;
                }
            }while (!(_continue));
    }


    /// <summary>
    /// Records the directory start in FIfdOffset, writes the entry count as a 2-byte value, then
    /// writes each selected entry in sorted order.
    /// </summary>
    internal static void writeDirectory(ref DRAROVEL_FileTIFF.TagState a)
    {
        int i;
        a.owner.FIfdOffset=(uint)a.owner.fileStream.Position;
        a.owner.fileStream.WriteWord( ref a.tagsarrIdx , 2 ) ;
        for (i=0;i<=a.tagsarrIdx-1;i++)
        {  LorlaRel.RENNORIX.__Global.WriteFT(a.owner.fileStream,ref a.tiff_ta.Tags[a.tagsarr[i]]);}
    }


    /// <summary>
    /// Writes the color map as all red values, then all green, then all blue, each a 2-byte word,
    /// and points tag 320 at them with a count of 3*pc. Components are scaled by 256, so 255
    /// becomes 65280. The local arrays hold up to 257 entries, and FPalette must have at least pc
    /// entries.
    /// </summary>
    internal static void writeColorMap(ref DRAROVEL_FileTIFF.TagState a,int pc)
    {
        var r=new ushort[257];
        var g=new ushort[257];
        var b=new ushort[257];
        int i,tag,par;
        par=pc-1;
        for (i=0;i<=par;i++)
        {  r[i]=(ushort)(a.owner.FPalette[i].R * 256);
            g[i]=(ushort)(a.owner.FPalette[i].G * 256);
            b[i]=(ushort)(a.owner.FPalette[i].B * 256);
        }
        tag=findTag(ref a,320);
        a.tiff_ta.Tags[tag].Count=(uint)(3*pc);
        a.tiff_ta.Tags[tag].Value=(uint)a.owner.fileStream.Position;
        par=pc-1;
        for (i=0;i<=par;i++)
        {  a.owner.fileStream.WriteWord( ref r[i] , 2 ) ;}
        par=pc-1;
        for (i=0;i<=par;i++)
        {  a.owner.fileStream.WriteWord( ref g[i] , 2 ) ;}
        par=pc-1;
        for (i=0;i<=par;i++)
            {  a.owner.fileStream.WriteWord( ref b[i] , 2 ) ;
            }
    }


    /// <summary>
    /// Writes the d_count doubles collected by writeGeoKeys, in the slot order their keys refer to.
    /// </summary>
    internal static void writeDoubleParams(ref DRAROVEL_FileTIFF.TagState a)
    {
        int i;
        double v;
        var par=a.d_count-1;
        for (i=0;i<=par;i++)
            {  v=a.d_params[i];
                a.owner.fileStream.WriteDouble( v, 8 ) ;
            }
    }


    /// <summary>
    /// Writes txt one byte per character, casting each character to a byte, up to the index
    /// StringLast returns.
    /// </summary>
    internal static void writeAsciiParams(ref DRAROVEL_FileTIFF.TagState a)
    {
        int i;
        byte v;
        var par=LorlaRel.RTL.__Global.StringLast(a.txt);
        for (i=0;i<=par;i++)
        {  v=(byte)(a.txt)[i];
            a.owner.fileStream.WriteByte( v , 1 ) ;}
    }


    /// <summary>
    /// Predicts the key counts before any key is written, because the header that holds the total
    /// comes first. A projected system gives 10 fixed keys, or 11 with non-empty WKT, plus the
    /// returned number of non-NaN parameters. Those ten checks run in the same order as
    /// writeGeoKeys. A geographic system gives 1 key, anything else 0. It also loads txt and
    /// a_count from the WKT.
    /// </summary>
    internal static int countProjectionParams(ref DRAROVEL_FileTIFF.TagState a)
    {
        int res;
        DRAROVEL_CSProjectedCoordinateSystem pcs_ ;
        res=0;
        a.a_count=0;
        if (a.owner.cs is DRAROVEL_CSProjectedCoordinateSystem) {
            pcs_=(DRAROVEL_CSProjectedCoordinateSystem)a.owner.cs ;
            a.s_count=10;
            a.txt=pcs_.WKT;
            a.a_count=(a.txt) != null ? (a.txt).Length : 0 ;
            if (a.a_count>0)
                a.s_count+=1;
            if( !LorlaRel.RTL.__Global.IsNan( pcs_.Projection.Parameters.StandardParallel_1 ) )
                res+=1;
            if( !LorlaRel.RTL.__Global.IsNan( pcs_.Projection.Parameters.StandardParallel_2 ) )
                res+=1;
            if( !LorlaRel.RTL.__Global.IsNan( pcs_.Projection.Parameters.CentralMeridian ) )
                res+=1;
            if( !LorlaRel.RTL.__Global.IsNan( pcs_.Projection.Parameters.LatitudeOfOrigin ) )
                res+=1;
            if( !LorlaRel.RTL.__Global.IsNan( pcs_.Projection.Parameters.FalseEasting ) )
                res+=1;
            if( !LorlaRel.RTL.__Global.IsNan( pcs_.Projection.Parameters.FalseNorthing ) )
                res+=1;
            if( !LorlaRel.RTL.__Global.IsNan( pcs_.Projection.Parameters.CentralMeridian ) )
                res+=1;
            if( !LorlaRel.RTL.__Global.IsNan( pcs_.Projection.Parameters.LatitudeOfOrigin ) )
                res+=1;
            if( !LorlaRel.RTL.__Global.IsNan( pcs_.Projection.Parameters.ScaleFactor ) )
                res+=1;
            if( !LorlaRel.RTL.__Global.IsNan( pcs_.Projection.Parameters.Azimuth ) )
                res+=1;
        }
        else
        if (a.owner.cs is DRAROVEL_CSGeographicCoordinateSystem) {
            a.s_count=1;
        }
        else
            a.s_count=0;
        return res;
    }


    /// <summary>
    /// Writes the keys counted by countProjectionParams and gathers parameter values into d_params.
    /// A projected system gets, in order: model type, raster type, geographic type, datum, angular
    /// unit 9102, ellipsoid, projected type, an optional citation into the ASCII params,
    /// projection, transformation, linear unit, and one key per non-NaN parameter. A geographic
    /// system gets only the geographic type.
    /// </summary>
    internal static void writeGeoKeys(ref DRAROVEL_FileTIFF.TagState a)
    {
        DRAROVEL_CSGeographicCoordinateSystem gcs_ ;
        DRAROVEL_CSProjectedCoordinateSystem pcs_ ;
        int ok;
        a.d_count=0;
        if (a.owner.cs is DRAROVEL_CSProjectedCoordinateSystem) {
            a.s_count=10;
            pcs_=(DRAROVEL_CSProjectedCoordinateSystem)a.owner.cs ;
            gcs_ =pcs_.Geocs;
            ok=pcs_.EPSG;
            var projsrs=pcs_.Projection.EPSG;
            var unitsrs=pcs_.Units.EPSG;
            // Type 0 keys carry their value in Value_Index; types 34736 and 34737 make Value_Index
            // an index into the double or ASCII parameters.
            a.geo_key.KeyID = 1024 ;
            a.geo_key.KeyType=0;
            a.geo_key.Count=1;
            a.geo_key.Value_Index=1;
            LorlaRel.RENNORIX.__Global.WriteFGK(a.owner.fileStream,ref a.geo_key);
            a.geo_key.KeyID = 1025 ;
            a.geo_key.KeyType=0;
            a.geo_key.Count=1;
            a.geo_key.Value_Index=1;
            LorlaRel.RENNORIX.__Global.WriteFGK(a.owner.fileStream,ref a.geo_key);
            a.geo_key.KeyID = 2048 ;
            a.geo_key.KeyType=0;
            a.geo_key.Count=1;
            // Geographic type, datum and projected type fall back to 32767 unless the projected
            // system's own EPSG code lies strictly between 0 and 65535; only that code is tested.
            if ((ok > 0) &&(ok < 65535))
                a.geo_key.Value_Index=(ushort)gcs_.EPSG;
            else
                a.geo_key.Value_Index=32767;
            LorlaRel.RENNORIX.__Global.WriteFGK(a.owner.fileStream,ref a.geo_key);
            a.geo_key.KeyID = 2050 ;
            a.geo_key.KeyType=0;
            a.geo_key.Count=1;
            if ((ok > 0) &&(ok < 65535))
                a.geo_key.Value_Index=(ushort)gcs_.Datum.EPSG;
            else
                a.geo_key.Value_Index=32767;
            LorlaRel.RENNORIX.__Global.WriteFGK(a.owner.fileStream,ref a.geo_key);
            a.geo_key.KeyID = 2054 ;
            a.geo_key.KeyType=0;
            a.geo_key.Count=1;
            a.geo_key.Value_Index=9102;
            LorlaRel.RENNORIX.__Global.WriteFGK(a.owner.fileStream,ref a.geo_key);
            a.geo_key.KeyID = 2056 ;
            a.geo_key.KeyType=0;
            a.geo_key.Count=1;
            a.geo_key.Value_Index=(ushort)(gcs_.Datum.Ellipsoid.EPSG);
            LorlaRel.RENNORIX.__Global.WriteFGK(a.owner.fileStream,ref a.geo_key);
            a.geo_key.KeyID = 3072 ;
            a.geo_key.KeyType=0;
            a.geo_key.Count=1;
            if ((ok > 0) &&(ok < 65535))
                a.geo_key.Value_Index=(ushort)ok;
            else
                a.geo_key.Value_Index=32767;
            LorlaRel.RENNORIX.__Global.WriteFGK(a.owner.fileStream,ref a.geo_key);
            if (a.a_count>0) {
                a.geo_key.KeyID = 3073 ;
                // Count is a_count+1 and Value_Index 0, so the citation starts at the first byte
                // of the ASCII parameters.
                a.geo_key.KeyType=34737;
                a.geo_key.Count=(ushort)(a.a_count+1);
                a.geo_key.Value_Index=0;
                LorlaRel.RENNORIX.__Global.WriteFGK(a.owner.fileStream,ref a.geo_key);
            }
            a.geo_key.KeyID = 3074 ;
            a.geo_key.KeyType=0;
            a.geo_key.Count=1;
            a.geo_key.Value_Index=32767;
            LorlaRel.RENNORIX.__Global.WriteFGK(a.owner.fileStream,ref a.geo_key);
            a.geo_key.KeyID = 3075 ;
            a.geo_key.KeyType=0;
            a.geo_key.Count=1;
            // Maps the projection method's EPSG code to a transformation code; a method not listed
            // keeps 32767 from the key before.
            switch (projsrs) {
                case 9801:
                    a.geo_key.Value_Index=9;
                    break ;
                case 9802:
                    a.geo_key.Value_Index=8;
                    break;
                case 9803:
                    a.geo_key.Value_Index=8;
                    break ;
                case 9804:
                    a.geo_key.Value_Index=7;
                    break ;
                case 9805:
                    a.geo_key.Value_Index=7;
                    break ;
                case 9806:
                    a.geo_key.Value_Index=18;
                    break;
                case 9807:
                    a.geo_key.Value_Index=1;
                    break ;
                case 9808:
                    a.geo_key.Value_Index=27;
                    break;
                case 9809:
                    a.geo_key.Value_Index=16;
                    break ;
                case 9810:
                    a.geo_key.Value_Index=15;
                    break ;
                case 9811:
                    a.geo_key.Value_Index=26;
                    break ;
                case 9812:
                case 9814:
                case 9815:
                    a.geo_key.Value_Index=3;
                    break ;
                case 9817:
                    a.geo_key.Value_Index=9;
                    break ;
                case 9818:
                    a.geo_key.Value_Index=22;
                    break ;
                case 9819:
                    a.geo_key.Value_Index=0;
                    break ;
                case 9820:
                    a.geo_key.Value_Index=11;
                    break ;
                case 9821:
                    a.geo_key.Value_Index=10;
                    break ;
                case 9822:
                    a.geo_key.Value_Index=11;
                    break ;
                case 9823:
                    a.geo_key.Value_Index=0;
                    break ;
                case 9829:
                    a.geo_key.Value_Index=15;
                    break ;
                case 9830:
                    a.geo_key.Value_Index=15;
                    break ;
                case 9841:
                    a.geo_key.Value_Index=7;
                    break;
            }
            LorlaRel.RENNORIX.__Global.WriteFGK(a.owner.fileStream,ref a.geo_key);
            a.geo_key.KeyID = 3076 ;
            a.geo_key.KeyType=0;
            a.geo_key.Count=1;
            a.geo_key.Value_Index=(ushort)unitsrs;
            LorlaRel.RENNORIX.__Global.WriteFGK(a.owner.fileStream,ref a.geo_key);
            // Each present parameter gets a key whose Value_Index is its slot in d_params. Angles
            // go through RadToDeg; false easting, false northing and scale factor are stored as
            // they are. If only standard parallel 1 and false easting are present, they take slots
            // 0 and 1 and d_count ends at 2.
            if( !LorlaRel.RTL.__Global.IsNan( pcs_.Projection.Parameters.StandardParallel_1 ) ) {
                a.geo_key.KeyID = 3078 ;
                a.geo_key.KeyType=34736;
                a.geo_key.Count=1;
                a.geo_key.Value_Index=(ushort)a.d_count;
                LorlaRel.RENNORIX.__Global.WriteFGK(a.owner.fileStream,ref a.geo_key);
                a.d_params[a.d_count] = LorlaRel.RTL.__Global.RadToDeg( pcs_.Projection.Parameters.StandardParallel_1 ) ;
                a.d_count+=1;
            }
            if( !LorlaRel.RTL.__Global.IsNan( pcs_.Projection.Parameters.StandardParallel_2 ) ) {
                a.geo_key.KeyID = 3079 ;
                a.geo_key.KeyType=34736;
                a.geo_key.Count=1;
                a.geo_key.Value_Index=(ushort)a.d_count;
                LorlaRel.RENNORIX.__Global.WriteFGK(a.owner.fileStream,ref a.geo_key);
                a.d_params[a.d_count] = LorlaRel.RTL.__Global.RadToDeg( pcs_.Projection.Parameters.StandardParallel_2 ) ;
                a.d_count+=1;
            }
            if( !LorlaRel.RTL.__Global.IsNan( pcs_.Projection.Parameters.CentralMeridian ) ) {
                a.geo_key.KeyID = 3080 ;
                a.geo_key.KeyType=34736;
                a.geo_key.Count=1;
                a.geo_key.Value_Index=(ushort)a.d_count;
                LorlaRel.RENNORIX.__Global.WriteFGK(a.owner.fileStream,ref a.geo_key);
                a.d_params[a.d_count] = LorlaRel.RTL.__Global.RadToDeg( pcs_.Projection.Parameters.CentralMeridian ) ;
                a.d_count+=1;
            }
            if( !LorlaRel.RTL.__Global.IsNan( pcs_.Projection.Parameters.LatitudeOfOrigin ) ) {
                a.geo_key.KeyID = 3081 ;
                a.geo_key.KeyType=34736;
                a.geo_key.Count=1;
                a.geo_key.Value_Index=(ushort)a.d_count;
                LorlaRel.RENNORIX.__Global.WriteFGK(a.owner.fileStream,ref a.geo_key);
                a.d_params[a.d_count] = LorlaRel.RTL.__Global.RadToDeg( pcs_.Projection.Parameters.LatitudeOfOrigin ) ;
                a.d_count+=1;
            }
            if( !LorlaRel.RTL.__Global.IsNan( pcs_.Projection.Parameters.FalseEasting ) ) {
                a.geo_key.KeyID = 3082 ;
                a.geo_key.KeyType=34736;
                a.geo_key.Count=1;
                a.geo_key.Value_Index=(ushort)a.d_count;
                LorlaRel.RENNORIX.__Global.WriteFGK(a.owner.fileStream,ref a.geo_key);
                a.d_params[a.d_count] = pcs_.Projection.Parameters.FalseEasting ;
                a.d_count+=1;
            }
            if( !LorlaRel.RTL.__Global.IsNan( pcs_.Projection.Parameters.FalseNorthing ) ) {
                a.geo_key.KeyID = 3083 ;
                a.geo_key.KeyType=34736;
                a.geo_key.Count=1;
                a.geo_key.Value_Index=(ushort)a.d_count;
                LorlaRel.RENNORIX.__Global.WriteFGK(a.owner.fileStream,ref a.geo_key);
                a.d_params[a.d_count] = pcs_.Projection.Parameters.FalseNorthing ;
                a.d_count+=1;
            }
            // Central meridian and latitude of origin are written a second time under keys 3084
            // and 3085, each with its own slot; countProjectionParams counts each of them twice as
            // well.
            if( !LorlaRel.RTL.__Global.IsNan( pcs_.Projection.Parameters.CentralMeridian ) ) {
                a.geo_key.KeyID = 3084 ;
                a.geo_key.KeyType=34736;
                a.geo_key.Count=1;
                a.geo_key.Value_Index=(ushort)a.d_count;
                LorlaRel.RENNORIX.__Global.WriteFGK(a.owner.fileStream,ref a.geo_key);
                a.d_params[a.d_count] = LorlaRel.RTL.__Global.RadToDeg( pcs_.Projection.Parameters.CentralMeridian ) ;
                a.d_count+=1;
            }
            if( !LorlaRel.RTL.__Global.IsNan( pcs_.Projection.Parameters.LatitudeOfOrigin ) ) {
                a.geo_key.KeyID = 3085 ;
                a.geo_key.KeyType=34736;
                a.geo_key.Count=1;
                a.geo_key.Value_Index=(ushort)a.d_count;
                LorlaRel.RENNORIX.__Global.WriteFGK(a.owner.fileStream,ref a.geo_key);
                a.d_params[a.d_count] = LorlaRel.RTL.__Global.RadToDeg( pcs_.Projection.Parameters.LatitudeOfOrigin ) ;
                a.d_count+=1;
            }
            if( !LorlaRel.RTL.__Global.IsNan( pcs_.Projection.Parameters.ScaleFactor ) ) {
                a.geo_key.KeyID = 3092 ;
                a.geo_key.KeyType=34736;
                a.geo_key.Count=1;
                a.geo_key.Value_Index=(ushort)a.d_count;
                LorlaRel.RENNORIX.__Global.WriteFGK(a.owner.fileStream,ref a.geo_key);
                a.d_params[a.d_count] = pcs_.Projection.Parameters.ScaleFactor ;
                a.d_count+=1;
            }
            if( !LorlaRel.RTL.__Global.IsNan( pcs_.Projection.Parameters.Azimuth ) ) {
                a.geo_key.KeyID = 3094 ;
                a.geo_key.KeyType=34736;
                a.geo_key.Count=1;
                a.geo_key.Value_Index=(ushort)a.d_count;
                LorlaRel.RENNORIX.__Global.WriteFGK(a.owner.fileStream,ref a.geo_key);
                a.d_params[a.d_count] = LorlaRel.RTL.__Global.RadToDeg( pcs_.Projection.Parameters.Azimuth ) ;
                a.d_count+=1;
            }
        }
        else
        if (a.owner.cs is DRAROVEL_CSGeographicCoordinateSystem) {
            gcs_=(DRAROVEL_CSGeographicCoordinateSystem)a.owner.cs ;
            ok=gcs_.EPSG;
            a.geo_key.KeyID = 2048 ;
            a.geo_key.KeyType=0;
            a.geo_key.Count=1;
            a.geo_key.Value_Index=(ushort)ok;
            LorlaRel.RENNORIX.__Global.WriteFGK(a.owner.fileStream,ref a.geo_key);
        }
    }


    /// <summary>
    /// Maps a packed 0xRRGGBB pixel to a palette index and stores it in lr. In grayscale mode the
    /// blue byte is the index. Otherwise the first color seeds entry 0. Later colors are compared
    /// with the entries, newest first, by their largest channel difference, stopping at an exact
    /// match. A color without an exact match gets a new entry while fewer than palettesize exist.
    /// Once the palette is full, the closest entry within 47 is used, or else index 0.
    /// </summary>
    internal static int paletteIndex(ref DRAROVEL_FileTIFF.PixelState a,int _rgb)
    {
        int res;
        int dist,best,x,y,z,j2,p;
        byte r,g,b;
        var rc=(uint)_rgb;
        b=(byte)(rc&0x000000FF);
        res=b;
        if (a.owner.FGrayScale) {
            a.lr = res;
            return res;
        }
        g=(byte)((rc&0x0000FF00)>>8);
        r=(byte)((rc&0x00FF0000)>>16);
        res=0;
        if (a.owner.FPaletteCount==0)
            { a.owner.FPaletteCount=a.owner.FPaletteCount+1;
                ref var entry = ref a.owner.FPalette[0];
                entry = DRAROVEL_Color.FromRGB(r,g,b);
                return res;
            }
        // best starts at 48, so only entries closer than that can be chosen. For example, pixel
        // (100,100,100) against entry (110,95,100) gives distance 10, so that entry is picked.
        best=48;
        p=0;
        for (j2=a.owner.FPaletteCount-1;j2>=p;j2--)
            { x=LorlaRel.RTL.__Global.Abs(a.owner.FPalette[j2].R-r);
                y=LorlaRel.RTL.__Global.Abs(a.owner.FPalette[j2].G-g);
                z=LorlaRel.RTL.__Global.Abs(a.owner.FPalette[j2].B-b);
                if (x>y)
                    {  dist=x;}
                else
                    dist=y;
                if (z>dist)
                    dist=z;
                if (dist<best)
                    {  best=dist;
                        res=j2;
                    }
                if (best==0)
                    break;
            }
        // A new entry is added even when a close match exists, as long as room remains.
        if ((best>0) &&(a.owner.FPaletteCount<a.palettesize) )
            { res=a.owner.FPaletteCount;
                ref var newEntry = ref a.owner.FPalette[a.owner.FPaletteCount];
                newEntry = DRAROVEL_Color.FromRGB(r,g,b);
                a.owner.FPaletteCount=a.owner.FPaletteCount+1;
            }
            a.lr = res;
        return res;
    }


    /// <summary>
    /// Unpacks each 32-bit pixel into R, G and B bytes and drops the top byte, so 0x00123456 gives
    /// 0x12, 0x34, 0x56. Rows are 3*_width bytes apart, matching byteTileWidth for the first block.
    /// </summary>
    internal static void fillRGB(ref DRAROVEL_FileTIFF.PixelState a)
    {
        int i,j,y,x,pi,rows;
        rows = a._height-1;
        for( i = 0 ; i <= rows ; ++i ) {
            y=3*i*a._width;
            x=i*a._width;
            int count=a._width - 1;
            for( j = 0 ; j <= count ; ++j ) {
                pi=a._pixels[x+j];
                a.owner.FPixelBuffer[y+3*j+0]=(byte)( ( pi >> 16 ) & 0xff );//r
                a.owner.FPixelBuffer[y+3*j+1]=(byte)( ( pi >> 8  ) & 0xff );//g
                a.owner.FPixelBuffer[y+3*j+2]=(byte)( ( pi >> 0  ) & 0xff );//b
            }
        }
    }


    /// <summary>
    /// Same as fillRGB with four bytes per pixel in R, G, B, A order; alpha comes from the top byte
    /// and is stored last.
    /// </summary>
    internal static void fillARGB(ref DRAROVEL_FileTIFF.PixelState a)
    {
        int i,j,y,x,pi,rows;
        rows = a._height-1;
        for( i = 0 ; i <= rows ; ++i ) {
            y=4*i*a._width;
            x=i*a._width;
            int count=a._width - 1;
            for( j = 0 ; j <= count ; ++j ) {
                pi=a._pixels[x+j];
                a.owner.FPixelBuffer[y+4*j+0]=(byte)( ( pi >> 16 ) & 0xff );//r
                a.owner.FPixelBuffer[y+4*j+1]=(byte)( ( pi >> 8  ) & 0xff );//g
                a.owner.FPixelBuffer[y+4*j+2]=(byte)( ( pi >> 0  ) & 0xff );//b
                a.owner.FPixelBuffer[y+4*j+3]=(byte)( ( pi >> 24 ) & 0xff );//a
            }
        }
    }


    /// <summary>
    /// Replaces each pixel with its palette index, one byte per pixel, allowing up to 256 palette
    /// entries; the palette keeps growing across blocks.
    /// </summary>
    internal static void fill8Bit(ref DRAROVEL_FileTIFF.PixelState a)
    {
        int i,j,y,x,rows;
        a.palettesize=256;
        a.av=a.palettesize/2;
        a.lr=0;
        rows = a._height-1;
        for( i = 0 ; i <= rows ; ++i ) {
            y=i*a._width;
            int count=a._width - 1;
            for( j = 0 ; j <= count ; ++j ) {
                x=a._pixels[y+j];
                a.owner.FPixelBuffer[y+j]=(byte)(paletteIndex(ref a,x));
            }
        }
    }


    /// <summary>
    /// Packs pixels one bit each, most significant bit first, against a black and white palette set
    /// up on first use. Because that palette is already full, a bit is 1 only when the pixel
    /// matches white or lies within 47 of it in every channel. For example, (230,240,250) is 25
    /// from white and sets its bit.
    /// </summary>
    internal static void fill1Bit(ref DRAROVEL_FileTIFF.PixelState a)
    {
        int i,j,k,x,b,acc,px,idx;
        bool t;
        int x2;
        a.palettesize=2;
        a.av=a.palettesize;
        a.lr=0;
        if (!a.owner.FPaletteReady)
        {
            System.Array.Resize<DRAROVEL_Color>( ref a.owner.FPalette, 2 );
            ref var black = ref a.owner.FPalette[0];
            black = DRAROVEL_Color.FromRGB((byte)0,(byte)0,(byte)0);
            ref var white = ref a.owner.FPalette[1];
            white = DRAROVEL_Color.FromRGB((byte)255,(byte)255,(byte)255);
            a.owner.FPaletteCount=2;
            a.owner.FPaletteReady=true;
        }
        // Widths not divisible by 8 leave a partial byte, which is stored after the row; width 10
        // gives two bytes per row, the second holding two bits in its top positions.
        if( ( a._width % 8 ) == 0 )
            t=false;
        else
            t=true;
        int len=a._height - 1;
        for( j = 0 ; j <= len ; ++j ) {
            acc=0;
            x=0;
            k=j*((a._width + 7) / 8);
            b=j*a._width;
            int count=a._width - 1;
            for( i = 0 ; i <= count ; ++i ) {
                // x2 selects the bit within the byte; the eighth pixel stores the finished byte
                // and starts the next one.
                x2=i & 7;
                px=a._pixels[b+i];
                idx=paletteIndex(ref a,px);
                switch ( x2 ) {
                    case 0 :
                        if (idx==1)
                            {  acc|=(0x80);}
                        break ;
                    case 1 :
                        if (idx==1)
                            {  acc|=(0x40);}
                        break ;
                    case 2 :
                        if (idx==1)
                            {  acc|=(0x20);}
                        break ;
                    case 3 :
                        if (idx==1)
                            {  acc|=(0x10);}
                        break ;
                    case 4 :
                        if (idx==1)
                        {  acc|=(0x08);}
                        break ;
                    case 5 :
                        if (idx==1)
                            {  acc|=(0x04);}
                            break ;
                    case 6 :
                        if (idx==1)
                            {  acc|=(0x02);}
                        break ;
                    default:
                        if (idx==1)
                        {  acc|=(0x01);}
                        a.owner.FPixelBuffer[k+x]=(byte)acc;
                        x+=1;
                        acc=0;
                        break ;
                }
            }
            if (t)
                a.owner.FPixelBuffer[k+x]=(byte)acc;
        }
    }


    /// <summary>
    /// Copies each float's four bytes, in the machine byte order BitConverter gives, into
    /// FPixelBuffer, with rows 4*grdwidth bytes apart.
    /// </summary>
    internal static void fillGrid(ref DRAROVEL_FileTIFF.GridState a)
    {
        int i,j,y,rows;
        rows = a.grdheight-1;
        for( i = 0 ; i <= rows ; ++i ) {
            y = 4 * a.grdwidth * i ;
            int len=a.grdwidth - 1;
            for( j = 0 ; j <= len ; ++j ) {
                byte[] c = BitConverter.GetBytes(a._grd[i][j]);
                int p = y + 4 * j;
                Buffer.BlockCopy( c, 0, a.owner.FPixelBuffer, p, 4);
            }
        }
    }

  }
}
