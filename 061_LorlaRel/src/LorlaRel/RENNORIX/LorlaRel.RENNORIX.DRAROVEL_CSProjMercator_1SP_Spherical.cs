/*
 * Forces the Mercator projection onto a sphere whose radius is the datum ellipsoid's semi-major
 * axis. Its datumChanged fills both Mercator axis overrides with that axis before running the
 * Mercator setup. Whenever the datum ellipsoid is flattened, that setup builds a zero-eccentricity
 * ellipsoid, so the spherical formulas are used.
 */
namespace LorlaRel.RENNORIX
{
    using System;
    using LorlaRel.RTL;
    using LorlaRel.RENNORIX;

    /// <summary>
    /// Mercator_1SP_Spherical (EPSG CM=9834) projection
    /// Defined only for sphere
    /// </summary>
    public class DRAROVEL_CSProjMercator_1SP_Spherical : DRAROVEL_CSProjMercator
    {
        #region private
        #endregion


        #region protected
        override protected internal void datumChanged()
        {
            // Both overrides take the semi-major axis, so the flattening computed in the base is 0
            // and any replacement ellipsoid is a sphere. They are refreshed on every call, before
            // base.datumChanged reads them.
            userSemiMajor = Datum.Ellipsoid.SemiMajor; 
            userSemiMinor = Datum.Ellipsoid.SemiMajor; 
            base.datumChanged();

            // Repeats the validity area already set by the Mercator base, with the same limits.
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
        public DRAROVEL_CSProjMercator_1SP_Spherical(Int32 _epsg, String _wkt)
            : base(_epsg, _wkt)
        {
            FSubtype         = DRAROVEL_CSProjType.Cylindrical;
            FParametersSet   = 0x000000000000011D ;
            FIsPureCylindrical = true; 
            FIsRevertible     = true;
            FIsEllipsoid      = true;
            FIsSpheroid       = true;
            FDescription     = "";

            // With the scale factor exactly 1 and the standard parallel 0, neither FK0 branch of
            // the Mercator setup changes FK0.
            FParameters.ScaleFactor = 1.0;
            FParameters.StandardParallel_1 = 0;

            datumChanged();
        }

        /// <inheritdoc/>
        public override DRAROVEL_CSProjAbstract CreateCopy()
        {
            // The copy passes only the EPSG code and WKT, so it goes through this constructor and
            // again gets the spherical overrides from datumChanged.
            DRAROVEL_CSProjAbstract Result = new DRAROVEL_CSProjMercator_1SP_Spherical(EPSG, WKT);
            return Result;
        }

        /// <inheritdoc/>
        public override DRAROVEL_CSProjAbstract.MetaClass GetMetaClass()
        {
            return MetaClass.Instance; 
        }

        #endregion
        
        /// <summary>
        /// Meta-information and class factory.
        /// </summary>
        new public class MetaClass : DRAROVEL_CSProjMercator.MetaClass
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
                return typeof(DRAROVEL_CSProjMercator_1SP_Spherical);
            }

            /// <inheritdoc/>
            override public Object @new( System.Int32  _epsg, System.String _wkt )
                                            {
                return new DRAROVEL_CSProjMercator_1SP_Spherical( _epsg, _wkt ) ;
            }
        };
    }
}
