using System.Windows.Forms;

namespace C1.Win.Ribbon
{
    /// <summary>
    /// The control that hosts ribbon items (a ribbon or a status bar), as its items and helpers
    /// reach it.
    /// </summary>
    internal partial interface IRibbonControl
    {
        /// <summary>
        /// The control that had the focus before the ribbon took it, to be given it back.
        /// </summary>
        Control PreviousFocus { get; set; }
    }
}
