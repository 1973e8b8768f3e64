/*
 * Deletes entities of one type from the database, either one item by its key or every row matching
 * a caller's where clause. Both paths first clear junction-table rows for relationships marked for
 * delete, then run the main table delete after any end-of-delete query customizations, then remove
 * the entity's custom field data. Each database call uses the given transaction when one is
 * passed, otherwise the connection provider. Failures in the main delete are rethrown as
 * DALInitializationException carrying the query and its parameters.
 */
using DALRINOR.Common.DB.PCL;
using System;
using System.Linq;
using System.Collections.Generic;
using DALRINOR.Common.DB.PCL.DALUtils;
using System.Data.Common;


namespace DALRINOR.Entity.Storage
{
	public class DBSetDelete<TEntity>
		where TEntity : IEntityModel, new()
	{
		private readonly IEnumerable<CrudMechanic> _CrudBuilders;
		private readonly ISQLLanguageService _LanguageService;
		private readonly QueryBag _Queries;
		private readonly IDBSet _DBSet;

		public DBSetDelete(QueryBag queries, IDBSet dbSet, IDBConnectionProvider connectionProvider, ISQLLanguageService languageProvider, IEnumerable<CrudMechanic> crudBuilders, IEntityDBInitializer entityInitializer
			, CustomFieldHelper<TEntity> customFields, IStorageContext dbContext)
		{
			EntityInitializer = entityInitializer;
			CustomFields = customFields;
			_Queries = queries;
			_DBSet = dbSet;
			_LanguageService = languageProvider;
			_CrudBuilders = crudBuilders;
			DBContext = dbContext;
			ConnectionProvider = connectionProvider;
		}

		private IDBConnectionProvider ConnectionProvider { get; }
		private CustomFieldHelper<TEntity> CustomFields { get; }
		private IStorageContext DBContext { get; }
		private IEntityDBInitializer EntityInitializer { get; }

		public virtual void Delete(TEntity item, DbTransaction transaction = null)
		{
			//Remove Junction table references
			RemoveForeignJunctions(item, transaction);

			//Main entity table query
			string query = "";
			// Junction removal runs before this try, so its errors propagate unwrapped; only the
			// main table and custom field steps get the extra query context.
			try
			{
				query = _Queries.Delete;
				// Each matching customization rewrites the query in turn, so builder order decides
				// the final text; an empty where expression is passed for the key-based delete.
				foreach (CrudMechanic cm in _CrudBuilders.Where(cm => cm.Op == CrudOp.Delete && cm.Term == QueryTerm.End))
				{
					query = cm.QueryCustomization(EntityInitializer, _LanguageService, query, "");
				}
				if (transaction != null)
				{
					// The stored delete query is bound with one parameter, "@" plus the key column
					// name, whose value is read from the item's key property.
					DAL.Inline.ExecuteNonQuery(transaction, query
					, "@" + EntityInitializer.KeyPair.Value.Name
					, EntityInitializer.KeyPair.Key.GetValue(item));
				}
				else
				{
					DAL.Inline.ExecuteNonQuery(ConnectionProvider, query
					, "@" + EntityInitializer.KeyPair.Value.Name
					, EntityInitializer.KeyPair.Key.GetValue(item));
				}

				//Delete for custom field table
				if (CustomFields.HasCustomFields)
				{
					// The cast requires any entity with custom fields to implement
					// IInstanceDataEntity; otherwise the InvalidCastException is wrapped by the
					// catch below.
					var customRow = (IInstanceDataEntity)item;
					// With a transaction, the concrete CustomFieldsDBSet overload is used so the
					// custom row delete joins the same transaction.
					if (transaction != null)
						((CustomFieldsDBSet)CustomFields.CustomFieldsDBSet).Delete((CustomFieldTableInstance)customRow.CustomData, transaction);
					else
						CustomFields.CustomFieldsDBSet.Delete(customRow.CustomData);
				}
			}
			catch (Exception ex)
			{
				// The key name and value identify the row whose delete failed.
				var args = $"@{EntityInitializer.KeyPair.Value.Name} {EntityInitializer.KeyPair.Key.GetValue(item)}";
				var msg = "Query: " + query + Environment.NewLine + " Params: " + args;
				throw new DALInitializationException(msg, typeof(TEntity), ex);
			}
		}

		internal virtual void Delete(string whereExpression, List<object> whereArgs, DbTransaction transaction = null)
		{
			//Remove Junction table references
			List<object> iq = _DBSet.Retrieve(whereExpression, whereArgs, transaction);
			// Matching entities are loaded before the main delete so their junction rows and
			// custom data can still be reached afterwards.
			foreach (TEntity item in iq)
			{
				RemoveForeignJunctions(item, transaction);
			}


			//Main entity table query
			string query = "";
			try
			{
				query = _Queries.Delete;
				// Everything from the first "WHERE" onward is replaced, e.g. "DELETE FROM T WHERE
				// Id=@Id" with "Age > @a" becomes "DELETE FROM T  WHERE Age > @a".
				int oIndex = query.IndexOf("WHERE");
				query = query.Substring(0, oIndex);
				query += " WHERE " + whereExpression;
				foreach (CrudMechanic cm in _CrudBuilders.Where(cm => cm.Op == CrudOp.Delete && cm.Term == QueryTerm.End))
				{
					query = cm.QueryCustomization(EntityInitializer, _LanguageService, query, whereExpression);
				}
				if (transaction != null)
				{
					// whereArgs supply the parameters referenced by the caller's expression.
					DAL.Inline.ExecuteNonQuery(transaction, query, whereArgs.ToArray());
				}
				else
				{
					DAL.Inline.ExecuteNonQuery(ConnectionProvider, query, whereArgs.ToArray());
				}

				//Delete for custom field table
				foreach (TEntity item in iq)
				{
					// When the entity has no custom fields this loop does nothing per item.
					if (CustomFields.HasCustomFields)
					{
						var customRow = (IInstanceDataEntity)item;

						if (transaction != null)
							((CustomFieldsDBSet)CustomFields.CustomFieldsDBSet).Delete((CustomFieldTableInstance)customRow.CustomData, transaction);
						else
							CustomFields.CustomFieldsDBSet.Delete(customRow.CustomData);
					}
				}
			}
			catch (Exception ex)
			{
				string args = "Where: " + whereExpression + (" With Arguments: ");
				foreach (var arg in whereArgs)
				{
					// A null argument appears as empty text followed by a comma.
					args += arg?.ToString() + ", ";
				}
				string msg = "Query: " + query + Environment.NewLine + " Params: " + args;
				throw new DALInitializationException(msg, typeof(TEntity), ex);
			}
		}

		private void RemoveForeignJunctions(TEntity item, DbTransaction transaction = null)
		{
			//Relationships
			for (IEntityDBInitializer init = EntityInitializer; init != null; init = init.BaseInitializer)
			{
				//Get junction tables
				IEnumerable<IRelationshipResolver> junctionTables = init.RelationshipResolvers
					.Where(kvp => kvp.RelData.HasJunctionTable);

				// The outer loop walks this initializer and each base initializer, so junctions
				// declared on base entity types are cleared too.
				foreach (IRelationshipResolver junTbl in junctionTables)
				{
					// Only relationships whose foreign attribute includes the Delete action have
					// junction rows removed.
					if (junTbl.ForeignAttribute.Actions.HasFlag(ForeignAttribute.RelationalAction.Delete))
					{
						//Figure out junction delete query
						Type relType = junTbl.InputData.ForeignRelationshipPropertyType;
						// When no set exists for the related type, that relationship is skipped.
						var dbset = DBContext.GetDBSetInternal(relType, junTbl.ForeignInitializer);
						if (dbset != null)
						{
							if (!junTbl.InputData.IsCollection)
							{
								throw new NotImplementedException();
							}
							// Junctions whose related set is marked read-data-only are left
							// untouched.
							if (!((IDBSet)dbset).EntityInitializer.TableInitAttribute.ReadDataOnly)
							{
								string dQuery = null;
								object[] dParams = null;
								// The junction table fills in the delete statement and its
								// parameters through the ref arguments.
								junTbl.RelData.JunctionTable.CreateDeleteForEntity(item, init, junTbl, ref dQuery, ref dParams);

								//Execute junction delete
								if (transaction != null)
								{
									DAL.Inline.ExecuteNonQuery(transaction, dQuery, dParams);
								}
								else
								{
									DAL.Inline.ExecuteNonQuery(ConnectionProvider, dQuery, dParams);
								}
							}
						}
					}
				}
			}
		}
	}
}
