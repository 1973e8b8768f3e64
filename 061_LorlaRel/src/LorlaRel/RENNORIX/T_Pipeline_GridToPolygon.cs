/*
 * Builds a pipeline operation that turns the "Source" pixel layer into shapes in the "Destination"
 * vector layer. Initialize declares the Field, Tolerance, SplitShapes and IgnoreNoData parameters,
 * and Execute reads them back. Execute copies the values onto a DRAROVEL_GridToPolygon, forwards
 * its busy events, calls Generate and frees the generator in a finally block. The nested MetaClass
 * exposes one shared Instance that reports the operation type and creates new operations through
 * @new.
 */
namespace LorlaRel.RENNORIX
{
/// <summary>
/// Class for operation GridToPolygon.
/// </summary>
internal class T_Pipeline_GridToPolygon : DRAROVEL_PipelineOperationExtendedAbstract
{
	public new const string PARAM_GRIDTOPOLYGON_TOLERANCE = "Tolerance";
	public new const string PARAM_GRIDTOPOLYGON_SPLITSHAPES = "SplitShapes";
	public new const string PARAM_GRIDTOPOLYGON_IGNORENODATA = "IgnoreNoData";
	/// <summary>
	/// Initialize operation class. Used internally by LorlaRel Pipeline.
	/// </summary>
	public override void Initialize()
	{
		T_Pipeline_GridToPolygon self = this;
		base.Initialize();
		// Field is a string with an empty default; Execute resolves it against the destination
		// layer rather than using the raw text.
		self.defineParam("Field", DRAROVEL_PipelineParameterType.String, global::System.Double.NaN, global::System.Double.NaN, false, "", "");
		// The default is stored as text, so the 1.0 here must agree with the fallback of 1 that
		// Execute passes to ParamAsFloat.
		self.defineParam(PARAM_GRIDTOPOLYGON_TOLERANCE, DRAROVEL_PipelineParameterType.Float, global::System.Double.NaN, global::System.Double.NaN, false, LorlaRel.RTL.__Global.FloatToStr(1.0d), "");
		self.defineParam(PARAM_GRIDTOPOLYGON_SPLITSHAPES, DRAROVEL_PipelineParameterType.Boolean, global::System.Double.NaN, global::System.Double.NaN, false, LorlaRel.RTL.__Global.BoolToStr(true, false), "");
		self.defineParam(PARAM_GRIDTOPOLYGON_IGNORENODATA, DRAROVEL_PipelineParameterType.Boolean, global::System.Double.NaN, global::System.Double.NaN, false, LorlaRel.RTL.__Global.BoolToStr(true, false), "");
	}

	/// <summary>
	/// Execute operation.<br />E.g. internal computation or data management.
	/// </summary>
	public override void Execute()
	{
		{
			T_Pipeline_GridToPolygon self = this;
			DRAROVEL_LayerPixel src = self.ParamAsLayerPixel("Source");
			DRAROVEL_LayerVector dest = self.ParamAsLayerVector("Destination");
			// The field is looked up on dest, so the destination layer has to be read first.
			string dest_fieid = self.ParamAsField(dest, "Field", "");
			DRAROVEL_GridToPolygon grid_to_polygon = new DRAROVEL_GridToPolygon();
			try {
				// The parameter is read as a double and narrowed to float for the generator's
				// Tolerance property.
				grid_to_polygon.Tolerance = (float)(self.ParamAsFloat(PARAM_GRIDTOPOLYGON_TOLERANCE, 1));
				grid_to_polygon.SplitShapes = self.ParamAsBool(PARAM_GRIDTOPOLYGON_SPLITSHAPES, true);
				grid_to_polygon.IgnoreNoData = self.ParamAsBool(PARAM_GRIDTOPOLYGON_IGNORENODATA, true);
				// Progress from the generator is routed through this operation's DoBusyEvent
				// handler.
				grid_to_polygon.BusyEvent += new DRAROVEL_BusyEvent(DoBusyEvent);
				grid_to_polygon.Generate(src, dest, dest_fieid);
			} finally {
				// FreeObject takes a ref object, so the generator goes through an object temporary
				// and the result is cast back.
				object obj = grid_to_polygon;
				LorlaRel.RTL.__Global.FreeObject(ref obj);
				grid_to_polygon = (DRAROVEL_GridToPolygon)(obj);
			}
			// The base Execute runs only after Generate returns; an exception from Generate skips
			// it but still frees the generator.
			base.Execute();
		}
	}

	/// <summary>
	/// Create an operation instance.
	/// </summary>
	public T_Pipeline_GridToPolygon(DRAROVEL_Pipeline _pipeline, string _name, int _line) : base(_pipeline, _name, _line)
	{
	}

	/// <summary>
	/// Get the metaclass of the operation.
	/// </summary>
	public override DRAROVEL_PipelineOperationAbstract.MetaClass GetMetaClass()
	{
		return T_Pipeline_GridToPolygon.MetaClass.Instance;
	}

	/// <summary>
	/// Metaclass metaclass.
	/// </summary>
	public new class MetaClass : DRAROVEL_PipelineOperationExtendedAbstract.MetaClass
	{
		/// <summary>
		/// Reference to metaclass instance.
		/// </summary>
		public new static readonly T_Pipeline_GridToPolygon.MetaClass Instance;
		/// <summary>
		/// Constructor.
		/// </summary>
		protected internal MetaClass()
		{
		}
		/// <summary>
		/// Get the class type.
		/// </summary>
		/// <returns>
		/// Type.
		/// </returns>
		public override global::System.Type ActualType()
		{
			return typeof(T_Pipeline_GridToPolygon);
		}

		/// <summary>
		/// Instance.
		/// </summary>
		public object @new(DRAROVEL_Pipeline _pipeline, string _name, int _line)
		{
			object retObject = default(object);
			retObject = new T_Pipeline_GridToPolygon(_pipeline, _name, _line);
			return retObject;
		}

		/// <summary>
		/// The static constructor builds the single Instance before any member of MetaClass is
		/// first used.
		/// </summary>
		static MetaClass()
		{
			Instance = new LorlaRel.RENNORIX.T_Pipeline_GridToPolygon.MetaClass();
		}

	}

}
}
