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
	/// The stored records of one entity type. Create, retrieve, update and delete each go through a
	/// conductor that a derived set may replace; the statements come from the language service
	/// and are built on first use.
	/// </summary>
	public class DBSetInternal<T> : GenericDAL<T>, IDBSetInternal where T : IEntityModel, new()
	{
		protected QueryBag _Queries;
		private readonly ISQLLanguageService _SetLanguageService;
		private readonly List<CrudMechanic> _CrudBuilders = new List<CrudMechanic>();
		private CustomFieldHelper<T> _CustomFields;
		private readonly RecordCache _Cache = new RecordCache();

		[Obsolete("")]
		public DBSetInternal(IDBConnectionProvider connectionProvider)
			: this(connectionProvider, (ISQLLanguageService)connectionProvider.LanguageService) { }

		[Obsolete("")]
		public DBSetInternal(IDBConnectionProvider connectionProvider, EntityDBInitializer entityInitializer)
			: this(connectionProvider, (ISQLLanguageService)connectionProvider.LanguageService, entityInitializer) { }

		public DBSetInternal(IDBConnectionProvider connectionProvider, IEntityDBInitializer entityInitializer)
			: this(connectionProvider, entityInitializer.LanguageService, entityInitializer) { }

		public DBSetInternal(IDBConnectionProvider connectionProvider, ISQLLanguageService languageService)
			: this(connectionProvider, languageService, EntityDBInitializer.GetOrCreate(typeof(T), languageService)) { }

		public DBSetInternal(IDBConnectionProvider connectionProvider, ISQLLanguageService languageService, IEntityDBInitializer entityInitializer)
			: base(connectionProvider)
		{
			_SetLanguageService = languageService;
			EntityInitializer = entityInitializer;
		}

		public IEntityDBInitializer EntityInitializer { get; }

		public IStorageContext DBContext { get; set; }

		public IEnumerable<CrudMechanic> CrudBuilders => _CrudBuilders;

		/// <summary>While true, Retrieve() gives the records read last instead of reading again.</summary>
		public bool UseCachedValues { get; set; }

		public IDBSetCache Cache => _Cache;

		/// <summary>Adds a customization that rewrites this set's statements.</summary>
		public void AddBuilder(CrudMechanic builder) => _CrudBuilders.Add(builder);

		public CustomFieldHelper<T> CustomFields => _CustomFields ?? (_CustomFields = CustomFieldHelper<T>.GetCustomFieldHelper(this, _SetLanguageService));

		public CustomFieldHelper<T> CustomFieldHelper => CustomFields;

		/// <summary>The statements of this set; built by Initialize on first use.</summary>
		protected QueryBag Queries
		{
			get
			{
				EnsureInitialized();
				return _Queries;
			}
		}

		/// <summary>Builds the statements unless they are built already.</summary>
		public void EnsureInitialized()
		{
			if (_Queries == null)
			{
				_Queries = Initialize();
			}
		}

		protected virtual QueryBag Initialize()
		{
			ISQLLanguageService ls = _SetLanguageService;
			return new QueryBag(ls.CreateEntity(EntityInitializer, false, null), "", ls.RetrieveEntities(EntityInitializer, false, null),
				ls.UpdateEntity(EntityInitializer, null), ls.DeleteEntity(EntityInitializer, null), ls.RetrieveByID(EntityInitializer, null),
				ls.CreateEntity(EntityInitializer, true, null), ls.CreateEntity(EntityInitializer, true, null));
		}

		protected virtual DBSetCreate<T> CreateConductor => new DBSetCreate<T>(Queries, this, ConnectionProvider, _SetLanguageService, CrudBuilders, EntityInitializer, CustomFields, DBContext);

		protected virtual DBSetRetrieve<T> RetrieveConductor => new DBSetRetrieve<T>(Queries, this, ConnectionProvider, _SetLanguageService, CrudBuilders, EntityInitializer, CustomFields, DBContext);

		protected virtual DBSetUpdate<T> UpdateConductor => new DBSetUpdate<T>(Queries, this, ConnectionProvider, _SetLanguageService, CrudBuilders, EntityInitializer, CustomFields, DBContext);

		protected virtual DBSetDelete<T> DeleteConductor => new DBSetDelete<T>(Queries, this, ConnectionProvider, _SetLanguageService, CrudBuilders, EntityInitializer, CustomFields, DBContext);

		public virtual int Create(T item, DbTransaction transaction = null)
		{
			_Cache.Reset();
			return CreateConductor.Create(item, transaction);
		}

		public virtual void Create(IEnumerable<T> items, DbTransaction transaction = null) => CreateConductor.Create(items, transaction);

		public virtual int Create(T item, bool identityInsert) => CreateConductor.Create(item, identityInsert);

		public virtual int Create(DbTransaction transaction, T item, bool useIdentityInsert) => CreateConductor.Create(transaction, item, useIdentityInsert);

		public override List<T> Retrieve()
		{
			if (UseCachedValues && _Cache.Records != null)
			{
				return _Cache.Records.Cast<T>().ToList();
			}

			List<T> records = RetrieveConductor.Retrieve();
			if (UseCachedValues)
			{
				_Cache.Records = records.Cast<object>().ToList();
			}

			return records;
		}

		public virtual List<T> Retrieve(DbTransaction transaction) => RetrieveConductor.Retrieve(transaction);

		public virtual T Retrieve(int id, bool populateCollections = true, DbTransaction transaction = null, IRelationshipRecursionShield recursionShield = null) =>
			RetrieveConductor.Retrieve(id, recursionShield ?? new RelationshipRecursionShield(), populateCollections, transaction);

		internal List<T> Retrieve(string whereExpression, List<object> whereArgs, DbTransaction transaction = null) =>
			RetrieveConductor.Retrieve(whereExpression, whereArgs, transaction);

		internal List<T> RetrieveIfExists(QueryBuilder queryBuilder, DbTransaction transaction = null) =>
			RetrieveConductor.RetrieveIfExists(queryBuilder, transaction);

		/// <summary>The condition was built against TSub's members; the rows are still this set's.</summary>
		internal List<T> RetrieveIfExists<TSub>(QueryBuilder queryBuilder, DbTransaction transaction = null) =>
			RetrieveConductor.RetrieveIfExists(queryBuilder, transaction);

		/// <summary>
		/// Stores entity's value of one property (or custom field) in the records with the given
		/// keys, in one statement; a related record is stored by its key.
		/// </summary>
		public void UpdateBatch(T entity, PropertyDefinitionWrapper property, IEnumerable<int> ids)
		{
			TableAttribute table = property.IsCustom ? ((IDBSet)CustomFields.CustomFieldsDBSet).EntityInitializer.Table : EntityInitializer.Table;
			string column = property.IsCustom ? property.CustomColumn.Attribute.ColumnName : EntityInitializer.ColumnAttributes[property.PropertyInfo].ColumnName;
			string key = property.IsCustom ? "ID" : EntityInitializer.KeyPair.Value.ColumnName;
			object value = property.GetValue(entity);
			if (value is IEntityModel model)
			{
				value = model.ID;
			}

			var args = new List<object> { "@Value", value ?? DBNull.Value };
			var names = new List<string>();
			foreach (int id in ids)
			{
				string name = "@ID" + names.Count;
				names.Add(name);
				args.Add(name);
				args.Add(id);
			}

			if (names.Count > 0)
			{
				DALUtils.Inline.ExecuteNonQuery(ConnectionProvider, "UPDATE " + _SetLanguageService.TableKey(table) + " SET [" + column + "]=@Value WHERE ["
					+ key + "] IN (" + string.Join(", ", names) + ")", args.ToArray());
			}
		}

		/// <summary>Multiplies the stored values of the property's column in every record, as when its unit changes.</summary>
		public void ScaleFieldValueByMultiplier(System.Reflection.PropertyInfo property, decimal multiplier)
		{
			string column = "[" + EntityInitializer.ColumnAttributes[property].ColumnName + "]";
			DALUtils.Inline.ExecuteNonQuery(ConnectionProvider, "UPDATE " + EntityInitializer.TableKey + " SET " + column + "=" + column + "*@Multiplier", "@Multiplier", multiplier);
		}

		/// <summary>The number of stored records.</summary>
		public int Count() => CountWhere("");

		/// <summary>The number of stored records that whereClause ("WHERE ...") keeps.</summary>
		public int CountWhere(string whereClause) =>
			Convert.ToInt32(DALUtils.Inline.GetScalar(ConnectionProvider, "SELECT COUNT(*) FROM " + EntityInitializer.TableKey + " " + whereClause));

		/// <summary>The statement that reads every record of the set.</summary>
		public string SelectString => Queries.Retrieve;

		/// <summary>
		/// A statement that reads the set's columns, leaving out those whose properties carry one of
		/// the excluded attribute types.
		/// </summary>
		public string SelectStringMinusExcludes(IEnumerable<Type> excludedAttributes)
		{
			IEnumerable<string> columns = EntityInitializer.ColumnAttributes
				.Where(column => !excludedAttributes.Any(attribute => column.Key.IsDefined(attribute, true)))
				.Select(column => "[" + column.Value.Name + "]");
			return "SELECT " + string.Join(", ", columns) + " FROM " + EntityInitializer.TableKey;
		}

		/// <summary>Reads the related records of a row read with the record's own columns into the record.</summary>
		protected void AddForeignItems(T item, DataRow dr, DbTransaction transaction = null) => RetrieveConductor.AddForeignItems(item, dr, transaction);

		internal int CountInternal<TSub>(QueryBuilder queryBuilder, DbTransaction transaction = null)
		{
			using (DataTable dt = RetrieveConductor.RetrieveDataTable(queryBuilder, transaction))
			{
				return dt.Rows.Count;
			}
		}

		public override void Update(T item, DbTransaction transaction = null)
		{
			_Cache.Reset();
			UpdateConductor.Update(item, transaction);
		}

		public override void Delete(T item, DbTransaction transaction = null)
		{
			_Cache.Reset();
			DeleteConductor.Delete(item, transaction);
		}

		internal void Delete(string whereExpression, List<object> whereArgs, DbTransaction transaction = null) =>
			DeleteConductor.Delete(whereExpression, whereArgs, transaction);

		public virtual T ToEntity(DataRow dr, bool enforceColumnPropertyPresence = true) => RetrieveConductor.ToEntity(dr, enforceColumnPropertyPresence);

		/// <summary>A new record with the model's own defaults.</summary>
		public virtual T Default() => new T();

		private IDBSetSettings _EntitySettings;

		/// <summary>
		/// The settings kept for the set's entity type in its settings table (Name + "Settings");
		/// null when the table keeps none.
		/// </summary>
		public IDBSetSettings EntitySettings
		{
			get
			{
				if (_EntitySettings == null && EntityInitializer is EntityDBInitializer initializer && initializer.SettingsInitializer != null)
				{
					_EntitySettings = new DBSetSettings(ConnectionProvider, initializer.SettingsInitializer);
				}

				return _EntitySettings;
			}
		}

		/// <summary>
		/// The sets whose records go along with this set's records, keyed by their initializers,
		/// and the relationships that lead to them; a plain set knows only itself.
		/// </summary>
		public virtual Dictionary<IEntityDBInitializer, IDBSet> BuildDependentEntityInitializerList(out List<IRelationshipResolver> relationships)
		{
			relationships = new List<IRelationshipResolver>();
			return new Dictionary<IEntityDBInitializer, IDBSet> { { EntityInitializer, this } };
		}

		/// <summary>Reloads the stored column values into the record, dropping unsaved changes.</summary>
		public virtual void Revert(T item)
		{
			T stored = Retrieve(item.ID, false);
			foreach (var column in EntityInitializer.ColumnAttributes.Keys.Where(pi => pi.CanWrite))
			{
				column.SetValue(item, column.GetValue(stored));
			}
		}

		ICustomFieldHelper IDBSet.CustomFieldHelper => CustomFields;
		int IDBSet.Create(object item, DbTransaction transaction) => Create((T)item, transaction);
		int IDBSet.Create(object item, bool identityInsert) => Create((T)item, identityInsert);
		int IDBSet.Create(DbTransaction transaction, object item) => Create((T)item, transaction);
		int IDBSet.Create(DbTransaction transaction, object item, bool useIdentityInsert) => Create(transaction, (T)item, useIdentityInsert);
		void IDBSet.Delete(object item, DbTransaction transaction) => Delete((T)item, transaction);
		void IDBSet.Update(object item, DbTransaction transaction) => Update((T)item, transaction);
		void IDBSet.Update(DbTransaction transaction, object item) => Update((T)item, transaction);
		void IDBSet.Revert(object item) => Revert((T)item);
		IEnumerable<object> IDBSet.Retrieve() => Retrieve().Cast<object>();
		object IDBSet.Retrieve(int id, bool populateCollections, DbTransaction transaction) => Retrieve(id, populateCollections, transaction);
		List<object> IDBSet.Retrieve(string whereExpression, List<object> whereArgs, DbTransaction transaction) =>
			Retrieve(whereExpression, whereArgs, transaction).Cast<object>().ToList();

		Dictionary<int, List<object>> IDBSetInternal.InstantiateForeignCollectionEntities(JunctionTableDefinition junction,
			IRelationshipRecursionShield recursionShield, bool digDeeper, DbTransaction transaction, int id) =>
			RetrieveConductor.InstantiateForeignCollectionEntities(junction, recursionShield, digDeeper, transaction, id);

		Dictionary<int, List<object>> IDBSetInternal.InstantiateForeignCollectionEntities(JunctionTableDefinition junction, bool digDeeper,
			DbTransaction transaction, int id) =>
			RetrieveConductor.InstantiateForeignCollectionEntities(junction, new RelationshipRecursionShield(), digDeeper, transaction, id);

		System.Collections.IEnumerable IDBSetInternal.Where(System.Linq.Expressions.Expression<Predicate<object>> selector, DbTransaction transaction) =>
			DBSetWhereExtensions.Where(this, selector, transaction);

		private sealed class RecordCache : IDBSetCache
		{
			public List<object> Records { get; set; }

			public void Reset() => Records = null;
		}
	}
}
