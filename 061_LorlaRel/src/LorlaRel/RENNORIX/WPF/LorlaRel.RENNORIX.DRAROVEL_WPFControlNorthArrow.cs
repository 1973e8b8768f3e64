using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using LorlaRel.RTL;
using LorlaRel.RENNORIX.WPF;

namespace LorlaRel.RENNORIX.WPF
{
    public partial class DRAROVEL_ControlNorthArrow : System.Windows.Controls.Control
    {
        private int fDegX;
        private int fDegY;
        private SolidColorBrush fColor1 = new SolidColorBrush( Colors.Black );
        private SolidColorBrush fColor2 = new SolidColorBrush( Colors.Black );
        private DRAROVEL_ControlNorthArrowStyle fSymbolStyle = DRAROVEL_ControlNorthArrowStyle.Arrow1;
        private string fPath = "";
        private bool fGlow = true;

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
        /// <summary>
        /// Main colour of the symbol.
        /// </summary>
        public SolidColorBrush Color1 { get { return fColor1; } set { fColor1 = value; InvalidateVisual(); } }

        /// <summary>
        /// Second colour of the symbol.
        /// </summary>
        public SolidColorBrush Color2 { get { return fColor2; } set { fColor2 = value; InvalidateVisual(); } }

        /// <summary>
        /// Style of the built-in symbol.
        /// </summary>
        public DRAROVEL_ControlNorthArrowStyle SymbolStyle { get { return fSymbolStyle; } set { fSymbolStyle = value; InvalidateVisual(); } }

        /// <summary>
        /// Path of a symbol file used instead of the built-in symbol.
        /// </summary>
        public string Path { get { return fPath; } set { fPath = value; InvalidateVisual(); } }

        /// <summary>
        /// Glow around the symbol.
        /// </summary>
        public bool Glow { get { return fGlow; } set { fGlow = value; InvalidateVisual(); } }
        #endregion
    }
}
