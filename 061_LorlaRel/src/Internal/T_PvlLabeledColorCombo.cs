using System.Collections .Generic ;

namespace Internal
{
    /// <summary>
    /// Represent a labeled color control.
    /// Drop-in replacement for VCL version.
    /// </summary>
    internal class T_PvlLabeledColorCombo : LorlaRel.RENNORIX.PVL.DRAROVEL_PvlLabeledColorCombo
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="_parent">
        /// Parent control
        /// </param>
        public T_PvlLabeledColorCombo ( PvlContextWinForms _parent
                   ) : base ( _parent )
        {
            // The call is made first, before any state is set.
            v4J.C3EQ();

            // Registers with the parent before the panel is created.
            _parent.controlHost.AddControl( this );
            oControl = new System.Windows.Forms.Panel();

            ((System.Windows.Forms.Control)oControl).Parent = _parent.oParent as System.Windows.Forms.Control ;

            // The panel is created and parented before initControl, which the base then sets up.
            base .initControl();
        }

        /// <summary>
        /// {@inheritDoc }
        /// </summary>
        public override void SetFocus (
        )
        {
        ((System.Windows.Forms.Control)oControl).Focus();
        }

    }
}
