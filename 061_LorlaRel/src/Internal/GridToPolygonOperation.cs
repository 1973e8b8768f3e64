/*
 * Converts a pixel layer into polygons written to a vector layer, as a pipeline operation.
 * Initialize declares the Field, Tolerance, SplitShapes and IgnoreNoData parameters with their
 * defaults. Execute reads the Source and Destination layers and those parameters, configures a
 * converter, forwards its busy events and runs Generate. It then frees the converter before
 * calling the base Execute. A nested singleton MetaClass reports the operation type and builds
 * instances.
 */
namespace Internal
{
    internal class GridToPolygonOperation : LorlaRel.RENNORIX.DRAROVEL_PipelineOperationExtendedAbstract
    {
        public const string ParamTolerance = "Tolerance";

        public const string ParamSplitShapes = "SplitShapes";

        public const string ParamIgnoreNoData = "IgnoreNoData";

        public override void Initialize()
        {
            base.Initialize();
            // Field is a string parameter with an empty default; Execute resolves it against the
            // destination layer.
            this.defineParam("Field", LorlaRel.RENNORIX.DRAROVEL_PipelineParameterType.String, double.NaN, double.NaN, false, "", "");
            // The default text comes from FloatToStr(1), matching the fallback of 1 used in
            // Execute.
            this.defineParam(GridToPolygonOperation.ParamTolerance, LorlaRel.RENNORIX.DRAROVEL_PipelineParameterType.Float, double.NaN, double.NaN, false, LorlaRel.RTL.__Global.FloatToStr(1), "");
            this.defineParam(GridToPolygonOperation.ParamSplitShapes, LorlaRel.RENNORIX.DRAROVEL_PipelineParameterType.Boolean, double.NaN, double.NaN, false, LorlaRel.RTL.__Global.BoolToStr(true, false), "");
            this.defineParam(GridToPolygonOperation.ParamIgnoreNoData, LorlaRel.RENNORIX.DRAROVEL_PipelineParameterType.Boolean, double.NaN, double.NaN, false, LorlaRel.RTL.__Global.BoolToStr(true, false), "");
        }

        public override void Execute()
        {
            LorlaRel.RENNORIX.DRAROVEL_LayerPixel source = this.ParamAsLayerPixel("Source");
            LorlaRel.RENNORIX.DRAROVEL_LayerVector destination = this.ParamAsLayerVector("Destination");
            // Field resolution needs the destination layer, so Destination must be read first.
            string field = this.ParamAsField(destination, "Field", "");
            LorlaRel.RENNORIX.DRAROVEL_GridToPolygon converter = new LorlaRel.RENNORIX.DRAROVEL_GridToPolygon();
            try
            {
                // The value is read as a double and narrowed to float, so precision beyond float
                // is lost.
                converter.Tolerance = (float)this.ParamAsFloat(GridToPolygonOperation.ParamTolerance, 1);
                converter.SplitShapes = this.ParamAsBool(GridToPolygonOperation.ParamSplitShapes, true);
                converter.IgnoreNoData = this.ParamAsBool(GridToPolygonOperation.ParamIgnoreNoData, true);
                // The busy event manager is set to not use its progress threshold before the BusyEvent handler is
                // attached.
                converter.busyEventManager.UseProgressThreshold = false;
                converter.BusyEvent += new LorlaRel.RENNORIX.DRAROVEL_BusyEvent(this.DoBusyEvent);
                converter.Generate(source, destination, field);
            }
            finally
            {
                // FreeObject takes a ref object, so the converter goes through a local and is cast
                // back afterward; this runs even when Generate throws.
                object obj = converter;
                LorlaRel.RTL.__Global.FreeObject(ref obj);
                converter = (LorlaRel.RENNORIX.DRAROVEL_GridToPolygon)obj;
            }
            // Runs only after the converter is freed, and is skipped when Generate throws.
            base.Execute();
        }

        public GridToPolygonOperation(LorlaRel.RENNORIX.DRAROVEL_Pipeline _pipeline, string _name, int _line) : base(_pipeline, _name, _line)
        {
        }

        public override LorlaRel.RENNORIX.DRAROVEL_PipelineOperationAbstract.MetaClass GetMetaClass()
        {
            return GridToPolygonOperation.MetaClass.Instance;
        }

        public class MetaClass : LorlaRel.RENNORIX.DRAROVEL_PipelineOperationExtendedAbstract.MetaClass
        {
            /// <summary>
            /// Created once by the static constructor; GetMetaClass returns this shared instance.
            /// </summary>
            public static readonly GridToPolygonOperation.MetaClass Instance;

            protected internal MetaClass()
            {
            }

            static MetaClass()
            {
                Instance = new GridToPolygonOperation.MetaClass();
            }

            public override System.Type ActualType()
            {
                return typeof(GridToPolygonOperation);
            }

            /// <summary>
            /// Takes the same arguments as the operation's constructor and returns the new
            /// operation typed as object.
            /// </summary>
            public object @new(LorlaRel.RENNORIX.DRAROVEL_Pipeline _pipeline, string _name, int _line)
            {
                return new GridToPolygonOperation(_pipeline, _name, _line);
            }
        }
    }
}
