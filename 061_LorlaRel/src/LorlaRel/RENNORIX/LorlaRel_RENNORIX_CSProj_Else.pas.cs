namespace LorlaRel.RENNORIX
{

	using System;
	using LorlaRel.RTL;

	/// 
	/// DRAROVEL_CSProjAitof class.
	/// 
	public class DRAROVEL_CSProjAitof : global::LorlaRel.RENNORIX.DRAROVEL_CSProjAbstract
	{
		/// <summary>
		/// Read only when tripelMode is nonzero. It is set only by the Winkel Tripel subclass from
		/// StandardParallel_1.
		/// </summary>
		internal double standardParallel;
		/// <summary>
		/// Used as a flag: nonzero switches Project3D_Ref to the averaged Winkel Tripel formula.
		/// </summary>
		internal double tripelMode;

		/// 
		/// datumChanged internal procedure.
		/// 
		protected internal override void datumChanged (
		)
		{
			base .datumChanged ();
			// Each datumChanged pass clears the tripel flag. The Winkel Tripel subclass sets it
			// again only after its standard parallel check passes, so a failed check leaves plain
			// Aitoff output.
			tripelMode = 0;

		}

		/// 
		/// Create a new DRAROVEL_CSProjAitof with a given EPSG code and/or WKT string.
		/// 
		/// Parameters:
		/// _epsg : EPSG code of coordinate system
		/// _wkt : WKT string of coordinate system
		public DRAROVEL_CSProjAitof(int _epsg, string _wkt) : base (_epsg, _wkt) {
			global::Internal.cc6.VTki();

			FSubtype = DRAROVEL_CSProjType.Pseudoazimuthal;
			// Winkel Tripel adds bit 2 to this set, for its standard parallel.
			FParametersSet = (int )(1|4|8);
			{
				FIsPureCylindrical = false;

				FIsRevertible = false;

				FIsEllipsoid = false;

				FIsSpheroid = true;

				FDescription = "";

				// Runs after the flags above so that the subclass override sees a fully set up
				// object.
				datumChanged();
			}
		}

		/// 
		///  Create a fully initialized, but not identical copy of the
		///  current instance.
		/// 
		/// Return values:
		/// DRAROVEL_CSProjAbstract : Copied LorlaRel projection object
		public override DRAROVEL_CSProjAbstract CreateCopy (
		)
		{
			// The copy is rebuilt from the EPSG code and WKT only. Field values changed after
			// construction are not carried over.
			var previous = this;
			DRAROVEL_CSProjAbstract result = new DRAROVEL_CSProjAitof(
				previous.EPSG, previous.WKT);

			return result;
		}

		/// <SUMMARY>
		///   Transform point from geographical coordinates to projection
		///   system coordinates. Same as Project but operational on reference.
		/// </SUMMARY>
		/// <PARAM name="coords">point to be transformed</PARAM>
		/// <REMARKS>
		///   Only local (projection dependent) transformation is performed.
		///   <note type="note">
		///     Input Point3D class is changed so make sure to provide a copy
		///     if necessary.
		///   </note>
		/// </REMARKS>
		public override void Project3D_Ref(ref DRAROVEL_Point3D _coords) {
			var pjdPrev = this;
			double az2;
			double c;
			double lam = 0;
			double phi = 0;
			pjdPrev.projectPre(_coords, ref lam, ref phi);

			// When FIsValid is false the point is not projected. projectPost receives 1.7e+308 for
			// both axes instead of real coordinates.
			if (!FIsValid) {
				pjdPrev.projectPost(ref _coords, 1.7e+308, 1.7e+308);
				return;
			}

			// Halving the longitude maps the full ±pi range onto ±pi/2. The Cos(phi) * Cos(az2)
			// product then stays in [-1, 1], which ArcCos needs.
			az2 = 0.5 * lam;
			c = RTL.__Global.ArcCos(RTL.__Global.Cos(phi) * RTL.__Global.Cos(az2));
			double xpj, ypj;
			// The guard keeps c = 0, which happens at lam = 0 and phi = 0, from dividing by
			// Sin(0). At that limit c / Sin(c) tends to 1 and both outputs tend to 0, so the zero
			// branch matches the limit.
			if (c != 0) {
				ypj = 1 / RTL.__Global.Sin(c);
				xpj = 2 * c * RTL.__Global.Cos(phi) * RTL.__Global.Sin(az2) *
					ypj;
				ypj = ypj * c * RTL.__Global.Sin(phi);
			} else {
				xpj = 0;
				ypj = 0;
			}

			if (( pjdPrev .tripelMode) != 0) {
				// Winkel Tripel mode averages the Aitoff result with a plate carrée term scaled by
				// standardParallel, which holds the cosine of StandardParallel_1. For
				// example, an Aitoff x of 1.0, lam 0.5 and standardParallel 0.6 give (1.0 + 0.3) *
				// 0.5 = 0.65.
				xpj = ( xpj + lam * pjdPrev .standardParallel) * 0.5;
				ypj = ( ypj + phi) * 0.5;
			}

			pjdPrev.projectPost(ref _coords, xpj, ypj);

		}

		/// 
		///  Gets a current MetaClass
		/// 
		/// Return values:
		/// MetaClass : Instance of the MetaClass
		public override DRAROVEL_CSProjAbstract.MetaClass GetMetaClass(
		)
		{
			return MetaClass.Instance;
		}

		/// 
		/// DRAROVEL_CSProjAitof 'metaclass' for static methods and constructor.
		/// 
		public class MetaClass  : global::LorlaRel.RENNORIX.DRAROVEL_CSProjAbstract.MetaClass
		{
			/// 
			/// Instance of DRAROVEL_CSProjAitof class.
			/// 
			public static readonly global::LorlaRel.RENNORIX.DRAROVEL_CSProjAitof.MetaClass Instance = new global::LorlaRel.RENNORIX.DRAROVEL_CSProjAitof.MetaClass();
			/// 
			/// Constructor.
			/// 
			protected internal MetaClass() {
				global::Internal.cc6.VTki();
			}

			/// 
			///  Gets the Type of an actual class represented by the MetaClass
			/// 
			/// Return values:
			/// System.Type : Internal type of an actual class
			public override Type ActualType (
			)
			{
				return typeof( DRAROVEL_CSProjAitof );
			}

			/// 
			///  Create a new instance of DRAROVEL_CSProjAitof
			/// 
			/// Parameters:
			/// _epsg : EPSG code coordinate system
			/// _wkt : WKT string of coordinate system
			/// Return values:
			/// DRAROVEL_CSProjAitof : New instance
			public override object @new (
				int _epsg,
				string _wkt
			)
			{
				return new global::LorlaRel.RENNORIX.DRAROVEL_CSProjAitof(
					_epsg, _wkt
				);
			}
		}
	}

	/// 
	/// DRAROVEL_CSProjWinkelTripel class.
	/// 
	public class DRAROVEL_CSProjWinkelTripel : global::LorlaRel.RENNORIX.DRAROVEL_CSProjAitof
	{
		/// 
		/// datumChanged internal procedure.
		/// 
		protected internal override void datumChanged (
		)
		{
			base .datumChanged ();
			standardParallel = RTL.__Global.Cos(FParameters. StandardParallel_1);
			// A polar parallel would make the plate carrée term vanish. Such a parameter is flagged
			// with error 101 and stops projection; tripelMode stays 0 from the base call.
			if ((RTL.__Global.Abs(standardParallel) < 1e-10)) {
				FError = 101;
				FIsValid = false;
				return;
			}

			tripelMode = 1;

		}

		/// 
		/// Create a new DRAROVEL_CSProjWinkelTripel with a given EPSG code and/or WKT string.
		/// 
		/// Parameters:
		/// _epsg : EPSG code of coordinate system
		/// _wkt : WKT string of coordinate system
		public DRAROVEL_CSProjWinkelTripel(int _epsg, string _wkt) : base (_epsg, _wkt) {
			global::Internal.cc6.VTki();

			FSubtype = DRAROVEL_CSProjType.Pseudoazimuthal;
			FParametersSet = (int )(1|2|4|8|16);
			{
				FIsPureCylindrical = false;

				FIsRevertible = false;

				FIsEllipsoid = false;

				FIsSpheroid = true;

				FDescription = "";

				// The default parallel of 50.46666666666667 degrees is stored in radians, because
				// datumChanged takes its cosine as the scale factor.
				FParameters. StandardParallel_1  = RTL.__Global.DegToRad(50.46666666666667);
				datumChanged();
			}
		}

		/// 
		///  Create a fully initialized, but not identical copy of the
		///  current instance.
		/// 
		/// Return values:
		/// DRAROVEL_CSProjAbstract : Copied LorlaRel projection object
		public override DRAROVEL_CSProjAbstract CreateCopy (
		)
		{
			var previous = this;
			DRAROVEL_CSProjAbstract result = new DRAROVEL_CSProjWinkelTripel(
				previous.EPSG, previous.WKT);

			return result;
		}

		/// 
		///  Gets a current MetaClass
		/// 
		/// Return values:
		/// MetaClass : Instance of the MetaClass
		public override DRAROVEL_CSProjAbstract.MetaClass GetMetaClass(
		)
		{
			return MetaClass.Instance;
		}

		/// 
		/// DRAROVEL_CSProjWinkelTripel 'metaclass' for static methods and constructor.
		/// 
		public new class MetaClass  : DRAROVEL_CSProjAitof.MetaClass {
			/// 
			/// Instance of DRAROVEL_CSProjWinkelTripel class.
			/// 
			public static readonly global::LorlaRel.RENNORIX.DRAROVEL_CSProjWinkelTripel.MetaClass Instance = new global::LorlaRel.RENNORIX.DRAROVEL_CSProjWinkelTripel.MetaClass();
			/// 
			/// Constructor.
			/// 
			protected internal MetaClass() {
				global::Internal.cc6.VTki();
			}

			/// 
			///  Gets the Type of an actual class represented by the MetaClass
			/// 
			/// Return values:
			/// System.Type : Internal type of an actual class
			public override Type ActualType (
			)
			{
				return typeof( DRAROVEL_CSProjWinkelTripel );
			}

			/// 
			///  Create a new instance of DRAROVEL_CSProjWinkelTripel
			/// 
			/// Parameters:
			/// _epsg : EPSG code coordinate system
			/// _wkt : WKT string of coordinate system
			/// Return values:
			/// DRAROVEL_CSProjWinkelTripel : New instance
			public override object @new (
				int _epsg,
				string _wkt
			)
			{
				return new global::LorlaRel.RENNORIX.DRAROVEL_CSProjWinkelTripel(
					_epsg, _wkt
				);
			}
		}
	}

	/// 
	/// DRAROVEL_CSProjAugust class.
	/// 
	public class DRAROVEL_CSProjAugust : global::LorlaRel.RENNORIX.DRAROVEL_CSProjAbstract
	{
		/// 
		/// datumChanged internal procedure.
		/// 
		protected internal override void datumChanged (
		)
		{
			base .datumChanged ();

		}

		/// 
		/// Create a new DRAROVEL_CSProjAugust with a given EPSG code and/or WKT string.
		/// 
		/// Parameters:
		/// _epsg : EPSG code of coordinate system
		/// _wkt : WKT string of coordinate system
		public DRAROVEL_CSProjAugust(int _epsg, string _wkt) : base (_epsg, _wkt) {
			global::Internal.cc6.VTki();

			FSubtype = DRAROVEL_CSProjType.Miscellaneous;
			FParametersSet = (int )(1|2|4|8);
			{
				FIsPureCylindrical = false;

				FIsRevertible = false;

				FIsEllipsoid = false;

				FIsSpheroid = true;

				FDescription = "";

				datumChanged();
			}
		}

		/// 
		///  Create a fully initialized, but not identical copy of the
		///  current instance.
		/// 
		/// Return values:
		/// DRAROVEL_CSProjAbstract : Copied LorlaRel projection object
		public override DRAROVEL_CSProjAbstract CreateCopy (
		)
		{
			var previous = this;
			DRAROVEL_CSProjAbstract result = new DRAROVEL_CSProjAugust(
				previous.EPSG, previous.WKT);

			return result;
		}

		/// <SUMMARY>
		///   Transform point from geographical coordinates to projection
		///   system coordinates. Same as Project but operational on reference.
		/// </SUMMARY>
		/// <PARAM name="coords">point to be transformed</PARAM>
		/// <REMARKS>
		///   Only local (projection dependent) transformation is performed.
		///   <note type="note">
		///     Input Point3D class is changed so make sure to provide a copy
		///     if necessary.
		///   </note>
		/// </REMARKS>
		public override void Project3D_Ref(ref DRAROVEL_Point3D _coords) {
			var pjdPrev = this;
			double t;
			double sp;
			double cv;
			double m;
			double h;
			double n;
			double x;
			double y;

			double lam = 0;
			double phi = 0;

			pjdPrev.projectPre(_coords, ref lam, ref phi);

			if (!FIsValid) {
				pjdPrev.projectPost(ref _coords, 1.7e+308, 1.7e+308);
				return;
			}

			// With t = tan(phi/2), the value 1 - t*t stays non-negative for |phi| <= pi/2, so the
			// Sqrt gets a valid argument. At the poles t = ±1 and sp = 0.
			t = RTL.__Global.Tan(0.5 * phi);
			sp = RTL.__Global.Sqrt(1 - t * t);
			// Halving lam before the trigonometry keeps cv = 1 + sp * Cos(lam) positive for |lam|
			// < pi. This avoids division by zero except when sp * Cos(lam) = -1.
			lam *= 0.5;
			cv = 1 + sp * RTL.__Global.Cos(lam);
			y = RTL.__Global.Sin(lam) * sp / cv;
			x = t / cv;
			m = y * y;
			n = x * x;
			// The cubic terms are applied after the conformal step. sp is reused to hold the y
			// output, so the order of these two lines matters: h must be computed before sp is
			// overwritten. Both read only x, y, m and n.
			h = 4.0 / 3.0 * y * (3.0 + m - 3.0 * n);
			sp = 4.0 / 3.0 * x * (3.0 + 3.0 * m - n);

			pjdPrev.projectPost(ref _coords, h, sp);
		}

		/// 
		///  Gets a current MetaClass
		/// 
		/// Return values:
		/// MetaClass : Instance of the MetaClass
		public override DRAROVEL_CSProjAbstract.MetaClass GetMetaClass(
		)
		{
			return MetaClass.Instance;
		}

		/// 
		/// DRAROVEL_CSProjAugust 'metaclass' for static methods and constructor.
		/// 
		public class MetaClass  : global::LorlaRel.RENNORIX.DRAROVEL_CSProjAbstract.MetaClass
		{
			/// 
			/// Instance of DRAROVEL_CSProjAugust class.
			/// 
			public static readonly global::LorlaRel.RENNORIX.DRAROVEL_CSProjAugust.MetaClass Instance = new global::LorlaRel.RENNORIX.DRAROVEL_CSProjAugust.MetaClass();
			/// 
			/// Constructor.
			/// 
			protected internal MetaClass() {
				global::Internal.cc6.VTki();
			}

			/// 
			///  Gets the Type of an actual class represented by the MetaClass
			/// 
			/// Return values:
			/// System.Type : Internal type of an actual class
			public override Type ActualType (
			)
			{
				return typeof( DRAROVEL_CSProjAugust );
			}

			/// 
			///  Create a new instance of DRAROVEL_CSProjAugust
			/// 
			/// Parameters:
			/// _epsg : EPSG code coordinate system
			/// _wkt : WKT string of coordinate system
			/// Return values:
			/// DRAROVEL_CSProjAugust : New instance
			public override object @new (
				int _epsg,
				string _wkt
			)
			{
				return new global::LorlaRel.RENNORIX.DRAROVEL_CSProjAugust(
					_epsg, _wkt
				);
			}
		}
	}

	/// 
	/// DRAROVEL_CSProjBonne class.
	/// 
	public class DRAROVEL_CSProjBonne : DRAROVEL_CSProjAbstract
	{
		internal double phi1;
		internal double cphi1;
		internal double am1;
		internal double m1;
		/// <summary>
		/// Holds the array returned by enfn(FEccentricitySq). It is set only when FEccentricitySq is nonzero and is used
		/// by mlfn and invMlfn in the ellipsoid branches.
		/// </summary>
		internal double[] en;
		/// <summary>
		/// Is +1 for the normal Bonne and -1 for south orientation. It multiplies both projected
		/// axes.
		/// </summary>
		internal int orientation;

		/// 
		/// datumChanged internal procedure.
		/// 
		protected internal override void datumChanged (
		)
		{


			var pjdPrev = this;
			double temp = 0;


			base .datumChanged ();

			phi1 = FParameters. StandardParallel_1 ;
			// orientation is reset to 1 on every recalculation. The south-oriented subclass flips
			// it to -1 after this base call.
			orientation = 1;
			// A standard parallel within 1e-10 of zero would make the cone degenerate (cot(0) is
			// unbounded). It is flagged with error 101, and datumChanged returns before the
			// validity extent is set.
			if (RTL.__Global.Abs(phi1) < 1e-10) { //standard parallel cannot be 0
				FError = 101;
				FIsValid = false;
				return;
			}

			// When FEccentricitySq is nonzero, am1 first receives the sine of phi1 and temp the cosine. m1 is
			// computed from them, and only then is am1 overwritten with the cotangent-like radius.
			// Reordering these lines would feed the wrong value into mlfn.
			if ((FEccentricitySq != 0)) {
				en = enfn(FEccentricitySq);
				RTL.__Global.SinCos(phi1, ref am1,
					ref temp);
				m1 = mlfn(phi1, am1, temp,en);
				am1 = temp / (RTL.__Global.Sqrt(1 - FEccentricitySq * am1 *
						am1
					) *
					am1
				);
			} else if ((RTL.__Global.Abs(phi1) + 1e-10 >= 1.5707963267948966
				)) {
				cphi1 = 0;
			} else {
				cphi1 = 1 / RTL.__Global.Tan(phi1);
			}

			pjdPrev.set_Validity(
				FParameters. CentralMeridian ,3.141418120664594
				,0,1.570621793869697
			);

		}

		/// 
		/// Create a new DRAROVEL_CSProjBonne with a given EPSG code and/or WKT string.
		/// 
		/// Parameters:
		/// _epsg : EPSG code of coordinate system
		/// _wkt : WKT string of coordinate system
		public DRAROVEL_CSProjBonne(int _epsg, string _wkt) : base (_epsg, _wkt) {
			global::Internal.cc6.VTki();

			FSubtype = DRAROVEL_CSProjType.Conical;
			FParametersSet = (int )(1|4|8|16);
			{
				FIsPureCylindrical = false;

				FIsRevertible = true;

				FIsEllipsoid = true;

				FIsSpheroid = true;

				FDescription = "";

				FParameters. StandardParallel_1  = RTL.__Global.DegToRad(30d);
				// The parallel must be set before datumChanged, which reads it and rejects zero.
				datumChanged();
			}
		}

		/// 
		///  Create a fully initialized, but not identical copy of the
		///  current instance.
		/// 
		/// Return values:
		/// DRAROVEL_CSProjAbstract : Copied LorlaRel projection object
		public override DRAROVEL_CSProjAbstract CreateCopy (
		)
		{
			var previous = this;
			DRAROVEL_CSProjAbstract result = new DRAROVEL_CSProjBonne(
				previous.EPSG, previous.WKT);

			return result;
		}

		/// <SUMMARY>
		///   Transform point from geographical coordinates to projection
		///   system coordinates. Same as Project but operational on reference.
		/// </SUMMARY>
		/// <PARAM name="coords">point to be transformed</PARAM>
		/// <REMARKS>
		///   Only local (projection dependent) transformation is performed.
		///   <note type="note">
		///     Input Point3D class is changed so make sure to provide a copy
		///     if necessary.
		///   </note>
		/// </REMARKS>
		public override void Project3D_Ref(ref DRAROVEL_Point3D _coords) {
			var pjdPrev = this;

			double rh;
			double sinphi = 0;
			double cosphi = 0;
			double lam = 0;
			double phi = 0;

			pjdPrev.projectPre(_coords, ref lam, ref phi);

			if (!FIsValid) {
				pjdPrev.projectPost(ref _coords, 1.7e+308, 1.7e+308);
				return;
			}

			if ((FEccentricitySq != 0)) {
				RTL.__Global.SinCos(phi, ref sinphi, ref cosphi);
				rh = pjdPrev .am1 + pjdPrev .m1 -
					mlfn(phi, sinphi, cosphi, pjdPrev .en);
				sinphi = cosphi * lam / (rh * RTL.__Global.Sqrt(1 - FEccentricitySq * sinphi *
						sinphi
					)
				);
				// sinphi is reused to hold the angle along the arc, not a sine, from this point
				// on.
				lam = pjdPrev .orientation * rh * RTL.__Global.Sin(sinphi);
				phi = pjdPrev .orientation * (pjdPrev .am1 -
					rh * RTL.__Global.Cos(sinphi));
			} else {
				// rh is the distance from the cone apex. At the apex (|rh| <= 1e-10) the angle
				// term would divide by zero, so the point maps to the origin.
				rh = pjdPrev .cphi1 + pjdPrev .phi1 - phi;
				if (RTL.__Global.Abs(rh) > 1e-10) {
					sinphi = lam * RTL.__Global.Cos(phi) / rh;
					lam = pjdPrev .orientation * rh * RTL.__Global.Sin(sinphi);
					phi = pjdPrev .orientation * (pjdPrev .cphi1 - rh *
						RTL.__Global.Cos(sinphi)
				);
				} else {
					lam = 0;
					phi = 0;
				}
			}


			pjdPrev.projectPost(ref _coords, lam, phi);
		}

		/// <SUMMARY>
		///   Transform point from projected system coordinates to geographival
		///   coordinates. Same as Unproject but operational on reference.
		/// </SUMMARY>
		/// <PARAM name="coords">point to be transformed</PARAM>
		/// <REMARKS>
		///   Only local (projection dependent) transformation is performed.
		///   <note type="note">
		///     Input Point3D class is changed so make sure to provide a copy
		///     if necessary.
		///   </note>
		/// </REMARKS>
		public override void Unproject3D_Ref(ref DRAROVEL_Point3D _coords) {
			var pjdPrev = this;

			double h;
			double c;
			double ph;
			double lam = 0;
			double phi = 0;

			// For south orientation the input is mirrored about (FX0, FY0) before unprojectPre.
			// This undoes the sign flip applied to both axes in Project3D_Ref, so the formulas
			// below stay the same for both orientations.
			if ((pjdPrev .orientation < 0)) {
				_coords.X = -_coords.X + 2 * pjdPrev .FX0;
				_coords.Y = -_coords.Y + 2 * pjdPrev .FY0;
			}

			pjdPrev.unprojectPre(_coords, ref lam, ref phi);

			if ((FEccentricitySq != 0)) {
				phi = pjdPrev .am1 - phi;
				h = RTL.__Global.Hypot(lam, phi);
				ph = invMlfn(
					pjdPrev .am1 + pjdPrev .m1 - h,
					FEccentricitySq,
					pjdPrev .en
				);
				// A result above 3.4e+38 from invMlfn is treated as a failure signal. The point is
				// returned as 1.7e+308 on both axes.
				if (ph > 3.4e+38) {
					pjdPrev.unprojectPost(ref _coords, 1.7e+308, 1.7e+308);
					return;
				}

				c = RTL.__Global.Abs(ph);
				// Latitudes with |ph| < pi/2 get a normal longitude. A latitude exactly at the
				// pole, within 1e-10, gets longitude 0 because Cos(ph) would be zero. Anything
				// beyond the pole is error 100.
				if ((c < 1.5707963267948966
					)) {
					c = RTL.__Global.Sin(ph);
					lam = h * RTL.__Global.ArcTan2(lam, phi) * RTL.__Global.Sqrt(1 - FEccentricitySq *
							c * c
						) /
						RTL.__Global.Cos(ph);
				} else {
					if ((RTL.__Global.Abs(c - 1.5707963267948966
						) <= 1e-10
					)) {
						lam = 0;
					} else {
						FError = 100;
						pjdPrev.unprojectPost(ref _coords, 1.7e+308, 1.7e+308);
						return;
					}
				}
			} else {
				phi = pjdPrev .cphi1 - phi;
				h = RTL.__Global.Hypot(lam, phi);
				ph = pjdPrev .cphi1 + pjdPrev .phi1 - h;
				// On the sphere, a latitude beyond ±pi/2 means the planar point lies outside the
				// projection, so error 100 is set and the out-of-range marker is returned.
				if ((RTL.__Global.Abs(ph
					) > 1.5707963267948966
				)) {
					FError = 100;
					pjdPrev.unprojectPost(ref _coords, 1.7e+308, 1.7e+308);
					return;
				}

				if ((RTL.__Global.Abs(RTL.__Global.Abs(
				ph
			) - 1.5707963267948966
					) <= 1e-10
				)) {
					lam = 0;
				} else {
					lam = h * RTL.__Global.ArcTan2(lam, phi) / RTL.__Global.Cos(ph);
				}
			}

			pjdPrev.unprojectPost(ref _coords, lam, ph);
		}

		/// 
		///  Gets a current MetaClass
		/// 
		/// Return values:
		/// MetaClass : Instance of the MetaClass
		public override DRAROVEL_CSProjAbstract.MetaClass GetMetaClass(
		)
		{
			return MetaClass.Instance;
		}

		/// 
		/// DRAROVEL_CSProjBonne 'metaclass' for static methods and constructor.
		/// 
		public class MetaClass  : global::LorlaRel.RENNORIX.DRAROVEL_CSProjAbstract.MetaClass
		{
			/// 
			/// Instance of DRAROVEL_CSProjBonne class.
			/// 
			public static readonly global::LorlaRel.RENNORIX.DRAROVEL_CSProjBonne.MetaClass Instance = new global::LorlaRel.RENNORIX.DRAROVEL_CSProjBonne.MetaClass();
			/// 
			/// Constructor.
			/// 
			protected internal MetaClass() {
				global::Internal.cc6.VTki();
			}

			/// 
			///  Gets the Type of an actual class represented by the MetaClass
			/// 
			/// Return values:
			/// System.Type : Internal type of an actual class
			public override Type ActualType (
			)
			{
				return typeof( DRAROVEL_CSProjBonne );
			}

			/// 
			///  Create a new instance of DRAROVEL_CSProjBonne
			/// 
			/// Parameters:
			/// _epsg : EPSG code coordinate system
			/// _wkt : WKT string of coordinate system
			/// Return values:
			/// DRAROVEL_CSProjBonne : New instance
			public override object @new (
				int _epsg,
				string _wkt
			)
			{
				return new global::LorlaRel.RENNORIX.DRAROVEL_CSProjBonne(
					_epsg, _wkt
				);
			}
		}
	}

	/// 
	/// DRAROVEL_CSProjBonneSouthOriented class.
	/// 
	public class DRAROVEL_CSProjBonneSouthOriented : global::LorlaRel.RENNORIX.DRAROVEL_CSProjBonne
	{
		/// 
		/// datumChanged internal procedure.
		/// 
		protected internal override void datumChanged (
		)
		{
			base .datumChanged ();
			// Runs after the base datumChanged, so the base reset of orientation to 1 is always
			// overridden. If the base exits early with error 101, the flip still happens.
			orientation = -1;

		}

		/// 
		///  Create a fully initialized, but not identical copy of the
		///  current instance.
		/// 
		/// Return values:
		/// DRAROVEL_CSProjAbstract : Copied LorlaRel projection object
		public override DRAROVEL_CSProjAbstract CreateCopy (
		)
		{
			var previous = this;
			DRAROVEL_CSProjAbstract result = new DRAROVEL_CSProjBonneSouthOriented(
				previous.EPSG, previous.WKT);

			return result;
		}

		/// 
		///  Gets a current MetaClass
		/// 
		/// Return values:
		/// MetaClass : Instance of the MetaClass
		public override DRAROVEL_CSProjAbstract.MetaClass GetMetaClass(
		)
		{
			return MetaClass.Instance;
		}

		/// 
		/// Create a new DRAROVEL_CSProjBonneSouthOriented with a given EPSG code and/or WKT string.
		/// 
		/// Parameters:
		/// _epsg : EPSG code of coordinate system
		/// _wkt : WKT string of coordinate system
		public DRAROVEL_CSProjBonneSouthOriented(int _epsg, string _wkt) : base (_epsg, _wkt) {
			global::Internal.cc6.VTki();

		}

		/// 
		/// DRAROVEL_CSProjBonneSouthOriented 'metaclass' for static methods and constructor.
		/// 
		public new class MetaClass  : DRAROVEL_CSProjBonne.MetaClass {
			/// 
			/// Instance of DRAROVEL_CSProjBonneSouthOriented class.
			/// 
			public static readonly global::LorlaRel.RENNORIX.DRAROVEL_CSProjBonneSouthOriented.MetaClass Instance = new global::LorlaRel.RENNORIX.DRAROVEL_CSProjBonneSouthOriented.MetaClass();
			/// 
			/// Constructor.
			/// 
			protected internal MetaClass() {
				global::Internal.cc6.VTki();
			}

			/// 
			///  Gets the Type of an actual class represented by the MetaClass
			/// 
			/// Return values:
			/// System.Type : Internal type of an actual class
			public override Type ActualType (
			)
			{
				return typeof( DRAROVEL_CSProjBonneSouthOriented );
			}

			/// 
			///  Create a new instance of DRAROVEL_CSProjBonneSouthOriented
			/// 
			/// Parameters:
			/// _epsg : EPSG code coordinate system
			/// _wkt : WKT string of coordinate system
			/// Return values:
			/// DRAROVEL_CSProjBonneSouthOriented : New instance
			public override object @new (
				int _epsg,
				string _wkt
			)
			{
				return new global::LorlaRel.RENNORIX.DRAROVEL_CSProjBonneSouthOriented(
					_epsg, _wkt
				);
			}
		}
	}

	/// 
	/// DRAROVEL_CSProjWerner class.
	/// 
	public class DRAROVEL_CSProjWerner : global::LorlaRel.RENNORIX.DRAROVEL_CSProjBonne
	{
		/// 
		/// datumChanged internal procedure.
		/// 
		protected internal override void datumChanged (
		)
		{
			var pjdPrev = this;

			base .datumChanged ();

			// This repeats the base class extent call with the same arguments. If the base
			// returned early on a zero parallel, the extent is set here anyway.
			pjdPrev.set_Validity(
				FParameters. CentralMeridian,
				3.141418120664594,
				0,1.570621793869697
			);
		}

		/// 
		/// Create a new DRAROVEL_CSProjWerner with a given EPSG code and/or WKT string.
		/// 
		/// Parameters:
		/// _epsg : EPSG code of coordinate system
		/// _wkt : WKT string of coordinate system
		public DRAROVEL_CSProjWerner(int _epsg, string _wkt) : base (_epsg, _wkt) {
			global::Internal.cc6.VTki();

			FSubtype = DRAROVEL_CSProjType.Conical;
			FParametersSet = (int )(1|4|8);
			{
				FIsPureCylindrical = false;

				FIsRevertible = true;

				FIsEllipsoid = true;

				FIsSpheroid = true;

				FDescription = "";

				// A standard parallel of pi/2 puts the spherical branch into the cphi1 = 0 case,
				// so the cone apex sits at the pole.
				FParameters. StandardParallel_1  = 1.5707963267948966;
				datumChanged();
			}
		}

		/// 
		///  Create a fully initialized, but not identical copy of the
		///  current instance.
		/// 
		/// Return values:
		/// DRAROVEL_CSProjAbstract : Copied LorlaRel projection object
		public override DRAROVEL_CSProjAbstract CreateCopy (
		)
		{
			var previous = this;
			DRAROVEL_CSProjAbstract result = new DRAROVEL_CSProjWerner(
				previous.EPSG, previous.WKT);

			return result;
		}

		/// 
		///  Gets a current MetaClass
		/// 
		/// Return values:
		/// MetaClass : Instance of the MetaClass
		public override DRAROVEL_CSProjAbstract.MetaClass GetMetaClass(
		)
		{
			return MetaClass.Instance;
		}

		/// 
		/// DRAROVEL_CSProjWerner 'metaclass' for static methods and constructor.
		/// 
		public new class MetaClass  : DRAROVEL_CSProjBonne.MetaClass {
			/// 
			/// Instance of DRAROVEL_CSProjWerner class.
			/// 
			public static readonly global::LorlaRel.RENNORIX.DRAROVEL_CSProjWerner.MetaClass Instance = new global::LorlaRel.RENNORIX.DRAROVEL_CSProjWerner.MetaClass();
			/// 
			/// Constructor.
			/// 
			protected internal MetaClass() {
				global::Internal.cc6.VTki();
			}

			/// 
			///  Gets the Type of an actual class represented by the MetaClass
			/// 
			/// Return values:
			/// System.Type : Internal type of an actual class
			public override Type ActualType (
			)
			{
				return typeof( DRAROVEL_CSProjWerner );
			}

			/// 
			///  Create a new instance of DRAROVEL_CSProjWerner
			/// 
			/// Parameters:
			/// _epsg : EPSG code coordinate system
			/// _wkt : WKT string of coordinate system
			/// Return values:
			/// DRAROVEL_CSProjWerner : New instance
			public override object @new (
				int _epsg,
				string _wkt
			)
			{
				return new global::LorlaRel.RENNORIX.DRAROVEL_CSProjWerner(
					_epsg, _wkt
				);
			}
		}
	}

	/// 
	/// DRAROVEL_CSProjCassini class.
	/// 
	public class DRAROVEL_CSProjCassini : DRAROVEL_CSProjAbstract
	{
		internal double m0;
		internal double[] en;

		/// 
		/// datumChanged internal procedure.
		/// 
		protected internal override void datumChanged (
		)
		{
			var pjdPrev = this;

			base .datumChanged ();

			if ((FEccentricitySq != 0)) {
				en = enfn(FEccentricitySq);
				// m0 is the meridian distance at the latitude held in FLat0. It is precomputed only
				// for a nonzero FEccentricitySq; on the sphere it is never read.
				m0 = mlfn(FLat0, RTL.__Global.Sin(FLat0
				), RTL.__Global.Cos(FLat0), en);
			}

			pjdPrev.set_Validity(
				FParameters. CentralMeridian ,1.3960888686702642
				,0,
				1.570621793869697
			);
		}

		/// 
		/// Create a new DRAROVEL_CSProjCassini with a given EPSG code and/or WKT string.
		/// 
		/// Parameters:
		/// _epsg : EPSG code of coordinate system
		/// _wkt : WKT string of coordinate system
		public DRAROVEL_CSProjCassini(int _epsg, string _wkt) : base (_epsg, _wkt) {
			global::Internal.cc6.VTki();

			FSubtype = DRAROVEL_CSProjType.CylindricalTransverse;
			FParametersSet = (int )(1|2|4|8);
			{
				FIsPureCylindrical = false;

				FIsRevertible = true;

				FIsEllipsoid = true;

				FIsSpheroid = true;

				FDescription = "";

				datumChanged();
			}
		}

		/// 
		///  Create a fully initialized, but not identical copy of the
		///  current instance.
		/// 
		/// Return values:
		/// DRAROVEL_CSProjAbstract : Copied LorlaRel projection object
		public override DRAROVEL_CSProjAbstract CreateCopy (
		)
		{
			var previous = this;
			DRAROVEL_CSProjAbstract result = new DRAROVEL_CSProjCassini(
				previous.EPSG, previous.WKT);

			return result;
		}

		/// <SUMMARY>
		///   Transform point from geographical coordinates to projection
		///   system coordinates. Same as Project but operational on reference.
		/// </SUMMARY>
		/// <PARAM name="coords">point to be transformed</PARAM>
		/// <REMARKS>
		///   Only local (projection dependent) transformation is performed.
		///   <note type="note">
		///     Input Point3D class is changed so make sure to provide a copy
		///     if necessary.
		///   </note>
		/// </REMARKS>
		public override void Project3D_Ref(ref DRAROVEL_Point3D _coords) {
			var pjdPrev = this;

			double m;
			double x;
			double n;
			double t = 0, d = 0;
			double ca = 0, ba;
			double lam = 0;
			double phi = 0;
			pjdPrev.projectPre(_coords, ref lam, ref phi);

			if (!FIsValid) {
				pjdPrev.projectPost(ref _coords, 1.7e+308, 1.7e+308);
				return;
			}

			if ((FEccentricitySq != 0)) {
				RTL.__Global.SinCos(phi, ref t, ref d);
				ca = mlfn(phi, t, d, en);
				t = 1 / RTL.__Global.Sqrt(1 - FEccentricitySq * t * t
				);
				ba = RTL.__Global.Tan(phi);
				n = ba * ba;
				m = lam * d;
				// d becomes e²cos²phi / (1 - e²), the second-eccentricity term. At this point d
				// still holds cos(phi) from SinCos.
				d = d * FEccentricitySq * d / (1 - FEccentricitySq
				);
				x = m * m;
				// Series terms use 1/24 and, in the next step, 1/6 and 1/120. ca keeps the
				// meridian arc minus m0 plus the latitude correction. ba takes the easting series.
				// t is 1 / sqrt(1 - FEccentricitySq * sin²phi).
				ca -= pjdPrev .m0 - t * ba * x * (
					0.5 + (5 - n + 6 * d) * x * 0.041666666666666664
				);
				ba = t * m * (1.0 - x * n * (
					0.16666666666666666 - (8 - n + 8 * d) * x *
					0.008333333333333333
				)
				);

			} else {
				// On the sphere, m is assigned lam inside the call so that the next line can reuse
				// it in Cos(m).
				ba = RTL.__Global.ArcSin(RTL.__Global.Cos(phi) * RTL.__Global.Sin(m =
					lam
				)
				);
				// Subtracting FLat0 makes the northing relative to the value held in FLat0. The
				// matching Unproject adds it back before inverting.
				ca = RTL.__Global.ArcTan2(RTL.__Global.Tan(phi), RTL.__Global.Cos(m)) -
					pjdPrev.FLat0;
			}

			pjdPrev.projectPost(ref _coords, ba, ca);
		}

		/// <SUMMARY>
		///   Transform point from projected system coordinates to geographival
		///   coordinates. Same as Unproject but operational on reference.
		/// </SUMMARY>
		/// <PARAM name="coords">point to be transformed</PARAM>
		/// <REMARKS>
		///   Only local (projection dependent) transformation is performed.
		///   <note type="note">
		///     Input Point3D class is changed so make sure to provide a copy
		///     if necessary.
		///   </note>
		/// </REMARKS>
		public override void Unproject3D_Ref(ref DRAROVEL_Point3D _coords) {
			var pjdPrev = this;

			double b, h, th;
			double dd, sn;
			double x, r;
			double lam = 0;
			double phi = 0;
			pjdPrev.unprojectPre(_coords, ref lam, ref phi);

			if ((FEccentricitySq != 0)) {
				r = invMlfn(
					pjdPrev .m0 + phi,
					FEccentricitySq,
					pjdPrev .en
				);
				// Same convention as in Bonne: a invMlfn result above 3.4e+38 means the inverse
				// failed, and the point is returned as 1.7e+308.
				if (r > 3.4e+38 ) {
					pjdPrev.unprojectPost(ref _coords, 1.7e+308, 1.7e+308);
					return;
				}

				th = RTL.__Global.Tan(r);
				dd = th * th;
				sn = RTL.__Global.Sin(r);
				// h first holds 1/(1 - e² sin²r). sn then becomes its square root, and h is
				// rescaled by (1 - e²) * sn. The order of these reassignments is load-bearing.
				h = 1 / (1 - FEccentricitySq * sn * sn
				);
				sn = RTL.__Global.Sqrt(h);
				h = h * (1 - FEccentricitySq
				) * sn;
				b = lam / sn;
				x = b * b;
				// The footpoint-latitude series uses 1/24 in the phi correction, and 1/3 and 1/15
				// in the longitude term. At r = ±pi/2 the division by Cos(r) and Tan(r) overflows.
				phi = r - sn * th / h * x * (
					0.5 - (1 + 3 * dd) * x * 0.041666666666666664
				)
				;
				lam = b * (1 + dd * x * (
					-0.3333333333333333 + (1 + 3 * dd) * x *
					0.06666666666666667
				)
				) /
					RTL.__Global.Cos(r);
			} else {
				b = phi + pjdPrev .FLat0;
				phi = RTL.__Global.ArcSin(RTL.__Global.Sin(b) *
						RTL.__Global.Cos(lam)
					);
				lam = RTL.__Global.ArcTan2(RTL.__Global.Tan(lam), RTL.__Global.Cos(
						b
					)
				);
			}

			pjdPrev.unprojectPost(ref _coords, lam, phi);
		}

		/// 
		///  Gets a current MetaClass
		/// 
		/// Return values:
		/// MetaClass : Instance of the MetaClass
		public override DRAROVEL_CSProjAbstract.MetaClass GetMetaClass(
		)
		{
			return MetaClass.Instance;
		}

		/// 
		/// DRAROVEL_CSProjCassini 'metaclass' for static methods and constructor.
		/// 
		public class MetaClass  : global::LorlaRel.RENNORIX.DRAROVEL_CSProjAbstract.MetaClass
		{
			/// 
			/// Instance of DRAROVEL_CSProjCassini class.
			/// 
			public static readonly global::LorlaRel.RENNORIX.DRAROVEL_CSProjCassini.MetaClass Instance = new global::LorlaRel.RENNORIX.DRAROVEL_CSProjCassini.MetaClass();
			/// 
			/// Constructor.
			/// 
			protected internal MetaClass() {
				global::Internal.cc6.VTki();
			}

			/// 
			///  Gets the Type of an actual class represented by the MetaClass
			/// 
			/// Return values:
			/// System.Type : Internal type of an actual class
			public override Type ActualType (
			)
			{
				return typeof( DRAROVEL_CSProjCassini );
			}

			/// 
			///  Create a new instance of DRAROVEL_CSProjCassini
			/// 
			/// Parameters:
			/// _epsg : EPSG code coordinate system
			/// _wkt : WKT string of coordinate system
			/// Return values:
			/// DRAROVEL_CSProjCassini : New instance
			public override object @new (
				int _epsg,
				string _wkt
			)
			{
				return new global::LorlaRel.RENNORIX.DRAROVEL_CSProjCassini(
					_epsg, _wkt
				);
			}
		}
	}

	/// 
	/// DRAROVEL_CSProjCentralCylindrical class.
	/// 
	public class DRAROVEL_CSProjCentralCylindrical : DRAROVEL_CSProjAbstract
	{
		/// 
		/// datumChanged internal procedure.
		/// 
		protected internal override void datumChanged (
		)
		{
			var pjdPrev = this;

			base .datumChanged ();
			pjdPrev.set_Validity(
				FParameters. CentralMeridian,
				3.141418120664594,
				0,
				1.3960888686702642
			);
		}

		/// 
		/// Create a new DRAROVEL_CSProjCentralCylindrical with a given EPSG code and/or WKT string.
		/// 
		/// Parameters:
		/// _epsg : EPSG code of coordinate system
		/// _wkt : WKT string of coordinate system
		public DRAROVEL_CSProjCentralCylindrical(int _epsg, string _wkt) : base (_epsg, _wkt) {
			global::Internal.cc6.VTki();

			FSubtype = DRAROVEL_CSProjType.Cylindrical;
			FParametersSet = (int )(1|4|8);
			{
				FIsPureCylindrical = true;

				FIsRevertible = true;

				FIsEllipsoid = false;

				FIsSpheroid = true;

				FDescription = "";

				datumChanged();
			}
		}

		/// 
		///  Create a fully initialized, but not identical copy of the
		///  current instance.
		/// 
		/// Return values:
		/// DRAROVEL_CSProjAbstract : Copied LorlaRel projection object
		public override DRAROVEL_CSProjAbstract CreateCopy (
		)
		{
			var previous = this;
			DRAROVEL_CSProjAbstract result = new DRAROVEL_CSProjCentralCylindrical(
				previous.EPSG, previous.WKT);

			return result;
		}

		/// <SUMMARY>
		///   Transform point from geographical coordinates to projection
		///   system coordinates. Same as Project but operational on reference.
		/// </SUMMARY>
		/// <PARAM name="coords">point to be transformed</PARAM>
		/// <REMARKS>
		///   Only local (projection dependent) transformation is performed.
		///   <note type="note">
		///     Input Point3D class is changed so make sure to provide a copy
		///     if necessary.
		///   </note>
		/// </REMARKS>
		public override void Project3D_Ref(ref DRAROVEL_Point3D _coords) {
			var pjdPrev = this;

			double lam = 0;
			double phi = 0;
			pjdPrev.projectPre(_coords, ref lam, ref phi);

			if (!FIsValid) {
				pjdPrev.projectPost(ref _coords, 1.7e+308, 1.7e+308);
				return;
			}

			// Points within 10 degrees (0.17453292519943295 rad) of either pole are rejected with
			// error 100. Tan(phi) grows without bound there; at 80 degrees y is already about
			// 5.67.
			if ((RTL.__Global.Abs(RTL.__Global.Abs(phi) - 1.5707963267948966
				) < 0.17453292519943295
			)) {
				FError = 100;
				pjdPrev.projectPost(ref _coords, 1.7e+308, 1.7e+308);
				return;
			}

			double xpj = lam; double ypj = RTL.__Global.Tan(phi);

			pjdPrev.projectPost(ref _coords, xpj, ypj);
		}

		/// <SUMMARY>
		///   Transform point from projected system coordinates to geographival
		///   coordinates. Same as Unproject but operational on reference.
		/// </SUMMARY>
		/// <PARAM name="coords">point to be transformed</PARAM>
		/// <REMARKS>
		///   Only local (projection dependent) transformation is performed.
		///   <note type="note">
		///     Input Point3D class is changed so make sure to provide a copy
		///     if necessary.
		///   </note>
		/// </REMARKS>
		public override void Unproject3D_Ref(ref DRAROVEL_Point3D _coords) {
			var pjdPrev = this;

			double phi, lam;
			double x_coord = 0;
			double y_coord = 0;
			pjdPrev.unprojectPre(_coords, ref x_coord, ref y_coord);
			// ArcTan always returns a latitude inside ±pi/2, so any northing inverts. The 10
			// degree polar cutoff used in Project3D_Ref is not applied here.
			phi = RTL.__Global.ArcTan(y_coord);
			lam = x_coord;
			pjdPrev.unprojectPost(ref _coords, lam, phi);
		}

		/// 
		///  Gets a current MetaClass
		/// 
		/// Return values:
		/// MetaClass : Instance of the MetaClass
		public override DRAROVEL_CSProjAbstract.MetaClass GetMetaClass(
		)
		{
			return MetaClass.Instance;
		}

		/// 
		/// DRAROVEL_CSProjCentralCylindrical 'metaclass' for static methods and constructor.
		/// 
		public class MetaClass  : global::LorlaRel.RENNORIX.DRAROVEL_CSProjAbstract.MetaClass
		{
			/// 
			/// Instance of DRAROVEL_CSProjCentralCylindrical class.
			/// 
			public static readonly global::LorlaRel.RENNORIX.DRAROVEL_CSProjCentralCylindrical.MetaClass Instance = new global::LorlaRel.RENNORIX.DRAROVEL_CSProjCentralCylindrical.MetaClass();
			/// 
			/// Constructor.
			/// 
			protected internal MetaClass() {
				global::Internal.cc6.VTki();
			}

			/// 
			///  Gets the Type of an actual class represented by the MetaClass
			/// 
			/// Return values:
			/// System.Type : Internal type of an actual class
			public override Type ActualType (
			)
			{
				return typeof( DRAROVEL_CSProjCentralCylindrical );
			}

			/// 
			///  Create a new instance of DRAROVEL_CSProjCentralCylindrical
			/// 
			/// Parameters:
			/// _epsg : EPSG code coordinate system
			/// _wkt : WKT string of coordinate system
			/// Return values:
			/// DRAROVEL_CSProjCentralCylindrical : New instance
			public override object @new (
				int _epsg,
				string _wkt
			)
			{
				return new global::LorlaRel.RENNORIX.DRAROVEL_CSProjCentralCylindrical(
					_epsg, _wkt
				);
			}
		}
	}
}
