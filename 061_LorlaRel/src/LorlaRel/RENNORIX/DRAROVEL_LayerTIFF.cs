/*
 * Reads a TIFF or BigTIFF image file directory from fileStream into a tag table, derives the
 * compression scheme and the strip or tile layout from it, and builds decoders that unpack pixel
 * data. readDirectory has to run first: it fills tags and tagCount, which findTag searches, and it
 * sets compressionType, the predictor flags, fillOrder, stripInfo and isTiled, which
 * prepareDecoders copies into every decoder state. buildJpegTables rebuilds a JPEG header from
 * separate table tags into jpegTables, which prepareDecoders hands to each decoder, so the
 * decoders see it only if it runs first. readColorMap fills the palette and the grayscale flag.
 * Every method moves fileStream.Position, and bigEndian decides where values are byte-swapped.
 */
namespace LorlaRel.RENNORIX
{
	using System;
	using System.IO;
	using System.Linq;
	using System.Security;
	using System.Security.Cryptography;

	using LorlaRel.RTL;

	/// <summary>
	///   TIFF file (*.tif, *.tiff) as a layer (DRAROVEL_LayerPixel descendant).
	/// </summary>
	public partial class DRAROVEL_LayerTIFF : DRAROVEL_LayerPixel
	{
		/// <summary>
		/// Band count copied into each decoder state; for separate planes at other than 8 bits per
		/// pixel, realLineWidth is divided by it to get one band's row size.
		/// </summary>
		internal int              bandsNo;
		internal ushort           tiffFlag;
		internal ushort           photometric;
		internal uint             savedPhotometric;
		internal long             softwarePosition;
		internal ushort           planarConfiguration;
		internal ushort           orientation;
		/// <summary>
		/// Set true by readDirectory only when a strip or tile layout was found; set false for an
		/// unlisted compression code, mismatched strip tag counts or an empty directory.
		/// </summary>
		internal bool             isValid;
		internal bool             isTiff;
		/// <summary>
		/// True for every listed compressed scheme; the two fax schemes clear it again when the
		/// value of tag 293 has its 2 bit set.
		/// </summary>
		internal bool             useCodecData;
		/// <summary>
		/// Set from the predictor tag for LZW and both deflate codes: value 2 selects horizontal
		/// differencing, 3 the float variant in the next field; any other value leaves both false.
		/// </summary>
		internal bool             horizontalDifferencing;
		internal bool             floatDifferencing;
		internal bool             inkSet;
		/// <summary>
		/// Taken from the fill-order tag for the CCITT schemes only; otherwise it keeps its earlier
		/// value. It is copied into each decoder state.
		/// </summary>
		internal ushort           fillOrder;
		internal DRAROVEL_CompressionType
							      compressionType;
		/// <summary>
		/// Number of valid entries in tags; findTag scans only this many. In BigTIFF the 64-bit
		/// entry count is cut to 16 bits.
		/// </summary>
		internal ushort           tagCount;
		internal int              savedSampleFormat;
		internal int              extraSamples;
		internal double           gridLowRefX;
		internal int              tileWidth;
		/// <summary>
		/// Set from the image-length tag when no tile offsets tag exists; used for each decoder's
		/// total row count.
		/// </summary>
		internal int              imageLength;
		internal int              rgbConvert;
		internal bool[]           optionFlags;
		internal double[]         paintOptions;
		internal ushort[]         wordValues;
		internal long[]           offsetValues;
		internal bool             defaultPalette;
		/// <summary>
		/// Directory entries with 64-bit count and value, filled by readDirectory for both classic
		/// and BigTIFF files.
		/// </summary>
		internal DRAROVEL_FileTIFF_Tag64[]
							      tags;
		/// <summary>
		/// One byte count and offset per strip, filled only on the strip path; each decoder state
		/// receives the whole array, and decoder idx takes its read buffer size from entry idx.
		/// </summary>
		internal DRAROVEL_FileTIFF_StripInfo64[]
							      stripInfo;
		internal int              stripCount;
		internal LorlaRel.RTL.DRAROVEL_BaseStream
							      tiffFile;
		internal bool             tileDecoding;
		internal bool             isBigTiff;
		internal LorlaRel.RTL.DRAROVEL_BaseStream
							      sfyStream;
		internal int              sfyFileOffset;
		/// <summary>
		/// Rows handled per decode step on the strip path; separate-plane TotalRowsNo is rounded up
		/// to a multiple of it.
		/// </summary>
		internal int              decodeRowsNo;
		/// <summary>
		/// decoders and decoderStates are parallel arrays of equal length; entry idx of one belongs
		/// to entry idx of the other.
		/// </summary>
		internal DRAROVEL_FileTIFFDecoder[]
							      decoders;
		internal DRAROVEL_FileTIFFDecodeState[]
							      decoderStates;
		internal bool             isTiled;
		internal int              imageWidth;
		internal int              reservedInt;
		internal bool             luminance;
		internal int              rowsPerStrip;
		internal int              numberOfStrips;
		internal int              numberOfTiles;
		/// <summary>
		/// Value of the tag chosen as tile source on the tiled path; left untouched on the strip
		/// path.
		/// </summary>
		internal long             tileOffsetsPos;
		internal int              storedTileWidth;
		internal int              tileHeight;
		/// <summary>
		/// JPEG header bytes assembled by buildJpegTables; null until then, and assigned into every
		/// decoder state.
		/// </summary>
		internal byte[]           jpegTables;
		internal int              jpegTablesLength;
		internal int              notTiledLineSize;
		internal ushort           undefinedValue;
		internal ushort           dummyValue;
		/// <summary>
		/// Selects the 8-byte tag count, 64-bit entries and 8-byte strip offsets in readDirectory.
		/// </summary>
		internal bool             bigTiff;
		internal int              varTypeSize;
		internal DRAROVEL_BandDataType
							      savedDataType;
		internal short[]          faxCodes;
		internal int[]            faxCodeLengths;
		internal ushort[]         huffmanWords;
		internal bool             isYCbCrGhostScreen;
		internal bool             isGridImage;
		internal bool             isFlightImage;
		internal double[]         tiePoints;
		internal int              tiePointsCount;
		internal bool             reservedFlag;
		internal short            reservedShort;
		protected internal string FFileInfoGeoTIFF;
		protected internal string FMakerModel;
		protected internal string FSoftware;

		/// <summary>
		/// Reads a color map of count words at position, stored as all red values, then all green,
		/// then all blue, into bitPalette, and sets isGrayScaleImage. Only the first 256 entries
		/// are used: count 768 gives 256 entries, middle 128, last 255; count 1536 gives 512
		/// entries, clipped to last 255, middle 128.
		/// </summary>
		internal void readColorMap(
			int count,
			long position
		)
		{
			int idx, entries, middle, last;
			ushort[] reds   = new ushort[ 256 ] ;
			ushort[] greens = new ushort[ 256 ] ;
			ushort[] blues  = new ushort[ 256 ] ;

			fileStream.Position = position ;
			entries = (int)(count / 3) ;
			// Fewer than 3 values give no full entry, so the palette and the gray flag are left as
			// they were.
			if (entries < 1)  { return ; }
			middle = (int)(entries / 2) ;
			last = entries - 1 ;
			if (last >= reds.Length)
			{
				last = reds.Length - 1 ;
				middle = (int)((last+1) / 2) ;
			}

			// Assumed gray until some green or blue entry differs from the red one at the same
			// index.
			isGrayScaleImage = true;

			for( idx = 0 ; idx <= last ; idx++ )
				fileStream.ReadWord(ref reds[idx], 2);
			for( idx = 0 ; idx <= last ; idx++ )
				{ fileStream.ReadWord(ref greens[idx], 2);
					if (greens[idx] != reds[idx]) { isGrayScaleImage = false; }
				}
			for( idx = 0 ; idx <= last ; idx++ )
				{ fileStream.ReadWord(ref blues[idx], 2);
					if (blues[idx] != reds[idx]) { isGrayScaleImage = false; }
				}
			// For big-endian files each word keeps only its low 8 bits.
			if (bigEndian)
			{
				for( idx = 0 ; idx <= last ; idx++ )
					bitPalette[ idx ].ARGB = __Global.RgbFromWords(
						(ushort)(blues[ idx ] & 0xFF),
						(ushort)(greens[ idx ] & 0xFF),
						(ushort)(reds[ idx ] & 0xFF)
					) ;
			}
			else
			if (((blues[0] != 0) && (blues[0] > 255)) ||
				 ((blues[1] != 0) && (blues[1] > 255)) ||
				 ((blues[2] != 0) && (blues[2] > 255)) ||
				 ((blues[last] != 0) && (blues[last] > 255)) ||
				 ((blues[middle] != 0) && (blues[middle] > 255)))
			{
				// Reached when any sampled blue entry (0, 1, 2, middle, last) exceeds 255: the map
				// is taken as 16-bit and each word is scaled down by 256, so 65535 becomes 255 and
				// 32768 becomes 128. Entries 1 and 2 read as zero from the fresh arrays when the
				// map is shorter.
				for( idx = 0 ; idx <= last ; idx++ )
					bitPalette[ idx ].ARGB = __Global.RgbFromWords(
						(ushort)(blues[ idx ] / 256),
						(ushort)(greens[ idx ] / 256),
						(ushort)(reds[ idx ] / 256)
					) ;
			}
			else
			{
				// Every sampled blue entry fits in 8 bits here, so words are passed on unscaled.
				for( idx = 0 ; idx <= last ; idx++ )
					bitPalette[ idx ].ARGB = __Global.RgbFromWords(
						blues[ idx ],
						greens[ idx ],
						reds[ idx ]
					) ;
			}
		}

		/// <summary>
		/// Parses the directory at position into tags, then sets the compression fields and either
		/// the tiled fields (isTiled, tileOffsetsPos) or the strip table (stripInfo, stripCount),
		/// and finally isValid.
		/// </summary>
		internal void readDirectory(
			long position
		)
		{
			DRAROVEL_LayerTIFF self = this ;
			int idx, tagIdx, offsetsIdx, tileIdx;
			long count64 = 0 ;
			DRAROVEL_FileTIFF_Tag[] tags32 = null;
			DRAROVEL_FileTIFF_StripInfo32[] strips32 = null;
			bool isShort;
			ushort wordValue = 0 ;
			uint cardinalValue = 0 ;

			Alive() ;
			isShort = false ;
			fileStream.Position = position ;
			if (bigTiff)
			{
				// BigTIFF stores the entry count in 8 bytes; it is cut to the 16-bit tagCount, and
				// the byte swap below applies to it as well.
				fileStream.ReadInt64(ref count64, SIZE_OF_INT64 ) ;
				tagCount = (ushort)count64 ;
			}
			else
			{
				fileStream.ReadWord(ref tagCount, SIZE_OF_WORD) ;
			}
			if (bigEndian) { tagCount = (ushort)LorlaRel.RTL.__Global.Swap(tagCount); }
			if (tagCount > 0 )
			{
				// tags and the temporary tags32 are sized to the count; classic entries are read
				// into tags32 and then widened.
				System.Array.Resize<DRAROVEL_FileTIFF_Tag64>( ref tags, tagCount ) ;
				System.Array.Resize<DRAROVEL_FileTIFF_Tag>( ref tags32, tagCount ) ;
				if (bigTiff)
				{
					for( idx = 0 ; idx <= tagCount - 1; idx++ )
						__Global.ReadFT64(fileStream, ref tags[idx]);
				}
				else
				{
					for( idx = 0 ; idx <= tagCount - 1; idx++ )
						__Global.ReadFT( fileStream, ref tags32[ idx ] ) ;
					if (bigEndian)
					{
						for( idx = 0 ; idx <= tagCount - 1; idx++ )
						{
							tags32[ idx ].Tag      = (ushort)LorlaRel.RTL.__Global.Swap( tags32[ idx ].Tag      ) ;
							tags32[ idx ].VarType  = (ushort)LorlaRel.RTL.__Global.Swap( tags32[ idx ].VarType  ) ;
							tags32[ idx ].Count    = __Global.SwapLongInt ( tags32[ idx ].Count    ) ;
							// A SHORT entry with one or two values keeps them inline in Value, so
							// it is swapped with SwapShort2LongInt instead of as one 32-bit
							// number.
							if ((tags32[idx].VarType == (int)DRAROVEL_FileTIFFVarTypes.SHORT) && (tags32[idx].Count < 3))
							{
								tags32[ idx ].Value = __Global.SwapShort2LongInt( tags32[ idx ].Value ) ;
							}
							else
							{
								tags32[ idx ].Value = __Global.SwapLongInt     ( tags32[ idx ].Value  );
							}
						}
					}
					// Copying into the 64-bit table lets the code below read one layout for
					// classic and BigTIFF files.
					for( idx = 0 ; idx <= tagCount - 1; idx++ )
					{
						tags[ idx ].Tag      = tags32[ idx ].Tag     ;
						tags[ idx ].VarType  = tags32[ idx ].VarType ;
						tags[ idx ].Count    = tags32[ idx ].Count   ;
						tags[ idx ].Value    = tags32[ idx ].Value   ;
					}
					System.Array.Resize<DRAROVEL_FileTIFF_Tag>( ref tags32, 0 ) ;
				}
				tagIdx = self.findTag( TagCompression ) ;
				if (tagIdx != -1) {
					// The switch key is the stored code minus one, so code 1 is case 0 and code
					// 32773 is case 32772. Without a compression tag, compressionType and
					// useCodecData keep their earlier values.
					switch ((int)(tags[tagIdx].Value - 1))
					{
						case 0  : // 1: no compression
						useCodecData = false;
						compressionType = DRAROVEL_CompressionType.None;
						break;

						case 1  : // 2: CCITT RLC (modified Huffman RLC)
						useCodecData = true;
						compressionType = DRAROVEL_CompressionType.CCITTHuffmanRLE;
						tagIdx = self.findTag( TagFillOrder ) ;
						if (tagIdx != -1) { fillOrder = (ushort)tags[tagIdx].Value ; }
						break;

						case 2  : // 3: Group 3 CCITT G3 fax
						useCodecData = true;
						compressionType = DRAROVEL_CompressionType.CCITTFaxGroup3;
						tagIdx = self.findTag( TagFillOrder ) ;
						if (tagIdx != -1) { fillOrder = (ushort)tags[tagIdx].Value ; }
						tagIdx = self.findTag( 293 ) ;
						if ((tagIdx != -1) && ((tags[tagIdx].Value & 2) != 0)) { useCodecData = false; }
						break;

						case 3  : // 4: Group 4 CCITT G4 fax
						useCodecData = true;
						compressionType = DRAROVEL_CompressionType.CCITTFaxGroup4;
						tagIdx = self.findTag( TagFillOrder ) ;
						if (tagIdx != -1) { fillOrder = (ushort)tags[tagIdx].Value ; }
						tagIdx = self.findTag( 293 ) ;
						if ((tagIdx != -1) && ((tags[tagIdx].Value & 2) != 0)) { useCodecData = false; }
						break;

						case 4  : // 5: LZW
						useCodecData = true;
						compressionType = DRAROVEL_CompressionType.LZW;
						horizontalDifferencing = false;
						floatDifferencing = false;
						tagIdx = self.findTag( TagPredictor ) ;
						if (tagIdx != -1) {
							if (tags[tagIdx].Value == 2) {
								horizontalDifferencing = true;
							} else if (tags[tagIdx].Value == 3) {
							 floatDifferencing = true; }
						}
						break;

						case 5  : // 6: Old-style JPEG
						case 6  : // 7: New-style JPEG
						useCodecData = true;
						compressionType = DRAROVEL_CompressionType.JPEG;
						break;

						case 7  : // 8: PkZip
						useCodecData = true;
						compressionType = DRAROVEL_CompressionType.ZLIB;
						horizontalDifferencing = false;
						floatDifferencing = false;
						tagIdx = self.findTag( TagPredictor ) ;
						if (tagIdx != -1) {
							if (tags[tagIdx].Value == 2) {
								horizontalDifferencing = true;
							} else if (tags[tagIdx].Value == 3) {
							 floatDifferencing = true; }
						}
						break;

						case 32772 : // 32773: Macintosh RLE
						useCodecData = true;
						compressionType = DRAROVEL_CompressionType.PackBits;
						break;

						case 32945 : // 32946: Old DCS style 'Deflate' compression
						useCodecData = true;
						compressionType = DRAROVEL_CompressionType.ZLIB;
						horizontalDifferencing = false;
						floatDifferencing = false;
						tagIdx = self.findTag( TagPredictor ) ;
						if (tagIdx != -1) {
							if (tags[tagIdx].Value == 2) {
								horizontalDifferencing = true;
							} else if (tags[tagIdx].Value == 3) {
							 floatDifferencing = true; }
						}
						break;

						// An unlisted code marks the layer invalid and returns before any strip or
						// tile data is read.
						default :
						isValid = false;
						return;
					} // switch
				}
				// When the byte counts tag is missing, the offsets tag stands in for it, so the
				// count check below passes and its values serve as byte counts.
				offsetsIdx = self.findTag( TagStripOffsets ) ;
				tagIdx = self.findTag( TagStripByteCounts ) ;
				tileIdx = self.findTag( TagTileOffsets ) ;
				if (tagIdx == -1) { tagIdx = offsetsIdx ; }
				// Without tile offsets, the tag numbered 322 decides: if absent, tileIdx stays -1
				// and the strip path runs; if its value equals imageLength, tileIdx stays on it
				// and the tiled path uses its value as tileOffsetsPos; if the values differ, the
				// strip offsets tag becomes the tile source. imageWidth is overwritten from that
				// tag whenever it is present.
				if (tileIdx == -1)
				{
					tileIdx = self.findTag( TagImageLength ) ;
					imageLength = (int)tags[ tileIdx ].Value ;
					tileIdx = self.findTag( 322 ) ;
					if (tileIdx != -1) { imageWidth = (int)tags[ tileIdx ].Value; if (imageLength != imageWidth) { tileIdx = offsetsIdx; } }
				}
				if (tileIdx != -1)
				{
					tileOffsetsPos = tags[ tileIdx ].Value ;
					isTiled = true;
					isValid = true;
				}
				else
				if (tags[ tagIdx ].Count == tags[ offsetsIdx ].Count)
				{
					// The strip path needs one byte count per offset; otherwise the layer is
					// marked invalid.
					isTiled = false;
					stripCount = (int)tags[ tagIdx ].Count ;
					if (tags[ tagIdx ].VarType == (int)DRAROVEL_FileTIFFVarTypes.SHORT ) { isShort = true; }
					System.Array.Resize<DRAROVEL_FileTIFF_StripInfo64>( ref stripInfo, stripCount ) ;
					// With one strip both values sit inline in the tag entries, so no file read is
					// needed.
					if (stripCount == 1)
					{
						stripInfo[ 0 ].StripByteCounts = tags[ tagIdx ].Value ;
						stripInfo[ 0 ].StripOffsets    = tags[ offsetsIdx ].Value ;
					}
					else
					{
						fileStream.Position = tags[ tagIdx ].Value ;
						// In BigTIFF, byte counts are read as 4-byte LONG values or otherwise as 8
						// bytes each; offsets are read as 8 bytes each whatever their type.
						if (bigTiff)
						{
							if (tags[ tagIdx ].VarType == (int)DRAROVEL_FileTIFFVarTypes.LONG)
							{
								for( idx = 0 ; idx <= stripCount - 1; idx++ )
								{
									fileStream.ReadCardinal( ref cardinalValue, SIZE_OF_CARDINAL );
									stripInfo[ idx ].StripByteCounts = cardinalValue ;
								}
							}
							else
							{
								for( idx = 0 ; idx <= stripCount - 1; idx++ )
									fileStream.ReadInt64( ref stripInfo[ idx ].StripByteCounts, SIZE_OF_INT64 );
							}

							fileStream.Position = tags[ offsetsIdx ].Value ;
							for( idx = 0 ; idx <= stripCount - 1; idx++ )
								fileStream.ReadInt64( ref stripInfo[ idx ].StripOffsets, SIZE_OF_INT64 );
						}
						else
						{
							// Classic files read each array as 2-byte SHORT or 4-byte values,
							// checking the type of each tag on its own, then swap and widen them.
							System.Array.Resize<DRAROVEL_FileTIFF_StripInfo32>( ref strips32, stripCount ) ;
							if (isShort)
							{
								for( idx = 0 ; idx <= stripCount - 1; idx++ )
									{ fileStream.ReadWord( ref wordValue, SIZE_OF_WORD ); strips32[ idx ].StripByteCounts = wordValue; }
							}
							else
							{
								for( idx = 0 ; idx <= stripCount - 1; idx++ )
									fileStream.ReadCardinal( ref strips32[ idx ].StripByteCounts, SIZE_OF_CARDINAL ) ;
							}
							fileStream.Position = tags[ offsetsIdx ].Value ;
							if (tags[ offsetsIdx ].VarType == (int)DRAROVEL_FileTIFFVarTypes.SHORT )
							{ isShort = true; } else { isShort = false; }
							if (isShort)
							{
								for( idx = 0 ; idx <= stripCount - 1; idx++ )
									{ fileStream.ReadWord( ref wordValue, SIZE_OF_WORD ); strips32[ idx ].StripOffsets = wordValue; }
							}
							else
							{
								for( idx = 0 ; idx <= stripCount - 1; idx++ )
									fileStream.ReadCardinal( ref strips32[ idx ].StripOffsets, SIZE_OF_CARDINAL ) ;
							}
							if (bigEndian)
							{
								for( idx = 0 ; idx <= stripCount - 1; idx++ )
								{
									strips32[ idx ].StripByteCounts = __Global.SwapLongInt( strips32[ idx ].StripByteCounts ) ;
									strips32[ idx ].StripOffsets    = __Global.SwapLongInt( strips32[ idx ].StripOffsets    ) ;
								}
							}
							for( idx = 0 ; idx <= stripCount - 1; idx++ )
							{
								stripInfo[ idx ].StripByteCounts = strips32[ idx ].StripByteCounts ;
								stripInfo[ idx ].StripOffsets    = strips32[ idx ].StripOffsets    ;
							}
							// Two SHORT byte counts fit inline in Value, so they replace what was
							// read: low half for strip 0, high half for strip 1, e.g. Value
							// 0x00200010 gives 16 and 32.
							if ((tags[ tagIdx ].VarType == (int)DRAROVEL_FileTIFFVarTypes.SHORT) && (stripCount == 2))
							{
								stripInfo[ 0 ].StripByteCounts = tags[ tagIdx ].Value & 0xFFFF ;
								stripInfo[ 1 ].StripByteCounts = (tags[ tagIdx ].Value >> 16) & 0xFFFF ;
							}
							System.Array.Resize<DRAROVEL_FileTIFF_StripInfo32>( ref strips32, 0 ) ;
						}
					}
					isValid = true;
				}
				else
				{
				  isValid = false;
				}
			}
			else
				isValid = false;
		}

		/// <summary>
		/// Creates one decoder and decode state per strip for contiguous samples (isPlanar1), or
		/// per strip and band otherwise: 10 strips and 3 bands give 10 or 30. The existing set is
		/// kept when the count, page and strip list still match, so repeated calls on one page
		/// rebuild nothing.
		/// </summary>
		internal void prepareDecoders()
		{
			DRAROVEL_LayerTIFF self = this;
			int idx;
			int decodersNo = (decoders == null) ? 0 : decoders.Length;
			int freeIdx;
			DRAROVEL_FileTIFFDecoder decoder;
			int requiredNo;
			if (isPlanar1)
			{
				requiredNo = numberOfStrips;
			}
			else
			{
				requiredNo = numberOfStrips * FBandsCount;
			}

			// decoderStates[0] is only inspected when the decoder count already matches.
			if ((decodersNo == requiredNo) && (decoderStates[ 0 ].CurrentPage == FCurrentPage) && (decoderStates[ 0 ].StripList != null))
			{
				return;
			}

			// Old decoders are freed from last to first before the arrays are rebuilt.
			if (decodersNo > 0)
			{
				for (freeIdx = (decoders == null) ? 0 : decoders.Length - 1; freeIdx >= 0; freeIdx--)
				{
					decoder = decoders[ freeIdx ];
					object decoderObj = decoder;
					LorlaRel.RTL.__Global.FreeObject(ref decoderObj);
				}
				System.Array.Resize<DRAROVEL_FileTIFFDecoder>(ref decoders, 0);
			}
			System.Array.Resize<DRAROVEL_FileTIFFDecoder>(ref decoders, requiredNo);

			// Array.Resize keeps surviving state entries, but most fields are assigned again in
			// the loop below.
			System.Array.Resize<DRAROVEL_FileTIFFDecodeState>(ref decoderStates, requiredNo);

			for( idx = 0 ; idx <= decoders.Length - 1; idx++ )
			{
				decoders[ idx ] = new DRAROVEL_FileTIFFDecoder() ;
				decoderStates[ idx ].Compression = compressionType ;
				decoderStates[ idx ].CurrentPage = FCurrentPage ;
				// The stream is opened from Path on first need and then shared by every decoder
				// state.
				if (fileStream == null) { fileStream = self.openBufferedFileStream(self.Path) ; }
				decoderStates[ idx ].TiffStream = fileStream ;
				if (stripInfo != null)
				{
					// Decoder idx takes the byte count of strip idx as its buffer size, so
					// stripInfo needs at least as many entries as there are decoders.
					decoderStates[ idx ].ReadBufferSize = (uint)stripInfo[ idx ].StripByteCounts ;
				}
				decoderStates[ idx ].ReadBufferBC = 0 ;
				if (stripInfo != null)
				{
					decoderStates[ idx ].StripList = stripInfo ;
				}
				else
				{
					decoderStates[ idx ].StripList = null ;
				}
				// On the tiled path a row spans imageWidth pixels and RowBytes rounds sub-byte
				// depths up, e.g. width 101 gives 51 bytes at 4 bits, 26 at 2 bits and 13 at 1
				// bit. For 48, 32 and 24 bits, separate planes hold one band each, so the row is
				// the per-band size.
				if (isTiled)
				{
					decoderStates[ idx ].RowsPerStrip = (uint)rowsPerStrip ;
					switch (bitsPerPixel)
					{
						case 48 :
						if (isPlanar1)
						{
							decoderStates[ idx ].RowBytes = imageWidth * (3 * 2) ;
						}
						else
						{
							decoderStates[ idx ].RowBytes = imageWidth * 2 ;
						}
						break;
						case 32 :
						if (isPlanar1)
						{
							decoderStates[ idx ].RowBytes = imageWidth * 4 ;
						}
						else
						{
							decoderStates[ idx ].RowBytes = imageWidth ;
						}
						break;
						case 24 :
						if (isPlanar1)
						{
							decoderStates[ idx ].RowBytes = imageWidth * 3 ;
						}
						else
						{
							decoderStates[ idx ].RowBytes = imageWidth ;
						}
						break;
						case 16 :
						decoderStates[ idx ].RowBytes = imageWidth * 2 ;
						break;
						case 8 :
						decoderStates[ idx ].RowBytes = imageWidth ;
						break;
						case 4 :
						decoderStates[ idx ].RowBytes = (imageWidth + 1) / 2 ;
						break;
						case 2 :
						decoderStates[ idx ].RowBytes = (imageWidth + 3 ) / 4 ;
						break;
						case 1 :
						decoderStates[ idx ].RowBytes = (imageWidth + 7) / 8 ;
						break;
						default :
						// Other depths round each pixel up to whole bytes, e.g. 12 bits give 2
						// bytes per pixel.
						decoderStates[ idx ].RowBytes = imageWidth * ((bitsPerPixel + 7) / 8) ;
						break;
					}
					decoderStates[ idx ].RowPixels = (uint)imageWidth ;
				}
				else
				{
					// On the strip path rows are tileWidth pixels and decoding runs decodeRowsNo
					// rows at a time.
					decoderStates[ idx ].RowsPerStrip = (uint)decodeRowsNo ;
					if (isPlanar1)
					{
						if (FIsNativeGridImage)
						{
							decoderStates[ idx ].RowBytes = tileWidth * varTypeSize ;
						}
						else if (compressionType == DRAROVEL_CompressionType.JPEG && bitsPerPixel == 36)
						{
							decoderStates[ idx ].RowBytes = tileWidth * varTypeSize ;
						}
						else
						{
							// Contiguous rows pack all bands: tileWidth 100 at 24 bits gives (2400
							// + 7) / 8 = 300 bytes.
							decoderStates[ idx ].RowBytes = (tileWidth * bitsPerPixel + 7) / 8 ;
						}
					}
					else
					{
						if (FIsNativeGridImage)
						{
							if (tileHeight == 32)
							{
								decoderStates[ idx ].RowBytes = imageWidth * varTypeSize ;
							}
							else
							{
								decoderStates[ idx ].RowBytes = (realLineWidth / 3) * ((tileHeight + 7) / 8);
							}
						}
						else if (bitsPerPixel == 8 )
						{
							decoderStates[ idx ].RowBytes = realLineWidth ;
						}
						else
						{
							// Separate planes split the full line among bands: realLineWidth 300
							// with bandsNo 3 gives 100 bytes.
							decoderStates[ idx ].RowBytes = realLineWidth / bandsNo ;
						}
					}
					decoderStates[ idx ].RowPixels = (uint)tileWidth ;
				}
				// This runs inside the loop but changes extraSamples at most once, since after it
				// becomes 5 the test no longer matches.
				if (extraSamples > 0)
				{
					if ((FBandsCount > 3) && (extraSamples == 4) )
					{
						extraSamples = 5 ;
					}
				}

				if (isPlanar1)
				{
					decoderStates[ idx ].TotalRowsNo = imageLength ;
				}
				else
				{
					// Separate planes count every band's rows, each band rounded up to whole
					// decode units: imageLength 100, decodeRowsNo 16 and 3 bands give 7 * 16 * 3 =
					// 336.
					decoderStates[ idx ].TotalRowsNo = ((imageLength + decodeRowsNo - 1) / decodeRowsNo) * decodeRowsNo * FBandsCount ;
				}
				decoderStates[ idx ].CurStrip = 0 ;
				decoderStates[ idx ].CurStripLine = -1 ;
				decoderStates[ idx ].HDifferencing = horizontalDifferencing ;
				decoderStates[ idx ].HFDifferencing = floatDifferencing ;
				decoderStates[ idx ].BandsNo = bandsNo ;
				decoderStates[ idx ].FillOrder = fillOrder ;
				decoderStates[ idx ].jpegTables = jpegTables;
				// The state is handed to the decoder, SetUp runs, and the state is read back so
				// the array holds what SetUp left; StartOffset is then reset to 0 whatever SetUp
				// set.
				decoders[ idx ].DecodeState = decoderStates[ idx ] ;
				decoders[ idx ].SetUp() ;
				decoderStates[ idx ] = decoders[ idx ].DecodeState ;
				decoderStates[ idx ].StartOffset = 0 ;
				if (decoderStates[ idx ].Compression == DRAROVEL_CompressionType.PackBits)
				{
					decoders[ idx ].ResetPackLineTable() ;
				}
			}
		}

		/// <summary>
		/// Assembles a JPEG header in jpegTables from the quantisation, AC and DC table tags: SOI,
		/// one DQT segment per quantisation table, an SOF0 frame for three components, one DHT
		/// segment per AC table then per DC table, and an SOS scan header. It returns without
		/// touching jpegTables if any of the three tags is missing or lists more than four tables,
		/// and it relies on tags from readDirectory and an open fileStream.
		/// </summary>
		internal void buildJpegTables()
		{
			DRAROVEL_LayerTIFF   self = this         ;
			JpegHeaderState jpeg   = new JpegHeaderState() ;
			int idx, pos, qTablesIdx, dcTablesIdx, acTablesIdx, subSamplingIdx, qTableSize, countsSize, symbolsNo;
			byte[]   qTable  = null, symbols = null;
			uint[]   tableOffsets = new uint[4] ;
			uint     cardinalValue = 0           ;
			byte[]   sampling = new byte[4] ;
			ushort   horizontal, vertical, segmentLength;

			qTablesIdx = self.findTag( TagJPEGQTables                     ) ;
			if (qTablesIdx < 0) return ;
			acTablesIdx = self.findTag( 521                               )  ;
			if (acTablesIdx < 0) { return; }
			dcTablesIdx = self.findTag( TagJPEGDCTables                   )  ;
			if (dcTablesIdx < 0) { return; }
			if ((tags[ qTablesIdx ].Count > tableOffsets.Length) ||
				(tags[ acTablesIdx ].Count > tableOffsets.Length) ||
				(tags[ dcTablesIdx ].Count > tableOffsets.Length)) { return; }
			subSamplingIdx = self.findTag( TagYCBCRSubSampling            )  ;
			// Sampling bytes pack horizontal in the high nibble and vertical in the low one: 2 and
			// 2 give (2 << 4) | 2 = 34; the two chroma components get 17, that is 1 and 1.
			if (subSamplingIdx > 0)
			{
			   horizontal = (ushort)(tags[subSamplingIdx].Value & 0xFFFF);
			   vertical = (ushort)(tags[subSamplingIdx].Value >> 16);
			   if ((horizontal == 2) && (vertical == 2))
			   {
				  sampling[ 0 ] = 34 ;
				  sampling[ 1 ] = 17 ;
				  sampling[ 2 ] = 17 ;
			   }
			   else
			   {
				  sampling[ 0 ] = (byte)((horizontal << 4) | vertical) ;
				  sampling[ 1 ] = 17 ;
				  sampling[ 2 ] = 17 ;
			   }
			}
			else
			{
			   // Without a subsampling tag the same 34, 17, 17 set is used.
			   sampling[ 0 ] = 34 ;
			   sampling[ 1 ] = 17 ;
			   sampling[ 2 ] = 17 ;
			}
			qTableSize = 64 ;
			countsSize = 16 ;
			System.Array.Resize<byte>( ref qTable, qTableSize );
			System.Array.Resize<byte>( ref jpeg.ac_dc_tab, countsSize );
			System.Array.Resize<byte>( ref symbols, 256 );
			// The header starts in a 1000-byte buffer; only the Huffman segments, whose size
			// depends on the file, and the scan header check for room first.
			System.Array.Resize<byte>( ref jpeg.jpt, 1000 ) ;
			// Each tag's Value points to a list of 4-byte file offsets, one per table; they are
			// swapped for big-endian files only when used.
			fileStream.Position = tags[ qTablesIdx ].Value ;
			for( idx = 0 ; idx <= (int)(tags[ qTablesIdx ].Count - 1); idx++ )
				{ fileStream.ReadCardinal( ref cardinalValue, SIZE_OF_CARDINAL ); tableOffsets[ idx ] = cardinalValue; }
			jpeg.len = 0 ;
			writeMarkerPrefix( ref jpeg ) ;
			jpeg.jpt[ jpeg.len ] = 0xD8;
			jpeg.len = jpeg.len + 1 ;
			// 67 = 2 length bytes + 1 table id + 64 table entries.
			segmentLength = 67 ;
			for( idx = 0 ; idx <= (int)(tags[ qTablesIdx ].Count - 1); idx++ )
			{
			   if (bigEndian)
			   {
				  tableOffsets[ idx ] = __Global.SwapLongInt( tableOffsets[ idx ] );
			   }
			   fileStream.Position = tableOffsets[ idx ];
			   fileStream.Read( qTable, qTableSize );
			   writeMarkerPrefix( ref jpeg ) ;
			   jpeg.jpt[ jpeg.len ] = 0xDB ;
			   jpeg.len = jpeg.len + 1 ;
			   writeWordBE( ref jpeg , segmentLength ) ;
			   jpeg.jpt[ jpeg.len ] = (byte)idx ;
			   jpeg.len = jpeg.len + 1 ;
			   for( pos = 0 ; pos <= qTableSize - 1; pos++ )
			   {
				  jpeg.jpt[ jpeg.len ] = qTable[ pos ] ;
				  jpeg.len = jpeg.len + 1 ;
			   }
			}
			writeMarkerPrefix( ref jpeg ) ;
			jpeg.jpt[ jpeg.len ] = 0xC0;
			jpeg.len = jpeg.len + 1 ;
			// Frame length is 8 plus 3 per component, 17 with three tables. Height is rowsPerStrip
			// and width imageWidth, both cut to 16 bits, and component idx + 1 uses quantisation
			// table idx.
			segmentLength = (ushort)(8 + tags[ qTablesIdx ].Count * 3) ;
			writeWordBE( ref jpeg , segmentLength ) ;
			jpeg.jpt[ jpeg.len ] = 8 ;
			jpeg.len = jpeg.len + 1 ;
			writeWordBE( ref jpeg , (ushort)rowsPerStrip ) ;
			writeWordBE( ref jpeg , (ushort)imageWidth ) ;
			jpeg.jpt[ jpeg.len ] = 3 ;
			jpeg.len = jpeg.len + 1 ;
			for( idx = 0 ; idx <= 2; idx++ )
			{
			   jpeg.jpt[ jpeg.len ] = (byte)(idx + 1) ;
			   jpeg.len = jpeg.len + 1 ;
			   jpeg.jpt[ jpeg.len ] = sampling[ idx ] ;
			   jpeg.len = jpeg.len + 1 ;
			   jpeg.jpt[ jpeg.len ] = (byte)idx ;
			   jpeg.len = jpeg.len + 1 ;
			}
			fileStream.Position = tags[ acTablesIdx ].Value ;
			for( idx = 0 ; idx <= (int)(tags[ acTablesIdx ].Count - 1); idx++ )
				{ fileStream.ReadCardinal( ref cardinalValue, SIZE_OF_CARDINAL ); tableOffsets[ idx ] = cardinalValue; }
			for( idx = 0 ; idx <= (int)(tags[ acTablesIdx ].Count - 1); idx++ )
			{
			   if (bigEndian)
			   {
				  tableOffsets[ idx ] = __Global.SwapLongInt( tableOffsets[ idx ] );
			   }
			   fileStream.Position = tableOffsets[ idx ];
			   fileStream.Read( jpeg.ac_dc_tab, countsSize );
			   // The table's 16 count bytes go to ac_dc_tab, and sumHuffmanCounts turns them into
			   // the number of symbol bytes that follow; symbols grows past 256 if needed.
			   symbolsNo = sumHuffmanCounts( ref jpeg );
			   if (symbolsNo > symbols.Length) { System.Array.Resize<byte>( ref symbols, symbolsNo ); }
			   fileStream.Read( symbols, symbolsNo );
			   growJpegBuffer( ref jpeg, 8 + countsSize + symbolsNo ) ;
			   writeMarkerPrefix( ref jpeg ) ;
			   jpeg.jpt[ jpeg.len ] = 0xC4 ;
			   jpeg.len = jpeg.len + 1 ;
			   // 19 = 2 length bytes + 1 class/id byte + 16 counts; 0x10 | idx marks table idx as
			   // AC class.
			   segmentLength = (ushort)(19 + symbolsNo) ;
			   writeWordBE( ref jpeg , segmentLength ) ;
			   jpeg.jpt[ jpeg.len ] = (byte)(0x10 | idx) ;
			   jpeg.len = jpeg.len + 1 ;
			   for( pos = 0 ; pos <= countsSize - 1; pos++ )
			   {
				  jpeg.jpt[ jpeg.len ] = jpeg.ac_dc_tab[ pos ] ;
				  jpeg.len = jpeg.len + 1 ;
			   }
			   for( pos = 0 ; pos <= symbolsNo - 1; pos++ )
			   {
				  jpeg.jpt[ jpeg.len ] = symbols[ pos ] ;
				  jpeg.len = jpeg.len + 1 ;
			   }
			}
			fileStream.Position = tags[ dcTablesIdx ].Value ;
			for( idx = 0 ; idx <= (int)(tags[ dcTablesIdx ].Count - 1); idx++ )
				{ fileStream.ReadCardinal( ref cardinalValue, SIZE_OF_CARDINAL ); tableOffsets[ idx ] = cardinalValue; }
			for( idx = 0 ; idx <= (int)(tags[ dcTablesIdx ].Count - 1); idx++ )
			{
			   if (bigEndian)
			   {
				  tableOffsets[ idx ] = __Global.SwapLongInt( tableOffsets[ idx ] );
			   }
			   fileStream.Position = tableOffsets[ idx ];
			   fileStream.Read( jpeg.ac_dc_tab, countsSize );
			   symbolsNo = sumHuffmanCounts( ref jpeg );
			   if (symbolsNo > symbols.Length) { System.Array.Resize<byte>( ref symbols, symbolsNo ); }
			   fileStream.Read( symbols, symbolsNo );
			   growJpegBuffer( ref jpeg, 8 + countsSize + symbolsNo ) ;
			   writeMarkerPrefix( ref jpeg ) ;
			   jpeg.jpt[ jpeg.len ] = 0xC4 ;
			   jpeg.len = jpeg.len + 1 ;
			   segmentLength = (ushort)(19 + symbolsNo) ;
			   writeWordBE( ref jpeg , segmentLength ) ;
			   // DC tables use class 0, so the id byte is idx alone.
			   jpeg.jpt[ jpeg.len ] = (byte)(idx) ;
			   jpeg.len = jpeg.len + 1 ;
			   for( pos = 0 ; pos <= countsSize - 1; pos++ )
			   {
				  jpeg.jpt[ jpeg.len ] = jpeg.ac_dc_tab[ pos ] ;
				  jpeg.len = jpeg.len + 1 ;
			   }
			   for( pos = 0 ; pos <= symbolsNo - 1; pos++ )
			   {
				  jpeg.jpt[ jpeg.len ] = symbols[ pos ] ;
				  jpeg.len = jpeg.len + 1 ;
			   }
			}
			growJpegBuffer( ref jpeg, 32 ) ;
			writeMarkerPrefix( ref jpeg ) ;
			jpeg.jpt[ jpeg.len ] = 0xDA;
			jpeg.len = jpeg.len + 1 ;
			// Scan header length is 6 plus 2 per component, 12 for three; component 1 uses Huffman
			// tables 0 and 0, components 2 and 3 use 0x11, table 1 for both DC and AC.
			segmentLength = (ushort)(6 + tags[ qTablesIdx ].Count * 2) ;
			writeWordBE( ref jpeg , segmentLength ) ;
			jpeg.jpt[ jpeg.len ] = 3 ;
			jpeg.len = jpeg.len + 1 ;
			jpeg.jpt[ jpeg.len ] = 1 ;
			jpeg.len = jpeg.len + 1 ;
			jpeg.jpt[ jpeg.len ] = 0 ;
			jpeg.len = jpeg.len + 1 ;
			jpeg.jpt[ jpeg.len ] = 2 ;
			jpeg.len = jpeg.len + 1 ;
			jpeg.jpt[ jpeg.len ] = 0x11 ;
			jpeg.len = jpeg.len + 1 ;
			jpeg.jpt[ jpeg.len ] = 3 ;
			jpeg.len = jpeg.len + 1 ;
			jpeg.jpt[ jpeg.len ] = 0x11 ;
			jpeg.len = jpeg.len + 1 ;
			jpeg.jpt[ jpeg.len ] = 0 ;
			jpeg.len = jpeg.len + 1 ;
			jpeg.jpt[ jpeg.len ] = 0x3F ;
			jpeg.len = jpeg.len + 1 ;
			writeWordBE( ref jpeg , 0 ) ;
			writeWordBE( ref jpeg , 0 ) ;
			jpeg.jpt[ jpeg.len ] = 0 ;
			jpeg.len = jpeg.len + 1 ;
			// Only the jpeg.len bytes written are copied out; the work buffers are then released.
			System.Array.Resize<byte>( ref jpegTables, jpeg.len ) ;
			for( idx = 0 ; idx <= jpeg.len - 1; idx++ ) { jpegTables[ idx ] = jpeg.jpt[ idx ] ; }
			System.Array.Resize<byte>( ref symbols, 256 ) ;
			System.Array.Resize<byte>( ref jpeg.jpt, 0 ) ;
			System.Array.Resize<byte>( ref jpeg.ac_dc_tab, 0 ) ;
			System.Array.Resize<byte>( ref qTable, 0 ) ;
		}

		/// <summary>
		/// Ensures room for required more bytes after jpeg.len, growing jpt to exactly that size:
		/// len 990 and required 40 make it 1030; a buffer with enough room is left unchanged.
		/// </summary>
		private static void growJpegBuffer(
			ref JpegHeaderState jpeg,
			int required
		)
		{
			if ((int)jpeg.len + required > jpeg.jpt.Length)
			{
				System.Array.Resize<byte>( ref jpeg.jpt, (int)jpeg.len + required ) ;
			}
		}

		/// <summary>
		/// Linear search of the first tagCount entries; returns the index of the first entry with
		/// the tag, or -1 when none matches or tagCount is 0. With duplicate tags the earliest
		/// entry wins.
		/// </summary>
		internal int findTag(
			ushort tag
		)
		{
			int idx ;
			int found = -1 ;
			DRAROVEL_LayerTIFF self = this ;

			for( idx = 0 ; idx <= self.tagCount - 1; idx++ )
			{
			   if (self.tags[ idx ].Tag == tag)
			   {
				  found = idx ;
				  break;
			   }
			}
			return found ;
		}
	}

}
