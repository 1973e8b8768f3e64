/*
 * Holds one raster band's metadata, pixel buffers and current band number. The metadata covers
 * sizes, block layout, origin, cell size, value range, header bytes and compression. Fields are
 * internal and are read or written directly. The public members only wrap the pixel buffers,
 * extent and band number. ResizeFloatPixels reshapes the float grid and keeps rows whose width
 * already fits.
 */
namespace Internal
{
    internal class SdeRasterBand
    {
        internal int iBandId;
        internal int iRasterId;
        internal int iBandWidth;
        internal int iBandHeight;
        internal int iBlockWidth;
        internal int iBlockHeight;
        internal int iPixelType;
        internal LorlaRel.RENNORIX.DRAROVEL_Point ptOrigin;
        internal double dCellWidth;
        internal double dCellHeight;
        internal double dMinValue;
        internal double dMaxValue;
        internal byte[] arRasterHeader;
        internal byte[] arBandHeader;
        internal byte[] arAuxHeader;
        internal LorlaRel.RENNORIX.DRAROVEL_CompressionType eCompression;
        internal int iPixelSize;
        internal int iBandCount;
        internal int iLevelCount;
        internal int iRowCount;
        internal int iColumnCount;
        internal int iBlockRowCount;
        internal int iBlockColumnCount;
        internal int iLevel;
        internal LorlaRel.RENNORIX.DRAROVEL_Extent mExt;
        internal byte[] arBasePixel;
        internal float[][] mFPHint0;
        internal int iBand;
        internal float fNoData;

        /// <summary>
        /// Existing rows are kept only when the first row already has the requested column count;
        /// otherwise every row is resized. For example, growing 3 rows of 10 to 5 rows of 10 keeps
        /// rows 0–2 and allocates rows 3–4. Asking for 12 columns instead resizes all five rows,
        /// copying old values up to the shorter length.
        /// </summary>
        public void ResizeFloatPixels(System.Int32 rows, System.Int32 columns)
        {
            System.Int32 keptRows = 0;
            if (mFPHint0 != null)
                keptRows = mFPHint0.Length;
            if (keptRows > 0 && mFPHint0[0].Length != columns)
                keptRows = 0;

            // Array.Resize creates the outer array when it is null and truncates it when rows
            // shrinks, in which case the loop below does nothing.
            System.Array.Resize( ref mFPHint0, rows );

            for (System.Int32 row = keptRows; row < rows; row++)
                System.Array.Resize( ref mFPHint0[row], columns );
        }

        public void ResizeBasePixel( System.Int32 size )
        {
            System.Array.Resize( ref arBasePixel, size );
        }

        public LorlaRel.RENNORIX.DRAROVEL_Extent Extent
        {
            get { return mExt; }
            set { mExt = value; }
        }

        public void SetExtent( LorlaRel.RENNORIX.DRAROVEL_Extent extent )
        {
            mExt = extent;
        }

        public byte[] BasePixel
        {
            get { return arBasePixel; }
            set { arBasePixel = value; }
        }

        public float[][] FloatPixels
        {
            get { return mFPHint0; }
        }

        public void SetBand( System.Int32 band )
        {
            iBand = band;
        }

        public System.Int32 Band
        {
            get { return iBand; }
        }
    }
}
