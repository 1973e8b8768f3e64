/*
 * Implements a modified stereographic projection in three steps. A point is first turned into its
 * conformal latitude and projected stereographically about the origin onto the complex plane. The
 * result is then passed through the complex polynomial held in coefficients. datumChanged caches
 * the sine and cosine of the origin's conformal latitude, which both directions read; the
 * constructor sets the default origin and coefficients before calling it. The inverse undoes the
 * polynomial by Newton's method with zpolyd1, inverts the stereographic step and iterates from
 * conformal back to geodetic latitude. If either iteration runs out of passes, it reports error
 * 100 and sentinel coordinates.
 */
namespace LorlaRel.RENNORIX
{
    using System;
    using LorlaRel.RTL;
    using LorlaRel.RENNORIX;

    /// <summary>
    /// Miller Oblated Stereographic
    /// </summary>
    public class DRAROVEL_CSProjMillerOblatedStereographic : DRAROVEL_CSProjAbstract
    {

        #region private

        /// <summary>
        /// Polynomial coefficients, lowest power first; both directions read them through zpoly1
        /// and zpolyd1.
        /// </summary>
        internal DRAROVEL_Complex[] coefficients;
        /// <summary>
        /// Cosine and sine of the origin's conformal latitude, set by datumChanged.
        /// </summary>
        internal double cosChi0 ;
        internal double sinChi0 ;

        /// <summary>
        /// Complex polynomial z*(C[0] + z*(C[1] + ... + z*C[n-1])) by Horner's rule, n being the
        /// number of coefficients.
        /// </summary>
        internal static DRAROVEL_Complex zpoly1( DRAROVEL_Complex _z, DRAROVEL_Complex[] _c )
        {
            // _c needs at least one entry; an empty array makes this index -1. DRAROVEL_Complex is
            // a value type, so a is a copy and _c stays unchanged. Example with C = [0.9245, 0,
            // 0.01943] and z = 1: a goes 0.01943, then 0.01943, then 0.94393. The final multiply
            // by z keeps 0.94393 = 0.9245 + 0.01943.
            DRAROVEL_Complex a = _c[ _c.Length - 1 ] ;
            double t ;
            for ( int k = _c.Length - 2 ; k >= 0 ; k-- )
            {
                t   = a.r ;
                a.r = _c[ k ].r + _z.r * t   - _z.i * a.i ;
                a.i = _c[ k ].i + _z.r * a.i + _z.i * t ;
            }
            // The final multiply by z supplies the outer factor, so the result has no constant
            // term and z = 0 maps to 0.
            t   = a.r ;
            a.r = _z.r * t   - _z.i * a.i ;
            a.i = _z.r * a.i + _z.i * t ;
            return a ;
        }

        /// <summary>
        /// Same polynomial as zpoly1; _der receives its derivative C[0] + 2*C[1]*z + ... (the
        /// Newton step of the inverse divides by it).
        /// </summary>
        internal static DRAROVEL_Complex zpolyd1( DRAROVEL_Complex _z, DRAROVEL_Complex[] _c, ref DRAROVEL_Complex _der )
        {
            DRAROVEL_Complex a = _c[ _c.Length - 1 ] ;
            DRAROVEL_Complex b = default( DRAROVEL_Complex ) ;
            double t ;
            // b runs a second Horner pass over the partial values of a. With three coefficients it
            // ends as C[0] + 2*C[1]*z + 3*C[2]*z*z.
            for ( int k = _c.Length - 2 ; k >= 0 ; k-- )
            {
                t   = b.r ;
                b.r = a.r + _z.r * t   - _z.i * b.i ;
                b.i = a.i + _z.r * b.i + _z.i * t ;
                t   = a.r ;
                a.r = _c[ k ].r + _z.r * t   - _z.i * a.i ;
                a.i = _c[ k ].i + _z.r * a.i + _z.i * t ;
            }
            t   = b.r ;
            b.r = a.r + _z.r * t   - _z.i * b.i ;
            b.i = a.i + _z.r * b.i + _z.i * t ;
            t   = a.r ;
            a.r = _z.r * t   - _z.i * a.i ;
            a.i = _z.r * a.i + _z.i * t ;
            _der = b ;
            return a ;
        }

        #endregion

        #region protected
        override protected internal void datumChanged()
        {
            base.datumChanged();

            double esphi, chio;

            // For an ellipsoid, the origin latitude is turned into its conformal latitude with the
            // same formula as Project3D_Ref; on a sphere the two coincide.
            if ( FEccentricitySq != 0)
            {
                esphi  = FEccentricity * LorlaRel.RTL.__Global.Sin(FLat0);
                chio   = 2.0f * LorlaRel.RTL.__Global.ArcTan( LorlaRel.RTL.__Global.Tan((System.Math.PI/2 + FLat0) * .5f) *
                         LorlaRel.RTL.__Global.Power((1.0f - esphi) / (1.0f + esphi), FEccentricity / 2.0f)) - System.Math.PI/2;
            }
            else
                chio   = FLat0;

            // Both projection directions read the cached sine and cosine, so datumChanged must
            // have run before either is used.
            LorlaRel.RTL.__Global.SinCos(chio ,ref sinChi0 ,ref cosChi0);

            set_Validity(FParameters.CentralMeridian ,
                         1.570621793869697,
                         FParameters.LatitudeOfOrigin,
                         1.570621793869697,
                         -1.570621793869697,
                         1.570621793869697 );
        }
        #endregion

        #region public

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="_epsg">
        /// EPSG code of the new system
        /// </param>
        /// <param name="_wkt">
        /// WKT of the new system
        /// </param>
        public DRAROVEL_CSProjMillerOblatedStereographic(Int32 _epsg, String _wkt)
            : base(_epsg, _wkt)
        {
            FSubtype          = DRAROVEL_CSProjType.AzimuthalModified;
            FParametersSet    = 0x000000000000000F ;
            FIsPureCylindrical = false; 
            FIsRevertible     = true;
            FIsEllipsoid      = false;
            FIsSpheroid       = true;
            FDescription      = "";

            // The defaults are a central meridian of 20 degrees and an origin latitude of 18
            // degrees. Array.Resize creates the three-element coefficient array from null.
            FParameters.CentralMeridian    = LorlaRel.RTL.__Global.DegToRad(20.0);
            FParameters.LatitudeOfOrigin   = LorlaRel.RTL.__Global.DegToRad(18.0);
            System.Array.Resize<DRAROVEL_Complex>(ref coefficients, 3)        ;
            coefficients[0] = __Global.MakeComplex(0.9245 ,0);
            coefficients[1] = __Global.MakeComplex(0.0 ,0);
            coefficients[2] = __Global.MakeComplex(0.01943 ,0);
            
            // The origin and coefficients are set first because datumChanged reads the origin, and
            // both projection directions need the coefficients.
            datumChanged();
        }

        /// <inheritdoc/>
        public override DRAROVEL_CSProjAbstract CreateCopy()
        {
            DRAROVEL_CSProjAbstract Result = new DRAROVEL_CSProjMillerOblatedStereographic(EPSG, WKT);
            return Result;
        }


        /// <inheritdoc/>
        public override void Project3D_Ref(ref DRAROVEL_Point3D _coords)
        {
            double sinlam = 0, coslam = 0, esphi, chio, schio = 0, cchio = 0;
            double denom;
            DRAROVEL_Complex z;
            double lam    = 0;
            double phi    = 0;
            double x, y;

            projectPre(_coords, ref lam, ref phi );
            if (FIsValid == false)
            {
                projectPost(ref _coords, 1.7e+308, 1.7e+308 );
                return;
            }

            LorlaRel.RTL.__Global.SinCos(lam ,ref sinlam ,ref coslam );

            esphi  = FEccentricity * LorlaRel.RTL.__Global.Sin(phi);
            // Conformal latitude of the point, using the same formula as the origin in
            // datumChanged. With FEccentricity 0 the power term is 1 and chio equals phi.
            chio   =  2.0 * LorlaRel.RTL.__Global.ArcTan(LorlaRel.RTL.__Global.Tan((LorlaRel.RTL.__Global.HALFPI + phi) * .5) *
                      LorlaRel.RTL.__Global.Power((1.0 - esphi) / (1.0 + esphi), FEccentricity * .5)) - LorlaRel.RTL.__Global.HALFPI;

            LorlaRel.RTL.__Global.SinCos (chio ,ref schio ,ref cchio );
            // Oblique stereographic step about the origin. With lam 0 and chio equal to the
            // origin's conformal latitude, denom is 2/(1+1) = 1 and both parts of z are 0.
            denom = 2.0  /(1.0 + sinChi0 * schio + cosChi0 * cchio * coslam);
            z.r   = denom * cchio * sinlam;
            z.i   = denom * (cosChi0 * schio - sinChi0 * cchio * coslam);
            // The polynomial bends the stereographic plane; since it has no constant term, z = 0
            // stays 0.
            z = zpoly1(z ,coefficients);

            x = z.r;
            y = z.i;
            projectPost(ref _coords, x, y );
        }

        /// <inheritdoc/>
        public override void Unproject3D_Ref(ref DRAROVEL_Point3D _coords)
        {
            int  less_it;
            DRAROVEL_Complex zp,_BzcpA,fac_stator, _BzcpAr;


            double sinchi, coschi, focal_len, rh, cosc, chi,t, phi, esphi;
            double x = 0;
            double y = 0;
            double lam;
            _BzcpAr = default( DRAROVEL_Complex) ;

            unprojectPre(_coords, ref x, ref y );

            // Newton's method solves P(z) = (x, y) for z, starting from the input point itself,
            // for at most 20 passes.
            zp.r   = x;
            zp.i   = y;
            less_it = 20;
            t       = 0.0 ;
            rh      = 0.0 ;
            coschi  = 0.0 ;
            sinchi  = 0.0 ;
            do
            {
                --less_it;
                _BzcpA = zpolyd1(zp ,coefficients, ref _BzcpAr);
                _BzcpA.r = _BzcpA.r - x;
                _BzcpA.i = _BzcpA.i - y;
                // The step is -(P(z) - target)/P'(z), done as complex division: multiply by the
                // conjugate of P'(z), then divide by its squared modulus, focal_len.
                focal_len       = _BzcpAr.r * _BzcpAr.r + _BzcpAr.i * _BzcpAr.i ;
                fac_stator.r    = -(_BzcpA.r * _BzcpAr.r + _BzcpA.i * _BzcpAr.i)     /focal_len;
                fac_stator.i    = -(_BzcpA.i * _BzcpAr.r - _BzcpA.r * _BzcpAr.i)     /focal_len;
                zp.r           += fac_stator.r;
                zp.i           += fac_stator.i;
            }
            while ( LorlaRel.RTL.__Global.Abs(fac_stator.r) + LorlaRel.RTL.__Global.Abs(fac_stator.i) > 1e-10 && less_it != 0);

            // A nonzero counter means the loop stopped on the 1e-10 step tolerance before running
            // out of passes.
            if (less_it != 0)
            {
                rh      = LorlaRel.RTL.__Global.Hypot(zp.r,zp.i)                                     ;
                // rh is the distance from the plane's centre. chi = 2*atan(rh/2) inverts the
                // stereographic radius 2*tan(chi/2).
                chi     = 2.0 * LorlaRel.RTL.__Global.ArcTan(rh * .5)                                ;
                LorlaRel.RTL.__Global.SinCos(chi ,ref sinchi ,ref coschi )                               ;
                lam     = FLon0;
                // At the centre the origin is returned directly, which also avoids the division by
                // rh below.
                if ( LorlaRel.RTL.__Global.Abs(rh) <= 1e-10 )
                {
                    phi = FLat0;
                    unprojectPost(ref _coords, lam, phi );
                    return;
                }
                // The inverse stereographic formula gives the conformal latitude first, and t
                // starts from it.
                phi     = aasin(coschi * sinChi0 + (zp.i * sinchi * cosChi0 / rh))         ;
                t       = phi                                                       ;
                less_it = 20;
                // Fixed-point iteration from conformal back to geodetic latitude, at most 20
                // passes, ending once the correction cosc is within 1e-10. On a sphere
                // FEccentricity is 0, so the power term is 1 and cosc = phi - t = 0 on the first
                // pass.
                do
                {
                    --less_it;

                    esphi   = FEccentricity * LorlaRel.RTL.__Global.Sin(t);
                    cosc    = 2.0 * LorlaRel.RTL.__Global.ArcTan(LorlaRel.RTL.__Global.Tan((LorlaRel.RTL.__Global.HALFPI + phi) * .5f) *
                              LorlaRel.RTL.__Global.Power((1.0 + esphi) / (1.0 - esphi), FEccentricity * .5f)) - LorlaRel.RTL.__Global.HALFPI - t;
                    t     += cosc;
                }
                while ( LorlaRel.RTL.__Global.Abs(cosc) > 1e-10 && less_it != 0);
            }

            if (less_it != 0)
            {
                phi = t ;
                // Longitude comes from the inverse stereographic formula, using the Newton result
                // zp and the cached origin terms.
                lam = LorlaRel.RTL.__Global.ArcTan2(zp.r * sinchi,rh * cosChi0 * coschi - zp.i * sinChi0 * sinchi);
            }
            else
            {
                // Running out of passes in either loop ends here, with error 100 and sentinel
                // coordinates.
                FError = 100;
                unprojectPost(ref _coords, 1.7e+308, 1.7e+308 );
                return;
            }

            unprojectPost(ref _coords, lam, phi );
        }

        public override DRAROVEL_CSProjAbstract.MetaClass GetMetaClass()
        {
            return MetaClass.Instance; 
        }

        #endregion
        
        /// <summary>
        /// Meta-information and class factory.
        /// </summary>
        new public class MetaClass : DRAROVEL_CSProjAbstract.MetaClass
        {
            /// <summary>
            /// Instance of this class.
            /// </summary>
            public static readonly MetaClass Instance ;
            static MetaClass()
            {
                Instance = new MetaClass() ;
            }
            /// <summary>
            /// Constructor.
            /// </summary>
            protected internal MetaClass() : base() { }

            /// <inheritdoc/>
            override public System.Type ActualType() {
                return typeof(DRAROVEL_CSProjMillerOblatedStereographic);
            }

            /// <inheritdoc/>
            override public Object @new( System.Int32  _epsg, System.String _wkt )
                                            {
                return new DRAROVEL_CSProjMillerOblatedStereographic( _epsg, _wkt ) ;
            }
        };
    }
}
