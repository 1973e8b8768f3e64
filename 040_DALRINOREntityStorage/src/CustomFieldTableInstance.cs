/*
 * Holds one row of an entity's custom-field values as a list of property instances, one per custom
 * column, and tracks whether any of them changed. CustomFieldsDBSet creates these instances and
 * passes in the columns and the lookup data for lookup columns; Default also assigns itself as
 * CustomDBSet. Methods that add columns, edit columns or create lookup values forward to that set
 * and its host. Each field's PropertyChanged is subscribed through the CustomFields setter, so a
 * change to a field's ValueAsObject flips IsDirty and raises DirtyStateChanged. Values are read
 * and written by property name through the indexer.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Data;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using DALRINOR.Common.DB.PCL;
using DALRINOR.Common.DB.PCL.CustomFields;
using DALRINOR.Common.PCL;

namespace DALRINOR.Entity.Storage
{
  [System.Diagnostics.DebuggerDisplay("Source={SourceTable.Schema}.{SourceTable.Name}, Count={Count}")]
  public class CustomFieldTableInstance : IEntityModel, INotifyPropertyChanged, ICustomFieldTableInstance
  {
    [Browsable(false)]
    [ColumnAttribute("Guid", SqlDbType.VarChar, 36)]
    public string Guid { get; set; } = System.Guid.NewGuid().ToString();

    private bool _IsDirty;
    #region CustomFields
    private IEnumerable<PropertyInstanceBase> _CustomFields = new List<PropertyInstanceBase>();
    #endregion

    public CustomFieldTableInstance()
    {
      // Each instance gets its own random key at construction, independent of the Guid property,
      // which is also generated fresh here.
      InstanceKey = System.Guid.NewGuid().ToString();
    }

    /// <summary>
    /// One field per custom column, made by the column's type; a lookup column gets the lookup
    /// loaded for it.
    /// </summary>
    public CustomFieldTableInstance(IEnumerable<ICustomColumn> customColumns,
      Dictionary<ICustomColumn, CustomFieldForeignEntityEditEventArgs> lookups, IDBConnectionProvider connectionProvider) : this()
    {
      CustomColumns = customColumns;
      // Definitions and field instances are kept side by side in DataPairs, in column order; a
      // column missing from the lookups dictionary gets a null lookup passed to its type's
      // factory.
      DataPairs = customColumns.Select(col => new CustomFieldsDBSet.DefDataPair(col,
        ((CustomType)col.CustomType).CreatePropertyInstance(col, lookups.TryGetValue(col, out var lookup) ? lookup : null))).ToList();
      // Assigning through the property, not the field, is what subscribes to each new field's
      // change notifications.
      CustomFields = DataPairs.Select(pair => pair.Data).ToList();
    }

    public IEnumerable<ICustomColumn> CustomColumns { get; internal set; }

    public IEnumerable<PropertyInstanceBase> CustomFields
    {
      get => _CustomFields;
      // Handlers are removed from the old fields before the new ones are wired up, so replaced
      // fields can no longer mark this instance dirty.
      set
      {
        foreach (var cf in _CustomFields)
        {
          cf.PropertyChanged -= Custom_PropertyChanged;
        }
        _CustomFields = value;
        foreach (var cf in _CustomFields)
        {
          cf.PropertyChanged += Custom_PropertyChanged;
        }
        OnPropertyChanged(nameof(CustomFields));
      }
    }

    [Key]
    [IdentityAttribute(false)]
    [ColumnAttribute("ID", SqlDbType.Int)]
    public int ID { get; set; }

    public string InstanceKey { get; }

    [SuppressMessage("ReSharper", "CheckForReferenceEqualityInstead.1")]
    public bool IsDirty
    {
      get => _IsDirty;
      set
      {
        if (_IsDirty != value)
        {
          _IsDirty = value;
          OnDirtyStateChanged();
        }
      }
    }

    public TableAttribute SourceTable { get; set; }

    #region ICustomFieldTableInstance

    int IEntityModel.ID { get => this.ID; set => this.ID = value; }

    /// <summary>
    /// Needed by AddCustomField, CreateLookupValue, EditCustomFields and the lookup loaders; the
    /// public constructor leaves it unset and Default assigns it.
    /// </summary>
    internal CustomFieldsDBSet CustomDBSet { get; set; }

    public async Task<ICustomColumn> AddCustomField(string seedName, bool noInterface = false)
    {
      var customCol = await CustomDBSet.HostDBSet.CustomFieldHelper.AddCustomField(seedName, noInterface);
      // The set is rebuilt only when a column was actually added. Only the set's columns, lookups
      // and queries are refreshed; this instance's own fields stay as they were.
      if (customCol != null)
      {
        CustomDBSet.ReInitialize();
      }

      return customCol;
    }

    public ICustomLookupValue CreateLookupValue(ICustomColumn propInfoCustomColumn, string fieldName)
    {
      // The abbreviation is cut to at most 15 characters to fit the Abbreviation column of
      // CustomLookupValue, e.g. "Northern Region Office" (22 characters) becomes "Northern
      // Region".
      var length = fieldName.Length > 15 ? 15 : fieldName.Length;

      var abbreviation = fieldName.Substring(0, length);
      var lookupValue = new CustomLookupValue()
      {
        Description = fieldName,
        Abbreviation = abbreviation
      };
      // Throws when the column has no registered lookup, i.e. it is not a lookup column of the
      // set.
      var custFieldData = CustomDBSet.LoadCustomFieldLookupEditEventArgs(propInfoCustomColumn);
      // The lookup writes the new value through its own DBSet and the returned object replaces the
      // local one.
      lookupValue = ((EntityMirrorLookup<CustomLookupValue>)custFieldData.Lookup).Create(ref lookupValue);

      return lookupValue;
    }

    public void DatabaseStateInitialized()
    {
    }

    public bool IsDatabaseStateInitialized { get; }

    public async Task EditCustomFields()
    {
      await CustomDBSet.HostDBSet.CustomFieldHelper.EditCustomFields();
      // Unlike AddCustomField, the set is rebuilt unconditionally after editing.
      CustomDBSet.ReInitialize();
    }

    internal List<CustomFieldsDBSet.DefDataPair> DataPairs { get; }

    public PropertyInstanceBase FieldInstanceForColumn(ICustomColumn custColumn)
    {
      // Matches the field's Label against the column's DisplayName; First throws when no field
      // matches and takes the earliest when several share a label.
      return _CustomFields.First(cf => cf.Label == custColumn.DisplayName);
    }

    public object this[string propertyName]
    {
      // Both getter and setter look the field up by PropertyName and throw when no field has that
      // name.
      get => _CustomFields.First(pib => pib.PropertyName == propertyName).ValueAsObject;
      set => _CustomFields.First(pib => pib.PropertyName == propertyName).ValueAsObject = value;
    }

    public CustomFieldForeignEntityEditEventArgs LoadCustomFieldLookupEditEventArgs(CustomColumn propInfoCustomColumn)
    {
      return CustomDBSet.LoadCustomFieldLookupEditEventArgs(propInfoCustomColumn);
    }

    public CustomFieldForeignEntityEditEventArgs TryLoadCustomFieldLookupEditEventArgs(ICustomColumn propInfoCustomColumn)
    {
      return CustomDBSet.TryLoadCustomFieldLookupEditEventArgs(propInfoCustomColumn);
    }

    #endregion

    #region ICustomFieldsProperty


    #region Foreign Entity Lookup
    public event EventHandler<CustomFieldForeignEntityEditEventArgs> LookupEditRequested;
    #endregion
    #region Change Tracking
    public event EventHandler DirtyStateChanged;
    #endregion


    #endregion
    #region Helpers

    private void Custom_PropertyChanged(object sender, PropertyChangedEventArgs e)
    {
      // Only changes to the stored value count as edits; other property notifications from a field
      // leave the dirty flag alone.
      if (e.PropertyName == nameof(PropertyInstanceBase.ValueAsObject))
      {
        IsDirty = true;
      }
    }

    /// <summary>
    /// Used by the DebuggerDisplay attribute on the class; it re-enumerates the fields on each
    /// call.
    /// </summary>
    private int Count => _CustomFields.Count();

    protected virtual void OnDirtyStateChanged()
    {
      EventHandler handler = DirtyStateChanged;
      handler?.Invoke(this, EventArgs.Empty);
    }

    protected virtual void OnLookupEditRequested(CustomFieldForeignEntityEditEventArgs e)
    {
      EventHandler<CustomFieldForeignEntityEditEventArgs> handler = LookupEditRequested;
      handler?.Invoke(this, e);
    }
    #endregion
    #region Events
    public event PropertyChangedEventHandler PropertyChanged;

    protected virtual void OnPropertyChanged([CallerMemberName] string propertyName = null)
    {
      PropertyChangedEventHandler handler = PropertyChanged;
      handler?.Invoke(this, new PropertyChangedEventArgs(propertyName));
    }

    #endregion
  }
}
