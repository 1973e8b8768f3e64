// Stand-in for the VO license client, which is not available here. It holds no licence and no
// API key: CurrentApiToken is null, which the activity tracker treats as "not signed in yet"
// (events are kept in its outbox and nothing is sent).
using System.Reflection;

namespace LicenseManager.Licenses
{
	/// <summary>
	/// The API key the licence file carries for calls to the VO web API.
	/// </summary>
	public static class APIMethod
	{
		/// <summary>Null: no licence is loaded, so there is no token.</summary>
		public static string CurrentApiToken
		{
			get { return null; }
		}
	}
}

namespace LicenseManager
{
	/// <summary>
	/// The running licence service of the host application.
	/// </summary>
	public sealed class LicenseService
	{
		private static readonly LicenseService _singleton = new LicenseService();

		public static LicenseService Singleton
		{
			get { return _singleton; }
		}

		/// <summary>Version of the host program (the entry assembly), null when there is none.</summary>
		public System.Version ApplicationVersion
		{
			get
			{
				Assembly entry = Assembly.GetEntryAssembly();
				return entry == null ? null : entry.GetName().Version;
			}
		}
	}
}
