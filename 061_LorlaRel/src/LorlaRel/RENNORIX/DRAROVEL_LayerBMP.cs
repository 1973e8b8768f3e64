/*
 * Reads Windows BMP images as a pixel layer and writes layer pixels back out as BMP files. setUp
 * parses the file and info headers from a stream or from Path, then sets the band layout, row
 * padding and row order that the line readers depend on. getLine and getLineBits find a row's
 * bytes from dataOffset, realLineWidth and the sign of signedHeight. getLinePixels turns raw bits
 * into ARGB pixels, and getLine splits 32-bit rows into colour bytes plus an alphaLine that
 * getAlphaLine later returns. importPixelData and SaveData both cut the image into tiles of at
 * most 1024 by 1024 pixels and hand each tile to a DRAROVEL_FileBMP writer.
 */
using System;
using System.IO;

using LorlaRel.RTL;
using LorlaRel.RENNORIX;

#pragma warning disable 1591

namespace LorlaRel.RENNORIX
{
    public partial class DRAROVEL_LayerBMP : DRAROVEL_LayerPixel
    {
        /// <summary>
        /// Carries getLinePixels' arguments and its raw byte buffer, so swapBytes and the 16-bit
        /// converters can work on them by reference.
        /// </summary>
        internal struct LinePixelsState
	    {
            public int _pixCount;
            /// <summary>
            /// Raw file bytes for the line, sized to _pixCount times bytesPerPixel.
            /// </summary>
            public byte[] buf;
            public int[] _buffer;
            public int _offset;
	    }
	    /// <summary>
	    /// Holds the pixel tile and the colour to blank out, shared between SaveData and
	    /// clearNoData.
	    /// </summary>
	    internal struct NoDataState
	    {
            public int[] pix;
            /// <summary>
            /// Low 24 bits of NoDataColor; alpha is not part of the match.
            /// </summary>
            public int trcolor;
	    }
	    /// <summary>
	    /// Working state of getLine, handed to splitAlpha by reference.
	    /// </summary>
	    internal struct LineReadState
	    {
            /// <summary>
            /// Pixel count of the row in splitAlpha, bytes / 4.
            /// </summary>
            public int lp;
            public int bytes;
            /// <summary>
            /// File position of the row in getLine; splitAlpha reuses it as the write cursor into
            /// _buffer.
            /// </summary>
            public long offset;
            public int _offset;
            public int soffset;
            public int sbuffoff;
            public int _start;
            public byte[] _buffer;
            /// <summary>
            /// Bytes read from the file: either a separate buffer with 4 or 2 bytes per pixel, or
            /// the caller's own buffer when no conversion is needed.
            /// </summary>
            public byte[] sbuffer;
            public DRAROVEL_LayerBMP mp;
	    }

		/// <summary>
		/// Height as stored in the header: positive means rows run bottom-up in the file, negative
		/// means top-down. It is 0 until setUp has read a header, which makes getLine defer to the
		/// base class.
		/// </summary>
		internal int signedHeight;
		/// <summary>
		/// Byte position of the first stored row, taken from bfOffBits.
		/// </summary>
		internal uint dataOffset;
		/// <summary>
		/// Padded row width times the absolute height, so the last stored row starts at dataOffset
		/// + dataSize - realLineWidth.
		/// </summary>
		internal uint dataSize;
		/// <summary>
		/// Set for 32-bit files, where getLine moves the fourth byte of each pixel into alphaLine.
		/// </summary>
		internal bool hasAlpha;
		/// <summary>
		/// Set for 15- and 16-bit files, whose 2-byte pixels getLine widens to 3 bytes.
		/// </summary>
		internal bool isDirectColor;
		/// <summary>
		/// Channel masks and shifts for 16-bit pixels. setUp uses the 5-6-5 values when compression
		/// is 3 and the 5-5-5 values otherwise.
		/// </summary>
		internal ushort maskRed;
		internal ushort maskGreen;
		internal ushort maskBlue;
		internal int shiftRed;
		internal int shiftGreen;
		internal int shiftGreenLow;
		internal int shiftRedLow;
		internal int shiftBlueLow;
		internal int shiftFill;
		/// <summary>
		/// Alpha of each column of the most recently read 32-bit row, one byte per pixel.
		/// </summary>
		internal byte[] alphaLine;
		internal DRAROVEL_BitmapInfoHeader bmpInfoHeader;
		internal DRAROVEL_BitmapFileHeader bmpFileHeader;

		protected internal override bool importPixelData(DRAROVEL_LayerPixel _layer)
		{
			// Copies _layer's image into a new BMP at Path tile by tile: full tiles row by row, a
			// narrower tile closing each row, then a shorter strip for the leftover height. It
			// returns false when Path is empty and true once every tile is written.
			DRAROVEL_Extent ext = default( DRAROVEL_Extent );
			DRAROVEL_LayerBMP lyr = this;
			int         row, col, tileWidth, tileHeight, restWidth, restHeight, colCount, rowCount, size;
			DRAROVEL_FileBMP bmpFile;
			object      obj;
			int[        ] pixels = null;
			double      pixelWidth, pixelHeight;
			DRAROVEL_PixelFormat pixelFormat;
			bool        abort = false;
			int         total, done;
			bool result;

			result = false;
			
			if ( LorlaRel.RTL.__Global.IsStringEmpty( lyr.Path ) )
			{
				return result; 
			}

			bmpFile = new DRAROVEL_FileBMP( lyr.Path, FProjectedExtent,
								 lyr.CellWidth, lyr.CellHeight,
								 FSubFormat, 96,
								 lyr.CS
								 );
			// A busy event with -1, -1 opens the export; the finally block raises the matching
			// closing event.
			if (FOnBusy != null)
				FOnBusy(this, new DRAROVEL_BusyEventArgs(-1, -1, abort));
			try
			{
				if ( bmpFile != null )
				{
					// Tiles are at most 1024 pixels each way, so an image within that limit is a
					// single tile.
					if ( FBitHeight <= 1024 )
						tileHeight = FBitHeight;
					else
						tileHeight = 1024;

					if ( FBitWidth <= 1024 )
						tileWidth = FBitWidth;
					else
						tileWidth = 1024;

					// Example: a width of 2500 gives tileWidth 1024, colCount 2 and restWidth 452,
					// so the right-edge strip starts at pixel 2048.
					colCount   = FBitWidth  / tileWidth;
					restWidth  = FBitWidth  % tileWidth;
					rowCount   = FBitHeight / tileHeight;
					restHeight = FBitHeight % tileHeight;
			
					// Map units per pixel, used to turn tile pixel positions into tile extents.
					pixelWidth  = ( FProjectedExtent.XMax - FProjectedExtent.XMin ) / FBitWidth;
					pixelHeight = ( FProjectedExtent.YMax - FProjectedExtent.YMin ) / FBitHeight;
					
					if ( rowCount > 0 )
					{
						// With no full-width tile, the whole width becomes one column and the
						// remainder strip is dropped.
						if ( colCount == 0 )
						{
							colCount = 1;
							tileWidth = restWidth;
							restWidth = 0;
						}

						size = tileWidth * tileHeight;
						Array.Resize<int>(ref pixels, size);
					}

					pixelFormat = FSubFormat.PixelFormat;
					// Progress counts only the full-height tiles; the leftover strips raise no
					// busy events.
					total = rowCount * colCount;
					done = 0;

					for ( row = 0; row < rowCount; ++ row )
					{
					    // Rows run from the top: row r starts at YMax - r*tileHeight*pixelHeight
					    // and extends downward.
					    ext.YMax = FProjectedExtent.YMax - row * (tileHeight * pixelHeight);
						ext.YMin = ext.YMax - tileHeight * pixelHeight;
										
						for ( col = 0; col < colCount; ++ col )
						{
						    ext.XMin = FProjectedExtent.XMin + col * (tileWidth * pixelWidth);
							ext.XMax = ext.XMin + tileWidth * pixelWidth;

							// The buffer goes through setBmpTransparent before each source fill.
							lyr.setBmpTransparent( pixels );
							_layer.GetBitmap( ext, pixels, tileWidth, tileHeight );
							bmpFile.Write( col*tileWidth, row*tileHeight, pixels, pixelFormat, tileWidth, tileHeight );
							
							// done is reported before it is incremented, so the first tile reports
							// 0 of total.
							if (FOnBusy != null)
								FOnBusy(this, new DRAROVEL_BusyEventArgs(done, total, abort));
							done++;
						}

						// The right-edge tile is measured back from XMax so that it ends exactly
						// at the extent edge.
						if ( restWidth != 0 )
						{
							size = restWidth * tileHeight;
							Array.Resize<int>(ref pixels, size);

							ext.XMin = FProjectedExtent.XMax - restWidth * pixelWidth;
							ext.XMax = FProjectedExtent.XMax;
							
							lyr.setBmpTransparent( pixels );
							_layer.GetBitmap( ext, pixels, restWidth, tileHeight );
							bmpFile.Write( colCount*tileWidth, row*tileHeight, pixels, pixelFormat, restWidth, tileHeight );

							// Restores the full tile size for the next row's tiles.
							size = tileWidth * tileHeight;
							Array.Resize<int>(ref pixels, size);
						}
					
					}

					// The bottom strip of restHeight rows sits at YMin and starts at pixel row
					// rowCount*tileHeight.
					if ( restHeight != 0 )
					{
					    ext.YMin = FProjectedExtent.YMin;
						ext.YMax = FProjectedExtent.YMin + restHeight * pixelHeight;

						if ( colCount > 0 ) 
						{		
							size = tileWidth * restHeight;
							Array.Resize<int>(ref pixels, size);

							for ( col = 0; col < colCount; ++ col )
							{
							    ext.XMin = FProjectedExtent.XMin + col*(tileWidth * pixelWidth);
								ext.XMax = ext.XMin + tileWidth * pixelWidth;

								lyr.setBmpTransparent( pixels );
								_layer.GetBitmap( ext, pixels, tileWidth, restHeight );
							    bmpFile.Write( col*tileWidth, rowCount*tileHeight, pixels, pixelFormat, tileWidth, restHeight );
							}
						}

						// Writes the bottom-right corner tile, restWidth by restHeight.
						if ( restWidth != 0 )
						{
							ext.XMin = FProjectedExtent.XMax - restWidth * pixelWidth;
							ext.XMax = FProjectedExtent.XMax;

							size = restWidth*restHeight;
							Array.Resize<int>(ref pixels, size);

							lyr.setBmpTransparent( pixels );
							_layer.GetBitmap( ext, pixels, restWidth, restHeight );
							bmpFile.Write( colCount*tileWidth, rowCount*tileHeight, pixels, pixelFormat, restWidth, restHeight );
						}
					}
					
					pixels = null;
					result = true;
				}//~if bmpFile
			}
			finally
			{
				// bmpFile is freed through FreeObject even when a tile fails, and the closing busy
				// event follows.
				obj = bmpFile;
				LorlaRel.RTL.__Global.FreeObject( ref obj );
				bmpFile = obj as DRAROVEL_FileBMP;

				if (FOnBusy != null)
					FOnBusy(this, new DRAROVEL_BusyEventArgs(-1, -1, abort));
			};

			return result;
		}

		/// <inheritdoc/>
		protected internal override void setUp()
         {
			// Parses the header once, since layers already built skip it. It then configures
			// bands, row size and the world file, and calls base.setUp. Any failure is rethrown as
			// a file read error for Path.
			DRAROVEL_LayerBMP lyr             = this;
			uint          color           = 0;
			
			if ( isBuilt ) 
				return;

			try 
			{
				// A supplied Stream is read from position 0 in preference to Path.
				if ( lyr.Stream != null ) {
				    lyr.Stream.Position=0;

					fileStream = new DRAROVEL_MemoryStream(lyr.Stream);
				}
				else
					fileStream = new DRAROVEL_FileStream(lyr.Path, 32u); 	

				// File header: type, size, two reserved words and the offset of the pixel data.
				fileStream.ReadWord    (ref bmpFileHeader.bfType     );
				fileStream.ReadCardinal(ref bmpFileHeader.bfSize     );
				fileStream.ReadWord    (ref bmpFileHeader.bfReserved1);
				fileStream.ReadWord    (ref bmpFileHeader.bfReserved2);
				fileStream.ReadCardinal(ref bmpFileHeader.bfOffBits  );
				dataOffset = bmpFileHeader.bfOffBits;

				// Info header fields in their on-disk order; each read advances the stream.
				fileStream.ReadCardinal(ref bmpInfoHeader.biSize         );
				fileStream.ReadInteger (ref bmpInfoHeader.biWidth        );
				fileStream.ReadInteger (ref bmpInfoHeader.biHeight       );
				fileStream.ReadWord    (ref bmpInfoHeader.biPlanes       );
				fileStream.ReadWord    (ref bmpInfoHeader.biBitCount     );
				fileStream.ReadCardinal(ref bmpInfoHeader.biCompression  );
				fileStream.ReadCardinal(ref bmpInfoHeader.biSizeImage    );
				fileStream.ReadInteger (ref bmpInfoHeader.biXPelsPerMeter);
				fileStream.ReadInteger (ref bmpInfoHeader.biYPelsPerMeter);
				fileStream.ReadCardinal(ref bmpInfoHeader.biClrUsed      );
				fileStream.ReadCardinal(ref bmpInfoHeader.biClrImportant );

				// realBitCount keeps the depth read from the file, because biBitCount is
				// overwritten further down.
				realBitCount = bmpInfoHeader.biBitCount;

				switch ( realBitCount )
				{
					case 1  :
					case 4  :
					case 8  :
						// Palette images read 2^bits four-byte entries right after the header, for
						// example 16 for 4-bit and 256 for 8-bit.
						int f = (1 << realBitCount) - 1;
						for ( int j = 0; j <= f; j++ )
						{
							fileStream.ReadCardinal(ref color);
							bitPalette[j].ARGB = color;
						}

						bitsPerBand [ 0 ] = (uint)realBitCount;
						bitsPerPixel      = (int)bitsPerBand[ 0 ];
						bytesPerPixel     = 1;
						bytesPerBand[ 0 ] = (uint)bytesPerPixel;
						FBandsCount     = 1;

						// Depths under 8 bits pack several pixels into each byte.
						if (realBitCount != 8)
							isBitsString = true;
						
						break;
					case 15 :
						// 15-bit pixels skip the top bit of the 16-bit word.
						bitsSkipLeft[ 0 ] = 1;
						bitsPerBand [ 0 ] = 6;
						bitsPerBand [ 1 ] = 5;		
						bitsPerBand [ 2 ] = 5;
						bytesPerBand[ 0 ] = 1;
						bytesPerBand[ 1 ] = 1;		
						bytesPerBand[ 2 ] = 1;
						bitsPerPixel      = realBitCount;
						bytesPerPixel     = 2;	
						FBandsCount       = 3;
						isBitsString      = true;
						break;
					case 16 :
						// Compression 3 selects a 5-6-5 layout; otherwise 5-5-5 is assumed.
						if ( bmpInfoHeader.biCompression == 3u ) 
						{
						    bitsPerBand[ 0 ] = 5;
							bitsPerBand[ 1 ] = 6;
						}
						else
						{
						    bitsPerBand[ 0 ] = 6;
							bitsPerBand[ 1 ] = 5;
						}
						
						bitsPerBand [ 2 ] = 5;
						bytesPerBand[ 0 ] = 1;
						bytesPerBand[ 1 ] = 1;
						bytesPerBand[ 2 ] = 1;
						bitsPerPixel      = realBitCount;
						bytesPerPixel     = realBitCount / 8; 
						FBandsCount       = 3;
						isBitsString      = true;
						break;
					case 24 :
					case 32 :
						bitsPerBand [ 0 ] = 8;
						bitsPerBand [ 1 ] = 8;
						bitsPerBand [ 2 ] = 8;
						bytesPerBand[ 0 ] = 1;
						bytesPerBand[ 1 ] = 1;
						bytesPerBand[ 2 ] = 1;
						bitsPerPixel      = realBitCount;
						bytesPerPixel     = realBitCount / 8;
						// Gives three bands for 24-bit and four for 32-bit, whose fourth byte is
						// alpha.
						FBandsCount       = bytesPerPixel;
						isBGR             = true;

						if (realBitCount == 32)
						{
							alphaAssociated = true;
							bitsPerBand [ 3 ] = 8;
							bytesPerBand[ 3 ] = 1;
						}
						
						break;
				}
				    
				if (( realBitCount == 15) || ( realBitCount == 16))
				{
					isDirectColor = true;
					if (( bmpInfoHeader.biCompression == 3u ) && ( realBitCount != 15 )) 
					{
						maskRed       = 0xf800;
						maskGreen     = 0x07e0;
						maskBlue      = 0x001f;
						shiftRed      = 11;
						shiftGreen    = 5;
						shiftGreenLow = 0;
						shiftRedLow   = 3;
						shiftBlueLow  = 2;
						shiftFill     = 3;
					}
					else
					{
						maskRed       = 0x7c00;
						maskGreen     = 0x03e0;
						maskBlue      = 0x001f;
						shiftRed      = 10;
						shiftGreen    = 5;
						shiftGreenLow = 0;
						shiftRedLow   = 3;
						shiftBlueLow  = 3;
						shiftFill     = 3;
					}
				}
				else
					isDirectColor = false;
				
				// Only uncompressed (0) and bit-field (3) data are accepted; any other compression
				// goes to Abort.
				if (( bmpInfoHeader.biCompression != 0 ) && ( bmpInfoHeader.biCompression != 3u ))  
					LorlaRel.RTL.__Global.Abort();

					FBitHeight  = bmpInfoHeader.biHeight;
					// int.MinValue is rejected because its absolute value does not fit in an int.
					if ( ( bmpInfoHeader.biWidth <= 0 ) || ( FBitHeight == 0 ) || ( FBitHeight == int.MinValue ) )
						LorlaRel.RTL.__Global.Abort();
					signedHeight  = FBitHeight;
					FBitHeight  = LorlaRel.RTL.__Global.Abs ( FBitHeight );

					FBitWidth = bmpInfoHeader.biWidth;

					// Rows are padded to a multiple of 4 bytes. At width 10, 24 bits gives 30
					// bytes padded to 32, and 1 bit gives 2 bytes padded to 4.
					long lineBytes = (( (long)FBitWidth * realBitCount + 7)  / 8 );
					while ( ( lineBytes % 4 ) != 0 )
						lineBytes ++;
					// The row size must fit in an int and the whole pixel area in a uint.
					if ( ( lineBytes > int.MaxValue ) || ( lineBytes * FBitHeight > uint.MaxValue ) )
						LorlaRel.RTL.__Global.Abort();
					realLineWidth = (int)lineBytes;
					
					dataSize = (uint)(realLineWidth * FBitHeight);
					
				    // For these depths the header's bit count is replaced with 24, while
				    // realBitCount still holds the file's depth.
				    if (( realBitCount == 1 ) || ( realBitCount == 4 ) || ( realBitCount == 8 ) ||
						( realBitCount == 15 ) || ( realBitCount == 16 ) || ( realBitCount == 32 ) )
					{
						int htonl;
						int bloat;
						htonl = 24;
						bloat = FBitWidth * 3;
						while ( ( bloat % 4 ) != 0 )
							bloat ++;
						bmpInfoHeader.biBitCount = (ushort)htonl;
					}
					
					// Check bpw or bmpw
					lyr.setWorldFile(".bpw");
					// A .bmpw file is tried only when the .bpw attempt left the extent all zeros
					// or both scales at zero.
					string wopath = __Global.GetPathNoExt(lyr.Path) + LorlaRel.RTL.__Global.UpperCase(".bmpw");
					if (__Global.SafeFileExists(wopath))
					{
						if ((__Global.GisIsSameExtent(lyr.Extent, __Global.GisExtent(0, 0, 0, 0))) ||
							((scaleX == 0.0) && (scaleY == 0.0)))
						{
							lyr.setWorldFile(".bmpw");
						}
					}
                    // Bit-field files are recorded as uncompressed 24-bit once setup is done.
                    if (bmpInfoHeader.biCompression == 3u)
                    {
						bmpInfoHeader.biCompression = 0u;
						bmpInfoHeader.biBitCount = 24;
					}
					else
						hasAlpha = false;
					
					// A 32-bit file keeps one alpha byte per column.
					if (realBitCount == 32)
					{
					    Array.Resize<byte>(ref alphaLine, FBitWidth);
						hasAlpha = true;
					}

					// base.setUp runs only after the band fields and the header are settled.
					base.setUp();
			
				// File age is taken only when Path names an existing file.
				if ( __Global.SafeFileExists(lyr.Path) )
					FAge = __Global.GisFileAge( lyr.Path );

				FFileInfo = LorlaRel.RTL.__Global.Format("Windows Bitmap (BMP)\r\n%d x %d; %d bit",
											new Object[] { FBitWidth, 
												FBitHeight, realBitCount
											}
											);

			} 
			catch ( Exception ) { 
				// Any exception raised while parsing surfaces as a file read error that names
				// Path.
				throw new EGIS_Exception( __Global._rsrc(__Global.GIS_RS_ERR_FILEREAD), lyr.Path, 0 ) ;
			} 
		}

		/// <inheritdoc/> 
		protected internal override int getLinePixels(
			int[ ] _buffer     ,
			int    _offset     ,
			int    _linenr     ,
			int    _pixStart   ,
			int    _pixCount  
			)
		{
			// Built layers use the base reader. For file layers, the line's raw bytes are read and
			// turned into pixels by convertBitsToPixels; 16-bit files are then rewritten by the
			// 565 or 555 converter.
			var state = new LinePixelsState();
			state._pixCount = _pixCount;
			state._buffer = _buffer;
			state._offset = _offset;
			int         result;

			if ( isBuilt )
			{
				return base.getLinePixels(state._buffer,
										_offset,
										_linenr,
										_pixStart,
										state._pixCount
										);
			} 
			else
			{
				if ( bytesPerPixel == 0 )
				{
					if ( isBuilt ) 
					{
						bitsPerPixel = 32;
						bytesPerPixel = 4;
						FBandsCount = 4;
						bitsPerBand[ 0 ] = 8;
						bitsPerBand[ 1 ] = 8;
						bitsPerBand[ 2 ] = 8;
						bitsPerBand[ 3 ] = 8;
						bytesPerBand[ 0 ] = 1;
						bytesPerBand[ 1 ] = 1; 
						bytesPerBand[ 2 ] = 1;
						bytesPerBand[ 3 ] = 1;
						alphaAssociated = true;
						isBGR = true;
					} 
					else 
					{
						// When no depth is set yet, one byte and one band per pixel are assumed.
						bytesPerPixel = 1;
						FBandsCount = bytesPerPixel;
						bitsPerBand[ 0 ] = (uint)bytesPerPixel;
						bytesPerBand[ 0 ] = (uint)bytesPerPixel;
					}
				}

				int length;
				// One buffer slot per byte of each pixel; for 1- and 4-bit files this is more than
				// the packed bytes getLineBits reads.
				length = state._pixCount * bytesPerPixel;
				Array.Resize<byte>(ref state.buf, length);

				getLineBits( state.buf, 0, _linenr, _pixStart, state._pixCount);

				// BMP stores 16-bit words low byte first; swapping puts the high byte first, as
				// the converters expect.
				if ( realBitCount == 16 )
					swapBytes(ref state);

				result = convertBitsToPixels(state.buf,
										0,
										state._buffer,
										_offset,
										_pixStart,
										state._pixCount
										);

				// The 16-bit converters overwrite the pixels convertBitsToPixels wrote. Six green
				// bits, which setUp gives the 5-6-5 layout, select convert565Pixels.
				if ( realBitCount == 16 )
				{
					if ( bitsPerBand[ 1 ] == 6 )
						convert565Pixels(ref state);
					else
						convert555Pixels(ref state);
				}
			}

			return result;
		}

		/// <summary>
		/// Swaps the two bytes of each of the first _pixCount words in buf, so buf must hold at
		/// least 2 * _pixCount bytes.
		/// </summary>
		internal static void swapBytes(ref LinePixelsState a)
		{
			byte temp;
			int  i;

			//load 2x8bit pixels and reverse order in every 16_bit word
			int tVar = a._pixCount-1;
			for ( i = 0; i<=tVar; ++i)	
			{
				temp = a.buf[2*i];
				a.buf[2*i] = a.buf[2*i+1];
				a.buf[2*i+1] = temp;
			}
		}

		/// <summary>
		/// Turns the _pixCount swapped 16-bit words of buf (high byte first) into ARGB pixels of
		/// _buffer from _offset, for the 5-6-5 layout (red 5, green 6, blue 5 bits).
		/// </summary>
		internal static void convert565Pixels(ref LinePixelsState a)
		{
			int tVar = a._pixCount-1;
			for ( int i = 0; i<=tVar; ++i)
			{
				// Example: bytes 0xF8, 0x00 give w = 0xF800, so r = 31, g = 0 and b = 0, and the
				// pixel is opaque red 0xFFFF0000.
				int w = ( a.buf[2*i] << 8 ) | a.buf[2*i+1];
				int r = ( w >> 11 ) & 0x1F;
				int g = ( w >> 5 ) & 0x3F;
				int b = w & 0x1F;
				// Each channel is scaled to 0..255 by multiplying by 255 before dividing, so a
				// full field maps to 255 and zero stays zero. Alpha is always 0xFF.
				a._buffer[a._offset+i] = unchecked((int)0xFF000000) | ( ( r * 255 / 31 ) << 16 ) | ( ( g * 255 / 63 ) << 8 ) | ( b * 255 / 31 );
			}
		}

		/// <summary>
		/// Turns the _pixCount swapped 16-bit words of buf (high byte first) into ARGB pixels of
		/// _buffer from _offset, for the 5-5-5 layout (top bit unused, 5 bits per colour).
		/// </summary>
		internal static void convert555Pixels(ref LinePixelsState a)
		{
			int tVar = a._pixCount-1;
			for ( int i = 0; i<=tVar; ++i)
			{
				// Example: 0x7FFF gives 31 in every channel and the pixel 0xFFFFFFFF; the top bit
				// is masked out.
				int w = ( a.buf[2*i] << 8 ) | a.buf[2*i+1];
				int r = ( w >> 10 ) & 0x1F;
				int g = ( w >> 5 ) & 0x1F;
				int b = w & 0x1F;
				a._buffer[a._offset+i] = unchecked((int)0xFF000000) | ( ( r * 255 / 31 ) << 16 ) | ( ( g * 255 / 31 ) << 8 ) | ( b * 255 / 31 );
			}
		}

		/// <inheritdoc/>
		protected internal override int getLine(
			byte[      ]     _buffer  ,
			int              _offset  ,
			int              _linenr  ,
			int              _start   ,
			int              _bytes  
									)
		{
			// Delivers a row's bytes at 3 bytes per pixel for 32-, 16- and 15-bit files,
			// converting from the file's layout. It returns the count of bytes read from the file,
			// not the count delivered.
			DRAROVEL_LayerBMP l      = this;

			var state = new LineReadState();
			state._offset = _offset;
			state._start = _start;
			state._buffer = _buffer;
			state.mp = this;

			int    start;
			int    result;			


			// bitmaps with already stored buffers
			try   
			{
				// A zero signedHeight means no header has been parsed, so stored buffers are read
				// by the base class.
				if ( signedHeight == 0 )
				    return base.getLine( state._buffer, state._offset, _linenr, state._start, _bytes );

				if ( hasAlpha )
				{ 
					// 32 bit colors  color24 + alpha8 
					state.bytes = (_bytes / 3) * 4;
					Array.Resize<byte>(ref state.sbuffer, state.bytes);
					state.sbuffoff = 0;
					start = (_start / 3) * 4;
				}
				else
					if ( isDirectColor )
					{ 
						// 15 or 16 bit colors
						state.bytes = (_bytes / 3) * 2;
						Array.Resize<byte>(ref state.sbuffer, state.bytes);
						state.sbuffoff = 0;
						start = (_start / 3) * 2;
					}
					else
					{
						// Other depths are read straight into the caller's buffer.
						state.sbuffer = state._buffer;
						state.sbuffoff = state._offset;
						state.bytes = _bytes;
						start = _start;
					}

					if ( signedHeight > 0)
						state.offset = dataOffset + dataSize + start - ( _linenr + 1 ) * realLineWidth;
					else
						state.offset = dataOffset + start + _linenr * realLineWidth;

					fileStream.Seek(state.offset, SeekOrigin.Begin);

					result = fileStream.Read(state.sbuffer, state.sbuffoff, state.bytes);

					// The file-sized buffer is repacked into the caller's buffer only after the
					// read.
					if ( hasAlpha )
						splitAlpha(ref state);
					else
						if ( isDirectColor )
							expandDirectColor(ref state);

			} 
			catch ( Exception ) { 
				throw new EGIS_Exception( __Global._rsrc(__Global.GIS_RS_ERR_FILEREAD), l.Path, 0 );
			} 

			return result;
		}

		/// <summary>
		/// Copies the first three bytes of each 4-byte pixel in sbuffer to _buffer, starting at
		/// _offset, and stores the fourth byte in alphaLine at column _start / 3 + i. It marks the
		/// layer partially transparent when any alpha byte is nonzero; that flag is never cleared
		/// here.
		/// </summary>
		internal static void splitAlpha(ref LineReadState a)
		{
			int         i, k ;

			a.lp = a.bytes /4 ;
			a.offset = a._offset;
			a.soffset = a.sbuffoff;
			
			uint alphaSum = 0;
			int  pixStart = a._start / 3;

			int tVar = a.lp-1;
			for ( i = 0; i <= tVar; ++i)
			{
				int tVar2 = 2;
				for ( k = 0; k <= tVar2; ++k)
				{
					a._buffer[(int)(a.offset + k)] = a.sbuffer[(int)(a.soffset + k)];
				}

				alphaSum += a.sbuffer[a.soffset + 3]; 
				a.mp.alphaLine[pixStart + i] = (byte)a.sbuffer[(int)(a.soffset + 3)];
				a.offset += 3;
				a.soffset += 4;
			}

			a.sbuffer = null;

			if ( alphaSum != 0 )
				a.mp.isPartialTransparent = true;
		}

		#region Alpha lines support
		/// <inheritdoc/> 
		protected internal override int getAlphaLine(byte[] _buffer,
													 int    _offset,
													 int    _linenr,
													 int    _start,
													 int    _bytes
													 )
		{
			// The stored alphaLine belongs to the last row getLine read, whatever _linenr asks
			// for, so getLine must run for that row first. Without a stored alphaLine the base
			// class fills the buffer. _bytes is returned either way.
			int i;
			int result = _bytes;

			if ( alphaLine == null )
				base.getAlphaLine( _buffer, _offset, _linenr, _start, _bytes );
			else
			{
				int tVar = _bytes-1;
				for ( i = 0; i <= tVar; ++i)
				{
					_buffer[_offset + i] = alphaLine[_start + i];
				}
			}

			return result;
		}
		#endregion

		/// <inheritdoc/>
		protected internal override int getLineBits(
				byte[ ] _buffer    ,
				int     _offset    ,
				int     _linenr    ,
				int     _pixStart  ,
				int     _pixCount 
			) 
		{
			// Line numbers past the bottom are clamped to the last row.
			int line = _linenr;
			if ( line >= baseCellHeight ) 
				line = baseCellHeight - 1 ;
			int firstByte;
			// Byte span of the requested pixels. For 4-bit, pixStart 3 and count 5 give firstByte
			// 1, lastByte 3 and Count 3; for 24-bit, pixStart 2 and count 4 give 6, 15 and 12.
			firstByte = _pixStart*bitsPerPixel/8;
			int lastByte;
			lastByte = (_pixStart + _pixCount - 1)*bitsPerPixel/8;
			int Count;
			Count = lastByte - firstByte + (bitsPerPixel+7)/8;
			int fileOffset;

			// An in-memory oBitmap supplies 4 bytes per pixel, lowest byte first; the return value
			// is still Count.
			if (oBitmap!=null)
			{
				int pos = _offset;
				fileOffset = line*FBitWidth+_pixStart;
				int tVar = _pixCount-1;
				for ( int i = 0; i <= tVar; ++i)
				{
					_buffer[pos] = (byte)(oBitmap[fileOffset]&0xFF);
					pos++;
					_buffer[pos] = (byte)((oBitmap[fileOffset]>>8)&0xFF);
					pos++;
					_buffer[pos] = (byte)((oBitmap[fileOffset]>>16)&0xFF);
					pos++;
					_buffer[pos] = (byte)(oBitmap[fileOffset]>>24);
					pos++;
					fileOffset++;
				}
				return Count;
			}

			// Uses the same row addressing as getLine: bottom-up files count back from the end of
			// the pixel data.
			if ( signedHeight > 0)
				fileOffset = (int)(dataOffset + dataSize + firstByte - ( line + 1 ) * realLineWidth);
			else
				fileOffset = (int)(dataOffset + firstByte + line * realLineWidth);

			fileStream.Seek(fileOffset, SeekOrigin.Begin);

			return fileStream.Read(_buffer, _offset, Count);
		}

		///<inheritdoc/>		
		protected internal override LorlaRel.RTL.TList<DRAROVEL_LayerPixelSubFormat> fget_Capabilities()
		{
			LorlaRel.RTL.TList<DRAROVEL_LayerPixelSubFormat> getRslt;
			DRAROVEL_FileBMP   tmpFile;
			object         obj;

			// The base list is reused but emptied, then refilled with copies of the sub formats a
			// temporary DRAROVEL_FileBMP reports. The temporary is freed even if copying fails.
			getRslt = base.fget_Capabilities();

			tmpFile = new DRAROVEL_FileBMP();

			try
			{
				getRslt.Clear();

				LorlaRel.RTL.TList<DRAROVEL_LayerPixelSubFormat> subFormats;
				subFormats = tmpFile.Capabilities;

				if ( subFormats != null )
				{
					foreach (DRAROVEL_LayerPixelSubFormat subFormatInfo in subFormats)
					{
						getRslt.Add(subFormatInfo.CreateCopy());
					}	
				}
			}
			finally
			{
				obj = tmpFile;
				LorlaRel.RTL.__Global.FreeObject( ref obj );
				tmpFile = obj as DRAROVEL_FileBMP;
			}

			return getRslt;
		}

		/// <summary>
		/// Create a new class from the DRAROVEL_LayerBMP.MetaClass.
		/// </summary>
		public class MetaClass : DRAROVEL_LayerPixel.MetaClass
		{
		    public static readonly MetaClass Instance = new MetaClass();
			/// <inheritdoc/>
			protected internal MetaClass()
			{
			}
			/// <inheritdoc/>
			public override Type ActualType()
			{
				return typeof(DRAROVEL_LayerBMP);
			}
			/// <inheritdoc/>
			public override Object @new()
			{
				return new DRAROVEL_LayerBMP();
			}
		}

		/// <summary>
		/// Create a new, uninitialized instance of the DRAROVEL_LayerBMP class.
		/// </summary>
		public DRAROVEL_LayerBMP() : base()
		{
			// Both headers start zeroed, and the two low bits of FSubType are set.
			DRAROVEL_BitmapInfoHeader infoHeader;
			infoHeader = default( DRAROVEL_BitmapInfoHeader );
			bmpInfoHeader = infoHeader;

			DRAROVEL_BitmapFileHeader fileHeader;
			fileHeader = default( DRAROVEL_BitmapFileHeader );
			bmpFileHeader = fileHeader;

			FSubType |= 3;
		}

		/// <inheritdoc/>
		public override void Build(
			string        _path,
			DRAROVEL_CSCoordinateSystem _cs,
			DRAROVEL_Extent   _ext,
			int           _width, 
			int           _height
			)
		{
			// Build fails with a file-exists error before the base builds anything, so an existing
			// file is never overwritten.
			if ( __Global.SafeFileExists(_path) )
				throw new EGIS_Exception( __Global._rsrc(__Global.GIS_RS_ERR_FILEEXIST), _path, 0 ) ;

			base.Build(_path, _cs, _ext, _width, _height);
		}

		/// <inheritdoc/>
		public override void SaveData()
		{
			// Writes the layer's own pixels back to Path in the same tiling as importPixelData. It
			// does so only for built layers with a Path when MustSave returns true, and it raises
			// no busy events.
			var state = new NoDataState();
			DRAROVEL_LayerBMP lyr = this;
			int         row, col, tileWidth, tileHeight, restWidth, restHeight, colCount, rowCount, size;
			DRAROVEL_FileBMP bmpFile;
			object      obj;
			DRAROVEL_Extent ext = default( DRAROVEL_Extent );
			double      pixelWidth, pixelHeight;
			DRAROVEL_PixelFormat pixelFormat;
			bool        useNoData;

			if ( LorlaRel.RTL.__Global.IsStringEmpty( lyr.Path ) )
				return;

			if (!MustSave())
				return;
			
			if ( !isBuilt )
				return;
			
			bmpFile = new DRAROVEL_FileBMP( lyr.Path, FProjectedExtent,
								 lyr.CellWidth, lyr.CellHeight,
								 FSubFormat,
								 96,
								 lyr.CS
								 );
			try
			{

				if ( bmpFile != null )
				{

					if ( FBitHeight <= 1024 )
						tileHeight = FBitHeight;
					else
						tileHeight = 1024;

					if ( FBitWidth <= 1024 )
						tileWidth = FBitWidth;
					else
						tileWidth = 1024;

					colCount   = FBitWidth  / tileWidth;
					restWidth  = FBitWidth  % tileWidth;
					rowCount   = FBitHeight / tileHeight;
					restHeight = FBitHeight % tileHeight;
			
					pixelWidth  = ( FProjectedExtent.XMax - FProjectedExtent.XMin ) / FBitWidth;
					pixelHeight = ( FProjectedExtent.YMax - FProjectedExtent.YMin ) / FBitHeight;
					
					if ( rowCount > 0 )
					{
						if ( colCount == 0 )
						{
							colCount = 1;
							tileWidth = restWidth;
							restWidth = 0;
						}

						size = tileWidth * tileHeight;
						Array.Resize<int>(ref state.pix, size);
					}

					pixelFormat = FSubFormat.PixelFormat;
					useNoData = false;

					// No-data blanking is on when NoDataColor has any nonzero bit. For example,
					// 0xFF000000 enables it with trcolor 0, which blanks every pure-black pixel
					// regardless of alpha.
					state.trcolor = (int)( lyr.NoDataColor.ARGB & 0xffffff );
					if ( state.trcolor != 0 )
						useNoData = true;
					else
						if ( ( lyr.NoDataColor.ARGB & 0xff000000 ) != 0 )
							useNoData = true;

					for ( row = 0; row < rowCount; ++ row )
					{
					    ext.YMax = FProjectedExtent.YMax - row * (tileHeight * pixelHeight);
						ext.YMin = ext.YMax - tileHeight * pixelHeight;
										
						for ( col = 0; col < colCount; ++ col )
						{
						    ext.XMin = FProjectedExtent.XMin + col * (tileWidth * pixelWidth);
							ext.XMax = ext.XMin + tileWidth * pixelWidth;

							lyr.setBmpTransparent(state.pix);							
							getBitmapPixels( ext, state.pix, tileWidth, tileHeight );

							if ( useNoData )
								clearNoData(ref state);

							bmpFile.Write( col*tileWidth, row*tileHeight, state.pix, pixelFormat, tileWidth, tileHeight );
						}

						if ( restWidth != 0 )
						{
							size = restWidth * tileHeight;
							Array.Resize<int>(ref state.pix, size);

							ext.XMin = FProjectedExtent.XMax - restWidth * pixelWidth;
							ext.XMax = FProjectedExtent.XMax;
							
							lyr.setBmpTransparent(state.pix);							
							// The right-edge tile of the full rows is filled by getBitmapData, and
							// every other tile by getBitmapPixels.
							getBitmapData( ext, state.pix, restWidth, tileHeight );

							if ( useNoData )
								clearNoData(ref state);

							bmpFile.Write( colCount*tileWidth, row*tileHeight, state.pix, pixelFormat, restWidth, tileHeight );

							size = tileWidth * tileHeight;
							Array.Resize<int>(ref state.pix, size);
						}
					
					}

					if ( restHeight != 0 )
					{
					    ext.YMin = FProjectedExtent.YMin;
						ext.YMax = FProjectedExtent.YMin + restHeight * pixelHeight;

						if ( colCount > 0 ) 
						{		
							size = tileWidth * restHeight;
							Array.Resize<int>(ref state.pix, size);

							for ( col = 0; col < colCount; ++ col )
							{
							    ext.XMin = FProjectedExtent.XMin + col*(tileWidth * pixelWidth);
								ext.XMax = ext.XMin + tileWidth * pixelWidth;

								lyr.setBmpTransparent(state.pix);									
								getBitmapPixels( ext, state.pix, tileWidth, restHeight );

								if ( useNoData )
									clearNoData(ref state);

								bmpFile.Write( col*tileWidth, rowCount*tileHeight, state.pix, pixelFormat, tileWidth, restHeight );
							}
						}

						if ( restWidth != 0 )
						{
							ext.XMin = FProjectedExtent.XMax - restWidth * pixelWidth;
							ext.XMax = FProjectedExtent.XMax;

							size = restWidth * restHeight;
							Array.Resize<int>(ref state.pix, size);

							lyr.setBmpTransparent(state.pix);								
							getBitmapPixels( ext, state.pix, restWidth, restHeight );

							if ( useNoData )
								clearNoData(ref state);

							bmpFile.Write( colCount*tileWidth, rowCount*tileHeight, state.pix, pixelFormat, restWidth, restHeight );
						}
					}

					state.pix = null;
				}//~if bmpFile
			}
			finally
			{
				obj = bmpFile;
				LorlaRel.RTL.__Global.FreeObject( ref obj );
				bmpFile = obj as DRAROVEL_FileBMP;

			};
		}

		///<inheritdoc/>
		public override LorlaRel.RENNORIX.DRAROVEL_Layer.MetaClass GetMetaClass()
		{
			return MetaClass.Instance;
		}

		/// <summary>
		/// Sets to 0 every pixel whose low 24 bits equal trcolor, ignoring alpha. For example,
		/// trcolor 0xFFFFFF clears both 0xFFFFFFFF and 0x80FFFFFF. A null tile is left alone.
		/// </summary>
		internal static void clearNoData(ref NoDataState a)
		{
			int tVar = ((a.pix!=null) ? a.pix.Length : 0) - 1;

			for (int i = 0; i <= tVar; ++i)
			{
				if ((a.pix[i] & 0xffffff) == a.trcolor)
				{
					a.pix[i] = (int)0;
				}
			}
		}

	}//~DRAROVEL_LayerBMP

}
#pragma warning restore 1591
