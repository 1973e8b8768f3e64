/*
 * Builds and tears down the database structure for one data context: schemas, tables, foreign keys
 * and relationships. The context's initializers are collected first, either from the DBSet
 * properties of a DBContext or from DBSet objects passed in. Collection runs once, lazily, before
 * any public create, update or delete call uses the dictionaries. Creation runs schema, table,
 * foreign key and relationship scripts in that order, and deletion runs them in reverse so
 * dependent objects go first. Version upgrades compare a mirror version against the application
 * version and run create, drop or alter scripts chosen by DBContextUpdateAttribute on entity types
 * and columns.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Linq;
using System.Reflection;
using DALRINOR.Common.DB.PCL;
using DBContextUpdate = DALRINOR.Common.DB.PCL.DBContextUpdate;

namespace DALRINOR.Entity.Storage
{
    /// <summary>
    /// Owns the collected initializers for one context and runs their SQL through DALUtils.Inline,
    /// using the connection provider or a caller's transaction.
    /// </summary>
    public class DBContextManager
    {
        /// <summary>
        /// Null when built from DBSet objects; EnsureInitialized and EnsureDBContextUpdated then
        /// depend on the already filled _Tables instead.
        /// </summary>
        private readonly DBContext _DBContext;
        private readonly ISQLLanguageService _LanguageService;
        /// <summary>
        /// Set once EnsureInitialized has filled the dictionaries; the DBSet constructors set it
        /// directly, so their foreign key and relationship dictionaries are never filled.
        /// </summary>
        private bool _IsInitialized = false;
        private IDBConnectionProvider _ConnectionProvider;
        /// <summary>
        /// Keyed by schema name; filled only through EnsureSchemaInModel, which leaves out dbo.
        /// </summary>
        private readonly Dictionary<string, SchemaInitializer> _Schema = new Dictionary<string, SchemaInitializer>();
        /// <summary>
        /// Keyed by TableKey; Add throws on a duplicate key, so two sets mapping to one table key
        /// fail construction or initialization.
        /// </summary>
        private readonly Dictionary<string, EntityDBInitializer> _Tables = new Dictionary<string, EntityDBInitializer>();
        /// <summary>
        /// Keyed by constraint name so a key found on several tables is created and dropped once.
        /// </summary>
        private readonly Dictionary<string, ForeignKeyInitializer> _ForeignKeys = new Dictionary<string, ForeignKeyInitializer>();
        /// <summary>
        /// Keyed by the relationship query name, for the same reason.
        /// </summary>
        private readonly Dictionary<string, IRelationshipResolver> _ForeignRelationships = new Dictionary<string, IRelationshipResolver>();

        private readonly Dictionary<string, StoredProcInitializer> _StoredProcs = new Dictionary<string, StoredProcInitializer>();
        private readonly Dictionary<string, ViewInitializer> _Views = new Dictionary<string, ViewInitializer>();
        private string _Name;

        [Obsolete("Use language service implementation")]
        public DBContextManager(DBContext dbContext)
        {
            // The explicit cast throws InvalidCastException when the provider's language service
            // does not implement ISQLLanguageService.
            _LanguageService = (ISQLLanguageService)dbContext.ConnectionProvider.LanguageService;
            _DBContext = dbContext;
            _ConnectionProvider = _DBContext.ConnectionProvider;
            // The full type name of the context labels the error messages thrown while creating
            // the database.
            _Name = _DBContext.GetType().FullName;
        }
        public DBContextManager(DBContext dbContext, ISQLLanguageService languageService)
        {
            _DBContext = dbContext;
            _LanguageService = languageService;
            _ConnectionProvider = _DBContext.ConnectionProvider;
            _Name = _DBContext.GetType().FullName;
        }

        /// <summary>
        /// Registers each set's initializer and its schema immediately and marks the manager
        /// initialized, so no reflection over a DBContext happens later.
        /// </summary>
        public DBContextManager(string name, ISQLLanguageService languageService, params IDBSetInternal[] dbSets)
        {
            _LanguageService = languageService;
            foreach (var nextTable in dbSets.Select(dbSet=>dbSet.EntityInitializer))
            {
                EnsureSchemaInModel(nextTable.Table);
                // The cast throws if an initializer is not an EntityDBInitializer, and Add throws
                // if two sets share a TableKey.
                _Tables.Add(nextTable.TableKey, (EntityDBInitializer)nextTable);
            }
            //Just grab the connection from the first table...,
            _ConnectionProvider = dbSets.First().ConnectionProvider;
            // With an empty dbSets array the loop does nothing and First above throws
            // InvalidOperationException.
            _Name = name;
            _IsInitialized = true;
        }


        [Obsolete("Use language service implementation")]
        public DBContextManager(string name,  params IDBSetInternal[] dbSets)
        {
            // Unlike the other DBSet constructor, this calls First before the loop, so an empty
            // array fails here.
            _LanguageService = (ISQLLanguageService)dbSets.First().ConnectionProvider.LanguageService;
            foreach (var nextTable in dbSets.Select(dbSet => dbSet.EntityInitializer))
            {
                EnsureSchemaInModel(nextTable.Table);
                _Tables.Add(nextTable.TableKey, (EntityDBInitializer)nextTable);
            }
            //Just grab the connection from the first table...,
            _ConnectionProvider = dbSets.First().ConnectionProvider;
            _Name = name;
            _IsInitialized = true;
        }


        /// <summary>
        /// Returns true whenever no script throws; updates holds the changes that were applied and
        /// is empty when the mirror version is not older.
        /// </summary>
        public bool EnsureDBContextUpdated(Version entityMirrorDBVersion, Version appDBVersion, DbTransaction dbTransaction, out List<DBContextUpdate> updates)
        {
            updates = new List<DBContextUpdate>();
 
            EnsureInitialized();

            // Example: mirror 1.2 and app 1.4 enter the loop; a type or column marked "1.3" is
            // queued, one marked "1.2" is not. Equal versions skip straight to an empty loop.
            if (entityMirrorDBVersion < appDBVersion)
            {
                // Uses the live DBSet list when a context exists, otherwise the tables registered
                // by the DBSet constructors.
                foreach (var next in _DBContext != null ? _DBContext.DBSets.Select(dbSet => (EntityDBInitializer)dbSet.EntityInitializer) : (IEnumerable<EntityDBInitializer>)_Tables.Values)
                {
                    var updateAttribute = next.Type.GetTypeInfo().GetCustomAttribute<DBContextUpdateAttribute>();
                    // new Version throws on a version string it cannot parse, which stops the
                    // whole upgrade before any script runs.
                    if (updateAttribute != null && entityMirrorDBVersion < new Version(updateAttribute.Version))
                    {
                        //Maybe have to drop a table to get it updated so might as well
                        //just do the creation script.
                        var update = new DBContextUpdate(updateAttribute, next);
                        updates.Add(update);
                    }
                    // Column-level changes are added only when their attribute version is newer
                    // than the mirror version.
                    foreach (var columnAttrib in next.ColumnAttributes.Keys)
                    {
                        updateAttribute = columnAttrib.GetCustomAttribute<DBContextUpdateAttribute>();
                        if (updateAttribute != null && entityMirrorDBVersion < new Version(updateAttribute.Version))
                        {
                            var update = new DBContextUpdate(updateAttribute, next, columnAttrib);
                            updates.Add(update);
                        }
                    }

                }
            }

            // Ordering by Version compares numerically, so "1.10" runs after "1.9". OrderBy is
            // stable, so a type update queued before its column updates of the same version also
            // runs first.
            foreach (var dbContextUpdate in updates.OrderBy(dbc => new Version(dbc.UpdateAttribute.Version)))
            {
                // A null PropInfo marks a whole-type update; column updates carry the property
                // they were built from.
                if (dbContextUpdate.PropInfo == null)
                {
                    UpdateType(dbContextUpdate, dbTransaction);
                }
                else
                {
                    UpdateProperty(dbContextUpdate, dbTransaction);
                }
            }
            return true;
        }

        /// <summary>
        /// Only column changes reach here; the language service builds an ALTER TABLE script from
        /// the update's attribute and property.
        /// </summary>
        private void UpdateProperty(DBContextUpdate update, DbTransaction transaction)
        {
            var script = _LanguageService.CreateAlterTable(update);
            DALUtils.Inline.ExecuteNonQuery(transaction, script);
        }

        /// <summary>
        /// Runs the type's create or drop script inside the caller's transaction, then creates the
        /// type's foreign keys and relationships.
        /// </summary>
        private void UpdateType(DBContextUpdate update, DbTransaction transaction)
        {
            string script;
            switch (update.UpdateAttribute.Type)
            {
                case DBContextUpdateAttribute.UpdateType.Create:
                    script = update.Initer.CreateSqlScript;
                    break;
                case DBContextUpdateAttribute.UpdateType.Remove:
                    script = update.Initer.DropSqlScript;
                    break;
                default:
                    // Any update type other than Create or Remove stops the upgrade with an
                    // exception.
                    throw new ArgumentOutOfRangeException();
            }
            DALUtils.Inline.ExecuteNonQuery(transaction, script);
            //Add the create foreign keys so we can get cross constraining tables working at the database schema level.
            foreach (var nextItem in update.Initer.FoundForeignKeys)
            {
                System.Diagnostics.Trace.WriteLine(nextItem.Value.CreateSqlScript);
                try
                {
                    //This can fail if, for instance, there are unresolved foreign constraint issues.
                    DALUtils.Inline.ExecuteNonQuery(transaction, nextItem.Value.CreateSqlScript);
                }
                catch (Exception ex)
                {
                    var message = "Error creating the database context " + nextItem.Key + " executing script " +
                                  nextItem.Value.CreateSqlScript + ".";
                    // Wrapping keeps the original error as the inner exception and names the key
                    // and its script.
                    throw new Exception(message, ex);
                }
            }
            //Add the create foreign key relationship .
            foreach (var nextItem in update.Initer.RelationshipResolvers)
            {
                System.Diagnostics.Trace.WriteLine(nextItem.RelData.Queries.CreateRelationship);
                try
                {
                    //Its quite likely to fail as sqlite doens't support alterations to tables.
                    AddForeignRelationship(transaction, nextItem);
                }
                catch (Exception ex)
                {
                    var message = "Error creating the database context " + nextItem.RelData.Queries.Name +
                                  " executing script " +
                                  nextItem.RelData.Queries.CreateRelationship + ".";
                    throw new Exception(message, ex);
                }
            }
        }

        /// <summary>
        /// Initializes if needed and runs every creation script on the connection provider; it
        /// returns false whether or not anything was created.
        /// </summary>
        public bool EnsureDBContextExists()
        {
            EnsureInitialized();

            CreateDBContexts(Schemas, Tables, _ForeignKeys, _ForeignRelationships, _ConnectionProvider, _Name, _DBContext);
            
            return false;
        }

        

        /// <summary>
        /// Runs a table's create script and then its seed data, only for tables marked to
        /// initialize the context and not to skip schema changes.
        /// </summary>
        public static void InitializeEntityDBInitializer(EntityDBInitializer table, IDBConnectionProvider connectionProvider, DBContext dbContext, string dbContextLabel)
        {
            if (table.Table.InitializeDBContext && !table.TableInitAttribute.SkipSchemaChanges)
            {
                // Both scripts are traced but only CreateSqlScript is executed here.
                System.Diagnostics.Trace.WriteLine(table.CreateSqlScript);
                System.Diagnostics.Trace.WriteLine(table.CreateEntityScript);
                try
                {
                    //This may fail if the model contains child elements that do not exist in the entity model. 
                    //but will be added later.
                    DALUtils.Inline.ExecuteNonQuery(connectionProvider, table.CreateSqlScript);
                }
                catch (Exception ex)
                {
                    var message = "Error creating the database context " + dbContextLabel + " executing script " +
                                  table.CreateSqlScript + ".";
                    throw new Exception(message, ex);
                }

                //Only seed on initial create...
                //The issue here is that this needs to be inited each time due to other tables triggering schema deletes in sqlite.
                table.SeedData(connectionProvider, dbContext);
            }
        }
        
        /// <summary>
        /// Static so the same creation order can be used for any set of initializers; any failure
        /// aborts the rest with an exception naming the context and script.
        /// </summary>
        private static void CreateDBContexts(IEnumerable<SchemaInitializer> schemas, IEnumerable<EntityDBInitializer> tables, 
            Dictionary<string, ForeignKeyInitializer> foreignKeys, Dictionary<string, IRelationshipResolver> foreignRelationships, IDBConnectionProvider connectionProvider, 
            string name, DBContext dbContext = null)
        {
            // Schemas go first because the table scripts may refer to them.
            foreach (var nextScheme in schemas)
            {
                System.Diagnostics.Trace.WriteLine(nextScheme.CreateSqlScript);
                try
                {
                    //This may fail if the model contains schema elements that do not exist in the entity model.
                    //but will be added later.
                    DALUtils.Inline.ExecuteNonQuery(connectionProvider, nextScheme.CreateSqlScript);
                }
                catch (Exception ex)
                {
                    var message = "Error creating the database context " + name + " executing script " + nextScheme.CreateSqlScript + ".";
                    throw new Exception(message, ex);
                }
            }

            foreach (var nextTable in tables)
            {
                InitializeEntityDBInitializer(nextTable, connectionProvider, dbContext, name);
            }
            // The check is by simple type name, so any language service class named
            // SQLiteLanguageService skips both the foreign key and the relationship steps.
            var type = connectionProvider.LanguageService.GetType();
            if (type.Name != "SQLiteLanguageService")
            {
                //Add the create foreign keys so we can get cross constraining tables working at the database schema level.
                foreach (var nextItem in foreignKeys.Values)
                {
                    System.Diagnostics.Trace.WriteLine(nextItem.CreateSqlScript);
                    try
                    {
                        //This can fail if, for instance, there are unresolved foreign constraint issues.
                        DALUtils.Inline.ExecuteNonQuery(connectionProvider, nextItem.CreateSqlScript);
                    }
                    catch (Exception ex)
                    {
                        var message = "Error creating the database context " + name + " executing script " + nextItem.CreateSqlScript + ".";
                        throw new Exception(message, ex);
                    }
                }
                //Add the create foreign key relationship .
                foreach (var nextItem in foreignRelationships.Values)
                {
                    System.Diagnostics.Trace.WriteLine(nextItem.RelData.Queries.CreateRelationship);
                    try
                    {
                        //Its quite likely to fail as sqlite doens't support alterations to tables.
                        AddForeignRelationship(connectionProvider, nextItem);
                    }
                    catch (Exception ex)
                    {
                        var message = "Error creating the database context " + name + " executing script " + nextItem.RelData.Queries.CreateRelationship + ".";
                        throw new Exception(message, ex);
                    }
                }
            }
        }

        /// <summary>
        /// Runs the relationship script, discarding any failure, then recurses into the
        /// relationships of a non-default junction table so many-to-many links get their
        /// constraints too.
        /// </summary>
        private static void AddForeignRelationship(IDBConnectionProvider connectionProvider, IRelationshipResolver fRel)
        {
            try
            {
                //Its quite likely to fail.
                DALUtils.Inline.ExecuteNonQuery(connectionProvider, fRel.RelData.Queries.CreateRelationship);
            }
            catch (Exception)
            {
            }
            //Now create the junction table relationships...
            if (fRel.RelData.HasJunctionTable && !fRel.RelData.JunctionTable.IsDefaultJunctionTable)
                foreach (var nextRel in fRel.RelData.JunctionTable.EntityDescriptor.RelationshipResolvers)
                {
                    AddForeignRelationship(connectionProvider, nextRel);
                }
        }
        /// <summary>
        /// Same steps as the provider overload, but every script runs on the caller's transaction
        /// so it is part of the upgrade.
        /// </summary>
        private static void AddForeignRelationship(DbTransaction transaction, IRelationshipResolver fRel)
        {
            try
            {
                //Its quite likely to fail.
                DALUtils.Inline.ExecuteNonQuery(transaction, fRel.RelData.Queries.CreateRelationship);
            }
            catch (Exception)
            {
            }
            //Now create the junction table relationships...
            if (fRel.RelData.HasJunctionTable && !fRel.RelData.JunctionTable.IsDefaultJunctionTable)
                foreach (var nextRel in fRel.RelData.JunctionTable.EntityDescriptor.RelationshipResolvers)
                {
                    AddForeignRelationship(transaction, nextRel);
                }
        }

        /// <summary>
        /// Drops in reverse creation order: relationships and keys before the tables they
        /// reference, tables before their schemas. Returns false in every case.
        /// </summary>
        public bool EnsureDBContextDeleted()
        {
            EnsureInitialized();

            DeleteForeignRelationships();
            DeleteForeignKeys();
            DeleteTables();
            DeleteSchemas();

            return false;
        }

        /// <summary>
        /// A schema that fails to drop is traced and skipped, so the remaining schemas are still
        /// attempted.
        /// </summary>
        public void DeleteSchemas()
        {
            EnsureInitialized();
            foreach (var nextSchema in Schemas)
            {
                try
                {
                    DALUtils.Inline.ExecuteNonQuery(_ConnectionProvider, nextSchema.DropSqlScript);
                }
                catch (Exception)
                {
                    System.Diagnostics.Trace.WriteLine("Failed to delete a schema: " + nextSchema.DropSqlScript);
                }
            }
        }

        public void DeleteTables()
        {
            EnsureInitialized();
            foreach (var nextTable in Tables)
            {
                // Uses the same filter as table creation, so tables never created by this manager
                // are not dropped.
                if (!nextTable.TableInitAttribute.SkipSchemaChanges && nextTable.Table.InitializeDBContext)
                {
                    try
                    {
                        DALUtils.Inline.ExecuteNonQuery(_ConnectionProvider, nextTable.DropSqlScript);
                    }
                    catch (Exception)
                    {
                        System.Diagnostics.Trace.WriteLine("Failed to delete a table: " + nextTable.DropSqlScript);
                    }

                }
            }
        }

        /// <summary>
        /// No try here, so the first failing key drop throws and, when called from
        /// EnsureDBContextDeleted, tables and schemas are left in place.
        /// </summary>
        public void DeleteForeignKeys()
        {
            EnsureInitialized();
            foreach (var nextFKey in _ForeignKeys.Values)
            {
                DALUtils.Inline.ExecuteNonQuery(_ConnectionProvider, nextFKey.DropSqlScript);
            }
        }

        public void DeleteForeignRelationships()
        {
            EnsureInitialized();
            foreach (var relationship in _ForeignRelationships.Values)
            {
                System.Diagnostics.Trace.WriteLine(relationship.RelData.Queries.DropRelationship);
                try
                {
                    DALUtils.Inline.ExecuteNonQuery(_ConnectionProvider, relationship.RelData.Queries.DropRelationship);
                }
                catch (Exception e)
                {
                    // The exception message is the failing drop script, with the database error as
                    // the inner exception.
                    throw new Exception(relationship.RelData.Queries.DropRelationship, e);
                }
            }
        }

        /// <summary>
        /// Reflects over the context's properties to find DBSet properties, registers their tables
        /// and schemas, adds tables reachable through relationships, then gathers foreign keys and
        /// relationships. Reached only for managers built with a DBContext, since the other
        /// constructors set the flag first.
        /// </summary>
        private void EnsureInitialized()
        {
            if (_IsInitialized)
            {
                return;
            }

            var type = _DBContext.GetType();
            var props = type.GetRuntimeProperties();
            var tables = new List<EntityDBInitializer>();
            foreach (var prop in props)
            {
                Type genType = null;
                Type dtoType;
                // IsDBSetType reports the entity type in dtoType, which keys the cached or new
                // initializer.
                if (_DBContext.IsDBSetType(prop, out genType, out dtoType))
                {
                    var tableAnnotation = prop.GetCustomAttribute<TableInitializationAttribute>();
                    
                    var newTable = EntityDBInitializer.GetOrCreate(dtoType, _LanguageService, tableAnnotation, null);
                    tables.Add(newTable);
                    // A property without the annotation still registers its schema; only an
                    // explicit SkipSchemaChanges leaves it out.
                    if (tableAnnotation == null || !tableAnnotation.SkipSchemaChanges)
                    {
                        EnsureSchemaInModel(newTable.Table);
                    }                    
                }
            }

            foreach (var nextTable in tables)
            {
                _Tables.Add(nextTable.TableKey, (EntityDBInitializer)nextTable);
            }

            // Related tables are gathered here first so _Tables is not modified while it is being
            // enumerated.
            var newItems = new Dictionary<string, EntityDBInitializer>();
            //This creates the initializers for the related tables.
            lock (_DBContext)
            {
                foreach (var nextTable in _Tables.Values)
                {
                    if (nextTable.Table.InitializeDBContext)
                    {
                        // Only tables that initialize the context are walked for related types.
                        FlattenTableInitializers(nextTable, newItems);
                    }

                }
                //This ensures that only classes with the attribute Table(EnsureDBContext = true) and sets SkipSchemaChanges = false.
                foreach (var nextTable in newItems.Values)
                {
                    //This makes sure that the entity initializers are only created if the 
                    //associated entity type has a Table attribute with DBContextEnsure = true.
                    if (nextTable.Table.InitializeDBContext && !nextTable.TableInitAttribute.SkipSchemaChanges)
                    {
                        // FlattenTableInitializers already excluded keys present in _Tables, so
                        // this Add cannot hit a duplicate.
                        _Tables.Add(nextTable.TableKey, (EntityDBInitializer)nextTable);
                    }
                }

                //This creates the initializers for foreign relationships

                foreach (var nextTable in _Tables.Values)
                {
                    // Keys and relationships are taken only from tables that are created by this
                    // manager.
                    if (nextTable.Table.InitializeDBContext && !nextTable.TableInitAttribute.SkipSchemaChanges)
                    {
                        // The ToList copy is enumerated instead of the initializer's own value
                        // collection.
                        foreach (var fKey in nextTable.FoundForeignKeys.Values.ToList())
                        {
                            if (!_ForeignKeys.ContainsKey(fKey.ConstraintName))
                            {
                                _ForeignKeys.Add(fKey.ConstraintName, fKey);
                            }
                        }
                        foreach (var nextFRel in nextTable.RelationshipResolvers)
                        {
                            // A relationship is kept only when the table it points to is also
                            // created here, so its script does not reference a missing table.
                            if (nextFRel.ForeignInitializer.Table.InitializeDBContext &&
                                !nextFRel.ForeignInitializer.TableInitAttribute.SkipSchemaChanges)
                            {
                                if (!_ForeignRelationships.ContainsKey(nextFRel.RelData.Queries.Name))
                                {
                                    _ForeignRelationships.Add(nextFRel.RelData.Queries.Name, nextFRel);
                                }
                            }
                        }
                    }
                }
            }


            _IsInitialized = true;
        }

        /// <summary>
        /// Depth-first walk over the types each initializer decodes. Example: A relates to B and B
        /// back to A; A is already in _Tables, B is added and walked, and the walk stops at A, so
        /// cycles end.
        /// </summary>
        private void FlattenTableInitializers(EntityDBInitializer tableInit, Dictionary<string, EntityDBInitializer> newItems)
        {
            //Recursively find the table initializers for all nested relationships.
            //treat these as tables and set up their relationships...
            foreach (var nextTableType in tableInit.DecodedTypes)
            {
                // Each DecodedTypes entry is a delegate returning the related initializer; the
                // result is cast and throws if not an EntityDBInitializer.
                var nextTableInit = (EntityDBInitializer)nextTableType();
                if (!_Tables.ContainsKey(nextTableInit.TableKey) && !newItems.ContainsKey(nextTableInit.TableKey))
                {
                    newItems.Add(nextTableInit.TableKey, nextTableInit);
                    FlattenTableInitializers(nextTableInit, newItems);
                }

            }
        }

        /// <summary>
        /// Returns the dictionary's live value collection, so entries added by a later
        /// EnsureInitialized show up without calling the property again.
        /// </summary>
        public IEnumerable<SchemaInitializer> Schemas
        {
            get { return _Schema.Values; }
        }

        public IEnumerable<EntityDBInitializer> Tables
        {
            get { return _Tables.Values; }
        }

        /// <summary>
        /// Returns the dictionary itself rather than a copy, so callers can add or remove entries.
        /// </summary>
        public Dictionary<string, ViewInitializer> Views
        {
            get { return _Views; }
        }

        public Dictionary<string, StoredProcInitializer> StoredProcs
        {
            get { return _StoredProcs;  }
        }
        /// <summary>
        /// Registers a table's schema once per name; dbo, with or without brackets, is never
        /// created or dropped. A null Schema makes ContainsKey throw ArgumentNullException.
        /// </summary>
        private void EnsureSchemaInModel(TableAttribute ta)
        {
            var schemaName = ta.Schema;
            if (!_Schema.ContainsKey(schemaName) && schemaName != "dbo" && schemaName != "[dbo]")
            {
                _Schema.Add(ta.Schema, new SchemaInitializer(ta, _LanguageService));
            }
        }
    }
}
