namespace C1.Win.Ribbon
{
    public partial class RibbonStyle
    {
        private StyleGlyphSet _glyphs;

        /// <summary>
        /// Gets the glyph images of the style (arrows, the dialog launcher, the window buttons).
        /// </summary>
        public StyleGlyphSet GlyphSet
        {
            get { return _glyphs ??= new StyleGlyphSet(this); }
        }

        /// <summary>The colour a monochrome image is drawn with in the given place: the text colour of that place.</summary>
        internal System.Drawing.Color GetColor(StyleImagePalette palette)
        {
            switch (palette)
            {
                case StyleImagePalette.FormItem: return ColorSet[StyleColor.FormItemText];
                case StyleImagePalette.DropDown: return ColorSet[StyleColor.DropDownText];
                case StyleImagePalette.GalleryItem: return ColorSet[StyleColor.GalleryItemText];
                case StyleImagePalette.StatusBar: return ColorSet[StyleColor.StatusBarText];
                default: return ColorSet[StyleColor.Text];
            }
        }
    }
}
