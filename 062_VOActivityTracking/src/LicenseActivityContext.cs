using System.Configuration;

namespace VO.ActivityTracking
{
    /// <summary>
    /// Context backed by the VO license client. The base URL is read once from the
    /// "VOWebApi" app setting; the bearer token and version are read on each call
    /// (the token can rotate), and any license-client failure degrades to null
    /// rather than an exception.
    /// </summary>
    public sealed class LicenseActivityContext : IActivityContext
    {
        private readonly string _baseUrl;

        public LicenseActivityContext()
        {
            try
            {
                // Read once at construction; a change to the setting needs a new context. A
                // missing key gives null, which keeps sending off.
                _baseUrl = ConfigurationManager.AppSettings["VOWebApi"];
            }
            catch
            {
                _baseUrl = null;
            }
        }

        public string BaseUrl
        {
            get { return _baseUrl; }
        }

        public string BearerToken
        {
            get
            {
                try
                {
                    // Read on every access so a rotated token is used on the next request.
                    return LicenseManager.Licenses.APIMethod.CurrentApiToken;
                }
                catch
                {
                    return null;
                }
            }
        }

        public string AppVersion
        {
            get
            {
                try
                {
                    var ls = LicenseManager.LicenseService.Singleton;
                    return ls?.ApplicationVersion?.ToString();
                }
                catch
                {
                    return null;
                }
            }
        }

        /// <summary>Always "desktop" (shared by tray + adapters).</summary>
        public string Client
        {
            get { return "desktop"; }
        }

        public bool Enabled
        {
            // Always true, so only the server's Enabled flag can switch tracking off for this
            // context.
            get { return true; }
        }

        public int ContractVersion
        {
            get { return 1; }
        }
    }
}
