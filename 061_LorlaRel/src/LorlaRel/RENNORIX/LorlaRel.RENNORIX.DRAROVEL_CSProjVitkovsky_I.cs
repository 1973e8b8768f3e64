/*
 * Selects case 6 of the inherited Euler conic family, with default parallels of 60° and 30° in
 * that order. After the base recalculation it sets its validity extent around the mean parallel.
 * The constructor sets the parallels and projCase before calling datumChanged so that the base
 * computes the case 6 values. The MetaClass singleton creates instances.
 */
using System ;
using LorlaRel.RTL ;
namespace LorlaRel.RENNORIX
{
	/// <summary>
	///   Vitkovsky_I map projection.
	/// </summary>
	public class DRAROVEL_CSProjVitkovsky_I : DRAROVEL_CSProjEuler
	{
		/// <inheritdoc/>
		protected internal override void datumChanged() {
			base.datumChanged();
			// Running this after base.datumChanged leaves this call's ranges in force.
			var parallel = ( FParameters.StandardParallel_1 + FParameters.StandardParallel_2 ) / 2 ;
			if ( parallel >= 0 )
					set_Validity( FParameters.CentralMeridian, 3.141418120664594 , parallel, 3.141418120664594 , -1.5706217938696970, 1.5706217938696970);
				else
					set_Validity( FParameters.CentralMeridian, 3.141418120664594 , parallel, 3.141418120664594 , -1.5706217938696970, 1.5706217938696970);
		}
#region Factory and constructors

		/// <summary>
		///   Constructor. For internal use only by meta class.
		///   <param name="_epsg">EPSG code</param>
		///   <param name="_wkt">WKT string</param>
		/// </summary>
		public DRAROVEL_CSProjVitkovsky_I( int _epsg, string _wkt ) : base ( _epsg, _wkt )
		{

			FSubtype              = DRAROVEL_CSProjType.Conical      ;
			FParametersSet        = 0x3F ;
			FIsPureCylindrical    = false                     ;
			FIsRevertible         = true                      ;
			FIsEllipsoid          = false                     ;
			FIsSpheroid           = true                      ;
			FDescription          = ""     ;

			// The first parallel is the larger, so the half spread is -15°. Case 6 divides by
			// delta_Ph, which cancels the sign. coneConstant = tan(-15°) × sin 45° / -0.2618 =
			// 0.7237, and rhoCenter = -0.2618 / (tan(-15°) × tan 45°) + 0.7854 = 1.7625.
			FParameters.StandardParallel_1 = LorlaRel.RTL.__Global.DegToRad(  60 ) ;
			FParameters.StandardParallel_2 = LorlaRel.RTL.__Global.DegToRad(  30 ) ;
			projCase = 6 ;
			datumChanged();
		}

		/// <inheritdoc/>
		public override DRAROVEL_CSProjAbstract CreateCopy()
		{
			// The copy resets the parallels to the defaults above.
			return new DRAROVEL_CSProjVitkovsky_I( this.EPSG, this.WKT ) ;
		}
		/// <inheritdoc/>
		public override DRAROVEL_CSProjAbstract.MetaClass GetMetaClass(){
			return DRAROVEL_CSProjVitkovsky_I.MetaClass.Instance ;
		}
		public new class MetaClass : DRAROVEL_CSProjEuler.MetaClass
		{
			public static readonly DRAROVEL_CSProjVitkovsky_I.MetaClass
			Instance = new DRAROVEL_CSProjVitkovsky_I.MetaClass() ;

			/// <inheritdoc/>
			protected internal MetaClass(){
			}
			/// <inheritdoc/>
			public override Type ActualType()
			{
				return typeof( DRAROVEL_CSProjVitkovsky_I )              ;
			}

			/// <inheritdoc/>
			public override object @new( int _epsg, string _wkt ){
				return new DRAROVEL_CSProjVitkovsky_I( _epsg, _wkt ) ;
			}
		}
#endregion
	}
}
