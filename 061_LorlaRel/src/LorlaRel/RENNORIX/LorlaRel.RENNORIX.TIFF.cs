/*
 * Saves and opens a TIFF-backed pixel layer, and supplies small static helpers that build JPEG
 * header bytes, read compression-related TIFF tags and turn GeoTIFF keys into info text and
 * coordinate systems. SaveData writes the layer tile by tile into a DRAROVEL_FileTIFF. A built
 * layer writes straight to Path; any other layer writes to a sibling temporary file that
 * replaceWorkingFiles swaps in once the TIFF object has been freed. PreRecognize opens the stream,
 * validates the header through checkTiff, reads the first directory, then calls Dormant and drops
 * the tables it read. Alive reopens streams only when they are missing, and Dormant frees the
 * decoders before deferring to the base class.
 */
using System;
using System.Text;

using LorlaRel.RTL;

namespace LorlaRel.RENNORIX
{
    /// <summary>
    /// Base TIFF layer - Raster.
    /// </summary>
    public partial class DRAROVEL_LayerTIFF : DRAROVEL_LayerPixel
    {
        #region overrides
        /// <summary>
        /// <inheritdoc/>
        /// </summary>
        public override void SaveData(
        )
        {

            // amewi and amehei are the tile width and height in pixels. outwidth and outheight
            // count tiles per row and per column, rounded up so a partial edge tile is still
            // written.
            int                    irsy, irsx, amewi , amehei ;
            int                    i, j, outheight, outwidth, nstrips ;
            DRAROVEL_FileTIFF          tifffile ;
            float[][]              data ;
            DRAROVEL_Extent            tif_ext = default(DRAROVEL_Extent) ;
            double                 xres, yres ;
            DRAROVEL_PixelFormat       pixel_format     ;
            bool                   transflag        ;
            DRAROVEL_LayerPixelSubFormat subformat       ;
            DRAROVEL_CompressionType   compression      ;
            DRAROVEL_PixelFormat       build_pix_format ;
            string                 temp_file        ;
            // tempPixels carries the tile pixel buffer together with the transparent color, and is
            // handed to NVvO by reference.
            Q29 tempPixels;
            tempPixels = default(Q29);


            // Nothing is written when the layer has no path or when MustSave reports nothing to
            // save.
            if( LorlaRel.RTL.__Global.IsStringEmpty( Path ) ) return;
            if( !MustSave() ) return;

            // A layer that is not built goes to a temporary file and is swapped in at the end. A
            // built layer is rewritten in place using its existing FSubFormat.
            if ( !isBuilt )
            {
                // Depth mapping: up to 8 bits gives Bit8, more than 24 gives RGB, and 9 to 24
                // gives ARGB.
                if ( bitsPerPixel <= 8 )
                    build_pix_format = DRAROVEL_PixelFormat.Bit8 ;
                else if ( bitsPerPixel > 24 )
                    build_pix_format = DRAROVEL_PixelFormat.RGB  ;
                else
                    build_pix_format = DRAROVEL_PixelFormat.ARGB ;

                // Any compression other than None is written as LZW.
                if ( compressionType != DRAROVEL_CompressionType.None )
                    compression = DRAROVEL_CompressionType.LZW ;
                else
                    compression = DRAROVEL_CompressionType.None ;

                // Native grid images are stored as Custom GRID data, so cell values rather than
                // colors are written. Every other layer becomes RGB.
                if ( FIsNativeGridImage )
                    subformat = new DRAROVEL_LayerPixelSubFormat(
                                  DRAROVEL_PixelFormat.Custom,
                                  false,
                                  DRAROVEL_PixelSubFormat.GRID,
                                  compression,
                                  1
                                ) ;
                else
                    subformat = new DRAROVEL_LayerPixelSubFormat(
                                  DRAROVEL_PixelFormat.RGB,
                                  false,
                                  DRAROVEL_PixelSubFormat.None,
                                  compression,
                                  1
                                ) ;

                // The temporary name is Path's folder part followed by "2" and Path's file name,
                // which keeps it in the same folder as the target.
                temp_file = __Global.GetFilePath( Path ) + "2" + __Global.GetFileName( Path );

                tifffile = new DRAROVEL_FileTIFF( temp_file,
                                              this.FExtent,
                                              this.FBitWidth,
                                              this.FBitHeight,
                                              subformat,
                                              96   ,
                                              this.CS
                                            ) ;
             }
            else
            {
                temp_file = "";
                tifffile = new DRAROVEL_FileTIFF(
                  this.Path,
                  this.FExtent ,
                  this.FBitWidth ,
                  this.FBitHeight ,
                  this.FSubFormat ,
                  96   ,
                  this.CS
                ) ;
            }
            try
            {
                if ( tifffile == null ) return;

                // Tiles are 512 by 512 unless either side is 512 or less, in which case the whole
                // image is one tile. For example, 300 by 2000 gives amewi 300 and amehei 2000.
                if ( (FBitHeight <= 512) || ( FBitWidth <= 512 ) )
                    amehei = FBitHeight ;
                else
                    amehei = 512 ;

                if ( (FBitWidth <= 512) || ( FBitHeight <= 512 ) )
                    amewi  = FBitWidth ;
                else
                    amewi = 512 ;

                // Tile counts round up. Width 1300 with 512-pixel tiles leaves a remainder of 276,
                // so outwidth becomes 3 and the last tile's extent reaches past the layer's right
                // edge.
                outwidth  = FBitWidth / amewi ;
                irsx      = FBitWidth % amewi ;
                if ( irsx > 0 )
                {
                    irsx = 0 ;
                    outwidth ++ ;
                }
                outheight = FBitHeight / amehei ;
                irsy      = FBitHeight % amehei ;
                if ( irsy > 0 )
                    outheight ++ ;

                // xres and yres are map units per pixel. They turn tile pixel offsets into the map
                // extent requested for each tile.
                xres  = ( FExtent.XMax - FExtent.XMin ) / FBitWidth ;
                yres  = ( FExtent.YMax - FExtent.YMin ) / FBitHeight ;


                if ( outwidth == 0 )
                {
                    outwidth = 1 ;
                    amewi    = irsx ;
                }

                try
                {
                    // Grid output path: a single amehei by amewi float buffer is allocated once
                    // and reused for every tile.
                    if ( tifffile.PixelFormat == DRAROVEL_PixelFormat.Custom )
                    {
                        data = new float[amehei][] ;
                        for( i = 0; i < amehei; i++)
                            data[i] = new float[amewi] ;

                        for( j = 0; j < outheight; j++ )
                        {
                            // Tiles run down from the top edge. With yres 2 and amehei 512, tile
                            // row j = 1 covers YMax - 1024 down to YMax - 2048.
                            tif_ext.YMax = FExtent.YMax - (j * (amehei * yres)) ;
                            tif_ext.YMin = tif_ext.YMax - (amehei * yres)    ;

                            for( i = 0; i < outwidth; i++ )
                            {
                                tif_ext.XMin = FExtent.XMin + (i * (amewi * xres)) ;
                                tif_ext.XMax = tif_ext.XMin + (amewi * xres)    ;

                                // The buffer is reset to no-data before each tile, so values from
                                // the previous tile do not remain where getGridData leaves cells
                                // unfilled.
                                setNoDataTable( data ) ;
                                getGridData( tif_ext, data );

                                // The tile goes to the pixel offset of its top-left corner: column
                                // i * amewi, row j * amehei.
                                tifffile.WriteGrid( i * amewi, j * amehei, data);
                            }
                        }
                    }
                    else
                    {
                        pixel_format = tifffile.PixelFormat ;
                        transflag = false ;
                        // Transparency handling applies only to ARGB output. transflag is set when
                        // the no-data color gives a nonzero result under either mask, and NVvO is
                        // then applied to every tile before it is written.
                        if ( pixel_format == DRAROVEL_PixelFormat.ARGB )
                        {
                            tempPixels.trcolor = ((int)NoDataColor.ARGB) & ((int)16777215)         ;
                            if ( tempPixels.trcolor != 0 ) transflag = true;
                            else if ( ( NoDataColor.ARGB & 4278190080u ) != 0u )
                                transflag = true ;
                        }

                        // One int per tile pixel, for example 512 * 512 = 262144 entries, sized
                        // once for all tiles.
                        nstrips = (int)(amewi*amehei)  ;
                        Array.Resize<int>( ref tempPixels.pix, (int)nstrips );
                        for( j = 0; j < outheight; j++ )
                        {
                            tif_ext.YMax  = FExtent.YMax - (j * (amehei * yres)) ;
                            tif_ext.YMin  = tif_ext.YMax - (amehei * yres)    ;

                            for( i = 0; i < outwidth; i++)
                            {
                                tif_ext.XMin = FExtent.XMin + (i * (amewi * xres)) ;
                                tif_ext.XMax = tif_ext.XMin + (amewi * xres)    ;

                                // Each tile starts fully transparent, then getBitmapData fills in
                                // the rendered pixels for the tile's extent.
                                setBmpTransparent( tempPixels.pix );
                                getBitmapData( tif_ext, tempPixels.pix, amewi, amehei );
                                if ( transflag )
                                    NVvO(
                                      ref tempPixels
                                    ) ;
                                tifffile.Write( i * amewi, j * amehei, tempPixels.pix, pixel_format, amewi, amehei) ;
                            }
                        }
                    }
                }
                finally
                {
                    // Only the buffer used by the branch taken is released.
                    if ( tifffile.PixelFormat == DRAROVEL_PixelFormat.Custom)
                        data = null;
                    else
                        tempPixels.pix = null ;
                }
            }
            finally
            {
                // FreeObject works on an object reference, so the file is passed through obj and
                // cast back. The temporary file is swapped in only after the TIFF file has been
                // freed, and only when one was used.
                object obj = tifffile;
                LorlaRel.RTL.__Global.FreeObject( ref obj );
                tifffile = (DRAROVEL_FileTIFF)obj;
                if ( temp_file != "" )
                    replaceWorkingFiles( temp_file ) ;
            }
        }
        /// <summary>
        /// Combines the base class result with the TIFF header checks. It returns false when the
        /// stream cannot be opened or checkTiff marks the file invalid. If the file does not exist,
        /// the base result is returned unchanged.
        /// </summary>
        public override bool PreRecognize(
          String      _path    ,
          ref String  _new_path
        )
        {
            bool      pre_recognized ;

            pre_recognized = base.PreRecognize( _path, ref _new_path ) ;
            if ( !__Global.SafeFileExists(_path) )
                return pre_recognized ;

            fileStream = openBufferedFileStream( _path ) ;

            if ( fileStream == null ) {
                pre_recognized = false ;
                return pre_recognized ;
                }
            // checkTiff sets isValid and the byte order. Every read after this depends on bigEndian
            // being correct.
            checkTiff( fileStream ) ;
            if (!isValid) {
                pre_recognized = false ;
                return pre_recognized ;
                }

            // For big-endian files qVvt is byte-swapped after checkTiff has determined the byte
            // order.
            if ( bigEndian )
                qVvt = __Global.SwapLongInt(qVvt);

            // The page offsets are collected first, and the first one locates the directory read
            // next.
            FPagesCount = initPageOffsets (fileStream);

            readDirectory(offsetValues[0]);

            KVFG();

            // isValid is tested again after the directory read and KVFG, so it is part of the
            // final result.
            pre_recognized = pre_recognized && ( isValid );

            // Recognition leaves the layer dormant and drops the per-file tables read during it.
            Dormant();

            jpegTables = null;
            offsetValues = null;
            fVvl = null;
            HVvk = null;
            fVvZ = null;

            return pre_recognized ;
        }

        /// <summary>
        /// Opens only the streams that are missing. When JVvD exceeds 1, it keeps both the main
        /// file and its ".ovr" companion open, and points fileStream at the main file for
        /// FCurrentPage up to JVvD, otherwise at the companion.
        /// </summary>
        public override void Alive()
        {
            if( LorlaRel.RTL.__Global.IsStringEmpty( Path ) ) return;
            // Built layers are skipped.
            if( isBuilt ) return;

            if ( JVvD > 1 )
            {
                if ( tiffFile == null )
                    tiffFile = openBufferedFileStream( Path ) ;
                if ( AVvj == null )
                    AVvj = openBufferedFileStream( Path + ".ovr") ;

                if ( fileStream == null )
                {
                    if ( FCurrentPage <= JVvD )
                        fileStream = tiffFile ;
                    else
                        fileStream = AVvj ;
                }
            }
            else
                if ( fileStream == null )
                    fileStream = openBufferedFileStream( Path ) ;
        }

        public override int DormantGain()
        {
            // Reports 0 when dormant mode is off and 10 otherwise.
            return DormantMode == DRAROVEL_LayerDormantMode.Off ? 0 : 10;
        }

        public override void Dormant(
        )
        {
            // Returns early when there is neither a path nor an open stream, or when dormant mode
            // is off.
            if ( LorlaRel.RTL.__Global.IsStringEmpty( Path ) && ( fileStream == null ) ) return;

            if ( DormantMode == DRAROVEL_LayerDormantMode.Off ) return;

            if ( decoders != null )
            {
                if ( decoders.Length > 0 )
                {
                    int i ;

                    // Decoders are freed from last to first, and then the array itself is dropped.
                    for( i = decoders.Length -1 ; i >= 0; i--)
                    {
                        DRAROVEL_FileTIFFDecoder fdecoder = decoders[i];
                        object obj = fdecoder;
                        LorlaRel.RTL.__Global.FreeObject( ref obj ) ;
                        fdecoder = (DRAROVEL_FileTIFFDecoder)obj ;
                    }
                    decoders = null;
                }
            }
            base.Dormant() ;
        }
        #endregion -> overrides
        #region meta
        /// <summary>
        /// Metadata class.
        /// </summary>
        public override DRAROVEL_Layer.MetaClass GetMetaClass()
        {
            return MetaClass.Instance;
        }
        #endregion -> meta
        #region -> refactored

        /// <summary>
        /// Appends a 255 byte at position len and advances len. jpt must already have room for it.
        /// </summary>
        internal static void writeMarkerPrefix(ref JpegHeaderState a)
        {
            a.jpt[a.len] = 255;
            a.len = a.len + 1 ;
        }

        /// <summary>
        /// Writes a 16-bit value high byte first: 0x1234 becomes 0x12 then 0x34, advancing len by
        /// 2.
        /// </summary>
        internal static void writeWordBE(ref JpegHeaderState a, ushort value)
        {
            a.jpt[a.len] = (byte)(value >> 8);
            a.len = a.len + 1 ;
            a.jpt[a.len] = (byte)value;
            a.len = a.len + 1 ;
        }

        /// <summary>
        /// Adds the 16 per-code-length counts at ac_dc_tab[0..15], which in a JPEG Huffman table
        /// gives the number of symbol values that follow them.
        /// </summary>
        internal static int sumHuffmanCounts(ref JpegHeaderState a)
        {
            int    idx;
            int    sum=0;

            for( idx = 0 ; idx <= 15 ; idx++ )
                sum += a.ac_dc_tab[idx];
            return( sum ) ;
        }

        internal static void readFillOrderTag(ref CompressionTagState a)
          {
            // Tag 266 sets fillOrder when present. Otherwise lidx is -1 and fillOrder is left as
            // it was.
            a.lidx = a.ob.findTag ( 266 ) ;
            if ( a.lidx != -1 )
                a.ob.fillOrder = (ushort)(a.ob.tags[ a.lidx ].Value);
          }

        internal static void readT6OptionsTag(ref CompressionTagState a)
          {
            // useCodecData is switched off only when tag 293 is present and its value has the 2
            // bit set. Otherwise it is unchanged.
            a.lidx = a.ob.findTag( 293 ) ;
            if ((a.lidx != -1) && ((a.ob.tags[ a.lidx ].Value & 2) != 0))
              a.ob.useCodecData = false;
          }

        internal static void readPredictorTag(ref CompressionTagState a)
          {
            // Both flags are cleared first, so a directory without tag 317 does not keep settings
            // from an earlier one. A value of 2 sets horizontal differencing, 3 sets float
            // differencing, and any other value leaves both flags false.
            a.ob.horizontalDifferencing = false;
            a.ob.floatDifferencing = false;
            a.lidx = a.ob.findTag( 317 ) ;
            if (a.lidx != -1)
              if ( a.ob.tags[ a.lidx ].Value == 2 )
                a.ob.horizontalDifferencing = true;
              else
                if ( a.ob.tags[ a.lidx ].Value == 3 )
                  a.ob.floatDifferencing = true;
          }

        internal static ushort readGeoWord(ref Y2E a)
          {
            ushort result = default(ushort);

            // Reads a two-byte word, swapped when the file is big-endian.
            a.oc.fileStream.ReadWord(
              ref result,
              2
            );
            if (a.oc.bigEndian)
                result = (ushort)(LorlaRel.RTL.__Global.Swap(result));
            return result;
          }

        internal static double readGeoDouble(ref Y2E a)
          {
            double result;

            // Reads with the byte order that matches the file.
            if (a.oc.bigEndian)
              result = a.oc.readDoubleBE(
              );
            else
              result = a.oc.readDoubleLE(
              );
            return result;
          }

        internal static double geoKeyDouble(ref Y2E a)
          {
            double result;
            int    idx;

            // Each geokey entry starting at k takes four slots, and slot k + 3 indexes
            // doubleparams here. A missing array or an out-of-range index yields NaN, which
            // selectValue treats as unset.
            idx = (int) a.geokeys[a.k + 3];
            if ( ( a.doubleparams == null ) || ( idx < 0 ) || ( idx >= a.doubleparams.Length ) )
              return double.NaN;
            result = a.doubleparams[idx];
            return result;
          }

        internal static int geoKeyInt(ref Y2E a)
          {
            int result;

            // For integer keys the value itself sits in slot k + 3.
            result = (int) a.geokeys[a.k + 3];
            return result;
          }

        internal static string geoKeyAscii(ref Y2E a)
          {
            string result;

            int    offset;
            int    count;

            // Slot k + 3 is the start offset in txt and slot k + 2 is the stored length, from
            // which the last character is dropped. With length 6 and offset 10, five characters
            // are taken from offset 10. Bad input yields "", and an over-long count is clipped to
            // the end of txt.
            offset = (int)a.geokeys[a.k + 3]+0;
            count  = (int)(a.geokeys[a.k + 2] - 1);
            if ( ( a.txt == null ) || ( offset < 0 ) || ( offset >= a.txt.Length ) || ( count <= 0 ) )
              return "";
            if ( count > a.txt.Length - offset )
              count = a.txt.Length - offset;
            result = LorlaRel.RTL.__Global.Copy(a.txt, offset, count);
            return result;
          }

        internal static void addInfoDouble(ref Y2E a, string key, double val)
          {
            // Each add* helper appends a CRLF line of the form "key = value" to FFileInfoGeoTIFF.
            a.oc.FFileInfoGeoTIFF = a.oc.FFileInfoGeoTIFF + "\r\n" + key + " = " + LorlaRel.RTL.__Global.DotFloatToStr(val);
          }

        internal static void addInfoInt(ref Y2E a, string key, int val)
          {
            a.oc.FFileInfoGeoTIFF = a.oc.FFileInfoGeoTIFF + "\r\n" + key + " = " + LorlaRel.RTL.__Global.IntToStr(val);
          }

        internal static void addInfoString(ref Y2E a, string key, string val)
          {
            string s;
            // Carriage returns become spaces and line feeds are removed, so a value stays on its
            // own line.
            s = LorlaRel.RTL.__Global.StringReplace( val, new string( (char)(13),1 ), new string( (char)(32),1 ), 1 )    ;
            s = LorlaRel.RTL.__Global.StringReplace( s, new string( (char)(10),1 ), "", 1 )    ;
            a.oc.FFileInfoGeoTIFF = a.oc.FFileInfoGeoTIFF + "\r\n" + key + " = " + s;
          }

        internal static void addInfoArray( ref Y2E a, string key, double[] val)
          {
            int k;

            // A null array gives just "key =" with no values.
            a.oc.FFileInfoGeoTIFF = a.oc.FFileInfoGeoTIFF + "\r\n" + key + " =";
            for ( k = 0 ; k <= ( val != null ? val.Length : 0 ) - 1 ; k++)
                a.oc.FFileInfoGeoTIFF = a.oc.FFileInfoGeoTIFF + " " + LorlaRel.RTL.__Global.DotFloatToStr(val[k]);
          }

        /// <summary>
        /// Returns the first non-NaN of v, d and v2, falling back to l. For example, v NaN and d 5
        /// give 5, whatever v2 is.
        /// </summary>
        internal static double selectValue(    ref Y2E a,
                     double l,
                     double v,
                     double d = double.NaN,
                     double v2   = double.NaN )
          {
            double rslt;

            if ( Double.IsNaN(v))
              if ( Double.IsNaN(d))
                if ( Double.IsNaN(v2))
                  rslt = l;
                else
                  rslt = v2;
              else
                rslt = d;
            else
              rslt = v;
            return rslt;
          }

        internal static double angularToBase(    ref Y2E a,
                     double l,
                     double v,
                     double d   = double.NaN,
                     double v2   = double.NaN )
          {
            double result;

            // The chosen value is converted with the angular unit aun. linearToBase does the same
            // with the linear unit lun.
            result = a.aun.ToBase(  selectValue(    ref a,  l,  v,  d,  v2 ) );
            return result;
          }

        internal static double linearToBase(    ref Y2E a,
                     double l,
                     double v,
                     double d    = double.NaN,
                     double v2   = double.NaN )
          {
            double result;

            result = a.lun.ToBase(  selectValue(    ref a,  l,  v,  d,  v2 ) );
            return result;
          }

        /// <summary>
        /// Text before the first '=' is the label and text after it is the value. A second '='
        /// empties the value and stops the scan. The value is returned only when the trimmed label
        /// is "ESRI PE String": "ESRI PE String = PROJCS[...]" gives " PROJCS[...]", leading space
        /// kept.
        /// </summary>
        internal static string extractEsriPeString( ref Y2E a, string s)
          {
            int i;
            bool start;
            StringBuilder temp;
            StringBuilder wkt ;
            string result = "";

            temp = new StringBuilder();
            wkt = new StringBuilder();
            try
            {
                start = false;
                for ( i = 0 ; i <= LorlaRel.RTL.__Global.StringLast(s) ; i++)

                  if ( s[i] == '=' )
                    if ( !start )
                      start = true;
                    else
                      { wkt.Clear() ; break; }
                  else
                    if ( !start )
                      temp.Append(s[i] );
                    else
                      wkt.Append(s[i] );
                   

                if ( LorlaRel.RTL.__Global.Trim(temp.ToString()) == "ESRI PE String" )

                  result = wkt.ToString() ;
            }
            finally
            {
                object obj = temp;
                LorlaRel.RTL.__Global.FreeObject( ref obj );
                temp = (StringBuilder)obj;
                obj = wkt;
                LorlaRel.RTL.__Global.FreeObject( ref obj );
                wkt = (StringBuilder)obj;
            }
            return result;
          }

        /// <summary>
        /// Tries the text as WKT first, then the value extracted as an ESRI PE string. The result
        /// is null when neither parses to a projected system.
        /// </summary>
        internal static DRAROVEL_CSProjectedCoordinateSystem projectedCsFromWkt( ref Y2E a, string wkt)
          {
            string s  ;
            DRAROVEL_CSCoordinateSystem cs ;
            DRAROVEL_CSProjectedCoordinateSystem result = null;

              cs = DRAROVEL_CSFactory.ByWKT( wkt )   ;

              if (cs is DRAROVEL_CSProjectedCoordinateSystem)
              {
                result = cs as DRAROVEL_CSProjectedCoordinateSystem;
                return result;
              }

              s  =extractEsriPeString( ref a, wkt ) ;

              cs = DRAROVEL_CSFactory.ByWKT(s)  ;

              if (cs is DRAROVEL_CSProjectedCoordinateSystem)
              {
                result = cs as DRAROVEL_CSProjectedCoordinateSystem;
                return result;
              }
            return result;
          }

        #endregion -> refactored
    }
}
