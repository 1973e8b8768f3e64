/*
 * Turns changed custom-field metadata (a schema name, entity, column, relationship or validation)
 * into a QueryChanges bundle tagged with an Action and a ChangeType. The bundle holds a query that
 * checks whether the change is present, one that applies it and one that reverses it. Each item's
 * IsDeleted, IsUpdated and IsNew flags are tested in that order and the last match wins, so IsNew
 * overrides the others. Entities also get a freshly built CustomEntityDBSet whose initializers
 * supply the create and drop scripts, and the file adds helpers that fill instance fields and
 * strings with random values.
 */
using System;
using System.Data.Common;
using System.Linq;
using DALRINOR.Common.DB.PCL;
using DALRINOR.Common.DB.PCL.CustomFields;
using DALRINOR.Common.PCL;
using DALRINOR.Entity.View.Core.Entities;

namespace DALRINOR.Entity.Storage
{
    public static class CustomExtensions
    {
        public enum Action
        {
            /// <summary>
            /// Zero, the value of an unset Action; CustomChange rejects it.
            /// </summary>
            Undefined,
            Add = 1,
            Drop = 2,
            Modification = 3
        }

        public enum ChangeType
        {
            /// <summary>
            /// Starts at 1, so Entity through Validation are 2 to 5, and CustomModuleChange stores
            /// them as those integers.
            /// </summary>
            Schema = 1,
            Entity,
            Column,
            Relationship,
            Validation
        }

        /// <summary>
        /// Immutable result of every BuildQueries overload; only this assembly can create one.
        /// </summary>
        public class QueryChanges
        {
            internal QueryChanges(string isAppliedQuery, string applyQuery, string removeQuery, Action action, ChangeType change)
            {
                IsAppliedQuery = isAppliedQuery;
                ApplyQuery = applyQuery;
                RemoveQuery = removeQuery;
                Action = action;
                Change = change;
            }

            public string IsAppliedQuery { get; }
            public string ApplyQuery { get; }
            public string RemoveQuery { get; }
            public Action Action { get; }
            public ChangeType Change { get; }
        }
        
        /// <summary>
        /// Schema changes are always treated as Add. Apply ensures the schema exists, remove
        /// ensures it is dropped and the check tests for presence, all as text from the given
        /// language service.
        /// </summary>
        public static QueryChanges BuildQueries(this string schema, ISQLLanguageService language)
        {
            var action = Action.Add;

            var addQuery = language.EnsureSchemaExists(schema);
            var removeQuery = language.EnsureSchemaDropped(schema);
            var isAppliedQuery = language.IsSchemaPresent(schema);

            return new QueryChanges(isAppliedQuery, addQuery, removeQuery, action, ChangeType.Schema);
        }
        
        /// <summary>
        /// Only the action is derived here. Checks run IsDeleted, IsUpdated, IsNew, with later
        /// matches overwriting earlier ones, so an item flagged both new and deleted yields Add.
        /// </summary>
        public static QueryChanges BuildQueries(this CustomColumnValidation validation)
        {
            var tableScriptLanguageService = validation.DBSet.EntityInitializer.LanguageService;
            var action = Action.Undefined;

            if (validation.IsDeleted)
            {
                action = Action.Drop;
            }
            if (validation.IsUpdated)
            {
                action = Action.Modification;
            }
            if (validation.IsNew)
            {
                action = Action.Add;
            }


            var isAppliedQuery = "";
            var applyQuery = "";
            var removeQuery = "";

            return new QueryChanges(isAppliedQuery, applyQuery, removeQuery, action, ChangeType.Validation);
        }

        /// <summary>
        /// For a drop, apply removes the column and remove re-adds it with the column type's
        /// default value; for an add the two are swapped. The check tests absence for a drop and
        /// presence for an add, so it matches whichever state ApplyQuery leads to.
        /// </summary>
        public static QueryChanges BuildQueries(this CustomColumn column)
        {
            var tableScriptLanguageService = column.DBSet.EntityInitializer.LanguageService;
            // Column metadata holds the table and schema as strings, so a TableAttribute is built
            // for the script generator.
            var table = new TableAttribute(column.Table, column.Schema);
            var action = Action.Undefined;

            string applyQuery = "";
            string removeQuery = "";
            string isAppliedQuery = "";

            if (column.IsDeleted)
            {
                action = Action.Drop;
                applyQuery = tableScriptLanguageService.RemoveColumn(table, column.Attribute);
                removeQuery = tableScriptLanguageService.CreateAlterTableAddColumn(table, column.Attribute,
                    column.CustomType.DefaultValue, false);
                isAppliedQuery = tableScriptLanguageService.IsColumnNotPresent(table, column.Attribute);
            }
            if (column.IsUpdated)
            {
                action = Action.Modification;
                throw new NotImplementedException();
            }
            // Runs last, so a column flagged both new and deleted overwrites the drop queries and
            // is added instead.
            if (column.IsNew)
            {
                action = Action.Add;
                removeQuery = tableScriptLanguageService.RemoveColumn(table, column.Attribute);
                applyQuery = tableScriptLanguageService.CreateAlterTableAddColumn(table, column.Attribute,
                    column.CustomType.DefaultValue, false);
                isAppliedQuery = tableScriptLanguageService.IsColumnPresent(table, column.Attribute);
            }

            return new QueryChanges(isAppliedQuery, applyQuery, removeQuery, action, ChangeType.Column);
        }
        
        /// <summary>
        /// Builds an initializer for the host table, wraps it with the relationship in
        /// RelationshipInputData and lets RelationshipResolverAll produce the create, drop and
        /// presence queries.
        /// </summary>
        internal static QueryChanges BuildQueries(this CustomEntityRelationship relationship)
        {
            var tableScriptLanguageService = relationship.DBSet.EntityInitializer.LanguageService;
            var action = Action.Undefined;
            var isAppliedQuery = "";
            var applyQuery = "";
            var removeQuery = "";

            var hostTable = new TableAttribute(relationship.HostEntityTable, relationship.HostEntitySchema);
            // Keyed on CustomEntityInstance with the host table passed as a custom table
            // attribute, so the one generic type serves every custom table.
            var hostEntityInitializer = EntityDBInitializer.GetOrCreate(typeof(CustomEntityInstance),
                tableScriptLanguageService, customtableAttribute: hostTable);
            var relData = new RelationshipInputData(
                hostEntityInitializer,
                relationship
            );
            var resolver = new RelationshipResolverAll(relData, tableScriptLanguageService);
            // Called before RelData.Queries is read below.
            resolver.EnsureInitialized();
            
            // Drop and add use the same resolver queries, with apply and remove swapped.
            if (relationship.IsDeleted)
            {
                action = Action.Drop;
                applyQuery = resolver.RelData.Queries.DropRelationship;
                removeQuery = resolver.RelData.Queries.CreateRelationship;
                isAppliedQuery = resolver.RelData.Queries.IsRelationshipNotPresent;
            }
            if (relationship.IsUpdated)
            {
                action = Action.Modification;
                throw new NotImplementedException();
            }
            if (relationship.IsNew)
            {
                action = Action.Add;
                
                removeQuery = resolver.RelData.Queries.DropRelationship;
                applyQuery = resolver.RelData.Queries.CreateRelationship;
                isAppliedQuery = resolver.RelData.Queries.IsRelationshipPresent;
            }

            return new QueryChanges(isAppliedQuery, applyQuery, removeQuery, action, ChangeType.Relationship);
        }

        /// <summary>
        /// For every custom column of the instance, sets the matching field's value to that
        /// column's RandomValue for this instance.
        /// </summary>
        public static void PopulateFields(this CustomEntityInstance entityInstance)
        {
            foreach (var customColumn in entityInstance.CustomData.CustomColumns)
            {
                var instanceField = entityInstance.CustomData.FieldInstanceForColumn(customColumn);
                instanceField.ValueAsObject = customColumn.RandomValue(entityInstance);
            }
        }

        const string CHARACTERS = "ABCDEFGHIJKLMNOPQRSTUVWXYZabcdefghijklmnopqrstuvwxyz0123456789";

        /// <summary>
        /// Picks each character uniformly from the 62 in CHARACTERS. Random.Next's upper bound is
        /// exclusive, so String(r, 5, 10) returns 5 to 9 characters, and equal bounds give exactly
        /// that length.
        /// </summary>
        public static string String(this System.Random random, int minimumLength, int maximumLength)
        {
                var length = random.Next(minimumLength, maximumLength);
                var result = new char[length];
                for (int i = 0; i < length; i++)
                {
                    result[i] = CHARACTERS[random.Next(CHARACTERS.Length)];
                }
                return new string(result);
        }

        /// <summary>
        /// Returns the context's existing DBSet for the entity's table when one is registered.
        /// Otherwise it builds a new one and, if a context was given, registers it there so later
        /// calls reuse it; that context must then be a DBContext because of the cast.
        /// </summary>
        internal static CustomEntityDBSet BuildCustomDBSet(this CustomEntity entity,
            CustomFieldDBContext dbc, IStorageContext context = null, DbTransaction transaction = null)
        {
            var tableScriptLanguageService = entity.DBSet.EntityInitializer.LanguageService;
            var table = new TableAttribute(entity.Table, entity.Schema);

            if (context != null)
            {
                var existingDBSet = context.GetDBSet(table);
                if (existingDBSet != null)
                    return (CustomEntityDBSet)existingDBSet;
            }

            var entityInitializer = EntityDBInitializer.GetOrCreate(typeof(CustomEntityInstance),
                tableScriptLanguageService, customtableAttribute: table);

            // Loads only active relationships hosted by this exact table and schema, read within
            // the given transaction if there is one.
            var relationships = dbc.EntityRelationship
                .Where(rel => rel.IsActive
                && rel.HostEntityTable == entity.Table
                && rel.HostEntitySchema == entity.Schema, transaction).ToList();

            foreach (var relationship in relationships)
            {
                var relData = new RelationshipInputData(
                    entityInitializer,
                    relationship
                );
                var resolver = new RelationshipResolverAll(relData, tableScriptLanguageService);
                entityInitializer.LoadCustomRelationship(relationship, resolver);
            }

            // Runs after every relationship has been loaded into the initializer and before the
            // DBSet is created from it.
            entityInitializer.EnsureInitialized();
            var dbSet = new CustomEntityDBSet(((IDAL)entity.DBSet).ConnectionProvider, tableScriptLanguageService, 
                entityInitializer) {DBContext = context};
            // Loads the entity's column definitions into the companion custom-fields DBSet.
            dbSet.CustomFieldHelper.CustomFieldsDBSet.ReInitialize(entity.Columns);
            if (context != null)
                ((DBContext)context).AddCustomDBSet(dbSet);
            return dbSet;
        }
        
        /// <summary>
        /// Passes no context, so a new DBSet is always built. Its initializer and the custom-fields
        /// initializer supply scripts that are concatenated entity table first, then custom-fields
        /// table, for both create and drop.
        /// </summary>
        public static QueryChanges BuildQueries(this CustomEntity entity)
        {
            var tableScriptLanguageService = entity.DBSet.EntityInitializer.LanguageService;
            var dbSet = BuildCustomDBSet(entity, EntityStorageManager.CustomFieldDBContext);
            var entityInitializer = dbSet.EntityInitializer;
            
            var fieldsInitializer = dbSet.CustomFieldHelper.CustomFieldsDBSet.EntityInitializer;
            var action = Action.Undefined;
            
            var isAppliedQuery = "";
            var applyQuery = "";
            var removeQuery = "";

            if (entity.IsDeleted)
            {
                action = Action.Drop;
                
                removeQuery = entityInitializer.CreateSqlScript;
                removeQuery += fieldsInitializer.CreateSqlScript;

                applyQuery = entityInitializer.DropSqlScript;
                applyQuery += fieldsInitializer.DropSqlScript;

                // The check covers only the entity table, not the custom-fields table.
                isAppliedQuery = tableScriptLanguageService.IsTableNotPresent(entityInitializer.Table);
            }
            if (entity.IsUpdated)
            {
                action = Action.Modification;
                throw new NotImplementedException();
            }
            if (entity.IsNew)
            {
                action = Action.Add;

                removeQuery = entityInitializer.DropSqlScript;
                removeQuery += fieldsInitializer.DropSqlScript;

                applyQuery = entityInitializer.CreateSqlScript;
                applyQuery += fieldsInitializer.CreateSqlScript;

                isAppliedQuery = tableScriptLanguageService.TableExists(entityInitializer.Table);
            }

            return new QueryChanges(isAppliedQuery, applyQuery, removeQuery, action, ChangeType.Entity);
        }
    }
}
