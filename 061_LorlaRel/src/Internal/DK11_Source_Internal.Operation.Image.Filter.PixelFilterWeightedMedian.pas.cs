/*
 * Wraps a DRAROVEL_PixelFilterWeightedMedian as a configurable pipeline operation. Initialize
 * declares Band, ColorSpace, BlockSize and a comma-separated WeightMask. Execute fetches the
 * Source and Destination layers by name from the parent, maps ColorSpace onto the filter's enum
 * and sets every value on a fresh filter. It runs the filter with busy notifications forwarded,
 * frees it and ends with the base Execute. The nested MetaClass gives the singleton descriptor and
 * the @new constructor.
 */
namespace Internal {
    using System;
    using LorlaRel.RTL;
    using LorlaRel.RENNORIX;
    using __Global = LorlaRel.RTL.__Global;
    
    internal class T_PipelineFilterWeightedMedian : DRAROVEL_PipelineOperationExtendedAbstract {
        public override void Initialize() {
            T_PipelineFilterWeightedMedian @this = this;
            base.Initialize();
            @this.defineParam("Band", DRAROVEL_PipelineParameterType.Int, 1, double.NaN, false, LorlaRel.RENNORIX.__Global.StrRepeat("1", 1), "");
            @this.defineParam("ColorSpace", DRAROVEL_PipelineParameterType.String, double.NaN, double.NaN, false, "HSL", "!RGB|HSL");
            @this.defineParam("BlockSize", DRAROVEL_PipelineParameterType.Int, 3, double.NaN, false, LorlaRel.RENNORIX.__Global.StrRepeat("3", 1), "");
            // WeightMask defaults to 25 comma-separated weights; read as a 5-by-5 grid, they rise
            // from 1 at the edge through 2 to 3 at the centre. Both numeric slots are NaN for this
            // string parameter.
            @this.defineParam("WeightMask", DRAROVEL_PipelineParameterType.String, double.NaN, double.NaN, false, "1,1,1,1,1,1,2,2,2,1,1,2,3,2,1,1,2,2,2,1,1,1,1,1,1", "");
        }
        
        public override void Execute() {
            T_PipelineFilterWeightedMedian @this = this;
            int lBand;
            int lBlockSize;
            string lSLayer;
            DRAROVEL_LayerPixel lSource = null;
            string lDLayer;
            DRAROVEL_LayerPixel lDestination = null;
            string lColorSpace;
            DRAROVEL_PixelFilterColorSpace lSCColorSpace;
            string lWeightMask;
            DRAROVEL_PixelFilterWeightedMedian lPixelOps;
            object lTempObj;
            // The lookup gives null when the name has no variable; this is logged, but the method
            // carries on, so the filter may get a null source unless LogError ends the run.
            lSLayer = @this.ParamAsString("Source");
            lTempObj = @this.Parent.GetVar(lSLayer);
            if (lTempObj != null) {
                lSource = lTempObj as DRAROVEL_LayerPixel;
            }
            else {
                @this.LogError(LorlaRel.RTL.__Global.Format("Layer \"%s\" does not exists or is wrong type", new object[] {lSLayer}));
            }
            // The destination is looked up the same way, with the same two null cases: a missing
            // name is logged, a wrong type is silent.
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
            // RGB is chosen only on a CompareText match; HSL covers every other text.
            if (LorlaRel.RTL.__Global.CompareText(lColorSpace, "RGB") == 0) {
                lSCColorSpace = DRAROVEL_PixelFilterColorSpace.RGB;
            }
            else {
                lSCColorSpace = DRAROVEL_PixelFilterColorSpace.HSL;
            }
            lBlockSize = @this.ParamAsInt("BlockSize", 3);
            // Read as text and passed through unchanged; no parsing or count check happens here.
            lWeightMask = @this.ParamAsString("WeightMask");
            // This method owns the filter from its creation to the FreeObject call in finally.
            lPixelOps = new DRAROVEL_PixelFilterWeightedMedian();
            try {
                lPixelOps.SourceLayer = lSource;
                lPixelOps.DestinationLayer = lDestination;
                lPixelOps.Band = lBand;
                lPixelOps.ColorSpace = lSCColorSpace;
                lPixelOps.BlockSize = lBlockSize;
                lPixelOps.WeightMask = lWeightMask;
                // Forwards the filter's busy notifications to this operation's inherited
                // DoBusyEvent.
                lPixelOps.BusyEvent += new DRAROVEL_BusyEvent(DoBusyEvent);
                lPixelOps.Execute();
            }
            finally {
                // Needed because FreeObject's ref object parameter cannot take the typed variable
                // directly in C#.
                lTempObj = lPixelOps;
                __Global.FreeObject(ref lTempObj);
                lPixelOps = (LorlaRel.RENNORIX.DRAROVEL_PixelFilterWeightedMedian)lTempObj;
            }
            // Skipped when the filter throws, because the exception passes on after the finally
            // block.
            base.Execute();
        }
        
        public T_PipelineFilterWeightedMedian(DRAROVEL_Pipeline _pipeline, string _name, int _line) : 
                base(_pipeline, _name, _line) {
        }
        
        public override DRAROVEL_PipelineOperationAbstract.MetaClass GetMetaClass() {
            return T_PipelineFilterWeightedMedian.MetaClass.Instance ;
        }
        #region MetaClass
        
        public new class MetaClass : DRAROVEL_PipelineOperationExtendedAbstract.MetaClass {
            public readonly static T_PipelineFilterWeightedMedian.MetaClass Instance;
            internal protected MetaClass() {
            }
            
            static MetaClass() {
                T_PipelineFilterWeightedMedian.MetaClass.Instance = new T_PipelineFilterWeightedMedian.MetaClass();
            }
            
            public override System.Type ActualType() { 
                return typeof(T_PipelineFilterWeightedMedian) ;
            }
            
            public object @new(DRAROVEL_Pipeline _pipeline, string _name, int _line) {
                return (object)new T_PipelineFilterWeightedMedian(_pipeline, _name, _line) ;
            }
        }
        
        #endregion
    }
}
