using System;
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
}
