/*
 * Loads one page of a TIFF into this pixel layer. It picks which of two streams holds the page and
 * reads that page's directory. From the tags it then works out the photometric flags, band count,
 * palette, strip or tile table, georeference and a summary text, then picks the band data type
 * before calling the base setUp. deleteFileSKIA drops the decoders, tags and strip table, so
 * setPageRaw must run again before any pixels are read. Any exception during loading is rethrown
 * as an EGIS_Exception that carries the layer Path.
 */
#pragma warning disable 1591

using System;
using System.Linq;

using LorlaRel.RTL;

namespace LorlaRel.RENNORIX
{
  /// <summary>
  /// Pixel layer for TIFF files
  /// </summary>
  public partial class DRAROVEL_LayerTIFF : DRAROVEL_LayerPixel
  {
    /// <summary>
    /// Load TIFF page.
    /// </summary>
    /// <param name="_page">
    /// Page number
    /// </param>
    internal void setPageRaw( int _page = 1 ) {
      // Filled locally and assigned to Extent only when a tie point or a transformation matrix
      // gives a georeference.
      DRAROVEL_Extent     extent    = new DRAROVEL_Extent() ;
      int             l1        ;
      int             j         ;
      // Holds 32-bit offset and byte-count entries of a classic TIFF until they are widened into
      // stripInfo.
      DRAROVEL_FileTIFF_StripInfo32[] addr = null ;
      double []       modelTiePointTag = null ;
      UInt16 [][]     geoKeys   = null ;
      double []       modelTransformationTag = null ;
      double          mcsx      ;
      double          mcsy      ;
      // Receives the three 16-bit maximum sample values read for 16-bit-per-sample images.
      UInt16 []       scrap     = new UInt16[ 3 ] ;


      try {

        // With a second stream present, pages below JVvD come from tiffFile with the bVva big-TIFF
        // flag, and later pages come from AVvj with FVvM. For example, JVvD of 3 sends pages 1 and
        // 2 to tiffFile and page 3 to AVvj.
        if ( AVvj != null ) {
          if ( _page < JVvD ) {
            if ( fileStream != tiffFile )
              fileStream = tiffFile ;
            bigTiff = bVva ;
          }
          else {
            if ( fileStream != AVvj )
              fileStream = AVvj ;
            bigTiff = FVvM ;
          }
        }

        // Per-page flags are reset before the directory is read, so values left by a previously
        // loaded page do not carry over.
        isBitsString  = false ;
        aVvd          = false ;
        wordShift     = -1 ;
        HVsV          = 3 ;

        savedDataType = DRAROVEL_BandDataType.Unknown ;

        // Pages are one-based: page 1 reads the directory at offsetValues[0]. A page of 0 would
        // index -1 and throw, which the catch turns into the unsupported-format exception.
        FCurrentPage = _page ;

        // read fields and tags
        readDirectory( offsetValues[ _page - 1 ] ) ;
        // A directory marked invalid ends the load here without an exception, and every later
        // setup step is skipped.
        if ( !isValid )
          return;

        swapBW       = false ;
        TVv0         = false ;
        HVve         = 0 ;

        KVFG() ;

        // For pages after the first, fVvl records whether MVvU differs from 4.
        if ( _page > 1 ) {
          if ( MVvU == 4 )
            fVvl[ _page - 1 ] = false ;
          else
            fVvl[ _page - 1 ] = true ;
        }

        if ( isValid ) {
          // Tags 271 and 272 (Make and Model) are joined with a space. With only 272 present, the
          // text starts with that space.
          FMakerModel = "" ;
          j = findTag( 271 ) ;
          if ( j != -1 ) FMakerModel = tVFn( j ) ;
          j = findTag( 272 ) ;
          if ( j != -1 ) FMakerModel = FMakerModel + " " + tVFn( j ) ;

          // With codec decoding of JPEG data, mVvK becomes 4 for four bands. When MVvU is 2 it is
          // raised to 1 only if it was 0. In every other case it becomes 0.
          if ( useCodecData && ( compressionType == DRAROVEL_CompressionType.JPEG ) )
          {
            if ( bandsNo == 4 )
              mVvK = 4;
            else
              if ( MVvU == 2 )
            {
              if ( mVvK == 0 ) mVvK = 1;
            }
            else
              mVvK = 0;
          }

          // MVvU of 0 with 1 bit per pixel marks black and white as swapped. A negative MVvU
          // invalidates the page and aborts.
          if ( MVvU == 5 ) {
            DVvL = true ;
          }
          else
            if ( ( MVvU == 0 ) && ( bitsPerPixel == 1 ) ) {
              swapBW = true ;
            }
            else
              if ( MVvU < 0 ) {
                isValid = false ;
                LorlaRel.RTL.__Global.Abort() ;
              }

          // A missing bit depth defaults to 1 when MVvU is 0 or 1, and the MVvU 0 case also swaps
          // black and white.
          if ( bitsPerPixel == 0 ) {
            if ( MVvU == 1 )
              bitsPerPixel = 1 ;
            else
              if ( MVvU == 0 ) {
                bitsPerPixel = 1 ;
                swapBW = true ;
              }
          }
        }

        FBandsCount = bandsNo;
        // Associated alpha at 8 bits per pixel turns on partial transparency and cached mode, and
        // records one alpha byte in NVvY. At other depths, three bands are counted as four.
        if ( alphaAssociated ) {
          if ( bitsPerPixel == 8 ) {
            defaultPartialTransparent = true ;
            isPartialTransparent = true ;
            forceCachedMode = true ;
            NVvY = 1 ;
          }
          else {
          if (FBandsCount == 3)
              FBandsCount++;
          }
        }

        // Only palette-capable depths get a color count of 2^bits, so 4 bits gives 16 colors.
        // Other depths get 0.
        if ( ( bitsPerPixel == 1 )
          || ( bitsPerPixel == 2 )
          || ( bitsPerPixel == 4 )
          || ( bitsPerPixel == 8 )
        )
          colorsNo = (uint)( 1 << bitsPerPixel ) ;
        else
          colorsNo = 0;

        // length of lines in file
        realLineWidth = ((( imageWidth * bitsPerPixel )  + ( 8 - 1 ) ) / 8 ) ;

        // Tag 284 (PlanarConfiguration) with value 2 and more than one band means the bands are
        // stored as separate planes. A missing tag means interleaved storage.
        j = findTag( 284 ) ;
        if ( j != -1 ) {
          if ( ( tags[j].Value == 2 ) && ( ( FBandsCount > 1 ) ) )
            isPlanar1 = false ;
          else
            isPlanar1 = true ;
        }
        else
          isPlanar1 = true ;

        // Tag 322 gives the tile width. Without it the full image width is used and the page is no
        // longer treated as tiled, although this branch still builds the table.
        if ( isTiled ) {
          j = findTag( 322 ) ;
          if ( j != -1 )
            tileWidth = (int)tags[j].Value ;
          else {
            tileWidth = imageWidth ;
            isTiled = false;
          }
          // Tag 323 gives the tile height. Without it, tag 278 (RowsPerStrip) is used, clamped so
          // that 0, negative values or values above the image length become the image length.
          j = findTag( 323 ) ;
          if ( j != -1 ) {
            tileHeight = (int)tags[j].Value ;
            rowsPerStrip = tileHeight ;
          }
          else {
            j = findTag( 278 ) ;
            if ( j != -1 ) {
              rowsPerStrip = (int)tags[j].Value ;
              if ( ( rowsPerStrip <= 0 ) || ( rowsPerStrip > imageLength ) )
                rowsPerStrip = imageLength ;
            }
            else
              rowsPerStrip = imageLength ;
            tileHeight = rowsPerStrip ;
          }
          rowsPerStrip = tileHeight ;

          // Offsets come from tag 324 (TileOffsets), or else from 273 (StripOffsets). If neither
          // is present, j stays -1, the stream positioning below throws, and the catch reports an
          // unsupported format.
          j = findTag( 324 ) ;
          if ( j == -1 )
            j = findTag( 273 ) ;

          // Ceiling divisions give the tile grid. For example, width 1000 with tile width 256
          // gives 4 columns, and length 600 with tile height 256 gives 3 rows, so there are 12
          // entries. Separate planes with 3 bands make that 36.
          SVvm = ( imageWidth + tileWidth - 1 ) / tileWidth ;
          nVv8 = ( imageLength + tileHeight - 1 ) / tileHeight ;

          stripCount = SVvm * nVv8;

          if ( !isPlanar1 )
            stripCount = FBandsCount * stripCount;

          Array.Resize( ref stripInfo, stripCount ) ;
          Array.Resize( ref addr , stripCount ) ;

          numberOfStrips = stripCount ;

          // With several entries, the tag value is the file offset of the array. With exactly one
          // entry, the value itself is the single offset.
          fileStream.Position = tags[j].Value ;
          // BigTIFF stores 8-byte entries, which are read straight into stripInfo.
          if( bigTiff ) {
            if ( numberOfStrips > 1 ) {
              for ( int i = 0; i <= numberOfStrips - 1; i++ )
                fileStream.ReadInt64( ref stripInfo[i].StripOffsets, 8 ) ;
            }
            else
              stripInfo[0].StripOffsets = tags[j].Value ;
          }
          else {
            // Classic TIFF stores 4-byte entries, which are read into addr and byte-swapped when
            // the file is big-endian.
            if ( numberOfStrips > 1 ) {
              for ( int i = 0; i <= numberOfStrips - 1; i++ )
                fileStream.ReadCardinal( ref addr[i].StripOffsets, 4 ) ;
              if ( bigEndian ) {
                for ( int i = 0; i <= numberOfStrips - 1; i++ )
                  addr[i].StripOffsets = __Global.SwapLongInt(
                                            addr[i].StripOffsets
                                           );
              }
            }
            else
              addr[0].StripOffsets = (uint)tags[j].Value ;
          }

          // Tag 325 (TileByteCounts) gives the compressed size of each entry. Without it, every
          // entry gets 3 bytes per tile pixel.
          j = findTag( 325 ) ;

          if ( bigTiff ) {
            if ( j != -1 ) {
              fileStream.Position = tags[j].Value ;
              if ( numberOfStrips > 1 ) {
                fileStream.ReadInt64( ref stripInfo[0].StripByteCounts, 8 ) ;
                // If the first 8-byte count exceeds 4 bytes per tile pixel, the counts are taken
                // to be 4-byte values and reread from the array start. For a 256 x 256 tile the
                // limit is 262144.
                if ( stripInfo[0].StripByteCounts > ( tileWidth * tileHeight * 4 ) ) {
                  fileStream.Position = tags[j].Value ;
                  for ( int i = 0; i <= numberOfStrips - 1; i++ ) {
                    stripInfo[i].StripByteCounts = 0 ;
                    uint _k = 0;
                    fileStream.ReadCardinal( ref _k, 4 );
                    stripInfo[i].StripByteCounts = _k ;
                  }
                }
                else {
                  for ( int i = 1; i <= numberOfStrips - 1; i++ )
                    fileStream.ReadInt64( ref stripInfo[i].StripByteCounts, 8 ) ;
                }
              }
              else
                stripInfo[0].StripByteCounts = tags[j].Value ;
            }
            else {
              // create undefined
              for ( int i = 0; i <= numberOfStrips - 1; i++ )
                stripInfo[i].StripByteCounts = ( 3 * tileHeight * tileWidth ) ;
            }
          }
          else {
            if ( j != -1 ) {
              fileStream.Position = tags[j].Value ;
              if ( numberOfStrips > 1 ) {
                for ( int i = 0; i <= numberOfStrips - 1; i++ )
                  fileStream.ReadCardinal( ref addr[i].StripByteCounts, 4 ) ;
                if ( bigEndian ) {
                  for ( int i = 0; i <= numberOfStrips - 1; i++ )
                    addr[i].StripByteCounts = __Global.SwapLongInt(
                                                addr[i].StripByteCounts
                                              ) ;
                }
              }
              else
                addr[0].StripByteCounts = (uint)tags[j].Value ;
            }
            else {
              // create undefined
              for ( int i = 0; i <= numberOfStrips - 1; i++ )
                addr[i].StripByteCounts = (uint)( ( 3 * tileHeight * tileWidth ) ) ;
            }
            // Classic entries are widened into stripInfo, so later reads use one 64-bit layout for
            // both formats.
            for ( int i = 0; i <= numberOfStrips - 1; i++ ) {
              stripInfo[i].StripOffsets    = (long)addr[i].StripOffsets    ;
              stripInfo[i].StripByteCounts = (long)addr[i].StripByteCounts ;
            }
          }
          // The temporary 32-bit table is released once its values are copied.
          Array.Resize( ref addr, 0 ) ;
        }
        else {
          // For strips, the grid is one column and one row, and the rows per strip come from tag
          // 278 with the same clamping as the tiled fallback.
          SVvm = 1;
          nVv8 = 1;
          j = findTag( 278 ) ;

          if ( j != -1 ) {
            rowsPerStrip = (int)tags[j].Value ;
            if ( ( rowsPerStrip <= 0 ) || ( rowsPerStrip > imageLength ) )
              rowsPerStrip = imageLength ;
          }
          else
            rowsPerStrip = imageLength ;
        }

        // Tag 320 (ColorMap) supplies the palette unless the page is a native grid. Without it,
        // images with fewer than 3 bands get a generated grayscale palette of 256 entries when no
        // count was derived. That palette is inverted for 1-bit images whose black and white are
        // swapped.
        j = findTag( 320 ) ;

        if ( j != -1 ) {
          if ( !FIsNativeGridImage )
            readColorMap( (int)tags[j].Count, tags[j].Value ) ;
        }
        else
          if (bandsNo < 3) {
            isGrayScaleImage = true ;
            if (colorsNo == 0) colorsNo = 256;
            setBitmapPalette();
            if ((bitsPerPixel == 1) && swapBW) inversePalette();
          }

        // segment linewidth for RGB file
        if ( ( bitsPerPixel == 1 )
          || ( bitsPerPixel == 4 )
          || ( bitsPerPixel == 8 )
        ) {
          // Palette depths are expanded to 3 bytes per pixel, so 1000 pixels take 3000 bytes.
          // colorsNo is cleared only after the palette has been built.
          intLineWidth = imageWidth * 3;
          colorsNo = 0;
        }
        else
          intLineWidth = realLineWidth ;

        // Decoders are prepared only after compression, planar layout and the strip table are
        // known.
        if ( useCodecData )
          prepareDecoders() ;

        // Tag 274 (Orientation) defaults to 1 when absent.
        j = findTag( 274 ) ;
        if ( j != -1 )
          CVst = (short)tags[j].Value ;
        else
          CVst = 1 ;

        // The GeoTIFF coordinate system is read before the world-file fallback, which runs only if
        // no scale has been set yet.
        readGeoTiffCS();

        if ((scaleX==0)
          &&(scaleY == 0)
          )
        {
          // Sidecar world files are tried in order .tfw, .tifw, .tiffw, and each later one only
          // while the extent is still all zero.
          setWorldFile(".tfw");
          if (__Global.GisIsSameExtent(Extent, __Global.GisExtent(0, 0, 0, 0)))
            setWorldFile(".tifw");
          if (__Global.GisIsSameExtent(Extent, __Global.GisExtent(0, 0, 0, 0)))
            setWorldFile(".tiffw");
        }

        // For 16-bit samples, tag 281 (MaxSampleValue) gives three maxima. The largest sets FMaxZ
        // and a divider of ceil(max/255): a max of 4095 gives (4095+254)/255 = 17 in integer
        // division.
        if (is48BitsPerPixel)
        {
          if (isPlanar1)
          {// planar
            j = findTag(281);
            if (j != -1)
            {
              wordDivider = 1;
              fileStream.Position = tags[j].Value;
              fileStream.ReadWord(ref scrap[0], 2);
              fileStream.ReadWord(ref scrap[1], 2);
              fileStream.ReadWord(ref scrap[2], 2);
              if (bigEndian)
              {
                scrap[0] = (ushort)LorlaRel.RTL.__Global.Swap(scrap[0]);
                scrap[1] = (ushort)LorlaRel.RTL.__Global.Swap(scrap[1]);
                scrap[2] = (ushort)LorlaRel.RTL.__Global.Swap(scrap[2]);
              }

              scrap[0] = (ushort)LorlaRel.RTL.__Global.Max((int)scrap[0], (int)scrap[1]);
              scrap[0] = (ushort)LorlaRel.RTL.__Global.Max((int)scrap[0], (int)scrap[2]);
              wordDivider = (scrap[0] + 254) / 255;

              FMaxZ = scrap[0];
              FMinZ = 0;
            }
          }
          else
          {
            // Separate planes compute the same maximum and divider, without first setting the
            // divider to 1.
            j = findTag(281);
            if (j != -1)
            {
              fileStream.Position = tags[j].Value;
              fileStream.ReadWord(ref scrap[0], 2);
              fileStream.ReadWord(ref scrap[1], 2);
              fileStream.ReadWord(ref scrap[2], 2);
              if (bigEndian)
              {
                scrap[0] = (ushort)LorlaRel.RTL.__Global.Swap(scrap[0]);
                scrap[1] = (ushort)LorlaRel.RTL.__Global.Swap(scrap[1]);
                scrap[2] = (ushort)LorlaRel.RTL.__Global.Swap(scrap[2]);
              }
              scrap[0] = (ushort)LorlaRel.RTL.__Global.Max((int)scrap[0], (int)scrap[1]);
              scrap[0] = (ushort)LorlaRel.RTL.__Global.Max((int)scrap[0], (int)scrap[2]);
              wordDivider = (scrap[0] + 254) / 255;
              FMaxZ = scrap[0];
              FMinZ = 0;
            }

          }

        }

        // GeoTIFF model tags are read only while no scale has been found from the earlier sources.
        if ((scaleX == 0) && ( scaleY == 0 ) )
        {
          j = findTag( 34735 ) ;
          if ( j != -1 ) {
            // Tag 34735 (GeoKeyDirectory) holds rows of four 16-bit words, so a count of 16 gives
            // 4 rows, swapped for big-endian files.
            l1 = (int)( tags[j].Count / 4);

            int start_i = 0;
            if ( geoKeys != null )
              start_i = geoKeys.Length;

            if ( ( start_i > 0 )
              && ( geoKeys[ 0 ].Length != 4 )
            )
              start_i = 0;

            Array.Resize( ref geoKeys, l1);
            for ( int i = start_i; i <= l1 - 1; i++ )
              Array.Resize<ushort>( ref geoKeys[ i ], 4 ) ;

            fileStream.Position = tags[j].Value ;
            for ( int i = 0; i <= (int)( tags[j].Count / 4 - 1 ); i++ )
              for ( int k = 0; k <= 3; k++ )
                fileStream.ReadWord( ref geoKeys[ i ][ k ], 2 ) ;

            if ( bigEndian ) {
              for ( int i = 0; i <= (int)( tags[j].Count / 4 - 1 ); i++ )
                for ( int k = 0; k <= 3; k++ )
                  geoKeys[ i ][ k ] = (ushort)LorlaRel.RTL.__Global.Swap( geoKeys[ i ][ k ] ) ;
            }
          }

          mcsx =  0;
          mcsy = 0;

          // Tag 33922 (ModelTiepoint) doubles are read in the file's byte order.
          j = findTag( 33922 );
          if ( j != -1 ) {
            l1 = (int)tags[ j ].Count ;

            Array.Resize( ref modelTiePointTag, l1);

            fileStream.Position = tags[j].Value ;
            for ( int i = 0; i <= (int)( tags[j].Count - 1 ); i++ ) {
              if ( bigEndian ) modelTiePointTag[i] = readDoubleBE();
                                      else
                                      modelTiePointTag[i] = readDoubleLE();
            }
          }

          // Tag 33550 (ModelPixelScale) gives the x scale and the y scale. The y scale is negated
          // so that y falls as rows go down, and a third z value is read and discarded.
          j = findTag( 33550 );
          if ( j != -1 ) {
            fileStream.Position = tags[j].Value ;
            if ( bigEndian ) {
              mcsx =  readDoubleBE();
              mcsy = -readDoubleBE();
              if ( tags[j].Count == 3 ) readDoubleBE();
            }
            else {
              mcsx =  readDoubleLE();
              mcsy = -readDoubleLE();
              if ( tags[j].Count == 3 ) readDoubleLE();
            }
          }

          // The doubles of tag 34736 are read into modelTransformationTag. Tag 34264 below
          // replaces them if the tie-point path does not apply.
          j = findTag( 34736 );
          if ( j != -1 ) {
            fileStream.Position = tags[j].Value ;
            l1 = (int)tags[ j ].Count ;
            Array.Resize<double>( ref modelTransformationTag, l1 ) ;
            for ( int i = 0; i <= (int)( tags[j].Count - 1 ); i++ ) {
              if ( bigEndian ) modelTransformationTag[i] = readDoubleBE();
                                      else
                                      modelTransformationTag[i] = readDoubleLE();
            }
          }

          // Without a pixel scale, at least ten tie-point values allow one to be derived. With
          // tp[3] 1000, tp[9] 2000 and width 500, the x scale is 2 and the y scale is -2.
          bool scaleAvail;
          if (mcsx == 0)
          {
            if (modelTiePointTag != null)
              scaleAvail = modelTiePointTag.Length - 1 >= 9;
            else
              scaleAvail = false;
          }
          else
            scaleAvail = false;
          if (scaleAvail)
          {
            mcsx = (modelTiePointTag[9] - modelTiePointTag[3]) / FBitWidth;
            mcsy = -mcsx;
          }

          // A tie point (I, J, K, X, Y, Z) maps raster (I, J) to (X, Y). With I 0, X 1000, scale 2
          // and width 500, the x range is 1000 to 2000. With J 0, Y 5000, scale -2 and height 300,
          // the y range is 4400 to 5000.
          bool tiePointAvail;
          if ((mcsx != 0) && (mcsy != 0))
          {
            if (modelTiePointTag != null)
              tiePointAvail = modelTiePointTag.Length - 1 >= 5;
            else
              tiePointAvail = false;
          }
          else
            tiePointAvail = false;
          if (tiePointAvail)
          {
            extent.XMin = ( modelTiePointTag[ 3 ] - modelTiePointTag[ 0 ] * mcsx );
            extent.XMax = extent.XMin + mcsx * FBitWidth;
            extent.YMax = ( modelTiePointTag[ 4 ] - modelTiePointTag[ 1 ] * mcsy ) ;
            extent.YMin = extent.YMax + mcsy * FBitHeight;
            Extent = extent;
            // Scales are filled only when they are still zero, so a value set earlier is kept.
            if (scaleX == 0)
              scaleX = mcsx;
            if (scaleY == 0)
              scaleY = mcsy;
          }
          else {
            // Tag 34264 (ModelTransformation) is a row-major 4 x 4 matrix. Indices 0 and 5 are the
            // scales, 1 and 4 the cross terms, and 3 and 7 the translations.
            j = findTag( 34264 ) ;
            if ( j != -1 ) {
              fileStream.Position = tags[j].Value ;
              l1 = (int)tags[ j ].Count ;
              Array.Resize<double>( ref modelTransformationTag, l1 ) ;
              for ( int i = 0; i <= (int)( tags[j].Count - 1 ); i++ ) {
                if ( bigEndian ) modelTransformationTag[i] = readDoubleBE();
                                        else
                                        modelTransformationTag[i] = readDoubleLE();
              }

              bool isRotXN = false;
              double ytr   = modelTransformationTag[ 1 ] ;
              double xrot  = modelTransformationTag[ 4 ] ;
              scaleX   = modelTransformationTag[ 0 ] ;
              // A negative x scale is stored as positive with factor -1. A zero x scale means a
              // pure rotation, and the absolute cross term [1] becomes the scale with factor 0.
              if ( modelTransformationTag[ 0 ] < 0 ) {
                scaleXFactor  = -1;
                scaleX = -scaleX ;
                baseRotation = true ;
              }
              else
                if ( modelTransformationTag[ 0 ] == 0  ) {
                  isRotXN = true;
                  scaleXFactor  = 0;
                  scaleX = modelTransformationTag[1] ;
                  if ( scaleX < 0 )
                    scaleX = -scaleX ;
                  baseRotation = true ;
                }

              // A positive y scale is negated with factor -1. A zero y scale takes [4], forced
              // negative, with factor 0.
              scaleY = modelTransformationTag[ 5 ] ;
              if ( modelTransformationTag[ 5 ] > 0 ) {
                scaleYFactor  = -1;
                scaleY = -scaleY ;
                baseRotation = true ;
              }
              else
                if ( modelTransformationTag[ 5 ] == 0  ) {
                  scaleY = modelTransformationTag[4];
                  if ( scaleY > 0 )
                    scaleY = - scaleY;

                  scaleYFactor  = 0;
                  baseRotation = true ;
                }

              // The extent runs from the translations by scale times size. With a negative y
              // scale, YMin falls below YMax.
              extent.XMin = modelTransformationTag[ 3 ] ;
              extent.XMax = modelTransformationTag[ 3 ] + scaleX * FBitWidth ;
              extent.YMax = modelTransformationTag[ 7 ] ;
              extent.YMin = modelTransformationTag[ 7 ] + scaleY * FBitHeight ;
              Extent = extent;

              // Cross terms become ratios to the scales, and two determinant-like terms decide
              // rotation. For [0] 0, [1] 2, [4] 2, [5] 0: the scales are 2 and -2, the ratios 1
              // and -1, and both terms are 0. Since [1] is positive both ratios become 1, and
              // because [1]·[4] is positive the x ratio flips to -1. Without zero x scale and with
              // a zero term, rotation is cleared.
              if ( ( xrot != 0 ) || ( ytr != 0 ) || baseRotation )
              {
                if (scaleX != 0)
                  yRotDivSc = ytr / scaleX;
                if ( scaleY != 0 )
                  xRotDivSc = xrot / scaleY ;

                scxF_yRotDivScxRotDivSMcsyF = scaleXFactor - yRotDivSc * xRotDivSc * scaleYFactor;
                scyF_yRotDivScxRotDivSMcsxF = scaleYFactor - yRotDivSc * xRotDivSc * scaleXFactor;
                if (((scxF_yRotDivScxRotDivSMcsyF) != 0) &&
                    ((scyF_yRotDivScxRotDivSMcsxF) != 0))
                   baseRotation = true;
                else if (isRotXN)
                {
                  if (modelTransformationTag[1] > 0)
                    xRotDivSc = yRotDivSc = 1;
                  else
                    xRotDivSc = yRotDivSc = -1;

                  if (modelTransformationTag[1] * modelTransformationTag[4] > 0)
                    xRotDivSc = -xRotDivSc;
                }
                else
                  baseRotation = false;
              }
            }
          }
        }


        // JPEG tables are built only when TVv0 was set during the page setup above.
        if ( TVv0 )
          buildJpegTables();

        if (fileStream != null)
       {
        // The file info is rebuilt from empty on every page load.
        LorlaRel.RTL.__Global.SetLengthStr( ref FFileInfo, 0 ) ;
        {

         // The reported depth is 48 for 16-bit samples, or else bitsPerPixel when HVve is still 0.
         if (is48BitsPerPixel)
           HVve = 48 ;
         else
           if ( HVve == 0 )
             HVve = bitsPerPixel ;
         // The GeoTIFF label appears only when tie points were read, which happens only on the
         // no-scale path.
         if ( ( modelTiePointTag != null ) && ( modelTiePointTag.Length > 0 ) )
           FFileInfo = LorlaRel.RTL.__Global.Format( "GeoTIFF - Tag Image File Format (TIF)\r\n%d x %d; %d bit ",
            new object[] { FBitWidth, FBitHeight, HVve }
           );
         else
           FFileInfo = LorlaRel.RTL.__Global.Format( "TIFF - Tag Image File Format (TIF)\r\n%d x %d; %d bit",
            new object[] { FBitWidth, FBitHeight, HVve }
           );

         if ( isGrayScaleImage ) FFileInfo += "; Grayscale";
         if ( NVvY > 0)
           FFileInfo += LorlaRel.RTL.__Global.Format( "; %d byte(s) Alpha Associated", new object[] { NVvY } );

         FFileInfo += "; Compression: ";

         switch ( compressionType ) {
         case DRAROVEL_CompressionType.None :
             FFileInfo += "None";
             break ;
         case DRAROVEL_CompressionType.CCITTHuffmanRLE :
             FFileInfo += "CCITT Huffman RLE";
             break ;
         case DRAROVEL_CompressionType.CCITTFaxGroup3 :
             FFileInfo += "CCITT Fax Group 3";
             break ;
         case DRAROVEL_CompressionType.CCITTFaxGroup4 :
             FFileInfo += "CCITT Fax Group 4";
             break ;
         case DRAROVEL_CompressionType.JPEG :
             FFileInfo += "JPEG";
             break ;
         case DRAROVEL_CompressionType.ZLIB :
             FFileInfo += "ZLIB";
             break ;
         case DRAROVEL_CompressionType.LZW :
             FFileInfo += "LZW";
             break ;
         case DRAROVEL_CompressionType.PackBits :
             FFileInfo += "Packbits";
             break ;
         default :
             FFileInfo += "Unknown";
             break ;
         }

         // The page text pairs the one-based page with FPagesCount, for example "; 2/5 Page".
         FFileInfo += LorlaRel.RTL.__Global.Format( "; %d/%d Page", new object[] { _page, FPagesCount } );

         // Tag 305 (Software) is appended only when it is non-empty.
         j = findTag( 305 ) ;
         if (j != -1)
         {
             FSoftware = tVFn(j);
             if ((FSoftware != null) && (FSoftware.Length > 0))
                 FFileInfo += "; Software: " + FSoftware;
         }
         if ( !LorlaRel.RTL.__Global.IsStringEmpty( FMakerModel ) )
           FFileInfo += "; Maker and Model: " + FMakerModel;

         // GeoTIFF details are appended last, after the maker and model.
         FFileInfo += FFileInfoGeoTIFF;
        }
       }

        // By default, bands deeper than 8 bits are read as 16-bit, signed when the no-data value
        // is negative. A positive GridBand parameter switches the layer to grid mode with the
        // configured no-data value.
        if(savedDataType == DRAROVEL_BandDataType.Unknown)
        {
          if(bitsPerBand[ 0 ] > 8)
          {
            if( Params.Pixel.GridBand > 0 )
            {
              nVs1 = true;
              FNoDataValue = (float)Params.Pixel.GridNoValue;
            }

            if(FNoDataValue < 0)
              savedDataType = DRAROVEL_BandDataType.dtS16;
            else
              savedDataType = DRAROVEL_BandDataType.dtU16;
          }
          else if (bitsPerBand[0] == 8)
             savedDataType = DRAROVEL_BandDataType.dtU8;
        }

        byte[] _bytes = new byte[4];

        // In grid mode, the no-data value follows the parameters. A -99999 that is not from GDAL
        // is replaced by -32767 in both places. HVsV becomes the bytes per sample (4, 8, 2, 4, 1
        // or 2), and the matching row buffer is sized to the image width.
        if ( nVs1 ) {

          if ( FNoDataValue != Params.Pixel.GridNoValue )
            FNoDataValue = (float)Params.Pixel.GridNoValue;
          else if (!isColorNoDataGDAL && FNoDataValue == -99999)
          {
            Params.Pixel.GridNoValue = -32767;
            FNoDataValue = -32767;
          }

          if(HVve == 32)
          {
            HVsV = 4;
            if(hVsO)
            {
              savedDataType = DRAROVEL_BandDataType.dtS32;
              Array.Resize(ref gVsT, FBitWidth);
            }
            else
              savedDataType = DRAROVEL_BandDataType.dtF32;
          }
          else if(HVve == 64)
          {
            Array.Resize(ref RVsX, FBitWidth);
            savedDataType = DRAROVEL_BandDataType.dtF64;
            HVsV = 8;
          }
          else if(YVsS)
          {
            Array.Resize(ref WVsN, FBitWidth);
            savedDataType = DRAROVEL_BandDataType.dtS16;
            HVsV = 2;
          }
          else if(hVsO)
          {
            Array.Resize(ref gVsT, FBitWidth);
            savedDataType = DRAROVEL_BandDataType.dtS32;
            HVsV = 4;
          }
          else if (savedDataType == DRAROVEL_BandDataType.Unknown)
          {
            if(bitsPerBand[ 0 ] <= 8)
            {
              savedDataType = DRAROVEL_BandDataType.dtU8;
              HVsV = 1;
            }
            else
            {
              Array.Resize(ref PVsc, FBitWidth);
              savedDataType = DRAROVEL_BandDataType.dtU16;
              HVsV = 2;
            }
          }

          XVsR = -1;
          FIsNativeGridImage = true;
          FIsGridImage = true;

          // When no range is known, tags 340 and 341 (SMinSampleValue, SMaxSampleValue) hold the
          // float bits inline. They are split into four low-to-high bytes for BitConverter. The
          // minimum is taken for 32- or 64-bit floats, the maximum only for 32-bit.
          if(FMinZ == 0 && FMaxZ == 0)
          {
            j = findTag(340);
            if(j != -1)
            {
              //tiff is float
              if(savedDataType == DRAROVEL_BandDataType.dtF32 || savedDataType == DRAROVEL_BandDataType.dtF64)
              {
                _bytes[ 0 ] = (byte)( tags[ j ].Value & 0x000000ff );
                _bytes[ 1 ] = (byte)(( tags[ j ].Value & 0x0000ff00 ) >> 8) ;
                _bytes[ 2 ] = (byte)(( tags[ j ].Value & 0x00ff0000 ) >> 16) ;
                _bytes[ 3 ] = (byte)(( tags[ j ].Value & 0xff000000 ) >> 24) ;
  
                FMinZ = BitConverter.ToSingle(_bytes, 0);
              }
            }

            j = findTag(341);
            if(j !=  -1 )
            {
              if(savedDataType == DRAROVEL_BandDataType.dtF32)
              {
                _bytes[ 0 ] = (byte)( tags[ j ].Value & 0x000000ff );
                _bytes[ 1 ] = (byte)(( tags[ j ].Value & 0x0000ff00 ) >> 8) ;
                _bytes[ 2 ] = (byte)(( tags[ j ].Value & 0x00ff0000 ) >> 16) ;
                _bytes[ 3 ] = (byte)(( tags[ j ].Value & 0xff000000 ) >> 24) ;
                FMaxZ = BitConverter.ToSingle(_bytes, 0);
              }
            }

            // A range that is empty or reversed is replaced by inverted extremes and flagged in
            // vVsP. The 3D extent then takes its z values from that range.
            if(FMinZ >= FMaxZ)
            {
              FMaxZ = -3.4e+38f; FMinZ = 3.4e+38f;
              vVsP = true;
            }
            Extent3D = __Global.GisExtent3D(Extent.XMin, Extent.YMin, FMinZ, Extent.XMax, Extent.YMax, FMaxZ);
          }

          // Element 0 of each transparency array is set to 1 in grid mode.
          redTransp[ 0 ]   = 1 ;
          greenTransp[ 0 ] = 1 ;
          blueTransp[ 0 ]  = 1 ;
        }
        else
        {
          // Outside grid mode, an unknown type comes from the first band's depth of 8, 16 or 32
          // bits. Other depths stay Unknown.
          if(savedDataType == DRAROVEL_BandDataType.Unknown)
            switch(bitsPerBand[ 0 ])
            {
              case 8 : savedDataType = DRAROVEL_BandDataType.dtU8;  break;
              case 16: savedDataType = DRAROVEL_BandDataType.dtU16; break;
              case 32: savedDataType = DRAROVEL_BandDataType.dtU32; break;
            }
        }

        // The base setup runs only after all fields are set. Afterwards, 16-bit data turns on word
        // handling, and any color map zone makes MVF4 supply the divider.
        base.setUp() ;

        if(savedDataType == DRAROVEL_BandDataType.dtU16)
        {
            is48BitsPerPixel = true;
            if ((Params.Pixel.RedMapZones.Count > 0) || (Params.Pixel.GreenMapZones.Count > 0) || (Params.Pixel.BlueMapZones.Count > 0))
              wordDivider = (float)MVF4();
        }

        // realBitCount defaults to bitsPerPixel capped at 24, so 32 bits gives 24.
        if (realBitCount == 0)
        {
          realBitCount = bitsPerPixel;
          if (realBitCount > 24) realBitCount = 24;
        }

        // Bands are defined only when none exist yet, so an existing definition is kept.
        if (bandsDefinition.Bands.Count == 0)
          setBands();
          
      }
      catch( Exception ) {

        // any failure is reported as EGIS_Exception
        throw new EGIS_Exception( "0997 Unsupported TIFF format", Path , 0 ) ;
      }
    }

    /// <summary>
    /// Clean up of page decoders and tags
    /// </summary>
    internal void deleteFileSKIA() {
      // Decoders are freed from last to first, and each slot takes back what FreeObject leaves in
      // its reference before the array is dropped.
      if ( ( decoders != null ) && ( decoders.Length > 0 ) ) {
        for ( int _decoderIdx = decoders.Length - 1; _decoderIdx >= 0; _decoderIdx-- )
        {
          object _obj = decoders[_decoderIdx];
          LorlaRel.RTL.__Global.FreeObject( ref _obj ) ;
          decoders[_decoderIdx] = (DRAROVEL_FileTIFFDecoder)_obj;
        }
        decoders = null;
      }

      // Without tags and the strip table, setPageRaw must run again before data can be read.
      tags = null ;
      stripInfo = null ;

      // Resetting the scales lets the next page load derive its georeference again, because that
      // code runs only while both scales are zero.
      if (MVvx == 1)
      {
        scaleX = 0;
        scaleY = 0;
      }

      FCellWidth = 0;
      FCellHeight = 0;
    }
  }
}
