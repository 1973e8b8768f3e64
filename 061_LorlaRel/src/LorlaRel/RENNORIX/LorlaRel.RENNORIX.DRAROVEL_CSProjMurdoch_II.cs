/*
 * Selects case 2 of the inherited Euler conic family, with default parallels of 29.5° and 45.5°.
 * After the base recalculation it narrows the validity extent around the mean parallel. The
 * constructor must set the parallels and projCase before datumChanged so that the base computes
 * the case 2 values. The MetaClass singleton creates instances.
 */
using System ;
using LorlaRel.RTL ;
namespace LorlaRel.RENNORIX
{
	/// <summary>
	///   Murdoch_II map projection.
	/// </summary>
	public class DRAROVEL_CSProjMurdoch_II : DRAROVEL_CSProjEuler
	{
		/// <inheritdoc/>
		protected internal override void datumChanged() {
			base.datumChanged();
			var parallel = ( FParameters.StandardParallel_1 + FParameters.StandardParallel_2 ) / 2 ;
			// Unlike its siblings, the fourth argument here is 1.5706 rather than 3.1414. The
			// latitude range is cut to -0.6107 at the bottom for a northern mean parallel, or to
			// 0.6107 at the top for a southern one.
			if ( parallel >= 0 )
					set_Validity( FParameters.CentralMeridian, 3.141418120664594 , parallel, 1.5706217938696970, -0.610690705272816, 1.5706217938696970);
				else
					set_Validity( FParameters.CentralMeridian, 3.141418120664594 , parallel, 1.5706217938696970, -1.5706217938696970, 0.610690705272816);
		}
#region Factory and constructors

		/// <summary>
		///   Constructor. For internal use only by meta class.
		///   <param name="_epsg">EPSG code</param>
		///   <param name="_wkt">WKT string</param>
		/// </summary>
		public DRAROVEL_CSProjMurdoch_II( int _epsg, string _wkt ) : base ( _epsg, _wkt )
		{

			FSubtype              = DRAROVEL_CSProjType.Conical      ;
			FParametersSet        = 0x3F ;
			FIsPureCylindrical    = false                     ;
			FIsRevertible         = true                      ;
			FIsEllipsoid          = false                     ;
			FIsSpheroid           = true                      ;
			FDescription          = ""     ;

			FParameters.StandardParallel_1 = LorlaRel.RTL.__Global.DegToRad(  29.5 ) ;
			FParameters.StandardParallel_2 = LorlaRel.RTL.__Global.DegToRad(  45.5 ) ;
			// With the defaults, cosphi = √cos 8° = 0.9951, rhoCenter = 0.9951 / tan 37.5° =
			// 1.2969, and coneConstant = sin 37.5° × 0.9951 = 0.6058. rhoOrigin adds tan(37.5° −
			// FLat0) to rhoCenter.
			projCase = 2 ;
			datumChanged();
		}

		/// <inheritdoc/>
		public override DRAROVEL_CSProjAbstract CreateCopy()
		{
			// The copy resets the parallels to the defaults above.
			return new DRAROVEL_CSProjMurdoch_II( this.EPSG, this.WKT ) ;
		}
		/// <inheritdoc/>
		public override DRAROVEL_CSProjAbstract.MetaClass GetMetaClass(){
			return DRAROVEL_CSProjMurdoch_II.MetaClass.Instance ;
		}
		public new class MetaClass : DRAROVEL_CSProjEuler.MetaClass
		{
			public static readonly DRAROVEL_CSProjMurdoch_II.MetaClass
			Instance = new DRAROVEL_CSProjMurdoch_II.MetaClass() ;

			/// <inheritdoc/>
			protected internal MetaClass(){
			}
			/// <inheritdoc/>
			public override Type ActualType()
			{
				return typeof( DRAROVEL_CSProjMurdoch_II )              ;
			}

			/// <inheritdoc/>
			public override object @new( int _epsg, string _wkt ){
				return new DRAROVEL_CSProjMurdoch_II( _epsg, _wkt ) ;
			}
		}
#endregion
	}
}
