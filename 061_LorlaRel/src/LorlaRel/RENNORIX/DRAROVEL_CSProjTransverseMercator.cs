namespace LorlaRel.RENNORIX
{
    using System;
    using LorlaRel.RTL;

    /// <summary>
    ///   Transverse Mercator projection (EPSG method 9807; also registered as Gauss_Kruger).
    ///   Works on the ellipsoid with the series of the meridian arc; on a sphere the same series
    ///   reduces to the spherical form.
    /// </summary>
    public class DRAROVEL_CSProjTransverseMercator : DRAROVEL_CSProjAbstract
    {
        #region private

        /// <summary>
        ///   Coefficients of the meridian arc length series.
        /// </summary>
        internal double[] en = new double[5];

        /// <summary>
        ///   Meridian arc length at the latitude of origin (on the unit ellipsoid).
        /// </summary>
        internal double ml0;

        /// <summary>
        ///   Second eccentricity squared.
        /// </summary>
        internal double esp;

        /// <summary>
        /// Meridian arc length on the unit ellipsoid as a series in sin²φ. _sphi and _cphi must be
        /// the sine and cosine of _phi. With es = 0, en is {1,0,0,0,0} and the result is _phi
        /// itself.
        /// </summary>
        internal double mlfn( double _phi, double _sphi, double _cphi )
        {
            // _cphi is multiplied by the unsquared sine first; swapping these two lines would give
            // sin²·cos.
            _cphi *= _sphi;
            _sphi *= _sphi;
            return en[0] * _phi - _cphi * ( en[1] + _sphi * ( en[2] + _sphi * ( en[3] + _sphi * en[4] ) ) );
        }

        /// <summary>
        /// Inverts mlfn by Newton steps starting from _arg. The derivative of mlfn is
        /// (1−e²)/(1−e²sin²φ)^1.5, so each step is the residual times t·√t·k. Stops after 10 steps
        /// or once a step is under 1e-11 rad, and returns the last estimate either way.
        /// </summary>
        internal double invMlfn( double _arg )
        {
            double k = 1.0 / ( 1.0 - FEccentricitySq );
            double phi = _arg;
            for ( int i = 0; i < 10; i++ )
            {
                double s = Math.Sin( phi );
                double t = 1.0 - FEccentricitySq * s * s;
                t = ( mlfn( phi, s, Math.Cos( phi ) ) - _arg ) * ( t * Math.Sqrt( t ) ) * k;
                phi -= t;
                if ( Math.Abs( t ) < 1e-11 )
                    break;
            }
            return phi;
        }

        #endregion

        #region protected

        /// <summary>
        /// en, esp and ml0 depend on FEccentricitySq and FLat0, so this must run again whenever the
        /// ellipsoid or the latitude of origin changes. The base runs first, and these values are
        /// read after it.
        /// </summary>
        protected internal override void datumChanged()
        {
            base.datumChanged();

            double es = FEccentricitySq;
            double t;
            en[0] = 1.0 - es * ( 0.25 + es * ( 0.046875 + es * ( 0.01953125 + es * 0.01068115234375 ) ) );
            en[1] = es * ( 0.75 - es * ( 0.046875 + es * ( 0.01953125 + es * 0.01068115234375 ) ) );
            t = es * es;
            en[2] = t * ( 0.46875 - es * ( 0.01302083333333333333 + es * 0.00712076822916666666 ) );
            t *= es;
            en[3] = t * ( 0.36458333333333333333 - es * 0.00569661458333333333 );
            en[4] = t * es * 0.3076171875;

            // Second eccentricity squared is 0 on a sphere, which makes n vanish in both
            // directions.
            esp = es / ( 1.0 - es );
            ml0 = mlfn( FLat0, Math.Sin( FLat0 ), Math.Cos( FLat0 ) );

            // A scale factor that is not set keeps the unit scale of the base.
            if ( !double.IsNaN( FParameters.ScaleFactor ) && FParameters.ScaleFactor != 0 )
                FK0 = FParameters.ScaleFactor;
            else
                FK0 = 1.0;
        }

        #endregion

        #region public

        public DRAROVEL_CSProjTransverseMercator( Int32 _epsg, String _wkt )
            : base( _epsg, _wkt )
        {
            FSubtype           = DRAROVEL_CSProjType.CylindricalTransverse;
            // CentralMeridian, LatitudeOfOrigin, FalseEasting, FalseNorthing and ScaleFactor.
            FParametersSet     = 0x000000000000010F;
            FIsPureCylindrical = false;
            FIsRevertible      = true;
            FIsEllipsoid       = true;
            FIsSpheroid        = true;
            FDescription       = "";

            FParameters.ScaleFactor = 1.0;

            // en is created by its field initializer, which C# runs before the base constructor.
            // This call fills en, esp, ml0 and FK0 before the first projection.
            datumChanged();
        }

        public override DRAROVEL_CSProjAbstract CreateCopy()
        {
            // Only EPSG and WKT pass to the copy; nothing else is read from this instance.
            DRAROVEL_CSProjAbstract Result = new DRAROVEL_CSProjTransverseMercator( EPSG, WKT );
            return Result;
        }

        public override void Project3D_Ref( ref DRAROVEL_Point3D _coords )
        {
            double lam = 0;
            double phi = 0;

            projectPre( _coords, ref lam, ref phi );
            if ( FError != 0 )
            {
                // 1.7e+308 in both coordinates marks a failed point, and FError keeps the reason.
                projectPost( ref _coords, 1.7e+308, 1.7e+308 );
                return;
            }

            // Beyond 90 degrees from the central meridian the series does not converge.
            if ( Math.Abs( lam ) > Math.PI / 2 )
            {
                FError = 100;
                projectPost( ref _coords, 1.7e+308, 1.7e+308 );
                return;
            }

            double sinphi = Math.Sin( phi );
            double cosphi = Math.Cos( phi );
            // After the next line t is tan²φ. At a pole cos φ is near 0, so t is taken as 0
            // instead of dividing.
            double t = Math.Abs( cosphi ) > 1e-10 ? sinphi / cosphi : 0.0;
            t *= t;
            double al = cosphi * lam;
            // als is taken before al is divided by √(1−e²sin²φ), so it stays (λ cos φ)² while al
            // becomes the scaled value used below.
            double als = al * al;
            al /= Math.Sqrt( 1.0 - FEccentricitySq * sinphi * sinphi );
            double n = esp * cosphi * cosphi;

            double x = FK0 * al * ( 1.0 + als / 6.0 * ( 1.0 - t + n
                       + als / 20.0 * ( 5.0 + t * ( t - 18.0 ) + n * ( 14.0 - 58.0 * t )
                       + als / 42.0 * ( 61.0 + t * ( t * ( 179.0 - t ) - 479.0 ) ) ) ) );
            // Example: φ = 0 and λ = 0 give x = 0 and y = −FK0·ml0, which is 0 when the latitude
            // of origin is 0.
            double y = FK0 * ( mlfn( phi, sinphi, cosphi ) - ml0
                       + sinphi * al * lam / 2.0 * ( 1.0 + als / 12.0 * ( 5.0 - t + n * ( 9.0 + 4.0 * n )
                       + als / 30.0 * ( 61.0 + t * ( t - 58.0 ) + n * ( 270.0 - 330.0 * t )
                       + als / 56.0 * ( 1385.0 + t * ( t * ( 543.0 - t ) - 3111.0 ) ) ) ) ) );

            projectPost( ref _coords, x, y );
        }

        public override void Unproject3D_Ref( ref DRAROVEL_Point3D _coords )
        {
            double x = 0;
            double y = 0;
            double lam;
            double phi;

            unprojectPre( _coords, ref x, ref y );
            if ( FError != 0 )
            {
                unprojectPost( ref _coords, 1.7e+308, 1.7e+308 );
                return;
            }

            // Footpoint latitude: the latitude whose arc length equals ml0 + y/FK0.
            phi = invMlfn( ml0 + y / FK0 );
            // At or past a pole the series would divide by cos φ, so the point is snapped to the
            // pole on the side of y with λ = 0.
            if ( Math.Abs( phi ) >= Math.PI / 2 )
            {
                phi = y < 0.0 ? -Math.PI / 2 : Math.PI / 2;
                lam = 0.0;
            }
            else
            {
                double sinphi = Math.Sin( phi );
                double cosphi = Math.Cos( phi );
                double t = Math.Abs( cosphi ) > 1e-10 ? sinphi / cosphi : 0.0;
                double n = esp * cosphi * cosphi;
                double con = 1.0 - FEccentricitySq * sinphi * sinphi;
                double d = x * Math.Sqrt( con ) / FK0;
                // con takes tan φ before t is squared on the next line; reordering them would put
                // tan²φ into con.
                con *= t;
                t *= t;
                double ds = d * d;
                phi -= ( con * ds / ( 1.0 - FEccentricitySq ) ) / 2.0 * ( 1.0 - ds / 12.0 * ( 5.0 + t * ( 3.0 - 9.0 * n ) + n * ( 1.0 - 4.0 * n )
                       - ds / 30.0 * ( 61.0 + t * ( 90.0 - 252.0 * n + 45.0 * t ) + 46.0 * n
                       - ds / 56.0 * ( 1385.0 + t * ( 3633.0 + t * ( 4095.0 + 1575.0 * t ) ) ) ) ) );
                lam = d * ( 1.0 - ds / 6.0 * ( 1.0 + 2.0 * t + n
                       - ds / 20.0 * ( 5.0 + t * ( 28.0 + 24.0 * t + 8.0 * n ) + 6.0 * n
                       - ds / 42.0 * ( 61.0 + t * ( 662.0 + t * ( 1320.0 + 720.0 * t ) ) ) ) ) ) / cosphi;
            }

            unprojectPost( ref _coords, lam, phi );
        }

        public override DRAROVEL_CSProjAbstract.MetaClass GetMetaClass()
        {
            return MetaClass.Instance;
        }

        #endregion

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
                return typeof( DRAROVEL_CSProjTransverseMercator );
            }

            override public Object @new( System.Int32 _epsg, System.String _wkt )
            {
                return new DRAROVEL_CSProjTransverseMercator( _epsg, _wkt );
            }
        };
    }

    /// <summary>
    ///   Universal Transverse Mercator: Transverse Mercator whose parameters follow from the zone
    ///   (negative zone for the southern hemisphere), as DRAROVEL_CSProjectedCoordinateSystemList.
    ///   DefaultParamsForUTM gives them.
    /// </summary>
    public class DRAROVEL_CSProjUniversalTransverseMercator : DRAROVEL_CSProjTransverseMercator
    {
        protected internal override void datumChanged()
        {
            int zone = FParameters.Zone;
            // Zone 0 or a zone beyond ±60 leaves the stored parameters as they are. Example: zone
            // 31 gives (31 − 0.5)·π/30 − π = π/60, that is 3°. Zone −31 has the same meridian with
            // FalseNorthing 10,000,000.
            if ( zone != 0 && Math.Abs( zone ) <= 60 )
            {
                FParameters.CentralMeridian  = ( Math.Abs( zone ) - 1 + 0.5 ) * Math.PI / 30 - Math.PI;
                FParameters.LatitudeOfOrigin = 0.0;
                FParameters.FalseEasting     = 500000.0;
                FParameters.FalseNorthing    = zone < 0 ? 10000000.0 : 0.0;
                FParameters.ScaleFactor      = 0.9996;
            }
            // Runs after the zone values are written, so FK0 and ml0 are computed from them.
            base.datumChanged();
        }

        public DRAROVEL_CSProjUniversalTransverseMercator( Int32 _epsg, String _wkt )
            : base( _epsg, _wkt )
        {
            // Zone only: the other parameters are derived from it.
            FParametersSet = 0x0000000000000080;
            FDescription   = "(UTM)";

            FParameters.ScaleFactor = 0.9996;
            // The base constructor already reached this override through its own datumChanged
            // call. This second call picks up ScaleFactor 0.9996, which FK0 takes even when the
            // zone is 0.
            datumChanged();
        }

        public override DRAROVEL_CSProjAbstract CreateCopy()
        {
            DRAROVEL_CSProjAbstract Result = new DRAROVEL_CSProjUniversalTransverseMercator( EPSG, WKT );
            return Result;
        }

        public override DRAROVEL_CSProjAbstract.MetaClass GetMetaClass()
        {
            return MetaClass.Instance;
        }

        new public class MetaClass : DRAROVEL_CSProjTransverseMercator.MetaClass
        {
            new public static readonly MetaClass Instance;
            static MetaClass()
            {
                Instance = new MetaClass();
            }
            protected internal MetaClass() : base() { }

            override public System.Type ActualType()
            {
                return typeof( DRAROVEL_CSProjUniversalTransverseMercator );
            }

            override public Object @new( System.Int32 _epsg, System.String _wkt )
            {
                return new DRAROVEL_CSProjUniversalTransverseMercator( _epsg, _wkt );
            }
        };
    }
}
