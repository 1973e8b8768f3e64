using System.Windows.Forms;

namespace C1.Win.Ribbon
{
    /// <summary>
    /// What the elements of a ribbon control's items read from the control they are on.
    /// </summary>
    public abstract partial class RibbonControl
    {
        private RibbonStyle _style;

        /// <summary>Gets the settings the control is drawn with.</summary>
        internal RibbonStyle RibbonStyle
        {
            get { return _style ??= new RibbonStyle(); }
        }

        /// <summary>Gets the element styles made from <see cref="RibbonStyle"/>.</summary>
        internal abstract XStyleSet StyleSet { get; }

        /// <summary>Gets whether the control is initializing (between BeginInit and EndInit).</summary>
        internal abstract bool Initializing { get; }

        /// <summary>
        /// Marks the layout (and with <paramref name="restyle"/> the styles) out of date; with
        /// <paramref name="now"/> the control lays out at once.
        /// </summary>
        internal abstract void UpdateState(bool restyle, bool now = false);

        internal bool Selectable
        {
            get { return GetStyle(ControlStyles.Selectable); }
        }

        bool IRibbonControl.DesignMode
        {
            get { return DesignMode; }
        }

        bool IRibbonControl.Rtl
        {
            get { return RightToLeft == RightToLeft.Yes; }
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
            get { return StyleSet; }
        }

        bool IRibbonControl.Initializing
        {
            get { return Initializing; }
        }

        bool IRibbonControl.UpdatingSuppressed
        {
            get { return Initializing; }
        }

        void IRibbonControl.Update(bool restyle, bool now)
        {
            UpdateState(restyle, now);
        }
    }
}
