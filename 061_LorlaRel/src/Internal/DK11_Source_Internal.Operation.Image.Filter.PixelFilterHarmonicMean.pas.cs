/*
 * Runs a DRAROVEL_PixelFilterHarmonicMean over a pixel layer as a DRAROVEL_Pipeline step.
 * Initialize adds the Band, ColorSpace and BlockSize parameters after base.Initialize. Execute
 * reads them back, looks up the Source and Destination layers through Parent.GetVar and sets them
 * on a freshly created filter. It then runs the filter, frees it in a finally block and only
 * afterwards calls the base Execute. MetaClass.Instance is the shared metadata object whose @new
 * constructs the step.
 */
namespace Internal {
    using System;
    using LorlaRel.RTL;
    using LorlaRel.RENNORIX;
    using __Global = LorlaRel.RTL.__Global;
    
    internal class T_PipelineFilterHarmonicMean : DRAROVEL_PipelineOperationExtendedAbstract {
        public override void Initialize() {
            T_PipelineFilterHarmonicMean @this = this;
            base.Initialize();
            // Band's numeric slot holds 1, matching the 1 that Execute passes as the second
            // ParamAsInt argument.
            @this.defineParam("Band", DRAROVEL_PipelineParameterType.Int, 1, double.NaN, false, LorlaRel.RENNORIX.__Global.StrRepeat("1", 1), "");
            @this.defineParam("ColorSpace", DRAROVEL_PipelineParameterType.String, double.NaN, double.NaN, false, "HSL", "!RGB|HSL");
            @this.defineParam("BlockSize", DRAROVEL_PipelineParameterType.Int, 3, double.NaN, false, LorlaRel.RENNORIX.__Global.StrRepeat("3", 1), "");
        }
        
        public override void Execute() {
            T_PipelineFilterHarmonicMean @this = this;
            int lBand;
            int lBlockSize;
            string lSLayer;
            DRAROVEL_LayerPixel lSource = null;
            string lDLayer;
            DRAROVEL_LayerPixel lDestination = null;
            string lColorSpace;
            DRAROVEL_PixelFilterColorSpace lSCColorSpace;
            DRAROVEL_PixelFilterHarmonicMean lPixelOps;
            object lTempObj;
            lSLayer = @this.ParamAsString("Source");
            lTempObj = @this.Parent.GetVar(lSLayer);
            // A missing name is logged but nothing returns early, so a null layer can still be
            // passed to the filter; a variable of another type also turns into null through the as
            // cast, with no log.
            if (lTempObj != null) {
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
            // RGB is picked only when CompareText finds the text equal to RGB; every other
            // ColorSpace value, HSL included, maps to HSL.
            if (LorlaRel.RTL.__Global.CompareText(lColorSpace, "RGB") == 0) {
                lSCColorSpace = DRAROVEL_PixelFilterColorSpace.RGB;
            }
            else {
                lSCColorSpace = DRAROVEL_PixelFilterColorSpace.HSL;
            }
            // BlockSize is taken as read; this method checks no range, so 0 or a negative value
            // goes to the filter as it is.
            lBlockSize = @this.ParamAsInt("BlockSize", 3);
            // Created fresh on each Execute and freed in finally, so no filter object outlives
            // this call.
            lPixelOps = new DRAROVEL_PixelFilterHarmonicMean();
            try {
                lPixelOps.SourceLayer = lSource;
                lPixelOps.DestinationLayer = lDestination;
                lPixelOps.Band = lBand;
                lPixelOps.ColorSpace = lSCColorSpace;
                lPixelOps.BlockSize = lBlockSize;
                // Routes the filter's busy notifications to this operation's inherited
                // DoBusyEvent.
                lPixelOps.BusyEvent += new DRAROVEL_BusyEvent(DoBusyEvent);
                lPixelOps.Execute();
            }
            finally {
                // The object-typed lTempObj exists because a C# ref argument must have exactly the
                // parameter's type.
                lTempObj = lPixelOps;
                __Global.FreeObject(ref lTempObj);
                lPixelOps = (LorlaRel.RENNORIX.DRAROVEL_PixelFilterHarmonicMean)lTempObj;
            }
            // Skipped when the filter throws, since the exception passes on after the finally
            // block.
            base.Execute();
        }
        
        public T_PipelineFilterHarmonicMean(DRAROVEL_Pipeline _pipeline, string _name, int _line) : 
                base(_pipeline, _name, _line) {
        }
        
        public override DRAROVEL_PipelineOperationAbstract.MetaClass GetMetaClass() {
            return T_PipelineFilterHarmonicMean.MetaClass.Instance ;
        }
        #region MetaClass
        
        public new class MetaClass : DRAROVEL_PipelineOperationExtendedAbstract.MetaClass {
            public readonly static T_PipelineFilterHarmonicMean.MetaClass Instance;
            internal protected MetaClass() {
            }
            
            static MetaClass() {
                T_PipelineFilterHarmonicMean.MetaClass.Instance = new T_PipelineFilterHarmonicMean.MetaClass();
            }
            
            public override System.Type ActualType() { 
                return typeof(T_PipelineFilterHarmonicMean) ;
            }
            
            public object @new(DRAROVEL_Pipeline _pipeline, string _name, int _line) {
                return (object)new T_PipelineFilterHarmonicMean(_pipeline, _name, _line) ;
            }
        }
        
        #endregion
    }
}
