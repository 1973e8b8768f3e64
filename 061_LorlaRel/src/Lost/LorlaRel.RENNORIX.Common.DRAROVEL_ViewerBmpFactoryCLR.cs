using System;

namespace LorlaRel.RENNORIX.Common
{
  /// <summary>
  ///   Viewer factory of the platform-independent (CLR) bitmap viewer, written from its caller
  ///   Internal.ViewerBitmapFactory, which takes all its behaviour from it, and from its WinForms
  ///   siblings (Internal.FQ1, Internal.mYx): each call creates a new
  ///   LorlaRel.RENNORIX.Common.DRAROVEL_ViewerBmp.
  /// </summary>
  public class DRAROVEL_ViewerBmpFactoryCLR : LorlaRel.RENNORIX.DRAROVEL_ViewerBmpFactory
  {
    public override Object CreateViewer()
    {
      var viewer = new DRAROVEL_ViewerBmp() ;
      return viewer ;
    }
  }
}
