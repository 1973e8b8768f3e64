namespace VELVATEC.Roadsoft.Shared.Linq
{
	/// <summary>
	/// The namespace of the shared query helpers that the GPS point locater imports; none of its members is called yet.
	/// </summary>
	public static class SharedLinqExtensions
	{
	}
}
