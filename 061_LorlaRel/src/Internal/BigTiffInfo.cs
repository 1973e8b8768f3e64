/*
 * Bundles the state used while reading strips of a TIFF or BigTIFF file: a decoder, the 64-bit
 * strip table with its index and count, strip size and compression code.
 */
using System;

namespace Internal
{
    // Holds BigTIFF specific variables.
    internal class BigTiffInfo
    {
        public int StripIndex;
        public int StripCount;
        public LorlaRel.RENNORIX.DRAROVEL_FileTIFFDecoder Decoder;
        public LorlaRel.RENNORIX.DRAROVEL_FileTIFF_StripInfo64[] Strips;
        public int StripSize;
        public byte Compression;
        public bool IsBigTiff;

        public BigTiffInfo()
        {
            NwqNBxiFuQJDlWTAga.BIBNCcqC5BkmXE4AJi.BcbMdH60m6fr52dc9I();
            UXQ.Whz0();

            // Strips starts out null, so resizing creates a one-element array whose default entry
            // can be indexed before any strip is read.
            Array.Resize<LorlaRel.RENNORIX.DRAROVEL_FileTIFF_StripInfo64>(ref Strips, 1);
        }
        public wu1 Helper;
    }
}
