using System;
using System.Windows;
using System.Windows.Forms;
using System.Windows.Markup;

namespace LorlaRel.RENNORIX
{
	///<summary>
	///	Class defining a BoggsEumorphic.
	///</summary>
	public class DRAROVEL_CSProjBoggsEumorphic : DRAROVEL_CSProjAbstract
	{
		private double FAuxValue;

		///<summary>
		///  Datum/Spheroid changed event.
		///</summary>
		protected internal override void datumChanged() {
			base.datumChanged();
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
		public DRAROVEL_CSProjBoggsEumorphic( int _epsg, string _wkt
										) : base( _epsg, _wkt )
		{
			FSubtype = DRAROVEL_CSProjType.Pseudocylindrical;

			FParametersSet = 15;

			FIsPureCylindrical = false;
			// The projection is marked non-revertible, and no Unproject3D_Ref override is defined
			// here.
			FIsRevertible = false;
			FIsEllipsoid = false;
			FIsSpheroid = true;

			FDescription = "";

			FAuxValue = 0;
			datumChanged();
		}

		///<inheritdoc/>
		public override DRAROVEL_CSProjAbstract CreateCopy(

											  )
		{
			DRAROVEL_CSProjAbstract Result;
			Result = new DRAROVEL_CSProjBoggsEumorphic( EPSG, WKT );
			return Result;
		}

		///<inheritdoc/>
		public override void Project3D_Ref ( ref DRAROVEL_Point3D _coords

											 )
		{
			double th;
			double c ;
			double delta;
			int i;

			double l = 0;
			double p = 0;
			projectPre( _coords, ref l, ref p ) ;

			if ( !FIsValid ) {
				projectPost( ref _coords, 1.7e+308, 1.7e+308 ) ;
				return ;
			}

			th = p;
			// Within 1e-7 of a pole the x coordinate is forced to 0 and the Newton step is
			// skipped, because 1 + cos(th) would approach 0 there.
			if ( LorlaRel.RTL.__Global.Abs( LorlaRel.RTL.__Global.Abs( p ) - 1.570796326794896600) < 0.0000001 ) {
				c = 0.0;
			}
			else {
				c = LorlaRel.RTL.__Global.Sin(th) * 3.141592653589793000;
				i = 20;
				// Newton iteration for th + sin(th) = pi * sin(p) runs at most about 21 times and
				// stops once the step is below 1e-7; th is then halved.
				do {
					delta = (th + LorlaRel.RTL.__Global.Sin(th)-c)/(1.0+LorlaRel.RTL.__Global.Cos(th));
					th-=delta;
					if ( LorlaRel.RTL.__Global.Abs(delta) < 0.0000001 )
						break;
					--i;
				}
				while ( i >= 0 );

				th*=0.500000000000000000;
				// The x value combines two denominators, sec(p) and a scaled sec(th). At p = 0, th
				// = 0, so c = 2.00276*l/(1+1.11072).
				c = 2.002760000000000000*l/(1.0/LorlaRel.RTL.__Global.Cos(p)+1.110720000000000000/LorlaRel.RTL.__Global.Cos(th));
			}
			p = 0.49931*(p+1.4142135623730951455*LorlaRel.RTL.__Global.Sin(th));
			projectPost( ref _coords, c, p );
		}

		///<inheritdoc/>
		public override DRAROVEL_CSProjAbstract.MetaClass GetMetaClass()
		{
			return DRAROVEL_CSProjBoggsEumorphic.MetaClass.Instance;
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
           return typeof( DRAROVEL_CSProjBoggsEumorphic );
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
              return new DRAROVEL_CSProjBoggsEumorphic( _epsg, _wkt );
         }
        }

        #endregion MetaClass Implementation
    } // DRAROVEL_CSProjBoggsEumorphic
} // namespace LorlaRel.RENNORIX
