using System.Windows.Forms;
using C1.Framework;

namespace C1.Win.Ribbon
{
    /// <summary>
    /// The ribbon as the host of its view (<see cref="RibbonLayout"/>).
    /// </summary>
    public partial class MellaRa
    {
        /// <summary>Gets whether the element styles must be made again from <see cref="RibbonControl.RibbonStyle"/>.</summary>
        internal bool StylesDirty { get; set; }

        internal override XStyleSet StyleSet
        {
            get { return LayoutRoot.RibbonStyleSet; }
        }

        /// <summary>With nothing under the mouse, the ribbon's elements lose their hot state.</summary>
        internal void CheckRibbonHover()
        {
            if (HoveredElement == null && Element != null)
                AppButtonAccessible.HoverHandler.ClearHot(Element);
        }

    }
}
