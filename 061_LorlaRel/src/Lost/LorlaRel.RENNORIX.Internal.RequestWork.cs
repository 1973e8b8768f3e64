using LorlaRel.RTL;

namespace LorlaRel.RENNORIX.Internal
{
  /// <summary>
  /// Worker thread of DRAROVEL_BasemapHelper: takes the newest pending request, draws the
  /// active basemap layers at the top of the parent viewer into the helper's offscreen viewer
  /// and hands the image back to the helper; runs until no request is pending.
  /// </summary>
  internal class RequestWork : TThread
  {
    /// <summary>The DRAROVEL_BasemapHelper that started the thread.</summary>
    internal object FCallingObject ;

    /// <summary>
    /// Constructor.
    /// </summary>
    /// <param name="_suspended">thread creation flag</param>
    public RequestWork( bool _suspended ) : base( _suspended )
    {
    }

    /// <inheritdoc/>
    protected internal override void Execute()
    {
      DRAROVEL_BasemapHelper helper = (DRAROVEL_BasemapHelper)FCallingObject ;
      DRAROVEL_BasemapHelperRequest req ;

      try
      {
        while ( !helper.iTerminate )
        {
          helper.rCriticalSection.Enter() ;
          try
          {
            if ( helper.fStack.Count == 0 )
              break ;
            req = helper.fStack.Pop() ;
            helper.fStack.Clear() ;
          }
          finally
          {
            helper.rCriticalSection.Leave() ;
          }

          draw( helper, req ) ;
        }
      }
      finally
      {
        helper.bRunning = false ;
      }
    }

    private static void draw( DRAROVEL_BasemapHelper _helper, DRAROVEL_BasemapHelperRequest _req )
    {
      IGIS_Viewer    wnd = _helper.oParent ;
      IGIS_ViewerBmp bmp = (IGIS_ViewerBmp)_helper.oViewer ;
      int            cnt = 0 ;
      bool           repaint ;

      bmp.CS        = wnd.CS ;
      bmp.CustomPPI = wnd.PPI ;

      // Only the leading run of basemap layers is borrowed; the first layer that is not a
      // basemap ends it.
      for ( int i = 0 ; i <= wnd.Items.Count - 1 ; i++ )
      {
        DRAROVEL_Layer layer = wnd.Items[i] as DRAROVEL_Layer ;
        if ( !( wnd.IncrementalPaint && layer.Basemap ) )
          break ;
        if ( !layer.Active )
          continue ;
        bmp.Add( layer ) ;
        bmp.AttachLayer( layer ) ;
        cnt++ ;
      }

      try
      {
        bmp.Color = DRAROVEL_Color.None ;
        bmp.SetSize( _req.Width, _req.Height ) ;
        bmp.RecalcExtent() ;
        bmp.RotationPoint = _req.RotationPoint ;
        bmp.RotationAngle = _req.RotationAngle ;
        bmp.VisibleExtent = _req.Extent ;
        bmp.Draw() ;

        _helper.sCriticalSection.Enter() ;
        try
        {
          if ( !bmp.IsEmpty )
            _helper.tmpBitmap.LoadFromBitmap( bmp.Bitmap, "" ) ;
          else
            _helper.tmpBitmap = new DRAROVEL_Bitmap() ;
          _helper.oDstExtent       = _req.Extent ;
          _helper.oRotationPoint   = _req.RotationPoint ;
          _helper.tmpRotationAngle = _req.RotationAngle ;
          _helper.uidInputHash     = System.Guid.NewGuid() ;
          repaint = ( _helper.tmpBitmap.Width > 0 ) || ( _helper.iActive != cnt ) ;
          _helper.iActive          = cnt ;
        }
        finally
        {
          _helper.sCriticalSection.Leave() ;
        }
      }
      finally
      {
        // The borrowed layers go back to the parent viewer before the offscreen one closes.
        for ( int i = 0 ; i <= bmp.Items.Count - 1 ; i++ )
          wnd.AttachLayer( bmp.Items[i] ) ;
        bmp.Close() ;
      }

      if ( repaint && ( wnd is IGIS_ViewerParent ) )
        ( (IGIS_ViewerParent)wnd ).ControlRepaint() ;
    }
  }
}
