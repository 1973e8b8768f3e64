/*
 * Implements the Mercator projection in ellipsoidal and spherical forms, chosen on each call by
 * whether the squared eccentricity is zero. datumChanged runs the base setup and replaces the
 * ellipsoid when the userSemiMajor/userSemiMinor overrides give other axes. It then derives FK0
 * from the standard parallel or an explicit scale factor and sets the validity area. The forward
 * and inverse methods wrap the formulas in projectPre/projectPost and unprojectPre/unprojectPost,
 * and report failures with FError 100 and 1.7e+308 in both coordinates. Subclasses steer the shape
 * by setting the overrides before this datumChanged runs.
 */
namespace LorlaRel.RENNORIX
{
    using System;
    using LorlaRel.RTL;
    using LorlaRel.RENNORIX;

    /// <summary>
    /// Mercator projection
    /// </summary>
    public class DRAROVEL_CSProjMercator : DRAROVEL_CSProjAbstract
    {
        #region private

        /// <summary>
        /// Optional axis overrides read by datumChanged; 0 means no override.
        /// </summary>
        internal double userSemiMinor ;
        internal double userSemiMajor ;
        #endregion

        #region protected
        override protected internal void datumChanged()
        {
            base.datumChanged();

            double ts ;
            bool user_defined = false;
            double user_r_maj, user_r_min;

            // Each zero override falls back to a value from the current ellipsoid; any nonzero one
            // marks the shape as user-defined.
            if ( userSemiMajor == 0)
                user_r_maj = Ellipsoid.SemiMajor;
            else
            {
                user_r_maj   = userSemiMajor;
                user_defined = true;
            }

            if ( userSemiMinor == 0)
                user_r_min = Ellipsoid.SemiMajor;
            else
            {
                user_r_min   = userSemiMinor;
                user_defined = true;
            }

            if  ( user_defined )
            {
                // ts becomes the inverse flattening. For a = 6378137 and b = 6356752.314 the
                // flattening is about 1/298.257, so ts is about 298.257. Equal axes give 0, which
                // is left as 0 rather than inverted.
                ts  = (user_r_maj - user_r_min) / user_r_maj;
                if ( ts != 0)
                    ts = 1.0 / ts;

                // The ellipsoid is replaced only when the chosen axes differ from the current
                // ones. The cached semi-major axis, eccentricity terms and reciprocal are then
                // recomputed from the new ellipsoid, so the projection formulas use them.
                if ( user_r_maj != Ellipsoid.SemiMajor ||  user_r_min != Ellipsoid.SemiMinor )
                {
                    FEllipsoid = __Global.CSEllipsoidList()
                                       .Prepare(-1, "", user_r_maj, ts);

                    FSemiMajor    = Ellipsoid.SemiMajor  ;
                    FEccentricitySq  = Ellipsoid.EcntrMajor  ;
                    FEccentricity = LorlaRel.RTL.__Global.Sqrt(FEccentricitySq) ;
                    FRecipSemiMajor    = 1.0 / FSemiMajor   ;

                    // FOneEs and FRecipOneEs are updated only for a nonzero eccentricity; for a
                    // sphere they keep their earlier values.
                    if ( System.Math.Abs(FEccentricitySq) > 1e-7 )
                    { // e != 0
                        FOneEs   = 1.0 - FEccentricitySq;
                        FRecipOneEs    = 1.0 / FOneEs;
                    }
                }
            }



            // A nonzero standard parallel sets FK0 to the parallel's scale: cos(phi) on a sphere,
            // cos(60 deg) = 0.5 at 60 deg.
            double phi_ref = System.Math.Abs(FParameters.StandardParallel_1);

            // Only the absolute value of the parallel is used, so a parallel and its mirror across
            // the equator give the same FK0. With a zero parallel, FK0 keeps whatever value it
            // already had.
            if ( phi_ref != 0.0 )
            {
                if (FEccentricitySq != 0.0 )
                    FK0  = msfnz(LorlaRel.RTL.__Global.Sin(phi_ref), LorlaRel.RTL.__Global.Cos(phi_ref), FEccentricitySq);
                else // sphere
                    FK0 = (LorlaRel.RTL.__Global.Cos (phi_ref) );
            }

            // Any scale factor other than plus or minus 1 overrides the value taken from the
            // standard parallel. The parallel therefore only counts when the scale factor is
            // exactly 1 or -1.
            if ( System.Math.Abs( FParameters.ScaleFactor  ) !=1.0 )
                FK0    =FParameters.ScaleFactor ;

            set_Validity(FParameters.CentralMeridian ,
                         3.141418120664594,
                         0,
                         1.5182619163098672 );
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
        public DRAROVEL_CSProjMercator(Int32 _epsg, String _wkt)
            : base(_epsg, _wkt)
        {
            FSubtype           = DRAROVEL_CSProjType.Cylindrical;
            FParametersSet     = 0x000000000000011D ;
            FIsPureCylindrical = true; 
            FIsRevertible      = true;
            FIsEllipsoid       = true;
            FIsSpheroid        = true;
            FDescription       = "";

            // The overrides start at 0 and the standard parallel at the equator, so the first
            // datumChanged uses the datum's own ellipsoid and leaves FK0 to the base setup and the
            // scale factor.
            userSemiMajor = 0;
            userSemiMinor = 0;
            FParameters.StandardParallel_1 = 0;

            datumChanged();
        }

        /// <inheritdoc/>
        public override DRAROVEL_CSProjAbstract CreateCopy()
        {
            DRAROVEL_CSProjAbstract Result = new DRAROVEL_CSProjMercator(EPSG, WKT);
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

            // A nonzero e squared selects the ellipsoidal formulas; a sphere, including one set up
            // through the overrides, takes the other branch.
            if ( FEccentricitySq != 0)  /* ellipsoid */
            {
                // Latitudes at or beyond 90 degrees are rejected because the northing grows
                // without bound there. FError 100 and the sentinel coordinates signal the failure.
                if ( System.Math.Abs(phi) > LorlaRel.RTL.__Global.HALFPI || LorlaRel.RTL.__Global.Abs(System.Math.Abs(phi) - LorlaRel.RTL.__Global.HALFPI) <= 1e-10 )
                {
                    FError = 100;
                    projectPost(ref _coords, 1.7e+308, 1.7e+308 );
                    return;
                }
                x  = FK0 * lam;
                y  = -FK0 * LorlaRel.RTL.__Global.Ln(tsfnz(phi, LorlaRel.RTL.__Global.Sin(phi) ,FEccentricity));
            }
            else    /* sphere */
            {
                // The sphere branch rejects only latitudes within 1e-7 of a pole. Example: phi =
                // 45 degrees with FK0 = 1 gives y = ln(tan 67.5 degrees) = ln(2.414) = 0.8814.
                if ( LorlaRel.RTL.__Global.Abs(System.Math.Abs(phi) - LorlaRel.RTL.__Global.HALFPI) <= 1e-7 )
                {
                    FError = 100;

                    projectPost(ref _coords, 1.7e+308, 1.7e+308 );
                    return ;
                }

                x  = FK0 * lam;
                y  = FK0 * LorlaRel.RTL.__Global.Ln(LorlaRel.RTL.__Global.Tan(( LorlaRel.RTL.__Global.PI / 4 ) + .5 * phi));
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
            if ( FEccentricitySq != 0)
            { /* ellipsoid */
                // The ellipsoidal inverse hands exp(-y/FK0) to phi2z. A result above 3.4e+38 is
                // treated as a failure and reported with error 100 and sentinel coordinates.
                phi  = phi2z(LorlaRel.RTL.__Global.Exp(-y / FK0), FEccentricity);
                if (phi > 3.4e+38 )
                {
                    FError = 100;
                    unprojectPost(ref _coords, 1.7e+308, 1.7e+308 );
                    return;
                }
                // In both branches longitude is easting divided by FK0, the exact inverse of x =
                // FK0*lam.
                lam  = x / FK0;
            }
            else
            { /* sphere */
                // Spherical inverse: phi = 90 deg - 2*atan(exp(-y/FK0)); y = 0 gives 0.
                phi  = LorlaRel.RTL.__Global.HALFPI - 2.0 * LorlaRel.RTL.__Global.ArcTan(LorlaRel.RTL.__Global.Exp(-y / FK0));
                lam  = x / FK0;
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
                return typeof(DRAROVEL_CSProjMercator);
            }

            /// <inheritdoc/>
            override public Object @new( System.Int32  _epsg, System.String _wkt )
                                            {
                return new DRAROVEL_CSProjMercator( _epsg, _wkt ) ;
            }
        };
    }
}
