namespace LorlaRel.RENNORIX
{
	using System.Collections.Generic;
	using System.Windows;
	using System.Windows.Controls;
    using System;
//------------------------------------------------------------------------------
//                         Pipeline implementation of
//                             DRAROVEL_RasterAlgebra
//------------------------------------------------------------------------------

    /// <summary>
    ///   Arithmetic operation on pixel layers.
    /// </summary>
    /// <remarks>
    /// <para>
    /// List of available operators:
    /// <list type="bullet">
    ///   <item>
    ///     <description>
    ///       Arithmetic operators:
    ///       <list type="bullet">
    ///         <item>
    ///           <description>
    ///             + - addition
    ///           </description>
    ///         </item>
    ///         <item>
    ///           <description>
    ///             - - subtraction
    ///           </description>
    ///         </item>
    ///         <item>
    ///           <description>
    ///             * - multiplication
    ///           </description>
    ///         </item>
    ///         <item>
    ///           <description>
    ///             / - division
    ///           </description>
    ///         </item>
    ///         <item>
    ///           <description>
    ///             ** - power (like 2**3)
    ///           </description>
    ///         </item>
    ///         <item>
    ///           <description>
    ///             % - modulus
    ///           </description>
    ///         </item>
    ///       </list>
    ///     </description>
    ///   </item>
    ///   <item>
    ///     <description>
    ///       Comparison operators:
    ///         <list type="bullet">
    ///         <item>
    ///           <description>
    ///             &lt; - precedes
    ///           </description>
    ///         </item>
    ///         <item>
    ///           <description>
    ///             &gt; - exceeds
    ///           </description>
    ///         </item>
    ///         <item>
    ///           <description>
    ///             &lt;= - precedes or equal
    ///           </description>
    ///         </item>
    ///         <item>
    ///           <description>
    ///             &gt;= - exceeds or equal
    ///           </description>
    ///         </item>
    ///         <item>
    ///           <description>
    ///             == - equals
    ///           </description>
    ///         </item>
    ///         <item>
    ///           <description>
    ///             != - not equals
    ///           </description>
    ///         </item>
    ///       </list>
    ///     </description>
    ///   </item>
    ///   <item>
    ///     <description>
    ///       Logical operators
    ///       <list type="bullet">
    ///         <item>
    ///           <description>
    ///             && - logical AND
    ///           </description>
    ///         </item>
    ///         <item>
    ///           <description>
    ///             || - logical OR
    ///           </description>
    ///         </item>
    ///       </list>
    ///     </description>
    ///   </item>
    /// </list>
    /// Operators are applied in left-right order with no priority.
    /// </para>
    /// <para>
    /// List of functions:
    /// <list type="bullet">
    ///   <item>
    ///     <description>
    ///       abs(number)
    ///     </description>
    ///   </item>
    ///   <item>
    ///     <description>
    ///       acos(number)
    ///     </description>
    ///   </item>
    ///   <item>
    ///     <description>
    ///       asin(number)
    ///     </description>
    ///   </item>
    ///   <item>
    ///     <description>
    ///       atan(number)
    ///     </description>
    ///   </item>
    ///   <item>
    ///     <description>
    ///       atan2(number, number)
    ///     </description>
    ///   </item>
    ///   <item>
    ///     <description>
    ///       ceil(number)
    ///     </description>
    ///   </item>
    ///   <item>
    ///     <description>
    ///       cos(number)
    ///     </description>
    ///   </item>
    ///   <item>
    ///     <description>
    ///       exp(number)
    ///     </description>
    ///   </item>
    ///   <item>
    ///     <description>
    ///       floor(number)
    ///     </description>
    ///   </item>
    ///   <item>
    ///     <description>
    ///       greater(number,number)
    ///     </description>
    ///   </item>
    ///   <item>
    ///     <description>
    ///       ifthenelse(number,number,number)
    ///     </description>
    ///   </item>
    ///   <item>
    ///     <description>
    ///       int(number)
    ///     </description>
    ///   </item>
    ///   <item>
    ///     <description>
    ///       max(number)
    ///     </description>
    ///   </item>
    ///   <item>
    ///     <description>
    ///       min(number)
    ///     </description>
    ///   </item>
    ///   <item>
    ///     <description>
    ///       nint(number)
    ///     </description>
    ///   </item>
    ///   <item>
    ///     <description>
    ///       nodata(number,number)
    ///     </description>
    ///   </item>
    ///   <item>
    ///     <description>
    ///       round(number)
    ///     </description>
    ///   </item>
    ///   <item>
    ///     <description>
    ///       sin(number)
    ///     </description>
    ///   </item>
    ///   <item>
    ///     <description>
    ///       smaller(number,number)
    ///     </description>
    ///   </item>
    ///   <item>
    ///     <description>
    ///       sqrt(number)
    ///     </description>
    ///   </item>
    ///   <item>
    ///     <description>
    ///       tan(number)
    ///     </description>
    ///   </item>
    /// </list>
    /// </para>
    /// <para>
    ///   Example for output preview:
    /// </para>
    /// <code>
    /// Preview                       =
    ///     pipeline(
    ///       RANGE=2
    ///       )
    ///       {
    ///         pipeline(0)
    ///         {
    ///           pipeline.RasterAlgebra(
    ///             #A 'Input1' DRAROVEL_LayerPixel(PipelineData.Assets.\[0])
    ///             #B 'Input2' DRAROVEL_LayerPixel(PipelineData.Assets.\[1])
    ///             Result 'Output' DRAROVEL_LayerPixel:= PipelineData.Result
    ///             Formula 'Formula' Text:= A + B
    ///             Mode 'NODATA' Text:= Ignore
    ///           )
    ///         }
    ///      }
    /// </code>
    /// </remarks>
    [System.Security.SecurityCritical] // partialy trusted
    internal class T_Pipeline_RasterAlgebra
        : DRAROVEL_PipelineOperationAbstract
        {
            #region unscoped
#region meta

/// <summary>
///   Internal class. Not for directly usage.
/// </summary>
[System.Security.SecurityCritical] // partialy trusted
public new class MetaClass : DRAROVEL_PipelineOperationAbstract.MetaClass
{
    /// <summary>
    /// Single shared meta instance; GetMetaClass returns this same object for every operation of
    /// this type.
    /// </summary>
    public static readonly T_Pipeline_RasterAlgebra.MetaClass Instance
        = new T_Pipeline_RasterAlgebra.MetaClass();
    protected internal MetaClass()
    {
    }

    /// <summary>
    /// Reports the concrete operation type this meta class builds.
    /// </summary>
    public override System.Type ActualType()
    {
    	return typeof( T_Pipeline_RasterAlgebra );
    }

    /// <summary>
    /// Factory used by the pipeline to create the step from its name and script line number.
    /// </summary>
    public override object @new(DRAROVEL_Pipeline _pipeline, String _name, int _line)
    {
        return new T_Pipeline_RasterAlgebra( _pipeline, _name, _line );
    }

}


/// <summary>
///   System parameter <b>Layer</b>.
/// </summary>
public const string PARAM_LAYER = "Layer";

/// <summary>
///   System parameter <b>Formula</b>.
/// </summary>
public const string PARAM_FORMULA = "Formula";

/// <inheritdoc/>
public override void Initialize()
{
    // Result and Formula are declared as required, while the layer slots are not, so a step may
    // run with no input layers at all.
    defineParam( "Result", DRAROVEL_PipelineParameterType.String, double.NaN, double.NaN, true, "", "" );
    // Ten optional input slots are declared, named Layer0 through Layer9; Execute scans the same
    // range, so both loops must change together if the slot count changes.
    for( int i = 0; i <= 9; i++ )
        defineParam( PARAM_LAYER + LorlaRel.RTL.__Global.IntToStr( i ), DRAROVEL_PipelineParameterType.String, double.NaN, double.NaN, false, "", "" ) ;
    // Declared after the layer slots, but the order only affects listing, not evaluation.
    defineParam( PARAM_FORMULA, DRAROVEL_PipelineParameterType.String, double.NaN, double.NaN, true, "", "" ) ;
    
    
}

/// <inheritdoc/>
public override void Execute()
{
    // Holds each input layer in turn while the slots are scanned.
    DRAROVEL_Layer l         = null;
    // The output must be a pixel layer; it is written in place rather than created here.
    DRAROVEL_LayerPixel wr   = ParamAsLayerPixel( "Result" ) ;
    // The formula text is passed on as written; parsing and any errors in it come from the algebra
    // engine.
    string formula       = ParamAsString( PARAM_FORMULA ) ;
    // Created per Execute call, so aliases from one run never carry over into the next.
    DRAROVEL_RasterAlgebra ra = new DRAROVEL_RasterAlgebra(  ) ;
    try {
        // The result layer is registered under the alias "Result" before any inputs, so a formula
        // can refer to it by that name; the input aliases follow the parameter names Layer0 to
        // Layer9 exactly.
        ra.addLayerAlias( wr, "Result" ) ;
        for( int i = 0; i <= 9; i++ )
        {
            // Every layer slot is optional: a slot that cannot be resolved as a layer is skipped
            // without error, so a formula may use any subset of Layer0 to Layer9. The same
            // variable l is reused across iterations and only read when the lookup succeeds.
            if( TryParamAsLayer( PARAM_LAYER + LorlaRel.RTL.__Global.IntToStr( i ), ref l ) )
                ra.addLayerAlias( l, PARAM_LAYER + LorlaRel.RTL.__Global.IntToStr( i ) ) ;
        }
        // Progress reporting of the algebra engine is forwarded to the pipeline's busy handler; it
        // must be attached before Execute, since the whole pixel loop runs inside that call.
        ra.FOnBusy = new DRAROVEL_BusyEvent( DoBusyEvent ) ;
        // The formula is evaluated left to right with no operator priority, so "A + B * 2" is (A +
        // B) * 2, not A + 2B.
        ra.Execute( formula ) ;
    }
    finally {
        // The algebra object is released even when a layer lookup or the formula run throws;
        // FreeObject takes a reference and the result is assigned back, so ra holds whatever
        // FreeObject leaves in it rather than a stale handle.
        System.Object temp = ra; LorlaRel.RTL.__Global.FreeObject( ref temp ); ra = (LorlaRel.RENNORIX.DRAROVEL_RasterAlgebra)(temp);
    }

}
#endregion
#region meta

/// <inheritdoc/>
#region unscoped
public override DRAROVEL_PipelineOperationAbstract.MetaClass GetMetaClass()
{
     // Always returns the shared instance, never a new one.
     return T_Pipeline_RasterAlgebra.MetaClass.Instance;
}
#endregion
#endregion
            #endregion

        /// <inheritdoc/>
        public T_Pipeline_RasterAlgebra( DRAROVEL_Pipeline _pipeline,
                                        String         _name,
                                        int            _line
                                      )
            : base( _pipeline, _name, _line )
        {
        }
    }
}
// unscoped types

namespace LorlaRel.RENNORIX
{
	using System.Collections.Generic;
	using System.Windows;
	using System.Windows.Controls;

	using LorlaRel.RENNORIX;

  /// <summary>
  /// Single item of RPN.
  /// </summary>
  public struct T_raItem
  {
    /// <summary>
    /// Type of item.
    /// </summary>
    public T_raItemType Type;

    /// <summary>
    /// Value of item.
    /// </summary>
    public object Value;
  }

  /// <summary>
  /// Variable.
  /// </summary>
  public struct T_raVariable
  {
    /// <summary>
    /// If true, this is vector layer.
    /// </summary>
    public bool IsVector;

    /// <summary>
    /// Vector layer.
    /// </summary>
    public DRAROVEL_LayerVector Vector;

    /// <summary>
    /// Field name.
    /// </summary>
    public string Field;

    /// <summary>
    /// Pixel layer.
    /// </summary>
    public DRAROVEL_LayerPixel Pixel;

    /// <summary>
    /// Processed band number.
    /// </summary>
    public int Band;
  }

  /// <summary>
  /// Statistical function parameter.
  /// </summary>
  public struct T_raStatistic
  {
    /// <summary>
    /// If true, this is vector layer.
    /// </summary>
    public bool IsVector;

    /// <summary>
    /// Vector layer.
    /// </summary>
    public DRAROVEL_LayerVector Vector;

    /// <summary>
    /// Field name.
    /// </summary>
    public string Field;

    /// <summary>
    /// Pixel layer.
    /// </summary>
    public DRAROVEL_LayerPixel Pixel;

    /// <summary>
    /// Processed band number.
    /// </summary>
    public int Band;

    /// <summary>
    /// Function name.
    /// </summary>
    public DRAROVEL_StatisticalFunction Func;
  }

}

//==================================== END =====================================
