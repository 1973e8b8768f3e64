namespace LorlaRel.RENNORIX
{
	using System;
	using LorlaRel.RTL;
	using LorlaRel.XML;

	/// <summary>
	///   General class for all nonprojected Coordinate System.
	/// </summary>
	public partial class DRAROVEL_CSUnknownCoordinateSystem : DRAROVEL_CSCoordinateSystem
	{
		/// <inheritdoc/>
		public override void Assign( object _source )
		{
			base.Assign( _source );
		}

		/// <inheritdoc/>
		public override DRAROVEL_Point ToGeocs( DRAROVEL_Point _coords )
		{
			// Returned as given, with no geographic conversion.
			DRAROVEL_Point result = _coords;

			return result;
		}

		/// <inheritdoc/>
		public override DRAROVEL_Point3D ToGeocs3D( DRAROVEL_Point3D _coords )
		{
			DRAROVEL_Point3D result = _coords;

			return result;
		}

		/// <inheritdoc/>
		public override DRAROVEL_Point FromGeocs( DRAROVEL_Point _coords )
		{
			DRAROVEL_Point result = _coords;

			return result;
		}

		/// <inheritdoc/>
		public override DRAROVEL_Point3D FromGeocs3D( DRAROVEL_Point3D _coords )
		{
			DRAROVEL_Point3D result = _coords;

			return result;
		}

		/// <inheritdoc/>
		public override void ToWGS3D_Ref( ref DRAROVEL_Point3D _coords )
		{
		}

		/// <inheritdoc/>
		public override void FromWGS3D_Ref( ref DRAROVEL_Point3D _coords )
		{
			return;
		}

		/// <inheritdoc/>
		public override DRAROVEL_Extent ExtentFromWGS( DRAROVEL_Extent _extent )
		{
			// Extents arrive in radians and leave in degrees, and only the four bounds are
			// converted. A WGS extent with XMin = Pi becomes 180 here. Points, by contrast, pass
			// through ToGeocs and FromGeocs unchanged.
			DRAROVEL_Extent result = __Global.GisExtent(
				LorlaRel.RTL.__Global.RadToDeg( _extent.XMin ), LorlaRel.RTL.__Global.RadToDeg( _extent.YMin ),
				LorlaRel.RTL.__Global.RadToDeg( _extent.XMax ), LorlaRel.RTL.__Global.RadToDeg( _extent.YMax )
			);
			return result;
		}

		/// <inheritdoc/>
		public override DRAROVEL_Extent ExtentToWGS( DRAROVEL_Extent _extent )
		{
			// This is the inverse of ExtentFromWGS, turning degrees into radians bound by bound,
			// so 90 becomes Pi/2. A round trip through both methods returns the extent within
			// floating-point rounding.
			DRAROVEL_Extent result = __Global.GisExtent(
				LorlaRel.RTL.__Global.DegToRad( _extent.XMin ), LorlaRel.RTL.__Global.DegToRad( _extent.YMin ),
				LorlaRel.RTL.__Global.DegToRad( _extent.XMax ), LorlaRel.RTL.__Global.DegToRad( _extent.YMax )
			);
			return result;
		}

		// The field-initializer steps that both constructors run; the class declares no fields of
		// its own, so there is nothing to set here.
		private void __fConstruct()
		{
		}

		private void __fInitialize()
		{
		}

		/// <summary>
		///   Constructor; assign properties with default values.
		/// </summary>
		public DRAROVEL_CSUnknownCoordinateSystem(
		) : base(
		)
		{
			// Both constructors run the same construct-then-initialize sequence after the base
			// constructor.
			__fConstruct();
			__fInitialize();
		}

		/// <summary>
		///   Constructor; assign default values.
		/// </summary>
		public DRAROVEL_CSUnknownCoordinateSystem(
			int    _epsg,
			String _wkt
		) : base(
			_epsg, _wkt
		)
		{
			__fConstruct();
			__fInitialize();
		}
	}
}
