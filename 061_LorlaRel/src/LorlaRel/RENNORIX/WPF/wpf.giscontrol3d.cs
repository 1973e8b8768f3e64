/*
 * Wraps a WinForms 3D control so it can be placed in a WPF layout. The constructor builds the
 * inner control and attaches it to the Host element. Each property below reads or writes that
 * inner control directly. GIS_Viewer is the one exception: it also keeps its own reference to the
 * viewer, and its getter returns that reference rather than asking the inner control.
 */
using avEuQsNX65nYF5N6Zc;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Threading;
using wf = System.Windows.Forms;

namespace LorlaRel.RENNORIX.WPF
{
    public partial class DRAROVEL_Control3D : UserControl
    {
        internal LorlaRel.RENNORIX.WinForms.DRAROVEL_Control3D control;
        internal DRAROVEL_ViewerWnd viewer;
        
        public DRAROVEL_Control3D()
        {
            gYLhPW0fJ2M3j1Vv8G.FACGm7FmnHB0Yv6ymi();
            global::Internal.cc6.VTki();
            // The design-mode flag is stored in a static on __Global before the inner control is
            // created, so it is already set when the constructor decides below whether to attach
            // that control.
            LorlaRel.RENNORIX.__Global.le9SqrAZvawtICLF = DesignerProperties.GetIsInDesignMode(this);

            BorderThickness = new System.Windows.Thickness( 1 );
            BorderBrush = new System.Windows.Media.SolidColorBrush( System.Windows.Media.Colors.Black );

            // These defaults are set during construction, before any markup attributes are
            // applied, so a Width or Height given in XAML replaces the 100 by 400 size.
            Width = 100;
            Height = 400;

            InitializeComponent();
            control = new LorlaRel.RENNORIX.WinForms.DRAROVEL_Control3D();
            control.BorderStyle = wf.BorderStyle.None;
            // In the designer the WinForms control is still created but never attached to the
            // host, so the design surface shows only the border.
            if ( !LorlaRel.RENNORIX.__Global.le9SqrAZvawtICLF )
                Host.Child = control;
        }
        /// <summary>
        /// Exposes the inner WinForms control for any of its members that this wrapper does not
        /// forward.
        /// </summary>
        [Browsable(false)]
        public LorlaRel.RENNORIX.WinForms.DRAROVEL_Control3D API { get { return this.control; } }

        [Browsable(false)]
        public bool AutoSize
        {
            get
            {
                return this.control.AutoSize; 
            }
            set
            {
                this.control.AutoSize = value;
            }
        }

        [Browsable(false)]
        public DRAROVEL_Viewer3DMode Mode
        {
            get
            {
                return this.control.Mode;
            }
            set
            {
                this.control.Mode = value;
            }
        }

        [Browsable(false)]
        public LorlaRel.RENNORIX.WinForms.DRAROVEL_Control3DOption Options
        {
            get
            {
                return this.control.Options;
            }
            set
            {
                this.control.Options = value;
            }
        }

        [Browsable(false)]
        public DRAROVEL_ViewerWnd GIS_Viewer 
        {
            get
            {
                return viewer;
            }
            set 
            {
                viewer = value;

                if (viewer != null)
                {
                    // The 'as' cast yields null when the viewer does not implement IGIS_Viewer.
                    // The inner control then gets no viewer, while this wrapper's getter still
                    // returns the stored one.
                    this.control.GIS_Viewer = value as IGIS_Viewer;
                }
                else
                {
                    this.control.GIS_Viewer = null;
                }
            }
        }

        [Browsable(false)]
        public bool RightToLeftFromTranslation
        {
            get
            {
                return this.control.RightToLeftFromTranslation;
            }
            set
            {
                this.control.RightToLeftFromTranslation = value;
            }
        }
    }
}
