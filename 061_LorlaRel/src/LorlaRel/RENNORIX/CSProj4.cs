/*
 * Sets up a family of map projections. Four classes extend
 * DRAROVEL_CSProjMillerOblatedStereographic and only supply settings: a default central meridian
 * and latitude of origin, an array of mT8 coefficient pairs, and a datumChanged override that
 * fixes the radius, eccentricity, sinChi0, cosChi0 and the validity range.
 * DRAROVEL_CSProjMollweide projects and unprojects with three constants, FCx, FCy and FCp, and the
 * two Wagner classes reuse that math with other constants. Each constructor fills its fields first
 * and calls datumChanged last, so the override sees the new values. Each class pairs CreateCopy
 * with a nested MetaClass singleton that builds instances from an EPSG code and WKT text.
 */
using System;
using System.Windows;
using System.Windows.Markup;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using System.Windows.Threading;

using LorlaRel.RTL;

namespace LorlaRel.RENNORIX {
	/// <summary>
	/// Sphere-only variant (FIsEllipsoid false) with a three-entry coefficient array and its origin
	/// at -165° longitude and -10° latitude. It overrides no projection method, so forward and
	/// inverse come from the base class.
	/// </summary>
	public class DRAROVEL_CSProjLeeOblatedStereographic : DRAROVEL_CSProjMillerOblatedStereographic{
		/// <summary>
		/// Runs the base recalculation and then only sets the validity range. Unlike GS48, it
		/// leaves the radius, eccentricity, sinChi0 and cosChi0 as the base computed them.
		/// </summary>
		protected internal override void datumChanged(){
			base.datumChanged(  );
			this.set_Validity(FParameters.CentralMeridian,1.570621793869697,-3.141418120664594,3.141418120664594, FParameters.LatitudeOfOrigin,1.570621793869697,-1.570621793869697,1.570621793869697);
		}
		/// <summary>
		/// Settings are stored before the final datumChanged call, so the validity range is built
		/// from the -165° meridian and -10° origin set here.
		/// </summary>
		public DRAROVEL_CSProjLeeOblatedStereographic(int _epsg, String _wkt):base(  _epsg, _wkt){
			this.FSubtype = DRAROVEL_CSProjType.AzimuthalModified;
			this.FParametersSet = 15;
			this.FIsPureCylindrical = false;
			this.FIsRevertible = true;
			this.FIsEllipsoid = false;
			this.FIsSpheroid = true;
			this.FDescription = "";
			this.FParameters.CentralMeridian = LorlaRel.RTL.__Global.DegToRad( -165 );
			this.FParameters.LatitudeOfOrigin = LorlaRel.RTL.__Global.DegToRad( -10 );
			// Array.Resize keeps any entries already present and default-fills new ones. All three
			// slots are then overwritten, the middle one with a zero pair.
			System.Array.Resize( ref coefficients, 3 );
			coefficients[0] = LorlaRel.RTL.__Global.mT8( 0.721316, 0 );
			coefficients[1] = LorlaRel.RTL.__Global.mT8( 0, 0 );
			coefficients[2] = LorlaRel.RTL.__Global.mT8( -0.0088162, -0.00617325 );
			this.datumChanged();
		}
		/// <summary>
		/// Builds a fresh instance from EPSG and WKT alone. The copy runs the constructor again and
		/// gets its fixed meridian, origin and coefficients; no fields are copied from this
		/// instance.
		/// </summary>
		public override DRAROVEL_CSProjAbstract CreateCopy(  ){
			DRAROVEL_CSProjAbstract result = new DRAROVEL_CSProjLeeOblatedStereographic( this.EPSG, this.WKT);
			return result;
		}
		public class MetaClass : DRAROVEL_CSProjMillerOblatedStereographic.MetaClass{
			public new static readonly MetaClass Instance = new MetaClass();
			protected internal MetaClass():base() {}
			public override Type ActualType(  ) {
				return typeof( DRAROVEL_CSProjLeeOblatedStereographic );
			}
			public override Object @new( int _epsg, String _wkt ) {
				return new DRAROVEL_CSProjLeeOblatedStereographic( _epsg, _wkt );
			}
		}
		/// <summary>
		/// Returns the nested singleton, so a caller holding only a base reference reaches this
		/// class's factory.
		/// </summary>
		public override DRAROVEL_CSProjAbstract.MetaClass GetMetaClass(  ) {
			return MetaClass.Instance;
		}
	}

	/// <summary>
	/// Sphere-only variant centred on -96° longitude and 39° latitude. Its five-entry coefficient
	/// array has zero pairs at the odd indices.
	/// </summary>
	public class DRAROVEL_CSProjGS48 : DRAROVEL_CSProjMillerOblatedStereographic{
		protected internal override void datumChanged(){
			base.datumChanged(  );
			// This is always spherical: FEccentricitySq is forced to zero and the radius is fixed at 6370997
			// m whatever the datum says. FRecipSemiMajor is its reciprocal, about 1.5696e-7.
			FEccentricitySq = 0;
			FSemiMajor = 6370997;
			FRecipSemiMajor =(  1 / FSemiMajor );
			FOneEs = 0;
			FRecipOneEs = 0;
			// The sphere is forced, so FLat0 feeds sinChi0 and cosChi0 with no conformal
			// conversion; 39° gives about 0.6293 and 0.7771.
			var T = FLat0;
			LorlaRel.RTL.__Global.SinCos(T, ref sinChi0, ref cosChi0);
			this.set_Validity(FParameters.CentralMeridian,0.785223630472249, FParameters.LatitudeOfOrigin,0.785223630472249);
		}
		public DRAROVEL_CSProjGS48(int _epsg, String _wkt):base(  _epsg, _wkt){
			this.FSubtype = DRAROVEL_CSProjType.AzimuthalModified;
			this.FParametersSet = 12;
			this.FIsPureCylindrical = false;
			this.FIsRevertible = true;
			this.FIsEllipsoid = false;
			this.FIsSpheroid = true;
			this.FDescription = "(Modified Stereographic For 48 U.S.)";
			this.FParameters.CentralMeridian = LorlaRel.RTL.__Global.DegToRad( -96 );
			this.FParameters.LatitudeOfOrigin = LorlaRel.RTL.__Global.DegToRad( 39 );
			// The coefficients are set once here rather than in datumChanged, because they are the
			// same for every datum; GS50 and the Alaska class set theirs in datumChanged.
			System.Array.Resize( ref coefficients, 5 );
			coefficients[0] = LorlaRel.RTL.__Global.mT8( 0.98879, 0 );
			coefficients[1] = LorlaRel.RTL.__Global.mT8( 0, 0 );
			coefficients[2] = LorlaRel.RTL.__Global.mT8( -0.050909, 0 );
			coefficients[3] = LorlaRel.RTL.__Global.mT8( 0, 0 );
			coefficients[4] = LorlaRel.RTL.__Global.mT8( 0.075528, 0 );
			this.datumChanged();
		}
		public override DRAROVEL_CSProjAbstract CreateCopy(  ){
			DRAROVEL_CSProjAbstract result = new DRAROVEL_CSProjGS48( this.EPSG, this.WKT);
			return result;
		}
		public class MetaClass : DRAROVEL_CSProjMillerOblatedStereographic.MetaClass{
			public new static readonly MetaClass Instance = new MetaClass();
			protected internal MetaClass():base() {}
			public override Type ActualType(  ) {
				return typeof( DRAROVEL_CSProjGS48 );
			}
			public override Object @new( int _epsg, String _wkt ) {
				return new DRAROVEL_CSProjGS48( _epsg, _wkt );
			}
		}
		public override DRAROVEL_CSProjAbstract.MetaClass GetMetaClass(  ) {
			return MetaClass.Instance;
		}
	}

	/// <summary>
	/// Supports both an ellipsoid and a sphere (FIsEllipsoid and FIsSpheroid both true).
	/// datumChanged picks the coefficient set and radius each time the datum changes; the
	/// constructor does not.
	/// </summary>
	public class DRAROVEL_CSProjGS50 : DRAROVEL_CSProjMillerOblatedStereographic{
		protected internal override void datumChanged(){
			base.datumChanged(  );
			// Resizing here gives either branch a ten-slot array, and both branches overwrite
			// every slot.
			System.Array.Resize( ref coefficients, 10 );
			Double slca, psi;
			// A nonzero FEccentricitySq after base.datumChanged selects the ellipsoidal coefficient set. That
			// branch also overwrites the radius and FEccentricitySq itself, so the datum's own ellipsoid
			// values are replaced here.
			if( FEccentricitySq !=0.0 ){
				FSemiMajor = 6378206.4;
				FEccentricitySq = 0.00676866;
				FEccentricity = LorlaRel.RTL.__Global.Sqrt(FEccentricitySq);
				coefficients[0] = LorlaRel.RTL.__Global.mT8( 0.9827497, 0 );
				coefficients[1] = LorlaRel.RTL.__Global.mT8( 0.0210669, 0.0053804 );
				coefficients[2] = LorlaRel.RTL.__Global.mT8( -0.1031415, -0.0571664 );
				coefficients[3] = LorlaRel.RTL.__Global.mT8( -0.0323337, -0.0322847 );
				coefficients[4] = LorlaRel.RTL.__Global.mT8( 0.0502303, 0.1211983 );
				coefficients[5] = LorlaRel.RTL.__Global.mT8( 0.0251805, 0.0895678 );
				coefficients[6] = LorlaRel.RTL.__Global.mT8( -0.0012315, -0.1416121 );
				coefficients[7] = LorlaRel.RTL.__Global.mT8( 0.0072202, -0.1317091 );
				coefficients[8] = LorlaRel.RTL.__Global.mT8( -0.0194029, 0.0759677 );
				coefficients[9] = LorlaRel.RTL.__Global.mT8( -0.0210072, 0.0834037 );
				// slca = e * sin(lat0) feeds the conformal latitude of the origin. The result psi,
				// not the geodetic latitude, is what supplies sinChi0 and cosChi0 below.
				slca = FEccentricity * LorlaRel.RTL.__Global.Sin(FLat0);
				psi = 2 * LorlaRel.RTL.__Global.ArcTan(LorlaRel.RTL.__Global.Tan((1.5707963267948966 + FLat0) * 0.5) * LorlaRel.RTL.__Global.Power(((1 - slca) / (1 + slca)) , (FEccentricity * 0.5))) - 1.5707963267948966;
			} else {
				// Spherical branch: the radius is fixed at 6370997 m, the eccentricity stays zero
				// and the origin latitude is taken as psi unchanged.
				FSemiMajor = 6370997;
				coefficients[0] = LorlaRel.RTL.__Global.mT8( 0.984299, 0 );
				coefficients[1] = LorlaRel.RTL.__Global.mT8( 0.0211642, 0.0037608 );
				coefficients[2] = LorlaRel.RTL.__Global.mT8( -0.1036018, -0.0575102 );
				coefficients[3] = LorlaRel.RTL.__Global.mT8( -0.0329095, -0.0320119 );
				coefficients[4] = LorlaRel.RTL.__Global.mT8( 0.0499471, 0.1223335 );
				coefficients[5] = LorlaRel.RTL.__Global.mT8( 0.026046, 0.0899805 );
				coefficients[6] = LorlaRel.RTL.__Global.mT8( 0.0007388, -0.1435792 );
				coefficients[7] = LorlaRel.RTL.__Global.mT8( 0.0075848, -0.1334108 );
				coefficients[8] = LorlaRel.RTL.__Global.mT8( -0.0216473, 0.0776645 );
				coefficients[9] = LorlaRel.RTL.__Global.mT8( -0.0225161, 0.0853673 );
				psi = FLat0;
			} 
			// Whichever branch ran, FOneEs and FRecipOneEs both end up zero.
			FOneEs = 0;
			FRecipOneEs = FOneEs;
			// Overwrites whatever base.datumChanged left in sinChi0 and cosChi0 with values
			// derived from psi.
			LorlaRel.RTL.__Global.SinCos(psi, ref sinChi0, ref cosChi0);
			this.set_Validity(FParameters.CentralMeridian,0.610690705272816, FParameters.LatitudeOfOrigin,0.610690705272816);
		}
		/// <summary>
		/// No coefficients are set here. The closing datumChanged fills them for the -120° meridian
		/// and 45° origin.
		/// </summary>
		public DRAROVEL_CSProjGS50(int _epsg, String _wkt):base(  _epsg, _wkt){
			this.FSubtype = DRAROVEL_CSProjType.AzimuthalModified;
			this.FParametersSet = 12;
			this.FIsPureCylindrical = false;
			this.FIsRevertible = true;
			this.FIsEllipsoid = true;
			this.FIsSpheroid = true;
			this.FDescription = "(Modified Stereographic For 50 U.S.)";
			this.FParameters.CentralMeridian = LorlaRel.RTL.__Global.DegToRad( -120 );
			this.FParameters.LatitudeOfOrigin = LorlaRel.RTL.__Global.DegToRad( 45 );
			this.datumChanged();
		}
		public override DRAROVEL_CSProjAbstract CreateCopy(  ){
			DRAROVEL_CSProjAbstract result = new DRAROVEL_CSProjGS50( this.EPSG, this.WKT);
			return result;
		}
		public class MetaClass : DRAROVEL_CSProjMillerOblatedStereographic.MetaClass{
			public new static readonly MetaClass Instance = new MetaClass();
			protected internal MetaClass():base() {}
			public override Type ActualType(  ) {
				return typeof( DRAROVEL_CSProjGS50 );
			}
			public override Object @new( int _epsg, String _wkt ) {
				return new DRAROVEL_CSProjGS50( _epsg, _wkt );
			}
		}
		public override DRAROVEL_CSProjAbstract.MetaClass GetMetaClass(  ) {
			return MetaClass.Instance;
		}
	}

	/// <summary>
	/// Follows the same scheme as GS50: datumChanged chooses ellipsoid or sphere from the
	/// eccentricity, and the default origin is -152° longitude and 64° latitude.
	/// </summary>
	public class DRAROVEL_CSProjModifiedStererographicsForAlaska : DRAROVEL_CSProjMillerOblatedStereographic{
		protected internal override void datumChanged(){
			base.datumChanged(  );
			System.Array.Resize( ref coefficients, 10 );
			Double slca, psi;
			if( FEccentricitySq !=0.0 ){
				FSemiMajor = 6378206.4;
				FEccentricitySq = 0.00676866;
				FEccentricity = LorlaRel.RTL.__Global.Sqrt(FEccentricitySq);
				coefficients[0] = LorlaRel.RTL.__Global.mT8( 0.9945303, 0 );
				coefficients[1] = LorlaRel.RTL.__Global.mT8( 0.0052083, -0.0027404 );
				coefficients[2] = LorlaRel.RTL.__Global.mT8( 0.0072721, 0.0048181 );
				coefficients[3] = LorlaRel.RTL.__Global.mT8( -0.0151089, -0.1932526 );
				coefficients[4] = LorlaRel.RTL.__Global.mT8( 0.0642675, -0.1381226 );
				coefficients[5] = LorlaRel.RTL.__Global.mT8( 0.3582802, -0.2884586 );
				// Worked example for the default origin: with e² = 0.00676866, e ≈ 0.08227 and sin
				// 64° ≈ 0.8988, so slca ≈ 0.07395, and psi comes out near 63.85°, slightly below
				// the geodetic 64°.
				slca = FEccentricity * LorlaRel.RTL.__Global.Sin(FLat0);
				psi = 2 * LorlaRel.RTL.__Global.ArcTan(LorlaRel.RTL.__Global.Tan((1.5707963267948966 + FLat0) * 0.5) * LorlaRel.RTL.__Global.Power(((1 - slca) / (1 + slca)) , (FEccentricity * 0.5))) - 1.5707963267948966;
			} else {
				FSemiMajor = 6370997;
				coefficients[0] = LorlaRel.RTL.__Global.mT8( 0.9972523, 0 );
				coefficients[1] = LorlaRel.RTL.__Global.mT8( 0.0052513, -0.0041175 );
				coefficients[2] = LorlaRel.RTL.__Global.mT8( 0.0074606, 0.0048125 );
				coefficients[3] = LorlaRel.RTL.__Global.mT8( -0.0153783, -0.1968253 );
				coefficients[4] = LorlaRel.RTL.__Global.mT8( 0.0636871, -0.1408027 );
				coefficients[5] = LorlaRel.RTL.__Global.mT8( 0.3660976, -0.2937382 );
				// On a sphere the conformal and geodetic latitudes coincide, so no conversion is
				// done.
				psi = FLat0;
			} 
			FOneEs = 0;
			FRecipOneEs = FOneEs;
			LorlaRel.RTL.__Global.SinCos(psi, ref sinChi0, ref cosChi0);
			this.set_Validity(FParameters.CentralMeridian,0.3488913174736665, FParameters.LatitudeOfOrigin,0.3488913174736665, -1.570621793869697,1.570621793869697);
		}
		public DRAROVEL_CSProjModifiedStererographicsForAlaska(int _epsg, String _wkt):base(  _epsg, _wkt){
			this.FSubtype = DRAROVEL_CSProjType.AzimuthalModified;
			this.FParametersSet = 15;
			this.FIsPureCylindrical = false;
			this.FIsRevertible = true;
			this.FIsEllipsoid = true;
			this.FIsSpheroid = true;
			this.FDescription = "";
			this.FParameters.CentralMeridian = LorlaRel.RTL.__Global.DegToRad( -152 );
			this.FParameters.LatitudeOfOrigin = LorlaRel.RTL.__Global.DegToRad( 64 );
			this.datumChanged();
		}
		public override DRAROVEL_CSProjAbstract CreateCopy(  ){
			DRAROVEL_CSProjAbstract result = new DRAROVEL_CSProjModifiedStererographicsForAlaska( this.EPSG, this.WKT);
			return result;
		}
		public class MetaClass : DRAROVEL_CSProjMillerOblatedStereographic.MetaClass{
			public new static readonly MetaClass Instance = new MetaClass();
			protected internal MetaClass():base() {}
			public override Type ActualType(  ) {
				return typeof( DRAROVEL_CSProjModifiedStererographicsForAlaska );
			}
			public override Object @new( int _epsg, String _wkt ) {
				return new DRAROVEL_CSProjModifiedStererographicsForAlaska( _epsg, _wkt );
			}
		}
		public override DRAROVEL_CSProjAbstract.MetaClass GetMetaClass(  ) {
			return MetaClass.Instance;
		}
	}

	/// <summary>
	/// Pseudocylindrical projection on a sphere. Forward solves x + sin x = FCp·sin(lat) by
	/// Newton's method and halves x to get an auxiliary angle. Inverse reverses the closed-form
	/// steps. FCx, FCy and FCp are its only state beyond the base class.
	/// </summary>
	public class DRAROVEL_CSProjMollweide : DRAROVEL_CSProjAbstract{
		/// <summary>
		/// Horizontal scale: x = FCx · longitude · cos(auxiliary angle).
		/// </summary>
		internal Double FCx;
		/// <summary>
		/// Vertical scale: y = FCy · sin(auxiliary angle).
		/// </summary>
		internal Double FCy;
		/// <summary>
		/// Right-hand constant of the auxiliary-angle equation, equal to p2 + sin(p2).
		/// </summary>
		internal Double FCp;
		protected internal override void datumChanged(){
			base.datumChanged(  );
			this.set_Validity(FParameters.CentralMeridian,3.141418120664594, 0, 1.570621793869697);
		}
		public DRAROVEL_CSProjMollweide(int _epsg, String _wkt):base(  _epsg, _wkt){
			this.FSubtype = DRAROVEL_CSProjType.Pseudocylindrical;
			this.FParametersSet = 13;
			this.FIsPureCylindrical = false;
			this.FIsRevertible = true;
			this.FIsEllipsoid = false;
			this.FIsSpheroid = true;
			this.FDescription = "";
			Double r, sp, p2;
			// With p = π/2: p2 = π, sp = 1 and sin(p2) ≈ 0, so r = √2 ≈ 1.4142, FCx ≈ 0.9003, FCy
			// ≈ 1.4142 and FCp ≈ π.
			Double p = 1.5707963267948966;
			p2 = ( p + p );
			sp = LorlaRel.RTL.__Global.Sin(p);
			r = LorlaRel.RTL.__Global.Sqrt( 6.283185307179586 * sp / ( p2 + LorlaRel.RTL.__Global.Sin(p2) ) );
			this.FCx = (  2 * r / 3.141592653589793 );
			this.FCy = (  r / sp );
			this.FCp = (  p2 + LorlaRel.RTL.__Global.Sin(p2) );
			// Called after the constants are set. When a Wagner subclass is constructed, this
			// virtual call reaches the subclass override before the subclass constructor body has
			// run.
			this.datumChanged();
		}
		public override DRAROVEL_CSProjAbstract CreateCopy(  ){
			DRAROVEL_CSProjAbstract result = new DRAROVEL_CSProjMollweide( this.EPSG, this.WKT);
			return result;
		}
		public override void Project3D_Ref( ref DRAROVEL_Point3D _coords){
			Double k, v;
			Int32 i;
			Double lam_p = default(  Double );
			Double phi_p = default(  Double );
			this.projectPre(  _coords, ref lam_p, ref phi_p);
			// When FIsValid is false, the point is written as 1.7e+308 on both axes instead of being
			// projected; callers see this huge value, not an exception.
			if( !this.FIsValid ){
				this.projectPost(  ref _coords, 1.7e+308, 1.7e+308);
			} else {
				// k is the right-hand side. phi_p, seeded with the latitude, becomes the unknown x
				// and converges to twice the auxiliary angle.
				k = ( this.FCp * LorlaRel.RTL.__Global.Sin(phi_p) );
				// At most ten Newton steps. The loop breaks before decrementing, so i stays above
				// zero whenever a step fell under 1e-7.
				i = 10;
				while( i > 0 ){
					// Newton step for f(x) = x + sin x - k with derivative 1 + cos x. As x nears
					// ±π the derivative tends to zero and convergence slows.
					v = ( (phi_p + LorlaRel.RTL.__Global.Sin(phi_p) - k) / (1 + LorlaRel.RTL.__Global.Cos(phi_p)) );
					phi_p -= v;
					if( LorlaRel.RTL.__Global.Abs(v) < 0.0000001 ) break;
					i -= 1;
				}
				// If all ten steps run without converging, the angle is clamped to ±π/2 by its
				// sign. That value is already the auxiliary angle, so it is not halved.
				if( i==0 ) {
					if(  phi_p < 0 ){
						phi_p = -1.5707963267948966;
					} else {
						phi_p = 1.5707963267948966;
					}
				} else {
					phi_p = (  phi_p * 0.5 );
				} 
				// Example for Mollweide at latitude 0 with lam_p = 1: k = 0, the first step is
				// zero and breaks, so x ≈ 0.9003 and y = 0.
				Double x = ( this.FCx * lam_p * LorlaRel.RTL.__Global.Cos(phi_p) );
				Double y = ( this.FCy * LorlaRel.RTL.__Global.Sin(phi_p) );
				this.projectPost(  ref _coords, x, y);
			} 
		}
		/// <summary>
		/// Inverts the forward formulas: theta comes from y, the longitude from x and cos theta,
		/// then the latitude from sin(lat) = (2θ + sin 2θ) / FCp.
		/// </summary>
		public override void Unproject3D_Ref( ref DRAROVEL_Point3D _coords){
			Double theta, lam_p = default(  Double );
			Double phi_p = default(  Double );
			this.unprojectPre(  _coords, ref lam_p, ref phi_p);
			// aasin is applied to the ratio before it is used as an angle. The same is done below
			// for the latitude, so values slightly out of range from rounding are treated the same
			// way in both places.
			theta = aasin(  (  phi_p / this.FCy ));
			// Uses theta from the line above. For the earlier example, x ≈ 0.9003 and y = 0 give
			// theta = 0 and lam = 1.
			Double lam = ( lam_p / ( this.FCx * LorlaRel.RTL.__Global.Cos(theta) ) );
			// Doubling recovers the x + sin x form that the forward direction solves.
			theta = (  theta + theta );
			theta = aasin(  ( (theta + LorlaRel.RTL.__Global.Sin(theta)) / this.FCp ));
			this.unprojectPost( ref _coords, lam, theta);
		}
		public class MetaClass : DRAROVEL_CSProjAbstract.MetaClass{
			public new static readonly MetaClass Instance = new MetaClass();
			protected internal MetaClass():base() {}
			public override Type ActualType(  ) {
				return typeof( DRAROVEL_CSProjMollweide );
			}
			public override Object @new( int _epsg, String _wkt ) {
				return new DRAROVEL_CSProjMollweide( _epsg, _wkt );
			}
		}
		public override DRAROVEL_CSProjAbstract.MetaClass GetMetaClass(  ) {
			return MetaClass.Instance;
		}
	}

	/// <summary>
	/// Reuses the Mollweide formulas with p = π/3 instead of π/2; only the three constants differ.
	/// </summary>
	public class DRAROVEL_CSProjWagner_IV : DRAROVEL_CSProjMollweide{
		protected internal override void datumChanged(){
			base.datumChanged(  );
			this.set_Validity(FParameters.CentralMeridian,3.141418120664594, 0, 1.570621793869697);
		}
		/// <summary>
		/// The Mollweide base constructor has already filled FCx, FCy and FCp for π/2 and called
		/// datumChanged. This body overwrites them and calls datumChanged again.
		/// </summary>
		public DRAROVEL_CSProjWagner_IV(int _epsg, String _wkt):base(  _epsg, _wkt){
			this.FSubtype = DRAROVEL_CSProjType.Pseudocylindrical;
			this.FParametersSet = 29;
			this.FIsPureCylindrical = false;
			this.FIsRevertible = true;
			this.FIsEllipsoid = false;
			this.FIsSpheroid = true;
			this.FDescription = "";
			Double r, sp, p2;
			// With p = π/3: p2 ≈ 2.0944 and sp = sin(p2) ≈ 0.8660, so r ≈ 1.3557, FCx ≈ 0.8631,
			// FCy ≈ 1.5655 and FCp ≈ 2.9604.
			Double p = 1.0471975511965976;
			p2 = ( p + p );
			sp = LorlaRel.RTL.__Global.Sin(p);
			r = LorlaRel.RTL.__Global.Sqrt( 6.283185307179586 * sp / ( p2 + LorlaRel.RTL.__Global.Sin(p2) ) );
			this.FCx = (  2 * r / 3.141592653589793 );
			this.FCy = (  r / sp );
			this.FCp = (  p2 + LorlaRel.RTL.__Global.Sin(p2) );
			this.datumChanged();
		}
		public override DRAROVEL_CSProjAbstract CreateCopy(  ){
			DRAROVEL_CSProjAbstract result = new DRAROVEL_CSProjWagner_IV( this.EPSG, this.WKT);
			return result;
		}
		/// <summary>
		/// new hides the MetaClass inherited from DRAROVEL_CSProjMollweide, so the name MetaClass
		/// inside this class means its own factory.
		/// </summary>
		public new class MetaClass : DRAROVEL_CSProjMollweide.MetaClass{
			public new static readonly MetaClass Instance = new MetaClass();
			protected internal MetaClass():base() {}
			public override Type ActualType(  ) {
				return typeof( DRAROVEL_CSProjWagner_IV );
			}
			public override Object @new( int _epsg, String _wkt ) {
				return new DRAROVEL_CSProjWagner_IV( _epsg, _wkt );
			}
		}
		public override DRAROVEL_CSProjAbstract.MetaClass GetMetaClass(  ) {
			return MetaClass.Instance;
		}
	}

	/// <summary>
	/// Same Mollweide formulas, with FCx, FCy and FCp given directly instead of derived from p.
	/// </summary>
	public class DRAROVEL_CSProjWagner_V : DRAROVEL_CSProjMollweide{
		protected internal override void datumChanged(){
			base.datumChanged(  );
			this.set_Validity(FParameters.CentralMeridian,3.141418120664594, 0, 1.570621793869697);
		}
		public DRAROVEL_CSProjWagner_V(int _epsg, String _wkt):base(  _epsg, _wkt){
			this.FSubtype = DRAROVEL_CSProjType.Pseudocylindrical;
			this.FParametersSet = 29;
			this.FIsPureCylindrical = false;
			this.FIsRevertible = true;
			this.FIsEllipsoid = false;
			this.FIsSpheroid = true;
			this.FDescription = "";
			// These replace the Mollweide values the base constructor set. FCp = 3.00896 is below
			// Mollweide's π, so k stays slightly smaller at every latitude.
			this.FCx = 0.90977;
			this.FCy = 1.65014;
			this.FCp = 3.00896;
			this.datumChanged();
		}
		public override DRAROVEL_CSProjAbstract CreateCopy(  ){
			DRAROVEL_CSProjAbstract result = new DRAROVEL_CSProjWagner_V( this.EPSG, this.WKT);
			return result;
		}
		public new class MetaClass : DRAROVEL_CSProjMollweide.MetaClass{
			public new static readonly MetaClass Instance = new MetaClass();
			protected internal MetaClass():base() {}
			public override Type ActualType(  ) {
				return typeof( DRAROVEL_CSProjWagner_V );
			}
			public override Object @new( int _epsg, String _wkt ) {
				return new DRAROVEL_CSProjWagner_V( _epsg, _wkt );
			}
		}
		public override DRAROVEL_CSProjAbstract.MetaClass GetMetaClass(  ) {
			return MetaClass.Instance;
		}
	}
}
