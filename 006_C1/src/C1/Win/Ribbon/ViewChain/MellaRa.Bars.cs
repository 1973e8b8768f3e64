using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Imaging;

namespace C1.Win.Ribbon
{
    /// <summary>
    /// The ribbon's toolbars and header picture, as its layout (<see cref="RibbonLayout"/>) places them.
    /// </summary>
    public partial class MellaRa
    {
        private RibbonTopToolBar _topToolBar;
        private RibbonConfigToolBar _configToolBar;
        private RibbonBottomToolBar _bottomToolBar;
        private Image _headerWatermark, _watermarkCache;
        private int _watermarkCacheOpacity = -1;

        /// <summary>Gets the toolbar in the title bar, beside the quick access toolbar.</summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public RibbonTopToolBar TopToolBar
        {
            get { return _topToolBar ?? (_topToolBar = Own(new RibbonTopToolBar())); }
        }

        /// <summary>Gets the toolbar at the right end of the tab row.</summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public RibbonConfigToolBar ConfigToolBar
        {
            get { return _configToolBar ?? (_configToolBar = Own(new RibbonConfigToolBar())); }
        }

        /// <summary>Gets the toolbar of the bar below the ribbon's content.</summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public RibbonBottomToolBar BottomToolBar
        {
            get { return _bottomToolBar ?? (_bottomToolBar = Own(new RibbonBottomToolBar())); }
        }

        /// <summary>Gets or sets a picture drawn faintly behind the ribbon's header.</summary>
        [DefaultValue(null)]
        public Image HeaderWatermark
        {
            get { return _headerWatermark; }
            set
            {
                _headerWatermark = value;
                _watermarkCache?.Dispose();
                _watermarkCache = null;
                UpdateState(true);
            }
        }

        /// <summary>The header picture at the given opacity (percent), made once per opacity.</summary>
        internal Image GetHeaderWatermark(int opacity)
        {
            if (_headerWatermark == null)
                return null;
            opacity = Math.Max(0, Math.Min(100, opacity));
            if (_watermarkCache == null || _watermarkCacheOpacity != opacity)
            {
                _watermarkCache?.Dispose();
                Bitmap b = new Bitmap(_headerWatermark.Width, _headerWatermark.Height);
                using (Graphics g = Graphics.FromImage(b))
                using (ImageAttributes attributes = new ImageAttributes())
                {
                    attributes.SetColorMatrix(new ColorMatrix { Matrix33 = opacity / 100f });
                    g.DrawImage(_headerWatermark, new Rectangle(0, 0, b.Width, b.Height), 0, 0, b.Width, b.Height, GraphicsUnit.Pixel, attributes);
                }
                _watermarkCache = b;
                _watermarkCacheOpacity = opacity;
            }
            return _watermarkCache;
        }

        /// <summary>Before a layout: the element styles are made again when the ribbon's style changed.</summary>
        internal void PrepareLayout()
        {
            if (StylesDirty)
                LayoutRoot.RefreshStyles();
        }

        private T Own<T>(T item) where T : RibbonItem
        {
            item.SetOwner(this);
            return item;
        }
    }
}
