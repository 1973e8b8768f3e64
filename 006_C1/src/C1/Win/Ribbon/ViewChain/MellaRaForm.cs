using System;
using System.Drawing;
using System.Windows.Forms;

namespace C1.Win.Ribbon
{
    /// <summary>
    /// A form meant to hold a ribbon (<see cref="MellaRa"/>) at its top; the ribbon then shows the
    /// form's title row (its caption buttons and the quick access toolbar beside them).
    /// </summary>
    public class MellaRaForm : Form
    {
        /// <summary>Gets whether the form is the active window.</summary>
        internal bool IsFormActive { get; private set; }

        /// <summary>Gets whether the ribbon's elements take input: the form is enabled and not closing.</summary>
        internal bool CanInteract
        {
            get { return Enabled && !IsDisposed && !Disposing; }
        }

        /// <summary>Gets whether the form's window exists and shows.</summary>
        internal bool RealizedWindow
        {
            get { return IsHandleCreated && Visible; }
        }

        /// <summary>The colour of the resize frame drawn around the form, as the form is active or not.</summary>
        internal Color ResizingFrameColor(bool active)
        {
            return active ? SystemColors.ActiveBorder : SystemColors.InactiveBorder;
        }

        /// <summary>Sets the cursor again to the form's own one.</summary>
        internal void RefreshCursor()
        {
            System.Windows.Forms.Cursor.Current = Cursor;
        }

        protected override void OnActivated(EventArgs e)
        {
            IsFormActive = true;
            base.OnActivated(e);
            Invalidate(true);
        }

        protected override void OnDeactivate(EventArgs e)
        {
            IsFormActive = false;
            base.OnDeactivate(e);
            Invalidate(true);
        }
    }

    public partial class MellaRa
    {
        /// <summary>
        /// The actions of the caption buttons the ribbon draws for its form (help, minimize, maximize, close): the
        /// host form's, when it takes them; else none.
        /// </summary>
        internal IRibbonRenderer Renderer
        {
            get { return FindForm() as IRibbonRenderer; }
        }
    }
}
