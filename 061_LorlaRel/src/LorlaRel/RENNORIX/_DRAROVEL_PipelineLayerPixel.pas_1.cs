/*
 * Non-grid counterpart of T_Pipeline_LayerCreateGrid. It inherits Initialize and Execute from
 * T_Pipeline_LayerCreatePixelAbstract and only supplies isGrid as false, plus a MetaClass
 * singleton whose @new returns this type.
 */
using System ;
using LorlaRel.RTL ;

using LorlaRel.RTL;
using LorlaRel.RENNORIX.WPF;

namespace LorlaRel.RENNORIX
{
	/// <summary>
	/// Create Pixel layer operation.
	/// </summary>
	internal class T_Pipeline_LayerCreatePixel   : T_Pipeline_LayerCreatePixelAbstract
    {
	#region public

		#region constants

		public const bool IS_GRID   = false ;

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
					return typeof( LorlaRel.RENNORIX.T_Pipeline_LayerCreatePixel) ;
				}

				override public Object @new(
					DRAROVEL_Pipeline _pipeline,
					string _name,
					int _line
				) {
					return new T_Pipeline_LayerCreatePixel( _pipeline, _name, _line ) ;
				}
			}
            #endregion


        #region Overwritten routines

			
			/// <summary>
			/// Read once per Execute and handed to Build as its second argument; returning false
			/// here is what selects the non-grid build.
			/// </summary>
			protected internal override bool isGrid() {
				return IS_GRID ;
			}


			override public LorlaRel.RENNORIX.DRAROVEL_PipelineOperationAbstract.MetaClass GetMetaClass() {
				return LorlaRel.RENNORIX.T_Pipeline_LayerCreatePixel.MetaClass.Instance ;
			}
			#endregion


			#region Constructor

			public T_Pipeline_LayerCreatePixel( DRAROVEL_Pipeline _pipeline, string _name, int _line )
				: base( _pipeline, _name, _line )
			{ }

			#endregion

	}

}
