using System;
using SharpDX;
using SharpDX.Multimedia;
using SharpDX.Direct3D;
using SharpDX.Direct3D9;

namespace LorlaRel.D3D
{
  /// <summary>
  /// Direct3D9.IDirect3DSurface9 simplifier - SharpDX
  /// </summary>
  public static class IDirect3DSurface9Extender
  {
    /// <summary>
    /// Retrieves a Direct3DSurface9 description.
    /// </summary>
    /// <param name="_obj">object</param>
    /// <param name="_desc">surface description</param>
    /// <returns>status</returns>
    public static int GetDesc( this Surface _obj, out SurfaceDescription _desc )
    {
      // On failure the caller gets a default description with zero width, height and format.
      _desc = default( SurfaceDescription ) ;
      int        _out      = 0 ;

      try
      {
        _desc = _obj.Description;
      }
      catch ( Exception exc )
      {
        // Any exception, including a null surface, is reported only as -1.
        _out = -1 ;
      }

      return _out ;
    }

    /// <summary>
    /// Locks the surface rectangle: &amp; returns a rectangle.
    /// </summary>
    /// <param name="_obj">object</param>
    /// <param name="_data">locked data rectangle</param>
    /// <param name="_rect">size of surface</param>
    /// <param name="_flg">lock type</param>
    /// <returns>status</returns>
    public static int LockRect( this Surface _obj,
                                out DataRectangle _data, Rectangle _rect,
                                LockFlags _flg
                              )
    {
      // The stream from the lock is not returned; the DataRectangle is the only way to reach the
      // bits.
      DataStream _dataStream;
      // Assigned first so the out value is defined even when the lock throws.
      _data = default( DataRectangle ) ;
      int        _out      = 0 ;

      try
      {
        _data = _obj.LockRectangle( _rect, _flg, out _dataStream );
      }
      catch ( Exception exc )
      {
        // A failed lock leaves the default rectangle with a null pointer; check for -1 first.
        _out = -1 ;
      }

      return _out ;
    }

    /// <summary>
    /// Unlocks the surface
    /// </summary>
    /// <param name="_obj">The Surface</param>
    /// <returns>status</returns>
    public static int UnlockRect( this Surface _obj )
    {
      int _out = 0 ;

      try                             {
        // Pair only with a successful LockRect; an unmatched unlock returns -1 and is not thrown.
        _obj.UnlockRectangle(  );
      }
      catch ( Exception exc )         {
        _out = -1 ;
      }

      return _out ;
    }
  } // IDirect3DSurface9Extender
} // LorlaRel.D3D namespace
