/*
 * Sets up the one-standard-parallel Lambert conformal conic projection by reusing the two-parallel
 * base with both parallels equal to the latitude of origin. The constructor fills the capability
 * flags, defaults the latitude of origin to 45 degrees and calls datumChanged. datumChanged takes
 * the scale factor into FK0, copies the parallels, runs the base setup and then sets a validity
 * area chosen by the origin's hemisphere. CreateCopy and the nested MetaClass factory build new
 * instances from an EPSG code and WKT alone.
 */
namespace LorlaRel.RENNORIX
{
    using System;
    using LorlaRel.RTL;
    using LorlaRel.RENNORIX;
    /// <summary>
    /// LambertConformalConic with 1 SP (EPSG CM=8801) type projection.
    /// </summary>
    public class DRAROVEL_CSProjLambertConformalConic_1SP : DRAROVEL_CSProjLambertConformalConic
    {

        #region private
        #endregion
      
        #region protected
        override protected internal void datumChanged()
        {
            FK0 = FParameters.ScaleFactor;

            double phi0          = FParameters.LatitudeOfOrigin ;
            // Both standard parallels are overwritten with the latitude of origin before
            // base.datumChanged runs, so the base conic setup sees one tangent parallel; any
            // values stored in them earlier are lost.
            FParameters.StandardParallel_1 = phi0;
            FParameters.StandardParallel_2 = phi0;
            
            base.datumChanged();

            // A latitude of origin of exactly 0 counts as northern. The two branches differ only
            // in the last two limits, which swap and change sign between hemispheres.
            if (phi0 >= 0)   // Northern Hemisphere
                set_Validity(FParameters.CentralMeridian ,
                             3.141418120664594,
                             phi0,
                             1.570621793869697,
                             -1.4833553312699803,
                             1.570621793869697 );
            else              // Southern Hemisphere
                set_Validity(FParameters.CentralMeridian ,
                             3.141418120664594,
                             phi0,
                             1.570621793869697,
                             -1.570621793869697,
                             1.4833553312699803 );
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
        public DRAROVEL_CSProjLambertConformalConic_1SP(Int32 _epsg, String _wkt)
            : base(_epsg, _wkt)
        {
            FSubtype             = DRAROVEL_CSProjType.Conical;
            FParametersSet       = 0x000000000000010F ;
            FIsPureCylindrical   = false; 
            FIsRevertible        = true;
            FIsEllipsoid         = true;
            FIsSpheroid          = true;
            FDescription         = "";

            // Default origin latitude of 45 degrees, stored in radians; datumChanged then copies
            // it into both standard parallels.
            FParameters.LatitudeOfOrigin = LorlaRel.RTL.__Global.DegToRad(45.0);

            // Running datumChanged here sets FK0, the parallels and the validity area as soon as
            // the object exists.
            datumChanged();
        }

        /// <inheritdoc/>
        public override DRAROVEL_CSProjAbstract CreateCopy()
        {
            // The copy goes through the constructor with only the EPSG code and WKT; parameters
            // changed on this instance are not passed explicitly.
            DRAROVEL_CSProjAbstract Result = new DRAROVEL_CSProjLambertConformalConic_1SP(EPSG, WKT);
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
        new public class MetaClass : DRAROVEL_CSProjLambertConformalConic.MetaClass
        {
            /// <summary>
            /// Instance of this class.
            /// </summary>
            public static readonly MetaClass Instance ;
            /// <summary>
            /// The static constructor creates the single shared Instance that GetMetaClass returns.
            /// </summary>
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
                return typeof(DRAROVEL_CSProjLambertConformalConic_1SP);
            }

            /// <inheritdoc/>
            override public Object @new( System.Int32  _epsg, System.String _wkt )
                                            {
                // Factory entry point; it returns the projection typed as Object, so callers cast
                // the result.
                return new DRAROVEL_CSProjLambertConformalConic_1SP( _epsg, _wkt ) ;
            }
        };
    }
}
