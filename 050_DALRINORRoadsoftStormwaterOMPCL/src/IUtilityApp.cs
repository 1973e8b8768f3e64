/*
 * Contract for the database connection and the SQL language service that utility code runs
 * against.
 */
using DALRINOR.Common.DB.PCL;

namespace DALRINOR.Roadsoft.Stormwater.OM.PCL
{
    public interface IUtilityApp
    {
        IDBConnectionProvider ConnectionProvider { get; }
        ISQLLanguageService LanguageService { get; }
    }
}
