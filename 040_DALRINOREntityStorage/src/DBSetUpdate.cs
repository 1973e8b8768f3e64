/*
 * Saves an entity and its related records, and runs bulk column updates. Update first creates or
 * updates the entities the item links to through ApplyActionToForeignRelationshipEntities, so
 * their IDs can go into the host row's parameters. It then runs the prepared update SQL with any
 * registered customizations, saves custom-field data, and rewrites junction-table rows last.
 * UpdateBatch sets one property to the entity's current value on many rows at once by using a
 * temporary SQL Server stored procedure and a table-valued ID list. UpdateFieldByScalingFactor
 * multiplies one column of the whole table in place.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;
using System.Linq;
using System.Reflection;
using DALRINOR.Common.DB.PCL;
using DALRINOR.Common.DB.PCL.CustomFields;
using DALRINOR.Common.DB.PCL.DAL;
using DALRINOR.Common.DB.PCL.DALUtils;
using DALRINOR.Common.Extensions.PCL;

namespace DALRINOR.Entity.Storage
{
   public class DBSetUpdate<TEntity> where TEntity : IEntityModel, new()
   {
      /// <summary>
      /// Hooks that can rewrite the SQL text; Update uses only those whose Op is Update and whose
      /// Term is Segment.
      /// </summary>
      private readonly IEnumerable<CrudMechanic> _CrudBuilders;
      private readonly ISQLLanguageService _LanguageProvider;
      /// <summary>
      /// Holds the prepared SQL for this entity type; Update starts from its Update text.
      /// </summary>
      private readonly QueryBag _Queries;
      private readonly IDBSet _DBSet;

      public DBSetUpdate(QueryBag queries, IDBSet dbSet, IDBConnectionProvider connectionProvider,
         ISQLLanguageService languageProvider, IEnumerable<CrudMechanic> crudBuilders,
         IEntityDBInitializer entityInitializer, CustomFieldHelper<TEntity> customFields, IStorageContext dbContext)
      {
         EntityInitializer = entityInitializer;
         CustomFields = customFields;
         _Queries = queries;
         _DBSet = dbSet;
         _LanguageProvider = languageProvider;
         _CrudBuilders = crudBuilders;
         DBContext = dbContext;
         ConnectionProvider = connectionProvider;
      }

      protected IDBConnectionProvider ConnectionProvider { get; }

      private CustomFieldHelper<TEntity> CustomFields { get; }

      private IStorageContext DBContext { get; }

      private IEntityDBInitializer EntityInitializer { get; }

      /// <summary>
      /// Asks the junction table to build SQL that clears the item's link rows and inserts the
      /// current ones. It runs that SQL on the caller's transaction when one is given, and
      /// otherwise on a new connection from the provider. Nothing runs when the built SQL is null
      /// or empty. Any failure is rethrown with the original exception as its inner exception.
      /// </summary>
      protected void AddRelationshipsEntriesToJunctionTable(TEntity item, IRelationshipResolver junction,
         DbTransaction transaction = null)
      {
         string linkCollectionSql;
         object[] parms;
         junction.RelData.JunctionTable.BuildClearAndInsertForOneToMany(item, EntityInitializer, junction,
            out linkCollectionSql, out parms);
         if (!linkCollectionSql.IsNullOrEmpty())
            try
            {
               if (transaction != null)
                  DAL.Inline.ExecuteNonQuery(transaction, linkCollectionSql, parms);
               else
                  DAL.Inline.ExecuteNonQuery(ConnectionProvider, linkCollectionSql, parms);
            }
            catch (Exception e)
            {
               throw new Exception("Failed to add relationships to the junction table.", e);
            }
      }

      protected List<object> ApplyActionToForeignRelationshipEntities(TEntity item,
         Func<IEntityModel, IDBSetInternal, DbTransaction, int> action,
         List<IRelationshipResolver> linkCollectionDataAfter, DbTransaction transaction = null)
      {
         var returnValue = new List<object>();
         for (var initializer = EntityInitializer; initializer != null; initializer = initializer.BaseInitializer)
            foreach (var relationship in initializer.RelationshipResolvers)
            {
               var relObjType = relationship.ForeignInitializer.Type;
               var foreignDBSet = DBContext.GetDBSetInternal(relObjType, relationship.ForeignInitializer);
               if (foreignDBSet != null)
               {
                  // Only collection properties are supported for junction tables. A null
                  // collection is an error rather than an empty set.
                  if (relationship.RelData.HasJunctionTable)
                  {
                     if (!relationship.InputData.IsCollection)
                        throw new NotImplementedException();
                     var relObj = (IEnumerable) relationship.GetRelationshipValue(item);
                     if (relObj == null)
                     {
                        var message =
                           "All collections should be initialized to an object and not left null. Please initialize ";
                        message += typeof(TEntity).Name + "." + relationship.InputData.RelationshipName;
                        throw new Exception(message);
                     }

                     // HasFlag with the combined value is true only when both Create and Update
                     // are set. Each sub-item is saved through its own runtime type's set, and the
                     // ID returned by the action is written back onto it.
                     if (!foreignDBSet.EntityInitializer.TableInitAttribute.ReadDataOnly)
                        foreach (IEntityModel subitem in relObj)
                           if (relationship.InputData.ForeignAttribute.Actions.HasFlag(
                                 ForeignAttribute.RelationalAction.Create |
                                 ForeignAttribute.RelationalAction.Update))
                           {
                              foreignDBSet = DBContext.GetDBSetInternal(subitem.GetType(),
                                 relationship.ForeignInitializer);
                              var returnId = action(subitem, foreignDBSet, transaction);
                              subitem.ID = returnId;
                           }

                     linkCollectionDataAfter.Add(relationship);
                  }
                  else if (relationship.RelData.HasForeignColumnsInHostTable)
                  {
                     if (relationship.RelData.ForeignInitializer.IsCompositeKey)
                        throw new NotImplementedException();
                     var column = relationship.RelData.RelationshipColumns.First();
                     var ent = (IEntityModel) relationship.GetRelationshipValue(item);
                     if (!foreignDBSet.EntityInitializer.TableInitAttribute.ReadDataOnly &&
                         !(CrudHelper.IsLookupValue(foreignDBSet.EntityInitializer.Type) && ent.ID >= 0))
                        if (relationship.InputData.ForeignAttribute.Actions.HasFlag(ForeignAttribute.RelationalAction
                               .Create |
                               ForeignAttribute.RelationalAction.Update))
                        {
                           int returnId;
                           // An entity that is an IDatabaseEntity saves itself, and its resulting
                           // ID is used. Other entities go through the supplied action.
                           if (ent is IDatabaseEntity)
                           {
                              ((IDatabaseEntity) ent).Save(transaction);
                              returnId = ent.ID;
                           }
                           else
                           {
                              returnId = action(ent, foreignDBSet, transaction);
                           }

                           ent.ID = returnId;
                        }

                     returnValue.Add("@" + column.Name);
                     returnValue.Add(ent.ID);
                  }
               }
               else if (relationship.RelData.HasForeignColumnsInHostTable)
               {
                  if (relationship.RelData.ForeignInitializer.IsCompositeKey)
                     throw new NotImplementedException();
                  var column = relationship.RelData.RelationshipColumns.First();
                  var ent = (IEntityModel) relationship.GetRelationshipValue(item);
                  if (ent.ID >= 0)
                  {
                     returnValue.Add("@" + column.Name);
                     returnValue.Add(ent.ID);
                  }
               }
            }

         return returnValue;
      }

      /// <summary>
      /// Used as the action for related entities. An entity with a negative ID is treated as new,
      /// and the ID returned by Create becomes its ID. Otherwise the row is updated and the entity
      /// keeps its ID.
      /// </summary>
      private int CreateOrUpdate(IEntityModel iem, IDBSetInternal dbSet, DbTransaction transaction = null)
      {
         if (iem is IDatabaseEntity)
         {
            ((IDatabaseEntity) iem).Save(transaction);
            return iem.ID;
         }

         if (iem.ID < 0)
            return dbSet.Create(transaction, iem);
         dbSet.Update(transaction, iem);
         return iem.ID;
      }

      /// <summary>
      /// Looks from the most derived initializer up to its bases and stops at the first one that
      /// maps the property. When enforceColumnPresence is true, a missing mapping throws; otherwise
      /// the method returns null.
      /// </summary>
      private ColumnAttribute FindColumnAttributeForPropertyInfo(PropertyInfo pi, bool enforceColumnPresence = true)
      {
         ColumnAttribute columnAttribute = null;
         for (var initializer = EntityInitializer; initializer != null; initializer = initializer.BaseInitializer)
            if (initializer.ColumnAttributes.TryGetValue(pi, out columnAttribute))
               break;
         if (columnAttribute == null && enforceColumnPresence)
            throw new DALInitializationException(
               "Could not locate column attribute for " + pi.Name + " on " + typeof(TEntity).Name +
               " or one of it's base types", typeof(TEntity));
         return columnAttribute;
      }

      private void ResolveDefinedJunctionTables(TEntity entity, DbTransaction transaction = null)
      {
         ResolveDefinedJunctionTables(entity, EntityInitializer, transaction);
      }

      /// <summary>
      /// For each junction table defined on the initializer, finds the property marked with
      /// JunctionTableAttribute and the many-to-many initializer for its element type. It builds a
      /// set bound to this context and saves each element. An ID of exactly -1 means create; any
      /// other ID means update.
      /// </summary>
      private void ResolveDefinedJunctionTables(TEntity entity, IEntityDBInitializer initializer,
         DbTransaction transaction = null)
      {
         foreach (var jta in initializer.DefinedJunctionTables)
         {
            var pi = initializer.Type.GetRuntimeProperties().FirstOrDefault(rp =>
                  rp.GetCustomAttribute<JunctionTableAttribute>() != null);
            Type jtaType = null;
            jtaType = RelationshipResolver.GetForeignType(initializer.Type, pi);
            var propInitializer =
               initializer.ManyToManyPropertyInitializers.First(init => init.Type == jtaType);
            var propDBSet = EntityDBInitializer.CreateDBSet(ConnectionProvider, _LanguageProvider, propInitializer);
            propDBSet.DBContext = DBContext;
            var propEnumerable = (IEnumerable) pi.GetValue(entity);
            foreach (IEntityModel item in propEnumerable)
               if (item.ID == -1)
                  ((IDBSetInternal) propDBSet).Create(transaction, item);
               else
                  ((IDBSetInternal) propDBSet).Update(transaction, item);
         }
      }

      /// <summary>
      /// The order of steps matters. Related entities must exist before the host update so that
      /// their IDs are in parms. Junction rows are written after the host row is updated.
      /// </summary>
      public virtual void Update(TEntity item, DbTransaction transaction = null)
      {
         var linkCollectionDataAfter = new List<IRelationshipResolver>();
         var parms = ApplyActionToForeignRelationshipEntities(item, CreateOrUpdate, linkCollectionDataAfter,
            transaction);

         var updParms = CrudHelper.ToParams(EntityInitializer, item, false);
         parms.AddRange(updParms);

         var sql = _Queries.Update;
         // Each matching customization receives the current SQL and the parameter list and returns
         // the SQL for the next one, so they apply in sequence.
         foreach (var fn in from cm in _CrudBuilders
            where cm.Op == CrudOp.Update && cm.Term == QueryTerm.Segment
            select cm.UpdateCustomization)
            sql = fn(sql, parms);

         if (transaction != null)
            DAL.Inline.ExecuteNonQuery(transaction, sql, parms.ToArray());
         else
            DAL.Inline.ExecuteNonQuery(ConnectionProvider, sql, parms.ToArray());

         // Custom data is saved under the host's ID only when at least one custom field is
         // present.
         if (CustomFields.HasCustomFields)
         {
            var item_ins = (IInstanceDataEntity) item;
            if (CustomFields.Count > 0)
            {
               item_ins.CustomData.ID = item.ID;
               CustomFields.CustomFieldsDBSet.Update(item_ins.CustomData, transaction);
            }
         }

         foreach (var junction in linkCollectionDataAfter)
            if (junction.RelData.JunctionTable.IsDefaultJunctionTable)
               AddRelationshipsEntriesToJunctionTable(item, junction, transaction);
         ResolveDefinedJunctionTables(item, transaction);
      }

      /// <summary>
      /// Sets one column to the value the property holds on this entity, for every row whose ID is
      /// in selectedIDs.
      /// </summary>
      public void UpdateBatch(TEntity entity, PropertyDefinitionWrapper prop, IEnumerable<int> selectedIDs)
      {
         var currentValue = prop.GetValue(entity);
         IEnumerable<object> updateParams;
         string property;
         TableAttribute table;
         ColumnAttribute column = null;
         // A custom property writes to the custom-fields table, and its value is converted to the
         // form stored in the database.
         if (prop.IsCustom)
         {
            updateParams = new List<object>
            {
               "@" + prop.CustomColumn.Name,
               prop.CustomColumn.CustomType.ImitationTypeToDBColumnValue(prop.GetValue(entity))
            };
            table = CustomFields.CustomFieldsDBSet.EntityInitializer.Table;
            property = prop.CustomColumn.Name;
            column = prop.CustomColumn.Attribute;
         }
         else
         {
            // A LookupValue property is stored as a foreign-key column. The column comes from the
            // relationship that hosts the property, and the stored value is the lookup's ID.
            if (typeof(LookupValue).GetTypeInfo().IsAssignableFrom(prop.PropertyInfo.PropertyType.GetTypeInfo()))
            {
               foreach (var junction in EntityInitializer.RelationshipResolvers)
               {
                  if (junction.RelData.HasForeignColumnsInHostTable &&
                      ((RelationshipInputData) junction.InputData).IsPropertyHost(prop))
                     column = junction.RelData.RelationshipColumns.First();
                  if (column != null)
                     break;
               }

               if (column == null)
                  throw new InvalidConstraintException("Column must be found.");
            }
            else
            {
               // Plain properties are looked up only in this type's own initializer, not in its
               // base initializers.
               EntityInitializer.ColumnAttributes.TryGetValue(prop.PropertyInfo, out column);
            }
            if (typeof(LookupValue).GetTypeInfo().IsAssignableFrom(prop.PropertyInfo.PropertyType.GetTypeInfo()))
               updateParams = new List<object>
                  {"@" + column.Name, ((LookupValue) prop.PropertyInfo.GetValue(entity)).ID};
            else
               updateParams = CrudHelper.ToParam(prop.PropertyInfo, column, entity);
            table = EntityInitializer.Table;
            property = column.Name;
         }

         var enableDrop = "";

         // The first transaction makes sure the dbo.IDList table type exists and drops any
         // leftover copy of the procedure, so that the CREATE in the second transaction does not
         // clash with it.
         enableDrop = @"
         IF EXISTS (SELECT * FROM sys.objects WHERE object_id=OBJECT_ID(N'dbo.EntityMirrorBatchUpdate') AND TYPE IN(N'P', N'PC') )
                     BEGIN
                        DROP PROCEDURE [dbo].[EntityMirrorBatchUpdate];
                     END" + Environment.NewLine;
         var enableType =
            @"IF TYPE_ID(N'dbo.IDList') IS NULL
                           BEGIN
                              CREATE TYPE dbo.IDList AS TABLE(ID INT);
                           END" + Environment.NewLine;

         var paramDef = $"{updateParams.First()} {column.Type}";
         paramDef = _LanguageProvider.CreateParameterDefinition(column);
         // The placeholders take the parameter definition, the schema and table name, the column,
         // and the parameter name. The procedure updates only the rows that join to @ids. For
         // example, IDs {3, 7} update just rows 3 and 7.
         var enable = "CREATE PROCEDURE [dbo].[EntityMirrorBatchUpdate]\r\n" +
                      @"                        @ids dbo.IDList READONLY,
                        {0}
                     AS
                     BEGIN
                        UPDATE [{1}].[{2}] SET [{3}]={4} 
                              FROM [{5}].[{6}]
                              INNER JOIN @ids idList ON idList.ID=[{7}].[{8}].ID;
                     END";
         enable = string.Format(enable, paramDef, table.Schema, table.Name, property, updateParams.First(), table.Schema,
            table.Name, table.Schema, table.Name);

         var disable = "DROP PROCEDURE [dbo].[EntityMirrorBatchUpdate];";

         // Each selected ID becomes a row in a one-column table. This table is passed as the
         // structured @ids parameter, which matches the dbo.IDList type.
         var idTable = new DataTable();
         idTable.Columns.Add("ID", typeof(int));
         foreach (var id in selectedIDs)
         {
            var row = idTable.NewRow();
            row["ID"] = id;
            idTable.Rows.Add(row);
         }

         using (var conn = ConnectionProvider.CreateConnection())
         {
            conn.Open();
            using (var trans = conn.BeginTransaction())
            {
               try
               {
                  DAL.Inline.ExecuteNonQuery(trans, enableType);
                  DAL.Inline.ExecuteNonQuery(trans, enableDrop);
                  trans.Commit();
               }
               catch (Exception e)
               {
                  trans.Rollback();
                  throw e;
               }
            }
         }

         // Creating, running and dropping the procedure share one transaction. On failure the
         // rollback undoes all three, and the error is rethrown with the original as its inner
         // exception.
         using (var conn = ConnectionProvider.CreateConnection())
         {
            conn.Open();
            using (var trans = conn.BeginTransaction())
            {
               try
               {
                  DAL.Inline.ExecuteNonQuery(trans, enable);

                  using (var command = (SqlCommand) trans.CreateCommand())
                  {
                     command.CommandType = CommandType.StoredProcedure;
                     var parameter = command.CreateParameter();
                     parameter.ParameterName = "@ids";
                     parameter.Value = idTable;
                     parameter.SqlDbType = SqlDbType.Structured;
                     command.Parameters.Add(parameter);
                     DAL.Procs.ExecuteNonQuery(command, "dbo.EntityMirrorBatchUpdate", updateParams.ToArray());
                  }
                  DAL.Inline.ExecuteNonQuery(trans, disable);

                  trans.Commit();
               }
               catch (Exception e)
               {
                  trans.Rollback();
                  throw new Exception("Rolled back transaction.", e);
               }
            }
         }
      }

      /// <summary>
      /// Multiplies the column on every row of the table, because the SQL has no WHERE clause. For
      /// example, a factor of 1.1 turns 100 into 110. The property's column is found through the
      /// base initializers too, and a missing column throws.
      /// </summary>
      public void UpdateFieldByScalingFactor(PropertyInfo scalePropertyInfo, decimal scalingFactor)
      {
         var column = FindColumnAttributeForPropertyInfo(scalePropertyInfo);
         var table = EntityInitializer.Table;
         var sql = $"UPDATE {table.Schema}.{table.Name}" +
                   $" SET {column.Name}={column.Name}*@Scale";
         DAL.Inline.ExecuteNonQuery(ConnectionProvider, sql, new object[] {"@Scale", scalingFactor});
      }
   }
}
