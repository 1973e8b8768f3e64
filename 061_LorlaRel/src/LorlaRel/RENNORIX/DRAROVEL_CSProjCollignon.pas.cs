using System;
using System.Windows;
using System.Windows.Forms;
using System.Windows.Markup;

namespace LorlaRel.RENNORIX
{
	///<summary>
	///	Class defining a Collignon.
	///</summary>
	public class DRAROVEL_CSProjCollignon : DRAROVEL_CSProjAbstract
	{
		///<summary>
		///  Datum/Spheroid changed event.
		///</summary>
		protected internal override void datumChanged() {
			base.datumChanged();
			// Validity covers almost pi around the central meridian, and latitude is held just
			// inside +/-pi/2.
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
		public DRAROVEL_CSProjCollignon( int _epsg, string _wkt
										) : base( _epsg, _wkt )
		{
			FSubtype = DRAROVEL_CSProjType.Pseudocylindrical;

			FParametersSet = 13;

			FIsPureCylindrical = false;
			FIsRevertible = true;
			FIsEllipsoid = false;
			FIsSpheroid = true;

			FDescription = "";

			datumChanged();
		}

		///<inheritdoc/>
		public override DRAROVEL_CSProjAbstract CreateCopy(

											  )
		{
			DRAROVEL_CSProjAbstract Result;
			Result = new DRAROVEL_CSProjCollignon( EPSG, WKT );
			return Result;
		}

		///<inheritdoc/>
		public override void Project3D_Ref ( ref DRAROVEL_Point3D _coords

											 )
		{
			double x, l;

			double l0 = 0;
			double p0 = 0;
			projectPre( _coords, ref l0, ref p0 ) ;

			if ( !FIsValid ) {
				projectPost( ref _coords, 1.7e+308, 1.7e+308 ) ;
				return ;
			}

			// sqrt(1 - sin p) is clamped to 0 at the north pole, where rounding can make the
			// argument zero or negative.
			x = 1-LorlaRel.RTL.__Global.Sin(p0);
			if ( x <= 0.0 )
				x = 0.000000000000000000;
			else
				x=LorlaRel.RTL.__Global.Sqrt(x);

			// At the equator x = 0 gives y = 0. At the north pole x = 0 gives y = 1.7725 and a
			// zero-width row.
			l=1.128379167095512600*l0*x;
			x=1.772453850905516000*(1-x);
			projectPost( ref _coords, l, x );
		}

		///<inheritdoc/>
		public override void Unproject3D_Ref ( ref DRAROVEL_Point3D _coords

											 )
		{
			double x, y;

			double x0 = 0;
			double y0 = 0;
			unprojectPre( _coords, ref x0, ref y0 ) ;

			// This inverts y = 1.7725*(1 - sqrt(1 - sin p)), so sin p = 1 - (1 - y/1.7725)^2.
			y = 1-y0/1.772453850905516000;
			y=1- y*y;
			if ( LorlaRel.RTL.__Global.Abs(y) < 1 )
				y=LorlaRel.RTL.__Global.ArcSin(y);
			else
			{
				// An ArcSin argument beyond +/-1 is rejected with FError set to 100; the rejection
				// goes through projectPost, not unprojectPost.
				if ( LorlaRel.RTL.__Global.Abs( y ) - 1 > 0.000000000100000000 ) {
					FError = 100;
					projectPost( ref _coords, 1.7e+308, 1.7e+308 ) ;
					return ;
				}

				if ( y < 0.00000000 )
					y = -1.570796326794896600;
				else
					y = 1.570796326794896600;
			}

			x=1-LorlaRel.RTL.__Global.Sin(y);
			// At the north pole every x maps to longitude 0, which avoids a division by zero.
			if ( x <= 0 )
				x = 0.000000000000000000;
			else
				x=x0/(1.128379167095512600*LorlaRel.RTL.__Global.Sqrt(x));
			unprojectPost( ref _coords, x, y );
		}

		///<inheritdoc/>
		public override DRAROVEL_CSProjAbstract.MetaClass GetMetaClass()
		{
			return DRAROVEL_CSProjCollignon.MetaClass.Instance;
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
           return typeof( DRAROVEL_CSProjCollignon );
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
              return new DRAROVEL_CSProjCollignon( _epsg, _wkt );
         }
        }

        #endregion MetaClass Implementation
    } // DRAROVEL_CSProjCollignon
} // namespace LorlaRel.RENNORIX
