namespace C1.Win.C1Themes.Shared
{
    /// <summary>
    /// Where a theme image sits in its area: horizontal part first, then vertical.
    /// </summary>
    internal enum ImageAlignment
    {
        LeftTop = 0,
        CenterTop = 1,
        RightTop = 2,
        LeftCenter = 3,
        CenterCenter = 4,
        RightCenter = 5,
        LeftBottom = 6,
        CenterBottom = 7,
        RightBottom = 8,
    }
}
