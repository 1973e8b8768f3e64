using DALRINOR.Common.DB.PCL;

using System.Diagnostics;

namespace DALRINOR.Entity.Storage
{
    /// <summary>
    /// Database set for entities; prefer the constructors that take a language service.
    /// </summary>
    [DebuggerDisplay("Entity={EntityInitializer.Table.Schema}.{EntityInitializer.Table.Name}")]
    public class DBSet<T> : DBSetInternal<T> where T : IEntityModel, IDatabaseEntity, new()
    {
        /// <summary>
        /// Single param Constructor
        /// </summary>
        /// <param name="connectionProvider"></param>
        [System.Obsolete("")]
        public DBSet(IDBConnectionProvider connectionProvider) :
            base(connectionProvider) { }

        [System.Obsolete("")]
        public DBSet(IDBConnectionProvider connectionProvider, EntityDBInitializer entityInitializer) :
            base(connectionProvider, entityInitializer) { }

        /// <summary>
        /// Two param Constructor
        /// </summary>
        /// <param name="connectionProvider"></param>
        /// <param name="languageService"></param>
        public DBSet(IDBConnectionProvider connectionProvider, ISQLLanguageService languageService) :
            base(connectionProvider, languageService) { }

        public DBSet(IDBConnectionProvider connectionProvider, ISQLLanguageService languageService, EntityDBInitializer entityInitializer) :
            base(connectionProvider, languageService, entityInitializer) { }

        /// <summary>A set on an initializer known only by its interface, such as a junction table's descriptor.</summary>
        public DBSet(IDBConnectionProvider connectionProvider, ISQLLanguageService languageService, IEntityDBInitializer entityInitializer) :
            base(connectionProvider, languageService, entityInitializer) { }
    }
}
