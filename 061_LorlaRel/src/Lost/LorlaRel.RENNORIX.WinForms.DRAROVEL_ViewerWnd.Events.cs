using System;

namespace LorlaRel.RENNORIX.WinForms
{
    /// <summary>
    /// The visible-extent change of the window based map control under the names its callers use.
    /// </summary>
    public partial class DRAROVEL_ViewerWnd
    {
        /// <summary>
        /// Invoked after the visible extent changed (the same event as <see cref="VisibleExtentChangeEvent"/>).
        /// </summary>
        public event EventHandler AfterVisibleExtentChanged
        {
            add { VisibleExtentChangeEvent += value; }
            remove { VisibleExtentChangeEvent -= value; }
        }

        /// <summary>
        /// Invoked when the visible extent changed (the same event as <see cref="VisibleExtentChangeEvent"/>).
        /// </summary>
        public event EventHandler VisibleExtentChange
        {
            add { VisibleExtentChangeEvent += value; }
            remove { VisibleExtentChangeEvent -= value; }
        }
    }
}
