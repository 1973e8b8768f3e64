namespace DALRINOR.UpdatePackage
{
	/// <summary>
	/// The version of the program that an update package is checked against.
	/// </summary>
	public abstract class AppVersion
	{
		/// <summary>The version of the running program.</summary>
		public abstract System.Version CurrentAppVersion { get; }
	}
}
