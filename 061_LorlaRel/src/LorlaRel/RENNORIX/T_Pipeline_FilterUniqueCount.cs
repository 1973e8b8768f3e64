/*
 * Runs a DRAROVEL_PixelFilterUniqueCount as a pipeline operation. Initialize declares Band,
 * ColorSpace and BlockSize. Execute resolves the Source and Destination layers among the parent's
 * variables, reads those parameters, and configures and runs the filter, then frees it. The nested
 * MetaClass provides one shared descriptor that reports this type and constructs operations for a
 * pipeline, name and line.
 */
using System;

using LorlaRel.RTL;
using LorlaRel.RENNORIX;

namespace LorlaRel.RENNORIX
{
    /// <summary>
    ///	FilterUniqueCount.
    /// </summary>
    internal class T_Pipeline_FilterUniqueCount
        : DRAROVEL_PipelineOperationExtendedAbstract
    {
        public override void Initialize()
        {
            base.Initialize();

            defineParam("Band", DRAROVEL_PipelineParameterType.Int, 1, Double.NaN, false, "1", "");
            defineParam("ColorSpace", DRAROVEL_PipelineParameterType.String, Double.NaN, Double.NaN, false,
                        "HSL", "!RGB|HSL");
            // BlockSize defaults to 3; Execute reads it with the same fallback of 3.
            defineParam("BlockSize", DRAROVEL_PipelineParameterType.Int, 3, Double.NaN, false, "3", "");
        }

        /// <summary>
        /// Reads layers and parameters, runs the filter inside try/finally, then calls
        /// base.Execute. That last call is reached only when oo.Execute does not throw.
        /// </summary>
        public override void Execute()
        {
            DRAROVEL_PixelFilterUniqueCount oo;

            DRAROVEL_LayerPixel lsrc = null;
            DRAROVEL_LayerPixel ldst = null;

            // param
            int band;
            String bands;
            DRAROVEL_PixelFilterColorSpace colorSpace;
            int blockSize;


            String layer = ParamAsString("Source");
            Object o = Parent.GetVar(layer);
            // When the Source name has no variable, an error is logged and lsrc stays null. A
            // variable of the wrong type becomes null through as without a log.
            if (o != null)
                lsrc = o as DRAROVEL_LayerPixel;
            else
                LogError(RTL.__Global.Format(@"Layer ""%s"" does not exists or is wrong type", layer));

            layer = ParamAsString("Destination");
            o = Parent.GetVar(layer);
            if (o != null)
                ldst = o as DRAROVEL_LayerPixel;
            else
                LogError(RTL.__Global.Format(@"Layer ""%s"" does not exists or is wrong type", layer));

            band = ParamAsInt("Band", 1);

            bands = ParamAsString("ColorSpace");
            // Only a match with "RGB" gives RGB; "HSL" and any other text give HSL.
            if (RTL.__Global.CompareText(bands, "RGB") == 0)
                colorSpace = DRAROVEL_PixelFilterColorSpace.RGB;
            else
                colorSpace = DRAROVEL_PixelFilterColorSpace.HSL;

            blockSize = ParamAsInt("BlockSize", 3);

            oo = new DRAROVEL_PixelFilterUniqueCount();
            try
            {
                oo.SourceLayer = lsrc;
                oo.DestinationLayer = ldst;

                oo.Band = band;

                oo.ColorSpace = colorSpace;
                oo.BlockSize = blockSize;

                // DoBusyEvent is attached before Execute so the filter's busy notifications during
                // the run reach this operation.
                oo.OnBusy = new DRAROVEL_BusyEvent(DoBusyEvent);
                oo.Execute();
            }
            finally
            {
                // obj exists because FreeObject takes a ref object. The finally block frees the
                // filter whether or not oo.Execute throws.
                object obj = oo;
                RTL.__Global.FreeObject(ref obj);
                oo = null;
            }

            base.Execute();
        }

        public class MetaClass : DRAROVEL_PipelineOperationExtendedAbstract.MetaClass
        {
            /// <summary>
            /// Instance of meta class.
            /// </summary>
            public static readonly new MetaClass Instance;

            static MetaClass()
            {
                Instance = new T_Pipeline_FilterUniqueCount.MetaClass();
            }

            internal protected MetaClass()
                : base()
            {
            }

            public override Type ActualType()
            {
                return typeof(T_Pipeline_FilterUniqueCount);
            }
            public object @new(DRAROVEL_Pipeline _pipeline, String _name, int _line)
            {
                return new T_Pipeline_FilterUniqueCount(_pipeline, _name, _line);
            }
        }
        public override DRAROVEL_PipelineOperationAbstract.MetaClass GetMetaClass()
        {
            return T_Pipeline_FilterUniqueCount.MetaClass.Instance;
        }

        public T_Pipeline_FilterUniqueCount(DRAROVEL_Pipeline _pipeline,
                                              String _name,
                                              int _line)
                : base(_pipeline, _name, _line)
        {
        }
    }
}
