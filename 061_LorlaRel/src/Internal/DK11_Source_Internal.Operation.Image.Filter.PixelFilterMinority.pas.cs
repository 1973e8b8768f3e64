/*
 * Hooks a DRAROVEL_PixelFilterMinority into the pipeline as an operation. Initialize adds the
 * Band, ColorSpace and BlockSize parameters. Execute reads them, fetches the Source and
 * Destination layers by name from Parent.GetVar and hands all values to a new filter instance. It
 * runs the filter with its BusyEvent tied to DoBusyEvent, frees the instance in a finally block
 * and then runs the base Execute. GetMetaClass returns a shared MetaClass whose @new creates this
 * operation.
 */
namespace Internal {
    using System;
    using LorlaRel.RTL;
    using LorlaRel.RENNORIX;
    using __Global = LorlaRel.RTL.__Global;
    
    internal class T_PipelineFilterMinority : DRAROVEL_PipelineOperationExtendedAbstract {
        public override void Initialize() {
            T_PipelineFilterMinority @this = this;
            base.Initialize();
            // Band's numeric slot is 1, and Execute passes 1 again as the second ParamAsInt
            // argument.
            @this.defineParam("Band", DRAROVEL_PipelineParameterType.Int, 1, double.NaN, false, LorlaRel.RENNORIX.__Global.StrRepeat("1", 1), "");
            @this.defineParam("ColorSpace", DRAROVEL_PipelineParameterType.String, double.NaN, double.NaN, false, "HSL", "!RGB|HSL");
            @this.defineParam("BlockSize", DRAROVEL_PipelineParameterType.Int, 3, double.NaN, false, LorlaRel.RENNORIX.__Global.StrRepeat("3", 1), "");
        }
        
        public override void Execute() {
            T_PipelineFilterMinority @this = this;
            int lBand;
            int lBlockSize;
            string lSLayer;
            DRAROVEL_LayerPixel lSource = null;
            string lDLayer;
            DRAROVEL_LayerPixel lDestination = null;
            string lColorSpace;
            DRAROVEL_PixelFilterColorSpace lSCColorSpace;
            DRAROVEL_PixelFilterMinority lPixelOps;
            object lTempObj;
            // Both layer names are looked up the same way; a null result from GetVar only triggers
            // a log entry, and the method goes on with a null layer unless LogError itself ends
            // the run.
            lSLayer = @this.ParamAsString("Source");
            lTempObj = @this.Parent.GetVar(lSLayer);
            if (lTempObj != null) {
                lSource = lTempObj as DRAROVEL_LayerPixel;
            }
            else {
                @this.LogError(LorlaRel.RTL.__Global.Format("Layer \"%s\" does not exists or is wrong type", new object[] {lSLayer}));
            }
            lDLayer = @this.ParamAsString("Destination");
            lTempObj = @this.Parent.GetVar(lDLayer);
            if (lTempObj != null) {
                // The as cast turns a variable of the wrong type into null, and this branch logs
                // nothing.
                lDestination = lTempObj as DRAROVEL_LayerPixel;
            }
            else {
                @this.LogError(LorlaRel.RTL.__Global.Format("Layer \"%s\" does not exists or is wrong type", new object[] {lDLayer}));
            }
            lBand = @this.ParamAsInt("Band", 1);
            lColorSpace = @this.ParamAsString("ColorSpace");
            // For example, RGB gives RGB, while HSL or any other value that CompareText does not
            // match to RGB gives HSL.
            if (LorlaRel.RTL.__Global.CompareText(lColorSpace, "RGB") == 0) {
                lSCColorSpace = DRAROVEL_PixelFilterColorSpace.RGB;
            }
            else {
                lSCColorSpace = DRAROVEL_PixelFilterColorSpace.HSL;
            }
            // No bounds are applied to BlockSize here; whatever ParamAsInt returns is handed to
            // the filter.
            lBlockSize = @this.ParamAsInt("BlockSize", 3);
            lPixelOps = new DRAROVEL_PixelFilterMinority();
            try {
                lPixelOps.SourceLayer = lSource;
                lPixelOps.DestinationLayer = lDestination;
                lPixelOps.Band = lBand;
                lPixelOps.ColorSpace = lSCColorSpace;
                lPixelOps.BlockSize = lBlockSize;
                lPixelOps.BusyEvent += new DRAROVEL_BusyEvent(DoBusyEvent);
                lPixelOps.Execute();
            }
            finally {
                // lTempObj bridges the typed variable and FreeObject's ref object parameter, which
                // C# requires to match exactly.
                lTempObj = lPixelOps;
                __Global.FreeObject(ref lTempObj);
                lPixelOps = (LorlaRel.RENNORIX.DRAROVEL_PixelFilterMinority)lTempObj;
            }
            // Not reached if the filter throws: the exception leaves after the finally block frees
            // the filter.
            base.Execute();
        }
        
        public T_PipelineFilterMinority(DRAROVEL_Pipeline _pipeline, string _name, int _line) : 
                base(_pipeline, _name, _line) {
        }
        
        public override DRAROVEL_PipelineOperationAbstract.MetaClass GetMetaClass() {
            return T_PipelineFilterMinority.MetaClass.Instance ;
        }
        #region MetaClass
        
        /// <summary>
        /// The new modifier hides the inherited nested MetaClass, so this class gets its own
        /// singleton and factory.
        /// </summary>
        public new class MetaClass : DRAROVEL_PipelineOperationExtendedAbstract.MetaClass {
            public readonly static T_PipelineFilterMinority.MetaClass Instance;
            internal protected MetaClass() {
            }
            
            static MetaClass() {
                T_PipelineFilterMinority.MetaClass.Instance = new T_PipelineFilterMinority.MetaClass();
            }
            
            public override System.Type ActualType() { 
                return typeof(T_PipelineFilterMinority) ;
            }
            
            public object @new(DRAROVEL_Pipeline _pipeline, string _name, int _line) {
                return (object)new T_PipelineFilterMinority(_pipeline, _name, _line) ;
            }
        }
        
        #endregion
    }
}
