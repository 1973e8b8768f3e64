/*
 * Reuses the flat-polar sinusoidal formulas of its base class with n fixed at √3/2. Only the
 * parameter setup differs: projection and unprojection are inherited unchanged, and each
 * datumChanged forces the fixed n before the base derives its cached factors.
 */
namespace LorlaRel.RENNORIX {

    /// <summary>
    ///   Wagner I.
    /// </summary>
    public class DRAROVEL_CSProjWagner_I
        : DRAROVEL_CSProjUrmaevFlatPolarSinusoidal
    {
        /// <inheritdoc/>
        protected internal override void datumChanged(
            )
        {
            // ScaleFactor is overwritten on every datumChanged, so a value set from outside does
            // not survive. √3/2 ≈ 0.8660 leads the base to compute yFactor ≈ 1.3161.
            FParameters.ScaleFactor=1.0 * System.Math.Sqrt(3.0) / 2.0;

            // Must come after the assignment, because the base reads ScaleFactor to derive nParam
            // and yFactor.
            base.datumChanged();

            // These are the same limits the base already set: 179.99° of longitude and 89.99° of
            // latitude.
            set_Validity(FParameters.CentralMeridian,
                         +System.Math.PI * (1.0 - 1.0 / 18000.0),
                         0, (System.Math.PI / 2.0) * (1.0 - 1.0 / 9000.0));
        }

        /// <summary>
        ///  Constructor.
        /// </summary>
        /// <param name="_epsg">
        ///   EPSG number</param>
        /// <param name="_wkt">
        ///   OGC WKT string </param>
        public DRAROVEL_CSProjWagner_I(
            int _epsg,
            string _wkt
            )
            : base(_epsg, _wkt)
        {
            FSubtype = DRAROVEL_CSProjType.Pseudocylindrical;
            FParametersSet = DRAROVEL_CSProjParametersSet.FalseoriginPositive ;
            FIsPureCylindrical = false;
            FIsRevertible = true;
            FIsEllipsoid = false;
            FIsSpheroid = true;
            FDescription = "";

            FEccentricitySq = 0.0;
            // datumChanged is virtual, so the base constructor's own call already ran this
            // override. This second call applies it again after the settings above.
            datumChanged();
        }

        /// <inheritdoc/>
        public override DRAROVEL_CSProjAbstract CreateCopy(
            )
        {
            // Builds the copy from EPSG and WKT, and its constructor again fixes n at √3/2.
            DRAROVEL_CSProjAbstract prj = new DRAROVEL_CSProjWagner_I(EPSG, WKT);

            return prj;
        }

        #region .NET
        /// <inheritdoc/>
        public override DRAROVEL_CSProjAbstract.MetaClass GetMetaClass(
          )
        {
            return DRAROVEL_CSProjWagner_I.MetaClass.Instance;
        }

        /// <summary>
        ///   Metaclass for DRAROVEL_CSProjWagner_I.
        /// </summary>
        new public class MetaClass : DRAROVEL_CSProjUrmaevFlatPolarSinusoidal.MetaClass
        {
            /// <summary>
            ///   Default instance.
            /// </summary>
            public readonly static DRAROVEL_CSProjWagner_I.MetaClass Instance = new DRAROVEL_CSProjWagner_I.MetaClass();

            /// <summary>
            ///   Constructor.
            /// </summary>
            protected internal MetaClass(
            )
            {
            }

            /// <inheritdoc/>
            public override System.Type ActualType(
              )
            {
                return typeof(DRAROVEL_CSProjWagner_I);
            }

            /// <inheritdoc/>
            public override object @new(int _epsg, string _wkt)
            {
                return new DRAROVEL_CSProjWagner_I(_epsg, _wkt);
            }
        }
        #endregion
    }
}
