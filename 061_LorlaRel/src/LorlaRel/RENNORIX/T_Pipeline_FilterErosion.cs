/*
 * Exposes a DRAROVEL_PixelFilterErosion as a pipeline operation. Initialize adds the Band,
 * ColorSpace, BlockSize, Structure and Custom parameters. Execute reads them back, looks up the
 * Source and Destination layers among the parent's variables, and turns the text choices into
 * filter enums. It then configures, runs and frees the filter. The nested MetaClass holds one
 * shared instance that names the operation type and creates operations for a given pipeline, name
 * and line.
 */
using System;

using LorlaRel.RTL;
using LorlaRel.RENNORIX;

namespace LorlaRel.RENNORIX
{
    /// <summary>
    ///	FilterErosion.
    /// </summary>
    internal class T_Pipeline_FilterErosion
        : DRAROVEL_PipelineOperationExtendedAbstract
    {
        public override void Initialize()
        {
            // The base setup runs before the filter parameters are added by the defineParam calls
            // that follow.
            base.Initialize();

            defineParam("Band", DRAROVEL_PipelineParameterType.Int, 1, Double.NaN, false, "1", "");
            defineParam("ColorSpace", DRAROVEL_PipelineParameterType.String, Double.NaN, Double.NaN, false,
                        "HSL", "!RGB|HSL");
            // BlockSize is declared with a default of 3, and Execute reads it with that same
            // fallback of 3.
            defineParam("BlockSize", DRAROVEL_PipelineParameterType.Int, 3, Double.NaN, false, "3", "");
            // These eight names are the only ones Execute recognises; unrecognised text keeps the
            // preset Disk.
            defineParam("Structure", DRAROVEL_PipelineParameterType.String, Double.NaN, Double.NaN, false,
                        "Disk",
                        "!Square|Diamond|Disk|LineHorizontal|LineVertical|LineLeftDiagonal|LineRightDiagonal|Custom");
            // Nine comma-separated entries by default, matching a 3 × 3 block at the default
            // BlockSize. The text is forwarded unparsed, and only for the Custom structure.
            defineParam("Custom", DRAROVEL_PipelineParameterType.String, Double.NaN, Double.NaN, false,
                       "0,0,0,0,1,0,0,0,0", "");
        }

        /// <summary>
        /// Parameter reading, filter setup and the filter run happen in that order. base.Execute
        /// comes last and is skipped if oo.Execute throws, since the finally block frees the filter
        /// but does not catch.
        /// </summary>
        public override void Execute()
        {
            DRAROVEL_PixelFilterErosion oo;

            DRAROVEL_LayerPixel lsrc, ldst;
            lsrc = null;
            ldst = null;

            int band;
            String bands;
            DRAROVEL_PixelFilterColorSpace colorSpace;
            int blockSize;
            DRAROVEL_PixelFilterStructuringElementType structElParam;
            String custStructEl = null;

            String sStructureEl;

            String layer = ParamAsString("Source");
            Object o = Parent.GetVar(layer);
            if (o != null)
                lsrc = o as DRAROVEL_LayerPixel;
            else
                LogError(RTL.__Global.Format(@"Layer ""%s"" does not exists or is wrong type", layer));

            layer = ParamAsString("Destination");
            // As with Source, a missing name only logs an error, and a variable of the wrong type
            // silently becomes null. ldst is then passed on as null.
            o = Parent.GetVar(layer);
            if (o != null)
                ldst = o as DRAROVEL_LayerPixel;
            else
                LogError(RTL.__Global.Format(@"Layer ""%s"" does not exists or is wrong type", layer));

            band = ParamAsInt("Band", 1);

            bands = ParamAsString("ColorSpace");
            // Only text that compares equal to "RGB" selects RGB; everything else, including an
            // empty value, gives HSL.
            if (RTL.__Global.CompareText(bands, "RGB") == 0)
                colorSpace = DRAROVEL_PixelFilterColorSpace.RGB;
            else
                colorSpace = DRAROVEL_PixelFilterColorSpace.HSL;

            blockSize = ParamAsInt("BlockSize", 3);

            sStructureEl = ParamAsString("Structure");
            // Presetting Disk means a Structure string that none of the comparisons below match
            // still leaves a usable type.
            structElParam = DRAROVEL_PixelFilterStructuringElementType.Disk;
            if (RTL.__Global.CompareText(sStructureEl, "Square") == 0) structElParam = DRAROVEL_PixelFilterStructuringElementType.Square;
            else
                if (RTL.__Global.CompareText(sStructureEl, "Diamond") == 0) structElParam = DRAROVEL_PixelFilterStructuringElementType.Diamond;
            else
                if (RTL.__Global.CompareText(sStructureEl, "Disk") == 0) structElParam = DRAROVEL_PixelFilterStructuringElementType.Disk;
            else
                if (RTL.__Global.CompareText(sStructureEl, "LineHorizontal") == 0) structElParam = DRAROVEL_PixelFilterStructuringElementType.LineHorizontal;
            else
                if (RTL.__Global.CompareText(sStructureEl, "LineVertical") == 0) structElParam = DRAROVEL_PixelFilterStructuringElementType.LineVertical;
            else
                if (RTL.__Global.CompareText(sStructureEl, "LineLeftDiagonal") == 0) structElParam = DRAROVEL_PixelFilterStructuringElementType.LineLeftDiagonal;
            else
                if (RTL.__Global.CompareText(sStructureEl, "LineRightDiagonal") == 0) structElParam = DRAROVEL_PixelFilterStructuringElementType.LineRightDiagonal;
            else
                if (RTL.__Global.CompareText(sStructureEl, "Custom") == 0)
                {
                    structElParam = DRAROVEL_PixelFilterStructuringElementType.Custom;
                    // custStructEl is filled only here, so it is null whenever a built-in shape
                    // was chosen.
                    custStructEl = ParamAsString("Custom");
                }

            oo = new DRAROVEL_PixelFilterErosion();
            try
            {
                oo.SourceLayer = lsrc;
                oo.DestinationLayer = ldst;
                oo.Band = band;

                oo.ColorSpace = colorSpace;
                oo.BlockSize = blockSize;
                oo.StructuringElementType = structElParam;
                // The filter's CustomStructuringElement is assigned only for Custom; for built-in
                // shapes it is left as the filter had it.
                if (structElParam == DRAROVEL_PixelFilterStructuringElementType.Custom)
                    oo.CustomStructuringElement = custStructEl;

                oo.OnBusy = new DRAROVEL_BusyEvent(DoBusyEvent);
                oo.Execute();
            }
            finally
            {
                // FreeObject needs a ref object, hence the copy into obj. This finally block runs
                // whether or not oo.Execute throws, so the filter is always released.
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
                Instance = new T_Pipeline_FilterErosion.MetaClass();
            }

            internal protected MetaClass()
                : base()
            {
            }

            public override Type ActualType()
            {
                return typeof(T_Pipeline_FilterErosion);
            }
            public object @new(DRAROVEL_Pipeline _pipeline, String _name, int _line)
            {
                return new T_Pipeline_FilterErosion(_pipeline, _name, _line);
            }
        }
        /// <summary>
        /// Hands back the one shared descriptor rather than creating a new one per call.
        /// </summary>
        public override DRAROVEL_PipelineOperationAbstract.MetaClass GetMetaClass()
        {
            return T_Pipeline_FilterErosion.MetaClass.Instance;
        }

        /// <summary>
        /// Forwards pipeline, name and line to the base; parameters come from Initialize.
        /// </summary>
        public T_Pipeline_FilterErosion(DRAROVEL_Pipeline _pipeline,
                                              String _name,
                                              int _line)
                : base(_pipeline, _name, _line)
        {
        }
    }
}
