namespace C1.Win.Ribbon
{
    /// <summary>
    /// The colour of a contextual tab group: its header band, top line and caption are drawn in it.
    /// </summary>
    public enum RibbonTabColor
    {
        Orange,
        Blue,
        Cyan,
        Green,
        Red,
        Violet,
        Yellow,
    }

    /// <summary>
    /// The place an item's image is shown in, which picks the image size and the colours a
    /// monochrome image is drawn with.
    /// </summary>
    internal enum StyleImagePalette
    {
        RibbonItem,
        FormItem,
        DropDown,
        GalleryItem,
        StatusBar,
    }
}
