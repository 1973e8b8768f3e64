using System;
using SharpDX;
using SharpDX.Multimedia;
using SharpDX.Direct3D;
using SharpDX.Direct3D9;

namespace LorlaRel.D3D
{
  /// <summary>
  /// Direct3D9.IDirect3DIndexBuffer9 simplifier - SharpDX
  /// </summary>
  public static class IDirect3DIndexBuffer9Extender
  {
    /// <summary>
    /// Locks the index buffer: &amp; returns a data stream.
    /// </summary>
    /// <param name="_obj">object</param>
    /// <param name="_off">The offset of the index data to lock</param>
    /// <param name="_size">The size of the index data to lock</param>
    /// <param name="_strm">The resulting stream</param>
    /// <param name="_flg">Locking flags</param>
    /// <returns>status</returns>
    public static int Lock          ( this  IndexBuffer _obj,
                                      int _off, int _size, out DataStream _strm,
                                      LockFlags _flg
                                    )
    {                                      
      // A failed lock leaves the stream null, so check for -1 before reading or writing it.
      _strm = null ;
      int        _out      = 0 ;

      try
      {
        // Offset and size are in bytes; the stream stays valid only until the buffer is unlocked
        // by the caller.
        _strm = _obj.Lock( _off, _size, _flg ) ;
      }
      catch ( Exception exc )
      {
        // Every exception collapses to -1, so the cause of a failed lock is lost.
        _out = -1 ;
      }

      return _out ;
    }
  } // IDirect3DIndexBuffer9Extender
} // LorlaRel.D3D namespace
