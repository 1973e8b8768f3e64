using System.Windows;
using System.Windows.Media;

namespace LorlaRel.RENNORIX.Internal
{
  /// <summary>
  ///   Surface of the WPF viewer and controls: an element that shows the drawing visuals
  ///   they render their cached images into.
  /// </summary>
  internal class WQj : FrameworkElement
  {
    private readonly VisualCollection visuals ;

    public WQj()
    {
      visuals = new VisualCollection( this ) ;
    }

    /// <summary>
    ///   Removes all visuals.
    /// </summary>
    public void GTIR()
    {
      visuals.Clear() ;
    }

    /// <summary>
    ///   Adds a visual on top of the others.
    /// </summary>
    public void kTI1( Visual _visual )
    {
      visuals.Add( _visual ) ;
    }

    protected override int VisualChildrenCount
    {
      get { return visuals.Count ; }
    }

    protected override Visual GetVisualChild( int _index )
    {
      return visuals[ _index ] ;
    }
  }
}
