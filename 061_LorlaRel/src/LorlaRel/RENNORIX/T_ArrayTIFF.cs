/*
 * Builds a fixed table of 29 TIFF and GeoTIFF directory entries for an uncompressed, chunky RGB
 * image with geo-referencing tags. The constructor allocates the array and at once calls
 * fill_TIFF_Tags, which writes a tag identifier, a value type, a count and a default value into
 * each slot by fixed index. Many defaults are zero placeholders that have to be replaced before
 * the directory is written, as the inline notes mark. Each tag's slot is fixed by the order of
 * assignments in fill_TIFF_Tags, so reordering them changes which index holds which tag.
 */
using System ;
using System.Windows.Forms ;
using System.Runtime.CompilerServices ;
using System.Security.Cryptography ;
using System.Management ;
using ADODB ;
using ADOX ;
using PBYTE = System.Byte[] ;
using PPBYTE = System.Byte[][] ;
using PPPBYTE = System.Byte[][][] ;
using PPPPBYTE = System.Byte[][][][] ;
using TObject = System.Object;



namespace LorlaRel.RENNORIX
{
	public class T_ArrayTIFF
	{
   		/// <summary>
   		/// Entries indexed 0 to 28; each index receives a tag identifier in fill_TIFF_Tags, so
   		/// adding a tag means enlarging the array in the constructor and adding a block there.
   		/// </summary>
   		public DRAROVEL_FileTIFF_Tag[] TIFF_Tags;

   		/// <summary>
   		/// Creates no array of its own, so TIFF_Tags must already hold at least 29 elements, or an
   		/// index in the body throws.
   		/// </summary>
   		internal void fill_TIFF_Tags()
   		{
   			
            TIFF_Tags[0].Tag    =  DRAROVEL_FileTIFF_Tags.Subfile;
            TIFF_Tags[0].VarType=  DRAROVEL_FileTIFF_VarType.Long;
            TIFF_Tags[0].Count  =  1;
            TIFF_Tags[0].Value  =  0;
   			
            TIFF_Tags[1].Tag     = DRAROVEL_FileTIFF_Tags.ImageWidth;
            TIFF_Tags[1].VarType = DRAROVEL_FileTIFF_VarType.Long;
            TIFF_Tags[1].Count   = 1;
            TIFF_Tags[1].Value   = 0;
   			
            TIFF_Tags[2].Tag     = DRAROVEL_FileTIFF_Tags.ImageLength;
            TIFF_Tags[2].VarType = DRAROVEL_FileTIFF_VarType.Long;
            TIFF_Tags[2].Count   = 1;
            TIFF_Tags[2].Value   = 0;
   			
            // Count 3 gives one bits value for each of the three samples per pixel set at index 6;
            // three Shorts take six bytes, more than the four that fit in a TIFF entry, so in the
            // file they are stored out of line and the entry holds an offset.
            TIFF_Tags[3].Tag     = DRAROVEL_FileTIFF_Tags.BitsPerSample;
            TIFF_Tags[3].VarType = DRAROVEL_FileTIFF_VarType.Short;
            TIFF_Tags[3].Count   =  3 ;
            TIFF_Tags[3].Value   = 0 ; // must be set, there is no ref id
   			
            TIFF_Tags[4].Tag     = DRAROVEL_FileTIFF_Tags.Compression;
            TIFF_Tags[4].VarType = DRAROVEL_FileTIFF_VarType.Short;
            TIFF_Tags[4].Count   = 1;
            TIFF_Tags[4].Value   = 1;// No Compression
   			
            TIFF_Tags[5].Tag     = DRAROVEL_FileTIFF_Tags.PhotoMetric;
            TIFF_Tags[5].VarType = DRAROVEL_FileTIFF_VarType.Short;
            TIFF_Tags[5].Count   = 1;
            TIFF_Tags[5].Value   = 2; // RGB
   			
            TIFF_Tags[6].Tag     = DRAROVEL_FileTIFF_Tags.SamplesPerPixel;
            TIFF_Tags[6].VarType = DRAROVEL_FileTIFF_VarType.Short;
            TIFF_Tags[6].Count   = 1;
            TIFF_Tags[6].Value   = 3; // direct file is always RGB
   			
            // A TIFF Rational is two Longs, numerator and denominator, so even one resolution
            // value takes eight bytes and is stored out of line like the bits-per-sample values.
            TIFF_Tags[7].Tag     = DRAROVEL_FileTIFF_Tags.XResolution;
            TIFF_Tags[7].VarType = DRAROVEL_FileTIFF_VarType.Rational;
            TIFF_Tags[7].Count   = 1;
            TIFF_Tags[7].Value   = 0; // must be set, there is no ref id
   			
            TIFF_Tags[8].Tag     = DRAROVEL_FileTIFF_Tags.YResolution;
            TIFF_Tags[8].VarType = DRAROVEL_FileTIFF_VarType.Rational;
            TIFF_Tags[8].Count   = 1;
            TIFF_Tags[8].Value   = 0; // must be set, there is no ref id
   			
            TIFF_Tags[9].Tag     = DRAROVEL_FileTIFF_Tags.PlanarConfig;
            TIFF_Tags[9].VarType = DRAROVEL_FileTIFF_VarType.Short;
            TIFF_Tags[9].Count   = 1;
            TIFF_Tags[9].Value   = 1; // Chunky
   			
            TIFF_Tags[10].Tag    = DRAROVEL_FileTIFF_Tags.ResolutionUnit;
            TIFF_Tags[10].VarType= DRAROVEL_FileTIFF_VarType.Short;
            TIFF_Tags[10].Count  = 1;
            TIFF_Tags[10].Value  = 2;// inches
   			
            // In TIFF the count of an ASCII tag includes the closing zero byte, so a Count of 1
            // leaves room for that byte alone.
            TIFF_Tags[11].Tag     = DRAROVEL_FileTIFF_Tags.Software;
            TIFF_Tags[11].VarType = DRAROVEL_FileTIFF_VarType.String;
            TIFF_Tags[11].Count   = 1;
            TIFF_Tags[11].Value   = 2;//TIFF data ascii
   			
            // A GeoTIFF key directory starts with a header of four Shorts, which is the Count
            // here; each key added afterwards adds four more Shorts.
            TIFF_Tags[12].Tag    = DRAROVEL_FileTIFF_Tags.GeoKeyDir;
            TIFF_Tags[12].VarType= DRAROVEL_FileTIFF_VarType.Short;
            TIFF_Tags[12].Count  = 4;
            TIFF_Tags[12].Value  = 0; // must be set, there is no ref id
   			
            // Six doubles hold one tie point: raster I, J and K followed by model X, Y and Z.
            TIFF_Tags[13].Tag     = DRAROVEL_FileTIFF_Tags.GeoTiePoints;
            TIFF_Tags[13].VarType = DRAROVEL_FileTIFF_VarType.Double;
            TIFF_Tags[13].Count   = 6;
            TIFF_Tags[13].Value   = 0;// must be set, there is no ref id
   			
            // Three doubles give the size of one pixel in model units along X, Y and Z.
            TIFF_Tags[14].Tag     = DRAROVEL_FileTIFF_Tags.GeoPixelScale;
            TIFF_Tags[14].VarType = DRAROVEL_FileTIFF_VarType.Double;
            TIFF_Tags[14].Count   = 3;
            TIFF_Tags[14].Value   = 0;// must be set, there is no ref id
   			
            // TIFF lays image data out either in strips or in tiles; this table carries entries
            // for both, strips at indices 15 to 17 and tiles at 18 to 21.
            TIFF_Tags[15].Tag    = DRAROVEL_FileTIFF_Tags.RowsPerStrip;
            TIFF_Tags[15].VarType= DRAROVEL_FileTIFF_VarType.Long;
            TIFF_Tags[15].Count  = 1;
            TIFF_Tags[15].Value  = 0; // must be set
   			
            TIFF_Tags[16].Tag    = DRAROVEL_FileTIFF_Tags.StripByteCounts;
            TIFF_Tags[16].VarType= DRAROVEL_FileTIFF_VarType.Long;
            TIFF_Tags[16].Count  = 1;
            TIFF_Tags[16].Value  = 0; // must be set
   			
            TIFF_Tags[17].Tag     = DRAROVEL_FileTIFF_Tags.StripOffsets;
            TIFF_Tags[17].VarType = DRAROVEL_FileTIFF_VarType.Long;
            TIFF_Tags[17].Count   = 1;
            TIFF_Tags[17].Value   = 0; // must be set
   			
            TIFF_Tags[18].Tag     = DRAROVEL_FileTIFF_Tags.TileWidth;
            TIFF_Tags[18].VarType = DRAROVEL_FileTIFF_VarType.Short;
            TIFF_Tags[18].Count   = 1;
            TIFF_Tags[18].Value   = 0; // must be set
    			
            TIFF_Tags[19].Tag     = DRAROVEL_FileTIFF_Tags.TileLength;
            TIFF_Tags[19].VarType = DRAROVEL_FileTIFF_VarType.Short;
            TIFF_Tags[19].Count   = 1;
            TIFF_Tags[19].Value   = 3;
   			
            TIFF_Tags[20].Tag     = DRAROVEL_FileTIFF_Tags.TileOffsets;
            TIFF_Tags[20].VarType = DRAROVEL_FileTIFF_VarType.Long;
            TIFF_Tags[20].Count   = 1;
            TIFF_Tags[20].Value   = 0; // must be set, there is no ref id
   			
            TIFF_Tags[21].Tag     = DRAROVEL_FileTIFF_Tags.TileByteCounts;
            TIFF_Tags[21].VarType = DRAROVEL_FileTIFF_VarType.Long;
            TIFF_Tags[21].Count   = 1;
            TIFF_Tags[21].Value   = 0; // must be set, there is no ref id
   			
            TIFF_Tags[22].Tag     = DRAROVEL_FileTIFF_Tags.Predictor;
            TIFF_Tags[22].VarType = DRAROVEL_FileTIFF_VarType.Short;
            TIFF_Tags[22].Count   = 1;
            TIFF_Tags[22].Value   = 2;
   			
            // A TIFF color map holds 3 × 2^BitsPerSample Shorts, for 8-bit samples 3 × 256 = 768,
            // so the Count stays 0 until a palette is known.
            TIFF_Tags[23].Tag     = DRAROVEL_FileTIFF_Tags.ColorMap;
            TIFF_Tags[23].VarType = DRAROVEL_FileTIFF_VarType.Short;
            TIFF_Tags[23].Count   = 0; // must be set
            TIFF_Tags[23].Value   = 0;
   			
            TIFF_Tags[24].Tag    = DRAROVEL_FileTIFF_Tags.GeoDoubleParams;
            TIFF_Tags[24].VarType= DRAROVEL_FileTIFF_VarType.Double;
            TIFF_Tags[23].Count  = 0; // must be set
            TIFF_Tags[24].Value  = 0;
   			
            // Count 0 means no text yet; once text is added, the count has to include the closing
            // zero byte.
            TIFF_Tags[25].Tag     = DRAROVEL_FileTIFF_Tags.GeoAsciiParams;
            TIFF_Tags[25].VarType = DRAROVEL_FileTIFF_VarType.String;
            TIFF_Tags[25].Count   = 0; // must be set
            TIFF_Tags[25].Value   = 0;
   			
            TIFF_Tags[26].Tag     = DRAROVEL_FileTIFF_Tags.ExtraSamples;
            TIFF_Tags[26].VarType = DRAROVEL_FileTIFF_VarType.Short;
            TIFF_Tags[26].Count   = 1;
            TIFF_Tags[26].Value   = 0; // must be set
   			
            TIFF_Tags[27].Tag    = DRAROVEL_FileTIFF_Tags.SampleFormat;
            TIFF_Tags[27].VarType= DRAROVEL_FileTIFF_VarType.Short;
            TIFF_Tags[27].Count  = 1;
            TIFF_Tags[27].Value  = 2;
   			
            // The no-data value is kept as ASCII text, so a Count of 7 leaves six characters plus
            // the closing zero byte.
            TIFF_Tags[28].Tag     = DRAROVEL_FileTIFF_Tags.GdalNoData;
            TIFF_Tags[28].VarType = DRAROVEL_FileTIFF_VarType.String;
            TIFF_Tags[28].Count   = 7;
            TIFF_Tags[28].Value   =  2;
   		}
      	
        /// <summary>
        /// EXIF and GeoCoding TAG constructor.
        /// </summary>
   		public T_ArrayTIFF()
   		{
	        // 29 slots give indices 0 to 28, exactly the highest index fill_TIFF_Tags writes; a
	        // smaller array would make it throw IndexOutOfRangeException.
	        TIFF_Tags = new DRAROVEL_FileTIFF_Tag[ 29 ];
	        this.fill_TIFF_Tags() ;
		}
	}
}
