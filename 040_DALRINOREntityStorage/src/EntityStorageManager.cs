/*
 * Holds one shared database context for custom-field storage. Initialize stores the context and
 * creates the database if it does not exist. It then gives the table sets for relationship types
 * and custom types to their strategy tool boxes. ApplyApplicableDBUpgrades runs the upgrades
 * against a given context and keeps the stored context in place while they run.
 */
using System.Reflection;
using DALRINOR.Common.DB.PCL;

namespace DALRINOR.Entity.Storage
{
    public static class EntityStorageManager
    {
        public static void Initialize(CustomFieldDBContext dbContext)
        {
            CustomFieldDBContext = dbContext;
            if (!dbContext.Exists())
            {
                var manager = new DBContextManager(dbContext, dbContext.LanguageService);
                manager.EnsureDBContextExists();
            }

            var tAttr = typeof(CustomEntityRelationshipType).GetCustomAttribute<TableAttribute>();
            var dbSet = dbContext.GetDBSet(tAttr);

            StrategyModel<CustomEntityRelationshipType, RelationshipTypeStrategy>.ToolBox.Initialize((DBSet<CustomEntityRelationshipType>)dbSet);

            tAttr = typeof(CustomType).GetCustomAttribute<TableAttribute>();
            dbSet = dbContext.GetDBSet(tAttr);

            StrategyModel<CustomType, CustomTypeStrategy>.ToolBox.Initialize((DBSet<CustomType>)dbSet);
        }
        public static void ApplyApplicableDBUpgrades(CustomFieldDBContext dbContext)
        {
            // If no context was stored, the given one is stored only for this run and cleared
            // afterwards; if the upgrades throw, the reset is not reached.
            bool shouldClearReference = false;
            if (CustomFieldDBContext == null)
            {
                shouldClearReference = true;
                CustomFieldDBContext = dbContext;
            }

            CustomFieldDBUpgrades.ApplyApplicableDBUpgrades(dbContext);

            if (shouldClearReference)
                CustomFieldDBContext = null;
        }
        public static CustomFieldDBContext CustomFieldDBContext { get; private set; }
    }
}
