using System.Drawing;
using C1.Framework;

namespace C1.Win.Ribbon
{
    public abstract partial class XRibbonElement
    {
        private IconElementWithStates _imageElement;

        /// <summary>The element's icon (made on first use; the element places it among its children).</summary>
        internal IconElementWithStates ImageElement
        {
            get { return _imageElement ??= new IconElementWithStates(RibbonItem); }
        }

        /// <summary>
        /// Shows the item's icons, tinted in the palette's colour where the style gives one; the icon shows only when
        /// the item has one.
        /// </summary>
        internal void UpdateImages(RibbonStyle style, StyleImagePalette palette)
        {
            IconElementWithStates icon = ImageElement;
            Color color = style != null ? style.GetColor(palette) : Color.Transparent;
            if (icon.Style != null && color.A != 0)
                icon.Style.ForeColor = color;
            icon.SetIconSet(IconVisualState.Normal, GetIconSet());
            icon.Visible = !icon.IsDefaultImage;
        }

        /// <summary>The element's sizes in device pixels are made again for a screen of another resolution.</summary>
        protected virtual void RescaleConstantsForDpi(int oldDpi, int newDpi) { }

        /// <summary>In the simplified view's one row an item shows its icon at the small size.</summary>
        internal void ApplySimplifiedLayout()
        {
            int size = RibbonItem.LogicalToDeviceUnits(16);
            ImageElement.SetIconSize(new Size(size, size));
        }
    }
}
