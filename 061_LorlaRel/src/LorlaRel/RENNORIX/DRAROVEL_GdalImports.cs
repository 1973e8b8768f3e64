namespace LorlaRel.RENNORIX
{
    /// <summary>
    ///   Imports of DRAROVEL_LayerPixelSubFormat class
    /// </summary>
    internal static class _DRAROVEL_LayerPixelSubFormat
    {
        /// <summary>
        /// One static slot is shared by every caller in the application domain. It holds the type's
        /// default value until something assigns it, and each assignment replaces the value for all
        /// readers.
        /// </summary>
        public static DRAROVEL_LayerPixelSubFormat Value;
    }

    /// <summary>
    /// Imports of DRAROVEL_LayerPixelSubFormatList class
    /// </summary>
    internal static class DRAROVEL_LayerPixelSubFormatList
    {
        /// <summary>
        /// The list starts as null, so readers must check for null before enumerating or adding.
        /// Everyone works on the same shared list, so a change made through one reference shows up
        /// for every other holder of that instance.
        /// </summary>
        public static LorlaRel.RTL.TList<DRAROVEL_LayerPixelSubFormat> Value;
    }

    /// <summary>
    /// Collection of Pixels
    /// </summary>
    internal static class DRAROVEL_Pixels
    {
        /// <summary>
        /// Imports of Array
        /// </summary>
        public static int[] Value;
    }

    /// <summary>
    /// Collection of GIS colors.
    /// </summary>
    internal static class DRAROVEL_ColorArray
    {
        /// <summary>
        /// Array of colors.
        /// </summary>
        public static DRAROVEL_Color[] Value;
    }

    /// <summary>
    ///   Imports of DRAROVEL_FontStyles class
    /// </summary>
    internal static class DRAROVEL_FontStyles
    {
        /// <summary>
        ///   FontStyles value
        /// </summary>
        public static DRAROVEL_FontStyle Value;
    }

    /// <summary>
    ///   Imports of DRAROVEL_ColorMapArray class
    /// </summary>
    internal static class DRAROVEL_ColorMapArray
    {
        /// <summary>
        ///   ColorMapArray array
        /// </summary>
        public static DRAROVEL_ColorMap[] Value;
    }

    /// <summary>
    ///   Imports of DRAROVEL_ColorMapExArray class
    /// </summary>
    internal static class DRAROVEL_ColorMapExArray
    {
        /// <summary>
        ///   ColorMapEx array
        /// </summary>
        public static DRAROVEL_ColorMapEx[] Value;
    }

    /// <summary>
    /// Collection of colors import.
    /// </summary>
    internal static class DRAROVEL_ColorSchemas
    {
        /// <summary>
        /// Color schema value.
        /// </summary>
        public static DRAROVEL_ColorSchema Value;
    }
}
