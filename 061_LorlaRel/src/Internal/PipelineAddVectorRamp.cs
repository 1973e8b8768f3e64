/*
 * Generates a colour ramp on a pixel layer found by name. Execute looks the layer up among
 * pipeline variables, falling back to the GIS by the same name. It reads three colours, a colour
 * space, a min/mid/max value range and two intervals, then passes them all to GenerateRamp.
 * Defaults derive from the layer: min and max come from its heights, and mid and both intervals
 * from that range. The whole run is bracketed by BusyPrepare and BusyRelease on the parent GIS.
 */
namespace Internal
{
    using LorlaRel.RENNORIX;
    using RTL = LorlaRel.RTL;

    /// <summary>
    /// Operation:
    /// AddVectorRamp
    /// </summary>
    internal class PipelineAddVectorRamp : DRAROVEL_PipelineOperationAbstract
    {
        /// <summary>
        /// Parameter keys are used by both Initialize and Execute. Each colour, value and interval
        /// parameter is declared with empty default text, and Execute passes its own fallback to
        /// the matching ParamAs call.
        /// </summary>
        public const string PARAM_START_COLOR = "StartColor";

        public const string PARAM_MID_COLOR = "MidColor";

        public const string PARAM_END_COLOR = "EndColor";

        public const string PARAM_MIN_VALUE = "MinValue";

        public const string PARAM_MID_VALUE = "MidValue";

        public const string PARAM_MAX_VALUE = "MaxValue";

        public const string PARAM_USE_MIDDLE = "UseMiddle";

        public const bool DEFAULT_USE_MIDDLE = true;

        public const string PARAM_RAMP_INTERVAL = "RampInterval";

        public const string PARAM_LEGEND_INTERVAL = "LegendInterval";

        public const string PARAM_COLOR_SPACE = "ColorSpace";

        /// <summary>
        /// These are the names ColorSpace accepts; DEFAULT_COLOR_SPACE has the same text as
        /// COLOR_SPACE_HSL.
        /// </summary>
        public const string COLOR_SPACE_RGB = "RGB";

        public const string COLOR_SPACE_HSL = "HSL";

        public const string COLOR_SPACE_HSL360 = "HSL360";

        public const string DEFAULT_COLOR_SPACE = "HSL";

        public class MetaClass : DRAROVEL_PipelineOperationAbstract.MetaClass
        {
            /// <summary>
            /// Single shared factory instance returned by GetMetaClass.
            /// </summary>
            public static readonly MetaClass Instance = new MetaClass();

            protected internal MetaClass()
            {
            }

            public override System.Type ActualType()
            {
                return typeof(PipelineAddVectorRamp);
            }

            public override object @new(DRAROVEL_Pipeline _pipeline, string _name, int _line)
            {
                return new PipelineAddVectorRamp(_pipeline, _name, _line);
            }
        }

        public override void Initialize()
        {
            PipelineAddVectorRamp t = this;
            t.defineParam("Layer", DRAROVEL_PipelineParameterType.String, double.NaN, double.NaN, true, "$layer1", "");
            t.defineParam(PARAM_START_COLOR, DRAROVEL_PipelineParameterType.String, double.NaN, double.NaN, false, "", "");
            t.defineParam(PARAM_MID_COLOR, DRAROVEL_PipelineParameterType.String, double.NaN, double.NaN, false, "", "");
            t.defineParam(PARAM_END_COLOR, DRAROVEL_PipelineParameterType.String, double.NaN, double.NaN, false, "", "");
            t.defineParam(PARAM_MIN_VALUE, DRAROVEL_PipelineParameterType.Float, double.NaN, double.NaN, false, "", "");
            t.defineParam(PARAM_MID_VALUE, DRAROVEL_PipelineParameterType.Float, double.NaN, double.NaN, false, "", "");
            t.defineParam(PARAM_MAX_VALUE, DRAROVEL_PipelineParameterType.Float, double.NaN, double.NaN, false, "", "");
            t.defineParam(PARAM_USE_MIDDLE, DRAROVEL_PipelineParameterType.Boolean, double.NaN, double.NaN, false, RTL.__Global.BoolToStr(DEFAULT_USE_MIDDLE, false), "");
            // Only the two interval parameters pass 0 in the first numeric slot; the value
            // parameters pass NaN there.
            t.defineParam(PARAM_RAMP_INTERVAL, DRAROVEL_PipelineParameterType.Float, 0, double.NaN, false, "", "");
            t.defineParam(PARAM_LEGEND_INTERVAL, DRAROVEL_PipelineParameterType.Float, 0, double.NaN, false, "", "");
            t.defineParam(PARAM_COLOR_SPACE, DRAROVEL_PipelineParameterType.String, double.NaN, double.NaN, false, DEFAULT_COLOR_SPACE, COLOR_SPACE_HSL + "|" + COLOR_SPACE_HSL360 + "|" + COLOR_SPACE_RGB);
        }

        public override void Execute()
        {
            PipelineAddVectorRamp p = this;
            string str;
            string s;
            object o;
            DRAROVEL_LayerPixel layer = null;
            // BusyPrepare is paired with BusyRelease in the finally block, so the release happens
            // even when a later step throws.
            p.Parent.GIS.BusyPrepare(this, p.Name);
            try {
            str = p.ParamAsString("Layer");
            // A pipeline variable of that name wins; the GIS is searched by the same name only
            // when no variable value is found.
            o = p.Parent.GetVar(str);
            if (o == null)
            {
                o = p.Parent.GIS.Get(str);
            }
            // Any object that is not a pixel layer goes to the error branch, including null when
            // both lookups fail.
            if (o is DRAROVEL_LayerPixel)
            {
                layer = o as DRAROVEL_LayerPixel;
            }
            else
            {
                // LogError aborts the step, so the height reads below never see a null layer.
                p.LogError(RTL.__Global.Format("Layer \"%s\" does not exists or is wrong type", new object[] { str }));
            }
            DRAROVEL_Color startcolor = p.ParamAsColor(PARAM_START_COLOR, DRAROVEL_Color.Blue);
            DRAROVEL_Color midcolor = p.ParamAsColor(PARAM_MID_COLOR, DRAROVEL_Color.Lime);
            DRAROVEL_Color endcolor = p.ParamAsColor(PARAM_END_COLOR, DRAROVEL_Color.Red);
            s = p.ParamAsString(PARAM_COLOR_SPACE);
            DRAROVEL_ColorInterpolationMode colorSpace;
            // Text other than the three known names falls back to HSL, as does the default.
            if (RTL.__Global.CompareText(s, COLOR_SPACE_RGB) == 0)
            {
                colorSpace = DRAROVEL_ColorInterpolationMode.RGB;
            }
            else if (RTL.__Global.CompareText(s, COLOR_SPACE_HSL) == 0)
            {
                colorSpace = DRAROVEL_ColorInterpolationMode.HSL;
            }
            else if (RTL.__Global.CompareText(s, COLOR_SPACE_HSL360) == 0)
            {
                colorSpace = DRAROVEL_ColorInterpolationMode.HSL360;
            }
            else
            {
                colorSpace = DRAROVEL_ColorInterpolationMode.HSL;
            }
            // Order matters because mid's default is the midpoint of min and max after any
            // overrides. For example, heights 0 to 200 give mid 100, ramp interval 2 and legend
            // interval 20. With MinValue 50, mid becomes 125, the ramp interval 1.5 and the legend
            // interval 15.
            float min = (float)p.ParamAsFloat(PARAM_MIN_VALUE, layer.MinHeight);
            float max = (float)p.ParamAsFloat(PARAM_MAX_VALUE, layer.MaxHeight);
            float mid = (float)p.ParamAsFloat(PARAM_MID_VALUE, (min + max) / 2);
            bool useMiddle = p.ParamAsBool(PARAM_USE_MIDDLE, DEFAULT_USE_MIDDLE);
            float rampinterval;
            float legendinterval;
            // When min equals max, both default intervals come out as 0.
            rampinterval = (float)p.ParamAsFloat(PARAM_RAMP_INTERVAL, (max - min) / 100);
            legendinterval = (float)p.ParamAsFloat(PARAM_LEGEND_INTERVAL, (max - min) / 10);
            // The layer's busy handler is set to the GIS's assigned event before GenerateRamp, so
            // progress during the ramp goes through that event.
            layer.FOnBusy = p.Parent.GIS.AssignedBusyEvent();
            layer.GenerateRamp(startcolor, midcolor, endcolor, min, mid, max, useMiddle, rampinterval, legendinterval, (DRAROVEL_ParamsSectionPixel)null, true, colorSpace);
            }
            finally {
            p.Parent.GIS.BusyRelease(this);
            }
        }

        public override DRAROVEL_PipelineOperationAbstract.MetaClass GetMetaClass()
        {
            return MetaClass.Instance;
        }

        public PipelineAddVectorRamp(DRAROVEL_Pipeline _pipeline, string _name, int _line)
            : base(_pipeline, _name, _line)
        {
        }
    }
}
