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
    }
}
