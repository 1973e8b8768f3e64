/*
 * Saves a layer that an earlier pipeline step stored in a pipeline variable. The nested MetaClass
 * keeps one shared Instance and builds operations through @new, and GetMetaClass hands back that
 * same Instance. Initialize declares the single Layer parameter. Execute reads that parameter as a
 * variable name, fetches the variable from Parent and calls SaveAll on it.
 */
using System ;
using LorlaRel.RTL ;

using LorlaRel.RTL;
using LorlaRel.RENNORIX.WPF;

namespace LorlaRel.RENNORIX
{
	    /// <summary>
		/// Save layer.
		/// </summary>
	    internal class T_Pipeline_LayerSave   : DRAROVEL_PipelineOperationAbstract
    {
			#region MetaClass

            public new class MetaClass : DRAROVEL_PipelineOperationAbstract.MetaClass
			{
				public static readonly MetaClass Instance ;
				static MetaClass( ) {
					Instance = new MetaClass() ;
				}

				protected internal MetaClass() { }
				override public System.Type ActualType() {
					return typeof( LorlaRel.RENNORIX.T_Pipeline_LayerSave) ;
				}

				override public Object @new(
					DRAROVEL_Pipeline _pipeline,
					string _name,
					int _line
				) {
					return new T_Pipeline_LayerSave( _pipeline, _name, _line ) ;
				}
			}
            #endregion

            #region Overwritten routines

            override public void Initialize()
			{
				defineParam( "Layer",    DRAROVEL_PipelineParameterType.String, Double.NaN, Double.NaN, true,    "", "" ) ;
			}

			/// <summary>
			/// Perform.
			/// </summary>
			override public void Execute() { 
				string s        ;
				object lay      ;
				DRAROVEL_Layer layer;

				// The Layer parameter holds a variable name, such as the $layer1 under which the
				// pixel create operations store their result by default; the layer object itself
				// comes from Parent.
				s = ParamAsString( "Layer" ) ;
				lay = Parent.GetVar( s ) ;
				// The is test is false both for null and for any value that is not a
				// DRAROVEL_Layer, so an unset variable or one holding something else is skipped
				// with no error or message.
				if ( lay is DRAROVEL_Layer )
				{
					layer = lay as DRAROVEL_Layer ;
					layer.SaveAll() ;
				}
			}

			/// <summary>
			/// Returns the MetaClass of the object.
			/// </summary>
			/// <returns>
			/// MetaClass
			/// </returns>
			override public LorlaRel.RENNORIX.DRAROVEL_PipelineOperationAbstract.MetaClass GetMetaClass( ) {
				return LorlaRel.RENNORIX.T_Pipeline_LayerSave.MetaClass.Instance ;
			}
            #endregion


            #region Constructor

            public T_Pipeline_LayerSave( DRAROVEL_Pipeline _pipeline, string _name, int _line )
				: base( _pipeline, _name, _line )
			{ }
	
			#endregion

	}

}
