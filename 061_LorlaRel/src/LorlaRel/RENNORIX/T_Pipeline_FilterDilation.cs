/*
 * Wires a DRAROVEL_PixelFilterDilation into the pipeline as a named operation. Initialize declares
 * the Band, ColorSpace, BlockSize, Structure and Custom parameters. Execute reads them back,
 * resolves the Source and Destination layer names through the parent's variables, and maps the
 * text choices to filter enums. It then configures, runs and frees the filter. The nested
 * MetaClass keeps one shared instance that reports the operation type and builds new operations
 * for a pipeline, name and line.
 */
using System;

using LorlaRel.RTL;
using LorlaRel.RENNORIX;

namespace LorlaRel.RENNORIX
{
    /// <summary>
    ///	FilterDilation.
    /// </summary>
    internal class T_Pipeline_FilterDilation
        : DRAROVEL_PipelineOperationExtendedAbstract
    {
        public override void Initialize()
        {
            // Runs the base setup first; the defineParam calls below then add the filter-specific
            // parameters to it.
            base.Initialize();

            // Band defaults to 1, and Execute reads it with the same fallback of 1, so the
            // declared default and the read fallback agree.
            defineParam("Band", DRAROVEL_PipelineParameterType.Int, 1, Double.NaN, false, "1", "");
            defineParam("ColorSpace", DRAROVEL_PipelineParameterType.String, Double.NaN, Double.NaN, false,
                        "HSL", "!RGB|HSL");
            defineParam("BlockSize", DRAROVEL_PipelineParameterType.Int, 3, Double.NaN, false, "3", "");
            // Execute matches only the eight names listed here; any other text leaves the
            // structuring element at Disk.
            defineParam("Structure", DRAROVEL_PipelineParameterType.String, Double.NaN, Double.NaN, false,
                        "Disk",
                        "!Square|Diamond|Disk|LineHorizontal|LineVertical|LineLeftDiagonal|LineRightDiagonal|Custom");
            // The default Custom string has nine comma-separated entries, as many as a 3 × 3 block
            // at the default BlockSize. Execute passes it to the filter as text, and only when
            // Structure is Custom.
            defineParam("Custom", DRAROVEL_PipelineParameterType.String, Double.NaN, Double.NaN, false,
                       "0,0,0,0,1,0,0,0,0", "");
        }

        /// <summary>
        /// Reads every parameter, then builds, runs and frees the filter, and finally calls
        /// base.Execute. The finally block does not catch, so base.Execute is reached only when the
        /// filter run does not throw.
        /// </summary>
        public override void Execute()
        {
            DRAROVEL_PixelFilterDilation oo;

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
            // A name with no variable logs an error and leaves lsrc null. A variable of another
            // type also ends as null through the as cast, but without a log. Either way, the null
            // layer is still handed to the filter below.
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

            band = ParamAsInt("Band", 1);

            bands = ParamAsString("ColorSpace");
            // Only a match with "RGB" selects RGB; "HSL" and any other text, such as a misspelled
            // value, fall through to HSL.
            if (RTL.__Global.CompareText(bands, "RGB") == 0)
                colorSpace = DRAROVEL_PixelFilterColorSpace.RGB;
            else
                colorSpace = DRAROVEL_PixelFilterColorSpace.HSL;

            blockSize = ParamAsInt("BlockSize", 3);

            sStructureEl = ParamAsString("Structure");
            // Disk is preset, so a Structure value that matches none of the branches below still
            // yields an element type: the same Disk as the declared default.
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
                    // The Custom text is read only in this branch, so custStructEl stays null for
                    // every built-in shape.
                    custStructEl = ParamAsString("Custom");
                }

            oo = new DRAROVEL_PixelFilterDilation();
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

                // Routes the filter's busy notifications to this operation's DoBusyEvent; it is
                // assigned before Execute so that the run's notifications reach it.
                oo.OnBusy = new DRAROVEL_BusyEvent(DoBusyEvent);
                oo.Execute();
            }
            finally
            {
                // FreeObject takes a ref object, so the filter is first copied into a local of
                // that type. This finally block runs whether or not oo.Execute throws.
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
                Instance = new T_Pipeline_FilterDilation.MetaClass();
            }

            internal protected MetaClass()
                : base()
            {
            }

            public override Type ActualType()
            {
                return typeof(T_Pipeline_FilterDilation);
            }
            public object @new(DRAROVEL_Pipeline _pipeline, String _name, int _line)
            {
                return new T_Pipeline_FilterDilation(_pipeline, _name, _line);
            }
        }
        /// <summary>
        /// Returns the shared MetaClass.Instance, so every operation of this type reports the same
        /// descriptor object.
        /// </summary>
        public override DRAROVEL_PipelineOperationAbstract.MetaClass GetMetaClass()
        {
            return T_Pipeline_FilterDilation.MetaClass.Instance;
        }

        /// <summary>
        /// Passes pipeline, name and line straight to the base; the parameters are declared later
        /// by Initialize, not here.
        /// </summary>
        public T_Pipeline_FilterDilation(DRAROVEL_Pipeline _pipeline,
                                              String _name,
                                              int _line)
                : base(_pipeline, _name, _line)
        {
        }
    }
}
