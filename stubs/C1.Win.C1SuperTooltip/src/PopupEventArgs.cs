// Stand-in for the vendor's C1.Win.C1SuperTooltip assembly: the data of a tooltip about to be shown, whose
// handler may move it (the ribbon's group popups align their tooltips so).
using System;
using System.Drawing;

namespace C1.Win.C1SuperTooltip
{
    /// <summary>A tooltip is about to be shown; <see cref="Location"/> is where, in screen coordinates.</summary>
    public class PopupEventArgs : EventArgs
    {
        public PopupEventArgs(Point location)
        {
            Location = location;
        }

        /// <summary>Gets or sets the screen point the tooltip is shown at.</summary>
        public Point Location { get; set; }
    }
}
