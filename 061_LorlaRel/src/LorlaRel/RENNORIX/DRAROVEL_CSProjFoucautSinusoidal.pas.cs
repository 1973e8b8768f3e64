using System;
using System.Windows;
using System.Windows.Forms;
using System.Windows.Markup;

namespace LorlaRel.RENNORIX
{
	///<summary>
	///	Class defining a FoucautSinusoidal.
	///</summary>
	public class DRAROVEL_CSProjFoucautSinusoidal : DRAROVEL_CSProjAbstract
	{
		/// <summary>
		/// FLatitudeWeight and FSineWeight always sum to 1 and blend p with sin(p) in the y
		/// formula.
		/// </summary>
		internal double FLatitudeWeight      ;
		internal double FSineWeight      ;

		///<summary>
		///  Datum/Spheroid changed event.
		///</summary>
		protected internal override void datumChanged() {
			base.datumChanged();
			set_Validity( FParameters.CentralMeridian, 3.141418120664593800,
						  0.000000000000000000,
						  1.570621793869696900                             );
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
		public DRAROVEL_CSProjFoucautSinusoidal( int _epsg, string _wkt
										) : base( _epsg, _wkt )
		{
			FSubtype = DRAROVEL_CSProjType.Pseudocylindrical;

			FParametersSet = 13;

			FIsPureCylindrical = false;
			FIsRevertible = true;
			FIsEllipsoid = false;
			FIsSpheroid = true;

			FDescription = "";

			FLatitudeWeight = 0.750000000000000000;
			// With the weight 0.75 the y value is 0.75*p + 0.25*sin(p). At p = pi/2 that gives
			// about 1.428.
			FSineWeight = 1.000000000000000000 - FLatitudeWeight;
			datumChanged();
		}

		///<inheritdoc/>
		public override DRAROVEL_CSProjAbstract CreateCopy(

											  )
		{
			DRAROVEL_CSProjAbstract Result;
			Result = new DRAROVEL_CSProjFoucautSinusoidal( EPSG, WKT );
			return Result;
		}

		///<inheritdoc/>
		public override void Project3D_Ref ( ref DRAROVEL_Point3D _coords

											 )
		{
			double box ;
			double c;

			double l = 0;
			double p = 0;
			projectPre( _coords, ref l, ref p ) ;

			if ( !FIsValid ) {
				projectPost( ref _coords, 1.7e+308, 1.7e+308 ) ;
				return ;
			}

			box   = LorlaRel.RTL.__Global.Cos(p);
			// The denominator is at least FLatitudeWeight for a valid latitude, so it is nonzero
			// while that weight is positive.
			c     = l * box / (FLatitudeWeight + FSineWeight * box);
			l     = FLatitudeWeight * p + FSineWeight * LorlaRel.RTL.__Global.Sin(p);

			projectPost( ref _coords, c, l );
		}

		///<inheritdoc/>
		public override void Unproject3D_Ref ( ref DRAROVEL_Point3D _coords

											 )
		{
			double box, c, l, p;
			int    I;

			double l0 = 0;
			double p0 = 0;
			unprojectPre( _coords, ref l0, ref p0 ) ;

			// Newton iteration is needed only when the weights blend p and sin p. With zero
			// latitude weight, y is simply sin p and ArcSin solves it directly.
			if ( FLatitudeWeight != 0.0 ) {
				// The projected y value is the first guess for latitude, and the loop stops once a
				// step falls below 1e-7.
				l = p0;
				I = 10;
				do {
					box   = (FLatitudeWeight*l + FSineWeight * LorlaRel.RTL.__Global.Sin(l) - p0)/ (FLatitudeWeight + FSineWeight * LorlaRel.RTL.__Global.Cos(l));
					l -= box;
					if ( LorlaRel.RTL.__Global.Abs(box) < 0.000000100000000000 )
						break;
					--I;
				} while ( I >= 0 );

				if ( I == 0 ) {
				if ( p0 < 0.00000000 )
					l = -1.570796326794896600;
				else
					l = 1.570796326794896600;
				}
			}
			else
				l = safeArcSin(p0);
			box   = LorlaRel.RTL.__Global.Cos(l);
			// At a pole cos(l) is 0, and this division has no guard.
			c     = l0 * ( FLatitudeWeight + FSineWeight * box) / box;

			unprojectPost( ref _coords, c, l );
		}

		///<inheritdoc/>
		public override DRAROVEL_CSProjAbstract.MetaClass GetMetaClass()
		{
			return DRAROVEL_CSProjFoucautSinusoidal.MetaClass.Instance;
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
           return typeof( DRAROVEL_CSProjFoucautSinusoidal );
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
              return new DRAROVEL_CSProjFoucautSinusoidal( _epsg, _wkt );
         }
        }

        #endregion MetaClass Implementation
    } // DRAROVEL_CSProjFoucautSinusoidal
} // namespace LorlaRel.RENNORIX
