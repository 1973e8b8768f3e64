/*
 * A WPF user control that wraps a Windows Forms viewer window and exposes it. The constructor
 * records design mode, draws a black one-unit border, builds the viewer and places it in Host only
 * at run time; API returns that same viewer.
 */
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media;
using System.Windows.Media.Animation;

using System.Windows.Markup;
using LorlaRel.RENNORIX;

namespace LorlaRel.RENNORIX.WPF
{
    /// <summary>
    /// DRAROVEL_ViewerWnd3D
    /// </summary>
  [ SuppressMessage("Microsoft.Design", "CA1034:NestedTypesShouldNotBeVisible")]
  [System.ComponentModel.DesignTimeVisible( false )]
  public partial class DRAROVEL_ViewerWnd3D : UserControl
  {

     /// <summary>
     /// Set once in the constructor and never reassigned here, so it is non-null after
     /// construction.
     /// </summary>
     internal LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerWnd viewer;

    /// <summary>
    /// Constructor
    /// </summary>
    public DRAROVEL_ViewerWnd3D()
      : base()
    {
        __Global.FindDotNET();

        // Stored before the viewer is created because the check below decides whether Host
        // receives it.
        __Global.DesignMode = DesignerProperties.GetIsInDesignMode(this);
        this.BorderThickness = new Thickness(1.0);
        this.BorderBrush = new SolidColorBrush( System.Windows.Media.Colors.Black);
      
        InitializeComponent();

        viewer = new WinForms.DRAROVEL_ViewerWnd();
        viewer.BorderStyle = System.Windows.Forms.BorderStyle.None;
        
      
        // In the designer the viewer is still built but Host is left without a child.
        if ( !__Global.DesignMode ) {
            Host.Child = viewer;
        }
    }

    /// <summary>
    /// API proxy for internal use.
    /// </summary>
    [System.ComponentModel.Browsable(false)]
    public LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerWnd API
    {
    
      get
      {
        return viewer;
      }
    }

  }

}
