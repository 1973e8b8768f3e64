namespace LorlaRel.RENNORIX
{
    using System;
    using LorlaRel.RTL;

    /// <summary>
    ///   Two-Point Equidistant projection (spherical form): the distances of every point from the
    ///   two control points are kept true. The control points lie on the x axis at -z0/2 and
    ///   +z0/2 (z0 their angular distance), with the origin midway between them.
    /// </summary>
    public class DRAROVEL_CSProjEquidistantTwoPoint : DRAROVEL_CSProjAbstract
    {
        #region private

        /// <summary>Control points, longitudes relative to FLon0.</summary>
        internal double lam1, phi1, lam2, phi2;
        internal double sinPhi1, cosPhi1, sinPhi2, cosPhi2;

        /// <summary>Angular distance between the control points.</summary>
        internal double z0;

        /// <summary>Azimuth of the second control point seen from the first.</summary>
        internal double az12;

        /// <summary>Unit vectors of the control points and the normal of their great circle.</summary>
        internal double n_x, n_y, n_z;

        /// <summary>
        /// Clamping stops rounding from pushing the cosine just past +/-1, where Acos would return
        /// NaN.
        /// </summary>
        internal static double angularDistance( double _sp1, double _cp1, double _sp2, double _cp2, double _dlam )
        {
            double c = _sp1 * _sp2 + _cp1 * _cp2 * Math.Cos( _dlam );
            if ( c > 1.0 ) c = 1.0;
            if ( c < -1.0 ) c = -1.0;
            return Math.Acos( c );
        }

        #endregion

        #region protected

        protected internal override void datumChanged()
        {
            base.datumChanged();

            double lon1 = FParameters.LongitudeOfPoint_1;
            double lon2 = FParameters.LongitudeOfPoint_2;
            phi1 = FParameters.LatitudeOfPoint_1;
            phi2 = FParameters.LatitudeOfPoint_2;

            // The origin is put on the meridian midway between the control points.
            FLon0 = adjustLongitude( lon1 + 0.5 * adjustLongitude( lon2 - lon1 ) );
            lam1 = adjustLongitude( lon1 - FLon0 );
            lam2 = adjustLongitude( lon2 - FLon0 );

            sinPhi1 = Math.Sin( phi1 ); cosPhi1 = Math.Cos( phi1 );
            sinPhi2 = Math.Sin( phi2 ); cosPhi2 = Math.Cos( phi2 );

            // In radians; the default control points, both on the equator 90 degrees apart, give
            // z0 = pi/2.
            z0 = angularDistance( sinPhi1, cosPhi1, sinPhi2, cosPhi2, lam2 - lam1 );
            // Coincident or antipodal control points do not define a great circle.
            if ( z0 < 1e-10 || Math.Abs( z0 - Math.PI ) < 1e-10 )
            {
                FError   = 101;
                FIsValid = false;
                return;
            }

            az12 = Math.Atan2( Math.Sin( lam2 - lam1 ) * cosPhi2,
                               cosPhi1 * sinPhi2 - sinPhi1 * cosPhi2 * Math.Cos( lam2 - lam1 ) );

            double x1 = cosPhi1 * Math.Cos( lam1 ), y1 = cosPhi1 * Math.Sin( lam1 ), q1 = sinPhi1;
            double x2 = cosPhi2 * Math.Cos( lam2 ), y2 = cosPhi2 * Math.Sin( lam2 ), q2 = sinPhi2;
            // Cross product of the two unit vectors. Its sign against a point's vector tells which
            // side of the great circle the point lies on in Project3D_Ref.
            n_x = y1 * q2 - q1 * y2;
            n_y = q1 * x2 - x1 * q2;
            n_z = x1 * y2 - y1 * x2;

            set_Validity( FLon0, Math.PI - SPAN_DELTA, 0, Math.PI / 2 - SPAN_DELTA );
        }

        #endregion

        #region public

        public DRAROVEL_CSProjEquidistantTwoPoint( Int32 _epsg, String _wkt )
            : base( _epsg, _wkt )
        {
            FSubtype           = DRAROVEL_CSProjType.Azimuthal;
            FParametersSet     = DRAROVEL_CSProjParametersSet.FalseEasting
                               | DRAROVEL_CSProjParametersSet.FalseNorthing
                               | DRAROVEL_CSProjParametersSet.LongitudeOfPoint_1
                               | DRAROVEL_CSProjParametersSet.LatitudeOfPoint_1
                               | DRAROVEL_CSProjParametersSet.LongitudeOfPoint_2
                               | DRAROVEL_CSProjParametersSet.LatitudeOfPoint_2;
            FIsPureCylindrical = false;
            FIsRevertible      = true;
            FIsEllipsoid       = false;
            FIsSpheroid        = true;
            FDescription       = "";

            // Parameters are in radians; datumChanged below derives the cached control point
            // values from these defaults.
            FParameters.LongitudeOfPoint_1 = LorlaRel.RTL.__Global.DegToRad( -45 );
            FParameters.LatitudeOfPoint_1  = 0;
            FParameters.LongitudeOfPoint_2 = LorlaRel.RTL.__Global.DegToRad( 45 );
            FParameters.LatitudeOfPoint_2  = 0;

            datumChanged();
        }

        public override DRAROVEL_CSProjAbstract CreateCopy()
        {
            DRAROVEL_CSProjAbstract Result = new DRAROVEL_CSProjEquidistantTwoPoint( EPSG, WKT );
            return Result;
        }

        public override void Project3D_Ref( ref DRAROVEL_Point3D _coords )
        {
            double lam = 0;
            double phi = 0;

            projectPre( _coords, ref lam, ref phi );
            if ( FError != 0 || !FIsValid )
            {
                // An invalid setup or a failed pre-step gives 1.7e+308 for both coordinates.
                projectPost( ref _coords, 1.7e+308, 1.7e+308 );
                return;
            }

            double sp = Math.Sin( phi ), cp = Math.Cos( phi );
            double z1 = angularDistance( sinPhi1, cosPhi1, sp, cp, lam - lam1 );
            double z2 = angularDistance( sinPhi2, cosPhi2, sp, cp, lam - lam2 );

            // From z1^2 - z2^2 = 2 * x * z0. E.g. a point at the first control point has z1 = 0
            // and z2 = z0, so x = -z0 / 2 and y = 0.
            double x  = ( z1 * z1 - z2 * z2 ) / ( 2.0 * z0 );
            double dx = x + 0.5 * z0;
            double yy = z1 * z1 - dx * dx;
            // Rounding can make yy slightly negative near the x axis; it is treated as 0.
            double y  = yy > 0 ? Math.Sqrt( yy ) : 0.0;
            // Points left of the great circle from the first to the second control point get
            // a positive y.
            if ( n_x * cp * Math.Cos( lam ) + n_y * cp * Math.Sin( lam ) + n_z * sp < 0 )
                y = -y;

            projectPost( ref _coords, x, y );
        }

        public override void Unproject3D_Ref( ref DRAROVEL_Point3D _coords )
        {
            double x = 0;
            double y = 0;
            double lam;
            double phi;

            unprojectPre( _coords, ref x, ref y );
            if ( FError != 0 || !FIsValid )
            {
                unprojectPost( ref _coords, 1.7e+308, 1.7e+308 );
                return;
            }

            double z1 = LorlaRel.RTL.__Global.Hypot( x + 0.5 * z0, y );
            double z2 = LorlaRel.RTL.__Global.Hypot( x - 0.5 * z0, y );
            // Neither distance can exceed pi for a point on the sphere, so such planar points are
            // rejected with error 100.
            if ( z1 > Math.PI || z2 > Math.PI )
            {
                FError = 100;
                unprojectPost( ref _coords, 1.7e+308, 1.7e+308 );
                return;
            }

            // Angle at the first control point between the second control point and the
            // point sought (spherical law of cosines).
            double a = 0;
            double sz1 = Math.Sin( z1 );
            // Near the first control point sin(z1) is about 0, and the angle is left at 0 to avoid
            // dividing by it.
            if ( Math.Abs( sz1 ) > 1e-12 )
            {
                double ca = ( Math.Cos( z2 ) - Math.Cos( z0 ) * Math.Cos( z1 ) ) / ( Math.Sin( z0 ) * sz1 );
                if ( ca > 1.0 ) ca = 1.0;
                if ( ca < -1.0 ) ca = -1.0;
                a = Math.Acos( ca );
            }
            // Subtracting a turns counterclockwise from az12, matching the positive y that
            // Project3D_Ref gives to points left of the great circle.
            double az = y >= 0 ? az12 - a : az12 + a;

            double sphi = sinPhi1 * Math.Cos( z1 ) + cosPhi1 * sz1 * Math.Cos( az );
            if ( sphi > 1.0 ) sphi = 1.0;
            if ( sphi < -1.0 ) sphi = -1.0;
            phi = Math.Asin( sphi );
            lam = lam1 + Math.Atan2( Math.Sin( az ) * sz1 * cosPhi1, Math.Cos( z1 ) - sinPhi1 * sphi );

            unprojectPost( ref _coords, lam, phi );
        }

        public override DRAROVEL_CSProjAbstract.MetaClass GetMetaClass()
        {
            return MetaClass.Instance;
        }

        #endregion

        /// <summary>
        /// Lets the projection be created from an EPSG code and WKT without naming the class.
        /// </summary>
        new public class MetaClass : DRAROVEL_CSProjAbstract.MetaClass
        {
            public static readonly MetaClass Instance;
            static MetaClass()
            {
                Instance = new MetaClass();
            }
            protected internal MetaClass() : base() { }

            override public System.Type ActualType()
            {
                return typeof( DRAROVEL_CSProjEquidistantTwoPoint );
            }

            override public Object @new( System.Int32 _epsg, System.String _wkt )
            {
                return new DRAROVEL_CSProjEquidistantTwoPoint( _epsg, _wkt );
            }
        };
    }
}
