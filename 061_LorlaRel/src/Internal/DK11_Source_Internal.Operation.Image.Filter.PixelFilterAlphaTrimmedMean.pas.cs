/*
 * Runs a DRAROVEL_PixelFilterAlphaTrimmedMean as one DRAROVEL_Pipeline step. Initialize declares
 * Band, ColorSpace, BlockSize and Alpha. Execute resolves the Source and Destination layers by
 * name through the parent's GetVar, copies the parameters onto a new filter object, runs it with
 * busy notifications forwarded and frees it, and only then calls the base Execute. The nested
 * MetaClass singleton reports this type and builds instances.
 */
namespace Internal {
    using System;
    using LorlaRel.RTL;
    using LorlaRel.RENNORIX;
    using __Global = LorlaRel.RTL.__Global;
    
    internal class T_PipelineFilterAlphaTrimmedMean : DRAROVEL_PipelineOperationExtendedAbstract {
        public override void Initialize() {
            T_PipelineFilterAlphaTrimmedMean @this = this;
            base.Initialize();
            @this.defineParam("Band", DRAROVEL_PipelineParameterType.Int, 1, double.NaN, false, LorlaRel.RENNORIX.__Global.StrRepeat("1", 1), "");
            @this.defineParam("ColorSpace", DRAROVEL_PipelineParameterType.String, double.NaN, double.NaN, false, "HSL", "!RGB|HSL");
            @this.defineParam("BlockSize", DRAROVEL_PipelineParameterType.Int, 3, double.NaN, false, LorlaRel.RENNORIX.__Global.StrRepeat("3", 1), "");
            // Alpha carries 0 in the numeric slot, yet Execute passes 1 as the second argument
            // when reading it with ParamAsInt.
            @this.defineParam("Alpha", DRAROVEL_PipelineParameterType.Int, 0, double.NaN, false, LorlaRel.RENNORIX.__Global.StrRepeat("1", 1), "");
        }
        
        public override void Execute() {
            T_PipelineFilterAlphaTrimmedMean @this = this;
            int lBand;
            int lBlockSize;
            int lAlpha;
            string lSLayer;
            DRAROVEL_LayerPixel lSource = null;
            string lDLayer;
            DRAROVEL_LayerPixel lDestination = null;
            string lColorSpace;
            DRAROVEL_PixelFilterColorSpace lSCColorSpace;
            DRAROVEL_PixelFilterAlphaTrimmedMean lPixelOps;
            object lTempObj;
            // A name with no variable is only logged, and there is no early return: unless
            // LogError ends the run, a null layer reaches the filter.
            lSLayer = @this.ParamAsString("Source");
            lTempObj = @this.Parent.GetVar(lSLayer);
            if (lTempObj != null) {
                // A variable of another type also becomes null here through the as cast, and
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
            // Only text that CompareText finds equal to RGB selects RGB; any other value selects
            // HSL, whether it is HSL itself or a typo like RBG.
            if (LorlaRel.RTL.__Global.CompareText(lColorSpace, "RGB") == 0) {
                lSCColorSpace = DRAROVEL_PixelFilterColorSpace.RGB;
            }
            else {
                lSCColorSpace = DRAROVEL_PixelFilterColorSpace.HSL;
            }
            lBlockSize = @this.ParamAsInt("BlockSize", 3);
            lAlpha = @this.ParamAsInt("Alpha", 1);
            // Owned by this method alone: the finally block frees it even when the filter's
            // Execute throws.
            lPixelOps = new DRAROVEL_PixelFilterAlphaTrimmedMean();
            try {
                lPixelOps.SourceLayer = lSource;
                lPixelOps.DestinationLayer = lDestination;
                lPixelOps.Band = lBand;
                lPixelOps.ColorSpace = lSCColorSpace;
                lPixelOps.BlockSize = lBlockSize;
                lPixelOps.Alpha = lAlpha;
                lPixelOps.BusyEvent += new DRAROVEL_BusyEvent(DoBusyEvent);
                lPixelOps.Execute();
            }
            finally {
                // FreeObject takes an object by ref, and C# requires the variable to match that
                // type exactly, hence the copy into lTempObj and the cast back.
                lTempObj = lPixelOps;
                __Global.FreeObject(ref lTempObj);
                lPixelOps = (LorlaRel.RENNORIX.DRAROVEL_PixelFilterAlphaTrimmedMean)lTempObj;
            }
            // Reached only if the filter returned normally; an exception leaves after the finally
            // block and skips this call.
            base.Execute();
        }
        
        public T_PipelineFilterAlphaTrimmedMean(DRAROVEL_Pipeline _pipeline, string _name, int _line) : 
                base(_pipeline, _name, _line) {
        }
        
        public override DRAROVEL_PipelineOperationAbstract.MetaClass GetMetaClass() {
            return T_PipelineFilterAlphaTrimmedMean.MetaClass.Instance ;
        }
        #region MetaClass
        
        public new class MetaClass : DRAROVEL_PipelineOperationExtendedAbstract.MetaClass {
            public readonly static T_PipelineFilterAlphaTrimmedMean.MetaClass Instance;
            internal protected MetaClass() {
            }
            
            /// <summary>
            /// Runs once before Instance is first read, so every GetMetaClass call returns the same
            /// object.
            /// </summary>
            static MetaClass() {
                T_PipelineFilterAlphaTrimmedMean.MetaClass.Instance = new T_PipelineFilterAlphaTrimmedMean.MetaClass();
            }
            
            public override System.Type ActualType() { 
                return typeof(T_PipelineFilterAlphaTrimmedMean) ;
            }
            
            public object @new(DRAROVEL_Pipeline _pipeline, string _name, int _line) {
                return (object)new T_PipelineFilterAlphaTrimmedMean(_pipeline, _name, _line) ;
            }
        }
        
        #endregion
    }
}
