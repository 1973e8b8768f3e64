namespace DALRINOR.Roadsoft.Shared.PCL
{
	/// <summary>
	/// Holds the name used to generate a Framework segment
	/// </summary>
	public class FWSegmentAlias
	{
		/// <summary>
		/// Has no initializer, so Name is null until it is assigned.
		/// </summary>
		public string Name { get; set; }
	}
}
