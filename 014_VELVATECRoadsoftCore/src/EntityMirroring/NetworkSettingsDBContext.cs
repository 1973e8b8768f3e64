/*
 * Database context that exposes the set for the NetworkModuleDockSettings table, built on the
 * connection provider and SQL language service passed to the constructor.
 */
using DALRINOR.Common.DB.PCL;
using DALRINOR.Entity.Storage;

namespace VELVATEC.Roadsoft.Core.EntityMirroring
{
  public class NetworkSettingsDBContext : DBContext
  {
    private readonly ISQLLanguageService _LanguageService;

    private DBSet<NetworkModuleDockSettings> _NetworkSettings;
    public DBSet<NetworkModuleDockSettings> NetworkSettings {
      get {
        // The set is created on first access and reused afterwards. The language service is kept
        // in a field because the set is built with it.
        return _NetworkSettings ?? ( _NetworkSettings = new DBSet<NetworkModuleDockSettings>( ConnectionProvider, _LanguageService ) );
      }
    }

    public NetworkSettingsDBContext( IDBConnectionProvider connectionProvider, ISQLLanguageService languageService ) : base( connectionProvider, languageService ) {
      _LanguageService = languageService;
    }
  }
}
