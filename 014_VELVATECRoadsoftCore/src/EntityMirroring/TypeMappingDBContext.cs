/*
 * Database context that exposes a set of TypeToTypePropertyMap rows, using the connection provider
 * and SQL language service it was built with.
 */
using DALRINOR.Common.DB.PCL;
using DALRINOR.Entity.Storage;

namespace VELVATEC.Roadsoft.Core.EntityMirroring
{
  public class TypeMappingDBContext : DBContext
  {
    private readonly ISQLLanguageService _LanguageService;

    private DBSet<TypeToTypePropertyMap> _TypeMappings;
    public DBSet<TypeToTypePropertyMap> TypeMappings {
      get {
        // The set is built on first read and then cached, so every later read returns the same
        // set.
        return _TypeMappings ?? ( _TypeMappings = new DBSet<TypeToTypePropertyMap>( ConnectionProvider, _LanguageService ) );
      }
    }

    public TypeMappingDBContext( IDBConnectionProvider connectionProvider, ISQLLanguageService languageService ) : base( connectionProvider, languageService ) {
      _LanguageService = languageService;
    }
  }
}
