namespace DALRINOR.MapComponent.Caching
{
	/// <summary>
	/// The namespace of the map caching that the guardrail module's AddEditGuardrailForm (036) imports; none of its members is called yet.
	/// </summary>
	public static class MapCaching
	{
	}
}

namespace DALRINOR.MapComponent.PCL
{
	/// <summary>
	/// The namespace of the portable map-component code that the culvert module's CulvertForm (055) imports; none of its members is called yet.
	/// </summary>
	public static class MapComponentPCL
	{
	}
}

namespace DALRINOR.MapComponent.TatukClasses
{
	/// <summary>
	/// The namespace of the map classes over Tatuk that the road module's RoadModuleForm (017) imports; none of its members is called yet.
	/// </summary>
	public static class TatukClassesHelpers
	{
	}
}
