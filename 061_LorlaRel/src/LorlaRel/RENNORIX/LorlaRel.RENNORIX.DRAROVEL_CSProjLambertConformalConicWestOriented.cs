namespace LorlaRel.RENNORIX
{
    using System;
    using LorlaRel.RTL;
    using LorlaRel.RENNORIX;

    /// <summary>
    /// Lambert Conformal Conic WestOriented
    /// </summary>
    public class DRAROVEL_CSProjLambertConformalConicWestOriented : DRAROVEL_CSProjLambertConformalConic_1SP
    {
        #region private
        #endregion


        #region protected
        /// <summary>
        /// Reuses the one-parallel setup and only mirrors the easting axis.
        /// </summary>
        override protected internal void datumChanged()
        {
            base.datumChanged();

            // Must follow base.datumChanged so the base cannot overwrite it; -1 makes eastings
            // grow westward.
            xSign = -1.0;
        }

        #endregion

        #region public


        /// <inheritdoc/>
        public override DRAROVEL_CSProjAbstract CreateCopy()
        {
            DRAROVEL_CSProjAbstract Result = new DRAROVEL_CSProjLambertConformalConicWestOriented(EPSG, WKT);
            return Result;
        }

        /// <summary>
        /// Returns this class's own factory so copies and lookups resolve to the west-oriented
        /// type, not the parent.
        /// </summary>
        public override DRAROVEL_CSProjAbstract.MetaClass GetMetaClass()
        {
            return MetaClass.Instance;
        }


        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="_epsg">
        /// EPSG code of the new system
        /// </param>
        /// <param name="_wkt">
        /// WKT of the new system
        /// </param>
        public DRAROVEL_CSProjLambertConformalConicWestOriented(Int32 _epsg, String _wkt)
            : base(_epsg, _wkt)
        {
        }


        #endregion

        /// <summary>
        /// Meta-information and class factory.
        /// </summary>
        new public class MetaClass : DRAROVEL_CSProjLambertConformalConic_1SP.MetaClass
        {
            /// <summary>
            /// Instance of this class.
            /// </summary>
            public static readonly MetaClass Instance;
            static MetaClass()
            {
                Instance = new MetaClass();
            }
            /// <summary>
            /// Constructor.
            /// </summary>
            protected internal MetaClass() : base() { }

            /// <inheritdoc/>
            override public System.Type ActualType()
            {
                return typeof(DRAROVEL_CSProjLambertConformalConicWestOriented);
            }

            /// <inheritdoc/>
            override public Object @new(System.Int32 _epsg, System.String _wkt)
            {
                return new DRAROVEL_CSProjLambertConformalConicWestOriented(_epsg, _wkt);
            }
        };
    }
}
