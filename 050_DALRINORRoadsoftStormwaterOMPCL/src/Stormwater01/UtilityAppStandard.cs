/*
 * Supplies IUtilityApp from an injected SQL language service and the shared OM connection
 * provider.
 */
using DALRINOR.Common.DB.PCL;
using DALRINOR.Roadsoft.Shared.PCL;

namespace DALRINOR.Roadsoft.Stormwater.OM.PCL.Stormwater01
{
    public class UtilityAppStandard : IUtilityApp
    {
        public ISQLLanguageService LanguageService { get; }

        public UtilityAppStandard(ISQLLanguageService languageService)
        {
            LanguageService = languageService;
        }

        public IDBConnectionProvider ConnectionProvider
        {
            get
            {
                // Read from SharedDAL.OM on every access rather than stored, so callers get
                // whatever provider it holds at that moment.
                return SharedDAL.OM.ConnectionProvider;
            }
        }
    }
}
