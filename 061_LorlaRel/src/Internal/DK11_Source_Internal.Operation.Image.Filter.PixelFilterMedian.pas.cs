/*
 * Runs a DRAROVEL_PixelFilterMedian as a step of a DRAROVEL_Pipeline. Initialize declares Band,
 * ColorSpace and BlockSize. Execute pulls the Source and Destination layers from the parent's
 * variables, maps the ColorSpace text onto the filter's enum, configures a new filter, runs it and
 * frees it, and finishes with the base Execute. The nested MetaClass gives a per-type singleton
 * that reports the class and constructs it.
 */
namespace Internal {
    using System;
    using LorlaRel.RTL;
    using LorlaRel.RENNORIX;
    using __Global = LorlaRel.RTL.__Global;
    
    internal class T_PipelineFilterMedian : DRAROVEL_PipelineOperationExtendedAbstract {
        public override void Initialize() {
            T_PipelineFilterMedian @this = this;
            base.Initialize();
            @this.defineParam("Band", DRAROVEL_PipelineParameterType.Int, 1, double.NaN, false, LorlaRel.RENNORIX.__Global.StrRepeat("1", 1), "");
            // The last argument lists the two colour space choices and the text default is HSL;
            // both numeric slots are NaN for this string parameter.
            @this.defineParam("ColorSpace", DRAROVEL_PipelineParameterType.String, double.NaN, double.NaN, false, "HSL", "!RGB|HSL");
            @this.defineParam("BlockSize", DRAROVEL_PipelineParameterType.Int, 3, double.NaN, false, LorlaRel.RENNORIX.__Global.StrRepeat("3", 1), "");
        }
        
        public override void Execute() {
            T_PipelineFilterMedian @this = this;
            int lBand;
            int lBlockSize;
            string lSLayer;
            DRAROVEL_LayerPixel lSource = null;
            string lDLayer;
            DRAROVEL_LayerPixel lDestination = null;
            string lColorSpace;
            DRAROVEL_PixelFilterColorSpace lSCColorSpace;
            DRAROVEL_PixelFilterMedian lPixelOps;
            object lTempObj;
            lSLayer = @this.ParamAsString("Source");
            lTempObj = @this.Parent.GetVar(lSLayer);
            if (lTempObj != null) {
                lSource = lTempObj as DRAROVEL_LayerPixel;
            }
            else {
                @this.LogError(LorlaRel.RTL.__Global.Format("Layer \"%s\" does not exists or is wrong type", new object[] {lSLayer}));
            }
            // Resolved exactly like the source: a missing name is logged, a wrong type silently
            // gives null, and the method itself returns early in neither case.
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
            // Decided by CompareText alone: a value it finds equal to RGB gives RGB, everything
            // else gives HSL.
            if (LorlaRel.RTL.__Global.CompareText(lColorSpace, "RGB") == 0) {
                lSCColorSpace = DRAROVEL_PixelFilterColorSpace.RGB;
            }
            else {
                lSCColorSpace = DRAROVEL_PixelFilterColorSpace.HSL;
            }
            lBlockSize = @this.ParamAsInt("BlockSize", 3);
            lPixelOps = new DRAROVEL_PixelFilterMedian();
            try {
                // Every property is set before the filter's Execute below; source and destination
                // may still be null here if a lookup failed.
                lPixelOps.SourceLayer = lSource;
                lPixelOps.DestinationLayer = lDestination;
                lPixelOps.Band = lBand;
                lPixelOps.ColorSpace = lSCColorSpace;
                lPixelOps.BlockSize = lBlockSize;
                lPixelOps.BusyEvent += new DRAROVEL_BusyEvent(DoBusyEvent);
                lPixelOps.Execute();
            }
            finally {
                // The filter is copied to an object variable because ref needs an exact type
                // match, then cast back so lPixelOps holds whatever FreeObject left.
                lTempObj = lPixelOps;
                __Global.FreeObject(ref lTempObj);
                lPixelOps = (LorlaRel.RENNORIX.DRAROVEL_PixelFilterMedian)lTempObj;
            }
            // Runs only after a normal return from the filter; a thrown exception bypasses it once
            // cleanup is done.
            base.Execute();
        }
        
        public T_PipelineFilterMedian(DRAROVEL_Pipeline _pipeline, string _name, int _line) : 
                base(_pipeline, _name, _line) {
        }
        
        public override DRAROVEL_PipelineOperationAbstract.MetaClass GetMetaClass() {
            return T_PipelineFilterMedian.MetaClass.Instance ;
        }
        #region MetaClass
        
        public new class MetaClass : DRAROVEL_PipelineOperationExtendedAbstract.MetaClass {
            public readonly static T_PipelineFilterMedian.MetaClass Instance;
            internal protected MetaClass() {
            }
            
            static MetaClass() {
                // Runs before Instance is first read, so the singleton is created exactly once.
                T_PipelineFilterMedian.MetaClass.Instance = new T_PipelineFilterMedian.MetaClass();
            }
            
            public override System.Type ActualType() { 
                return typeof(T_PipelineFilterMedian) ;
            }
            
            public object @new(DRAROVEL_Pipeline _pipeline, string _name, int _line) {
                return (object)new T_PipelineFilterMedian(_pipeline, _name, _line) ;
            }
        }
        
        #endregion
    }
}
