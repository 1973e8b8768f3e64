using System;
using System.Windows;
using System.Windows.Forms;
using System.Windows.Markup;

namespace LorlaRel.RENNORIX
{
	///<summary>
	///	Class defining a Fahey.
	///</summary>
	public class DRAROVEL_CSProjFahey : DRAROVEL_CSProjAbstract
	{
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
		public DRAROVEL_CSProjFahey( int _epsg, string _wkt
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
			Result = new DRAROVEL_CSProjFahey( EPSG, WKT );
			return Result;
		}

		///<inheritdoc/>
		public override void Project3D_Ref ( ref DRAROVEL_Point3D _coords

											 )
		{
			double x, y, c;

			double l = 0;
			double p = 0;
			projectPre( _coords, ref l, ref p ) ;

			if ( !FIsValid ) {
				projectPost( ref _coords, 1.7e+308, 1.7e+308 ) ;
				return ;
			}

			// The width factor sqrt(1 - tan^2(p/2)) reaches 0 at the poles, and a non-positive
			// value is clamped to 0 so Sqrt gets no negative input.
			c=LorlaRel.RTL.__Global.Tan(0.5*p);
			y=1.819152000000000000*c;
			x=1-c*c;
			if ( x <= 0.0 )
				x = 0.000000000000000000;
			else
				x=LorlaRel.RTL.__Global.Sqrt(x);
			// At the equator x = 0.819152*l and y = 0. At a pole, tan(p/2) = 1 gives y = 1.819152
			// and x = 0.
			c=0.819152000000000000*l*x;

			projectPost( ref _coords, c, y );
		}

		///<inheritdoc/>
		public override void Unproject3D_Ref ( ref DRAROVEL_Point3D _coords

											 )
		{
			double x, y;

			double xx = 0;
			double yy = 0;
			unprojectPre( _coords, ref xx, ref yy ) ;

			// The y scale 1.819152 is undone first, so yy holds tan(p/2) for both the latitude and
			// the width factor.
			yy=yy/1.819152000000000000;
			y=2.000000000000000000*LorlaRel.RTL.__Global.ArcTan(yy);
			yy=1-yy*yy;
			// Near the poles the width factor is below 1e-7, and longitude is set to 0 so the
			// division by a near-zero value is avoided.
			if ( LorlaRel.RTL.__Global.Abs(yy) < 0.000000100000000000 )
				x = 0.000000000000000000;
			else
				x=xx/(0.819152000000000000*LorlaRel.RTL.__Global.Sqrt(yy));
			unprojectPost( ref _coords, x, y );
		}

		///<inheritdoc/>
		public override DRAROVEL_CSProjAbstract.MetaClass GetMetaClass()
		{
			return DRAROVEL_CSProjFahey.MetaClass.Instance;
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
           return typeof( DRAROVEL_CSProjFahey );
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
              return new DRAROVEL_CSProjFahey( _epsg, _wkt );
         }
        }

        #endregion MetaClass Implementation
    } // DRAROVEL_CSProjFahey
} // namespace LorlaRel.RENNORIX
