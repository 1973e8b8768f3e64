using System;
using System.Runtime.InteropServices;

using LorlaRel.RTL;

namespace LorlaRel.RENNORIX
{
  /// <summary>
  ///   Array sizes of the native mesh record (T_aiMesh: Colors and TextureCoords hold 8 entries).
  /// </summary>
  internal enum T_aiLimit
  {
    SC_AI_MAX_NUMBER_OF_COLOR_SETS = 8,
    SC_AI_MAX_NUMBER_OF_TEXTURECOORDS = 8
  }

  /// <summary>
  ///   Sides of a Voronoi half-edge and its two-entry reg/ep arrays (T_VoroSite: ep[ri - lr]
  ///   takes the other side).
  /// </summary>
  internal enum T_Const
  {
    le = 0,
    ri = 1
  }

  /// <summary>
  ///   Lost accessors of the unmanaged structure reader.
  /// </summary>
  partial class T_Unmanaged
  {
    /// <summary>
    ///   Copies the native record at _ptr into a managed T.
    /// </summary>
    protected internal T marshalStructure<T>( IntPtr _ptr )
    {
      return (T)Marshal.PtrToStructure( _ptr, typeof(T) ) ;
    }

    /// <summary>
    ///   Builds _count wrappers TDest, each from the address of one native TSrc record. With
    ///   _isPtrArray the native array holds pointers to the records (T** in the native scene),
    ///   otherwise the records themselves at a stride of Marshal.SizeOf(TSrc). A zero pointer
    ///   gives null, as fromPtrArray&lt;T&gt; does.
    /// </summary>
    protected internal TDest[] fromPtrArray<TDest, TSrc>( IntPtr _ptr, int _count, bool _isPtrArray )
    {
      TDest[] result = null ;

      if ( !isValidPtr( _ptr ) )
        return result ;

      Array.Resize( ref result, _count ) ;
      var size = Marshal.SizeOf( typeof(TSrc) ) ;
      for ( var i = 0; i < _count; i++ )
      {
        IntPtr ptr ;
        if ( _isPtrArray )
          ptr = Marshal.ReadIntPtr( _ptr, i * IntPtr.Size ) ;
        else
          ptr = new IntPtr( _ptr.ToInt64() + ( i * size ) ) ;
        result[i] = (TDest)Activator.CreateInstance( typeof(TDest), new object[] { ptr } ) ;
      }

      return result ;
    }
  }
}
