namespace VELVATEC.Roadsoft.Shared.Faults
{
	/// <summary>
	/// The namespace of the shared faults that the map program's MapViewerForm (027) imports; none of its members is called yet.
	/// </summary>
	public static class FaultsNamespace
	{
	}
}
