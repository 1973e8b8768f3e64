/*
 * Runs the DRAROVEL_PixelFilterNoiseSaltPepper filter from a source pixel layer into a destination
 * pixel layer as a pipeline step. Initialize first lets the base class declare its parameters,
 * then adds band, colour space and amount. Execute resolves both layers through pipeline variables
 * named by the Source and Destination parameters and reads the remaining settings. It then builds,
 * runs and frees a filter object, relays its progress through DoBusyEvent, and ends with
 * base.Execute.
 */
namespace Internal
{
    using LorlaRel.RENNORIX;
    using RTL = LorlaRel.RTL;

    /// <summary>
    /// Operation:
    /// PixelFilterNoiseSaltPepper
    /// </summary>
    internal class PipelinePixelFilterNoiseSaltPepper : DRAROVEL_PipelineOperationExtendedAbstract
    {
        public new class MetaClass : DRAROVEL_PipelineOperationExtendedAbstract.MetaClass
        {
            /// <summary>
            /// Single shared factory instance; GetMetaClass returns it for every object of this
            /// type.
            /// </summary>
            public static readonly MetaClass Instance = new MetaClass();

            protected internal MetaClass()
            {
            }

            public override System.Type ActualType()
            {
                return typeof(PipelinePixelFilterNoiseSaltPepper);
            }

            public object @new(DRAROVEL_Pipeline _pipeline, string _name, int _line)
            {
                return new PipelinePixelFilterNoiseSaltPepper(_pipeline, _name, _line);
            }
        }

        public override void Initialize()
        {
            PipelinePixelFilterNoiseSaltPepper t = this;
            base.Initialize();
            // The default text is the single character "1", the same value Execute uses as its
            // ParamAsInt fallback.
            t.defineParam("Band", DRAROVEL_PipelineParameterType.Int, 1, double.NaN, false, new string('1', 1), "");
            t.defineParam("ColorSpace", DRAROVEL_PipelineParameterType.String, double.NaN, double.NaN, false, @"HSL", @"!RGB|HSL");
            // Amount carries 0 and 100 in the two numeric slots, while ColorSpace leaves both as
            // NaN.
            t.defineParam("Amount", DRAROVEL_PipelineParameterType.Float, 0, 100, false, @"10", "");
        }

        public override void Execute()
        {
            PipelinePixelFilterNoiseSaltPepper k = this;
            DRAROVEL_PixelFilterNoiseSaltPepper op;
            DRAROVEL_LayerPixel sourceLayer = null;
            DRAROVEL_LayerPixel destinationLayer = null;
            int band;
            string srtColorSpace;
            DRAROVEL_PixelFilterColorSpace colorSpace;
            float threshold;
            string str = k.ParamAsString("Source");
            // Only the pipeline's variables are searched, with no GIS fallback. When the name
            // yields null, LogError gets the variable name in its message.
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
            // Only the text "RGB" picks RGB; anything else, the default included, picks HSL.
            if (RTL.__Global.CompareText(srtColorSpace, "RGB") == 0)
            {
                colorSpace = DRAROVEL_PixelFilterColorSpace.RGB;
            }
            else
            {
                colorSpace = DRAROVEL_PixelFilterColorSpace.HSL;
            }
            // Unlike Band, Amount is read with no fallback argument.
            threshold = (float)k.ParamAsFloat("Amount");
            op = new DRAROVEL_PixelFilterNoiseSaltPepper();
            try
            {
                op.SourceLayer = sourceLayer;
                op.DestinationLayer = destinationLayer;
                op.Band = band;
                op.ColorSpace = colorSpace;
                op.Amount = threshold;
                // The progress handler is attached before the filter runs, so DoBusyEvent receives
                // its busy notifications.
                op.BusyEvent += new DRAROVEL_BusyEvent(DoBusyEvent);
                op.Execute();
            }
            finally
            {
                // FreeObject takes its argument by ref as object, so op is copied into an object
                // temporary, and the value left there is cast back into op.
                object itempvar0 = op;
                RTL.__Global.FreeObject(ref itempvar0);
                op = (DRAROVEL_PixelFilterNoiseSaltPepper)itempvar0;
            }
            // This runs after the filter is freed. An exception from op.Execute still frees the
            // filter through the finally block but skips this call.
            base.Execute();
        }

        public PipelinePixelFilterNoiseSaltPepper(DRAROVEL_Pipeline _pipeline, string _name, int _line)
            : base(_pipeline, _name, _line)
        {
        }

        public override DRAROVEL_PipelineOperationAbstract.MetaClass GetMetaClass()
        {
            return MetaClass.Instance;
        }
    }
}
