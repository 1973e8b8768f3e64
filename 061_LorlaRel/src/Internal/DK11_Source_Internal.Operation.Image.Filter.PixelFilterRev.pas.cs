/*
 * Runs a DRAROVEL_PixelFilterWeightedMean as a pipeline step driven by a list of weights.
 * Initialize declares Band, ColorSpace, BlockSize and WeightMask. Execute resolves the Source and
 * Destination layers through the parent's GetVar and copies the four settings plus the layers onto
 * a new filter. It runs the filter, frees it in a finally block and then calls the base Execute.
 * MetaClass supplies the shared type descriptor and the @new factory.
 */
namespace Internal {
    using System;
    using LorlaRel.RTL;
    using LorlaRel.RENNORIX;
    using __Global = LorlaRel.RTL.__Global;
    
    internal class T_PipelineFilterWeightedMean : DRAROVEL_PipelineOperationExtendedAbstract {
        public override void Initialize() {
            T_PipelineFilterWeightedMean @this = this;
            base.Initialize();
            @this.defineParam("Band", DRAROVEL_PipelineParameterType.Int, 1, double.NaN, false, LorlaRel.RENNORIX.__Global.StrRepeat("1", 1), "");
            @this.defineParam("ColorSpace", DRAROVEL_PipelineParameterType.String, double.NaN, double.NaN, false, "HSL", "!RGB|HSL");
            @this.defineParam("BlockSize", DRAROVEL_PipelineParameterType.Int, 3, double.NaN, false, LorlaRel.RENNORIX.__Global.StrRepeat("3", 1), "");
            // The default mask has 25 comma-separated weights; read in rows of five, it has 1s on
            // the border, 2s inside them and a single 3 in the centre.
            @this.defineParam("WeightMask", DRAROVEL_PipelineParameterType.String, double.NaN, double.NaN, false, "1,1,1,1,1,1,2,2,2,1,1,2,3,2,1,1,2,2,2,1,1,1,1,1,1", "");
        }
        
        public override void Execute() {
            T_PipelineFilterWeightedMean @this = this;
            int lBand;
            int lBlockSize;
            string lSLayer;
            DRAROVEL_LayerPixel lSource = null;
            string lDLayer;
            DRAROVEL_LayerPixel lDestination = null;
            string lColorSpace;
            DRAROVEL_PixelFilterColorSpace lSCColorSpace;
            string lWeightMask;
            DRAROVEL_PixelFilterWeightedMean lPixelOps;
            object lTempObj;
            // A missing layer name is logged but nothing returns early, so unless LogError ends
            // the run the filter receives a null layer.
            lSLayer = @this.ParamAsString("Source");
            lTempObj = @this.Parent.GetVar(lSLayer);
            if (lTempObj != null) {
                // The as cast also gives null for a variable of another type, with no log.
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
            // Anything that CompareText does not find equal to RGB selects HSL, HSL itself
            // included.
            if (LorlaRel.RTL.__Global.CompareText(lColorSpace, "RGB") == 0) {
                lSCColorSpace = DRAROVEL_PixelFilterColorSpace.RGB;
            }
            else {
                lSCColorSpace = DRAROVEL_PixelFilterColorSpace.HSL;
            }
            lBlockSize = @this.ParamAsInt("BlockSize", 3);
            // The mask stays as raw text; Execute neither parses it nor checks its length against
            // BlockSize.
            lWeightMask = @this.ParamAsString("WeightMask");
            // Created on each call and freed in the finally block, even when the filter's Execute
            // throws.
            lPixelOps = new DRAROVEL_PixelFilterWeightedMean();
            try {
                lPixelOps.SourceLayer = lSource;
                lPixelOps.DestinationLayer = lDestination;
                lPixelOps.Band = lBand;
                lPixelOps.ColorSpace = lSCColorSpace;
                lPixelOps.BlockSize = lBlockSize;
                lPixelOps.WeightMask = lWeightMask;
                lPixelOps.BusyEvent += new DRAROVEL_BusyEvent(DoBusyEvent);
                lPixelOps.Execute();
            }
            finally {
                // C# ref arguments need an exact type match, so the filter goes through the
                // object-typed lTempObj and is cast back afterwards.
                lTempObj = lPixelOps;
                __Global.FreeObject(ref lTempObj);
                lPixelOps = (LorlaRel.RENNORIX.DRAROVEL_PixelFilterWeightedMean)lTempObj;
            }
            // Runs only if the filter returned normally.
            base.Execute();
        }
        
        public T_PipelineFilterWeightedMean(DRAROVEL_Pipeline _pipeline, string _name, int _line) : 
                base(_pipeline, _name, _line) {
        }
        
        public override DRAROVEL_PipelineOperationAbstract.MetaClass GetMetaClass() {
            return T_PipelineFilterWeightedMean.MetaClass.Instance ;
        }
        #region MetaClass
        
        public new class MetaClass : DRAROVEL_PipelineOperationExtendedAbstract.MetaClass {
            public readonly static T_PipelineFilterWeightedMean.MetaClass Instance;
            internal protected MetaClass() {
            }
            
            static MetaClass() {
                // Executed once before Instance is first read, so all GetMetaClass calls share one
                // object.
                T_PipelineFilterWeightedMean.MetaClass.Instance = new T_PipelineFilterWeightedMean.MetaClass();
            }
            
            public override System.Type ActualType() { 
                return typeof(T_PipelineFilterWeightedMean) ;
            }
            
            public object @new(DRAROVEL_Pipeline _pipeline, string _name, int _line) {
                return (object)new T_PipelineFilterWeightedMean(_pipeline, _name, _line) ;
            }
        }
        
        #endregion
    }
}
