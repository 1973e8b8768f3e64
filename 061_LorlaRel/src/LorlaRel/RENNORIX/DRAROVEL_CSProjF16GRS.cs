/*
 * Produces grid references in the same form as the MGRS projection it inherits, changing only the
 * text output: the precision is clamped to 0..5 and, at zero, two '0' characters are appended to
 * the base result. Parsing, the helper projections and the lock all come from the base class. The
 * nested MetaClass is a singleton factory that builds this type from an EPSG code and WKT name.
 */
namespace LorlaRel.RENNORIX
{
    using System;
    using LorlaRel.RTL;

    /// <summary>
    /// F16-GRS to providing grid references throughout the world.
    /// </summary>
    public class DRAROVEL_CSProjF16GRS : DRAROVEL_CSProjMGRS
    {
        #region MetaClass

        /// <summary>
        /// Class being used when DRAROVEL_CSProjF16GRS.CreateInstance is called.
        /// </summary>
        public new class MetaClass : DRAROVEL_CSProjMGRS.MetaClass
        {
            #region MetaClass

            /// <summary>
            /// A singleton instance.
            /// </summary>
            public new static readonly MetaClass Instance;

            static MetaClass()
            {
                // Created once by the static constructor; the new modifier hides the MGRS
                // singleton, so each class keeps its own.
                Instance = new MetaClass();
            }
        #endregion MetaClass

            #region HiddenMethods

            /// <summary>
            ///  Create a MetaClass. 
            /// </summary>
            protected internal MetaClass()
                : base()
            {
            // intentionally left empty
            }
        #endregion HiddenMethods

        public override Type ActualType() {
            // Overrides the inherited MGRS answer, so lookups through this MetaClass report the
            // derived type.
            return typeof( DRAROVEL_CSProjF16GRS );
        } // ActualType

            public override Object @new( Int32 _epsg, String _wkt )
            {
                // Builds this subclass rather than MGRS, so objects made through the factory get
                // the F16-GRS text output.
                return new DRAROVEL_CSProjF16GRS( _epsg, _wkt );
            } // new

        } // MetaClass
        #endregion MetaClass

        /// <inheritdoc/>
        protected internal override void datumChanged()
        {
            // Adds nothing here; the base chain still runs, and in MGRS that clears
            // v_DefaultParameters.
            base.datumChanged();
        }

        /// <summary>
        /// Create an instance.
        /// </summary>
        /// <param name="_epsg">EPSG code</param>
        /// <param name="_wkt">WKT name</param>
        public DRAROVEL_CSProjF16GRS( Int32 _epsg, String _wkt )
            : base( _epsg, _wkt )
        {
            // These repeat the values the MGRS constructor has already set.
            FSubtype                                            = DRAROVEL_CSProjType.Grid;
            FParametersSet                                      = 0;
            FIsPureCylindrical                                  = false;
            FIsRevertible                                       = true;
            FIsEllipsoid                                        = true;
            FIsSpheroid                                         = true;
            FIsGrid                                             = true;
            FDescription                                        = "";

            // The base constructor has already called this virtual method once, through this
            // override.
            datumChanged();
        } // DRAROVEL_CSProjF16GRS

        /// <inheritdoc /> 
        public override DRAROVEL_CSProjAbstract CreateCopy()
        {
            // Only the EPSG code and the WKT name carry over to the copy.
            var rtn                                             = (DRAROVEL_CSProjAbstract)new DRAROVEL_CSProjF16GRS( this.EPSG,
                                                                          this.WKT );
            return rtn;
        } // CreateCopy

        /// <inheritdoc /> 
        public override String ProjectedTxt( DRAROVEL_Point _coords )
        {
            String rtn = ProjectedTxt( _coords, 5 );
            return rtn;
        } // ProjectedTxt

        /// <inheritdoc /> 
        public override String ProjectedTxt( DRAROVEL_Point _coords,
                                             Int32 _prec )
        {
            // Same 0..5 clamp as the base, applied here so the zero test below sees the clamped
            // value: -2 becomes 0 and gets the suffix.
            int prec                                            = _prec;
            if ( prec < 0 )
                prec                                            = 0;
            if ( prec > 5 )
                prec                                            = 5;

            String rtn;
            rtn                                                 = base.ProjectedTxt( _coords, prec );
            // With zero digits the base returns only the zone, band and square letters, e.g.
            // '33UWR', which becomes '33UWR00'.
            if ( prec == 0 )
                rtn                                             += "00";
            return rtn;
        } // ProjectedTxt

        /// <inheritdoc /> 
        public override DRAROVEL_CSProjAbstract.MetaClass GetMetaClass( )
        {
            // Returns this class's singleton rather than the MGRS one.
            return MetaClass.Instance;
        } // GetMetaClass
    } // DRAROVEL_CSProjF16GRS
} // namespace LorlaRel.RENNORIX
