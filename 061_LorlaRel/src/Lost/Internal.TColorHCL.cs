namespace Internal
{
    /// <summary>
    ///   Colour in HCL with alpha: hue in degrees (0..360, NaN for no hue), chroma and
    ///   lightness (0..100).
    /// </summary>
    internal struct TColorHCL
    {
        public double H ;
        public double C ;
        public double L ;
        public double Alpha ;
    }
}
