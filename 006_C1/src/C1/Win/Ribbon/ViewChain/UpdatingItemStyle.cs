using System;
using System.Drawing;

namespace C1.Win.Ribbon
{
    /// <summary>
    /// Tells a handler of <see cref="RibbonControl.UpdatingItemStyle"/> which item's text colour is being set; the
    /// handler may change <see cref="ForeColor"/>.
    /// </summary>
    public class UpdatingItemStyleEventArgs : EventArgs
    {
        /// <summary>Initializes a new instance for the item.</summary>
        public UpdatingItemStyleEventArgs(RibbonItem item)
        {
            Item = item;
        }

        /// <summary>Gets the item whose style is updated.</summary>
        public RibbonItem Item { get; private set; }

        /// <summary>Gets or sets whether the item is drawn enabled.</summary>
        public bool IsEnabled { get; set; }

        /// <summary>Gets or sets the colour of the item's text.</summary>
        public Color ForeColor { get; set; }

        /// <summary>Gets or sets the colour of the text in the item's edit box.</summary>
        public Color ForeColorEditor { get; set; }
    }

    public abstract partial class RibbonControl
    {
        /// <summary>Occurs when an item's text colour is set, before it is drawn.</summary>
        public event EventHandler<UpdatingItemStyleEventArgs> UpdatingItemStyle;

        internal void RaiseUpdatingItemStyle(UpdatingItemStyleEventArgs e)
        {
            UpdatingItemStyle?.Invoke(this, e);
        }
    }
}
