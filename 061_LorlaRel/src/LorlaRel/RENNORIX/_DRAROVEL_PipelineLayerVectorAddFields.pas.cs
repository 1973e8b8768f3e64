/*
 * Adds one attribute field to a vector layer held in a pipeline variable. Execute reads the layer,
 * field name, type, width and decimal parameters declared in Initialize. It maps the type name to
 * a DRAROVEL_FieldType and calls AddField on the layer returned by ParamAsLayerVector. The default
 * Layer value $layer1 matches the default Result of the pixel create operations. MetaClass keeps
 * one shared Instance whose @new builds this type.
 */
using System ;
using LorlaRel.RTL ;

using LorlaRel.RTL;
using LorlaRel.RENNORIX.WPF;

namespace LorlaRel.RENNORIX
{
	/// <summary>
	/// Add field to the layer operation.
	/// </summary>
	internal class T_Pipeline_LayerAddField   : DRAROVEL_PipelineOperationAbstract
    {
	#region public

		public const string PARAM_TYPE   = "Type" ;
		public const string PARAM_WIDTH  = "Width" ;
		public const string PARAM_DECIMAL = "Decimal" ;

		public const string DEFAULT_FIELD_NAME = "NewField" ;
		public const int DEFAULT_FIELD_WIDTH = 6 ;
		public const int DEFAULT_FIELD_DECIMAL = 0 ;

	#endregion public

			#region MetaClass

            public new class MetaClass : DRAROVEL_PipelineOperationAbstract.MetaClass
			{
				public static readonly MetaClass Instance ;
				static MetaClass( ) {
					Instance = new MetaClass() ;
				}

				protected internal MetaClass() { }
				override public System.Type ActualType() {
					return typeof( LorlaRel.RENNORIX.T_Pipeline_LayerAddField) ;
				}

				override public Object @new(
					DRAROVEL_Pipeline _pipeline,
					string _name,
					int _line
				) {
					return new T_Pipeline_LayerAddField( _pipeline, _name, _line ) ;
				}
			}
            #endregion

            #region Overwritten routines
            override public void Initialize() {
				defineParam( "Layer",      DRAROVEL_PipelineParameterType.String,  Double.NaN, Double.NaN,   true,   "$layer1", "" ) ;
				defineParam( "Name",       DRAROVEL_PipelineParameterType.String,  Double.NaN, Double.NaN,   true,   DEFAULT_FIELD_NAME, "" ) ;
				defineParam( PARAM_TYPE,   DRAROVEL_PipelineParameterType.String,   Double.NaN, Double.NaN,   true,   "Number", "!String|Number|Float|Boolean|Date" ) ;
				// Width and Decimal are declared with the String type and given as text from
				// IntToStr, yet Execute reads them back with ParamAsInt, falling back to 6 and 0.
				defineParam( PARAM_WIDTH,  DRAROVEL_PipelineParameterType.String,   Double.NaN, Double.NaN,   false,  LorlaRel.RTL.__Global.IntToStr( DEFAULT_FIELD_WIDTH), "" ) ;
				defineParam( PARAM_DECIMAL,DRAROVEL_PipelineParameterType.String,   Double.NaN, Double.NaN,   false,  LorlaRel.RTL.__Global.IntToStr( DEFAULT_FIELD_DECIMAL), "" ) ;
			}

			/// <summary>
			/// Perform.
			/// </summary>
			override public void Execute() {
				string name      ;
				int    fieldWidth;
				int    fieldDecimal; string sFieldType ;
				DRAROVEL_LayerVector layVector  ;
				DRAROVEL_FieldType fieldType  ;

				name        = ParamAsString( "Name", DEFAULT_FIELD_NAME ) ;
				fieldWidth  = ParamAsInt( PARAM_WIDTH, DEFAULT_FIELD_WIDTH ) ;
				fieldDecimal = ParamAsInt( PARAM_DECIMAL, DEFAULT_FIELD_DECIMAL ) ;
				// The layer is resolved from the Layer parameter by ParamAsLayerVector, not
				// through Parent.GetVar as the save operation does.
				layVector   = ParamAsLayerVector( "Layer" ) ;
				sFieldType  = ParamAsString( PARAM_TYPE ) ;

				// Names are matched with CompareText, where a result of 0 counts as a match. An
				// unmatched name falls back to Number, the same as the declared default. Example:
				// Type Float, Width 10 and Decimal 2 lead to AddField(name, Float, 10, 2).
				if ( LorlaRel.RTL.__Global.CompareText( sFieldType, "String" ) == 0 )
					fieldType = DRAROVEL_FieldType.String ;
				else if ( LorlaRel.RTL.__Global.CompareText( sFieldType, "Number" ) == 0 )
					fieldType = DRAROVEL_FieldType.Number ;
				else if ( LorlaRel.RTL.__Global.CompareText( sFieldType, "Float" ) == 0 )
					fieldType = DRAROVEL_FieldType.Float ;
				else if ( LorlaRel.RTL.__Global.CompareText( sFieldType, "Boolean" ) == 0 )
					fieldType = DRAROVEL_FieldType.Boolean ;
				else if ( LorlaRel.RTL.__Global.CompareText( sFieldType, "Date" ) == 0 )
					fieldType = DRAROVEL_FieldType.Date ;
				else
					fieldType = DRAROVEL_FieldType.Number ;

				layVector.AddField( name, fieldType, fieldWidth, fieldDecimal ) ;
			}

			/// <summary>
			/// Returns the MetaClass of the object.
			/// </summary>
			/// <returns>
			/// MetaClass
			/// </returns>
			override public LorlaRel.RENNORIX.DRAROVEL_PipelineOperationAbstract.MetaClass GetMetaClass() {
				return LorlaRel.RENNORIX.T_Pipeline_LayerAddField.MetaClass.Instance ;
			}

		#endregion


		#region Constructor

		public T_Pipeline_LayerAddField( DRAROVEL_Pipeline _pipeline, string _name, int _line )
			: base( _pipeline, _name, _line )
		{ }

		#endregion

	}

}
