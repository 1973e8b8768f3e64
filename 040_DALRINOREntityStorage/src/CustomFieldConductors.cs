using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Linq;
using DALRINOR.Common.DB.PCL;
using DALRINOR.Common.DB.PCL.CustomFields;
using DALRINOR.Common.DB.PCL.DALUtils;

namespace DALRINOR.Entity.Storage
{
	/// <summary>
	/// The values of a custom-field row: the mapped columns of CustomFieldTableInstance and one
	/// parameter per custom column (named after the column, holding the field's value as stored).
	/// </summary>
	internal static class CustomFieldParameters
	{
		public static List<object> For(IEntityDBInitializer initializer, CustomFieldTableInstance item)
		{
			// The mapped columns come first. Each custom column is then appended as a name
			// followed by its value.
			var parms = new List<object>(initializer.ToParams(item));
			// A null CustomColumns adds no custom parameters.
			foreach (ICustomColumn column in item.CustomColumns ?? Enumerable.Empty<ICustomColumn>())
			{
				// The field's value is converted to its stored form; CustomFieldRetrieve.ToEntity
				// converts it back.
				object value = column.CustomType.ImitationTypeToDBColumnValue(item.FieldInstanceForColumn(column).ValueAsObject);
				// The parameter name is the column name, so the queries must use the same names.
				parms.Add("@" + column.Name);
				// A null value is sent as DBNull so the column is written as SQL NULL.
				parms.Add(value ?? DBNull.Value);
			}

			return parms;
		}
	}

	/// <summary>
	/// Inserts a custom-field row; its key is the host record's key, so it is always written.
	/// </summary>
	internal class CustomFieldCreate : DBSetCreate<CustomFieldTableInstance>
	{
		private readonly QueryBag _FieldQueries;
		private readonly IDBConnectionProvider _FieldConnection;
		private readonly IEntityDBInitializer _FieldInitializer;

		public CustomFieldCreate(QueryBag queryBag, IDBSet dbSet, IDBConnectionProvider connectionProvider, ISQLLanguageService languageProvider,
			IEnumerable<CrudMechanic> crudBuilders, IEntityDBInitializer entityInitializer, CustomFieldHelper<CustomFieldTableInstance> customFields,
			IStorageContext dbContext)
			: base(queryBag, dbSet, connectionProvider, languageProvider, crudBuilders, entityInitializer, customFields, dbContext)
		{
			_FieldQueries = queryBag;
			_FieldConnection = connectionProvider;
			_FieldInitializer = entityInitializer;
		}

		protected override int CreateInternal(CustomFieldTableInstance entity, bool identityInsert, DbTransaction transaction = null)
		{
			object[] parms = CustomFieldParameters.For(_FieldInitializer, entity).ToArray();
			// Always the identity-insert query, because the key comes from the host record rather
			// than from the database.
			string query = _FieldQueries.CreateIdentityInsert;
			// With a transaction the insert joins it; without one it runs on the provider's
			// connection.
			if (transaction != null)
			{
				DAL.Inline.ExecuteNonQuery(transaction, query, parms);
			}
			else
			{
				DAL.Inline.ExecuteNonQuery(_FieldConnection, query, parms);
			}

			// Returns the ID the entity already carries; nothing is read back from the database.
			return entity.ID;
		}
	}

	/// <summary>
	/// Updates a custom-field row with the values of its fields.
	/// </summary>
	internal class CustomFieldUpdate : DBSetUpdate<CustomFieldTableInstance>
	{
		private readonly QueryBag _FieldQueries;
		private readonly IDBConnectionProvider _FieldConnection;
		private readonly IEntityDBInitializer _FieldInitializer;

		public CustomFieldUpdate(QueryBag queries, IDBSet dbSet, IDBConnectionProvider connectionProvider, ISQLLanguageService languageProvider,
			IEnumerable<CrudMechanic> crudBuilders, IEntityDBInitializer entityInitializer, CustomFieldHelper<CustomFieldTableInstance> customFields,
			IStorageContext dbContext)
			: base(queries, dbSet, connectionProvider, languageProvider, crudBuilders, entityInitializer, customFields, dbContext)
		{
			_FieldQueries = queries;
			_FieldConnection = connectionProvider;
			_FieldInitializer = entityInitializer;
		}

		public override void Update(CustomFieldTableInstance item, DbTransaction transaction = null)
		{
			// Uses the same parameters as the insert, so the Update query must use the same
			// parameter names.
			object[] parms = CustomFieldParameters.For(_FieldInitializer, item).ToArray();
			if (transaction != null)
			{
				DAL.Inline.ExecuteNonQuery(transaction, _FieldQueries.Update, parms);
			}
			else
			{
				DAL.Inline.ExecuteNonQuery(_FieldConnection, _FieldQueries.Update, parms);
			}
		}
	}

	/// <summary>
	/// Reads custom-field rows: the mapped columns as usual, then each custom column into its field.
	/// </summary>
	internal class CustomFieldRetrieve : DBSetRetrieve<CustomFieldTableInstance>
	{
		private readonly CustomFieldsDBSet _Owner;

		public CustomFieldRetrieve(IDBSetInternal hostDBSet, IDBConnectionProvider connectionProvider, CustomFieldsDBSet owner,
			IEnumerable<ICustomColumn> customColumns, Dictionary<ICustomColumn, CustomFieldForeignEntityEditEventArgs> lookups, QueryBag queries,
			ISQLLanguageService languageProvider, IEnumerable<CrudMechanic> crudBuilders, IEntityDBInitializer entityInitializer,
			CustomFieldHelper<CustomFieldTableInstance> customFields, IStorageContext dbContext)
			: base(queries, owner, connectionProvider, languageProvider, crudBuilders, entityInitializer, customFields, dbContext)
		{
			_Owner = owner;
		}

		public override CustomFieldTableInstance ToEntity(DataRow dr, bool enforceColumnPropertyPresence = true, CustomFieldTableInstance item = null)
		{
			// With no item given, a new one comes from the owner's Default before the row is read
			// into it.
			item = base.ToEntity(dr, enforceColumnPropertyPresence, item ?? _Owner.Default());
			foreach (ICustomColumn column in item.CustomColumns ?? Enumerable.Empty<ICustomColumn>())
			{
				// A custom column absent from the result set leaves its field as it was, rather
				// than failing the read.
				if (dr.Table.Columns.Contains(column.Name))
				{
					item.FieldInstanceForColumn(column).ValueAsObject = ((CustomType)column.CustomType).DBColumnValueToImitationType(dr[column.Name]);
				}
			}

			// Every row read here is tied to this owner set.
			item.CustomDBSet = _Owner;
			return item;
		}
	}
}
