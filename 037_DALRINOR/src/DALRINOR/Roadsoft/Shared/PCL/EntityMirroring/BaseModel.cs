/*
 * Gives database-backed entity models a common base that persists through the DBSet<T> passed to
 * the constructor, tracks unsaved changes and keeps a per-row custom-field record in step with its
 * table definition. Property setters report through OnPropertyChanged, which sets IsDirty unless
 * the name is in _NonDirtyingPropertyChangedList; loading, Save, Update and Undo clear it again.
 * Save and Update create the row while ID is still -1 and update it otherwise. The constructor
 * subscribes to the custom-field definition event, whose handler reloads CustomData by ID, and a
 * custom-field record turning dirty also marks the model dirty. Dispose detaches those handlers
 * and clears the events, after which several members throw ObjectDisposedException or return
 * early.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Data;
using System.ComponentModel.DataAnnotations;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using DependencyAttribute = DALRINOR.Common.Extensions.PCL.DependencyAttribute;
using System.ComponentModel;
using System.Linq;
using System.Linq.Expressions;
using System.Data.Common;
using DALRINOR.Common.DB.PCL;
using DALRINOR.Common.DB.PCL.CustomFields;
using DALRINOR.Common.DB.PCL.DAL;
using DALRINOR.Common.Extensions.PCL;
using DALRINOR.Common.PCL;
using DALRINOR.Entity;
using DALRINOR.Entity.Storage;
using DALRINOR.Entity.View.CopyPaste;
using DisplayAttribute = System.ComponentModel.DataAnnotations.DisplayAttribute;

namespace DALRINOR.Roadsoft.Shared.PCL.EntityMirroring
{
    /// <summary>
    /// T is the concrete subclass itself, so the base can cast this to T when handing itself to
    /// DBSet&lt;T&gt; and can build T with its parameterless constructor for Defaults.
    /// </summary>
    public abstract class BaseModel<T> : IMirrorableEntity, ISelectable, IEntityModel, IDatabaseEntity, IDisplayModel, INotifyPropertyChanged, IDisposable, IInstanceDataEntity, IDefaultableType where T : BaseModel<T>, IEntityModel, IDatabaseEntity, new()
    {
        #region properties
        [Browsable(false)]
        public virtual LDCDataCycleState<T> DataState
        {
            get
            {
                if (_DataState == null)
                {
                    _DataState = new LDCDataCycleState<T>(_DBSet, (T) this, (state) => state.IsNew);
                }

                return _DataState;
            }
        }
        private LDCDataCycleState<T> _DataState;

        [Browsable(false)]
        public bool ShowNonEditWindowFeatures
        {
            get { return _ShowNonEditWindowFeatures; }
            // This name is not in the non-dirtying list, so toggling the flag also sets IsDirty.
            set { _ShowNonEditWindowFeatures = value; OnPropertyChanged("ShowNonEditWindowFeatures"); }
        }
        private bool _ShowNonEditWindowFeatures = true;

        [Browsable(false)]
        protected BaseModel(DBSet<T> dbSet, IModuleSettingsPortable moduleSettings)
        {
            // These names must be registered before any setter below runs: HasCustomFields and
            // AllowCustomization raise notifications during construction, and without the list a
            // new model would start out dirty.
            _NonDirtyingPropertyChangedList.Add("IsDirty");
            _NonDirtyingPropertyChangedList.Add("IsSelected");
            _NonDirtyingPropertyChangedList.Add(nameof(DisplayFieldCustomizationCommand));
            _NonDirtyingPropertyChangedList.Add(nameof(HasCustomFields));
            _NonDirtyingPropertyChangedList.Add(nameof(AllowCustomization));
            ModuleSettings = moduleSettings;
            _DBSet = dbSet;
            StorageContext = ((DBSetInternal<T>)dbSet).DBContext;
            // The HasCustomFields setter also recomputes DisplayFieldCustomizationCommand from
            // AllowCustomization, which is still true at this point.
            HasCustomFields = _DBSet.CustomFields.HasCustomFields;
            if (HasCustomFields)
            {
                // The edit command exists only when custom fields exist; otherwise
                // EditCustomFields stays null.
                EditCustomFields = new WinCommand(
                    async (o) => await _DBSet.CustomFields.EditCustomFields(),
                    (o) => true);
            }

            // With the default SQL implementation customization is switched off, and that setter
            // recomputes DisplayFieldCustomizationCommand to false.
            if (dbSet.ConnectionProvider.Implementation == SqlImplementation.Default)
            {
                AllowCustomization = false;
            }

            if (HasCustomFields)
            {
                _DBSet.CustomFields.CustomFieldsDefinitionChanged += OnCustomFieldsOnCustomFieldsDefinitionChanged;
            }
        }

        [Browsable(false)]
        public bool IsDisposed { get; private set; }

        /// <summary>
        /// A second call returns at once. Handlers are detached first, then IsDisposed is set and
        /// subscriber lists are cleared, and Disposed is raised through OnDisposed before it too is
        /// cleared, so its listeners still hear of the disposal.
        /// </summary>
        public virtual void Dispose()
        {
            if (IsDisposed)
            {
                return;
            }

            // Detaching removes the DBSet's custom-field object's reference to this model through
            // the handler delegate.
            _DBSet.CustomFields.CustomFieldsDefinitionChanged -= OnCustomFieldsOnCustomFieldsDefinitionChanged;
            if (_CustomFields != null)
            {
                _CustomFields.DirtyStateChanged -= _CustomFields_DirtyStateChanged;
            }

            IsDisposed = true;
            ModuleSettings = null;
            _StackTrace = null;
            _CreatedStackTrace = null;
            PropertyChanged = null;
            Saved = null;
            IsSelectedChanged = null;
            CustomFieldsDefinitionChanged = null;
            CustomFieldDataChanged = null;
            OnDisposed();
            Disposed = null;
        }

        public event EventHandler Disposed;

        /// <summary>
        /// Reaches here from LookupEditRequested on the current custom-field record and hands the
        /// request to the overridable method.
        /// </summary>
        private void OnCustomFieldsOnLookupEditRequested(object sender, CustomFieldForeignEntityEditEventArgs args)
        {
            if (IsDisposed)
            {
                throw new ObjectDisposedException($"{nameof(T)} ID: {ID} Guid: {Guid}");
            }

            OnCustomFieldsLookupEditRequested(args);
        }

        /// <summary>
        /// Reloads CustomData for a changed custom-field definition: a stored row (ID &gt; 0)
        /// retrieves its record by ID and an unstored one gets a fresh default record.
        /// CustomFieldDefinitionChangeInProgress stays true throughout and the finally block resets
        /// it even on failure; exceptions are shown through PortableUtils.DisplayException and do
        /// not reach the event raiser.
        /// </summary>
        private void OnCustomFieldsOnCustomFieldsDefinitionChanged(object sender, CustomFieldsDefinitionChangedEventArgs args)
        {
            if (IsDisposed)
            {
                return;
            }

            try
            {
                CustomFieldDefinitionChangeInProgress = true;
                if (ID > 0)
                {
                    // If we are actually bound to the table, we do not want to unintentionally clobber data.
                    try
                    {
                        CustomData = (CustomFieldTableInstance) _DBSet.CustomFields.CustomFieldsDBSet.Retrieve(ID);

                    }
                    catch (Exception e)
                    {
                        // If we actually have a record, this may be a problem, otherwise we can safely ignore.
                        if (_DBSet.Where(t => t.ID == this.ID).Any())
                        {
                            throw e;
                        }
                    }
                }
                else
                {
                    CustomData = ((CustomFieldsDBSet)_DBSet.CustomFields.CustomFieldsDBSet).Default();
                }

                // Raised only after CustomData has been replaced, so listeners see the new record.
                OnCustomFieldsChanged(args);
            }
            catch (Exception e)
            {
                PortableUtils.DisplayException(e);
            }
            finally
            {
                CustomFieldDefinitionChangeInProgress = false;
            }
        }

        public event EventHandler CustomFieldDataChanged;

        [Browsable(false)]
        public ICustomFieldTableInstance CustomData
        {
            get
            {
                if (_CustomFields == null)
                {
                    CustomData = ((CustomFieldsDBSet)_DBSet.CustomFields.CustomFieldsDBSet).Default();
                }

                return _CustomFields;
            }
            set
            {
                if (IsDisposed)
                {
                    throw new ObjectDisposedException($"{nameof(T)} ID: {ID} Guid: {Guid}");
                }

                // Handlers move from the old record to the new one, so only the current record can
                // mark this model dirty or request lookup edits.
                if (_CustomFields != null)
                {
                    _CustomFields.DirtyStateChanged -= _CustomFields_DirtyStateChanged;
                    _CustomFields.LookupEditRequested -= OnCustomFieldsOnLookupEditRequested;
                }

                // The value must be a CustomFieldTableInstance or null; any other implementation
                // makes the cast throw InvalidCastException.
                _CustomFields = (CustomFieldTableInstance)value;
                if (_CustomFields != null)
                {
                    // Reading Guid here generates one if the model has none yet, so attaching a
                    // record fixes the model's Guid.
                    _CustomFields.Guid = Guid;
                    _CustomFields.DirtyStateChanged += _CustomFields_DirtyStateChanged;
                    _CustomFields.LookupEditRequested += OnCustomFieldsOnLookupEditRequested;
                }

                OnCustomFieldDataChanged();
            }
        }

        /// <summary>
        /// Only a change to dirty is passed on; a record becoming clean leaves the model's IsDirty
        /// as it is.
        /// </summary>
        private void _CustomFields_DirtyStateChanged(object sender, EventArgs e)
        {
            if (IsDisposed)
            {
                throw new ObjectDisposedException($"{nameof(T)} ID: {ID} Guid: {Guid}");
            }

            if (_CustomFields.IsDirty)
            {
                IsDirty = true;
            }
        }

        [Key]
        [Display(Order = -1)]
        [Identity(true)]
        [Column("ID", SqlDbType.Int)]
        [Browsable(false)]
        [ShapeField(DRAROVELFieldType.gisFieldTypeNumber, 9, 0, true, "ID")]
        public virtual int ID
        {
            get
            {
                return _ID;
            }
            set
            {
                if (_ID != value)
                {
                    _ID = value;
                    // ID is not in the non-dirtying list, so assigning a new ID marks the model
                    // dirty; Save clears the flag afterward.
                    OnPropertyChanged("ID");
                }
            }
        }
        private int _ID = -1;

        [Browsable(false)]
        public bool IsDatabaseStateInitialized { get; private set; }

        /// <summary>
        /// If it has been populated from the Id, a request to the DDB has been made and it should automatically set the state to initialized once the data has been populated.
        /// If this has not been set to true after accessing the DDB, there is a chance that the item was not populated from the DDB all all from other means 
        /// (such as a greative caching mechanism that also populates db related values)
        /// </summary>
        public virtual void DatabaseStateInitialized()
        {
            if (IsDisposed)
            {
                throw new ObjectDisposedException($"{nameof(T)} ID: {ID} Guid: {Guid}");
            }

            IsDirty = false;
            IsDatabaseStateInitialized = true;
        }

        public event EventHandler Saved;

        /// <summary>
        /// Saved up to the storage.  If the item is not yet in storage, create it, if the item is in storage, update it.
        /// </summary>
        public virtual void Save()
        {
            Save(null);
        }

        /// <summary>
        /// Create or Update is chosen by ID == -1 and runs in the given transaction, which is null
        /// when called through Save(). IsDirty is cleared and Saved raised only if the DBSet call
        /// returns without throwing.
        /// </summary>
        public void Save(DbTransaction transaction)
        {
            if (ID == -1)
            {
                _DBSet.Create((T)this, transaction);
            }
            else
            {
                _DBSet.Update((T)this, transaction);
            }

            IsDirty = false;
            OnSaved();
        }

        /// <summary>
        /// Deprecated, please use Save
        /// </summary>
        public virtual void Update()
        {
            if (IsDisposed)
            {
                throw new ObjectDisposedException($"{nameof(T)} ID: {ID} Guid: {Guid}");
            }

            if (ID == -1)
            {
                _DBSet.Create((T)this);
            }
            else
            {
                _DBSet.Update((T)this);
            }

            IsDirty = false;
        }

        public virtual void Delete()
        {
            _DBSet.Delete((T)this);
        }

        /// <summary>
        /// The DBSet restores this instance's values, and IsDirty is then cleared because those
        /// assignments went through the setters.
        /// </summary>
        public virtual void Undo()
        {
            _DBSet.Revert((T)this);
            IsDirty = false;
        }

        #region StorageContext

        public void InitializeStorageContext(IStorageContext storageContext, IDBSet dbSet)
        {
            StorageContext = storageContext;
            DBSet = dbSet;
        }

        public void InitializeStorageContext(IDBSet dbSet)
        {
            StorageContext = dbSet.DBContext;
            DBSet = dbSet;
        }

        public void InitializeStorageContext(IStorageContext storageContext)
        {
            StorageContext = storageContext;
            // The table comes from the TableAttribute on the runtime type, so a subclass without
            // that attribute passes null to GetDBSet.
            DBSet = storageContext.GetDBSet(GetType().GetCustomAttribute<TableAttribute>());
        }

        public void InitializeStorageContext(IStorageContext storageContext, TableAttribute table)
        {
            StorageContext = storageContext;
            DBSet = storageContext.GetDBSet(table);
        }
        #endregion
        #endregion
        #region privates and protecteds definitions
        [Browsable(false)]
        public IDBSet DBSet
        {
            get { return _DBSet; }
            set { }
        }
        protected readonly DBSet<T> _DBSet;

        [Browsable(false)]
        public virtual bool IsDirty
        {
            get
            {
                return _IsDirty;
            }
            // Notifies only on an actual change; "IsDirty" is in the non-dirtying list, so the
            // notification does not set the flag again.
            protected set
            {
                if (_IsDirty != value)
                {
                    _IsDirty = value;
                    OnPropertyChanged("IsDirty");
                }
            }
        }
        private bool _IsDirty;
        

        /// <summary>
        /// Current custom-field record; it is assigned only through the CustomData setter so that
        /// event wiring stays consistent.
        /// </summary>
        private CustomFieldTableInstance _CustomFields;

        private bool _DiplayFieldCustomizationCommand;

        private bool _IsSelected;

        private StackTrace _CreatedStackTrace;

        private string _StackTrace;

        #endregion
        #region common
        [Browsable(false)]
        public bool CustomFieldDefinitionChangeInProgress { get; private set; }

        [Browsable(false)]
        public bool DisplayCustomFields { get; } = true;

        Action<object, CustomFieldForeignEntityEditEventArgs> IInstanceDataEntity.EditCustomFieldLookup
        {
            get { return EditCustomFieldLookup; }
            set { EditCustomFieldLookup = value; }
        }


        #region overrides
        [Browsable(false)]
        public abstract string DisplayValue { get; }

		#endregion overrides
		#region StorageContext

		/// <summary>
		/// Property names that notify without dirtying the model; subclasses can add their own
		/// names.
		/// </summary>
		protected readonly List<string> _NonDirtyingPropertyChangedList = new List<string>();

        [Browsable(false)]
        public IStorageContext StorageContext { get; private set; }

        public event PropertyChangedEventHandler PropertyChanged;

        event PropertyChangedEventHandler INotifyPropertyChanged.PropertyChanged
        {
            add { this.PropertyChanged += value; }
            remove { this.PropertyChanged -= value; }
        }

        /// <summary>
        /// Any name not in _NonDirtyingPropertyChangedList sets IsDirty before listeners are told.
        /// Through CallerMemberName, a call from a setter with no argument uses that property's
        /// name. After disposal nothing is raised.
        /// </summary>
        protected virtual void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            if (IsDisposed)
            {
                return;
            }

            if (!_NonDirtyingPropertyChangedList.Contains(propertyName))
            {
                IsDirty = true;
            }

            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        protected virtual void OnCustomFieldsChanged(CustomFieldsDefinitionChangedEventArgs args)
        {
            CustomFieldsDefinitionChanged?.Invoke(this, args);
        }

        protected virtual void OnCustomFieldsLookupEditRequested(CustomFieldForeignEntityEditEventArgs args)
        {
            // A custom-field lookup edit cannot proceed without a handler, so a missing
            // EditCustomFieldLookup throws.
            if (EditCustomFieldLookup == null)
            {
                throw new NullReferenceException($"An action handler for {nameof(EditCustomFieldLookup)} must be set before editing custom fields.");
            }

            EditCustomFieldLookup(this, args);
        }

        protected virtual void OnCustomFieldDataChanged()
        {
            CustomFieldDataChanged?.Invoke(this, EventArgs.Empty);
        }



        #endregion
        #region selected
        public bool IsSelected
        {
            get
            {
                return _IsSelected;
            }
            // IsSelectedChanged fires before PropertyChanged, and "IsSelected" is in the
            // non-dirtying list, so selecting a model never dirties it.
            set
            {
                if (_IsSelected != value)
                {
                    _IsSelected = value;
                    OnIsSelectedChanged();
                    OnPropertyChanged("IsSelected");
                }
            }
        }

        IDefaultableType IDefaultableType.Defaults
        {
            get { return Defaults; }
        }

        public event EventHandler IsSelectedChanged;

        protected virtual void OnIsSelectedChanged()
        {
            IsSelectedChanged?.Invoke(this, EventArgs.Empty);
        }
        #endregion

        protected virtual void OnDisposed()
        {
            Disposed?.Invoke(this, EventArgs.Empty);
        }

        protected virtual void OnSaved()
        {
            Saved?.Invoke(this, EventArgs.Empty);
        }

        #endregion
        #region data transfer
        [Column("Guid", SqlDbType.VarChar, 36)]
        [Browsable(false)]
        public virtual string Guid
        {
            get
            {
                if (_Guid.IsNullOrEmpty())
                {
                    _Guid = System.Guid.NewGuid().ToString();
                }
                return _Guid;
            }
            set
            {
                if (_Guid == value)
                {
                    return;
                }

                if (!_Guid.IsNullOrEmpty() && IsDatabaseStateInitialized)
                {
                    throw new Exception("Guid cannot be updated after it has been set.");
                }

                _Guid = value;

                OnPropertyChanged("Guid");
            }
        }
        private string _Guid;

        [Browsable(false)]
        public bool UseDefaults
        {
            get
            {
                int i = 0;
                int.TryParse(_DBSet.EntitySettings.GetValue("UseDefaults", 0).ToSafeString(), out i);
                return i != 0;
            }
            set
            {
                int t = (value ? 1 : 0);
                _DBSet.EntitySettings.SetValue("UseDefaults", t);
            }
        }
        private bool _UseDefaults;

        /// <summary>
        /// apply the Default values
        /// </summary>
        public void ApplyDefaultsToModel()
        {
            // Copies the stored default values from entity settings onto this instance.
            DefaultableHelper.ApplyDefaultValues<T>(this, _DBSet.EntitySettings, _DBSet);
        }

        /// <summary>
        /// save the default values
        /// </summary>
        public void SaveDefaults()
        {
            // Writes the shared Defaults instance back to entity settings, so edits to Defaults
            // persist only after this call.
            DefaultableHelper.SaveDefaultable<T>(Defaults, _DBSet.EntitySettings, _DBSet);
        }

        /// <summary>
        /// default field values
        /// </summary>
        [Browsable(false)]
        public T Defaults
        {
            // _Defaults is static, so each closed type T has one defaults instance shared by all
            // its models, filled from entity settings the first time any model reads it.
            get
            {
                if (_Defaults == null)
                {
                    _Defaults = new T();
                    DefaultableHelper.ApplyDefaultValues<T>(_Defaults, _DBSet.EntitySettings, _DBSet);
                }
                return _Defaults;
            }
        }
        [Browsable(false)]
        private static T _Defaults;

        public void CopyData()
        {
            // The DBSet's EntityInitializer must be an EntityDBInitializer for the cast to
            // succeed; Duplicator holds the copied data.
            Duplicator.Copy(this, (EntityDBInitializer)_DBSet.EntityInitializer);
        }

        public void PasteCopiedData()
        {
            // Pasting happens only when Duplicator has copied data for T; otherwise the user sees
            // a message instead.
            if (HasCopiedData)
            {
                Duplicator.Paste(this, (EntityDBInitializer)_DBSet.EntityInitializer);
            }
            else
            {
                DALRINOR.Entity.View.Core.UIHelper.MessageBox.Show("There is no data to paste, please copy first.");
            }
        }

        [Browsable(false)]
        public bool HasCopiedData
        {
            get { return Duplicator.HasCopyData<T>(); }
        }
        #endregion
        #region module settings access
        /// <summary>
        /// not for entity configuration, this is for our own module specific settings.
        /// </summary>
        [Browsable(false)]
        public IModuleSettingsPortable ModuleSettings { get; private set; }
        #endregion
        #region Instance customization
        [Browsable(false)]
        public bool HasCustomFields
        {
            get
            {
                return _HasCustomFields;
            }
            // Both this setter and AllowCustomization recompute DisplayFieldCustomizationCommand
            // from the two flags, so either can be set first.
            set
            {
                _HasCustomFields = value;
                DisplayFieldCustomizationCommand = _AllowCustomization && _HasCustomFields;
                OnPropertyChanged("HasCustomFields");
            }
        }
        private bool _HasCustomFields = true;

        [View(ViewType.PropertyGridButton, PropertyGridAppendRule.SortedAppend, 3)]
        [Dependency("DisplayFieldCustomizationCommand", PropertyDependency.Visibility)]
        [DisplayName("Add/Edit Custom Field")]
        [Description("Opens the custom field edit window.")]
        [Display(Order = 10000)]
        public ICTTCommand EditCustomFields { get; }

        [Browsable(false)]
        public bool DisplayFieldCustomizationCommand
        {
            // The getter also requires a non-default SQL implementation. For example, with both
            // flags true but Implementation equal to Default, it reads false.
            get { return _DiplayFieldCustomizationCommand && _DBSet.ConnectionProvider.Implementation != SqlImplementation.Default; }
            set
            {
                _DiplayFieldCustomizationCommand = value;
                OnPropertyChanged("DisplayFieldCustomizationCommand");
            }
        }

        public event EventHandler<CustomFieldsDefinitionChangedEventArgs> CustomFieldsDefinitionChanged;

        [Browsable(false)]
        public bool AllowCustomization
        {
            get { return _AllowCustomization; }
            // The flag notifies first and then recomputes DisplayFieldCustomizationCommand, which
            // notifies in turn; neither notification dirties the model.
            set
            {
                _AllowCustomization = value;
                OnPropertyChanged("AllowCustomization");
                DisplayFieldCustomizationCommand = _AllowCustomization && _HasCustomFields;
            }
        }
        private bool _AllowCustomization = true;

        /// <summary>
        /// Required to integrate with legacy custom field infrastructure.  Will serve as a handoff to the legacy forms to edit the entity
        /// </summary>
        [Browsable(false)]
        public Action<object, CustomFieldForeignEntityEditEventArgs> EditCustomFieldLookup { get; set; }
        #endregion
    }
}
