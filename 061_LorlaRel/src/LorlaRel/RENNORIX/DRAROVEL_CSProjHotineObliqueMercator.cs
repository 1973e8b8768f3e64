/*
 * Presents a Hotine Oblique Mercator defined by a centre point and an azimuth by wrapping a
 * DRAROVEL_CSProjHotineObliqueMercatorTwoPoint in azimuth mode. datumChanged rebuilds that inner
 * instance from this object's FParameters and Datum, then copies its validity extents back. Both
 * projection directions hand the coordinates to the inner instance and copy its Error into FError.
 * The constructor sets the defaults and then calls datumChanged, so twoPoint exists once
 * construction finishes.
 */
namespace LorlaRel.RENNORIX
{
	using System;

	using LorlaRel.RENNORIX;
	using LorlaRel.RTL;

	/// <summary>
	///   Hotine Oblique Mercator
	/// </summary>
	public class DRAROVEL_CSProjHotineObliqueMercator : DRAROVEL_CSProjAbstract
	{
		#region Class.MetaClass //no forwarders

		/// <summary>
		///   Metaclass for reflection.
		/// </summary>
		public new class MetaClass : DRAROVEL_CSProjAbstract.MetaClass
		{
			/// <summary>
			///   Singleton.
			/// </summary>
			public static readonly MetaClass Instance = new MetaClass();

			/// <summary>
			///   Constructor.
			/// </summary>
			protected internal MetaClass()
				: base()
			{
			}

			/// <inheritdoc/>
			override public Type ActualType()
			{
				return typeof(DRAROVEL_CSProjHotineObliqueMercator);
			}

			/// <inheritdoc/>
			override public Object @new( Int32 _epsg, String _wkt )
			{
				return new DRAROVEL_CSProjHotineObliqueMercator( _epsg, _wkt );
			}
			//=======================================================//

		}

		#endregion

		/// <summary>
		/// Inner projection that does all the arithmetic. It is replaced on each datumChanged and
		/// released in doDestroy, and every projection call dereferences it.
		/// </summary>
		internal DRAROVEL_CSProjAbstract twoPoint;
		/// <summary>
		///   Initialize datum dependent parameters. Requires Before call:FEllipsoid,FParameter; After return:DRAROVEL_CSProjAbstract.FIsValid
		/// </summary>
		protected internal override void datumChanged() {
			var p = this;
			object o = twoPoint;
			// FreeObject takes the object by reference, so the result is written back into
			// twoPoint before the replacement is built.
			LorlaRel.RTL.__Global.FreeObject( ref o );
			twoPoint = (DRAROVEL_CSProjAbstract)o;
			twoPoint = new DRAROVEL_CSProjHotineObliqueMercatorTwoPoint( 0, "" );
			(twoPoint as DRAROVEL_CSProjHotineObliqueMercatorTwoPoint).useAzimuth = true;
			twoPoint.FParameters.LongitudeOfCenter = FParameters.LongitudeOfCenter;
			twoPoint.FParameters.LatitudeOfCenter = FParameters.LatitudeOfCenter;
			twoPoint.FParameters.FalseEasting = FParameters.FalseEasting;
			twoPoint.FParameters.FalseNorthing = FParameters.FalseNorthing;
			twoPoint.FParameters.Azimuth = FParameters.Azimuth;
			twoPoint.FParameters.XYPlaneRotation = FParameters.XYPlaneRotation;
			twoPoint.FParameters.ScaleFactor = FParameters.ScaleFactor;
			// The extents below are read from twoPoint only after this assignment, with the
			// parameters and useAzimuth already in place.
			twoPoint.Datum = p.Datum;
			// ! copy global extents
			FValidityExtentWGS = twoPoint.ValidityExtentWGS ;
			FValidityOriginWGS = twoPoint.ValidityOriginWGS ;
		}


		/// <inheritdoc/>
		protected internal override void doDestroy() {

			object o = twoPoint;
			LorlaRel.RTL.__Global.FreeObject( ref o );
			twoPoint = (DRAROVEL_CSProjAbstract)o;

			base.doDestroy();
		}

		#region constructors
		/// <summary>
		///   Constructor.
		/// </summary>
		/// <param name="_epsg">
		///      EPSG code
		///   </param>
		///   <param name="_wkt">
		///      WKT code
		///   </param>
		public DRAROVEL_CSProjHotineObliqueMercator( Int32 _epsg, String _wkt ) : base( _epsg, _wkt ) {
			FSubtype = DRAROVEL_CSProjType.CylindricalOblique;
			FParametersSet = 265996;
			FIsPureCylindrical = false;
			FIsRevertible = true;
			FIsEllipsoid = true;
			FIsSpheroid = true;
			FDescription = "";
			twoPoint = null;

			FParameters.LongitudeOfCenter = 0;
			FParameters.LatitudeOfCenter = LorlaRel.RTL.__Global.DegToRad( 45 );
			FParameters.Azimuth = LorlaRel.RTL.__Global.DegToRad( 60 );
			FParameters.XYPlaneRotation = LorlaRel.RTL.__Global.DegToRad( 60 );

			datumChanged();
		}
		#endregion

		/// <inheritdoc/>
		public override DRAROVEL_CSProjAbstract CreateCopy()
		{
			var p = this;
			// The copy is built from EPSG and WKT through the constructor, which applies the
			// defaults; this method copies no FParameters itself.
			DRAROVEL_CSProjAbstract w = new DRAROVEL_CSProjHotineObliqueMercator( p.EPSG, p.WKT );
			return w;
		}

		//=================Projection======================================

		/// <inheritdoc/>
		public override void Project3D_Ref( ref DRAROVEL_Point3D _coords )
		{
			twoPoint.Project3D_Ref( ref _coords );
			// Callers reading this instance's error see the inner outcome, such as 100 when the
			// point cannot be projected.
			FError = twoPoint.Error ;

		}

		/// <inheritdoc/>
		public override void Unproject3D_Ref( ref DRAROVEL_Point3D _coords )
		{
			twoPoint.Unproject3D_Ref( ref _coords );
			FError = twoPoint.Error ;
		}

		#region Standard

		/// <inheritdoc/>
		public override DRAROVEL_CSProjAbstract.MetaClass GetMetaClass 		() {
			return DRAROVEL_CSProjHotineObliqueMercator.MetaClass.Instance;
		}

		#endregion
	}
}
