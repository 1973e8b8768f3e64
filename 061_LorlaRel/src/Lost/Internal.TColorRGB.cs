namespace Internal
{
    /// <summary>
    ///   Colour in RGB, one double per channel (0..255), as LabColorConversion converts it to and from Lab.
    /// </summary>
    internal struct TColorRGB
    {
        public double R ;
        public double G ;
        public double B ;
    }
}
