using System;
using System.Diagnostics.CodeAnalysis;

using LorlaRel.RTL;

namespace LorlaRel.RENNORIX
{
    /// <summary>
    ///   Equal Area Cylindrical projection.
    /// </summary>
    /// <seealso cref="DRAROVEL_CSProjAbstract"/>
    public class DRAROVEL_CSProjEqualAreaCylindrical : DRAROVEL_CSProjAbstract
    {

		#region Private

		internal double    qp;
        internal double[]  authalicCoeffs ;

        #endregion

        /// <summary>
        /// Recomputes the scale values from the current datum and StandardParallel_1. Rerun it
        /// after any parameter change, because both forward and inverse read these fields.
        /// </summary>
        protected internal override void datumChanged()
        {
            base.datumChanged();
            var phi0 = FParameters.StandardParallel_1;
            FK0 = (LorlaRel.RTL.__Global.Cos(phi0));
            // A negative cosine means the standard parallel lies beyond ±90°. Error 101 is set and
            // the remaining setup is skipped, leaving the fields as they were.
            if(FK0 < 0.0)
            {
                FError = 101;
                return;
            }
            phi0 = FParameters.StandardParallel_1;
            // These fields are filled only when FEccentricitySq is nonzero, so the inverse reads qp and
            // authalicCoeffs only on that same branch.
            if (FEccentricitySq != 0.0)
            {
                phi0 = LorlaRel.RTL.__Global.Sin(phi0);
                FK0 /= LorlaRel.RTL.__Global.Sqrt(1.0 - FEccentricitySq * phi0 * phi0);
                FEccentricity = LorlaRel.RTL.__Global.Sqrt(FEccentricitySq);
                authalicCoeffs = avp(FEccentricitySq);
                qp = qsfnz(1.0, FEccentricity, FOneEs);
            };
            // The validity area is the central meridian ±3.14142 rad in longitude and ±1.57062 rad
            // in latitude, slightly inside ±π and ±π/2.
            this.set_Validity(FParameters.CentralMeridian, 3.141418120664594, 0, 1.570621793869697);
        }
        /// <summary>
		///   Constructor for given projection definition.
		/// </summary>
		/// <param name="_epsg">
		///   EPSG code of the coordinate system.
		///   If not known then must be set to CS_CUSTOM_PROJECTED (32767)
		/// </param>
		/// <param name="_wkt">
		///   Well-known text of the coordinate system.
		///   If EPSG value is other than CS_CUSTOM_PROJECTED then WKT is used for name purposes;
		/// </param>
		public DRAROVEL_CSProjEqualAreaCylindrical(int _epsg, string _wkt)
			: base(_epsg, _wkt)
		{
			FSubtype = DRAROVEL_CSProjType.Cylindrical;
			FParametersSet = 29;
			FIsPureCylindrical = true;
			FIsRevertible = true;
			FIsEllipsoid = true;
			FIsSpheroid = true;

			FDescription = "";

			// The base constructor can already have run this override through virtual dispatch.
			// The call here runs it again after the flags above are set.
			datumChanged();

		}

		/// <summary>
		///   Clone the projection.
		/// </summary>
		/// <returns>
		///   Copy of the projection.
		/// </returns>
		public override DRAROVEL_CSProjAbstract CreateCopy()
		{
            return new DRAROVEL_CSProjEqualAreaCylindrical(EPSG, WKT);
		}

		/// <summary>
		///    Forward 3D projection [projection <--- geographic].
		/// </summary>
		/// <param name="_coords">
		///    Source (in geographical coordinates) and destination (projected coordinates).
		/// </param>
		public override void Project3D_Ref(ref DRAROVEL_Point3D _coords)
		{
			double x = 0, y = 0;

			this.projectPre(_coords, ref x, ref y);
			// Points rejected by projectPre are returned as 1.7e+308 in both axes. This is the
			// same value the inverse uses for failures.
			if (!FIsValid)
				{this.projectPost(ref _coords, 1.7e+308, 1.7e+308); return;}

			double xeas, yeas;
			if (FEccentricitySq != 0.0)
			{
				xeas = FK0 * x;
				yeas = 0.5 * qsfnz(LorlaRel.RTL.__Global.Sin(y), FEccentricity, FOneEs) / FK0;
			}
			else
			{
				xeas = FK0 * x;
				// On the sphere, y = sin(lat) / FK0. For example, lat 90° with FK0 = 1 gives y =
				// 1, so |y·FK0| never exceeds 1 for valid input.
				yeas = LorlaRel.RTL.__Global.Sin(y) / FK0;
			}
			this.projectPost(ref _coords, xeas, yeas);

		}

		/// <summary>
		///   Inverse 3D projection [geographic <--- projection].
		/// </summary>
		/// <param name="_coords">
		///   Source (in projected coordinates) and destination (geographical coordinates).
		/// </param>
		public override void Unproject3D_Ref(ref DRAROVEL_Point3D _coords)
		{
			double lam, phi, tmp;
			double x = 0, y = 0;
			this.unprojectPre(_coords, ref x, ref y);
			// Undoes the division by FK0 made in the forward step, so the value checked below is
			// in the range ±1.
			y *= FK0;
			phi = LorlaRel.RTL.__Global.Abs(y);
			// A 1e-7 tolerance lets rounding just past the pole through. Anything larger sets
			// error 100 and returns the 1.7e+308 pair.
			if (phi - 1.0e-7 <= 1.0)
			{
				if (FEccentricitySq != 0.0)
				{
					tmp = 2d*y/qp;
					// The scaled value must stay within arcsine range. Out-of-range input sets
					// error 100 rather than producing NaN.
					if (LorlaRel.RTL.__Global.Abs(tmp) > 1.0) {
						FError = 100;
						this.unprojectPost(ref _coords, 1.7e+308, 1.7e+308); return;
					}
					phi = authlat(LorlaRel.RTL.__Global.ArcSin(tmp), authalicCoeffs);
					lam = x / FK0;
				}
				else
				{
					// Values within the tolerance but at or past ±1 are clamped to ±π/2 instead of
					// going to ArcSin.
					if (phi >= 1.0)
					{
						if (y < 0.0)
							phi = -1.5707963267948966;
						else
							phi = 1.5707963267948966;
					}
					else
						phi = LorlaRel.RTL.__Global.ArcSin(y);
					lam = x / FK0;
				}
			}
			else
			{
				FError = 100;
				this.unprojectPost(ref _coords, 1.7e+308, 1.7e+308); return;
			}
			this.unprojectPost(ref _coords, lam, phi);
		}


        /// <summary>
        ///   Get the MetaClass of the class instance.
        /// </summary>
        /// <returns>
        ///   Type of metaclass.
        /// </returns>
        public override DRAROVEL_CSProjAbstract.MetaClass GetMetaClass()
        {
            return MetaClass.Instance;
        }
        /// <summary>
        /// To create the class MetaClass
        /// </summary>
        public new class MetaClass : DRAROVEL_CSProjAbstract.MetaClass
        {

            /// <summary>
            /// Instance of MetaClass
            /// </summary>
            public static readonly DRAROVEL_CSProjEqualAreaCylindrical.MetaClass Instance = new DRAROVEL_CSProjEqualAreaCylindrical.MetaClass();

            /// <summary>
            /// Constructor
            /// </summary>
            protected internal MetaClass() { }

            /// <summary>
            /// Actual type of metaclass instance
            /// </summary>
            public override System.Type ActualType() { return typeof(DRAROVEL_CSProjEqualAreaCylindrical); }

            /// <summary>
            /// New descendant instance depending on metaclass
            /// </summary>
            public override object @new(int _epsg, string _wkt) { return new DRAROVEL_CSProjEqualAreaCylindrical(_epsg, _wkt); }

        }
    }
}
