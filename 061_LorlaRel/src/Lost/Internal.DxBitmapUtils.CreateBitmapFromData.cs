using System.Drawing;

namespace Internal
{
  /// <summary>
  /// The Direct2D bitmap helpers of DirectWriteFontsAndDxBitmaps.cs; this part holds the helper that its
  /// CreateFromGdiBitmap and CreateFromTexture call, written from those callers.
  /// </summary>
  internal static partial class DxBitmapUtils
  {
    /// <summary>
    /// Creates a Direct2D bitmap of _size.X by _size.Y pixels from premultiplied B,G,R,A bytes.
    /// _pitch is the byte count of one row; 0 means tightly packed rows (4 * _size.X), as
    /// CreateFromGdiBitmap passes, while CreateFromTexture passes the mapped pitch. With _opaque
    /// the alpha bytes are ignored.
    /// </summary>
    internal static SharpDX.Direct2D1.Bitmap CreateBitmapFromData( SharpDX.Direct2D1.RenderTarget _target, Point _size, byte[] _data, int _pitch, bool _opaque )
    {
      SharpDX.Direct2D1.BitmapProperties props = new SharpDX.Direct2D1.BitmapProperties(
        new SharpDX.Direct2D1.PixelFormat( SharpDX.DXGI.Format.B8G8R8A8_UNorm,
                                           _opaque ? SharpDX.Direct2D1.AlphaMode.Ignore
                                                   : SharpDX.Direct2D1.AlphaMode.Premultiplied ) ) ;
      SharpDX.Direct2D1.Bitmap res = new SharpDX.Direct2D1.Bitmap( _target, new SharpDX.Size2( _size.X, _size.Y ), props ) ;
      res.CopyFromMemory( _data, _pitch > 0 ? _pitch : 4 * _size.X ) ;
      return res ;
    }
  }
}
