using System;

namespace C1.Win.Ribbon
{
    /// <summary>
    /// The settings a ribbon is drawn with: colors, brushes, sizes, flags and fonts,
    /// each looked up by its name in the matching set.
    /// </summary>
    public partial class RibbonStyle
    {
        private readonly StyleColorSet _colors;
        private readonly StyleBrushSet _brushes;
        private readonly StyleConstSet _consts;
        private readonly StyleFlagSet _flags;
        private readonly StyleFontSet _fonts;

        /// <summary>
        /// Occurs when a setting of the style changes.
        /// </summary>
        public event EventHandler StyleChanged;

        /// <summary>
        /// Initializes a new instance of the <see cref="RibbonStyle"/> class with no settings.
        /// </summary>
        public RibbonStyle()
        {
            _colors = new StyleColorSet(this);
            _brushes = new StyleBrushSet(this);
            _consts = new StyleConstSet(this);
            _flags = new StyleFlagSet(this);
            _fonts = new StyleFontSet(this);
        }

        /// <summary>
        /// Gets the colors of the style.
        /// </summary>
        public StyleColorSet ColorSet
        {
            get { return _colors; }
        }

        /// <summary>
        /// Gets the brushes of the style.
        /// </summary>
        public StyleBrushSet BrushSet
        {
            get { return _brushes; }
        }

        /// <summary>
        /// Gets the sizes of the style.
        /// </summary>
        public StyleConstSet ConstSet
        {
            get { return _consts; }
        }

        /// <summary>
        /// Gets the flags of the style.
        /// </summary>
        public StyleFlagSet FlagSet
        {
            get { return _flags; }
        }

        /// <summary>
        /// Gets the fonts of the style.
        /// </summary>
        public StyleFontSet FontSet
        {
            get { return _fonts; }
        }

        /// <summary>
        /// Called by the sets when a setting changes.
        /// </summary>
        internal void Changed()
        {
            if (StyleChanged != null)
            {
                StyleChanged(this, EventArgs.Empty);
            }
        }
    }
}
