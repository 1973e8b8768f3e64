/*
 * Creates a vector layer, registers it with the GIS and stores it as a pipeline variable so later
 * steps can reach it by name. Execute reads name, path, coordinate system and extent, and maps the
 * shape and dimension texts onto enum values. It then either makes a bare layer object or asks
 * GisCreateLayer for one at the path. After Build and an optional SaveAll, the layer is added to
 * Parent.GIS and bound to the variable named by Result.
 */
namespace Internal
{
    using LorlaRel.RENNORIX;
    using RTL = LorlaRel.RTL;

    /// <summary>
    /// Operation:
    /// AddVectorLayer
    /// </summary>
    internal class PipelineAddVectorLayer : DRAROVEL_PipelineOperationAbstract
    {
        /// <summary>
        /// Parameter keys are used by both Initialize and Execute, so each declaration and its
        /// lookup stay matched.
        /// </summary>
        public const string PARAM_SHAPE_TYPE = "ShapeType";

        public const string PARAM_DIMENSION_TYPE = "DimensionType";

        public class MetaClass : DRAROVEL_PipelineOperationAbstract.MetaClass
        {
            public static readonly MetaClass Instance = new MetaClass();

            protected internal MetaClass()
            {
            }

            public override System.Type ActualType()
            {
                return typeof(PipelineAddVectorLayer);
            }

            public override object @new(DRAROVEL_Pipeline _pipeline, string _name, int _line)
            {
                return new PipelineAddVectorLayer(_pipeline, _name, _line);
            }
        }

        public override void Initialize()
        {
            PipelineAddVectorLayer t = this;
            // Result holds the variable name under which Execute stores the new layer, "Layer" by
            // default.
            t.defineParam("Result", DRAROVEL_PipelineParameterType.String, double.NaN, double.NaN, true, "Layer", "");
            t.defineParam("Name", DRAROVEL_PipelineParameterType.String, double.NaN, double.NaN, false, "", "");
            t.defineParam("Path", DRAROVEL_PipelineParameterType.String, double.NaN, double.NaN, false, @"c:\path\to\layer.extension", "");
            t.defineParam("CS", DRAROVEL_PipelineParameterType.String, double.NaN, double.NaN, false, "$cs1", "");
            t.defineParam("Extent", DRAROVEL_PipelineParameterType.String, double.NaN, double.NaN, false, "$ext1", "");
            t.defineParam(PARAM_SHAPE_TYPE, DRAROVEL_PipelineParameterType.String, double.NaN, double.NaN, false, "Unknown", "!Unknown|Point|MultiPoint|Arc|Polygon");
            t.defineParam(PARAM_DIMENSION_TYPE, DRAROVEL_PipelineParameterType.String, double.NaN, double.NaN, false, "XY", "!Unknown|XY|XYZ|XYM|XYZM");
            // Save defaults to true, so SaveAll writes the layer unless the step turns it off.
            t.defineParam("Save", DRAROVEL_PipelineParameterType.Boolean, double.NaN, double.NaN, false, RTL.__Global.BoolToStr(true, false), "");
        }

        public override void Execute()
        {
            PipelineAddVectorLayer y = this;
            string e;
            DRAROVEL_CSCoordinateSystem cs;
            DRAROVEL_Extent ext;
            string name = y.ParamAsString("Name", "");
            string path = y.ParamAsString("Path", "");
            // Without a CS or Extent parameter, the layer gets the unknown coordinate system from
            // CSUnknownCoordinateSystem and the GisNoWorld extent.
            cs = y.ParamAsCS("CS", (DRAROVEL_CSCoordinateSystem)__Global.CSUnknownCoordinateSystem());
            ext = y.ParamAsExtent("Extent", __Global.GisNoWorld());
            e = y.ParamAsString(PARAM_SHAPE_TYPE);
            DRAROVEL_ShapeType shapeType;
            // Shape text that matches none of the names ends as Unknown, which is also the
            // declared default.
            if (RTL.__Global.CompareText(e, "Unknown") == 0)
            {
                shapeType = DRAROVEL_ShapeType.Unknown;
            }
            else if (RTL.__Global.CompareText(e, "Point") == 0)
            {
                shapeType = DRAROVEL_ShapeType.Point;
            }
            else if (RTL.__Global.CompareText(e, "MultiPoint") == 0)
            {
                shapeType = DRAROVEL_ShapeType.MultiPoint;
            }
            else if (RTL.__Global.CompareText(e, "Arc") == 0)
            {
                shapeType = DRAROVEL_ShapeType.Arc;
            }
            else if (RTL.__Global.CompareText(e, "Polygon") == 0)
            {
                shapeType = DRAROVEL_ShapeType.Polygon;
            }
            else
            {
                shapeType = DRAROVEL_ShapeType.Unknown;
            }
            e = y.ParamAsString(PARAM_DIMENSION_TYPE);
            DRAROVEL_DimensionType dimensionType;
            // Text that matches no name gives Unknown here, not the declared default XY. For
            // example, "XZ" yields DimensionType.Unknown.
            if (RTL.__Global.CompareText(e, "Unknown") == 0)
            {
                dimensionType = DRAROVEL_DimensionType.Unknown;
            }
            else if (RTL.__Global.CompareText(e, "XY") == 0)
            {
                dimensionType = DRAROVEL_DimensionType.XY;
            }
            else if (RTL.__Global.CompareText(e, "XYZ") == 0)
            {
                dimensionType = DRAROVEL_DimensionType.XYZ;
            }
            else if (RTL.__Global.CompareText(e, "XYM") == 0)
            {
                dimensionType = DRAROVEL_DimensionType.XYM;
            }
            else if (RTL.__Global.CompareText(e, "XYZM") == 0)
            {
                dimensionType = DRAROVEL_DimensionType.XYZM;
            }
            else
            {
                dimensionType = DRAROVEL_DimensionType.Unknown;
            }
            DRAROVEL_LayerVector layer;
            // An empty path yields a plain new layer object; otherwise GisCreateLayer makes it
            // from name and path. That result goes through a direct cast, so a layer of another
            // kind raises an InvalidCastException instead of becoming null.
            if (RTL.__Global.IsStringEmpty(path))
            {
                layer = new DRAROVEL_LayerVector();
            }
            else
            {
                layer = (DRAROVEL_LayerVector)__Global.GisCreateLayer(name, path);
            }
            // Name and CS are assigned on both branches before Build runs. Build itself receives
            // only path, extent, shape and dimension, so the coordinate system reaches the layer
            // through this property.
            layer.Name = name;
            layer.CS = cs;
            layer.Build(path, ext, shapeType, dimensionType);
            if (y.ParamAsBool("Save", true))
            {
                layer.SaveAll();
            }
            // Any save happens first. Then the layer is added to the GIS, and last the variable
            // named by Result is bound to it.
            y.Parent.GIS.Add(layer);
            e = y.ParamAsString("Result");
            y.Parent.SetVar(e, layer);
        }

        public override DRAROVEL_PipelineOperationAbstract.MetaClass GetMetaClass()
        {
            return MetaClass.Instance;
        }

        public PipelineAddVectorLayer(DRAROVEL_Pipeline _pipeline, string _name, int _line)
            : base(_pipeline, _name, _line)
        {
        }
    }
}
