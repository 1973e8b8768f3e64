/*
 * Implements the loximuthal pseudocylindrical projection for a sphere, measured from a standard
 * parallel. datumChanged caches that parallel, its cosine and the tangent term that both
 * directions read. When the parallel is too near a pole, it instead marks the projection invalid
 * with error 101. Project3D_Ref and Unproject3D_Ref wrap the formulas in projectPre/projectPost
 * and unprojectPre/unprojectPost. Near the standard parallel the general formula divides zero by
 * zero, so both switch to a limit form there.
 */
namespace LorlaRel.RENNORIX
{
    using System;
    using LorlaRel.RTL;
    using LorlaRel.RENNORIX;

    /// <summary>
    /// Loximuthal (EPSG MT=9794) projection
    /// </summary>
    public class DRAROVEL_CSProjLoximuthal : DRAROVEL_CSProjAbstract
    {
        #region private

        /// <summary>
        /// Standard parallel in radians, cached by datumChanged; in both directions y is the
        /// latitude difference from it.
        /// </summary>
        internal double phi1 ;
        internal double cosPhi1 ;
        /// <summary>
        /// tan(pi/4 + phi1/2), the divisor inside the logarithm of the general formula; with phi1 =
        /// 0 it is 1.
        /// </summary>
        internal double tanPhi1 ;

        override protected internal void datumChanged()
        {
            base.datumChanged();
            phi1   = FParameters.StandardParallel_1 ;

            cosPhi1   = LorlaRel.RTL.__Global.Cos(phi1);
            // A cosine below 1e-7 also catches parallels past 90 degrees, where the cosine is
            // negative. The early return leaves tanPhi1 and the validity area unset.
            if ( cosPhi1 < 1e-7 )
            { // standard parallel too close to 90
                FError = 101 ;
                FIsValid   = false ;
                return ;
            }
            tanPhi1   = LorlaRel.RTL.__Global.Tan(( LorlaRel.RTL.__Global.PI / 4 ) + .5 * phi1);
            set_Validity(FParameters.CentralMeridian ,
                         3.141418120664594,
                         0,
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
        public DRAROVEL_CSProjLoximuthal(Int32 _epsg, String _wkt)
            : base(_epsg, _wkt)
        {
            FSubtype          = DRAROVEL_CSProjType.Pseudocylindrical;
            FParametersSet    = 0x000000000000001D ;
            FIsPureCylindrical = false; 
            FIsRevertible     = true;
            FIsEllipsoid      = false;
            FIsSpheroid       = true;
            FDescription      = "";
            
            datumChanged();
        }

        /// <inheritdoc/>
        public override DRAROVEL_CSProjAbstract CreateCopy()
        {
            DRAROVEL_CSProjAbstract Result = new DRAROVEL_CSProjLoximuthal(EPSG, WKT);
            return Result;
        }

        /// <inheritdoc/>
        public override void Project3D_Ref(ref DRAROVEL_Point3D _coords)
        {
            double lam    = 0;
            double phi    = 0;
            double x, y;

            projectPre(_coords, ref lam, ref phi );
            if (FIsValid == false)
            {
                projectPost(ref _coords, 1.7e+308, 1.7e+308 );
                return;
            }

            // Near the standard parallel both y and the logarithm tend to 0, so the limit
            // lam*cos(phi1) replaces the quotient.
            y    = phi - phi1;
            if ( LorlaRel.RTL.__Global.Abs(y) < 1e-7 )
                x  = lam * cosPhi1;
            else
            {
                // x briefly holds the angle pi/4 + phi/2, which reaches 0 or 90 degrees at the
                // poles; the tangent and logarithm break down there, so x is set to 0. Example
                // with phi1 = 0 and phi = 60 degrees: y = 1.0472, tan(75 degrees) = 3.732, ln =
                // 1.317, so x = 0.795*lam.
                x  = ( LorlaRel.RTL.__Global.PI / 4 ) + .5 * phi;
                if ( LorlaRel.RTL.__Global.Abs(x) < 1e-7 || LorlaRel.RTL.__Global.Abs(LorlaRel.RTL.__Global.Abs(x) - LorlaRel.RTL.__Global.HALFPI) < 1e-7  )
                    x    = 0;
                else
                    x = lam * y / LorlaRel.RTL.__Global.Ln(LorlaRel.RTL.__Global.Tan(x) / tanPhi1);
            }

            projectPost(ref _coords, x, y );
        }

        /// <inheritdoc/>
        public override void Unproject3D_Ref(ref DRAROVEL_Point3D _coords)
        {
            double lam;
            double phi;
            double x = 0;
            double y = 0;

            unprojectPre(_coords, ref x, ref y );

            // Latitude comes straight from y. The same relation is then solved for lam, with the
            // same near-parallel limit and the same pole cases as Project3D_Ref; at a pole lam is
            // set to 0.
            phi= y + phi1;
            if ( LorlaRel.RTL.__Global.Abs(y) < 1e-7 )
                lam  = x / cosPhi1;
            else
            {
                lam= ( LorlaRel.RTL.__Global.PI / 4 ) + .5 * phi;
                if ( LorlaRel.RTL.__Global.Abs(lam) < 1e-7 || LorlaRel.RTL.__Global.Abs(LorlaRel.RTL.__Global.Abs(lam) - LorlaRel.RTL.__Global.HALFPI) < 1e-7  )
                    lam    = 0;
                else
                    lam= x * LorlaRel.RTL.__Global.Ln(LorlaRel.RTL.__Global.Tan(lam) / tanPhi1) / y;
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
                return typeof(DRAROVEL_CSProjLoximuthal);
            }

            /// <inheritdoc/>
            override public Object @new( System.Int32  _epsg, System.String _wkt )
                                            {
                return new DRAROVEL_CSProjLoximuthal( _epsg, _wkt ) ;
            }
        };
    }
}
