using VELVATEC.Roadsoft.Shared.OM;

namespace VELVATEC.Roadsoft.Shared
{
	/// <summary>
	/// Where the shared object model finds its data access; the view manager sets it when a map opens.
	/// </summary>
	public static class DALShared
	{
		public static ISharedOMDataAccessLayer OMDAL { get; set; }
	}
}
