namespace VELVATEC.Roadsoft.Shared.Utils
{
	/// <summary>
	/// The namespace of the shared helpers that the crash DALs and report engine import; none of its members is called yet.
	/// </summary>
	public static class SharedUtilsNamespace
	{
	}
}
