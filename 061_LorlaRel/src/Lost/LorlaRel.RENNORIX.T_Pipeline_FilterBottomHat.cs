using System;

using LorlaRel.RTL;
using LorlaRel.RENNORIX;

namespace LorlaRel.RENNORIX
{
    /// <summary>
    /// Pipeline step "Filter.BottomHat" (Unit_GisPixelFilter). Written from its registration and
    /// the morphological steps beside it (T_Pipeline_FilterDilation, the top-hat step
    /// PipelineFilterTopHat): it runs DRAROVEL_PixelFilterBottomHat from the source pixel layer into
    /// the destination with the band, colour space, block size and structuring element read from
    /// its parameters.
    /// </summary>
    internal class T_Pipeline_FilterBottomHat
        : DRAROVEL_PipelineOperationExtendedAbstract
    {
        public override void Initialize()
        {
            base.Initialize();

            // The defaults here must be values that Execute recognises: "HSL" for ColorSpace and
            // "Disk" for Structure.
            defineParam("Band", DRAROVEL_PipelineParameterType.Int, 1, Double.NaN, false, "1", "");
            defineParam("ColorSpace", DRAROVEL_PipelineParameterType.String, Double.NaN, Double.NaN, false,
                        "HSL", "!RGB|HSL");
            defineParam("BlockSize", DRAROVEL_PipelineParameterType.Int, 3, Double.NaN, false, "3", "");
            defineParam("Structure", DRAROVEL_PipelineParameterType.String, Double.NaN, Double.NaN, false,
                        "Disk",
                        "!Square|Diamond|Disk|LineHorizontal|LineVertical|LineLeftDiagonal|LineRightDiagonal|Custom");
            defineParam("Custom", DRAROVEL_PipelineParameterType.String, Double.NaN, Double.NaN, false,
                       "0,0,0,0,1,0,0,0,0", "");
        }

        public override void Execute()
        {
            DRAROVEL_LayerPixel lsrc = null;
            DRAROVEL_LayerPixel ldst = null;

            // A missing variable is logged, but execution continues and the filter receives a null
            // layer. A variable of another type also yields null through the cast, with no log
            // entry.
            String layer = ParamAsString("Source");
            Object o = Parent.GetVar(layer);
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

            // An absent Band gives 1, and an absent BlockSize gives 3.
            int band = ParamAsInt("Band", 1);

            DRAROVEL_PixelFilterColorSpace colorSpace;
            // Any value other than RGB, including an empty one, selects HSL.
            if (RTL.__Global.CompareText(ParamAsString("ColorSpace"), "RGB") == 0)
                colorSpace = DRAROVEL_PixelFilterColorSpace.RGB;
            else
                colorSpace = DRAROVEL_PixelFilterColorSpace.HSL;

            int blockSize = ParamAsInt("BlockSize", 3);

            String sStructureEl = ParamAsString("Structure");
            String custStructEl = null;
            // A Structure name that matches none of the branches below keeps Disk.
            DRAROVEL_PixelFilterStructuringElementType structElParam = DRAROVEL_PixelFilterStructuringElementType.Disk;
            if (RTL.__Global.CompareText(sStructureEl, "Square") == 0) structElParam = DRAROVEL_PixelFilterStructuringElementType.Square;
            else if (RTL.__Global.CompareText(sStructureEl, "Diamond") == 0) structElParam = DRAROVEL_PixelFilterStructuringElementType.Diamond;
            else if (RTL.__Global.CompareText(sStructureEl, "Disk") == 0) structElParam = DRAROVEL_PixelFilterStructuringElementType.Disk;
            else if (RTL.__Global.CompareText(sStructureEl, "LineHorizontal") == 0) structElParam = DRAROVEL_PixelFilterStructuringElementType.LineHorizontal;
            else if (RTL.__Global.CompareText(sStructureEl, "LineVertical") == 0) structElParam = DRAROVEL_PixelFilterStructuringElementType.LineVertical;
            else if (RTL.__Global.CompareText(sStructureEl, "LineLeftDiagonal") == 0) structElParam = DRAROVEL_PixelFilterStructuringElementType.LineLeftDiagonal;
            else if (RTL.__Global.CompareText(sStructureEl, "LineRightDiagonal") == 0) structElParam = DRAROVEL_PixelFilterStructuringElementType.LineRightDiagonal;
            else if (RTL.__Global.CompareText(sStructureEl, "Custom") == 0)
            {
                structElParam = DRAROVEL_PixelFilterStructuringElementType.Custom;
                // The custom element string is read only when Structure is Custom, and it is
                // passed to the filter only in that case.
                custStructEl = ParamAsString("Custom");
            }

            DRAROVEL_PixelFilterBottomHat oo = new DRAROVEL_PixelFilterBottomHat();
            try
            {
                oo.SourceLayer = lsrc;
                oo.DestinationLayer = ldst;
                oo.Band = band;
                oo.ColorSpace = colorSpace;
                oo.BlockSize = blockSize;
                oo.StructuringElementType = structElParam;
                if (structElParam == DRAROVEL_PixelFilterStructuringElementType.Custom)
                    oo.CustomStructuringElement = custStructEl;

                // Progress events from the filter are routed to this step's busy handler.
                oo.OnBusy = new DRAROVEL_BusyEvent(DoBusyEvent);
                oo.Execute();
            }
            finally
            {
                // The filter is freed even when its Execute throws. base.Execute then does not
                // run, because the exception propagates.
                object obj = oo;
                RTL.__Global.FreeObject(ref obj);
                oo = null;
            }

            base.Execute();
        }

        /// <summary>
        /// The singleton is created once by the static constructor. "new" hides the base Instance,
        /// so code reaching Instance through the base type gets the base object; GetMetaClass
        /// returns this one.
        /// </summary>
        public class MetaClass : DRAROVEL_PipelineOperationExtendedAbstract.MetaClass
        {
            /// <summary>
            /// Instance of meta class.
            /// </summary>
            public static readonly new MetaClass Instance;

            static MetaClass()
            {
                Instance = new T_Pipeline_FilterBottomHat.MetaClass();
            }

            internal protected MetaClass()
                : base()
            {
            }

            public override Type ActualType()
            {
                return typeof(T_Pipeline_FilterBottomHat);
            }

            /// <summary>
            /// Factory the pipeline uses to create this step with its name and script line.
            /// </summary>
            public object @new(DRAROVEL_Pipeline _pipeline, String _name, int _line)
            {
                return new T_Pipeline_FilterBottomHat(_pipeline, _name, _line);
            }
        }

        public override DRAROVEL_PipelineOperationAbstract.MetaClass GetMetaClass()
        {
            return T_Pipeline_FilterBottomHat.MetaClass.Instance;
        }

        public T_Pipeline_FilterBottomHat(DRAROVEL_Pipeline _pipeline,
                                          String _name,
                                          int _line)
                : base(_pipeline, _name, _line)
        {
        }
    }
}
