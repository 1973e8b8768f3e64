using System;
using System.Windows;
using System.Windows.Forms;
using System.Windows.Markup;

namespace LorlaRel.RENNORIX
{
	///<summary>
	///	Class defining a CrasterParabolic.
	///</summary>
	public class DRAROVEL_CSProjCrasterParabolic : DRAROVEL_CSProjAbstract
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
		public DRAROVEL_CSProjCrasterParabolic( int _epsg, string _wkt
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
			Result = new DRAROVEL_CSProjCrasterParabolic( EPSG, WKT );
			return Result;
		}

		///<inheritdoc/>
		public override void Project3D_Ref ( ref DRAROVEL_Point3D _coords

											 )
		{
			double c  ;

			double l = 0;
			double p = 0;
			projectPre( _coords, ref l, ref p ) ;

			if ( !FIsValid ) {
				projectPost( ref _coords, 1.7e+308, 1.7e+308 ) ;
				return ;
			}

			// The latitude is divided by three, and both the x and y formulas use this third.
			p*=0.333333333333333300;
			// The factor 2cos(2p/3) - 1 falls to 0 at the poles, so x is 0 there. At p = 0 it is
			// 1, and x = 0.9772*l.
			l=0.97720502380583984000*l*(2.0*LorlaRel.RTL.__Global.Cos(p+p)-1.0);
			c=3.069980123839465500*LorlaRel.RTL.__Global.Sin(p);

			projectPost( ref _coords, l, c );
		}

		///<inheritdoc/>
		public override void Unproject3D_Ref ( ref DRAROVEL_Point3D _coords

											 )
		{
			double l, p;

			double l0 = 0;
			double p0 = 0;
			unprojectPre( _coords, ref l0, ref p0 ) ;

			// p0*0.32574 is the inverse of the 3.06998 scale in the forward pass. It must stay
			// within [-1, 1] for ArcSin to give a number.
			p=3.000000000000000000*LorlaRel.RTL.__Global.ArcSin(p0*0.325735007935279930);
			// At the poles the divisor 2cos(2p/3) - 1 is 0, so longitude cannot be recovered
			// there.
			l=l0*1.0233267079464884900/(2.0*LorlaRel.RTL.__Global.Cos((p+p)*0.333333333333333300)-1.0);
			unprojectPost( ref _coords, l, p );
		}

		///<inheritdoc/>
		public override DRAROVEL_CSProjAbstract.MetaClass GetMetaClass()
		{
			return DRAROVEL_CSProjCrasterParabolic.MetaClass.Instance;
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
           return typeof( DRAROVEL_CSProjCrasterParabolic );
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
              return new DRAROVEL_CSProjCrasterParabolic( _epsg, _wkt );
         }
        }

        #endregion MetaClass Implementation
    } // DRAROVEL_CSProjCrasterParabolic
} // namespace LorlaRel.RENNORIX
