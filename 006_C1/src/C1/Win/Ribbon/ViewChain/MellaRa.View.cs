using System.Windows.Forms;
using C1.Framework;

namespace C1.Win.Ribbon
{
    /// <summary>
    /// The ribbon as the host of its view (<see cref="RibbonLayout"/>).
    /// </summary>
    public partial class MellaRa
    {
        private RibbonStyle _style;

        /// <summary>Gets the settings the ribbon is drawn with.</summary>
        internal RibbonStyle RibbonStyle
        {
            get { return _style ??= new RibbonStyle(); }
        }

        /// <summary>Gets or sets whether the element styles must be made again from <see cref="RibbonStyle"/>.</summary>
        internal bool StylesDirty { get; set; }

        bool IRibbonControl.DesignMode
        {
            get { return DesignMode; }
        }

        bool IRibbonControl.Rtl
        {
            get { return RightToLeft == RightToLeft.Yes; }
        }

        internal bool Selectable
        {
            get { return GetStyle(ControlStyles.Selectable); }
        }

        bool IRibbonControl.Selectable
        {
            get { return Selectable; }
        }

        RibbonStyle IRibbonControl.RibbonStyle
        {
            get { return RibbonStyle; }
        }

        XStyleSet IRibbonControl.XStyleSet
        {
            get { return LayoutRoot.RibbonStyleSet; }
        }

        bool IRibbonControl.Initializing
        {
            get { return Initializing; }
        }

        bool IRibbonControl.UpdatingSuppressed
        {
            get { return _initializing > 0; }
        }

        /// <summary>With nothing under the mouse, the ribbon's elements lose their hot state.</summary>
        internal void CheckRibbonHover()
        {
            if (HoveredElement == null && Element != null)
                AppButtonAccessible.HoverHandler.ClearHot(Element);
        }

        void IRibbonControl.Update(bool restyle, bool now)
        {
            UpdateState(restyle, now);
        }
    }
}
