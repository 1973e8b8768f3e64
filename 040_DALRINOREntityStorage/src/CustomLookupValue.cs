/*
 * Represents one entry of a custom lookup table, with ID, description and abbreviation, and ties
 * it to the EntityMirrorLookup that holds it. CustomFieldsDBSet loads these through a DBSet over
 * the lookup column's table and calls SetValues on each, so Values points back at that lookup.
 * Storage context and DBSet are attached through one of the InitializeStorageContext overloads.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Data;
using System.Data.Common;
using System.Reflection;
using DALRINOR.Common.DB.PCL;
using DALRINOR.Common.DB.PCL.CustomFields;

namespace DALRINOR.Entity.Storage
{
  public sealed class CustomLookupValue : EntityMirrorLookupValue<CustomLookupValue>, IDatabaseEntity, ICustomLookupValue
  {
    #region ctor

    public CustomLookupValue()
    {
    }

    /// <summary>
    /// Takes description, abbreviation and id in that order; the constructor further down takes the
    /// same values with id first.
    /// </summary>
    public CustomLookupValue(string description, string abbreviation, int id)
    {
      Description = description;
      Abbreviation = abbreviation;
      ID = id;
    }

    internal void SetValues(EntityMirrorLookup<CustomLookupValue> lookup)
    {
      // Sets the owning lookup that Values returns; CustomFieldsDBSet calls this after loading and
      // after each refresh.
      LookupHookup = lookup;
    }

    public CustomLookupValue(int id, string description, string abbreviation)
    {
      Description = description;
      Abbreviation = abbreviation;
      ID = id;
    }

    #endregion

    #region IDatabaseEntity

    public void InitializeStorageContext(IStorageContext storageContext, IDBSet dbSet)
    {
      StorageContext = storageContext;
      DBSet = dbSet;
    }
    public void InitializeStorageContext (IDBSet dbSet)
    {
      // Takes the storage context from the given set's own DBContext.
      StorageContext = dbSet.DBContext;
      DBSet = dbSet;
    }
    public void InitializeStorageContext(IStorageContext storageContext)
    {
      StorageContext = storageContext;
      // Finds the DBSet through the TableAttribute on this class, looked up by reflection on the
      // runtime type.
      DBSet = storageContext.GetDBSet(this.GetType().GetCustomAttribute<TableAttribute>());
    }
    public void InitializeStorageContext(IStorageContext storageContext, TableAttribute table)
    {
      this.StorageContext = storageContext;
      // Resolves the DBSet from an explicitly given table rather than from this class's attribute.
      this.DBSet = storageContext.GetDBSet(table);
    }

    #endregion

    public override IEnhancedLookup<EnhancedLookupValue> Values => LookupHookup;

    #region Properties

    #region Defaults

    public static CustomLookupValue Undefined(EntityMirrorLookup<CustomLookupValue> lookup = null)
    {
      // ID 0 with a fixed "Undefined" description serves as an entry for no selection, optionally
      // attached to a lookup.
      return new CustomLookupValue()
      {
        ID = 0,
        Description = "Undefined",
        Abbreviation = "Undef",
        LookupHookup = lookup
      };
    }

    #endregion Defaults

    #region ID

    /// <summary>
    /// The key is marked as an identity column, so its value is produced by the database when a row
    /// is created.
    /// </summary>
    [Key]
    [IdentityAttribute(true)]
    [ColumnAttribute("ID", SqlDbType.Int)]
    [Browsable(false)]
    public override int ID
    {
      get => base.ID;
      set => base.ID = value;
    }

    #endregion ID

    #region Description

    [ColumnAttribute("Description", SqlDbType.VarChar, 100)]
    public override string Description
    {
      get => base.Description;
      set => base.Description = value;
    }

    #endregion Description

    #region Abbreviation

    [Browsable(true)]
    [ColumnAttribute("Abbreviation", SqlDbType.VarChar, 15)]
    [StringLength(15, MinimumLength = 0)]
    public override string Abbreviation
    {
      get => base.Abbreviation;
      set => base.Abbreviation = value;
    }

    #endregion Abbreviation

    #endregion Properties

    #region Methods
    public override void DatabaseStateInitialized() { }

    [Browsable(false)]
    public string DisplayValue => Description;

    public void Save(DbTransaction transaction)
    {
    }

    public event EventHandler Saved;

    public void Save()
    {
    }

    public void Delete()
    {
    }

    public void Undo()
    {
    }

    [Browsable(false)]
    public bool IsDirty { get; }

    [Browsable(false)]
    public IStorageContext StorageContext { get; private set; }

    [Browsable(false)]
    public bool ShowNonEditWindowFeatures { get; set; }

    public void Dispose()
    {
    }
    #endregion
  }
}
