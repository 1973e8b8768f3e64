/*
 * Specializes the inherited oblique Mercator so that its azimuth is pinned to +90° or -90°,
 * keeping only the sign of the value given. datumChanged clamps the azimuth before the base
 * recalculation. It then takes the validity extent and origin from the inherited subProjection.
 * The constructor sets the centre to latitude 45° and longitude 0 and runs datumChanged, and the
 * nested MetaClass singleton creates instances.
 */
using System ;
using LorlaRel.RTL ;
namespace LorlaRel.RENNORIX
{
	/// <summary>
	///   Hotine Oblique Mercator Azimuth Center - SP map projection.
	/// </summary>
	public class DRAROVEL_CSProjHotineObliqueMercatorAzimuthCenter : DRAROVEL_CSProjHotineObliqueMercatorAzimuthNaturalOrigin
	{
			/// <inheritdoc/>
			protected internal override void datumChanged()
			{
				// Any negative azimuth becomes -90°, and any other value, zero included, becomes
				// +90°. Only the sign of an azimuth set on FParameters survives this method.
				if ( FParameters.Azimuth < 0 )
					FParameters.Azimuth = LorlaRel.RTL.__Global.DegToRad( -90 ) ;
				else
					FParameters.Azimuth = LorlaRel.RTL.__Global.DegToRad(  90 ) ;
				base.datumChanged();
				// These are read after the base call, so they take whatever that recalculation
				// leaves in subProjection.
				FValidityExtentWGS = subProjection.ValidityExtentWGS ;
				FValidityOriginWGS = subProjection.ValidityOriginWGS ;
			}
#region Factory and constructors

		/// <summary>
		///   Constructor. For internal use only by meta class.
		///   <param name="_epsg">EPSG code</param>
		///   <param name="_wkt">WKT string</param>
		/// </summary>
		public DRAROVEL_CSProjHotineObliqueMercatorAzimuthCenter( int _epsg, string _wkt ) : base ( _epsg, _wkt )
		{

			FSubtype                           = DRAROVEL_CSProjType.CylindricalOblique                         ;
			FParametersSet                     = 0x0F0C ;
			FIsPureCylindrical                 = false                                            ;
			FIsRevertible                      = true                                             ;
			FIsEllipsoid                       = true                                             ;
			FIsSpheroid                        = true                                             ;
			FDescription                       = ""                                ;
			FParameters.LongitudeOfCenter      = 0                                                ;
			FParameters.LatitudeOfCenter       = LorlaRel.RTL.__Global.DegToRad( 45 )                                    ;
			// A 90° azimuth is non-negative, so the datumChanged call below keeps it unchanged.
			FParameters.Azimuth                = LorlaRel.RTL.__Global.DegToRad( 90 )                                    ;
			datumChanged();
		}

		/// <inheritdoc/>
		public override DRAROVEL_CSProjAbstract CreateCopy()
		{
			// The copy goes through the constructor, which resets the centre and azimuth to these
			// defaults.
			return new DRAROVEL_CSProjHotineObliqueMercatorAzimuthCenter( this.EPSG, this.WKT ) ;
		}

		/// <inheritdoc/>
		public override DRAROVEL_CSProjAbstract.MetaClass GetMetaClass(){
			return DRAROVEL_CSProjHotineObliqueMercatorAzimuthCenter.MetaClass.Instance ;
		}
		public new class MetaClass : DRAROVEL_CSProjHotineObliqueMercatorAzimuthNaturalOrigin.MetaClass
		{
			public static readonly DRAROVEL_CSProjHotineObliqueMercatorAzimuthCenter.MetaClass
			Instance = new DRAROVEL_CSProjHotineObliqueMercatorAzimuthCenter.MetaClass() ;

			/// <inheritdoc/>
			protected internal MetaClass(){
			}
			/// <inheritdoc/>
			public override Type ActualType()
			{
				return typeof( DRAROVEL_CSProjHotineObliqueMercatorAzimuthCenter )              ;
			}

			/// <inheritdoc/>
			public override object @new( int _epsg, string _wkt ){
				return new DRAROVEL_CSProjHotineObliqueMercatorAzimuthCenter( _epsg, _wkt ) ;
			}
		}
#endregion		
	}
}
