/*
 * Reads TIFF directory tags into this layer's fields and turns those fields into band definitions
 * and decoded lines. KVFG walks the parsed tags array in order and passes each recognized tag to a
 * handler that fills in size, bits per sample, compression, photometric, sample range, extra
 * samples, sample format, JPEG tables, subsampling and no-data fields. Several handlers read
 * bitsPerBand, bandsNo, compressionType or MVvU written by earlier handlers, so they depend on the
 * ascending tag order TIFF requires. setBands builds bandsDefinition from bandsMap, bit skips and
 * savedDataType, while overrideBandDefinition parses FForcedBandsDefinition and writes bandsMap
 * and the skips back from it. At read time eVFa picks a decoder and copies decoded bytes, bVFj
 * sets wordShift, lVFM clears the top byte of no-data pixels, and MVF4 samples rows for a scale
 * value.
 */
using System 			;

using LorlaRel.RTL		;

namespace LorlaRel.RENNORIX
{
	/// <summary>
    /// TIFF layer.
    /// </summary>
	public partial class DRAROVEL_LayerTIFF : DRAROVEL_LayerPixel
	{
		#region PRIVATE

		/// <summary>
		/// Fills bandsDefinition from the fields set while tags were read. pbd is indexed through
		/// bandsMap, so the content of each physical band lands in that band's slot. Any slot no
		/// branch assigns keeps the enum's default value.
		/// </summary>
		internal void setBands(
          ) {
			int            tmp;

			var pbd = new DRAROVEL_PixelBandContent[4];
            DRAROVEL_PixelBandCoding pbc;
            DRAROVEL_PixelBandSet    pbs;
            uint active;
            uint b;
            uint g;
            uint r;

            // One or two bands: the first band is either elevation data or a photo band, and the
            // band-set kind comes from swapBW, isGrayScaleImage and bitsPerPixel, checked in that
            // order.
            if ( bandsNo < 3 ) {
                if (FIsNativeGridImage) {
                    pbd[bandsMap[0]] = DRAROVEL_PixelBandContent.Dem;
                    pbs = DRAROVEL_PixelBandSet.Dem;
                } else {
                    pbd[bandsMap[0]] = DRAROVEL_PixelBandContent.Photo;
                    if (swapBW) {
                        pbs = DRAROVEL_PixelBandSet.Negative;
                    }
                    else if (isGrayScaleImage) {
                        pbs = DRAROVEL_PixelBandSet.Greyscale;
                    }
                    else if (bitsPerPixel <= 8) {
                        pbs = DRAROVEL_PixelBandSet.Rgb ;
                    }
                    else {
                        pbs = DRAROVEL_PixelBandSet.Greyscale;
                    }
                    // If no bits-per-sample value was recorded, the whole pixel width is taken as
                    // the first band's width.
                    if ( bitsPerBand[0] == 0 ) {
                        bitsPerBand[0] = (uint)bitsPerPixel;
                    }
                }

                active = 1;
                // A second band is alpha only when the extra-samples handler set alphaAssociated;
                // otherwise it is treated as a further photo band.
                if ( bandsNo == 2 ) {
                    r = 2;
                    if (alphaAssociated) {
                        pbd[bandsMap[1]] = DRAROVEL_PixelBandContent.Alpha;
                    }
                    else {
                        pbd[bandsMap[1]] = DRAROVEL_PixelBandContent.Photo;
                    }

                }
                else {
                    r = 0 ;
                }

                g = 0;
                b = 0;
            }
            else {
                // Three or more bands are mapped to red, green and blue through bandsMap. A fourth
                // band becomes alpha, which also switches the set to Argb.
                pbd[bandsMap[0]] = DRAROVEL_PixelBandContent.Red;
                pbd[bandsMap[1]] = DRAROVEL_PixelBandContent.Green;
                pbd[bandsMap[2]] = DRAROVEL_PixelBandContent.Blue;

                active = 1;
                r      = 2 ;
                g      = 3;

                b = 0;

                if (bandsNo > 3) {
                    if (alphaAssociated) {
                        pbd[bandsMap[3]] = DRAROVEL_PixelBandContent.Alpha;
                        pbs = DRAROVEL_PixelBandSet.Argb;
                    }
                    else {
                        pbd[bandsMap[3]] = DRAROVEL_PixelBandContent.Photo;
                        pbs = DRAROVEL_PixelBandSet.Rgb;
                    }
                }
                else {
                    b = 0;
                    pbs = DRAROVEL_PixelBandSet.Rgb;
                }
            }

            // Chooses one coding for all bands from savedDataType. Unsigned 8-bit data of at most
            // 8 bits per pixel is treated as palette-indexed.
            switch (savedDataType)
            {
                case DRAROVEL_BandDataType.dtU8 :
                    if (bitsPerPixel <= 8)
                        pbc = DRAROVEL_PixelBandCoding.Palette;
                    else
                        pbc = DRAROVEL_PixelBandCoding.Cardinal;
                break;

                case DRAROVEL_BandDataType.dtU16 :
                case DRAROVEL_BandDataType.dtU32 :
                    pbc = DRAROVEL_PixelBandCoding.Cardinal;
                break;
                case DRAROVEL_BandDataType.dtS8 :
                case DRAROVEL_BandDataType.dtS16 :
                case DRAROVEL_BandDataType.dtS32 :
                    pbc = DRAROVEL_PixelBandCoding.Integer;
                break;
                case DRAROVEL_BandDataType.dtF32 :
                case DRAROVEL_BandDataType.dtF64 :
                    pbc = DRAROVEL_PixelBandCoding.Float;
                break;

                // An unset or unlisted data type falls back on pixel width, and for 8 bits or
                // fewer it also records dtU8.
                default :
                    if (bitsPerPixel <= 8) {
                        pbc = DRAROVEL_PixelBandCoding.Palette;
                        savedDataType = DRAROVEL_BandDataType.dtU8;
                    }
                    else
                        pbc = DRAROVEL_PixelBandCoding.Cardinal;
                break;
            }


            // Existing bands are cleared before the set is defined, so calling this again rebuilds
            // the list rather than appending to it.
            bandsDefinition.ClearBands();
			bandsDefinition.SetBandSet(
				FMakerModel + "." + FSoftware,
				pbs,
				active,
				r,
				g,
				b
			);

			// At most four bands are added, matching the four-entry pbd array. For example,
			// bandsNo 5 gives tmp 3, so indices 0 to 3.
			tmp = bandsNo - 1;
			if ( tmp > 3 ) tmp = 3;
			for ( int i = 0 ; i <= tmp ; ++i ) {
				// The valid width is what remains after both skips. For example, 16 bits with 4
				// skipped on the left and 0 on the right gives 12 valid bits.
				bandsDefinition.AddBand(
						pbd[i],
						pbc,
						bitsSkipLeft[i],
						bitsPerBand[i] - bitsSkipLeft[i] - bitsSkipRight[i],
						bitsSkipRight[i]
					);
			}
		}

		/// <summary>
		/// Replaces the band layout with the one parsed from FForcedBandsDefinition. It writes each
		/// band's position back into bandsMap and its skips into bitsSkipLeft and bitsSkipRight, so
		/// later reads follow the forced layout.
		/// </summary>
		internal void overrideBandDefinition(
          ) {
            int i;

			bandsDefinition.ClearBands();
			bandsDefinition.FromString( FForcedBandsDefinition );

            // If the string produced no bands, bandsMap and the skip arrays are left as they were.
            if ( bandsDefinition.Bands == null ) return;

            foreach ( DRAROVEL_PixelBand bd in bandsDefinition.Bands ) {
                i = bandsDefinition.Bands.IndexOf( bd ) ;

                // bandsMap keeps red, green, blue and alpha in slots 0 to 3. An alpha band also
                // marks the layer as partly transparent.
                switch ( bd.Content ) {
                    case ( DRAROVEL_PixelBandContent.Alpha ) :
                        bandsMap[3] = i ;
                        alphaAssociated = true ;
                        isPartialTransparent = true;
                    break ;
                    case ( DRAROVEL_PixelBandContent.Red ) :
                        bandsMap[0] = i ;
                    break ;
                    case ( DRAROVEL_PixelBandContent.Green ) :
                        bandsMap[1] = i ;
                    break ;
                    case ( DRAROVEL_PixelBandContent.Blue ) :
                        bandsMap[2] = i ;
                    break ;
                    case ( DRAROVEL_PixelBandContent.Dem ) :
                        // FGridBand is one-based, so the first band gives 1.
                        FGridBand = i + 1 ;
                    break ;
                }

				bitsSkipLeft[i] = bd.SkipBefore;
				// The stated SkipAfter is kept only when the three parts add up to the band width;
				// otherwise the right skip is the remainder. For example, with 16 bits, SkipBefore
				// 0 and ValidBits 12, the sum 12 is not 16, so the right skip becomes 4.
				if ((bd.SkipBefore + bd.ValidBits + bd.SkipAfter) == bitsPerBand[i]) {
					bitsSkipRight[i] = bd.SkipAfter;
				}
				else {
					bitsSkipRight[i] = bitsPerBand[i] - bd.ValidBits - bd.SkipBefore;
				}
			}

		}

		/// <summary>
		/// Dispatches each parsed tag to its handler in array order. Handlers reject a file by
		/// clearing isValid rather than through the return value, which stays true.
		/// </summary>
		internal bool KVFG(
          ) {
			bool result = true;

			for ( int i = 0 ; i <= tagCount - 1 ; ++i ) {
				// Once a handler has cleared isValid, the remaining tags are not examined.
				if (!isValid) return result;

				switch( tags[i].Tag ) {
					case (256 /*LibTiff.TIFFTAG_IMAGEWIDTH*/     ) :
						kVFW( i );
					break;
					case (257 /*LibTiff.TIFFTAG_IMAGELENGTH    */ ) :
						cVFE( i );
					break ;
					case (258 /*LibTiff.TIFFTAG_BITSPERSAMPLE  */ ) :
						DVFI( i );
					break ;
					case (259 /*LibTiff.TIFFTAG_COMPRESSION   */ ) :
						SVFY( i );
					break ;
					case (262 /*LibTiff.TIFFTAG_PHOTOMETRIC    */ ) :
						lVFC( i );
					break ;
					case (280 /*LibTiff.TIFFTAG_MINSAMPLEVALUE   */ ) :
						PVFf( i );
					break ;
					case (281 /*LibTiff.TIFFTAG_MAXSAMPLEVALUE   */ ) :
						qVFx( i );
					break ;
					case (338 /*LibTiff.TIFFTAG_EXTRASAMPLES*/) :
						CVFl( i );
					break ;
					case (339 /*LibTiff.TIFFTAG_SAMPLEFORMAT*/) :
						RVFk( i );
					break ;
					case (347 /*LibTiff.TIFFTAG_JPEGTABLES */) :
						jVFZ( i );
					break ;
                    // This tag has no handler method; a value of 1 sets TVv0.
                    case (512) :
                        if ( tags[i].Value == 1 ) TVv0 = true;
					break ;
                    case (530 /*LibTiff.TIFFTAG_YCBCRSUBSAMPLING*/) :
                        JVFh( i );
                    break ;
                    case (42113/*LibTiff.GDAL_NODATA*/) :
						zVFw( i );
					break ;
				}
			}

			return result;
		}

		/// <summary>
		/// Stores the image width and keeps FBitWidth at the largest width seen.
		/// </summary>
		internal void kVFW(
		  int index
		  ) {
			imageWidth = (int)tags[index].Value;
			if ( FBitWidth < imageWidth )   {
				// With more than one page, any growth resets Extent to an all-zero extent.
				if ( FPagesCount > 1 ) Extent = __Global.GisExtent( 0.0, 0.0, 0.0, 0.0 );

				FBitWidth = imageWidth;
			}
		}
		internal void cVFE(
		  int index
		  ) {
			imageLength = (int)tags[index].Value;
			if ( FBitHeight < imageLength ) {
				if ( FPagesCount > 1 ) Extent = __Global.GisExtent( 0.0, 0.0, 0.0, 0.0 );
				FBitHeight = imageLength;
			}
		}
		/// <summary>
		/// Maps the compression tag value to compressionType and sets useCodecData for every
		/// compressed kind. The CCITT, LZW and ZLIB cases also read their companion tags through
		/// the helpers.
		/// </summary>
		internal void SVFY(
		  int index
		  ) {
			CompressionTagState frame = default(CompressionTagState);
			// The helper calls receive this layer through the frame's ob field.
			frame.ob = this;

			switch ( tags[index].Value ) {
				case 1 :
					useCodecData = false;
					compressionType = DRAROVEL_CompressionType.None;
				break;
				case 2 :
					useCodecData = true;
					compressionType = DRAROVEL_CompressionType.CCITTHuffmanRLE;
					readFillOrderTag( ref frame );
				break;
				case 3 :
					useCodecData = true;
					compressionType = DRAROVEL_CompressionType.CCITTFaxGroup3;
					readFillOrderTag( ref frame );
					readT6OptionsTag( ref frame );
				break;
				case 4 :
					useCodecData = true;
					compressionType = DRAROVEL_CompressionType.CCITTFaxGroup4;
					readFillOrderTag( ref frame );
					readT6OptionsTag( ref frame );
				break;
				case 5 :
					useCodecData = true;
					compressionType = DRAROVEL_CompressionType.LZW;
					readPredictorTag( ref frame );
				break;
				case 6 :
				case 7 :
					// JPEG data is accepted only with 8, 12 or 16 bits in the first band, so bits
					// per sample must already be known from tag 258.
					if ( ( bitsPerBand[0] != 8 ) &&
						 ( bitsPerBand[0] != 12 ) &&
						 ( bitsPerBand[0] != 16 ) )
						isValid = false;
					useCodecData = true;
					compressionType = DRAROVEL_CompressionType.JPEG;
				break;
				case 8 :
				case 32946 :
					useCodecData = true;
					compressionType = DRAROVEL_CompressionType.ZLIB;
					readPredictorTag( ref frame );
				break;
				case 32773 :
					useCodecData = true;
					compressionType = DRAROVEL_CompressionType.PackBits;
				break;
				// An unknown compression value makes the whole image invalid.
				default :
					isValid = false;
				break;
			}
		}
		/// <summary>
		/// Reads bits per sample for each band and adds them up into bitsPerPixel and
		/// bytesPerPixel. The tag count gives bandsNo, and the value is taken either inline or from
		/// a file offset, depending on count and type.
		/// </summary>
		internal void DVFI(
		  int index
		  ) {
			int     i;
			long    tmp;
			ushort  w = 0;

			bandsNo = (int)tags[index].Count;
			bitsPerPixel = 0;
			bytesPerPixel = 0;
			tmp = tags[index].Value;
			// A single band of 4, 8 or 16 bits is taken straight from the inline value.
			if ( ( bandsNo == 1 ) &&
				( ( tmp == 4 ) ||
					( tmp == 8 ) ||
					(tmp == 16 )   ) )
                {
					for ( i = 0 ; i <= bandsNo - 1 ; ++i ) {
						bitsPerBand[i] = (uint)tmp;
						bitsPerPixel = bitsPerPixel + (int)bitsPerBand[i];
						// Bytes per band are rounded up, so 12 bits need 2 bytes and 4 bits need
						// 1.
						bytesPerBand[i] = ( bitsPerBand[i] + 7 ) / 8;
						bytesPerPixel = bytesPerPixel + (int)bytesPerBand[i];
					}
					if ((bitsPerBand[0] % 8) != 0) {
						isBitsString = true;
					}

				}
                else {
					int tmpepc ;
					// The inline field holds 4 bytes in classic TIFF and 8 in BigTIFF, so it can
					// carry 2 or 4 SHORT values.
					if ( bigTiff )
						tmpepc = 1 * 4;
					else
						tmpepc = 1 * 2;

					// When the values fit inline as type 3, each band takes the low byte of the
					// current 16-bit slot, and the value is then shifted down by 16. For example,
					// 8 in each half gives two bands of 8 bits.
					if (  ( bandsNo <= tmpepc) &&
						( tags[index].VarType == 3 ) ) {
						for ( i = 0 ; i <= bandsNo - 1 ; ++i ) {
							bitsPerBand[i] = (uint)(255 & tmp);
							bytesPerBand[i] = ( bitsPerBand[i] + 7 ) / 8;
							tmp = tmp >> 16;
							bytesPerPixel = bytesPerPixel + (int)bytesPerBand[i];
							bitsPerPixel = bitsPerPixel + (int)bitsPerBand[i];
						}
						if ((bitsPerBand[0] % 8) != 0) {
							isBitsString = true;
						}
					}
					else {
						// Otherwise the value is a file offset to one 16-bit word per band,
						// byte-swapped for big-endian files.
						if ( bandsNo > 1 ) {
							fileStream.Position = ( tags[index].Value );
							for ( i = 0 ; i <= bandsNo - 1 ; ++i ) {
								fileStream.ReadWord( ref w, 2 );
								bitsPerBand[i] = w;
								if ( bigEndian )
									bitsPerBand[i] = LorlaRel.RTL.__Global.Swap((ushort)bitsPerBand[i]);
								bitsPerPixel = bitsPerPixel + (int)bitsPerBand[i];
								bytesPerBand[i] = ( bitsPerBand[i] + 7 ) / 8;
								if ((bitsPerBand[i] % 8) != 0) {
									isBitsString = true;
								}
								bytesPerPixel = bytesPerPixel + (int)bytesPerBand[i];
							}
						}
						else {
							// For a single band, a value above 100 is treated as an offset to the
							// real width rather than as the width itself.
							if ( tags[index].Value > 100 ) {
								fileStream.Position = ( tags[index].Value );
								fileStream.ReadWord( ref w, 2 );
								bitsPerBand[0] = w;
							}
							else {
								bitsPerBand[0] = (uint)tags[index].Value;
								bitsPerPixel = (int)bitsPerBand[0];
							}
							bytesPerBand[0] = ( bitsPerBand[0] + 7 ) / 8;
							bytesPerPixel = (int)bytesPerBand[0];
							if ((bitsPerBand[0] % 8) != 0) {
								isBitsString = true;
							}
						}
					}
				}

		}
		internal void lVFC(
		  int index
		  ) {
			// The photometric value is kept in MVvU, which JVFh reads later.
			MVvU = (int)tags[index].Value;
		}
		/// <summary>
		/// Records the minimum sample value for native grid images. A value above 32768 switches
		/// the layer to signed 16-bit data.
		/// </summary>
		internal void PVFf(
		  int index
		  ) {
		  ushort w;
			if ( FIsNativeGridImage ) {
				if ( YVsS )
					FMinZ = (short)tags[index].Value;
				else {
					if ( bigEndian )
						w = (ushort)__Global.SwapLongInt((uint)tags[index].Value);
					else
						w = (ushort)tags[index].Value;
					// For example, a raw word of 65535 sets YVsS and savedDataType dtS16, and the
					// cast to short makes FMinZ equal -1.
					if ( w > 32767 + 1 ) {
						YVsS = true;
						FMinZ = (short)tags[index].Value;
						savedDataType = DRAROVEL_BandDataType.dtS16;
					} else FMinZ = (float)w;
				}
			}
		}
		/// <summary>
		/// Records the maximum sample value as signed when PVFf or RVFk has already set YVsS, so
		/// tag 280 must come first.
		/// </summary>
		internal void qVFx(
		  int index
		  ) {
			if (FIsNativeGridImage) {
				if (YVsS)
					FMaxZ = (short)tags[index].Value;
				else
					FMaxZ = (float)tags[index].Value;
			}
		}
		/// <summary>
		/// Reads the first extra-samples value. If the value exceeds 10 it is treated as a file
		/// offset; otherwise it is used as it stands.
		/// </summary>
		internal void CVFl(
		  int index
		  ) {
			ushort w = 5;
			if ( tags[index].Value> 10 ) {
				fileStream.Position = (long)( tags[index].Value );
				fileStream.ReadWord( ref w, 2 );
			}
			else
				w = (ushort)tags[index].Value;

			// Alpha is associated only for values up to 2, with 8- or 16-bit samples and either 2
			// or 4 bands, so tag 258 must be read first.
			if ((w <= 2) && ((bitsPerBand[0] == 8) || (bitsPerBand[0] == 16)) && (bandsNo == 4 || bandsNo == 2)) {
				alphaAssociated = true;
				defaultPartialTransparent = true;
				isPartialTransparent = true;
			}
			else alphaAssociated = false;

		}
		/// <summary>
		/// Sets savedDataType from the sample-format tag using the first band's width, where 1 is
		/// unsigned, 2 signed and 3 floating point. Wide non-8-bit data can also mark the layer as
		/// a grid.
		/// </summary>
		internal void RVFk(
		  int index
		  ) {
			int               i;
			ushort[]          w = new ushort[ 20 ];
			uint              tagValue;
			ushort            count = (ushort)tags[index].Count;

			// With one value, the format sits inline. A signed value stores nothing for 32 bits
			// except hVsO, and for widths other than 8 it sets YVsS.
			if ( count == 1 ) {
				if ( tags[index].Value == 1 ) {
					if ( bitsPerBand[0] == 32 )
						savedDataType = DRAROVEL_BandDataType.dtU32;
					else
					if ( bitsPerBand[0] == 16 )
						savedDataType = DRAROVEL_BandDataType.dtU16;
					else
					if ( bitsPerBand[0] == 8 ) {
						savedDataType = DRAROVEL_BandDataType.dtU8;
						aVvd = false;
					}

				}
				else
				if ( tags[index].Value == 2 ) {
					if (  ( bitsPerBand[0] == 32 ) || ( HVve == 32 ) ) {
						hVsO = true;
					}
					else
					if (  ( bitsPerBand[0] == 8 ) ) {
						savedDataType = DRAROVEL_BandDataType.dtU8;
						aVvd = false;
					}
					else {
						YVsS = true;
					}
				}
				else
				if ( tags[index].Value == 3 ) {
					if ( bitsPerBand[0] == 32 )
						savedDataType = DRAROVEL_BandDataType.dtF32;
				}

				// Samples wider than 8 bits count as grid data when they are signed or float, or
				// when they are unsigned and a grid band was configured. In that case the no-data
				// value is taken from Params.
				if ((  ( tags[index].Value <= 1 ) && ( Params.Pixel.GridBand > 0 )||
					  ( tags[index].Value > 1 ) ) &&
					( bitsPerBand[0] > 8 ) ) {
					//  should be grid all time
					if ( MVvx <= 1 ) {
						FIsGridImage = true;
					}
					nVs1 = true;
					FNoDataValue = (float)Params.Pixel.GridNoValue;
					FAntialias = true;
				}
			} else {
				// With several values, 3 or more are read from the file offset, and fewer are
				// unpacked from the inline value. At most 20 are read.
				tagValue = (uint)tags[index].Value;

				if ( count >= 3 ) {
					fileStream.Position = tagValue;
				}

				for ( i = 0 ; ( i <= count - 1 ) && ( i < w.Length ) ; ++i ) {
					if ( count >= 3 ) {
						fileStream.ReadWord( ref w[i], 2 );
					} else {
						w[i] = (ushort)(tagValue & 255);
						tagValue >>= 16;
					}
					if (bigEndian && ( count >= 3 ))
						w[ i ] = (ushort)LorlaRel.RTL.__Global.Swap( w[ i ] );
				}

                // Only the first value decides the type. Float data with 3 to 6 bands sets aVvd;
                // other band counts make it a grid.
                if ( w[0] == 3 ) {
					if ( bitsPerBand[0] == 32 )
						savedDataType = DRAROVEL_BandDataType.dtF32;
					else if ( bitsPerBand[0] == 64 )
						savedDataType = DRAROVEL_BandDataType.dtF64;

					if ((bandsNo >= 3) && (bandsNo <= 6))
						aVvd = true;
					else
					{
						nVs1 = true;
						FIsGridImage = true;
					}
				} else if ( w[0] == 2 ) {
					if ( bitsPerBand[0] == 32 )
						savedDataType = DRAROVEL_BandDataType.dtS32;
					else if ( bitsPerBand[0] == 16 )
						savedDataType = DRAROVEL_BandDataType.dtS16;
					else if ( bitsPerBand[0] == 8 )
						savedDataType = DRAROVEL_BandDataType.dtS8;

					aVvd = false;
				} else if ( w[0] == 1 ) {
					if ( bitsPerBand[0] == 32 )
						savedDataType = DRAROVEL_BandDataType.dtU32;
					else if ( bitsPerBand[0] == 16 )
						savedDataType = DRAROVEL_BandDataType.dtU16;
					else if ( bitsPerBand[0] == 8 ) {
						savedDataType = DRAROVEL_BandDataType.dtU8;
						aVvd = false;
					}

				}
			}
		}
		/// <summary>
		/// Copies the JPEG tables tag data into jpegTables, but only once compression is known to
		/// be JPEG, so tag 259 must already have been handled.
		/// </summary>
		internal void jVFZ(
		  int index
		  ) {
		  DRAROVEL_FileTIFF_Tag64 tag = tags[index];
		  int len;

			if ( compressionType != DRAROVEL_CompressionType.JPEG ) {
				return;
			}

			len = (int) tag.Count;
			Array.Resize( ref jpegTables, len );
			fileStream.Position = (long) tag.Value;
			fileStream.Read( jpegTables, (int)tag.Count );

			// cut off everything after the first end-of-image marker
			for ( int i = 0; i <= ( len - 2 ); ++i ) {
				if ( ( jpegTables[ i ] == 0xFF ) && ( jpegTables[ i + 1 ] == 0xD9 ) ) {
					// For example, with len 10 and the marker bytes at 6 and 7, the array is cut
					// to 8 bytes. A marker ending exactly at the last byte needs no resize.
					if ( i != len - 2 )
						Array.Resize( ref jpegTables, i + 2 );
					break;
				}
			}
		}
		/// <summary>
		/// Splits the subsampling tag, with the upper 16 bits going to UVsb and the lower 16 to
		/// yVs5.
		/// </summary>
		internal void JVFh(
		  int index
		  ) {
			UVsb = (ushort)(tags[index].Value >> 16);
			yVs5 = (ushort)(tags[index].Value);

			// mVvK, later passed to ComponentsJpeg, is raised to at least 1 when MVvU holds 2;
			// otherwise it is reset to 0.
			if ( MVvU == 2 ) {
				if ( mVvK == 0 )  mVvK = 1;
			} else {
				mVvK = 0;
			}
		}
		/// <summary>
		/// Parses the GDAL no-data string into Params.Pixel.GridNoValue and FNoDataValue. If the
		/// value also fits an unsigned 32-bit range, it is stored in fVvE as a no-data color.
		/// </summary>
		internal void zVFw(
		  int index
		  ) {
            // The value is applied only while GridNoValue still holds -99999.0, so a value set
            // elsewhere takes precedence.
            if (this.Params.Pixel.GridNoValue != -99999.0)
				return;

			string sval = tVFn(index);

			try {
				double dval ;

                if (!LorlaRel.RTL.__Global.IsStringEmpty(sval))
                {
                    dval = LorlaRel.RTL.__Global.DotStrToFloat(sval);
				}
				else
				{
					return;
				}

                if ( sval == new string( '-' , 1 ) ) {
                    return;
                }
                // The value is clamped to the float range, so 5E+40 becomes 3.4E+38 and fits the
                // float cast below.
                if ( dval > 3.4E+38 ) {
					Params.Pixel.GridNoValue = 3.4E+38;
				}
				else
				if ( dval < -3.4E+38 ) {
					Params.Pixel.GridNoValue = -3.4E+38;
				}
				else
					Params.Pixel.GridNoValue = dval;

				FNoDataValue = (float)Params.Pixel.GridNoValue;

				// For example, 255.7 truncates to 255 and enables color matching in lVFM. Negative
				// values do not set fVvE.
				if (dval >= 0 && dval <= 4294967295)
				{
                    fVvE = (int)(uint)LorlaRel.RTL.__Global.TruncS(dval);
                    isColorNoDataGDAL = true;
				}

			}
			catch ( Exception ) {
				// do nothing
			}
		}

		/// <summary>
		/// Returns the tag's bytes as a string. Up to 4 bytes are unpacked from the inline value
		/// low byte first; otherwise Count bytes are read from the file offset.
		/// </summary>
		internal string tVFn(
		  int index
		  ) {
			byte[] b = null;
			int i;
			string s ;

			// For example, Count 2 takes b[0] from bits 0-7 and b[1] from bits 8-15 of the value.
			if ( tags[index].Count <= 4  ) {
				// local value
				i = (int)tags[index].Count;
				Array.Resize( ref b, i ) ;
				if(tags[index].Count > 0)
					b[0] = (byte)(tags[index].Value & 0xFF);
				if(tags[index].Count > 1)
					b[1] = (byte)((tags[index].Value & 0xFF00) >> 8);
				if(tags[index].Count > 2)
					b[2] = (byte)((tags[index].Value & 0xFF0000) >> 16);
				if(tags[index].Count > 3)
					b[3] = (byte)((tags[index].Value & 0xFF000000) >> 24);

				s = LorlaRel.RTL.__Global.ConvertAnsiString( b ) ;
			}
			else {

				fileStream.Position = ( tags[index].Value );
				i = (int)tags[index].Count;
				Array.Resize( ref b, i ) ;
				fileStream.Read( b, b.Length ) ;
				s = LorlaRel.RTL.__Global.ConvertAnsiString( b ) ;
			}

			return s;
		}

		/// <summary>
		/// Samples about 200 rows through getNativeLine and returns the largest non-no-data value
		/// divided by 255, for use as a scale.
		/// </summary>
		internal double MVF4(
          ) {
			int  row;
			int  step;
			int  size;
			int  i;
			float[] h = null;
            double  val ;
            int     len;
			double max     = -3.4E+38;
			double min     =  3.4E+38;

			// For example, 1000 rows give a step of 5, so rows 0, 5, 10 and so on are read. Fewer
			// than 200 rows are all read.
			if ( 200 > imageLength ) step = 1;									   // get some middle value
			else			   step = imageLength / 200;

            row = 0 ;

			size = bandsNo * imageWidth * (int)bytesPerBand[0];
			Array.Resize( ref h, size );

			// Three or more bands scan the first three values of each pixel; otherwise one value
			// per column is scanned.
			if ( bandsNo >= 3 )
				len = ( 3 * imageWidth );
			else
				len = imageWidth;

			while ( row < imageLength ) {
				getNativeLine( h, row, 0, imageWidth );

				for ( i = 0; i <= len - 1; ++i ) {
					val = h[i];
					if ( val != FNoDataValue ) {
						if ( val > max ) {
							max = val;
						}
						else
						if ( val < min ) {
							min = val;
						}
					}
				}
				row = row + step ;
			}
			// For example, a maximum of 510 gives 2.0. A zero result uses min/255 when min is
			// negative, otherwise 1.01.
			val = max / 255 ;
			if (val  == 0) {
				if ( min < 0 ) {
					val = min/255;
				}
				else {
						val = 1.01;
				}
			}

			Array.Resize( ref h, 0 );
			return val ;
		}

		/// <summary>
		/// Works out wordShift for the first band. When unset (-1) it is derived from the band
		/// width and left skip; when already set and the band has skips, it is forced to 8 minus
		/// the left skip.
		/// </summary>
		internal void bVFj(
          ) {
			if (wordShift == -1) {
				uint bitsPerSample = bitsPerBand[0] - bitsSkipLeft[0];
				uint modValue = bitsPerSample % 8;
				if (modValue == 0) {
					if ((bitsSkipLeft[0] == 0) && (bandsNo == 1)) {
						wordShift = aVF9() ;
					}
					else
					if (bitsSkipLeft[0] != 0) {
						wordShift = (int)(modValue + bitsSkipLeft[0]);
					}
					else {
						wordShift = aVF9() ;
					}

				}
				else {
					// For example, 12 bits with no skip leave a remainder of 4, so wordShift is 4;
					// a left skip of 2 on top gives 6.
					modValue = 8 - modValue;
					wordShift = (int)(modValue + bitsSkipLeft[0]);
				}

			}
			else
			if ( ( bitsSkipLeft[0] != 0  || bitsSkipRight[0] != 0 ) && wordShift != (int)(8 - bitsSkipLeft[0])  ) {
				// For example, a left skip of 3 sets wordShift to 5.
				wordShift = (int)(8 - bitsSkipLeft[0]);
			}
		}

		/// <summary>
		/// Clears bits 24-31 of every pixel in buffer[offset..offset+count-1] whose blue, green and
		/// red bytes (bits 0-7, 8-15, 16-23) match the no-data color held in fVvE.
		/// </summary>
		internal void lVFM(
		  int[] buffer,
		  int   offset,
		  int   count
          ) {
			int   i;
            ushort  r, g, be;
            bool    found;


            found = false;

            r = 0;
            g = 0;
            be = 0;
            // The color source is chosen in order: a 48-bit pixel shifts fVvE by wordShift to get
            // a grey level, a palette of 1 to 255 colors looks up fVvE, and otherwise fVvE 0-255
            // is used as a grey level.
            if (is48BitsPerPixel) {
                r = (ushort)((fVvE >> wordShift) & 0xFF);
                g = r;
                be = r;
                found = true;
            }
            else
            if ( ( colorsNo > 0)                &&
                 ( colorsNo < 256 )             &&
                 ( fVvE >= 0    ) &&
                 ( fVvE < 256     ) ) {
                 r = (ushort)(bitPalette[fVvE].R & 0xFF);
                 g = (ushort)(bitPalette[fVvE].G & 0xFF);
                 be = (ushort)(bitPalette[fVvE].B & 0xFF);
                 found = true;
            }
            else if (fVvE >= 0 && fVvE <= 255) {
                r = (ushort)(fVvE & 0xFF);
                g = r;
                be = r;
                found = true;
            }
            if ( found ) {
                for ( i = offset; i <= offset + count - 1; ++i ) {
                    // For example, fVvE 10 with no palette turns 0xFF0A0A0A into 0x000A0A0A.
                    // Without a color source, the buffer is left unchanged.
                    if ( ((buffer[i] & 0xFF) == be) && ((buffer[i] >> 8) & 0xFF) == g && ((buffer[i] >> 16) & 0xFF) == r ) {
                        buffer[i] = buffer[i] & 0xFFFFFF;
                    }
                }
            }
        }
		/// <summary>
		/// Decodes one line with the decoder selected for it, then copies count bytes starting at
		/// start in the decoder's line buffer into buffer at offset, and returns count.
		/// </summary>
		internal int eVFa(
          byte[]  buffer,
          int     offset,
          int     row,
          int     start,
		  int     count,
		  int     line = -1
          ) {
            int     s ;
            byte[]  b1 ;
            int     decoderIndex, stripIndex, stripRows, alignedRows ;
            int     lineTmp = line;
            int     bytes = row;
            // Without a line number, the row is split by rowsPerStrip. For example, 1000 rows in
            // 64-row strips align to 1024, so row 130 gives decoder 0, lineTmp 2 and bytes 2.
            if (line == -1) {
                decoderIndex = 0;
                if (!isPlanar1) {
                    alignedRows = (imageLength + rowsPerStrip - 1)/rowsPerStrip * rowsPerStrip;
                    decoderIndex = ( row / alignedRows );
                    lineTmp = ( row / rowsPerStrip );
                    bytes = ( row % rowsPerStrip);

                }

            }
            else {
                decoderIndex = line % SVvm;
                if (!isPlanar1) {
                    stripRows = SVvm * nVv8;
                    stripIndex = line / stripRows;
                    decoderIndex = ( decoderIndex + (stripIndex * SVvm) );
                }

            }
            // Decoders are created on first use.
            if ( ( decoders == null ) || ( decoders.Length == 0 ) ) prepareDecoders() ;

            if (compressionType == DRAROVEL_CompressionType.CCITTFaxGroup4) {
                decoders[decoderIndex].Group4DecodeLine(row, line);
            } else if (compressionType == DRAROVEL_CompressionType.CCITTFaxGroup3) {
                decoders[decoderIndex].Group3DecodeLine(row, line);
            } else if (compressionType == DRAROVEL_CompressionType.CCITTHuffmanRLE) {
                decoders[decoderIndex].HuffmanRLEDecodeLine(row, line);
            } else if (compressionType == DRAROVEL_CompressionType.LZW) {
                decoders[decoderIndex].LZWDecodeLine(bytes, lineTmp);
            } else if (compressionType == DRAROVEL_CompressionType.JPEG) {
                // The JPEG decoder's native flag is set only for this call and cleared afterwards,
                // so later decodes through the same decoder start unflagged.
                decoders[decoderIndex].JpegScale(AVvz);
                decoders[decoderIndex].ComponentsJpeg(mVvK);
                decoders[decoderIndex].NativeRequested(FIsGridImage);
                decoders[decoderIndex].JpegDecodeLine(row, line);
                decoders[decoderIndex].NativeRequested(false);
            } else if (compressionType == DRAROVEL_CompressionType.ZLIB) {
                decoders[decoderIndex].ZLIBDecodeLine(row, line);
            } else {
                // The final branch serves PackBits and every compression type not tested above.
                // Like LZW, it is given the in-strip position and strip number.
                decoders[decoderIndex].PackBitsDecodeLine(bytes, lineTmp);
            }
            s = start;
            b1 = decoders[decoderIndex].DecodeState.LineBuffer;

            // The copy reads b1 from index start and assumes the line buffer holds at least start
            // + count bytes.
            for ( int i = 0; i <= count - 1; ++i ) {
                buffer[offset + i] = b1[s + i];
            }

            return count ;
        }
        #endregion //-- methods
    }
}
//==================================== END =====================================
