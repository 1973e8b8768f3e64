using System;

namespace LorlaRel.RENNORIX
{
  public static partial class __Global
  {
    /// <summary>
    ///   A vector of three floats, as the 3D renderer builds vertex positions and normals.
    /// </summary>
    internal static global::SharpDX.Vector3 xvBuilder( float _x, float _y, float _z )
    {
      return new global::SharpDX.Vector3( _x, _y, _z ) ;
    }

    /// <summary>
    ///   Order of the Voronoi sites for the sweep: by Y, ties by X (the order the event queue
    ///   keeps its half edges in).
    /// </summary>
    internal static int PointsCompare( object _item1, object _item2 )
    {
      var s1 = (T_VoroSite)_item1 ;
      var s2 = (T_VoroSite)_item2 ;
      if ( s1.coord.Y < s2.coord.Y ) return -1 ;
      if ( s1.coord.Y > s2.coord.Y ) return 1 ;
      if ( s1.coord.X < s2.coord.X ) return -1 ;
      if ( s1.coord.X > s2.coord.X ) return 1 ;
      return 0 ;
    }

    /// <summary>
    ///   Direct3D 9 texture of a bitmap: the bitmap goes to the device as a PNG image.
    /// </summary>
    internal static global::SharpDX.Direct3D9.Texture Renderer3DTextureFromBitmap(
      global::SharpDX.Direct3D9.Device _device, DRAROVEL_Bitmap _bmp )
    {
      using ( var ms = new System.IO.MemoryStream() )
      {
        _bmp.SaveToStream( ms, DRAROVEL_PixelFormat.ARGB, DRAROVEL_PixelSubFormat.PNG, 100 ) ;
        ms.Position = 0 ;
        return global::SharpDX.Direct3D9.Texture.FromStream( _device, ms ) ;
      }
    }
  }
}
