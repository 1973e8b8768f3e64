namespace Internal
{
    /// <summary>
    ///   Colour in CIE Lab with alpha, the middle step of LabColorConversion's RGB and HCL conversions.
    /// </summary>
    internal struct TColorLab
    {
        public double L ;
        public double A ;
        public double B ;
        public double Alpha ;
    }
}
