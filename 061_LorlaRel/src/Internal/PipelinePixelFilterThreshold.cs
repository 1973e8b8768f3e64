/*
 * Runs the DRAROVEL_PixelFilterThreshold filter from a source pixel layer into a destination pixel
 * layer as a pipeline step. Initialize calls base.Initialize first and then declares band, colour
 * space and a threshold value. Execute fetches both layers from pipeline variables named by the
 * Source and Destination parameters and reads the other settings. It then sets up, runs and frees
 * a filter object, passes its progress to DoBusyEvent, and finishes with base.Execute.
 */
namespace Internal
{
    using LorlaRel.RENNORIX;
    using RTL = LorlaRel.RTL;

    /// <summary>
    /// Operation:
    /// PixelFilterThreshold
    /// </summary>
    internal class PipelinePixelFilterThreshold : DRAROVEL_PipelineOperationExtendedAbstract
    {
        public new class MetaClass : DRAROVEL_PipelineOperationExtendedAbstract.MetaClass
        {
            /// <summary>
            /// Single shared factory instance handed back by GetMetaClass.
            /// </summary>
            public static readonly MetaClass Instance = new MetaClass();

            protected internal MetaClass()
            {
            }

            public override System.Type ActualType()
            {
                return typeof(PipelinePixelFilterThreshold);
            }

            public object @new(DRAROVEL_Pipeline _pipeline, string _name, int _line)
            {
                return new PipelinePixelFilterThreshold(_pipeline, _name, _line);
            }
        }

        public override void Initialize()
        {
            PipelinePixelFilterThreshold t = this;
            base.Initialize();
            // new string('1', 1) gives the text "1", in line with the fallback 1 that Execute
            // passes for Band.
            t.defineParam("Band", DRAROVEL_PipelineParameterType.Int, 1, double.NaN, false, new string('1', 1), "");
            t.defineParam("ColorSpace", DRAROVEL_PipelineParameterType.String, double.NaN, double.NaN, false, @"HSL", @"!RGB|HSL");
            // Threshold is the one parameter here flagged true, with default text "0" from new
            // string('0', 1) and NaN in both numeric slots.
            t.defineParam("Threshold", DRAROVEL_PipelineParameterType.Float, double.NaN, double.NaN, true, new string('0', 1), "");
        }

        public override void Execute()
        {
            PipelinePixelFilterThreshold k = this;
            DRAROVEL_PixelFilterThreshold op;
            DRAROVEL_LayerPixel sourceLayer = null;
            DRAROVEL_LayerPixel destinationLayer = null;
            int band;
            string srtColorSpace;
            DRAROVEL_PixelFilterColorSpace colorSpace;
            float threshold;
            string str = k.ParamAsString("Source");
            // The layer names are resolved only among pipeline variables, with no GIS fallback. A
            // null lookup sends the name to LogError.
            object o = k.Parent.GetVar(str);
            if (o != null)
            {
                sourceLayer = o as DRAROVEL_LayerPixel;
            }
            else
            {
                k.LogError(RTL.__Global.Format("Layer \"%s\" does not exists or is wrong type", new object[]
                {
                    str
                }));
            }
            str = k.ParamAsString("Destination");
            o = k.Parent.GetVar(str);
            if (o != null)
            {
                destinationLayer = o as DRAROVEL_LayerPixel;
            }
            else
            {
                k.LogError(RTL.__Global.Format("Layer \"%s\" does not exists or is wrong type", new object[]
                {
                    str
                }));
            }
            band = k.ParamAsInt("Band", 1);
            srtColorSpace = k.ParamAsString("ColorSpace");
            // "RGB" selects RGB; every other text, including the default, selects HSL.
            if (RTL.__Global.CompareText(srtColorSpace, "RGB") == 0)
            {
                colorSpace = DRAROVEL_PixelFilterColorSpace.RGB;
            }
            else
            {
                colorSpace = DRAROVEL_PixelFilterColorSpace.HSL;
            }
            // Threshold is read without a fallback argument, unlike Band.
            threshold = (float)k.ParamAsFloat("Threshold");
            op = new DRAROVEL_PixelFilterThreshold();
            try
            {
                op.SourceLayer = sourceLayer;
                op.DestinationLayer = destinationLayer;
                op.Band = band;
                op.ColorSpace = colorSpace;
                op.Threshold = threshold;
                // Subscribing before Execute lets DoBusyEvent receive the filter's progress while
                // it works.
                op.BusyEvent += new DRAROVEL_BusyEvent(DoBusyEvent);
                op.Execute();
            }
            finally
            {
                // The ref parameter of FreeObject is typed object, so op passes through a
                // temporary, and the value left there is cast back into op.
                object itempvar0 = op;
                RTL.__Global.FreeObject(ref itempvar0);
                op = (DRAROVEL_PixelFilterThreshold)itempvar0;
            }
            // This call follows the freeing of the filter. If op.Execute throws, the filter is
            // still freed in the finally block, but this call does not run.
            base.Execute();
        }

        public PipelinePixelFilterThreshold(DRAROVEL_Pipeline _pipeline, string _name, int _line)
            : base(_pipeline, _name, _line)
        {
        }

        public override DRAROVEL_PipelineOperationAbstract.MetaClass GetMetaClass()
        {
            return MetaClass.Instance;
        }
    }
}
