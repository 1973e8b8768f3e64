using System;
using SharpDX;
using SharpDX.Multimedia;
using SharpDX.Direct3D;
using SharpDX.Direct3D9;

namespace LorlaRel.D3D
{
  /// <summary>
  /// Direct3D9.IDirect3DTexture9 simplifier - SharpDX
  /// </summary>
  public static class IDirect3DTexture9Extender
  {
    /// <summary>
    /// Locks the texture level: &amp; returns a rectangle.
    /// </summary>
    /// <param name="_obj">object</param>
    /// <param name="_lvl">level</param>
    /// <param name="_data">locked data rectangle</param>
    /// <param name="_rect">size of texture</param>
    /// <param name="_flg">lock type</param>
    /// <returns>status</returns>
    public static int LockRect( this Texture _obj, int _lvl,
                                out DataRectangle _data, Rectangle _rect,
                                LockFlags _flg
                              )
    {
      // The stream from the lock is not returned; callers reach the bits only through the
      // DataRectangle.
      DataStream _dataStream;
      // Out parameters must be assigned before any exception path, so a failed lock yields the
      // default rectangle with a null pointer.
      _data = default( DataRectangle ) ;
      int        _out      = 0 ;

      try
      {
        _data = _obj.LockRectangle( _lvl, _rect, _flg, out _dataStream );
      }
      catch ( Exception exc )
      {
        // Any exception, including a null texture, becomes -1; callers must check the status
        // before touching the data.
        _out = -1 ;
      }

      return _out ;
    }

    /// <summary>
    /// Unlocks the given rectangle in the texture
    /// </summary>
    /// <param name="_obj">The texture</param>
    /// <param name="_lvl">level</param>
    /// <returns>status</returns>
    public static int UnlockRect( this Texture _obj, int _lvl )
    {
      int _out = 0 ;

      try                             {
        // Only call after a successful LockRect on the same level; a failed unlock reports -1 and
        // is not thrown.
        _obj.UnlockRectangle( _lvl );
      }
      catch ( Exception exc )         {
        _out = -1 ;
      }

      return _out ;
    }
  } // IDirect3DTexture9Extender
} // LorlaRel.D3D namespace
