/*
 * Computes a family of spherical conic projections that share one polar layout, with the formulas
 * chosen by projCase. datumChanged turns the two standard parallels into a half spread and a mean.
 * From those it fills coneConstant, rhoCenter and rhoOrigin, plus cotCenter and cosDelta for the
 * perspective case. Project3D_Ref and Unproject3D_Ref only read these fields, so they are current
 * only after datumChanged has run with the present parameters. Subclasses change only projCase,
 * the default parallels and the validity ranges.
 */
using System ;
using LorlaRel.RTL ;
namespace LorlaRel.RENNORIX
{
	/// <summary>
	///   Euler map projection.
	/// </summary>
	public class DRAROVEL_CSProjEuler : DRAROVEL_CSProjAbstract
	{
			/// <summary>
			/// Multiplies the angle from projectPre before it is used as the polar angle, and the
			/// inverse divides by it. The zero-centre check in datumChanged keeps it from being
			/// zero.
			/// </summary>
			internal    double coneConstant   ;
			internal    double rhoCenter      ;
			/// <summary>
			/// For every case except Tissot (5), this equals the radius at FLat0. A point at FLat0
			/// with a zero angle therefore projects to y 0, because y is rhoOrigin minus the radius
			/// times the cosine of the angle.
			/// </summary>
			internal    double rhoOrigin      ;
			/// <summary>
			///   Center.
			/// </summary>
			internal    double centerParallel;
			internal    double cotCenter, cosDelta;
			/// <summary>
			///   Case.
			/// </summary>
			internal    int     projCase       ;
            
		    /// <inheritdoc/>
			protected internal override void datumChanged() {
				base.datumChanged();

				double half_pi = 1.5707963267948966 ;

				double delta_Ph, delta_Ph_2  ;
				double sinphi;
				double cosphi ;
                
				// delta_Ph ends as half of StandardParallel_2 minus StandardParallel_1, so it is
				// negative when the first parallel is the larger. With 30° and 60°, delta_Ph is
				// 15° (0.2618 rad) and the centre is 45° (0.7854 rad).
				delta_Ph    = FParameters.StandardParallel_1 ;
				delta_Ph_2  = FParameters.StandardParallel_2 ;
				delta_Ph    = 0.5 * ( delta_Ph_2 - delta_Ph ) ;
				centerParallel = 0.5 * ( delta_Ph_2 + FParameters.StandardParallel_1 ) ;

				// Equal parallels, or parallels mirrored about the equator such as 30° and -30°,
				// give a zero here. The cases divide by delta_Ph and by tan of centerParallel, so
				// FError 101 is set and the derived fields keep their earlier values.
				if ( ( LorlaRel.RTL.__Global.Abs( delta_Ph ) < 1e-7 ) || ( LorlaRel.RTL.__Global.Abs( centerParallel ) < 1e-7 ) ) {
					FError = 101 ;
					return ;
				}

				switch ( projCase ) {
					case 5: // Tissot
						coneConstant = LorlaRel.RTL.__Global.Sin( centerParallel ) ;
						cosphi = LorlaRel.RTL.__Global.Cos(delta_Ph) ;
						rhoCenter = ( coneConstant / cosphi ) + ( cosphi / coneConstant ) ;
						rhoOrigin = LorlaRel.RTL.__Global.Sqrt( ( rhoCenter - 2 * LorlaRel.RTL.__Global.Sin( FLat0 ) ) / coneConstant ) ;
						break ;
					case 1: // Murdoch 1
						rhoCenter = LorlaRel.RTL.__Global.Sin( delta_Ph ) / ( delta_Ph * LorlaRel.RTL.__Global.Tan( centerParallel ) ) + centerParallel ;
						rhoOrigin = rhoCenter - FLat0 ;
						coneConstant = LorlaRel.RTL.__Global.Sin( centerParallel ) ;
						break ;
					case 2: // Murdioch 2
						cosphi = LorlaRel.RTL.__Global.Sqrt( LorlaRel.RTL.__Global.Cos( delta_Ph ) ) ;
						rhoCenter = cosphi / LorlaRel.RTL.__Global.Tan( centerParallel ) ;
						rhoOrigin = rhoCenter + LorlaRel.RTL.__Global.Tan( centerParallel - FLat0 ) ;
						coneConstant = LorlaRel.RTL.__Global.Sin(centerParallel) * cosphi ;
						break ;
					case 3: // Murdoch 3
						rhoCenter = delta_Ph / ( LorlaRel.RTL.__Global.Tan( centerParallel ) * LorlaRel.RTL.__Global.Tan(delta_Ph) ) + centerParallel ;
						rhoOrigin = rhoCenter - FLat0 ;
						coneConstant = LorlaRel.RTL.__Global.Sin(centerParallel) * LorlaRel.RTL.__Global.Sin(delta_Ph) * LorlaRel.RTL.__Global.Tan(delta_Ph) / (delta_Ph * delta_Ph ) ;
						break ;
					case 0: // Euler
						// Order matters here: coneConstant uses the full half spread before
						// delta_Ph is halved. For 30°/60°, coneConstant = sin 45° × sin 15° /
						// 0.2618 = 0.6991. Then delta_Ph becomes 0.1309, and rhoCenter = 0.1309 /
						// (tan 0.1309 × tan 45°) + 0.7854 = 1.7797.
						coneConstant = LorlaRel.RTL.__Global.Sin(centerParallel) * LorlaRel.RTL.__Global.Sin(delta_Ph) / delta_Ph ;
						delta_Ph *= 0.5 ;
						rhoCenter = delta_Ph / ( LorlaRel.RTL.__Global.Tan(delta_Ph) * LorlaRel.RTL.__Global.Tan(centerParallel) ) + centerParallel ;
						rhoOrigin = rhoCenter - FLat0 ;
						break ;
					case 4: // Perspective 
						coneConstant = LorlaRel.RTL.__Global.Sin(centerParallel) ;
						cosDelta = LorlaRel.RTL.__Global.Cos(delta_Ph) ;
						cotCenter = 1 / LorlaRel.RTL.__Global.Tan(centerParallel) ;
						// sinphi holds FLat0 minus the centre parallel, not a sine. Its tangent is
						// unbounded at 90°, so such an origin marks the projection invalid.
						if ( LorlaRel.RTL.__Global.Abs( sinphi = FLat0 - centerParallel) - 1e-10 >= half_pi ) {
							FError  = 101 ;
							FIsValid = false ;
							return ;
						}
						rhoOrigin = cosDelta * ( cotCenter - LorlaRel.RTL.__Global.Tan(sinphi) ) ;
						break ;
					case 6: /* Vitkovsky 1 */
						cosphi = LorlaRel.RTL.__Global.Tan(delta_Ph) ;
						coneConstant = cosphi * LorlaRel.RTL.__Global.Sin(centerParallel) / delta_Ph ;
						rhoCenter = delta_Ph / ( cosphi * LorlaRel.RTL.__Global.Tan(centerParallel) ) + centerParallel ;
						rhoOrigin = rhoCenter - FLat0 ;
						break ;
				}
				var parallel = ( FParameters.StandardParallel_1 + FParameters.StandardParallel_2 ) / 2 ;
				if ( parallel >= 0 )
					set_Validity( FParameters.CentralMeridian, 3.141418120664594 , parallel, 3.141418120664594 , -1.5706217938696970, 1.5706217938696970);
				else
					set_Validity( FParameters.CentralMeridian, 3.141418120664594 , parallel, 3.141418120664594 , -1.5706217938696970, 1.5706217938696970);
			}
            
#region Factory and constructors

		/// <summary>
		///   Constructor. For internal use only by meta class.
		///   <param name="_epsg">EPSG code</param>
		///   <param name="_wkt">WKT string</param>
		/// </summary>
		public DRAROVEL_CSProjEuler( int _epsg, string _wkt ) : base ( _epsg, _wkt )
		{

			FSubtype              = DRAROVEL_CSProjType.Conical      ;
			FParametersSet        = 0x3F ;
			FIsPureCylindrical    = false                     ;
			FIsRevertible         = true                      ;
			FIsEllipsoid          = false                     ;
			FIsSpheroid           = true                      ;
			FDescription          = ""     ;

			FParameters.StandardParallel_1 = LorlaRel.RTL.__Global.DegToRad( 30 ) ;
			FParameters.StandardParallel_2 = LorlaRel.RTL.__Global.DegToRad( 60 ) ;
			projCase = 0 ;
			// This is a virtual call. While a subclass is being built, its override runs here with
			// projCase 0 and these defaults. The subclass constructor then sets its own case and
			// calls datumChanged again.
			datumChanged();
		}

		/// <inheritdoc/>
		public override DRAROVEL_CSProjAbstract CreateCopy()
		{
			// The copy goes through the constructor, whose body resets the standard parallels to
			// 30° and 60°.
			return new DRAROVEL_CSProjEuler( this.EPSG, this.WKT ) ;
		}

		/// <inheritdoc/>
		public override void Project3D_Ref( ref DRAROVEL_Point3D _coords ){
			double Lpp = 0, y, x      ;
			double center = 0 ;
			// projectPre fills Lpp with the angle and center with the latitude value that the
			// radius formulas measure.
			projectPre( _coords, ref Lpp, ref center ) ;
			if ( FIsValid ) {
				switch ( projCase ) {
					case 2: // Murdoch 2
						y = rhoCenter + LorlaRel.RTL.__Global.Tan( centerParallel - center )   ;
						break ;
					case 4: // Perspective 
						// Perspective rejects a point 90° or more from centerParallel on the side
						// away from its pole. For a 37.5° centre, a point at -60° fails because
						// -60 ≤ -52.5, and it gets FError 100 and the 1.7e+308 fill.
						if (( center <= centerParallel - 1.5707963267948966 )
							&& ( centerParallel > 0.0 ) || ( center >=
							centerParallel + 1.5707963267948966 ) &&
							( centerParallel < 0.0 ) ) {
							FError  = 100 ;
							this.projectPost( ref _coords, 1.7e+308, 1.7e+308 ) ;
							return ;
						}
						y = cosDelta * ( LorlaRel.RTL.__Global.Cot(centerParallel) - LorlaRel.RTL.__Global.Tan(center - centerParallel) ) ;
						break ;
					default:
						y = rhoCenter - center ;
						break ;
				}
				Lpp *= coneConstant ;
				x =  y  * LorlaRel.RTL.__Global.Sin(Lpp) ;
				y = rhoOrigin - y * LorlaRel.RTL.__Global.Cos(Lpp) ;
			}
			else {
				x = y = 1.7e+308 ;
			}
			projectPost( ref _coords, x, y ) ;
		}

		/// <inheritdoc/>
		public override void Unproject3D_Ref( ref DRAROVEL_Point3D _coords ){
			double x = 0, y = 0, phi ;
			double lam ;
			unprojectPre( _coords, ref x, ref y ) ;
			y = rhoOrigin - y ;
			phi = LorlaRel.RTL.__Global.Hypot( x, y ) ;
			
			// coneConstant takes the sign of sin(centerParallel), so it is negative for a southern
			// centre. Flipping the radius and both coordinates keeps the atan2 angle, once divided
			// by coneConstant, matching the forward angle.
			if ( coneConstant < 0 ) {
				phi   = -phi ;
				x      = -x ;
				y      = -y ;
			}
			lam = LorlaRel.RTL.__Global.ArcTan2( x, y  ) / coneConstant ;
			switch ( projCase ) {
				case 4: // Perspective
					// Inverts the perspective radius cosDelta × (cot centre − tan(latitude −
					// centre)).
					phi = LorlaRel.RTL.__Global.ArcTan( cotCenter - phi / cosDelta ) + centerParallel ;
					break ;
				case 2: // Murdoch 2
					phi = centerParallel - LorlaRel.RTL.__Global.ArcTan( phi - rhoCenter ) ;
					break ;
				default:
					phi = rhoCenter - phi ;
					break ;
			}
			unprojectPost( ref _coords, lam, phi ) ;
		}

		/// <inheritdoc/>
		public override DRAROVEL_CSProjAbstract.MetaClass GetMetaClass(){
			return DRAROVEL_CSProjEuler.MetaClass.Instance ;
		}
#endregion

		public new class MetaClass : DRAROVEL_CSProjAbstract.MetaClass
		{
			public static readonly DRAROVEL_CSProjEuler.MetaClass
			Instance = new DRAROVEL_CSProjEuler.MetaClass() ;

			/// <inheritdoc/>
			protected internal MetaClass(){
			}
			/// <inheritdoc/>
			public override Type ActualType()
			{
				return typeof( DRAROVEL_CSProjEuler )              ;
			}

			/// <inheritdoc/>
			public override object @new( int _epsg, string _wkt ){
				return new DRAROVEL_CSProjEuler( _epsg, _wkt ) ;
			}
		}
	}
}
