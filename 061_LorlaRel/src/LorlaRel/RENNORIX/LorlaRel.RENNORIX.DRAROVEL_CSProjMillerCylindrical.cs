/*
 * Implements the Miller cylindrical projection, a spherical-only cylindrical mapping. The forward
 * step maps longitude straight to x and applies a scaled Mercator-style formula to latitude. The
 * inverse undoes both steps in closed form, without iteration. projectPre/projectPost and
 * unprojectPre/unprojectPost wrap the formulas, and datumChanged only adds a validity area to the
 * base setup.
 */
namespace LorlaRel.RENNORIX
{
    using System;
    using LorlaRel.RTL;
    using LorlaRel.RENNORIX;

    /// <summary>
    /// Miller Cylindrical (EPSG MT=9804) projection
    /// </summary>
    public class DRAROVEL_CSProjMillerCylindrical : DRAROVEL_CSProjAbstract
    {
        #region private
        #endregion


        #region protected
        override protected internal void datumChanged()
        {
            base.datumChanged();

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
        public DRAROVEL_CSProjMillerCylindrical(Int32 _epsg, String _wkt)
            : base(_epsg, _wkt)
        {
            FSubtype            = DRAROVEL_CSProjType.Cylindrical;
            FParametersSet      = 0x000000000000000D ;
            FIsPureCylindrical  = true; 
            FIsRevertible       = true;
            // The formulas below never read the eccentricity, so only spherical use is flagged.
            FIsEllipsoid        = false;
            FIsSpheroid         = true;
            FDescription        = "";
            
            datumChanged();
        }

        /// <inheritdoc/>
        public override DRAROVEL_CSProjAbstract CreateCopy()
        {
            DRAROVEL_CSProjAbstract Result = new DRAROVEL_CSProjMillerCylindrical(EPSG, WKT);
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

            // Latitude is scaled by 0.4 before the Mercator-style term and the result by 1.25,
            // which keeps the poles finite. At phi = 90 degrees: tan(81 degrees) = 6.314, ln =
            // 1.843, y = 2.303. At 45 degrees the same steps give y = 0.843.
            x           = lam;
            y           = LorlaRel.RTL.__Global.Ln(LorlaRel.RTL.__Global.Tan(( LorlaRel.RTL.__Global.PI / 4 ) + phi * .4 ))* 1.25;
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

            // Inverse of the forward step: tan(pi/4 + 0.4*phi) = exp(0.8*y), so phi =
            // 2.5*(atan(exp(0.8*y)) - pi/4). For y = 0 this gives atan(1) - pi/4 = 0.
            lam         = x;
            phi         = 2.5 * (LorlaRel.RTL.__Global.ArcTan(LorlaRel.RTL.__Global.Exp(0.8 * y)) - ( LorlaRel.RTL.__Global.PI / 4 ));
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
                return typeof(DRAROVEL_CSProjMillerCylindrical);
            }

            /// <inheritdoc/>
            override public Object @new( System.Int32  _epsg, System.String _wkt )
                                            {
                return new DRAROVEL_CSProjMillerCylindrical( _epsg, _wkt ) ;
            }
        };
    }
}
