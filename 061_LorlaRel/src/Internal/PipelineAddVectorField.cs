/*
 * Adds one attribute field to an existing vector layer as a pipeline step. Initialize declares the
 * step's parameters with their default texts, and Execute later reads them back. Execute then maps
 * the type text onto a DRAROVEL_FieldType and calls AddField on the layer named by the Layer
 * parameter. MetaClass is a shared factory that reports this type and builds new instances for a
 * pipeline.
 */
namespace Internal
{
    using LorlaRel.RENNORIX;
    using RTL = LorlaRel.RTL;

    /// <summary>
    /// Operation:
    /// AddVectorField
    /// </summary>
    internal class PipelineAddVectorField : DRAROVEL_PipelineOperationAbstract
    {
        /// <summary>
        /// Parameter keys are used by both Initialize and Execute, so renaming a constant changes
        /// the declaration and the lookup together.
        /// </summary>
        public const string PARAM_TYPE = "Type";

        public const string PARAM_WIDTH = "Width";

        public const string PARAM_DECIMAL = "Decimal";

        public const string DEFAULT_NAME = "NewField";

        /// <summary>
        /// These fallbacks serve twice. IntToStr turns them into the declared default texts "6" and
        /// "0", and Execute passes them again as the second argument of ParamAsInt.
        /// </summary>
        public const int DEFAULT_WIDTH = 6;

        public const int DEFAULT_DECIMAL = 0;

        public class MetaClass : DRAROVEL_PipelineOperationAbstract.MetaClass
        {
            /// <summary>
            /// Single shared factory instance; GetMetaClass hands back this same object for every
            /// PipelineAddVectorField.
            /// </summary>
            public static readonly MetaClass Instance = new MetaClass();

            protected internal MetaClass()
            {
            }

            public override System.Type ActualType()
            {
                return typeof(PipelineAddVectorField);
            }

            public override object @new(DRAROVEL_Pipeline _pipeline, string _name, int _line)
            {
                return new PipelineAddVectorField(_pipeline, _name, _line);
            }
        }

        public override void Initialize()
        {
            PipelineAddVectorField t = this;
            t.defineParam("Layer", DRAROVEL_PipelineParameterType.String, double.NaN, double.NaN, true, "$layer1", "");
            t.defineParam("Name", DRAROVEL_PipelineParameterType.String, double.NaN, double.NaN, true, DEFAULT_NAME, "");
            // The pipe-separated text lists the five type names that Execute recognises.
            t.defineParam(PARAM_TYPE, DRAROVEL_PipelineParameterType.String, double.NaN, double.NaN, true, "Number", "!String|Number|Float|Boolean|Date");
            t.defineParam(PARAM_WIDTH, DRAROVEL_PipelineParameterType.String, double.NaN, double.NaN, false, RTL.__Global.IntToStr(DEFAULT_WIDTH), "");
            t.defineParam(PARAM_DECIMAL, DRAROVEL_PipelineParameterType.String, double.NaN, double.NaN, false, RTL.__Global.IntToStr(DEFAULT_DECIMAL), "");
        }

        public override void Execute()
        {
            PipelineAddVectorField j = this;
            string typ;
            DRAROVEL_LayerVector layer;
            DRAROVEL_FieldType fieldType;
            string name = j.ParamAsString("Name", DEFAULT_NAME);
            int width = j.ParamAsInt(PARAM_WIDTH, DEFAULT_WIDTH);
            int dec = j.ParamAsInt(PARAM_DECIMAL, DEFAULT_DECIMAL);
            layer = j.ParamAsLayerVector("Layer");
            typ = j.ParamAsString(PARAM_TYPE);
            // Text that matches none of the five names falls back to Number, the same as the
            // declared default. For example, "Integer" yields a Number field.
            if (RTL.__Global.CompareText(typ, "String") == 0)
            {
                fieldType = DRAROVEL_FieldType.String;
            }
            else if (RTL.__Global.CompareText(typ, "Number") == 0)
            {
                fieldType = DRAROVEL_FieldType.Number;
            }
            else if (RTL.__Global.CompareText(typ, "Float") == 0)
            {
                fieldType = DRAROVEL_FieldType.Float;
            }
            else if (RTL.__Global.CompareText(typ, "Boolean") == 0)
            {
                fieldType = DRAROVEL_FieldType.Boolean;
            }
            else if (RTL.__Global.CompareText(typ, "Date") == 0)
            {
                fieldType = DRAROVEL_FieldType.Date;
            }
            else
            {
                fieldType = DRAROVEL_FieldType.Number;
            }
            // Width and decimal count are passed for every field type, String, Boolean and Date
            // included.
            layer.AddField(name, fieldType, width, dec);
        }

        public override DRAROVEL_PipelineOperationAbstract.MetaClass GetMetaClass()
        {
            return MetaClass.Instance;
        }

        public PipelineAddVectorField(DRAROVEL_Pipeline _pipeline, string _name, int _line)
            : base(_pipeline, _name, _line)
        {
        }
    }
}
