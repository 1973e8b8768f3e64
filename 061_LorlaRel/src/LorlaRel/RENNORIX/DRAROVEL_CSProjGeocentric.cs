using System;

using LorlaRel.RENNORIX;
using LorlaRel.RTL;

namespace LorlaRel.RENNORIX
{
	/// <summary>
	/// Geocentric (x,y,z) projection.
	/// </summary>
	///<remarks><para>Implementation notes:</para>
	///<list type="bullet">
	///    <item>subtype: DRAROVEL_CSProjType.Miscellaneous</item>
	///    <item>revertible: yes</item>
	///    <item>distortion: no requirements</item>
	///    <item>projection: DRAROVEL_CSProjGeocentric(DRAROVEL_CSProjMethod.<see cref="F:LorlaRel.RENNORIX.DRAROVEL_CSProjMethod.Geocentric"/>)</item>
	///    <item>param 0: N/A</item>
	///    <item>param 1: N/A</item>
	///    <item>param 2: N/A</item>
	///    <item>param 3: N/A</item>
	///    <item>param 4: N/A</item>
	///    <item>param 5: N/A</item>
	///    <item>param 6: N/A</item>
	///    <item>param 7: N/A</item>
	///    <item>param 8: N/A</item>
	///    <item>param 9: N/A</item>
	///    <item>Scale reduction: N/A</item>
	///    <item>X offset: N/A</item>
	///    <item>Y offset: N/A</item>
	///</list>
	///<para>EPSG coordinate operation code(s): 9602</para>
	///</remarks>
	public class DRAROVEL_CSProjGeocentric : DRAROVEL_CSProjAbstract
	{
		#region constructors

		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="_epsg">EPSG
		///  to create object from</param>
		/// <param name="_wkt">WKT
		///  to create object from</param>
		public DRAROVEL_CSProjGeocentric( int _epsg, string    _wkt   )
									: base ( _epsg, _wkt)
		{
			FSubtype                 = DRAROVEL_CSProjType.Miscellaneous;
			FParametersSet           = 0;
			FIsPureCylindrical   	 = false;
			FIsRevertible            = true;
			FIsEllipsoid             = true;
			FIsSpheroid              = true;
			// FIsXYZ marks output as three earth-centred coordinates rather than planar X and Y.
			FIsXYZ          		 = true;

			FDescription             = "";
			// datumChanged is called once the flags are in place, so setup that depends on the
			// datum sees the final settings.
			datumChanged();
		}

		#endregion constructors

		#region Cloneable Members

			/// <inheritdoc/>
			public override DRAROVEL_CSProjAbstract CreateCopy()
			{
				DRAROVEL_CSProjGeocentric prj;

				prj    = this ;

				// The copy is rebuilt from the EPSG code and the WKT, so only state that can be
				// recovered from them is kept.
				return new DRAROVEL_CSProjGeocentric( prj.EPSG, prj.WKT);
			}

		#endregion Cloneable Members

		#region Routines

				/// <inheritdoc/>
				public override void Project3D_Ref(ref DRAROVEL_Point3D _coords)
				{
					// Projecting converts latitude, longitude and height into earth-centred X, Y
					// and Z on the current datum's ellipsoid. Both directions must use the same
					// ellipsoid for a round trip to return the original point.
					_coords =  Datum.Ellipsoid.ToGeocentric(_coords);
				}

				/// <inheritdoc/>
				public override void Unproject3D_Ref(ref DRAROVEL_Point3D _coords)
				{
				    // This is the inverse of Project3D_Ref: earth-centred X, Y and Z are turned
				    // back into geodetic coordinates on the same ellipsoid.
				    _coords = Datum.Ellipsoid.ToGeodetic(_coords);
				}

				/// <inheritdoc/>
				public override DRAROVEL_CSProjAbstract.MetaClass GetMetaClass()
				{
          return DRAROVEL_CSProjGeocentric.MetaClass.Instance;
				}

			#endregion Routines

		#region MetaClass

		  /// <summary>
			/// Class for DRAROVEL_CSProjGeocentric
			/// </summary>
			public new class MetaClass : DRAROVEL_CSProjAbstract.MetaClass
			{
				public static new readonly DRAROVEL_CSProjGeocentric.MetaClass Instance = new DRAROVEL_CSProjGeocentric.MetaClass();
				protected internal MetaClass() {}

				///<inheritdoc />
				public override System.Type ActualType()
				{
					return typeof(DRAROVEL_CSProjGeocentric);
				 }

				///<inheritdoc />
				public override object @new(int _epsg, string _wkt)
				{
					return new DRAROVEL_CSProjGeocentric(_epsg, _wkt);
				}
			}

		#endregion MetaClass
	}
}

//==================================== end of file ============================
