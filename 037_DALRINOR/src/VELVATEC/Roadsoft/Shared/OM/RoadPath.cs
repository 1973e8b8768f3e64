namespace VELVATEC.Roadsoft.Shared.OM
{
	/// <summary>
	/// A path along the roads that a user picks (a PR or a control section) to locate something on it.
	/// </summary>
	public abstract class RoadPath
	{
	}
}
