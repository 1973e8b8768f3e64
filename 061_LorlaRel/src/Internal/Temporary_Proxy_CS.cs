/*
 * Defines three pipeline operations, PipelineOperationDilation, PipelineOperationOpening and
 * PipelineOperationClosing, each of which configures one DRAROVEL pixel filter and runs it on
 * layers kept by the parent pipeline. The pipeline first calls Initialize, which declares the
 * tunable parameters. Execute then reads those parameters together with "Source" and
 * "Destination", resolves the two layer names through Parent.GetVar, copies every setting onto a
 * fresh filter object, runs the filter, frees it in a finally block and only then calls
 * base.Execute. Each class has a nested MetaClass singleton that reports the concrete type and
 * builds new instances with the same three constructor arguments.
 */
using System;
using LorlaRel.RENNORIX;
using LorlaRel.RTL;

namespace Internal {
  /// <summary>
  /// Pipeline step that sends the configured settings to a DRAROVEL_PixelFilterDilation; the
  /// opening and closing steps below follow exactly the same steps and differ only in the filter
  /// class they create.
  /// </summary>
  internal class PipelineOperationDilation:DRAROVEL_PipelineOperationExtendedAbstract{
   /// <summary>
   /// Calls base.Initialize first so inherited parameters exist before the five filter parameters
   /// are added. The numeric 1 and 3 and the text defaults "1" and "3" agree with the fallbacks
   /// that Execute passes to ParamAsInt. The pipe-separated lists name the same strings that
   /// Execute compares against.
   /// </summary>
   public override void Initialize(  ) {
    var __self =  this;
    base.Initialize(  );
    __self.defineParam( "Band", DRAROVEL_PipelineParameterType.Int, 1, double.NaN, false, "1", "" );
    __self.defineParam( "ColorSpace", DRAROVEL_PipelineParameterType.String, double.NaN, double.NaN, false, "HSL", "!RGB|HSL" );
    __self.defineParam( "BlockSize", DRAROVEL_PipelineParameterType.Int, 3, double.NaN, false, "3", "" );
    __self.defineParam( "Structure", DRAROVEL_PipelineParameterType.String, double.NaN, double.NaN, false, "Disk", "!Square|Diamond|Disk|LineHorizontal|LineVertical|LineLeftDiagonal|LineRightDiagonal|Custom" );
    // The default holds nine comma-separated values, the same count as the cells of a 3 by 3 block
    // at the default BlockSize; Execute reads this value only when Structure is "Custom".
    __self.defineParam( "Custom", DRAROVEL_PipelineParameterType.String, double.NaN, double.NaN, false, "0,0,0,0,1,0,0,0,0", "" );
   }

   /// <summary>
   /// Gathers layers and settings, applies them to a new dilation filter and runs it, then hands
   /// over to base.Execute. Every local is filled before the filter is created, so all parameter
   /// reads and name comparisons finish before any filter work starts.
   /// </summary>
   public override void Execute(  ) {
    var __self =  this;
    LorlaRel.RENNORIX.DRAROVEL_PixelFilterDilation operation = null;
    LorlaRel.RENNORIX.DRAROVEL_LayerPixel sourceLayer = null;
    LorlaRel.RENNORIX.DRAROVEL_LayerPixel destinationLayer = null;
    int band;
    String colorSpaceParam;
    DRAROVEL_PixelFilterColorSpace colorSpace;
    int blockSizeParam;
    DRAROVEL_PixelFilterStructuringElementType structuringElementTypeParam;
    String structuringElementTypeStringParam;
    String customStructuringElementParam = null;
    sourceLayer = null;
    destinationLayer = null;
    String sourceParam = __self.ParamAsString( "Source" );
    // The Source parameter holds a variable name, not a layer, so the layer comes from the
    // parent's variable store. A null lookup logs the error and leaves sourceLayer null. A
    // non-null object of another type also gives null through the as cast, but without a log
    // entry.
    object srclyr = __self.Parent.GetVar(sourceParam);
    if ( srclyr != null ) sourceLayer = srclyr as LorlaRel.RENNORIX.DRAROVEL_LayerPixel;
    else __self.LogError( LorlaRel.RTL.__Global.Format( "Layer \"%s\" does not exists or is wrong type", new object[]{ sourceParam } ) );
    String destinationParam = __self.ParamAsString( "Destination" );
    object dstlyr = __self.Parent.GetVar(destinationParam);
    // Same lookup rule as the source: a missing name is logged and destinationLayer stays null,
    // and the null is still assigned to the filter further down.
    if ( dstlyr != null ) destinationLayer = dstlyr as LorlaRel.RENNORIX.DRAROVEL_LayerPixel;
    else __self.LogError( LorlaRel.RTL.__Global.Format( "Layer \"%s\" does not exists or is wrong type", new object[]{ destinationParam } ) );
    // The fallback 1 matches the declared default, so a band left unset resolves to 1.
    band = __self.ParamAsInt( "Band", 1 );
    colorSpaceParam = __self.ParamAsString( "ColorSpace" );
    // Only a CompareText result of 0 against "RGB" selects RGB. Every other value, including "HSL"
    // and any unrecognised text such as "Lab", falls through to HSL.
    if ( LorlaRel.RTL.__Global.CompareText( colorSpaceParam, "RGB" ) == 0 ) {
    colorSpace = DRAROVEL_PixelFilterColorSpace.RGB;
    } else {
    colorSpace = DRAROVEL_PixelFilterColorSpace.HSL;
    }
    blockSizeParam = __self.ParamAsInt( "BlockSize", 3 );
    structuringElementTypeStringParam = __self.ParamAsString( "Structure" );
    // Disk is set before the comparison chain so that text matching none of the eight names still
    // ends up as Disk. The explicit "Disk" branch gives the same result. For example, "Cross"
    // matches nothing and produces Disk.
    structuringElementTypeParam = DRAROVEL_PixelFilterStructuringElementType.Disk;
    if ( LorlaRel.RTL.__Global.CompareText( structuringElementTypeStringParam, "Square" ) == 0 ) {
    structuringElementTypeParam = DRAROVEL_PixelFilterStructuringElementType.Square;
    }
    else if ( LorlaRel.RTL.__Global.CompareText( structuringElementTypeStringParam, "Diamond" ) == 0 ) {
    structuringElementTypeParam = DRAROVEL_PixelFilterStructuringElementType.Diamond;
    }
    else if ( LorlaRel.RTL.__Global.CompareText( structuringElementTypeStringParam, "Disk" ) == 0 ) {
    structuringElementTypeParam = DRAROVEL_PixelFilterStructuringElementType.Disk;
    }
    else if ( LorlaRel.RTL.__Global.CompareText( structuringElementTypeStringParam, "LineHorizontal" ) == 0 ) {
    structuringElementTypeParam = DRAROVEL_PixelFilterStructuringElementType.LineHorizontal;
    }
    else if ( LorlaRel.RTL.__Global.CompareText( structuringElementTypeStringParam, "LineVertical" ) == 0 ) {
    structuringElementTypeParam = DRAROVEL_PixelFilterStructuringElementType.LineVertical;
    }
    else if ( LorlaRel.RTL.__Global.CompareText( structuringElementTypeStringParam, "LineLeftDiagonal" ) == 0 ) {
    structuringElementTypeParam = DRAROVEL_PixelFilterStructuringElementType.LineLeftDiagonal;
    }
    else if ( LorlaRel.RTL.__Global.CompareText( structuringElementTypeStringParam, "LineRightDiagonal" ) == 0 ) {
    structuringElementTypeParam = DRAROVEL_PixelFilterStructuringElementType.LineRightDiagonal;
    }
    else if ( LorlaRel.RTL.__Global.CompareText( structuringElementTypeStringParam, "Custom" ) == 0 ) {
    structuringElementTypeParam = DRAROVEL_PixelFilterStructuringElementType.Custom;
    // The Custom parameter is read only in this branch. For every other shape
    // customStructuringElementParam stays null and is never sent to the filter.
    customStructuringElementParam = __self.ParamAsString( "Custom" );
    }
    // A new filter instance is created on each Execute call and is owned by this method until the
    // finally block frees it.
    operation = new LorlaRel.RENNORIX.DRAROVEL_PixelFilterDilation();
    // The try starts right after construction, so the filter is freed even when a property setter
    // or the filter's own Execute throws. FreeObject takes a reference, and its result is cast
    // back into operation.
    try {
      operation.SourceLayer = sourceLayer;
      operation.DestinationLayer = destinationLayer;
      operation.Band = band;
      operation.ColorSpace = colorSpace;
      operation.BlockSize = blockSizeParam;
      operation.StructuringElementType = structuringElementTypeParam;
      // CustomStructuringElement is assigned only for the Custom shape, so the filter's own value
      // for that property is left alone for every built-in shape.
      if ( structuringElementTypeParam == DRAROVEL_PixelFilterStructuringElementType.Custom ) {
    operation.CustomStructuringElement = customStructuringElementParam;
      }
      // The filter's busy notifications are routed to the inherited DoBusyEvent handler. The
      // subscription lives only as long as this filter object, which is freed straight after.
      operation.BusyEvent += DoBusyEvent;
      operation.Execute(  );
    }
    finally
      { object __temp_object = operation; LorlaRel.RTL.__Global.FreeObject( ref __temp_object ); operation = (LorlaRel.RENNORIX.DRAROVEL_PixelFilterDilation)__temp_object; }
    // This call runs only after the try/finally completes normally. If the filter throws, the
    // exception leaves Execute once the filter is freed, and base.Execute is skipped.
    base.Execute(  );
   }

   /// <summary>
   /// Passes the owning pipeline, the step name and its line number straight to the base class. The
   /// Dilation class stores no state of its own.
   /// </summary>
   public PipelineOperationDilation( LorlaRel.RENNORIX.DRAROVEL_Pipeline _pipeline, String _name, int _line ) : base( _pipeline, _name, _line ) {
   }

   /// <summary>
   /// Returns the shared MetaClass singleton rather than building a new one, so every dilation step
   /// reports the same metaclass object.
   /// </summary>
   public override LorlaRel.RENNORIX.DRAROVEL_PipelineOperationAbstract.MetaClass GetMetaClass(  ) {
    return PipelineOperationDilation.MetaClass.Instance;
   }
  
  /// <summary>
  /// Class-level descriptor through which the pipeline can learn the concrete type and create
  /// instances without calling the constructor directly.
  /// </summary>
  public class MetaClass : LorlaRel.RENNORIX.DRAROVEL_PipelineOperationExtendedAbstract.MetaClass {
   /// <summary>
   /// The new modifier hides the base Instance, so code that reaches the singleton through this
   /// nested type gets the dilation-specific object.
   /// </summary>
   public static new readonly PipelineOperationDilation.MetaClass Instance;

   protected internal MetaClass(  ) {
   }

   /// <summary>
   /// The static constructor creates the single instance once, before the first access to Instance.
   /// </summary>
   static MetaClass() {
     Instance=new PipelineOperationDilation.MetaClass() ;
   }

   /// <summary>
   /// Reports the concrete step type, which lets callers holding only the metaclass identify the
   /// class.
   /// </summary>
   public override System.Type ActualType(  ) {
    return typeof(  PipelineOperationDilation );
   }

   /// <summary>
   /// Factory with the same arguments as the constructor. It returns object, so callers must cast
   /// the result to use it as a pipeline operation.
   /// </summary>
   public object @new( LorlaRel.RENNORIX.DRAROVEL_Pipeline _pipeline, String _name, int _line ) {
    return new PipelineOperationDilation( _pipeline,_name,_line );
   }
  }

  }

  /// <summary>
  /// Pipeline step that runs a DRAROVEL_PixelFilterOpening; its parameters, defaults and settings
  /// logic match the dilation step exactly.
  /// </summary>
  internal class PipelineOperationOpening:DRAROVEL_PipelineOperationExtendedAbstract{
   /// <summary>
   /// Declares the same five parameters with the same defaults and allowed names as the dilation
   /// step, after calling base.Initialize.
   /// </summary>
   public override void Initialize(  ) {
    var __self =  this;
    base.Initialize(  );
    __self.defineParam( "Band", DRAROVEL_PipelineParameterType.Int, 1, double.NaN, false, "1", "" );
    __self.defineParam( "ColorSpace", DRAROVEL_PipelineParameterType.String, double.NaN, double.NaN, false, "HSL", "!RGB|HSL" );
    __self.defineParam( "BlockSize", DRAROVEL_PipelineParameterType.Int, 3, double.NaN, false, "3", "" );
    __self.defineParam( "Structure", DRAROVEL_PipelineParameterType.String, double.NaN, double.NaN, false, "Disk", "!Square|Diamond|Disk|LineHorizontal|LineVertical|LineLeftDiagonal|LineRightDiagonal|Custom" );
    __self.defineParam( "Custom", DRAROVEL_PipelineParameterType.String, double.NaN, double.NaN, false, "0,0,0,0,1,0,0,0,0", "" );
   }

   /// <summary>
   /// Resolves layers, maps ColorSpace and Structure text to enum values, runs an opening filter,
   /// frees it and then calls base.Execute.
   /// </summary>
   public override void Execute(  ) {
    var __self =  this;
    LorlaRel.RENNORIX.DRAROVEL_PixelFilterOpening operation = null;
    LorlaRel.RENNORIX.DRAROVEL_LayerPixel sourceLayer = null;
    LorlaRel.RENNORIX.DRAROVEL_LayerPixel destinationLayer = null;
    int band;
    String colorSpaceParam;
    DRAROVEL_PixelFilterColorSpace colorSpace;
    int blockSizeParam;
    DRAROVEL_PixelFilterStructuringElementType structuringElementTypeParam;
    String structuringElementTypeStringParam;
    String customStructuringElementParam = null;
    sourceLayer = null;
    destinationLayer = null;
    String sourceParam = __self.ParamAsString( "Source" );
    // A missing Source name is logged and the layer stays null; a value of another type becomes
    // null through the as cast.
    object srclyr = __self.Parent.GetVar(sourceParam);
    if ( srclyr != null ) sourceLayer = srclyr as LorlaRel.RENNORIX.DRAROVEL_LayerPixel;
    else __self.LogError( LorlaRel.RTL.__Global.Format( "Layer \"%s\" does not exists or is wrong type", new object[]{ sourceParam } ) );
    String destinationParam = __self.ParamAsString( "Destination" );
    object dstlyr = __self.Parent.GetVar(destinationParam);
    if ( dstlyr != null ) destinationLayer = dstlyr as LorlaRel.RENNORIX.DRAROVEL_LayerPixel;
    else __self.LogError( LorlaRel.RTL.__Global.Format( "Layer \"%s\" does not exists or is wrong type", new object[]{ destinationParam } ) );
    band = __self.ParamAsInt( "Band", 1 );
    colorSpaceParam = __self.ParamAsString( "ColorSpace" );
    // Any text other than "RGB" yields HSL, the same fallback rule as in dilation.
    if ( LorlaRel.RTL.__Global.CompareText( colorSpaceParam, "RGB" ) == 0 ) {
    colorSpace = DRAROVEL_PixelFilterColorSpace.RGB;
    } else {
    colorSpace = DRAROVEL_PixelFilterColorSpace.HSL;
    }
    blockSizeParam = __self.ParamAsInt( "BlockSize", 3 );
    structuringElementTypeStringParam = __self.ParamAsString( "Structure" );
    // The preset Disk covers unmatched Structure text, so an unknown name such as "Star" becomes
    // Disk.
    structuringElementTypeParam = DRAROVEL_PixelFilterStructuringElementType.Disk;
    if ( LorlaRel.RTL.__Global.CompareText( structuringElementTypeStringParam, "Square" ) == 0 ) {
    structuringElementTypeParam = DRAROVEL_PixelFilterStructuringElementType.Square;
    }
    else if ( LorlaRel.RTL.__Global.CompareText( structuringElementTypeStringParam, "Diamond" ) == 0 ) {
    structuringElementTypeParam = DRAROVEL_PixelFilterStructuringElementType.Diamond;
    }
    else if ( LorlaRel.RTL.__Global.CompareText( structuringElementTypeStringParam, "Disk" ) == 0 ) {
    structuringElementTypeParam = DRAROVEL_PixelFilterStructuringElementType.Disk;
    }
    else if ( LorlaRel.RTL.__Global.CompareText( structuringElementTypeStringParam, "LineHorizontal" ) == 0 ) {
    structuringElementTypeParam = DRAROVEL_PixelFilterStructuringElementType.LineHorizontal;
    }
    else if ( LorlaRel.RTL.__Global.CompareText( structuringElementTypeStringParam, "LineVertical" ) == 0 ) {
    structuringElementTypeParam = DRAROVEL_PixelFilterStructuringElementType.LineVertical;
    }
    else if ( LorlaRel.RTL.__Global.CompareText( structuringElementTypeStringParam, "LineLeftDiagonal" ) == 0 ) {
    structuringElementTypeParam = DRAROVEL_PixelFilterStructuringElementType.LineLeftDiagonal;
    }
    else if ( LorlaRel.RTL.__Global.CompareText( structuringElementTypeStringParam, "LineRightDiagonal" ) == 0 ) {
    structuringElementTypeParam = DRAROVEL_PixelFilterStructuringElementType.LineRightDiagonal;
    }
    else if ( LorlaRel.RTL.__Global.CompareText( structuringElementTypeStringParam, "Custom" ) == 0 ) {
    structuringElementTypeParam = DRAROVEL_PixelFilterStructuringElementType.Custom;
    // Read only for the Custom shape, otherwise it stays null and is not assigned.
    customStructuringElementParam = __self.ParamAsString( "Custom" );
    }
    operation = new LorlaRel.RENNORIX.DRAROVEL_PixelFilterOpening();
    // The finally block frees the opening filter whether or not configuration or execution throws.
    try {
      operation.SourceLayer = sourceLayer;
      operation.DestinationLayer = destinationLayer;
      operation.Band = band;
      operation.ColorSpace = colorSpace;
      operation.BlockSize = blockSizeParam;
      operation.StructuringElementType = structuringElementTypeParam;
      // Only the Custom shape sends the custom element text to the filter.
      if ( structuringElementTypeParam == DRAROVEL_PixelFilterStructuringElementType.Custom ) {
    operation.CustomStructuringElement = customStructuringElementParam;
      }
      operation.BusyEvent += DoBusyEvent;
      operation.Execute(  );
    }
    finally
      { object __temp_object = operation; LorlaRel.RTL.__Global.FreeObject( ref __temp_object ); operation = (LorlaRel.RENNORIX.DRAROVEL_PixelFilterOpening)__temp_object; }
    // Skipped when the filter throws, because the exception propagates after the finally block.
    base.Execute(  );
   }

   public PipelineOperationOpening( LorlaRel.RENNORIX.DRAROVEL_Pipeline _pipeline, String _name, int _line ) : base( _pipeline, _name, _line ) {
   }

   /// <summary>
   /// Every opening step shares the one static MetaClass instance.
   /// </summary>
   public override LorlaRel.RENNORIX.DRAROVEL_PipelineOperationAbstract.MetaClass GetMetaClass(  ) {
    return PipelineOperationOpening.MetaClass.Instance;
   }
  
  public class MetaClass : LorlaRel.RENNORIX.DRAROVEL_PipelineOperationExtendedAbstract.MetaClass {
   /// <summary>
   /// Hides the base Instance so this nested type exposes the opening-specific singleton.
   /// </summary>
   public static new readonly PipelineOperationOpening.MetaClass Instance;

   protected internal MetaClass(  ) {
   }

   static MetaClass() {
     Instance=new PipelineOperationOpening.MetaClass() ;
   }

   /// <summary>
   /// Reports PipelineOperationOpening as the concrete type behind this metaclass.
   /// </summary>
   public override System.Type ActualType(  ) {
    return typeof(  PipelineOperationOpening );
   }

   /// <summary>
   /// Builds an opening step from the pipeline, name and line, returned as object.
   /// </summary>
   public object @new( LorlaRel.RENNORIX.DRAROVEL_Pipeline _pipeline, String _name, int _line ) {
    return new PipelineOperationOpening( _pipeline,_name,_line );
   }
  }

  }

  /// <summary>
  /// Pipeline step that runs a DRAROVEL_PixelFilterClosing with the same parameter set and mapping
  /// rules as the other two steps.
  /// </summary>
  internal class PipelineOperationClosing:DRAROVEL_PipelineOperationExtendedAbstract{
   /// <summary>
   /// Adds Band, ColorSpace, BlockSize, Structure and Custom after the inherited parameters, with
   /// the same defaults as the other two steps.
   /// </summary>
   public override void Initialize(  ) {
    var __self =  this;
    base.Initialize(  );
    __self.defineParam( "Band", DRAROVEL_PipelineParameterType.Int, 1, double.NaN, false, "1", "" );
    __self.defineParam( "ColorSpace", DRAROVEL_PipelineParameterType.String, double.NaN, double.NaN, false, "HSL", "!RGB|HSL" );
    __self.defineParam( "BlockSize", DRAROVEL_PipelineParameterType.Int, 3, double.NaN, false, "3", "" );
    __self.defineParam( "Structure", DRAROVEL_PipelineParameterType.String, double.NaN, double.NaN, false, "Disk", "!Square|Diamond|Disk|LineHorizontal|LineVertical|LineLeftDiagonal|LineRightDiagonal|Custom" );
    __self.defineParam( "Custom", DRAROVEL_PipelineParameterType.String, double.NaN, double.NaN, false, "0,0,0,0,1,0,0,0,0", "" );
   }

   /// <summary>
   /// Follows the same sequence as the other two steps: look up the layers, read and map the
   /// settings, then configure, run and free a closing filter before calling base.Execute.
   /// </summary>
   public override void Execute(  ) {
    var __self =  this;
    LorlaRel.RENNORIX.DRAROVEL_PixelFilterClosing operation = null;
    LorlaRel.RENNORIX.DRAROVEL_LayerPixel sourceLayer = null;
    LorlaRel.RENNORIX.DRAROVEL_LayerPixel destinationLayer = null;
    int band;
    String colorSpaceParam;
    DRAROVEL_PixelFilterColorSpace colorSpace;
    int blockSizeParam;
    DRAROVEL_PixelFilterStructuringElementType structuringElementTypeParam;
    String structuringElementTypeStringParam;
    String customStructuringElementParam = null;
    sourceLayer = null;
    destinationLayer = null;
    String sourceParam = __self.ParamAsString( "Source" );
    // The result depends on what Parent.GetVar returns for the Source name; a null result is
    // logged and leaves sourceLayer null.
    object srclyr = __self.Parent.GetVar(sourceParam);
    if ( srclyr != null ) sourceLayer = srclyr as LorlaRel.RENNORIX.DRAROVEL_LayerPixel;
    else __self.LogError( LorlaRel.RTL.__Global.Format( "Layer \"%s\" does not exists or is wrong type", new object[]{ sourceParam } ) );
    String destinationParam = __self.ParamAsString( "Destination" );
    object dstlyr = __self.Parent.GetVar(destinationParam);
    if ( dstlyr != null ) destinationLayer = dstlyr as LorlaRel.RENNORIX.DRAROVEL_LayerPixel;
    else __self.LogError( LorlaRel.RTL.__Global.Format( "Layer \"%s\" does not exists or is wrong type", new object[]{ destinationParam } ) );
    band = __self.ParamAsInt( "Band", 1 );
    colorSpaceParam = __self.ParamAsString( "ColorSpace" );
    if ( LorlaRel.RTL.__Global.CompareText( colorSpaceParam, "RGB" ) == 0 ) {
    colorSpace = DRAROVEL_PixelFilterColorSpace.RGB;
    } else {
    colorSpace = DRAROVEL_PixelFilterColorSpace.HSL;
    }
    // The fallback 3 equals the declared default, so an unset block size gives 3.
    blockSizeParam = __self.ParamAsInt( "BlockSize", 3 );
    structuringElementTypeStringParam = __self.ParamAsString( "Structure" );
    // Disk is preset so that unrecognised Structure text still leaves a valid shape.
    structuringElementTypeParam = DRAROVEL_PixelFilterStructuringElementType.Disk;
    if ( LorlaRel.RTL.__Global.CompareText( structuringElementTypeStringParam, "Square" ) == 0 ) {
    structuringElementTypeParam = DRAROVEL_PixelFilterStructuringElementType.Square;
    }
    else if ( LorlaRel.RTL.__Global.CompareText( structuringElementTypeStringParam, "Diamond" ) == 0 ) {
    structuringElementTypeParam = DRAROVEL_PixelFilterStructuringElementType.Diamond;
    }
    else if ( LorlaRel.RTL.__Global.CompareText( structuringElementTypeStringParam, "Disk" ) == 0 ) {
    structuringElementTypeParam = DRAROVEL_PixelFilterStructuringElementType.Disk;
    }
    else if ( LorlaRel.RTL.__Global.CompareText( structuringElementTypeStringParam, "LineHorizontal" ) == 0 ) {
    structuringElementTypeParam = DRAROVEL_PixelFilterStructuringElementType.LineHorizontal;
    }
    else if ( LorlaRel.RTL.__Global.CompareText( structuringElementTypeStringParam, "LineVertical" ) == 0 ) {
    structuringElementTypeParam = DRAROVEL_PixelFilterStructuringElementType.LineVertical;
    }
    else if ( LorlaRel.RTL.__Global.CompareText( structuringElementTypeStringParam, "LineLeftDiagonal" ) == 0 ) {
    structuringElementTypeParam = DRAROVEL_PixelFilterStructuringElementType.LineLeftDiagonal;
    }
    else if ( LorlaRel.RTL.__Global.CompareText( structuringElementTypeStringParam, "LineRightDiagonal" ) == 0 ) {
    structuringElementTypeParam = DRAROVEL_PixelFilterStructuringElementType.LineRightDiagonal;
    }
    else if ( LorlaRel.RTL.__Global.CompareText( structuringElementTypeStringParam, "Custom" ) == 0 ) {
    structuringElementTypeParam = DRAROVEL_PixelFilterStructuringElementType.Custom;
    // Fetched only here, so for any built-in shape the custom text is never read.
    customStructuringElementParam = __self.ParamAsString( "Custom" );
    }
    operation = new LorlaRel.RENNORIX.DRAROVEL_PixelFilterClosing();
    // Creation is followed directly by the try, so the closing filter is freed however this block
    // exits.
    try {
      operation.SourceLayer = sourceLayer;
      operation.DestinationLayer = destinationLayer;
      operation.Band = band;
      operation.ColorSpace = colorSpace;
      operation.BlockSize = blockSizeParam;
      operation.StructuringElementType = structuringElementTypeParam;
      if ( structuringElementTypeParam == DRAROVEL_PixelFilterStructuringElementType.Custom ) {
    operation.CustomStructuringElement = customStructuringElementParam;
      }
      // Busy notifications from the closing filter go to the inherited handler while it runs.
      operation.BusyEvent += DoBusyEvent;
      operation.Execute(  );
    }
    finally
      { object __temp_object = operation; LorlaRel.RTL.__Global.FreeObject( ref __temp_object ); operation = (LorlaRel.RENNORIX.DRAROVEL_PixelFilterClosing)__temp_object; }
    // Reached only when the filter finished without throwing.
    base.Execute(  );
   }

   public PipelineOperationClosing( LorlaRel.RENNORIX.DRAROVEL_Pipeline _pipeline, String _name, int _line ) : base( _pipeline, _name, _line ) {
   }

   public override LorlaRel.RENNORIX.DRAROVEL_PipelineOperationAbstract.MetaClass GetMetaClass(  ) {
    // Returns the shared closing metaclass singleton.
    return PipelineOperationClosing.MetaClass.Instance;
   }
  
  public class MetaClass : LorlaRel.RENNORIX.DRAROVEL_PipelineOperationExtendedAbstract.MetaClass {
   public static new readonly PipelineOperationClosing.MetaClass Instance;

   protected internal MetaClass(  ) {
   }

   static MetaClass() {
     // Runs once, before first access, to create the closing metaclass instance.
     Instance=new PipelineOperationClosing.MetaClass() ;
   }

   public override System.Type ActualType(  ) {
    return typeof(  PipelineOperationClosing );
   }

   public object @new( LorlaRel.RENNORIX.DRAROVEL_Pipeline _pipeline, String _name, int _line ) {
    // Creates a closing step with the given pipeline, name and line and returns it as object.
    return new PipelineOperationClosing( _pipeline,_name,_line );
   }
  }

  }
}
