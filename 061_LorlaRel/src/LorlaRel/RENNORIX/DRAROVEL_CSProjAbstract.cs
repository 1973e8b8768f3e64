/*
 * Holds the shared state and the numeric helpers of cartographic projections: a parameter block
 * gated by a bitmask of supported parameters, ellipsoid constants derived from the datum, a WGS
 * validity extent, and series and iterative routines for meridian arc, authalic and conformal
 * latitudes. Parameter setters write into FParameters only when the parameter is in
 * FParametersSet, and they raise FParametersChanged. projectPre and unprojectPre check that flag
 * and rerun datumChanged, which copies the ellipsoid constants and the origin offsets into the F*
 * working fields. Project and Unproject hand points to the virtual Project3D_Ref and
 * Unproject3D_Ref, which do nothing at this level; the pre and post helpers give subclasses the
 * steps around their own formulas. Failures are reported as FError 100 with the 1.7e+308
 * coordinate pair.
 */
using System;

using LorlaRel.RTL;

namespace LorlaRel.RENNORIX
{
	/// <summary>
	///   Base abstract class for all cartographic projections.
	/// </summary>
	public abstract class DRAROVEL_CSProjAbstract : DRAROVEL_CSAbstract
	{
        #region fields

        /// <summary>
        ///    Currently set set of projection parameters.
        /// </summary>
        protected internal DRAROVEL_CSProjParametersInternal FParameters;

        /// <summary>
        ///   Reports projection error.
        /// </summary>
        protected internal int FError;

        /// <summary>
        ///   Projection type.
        /// </summary>
        protected internal DRAROVEL_CSProjType FSubtype;

        /// <summary>
        ///   Supported parameters.
        /// </summary>
        protected internal int FParametersSet;

        /// <summary>
        ///   True for pure cylindrical projections.
        /// </summary>
        protected internal bool FIsPureCylindrical;

        /// <summary>
        ///   True when the forward and invert projection exist.
        /// </summary>
        protected internal bool FIsRevertible;

        /// <summary>
        ///   True if projection uses the ellipsoid form.
        /// </summary>
        protected internal bool FIsEllipsoid;

        /// <summary>
        ///   True if projection uses the spheroid form.
        /// </summary>
        protected internal bool FIsSpheroid;

        /// <summary>
        ///    True when it is a grid shift.
        /// </summary>
        protected internal bool FIsGrid;

        /// <summary>
        ///   True when RENNORIX has returned the metric coordinates (e.g. meters).
        /// </summary>
        protected internal bool FIsXYZ;

        /// <summary>
        ///   Description of projection and its parameters.
        /// </summary>
        protected internal string FDescription;

        /// <summary>
        ///   Application Datum.
        /// </summary>
        protected internal DRAROVEL_CSDatum FDatum;

        /// <summary>
        ///   Application Ellipsoid.
        /// </summary>
        protected internal DRAROVEL_CSEllipsoid FEllipsoid;

        /// <summary>
        ///    Extent of validity in WGS84; units[decimal degrees]
        /// </summary>
        protected internal DRAROVEL_Extent FValidityExtentWGS;

        /// <summary>
        ///   WGS84 central point of projection.
        /// </summary>
        protected internal DRAROVEL_Point FValidityOriginWGS;
        #endregion

        #region priv

		/// <summary>
		/// Raised by every parameter setter and by fset_Parameters, and cleared by datumChanged;
		/// projectPre and unprojectPre test it so that edited parameters reach FLon0, FX0 and the
		/// other working fields before the next point is converted.
		/// </summary>
		internal bool FParametersChanged;

		/// <summary>
		///   True while the projection runs on its default parameters.
		/// </summary>
		internal bool v_DefaultParameters;

		/// <summary>
		/// Set only by set_Validity; projectPre clamps input to FValidityExtentWGS only while this
		/// is true and the global CSProjUseValidity switch is on.
		/// </summary>
		internal bool FValiditySet;

		/// <summary>
		///   False when datumChanged found the parameters unusable (FError 101); the projection
		///   then answers every point with the 1.7e+308 pair. datumChanged sets it again.
		/// </summary>
		internal bool FIsValid;

		/// <summary>
		/// Becomes true at the end of datumChanged; the constructor does not set it.
		/// </summary>
		internal bool FInitialized;

		/// <summary>
		/// When true, projectPre and unprojectPost leave longitude as it is instead of wrapping it
		/// into -PI..PI with adjustLongitude.
		/// </summary>
		internal bool FNoLongitudeAdjust;

		/// <summary>
		/// When true, projectPre turns the input latitude into atan(tan(phi)/(1-e^2)) and
		/// unprojectPost applies the reverse atan((1-e^2) tan(phi)), except at the poles.
		/// </summary>
		internal bool FUseGeocentric;

		/// <summary>
		/// Semi-major axis copied from the ellipsoid in datumChanged; projectPost multiplies
		/// unit-sphere results by it.
		/// </summary>
		internal double FSemiMajor;

		/// <summary>
		/// Square root of FEccentricitySq, recomputed in datumChanged.
		/// </summary>
		internal double FEccentricity;

		/// <summary>
		/// Taken from Ellipsoid.EcntrMajor in datumChanged and used as e^2 by the helpers.
		/// </summary>
		internal double FEccentricitySq;

		/// <summary>
		/// 1/FSemiMajor, so unprojectPre can scale metric input back to unit size with a multiply
		/// instead of a divide.
		/// </summary>
		internal double FRecipSemiMajor;

		/// <summary>
		/// 1 - e^2, written by datumChanged only when e^2 exceeds 1e-7; unprojectPost uses it for
		/// the geocentric latitude step.
		/// </summary>
		internal double FOneEs;

		/// <summary>
		/// 1/(1 - e^2), written under the same condition as FOneEs; projectPre uses it for the
		/// geocentric latitude step.
		/// </summary>
		internal double FRecipOneEs;

		/// <summary>
		/// Central meridian copied from FParameters by datumChanged; projectPre subtracts it and
		/// unprojectPost adds it back.
		/// </summary>
		internal double FLon0;

		/// <summary>
		/// Latitude of origin copied from FParameters by datumChanged.
		/// </summary>
		internal double FLat0;

		/// <summary>
		/// False easting copied by datumChanged; added in projectPost and subtracted in
		/// unprojectPre.
		/// </summary>
		internal double FX0;

		/// <summary>
		/// False northing, handled the same way as FX0 for y.
		/// </summary>
		internal double FY0;

		/// <summary>
		/// Set to 1.0 in the constructor; datumChanged does not touch it.
		/// </summary>
		internal double FK0;

		/// <summary>
		/// Extra object owned by the projection; doDestroy frees it.
		/// </summary>
		internal object FAuxObject;

		/// <summary>
		/// Declared abstract, so every concrete subclass must provide its own copy; the result is
		/// typed as this base class.
		/// </summary>
		public abstract DRAROVEL_CSProjAbstract CreateCopy();

		protected internal override string fget_Description()
		{
			string result;
			// Trims the stored FDescription on each read, so leading and trailing whitespace never
			// reaches callers of Description.
			result = LorlaRel.RTL.__Global.Trim(FDescription);
			return result;
		}

		protected internal bool fget_IsStandard()
		{
			DRAROVEL_CSProjAbstract me;
			me = this;
			// A projection counts as standard only if it is revertible and is neither a grid shift
			// nor metric XYZ output; for example, the constructor defaults (revertible true, grid
			// false, XYZ false) give true.
			bool result = me.IsRevertible && !me.IsGrid && !me.IsXYZ;
			return result;
		}

		protected internal void fset_Datum(DRAROVEL_CSDatum _value)
		{
			// The datum is stored before datumChanged runs, because datumChanged reads
			// FDatum.Ellipsoid; this means a null datum fails there and not here.
			FDatum   = _value;
			// Recomputes the ellipsoid constants and the origin offsets at once and clears
			// FParametersChanged, so no lazy refresh is left pending.
			datumChanged();
		}

		protected internal double fget_CentralMeridian()
		{
			double result;
			// Every getter below follows this pattern: a parameter the projection does not list in
			// FParametersSet reads as NaN (0 for Zone, "" for the custom names) rather than the
			// stored value.
			if (!__Global.InCSProjParameterSet(DRAROVEL_CSProjParameter.CentralMeridian, FParametersSet))
			{
				result = double.NaN;
			}
			else
			{
				result = FParameters.CentralMeridian;
			}
			return result;
		}

		protected internal void fset_CentralMeridian(double _value)
		{
			// Every setter below ignores values for unsupported parameters without raising an
			// error, so writing CentralMeridian to a projection that lacks it leaves FParameters
			// and FParametersChanged unchanged.
			if (!__Global.InCSProjParameterSet(DRAROVEL_CSProjParameter.CentralMeridian, FParametersSet))
			{
				return;
			}
			FParameters.CentralMeridian = _value;
			// The working field FLon0 is not updated here; the flag makes the next projectPre or
			// unprojectPre call datumChanged, which copies the new value.
			FParametersChanged = true;
		}

		protected internal double fget_LatitudeOfOrigin()
		{
			double result;
			if (!__Global.InCSProjParameterSet(DRAROVEL_CSProjParameter.LatitudeOfOrigin, FParametersSet))
			{
				result = double.NaN;
			}
			else
			{
				result = FParameters.LatitudeOfOrigin;
			}
			return result;
		}

		protected internal void fset_LatitudeOfOrigin(double _value)
		{
			if (!__Global.InCSProjParameterSet(DRAROVEL_CSProjParameter.LatitudeOfOrigin, FParametersSet))
			{
				return;
			}
			FParameters.LatitudeOfOrigin = _value;
			FParametersChanged = true;
		}

		protected internal double fget_FalseEasting()
		{
			double result;
			if (!__Global.InCSProjParameterSet(DRAROVEL_CSProjParameter.FalseEasting, FParametersSet))
			{
				result = double.NaN;
			}
			else
			{
				result = FParameters.FalseEasting;
			}
			return result;
		}

		protected internal void fset_FalseEasting(double _value)
		{
			if (!__Global.InCSProjParameterSet(DRAROVEL_CSProjParameter.FalseEasting, FParametersSet))
			{
				return;
			}
			FParameters.FalseEasting = _value;
			FParametersChanged = true;
		}

		protected internal double fget_FalseNorthing()
		{
			double result;
			if (!__Global.InCSProjParameterSet(DRAROVEL_CSProjParameter.FalseNorthing, FParametersSet))
			{
				result = double.NaN;
			}
			else
			{
				result = FParameters.FalseNorthing;
			}
			return result;
		}

		protected internal void fset_FalseNorthing(double _value)
		{
			if (!__Global.InCSProjParameterSet(DRAROVEL_CSProjParameter.FalseNorthing, FParametersSet))
			{
				return;
			}
			FParameters.FalseNorthing = _value;
			FParametersChanged = true;
		}

		protected internal double fget_StandardParallel_1()
		{
			double result;
			if (!__Global.InCSProjParameterSet(DRAROVEL_CSProjParameter.StandardParallel_1, FParametersSet))
			{
				result = double.NaN;
			}
			else
			{
				result = FParameters.StandardParallel_1;
			}
			return result;
		}

		protected internal void fset_StandardParallel_1(double _value)
		{
			if (!__Global.InCSProjParameterSet(DRAROVEL_CSProjParameter.StandardParallel_1, FParametersSet))
			{
				return;
			}
			FParameters.StandardParallel_1 = _value;
			FParametersChanged   = true;
		}

		protected internal double fget_StandardParallel_2()
		{
			double result;
			if (!__Global.InCSProjParameterSet(DRAROVEL_CSProjParameter.StandardParallel_2, FParametersSet))
			{
				result = double.NaN;
			}
			else
			{
				result = FParameters.StandardParallel_2;
			}
			return result;
		}

		protected internal void fset_StandardParallel_2(double _value)
		{
			if (!__Global.InCSProjParameterSet(DRAROVEL_CSProjParameter.StandardParallel_2, FParametersSet))
			{
				return;
			}
			FParameters.StandardParallel_2 = _value;
			FParametersChanged = true;
		}

		protected internal double fget_PseudoStandardParallel_1()
		{
			double result;
			if (!__Global.InCSProjParameterSet(DRAROVEL_CSProjParameter.PseudoStandardParallel_1, FParametersSet))
			{
				result   = double.NaN;
			}
			else
			{
				result = FParameters.PseudoStandardParallel_1;
			}
			return result;
		}

		protected internal void fset_PseudoStandardParallel_1(double _value)
		{
			if (!__Global.InCSProjParameterSet(DRAROVEL_CSProjParameter.PseudoStandardParallel_1, FParametersSet))
			{
				return;
			}
			FParameters.PseudoStandardParallel_1 = _value;
			FParametersChanged  = true;
		}

		protected internal int fget_Zone()
		{
			int result;
			if (!__Global.InCSProjParameterSet(DRAROVEL_CSProjParameter.Zone, FParametersSet))
			{
				// Zone is an int and has no NaN, so an unsupported Zone reads as 0, which matches
				// the 0 that fget_Parameters puts in its result.
				result = 0;
			}
			else
			{
				result = FParameters.Zone;
			}
			return result;
		}

		protected internal void fset_Zone(int _value)
		{
			if (!__Global.InCSProjParameterSet(DRAROVEL_CSProjParameter.Zone, FParametersSet))
			{
				return;
			}
			FParameters.Zone = _value;
			FParametersChanged = true;
		}

		protected internal double fget_ScaleFactor()
		{
			double result;
			if (!__Global.InCSProjParameterSet(DRAROVEL_CSProjParameter.ScaleFactor, FParametersSet))
			{
				result = double.NaN;
			}
			else
			{
				result = FParameters.ScaleFactor;
			}
			return result;
		}

		protected internal void fset_ScaleFactor(double _value)
		{
			if (!__Global.InCSProjParameterSet(DRAROVEL_CSProjParameter.ScaleFactor, FParametersSet))
			{
				return;
			}
			FParameters.ScaleFactor = _value;
			FParametersChanged = true;
		}

		protected internal double fget_LongitudeOfCenter()
		{
			double result;
			if (!__Global.InCSProjParameterSet(DRAROVEL_CSProjParameter.LongitudeOfCenter, FParametersSet))
			{
				result = double.NaN;
			}
			else
			{
				result = FParameters.LongitudeOfCenter;
			}
			return result;
		}

		protected internal void fset_LongitudeOfCenter(double _value)
		{
			if (!__Global.InCSProjParameterSet(DRAROVEL_CSProjParameter.LongitudeOfCenter, FParametersSet))
			{
				return;
			}
			FParameters.LongitudeOfCenter = _value;
			FParametersChanged = true;
		}

		protected internal double fget_LatitudeOfCenter()
		{
			double result;
			if (!__Global.InCSProjParameterSet(DRAROVEL_CSProjParameter.LatitudeOfCenter, FParametersSet))
			{
				result = double.NaN;
			}
			else
			{
				result = FParameters.LatitudeOfCenter;
			}
			return result;
		}

		protected internal void fset_LatitudeOfCenter(double _value)
		{
			if (!__Global.InCSProjParameterSet(DRAROVEL_CSProjParameter.LatitudeOfCenter, FParametersSet))
			{
				return;
			}
			FParameters.LatitudeOfCenter = _value;
			FParametersChanged = true;
		}

		protected internal double fget_Azimuth()
		{
			double result;
			if (!__Global.InCSProjParameterSet(DRAROVEL_CSProjParameter.Azimuth, FParametersSet))
			{
				result   = double.NaN;
			}
			else
			{
				result = FParameters.Azimuth;
			}
			return result;
		}

		protected internal void fset_Azimuth(double _value)
		{
			if (!__Global.InCSProjParameterSet(DRAROVEL_CSProjParameter.Azimuth, FParametersSet))
			{
				return;
			}
			FParameters.Azimuth = _value;
			FParametersChanged = true;
		}

		protected internal double fget_LongitudeOfPoint_1()
		{
			double result;
			if (!__Global.InCSProjParameterSet(DRAROVEL_CSProjParameter.LongitudeOfPoint_1, FParametersSet))
			{
				result = double.NaN;
			}
			else
			{
				result = FParameters.LongitudeOfPoint_1;
			}
			return result;
		}

		protected internal void fset_LongitudeOfPoint_1(double _value)
		{
			if (!__Global.InCSProjParameterSet(DRAROVEL_CSProjParameter.LongitudeOfPoint_1, FParametersSet))
			{
				return;
			}
			FParameters.LongitudeOfPoint_1 = _value;
			FParametersChanged = true;
		}

		protected internal double fget_LatitudeOfPoint_1()
		{
			double result;
			if (!__Global.InCSProjParameterSet(DRAROVEL_CSProjParameter.LatitudeOfPoint_1,FParametersSet))
			{
				result = double.NaN;
			}
			else
			{
				result = FParameters.LatitudeOfPoint_1;
			}
			return result;
		}

		protected internal void fset_LatitudeOfPoint_1(double _value)
		{
			if (!__Global.InCSProjParameterSet(DRAROVEL_CSProjParameter.LatitudeOfPoint_1, FParametersSet))
			{
				return;
			}
			FParameters.LatitudeOfPoint_1 = _value;
			FParametersChanged = true;
		}

		protected internal double fget_LongitudeOfPoint_2()
		{
			double result;
			if (!__Global.InCSProjParameterSet(DRAROVEL_CSProjParameter.LongitudeOfPoint_2, FParametersSet))
			{
				result = double.NaN;
			}
			else
			{
				result = FParameters.LongitudeOfPoint_2;
			}
			return result;
		}

		protected internal void fset_LongitudeOfPoint_2(double _value)
		{
			if (!__Global.InCSProjParameterSet(DRAROVEL_CSProjParameter.LongitudeOfPoint_2, FParametersSet))
			{
				return;
			}
			FParameters.LongitudeOfPoint_2 = _value;
			FParametersChanged = true;
		}

		protected internal double fget_LatitudeOfPoint_2()
		{
			double result;
			if (!__Global.InCSProjParameterSet(DRAROVEL_CSProjParameter.LatitudeOfPoint_2,FParametersSet))
			{
				result   = double.NaN;
			}
			else
			{
				result = FParameters.LatitudeOfPoint_2;
			}
			return result;
		}

		protected internal void fset_LatitudeOfPoint_2(double _value)
		{
			if (!__Global.InCSProjParameterSet(DRAROVEL_CSProjParameter.LatitudeOfPoint_2, FParametersSet))
			{
				return;
			}
			FParameters.LatitudeOfPoint_2 = _value;
			FParametersChanged = true;
		}

		protected internal double fget_XScale()
		{
			double result;
			if (!__Global.InCSProjParameterSet(DRAROVEL_CSProjParameter.XScale, FParametersSet))
			{
				result = double.NaN;
			}
			else
			{
				result    = FParameters.XScale;
			}
			return result;
		}

		protected internal void fset_XScale(double _value)
		{
			if (!__Global.InCSProjParameterSet(DRAROVEL_CSProjParameter.XScale, FParametersSet))
			{
				return;
			}
			FParameters.XScale = _value;
			FParametersChanged = true;
		}

		protected internal double fget_YScale()
		{
			double result;
			if (!__Global.InCSProjParameterSet(DRAROVEL_CSProjParameter.YScale, FParametersSet))
			{
				result = double.NaN;
			}
			else
			{
				result = FParameters.YScale;
			}
			return result;
		}

		protected internal void fset_YScale(double _value)
		{
			if (!__Global.InCSProjParameterSet(DRAROVEL_CSProjParameter.YScale, FParametersSet))
			{
				return;
			}
			FParameters.YScale = _value;
			FParametersChanged = true;
		}

		protected internal double fget_XYPlaneRotation()
		{
			double result;
			if (!__Global.InCSProjParameterSet(DRAROVEL_CSProjParameter.XYPlaneRotation, FParametersSet))
			{
				result = double.NaN;
			}
			else
			{
				result = FParameters.XYPlaneRotation;
			}
			return result;
		}

		protected internal void fset_XYPlaneRotation(double _value)
		{
			if (!__Global.InCSProjParameterSet(DRAROVEL_CSProjParameter.XYPlaneRotation, FParametersSet))
			{
				return;
			}
			FParameters.XYPlaneRotation  = _value;
			FParametersChanged = true;
		}

		protected internal double fget_Custom1()
		{
			double result;
			if (!__Global.InCSProjParameterSet(DRAROVEL_CSProjParameter.Custom1, FParametersSet))
			{
				result = double.NaN;
			}
			else
			{
				result = FParameters.Custom1;
			}
			return result;
		}

		protected internal void fset_Custom1(double _value)
		{
			if (!__Global.InCSProjParameterSet(DRAROVEL_CSProjParameter.Custom1, FParametersSet))
			{
				return;
			}
			FParameters.Custom1 = _value;
			FParametersChanged = true;
		}

		protected internal string fget_Custom1Name()
		{
			string result;
			if (!__Global.InCSProjParameterSet(DRAROVEL_CSProjParameter.Custom1, FParametersSet))
			{
				// An unsupported custom parameter has an empty name rather than null.
				result = "";
			}
			else
			{
				result = FParameters.Custom1Name;
			}
			return result;
		}

		protected internal double fget_Custom2()
		{
			double result;
			if (!__Global.InCSProjParameterSet(DRAROVEL_CSProjParameter.Custom2, FParametersSet))
			{
				result = double.NaN;
			}
			else
			{
				result = FParameters.Custom2;
			}
			return result;
		}

		protected internal void fset_Custom2(double _value)
		{
			if (!__Global.InCSProjParameterSet(DRAROVEL_CSProjParameter.Custom2, FParametersSet))
			{
				return;
			}
			FParameters.Custom2 = _value;
			FParametersChanged = true;
		}

		protected internal string fget_Custom2Name()
		{
			string result;
			if (!__Global.InCSProjParameterSet(DRAROVEL_CSProjParameter.Custom2, FParametersSet))
			{
				result = "";
			}
			else
			{
				result = FParameters.Custom2Name;
			}
			return result;
		}

		protected internal double fget_Custom3()
		{
			double result;
			if (!__Global.InCSProjParameterSet(DRAROVEL_CSProjParameter.Custom3, FParametersSet))
			{
				result = double.NaN;
			}
			else
			{
				result = FParameters.Custom3;
			}
			return result;
		}

		protected internal void fset_Custom3(double _value)
		{
			if (!__Global.InCSProjParameterSet(DRAROVEL_CSProjParameter.Custom3, FParametersSet))
			{
				return;
			}
			FParameters.Custom3 = _value;
			FParametersChanged = true;
		}

		protected internal string fget_Custom3Name()
		{
			string result;
			if (!__Global.InCSProjParameterSet(DRAROVEL_CSProjParameter.Custom3, FParametersSet))
			{
				result = "";
			}
			else
			{
				result = FParameters.Custom3Name;
			}
			return result;
		}

		protected internal double fget_Custom4()
		{
			double result;
			if (!__Global.InCSProjParameterSet(DRAROVEL_CSProjParameter.Custom4, FParametersSet))
			{
				result = double.NaN;
			}
			else
			{
				result = FParameters.Custom4;
			}
			return result;
		}

		protected internal void fset_Custom4(double _value)
		{
			if (!__Global.InCSProjParameterSet(DRAROVEL_CSProjParameter.Custom4, FParametersSet))
			{
				return;
			}
			FParameters.Custom4 = _value;
			FParametersChanged = true;
		}

		protected internal string fget_Custom4Name()
		{
			string result;
			if (!__Global.InCSProjParameterSet(DRAROVEL_CSProjParameter.Custom4, FParametersSet))
			{
				result = "";
			}
			else
			{
				result = FParameters.Custom4Name;
			}
			return result;
		}

		protected internal double fget_Custom5()
		{
			double result;
			if (!__Global.InCSProjParameterSet(DRAROVEL_CSProjParameter.Custom5, FParametersSet))
			{
				result = double.NaN;
			}
			else
			{
				result = FParameters.Custom5;
			}
			return result;
		}

		protected internal void fset_Custom5(double _value)
		{
			if (!__Global.InCSProjParameterSet(DRAROVEL_CSProjParameter.Custom5, FParametersSet))
			{
				return;
			}
			FParameters.Custom5 = _value;
			FParametersChanged = true;
		}

		protected internal string fget_Custom5Name()
		{
			string result;
			if (!__Global.InCSProjParameterSet(DRAROVEL_CSProjParameter.Custom5, FParametersSet))
			{
				result = "";
			}
			else
			{
				result = FParameters.Custom5Name;
			}
			return result;
		}

		protected internal double fget_Custom6()
		{
			double result;
			if (!__Global.InCSProjParameterSet(DRAROVEL_CSProjParameter.Custom6, FParametersSet))
			{
				result = double.NaN;
			}
			else
			{
				result = FParameters.Custom6;
			}
			return result;
		}

		protected internal void fset_Custom6(double _value)
		{
			if (!__Global.InCSProjParameterSet(DRAROVEL_CSProjParameter.Custom6, FParametersSet))
			{
				return;
			}
			FParameters.Custom6  = _value;
			FParametersChanged = true;
		}

		protected internal string fget_Custom6Name()
		{
			string result;
			if (!__Global.InCSProjParameterSet(DRAROVEL_CSProjParameter.Custom6, FParametersSet))
			{
				result = "";
			}
			else
			{
				result = FParameters.Custom6Name;
			}
			return result;
		}

		protected internal DRAROVEL_CSProjParameters fget_Parameters()
		{
			DRAROVEL_CSProjAbstract me;
			// Starts from a default struct and then marks every double as NaN, so a caller can
			// tell unsupported entries from real zeros.
			DRAROVEL_CSProjParameters result = default(DRAROVEL_CSProjParameters);
			me = this;
			result.CentralMeridian     = double.NaN;
			result.LatitudeOfOrigin     = double.NaN;
			result.FalseEasting     = double.NaN;
			result.FalseNorthing     = double.NaN;
			result.StandardParallel_1     = double.NaN;
			result.StandardParallel_2     = double.NaN;
			result.PseudoStandardParallel_1     = double.NaN;
			// Zone uses 0 as its "not supported" value because an int cannot be NaN.
			result.Zone     = 0;
			result.ScaleFactor     = double.NaN;
			result.LongitudeOfCenter     = double.NaN;
			result.LatitudeOfCenter     = double.NaN;
			result.Azimuth     = double.NaN;
			result.LongitudeOfPoint_1     = double.NaN;
			result.LatitudeOfPoint_1     = double.NaN;
			result.LongitudeOfPoint_2     = double.NaN;
			result.LatitudeOfPoint_2     = double.NaN;
			result.XScale     = double.NaN;
			result.YScale     = double.NaN;
			result.XYPlaneRotation     = double.NaN;
			result.Custom1     = double.NaN;
			result.Custom2     = double.NaN;
			result.Custom3     = double.NaN;
			result.Custom4     = double.NaN;
			result.Custom5     = double.NaN;
			result.Custom6     = double.NaN;
			// Each supported entry is read through the public property, which runs the same
			// FParametersSet test again and returns the stored value.
			if (__Global.InCSProjParameterSet(DRAROVEL_CSProjParameter.CentralMeridian, me.ParametersSet))
			{
				result.CentralMeridian     = me.CentralMeridian;
			}
			if (__Global.InCSProjParameterSet(DRAROVEL_CSProjParameter.LatitudeOfOrigin, me.ParametersSet))
			{
				result.LatitudeOfOrigin     = me.LatitudeOfOrigin;
			}
			if (__Global.InCSProjParameterSet(DRAROVEL_CSProjParameter.FalseEasting, me.ParametersSet))
			{
				result.FalseEasting     = me.FalseEasting;
			}
			if (__Global.InCSProjParameterSet(DRAROVEL_CSProjParameter.FalseNorthing, me.ParametersSet))
			{
				result.FalseNorthing     = me.FalseNorthing;
			}
			if (__Global.InCSProjParameterSet(DRAROVEL_CSProjParameter.StandardParallel_1, me.ParametersSet))
			{
				result.StandardParallel_1     = me.StandardParallel_1;
			}
			if (__Global.InCSProjParameterSet(DRAROVEL_CSProjParameter.StandardParallel_2, me.ParametersSet))
			{
				result.StandardParallel_2     = me.StandardParallel_2;
			}
			if (__Global.InCSProjParameterSet(DRAROVEL_CSProjParameter.PseudoStandardParallel_1, me.ParametersSet))
			{
				result.PseudoStandardParallel_1     = me.PseudoStandardParallel_1;
			}
			if (__Global.InCSProjParameterSet(DRAROVEL_CSProjParameter.Zone, me.ParametersSet))
			{
				result.Zone     = me.Zone;
			}
			if (__Global.InCSProjParameterSet(DRAROVEL_CSProjParameter.ScaleFactor, me.ParametersSet))
			{
				result.ScaleFactor     = me.ScaleFactor;
			}
			if (__Global.InCSProjParameterSet(DRAROVEL_CSProjParameter.LongitudeOfCenter, me.ParametersSet))
			{
				result.LongitudeOfCenter     = me.LongitudeOfCenter;
			}
			if (__Global.InCSProjParameterSet(DRAROVEL_CSProjParameter.LatitudeOfCenter, me.ParametersSet))
			{
				result.LatitudeOfCenter     = me.LatitudeOfCenter;
			}
			if (__Global.InCSProjParameterSet(DRAROVEL_CSProjParameter.Azimuth, me.ParametersSet))
			{
				result.Azimuth     = me.Azimuth;
			}
			if (__Global.InCSProjParameterSet(DRAROVEL_CSProjParameter.LongitudeOfPoint_1, me.ParametersSet))
			{
				result.LongitudeOfPoint_1     = me.LongitudeOfPoint_1;
			}
			if (__Global.InCSProjParameterSet(DRAROVEL_CSProjParameter.LatitudeOfPoint_1, me.ParametersSet))
			{
				result.LatitudeOfPoint_1     = me.LatitudeOfPoint_1;
			}
			if (__Global.InCSProjParameterSet(DRAROVEL_CSProjParameter.LongitudeOfPoint_2, me.ParametersSet))
			{
				result.LongitudeOfPoint_2     = me.LongitudeOfPoint_2;
			}
			if (__Global.InCSProjParameterSet(DRAROVEL_CSProjParameter.LatitudeOfPoint_2, me.ParametersSet))
			{
				result.LatitudeOfPoint_2     = me.LatitudeOfPoint_2;
			}
			if (__Global.InCSProjParameterSet(DRAROVEL_CSProjParameter.XScale, me.ParametersSet))
			{
				result.XScale     = me.XScale;
			}
			if (__Global.InCSProjParameterSet(DRAROVEL_CSProjParameter.YScale, me.ParametersSet))
			{
				result.YScale     = me.YScale;
			}
			if (__Global.InCSProjParameterSet(DRAROVEL_CSProjParameter.XYPlaneRotation, me.ParametersSet))
			{
				result.XYPlaneRotation     = me.XYPlaneRotation;
			}
			if (__Global.InCSProjParameterSet(DRAROVEL_CSProjParameter.Custom1, me.ParametersSet))
			{
				result.Custom1     = me.Custom1;
				// The name is copied only for Custom1; the other custom names keep whatever the
				// default struct holds.
				result.Custom1Name = me.Custom1Name;
			}
			if (__Global.InCSProjParameterSet(DRAROVEL_CSProjParameter.Custom2, me.ParametersSet))
			{
				result.Custom2     = me.Custom2;
			}
			if (__Global.InCSProjParameterSet(DRAROVEL_CSProjParameter.Custom3, me.ParametersSet))
			{
				result.Custom3     = me.Custom3;
			}
			if (__Global.InCSProjParameterSet(DRAROVEL_CSProjParameter.Custom4, me.ParametersSet))
			{
				result.Custom4     = me.Custom4;
			}
			if (__Global.InCSProjParameterSet(DRAROVEL_CSProjParameter.Custom5, me.ParametersSet))
			{
				result.Custom5     = me.Custom5;
			}
			if (__Global.InCSProjParameterSet(DRAROVEL_CSProjParameter.Custom6, me.ParametersSet))
			{
				result.Custom6     = me.Custom6;
			}
			return result;
		}

		protected internal void fset_Parameters(DRAROVEL_CSProjParameters _value)
		{
			DRAROVEL_CSProjAbstract me;
			me = this;
			// Copies only the supported entries from _value; the values of unsupported entries in
			// _value are dropped, so a round trip through the Parameters getter and setter leaves
			// unsupported fields alone.
			if (__Global.InCSProjParameterSet(DRAROVEL_CSProjParameter.CentralMeridian,   me.ParametersSet))
			{
				FParameters.CentralMeridian     = _value.CentralMeridian;
			}
			if (__Global.InCSProjParameterSet(DRAROVEL_CSProjParameter.LatitudeOfOrigin, me.ParametersSet))
			{
				FParameters.LatitudeOfOrigin     = _value.LatitudeOfOrigin;
			}
			if (__Global.InCSProjParameterSet(DRAROVEL_CSProjParameter.FalseEasting, me.ParametersSet))
			{
				FParameters.FalseEasting     = _value.FalseEasting;
			}
			if (__Global.InCSProjParameterSet(DRAROVEL_CSProjParameter.FalseNorthing, me.ParametersSet))
			{
				FParameters.FalseNorthing     = _value.FalseNorthing;
			}
			if (__Global.InCSProjParameterSet(DRAROVEL_CSProjParameter.StandardParallel_1, me.ParametersSet))
			{
				FParameters.StandardParallel_1     = _value.StandardParallel_1;
			}
			if (__Global.InCSProjParameterSet(DRAROVEL_CSProjParameter.StandardParallel_2, me.ParametersSet))
			{
				FParameters.StandardParallel_2     = _value.StandardParallel_2;
			}
			if (__Global.InCSProjParameterSet(DRAROVEL_CSProjParameter.PseudoStandardParallel_1, me.ParametersSet))
			{
				FParameters.PseudoStandardParallel_1 = _value.PseudoStandardParallel_1;
			}
			if (__Global.InCSProjParameterSet(DRAROVEL_CSProjParameter.Zone, me.ParametersSet))
			{
				FParameters.Zone     = _value.Zone;
			}
			if (__Global.InCSProjParameterSet(DRAROVEL_CSProjParameter.ScaleFactor, me.ParametersSet))
			{
				FParameters.ScaleFactor     = _value.ScaleFactor;
			}
			if (__Global.InCSProjParameterSet(DRAROVEL_CSProjParameter.LongitudeOfCenter, me.ParametersSet))
			{
				FParameters.LongitudeOfCenter     = _value.LongitudeOfCenter;
			}
			if (__Global.InCSProjParameterSet(DRAROVEL_CSProjParameter.LatitudeOfCenter, me.ParametersSet))
			{
				FParameters.LatitudeOfCenter     = _value.LatitudeOfCenter;
			}
			if (__Global.InCSProjParameterSet(DRAROVEL_CSProjParameter.Azimuth, me.ParametersSet))
			{
				FParameters.Azimuth     = _value.Azimuth;
			}
			if (__Global.InCSProjParameterSet(DRAROVEL_CSProjParameter.LongitudeOfPoint_1, me.ParametersSet))
			{
				FParameters.LongitudeOfPoint_1     = _value.LongitudeOfPoint_1;
			}
			if (__Global.InCSProjParameterSet(DRAROVEL_CSProjParameter.LatitudeOfPoint_1, me.ParametersSet))
			{
				FParameters.LatitudeOfPoint_1     = _value.LatitudeOfPoint_1;
			}
			if (__Global.InCSProjParameterSet(DRAROVEL_CSProjParameter.LongitudeOfPoint_2, me.ParametersSet))
			{
				FParameters.LongitudeOfPoint_2     = _value.LongitudeOfPoint_2;
			}
			if (__Global.InCSProjParameterSet(DRAROVEL_CSProjParameter.LatitudeOfPoint_2, me.ParametersSet))
			{
				FParameters.LatitudeOfPoint_2     = _value.LatitudeOfPoint_2;
			}
			if (__Global.InCSProjParameterSet(DRAROVEL_CSProjParameter.XScale,  me.ParametersSet))
			{
				FParameters.XScale     = _value.XScale;
			}
			if (__Global.InCSProjParameterSet(DRAROVEL_CSProjParameter.YScale,  me.ParametersSet))
			{
				FParameters.YScale     = _value.YScale;
			}
			if (__Global.InCSProjParameterSet(DRAROVEL_CSProjParameter.XYPlaneRotation, me.ParametersSet))
			{
				FParameters.XYPlaneRotation     = _value.XYPlaneRotation;
			}
			if (__Global.InCSProjParameterSet(DRAROVEL_CSProjParameter.Custom1, me.ParametersSet))
			{
				FParameters.Custom1     = _value.Custom1;
			}
			if (__Global.InCSProjParameterSet(DRAROVEL_CSProjParameter.Custom2, me.ParametersSet))
			{
				FParameters.Custom2     = _value.Custom2;
			}
			if (__Global.InCSProjParameterSet(DRAROVEL_CSProjParameter.Custom3, me.ParametersSet))
			{
				FParameters.Custom3     = _value.Custom3;
			}
			if (__Global.InCSProjParameterSet(DRAROVEL_CSProjParameter.Custom4, me.ParametersSet))
			{
				FParameters.Custom4     = _value.Custom4;
			}
			if (__Global.InCSProjParameterSet(DRAROVEL_CSProjParameter.Custom5, me.ParametersSet))
			{
				FParameters.Custom5     = _value.Custom5;
			}
			if (__Global.InCSProjParameterSet(DRAROVEL_CSProjParameter.Custom6, me.ParametersSet))
			{
				FParameters.Custom6     = _value.Custom6;
			}
			// Raised even when nothing in _value was supported, so the next conversion still
			// reruns datumChanged.
			FParametersChanged = true;
		}

		/// <summary>
		///   Validity over the whole world about the central meridian, stopping SPAN_DELTA short
		///   of 180 and 90 degrees (the extent most world projections set).
		/// </summary>
		protected internal void fullExtent()
		{
			// With CentralMeridian 0 this gives X from -(PI - SPAN_DELTA) to PI - SPAN_DELTA and Y
			// from -(HALFPI - SPAN_DELTA) to HALFPI - SPAN_DELTA; with CentralMeridian 1.0 the
			// right edge 4.1414 is cut back to PI by set_Validity.
			set_Validity( FParameters.CentralMeridian, Math.PI - SPAN_DELTA, 0, LorlaRel.RTL.__Global.HALFPI - SPAN_DELTA );
		}

		protected internal void set_Validity( 
			double _origin_x, 
			double _zone_x, 
			double _origin_y, 
			double _zone_y 
		)
		{
			// Turns on clamping in projectPre; nothing in this class turns it off again.
			FValiditySet = true;
			FValidityOriginWGS.X = _origin_x;
			FValidityOriginWGS.Y = _origin_y;
			// The extent is the origin plus or minus half-widths; for example, an origin of 3.0
			// with _zone_x 0.5 gives XMin 2.5 and XMax 3.5 before the clamp below.
			FValidityExtentWGS.XMin = _origin_x - _zone_x;
			FValidityExtentWGS.XMax = _origin_x + _zone_x;
			FValidityExtentWGS.YMin = _origin_y - _zone_y;
			FValidityExtentWGS.YMax = _origin_y + _zone_y;
			// The clamps keep the extent inside -PI..PI and -HALFPI..HALFPI, so the example above
			// ends with XMax = PI, and the extent is not split across the antimeridian.
			FValidityExtentWGS.XMin = LorlaRel.RTL.__Global.Max(
				FValidityExtentWGS.XMin, 
				-(LorlaRel.RTL.__Global.PI)
			);
			FValidityExtentWGS.XMax = LorlaRel.RTL.__Global.Min(
				FValidityExtentWGS.XMax, 
				LorlaRel.RTL.__Global.PI
			);
			FValidityExtentWGS.YMin = LorlaRel.RTL.__Global.Max(
				FValidityExtentWGS.YMin, 
				-(LorlaRel.RTL.__Global.HALFPI)
			);
			FValidityExtentWGS.YMax = LorlaRel.RTL.__Global.Min(
				FValidityExtentWGS.YMax, 
				LorlaRel.RTL.__Global.HALFPI
			);
		}

		protected internal void set_Validity( 
			double _origin_x, 
			double _zone_x, 
			double _origin_y, 
			double _zone_y, 
			double _zone_y_min, 
			double _zone_y_max 
		)
		{
			DRAROVEL_CSProjAbstract me;
			me = this;
			// The four-argument form runs first and sets the origin and the clamped extent; the
			// extra limits can then only narrow Y further, never widen it.
			me.set_Validity(
				_origin_x, 
				_zone_x, 
				_origin_y, 
				_zone_y
			);
			// For example, _origin_y 0, _zone_y 1.5 and _zone_y_min -0.2 give YMin = max(-1.5,
			// -0.2) = -0.2.
			FValidityExtentWGS.YMin = LorlaRel.RTL.__Global.Max(
				FValidityExtentWGS.YMin, 
				_zone_y_min
			);
			FValidityExtentWGS.YMax = LorlaRel.RTL.__Global.Min(
				FValidityExtentWGS.YMax, 
				_zone_y_max
			);
		}

		protected internal void set_Validity( 
			double _origin_x, 
			double _zone_x, 
			double _zone_x_min, 
			double _zone_x_max, 
			double _origin_y, 
			double _zone_y, 
			double _zone_y_min, 
			double _zone_y_max 
		)
		{
			DRAROVEL_CSProjAbstract me;
			me = this;
			me.set_Validity(
				_origin_x, 
				_zone_x, 
				_origin_y, 
				_zone_y);
			// X is narrowed by the explicit limits after the PI clamp; these limits are not
			// clamped again, but since Max and Min only narrow the range, X stays inside -PI..PI.
			FValidityExtentWGS.XMin = LorlaRel.RTL.__Global.Max(
				FValidityExtentWGS.XMin, 
				_zone_x_min
			);
			FValidityExtentWGS.XMax = LorlaRel.RTL.__Global.Min(
				FValidityExtentWGS.XMax, 
				_zone_x_max
			);
			// Y takes the tighter of the half-width result and the explicit limit, then is clamped
			// again to the poles, which covers _zone_y_min below -HALFPI.
			FValidityExtentWGS.YMin = LorlaRel.RTL.__Global.Max(
				LorlaRel.RTL.__Global.Max(
					FValidityExtentWGS.YMin, 
					_zone_y_min
				), 
				-(LorlaRel.RTL.__Global.HALFPI)
			);
			FValidityExtentWGS.YMax = LorlaRel.RTL.__Global.Min(
				LorlaRel.RTL.__Global.Min(
					FValidityExtentWGS.YMax, 
					_zone_y_max
				), 
				LorlaRel.RTL.__Global.HALFPI
			);
		}

		internal double authalicQ( double _sinphi, double _e, double _one_es )
		{
			double con, result;
			// Below e = 1e-07 the ellipsoid counts as a sphere and q reduces to 2 sin(phi); for
			// example, sin(phi) = 1 gives 2.
			if ( _e >= 1e-07 ) {
				con = _e * _sinphi;  
				// q = (1-e^2) [sin/(1-e^2 sin^2) - 1/(2e) ln((1-e sin)/(1+e sin))], the same
				// formula as the static qsfnz.
				result = _one_es * ( _sinphi / ( 1.0 - con * con ) - 0.5 / _e * LorlaRel.RTL.__Global.Ln( ( 1.0 - con ) / ( 1.0 + con ) ) );
			}
			else {
				result = _sinphi + _sinphi;
			}
			return result;
		}

		internal double authalicLatitudeFromQ( double _qs, double _e, double _one_es )
		{
			int iterations;
			double phi, con, com, dphi;
			double sinphi = 0, cosphi = 0;
			double result;

			// q/2 outside -1..1 has no arcsine, so the 1.7e+308 marker is returned without
			// touching FError.
			if ( LorlaRel.RTL.__Global.Abs( 0.5 * _qs ) > 1 ) {
				result = 1.7e+308;
				return result;
			}
			// arcsin(q/2) is the exact answer on a sphere and the starting guess on an ellipsoid.
			phi = LorlaRel.RTL.__Global.ArcSin( 0.5 * _qs );
			if ( _e < 1e-07 ) {
				result = phi;
				return result;
			}

			iterations = 10;
			do {
				LorlaRel.RTL.__Global.SinCos( phi, ref sinphi, ref cosphi );
				con = _e * sinphi;
				com = 1.0 - con * con;
				// Newton step on q(phi) - _qs; cosphi is the divisor, so a starting guess at a
				// pole makes the step non-finite.
				dphi = 0.5 * com*com/cosphi* (
					_qs / _one_es - sinphi / com + 0.5 / _e * LorlaRel.RTL.__Global.Ln( ( 1.0 - con ) / ( 1.0 + con ) )
				);
				phi +=dphi;
				iterations--;
				// The loop stops when a step is at most 1e-10 or after 10 steps, whichever comes
				// first.
				if ( LorlaRel.RTL.__Global.Abs( dphi ) <= 1e-10||iterations<=0 ) {
					break;
				} 
			} while ( true );
			// Because the counter reaches 0 on the tenth step, a result that only settles on that
			// last step is also reported as the 1.7e+308 marker.
			if ( iterations > 0 ) {
				result = phi;
			}
			else {
				result = 1.7e+308;
			}
			return result;
		}

		internal double adjustLongitude( double _dlon )
		{
			try {
				// Values within 1e-06 past PI are left alone; for example, 4.0 becomes 4.0 + PI =
				// 7.1416, minus 6.2832 times FloorS(1.1366) taken as 1 gives 0.8584, minus PI
				// gives -2.2832.
				if ( LorlaRel.RTL.__Global.Abs( _dlon ) - LorlaRel.RTL.__Global.PI > 1e-06 ) {
					_dlon += LorlaRel.RTL.__Global.PI;
					_dlon -= 6.283185307179586 * LorlaRel.RTL.__Global.FloorS( _dlon / 6.283185307179586 );
					_dlon -= LorlaRel.RTL.__Global.PI;
				}

				return _dlon;
			}
			catch ( Exception ) {
				// If the arithmetic throws, the value is returned as far as it got instead of
				// passing the exception on.
				return _dlon;
			}
		}

		internal double[] meridianDistanceCoefficients( double _es )
		{
			double t;
			double[] en = default(double[]);
			// Resizing a null array allocates a new five-element array; the values match enfn's.
			System.Array.Resize<double>( ref en, 5 );
			// The five entries are series coefficients in e^2 that meridianDistance combines with
			// sin and cos of the latitude.
			en[0] = 1.0 - _es * ( 0.25 + _es * ( 0.046875 + _es * ( 0.01953125 + _es * 0.01068115234375 ) ) );
			en[1] = _es * ( 0.75 - _es * ( 0.046875 + _es * ( 0.01953125 + _es * 0.01068115234375 ) ) );
			t   = _es * _es;
			en[2] = t * ( 0.46875 - _es * ( 0.013020833333333334 + _es * 0.007120768229166667 ) );
			t *= _es;
			en[3] = t * ( 0.3645833333333333 - _es * 0.005696614583333333 );
			en[4] = t * _es * 0.3076171875;
			return en;
		}

		internal double meridianDistance( double _phi, double _sphi, double _cpih, double[] _en )
		{
			// _cpih becomes sin*cos and _sphi becomes sin^2; both are local copies, so the
			// caller's values do not change.
			_cpih *= _sphi;
			_sphi *= _sphi;
			// M = en0*phi - sin*cos*(en1 + s2(en2 + s2(en3 + s2*en4))) with s2 = sin^2, in Horner
			// form; at phi = 0 it gives 0.
			double result = _en[0] * _phi - _cpih * ( _en[1] + _sphi * ( _en[2] + _sphi * ( _en[3] + _sphi * _en[4] ) ) );
			return result;
		}

		internal double inverseMeridianDistance( double _arg, double _es, double[] _en )
		{
			DRAROVEL_CSProjAbstract me = this;
			double s, t, phi;
			// k = 1/(1-e^2) together with (1-e^2 sin^2)^1.5 makes the Newton correction (M(phi) -
			// arg) divided by the derivative of M.
			double k   = 1 / ( 1 - _es );
			// The arc length itself is the starting guess, which is exact on a sphere where en0 is
			// 1 and the other coefficients are 0.
			phi= _arg;
			int i;
			double result;
			for ( i = 15; i > 0; i-- ) {
				s   = LorlaRel.RTL.__Global.Sin( phi );
				t   = 1.0 - _es * s * s;
				t= (me.meridianDistance(phi, s, LorlaRel.RTL.__Global.Cos( phi ), _en ) - _arg ) *
					( t * LorlaRel.RTL.__Global.Sqrt( t ) ) * k;
				phi-=t;
				// Converged when a correction falls below 1e-07, which is looser than the 1e-11 of
				// the static invMlfn.
				if ( LorlaRel.RTL.__Global.Abs( t ) < 1e-07 ) {
					result = phi;
					return result;
				}
			}
			// After 15 steps without convergence, the error is flagged on the instance as well as
			// returned as the marker.
			FError = 100;
			result = 1.7e+308;
			return result;
		}

		internal double parallelRadius( double _sinphi, double _cosphi, double _es )
		{
			// Same value as the static msfnz; at the equator (sin 0, cos 1) it gives 1 for any
			// e^2.
			double result = _cosphi / LorlaRel.RTL.__Global.Sqrt( 1.0 - _es * _sinphi * _sinphi );
			return result;
		}

		internal double tsFunction( double _phi, double _sinphi, double _e )
		{
			// Folds e into the sine so the ratio below reads (1 - e sin)/(1 + e sin); on a sphere
			// (e = 0) the power is 1 and the result is tan((HALFPI - phi)/2), which is 1 at phi =
			// 0.
			_sinphi *= _e;
			double result = LorlaRel.RTL.__Global.Tan( 0.5 * ( LorlaRel.RTL.__Global.HALFPI - _phi ) ) /
				LorlaRel.RTL.__Global.Power( ( 1.0 - _sinphi ) / ( 1.0 + _sinphi ), 0.5 * _e );
			return result;
		}

		internal double safeArcSin( double _x )
		{
			double result, absX;
			absX = LorlaRel.RTL.__Global.Abs( _x );
			// Input at or past -1 or 1 is taken as exactly -1 or 1 and returns -HALFPI or HALFPI
			// instead of NaN.
			if ( absX >= 1.0 ) {
				// Only input beyond 1.00000000000001 in magnitude also sets FError to 100;
				// rounding noise just past 1 is accepted silently.
				if ( absX > 1.00000000000001 ) {
					FError = 100;
					result   = 1.7e+308;
				}
				if ( _x < 0.0 ) {
					result= -(LorlaRel.RTL.__Global.HALFPI);
				} else {
					result = LorlaRel.RTL.__Global.HALFPI;
				}
			}
			else
				result = LorlaRel.RTL.__Global.ArcSin( _x );
			return result;
		}

		internal double safeArcCos( double _x )
		{
			double result, absX;
			absX = LorlaRel.RTL.__Global.Abs( _x );
			// Input at or past -1 returns PI and input at or past 1 returns 0; as in safeArcSin,
			// only input beyond the small tolerance sets FError.
			if ( absX >= 1.0 ) {
				if ( absX > 1.00000000000001 ) {
					FError = 100;
					result   = 1.7e+308;
				}
				if ( _x < 0.0 ) {
					result = LorlaRel.RTL.__Global.PI;
				}
				else {
					result = 0.0;
				}
			}
			else {
				result = LorlaRel.RTL.__Global.ArcCos( _x );
			}
			return result;
		}

		internal double safeSqrt( double _x )
		{
			double result;
			// Zero and negative input both give 0, so a tiny negative from rounding does not
			// produce NaN.
			if ( _x <= 0.0 ) {
				result= 0.0;
			}
			else {
				result = LorlaRel.RTL.__Global.Sqrt( _x );
			}
			return result;
		}

		internal double safeArcTan2( double _y, double _x )
		{
			double result;
			// When both parts are below 1e-50 the direction is undefined, and 0 is returned.
			if ( LorlaRel.RTL.__Global.Abs( _y ) < 1e-50 &&
				LorlaRel.RTL.__Global.Abs( _x ) < 1e-50 ) {
				result = 0;
			}
			else {
				result = LorlaRel.RTL.__Global.ArcTan2( _y, _x );
			}
			return result;
		}

		internal double[] authalicCoefficients( double _es )
		{
			double t;
			double[] apa = default(double[]);
			System.Array.Resize<double>( ref apa, 3 );
			// The same series coefficients as avp, with 23/360 equal to avp's 0.0638888...;
			// authalicLatitudeSeries consumes them.
			apa[0]   = _es * ( 1.0 / 3.0 );
			t  = _es * _es;
			apa[0]   = apa[0] + t * 0.17222222222222222;
			apa[1]   = t * ( 23.0 / 360.0 );
			t *= _es;
			apa[0]   = apa[0] + t * 0.10257936507936508;
			apa[1]   = apa[1] + t * 0.0664021164021164;
			apa[2]  = t * 0.016415012942191543;
			return apa;
		}

		internal double authalicLatitudeSeries( double _x, double[] _pw )
		{
			double twoX    = _x + _x;
			// Computes x + c0 sin 2x + c1 sin 4x + c2 sin 6x, the same series as the static
			// authlat.
			double result = _x + _pw[0] * LorlaRel.RTL.__Global.Sin( twoX ) +
				_pw[1] * LorlaRel.RTL.__Global.Sin( twoX + twoX ) + _pw[2] * LorlaRel.RTL.__Global.Sin( twoX + twoX + twoX );
			return result;
		}

		internal double latitudeFromTs( double _ts, double _e )
		{
			int iterations;
			double halfE = 0.5 * _e;
			// The spherical answer HALFPI - 2 atan(ts) is the starting guess; for ts = 1 it is 0.
			double phi = LorlaRel.RTL.__Global.HALFPI - 2.0 * LorlaRel.RTL.__Global.ArcTan( _ts );
			iterations= 15;
			double con, dphi;
			do
			{
				con    = _e * LorlaRel.RTL.__Global.Sin( phi );
				// Fixed-point step: the latitude is recomputed from ts with the current e*sin(phi)
				// correction; on a sphere con is 0, so the first step is 0 and the guess is
				// returned at once.
				dphi = LorlaRel.RTL.__Global.HALFPI - 2.0 * LorlaRel.RTL.__Global.ArcTan(
					_ts * LorlaRel.RTL.__Global.Power( ( 1.0 - con ) / ( 1.0 + con ), halfE ) ) - phi;
				phi+=dphi;
				iterations--;
				if ( LorlaRel.RTL.__Global.Abs( dphi ) <= 1e-10 ||iterations<=0)
					break;
			} while ( true );
			double result;
			// Up to 15 steps; as in authalicLatitudeFromQ, an answer that settles only on the last
			// step is treated as a failure, with FError 100 and the marker.
			if( iterations<=0) {
				FError = 100;
				result    = 1.7e+308;
			}
			else {
				result= phi;
			}

			return result;
		}
		internal DRAROVEL_Complex complexPolynomial( DRAROVEL_Complex _z, DRAROVEL_Complex[] _coeffs )
		{
			DRAROVEL_Complex[] coeffs =   _coeffs;
			// A null array gives a count of 0, but the read below still needs at least one
			// coefficient, so a null or empty array makes that index access throw.
			int count = coeffs != null ? ( coeffs ).Length : 0;
			DRAROVEL_Complex acc;
			double tmp;
			int idx = count - 1;
			// Horner evaluation starts from the highest coefficient.
			acc= _coeffs[idx];
			while ( idx > 0 ) {
				idx--;
				tmp   = acc.r;
				// Complex multiply-add: acc = c[idx] + z*acc, with the real part saved in tmp
				// because it is needed by both lines.
				acc.r = _coeffs[idx].r + _z.r * tmp - _z.i * acc.i;
				acc.i = _coeffs[idx].i + _z.r * acc.i + _z.i * tmp;
			}
			tmp   = acc.r;
			// The final multiply by z makes the result z*(c0 + c1 z + ... ), with no constant
			// term; for coeffs [a, b] it is a z + b z^2.
			acc.r = _z.r * tmp - _z.i * acc.i;
			acc.i = _z.r * acc.i + _z.i * tmp;
			DRAROVEL_Complex result = acc;
			return result;
		}

		/// <summary>
		/// Returns the same value as complexPolynomial and puts its derivative with respect to z in
		/// aux; for coeffs [a, b] the value is a z + b z^2 and aux is a + 2 b z.
		/// </summary>
		internal DRAROVEL_Complex complexPolynomialWithDerivative( DRAROVEL_Complex _z, DRAROVEL_Complex[] _coeffs, ref DRAROVEL_Complex aux )
		{
			DRAROVEL_Complex acc, deriv;
			double tmp;
			bool first;
			int idx;
			DRAROVEL_Complex zero = default(DRAROVEL_Complex);
			deriv   = zero;
			first = true;
			DRAROVEL_Complex[] coeffs =   _coeffs;
			int count = coeffs != null ? ( coeffs ).Length : 0;
			idx     = count - 1;
			acc   = _coeffs[idx];
			while ( idx > 0 ) {
				idx--;
				// The derivative runs one Horner step behind the value: on the first pass it just
				// takes the top coefficient, and after that it is deriv = acc + z*deriv.
				if ( first ) {
					first = false;
					deriv   = acc;
				} else {
					tmp   = deriv.r;
					deriv.r = acc.r + _z.r * tmp - _z.i * deriv.i;
					deriv.i = acc.i + _z.r * deriv.i + _z.i * tmp;
				}
				tmp   = acc.r;
				acc.r = _coeffs[idx].r + _z.r * tmp - _z.i * acc.i;
				acc.i = _coeffs[idx].i + _z.r * acc.i + _z.i * tmp;
			}
			// The last derivative step uses the final inner sum; with a single coefficient [a] the
			// loop never runs, deriv starts at zero and this gives aux = a, the derivative of a z.
			tmp   = deriv.r;
			deriv.r = acc.r + _z.r * tmp - _z.i * deriv.i;
			deriv.i = acc.i + _z.r * deriv.i + _z.i * tmp;
			// The value gets the same closing multiply by z as in complexPolynomial.
			tmp   = acc.r;
			acc.r = _z.r * tmp - _z.i * acc.i;
			acc.i = _z.r * acc.i + _z.i * tmp;
			aux    = deriv;
			DRAROVEL_Complex result = acc;
			return result;
		}

		protected internal virtual void datumChanged()
		{
			DRAROVEL_CSProjAbstract me = this;
			// A recomputation marks the projection usable again; subclasses that override this
			// method can clear the flag after calling it.
			FIsValid = true;
			// FEllipsoid is updated first because the next lines read it back through the
			// Ellipsoid property.
			FEllipsoid   = FDatum.Ellipsoid;
			FSemiMajor   = me.Ellipsoid.SemiMajor;
			FEccentricitySq   = me.Ellipsoid.EcntrMajor;
			FEccentricity  = LorlaRel.RTL.__Global.Sqrt( FEccentricitySq );
			FRecipSemiMajor   = 1 / FSemiMajor;
			// On a sphere (e^2 at most 1e-07) FOneEs and FRecipOneEs are left with whatever they
			// held before.
			if (LorlaRel.RTL.__Global.Abs(FEccentricitySq ) > 1e-07 )
			{
				FOneEs   = 1 - FEccentricitySq;
				FRecipOneEs   = 1 / FOneEs;
			}
			// The origin offsets are copied out of FParameters here, so changes made through
			// setters take effect only when this method runs.
			FLon0 = FParameters.CentralMeridian;
			FLat0 = FParameters.LatitudeOfOrigin;
			FX0 = FParameters.FalseEasting;
			FY0 = FParameters.FalseNorthing;
			// Clearing the flag stops projectPre and unprojectPre from calling this again until
			// another parameter changes.
			FParametersChanged = false;
			FInitialized = true;
		}

		/// <summary>
		///   0.01 degree in radians: how far the usual validity extents stop short of 180 and 90
		///   degrees (PI - SPAN_DELTA is the 3.141418120664594 most projections give).
		/// </summary>
		protected internal const double SPAN_DELTA = Math.PI / 18000;

		/// <summary>
		///   Tolerance under which a value counts as rounding noise (the 1e-7 the projections use).
		/// </summary>
		protected internal const double LOOSE_EPSILON = 1e-7;

		/// <summary>
		///   q of the authalic latitude for sin(phi) on an ellipsoid of eccentricity _e
		///   (2 sin(phi) on a sphere).
		/// </summary>
		protected internal static double qsfnz( double _sinphi, double _e, double _one_es )
		{
			// Same formula and the same 1e-7 sphere boundary as authalicQ, but static, with
			// Math.Log.
			if ( _e < 1e-7 )
				return _sinphi + _sinphi;
			double con = _e * _sinphi;
			return _one_es * ( _sinphi / ( 1.0 - con * con ) - ( 0.5 / _e ) * Math.Log( ( 1.0 - con ) / ( 1.0 + con ) ) );
		}

		/// <summary>
		///   Radius of the parallel on the unit ellipsoid: cos(phi) / sqrt(1 - e^2 sin^2(phi)).
		/// </summary>
		protected internal static double msfnz( double _sinphi, double _cosphi, double _es )
		{
			// Same as parallelRadius; for example, phi = 60 degrees on a sphere gives cos = 0.5.
			return _cosphi / Math.Sqrt( 1.0 - _es * _sinphi * _sinphi );
		}

		/// <summary>
		///   Coefficients of the series from authalic to geodetic latitude for e^2 = _es.
		/// </summary>
		protected internal static double[] avp( double _es )
		{
			// The three entries multiply sin 2b, sin 4b and sin 6b in authlat; each is a
			// polynomial in e^2, and all three are 0 on a sphere.
			double[] apa = new double[3];
			double t = _es * _es;
			apa[0] = _es * 0.33333333333333333333 + t * 0.17222222222222222222;
			apa[1] = t * 0.06388888888888888888;
			t *= _es;
			apa[0] += t * 0.10257936507936507936;
			apa[1] += t * 0.06640211640211640211;
			apa[2] = t * 0.01641501294219154443;
			return apa;
		}

		/// <summary>
		///   Coefficients of the meridian arc series for e^2 = _es.
		/// </summary>
		protected internal static double[] enfn( double _es )
		{
			double t;
			double[] en = new double[5];
			// Same series as meridianDistanceCoefficients; with e^2 = 0 it gives [1, 0, 0, 0, 0],
			// so mlfn returns phi itself.
			en[0] = 1.0 - _es * ( 0.25 + _es * ( 0.046875 + _es * ( 0.01953125 + _es * 0.01068115234375 ) ) );
			en[1] = _es * ( 0.75 - _es * ( 0.046875 + _es * ( 0.01953125 + _es * 0.01068115234375 ) ) );
			t = _es * _es;
			en[2] = t * ( 0.46875 - _es * ( 0.01302083333333333333 + _es * 0.00712076822916666666 ) );
			t *= _es;
			en[3] = t * ( 0.36458333333333333333 - _es * 0.00569661458333333333 );
			en[4] = t * _es * 0.3076171875;
			return en;
		}

		/// <summary>
		///   Meridian arc length on the unit ellipsoid at _phi, given its sine and cosine and the
		///   coefficients from enfn.
		/// </summary>
		protected internal static double mlfn( double _phi, double _sphi, double _cphi, double[] _en )
		{
			// The parameters are local copies: _cphi becomes sin*cos and _sphi becomes sin^2 for
			// the nested series.
			_cphi *= _sphi;
			_sphi *= _sphi;
			return _en[0] * _phi - _cphi * ( _en[1] + _sphi * ( _en[2] + _sphi * ( _en[3] + _sphi * _en[4] ) ) );
		}

		/// <summary>
		///   Latitude whose meridian arc is _arg (inverse of mlfn); 1.7e308 when the iteration does
		///   not settle.
		/// </summary>
		protected internal static double invMlfn( double _arg, double _es, double[] _en )
		{
			// Newton step as in inverseMeridianDistance, but with at most 10 steps, a tighter
			// 1e-11 tolerance and no FError, since a static method cannot reach instance state.
			double k = 1.0 / ( 1.0 - _es );
			double phi = _arg;
			for ( int i = 0; i < 10; i++ )
			{
				double s = Math.Sin( phi );
				double t = 1.0 - _es * s * s;
				// The correction (M(phi) - arg) * (1-e^2 sin^2)^1.5 / (1-e^2) divides the arc
				// error by the derivative of M.
				t = ( mlfn( phi, s, Math.Cos( phi ), _en ) - _arg ) * ( t * Math.Sqrt( t ) ) * k;
				phi -= t;
				if ( Math.Abs( t ) < 1e-11 )
					return phi;
			}
			// Reached only when none of the 10 corrections fell below 1e-11.
			return 1.7e308;
		}

		/// <summary>
		///   Geodetic latitude from the authalic latitude _beta, with the series from avp.
		/// </summary>
		protected internal static double authlat( double _beta, double[] _apa )
		{
			double t = _beta + _beta;
			return _beta + _apa[0] * Math.Sin( t ) + _apa[1] * Math.Sin( t + t ) + _apa[2] * Math.Sin( t + t + t );
		}

		/// <summary>
		///   t of the conformal latitude for phi: tan((PI/2 - phi)/2) / ((1 - e sin)/(1 + e sin))^(e/2).
		/// </summary>
		protected internal static double tsfnz( double _phi, double _sinphi, double _e )
		{
			// Same t as tsFunction, computed without changing the caller's sine; on a sphere the
			// divisor is 1.
			double con = _e * _sinphi;
			con = Math.Pow( ( 1.0 - con ) / ( 1.0 + con ), 0.5 * _e );
			return Math.Tan( 0.5 * ( LorlaRel.RTL.__Global.HALFPI - _phi ) ) / con;
		}

		/// <summary>
		///   Latitude whose t (see tsfnz) is _ts, by iteration; 1.7e308 when it does not settle.
		/// </summary>
		protected internal static double phi2z( double _ts, double _e )
		{
			// Starts from the spherical latitude for ts and, unlike latitudeFromTs, accepts
			// convergence on any of the 15 steps, including the last.
			double phi = LorlaRel.RTL.__Global.HALFPI - 2.0 * Math.Atan( _ts );
			for ( int i = 0; i < 15; i++ )
			{
				double con = _e * Math.Sin( phi );
				// Each pass recomputes phi from ts with the e*sin(phi) factor of the current
				// guess; the change between passes is dphi.
				double dphi = LorlaRel.RTL.__Global.HALFPI - 2.0 * Math.Atan( _ts * Math.Pow( ( 1.0 - con ) / ( 1.0 + con ), 0.5 * _e ) ) - phi;
				phi += dphi;
				if ( Math.Abs( dphi ) <= 1e-10 )
					return phi;
			}
			// Returned with no FError, since the method is static.
			return 1.7e308;
		}

		/// <summary>
		///   Latitude whose q (see qsfnz) is _qs, by iteration; 1.7e308 when it does not settle.
		/// </summary>
		protected internal static double auth( double _qs, double _e, double _one_es )
		{
			// Through aasin, q/2 beyond -1..1 lands on a pole instead of returning the marker as
			// authalicLatitudeFromQ does.
			double phi = aasin( 0.5 * _qs );
			// On a sphere the arcsine is already exact.
			if ( _e < 1e-7 )
				return phi;
			for ( int i = 0; i < 15; i++ )
			{
				double sinpi = Math.Sin( phi );
				double cospi = Math.Cos( phi );
				double con = _e * sinpi;
				double com = 1.0 - con * con;
				// Newton step on q(phi) - _qs, the same as in authalicLatitudeFromQ; cospi is the
				// divisor.
				double dphi = 0.5 * com * com / cospi *
					( _qs / _one_es - sinpi / com + 0.5 / _e * Math.Log( ( 1.0 - con ) / ( 1.0 + con ) ) );
				phi += dphi;
				if ( Math.Abs( dphi ) <= 1e-10 )
					return phi;
			}
			// Returned when 15 steps did not bring a step down to 1e-10.
			return 1.7e308;
		}

		/// <summary>
		///   Arc sine that takes arguments rounded just past -1 or 1 as -1 or 1 (giving -PI/2 or
		///   PI/2) instead of NaN.
		/// </summary>
		protected internal static double aasin( double _v )
		{
			// Clamps any value at or past 1, not only rounding noise; for example, 2.0 gives
			// HALFPI.
			if ( _v >= 1 )
				return LorlaRel.RTL.__Global.HALFPI;
			if ( _v <= -1 )
				return -LorlaRel.RTL.__Global.HALFPI;
			return Math.Asin( _v );
		}

		protected internal void projectPre( DRAROVEL_Point3D _coords, ref double _lp_lam, ref double _lp_phi )
		{
			DRAROVEL_CSProjAbstract me = this;
			// Brings FLon0, FX0 and the ellipsoid constants up to date before they are used below.
			if( FParametersChanged )
				datumChanged();
			_lp_lam = _coords.X;
			_lp_phi = _coords.Y;
			double delta;
			// Clamping is skipped when no extent was set or when the global switch is off; the
			// point is then only range-checked.
			if ( FValiditySet &&
				LorlaRel.RENNORIX.__Global.CSProjUseValidity ) {
				DRAROVEL_Extent extent = me.ValidityExtentWGS;
				if ( _lp_lam < extent.XMin || _lp_lam > extent.XMax ) {
					// Longitudes more than PI to the left of the extent's centre are tried again
					// one turn (2 PI) to the east; for an extent of 2.5..PI, -3.0 becomes 3.2832,
					// which exceeds XMax and is clamped to PI.
					if ( _lp_lam < ( extent.XMin + extent.XMax ) / 2 - LorlaRel.RTL.__Global.PI ) {
						delta   = _lp_lam + 6.283185307179586;
					}
					else {
						delta   = _lp_lam;
					}
					// If the shifted value lies inside the extent, _lp_lam keeps its original
					// unshifted value; only values outside are replaced by the nearest edge, for
					// example -3.0 with an extent of -0.5..0.5 becomes -0.5.
					if ( delta < extent.XMin || delta > extent.XMax ) {
						if ( delta < extent.XMin ) {
							_lp_lam = extent.XMin;
						}
						else
							if ( delta > extent.XMax ) {
							_lp_lam = extent.XMax;
						}
					}
				}
				// Latitude is simply clamped to YMin..YMax, without wrapping.
				if ( _lp_phi < extent.YMin ) {
					_lp_phi = extent.YMin;
				}
				else
					if ( _lp_phi > extent.YMax ) {
					_lp_phi = extent.YMax;
				}
			}
			// delta is reused here as the distance of the latitude past a pole.
			delta = LorlaRel.RTL.__Global.Abs( _lp_phi ) - LorlaRel.RTL.__Global.HALFPI;
			// Rejects latitudes more than 1e-07 past a pole and longitudes beyond 10 radians, so
			// the wrap in adjustLongitude is not asked to handle values far outside the globe.
			if ( delta > 1e-07 || LorlaRel.RTL.__Global.Abs( _lp_lam ) > 10 ) {
				FError   = 100;
				_lp_lam = 1.7e+308;
				_lp_phi = 1.7e+308;
				return;
			}
			// FError is reset for each accepted point, so it always describes the most recent
			// call.
			FError = 0;
			// Latitudes within 1e-07 of a pole are snapped exactly to plus or minus HALFPI, which
			// also keeps the geocentric tan step from seeing them.
			if ( LorlaRel.RTL.__Global.Abs( delta ) <= 1e-07 ) {
				if ( _lp_phi < 0.0 ) {
					_lp_phi= -(LorlaRel.RTL.__Global.HALFPI);
				} else {
					_lp_phi = LorlaRel.RTL.__Global.HALFPI;
				}
			}
			else if ( me.FUseGeocentric )
				_lp_phi = LorlaRel.RTL.__Global.ArcTan( me.FRecipOneEs * LorlaRel.RTL.__Global.Tan( _lp_phi ) );
			// The longitude becomes an offset from the central meridian and is then rewrapped to
			// -PI..PI; for example, 3.0 with FLon0 -1.0 gives 4.0, which wraps to -2.2832.
			_lp_lam -=me.FLon0;
			if ( !me.FNoLongitudeAdjust )
				_lp_lam = me.adjustLongitude( _lp_lam );
		}

		protected internal void projectPost( ref DRAROVEL_Point3D _coords, double _xy_x, double _xy_y )
		{
			// Any coordinate above 3.4e+38 is taken as the subclass's failure marker and passed
			// through as 1.7e+308 in both X and Y, without scaling it by the axis.
			if ( _xy_x > 3.4e+38 ||_xy_y > 3.4e+38 ) {
				_coords.Y   = 1.7e+308;
				_coords.X = 1.7e+308;
			}
			else {
				// Unit results are scaled to the ellipsoid and shifted; for example, x 0.1 with a
				// semi-major axis of 6378137 and FX0 500000 gives 1137813.7.
				_coords.X = FSemiMajor * _xy_x + FX0;
				_coords.Y = FSemiMajor * _xy_y + FY0;
			}
		}

		protected internal void unprojectPre( DRAROVEL_Point3D _coords, ref double _xy_x, ref double _xy_y )
		{
			// Refreshes the working fields first, as projectPre does, since FX0, FY0 and
			// FRecipSemiMajor are read below.
			if (FParametersChanged )
				datumChanged();
			_xy_x = _coords.X;
			_xy_y = _coords.Y;
			// Input that already carries the failure marker is rejected at once with FError 100.
			if ( _xy_x > 3.4e+38 ||_xy_y > 3.4e+38 ) {
				FError   = 100;
				_xy_x= 1.7e+308;
				_xy_y   = 1.7e+308;
				return;
			}
			FError = 0;
			// The reverse of projectPost: (1137813.7 - 500000) / 6378137 gives back 0.1.
			_xy_x = ( _xy_x - FX0 ) * FRecipSemiMajor;
			_xy_y = ( _xy_y - FY0 ) * FRecipSemiMajor;
		}

		protected internal void unprojectPost( ref DRAROVEL_Point3D _coords, double _lp_lam, double _lp_phi )
		{
			DRAROVEL_CSProjAbstract me = this;
			double lam = _lp_lam;
			double phi = _lp_phi;
			// Values beyond 100 radians in either coordinate are taken as a failed inverse and
			// turned into the marker with FError 100; 1.7e+308 from a subclass also falls here.
			if ( LorlaRel.RTL.__Global.Abs( lam ) > 100 ||LorlaRel.RTL.__Global.Abs( phi )>100) {
				FError   = 100;
				_coords.X = 1.7e+308;
				_coords.Y    = 1.7e+308;
				return;
			}
			// The central meridian is added back before wrapping, so -2.2832 with FLon0 -1.0 gives
			// -3.2832, which wraps to 3.0.
			lam+=me.FLon0;
			if ( !me.FNoLongitudeAdjust )
				lam = me.adjustLongitude( lam );
			// The geocentric reverse step is skipped at the poles, where tan is unbounded.
			if ( me.FUseGeocentric && LorlaRel.RTL.__Global.Abs( LorlaRel.RTL.__Global.Abs( phi ) - LorlaRel.RTL.__Global.HALFPI ) > 1e-07 ) {
				phi  = LorlaRel.RTL.__Global.ArcTan( me.FOneEs * LorlaRel.RTL.__Global.Tan( phi ) );
			}
			_coords.X = lam;
			_coords.Y    = phi;
		}
		protected internal override void doDestroy()
		{
			// FreeObject takes a ref, so the object goes through a local and whatever FreeObject
			// leaves there is written back to FAuxObject before the base teardown runs.
			object obj   = FAuxObject;
			LorlaRel.RTL.__Global.FreeObject( ref obj );
			FAuxObject=obj;
			base.doDestroy();
		}
        #endregion

        #region protected

        /// <summary>
        ///    Create a new instance.
        /// </summary>
        /// <param name="_epsg">
        ///    EPSG ID  
        /// </param>
        /// <param name="_wkt">
        ///    WKT string
        /// </param>
        public DRAROVEL_CSProjAbstract( int _epsg, string _wkt ) :
			base( _epsg, _wkt )
		{
			// The default datum is looked up by its code in the global datum list, and its
			// ellipsoid is taken at once; a failed lookup would make the next line throw.
			FDatum                   = __Global.CSDatumList().ByEPSG( 6030 );
			FEllipsoid                   = FDatum.Ellipsoid;
			// Every standard parameter starts at 0 except ScaleFactor, which starts at 1;
			// FParametersSet is not set here, so until a subclass fills it every getter reads NaN
			// and every setter is ignored.
			FParameters.CentralMeridian = 0.0;
			FParameters.LatitudeOfOrigin = 0.0;
			FParameters.FalseEasting = 0.0;
			FParameters.FalseNorthing = 0.0;
			FParameters.StandardParallel_1 = 0.0;
			FParameters.StandardParallel_2 = 0.0;
			FParameters.PseudoStandardParallel_1 = 0.0;
			FParameters.Zone = 0;
			FParameters.ScaleFactor = 1.0;
			FParameters.LongitudeOfCenter = 0.0;
			FParameters.LatitudeOfCenter = 0.0;
			FParameters.Azimuth = 0.0;
			FParameters.LongitudeOfPoint_1 = 0.0;
			FParameters.LatitudeOfPoint_1 = 0.0;
			FParameters.LongitudeOfPoint_2 = 0.0;
			FParameters.LatitudeOfPoint_2 = 0.0;
			FParameters.XScale = 0.0;
			FParameters.YScale      = 0.0;
			FParameters.XYPlaneRotation = 0.0;
			// Flags default to an ordinary revertible projection that supports both ellipsoid and
			// sphere forms; subclasses override the flags that differ.
			FIsPureCylindrical     = false;
			FIsRevertible              = true;
			FIsEllipsoid           = true;
			FIsSpheroid          = true;
			FIsXYZ                = false;
			FIsGrid                = false;
			// The working fields start at neutral values; FParametersChanged is not raised, so
			// projectPre runs datumChanged only after a setter or a Datum assignment.
			FK0                = 1.0;
			FX0               = 0;
			FY0              = 0;
			FLon0               = 0.0;
			FLat0              = 0.0;
		}
		#endregion

		#region public

		/// <summary>
		///   Projection function using reference to point. Faster than Project().
		/// </summary>
		/// <param name="_coords">
		///   coordinate to be transformed
		/// </param>
		public virtual void Project3D_Ref( ref DRAROVEL_Point3D _coords ) {
		}

		/// <summary>
		///   Unprojection function using reference to point. Faster than Unproject().
		/// </summary>
		/// <param name="_coords">
		///   coordinate to be transformed
		/// </param>
		public virtual void Unproject3D_Ref( ref DRAROVEL_Point3D _coords ) {
		}

		/// <summary>
		///   Projection function.
		/// </summary>
		/// <param name="_coords">
		///   coordinate to be transformed
		/// </param>
		/// <returns>
		///   transformed point
		/// </returns>
		public DRAROVEL_Point Project ( DRAROVEL_Point _coords)
		{
			// A 2D point is widened to 3D with Z and M at 0, so the same virtual routine serves
			// both entry points.
			DRAROVEL_Point3D p1;
			p1.X = _coords.X;
			p1.Y = _coords.Y;
			p1.Z = 0;
			p1.M = 0;
			// At this level Project3D_Ref is empty, so the point comes back unchanged unless a
			// subclass overrides it.
			Project3D_Ref(ref p1);	// only XY needed for Point projection
			DRAROVEL_Point p0;
			// Only X and Y are returned; whatever the transform put in Z or M is dropped.
			p0.X = p1.X;
			p0.Y = p1.Y;
			return p0;
		}

		/// <summary>
		///   Unprojection function.
		/// </summary>
		/// <param name="_coords">
		///   coordinate to be transformed
		/// </param>
		/// <returns>
		///   transformed point
		/// </returns>
		public DRAROVEL_Point Unproject ( DRAROVEL_Point _coords)
		{
			// Mirrors Project: Z and M are set to 0, and only X and Y of the inverse result are
			// kept.
			DRAROVEL_Point3D p1;
			p1.X = _coords.X;
			p1.Y = _coords.Y;
			p1.Z = 0;
			p1.M = 0;
			Unproject3D_Ref( ref p1 ); // only XY needed for Point unprojection
			DRAROVEL_Point p0;
			p0.X = p1.X;
			p0.Y = p1.Y;
			return p0;
		}

		/// <summary>
		///   Projection 3D function using reference to point. Faster than Project().
		/// </summary>
		/// <param name="_coords">
		///   coordinate to be transformed
		///
		/// </param>
		/// <returns>
		///   transformed point
		/// </returns>
		public DRAROVEL_Point3D Project3D ( DRAROVEL_Point3D _coords)
		{
			// DRAROVEL_Point3D is a struct, so the copy lets the ref transform work on p1 while
			// the caller's argument stays as it was.
			DRAROVEL_Point3D p1 =  _coords;
			Project3D_Ref( ref p1 );
			DRAROVEL_Point3D p0  = p1;
			return p0;
		}

		/// <summary>
		///   Unprojection 3D function, using reference to point. Faster than Unproject().
		///   The same of function as Unproject3D_Ref, but has return value instead
		///   of reference.
		/// </summary>
		/// <param name="_coords">
		///   coordinate to be transformed
		/// </param>
		/// <returns>
		///   transformed point
		/// </returns>
		public DRAROVEL_Point3D Unproject3D ( DRAROVEL_Point3D _coords)
		{
			// Same copy-in, copy-out pattern as Project3D, but for the inverse routine.
			DRAROVEL_Point3D p1 =  _coords;
			Unproject3D_Ref( ref p1 );
			DRAROVEL_Point3D p0  = p1;
			return p0;
		}
		#endregion

		#region properties

		/// <summary>
		///   True for pure cylindrical projections.
		/// </summary>
		public bool IsPureCylindrical {
			get { return FIsPureCylindrical; }
		}

		/// <summary>
		///   True when the forward and invert projection exist.
		/// </summary>
		public bool IsRevertible {
			get { return FIsRevertible; }
		}

		/// <summary>
		///   True if projection uses ellipsoid form.
		/// </summary>
		public bool IsEllipsoid {
			get { return FIsEllipsoid; }
		}

		/// <summary>
		///   True if projection uses spheroid form.
		/// </summary>
		public bool IsSpheroid {
			get { return FIsSpheroid; }
		}

		/// <summary>
		///   True for grid shifts.
		/// </summary>
		public bool IsGrid {
			get { return FIsGrid; }
		}

		/// <summary>
		///   True when RENNORIX has returned the metric coordinates (e.g. meters).
		/// </summary>
		public bool IsXYZ {
			get { return FIsXYZ; }
		}

		/// <summary>
		///   True for standard cartographic projections.
		/// </summary>
		public bool IsStandard {
			// Goes through fget_IsStandard, which combines IsRevertible, IsGrid and IsXYZ.
			get { DRAROVEL_CSProjAbstract me = this; return me.fget_IsStandard(); }
		}

		/// <summary>
		///   Extent of validity in WGS84; units: [rad]
		/// </summary>
		public DRAROVEL_Extent ValidityExtentWGS {
			// Returns the stored extent; the bounds that set_Validity stores are clamped to plus
			// or minus PI and plus or minus HALFPI.
			get { return FValidityExtentWGS; }
		}

		/// <summary>
		///   WGS84 central point of projection; units: [rad]
		/// </summary>
		public DRAROVEL_Point ValidityOriginWGS {
			get { return FValidityOriginWGS; }
		}

		/// <summary>
		///   Description of the projection and its parameters.
		/// </summary>
		public string Description {
			get { return fget_Description(); }
		}

		/// <summary>
		///   Reports projection error.
		/// </summary>
		public int Error {
			get { return FError; }
		}

		/// <summary>
		///   Parameters supported by the projection.
		/// </summary>
		public int ParametersSet {
			get { return FParametersSet; }
		}

		/// <summary>
		///   Datum used in finite projections.
		/// </summary>
		public DRAROVEL_CSDatum Datum {
			get { return FDatum; }
			// Assigning a datum recomputes the derived constants immediately through fset_Datum
			// and datumChanged.
			set { DRAROVEL_CSProjAbstract me = this; me.fset_Datum( value ); }
		}

		/// <summary>
		///   Ellipsoid used in finite projections.
		/// </summary>
		public DRAROVEL_CSEllipsoid Ellipsoid {
			get { return FEllipsoid; }
		}

		/// <summary>
		///    Central meridian.
		/// </summary>
		public double CentralMeridian {
			// Reads NaN when the projection does not support a central meridian; the value used
			// for conversion is FLon0, which may lag until the next refresh.
			get{ DRAROVEL_CSProjAbstract me = this; return me.fget_CentralMeridian(); } 
			// A write to an unsupported parameter is silently ignored; a supported one is picked
			// up on the next conversion.
			set{ DRAROVEL_CSProjAbstract me = this; me.fset_CentralMeridian( value ); } 
		}

		/// <summary>
		///    Latitude of Origin. Position along the Central Meridian.
		/// </summary>
		public double LatitudeOfOrigin {
			get{ DRAROVEL_CSProjAbstract me = this; return me.fget_LatitudeOfOrigin(); } 
			set{ DRAROVEL_CSProjAbstract me = this; me.fset_LatitudeOfOrigin( value ); } 
		}

		/// <summary>
		///    X displacement added after projection.
		/// </summary>
		public double FalseEasting {
			get{ DRAROVEL_CSProjAbstract me = this; return me.fget_FalseEasting(); } 
			set{ DRAROVEL_CSProjAbstract me = this; me.fset_FalseEasting( value ); } 
		}

		/// <summary>
		///    Y displacement added after projection.
		/// </summary>
		public double FalseNorthing {
			get{ DRAROVEL_CSProjAbstract me = this; return me.fget_FalseNorthing(); } 
			set{ DRAROVEL_CSProjAbstract me = this; me.fset_FalseNorthing( value ); } 
		}

		/// <summary>
		///   First standard parallel.
		/// </summary>
		public double StandardParallel_1 {
			get{ DRAROVEL_CSProjAbstract me = this; return me.fget_StandardParallel_1(); } 
			set{ DRAROVEL_CSProjAbstract me = this; me.fset_StandardParallel_1( value ); } 
		}

		/// <summary>
		///   Second standard parallel.
		/// </summary>
		public double StandardParallel_2 {
			get{ DRAROVEL_CSProjAbstract me = this; return me.fget_StandardParallel_2(); } 
			set{ DRAROVEL_CSProjAbstract me = this; me.fset_StandardParallel_2( value ); } 
		}

		/// <summary>
		///   Pseudo standard parallel (1st) for pseudo standard parallel projections.
		/// </summary>
		public double PseudoStandardParallel_1 {
			get{ DRAROVEL_CSProjAbstract me = this; return me.fget_PseudoStandardParallel_1(); } 
			set{ DRAROVEL_CSProjAbstract me = this; me.fset_PseudoStandardParallel_1( value ); } 
		}

		/// <summary>
		///   Zone parameter. 
		///   e.g. UTM projection
		/// </summary>
		public int Zone {
			// Reads 0 rather than NaN when zones are not supported.
			get{ DRAROVEL_CSProjAbstract me = this; return me.fget_Zone(); } 
			set{ DRAROVEL_CSProjAbstract me = this; me.fset_Zone( value ); } 
		}

		/// <summary>
		///   Scale factor at CentralMeridian for azimuthal and cylindrical projections.
		/// </summary>
		public double ScaleFactor {
			get{ DRAROVEL_CSProjAbstract me = this; return me.fget_ScaleFactor(); } 
			set{ DRAROVEL_CSProjAbstract me = this; me.fset_ScaleFactor( value ); } 
		}

		/// <summary>
		///    Longitude of center of cone.
		/// </summary>
		public double LongitudeOfCenter {
			get{ DRAROVEL_CSProjAbstract me = this; return me.fget_LongitudeOfCenter(); } 
			set{ DRAROVEL_CSProjAbstract me = this; me.fset_LongitudeOfCenter( value ); } 
		}

		/// <summary>
		///    Latitude of projection's center.
		/// </summary>
		public double LatitudeOfCenter {
			get{ DRAROVEL_CSProjAbstract me = this; return me.fget_LatitudeOfCenter(); } 
			set{ DRAROVEL_CSProjAbstract me = this; me.fset_LatitudeOfCenter( value ); } 
		}

		/// <summary>
		///    Azimuth of center line for some projections.
		/// </summary>
		public double Azimuth {
			get{ DRAROVEL_CSProjAbstract me = this; return me.fget_Azimuth(); } 
			set{ DRAROVEL_CSProjAbstract me = this; me.fset_Azimuth( value ); } 
		}

		/// <summary>
		///   Longitude of point 1. Used in oblique Mercator and Hotine 
		///   Oblique Mercator projections as an alternative to Azimuth.
		/// </summary>
		public double LongitudeOfPoint_1 {
			get{ DRAROVEL_CSProjAbstract me = this; return me.fget_LongitudeOfPoint_1(); } 
			set{ DRAROVEL_CSProjAbstract me = this; me.fset_LongitudeOfPoint_1( value ); } 
		}

		/// <summary>
		///   Latitude of point 1. Used in oblique Mercator and Hotine 
		///   Oblique Mercator projections as an alternative to Azimuth.
		/// </summary>
		public double LatitudeOfPoint_1 {
			get{ DRAROVEL_CSProjAbstract me = this; return me.fget_LatitudeOfPoint_1(); } 
			set{ DRAROVEL_CSProjAbstract me = this; me.fset_LatitudeOfPoint_1( value ); } 
		}

		/// <summary>
		///   Longitude of point 2. Used in Krovak projection. 
		/// </summary>
		public double LongitudeOfPoint_2 {
			get{ DRAROVEL_CSProjAbstract me = this; return me.fget_LongitudeOfPoint_2(); } 
			set{ DRAROVEL_CSProjAbstract me = this; me.fset_LongitudeOfPoint_2( value ); } 
		}

		/// <summary>
		///   Latitude of point 2. Used in Krovak projection. 
		/// </summary>
		public double LatitudeOfPoint_2 {
			get{ DRAROVEL_CSProjAbstract me = this; return me.fget_LatitudeOfPoint_2(); } 
			set{ DRAROVEL_CSProjAbstract me = this; me.fset_LatitudeOfPoint_2( value ); } 
		}

		/// <summary>
		///   Scale factor for the x-coordinate.
		/// </summary>
		public double XScale {
			get{ DRAROVEL_CSProjAbstract me = this; return me.fget_XScale(); } 
			set{ DRAROVEL_CSProjAbstract me = this; me.fset_XScale( value ); } 
		}

		/// <summary>
		///   Scale factor for the y-coordinate.
		/// </summary>
		public double YScale {
			get{ DRAROVEL_CSProjAbstract me = this; return me.fget_YScale(); } 
			set{ DRAROVEL_CSProjAbstract me = this; me.fset_YScale( value ); } 
		}

		/// <summary>
		///   Rotation angle of XY plane rotation.
		/// </summary>
		public double XYPlaneRotation {
			get{ DRAROVEL_CSProjAbstract me = this; return me.fget_XYPlaneRotation(); } 
			set{ DRAROVEL_CSProjAbstract me = this; me.fset_XYPlaneRotation( value ); } 
		}

		/// <summary>
		///   Custom parameter 1 definition.
		/// </summary>
		public double Custom1 {
			get{ DRAROVEL_CSProjAbstract me = this; return me.fget_Custom1(); } 
			set{ DRAROVEL_CSProjAbstract me = this; me.fset_Custom1( value ); } 
		}
		
		/// <summary>
		///   Custom parameter 1 description.
		///   Read-only.
		/// </summary>
		public string Custom1Name {
			// Read-only; reads as an empty string when Custom1 is not among the supported
			// parameters.
			get{ DRAROVEL_CSProjAbstract me = this; return me.fget_Custom1Name(); } 
		}

		/// <summary>
		///   Custom parameter 2 definition.
		/// </summary>
		public double Custom2 {
			get{ DRAROVEL_CSProjAbstract me = this; return me.fget_Custom2(); } 
			set{ DRAROVEL_CSProjAbstract me = this; me.fset_Custom2( value ); } 
		}
		
		/// <summary>
		///   Custom parameter 2 description.
		///   Read-only.
		/// </summary>
		public string Custom2Name {
			get{ DRAROVEL_CSProjAbstract me = this; return me.fget_Custom2Name(); } 
		}

		/// <summary>
		///   Custom parameter 3 definition.
		/// </summary>
		public double Custom3 {
			get{ DRAROVEL_CSProjAbstract me = this; return me.fget_Custom3(); } 
			set{ DRAROVEL_CSProjAbstract me = this; me.fset_Custom3( value ); } 
		}
		
		/// <summary>
		///   Custom parameter 3 description.
		///   Read-only.
		/// </summary>
		public string Custom3Name {
			get{ DRAROVEL_CSProjAbstract me = this; return me.fget_Custom3Name(); } 
		}

		/// <summary>
		///   Custom parameter 4 definition.
		/// </summary>
		public double Custom4 {
			get{ DRAROVEL_CSProjAbstract me = this; return me.fget_Custom4(); } 
			set{ DRAROVEL_CSProjAbstract me = this; me.fset_Custom4( value ); } 
		}
		
		/// <summary>
		///   Custom parameter 4 description.
		///   Read-only.
		/// </summary>
		public string Custom4Name {
			get{ DRAROVEL_CSProjAbstract me = this; return me.fget_Custom4Name(); } 
		}

		/// <summary>
		///   Custom parameter 5 definition.
		/// </summary>
		public double Custom5 {
			get{ DRAROVEL_CSProjAbstract me = this; return me.fget_Custom5(); } 
			set{ DRAROVEL_CSProjAbstract me = this; me.fset_Custom5( value ); } 
		}
		
		/// <summary>
		///   Custom parameter 5 description.
		///   Read-only.
		/// </summary>
		public string Custom5Name {
			get{ DRAROVEL_CSProjAbstract me = this; return me.fget_Custom5Name(); } 
		}

		/// <summary>
		///   Custom parameter 6 definition.
		/// </summary>
		public double Custom6 {
			get{ DRAROVEL_CSProjAbstract me = this; return me.fget_Custom6(); } 
			set{ DRAROVEL_CSProjAbstract me = this; me.fset_Custom6( value ); } 
		}
		
		/// <summary>
		///   Custom parameter 6 description.
		///   Read-only.
		/// </summary>
		public string Custom6Name {
			get{ DRAROVEL_CSProjAbstract me = this; return me.fget_Custom6Name(); } 
		}

		/// <summary>
		///    Store currently set set of parameters into DRAROVEL_CSProjParameters type.
		/// </summary>
		public DRAROVEL_CSProjParameters Parameters {
			// Builds a fresh struct on each read, with NaN (or 0 for Zone) for every unsupported
			// entry.
			get{ DRAROVEL_CSProjAbstract me = this; return me.fget_Parameters(); } 
			// Copies only the supported entries into FParameters, then flags a refresh for the
			// next conversion.
			set{ DRAROVEL_CSProjAbstract me = this; me.fset_Parameters( value ); } 
		}
		#endregion

		#region Meta


		/// <summary>
		/// MetaFactory.
		/// </summary>
		public new class MetaClass
		{
			/// <summary>
			/// Single shared instance; GetMetaClass returns it for this class.
			/// </summary>
			public static readonly DRAROVEL_CSProjAbstract.MetaClass Instance = new DRAROVEL_CSProjAbstract.MetaClass();

			protected internal MetaClass(  )
			{
			}

			/// <summary>
			/// Virtual so that a subclass's meta class can report its own concrete type.
			/// </summary>
			public virtual System.Type ActualType()
			{
				return typeof( DRAROVEL_CSProjAbstract );
			}

			/// <summary>
			/// Lets a meta class instance be used wherever a System.Type is expected, by returning
			/// ActualType().
			/// </summary>
			public static implicit operator System.Type( DRAROVEL_CSProjAbstract.MetaClass aInst )
			{
				return aInst.ActualType();
			}

			public virtual object @new( int _epsg, string _wkt )
			{
				// This base meta class cannot build an instance, because the projection class is
				// abstract; calling it throws.
				throw new Exception( "abstract method" );
			}
		}

		/// <summary>
		/// Instance() object.
		/// </summary>
		public new virtual DRAROVEL_CSProjAbstract.MetaClass GetMetaClass()
		{
			// Declared with new virtual, so it hides the base class's method of the same name
			// while letting subclasses override it in turn.
			return DRAROVEL_CSProjAbstract.MetaClass.Instance;
		}
		#endregion
	}

}
