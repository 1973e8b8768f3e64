using System.Collections.Generic;
using LorlaRel.RENNORIX.SharpDX;

namespace LorlaRel.RENNORIX.Internal
{
  /// <summary>
  /// The shared cache of SharpDX bitmaps (SharpDX.__Global.oCache), written from its uses in
  /// DRAROVEL_BitmapSharpDX: a bitmap joins it when created, leaves it when destroyed, and is
  /// dropped from it once its Direct2D copy exists.
  /// </summary>
  internal class NHD
  {
    private readonly List<DRAROVEL_BitmapSharpDX> oList = new List<DRAROVEL_BitmapSharpDX>() ;

    internal void AddObject( DRAROVEL_BitmapSharpDX _bmp )
    {
      lock ( oList )
      {
        if ( !oList.Contains( _bmp ) )
          oList.Add( _bmp ) ;
      }
    }

    internal void RemoveObject( DRAROVEL_BitmapSharpDX _bmp )
    {
      lock ( oList )
      {
        oList.Remove( _bmp ) ;
      }
    }

    internal void DropObject( DRAROVEL_BitmapSharpDX _bmp )
    {
      RemoveObject( _bmp ) ;
    }
  }
}
