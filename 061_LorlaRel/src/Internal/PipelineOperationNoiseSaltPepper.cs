/*
 * Wraps the salt-and-pepper noise pixel filter as a named pipeline operation. A nested MetaClass
 * holds one shared descriptor, built in its static constructor, that reports the operation class
 * and creates operations from a pipeline, a name and a definition line. Initialize adds Band,
 * ColorSpace and Amount to the base parameters. Execute looks up the Source and Destination layers
 * by name among the parent's variables. It then sets up and runs a
 * DRAROVEL_PixelFilterNoiseSaltPepper, frees it, and finally calls the base Execute.
 */
using System;
using LorlaRel.RENNORIX;
using LorlaRel.RTL;
namespace Internal
{
    /// <summary>
    /// Instances come from MetaClass.@new, and each returns the same MetaClass.Instance from
    /// GetMetaClass.
    /// </summary>
    internal class PipelineOperationNoiseSaltPepper : DRAROVEL_PipelineOperationExtendedAbstract
    {
        #region MetaClass
        /// <summary>
        /// Internal class.
        /// </summary>
        public new class MetaClass : DRAROVEL_PipelineOperationExtendedAbstract.MetaClass
        {
            /// <summary>
            /// Instance.
            /// </summary>
            public static readonly MetaClass Instance;

            /// <summary>
            /// Internal constructor.
            /// </summary>
            protected internal MetaClass()
            {
                avEuQsNX65nYF5N6Zc.gYLhPW0fJ2M3j1Vv8G.FACGm7FmnHB0Yv6ymi();
                cc6.VTki();
            }

            static MetaClass()
            {
                avEuQsNX65nYF5N6Zc.gYLhPW0fJ2M3j1Vv8G.FACGm7FmnHB0Yv6ymi();
                cc6.VTki();
                // Assigned a single time, on the first use of the static constructor. This is the
                // descriptor returned by GetMetaClass for every object of this class.
                Instance = new MetaClass();
            }

            /// <inheritdoc/>
            public override System.Type ActualType()
            {
                // Identifies the class that @new builds, for code that holds only the descriptor.
                return typeof(PipelineOperationNoiseSaltPepper);
            }

            /// <summary>
            /// Method constructors.
            /// </summary>
            /// <param name="_pipeline">runner to be used</param>
            /// <param name="_name">name of the operation</param>
            /// <param name="_line">line of definition</param>
            public override object @new(DRAROVEL_Pipeline _pipeline, string _name, int _line)
            {
                // Forwards the pipeline, name and definition line as they are to the public
                // constructor and from there to the base class.
                return new PipelineOperationNoiseSaltPepper(_pipeline, _name, _line);
            }
        }

        #endregion MetaClass

        #region DRAROVEL_PipelineOperationAbstract
        /// <inheritdoc/>
        public override void Initialize()
        {
            var self = this;
            // Base parameters are declared first; the three definitions below come after them.
            base.Initialize();

            // Band is an integer parameter with numeric limits 1 and NaN and default text "1".
            self.defineParam("Band", DRAROVEL_PipelineParameterType.Int,
                            1, double.NaN, false, "1", "");
            // ColorSpace is text, defaulting to "HSL", with the choice string "!RGB|HSL". In
            // Execute only RGB selects the RGB space; every other value selects HSL.
            self.defineParam("ColorSpace", DRAROVEL_PipelineParameterType.String,
                            double.NaN, double.NaN, false, "HSL", "!RGB|HSL");
            // Amount is a float parameter limited to 0 and 100, defaulting to "10".
            self.defineParam("Amount", DRAROVEL_PipelineParameterType.Float,
                            0, 100, false, "10", "");
        }

        /// <inheritdoc/>
        public override void Execute()
        {
            var self = this;

            DRAROVEL_PixelFilterNoiseSaltPepper fil;
            DRAROVEL_LayerPixel lSrc = null;
            DRAROVEL_LayerPixel lDst = null;
            int band;
            string colsp;
            DRAROVEL_PixelFilterColorSpace csp;
            float ampt;

            // Source names a variable of the parent pipeline, and GetVar looks the layer up by
            // that name.
            String lname = self.ParamAsString("Source");
            object tmp = self.Parent.GetVar(lname);
            if (tmp != null)
                lSrc = (tmp as DRAROVEL_LayerPixel);
            else
                self.LogError(LorlaRel.RTL.__Global.Format("Layer \"%s\" does not exists or is wrong type", lname));

            // Destination follows the same lookup. A missing variable only logs an error and
            // leaves the layer null, and execution continues. A found variable that is not a
            // DRAROVEL_LayerPixel becomes null through the as cast, with nothing logged.
            lname = self.ParamAsString("Destination");
            tmp = self.Parent.GetVar(lname);
            if (tmp != null)
                lDst = (tmp as DRAROVEL_LayerPixel);
            else
                self.LogError(LorlaRel.RTL.__Global.Format("Layer \"%s\" does not exists or is wrong type", lname));

            // Band comes back as an integer, with 1 given as ParamAsInt's second argument.
            band = self.ParamAsInt("Band", 1);

            colsp = self.ParamAsString("ColorSpace");
            // A CompareText result of 0 means the text matched "RGB". "HSL", and any other text
            // such as "Lab", end in HSL.
            if (LorlaRel.RTL.__Global.CompareText(colsp, "RGB") == 0)
                csp = DRAROVEL_PixelFilterColorSpace.RGB;
            else
                csp = DRAROVEL_PixelFilterColorSpace.HSL;

            // Narrows the double from ParamAsFloat to float; a value of 25.0 becomes 25f.
            ampt = (float)self.ParamAsFloat("Amount");

            // Created outside the try, so the finally only ever frees an object that was
            // constructed.
            fil = new DRAROVEL_PixelFilterNoiseSaltPepper();
            try
            {
                // All settings are in place before fil.Execute runs.
                fil.SourceLayer = lSrc;
                fil.DestinationLayer = lDst;
                fil.Band = band;
                fil.ColorSpace = csp;
                fil.Amount = ampt;
                // Forwards the filter's BusyEvent to this operation's DoBusyEvent handler while
                // the filter runs.
                fil.BusyEvent += DoBusyEvent;
                fil.Execute();
            }
            finally
            {
                // The filter is freed on both normal return and exception, and the value
                // FreeObject leaves is cast back into fil.
                object _obj = fil; LorlaRel.RTL.__Global.FreeObject(ref _obj); fil = (LorlaRel.RENNORIX.DRAROVEL_PixelFilterNoiseSaltPepper)_obj; }

            // Skipped when the filter throws, since the exception propagates out of the finally
            // block.
            base.Execute();
        }
        #endregion DRAROVEL_PipelineOperationAbstract

        #region Constructors
        /// <inheritdoc/>
        /// <param name="_owner">runner to be used</param>
        /// <param name="_name">name of the operation</param>
        /// <param name="_line">line of definition</param>
        public PipelineOperationNoiseSaltPepper(DRAROVEL_Pipeline _owner, string _name, int _line)
            : base(_owner, _name, _line)
        {
            avEuQsNX65nYF5N6Zc.gYLhPW0fJ2M3j1Vv8G.FACGm7FmnHB0Yv6ymi();
            cc6.VTki();
        }
        #endregion Constructors

        #region DRAROVEL_ObjectAbstract

        /// <summary>
        /// Gives back the shared MetaClass.Instance for every object of this class.
        /// </summary>
        public override DRAROVEL_PipelineOperationAbstract.MetaClass GetMetaClass()
        {
            return PipelineOperationNoiseSaltPepper.MetaClass.Instance;
        }
        #endregion DRAROVEL_ObjectAbstract
    }
}
