/*
 * Gives DBSetInternal a public face for any new()-constructible IEntityModel, without the
 * IDatabaseEntity constraint that DBSet adds; each constructor only forwards its arguments to the
 * base.
 */
using DALRINOR.Common.DB.PCL;
using DALRINOR.Common.DB.PCL.CustomFields;

namespace DALRINOR.Entity.Storage
{
    public class DBContextSet<T> : DBSetInternal<T> where T : IEntityModel, new()
    {
        public DBContextSet(IDBConnectionProvider connectionProvider, ISQLLanguageService languageService)
            : base(connectionProvider, languageService) { }

        public DBContextSet(IDBConnectionProvider connectionProvider, ISQLLanguageService languageService, EntityDBInitializer entityInitializer)
            : base(connectionProvider, languageService, entityInitializer) { }
    }
}
