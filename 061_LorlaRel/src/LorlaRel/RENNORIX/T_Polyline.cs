/*
 * Converts one polyline segment, whose bulge is stored in the start vertex's M value, into arc
 * parameters: a center, two equal radii, start and stop angles, and a rotation, with every angle
 * in radians. The radius comes from the chord length and the sagitta. The center is offset from
 * the chord midpoint along the chord's perpendicular. The angles are measured from the center and
 * adjusted in degrees before conversion.
 */
using System;

namespace LorlaRel.RENNORIX
{
    internal class T_Polyline {
        public static bool CalculateBulge(
                       DRAROVEL_Shape   _shp,
                       DRAROVEL_Point3D _v1,
                       DRAROVEL_Point3D _v2,
                   ref DRAROVEL_Point3D _center,
                   ref double   _radiusA,
                   ref double   _radiusB,
                   ref double   _start,
                   ref double   _stop,
                   ref double   _rotation
        )
        {
                bool Result = false;

                double LengthC = LorlaRel.RTL.__Global.Sqrt(LorlaRel.RTL.__Global.Sqr(_v2.X - _v1.X) + LorlaRel.RTL.__Global.Sqr(_v2.Y - _v1.Y));

                // do not create bulge
                if (  ( LengthC == 0 ) || ( _v1.M == 0 ) ) return Result;

                double Bulge  = _v1.M;
                double ValueA = Bulge * LengthC / 2;
                // Chord-sagitta radius formula r = s/2 + c²/(8s); e.g. v1=(0,0), v2=(2,0), bulge 1
                // gives c=2, s=1, r=0.5+0.5=1.
                double ValueB = ValueA / 2 + LengthC * LengthC / (8 * ValueA) ;
                double Radius = Math.Abs(ValueB);

                bool IsNegative = Bulge < 0 ;
                if ( IsNegative ) Bulge *= -1;

                double Delta  = Math.Abs( Bulge * (LengthC / 2.0) );
                double value;
                // Signed distance from the chord midpoint to the center, radius minus sagitta,
                // with the sign flipped for a negative bulge; the example gives 0, a semicircle
                // centered at (1,0).
                if ( IsNegative )
                    value = - (Radius - Delta);
                else
                    value = - (Delta - Radius);

                DRAROVEL_Point V1V2  = new DRAROVEL_Point();

                // p1 - p2
                V1V2.X = _v1.X - _v2.X;
                V1V2.Y = _v1.Y - _v2.Y;

                // middle point
                DRAROVEL_Point MP1P2 = new DRAROVEL_Point();
                MP1P2.X = _v2.X + 0.5 * V1V2.X;
                MP1P2.Y = _v2.Y + 0.5 * V1V2.Y;

                // point on perpendicular
                DRAROVEL_Point p4 = new DRAROVEL_Point();
                // Rotates v1−v2 by −90° to get the chord's normal.
                p4.X = V1V2.Y;
                p4.Y = -V1V2.X;

                // normalize
                double normal_length = Math.Sqrt(p4.X * p4.X + p4.Y * p4.Y);
                p4.X = p4.X / normal_length;
                p4.Y = p4.Y / normal_length;

                // center point
                _center.X= MP1P2.X + p4.X * value;
                _center.Y= MP1P2.Y + p4.Y * value;
                _center.Z= _v1.Z;
                _center.M= 0;

                // calulate expected start angle
                double lOrientation =  _v2.Y > _v1.Y ? 1.0 : -1.0;

                // measure
                double start = LorlaRel.RTL.__Global.ArcTan2(_center.Y - _v1.Y, _center.X - _v1.X) * 180.0 / Math.PI;
                if ( ( IsNegative ) && ( lOrientation == 1.0 ) ) start = start + lOrientation * 180.0;
                // Maps the vertex-to-center angle a to 180−a or −180−a, which is the
                // center-to-vertex direction with its sign flipped.
                if( start > 0 )
                    start  = -( start - 180.0 );
                else
                    start  = -( start + 180.0 );

                // expected end angle
                double angle = LorlaRel.RTL.__Global.ArcTan2(_center.Y - _v2.Y, _center.X - _v2.X) * 180.0 / Math.PI;
                if ( ( IsNegative ) && ( lOrientation == 1.0 ) ) angle = angle + lOrientation * 180.0;
                double finale;
                if( angle > 0 )
                    finale = -( angle - 180.0 );
                else
                    finale = -( angle + 180.0 );
                // fix angle direction
                if ( ( !IsNegative ) && ( start < finale ) ) finale = -180 + lOrientation*angle;

                // calculate expected rotation
                double rotate = 0;
                // Only a negative bulge with v2 above v1 gets a 180° rotation, matching the shifts
                // applied to both angles above.
                if ( ( IsNegative ) && ( lOrientation == 1.0 ) ) rotate = lOrientation * 180.0;

                _radiusA = Radius;
                _radiusB = Radius;
                _start = LorlaRel.RTL.__Global.DegToRad( start );
                _stop = LorlaRel.RTL.__Global.DegToRad( finale ) ;
                _rotation = LorlaRel.RTL.__Global.DegToRad( rotate );
                Result = true ;
                return Result;
        }
    }
}
