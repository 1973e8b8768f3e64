using System.Windows;
using System.Windows.Controls;
using LorlaRel.RTL;
using LorlaRel.RENNORIX.WPF;

namespace LorlaRel.RENNORIX.WPF
{
    public partial class DRAROVEL_ControlNorthArrow : System.Windows.Controls.Control
    {
        private int fDegX;
        private int fDegY;

        static DRAROVEL_ControlNorthArrow()
        {
            // Makes WPF look up this control's default template under its own type key rather than
            // that of the base Control.
            DefaultStyleKeyProperty.OverrideMetadata(typeof(DRAROVEL_ControlNorthArrow), new FrameworkPropertyMetadata(typeof(DRAROVEL_ControlNorthArrow)));
        }

        #region Constructor
        #endregion

        #region Private methods
        #endregion

        #region Public methods
        #endregion

        #region Properties

        #endregion
    }
}
