/*
 * Grid variant of the pixel-layer create operation. All parameter handling and layer building are
 * inherited from T_Pipeline_LayerCreatePixelAbstract. This class only answers isGrid with true and
 * supplies its own MetaClass singleton, whose @new builds this concrete type.
 */
using System ;
using LorlaRel.RTL ;

using LorlaRel.RTL;
using LorlaRel.RENNORIX.WPF;

namespace LorlaRel.RENNORIX
{
	/// <summary>
	/// Create Grid layer operation.
	/// </summary>
	internal class T_Pipeline_LayerCreateGrid   : T_Pipeline_LayerCreatePixelAbstract
    {
	#region public

		#region constants

		public const bool IS_GRID   = true ;

		#endregion constants
	
		#endregion public

			#region MetaClass

            public new class MetaClass : T_Pipeline_LayerCreatePixelAbstract.MetaClass
			{
				public static readonly MetaClass Instance ;
				static MetaClass( ) {
					Instance = new MetaClass() ;
				}

				protected internal MetaClass() { }
				override public System.Type ActualType() {
					return typeof( LorlaRel.RENNORIX.T_Pipeline_LayerCreateGrid) ;
				}

				override public Object @new(
					DRAROVEL_Pipeline _pipeline,
					string _name,
					int _line
				) {
					return new T_Pipeline_LayerCreateGrid( _pipeline, _name, _line ) ;
				}
			}

            #endregion


        #region Overwritten routines

			/// <summary>
			/// The inherited Execute passes this value straight to DRAROVEL_LayerPixel.Build, and
			/// it is the only thing that makes this operation differ from
			/// T_Pipeline_LayerCreatePixel.
			/// </summary>
			protected internal override bool isGrid() {
				return IS_GRID ;
			}

			override public LorlaRel.RENNORIX.DRAROVEL_PipelineOperationAbstract.MetaClass GetMetaClass() {
				return LorlaRel.RENNORIX.T_Pipeline_LayerCreateGrid.MetaClass.Instance ;
			}
            #endregion


            #region Constructor

            public T_Pipeline_LayerCreateGrid( DRAROVEL_Pipeline _pipeline, string _name, int _line )
				: base( _pipeline, _name, _line )
			{ }

			#endregion

	}

}
