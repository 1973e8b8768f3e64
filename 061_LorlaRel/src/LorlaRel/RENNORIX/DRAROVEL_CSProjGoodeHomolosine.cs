/*
 * Projects and unprojects coordinates by handing them to two helper projections. A sinusoidal
 * helper handles points whose absolute input Y is at most 0.7109307819790236, and a Mollweide
 * helper handles all others, with its Y result moved 0.0528 toward the equator. This object owns
 * both helpers: the constructor creates them, datumChanged copies this object's Datum into them,
 * and doDestroy frees them before the base teardown runs. The constructor must create the helpers
 * before it calls datumChanged, because datumChanged dereferences both fields.
 */
namespace LorlaRel.RENNORIX {

    /// <summary>
    ///   Goode Homolosine.
    /// </summary>
    public class DRAROVEL_CSProjGoodeHomolosine
        : DRAROVEL_CSProjAbstract
    {
        /// <summary>
        /// Used in both directions for the band nearest the equator. It is created with EPSG 0 and
        /// an empty WKT, and datumChanged keeps its Datum equal to this object's Datum.
        /// </summary>
        internal DRAROVEL_CSProjSinusoidal sinusoidal;
        /// <summary>
        /// Used in both directions outside that band. It is created and kept in step with the Datum
        /// the same way as the sinusoidal helper.
        /// </summary>
        internal DRAROVEL_CSProjMollweide mollweide;
        /// <inheritdoc/>
        protected internal override void datumChanged(
            )
        {
            base.datumChanged();
            // All three projections must work on the same datum, so every helper field needs a
            // line like this one.
            sinusoidal.Datum = Datum;
            mollweide.Datum = Datum;
            // The second and fourth arguments are π shrunk by 1/18000 and π/2 shrunk by 1/9000.
            // These are 179.99° and 89.99° in radians, so the limits stop just short of 180° and
            // 90°.
            set_Validity(FParameters.CentralMeridian,
                         +System.Math.PI * (1.0 - 1.0 / 18000.0),
                         0, (System.Math.PI / 2.0) * (1.0 - 1.0 / 9000.0));
        }

        /// <inheritdoc/>
        protected internal override void doDestroy(
            )
        {
            global::System.Object
            _obj = (DRAROVEL_CSProjSinusoidal)sinusoidal;
            // FreeObject takes an object reference, so each helper passes through an object-typed
            // temporary and is then written back from it. Both helpers are freed before
            // base.doDestroy runs.
            global::LorlaRel.RTL.__Global.FreeObject(ref _obj);
            sinusoidal = (DRAROVEL_CSProjSinusoidal)_obj;
            _obj = (DRAROVEL_CSProjMollweide)mollweide;
            global::LorlaRel.RTL.__Global.FreeObject(ref _obj);
            mollweide = (DRAROVEL_CSProjMollweide)_obj;
            base.doDestroy();
        }

        /// <summary>
        ///  Constructor.
        /// </summary>
        /// <param name="_epsg">
        ///   EPSG number</param>
        /// <param name="_wkt">
        ///   OGC WKT string </param>
        public DRAROVEL_CSProjGoodeHomolosine(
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
            FDescription = "(Fusion of Mollweide and Sinusoidal)";

            // Both helpers must exist before the datumChanged call below, which copies the Datum
            // into them.
            sinusoidal = new DRAROVEL_CSProjSinusoidal(0, "");
            mollweide = new DRAROVEL_CSProjMollweide(0, "");

            datumChanged();
        }

        /// <inheritdoc/>
        public override DRAROVEL_CSProjAbstract CreateCopy(
            )
        {
            // The copy is built only from EPSG and WKT, so it gets new helpers and takes nothing
            // else from this instance.
            DRAROVEL_CSProjAbstract prj = new DRAROVEL_CSProjGoodeHomolosine(EPSG, WKT);

            return prj;
        }

        /// <inheritdoc/>
        public override void Project3D_Ref(
            ref DRAROVEL_Point3D _coords
            )
        {
            double dY = 0.0528;

            double lambda = 0, phi = 0;
            // Here projectPre supplies the validity check and phi, which picks the direction of
            // the shift below. The band test reads _coords.Y, and each helper does its own pre-
            // and post-processing.
            projectPre(_coords, ref lambda, ref phi);
            if (!FIsValid) {
                // When the setup is invalid, both outputs are set to 1.7e+308 and nothing is
                // projected.
                projectPost(ref _coords, 1.7e+308, 1.7e+308);
                return;
            }

            if (global::System.Math.Abs(_coords.Y) <= 0.7109307819790236) {
                sinusoidal.Project3D_Ref(ref _coords);
            } else {
                mollweide.Project3D_Ref(ref _coords);
                // For example, a northern point whose Mollweide Y is 1.0 ends at 0.9472, and a
                // southern point at -1.0 ends at -0.9472.
                if (phi > 0) {
                    _coords.Y = _coords.Y - dY;
                } else {
                    _coords.Y = _coords.Y + dY;
                }
            }
        }

        /// <inheritdoc/>
        public override void Unproject3D_Ref(
            ref DRAROVEL_Point3D _coords
            )
        {
            double dY = 0.0528;

            // The same threshold is tested here against the projected Y, so the band is chosen
            // from the output coordinate, not from a latitude.
            if (global::System.Math.Abs(_coords.Y) <= 0.7109307819790236) {
                sinusoidal.Unproject3D_Ref(ref _coords);
            } else {
                // Adds back the 0.0528 that Project3D_Ref removed, before Mollweide unprojection
                // runs. A Y of 0 never reaches this test, because it falls in the sinusoidal band.
                if (_coords.Y >= 0) {
                    _coords.Y = _coords.Y + dY;
                } else {
                    _coords.Y = _coords.Y - dY;
                }
                mollweide.Unproject3D_Ref(ref _coords);
            }
        }

        #region .NET
        /// <inheritdoc/>
        public override DRAROVEL_CSProjAbstract.MetaClass GetMetaClass(
          )
        {
            // Returns the single static Instance, so every object of this class shares one
            // metaclass.
            return DRAROVEL_CSProjGoodeHomolosine.MetaClass.Instance;
        }

        /// <summary>
        ///   Metaclass for DRAROVEL_CSProjGoodeHomolosine.
        /// </summary>
        public class MetaClass : DRAROVEL_CSProjAbstract.MetaClass
        {
            /// <summary>
            ///   Default instance.
            /// </summary>
            public readonly static DRAROVEL_CSProjGoodeHomolosine.MetaClass Instance = new DRAROVEL_CSProjGoodeHomolosine.MetaClass();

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
                return typeof(DRAROVEL_CSProjGoodeHomolosine);
            }

            /// <inheritdoc/>
            public override object @new(int _epsg, string _wkt)
            {
                // This factory takes the same EPSG and WKT arguments as the public constructor.
                return new DRAROVEL_CSProjGoodeHomolosine(_epsg, _wkt);
            }
        }
        #endregion
    }
}
