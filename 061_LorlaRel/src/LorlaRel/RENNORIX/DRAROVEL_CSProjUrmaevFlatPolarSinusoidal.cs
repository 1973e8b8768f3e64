/*
 * Provides forward and inverse formulas for a pseudocylindrical projection controlled by one
 * parameter n. n is read from FParameters.ScaleFactor and must lie between 0 and 1. datumChanged
 * caches n and the derived factor 1.139753528477 / n in fields that Project3D_Ref and
 * Unproject3D_Ref read, so it has to run after any change to ScaleFactor. The constructor sets n
 * to 0.7 before its own call to datumChanged. A subclass can reuse both formulas by supplying
 * another n in its datumChanged override.
 */
namespace LorlaRel.RENNORIX {

    /// <summary>
    ///   Urmaev Flat-Polar Sinusoidal.
    /// </summary>
    public class DRAROVEL_CSProjUrmaevFlatPolarSinusoidal
        : DRAROVEL_CSProjAbstract
    {
        /// <summary>
        /// Holds 1.139753528477 / nParam. With the default n = 0.7 it is about 1.6282.
        /// </summary>
        internal double yFactor ;
        internal double nParam;
        /// <inheritdoc/>
        protected internal override void datumChanged(
          )
        {
            nParam = FParameters.ScaleFactor;

            // An n outside [0, 1] records error 101 and returns early. That skips
            // base.datumChanged and set_Validity and leaves yFactor at its previous value.
            if (nParam < 0.0 || nParam > 1.0) {
                FError = 101;
                FIsValid = false;
                return;
            }

            yFactor = 1.139753528477 / nParam;

            base.datumChanged();

            // The limits end at 179.99° of longitude and 89.99° of latitude, expressed in radians.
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
        public DRAROVEL_CSProjUrmaevFlatPolarSinusoidal(
          int _epsg,
          string _wkt
        )
          : base(_epsg, _wkt)
        {
            FSubtype = DRAROVEL_CSProjType.Pseudocylindrical;
            // Marks the scale factor as a user-facing parameter alongside the false origin.
            FParametersSet = DRAROVEL_CSProjParametersSet.ScalePositiveRev |
                             DRAROVEL_CSProjParametersSet.FalseoriginPositive;
            FIsPureCylindrical = false;
            FIsRevertible = true;
            FIsEllipsoid = false;
            FIsSpheroid = true;
            FDescription = "";

            // The default n = 0.7 must be in place before the datumChanged call below reads it.
            FParameters.ScaleFactor=0.7;
            // required by Urmaev Flat-Polar Sinusoidal
            FEccentricitySq = 0.0;
            datumChanged();
        }

        /// <inheritdoc/>
        public override DRAROVEL_CSProjAbstract CreateCopy(
          )
        {
            // The copy is built from EPSG and WKT only, so a ScaleFactor changed after
            // construction does not carry over.
            DRAROVEL_CSProjAbstract prj = new DRAROVEL_CSProjUrmaevFlatPolarSinusoidal(EPSG, WKT);

            return prj;
        }

        /// <inheritdoc/>
        public override void Project3D_Ref(
            ref DRAROVEL_Point3D _coords
            )
        {
            double lambda = 0, phi = 0;

            projectPre(_coords, ref lambda, ref phi);
            if (!FIsValid) {
                projectPost(ref _coords, 1.7e+308, 1.7e+308);
                return;
            }

            // The latitude is first replaced by asin(n sin φ), and both coordinates then use this
            // angle. At a pole with n = 0.7 it is about 0.7754, so y ≈ 1.2625 and x ≈ 0.6266 λ,
            // and the pole becomes a line rather than a point.
            phi = safeArcSin(nParam * System.Math.Sin(phi));
            double x = 0.8773826753 * lambda * System.Math.Cos(phi);
            double y = yFactor * phi;
            projectPost(ref _coords, x, y);
        }

        /// <inheritdoc/>
        public override void Unproject3D_Ref(
            ref DRAROVEL_Point3D _coords
            )
        {
            double lon, lat, lambda = 0, phi = 0;

            unprojectPre(_coords, ref lambda, ref phi);

            // Undoes the forward steps in reverse order. Y divided by yFactor gives the auxiliary
            // angle, whose sine divided by n gives the sine of the latitude. X is divided by the
            // same cosine factor the forward direction used.
            phi /= yFactor;
            lat = safeArcSin(System.Math.Sin(phi) / nParam);
            lon = lambda / (0.8773826753 * System.Math.Cos(phi));
            unprojectPost(ref _coords, lon, lat);
        }

        #region .NET
        /// <inheritdoc/>
        public override DRAROVEL_CSProjAbstract.MetaClass GetMetaClass(
          )
        {
            // Returns the shared static Instance, whose @new builds this projection from EPSG and
            // WKT.
            return DRAROVEL_CSProjUrmaevFlatPolarSinusoidal.MetaClass.Instance;
        }

        /// <summary>
        ///   Metaclass for DRAROVEL_CSProjUrmaevFlatPolarSinusoidal.
        /// </summary>
        public class MetaClass : DRAROVEL_CSProjAbstract.MetaClass
        {
            /// <summary>
            ///   Default instance.
            /// </summary>
            public readonly static DRAROVEL_CSProjUrmaevFlatPolarSinusoidal.MetaClass Instance = new DRAROVEL_CSProjUrmaevFlatPolarSinusoidal.MetaClass();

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
                return typeof(DRAROVEL_CSProjUrmaevFlatPolarSinusoidal);
            }

            /// <inheritdoc/>
            public override object @new(int _epsg, string _wkt)
            {
                return new DRAROVEL_CSProjUrmaevFlatPolarSinusoidal(_epsg, _wkt);
            }
        }
        #endregion
    }
}
