/*
 * Runs a DRAROVEL_PixelFilterStandardDeviation as a pipeline operation. Initialize declares Band,
 * ColorSpace and BlockSize. Execute resolves the Source and Destination layers through the
 * parent's variables, reads those three parameters, and passes everything to the filter, which is
 * run once and then freed. The nested MetaClass supplies one shared descriptor that reports the
 * type and constructs operations for a pipeline, name and line.
 */
using System;

using LorlaRel.RTL;
using LorlaRel.RENNORIX;

namespace LorlaRel.RENNORIX
{
    /// <summary>
    ///	FilterStandardDeviation.
    /// </summary>
    internal class T_Pipeline_FilterStandardDeviation
        : DRAROVEL_PipelineOperationExtendedAbstract
    {
        public override void Initialize()
        {
            base.Initialize();

            defineParam("Band", DRAROVEL_PipelineParameterType.Int, 1, Double.NaN, false, "1", "");
            defineParam("ColorSpace", DRAROVEL_PipelineParameterType.String, Double.NaN, Double.NaN, false,
                        "HSL", "!RGB|HSL");
            // BlockSize defaults to 3; Execute uses the same 3 as its fallback when reading it.
            defineParam("BlockSize", DRAROVEL_PipelineParameterType.Int, 3, Double.NaN, false, "3", "");
        }

        /// <summary>
        /// Unlike the morphology operations, this one has no Structure or Custom parameter: only
        /// layers, Band, ColorSpace and BlockSize reach the filter.
        /// </summary>
        public override void Execute()
        {
            DRAROVEL_PixelFilterStandardDeviation oo;

            DRAROVEL_LayerPixel lsrc = null;
            DRAROVEL_LayerPixel ldst = null;

            // param
            int band;
            String bands;
            DRAROVEL_PixelFilterColorSpace colorSpace;
            int blockSize;


            String layer = ParamAsString("Source");
            // A missing Source name logs an error and leaves lsrc null; execution continues with
            // that null.
            Object o = Parent.GetVar(layer);
            if (o != null)
                lsrc = o as DRAROVEL_LayerPixel;
            else
                LogError(RTL.__Global.Format(@"Layer ""%s"" does not exists or is wrong type", layer));

            layer = ParamAsString("Destination");
            o = Parent.GetVar(layer);
            // A variable that exists but is not a DRAROVEL_LayerPixel becomes null through "as"
            // without any logged error.
            if (o != null)
                ldst = o as DRAROVEL_LayerPixel;
            else
                LogError(RTL.__Global.Format(@"Layer ""%s"" does not exists or is wrong type", layer));

            band = ParamAsInt("Band", 1);

            bands = ParamAsString("ColorSpace");
            // Only "RGB" selects RGB; "HSL" or any other text gives HSL.
            if (RTL.__Global.CompareText(bands, "RGB") == 0)
                colorSpace = DRAROVEL_PixelFilterColorSpace.RGB;
            else
                colorSpace = DRAROVEL_PixelFilterColorSpace.HSL;

            blockSize = ParamAsInt("BlockSize", 3);

            oo = new DRAROVEL_PixelFilterStandardDeviation();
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
                // The copy into obj satisfies FreeObject's ref object parameter. The finally block
                // frees the filter even when oo.Execute throws, in which case base.Execute is not
                // reached.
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
                Instance = new T_Pipeline_FilterStandardDeviation.MetaClass();
            }

            internal protected MetaClass()
                : base()
            {
            }

            public override Type ActualType()
            {
                return typeof(T_Pipeline_FilterStandardDeviation);
            }
            public object @new(DRAROVEL_Pipeline _pipeline, String _name, int _line)
            {
                return new T_Pipeline_FilterStandardDeviation(_pipeline, _name, _line);
            }
        }
        public override DRAROVEL_PipelineOperationAbstract.MetaClass GetMetaClass()
        {
            return T_Pipeline_FilterStandardDeviation.MetaClass.Instance;
        }

        public T_Pipeline_FilterStandardDeviation(DRAROVEL_Pipeline _pipeline,
                                              String _name,
                                              int _line)
                : base(_pipeline, _name, _line)
        {
        }
    }
}
