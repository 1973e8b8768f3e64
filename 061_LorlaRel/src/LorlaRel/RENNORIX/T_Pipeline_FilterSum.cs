/*
 * Runs a DRAROVEL_PixelFilterSum as a pipeline operation. Initialize declares Band, ColorSpace and
 * BlockSize. Execute looks up the Source and Destination layers in the parent's variables, reads
 * the three parameters, and configures and runs the filter before freeing it. The nested MetaClass
 * offers a single shared descriptor that reports this type and creates operations for a pipeline,
 * name and line.
 */
using System;

using LorlaRel.RTL;
using LorlaRel.RENNORIX;

namespace LorlaRel.RENNORIX
{
    /// <summary>
    ///	FilterSum.
    /// </summary>
    internal class T_Pipeline_FilterSum
        : DRAROVEL_PipelineOperationExtendedAbstract
    {
        public override void Initialize()
        {
            base.Initialize();

            // Band defaults to 1, and Execute reads it with the same fallback of 1.
            defineParam("Band", DRAROVEL_PipelineParameterType.Int, 1, Double.NaN, false, "1", "");
            defineParam("ColorSpace", DRAROVEL_PipelineParameterType.String, Double.NaN, Double.NaN, false,
                        "HSL", "!RGB|HSL");
            defineParam("BlockSize", DRAROVEL_PipelineParameterType.Int, 3, Double.NaN, false, "3", "");
        }

        /// <summary>
        /// The steps are: resolve layers, read parameters, configure and run the filter, free it,
        /// and only then call base.Execute, which is skipped if the filter throws.
        /// </summary>
        public override void Execute()
        {
            DRAROVEL_PixelFilterSum oo;

            DRAROVEL_LayerPixel lsrc = null;
            DRAROVEL_LayerPixel ldst = null;

            // param
            int band;
            String bands;
            DRAROVEL_PixelFilterColorSpace colorSpace;
            int blockSize;


            String layer = ParamAsString("Source");
            Object o = Parent.GetVar(layer);
            // A name with no variable logs an error and leaves lsrc null. A variable of another
            // type turns into null through as, with no log.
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
            // Any ColorSpace text other than "RGB", including "HSL", selects HSL.
            if (RTL.__Global.CompareText(bands, "RGB") == 0)
                colorSpace = DRAROVEL_PixelFilterColorSpace.RGB;
            else
                colorSpace = DRAROVEL_PixelFilterColorSpace.HSL;

            blockSize = ParamAsInt("BlockSize", 3);

            oo = new DRAROVEL_PixelFilterSum();
            try
            {
                oo.SourceLayer = lsrc;
                oo.DestinationLayer = ldst;

                oo.Band = band;

                oo.ColorSpace = colorSpace;
                oo.BlockSize = blockSize;

                // The busy handler is set before Execute so progress during the run goes to
                // DoBusyEvent.
                oo.OnBusy = new DRAROVEL_BusyEvent(DoBusyEvent);
                oo.Execute();
            }
            finally
            {
                // FreeObject takes a ref object, so oo is copied into obj. The finally block
                // releases the filter even when oo.Execute throws.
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
                Instance = new T_Pipeline_FilterSum.MetaClass();
            }

            internal protected MetaClass()
                : base()
            {
            }

            public override Type ActualType()
            {
                return typeof(T_Pipeline_FilterSum);
            }
            public object @new(DRAROVEL_Pipeline _pipeline, String _name, int _line)
            {
                return new T_Pipeline_FilterSum(_pipeline, _name, _line);
            }
        }
        public override DRAROVEL_PipelineOperationAbstract.MetaClass GetMetaClass()
        {
            return T_Pipeline_FilterSum.MetaClass.Instance;
        }

        public T_Pipeline_FilterSum(DRAROVEL_Pipeline _pipeline,
                                              String _name,
                                              int _line)
                : base(_pipeline, _name, _line)
        {
        }
    }
}
