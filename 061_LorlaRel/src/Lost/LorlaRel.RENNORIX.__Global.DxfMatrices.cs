namespace LorlaRel.RENNORIX
{
  using System;

  public static partial class __Global
  {
    /// <summary>
    ///   Orders two row indices of T_DistComparer.Data by the squared distance of their rows
    ///   from T_DistComparer.Average (the column means); used to pick the initial K-means
    ///   centres at evenly spaced ranks.
    /// </summary>
    internal static int doCompareDist( int _a, int _b )
    {
      double[][] data = T_DistComparer<int>.Data ;
      double[]   avg  = T_DistComparer<int>.Average ;
      double da = 0 ;
      double db = 0 ;
      double v ;

      for ( int i = 0 ; i < avg.Length ; i++ ) {
        v = data[_a][i] - avg[i] ;
        da += v * v ;
        v = data[_b][i] - avg[i] ;
        db += v * v ;
      }

      // As its obfuscated twin CompareByAverageDistance (over AverageDistanceRows): the difference saturates
      // beyond 1000 and is otherwise rounded, so rows less than 0.5 apart count as equal.
      if ( da - db > 1000 ) return 1 ;
      if ( da - db < -1000 ) return -1 ;
      long d = LorlaRel.RTL.__Global.RoundS( da - db ) ;
      return d > 0 ? 1 : ( d < 0 ? -1 : 0 ) ;
    }

    /// <summary>
    ///   The 16-bit word at _offset of _buffer with its two bytes swapped (high byte first).
    /// </summary>
    internal static ushort SwapWord( byte[] _buffer, int _offset )
    {
      return (ushort)( ( _buffer[_offset] << 8 ) | _buffer[_offset + 1] ) ;
    }

    // DXF object coordinate systems. Matrices are 4x4 and act on row vectors: a point p goes to
    // p * M, with the translation in row 3 (as DRAROVEL_LayerDXF.transformPoint applies them).

    /// <summary>Identity matrix.</summary>
    internal static double[,] H4()
    {
      double[,] m = new double[4, 4] ;
      for ( int i = 0 ; i < 4 ; i++ )
        m[i, i] = 1 ;
      return m ;
    }

    /// <summary>Product _a * _b (first _a, then _b).</summary>
    internal static double[,] La( double[,] _a, double[,] _b )
    {
      double[,] m = new double[4, 4] ;
      for ( int i = 0 ; i < 4 ; i++ )
        for ( int j = 0 ; j < 4 ; j++ ) {
          double v = 0 ;
          for ( int k = 0 ; k < 4 ; k++ )
            v += _a[i, k] * _b[k, j] ;
          m[i, j] = v ;
        }
      return m ;
    }

    /// <summary>Cross product _a x _b.</summary>
    internal static DRAROVEL_Point3D pj( DRAROVEL_Point3D _a, DRAROVEL_Point3D _b )
    {
      DRAROVEL_Point3D res = default( DRAROVEL_Point3D ) ;
      res.X = _a.Y * _b.Z - _a.Z * _b.Y ;
      res.Y = _a.Z * _b.X - _a.X * _b.Z ;
      res.Z = _a.X * _b.Y - _a.Y * _b.X ;
      return res ;
    }

    /// <summary>_v scaled to unit length (a zero vector stays as it is).</summary>
    internal static DRAROVEL_Point3D V9( DRAROVEL_Point3D _v )
    {
      double len = Math.Sqrt( _v.X * _v.X + _v.Y * _v.Y + _v.Z * _v.Z ) ;
      if ( len == 0 )
        return _v ;
      DRAROVEL_Point3D res = _v ;
      res.X = _v.X / len ;
      res.Y = _v.Y / len ;
      res.Z = _v.Z / len ;
      return res ;
    }

    /// <summary>Matrix whose rows are the axes _x, _y, _z (object to world coordinates).</summary>
    internal static double[,] EF( DRAROVEL_Point3D _x, DRAROVEL_Point3D _y, DRAROVEL_Point3D _z )
    {
      double[,] m = H4() ;
      m[0, 0] = _x.X ; m[0, 1] = _x.Y ; m[0, 2] = _x.Z ;
      m[1, 0] = _y.X ; m[1, 1] = _y.Y ; m[1, 2] = _y.Z ;
      m[2, 0] = _z.X ; m[2, 1] = _z.Y ; m[2, 2] = _z.Z ;
      return m ;
    }

    /// <summary>Scale by the X, Y and Z of _scale.</summary>
    internal static double[,] f7( DRAROVEL_Point3D _scale )
    {
      double[,] m = H4() ;
      m[0, 0] = _scale.X ;
      m[1, 1] = _scale.Y ;
      m[2, 2] = _scale.Z ;
      return m ;
    }

    /// <summary>Rotation about Z given by its cosine and sine (callers pass the negated angle).</summary>
    internal static double[,] vM( double _cos, double _sin )
    {
      double[,] m = H4() ;
      m[0, 0] =  _cos ; m[0, 1] = -_sin ;
      m[1, 0] =  _sin ; m[1, 1] =  _cos ;
      return m ;
    }

    /// <summary>Translation by _pt (a block insertion point).</summary>
    internal static double[,] mD( DRAROVEL_Point3D _pt )
    {
      double[,] m = H4() ;
      m[3, 0] = _pt.X ;
      m[3, 1] = _pt.Y ;
      m[3, 2] = _pt.Z ;
      return m ;
    }

    /// <summary>Translation by -_pt (a block's base point moved to the origin).</summary>
    internal static double[,] q2( DRAROVEL_Point3D _pt )
    {
      double[,] m = H4() ;
      m[3, 0] = -_pt.X ;
      m[3, 1] = -_pt.Y ;
      m[3, 2] = -_pt.Z ;
      return m ;
    }

    /// <summary>
    ///   The DXF colour index table (RGB of each colour number) is lost; reading it raises.
    /// </summary>
    internal static int[][] tRv
    {
      get { throw new EGIS_Exception( "DXF colour index table is not available", "", 0 ) ; }
    }

    /// <summary>
    ///   Orders Delaunay triangles (T_Triple) by their top vertex, Y first, then X; as
    ///   ComparePointItems does for the obfuscated triangle type.
    /// </summary>
    internal static int YqX( object _item1, object _item2 )
    {
      DRAROVEL_Point3D val1 = ( _item1 as T_Triple ).t ;
      DRAROVEL_Point3D val2 = ( _item2 as T_Triple ).t ;

      if ( val1.Y < val2.Y ) return -1 ;
      if ( val1.Y > val2.Y ) return 1 ;
      if ( val1.X < val2.X ) return -1 ;
      if ( val1.X > val2.X ) return 1 ;
      return 0 ;
    }
  }
}
