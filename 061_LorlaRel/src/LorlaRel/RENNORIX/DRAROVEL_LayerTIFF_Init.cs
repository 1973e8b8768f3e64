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
    internal void FVF7( int _page = 1 ) {
      DRAROVEL_Extent     extent    = new DRAROVEL_Extent() ;
      int             l1        ;
      int             j         ;
      DRAROVEL_FileTIFF_StripInfo32[] addr = null ;
      double []       modelTiePointTag = null ;
      UInt16 [][]     geoKeys   = null ;
      double []       modelTransformationTag = null ;
      double          mcsx      ;
      double          mcsy      ;
      UInt16 []       scrap     = new UInt16[ 3 ] ;


      try {

        if ( AVvj != null ) {
          if ( _page < JVvD ) {
            if ( fileStream != rVv7 )
              fileStream = rVv7 ;
            eVsp = bVva ;
          }
          else {
            if ( fileStream != AVvj )
              fileStream = AVvj ;
            eVsp = FVvM ;
          }
        }

        isBitsString  = false ;
        aVvd          = false ;
        wordShift     = -1 ;
        HVsV          = 3 ;

        FVsq = DRAROVEL_BandDataType.Unknown ;

        FCurrentPage = _page ;

        // read fields and tags
        PVFL( eVvh[ _page - 1 ] ) ;
        if ( !DVvA )
          return;

        swapBW       = false ;
        TVv0         = false ;
        HVve         = 0 ;

        KVFG() ;

        if ( _page > 1 ) {
          if ( MVvU == 4 )
            fVvl[ _page - 1 ] = false ;
          else
            fVvl[ _page - 1 ] = true ;
        }

        if ( DVvA ) {
          FMakerModel = "" ;
          j = uVFJ( 271 ) ;
          if ( j != -1 ) FMakerModel = tVFn( j ) ;
          j = uVFJ( 272 ) ;
          if ( j != -1 ) FMakerModel = FMakerModel + " " + tVFn( j ) ;

          if ( QVv6 && ( mVvG == DRAROVEL_CompressionType.JPEG ) )
          {
            if ( RVvX == 4 )
              mVvK = 4;
            else
              if ( MVvU == 2 )
            {
              if ( mVvK == 0 ) mVvK = 1;
            }
            else
              mVvK = 0;
          }

          if ( MVvU == 5 ) {
            DVvL = true ;
          }
          else
            if ( ( MVvU == 0 ) && ( bitsPerPixel == 1 ) ) {
              swapBW = true ;
            }
            else
              if ( MVvU < 0 ) {
                DVvA = false ;
                LorlaRel.RTL.__Global.Abort() ;
              }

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

        FBandsCount = RVvX;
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

        if ( ( bitsPerPixel == 1 )
          || ( bitsPerPixel == 2 )
          || ( bitsPerPixel == 4 )
          || ( bitsPerPixel == 8 )
        )
          colorsNo = (uint)( 1 << bitsPerPixel ) ;
        else
          colorsNo = 0;

        // length of lines in file
        realLineWidth = ((( wVvC * bitsPerPixel )  + ( 8 - 1 ) ) / 8 ) ;

        j = uVFJ( 284 ) ;
        if ( j != -1 ) {
          if ( ( pVvn[j].Value == 2 ) && ( ( FBandsCount > 1 ) ) )
            isPlanar1 = false ;
          else
            isPlanar1 = true ;
        }
        else
          isPlanar1 = true ;

        if ( lVvs ) {
          j = uVFJ( 322 ) ;
          if ( j != -1 )
            pVvg = (int)pVvn[j].Value ;
          else {
            pVvg = wVvC ;
            lVvs = false;
          }
          j = uVFJ( 323 ) ;
          if ( j != -1 ) {
            HVv3 = (int)pVvn[j].Value ;
            WVv2 = HVv3 ;
          }
          else {
            j = uVFJ( 278 ) ;
            if ( j != -1 ) {
              WVv2 = (int)pVvn[j].Value ;
              if ( ( WVv2 <= 0 ) || ( WVv2 > nVvf ) )
                WVv2 = nVvf ;
            }
            else
              WVv2 = nVvf ;
            HVv3 = WVv2 ;
          }
          WVv2 = HVv3 ;

          j = uVFJ( 324 ) ;
          if ( j == -1 )
            j = uVFJ( 273 ) ;

          SVvm = ( wVvC + pVvg - 1 ) / pVvg ;
          nVv8 = ( nVvf + HVv3 - 1 ) / HVv3 ;

          xVvi = SVvm * nVv8;

          if ( !isPlanar1 )
            xVvi = FBandsCount * xVvi;

          Array.Resize( ref hVv4, xVvi ) ;
          Array.Resize( ref addr , xVvi ) ;

          rVv9 = xVvi ;

          fileStream.Position = pVvn[j].Value ;
          if( eVsp ) {
            if ( rVv9 > 1 ) {
              for ( int i = 0; i <= rVv9 - 1; i++ )
                fileStream.ReadInt64( ref hVv4[i].StripOffsets, 8 ) ;
            }
            else
              hVv4[0].StripOffsets = pVvn[j].Value ;
          }
          else {
            if ( rVv9 > 1 ) {
              for ( int i = 0; i <= rVv9 - 1; i++ )
                fileStream.ReadCardinal( ref addr[i].StripOffsets, 4 ) ;
              if ( bigEndian ) {
                for ( int i = 0; i <= rVv9 - 1; i++ )
                  addr[i].StripOffsets = __Global.SwapLongInt(
                                            addr[i].StripOffsets
                                           );
              }
            }
            else
              addr[0].StripOffsets = (uint)pVvn[j].Value ;
          }

          j = uVFJ( 325 ) ;

          if ( eVsp ) {
            if ( j != -1 ) {
              fileStream.Position = pVvn[j].Value ;
              if ( rVv9 > 1 ) {
                fileStream.ReadInt64( ref hVv4[0].StripByteCounts, 8 ) ;
                if ( hVv4[0].StripByteCounts > ( pVvg * HVv3 * 4 ) ) {
                  fileStream.Position = pVvn[j].Value ;
                  for ( int i = 0; i <= rVv9 - 1; i++ ) {
                    hVv4[i].StripByteCounts = 0 ;
                    uint _k = 0;
                    fileStream.ReadCardinal( ref _k, 4 );
                    hVv4[i].StripByteCounts = _k ;
                  }
                }
                else {
                  for ( int i = 1; i <= rVv9 - 1; i++ )
                    fileStream.ReadInt64( ref hVv4[i].StripByteCounts, 8 ) ;
                }
              }
              else
                hVv4[0].StripByteCounts = pVvn[j].Value ;
            }
            else {
              // create undefined
              for ( int i = 0; i <= rVv9 - 1; i++ )
                hVv4[i].StripByteCounts = ( 3 * HVv3 * pVvg ) ;
            }
          }
          else {
            if ( j != -1 ) {
              fileStream.Position = pVvn[j].Value ;
              if ( rVv9 > 1 ) {
                for ( int i = 0; i <= rVv9 - 1; i++ )
                  fileStream.ReadCardinal( ref addr[i].StripByteCounts, 4 ) ;
                if ( bigEndian ) {
                  for ( int i = 0; i <= rVv9 - 1; i++ )
                    addr[i].StripByteCounts = __Global.SwapLongInt(
                                                addr[i].StripByteCounts
                                              ) ;
                }
              }
              else
                addr[0].StripByteCounts = (uint)pVvn[j].Value ;
            }
            else {
              // create undefined
              for ( int i = 0; i <= rVv9 - 1; i++ )
                addr[i].StripByteCounts = (uint)( ( 3 * HVv3 * pVvg ) ) ;
            }
            for ( int i = 0; i <= rVv9 - 1; i++ ) {
              hVv4[i].StripOffsets    = (long)addr[i].StripOffsets    ;
              hVv4[i].StripByteCounts = (long)addr[i].StripByteCounts ;
            }
          }
          Array.Resize( ref addr, 0 ) ;
        }
        else {
          SVvm = 1;
          nVv8 = 1;
          j = uVFJ( 278 ) ;

          if ( j != -1 ) {
            WVv2 = (int)pVvn[j].Value ;
            if ( ( WVv2 <= 0 ) || ( WVv2 > nVvf ) )
              WVv2 = nVvf ;
          }
          else
            WVv2 = nVvf ;
        }

        j = uVFJ( 320 ) ;

        if ( j != -1 ) {
          if ( !FIsNativeGridImage )
            SVFA( (int)pVvn[j].Count, pVvn[j].Value ) ;
        }
        else
          if (RVvX < 3) {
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
          intLineWidth = wVvC * 3;
          colorsNo = 0;
        }
        else
          intLineWidth = realLineWidth ;

        if ( QVv6 )
          BVF6() ;

        j = uVFJ( 274 ) ;
        if ( j != -1 )
          CVst = (short)pVvn[j].Value ;
        else
          CVst = 1 ;

        readGeoTiffCS();

        if ((scaleX==0)
          &&(scaleY == 0)
          )
        {
          setWorldFile(".tfw");
          if (__Global.GisIsSameExtent(Extent, __Global.GisExtent(0, 0, 0, 0)))
            setWorldFile(".tifw");
          if (__Global.GisIsSameExtent(Extent, __Global.GisExtent(0, 0, 0, 0)))
            setWorldFile(".tiffw");
        }

        if (is48BitsPerPixel)
        {
          if (isPlanar1)
          {// planar
            j = uVFJ(281);
            if (j != -1)
            {
              wordDivider = 1;
              fileStream.Position = pVvn[j].Value;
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
            j = uVFJ(281);
            if (j != -1)
            {
              fileStream.Position = pVvn[j].Value;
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

        if ((scaleX == 0) && ( scaleY == 0 ) )
        {
          j = uVFJ( 34735 ) ;
          if ( j != -1 ) {
            l1 = (int)( pVvn[j].Count / 4);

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

            fileStream.Position = pVvn[j].Value ;
            for ( int i = 0; i <= (int)( pVvn[j].Count / 4 - 1 ); i++ )
              for ( int k = 0; k <= 3; k++ )
                fileStream.ReadWord( ref geoKeys[ i ][ k ], 2 ) ;

            if ( bigEndian ) {
              for ( int i = 0; i <= (int)( pVvn[j].Count / 4 - 1 ); i++ )
                for ( int k = 0; k <= 3; k++ )
                  geoKeys[ i ][ k ] = (ushort)LorlaRel.RTL.__Global.Swap( geoKeys[ i ][ k ] ) ;
            }
          }

          mcsx =  0;
          mcsy = 0;

          j = uVFJ( 33922 );
          if ( j != -1 ) {
            l1 = (int)pVvn[ j ].Count ;

            Array.Resize( ref modelTiePointTag, l1);

            fileStream.Position = pVvn[j].Value ;
            for ( int i = 0; i <= (int)( pVvn[j].Count - 1 ); i++ ) {
              if ( bigEndian ) modelTiePointTag[i] = readDoubleBE();
                                      else
                                      modelTiePointTag[i] = readDoubleLE();
            }
          }

          j = uVFJ( 33550 );
          if ( j != -1 ) {
            fileStream.Position = pVvn[j].Value ;
            if ( bigEndian ) {
              mcsx =  readDoubleBE();
              mcsy = -readDoubleBE();
              if ( pVvn[j].Count == 3 ) readDoubleBE();
            }
            else {
              mcsx =  readDoubleLE();
              mcsy = -readDoubleLE();
              if ( pVvn[j].Count == 3 ) readDoubleLE();
            }
          }

          j = uVFJ( 34736 );
          if ( j != -1 ) {
            fileStream.Position = pVvn[j].Value ;
            l1 = (int)pVvn[ j ].Count ;
            Array.Resize<double>( ref modelTransformationTag, l1 ) ;
            for ( int i = 0; i <= (int)( pVvn[j].Count - 1 ); i++ ) {
              if ( bigEndian ) modelTransformationTag[i] = readDoubleBE();
                                      else
                                      modelTransformationTag[i] = readDoubleLE();
            }
          }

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
            if (scaleX == 0)
              scaleX = mcsx;
            if (scaleY == 0)
              scaleY = mcsy;
          }
          else {
            j = uVFJ( 34264 ) ;
            if ( j != -1 ) {
              fileStream.Position = pVvn[j].Value ;
              l1 = (int)pVvn[ j ].Count ;
              Array.Resize<double>( ref modelTransformationTag, l1 ) ;
              for ( int i = 0; i <= (int)( pVvn[j].Count - 1 ); i++ ) {
                if ( bigEndian ) modelTransformationTag[i] = readDoubleBE();
                                        else
                                        modelTransformationTag[i] = readDoubleLE();
              }

              bool isRotXN = false;
              double ytr   = modelTransformationTag[ 1 ] ;
              double xrot  = modelTransformationTag[ 4 ] ;
              scaleX   = modelTransformationTag[ 0 ] ;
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

              extent.XMin = modelTransformationTag[ 3 ] ;
              extent.XMax = modelTransformationTag[ 3 ] ;
              extent.YMin = modelTransformationTag[ 7 ] ;
              extent.YMax = modelTransformationTag[ 7 ] ;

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


        if ( TVv0 )
          vVFu();

        if (fileStream != null)
       {
        LorlaRel.RTL.__Global.SetLengthStr( ref FFileInfo, 0 ) ;
        {

         if (is48BitsPerPixel)
           HVve = 48 ;
         else
           if ( HVve == 0 )
             HVve = bitsPerPixel ;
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

         switch ( mVvG ) {
         case DRAROVEL_CompressionType.None :
             FFileInfo += "None";
             break ;
         case DRAROVEL_CompressionType.Huffman :
             FFileInfo += "CCITT Huffman RLE";
             break ;
         case DRAROVEL_CompressionType.CCITTRle :
             FFileInfo += "CCITT Fax Group 3";
             break ;
         case DRAROVEL_CompressionType.CCITTFax4 :
             FFileInfo += "CCITT Fax Group 4";
             break ;
         case DRAROVEL_CompressionType.JPEG :
             FFileInfo += "JPEG";
             break ;
         case DRAROVEL_CompressionType.ZLib :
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

         FFileInfo += LorlaRel.RTL.__Global.Format( "; %d/%d Page", new object[] { _page, FPagesCount } );

         j = uVFJ( 305 ) ;
         if (j != -1)
         {
             FSoftware = tVFn(j);
             if ((FSoftware != null) && (FSoftware.Length > 0))
                 FFileInfo += "; Software: " + FSoftware;
         }
         if ( !LorlaRel.RTL.__Global.IsStringEmpty( FMakerModel ) )
           FFileInfo += "; Maker and Model: " + FMakerModel;

         FFileInfo += FFileInfoGeoTIFF;
        }
       }

        if(FVsq == DRAROVEL_BandDataType.Unknown)
        {
          if(bitsPerBand[ 0 ] > 8)
          {
            if( Params.Pixel.GridBand > 0 )
            {
              nVs1 = true;
              FNoDataValue = (float)Params.Pixel.GridNoValue;
            }

            if(FNoDataValue < 0)
              FVsq = DRAROVEL_BandDataType.dtS16;
            else
              FVsq = DRAROVEL_BandDataType.dtU16;
          }
          else if (bitsPerBand[0] == 8)
             FVsq = DRAROVEL_BandDataType.dtU8;
        }

        byte[] _bytes = new byte[4];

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
              FVsq = DRAROVEL_BandDataType.dtS32;
              Array.Resize(ref gVsT, FBitWidth);
            }
            else
              FVsq = DRAROVEL_BandDataType.dtF32;
          }
          else if(HVve == 64)
          {
            Array.Resize(ref RVsX, FBitWidth);
            FVsq = DRAROVEL_BandDataType.dtF64;
            HVsV = 8;
          }
          else if(YVsS)
          {
            Array.Resize(ref WVsN, FBitWidth);
            FVsq = DRAROVEL_BandDataType.dtS16;
            HVsV = 2;
          }
          else if(hVsO)
          {
            Array.Resize(ref gVsT, FBitWidth);
            FVsq = DRAROVEL_BandDataType.dtS32;
            HVsV = 4;
          }
          else if (FVsq == DRAROVEL_BandDataType.Unknown)
          {
            if(bitsPerBand[ 0 ] <= 8)
            {
              FVsq = DRAROVEL_BandDataType.dtU8;
              HVsV = 1;
            }
            else
            {
              Array.Resize(ref PVsc, FBitWidth);
              FVsq = DRAROVEL_BandDataType.dtU16;
              HVsV = 2;
            }
          }

          XVsR = -1;
          FIsNativeGridImage = true;
          FIsGridImage = true;

          if(FMinZ == 0 && FMaxZ == 0)
          {
            j = uVFJ(340);
            if(j != -1)
            {
              //tiff is float
              if(FVsq == DRAROVEL_BandDataType.dtF32 || FVsq == DRAROVEL_BandDataType.dtF64)
              {
                _bytes[ 0 ] = (byte)( pVvn[ j ].Value & 0x000000ff );
                _bytes[ 1 ] = (byte)(( pVvn[ j ].Value & 0x0000ff00 ) >> 8) ;
                _bytes[ 2 ] = (byte)(( pVvn[ j ].Value & 0x00ff0000 ) >> 16) ;
                _bytes[ 3 ] = (byte)(( pVvn[ j ].Value & 0xff000000 ) >> 24) ;
  
                FMinZ = BitConverter.ToSingle(_bytes, 0);
              }
            }

            j = uVFJ(341);
            if(j !=  -1 )
            {
              if(FVsq == DRAROVEL_BandDataType.dtF32)
              {
                _bytes[ 0 ] = (byte)( pVvn[ j ].Value & 0x000000ff );
                _bytes[ 1 ] = (byte)(( pVvn[ j ].Value & 0x0000ff00 ) >> 8) ;
                _bytes[ 2 ] = (byte)(( pVvn[ j ].Value & 0x00ff0000 ) >> 16) ;
                _bytes[ 3 ] = (byte)(( pVvn[ j ].Value & 0xff000000 ) >> 24) ;
                FMaxZ = BitConverter.ToSingle(_bytes, 0);
              }
            }

            if(FMinZ >= FMaxZ)
            {
              FMaxZ = -3.4e+38f; FMinZ = 3.4e+38f;
              vVsP = true;
            }
            Extent3D = __Global.GisExtent3D(Extent.XMin, Extent.YMin, FMinZ, Extent.XMax, Extent.YMax, FMaxZ);
          }

          redTransp[ 0 ]   = 1 ;
          greenTransp[ 0 ] = 1 ;
          blueTransp[ 0 ]  = 1 ;
        }
        else
        {
          if(FVsq == DRAROVEL_BandDataType.Unknown)
            switch(bitsPerBand[ 0 ])
            {
              case 8 : FVsq = DRAROVEL_BandDataType.dtU8;  break;
              case 16: FVsq = DRAROVEL_BandDataType.dtU16; break;
              case 32: FVsq = DRAROVEL_BandDataType.dtU32; break;
            }
        }

        base.setUp() ;

        if(FVsq == DRAROVEL_BandDataType.dtU16)
        {
            is48BitsPerPixel = true;
            if ((Params.Pixel.RedMapZones.Count > 0) || (Params.Pixel.GreenMapZones.Count > 0) || (Params.Pixel.BlueMapZones.Count > 0))
              wordDivider = (float)MVF4();
        }

        if (realBitCount == 0)
        {
          realBitCount = bitsPerPixel;
          if (realBitCount > 24) realBitCount = 24;
        }

        if (bandsDefinition.Bands.Count == 0)
          MVFd();
          
      }
      catch( Exception ) {

        // any failure is reported as EGIS_Exception
        throw new EGIS_Exception( "0997 Unsupported TIFF format", Path , 0 ) ;
      }
    }

    /// <summary>
    /// Clean up of page decoders and tags
    /// </summary>
    internal void YVFD() {
      if ( ( zVvF != null ) && ( zVvF.Length > 0 ) ) {
        for ( int _decoderIdx = zVvF.Length - 1; _decoderIdx >= 0; _decoderIdx-- )
        {
          object _obj = zVvF[_decoderIdx];
          LorlaRel.RTL.__Global.FreeObject( ref _obj ) ;
          zVvF[_decoderIdx] = (DRAROVEL_FileTIFFDecoder)_obj;
        }
        zVvF = null;
      }

      pVvn = null ;
      hVv4 = null ;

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
