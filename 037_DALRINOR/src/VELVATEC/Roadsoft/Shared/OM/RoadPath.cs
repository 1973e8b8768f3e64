namespace VELVATEC.Roadsoft.Shared.OM
{
	/// <summary>
	/// A path along the roads that a user picks (a PR or a control section) to locate something on it.
	/// </summary>
	public abstract class RoadPath
	{
		/// <summary>The path's number (0 where it has none).</summary>
		public abstract int Number { get; }

		/// <summary>The PR the path runs along (a PR's own number).</summary>
		public abstract int PRNo { get; protected set; }

		/// <summary>The path of this kind that stands for "no path".</summary>
		public abstract RoadPath EmptyPath { get; }
	}
}
