/*
 * Inserts entities of one model type into a relational store, together with the entities they
 * reference and the collections that reference them. CreateInternal drives the order.
 * ResolveForeignColumns first saves referenced single entities so their keys can go into the host
 * row. The host INSERT then runs and yields the key, CreateForeignCollections saves child items
 * using that key, and a custom-field row is written if needed. Junction-table rows are written
 * last. Nested saves go back through CreateOrUpdate, and SQL parameters travel as one flat list of
 * alternating names and values, the same shape CrudHelper.ToParams builds.
 */
using DALRINOR.Common.DB.PCL;
using DALRINOR.Common.DB.PCL.CustomFields;
using DALRINOR.Common.DB.PCL.DALUtils;
using DALRINOR.Common.Extensions.PCL;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data.Common;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;

namespace DALRINOR.Entity.Storage
{
    /// <summary>
    /// Create side of a DB set for TEntity; TEntity needs a parameterless constructor and must be
    /// an IEntityModel so its ID can be read and written back.
    /// </summary>
    public class DBSetCreate<TEntity> where TEntity : IEntityModel, new()
    {
        /// <summary>
        /// Holds the Create and CreateIdentityInsert statements that CreateInternal chooses
        /// between.
        /// </summary>
        private readonly QueryBag _Queries;

        private readonly IDBSet _DBSet;

        /// <summary>
        /// Quotes table names for the SQLite key expression and is handed to the DB sets built for
        /// defined junction tables.
        /// </summary>
        private readonly ISQLLanguageService _LanguageService;

        private readonly IEnumerable<CrudMechanic> _CrudBuilders;

        protected string CreateWithIdentityInsert { get; set; }
        protected string CreateWithAutoIdentity { get; set; }

        public DBSetCreate(QueryBag queryBag,
            IDBSet dbSet,
            IDBConnectionProvider connectionProvider,
            ISQLLanguageService languageProvider,
            IEnumerable<CrudMechanic> crudBuilders,
            IEntityDBInitializer entityInitializer,
            CustomFieldHelper<TEntity> customFields,
            IStorageContext dbContext)
        {
            this.EntityInitializer = entityInitializer;
            this.CustomFields = customFields;
            this._Queries = queryBag;
            this._DBSet = dbSet;
            this._LanguageService = languageProvider;
            // Both statements are generated once here from the entity initializer, one with the
            // identity-insert flag set and one without, and neither with custom columns.
            this.CreateWithIdentityInsert = this._LanguageService.CreateEntity(entityInitializer, true, (IEnumerable<ICustomColumn>)null);
            this.CreateWithAutoIdentity = this._LanguageService.CreateEntity(entityInitializer, false, (IEnumerable<ICustomColumn>)null);
            this._CrudBuilders = crudBuilders;
            this.DBContext = dbContext;
            this.ConnectionProvider = connectionProvider;
        }

        public IDBConnectionProvider ConnectionProvider { get; }

        public IStorageContext DBContext { get; }
        private CustomFieldHelper<TEntity> CustomFields { get; }
        private IEntityDBInitializer EntityInitializer { get; }

        /// <summary>
        /// Writes the junction rows that link item to the entities of one relationship. The
        /// junction table builds a statement that clears and re-inserts the item's rows. It needs
        /// the item's key, so CreateInternal calls this only after the host insert.
        /// </summary>
        protected void AddRelationshipsEntriesToJunctionTable(TEntity item, IRelationshipResolver junction,
            DbTransaction transaction = null)
        {
            junction.RelData.JunctionTable.BuildClearAndInsertForOneToMany(item, this.EntityInitializer, junction,
                out var sql,
                out var parameters);

            // An empty statement means there is nothing to link, so the database is not touched.
            if (sql.IsNullOrEmpty())
            {
                return;
            }

            try
            {
                // Inside the caller's transaction these rows commit or roll back with the host
                // row; without one they run on a connection from the provider.
                if (transaction != null)
                {
                    DAL.Inline.ExecuteNonQuery(transaction, sql, parameters);
                    return;
                }

                DAL.Inline.ExecuteNonQuery(this.ConnectionProvider, sql, parameters);
            }
            catch (System.Exception e)
            {
                // The original error stays as the inner exception.
                throw new System.Exception($"Failed to add relationships to junction table.", e);
            }
        }

        /// <summary>
        /// The database assigns the key. The return value is the new key, or -1 under the rule at
        /// the end of CreateInternal.
        /// </summary>
        public int Create(TEntity item, DbTransaction transaction = null)
        {
            return this.CreateInternal(item, false, transaction);
        }

        /// <summary>
        /// Items are inserted one at a time, in order, in the same transaction. The returned keys
        /// are discarded, but CreateInternal writes each key back onto its entity. A failure stops
        /// the loop, and earlier items are left pending in the transaction.
        /// </summary>
        public void Create(IEnumerable<TEntity> items, DbTransaction transaction)
        {
            foreach (var tEntity in items)
            {
                this.CreateInternal(tEntity, false, transaction);
            }
        }

        public int Create(DbTransaction transaction, TEntity item, bool useIdentityInsert)
        {
            return this.CreateInternal(item, useIdentityInsert, transaction);
        }

        /// <summary>
        /// With no transaction, each statement in the graph runs on its own connection from the
        /// provider.
        /// </summary>
        public int Create(TEntity item, bool identityInsert)
        {
            return this.CreateInternal(item, identityInsert);
        }

        /// <summary>
        /// Precondition: every collection property of the entity must be non-null, or
        /// CreateForeignCollections throws. Foreign-key parameters come first in the list, then
        /// column parameters, then DBNull fillers for any host foreign column still missing.
        /// </summary>
        protected virtual int CreateInternal(TEntity entity, bool identityInsert, DbTransaction transaction = null)
        {
            //First recieve any data that should be loaded from the foreign data.
            var parms = this.ResolveForeignColumns(entity, this.CreateOrUpdate, transaction);

            // This value is passed to ToParams as skipKey. Example: identityInsert false with an
            // identity key gives true, so no key parameter is sent and the database generates the
            // key. With identity insert requested, or with a key that is not an identity column,
            // the key value is sent.
            bool createIdentityInsert = !identityInsert;
            if (!this.EntityInitializer.KeyIsIdentity)
            {
                createIdentityInsert = false;
            }

            var values = CrudHelper.ToParams(this.EntityInitializer, entity, createIdentityInsert);

            parms.AddRange(values);

            // Ensure that the relationship columns for the host table have been included.
            foreach (var relationship in this.EntityInitializer.ForeignColumns.Values)
            {
                string paramName = "@" + relationship.Name;
                if (!parms.Any(parm => object.Equals(parm, paramName)))
                {
                    parms.Add(paramName);
                    parms.Add(DBNull.Value);
                }
            }

            string query = "";
            // SQLite always uses the statement that carries the key, because the key is computed
            // in SQL below instead.
            if (identityInsert || this.ConnectionProvider.Implementation == SqlImplementation.SQLite)
            {
                query = this._Queries.CreateIdentityInsert;
            }
            else
            {
                query = this._Queries.Create;
            }

            if (this.ConnectionProvider.Implementation == SqlImplementation.SQLite)
            {
                // Example: an empty table gives 1, and a table whose largest ID is 41 gives 42.
                string @case = "CASE WHEN (SELECT COUNT(*) FROM " + this._LanguageService.TableKey(this.EntityInitializer.Table) + ") = 0 THEN 1 ELSE (SELECT MAX(ID)+1 FROM " + this._LanguageService.TableKey(this.EntityInitializer.Table) + ") END";
                // The \b boundary swaps only the standalone @ID placeholder; a name such as
                // @IDCode does not match, because no word boundary follows its D.
                query = Regex.Replace(query, @"@ID\b", "(" + @case + ")");
            }

            int newId;
            IEnumerable<IRelationshipResolver> collections = null;
            try
            {
                object result;
                if (transaction != null)
                {
                    result = DAL.Inline.GetScalar(transaction, query, parms.ToArray());
                }
                else
                {
                    result = DAL.Inline.GetScalar(this.ConnectionProvider, query, parms.ToArray());
                }
                // The scalar is parsed as the key. A value of -1 keeps the entity's current ID.
                // Any other value is written to entity.ID before the children are saved, because
                // CreateForeignCollections reads item.ID for leaf keys.
                newId = int.Parse(result.ToString());
                if (newId == -1)
                {
                    newId = entity.ID;
                }
                else
                {
                    entity.ID = newId;
                }

                // Create child items which may be referenced by the entity itself.
                collections = this.CreateForeignCollections(entity, this.CreateOrUpdate, transaction);

                //Indicate that the database has been created for this entity.
                if (!entity.IsDatabaseStateInitialized)
                {
                    entity.DatabaseStateInitialized();
                }

                // The entity must implement IInstanceDataEntity here. An existing custom-data
                // instance is reused, or a new one is made for newId. If the Guid is empty, the
                // method throws before the custom row is created. After the create, the entity's
                // custom data is replaced with a fresh retrieve by newId.
                if (this.CustomFields != null && this.CustomFields.HasCustomFields)
                {
                    IInstanceDataEntity id = entity as IInstanceDataEntity;
                    CustomFieldTableInstance cfti;
                    if (id.CustomData == null)
                    {
                        cfti = new CustomFieldTableInstance
                        {
                            ID = newId,
                            CustomDBSet = (CustomFieldsDBSet)this.CustomFields.CustomFieldsDBSet,
                            SourceTable = this.CustomFields.CustomFieldsDBSet.EntityInitializer.Table
                        };
                    }
                    else
                    {
                        cfti = (CustomFieldTableInstance)id.CustomData;
                    }
                    id.CustomData = cfti;

                    cfti.ID = newId;
                    if (cfti.Guid.IsNullOrEmpty())
                    {
                        throw new System.Exception();
                    }
                    this.CustomFields.CustomFieldsDBSet.Create(cfti, transaction);

                    id.CustomData = (ICustomFieldTableInstance)this.CustomFields.CustomFieldsDBSet.Retrieve(newId, true, transaction);
                }
            }
            catch (System.Exception e)
            {
                // Any failure in the insert, the child saves or the custom fields is rethrown as
                // DALInitializationException carrying the SQL and the flattened parameters, e.g.
                // "Params: @Name, Widget, @Qty, 3, ".
                bool exception = true;
                string parmsInfo = "";
                foreach (var item in parms)
                {
                    parmsInfo += item + ", ";
                }

                string info = $"Query: {query}{Environment.NewLine} Params: {parmsInfo}";

                if (exception)
                {
                    throw new DALInitializationException(info, typeof(TEntity), e);   
                }
                else
                {
                    newId = 0;
                    Trace.WriteLine(info);
                }
            }

            // We couldn't create them before the object itself had a key.
            foreach (var relationship in collections)
            {
                if (relationship.RelData.JunctionTable.IsDefaultJunctionTable)
                {
                    //Insert many to many relationship conflicts into the junction tables.
                    this.AddRelationshipsEntriesToJunctionTable(entity, relationship, transaction);
                }
            }
            this.ResolveDefinedJunctionTables(entity, transaction);

            // The key comes back only when an int can be assigned to the key property's type; for
            // other key types the caller gets -1.
            if (this.EntityInitializer.KeyPair.Key.PropertyType.GetTypeInfo().IsAssignableFrom(typeof(int).GetTypeInfo()))
            {
                return newId;
            }
            return -1;
        }

        /// <summary>
        /// Passed as the action callback for nested saves. An IDatabaseEntity saves itself.
        /// Otherwise a negative ID means not yet stored, so it is created and the new key returned;
        /// any other ID is updated and returned unchanged.
        /// </summary>
        private int CreateOrUpdate(IEntityModel iem, IDBSetInternal dbSet, DbTransaction transaction = null)
        {
            if (iem is IDatabaseEntity)
            {
                ((IDatabaseEntity)iem).Save(transaction);
                return iem.ID;
            }
            if (iem.ID < 0)
            {
                return dbSet.Create(transaction, iem);
            }
            dbSet.Update(transaction, iem);
            return iem.ID;
        }

        private void ResolveDefinedJunctionTables(TEntity entity, DbTransaction transaction = null)
        {
            this.ResolveDefinedJunctionTables(entity, this.EntityInitializer, transaction);
        }

        /// <summary>
        /// For each defined junction table, the related items come from the first runtime property
        /// marked with JunctionTableAttribute. The foreign type of that property selects the
        /// matching many-to-many initializer, and First throws if none matches. A DB set is built
        /// for that initializer and given the shared context.
        /// </summary>
        private void ResolveDefinedJunctionTables(TEntity entity, IEntityDBInitializer initializer, DbTransaction transaction = null)
        {
            var queue = initializer.DefinedJunctionTables;
            foreach (var junctionTable in queue)
            {
                var mtmProperty = initializer.Type.GetRuntimeProperties().FirstOrDefault(rp => rp.GetCustomAttribute<JunctionTableAttribute>() != null);

                Type jtaType = null;

                IEntityDBInitializer jtaDBInit = null;

                jtaType = RelationshipResolver.GetForeignType(initializer.Type, mtmProperty);

                jtaDBInit = initializer.ManyToManyPropertyInitializers.First(init => init.Type == jtaType);

                var jtaDBSet = (IDBSetInternal)EntityDBInitializer.CreateDBSet(this.ConnectionProvider, this._LanguageService, jtaDBInit);
                jtaDBSet.DBContext = this.DBContext;

                // The property must hold a non-null enumerable, or the foreach below throws.
                IEnumerable list = (IEnumerable)mtmProperty.GetValue(entity);

                foreach (IEntityModel relationship in list)
                {
                    // Self-saving items save themselves, an ID of exactly -1 means create, and
                    // anything else is updated.
                    if (relationship is IDatabaseEntity)
                    {
                        ((IDatabaseEntity)relationship).Save();
                    }
                    else if (relationship.ID == -1)
                    {
                        jtaDBSet.Create(transaction, relationship);
                    }
                    else
                    {
                        jtaDBSet.Update(transaction, relationship);
                    }
                }
            }
        }

        /// <summary>
        /// This method finds data such as foreign keys and other properties that go into the host table and resolves them before saving to the database.
        /// </summary>
        /// <param name="item"></param>
        /// <param name="transaction"></param>
        /// <returns></returns>
        protected List<object> ResolveForeignColumns(TEntity item, Func<IEntityModel, IDBSetInternal, DbTransaction, int> action, DbTransaction transaction = null)
        {
            // Returns a flat name/value list for the host row's foreign-key columns.
            List<object> parms = new List<object>();
            var item_init = this.EntityInitializer as IEntityDBInitializer;

            // Walks from the entity's initializer up through each BaseInitializer, so foreign keys
            // declared on base types are included.
            while (item_init != null)
            {
                var resolvers = item_init.RelationshipResolvers.Where(kvp => kvp.RelData.HasForeignColumnsInHostTable).Select(kv => kv);

                foreach (var relResolver in resolvers)
                {
                    if (relResolver.RelData.HasForeignColumnsInHostTable)
                    {
                        var foreign_set = ((IStorageContext)this.DBContext).GetDBSetInternal(relResolver.InputData.ForeignRelationshipPropertyType, relResolver.ForeignInitializer);

                        // Only single-column foreign keys are supported; composite keys throw, and
                        // the first relationship column is used.
                        if (relResolver.RelData.ForeignInitializer.IsCompositeKey)
                        {
                            throw new NotImplementedException();
                        }

                        var foreign_column = relResolver.RelData.RelationshipColumns.First();

                        object value = relResolver.GetRelationshipValue(item);


                        IEntityModel iem;
                        try
                        {
                            // A value that is not an IEntityModel fails the cast, and the error is
                            // wrapped.
                            iem = (IEntityModel)value;
                        }
                        catch (System.Exception e)
                        {
                            throw new System.Exception("Failed to cast to IEntityModel.", e);
                        }

                        // A null reference is only traced; its column is bound to 0 below.
                        if (iem == null)
                        {
                            Trace.WriteLine("Child item was null");
                        }

                        // A nested save happens only when all of these hold: the reference is
                        // present, a DB set exists that is not read-only, the type is not a lookup
                        // value or is a new one (negative ID), and CreateOnSave is set. Existing
                        // lookup values are referenced by key alone.
                        if (iem != null && foreign_set != null && !foreign_set.EntityInitializer.TableInitAttribute.ReadDataOnly)
                        {
                            if (!foreign_set.EntityInitializer.Type.IsLookupValue() || iem.ID < 0)
                            {
                                if (relResolver.InputData.ForeignAttribute.Actions.HasFlag(ForeignAttribute.RelationalAction.CreateOnSave))
                                {
                                    int foreignid = action(
                                        iem,
                                        foreign_set,
                                        transaction);
                                    // The saved key replaces the reference's ID so the parameter
                                    // below carries the stored key.
                                    iem.ID = foreignid;
                                }
                            }
                        }

                        // Example: a foreign column named CategoryID whose reference has ID 5
                        // gives "@CategoryID", 5; a null reference gives "@CategoryID", 0.
                        if (iem != null)
                        {
                            parms.Add($"@{foreign_column.Name}");
                            parms.Add(iem.ID);
                        }
                        else
                        {
                            parms.Add($"@{foreign_column.Name}");
                            parms.Add(0);
                        }
                    }
                }
                item_init = item_init.BaseInitializer as IEntityDBInitializer;
            }

            return parms;
        }



        /// <summary>
        /// This method finds relationships where nothing needs to be resolved. They can be resolved on their own and are simply added to the host table.
        /// </summary>
        /// <param name="item"></param>
        /// <param name="transaction"></param>
        /// <returns></returns>
        private List<IRelationshipResolver> CreateForeignCollections(TEntity item, Func<IEntityModel, IDBSetInternal, DbTransaction, int> action, DbTransaction transaction = null)
        {
            // Collects the resolvers whose rows must wait for the host key; CreateInternal writes
            // their junction rows later.
            var list = new List<IRelationshipResolver>();

            //We have to include base properties if they are collections.
            var item_init = this.EntityInitializer as IEntityDBInitializer;
            // Walks the initializer chain as ResolveForeignColumns does, so collections declared
            // on base types are saved too.
            while (item_init != null)
            {
                // Add parameters for referenceable collections
                var resolvers = item_init.RelationshipResolvers.Where(kvp => kvp.InputData.IsCollection).Select(kv => kv);

                foreach (var relResolver in resolvers)
                {
                    Type objType = relResolver.InputData.ForeignRelationshipPropertyType;

                    var foreign_set = ((IStorageContext)this.DBContext).GetDBSetInternal(objType, relResolver.ForeignInitializer);
                    if (!relResolver.InputData.IsCollection)
                    {
                        throw new System.NotImplementedException();
                    }

                    object value = relResolver.GetRelationshipValue(item);

                    // Collections must be initialized; the message names the type and the
                    // property.
                    if (value == null)
                    {
                        var message = "All collections should be initialized to an object and not left null. Please initialize ";
                        message += (typeof(TEntity).Name + "." + relResolver.InputData.RelationshipName);
                        throw new System.Exception($"{message}");
                    }

                    // Items in a read-only or missing DB set are not saved, but their resolver can
                    // still be added to the list below.
                    if (foreign_set != null && !foreign_set.EntityInitializer.TableInitAttribute.ReadDataOnly)
                    {
                        foreach (IEntityModel reference in (IEnumerable)value)
                        {
                            // Looked up per element by runtime type, so derived element types are
                            // saved through their own DB set.
                            foreign_set = ((IStorageContext)this.DBContext).GetDBSetInternal(reference.GetType(), relResolver.ForeignInitializer);

                            int ID = -1;
                            // Save leaf keys first.

                            if (!relResolver.InputData.ForeignAttribute.LeafKeyPropertyName.IsNullOrEmpty())
                            {
                                // With a leaf key, the child holds a key back to the parent, set
                                // from item.ID before the child is saved. Custom relationships
                                // store it with AddForeignIDValue, which ToParams later emits as a
                                // parameter; other children get the property set by reflection.
                                if (relResolver.InputData.IsCustomRelationship)
                                {
                                    ICustomEntityInstance ci = reference as ICustomEntityInstance;
                                    ci.AddForeignIDValue(relResolver.InputData.ForeignAttribute.LeafKeyPropertyName, item.ID);
                                }
                                else
                                {
                                    var leaf_pi = reference.GetType().GetRuntimeProperty(relResolver.InputData.ForeignAttribute.LeafKeyPropertyName);
                                    leaf_pi.SetValue(reference, item.ID);
                                }
                                ID = action(
                                        reference,
                                        foreign_set,
                                        transaction);
                            }
                            else
                            {
                                ID = action(
                                        reference,
                                        foreign_set,
                                        transaction);
                            }

                            // The key returned by the save is written back so the collection holds
                            // stored keys.
                            reference.ID = ID;
                        }
                    }

                    // We can not do inserts into child tables if the item has not been given a primary key yet.
                    // So we set aside these values to be resolved after the primary key exists.
                    if (relResolver.InputData.ForeignAttribute.LeafKeyPropertyName.IsNullOrEmpty())
                    {
                        list.Add(relResolver);
                    }
                }
                item_init = item_init.BaseInitializer as IEntityDBInitializer;
            }
            return list;
        }
    }

    public static class CrudHelper
    {
        /// <summary>
        /// Queries sqlite_master, so it applies to SQLite only. A null table key becomes an empty
        /// string. The result is true when some matching table's stored CREATE text comes back
        /// non-empty.
        /// </summary>
        public static bool ColumnExists(this EntityDBInitializer initializer, IDBConnectionProvider conn, ISQLLanguageService languageService, string columnName)
        {
            string table = languageService.TableKeyMinusBrackets(initializer.Table) ?? "";
            string sql = "SELECT sql FROM sqlite_master WHERE [type]='table' and name like @table and sql like @columnPattern";
            // The column name may appear anywhere in the stored CREATE statement. For example,
            // "Name" becomes "%Name%". The table name itself is matched with LIKE.
            var sqlItem = DAL.Inline.GetScalar(conn, sql, "@table", table, "@columnPattern", "%" + columnName + "%");
            string result = sqlItem.ToSafeString();
            return !result.IsNullOrEmpty();
        }

        /// <summary>
        /// Yields the parameter name and then the property value, so callers can splice the pair
        /// into a flat list.
        /// </summary>
        public static IEnumerable<object> ToParam(PropertyInfo pi, ColumnAttribute ca, object item)
        {
            yield return "@" + ca.Name;
            yield return pi.GetValue(item);
        }

        public static object[] ToParams(this IEntityDBInitializer entityInitializer, object item, bool skipKey = false)
        {
            var parms = new List<object>();

            //Find all of the column attributes that should be saved to the database.
            var entity_init = entityInitializer;
            var added = new List<ColumnAttribute>();

            while (entity_init != null)
            {
                var pairs = entity_init.ColumnAttributes;

                foreach (var kvp in pairs)
                {
                    var colAttrPropertyInfo = kvp.Key;
                    var colAttr = kvp.Value;
                    if (!added.Any(colAttr2 => colAttr2.Name == colAttr.Name))
                    {
                        if (skipKey)
                        {
                            if (object.Equals(kvp.Key, entity_init.KeyPair.Key))
                            {
                                continue;
                            }
                        }

                        added.Add(colAttr);
                        parms.AddRange(CrudHelper.ToParam(colAttrPropertyInfo, colAttr, item).ToList());
                    }
                }

                entity_init = entity_init.BaseInitializer as IEntityDBInitializer;
            }

            //Add in any custom field values.
            if (item is ICustomEntityInstance)
            {
                ICustomEntityInstance cei = item as ICustomEntityInstance;
                foreach (KeyValuePair<string, int> kvp in cei.ForeignIDBag)
                {
                    string key = kvp.Key;
                    int value = kvp.Value;

                    parms.Add($"@{key}");
                    parms.Add(value);
                }
            }

            return parms.ToArray();
        }

        /// <summary>
        /// True for LookupValue and any type assignable to it; ResolveForeignColumns uses this to
        /// avoid re-saving lookup values that already exist.
        /// </summary>
        public static bool IsLookupValue(this Type type)
        {
            return typeof(LookupValue).GetTypeInfo().IsAssignableFrom(type.GetTypeInfo());
        }
    }
}
