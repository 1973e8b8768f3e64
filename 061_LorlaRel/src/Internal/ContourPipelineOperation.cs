/*
 * Wraps the contour generator as a pipeline operation. Initialize declares the user-facing
 * parameters with their defaults and bounds. Execute reads those parameters back, turns them into
 * generator settings and runs the generator from a pixel source layer into a vector destination
 * layer. It parses the comma-separated fixed-level text first, then maps the mode text to a
 * generator mode, then configures, runs and frees a fresh generator before handing control to the
 * base Execute. The MetaClass singleton reports the operation's concrete type and constructs
 * instances.
 */
namespace Internal {
    using System ;
    using LorlaRel.RENNORIX ;
    using LorlaRel.RTL ;
    
    internal class ContourPipelineOperation : LorlaRel.RENNORIX.DRAROVEL_PipelineOperationExtendedAbstract {
        
        /// <summary>
        /// Parameter names shared by the defineParam calls in Initialize and the ParamAs reads in
        /// Execute, so both sides use one spelling; the field parameter is written as a literal in
        /// both places instead.
        /// </summary>
        public const string ParamContourBase = "ContourBase";
        public const string ParamContourInterval = "ContourInterval";
        public const string ParamCustomNoData = "CustomNoData";
        public const string ParamFixedLevels = "FixedLevels";
        public const string ParamMinSize = "MinSize";
        public const string ParamMode = "Mode";
        public const string ParamNoDataValue = "NoDataValue";
        public const string ParamSmoothen = "Smoothen";
        public const string ParamSmoothFactor = "SmoothFactor";
        
        /// <summary>
        /// Calls base.Initialize before declaring its own parameters, so the inherited ones are set
        /// up first. Only the contour interval (at least 0.1), minimum size (at least 0) and
        /// smoothing factor (1 to 100) pass numeric bounds; the others pass NaN for both. Defaults
        /// are stored as strings through the RTL converters, and each matches the fallback Execute
        /// passes when reading the same parameter back.
        /// </summary>
        public override void Initialize()
        {
            ContourPipelineOperation self = this ;
            base.Initialize() ;
            
            self.defineParam(
                /*name*/ "Field",
                /*type*/ LorlaRel.RENNORIX.DRAROVEL_PipelineParameterType.String,
                /*min*/ (double)double.NaN,
                /*max*/ (double)double.NaN,
                /*multiple*/ false,
                /*default*/ ((string)("")),
                /*value*/ ((string)(""))
            ) ;
            
            self.defineParam(
                /*name*/ ParamContourBase,
                /*type*/ LorlaRel.RENNORIX.DRAROVEL_PipelineParameterType.Float,
                /*min*/ (double)double.NaN,
                /*max*/ (double)double.NaN,
                /*multiple*/ false,
                /*default*/ ((string)(LorlaRel.RTL.__Global.FloatToStr( 0d ))),
                /*value*/ ((string)(""))
            ) ;
            
            self.defineParam(
                /*name*/ ParamContourInterval,
                /*type*/ LorlaRel.RENNORIX.DRAROVEL_PipelineParameterType.Float,
                /*min*/ (double)(0.1d),
                /*max*/ (double)double.NaN,
                /*multiple*/ false,
                /*default*/ ((string)(LorlaRel.RTL.__Global.FloatToStr( 100d ))),
                /*value*/ ((string)(""))
            ) ;
            
            self.defineParam(
                /*name*/ ParamCustomNoData,
                /*type*/ LorlaRel.RENNORIX.DRAROVEL_PipelineParameterType.Boolean,
                /*min*/ (double)double.NaN,
                /*max*/ (double)double.NaN,
                /*multiple*/ false,
                /*default*/ ((string)(LorlaRel.RTL.__Global.BoolToStr( false, false ))),
                /*value*/ ((string)(""))
            ) ;
            
            self.defineParam(
                /*name*/ ParamFixedLevels,
                /*type*/ LorlaRel.RENNORIX.DRAROVEL_PipelineParameterType.String,
                /*min*/ (double)double.NaN,
                /*max*/ (double)double.NaN,
                /*multiple*/ false,
                /*default*/ ((string)("")),
                /*value*/ ((string)(""))
            ) ;
            
            self.defineParam(
                /*name*/ ParamMinSize,
                /*type*/ LorlaRel.RENNORIX.DRAROVEL_PipelineParameterType.Float,
                /*min*/ (double)(0d),
                /*max*/ (double)double.NaN,
                /*multiple*/ false,
                /*default*/ ((string)(LorlaRel.RTL.__Global.FloatToStr( 0d ))),
                /*value*/ ((string)(""))
            ) ;
            
            // The value argument lists the four mode names that Execute recognises, and Polylines
            // is the default.
            self.defineParam(
                /*name*/ ParamMode,
                /*type*/ LorlaRel.RENNORIX.DRAROVEL_PipelineParameterType.String,
                /*min*/ (double)double.NaN,
                /*max*/ (double)double.NaN,
                /*multiple*/ false,
                /*default*/ ((string)("Polylines")),
                /*value*/ ((string)("!Polylines|ClosedPolylines|OverlappingPolygons|Polygons"))
            ) ;
            
            self.defineParam(
                /*name*/ ParamNoDataValue,
                /*type*/ LorlaRel.RENNORIX.DRAROVEL_PipelineParameterType.Float,
                /*min*/ (double)double.NaN,
                /*max*/ (double)double.NaN,
                /*multiple*/ false,
                /*default*/ ((string)(LorlaRel.RTL.__Global.FloatToStr( -9999d ))),
                /*value*/ ((string)(""))
            ) ;
            
            self.defineParam(
                /*name*/ ParamSmoothen,
                /*type*/ LorlaRel.RENNORIX.DRAROVEL_PipelineParameterType.Boolean,
                /*min*/ (double)double.NaN,
                /*max*/ (double)double.NaN,
                /*multiple*/ false,
                /*default*/ ((string)(LorlaRel.RTL.__Global.BoolToStr( false, false ))),
                /*value*/ ((string)(""))
            ) ;
            
            self.defineParam(
                /*name*/ ParamSmoothFactor,
                /*type*/ LorlaRel.RENNORIX.DRAROVEL_PipelineParameterType.Int,
                /*min*/ (double)(1d),
                /*max*/ (double)(100d),
                /*multiple*/ false,
                /*default*/ ((string)(LorlaRel.RTL.__Global.IntToStr( 5 ))),
                /*value*/ ((string)(""))
            ) ;
        }
        
        /// <summary>
        /// Order matters here. The fixed levels and mode are resolved before the generator exists,
        /// and every generator property is set before Generate is called. base.Execute runs only
        /// after Generate returns normally, because an exception from Generate passes through the
        /// finally block and skips it.
        /// </summary>
        public override void Execute()
        {
            ContourPipelineOperation self = this ;
            string text;
            LorlaRel.RENNORIX.DRAROVEL_LayerPixel source;
            LorlaRel.RENNORIX.DRAROVEL_LayerVector destination;
            string field;
            int index;
            LorlaRel.RENNORIX.DRAROVEL_Tokenizer tokenizer;
            string token;
            int tokenCount;
            double level;
            double[] levels = null ;
            source = self.ParamAsLayerPixel("Source") ;
            destination = self.ParamAsLayerVector("Destination") ;
            // The field is resolved against the destination layer, with an empty string as the
            // default argument.
            field = self.ParamAsField( destination, "Field", "") ;
            text = self.ParamAsString(ParamFixedLevels) ;
            tokenizer = new LorlaRel.RENNORIX.DRAROVEL_Tokenizer() ;
            try {
                // Splits the fixed-level text on commas and converts each token. Example:
                // "10,20,30" yields a three-element array; "10,abc" stores 10, then fails on the
                // second token, sets levels to null and stops, so one bad token discards the whole
                // list rather than passing part of it. If the tokenizer yields no tokens,
                // Array.Resize still replaces the null reference with a zero-length array.
                tokenizer.ExecuteEx( text, ',' ) ;
                tokenCount = tokenizer.Result.Count ;
                Array.Resize( ref levels, tokenCount) ;
                for ( index = 0 ; index < tokenCount ; index++ ) {
                    token = tokenizer.Result[ index ] ;
                    if ( LorlaRel.RTL.__Global.TryStrToFloat( token, out level ) )
                      levels[ index ] = level ;
                    else {
                      levels = null ;
                      break ;
                    }
                }
                
            }
            finally {
               // Released in the finally block so the tokenizer is freed even if parsing throws.
               object obj = tokenizer ;
               LorlaRel.RTL.__Global.FreeObject( ref obj ) ;
            }
            
            text = self.ParamAsString(ParamMode) ;
            LorlaRel.RENNORIX.DRAROVEL_ContourGeneratorMode mode;
            // Text matching none of the four names falls back to Polylines, the same value as the
            // declared default.
            if ( LorlaRel.RTL.__Global.CompareText( text, "Polylines" ) == 0 )
              mode = LorlaRel.RENNORIX.DRAROVEL_ContourGeneratorMode.Polylines ;
            else if ( LorlaRel.RTL.__Global.CompareText( text, "ClosedPolylines" ) == 0 )
              mode = LorlaRel.RENNORIX.DRAROVEL_ContourGeneratorMode.ClosedPolylines ;
            else if ( LorlaRel.RTL.__Global.CompareText( text, "OverlappingPolygons" ) == 0 )
              mode = LorlaRel.RENNORIX.DRAROVEL_ContourGeneratorMode.OverlappingPolygons ;
            else if ( LorlaRel.RTL.__Global.CompareText( text, "Polygons" ) == 0 )
              mode = LorlaRel.RENNORIX.DRAROVEL_ContourGeneratorMode.Polygons ;
            else
              mode = LorlaRel.RENNORIX.DRAROVEL_ContourGeneratorMode.Polylines ;
            LorlaRel.RENNORIX.DRAROVEL_ContourGenerator generator;
            generator = new LorlaRel.RENNORIX.DRAROVEL_ContourGenerator() ;
            try {
                generator.ContourBase = self.ParamAsFloat(ParamContourBase, 0d) ;
                generator.ContourInterval = self.ParamAsFloat(ParamContourInterval, 100d) ;
                generator.CustomNoData = self.ParamAsBool(ParamCustomNoData, false) ;
                // Receives null when any fixed-level token failed to parse; otherwise it receives
                // the parsed values in input order.
                generator.FixedLevels = levels;
                generator.MinSize = self.ParamAsFloat(ParamMinSize, 0d) ;
                generator.Mode = mode ;
                generator.NoDataValue = self.ParamAsFloat(ParamNoDataValue, -9999d) ;
                generator.Smoothen = self.ParamAsBool(ParamSmoothen, false) ;
                generator.SmoothFactor = self.ParamAsInt(ParamSmoothFactor, 5) ;
                // Turns off the progress threshold and routes the generator's busy events to this
                // operation's DoBusyEvent before Generate starts, so events raised during
                // generation reach that handler.
                generator.busyEventManager.UseProgressThreshold = false ;
                generator.BusyEvent += new DRAROVEL_BusyEvent( DoBusyEvent ) ;
                generator.Generate( source, destination, field ) ;
            }
            finally {
                // The generator is freed whether Generate succeeds or throws.
                object obj = generator ;
                LorlaRel.RTL.__Global.FreeObject( ref obj ) ;
            }
            
            base.Execute() ;
        }
        
        /// <summary>
        /// Do not attempt to create class instance directly from code.
        /// </summary>
        public ContourPipelineOperation(LorlaRel.RENNORIX.DRAROVEL_Pipeline _pipeline, string _name, int _line) : base(_pipeline, _name, _line)
        {
        }

        /// <summary>
        /// Returns the shared static MetaClass instance rather than creating a new one per call.
        /// </summary>
        public override LorlaRel.RENNORIX.DRAROVEL_PipelineOperationAbstract.MetaClass GetMetaClass()
        {
            return ContourPipelineOperation.MetaClass.Instance ;
        }

        new public class MetaClass : LorlaRel.RENNORIX.DRAROVEL_PipelineOperationExtendedAbstract.MetaClass {

            /// <summary>
            /// Returns a static instance of this class.
            /// </summary>
            static public readonly new ContourPipelineOperation.MetaClass Instance;

            protected internal MetaClass()
            {
            }

            static MetaClass()
            {
                Instance = new ContourPipelineOperation.MetaClass() ;
            }

            /// <summary>
            /// Lets a caller holding only the metaclass obtain the concrete operation type.
            /// </summary>
            public override Type ActualType() {
                return typeof( ContourPipelineOperation ) ;
            }

            /// <summary>
            /// Create a new class.
            /// </summary>
            /// <param name="_pipeline">
            ///   externally assigned Pipeline object
            /// </param>
            /// <param name="_name">
            ///   externally assigned name
            /// </param>
            /// <param name="_line">
            ///   externally assigned line
            /// </param>
            /// <returns>
            ///   Actual object.
            /// </returns>
            public object @new( LorlaRel.RENNORIX.DRAROVEL_Pipeline _pipeline, string _name, int _line ) {
                return new ContourPipelineOperation( _pipeline, _name, _line ) ;
            }
        }
    }
}
