/*
 * Runs a DRAROVEL_PixelFilterYpMean as a pipeline step with an integer Order setting. Initialize
 * adds Band, ColorSpace, BlockSize and Order after the inherited setup. Execute looks up the
 * Source and Destination layers via Parent.GetVar, reads every setting and configures a new
 * filter. It runs the filter, frees it in a finally block and then calls the base Execute.
 * GetMetaClass hands out one shared MetaClass that reports this type and builds new instances.
 */
namespace Internal {
    using System;
    using LorlaRel.RTL;
    using LorlaRel.RENNORIX;
    using __Global = LorlaRel.RTL.__Global;
    
    internal class T_PipelineFilterYpMean : DRAROVEL_PipelineOperationExtendedAbstract {
        public override void Initialize() {
            T_PipelineFilterYpMean @this = this;
            base.Initialize();
            @this.defineParam("Band", DRAROVEL_PipelineParameterType.Int, 1, double.NaN, false, LorlaRel.RENNORIX.__Global.StrRepeat("1", 1), "");
            @this.defineParam("ColorSpace", DRAROVEL_PipelineParameterType.String, double.NaN, double.NaN, false, "HSL", "!RGB|HSL");
            @this.defineParam("BlockSize", DRAROVEL_PipelineParameterType.Int, 3, double.NaN, false, LorlaRel.RENNORIX.__Global.StrRepeat("3", 1), "");
            // Order is an Int parameter whose numeric slot is NaN and whose text default is -2,
            // the same -2 that Execute passes when reading it.
            @this.defineParam("Order", DRAROVEL_PipelineParameterType.Int, double.NaN, double.NaN, false, "-2", "");
        }
        
        public override void Execute() {
            T_PipelineFilterYpMean @this = this;
            int lBand;
            int lBlockSize;
            int lOrder;
            string lSLayer;
            DRAROVEL_LayerPixel lSource = null;
            string lDLayer;
            DRAROVEL_LayerPixel lDestination = null;
            string lColorSpace;
            DRAROVEL_PixelFilterColorSpace lSCColorSpace;
            DRAROVEL_PixelFilterYpMean lPixelOps;
            object lTempObj;
            // A null result from GetVar is only logged; the method has no early return, so a null
            // source reaches the filter unless LogError ends the run.
            lSLayer = @this.ParamAsString("Source");
            lTempObj = @this.Parent.GetVar(lSLayer);
            if (lTempObj != null) {
                // A variable that is not a DRAROVEL_LayerPixel becomes null through as, and
                // nothing is logged for it.
                lSource = lTempObj as DRAROVEL_LayerPixel;
            }
            else {
                @this.LogError(LorlaRel.RTL.__Global.Format("Layer \"%s\" does not exists or is wrong type", new object[] {lSLayer}));
            }
            lDLayer = @this.ParamAsString("Destination");
            lTempObj = @this.Parent.GetVar(lDLayer);
            if (lTempObj != null) {
                lDestination = lTempObj as DRAROVEL_LayerPixel;
            }
            else {
                @this.LogError(LorlaRel.RTL.__Global.Format("Layer \"%s\" does not exists or is wrong type", new object[] {lDLayer}));
            }
            lBand = @this.ParamAsInt("Band", 1);
            lColorSpace = @this.ParamAsString("ColorSpace");
            // Example: RGB selects RGB, while HSL or any other text that CompareText does not
            // match to RGB selects HSL.
            if (LorlaRel.RTL.__Global.CompareText(lColorSpace, "RGB") == 0) {
                lSCColorSpace = DRAROVEL_PixelFilterColorSpace.RGB;
            }
            else {
                lSCColorSpace = DRAROVEL_PixelFilterColorSpace.HSL;
            }
            lBlockSize = @this.ParamAsInt("BlockSize", 3);
            // Order may be negative, as its -2 default shows; this method applies no range check
            // to it or to BlockSize.
            lOrder = @this.ParamAsInt("Order", -2);
            // Each Execute makes its own filter and frees it in finally, even if the filter
            // throws.
            lPixelOps = new DRAROVEL_PixelFilterYpMean();
            try {
                lPixelOps.SourceLayer = lSource;
                lPixelOps.DestinationLayer = lDestination;
                lPixelOps.Band = lBand;
                lPixelOps.ColorSpace = lSCColorSpace;
                lPixelOps.BlockSize = lBlockSize;
                lPixelOps.Order = lOrder;
                lPixelOps.BusyEvent += new DRAROVEL_BusyEvent(DoBusyEvent);
                lPixelOps.Execute();
            }
            finally {
                // The object-typed copy is required because C# ref arguments must match
                // FreeObject's parameter type exactly.
                lTempObj = lPixelOps;
                __Global.FreeObject(ref lTempObj);
                lPixelOps = (LorlaRel.RENNORIX.DRAROVEL_PixelFilterYpMean)lTempObj;
            }
            // Reached only after the filter returns normally.
            base.Execute();
        }
        
        public T_PipelineFilterYpMean(DRAROVEL_Pipeline _pipeline, string _name, int _line) : 
                base(_pipeline, _name, _line) {
        }
        
        public override DRAROVEL_PipelineOperationAbstract.MetaClass GetMetaClass() {
            return T_PipelineFilterYpMean.MetaClass.Instance ;
        }
        #region MetaClass
        
        public new class MetaClass : DRAROVEL_PipelineOperationExtendedAbstract.MetaClass {
            public readonly static T_PipelineFilterYpMean.MetaClass Instance;
            internal protected MetaClass() {
            }
            
            static MetaClass() {
                T_PipelineFilterYpMean.MetaClass.Instance = new T_PipelineFilterYpMean.MetaClass();
            }
            
            public override System.Type ActualType() { 
                return typeof(T_PipelineFilterYpMean) ;
            }
            
            public object @new(DRAROVEL_Pipeline _pipeline, string _name, int _line) {
                // Builds a new step, passing the pipeline, name and line value straight to the
                // constructor.
                return (object)new T_PipelineFilterYpMean(_pipeline, _name, _line) ;
            }
        }
        
        #endregion
    }
}
