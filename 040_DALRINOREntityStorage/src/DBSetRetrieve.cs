/*
 * Loads TEntity instances from database rows and attaches their related objects. Each Retrieve
 * overload builds SQL from the QueryBag, optionally reshaped by the primary retrieve
 * CrudMechanics, and runs it through DAL.Inline, either on the given transaction or, without one,
 * on a new connection. Rows are mapped to properties through the initializer and its base
 * initializers. Junction-table collections, single foreign references, defined junction tables and
 * custom-field records are then filled in, usually through other dbsets obtained from DBContext.
 * InstantiateForeignCollectionEntities is the reverse entry point: it returns this type's entities
 * grouped by the ID of the entity that owns them.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using DALRINOR.Common.DB.PCL;
using DALRINOR.Common.DB.PCL.CustomFields;
using DALRINOR.Common.DB.PCL.DAL;
using DALRINOR.Common.DB.PCL.DALUtils;
using DALRINOR.Entity.View.Core;

namespace DALRINOR.Entity.Storage {
   /// <summary>
   /// Turns rows of TEntity's table into entities. The new() constraint lets ToEntity create an
   /// instance when the caller does not supply one.
   /// </summary>
   public class DBSetRetrieve<TEntity> where TEntity: IEntityModel, new() {
      /// <summary>
      /// Only entries with Op Retrieve and Term Primary are used here. They are applied in sequence
      /// order, each receiving the SQL produced by the previous one.
      /// </summary>
      private readonly IEnumerable<CrudMechanic>    _CrudBuilders;
      private readonly ISQLLanguageService          _LanguageService;
      private readonly QueryBag                     _Queries;
      /// <summary>
      /// Passed to every entity built by ToEntity as its storage context. Its CustomFieldHelper
      /// decides whether the QueryBuilder path adds the custom-fields join.
      /// </summary>
      private readonly IDBSet                       _DBSet;

      /// <exception cref="DALInitializationException"></exception>
      public DBSetRetrieve(QueryBag               queries,
                           IDBSet                 dbSet,
                           IDBConnectionProvider  connectionProvider,
                           ISQLLanguageService    languageProvider,
                           IEnumerable<CrudMechanic> crudBuilders,
                           IEntityDBInitializer entityInitializer,
                           CustomFieldHelper<TEntity> customFields,
                           IStorageContext        dbContext) {
         // Only stores the dependencies; nothing is validated or queried until a retrieve method
         // runs.
         EntityInitializer = entityInitializer;
         CustomFields       = customFields;
         _Queries           = queries;
         _DBSet             = dbSet;
         _LanguageService   = languageProvider;
         _CrudBuilders      = crudBuilders;
         DBContext          = dbContext;
         ConnectionProvider = connectionProvider;
      }

      protected IDBConnectionProvider ConnectionProvider { get; }

      protected IEntityDBInitializer EntityInitializer  { get; }

      private CustomFieldHelper<TEntity> CustomFields   { get; }

      private IStorageContext DBContext { get; }

      /// <summary>
      /// For each defined junction table, loads the junction entities whose primary column equals
      /// foundItem.ID and adds them to the collection property marked with JunctionTableAttribute.
      /// A new internal dbset is created on each pass and shares this DBContext.
      /// </summary>
      private void AddDefinedJunctionTables(TEntity foundItem, DbTransaction transaction = null) {
         foreach ( JunctionTableDefinition juncTable in EntityInitializer.DefinedJunctionTables ) {
            // Searches for the first property carrying JunctionTableAttribute, and the same
            // property is chosen for every junction definition. If none exists, jtp is null and
            // the reflection calls below fail.
            PropertyInfo jtp = EntityInitializer.Type.GetRuntimeProperties().FirstOrDefault(rp => rp.GetCustomAttribute<JunctionTableAttribute>() != null);
            Type         jtaType      = null;
            IEntityDBInitializer jtaInit = null;

            jtaType = RelationshipResolver.GetForeignType(EntityInitializer.Type, jtp);
            jtaInit = EntityInitializer.ManyToManyPropertyInitializers.First(init => init.Type == jtaType);

            IDBSetInternal dbSet2 = EntityDBInitializer.CreateInternalDBSet(ConnectionProvider, _LanguageService, jtaInit);
            dbSet2.DBContext = DBContext;
            IEnumerable<PropertyInfo> jtaProps = jtaType.GetRuntimeProperties();
            // First throws InvalidOperationException when no property's ColumnAttribute equals the
            // junction's primary column, so every junction definition needs a mapped property on
            // both sides.
            PropertyInfo              pProp    = jtaProps.First(pi => {
               ColumnAttribute col = pi.GetCustomAttribute<ColumnAttribute>();

               return col != null && col.Equals(juncTable.PrimaryColumn);
            });
            PropertyInfo foreignProp = jtaProps.First(pi => {
               ColumnAttribute col = pi.GetCustomAttribute<ColumnAttribute>();

               return col != null && col.Equals(juncTable.ForeignColumn);
            });

            // The filter reads the junction entity's primary column as an int. A null or non-int
            // value there throws an InvalidCastException.
            IEnumerable junctionEntities = dbSet2.Where(ob => ((IEntityModel)foundItem).ID == (int)pProp.GetValue(ob), transaction);
            object      collection       = jtp.GetValue(foundItem);

            foreach ( object junctionEntity in junctionEntities ) {
               // The collection's Add method is found by name through reflection, so any
               // collection type with an Add method works. The property must already hold an
               // instance, because a null collection fails at GetType.
               collection.GetType().GetRuntimeMethods().First(m => m.Name == "Add").Invoke(collection, new object[] {junctionEntity});
            }
         }
      }

      /// <summary>
      /// foreignData maps each resolver to a lookup from owner ID to foreign objects, for example
      /// {resolver: {5: [a, b]}}. For an item with ID 5, a collection property receives a and b. A
      /// single-valued property is set only when exactly one object is found, and more than one
      /// object throws. An ID with no entry leaves the property untouched.
      /// </summary>
      private void AddForeignCollectionItems(TEntity foundItem, Dictionary<IRelationshipResolver, Dictionary<int, List<object>>> foreignData) {
         foreach ( KeyValuePair<IRelationshipResolver, Dictionary<int, List<object>>> keyPair in foreignData ) {
            try {
               IRelationshipResolver              input        = keyPair.Key;
               Dictionary<int, List<object>> foreignInstances = keyPair.Value;

               if ( foreignInstances.TryGetValue(foundItem.ID, out List<object> foreignObjs) ) {
                  if ( input.InputData.IsCollection ) {
                     // The collection comes from the entity's property and must already exist.
                     // Objects are appended, so anything already in it stays.
                     object collectionInstance = input.GetRelationshipValue(foundItem);
                     foreach ( object foreignObj in foreignObjs ) {
                        collectionInstance.GetType().GetRuntimeMethods().First(m => m.Name == "Add").Invoke(collectionInstance, new[] {foreignObj});
                     }
                  } else {
                     if ( foreignObjs.Count == 1 ) {
                        input.SetRelationshipValue(foundItem, foreignObjs.First());
                     } else if ( foreignObjs.Count >= 0 ) {
                        throw new NotImplementedException("Found non enumerable on property with more than one object instance to set.");
                     }
                  }
               }
            }
            catch ( Exception ex ) {
               throw ex;
            }
         }
      }

      /// <summary>
      /// Fills single foreign references whose key column lives in this row and whose
      /// ForeignAttribute includes Instantiate. Each reference is loaded by key through the foreign
      /// type's dbset, with collections off.
      /// </summary>
      internal void AddForeignItems(TEntity item, DataRow dr, DbTransaction transaction = null) {
         foreach ( IRelationshipResolver foreignOp in EntityInitializer.RelationshipResolvers ) {
            if ( foreignOp.RelData.HasForeignColumnsInHostTable
               && foreignOp.InputData.ForeignAttribute.Actions.HasFlag(ForeignAttribute.RelationalAction.Instantiate) ) {
               IDBSetInternal dbSet = DBContext.GetDBSetInternal(foreignOp.InputData.ForeignRelationshipPropertyType, foreignOp.ForeignInitializer);

               if ( dbSet == null ) {
                  String msg = String.Format("Failed to locate dbset for table {0} on type {1}.",
                     foreignOp.ForeignInitializer.TableKey,
                     foreignOp.ForeignInitializer.Type);

                  throw new Exception(msg);
               }

               // Only single-column keys are supported. The foreign key is read from the first
               // relationship column of the row.
               if ( foreignOp.RelData.ForeignInitializer.IsCompositeKey )
                  throw new NotImplementedException();
               // Convert.ToInt32 throws on a DBNull key, so a nullable foreign key column with a
               // null value fails here.
               int fk = Convert.ToInt32(dr[foreignOp.RelData.RelationshipColumns.First().Name]);

               // The false flag skips collection population on the referenced object, which keeps
               // each foreign lookup to one row.
               object foreignObj = dbSet.Retrieve(fk, false, transaction);
               foreignOp.SetRelationshipValue(item, foreignObj);
            }
         }
      }

      /// <summary>
      /// Junction collections are fetched once for the whole result set, before any row is
      /// converted. Each row then only looks up its own ID in foreignData instead of issuing its
      /// own query. This prefetch runs even when dt has no rows.
      /// </summary>
      private List<TEntity> ConvertRetreivedDataRowsToObjects(DataTable dt, DbTransaction transaction = null) {
         List<TEntity> list = new List<TEntity>();
         Dictionary<IRelationshipResolver, Dictionary<int, List<object>>> foreignData = new Dictionary<IRelationshipResolver, Dictionary<int, List<object>>>();

         foreach ( IRelationshipResolver foreignOp in EntityInitializer.RelationshipResolvers) {
            if ( foreignOp.RelData.HasJunctionTable ) {
               // Get foreign dbset
               IDBSetInternal foreignDBSet = DBContext.GetDBSetInternal(foreignOp.InputData.ForeignRelationshipPropertyType,
                  foreignOp.ForeignInitializer);

               Dictionary<int, List<object>> foreignObjs =
                  foreignDBSet.InstantiateForeignCollectionEntities(foreignOp.RelData.JunctionTable,
                     true,
                     transaction);

               foreignData.Add(foreignOp, foreignObjs);
            }
         }

         foreach (DataRow dr in dt.Rows) {
            // Column enforcement is off, so result columns without a mapped property, such as
            // joined columns, are skipped. Collections are always populated on this path.
            TEntity item = InitializeEntityFromRow(dr, false, foreignData, true, transaction);
            list.Add(item);
         }

         return list;
      }

      /// <summary>
      /// Walks from this initializer through its BaseInitializer chain and stops at the first
      /// match, so a mapping on a derived type wins over one on a base type. A miss returns null
      /// when enforcement is off, and throws otherwise.
      /// </summary>
      private ColumnAttribute FindColumnAttributeForPropertyInfo(PropertyInfo pi, Boolean enforceColumnPresence = true) {
         ColumnAttribute col = null;

         for ( IEntityDBInitializer theInitializer = EntityInitializer; 
               theInitializer != null; 
               theInitializer = theInitializer.BaseInitializer ) {

            if ( theInitializer.ColumnAttributes.TryGetValue(pi, out col) ) {
               break;
            }
         }

         if (col == null && enforceColumnPresence) {
            throw new DALInitializationException("Could not locate column attribute for " + pi.Name + " on " + typeof(TEntity).Name + " or one of it's base types", typeof(TEntity));
         }

         return col;
      }

      /// <summary>
      /// Resolves a result column name to a property using the same derived-to-base walk as
      /// FindColumnAttributeForPropertyInfo.
      /// </summary>
      private PropertyInfo FindPropertyInfoForColumnName(String columnName, Boolean enforcePropertyInfoPresence = true) {
         PropertyInfo pi = null;

         for ( IEntityDBInitializer theInitializer = EntityInitializer; 
               theInitializer != null; 
               theInitializer = theInitializer.BaseInitializer ) {

            if ( theInitializer.ColNamePropInfo.TryGetValue(columnName, out pi) ) {
               break;
            }
         }

         if ( pi == null && enforcePropertyInfoPresence ) {
            throw new DALInitializationException("Could not locate property info for " + columnName + " on " + typeof(TEntity).Name + " or one of it's base types", typeof(TEntity));
         }

         return pi;
      }

      /// <summary>
      /// Fixed order: scalar columns first, then collections if requested, then single foreign
      /// references, then custom fields. DatabaseStateInitialized is called only after everything
      /// else has been set.
      /// </summary>
      private TEntity InitializeEntityFromRow(DataRow dr, Boolean enforeceColumnPropertyPresence, Dictionary<IRelationshipResolver, Dictionary<int, List<object>>> foreignData, bool populateCollections, DbTransaction transaction = null) {
         TEntity item = ToEntity(dr, enforeceColumnPropertyPresence);

         if ( populateCollections ) {
            AddForeignCollectionItems(item, foreignData);
            AddDefinedJunctionTables(item, transaction);
         }

         AddForeignItems(item, dr, transaction);

         // Custom data is fetched by item ID only when ToEntity did not already attach a record,
         // meaning it is null or still has ID -1. A null result leaves the property as it was.
         if ( CustomFields.HasCustomFields ) {
            IInstanceDataEntity customDataEntity = (IInstanceDataEntity)item;
            if ( customDataEntity.CustomData == null || customDataEntity.CustomData.ID == -1 ) {
               ICustomFieldTableInstance customFieldsInstance = CustomFields.CustomFieldsDBSet.Retrieve(item.ID, true, transaction);
               if ( customFieldsInstance != null ) {
                  customDataEntity.CustomData = customFieldsInstance;
               }
            }
         }

         item.DatabaseStateInitialized();
         return item;
      }

      /// <exception cref="DALInitializationException">When the foreign relationship initialization fails.</exception>
      protected internal virtual Dictionary<int, List<object>> InstantiateForeignCollectionEntities(JunctionTableDefinition junction, IRelationshipRecursionShield recursionShield, bool digDeeper, DbTransaction transaction = null, int id = -1) {
         // The result groups entities by the junction's primary column value. For example, rows
         // with primary values 7, 7 and 9 give {7: [e1, e2], 9: [e3]}.
         Dictionary<int, List<object>> results  = new Dictionary<int, List<object>>();
         DataTable                     juncData = RetrieveForeignJunctionDataTable(junction, transaction, id);

         Dictionary<IRelationshipResolver, Dictionary<int, List<object>>> foreignData = new Dictionary<IRelationshipResolver, Dictionary<int, List<object>>>();

         #region <| Cache Foreign Collection Data |>

         // Prefetches this type's own junction collections so that the entities built below can be
         // populated without a query per row.
         foreach ( IRelationshipResolver foreignOp in EntityInitializer.RelationshipResolvers) {
            if ( foreignOp.RelData.HasJunctionTable ) {
               Type           foreignType = foreignOp.InputData.ForeignRelationshipPropertyType;
               IDBSetInternal dbSet       = DBContext.GetDBSetInternal(foreignType, foreignOp.ForeignInitializer);

               if ( digDeeper ) {
                  // Once the resolved dbset is this same object, digDeeper becomes false. Because
                  // the flag is overwritten, all later resolvers in this loop are skipped too, and
                  // the nested call is told not to go further.
                  digDeeper = dbSet != this;
                  Dictionary<int, List<object>> foreignItems = dbSet.InstantiateForeignCollectionEntities(foreignOp.RelData.JunctionTable, recursionShield, digDeeper, transaction);
                  foreignData.Add(foreignOp, foreignItems);
               }
            }
         }

         #endregion

         foreach ( DataRow dr in juncData.Rows ) {
            // Get Entity Item ID
            int     eItemID = int.Parse(dr[junction.PrimaryColumn.Name].ToString());
            // Enforcement is off because the joined row also carries junction columns that have no
            // property on TEntity.
            TEntity item    = ToEntity(dr, false);
            AddForeignCollectionItems(item, foreignData);
            AddForeignItems(item, dr, transaction);
            AddDefinedJunctionTables(item, transaction);

            if ( !results.TryGetValue(eItemID, out List<object> objs) ) {
               objs = new();
               results.Add(eItemID, objs);
            }
            objs.Add(item);
            item.DatabaseStateInitialized();
         }

         // The table is disposed explicitly here, since the entities have already copied every
         // value they need from it.
         juncData.Dispose();

         return results;
      }

      /// <exception cref="DALInitializationException"></exception>
      private DataTable RetrieveForeignJunctionDataTable(JunctionTableDefinition junction, DbTransaction transaction = null, int id = -1) {
         string SQLStr = "";

         SQLStr = _LanguageService.RetrieveForeignJunction(EntityInitializer, junction);
         // Parameters are passed as a flat array of alternating names and values. An empty array
         // means the query takes no parameters.
         Object[] values = new Object[0];
         
         if ( id != -1 ) {
            SQLStr += Environment.NewLine 
                    + "WHERE " 
                    + _LanguageService.TableKey(junction.Table) 
                    + "." + junction.PrimaryColumn.Name + "=@ID";
            values = new object[] {
               "@ID", id
            };
         }

         DataTable dt;

         // If there is no transaction create the datatable using a new connection
         if ( transaction == null ) {
            dt = DAL.Inline.GetDataTable(ConnectionProvider, true, SQLStr, values);
         } else {
            dt = DAL.Inline.GetDataTable(transaction, SQLStr, values);
         }

         return dt;
      }

      /// <exception cref="DALInitializationException"></exception>
      public virtual List<TEntity> Retrieve() {
         DataTable dt;

         try {
            dt = DAL.Inline.GetDataTable(ConnectionProvider, true, _Queries.Retrieve);
         }
         catch ( Exception ex ) {
            String par  = "";
            // The parameter section stays empty because the full-table query has no parameters.
            String qStr = "Query: " + _Queries.Retrieve + Environment.NewLine + " Params: " + par;
            throw new DALInitializationException(qStr, typeof(TEntity), ex);
         }

         // The table is disposed only after ConvertRetreivedDataRowsToObjects has returned, so
         // every entity is fully built from it before disposal.
         using ( dt ) {
            return ConvertRetreivedDataRowsToObjects(dt);
         }
      }

      /// <exception cref="DALInitializationException"></exception>
      public virtual List<TEntity> Retrieve(DbTransaction transaction) {
         DataTable dt;

         try {
            if ( transaction == null ) {
               dt = DAL.Inline.GetDataTable(ConnectionProvider, true, _Queries.Retrieve);
            } else {
               dt = DAL.Inline.GetDataTable(transaction, _Queries.Retrieve);
            }
         }
         catch ( Exception ex ) {
            String par  = "";
            String qStr = "Query: " + _Queries.Retrieve + Environment.NewLine + " Params: " + par;
            throw new DALInitializationException(qStr, typeof(TEntity), ex);
         }

         using ( dt ) {
            return ConvertRetreivedDataRowsToObjects(dt, transaction);
         }
      }

      /// <exception cref="DALInitializationException"></exception>
      private DataTable RetrieveDataTable(Int32 id, DbTransaction transaction = null) {
         string sqlStr = _Queries.RetrieveByID;

         // Retrieve over-ride query
         IEnumerable<CrudMechanic> retrieveEnumerable = _CrudBuilders.Where(cm => cm.Op == CrudOp.Retrieve && cm.Term == QueryTerm.Primary);

         foreach ( CrudMechanic cb in retrieveEnumerable ) {
            sqlStr = cb.QueryCustomization(EntityInitializer, _LanguageService, sqlStr, "");
         }

         DataTable dt;
         try {
            if ( transaction != null ) {
               dt = DAL.Inline.GetDataTable(transaction, sqlStr, new object[] {"@" + EntityInitializer.KeyPair.Value.Name, id});
            } else {
               dt = DAL.Inline.GetDataTable(this.ConnectionProvider, true, sqlStr, new object[] {"@" + EntityInitializer.KeyPair.Value.Name, id});
            }
         }
         catch ( Exception ex ) {
            String par  = string.Format("@{0}, {1}", EntityInitializer.KeyPair.Value.Name, id);
            String qStr = "Query: " + sqlStr + Environment.NewLine + " Params: " + par;
            throw new DALInitializationException(qStr, typeof(TEntity), ex);
         }

         return dt;
      }

      /// <exception cref="DALInitializationException"></exception>
      public virtual TEntity Retrieve(Int32 id, IRelationshipRecursionShield recursionShield, bool populateCollections = true, DbTransaction transaction = null) {
         DataTable        dt   = RetrieveDataTable(id, transaction);
         List<TEntity>    list = new List<TEntity>();

         Dictionary<IRelationshipResolver, Dictionary<int, List<object>>> foreignData = new Dictionary<IRelationshipResolver, Dictionary<int, List<object>>>();

         if ( populateCollections ) {
            this.EntityInitializer.ForInheritanceChain(ei => {
               foreach ( IRelationshipResolver foreignOp in ei.RelationshipResolvers ) {
                  bool deeper = !recursionShield.WillCauseRecursiveAction(foreignOp);
                  recursionShield.AddRelationship(foreignOp);

                  Dictionary<int, List<object>> foreignObjs = foreignOp.InstanceForeignRelationships(this.DBContext, deeper, recursionShield, transaction, id);
                  // Dictionary.Add throws if the same resolver instance is met twice across the
                  // inheritance chain.
                  foreignData.Add(foreignOp, foreignObjs);
               }
            });
         }

         using ( dt ) {
            // The first row is the only one used. An id with no row makes Rows[0] throw
            // IndexOutOfRangeException.
            DataRow  dr   = dt.Rows[0];
            // The transaction is passed on here, so nested lookups in InitializeEntityFromRow
            // run within it.
            TEntity entity = InitializeEntityFromRow(dr, false, foreignData, populateCollections, transaction);

            return entity;
         }
      }

      /// <exception cref="DALInitializationException"></exception>
      internal virtual List<TEntity> Retrieve(String whereExpression, List<Object> whereArgs, DbTransaction transaction = null) {
         DataTable dt;

         if ( transaction == null ) {
            dt = DAL.Inline.GetDataTable(ConnectionProvider, true, _Queries.Retrieve + " WHERE " + whereExpression, whereArgs.ToArray());
         } else {
            dt = DAL.Inline.GetDataTable(transaction, _Queries.Retrieve + " WHERE " + whereExpression, whereArgs.ToArray());
         }

         using ( dt ) {
            return ConvertRetreivedDataRowsToObjects(dt, transaction);
         }
      }

      /// <exception cref="DALInitializationException"></exception>
      internal virtual DataTable RetrieveDataTable(QueryBuilder queryBuilder, DbTransaction transaction = null) {
         DataTable dt;
         string    sqlStr = _Queries.Retrieve;
      
         if ( queryBuilder.Joins.Any() ) {
            string joinStr = string.Join(Environment.NewLine,
               queryBuilder.Joins.Select(fo => fo.BuildInnerJoin("", "", false, false)));

            sqlStr = sqlStr + joinStr + Environment.NewLine;
         }

         // The custom-fields join is added only if the custom table key does not already appear
         // anywhere in the SQL text. This is a substring test, so any occurrence, such as one from
         // a QueryBuilder join, suppresses it. For table keys T and CF, both keyed on ID, the
         // added text is "INNER JOIN CF ON CF.ID=T.ID".
         if ( _DBSet.CustomFieldHelper.HasCustomFields && !sqlStr.Contains(EntityInitializer.CustomFieldsInitializer.TableKey)) {
            string customFieldsInnerJoin = "INNER JOIN " + this.EntityInitializer.CustomFieldsInitializer.TableKey
                                           + " ON " + this.EntityInitializer.CustomFieldsInitializer.TableKey + "." + this.EntityInitializer.CustomFieldsInitializer.KeyPair.Value.Name
                                           + "=" + this.EntityInitializer.TableKey + "." + this.EntityInitializer.KeyPair.Value.Name;

            sqlStr = sqlStr + customFieldsInnerJoin + Environment.NewLine;
         }

         sqlStr = sqlStr + " WHERE " + queryBuilder.Where.WhereString;
         // Retrieve over-ride query
         IEnumerable<CrudMechanic> retrieveEnumerable = _CrudBuilders.Where(cm => cm.Op == CrudOp.Retrieve && cm.Term == QueryTerm.Primary);

         foreach ( CrudMechanic cb in retrieveEnumerable ) {
            sqlStr = cb.QueryCustomization(EntityInitializer, _LanguageService, sqlStr, "");
         }

         // Without a transaction this runs on a new connection.
         if ( transaction == null ) {
            dt = DAL.Inline.GetDataTable(ConnectionProvider, true, sqlStr, queryBuilder.Where.Arguments);
         } else {
            dt = DAL.Inline.GetDataTable(transaction, sqlStr, queryBuilder.Where.Arguments);
         }

         return dt;
      }

      /// <exception cref="DALInitializationException"></exception>
      internal virtual List<TEntity> Retrieve(QueryBuilder queryBuilder, DbTransaction transaction = null) {
         // Unlike RetrieveIfExists, this path converts an empty result too, which still runs the
         // junction prefetch queries.
         using ( DataTable dt = RetrieveDataTable(queryBuilder, transaction) ) {
            return ConvertRetreivedDataRowsToObjects(dt, transaction);
         }
      }

      /// <exception cref="DALInitializationException"></exception>
      internal virtual List<TEntity> RetrieveIfExists(QueryBuilder queryBuilder, DbTransaction transaction = null) {
         // An empty result returns a new empty list without converting, so no prefetch queries are
         // issued.
         using ( DataTable dt = RetrieveDataTable(queryBuilder, transaction) ) {
            if ( dt.Rows.Count > 0 )
               return ConvertRetreivedDataRowsToObjects(dt, transaction);
         }
         return new List<TEntity>();
      }

      /// <exception cref="DALInitializationException"></exception>
      public virtual TEntity ToEntity(DataRow dr, Boolean enforceColumnPropertyPresence = true, TEntity item = default(TEntity)) {
         if ( item == null ) {
            item = new();
         }

         if ( item is IDatabaseEntity ) {
            IDatabaseEntity storEnt = (IDatabaseEntity)item;
            // The storage context is set before any property is assigned.
            storEnt.InitializeStorageContext(_DBSet);
         }
         Type enityType = typeof(TEntity);

         for ( int i = 0; i < dr.ItemArray.Length; i++ ) {
            DataColumn dc = dr.Table.Columns[i];

            PropertyInfo pi = FindPropertyInfoForColumnName(dc.ColumnName, enforceColumnPropertyPresence);

            if ( pi != null ) {
               ColumnAttribute ca = FindColumnAttributeForPropertyInfo(pi, enforceColumnPropertyPresence);

               if ( !(dr.ItemArray[i] is DBNull) ) {
                  object rowVal;
                  try {
                     // The conversion uses the column attribute's declared SQL type together with
                     // the property's .NET type. Any failure is rethrown with the raw value and
                     // both types in the message.
                     rowVal = SQLConvert.ToDotNet(dr.ItemArray[i], ca.Type, pi.PropertyType);
                  }
                  catch ( Exception ex ) {
                     String msg = string.Format("Failed to convert value ({0}) from {1} to {2}.", dr.ItemArray[i], ca.Type, pi.PropertyType.Name);
                     throw new DALInitializationException(msg, typeof(TEntity), ex);
                  }

                  try {
                     pi.SetValue(item, rowVal);
                  }
                  catch ( Exception ex ) {
                     String msg = string.Format("Failed to set value ({0}) of type {1} on property {2} of type {3}.", rowVal, rowVal.GetType().Name, pi.Name, pi.PropertyType.Name);
                     throw new DALInitializationException(msg, typeof(TEntity), ex);
                  }
               }
            }
         }

         if ( CustomFields.HasCustomFields ) {
            IInstanceDataEntity customDataEntity = (IInstanceDataEntity)item;
            if ( customDataEntity.CustomData == null || customDataEntity.CustomData.ID == -1 ) {
               ICustomFieldTableInstance customFieldsInstance;
               // When the row already holds the custom-field columns, for example from the
               // custom-fields join, the record is built from the same row. Otherwise it is
               // fetched separately by item ID, which requires the ID column to have been mapped
               // above.
               if ( CustomFields.CustomFieldsDBSet.DataRowContainsCustomFields(dr) ) {
                  customFieldsInstance = CustomFields.CustomFieldsDBSet.ToEntity(dr, enforceColumnPropertyPresence);
               } else {
                  customFieldsInstance = (ICustomFieldTableInstance)((IDBSet)CustomFields.CustomFieldsDBSet).Retrieve(item.ID);
               }

               if ( customFieldsInstance != null ) {
                  customDataEntity.CustomData = customFieldsInstance;
               }
            }
         }

         return item;
      }
   }
}
