using System.Security.Permissions ;
using System.Drawing ;

using LorlaRel.RTL ;
using LorlaRel.RENNORIX.WinForms ;

namespace LorlaRel.RENNORIX.WinForms
{
  /// <summary>
  ///   WinForms implementation of LorlaRel Viewer.
  /// </summary>
  public class DRAROVEL_ViewerBmp : Common.DRAROVEL_ViewerBmp
  {
    /// <summary>
    ///   Create empty viewer.
    /// </summary>
    public DRAROVEL_ViewerBmp()
      : base()
    { }

    /// <summary>
    ///   Create viewer.
    /// </summary>
    /// <param name="_width">
    ///   viewer width
    /// </param>
    /// <param name="_height">
    ///   viewer height
    /// </param>
    public DRAROVEL_ViewerBmp(
      int _width,
      int _height
    )
      : base( _width, _height )
    { }

    /// <summary>
    ///   Create viewer with other then default renderer.
    /// </summary>
    /// <param name="_width">
    ///   viewer width
    /// </param>
    /// <param name="_height">
    ///   viewer height
    /// </param>
    /// <param name="_renderer">
    ///   specific renderer
    /// </param>
    public DRAROVEL_ViewerBmp(
      int _width,
      int _height,
      DRAROVEL_RendererAbstract _renderer
    )
      : base( _width, _height, _renderer )
    { }

    /// <summary>
    ///   Create viewer.
    /// </summary>
    /// <param name="_bitmap">
    ///   bitmap object to be used by viewer
    /// </param>
    public DRAROVEL_ViewerBmp(
      Bitmap _bitmap
    )
      : base( _bitmap, null )
    { }

    /// <summary>
    ///   Create viewer.
    /// </summary>
    /// <param name="_bitmap">
    ///   bitmap object to be used by viewer
    /// </param>
    public DRAROVEL_ViewerBmp(
      DRAROVEL_Bitmap _bitmap
    )
      : base( _bitmap, null )
    { }

    /// <summary>
    ///   Create viewer with other then default renderer.
    /// </summary>
    /// <param name="_bitmap">
    ///   bitmap object to be used by viewer
    /// </param>
    /// <param name="_renderer">
    ///   specific renderer
    /// </param>
    public DRAROVEL_ViewerBmp(
      Bitmap _bitmap,
      DRAROVEL_RendererAbstract  _renderer
    )
      : base( _bitmap, _renderer )
    { }

    /// <summary>
    ///   Create viewer with other then default renderer.
    /// </summary>
    /// <param name="_bitmap">
    ///   specified bitmap
    /// </param>
    /// <param name="_renderer">
    ///   specific renderer
    /// </param>
    public DRAROVEL_ViewerBmp(
      DRAROVEL_Bitmap _bitmap,
      DRAROVEL_RendererAbstract  _renderer
    )
      : base( _bitmap, _renderer )
    { }

    /// <summary>
    ///   Open and display project file; on completion the callback gets the result.
    /// </summary>
    /// <param name="_path">project file</param>
    /// <param name="_callback">procedure called upon completion; may be null</param>
    /// <exception cref="EGIS_Exception">
    ///   If file cannot be opened (the returned task is faulted and the callback is not called).
    /// </exception>
    public System.Threading.Tasks.Task<IGIS_AsyncResult> OpenAsync(
      string _path,
      DRAROVEL_AsyncCallback _callback
    )
    {
      return openAsync( () => Open( _path ), _callback ) ;
    }

    /// <summary>
    ///   Open and display project file; on completion the callback gets the result.
    /// </summary>
    /// <param name="_path">project file</param>
    /// <param name="_strict">If true then enforce strict CS checking for internal project file.</param>
    /// <param name="_callback">procedure called upon completion; may be null</param>
    public System.Threading.Tasks.Task<IGIS_AsyncResult> OpenAsync(
      string _path,
      bool _strict,
      DRAROVEL_AsyncCallback _callback
    )
    {
      return openAsync( () => Open( _path, _strict ), _callback ) ;
    }

    /// <summary>
    ///   Open and display project file with provided config file; on completion the callback
    ///   gets the result.
    /// </summary>
    /// <param name="_configFile">config file</param>
    /// <param name="_path">project file</param>
    /// <param name="_callback">procedure called upon completion; may be null</param>
    public System.Threading.Tasks.Task<IGIS_AsyncResult> OpenExAsync(
      DRAROVEL_ConfigAbstract _configFile,
      string _path,
      DRAROVEL_AsyncCallback _callback
    )
    {
      return openAsync( () => OpenEx( _configFile, _path ), _callback ) ;
    }

    /// <summary>
    ///   Open and display project file with provided config file; on completion the callback
    ///   gets the result.
    /// </summary>
    /// <param name="_configFile">config file</param>
    /// <param name="_path">project file</param>
    /// <param name="_strict">If true then enforce strict CS checking for internal project file.</param>
    /// <param name="_callback">procedure called upon completion; may be null</param>
    public System.Threading.Tasks.Task<IGIS_AsyncResult> OpenExAsync(
      DRAROVEL_ConfigAbstract _configFile,
      string _path,
      bool _strict,
      DRAROVEL_AsyncCallback _callback
    )
    {
      return openAsync( () => OpenEx( _configFile, _path, _strict ), _callback ) ;
    }

    /// <summary>
    ///   Runs the open on the caller's thread (the viewer and an open-file dialog belong to it)
    ///   and hands back a completed task: a result with no error and no data, also passed to the
    ///   callback; a failed open gives a faulted task.
    /// </summary>
    private System.Threading.Tasks.Task<IGIS_AsyncResult> openAsync(
      System.Action _open,
      DRAROVEL_AsyncCallback _callback
    )
    {
      System.Threading.Tasks.TaskCompletionSource<IGIS_AsyncResult> tcs =
        new System.Threading.Tasks.TaskCompletionSource<IGIS_AsyncResult>() ;
      IGIS_AsyncResult res ;
      try
      {
        _open() ;
        res = new DRAROVEL_AsyncResult() ;
        if ( _callback != null )
          _callback( res ) ;
      }
      catch ( System.Exception e )
      {
        tcs.SetException( e ) ;
        return tcs.Task ;
      }
      tcs.SetResult( res ) ;
      return tcs.Task ;
    }

    /// <summary>
    ///   Print the viewer content to a PDF stream.
    ///   The PDF renderer is lost from this build: the call raises.
    /// </summary>
    public void PrintPdf(
      System.IO.Stream _stream,
      float _ppi,
      float _precision
    )
    {
      throw new EGIS_Exception( "lost routine DRAROVEL_ViewerBmp.PrintPdf (the PDF renderer is lost)", "", 0 ) ;
    }

    /// <summary>
    ///   Print the viewer content to a PDF file.
    ///   The PDF renderer is lost from this build: the call raises.
    /// </summary>
    public void PrintPdf(
      string _path,
      float _ppi,
      float _precision
    )
    {
      throw new EGIS_Exception( "lost routine DRAROVEL_ViewerBmp.PrintPdf (the PDF renderer is lost)", "", 0 ) ;
    }
  }

}
