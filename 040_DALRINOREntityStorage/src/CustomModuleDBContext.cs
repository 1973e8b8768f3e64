using DALRINOR.Common.DB.PCL;

namespace DALRINOR.Entity.Storage
{
    /// <summary>
    /// This DBContext only exposes the members it takes to load and save custom tables.
    /// </summary>
    public class CustomModuleDBContext : DBContext
    {
        // Internal protected constructor for factory use only.
        /// <summary>
        /// Initializes a new instance of the <see cref="CustomModuleDBContext"/> class.
        /// </summary>
        /// <param name="connectionProvider">The connection provider.</param>
        /// <param name="languageService">The language service.</param>
        protected internal CustomModuleDBContext(IDBConnectionProvider connectionProvider, ISQLLanguageService languageService) : base(connectionProvider, languageService) { }

        /// <summary>
        /// Gets a CustomEntity's db set from our entity definition.
        /// </summary>
        /// <param name="entityKind">The entity kind.</param>
        /// <returns></returns>
        public CustomEntityDBSet GetDBSet(CustomEntity entityKind)
        {
            // The table and schema of the entity definition select the set. The cast throws
            // InvalidCastException if the base context returns a set that is not a
            // CustomEntityDBSet for that table.
            return (CustomEntityDBSet) GetDBSet(new TableAttribute(entityKind.Table, entityKind.Schema));
        }
    }
}
