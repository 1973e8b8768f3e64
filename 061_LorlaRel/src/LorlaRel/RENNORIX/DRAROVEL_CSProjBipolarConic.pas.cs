/*
 * Converts between spherical longitude/latitude and planar coordinates for a two-pole conic
 * projection, and back again. Project3D_Ref gets the point's angles from projectPre and measures
 * its distance and azimuth from one of two fixed poles, choosing the pole by azimuth. It turns
 * these into a cone radius and angle, can rotate the plane, and passes the result to projectPost.
 * Unproject3D_Ref undoes the rotation, picks the pole by the sign of x, finds the polar distance
 * by fixed-point iteration and converts back with spherical trigonometry. Failures set FError to
 * 100 and write 1.7e+308 to both outputs.
 */
using System;
using System.Windows;
using System.Windows.Forms;
using System.Windows.Markup;

namespace LorlaRel.RENNORIX
{
	///<summary>
	///	Class defining a Bipolar Conic.
	///</summary>
	public class DRAROVEL_CSProjBipolarConic : DRAROVEL_CSProjAbstract
	{
		/// <summary>
		/// When true, a fixed rotation is applied to the planar result after projecting and removed
		/// before unprojecting; the constructor sets it true.
		/// </summary>
		internal bool FRotate ;

		///<summary>
		///  Datum/Spheroid changed event.
		///</summary>
		protected internal override void datumChanged() {
			base.datumChanged();
			// Recomputes the validity window after the base update; the constructor calls this
			// last, after all flags are set.
			set_Validity( FParameters.CentralMeridian, 0.348891317473666500,
						  FParameters.LatitudeOfOrigin, 0.348891317473666500,
						  -1.570621793869696900, 1.570621793869696900 );
		}

		///<summary>
		///	Create instance of projection class.
		///</summary>
		///<param name="_epsg">
		///	EPSG number of coordinate system
		///</param>
		///<param name="_wkt">
		///	WKT string
		///</param>
		public DRAROVEL_CSProjBipolarConic( int _epsg, string _wkt
										) : base( _epsg, _wkt )
		{
			FSubtype = DRAROVEL_CSProjType.Conical;

			FParametersSet = 15;

			FIsPureCylindrical = false;
			FIsRevertible = true;
			FIsEllipsoid = false;
			FIsSpheroid = true;

			FDescription = "of Western Hemisphere";

			FRotate = true;
			datumChanged();
		}

		///<inheritdoc/>
		public override DRAROVEL_CSProjAbstract CreateCopy(

											  )
		{
			DRAROVEL_CSProjAbstract Result;
			// The copy is rebuilt from EPSG and WKT alone, so state changed later on this
			// instance, such as FRotate, does not carry over.
			Result = new DRAROVEL_CSProjBipolarConic( EPSG, WKT );
			return Result;
		}

		///<inheritdoc/>
		public override void Project3D_Ref ( ref DRAROVEL_Point3D _coords

											 )
		{
			double c1 ;
			double c2 ;
			double c3 ;
			double c4 ;
			double e1 ;
			double s1 ;
			double l1 ;
			double p1 ;
			double phi1 ;
			double l2 ;
			int    flip = 1;

			double l = 0;
			double p = 0;
			// FIsValid is checked right after projectPre, so points outside the validity window
			// get the 1.7e+308 sentinel.
			projectPre( _coords, ref l, ref p ) ;

			if ( !FIsValid ) {
				projectPost( ref _coords, 1.7e+308, 1.7e+308 ) ;
				return ;
			}

			c2  = LorlaRel.RTL.__Global.Cos(p);
			c1  = LorlaRel.RTL.__Global.Sin(p);
			l1  = -0.348949767262506800 - l;
			e1  = LorlaRel.RTL.__Global.Cos(l1);
			l1  = LorlaRel.RTL.__Global.Sin(l1);

			// At a pole tan(p) is unbounded, so s1 is fixed instead. For p = -pi/2, s1 = pi
			// exceeds 1.8226 and selects flip = 1; for p = +pi/2, s1 = 0 selects flip = 0. c3
			// holds 1.7e+308 as a marker.
			if ( LorlaRel.RTL.__Global.Abs( LorlaRel.RTL.__Global.Abs( p ) - 1.570796326794896600 ) < 0.0000000001 ) {
			if ( p < 0.0 )
				s1 = 3.141592653589793000;
			else
				s1 = 0.0;

			c3 = 1.7e+308;
			}
			else
			{
				c3 = c1/c2;
				// Azimuth of the point seen from the second pole; comparing it with 1.8226 decides
				// which pole's cone the point is drawn on.
				s1 = LorlaRel.RTL.__Global.ArcTan2( l1, 0.707106781186547600*(c3 - e1) );
			}
			// side = (s1 > 104.439436000508)
			if ( s1 > 1.822618438561859300 )
				flip = 1;
			else
				flip = 0;

			if ( flip == 1 ) {
				l1 = l + 1.919862177193762500;
				e1  = LorlaRel.RTL.__Global.Cos(l1);
				l1  = LorlaRel.RTL.__Global.Sin(l1);

				// Cosine of the angular distance from the first pole, by the spherical law of
				// cosines with that pole's sine and cosine constants.
				c4 =   (-0.342020143325668700*c1) + (0.939692620785908400*c2*e1);     // cos(alpha_a)
				// A cosine outside [-1, 1] ends the projection with FError 100 and the sentinel
				// output.
				if ( LorlaRel.RTL.__Global.Abs(c4) > 1.0 ) { // (c >= +/-1)

					if ( LorlaRel.RTL.__Global.Abs(c4) > 0.0000000001 ) // c significantly > +-1
					{
						FError = 100;
						projectPost( ref _coords, 1.7e+308, 1.7e+308 ) ;
						return ;
					}

					// Just correction of rounding error
					if ( c4 < 0.0 )
						c4 = -1.0;
					else
						c4 = 1.0;				
				}
				else
					c4 = LorlaRel.RTL.__Global.ArcCos(c4);
					
				// Skipped when the point is at a pole, so s1 keeps the fixed value chosen above.
				if( c3!=1.7e+308 )
				s1 = LorlaRel.RTL.__Global.ArcTan2( l1, 0.939692620785908400*c3 - (-0.342020143325668700*e1) );	// delta_theta_a
				phi1 =  0.816500436746863700;
				p1   =  1.207091215215687200;
			}
			else
			{
				// The same distance cosine for the second pole, whose sine and cosine are both
				// 0.7071.
				c4 = 0.707106781186547600*(c1 + (c2*e1) );

				if ( LorlaRel.RTL.__Global.Abs(c4) > 1.0 ) { // (c >= +/-1)
					if ( LorlaRel.RTL.__Global.Abs(c4) > 0.0000000001 ) { // c significantly > +-1
						FError = 100;
						projectPost( ref _coords, 1.7e+308, 1.7e+308 ) ;
						return ;
					}

					// Just correction of rounding error
					if ( c4 < 0.0 )
						c4 = -1.0;
					else
						c4 = 1.0;
				}
				else
					c4 = LorlaRel.RTL.__Global.ArcCos(c4);

				phi1 =  1.822618438561859300;
				p1   = -1.207091215215687200;
			}
			if ( c4 < 0.0 ) {
				FError = 100;
				projectPost( ref _coords, 1.7e+308, 1.7e+308 ) ;
				return ;
			}

			//math.pow (math.tan(.5*c),AA)
			c1 = LorlaRel.RTL.__Global.Power( LorlaRel.RTL.__Global.Tan(0.500000000000000000*c4), 0.630558448812746900);
			c2 = 1.897247425674610400*c1;
			// Half of what remains of the 1.8151 pole separation after the point's distance; a
			// point farther than that from the chosen pole is rejected.
			c3 = 0.500000000000000000*(1.81514242207410280 - c4);
			if ( c3 < 0.0 ) {
				FError = 100;
				projectPost( ref _coords, 1.7e+308, 1.7e+308 ) ;
				return ;
			}

			c3 = ( c1 + LorlaRel.RTL.__Global.Power(c3, 0.630558448812746900))/1.27246578267089;

			if ( LorlaRel.RTL.__Global.Abs(c3) > 1.0 ) { // (c > +/-1)
				if ( LorlaRel.RTL.__Global.Abs(c3) > 0.0000000001 ) // c significantly > +-1
				{
					FError = 100;
					projectPost( ref _coords, 1.7e+308, 1.7e+308 ) ;
					return ;
				}

				// Just correction of rounding error
				if ( c3 < 0.0 )
					c3 = -1.0;
				else
					c3 = 1.0;
			}
			else
				c3 = LorlaRel.RTL.__Global.ArcCos(c3);


			// Angle on the cone: the azimuth's offset from phi1, scaled by the cone constant.
			c4 = 0.630558448812746900*( phi1 -  s1 );
			// Inside the band |c4| < c3 the radius is divided by a cosine term, with the sign of
			// c4 reversed between the two poles.
			if( LorlaRel.RTL.__Global.Abs(c4) < c3 ) {
				if ( flip == 0 )
					c2 = c2/LorlaRel.RTL.__Global.Cos(c3 - c4);
				else
					c2 = c2/LorlaRel.RTL.__Global.Cos(c3 + c4);
			}

			c1 = c2*LorlaRel.RTL.__Global.Sin(c4);
			// The two cone apexes sit at y = +1.2071 and -1.2071; flip = 1 measures downward from
			// the upper apex, flip = 0 upward from the lower one.
			if ( flip != 0 )
				p1 = p1 - c2*LorlaRel.RTL.__Global.Cos(c4);
			else
				p1 = p1 + c2*LorlaRel.RTL.__Global.Cos(c4);

			// 0.6969² + 0.7172² ≈ 1, so this is a pure rotation with a sign change, and the
			// unproject step reverses it exactly.
			if ( FRotate ) {
				l2 = c1;
				c1 =  (-c1*0.696915230386783700) - (p1*0.717153513311436100);
				p1 =  (-p1*0.696915230386783700) + (l2*0.717153513311436100);
			}

			projectPost( ref _coords, +c1, +p1 );
		}

		///<inheritdoc/>
		public override void Unproject3D_Ref ( ref DRAROVEL_Point3D _coords

											 )
		{
			double rho ;
			int    flip;
			double sa ;
			int    I  ;
			double aux;
			double A , B , c , tmp;
			double p , l;
			double phi1 ;
			double theta1;
			double cell;
			double phi;
			double l2;

			double l0 = 0;
			double p0 = 0;
			unprojectPre( _coords, ref l0, ref p0 ) ;

			// Reverses the forward rotation first, so that the sign test and apex offsets below
			// see the unrotated layout.
			if ( FRotate ) {
				l2 = l0;
				l0 = (-l0*0.696915230386783700) + (p0*0.717153513311436100);
				p0 = (-p0*0.696915230386783700) - (l2*0.717153513311436100);
			}

			if ( l0 < 0 )
				flip = 1;
			else
				flip = 0;

			if ( flip == 1 ) {
				p0   = 1.207091215215687200 - p0;
				c    =  -0.342020143325668700;
				sa   =   0.939692620785908400;
				phi1 =   0.816500436746863700;

			}
			else {

				p0 = p0 + 1.207091215215687200;

				c    = 0.707106781186547600;
				sa   = 0.707106781186547600;
				phi1 = 1.822618438561859300;
			}

			// rho, A and B all start at the distance from the apex; A is refined on each pass and
			// B keeps the previous value.
			aux = LorlaRel.RTL.__Global.Hypot( l0, p0 );

			rho = aux;
			A   = aux;
			B   = aux;
			theta1 = LorlaRel.RTL.__Global.ArcTan2(l0, p0);
			cell = LorlaRel.RTL.__Global.Abs(theta1);
			I = 10;
			p = 0;
			while ( I > 0 ) {
				//A/MM
				aux = LorlaRel.RTL.__Global.ArcTan(LorlaRel.RTL.__Global.Power(A/1.897247425674610400, 1.585895806935677000));
				p = 2 * aux;
				if ( 1.81514242207410280 - p < 0.0 ) {
					FError = 100;
					unprojectPost( ref _coords, 1.7e+308, 1.7e+308 ) ;
					return ;
				}

				aux = LorlaRel.RTL.__Global.Power(
						LorlaRel.RTL.__Global.Tan(0.500000000000000000*p), 0.630558448812746900
					  );
				tmp = LorlaRel.RTL.__Global.Power(
						LorlaRel.RTL.__Global.Tan(
								0.500000000000000000*(1.81514242207410280-p) ), 0.630558448812746900
					  );
				aux = LorlaRel.RTL.__Global.ArcCos( ( aux + tmp)/1.27246578267089 );
				// Outside the band no correction applies, so A stays equal to B and the
				// convergence test ends the loop.
				if ( cell < aux ) {
					A = rho*LorlaRel.RTL.__Global.Cos(aux + ( flip == 0 ? -theta1 : theta1 ) );
				}

				if ( LorlaRel.RTL.__Global.Abs(B-A) < 0.0000001 )
					break;
				else
					B = A;

				I --;
			}


			if ( I == 0 ) {
				FError = 100;
				unprojectPost( ref _coords, 1.7e+308, 1.7e+308 ) ;
				return ;
			}

			// Turns the plane angle back into an azimuth from the pole by undoing the
			// cone-constant scaling.
			theta1 = phi1 - theta1/0.630558448812746900;
			if ( ( c*LorlaRel.RTL.__Global.Cos(p) + sa*LorlaRel.RTL.__Global.Sin(p)*LorlaRel.RTL.__Global.Cos(theta1) ) > 1.0 ) {
				FError = 100;
				unprojectPost( ref _coords, 1.7e+308, 1.7e+308 ) ;
				return ;
			}

			// Latitude comes from the spherical law of cosines; a sine above 1 has already been
			// rejected.
			phi = LorlaRel.RTL.__Global.ArcSin( c*LorlaRel.RTL.__Global.Cos(p) + sa*LorlaRel.RTL.__Global.Sin(p)*LorlaRel.RTL.__Global.Cos(theta1) );
			l   = LorlaRel.RTL.__Global.ArcTan2(LorlaRel.RTL.__Global.Sin(theta1), sa/LorlaRel.RTL.__Global.Tan(p) - c*LorlaRel.RTL.__Global.Cos(theta1));
			// Undoes the forward longitude offsets: 1.9199 was added for flip = 1, and for flip =
			// 0 the value was taken from -0.3489.
			if ( flip != 0 )
				l   = l - 1.919862177193762500;
			else
				l   = -0.348949767262506800 - l;

			unprojectPost( ref _coords, l, phi );
		}

		///<inheritdoc/>
		public override DRAROVEL_CSProjAbstract.MetaClass GetMetaClass()
		{
			return DRAROVEL_CSProjBipolarConic.MetaClass.Instance;
		}

		#region MetaClass Implementation

        /// <summary>
        /// Metaclass declaration.
        /// </summary>
        public class MetaClass : DRAROVEL_CSProjAbstract.MetaClass
        {
          /// <summary>
          /// Metaclass properties.
          /// </summary>
          public static readonly MetaClass Instance = new MetaClass();

          /// <summary>
          /// Set the _class and _metaclass fields.
          /// </summary>
          protected internal MetaClass(
          ) : base()
          {
          }

         /// <summary>
         /// Returns the actual type.
         /// </summary>
         /// <returns>
         /// Actual type
         /// </returns>
         public override System.Type ActualType(
         )
         {
           return typeof( DRAROVEL_CSProjBipolarConic );
         }

         /// <summary>
         /// Metaclass' class method <c>New</c>
         /// </summary>
         /// <param name="_epsg">
         /// EPSG number
         /// </param>
         /// <param name="_wkt">
         /// well known text
         /// </param>
         /// <returns>
         /// New instance
         /// </returns>
         public override Object @new( int _epsg, string _wkt
                                       )
         {
              // Lets the metaclass create instances from EPSG and WKT, which is the same path
              // CreateCopy uses.
              return new DRAROVEL_CSProjBipolarConic( _epsg, _wkt );
         }
        }

        #endregion MetaClass Implementation
    } // DRAROVEL_CSProjBipolarConic
} // namespace LorlaRel.RENNORIX
