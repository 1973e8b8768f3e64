/*
 * Maps an entity's user-defined custom columns onto a database set whose rows are
 * CustomFieldTableInstance objects. One set is cached per entity initializer and handed out by
 * GetCustomFieldsDBSet. Initializing reads the active custom columns for the entity's table from
 * the shared custom-field context, builds a lookup edit bundle for each lookup-typed column,
 * stores the columns and then generates the CRUD SQL into _Queries. Conductors are rebuilt on each
 * access from the current queries, columns and lookups, and ToEntity and Default create instances
 * from the same columns and lookup dictionary.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Linq.Expressions;
using System.Runtime.CompilerServices;
using DALRINOR.Common.DB.PCL;
using DALRINOR.Common.DB.PCL.CustomFields;
using DALRINOR.Common.Extensions.PCL;
using DALRINOR.Common.PCL;

namespace DALRINOR.Entity.Storage
{
  public class CustomFieldsDBSet : DBSetInternal<CustomFieldTableInstance>, ICustomFieldsDBSet
  {
    #region Fields

    /// <summary>
    /// Static cache shared by all callers: one set per entity initializer, replaced when the
    /// connection string changes.
    /// </summary>
    private static readonly Dictionary<IEntityDBInitializer, CustomFieldsDBSet> _CustomDBSets = new Dictionary<IEntityDBInitializer, CustomFieldsDBSet>();
    /// <summary>
    /// Keyed by column; only lookup-typed columns appear here, and it is cleared and refilled on
    /// every initialization.
    /// </summary>
    private readonly Dictionary<ICustomColumn, CustomFieldForeignEntityEditEventArgs> _CustomLookupFields = new Dictionary<ICustomColumn, CustomFieldForeignEntityEditEventArgs>();
    private ISQLLanguageService _LanguageService;
    /// <summary>
    /// Set only for the duration of ReInitialize(transaction) so that Initialize can read the
    /// column definitions inside that transaction.
    /// </summary>
    private DbTransaction _CurrentTransaction;
    private IEnumerable<ICustomColumn> _CustomColumns;
    #endregion

    public override CustomFieldTableInstance ToEntity(DataRow dr, bool enforceColumnPropertyPresence = true)
    {
      // Reading CustomColumns here initializes the set first if it has not been initialized yet;
      // the retrieve conductor then fills the new instance from the row.
      var instance = new CustomFieldTableInstance(this.CustomColumns, _CustomLookupFields, ConnectionProvider);
      return RetrieveConductor.ToEntity(dr, enforceColumnPropertyPresence, instance);
    }

    internal CustomFieldForeignEntityEditEventArgs LoadCustomFieldLookupEditEventArgs(ICustomColumn custCol)
    {
      if (!_CustomLookupFields.TryGetValue(custCol, out var customFieldForeignEntityEditEventArgs))
      {
        // Throws for any column without lookup data, including non-lookup columns;
        // TryLoadCustomFieldLookupEditEventArgs is the variant that returns null instead.
        throw new Exception("Invalid CustomColumn. Lookup data not found.");
      }

      return customFieldForeignEntityEditEventArgs;
    }

    internal CustomFieldForeignEntityEditEventArgs TryLoadCustomFieldLookupEditEventArgs(ICustomColumn custCol)
    {
      _CustomLookupFields.TryGetValue(custCol, out var customFieldForeignEntityEditEventArgs);
      return customFieldForeignEntityEditEventArgs;
    }

    public bool DisableInitialize { get; set; }

    #region Factory Methods

    public static CustomFieldsDBSet GetCustomFieldsDBSet(IDBConnectionProvider connectionProvider, ISQLLanguageService languageProvider, IEntityDBInitializer entityInitializer)
    {
      if (_CustomDBSets.TryGetValue(entityInitializer, out var customFieldsDBSet))
      {
        // A cached set is reused only when its connection string equals the requested one; e.g. a
        // request with a different connection string for the same initializer discards the cached
        // set and caches a new one in its place.
        if (customFieldsDBSet.ConnectionProvider.ADONETConnectionString != connectionProvider.ADONETConnectionString)
        {
          _CustomDBSets.Remove(entityInitializer);
          customFieldsDBSet = new CustomFieldsDBSet(connectionProvider, languageProvider, entityInitializer);
          _CustomDBSets.Add(entityInitializer, customFieldsDBSet);
        }
      }
      else
      {
        customFieldsDBSet = new CustomFieldsDBSet(connectionProvider, languageProvider, entityInitializer);
        _CustomDBSets.Add(entityInitializer, customFieldsDBSet);
      }

      return customFieldsDBSet;
    }

    #endregion

    #region Constructors

    private CustomFieldsDBSet(IDBConnectionProvider connectionProvider, ISQLLanguageService languageService, IEntityDBInitializer entityInitializer) :
      base(connectionProvider, languageService, entityInitializer)
    {
      _LanguageService = languageService;
    }

    public void ReInitialize(IEnumerable<ICustomColumn> customColumns)
    {
      _CustomLookupFields.Clear();
      // Same steps as Initialize but with the caller's columns instead of reading them from the
      // database; DisableInitialize is not checked here. Foreign-entity columns whose imitation
      // type is not LookupValue throw NotImplementedException.
      foreach (CustomColumn custCol in customColumns.Where(col => col.CustomType.IsForeignEntity))
      {
        if (custCol.CustomType.ImitationType == typeof(LookupValue))
        {
          var lookup = GetEntityMirrorLookup(custCol, out var dbset);
          _CustomLookupFields.Add(custCol, new CustomFieldForeignEntityEditEventArgs(lookup, custCol.DisplayName, dbset));
        }
        else
        {
          throw new NotImplementedException();
        }
      }

      // Columns are stored before BuildQueries because query generation reads CustomColumns.
      this.CustomColumns = customColumns.ToList();

      this.BuildQueries();
    }

    public void ReInitialize(DbTransaction transaction = null)
    {
      // The transaction is cleared again afterwards so later lazy initializations do not reuse it.
      _CurrentTransaction = transaction;
      Initialize();
      _CurrentTransaction = null;
    }
    #endregion

    #region Properties

    public IEnumerable<ICustomColumn> CustomColumns
    {
      get
      {
        // Lazy initialization on first read. When DisableInitialize is set, Initialize returns
        // early without assigning columns, so this can still return null.
        if (_CustomColumns == null)
        {
          this.ReInitialize();
        }

        return _CustomColumns;
      }
      set
      {
        _CustomColumns = value;
      }
    }

    public IReadOnlyDictionary<ICustomColumn, CustomFieldForeignEntityEditEventArgs> CustomLookupFields
    {
      get
      {
        if (_CustomColumns == null)
        {
          this.ReInitialize();
        }

        // The wrapper is a live view over the internal dictionary, so later reinitializations show
        // through it.
        return new System.Collections.ObjectModel.ReadOnlyDictionary<ICustomColumn, CustomFieldForeignEntityEditEventArgs>(_CustomLookupFields);
      }
    }

    public IDBSetInternal HostDBSet { get; set; }

    #endregion

    #region Methods

    protected override QueryBag Initialize()
    {
      if (DisableInitialize)
      {
        // Returns whatever queries were built before, possibly none, and leaves columns and
        // lookups untouched.
        return _Queries;
      }

      TableAttribute ta = EntityInitializer.Table;
      IEnumerable<CustomColumn> columns =
        EntityStorageManager.CustomFieldDBContext.CustomColumns.Where(cc => cc.Table == ta.Name && cc.Schema == ta.Schema && cc.IsActive, _CurrentTransaction);

      // Lookup data from a previous initialization is dropped before the new column list is
      // processed.
      _CustomLookupFields.Clear();
      foreach (CustomColumn custCol in columns.Where(col => col.CustomType.IsForeignEntity))
      {
        if (custCol.CustomType.ImitationType == typeof(LookupValue))
        {
          var lookup = GetEntityMirrorLookup(custCol, out var dbset);
          _CustomLookupFields.Add(custCol, new CustomFieldForeignEntityEditEventArgs(lookup, custCol.DisplayName, dbset));
        }
        else
        {
          throw new NotImplementedException();
        }
      }

      // Assigning a non-null list before BuildQueries keeps the CustomColumns getter from starting
      // another initialization while the queries are generated.
      this.CustomColumns = columns.ToList();

      return this.BuildQueries();
    }

    private QueryBag BuildQueries()
    {
      var createSQL = "";

      var retrieveSQL = "";

      var updateSQL = "";

      var deleteSQL = "";

      var retrieveByIDSQL = "";

      var bulkImportSQL = "";
      var bulkImportNoIdentitySQL = "";

      // Create
      createSQL = _LanguageService.CreateEntity(EntityInitializer, false, this.CustomColumns);

      // Retrieve
      retrieveSQL = _LanguageService.RetrieveEntities(EntityInitializer, false, this.CustomColumns);

      // Update
      updateSQL = _LanguageService.UpdateEntity(EntityInitializer, this.CustomColumns);

      // Delete
      deleteSQL = _LanguageService.DeleteEntity(EntityInitializer, this.CustomColumns);

      // Retrieve By ID
      retrieveByIDSQL = _LanguageService.RetrieveByID(EntityInitializer, this.CustomColumns);

      // Bulk Import
      bulkImportSQL = _LanguageService.CreateEntity(EntityInitializer, true, this.CustomColumns);

      // Bulk Import without identity column
      bulkImportNoIdentitySQL = _LanguageService.CreateEntity(EntityInitializer, true, this.CustomColumns);

      // Both bulk statements come from the same CreateEntity call with its bulk flag set; the
      // second constructor argument is passed empty. Conductors read the stored bag.
      _Queries = new QueryBag(createSQL, "", retrieveSQL, updateSQL, deleteSQL, retrieveByIDSQL,
                              bulkImportSQL, bulkImportNoIdentitySQL);
      return _Queries;
    }
    #endregion

    #region Conductors

    /// <summary>
    /// A new conductor is created on every access, so each one sees the queries and columns of the
    /// latest initialization.
    /// </summary>
    protected override DBSetCreate<CustomFieldTableInstance> CreateConductor => new CustomFieldCreate(_Queries, this, ConnectionProvider, _LanguageService, CrudBuilders, EntityInitializer, CustomFields, DBContext);

    protected override DBSetUpdate<CustomFieldTableInstance> UpdateConductor => new CustomFieldUpdate(_Queries, this, ConnectionProvider, _LanguageService, CrudBuilders, EntityInitializer, CustomFields, DBContext);

    /// <summary>
    /// The retrieve conductor also receives the host set and the lookup dictionary in addition to
    /// the columns and queries.
    /// </summary>
    protected override DBSetRetrieve<CustomFieldTableInstance> RetrieveConductor => new CustomFieldRetrieve(HostDBSet, ConnectionProvider, this, CustomColumns, _CustomLookupFields, _Queries, _LanguageService, CrudBuilders, EntityInitializer, CustomFields, DBContext);
    #endregion

    public IEntityDBInitializer LookupInitializer(ICustomColumn lookupColumn)
    {
      TableAttribute lookupTable = lookupColumn.LookupTable;
      // Builds the initializer that maps CustomLookupValue onto the table the lookup column points
      // to.
      return EntityDBInitializer.GetOrCreate(typeof(CustomLookupValue), _LanguageService, null, lookupTable);
    }
    private EntityMirrorLookup<CustomLookupValue> GetEntityMirrorLookup(CustomColumn pairDefinition, out IDBSet dbSet)
    {
      TableAttribute lookupTable = pairDefinition.LookupTable;
      EntityDBInitializer entityInitializer = EntityDBInitializer.GetOrCreate(typeof(CustomLookupValue), _LanguageService, null, lookupTable);
      // Each lookup column gets its own DBSet over its lookup table on this set's connection.
      var ds = new DBSet<CustomLookupValue>(this.ConnectionProvider, _LanguageService, entityInitializer);
      dbSet = ds;
      EntityMirrorLookup<CustomLookupValue> lookup = new EntityMirrorLookup<CustomLookupValue>(ds);
      lookup.LookupName = pairDefinition.DisplayName;
      // Every value gets a back-reference to the lookup that holds it, which
      // CustomLookupValue.Values returns.
      foreach (CustomLookupValue lkup in lookup)
      {
        lkup.SetValues(lookup);
      }
      // The back-references are reassigned after each refresh so that values loaded by the refresh
      // get them too.
      lookup.Refreshed += (sender, args) =>
              {
                foreach (CustomLookupValue lkup in lookup)
                {
                  lkup.SetValues(lookup);
                }
              };
      return lookup;
    }

    public CustomFieldTableInstance Default()
    {
      // Initialization has to run first so that columns and lookups are available for the new
      // instance.
      EnsureInitialized();
      var tableInstance = new CustomFieldTableInstance(CustomColumns, _CustomLookupFields, ConnectionProvider)
      {
        ID = -1,
        CustomColumns = this.CustomColumns,
        CustomDBSet = this
      };
      tableInstance.CustomFields = tableInstance.DataPairs.Select(de => de.Data);
      return tableInstance;
    }

    public bool DataRowContainsCustomFields(DataRow dr)
    {
      this.EnsureInitialized();
      // Returns false at the first custom column whose name is missing from the row's table; with
      // no custom columns it returns true.
      foreach(CustomColumn pair in this.CustomColumns)
      {
        if(!dr.Table.Columns.Contains(pair.Name))
        {
          return false;
        }
      }
      return true;
    }

    #region ICustomFieldDBSet

    ICustomFieldTableInstance ICustomFieldsDBSet.ToEntity(DataRow dr, bool enforceColumnPropertyPresence)
    {
      return this.ToEntity(dr, enforceColumnPropertyPresence);
    }

    ICustomFieldTableInstance ICustomFieldsDBSet.Retrieve(int id, bool populateCollections, DbTransaction transaction)
    {
      return Retrieve(id, populateCollections, transaction);
    }

    ICustomFieldTableInstance ICustomFieldsDBSet.Default()
    {
      return this.Default();
    }
    #endregion

    /// <summary>
    /// Pairs a column definition with the property instance created for it, in the order of the
    /// columns.
    /// </summary>
    internal class DefDataPair
    {
      public DefDataPair(ICustomColumn def, PropertyInstanceBase data)
      {
        Definition = def;
        Data = data;
      }

      public ICustomColumn Definition { get; }

      public PropertyInstanceBase Data { get; }
    }
  }
}
