namespace VELVATEC.Roadsoft.Shared.Appearance
{
	/// <summary>
	/// The namespace of the shared appearance helpers that the road module's RoutineMaintenanceKindForm (017) imports; none of its members is called yet.
	/// </summary>
	public static class AppearanceNamespace
	{
	}
}
