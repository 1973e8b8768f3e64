namespace LorlaRel.RENNORIX
{
    /// <summary>
    ///   Pointer import.
    /// </summary>
    internal static class tgdbptr
    {
        /// <summary>
        ///   Exchange variable.
        /// </summary>
        public static System.IntPtr Value;
    }

    /// <summary>
    ///   Exchange variable.
    /// </summary>
    internal static class OGRPointerH
    {
        /// <summary>
        ///   Exchange variable.
        /// </summary>
        public static System.IntPtr Value;
    }

    /// <summary>
    ///   RGBM bitmap.
    /// </summary>
    internal static class DRAROVEL_FileCADRG_RGBMBitmap
    {
        /// <summary>
        ///   RGBM records array
        /// </summary>
        public static DRAROVEL_FileCADRG_RGBMRec[] Value;
    }

    /// <summary>
    ///   Define int8.
    /// </summary>
    internal static class int8_t
    {
        /// <summary>
        ///   Import sbyte.
        /// </summary>
        public static sbyte Value;
    }

    /// <summary>
    ///   Define int32.
    /// </summary>
    internal static class int32_t
    {
        /// <summary>
        ///   Import int.
        /// </summary>
        public static int Value;
    }

    /// <summary>
    ///   Define int64.
    /// </summary>
    internal static class int64_t
    {
        /// <summary>
        ///   Import long.
        /// </summary>
        public static long Value;
    }

    /// <summary>
    ///   Define uint8.
    /// </summary>
    internal static class uint8_t
    {
        /// <summary>
        ///   Import uint8.
        /// </summary>
        public static byte Value;
    }

    /// <summary>
    ///   Define uint32.
    /// </summary>
    internal static class uint32_t
    {
        /// <summary>
        ///   Import uint32.
        /// </summary>
        public static uint Value;
    }

    /// <summary>
    ///   Define uint64.
    /// </summary>
    internal static class uint64_t
    {
        /// <summary>
        ///   Import ulong.
        /// </summary>
        public static ulong Value;
    }

    /// <summary>
    ///   Define size_t.
    /// </summary>
    internal static class size_t
    {
        /// <summary>
        ///   Import uint.
        /// </summary>
        public static uint Value;
    }

    /// <summary>
    ///   Byte table.
    /// </summary>
    internal static class DRAROVEL_JSONBitArray
    {
        /// <summary>
        ///   Import byte table.
        /// </summary>
        public static byte[] Value;
    }

    /// <summary>
    ///   Double array.
    /// </summary>
    internal static class DRAROVEL_SDTS_DoubleArray
    {
        /// <summary>
        ///   Double values.
        /// </summary>
        public static double[] Value;
    }

    /// <summary>
    ///   JPEG table.
    /// </summary>
    internal static class DRAROVEL_JPEGTable
    {
        /// <summary>
        ///   Import DRAROVEL_JPEGTable
        /// </summary>
        public static byte[] Value;
    }

    /// <summary>
    ///   Matrix type.
    /// </summary>
    internal static class T_Matrix
    {
        /// <summary>
        ///   Import two-dimensional matrix.
        /// </summary>
        public static double[,] Value;
    }

    /// <summary>
    /// Import of TFaceTransform.
    /// </summary>
    internal static class T_FaceTransform
    {
        /// <summary>
        /// TFaceTransform tab.
        /// </summary>
        public static int[] Value;
    }

    /// <summary>
    /// Import of T_Faces.
    /// </summary>
    internal static class T_Faces
    {
        /// <summary>
        /// Faces tab.
        /// </summary>
        public static int[][] Value;
    }

    /// <summary>
    /// Import of DRAROVEL_LayerGPXDataTypes.
    /// </summary>
    internal static class DRAROVEL_LayerGPXDataTypes
    {
        /// <summary>
        /// Data types.
        /// </summary>
        public static DRAROVEL_LayerGPXDataType Value;
    }

    /// <summary>
    /// Import of DRAROVEL_FileIMG_Eimg_Layer_SubSample.
    /// </summary>
    internal static class DRAROVEL_FileIMG_Eimg_Layer_SubSample
    {
        /// <summary>
        /// Subsample data.
        /// </summary>
        public static DRAROVEL_FileIMG_Eimg_Layer Value;
    }

    /// <summary>
    /// Jagged array of small integers.
    /// </summary>
    internal static class TAASmallInt
    {
        /// <summary>
        /// Array used.
        /// </summary>
        public static short[][] Value;
    }
}
