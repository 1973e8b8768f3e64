namespace LorlaRel.RENNORIX
{
  namespace Internal
  {
    /// <summary>
    /// Centripetal Catmull-Rom segment through four control points, used by DRAROVEL_Shape.Smooth.
    /// The curve runs from p1 (weight ctmGetMinWeight) to p2 (weight ctmGetMaxWeight); p0 and p3
    /// only shape its tangents.
    /// </summary>
    internal class SmoothCurve
    {
      private DRAROVEL_Point3D q0, q1, q2, q3;
      private double t0, t1, t2, t3;

      private static double knot( double _t, DRAROVEL_Point3D _a, DRAROVEL_Point3D _b )
      {
        double dx = _b.X - _a.X;
        double dy = _b.Y - _a.Y;
        double dz = _b.Z - _a.Z;
        // Centripetal parametrisation: the knot step is the square root of the chord length.
        return _t + System.Math.Pow( dx * dx + dy * dy + dz * dz, 0.25 );
      }

      private static DRAROVEL_Point3D lerp( DRAROVEL_Point3D _a, double _ta, DRAROVEL_Point3D _b, double _tb, double _t )
      {
        DRAROVEL_Point3D r;
        double wa = ( _tb - _t ) / ( _tb - _ta );
        double wb = ( _t - _ta ) / ( _tb - _ta );
        r.X = wa * _a.X + wb * _b.X;
        r.Y = wa * _a.Y + wb * _b.Y;
        r.Z = wa * _a.Z + wb * _b.Z;
        r.M = wa * _a.M + wb * _b.M;
        return r;
      }

      /// <summary>Sets the four control points of the segment.</summary>
      public void ctmSetPoints( DRAROVEL_Point3D _p0, DRAROVEL_Point3D _p1, DRAROVEL_Point3D _p2, DRAROVEL_Point3D _p3 )
      {
        q0 = _p0; q1 = _p1; q2 = _p2; q3 = _p3;
        t0 = 0.0;
        t1 = knot( t0, q0, q1 );
        t2 = knot( t1, q1, q2 );
        t3 = knot( t2, q2, q3 );
      }

      /// <summary>Weight of p1, where the segment starts.</summary>
      public double ctmGetMinWeight()
      {
        return t1;
      }

      /// <summary>Weight of p2, where the segment ends.</summary>
      public double ctmGetMaxWeight()
      {
        return t2;
      }

      /// <summary>True when the segment can be interpolated: no two neighbouring control points
      /// coincide.</summary>
      public bool ctmAddPoint()
      {
        return t1 > t0 && t2 > t1 && t3 > t2;
      }

      /// <summary>Point of the segment at a weight between ctmGetMinWeight and ctmGetMaxWeight.</summary>
      public DRAROVEL_Point3D ctmGetPoint( double _t )
      {
        DRAROVEL_Point3D a1 = lerp( q0, t0, q1, t1, _t );
        DRAROVEL_Point3D a2 = lerp( q1, t1, q2, t2, _t );
        DRAROVEL_Point3D a3 = lerp( q2, t2, q3, t3, _t );
        DRAROVEL_Point3D b1 = lerp( a1, t0, a2, t2, _t );
        DRAROVEL_Point3D b2 = lerp( a2, t1, a3, t3, _t );
        return lerp( b1, t1, b2, t2, _t );
      }
    }
  }
}
