using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data.Common;
using System.Linq;
using System.Runtime.CompilerServices;
using DALRINOR.Common.DB.PCL;
using DALRINOR.Common.DB.PCL.CustomFields;
using DALRINOR.Common.PCL;

namespace DALRINOR.Entity.Storage
{
    /// <summary>
    /// This is a workaround to hold COM references to C# interface
    /// objects such that the GC doesn't release the objects if they aren't referenced by other objects.
    /// This wraps an ICustomEntityInstance and delegates interface calls to it so that custom data
    /// can be accessed through IDBEntity interface and display models can easily be created
    /// with an entity's Typed Attribute methods.
    /// </summary>
    public abstract class CustomEntityInterfaceHelper : ICustomEntityInstance
    {
        /// <summary>
        /// This keeps a reference to the object itself to prevent it from getting
        /// garbage collected.
        /// </summary>
        private readonly ICustomEntityInstance _CustomEntity;
        /// <summary>
        /// Writes straight to the property instance rather than through the wrapped entity, so only
        /// the property's own setter logic runs. The property must belong to this entity's
        /// CustomData, because nothing checks that here.
        /// </summary>
        public void SetValue(PropertyInstanceBase property, object val)
        {
            property.ValueAsObject = val;
        }
        /// <summary>
        /// Reads the boxed value from the property instance. The caller casts or unboxes it as
        /// needed.
        /// </summary>
        public object GetValue(PropertyInstanceBase property)
        {
            return property.ValueAsObject;
        }

        // ReSharper disable once UnusedMember.Local
        protected T GetValue<T>([CallerMemberName] string propertyName = null)
        {
            // First throws InvalidOperationException when no custom field has a PropertyName equal
            // to the calling member's name. Property names in a derived class must therefore match
            // the custom field names exactly. Because the match is case-sensitive, "Amount" does
            // not find "amount".
            var property = CustomData.CustomFields.First(pib => pib.PropertyName == propertyName);
            // The cast is a direct unbox for value types. A field stored as int and read as
            // GetValue<long> throws InvalidCastException, and a null value read as a non-nullable
            // value type throws NullReferenceException.
            return (T)GetValue(property);
        }

        // ReSharper disable once UnusedMember.Local
        protected void SetValue(object value, [CallerMemberName] string propertyName = null)
        {
            // A table with no custom fields at all fails here with NotImplementedException. That
            // is distinct from a missing name, which fails below with InvalidOperationException.
            if (!CustomData.CustomFields.Any()) throw new System.NotImplementedException();
            
            // CallerMemberName supplies the name of the calling property, so inside a setter named
            // Amount this looks up the field "Amount".
            var property = CustomData.CustomFields.First(pib => pib.PropertyName == propertyName);
            SetValue(property, value);
        }
        #region ICustomEntityInstance

        /// <summary>
        /// Delegate to ICustomEntityInstance
        /// </summary>
        public bool HasCustomFields => _CustomEntity.HasCustomFields;

        /// <summary>
        /// Delegate to ICustomEntityInstance
        /// </summary>
        public bool DisplayCustomFields => _CustomEntity.DisplayCustomFields;

        /// <summary>
        /// Delegate to ICustomEntityInstance
        /// </summary>
        public bool AllowCustomization
        {
            get { return _CustomEntity.AllowCustomization; }
            set { _CustomEntity.AllowCustomization = value; }
        }

        /// <summary>
        /// Delegate to ICustomEntityInstance
        /// </summary>
        public bool CustomFieldDefinitionChangeInProgress => _CustomEntity.CustomFieldDefinitionChangeInProgress;

        /// <summary>
        /// Delegate to ICustomEntityInstance
        /// </summary>
        public event EventHandler CustomFieldDataChanged
        {
            // Handlers are attached to the wrapped instance, so the sender they receive is
            // whatever that instance passes.
            add { _CustomEntity.CustomFieldDataChanged += value; }
            remove { _CustomEntity.CustomFieldDataChanged -= value; }
        }

        /// <summary>
        /// Delegate to ICustomEntityInstance
        /// </summary>
        public event EventHandler<CustomFieldsDefinitionChangedEventArgs> CustomFieldsDefinitionChanged
        {
            add { _CustomEntity.CustomFieldsDefinitionChanged += value; }
            remove { _CustomEntity.CustomFieldsDefinitionChanged -= value; }
        }

        /// <summary>
        /// Delegate to ICustomEntityInstance
        /// </summary>
        public System.Action<object, CustomFieldForeignEntityEditEventArgs> EditCustomFieldLookup
        {
            get { return _CustomEntity.EditCustomFieldLookup; }
            set { _CustomEntity.EditCustomFieldLookup = value; }
        }

        /// <summary>
        /// Delegate to ICustomEntityInstance
        /// </summary>
        public ICustomFieldTableInstance CustomData
        {
            // Replacing CustomData here replaces it on the wrapped entity. The GetValue<T> and
            // SetValue lookups above then search the new table's fields.
            get { return _CustomEntity.CustomData; }
            set { _CustomEntity.CustomData = value; }
        }

        /// <summary>
        /// Delegate to ICustomEntityInstance
        /// </summary>
        public ICTTCommand EditCustomFields => _CustomEntity.EditCustomFields;

        /// <summary>
        /// Delegate to ICustomEntityInstance
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged
        {
            // PropertyChanged subscriptions live on the wrapped entity. Unsubscribing through this
            // wrapper reaches the same handler list.
            add { _CustomEntity.PropertyChanged += value; }
            remove { _CustomEntity.PropertyChanged -= value; }
        }
        #endregion

        #region IDisplayModel

        /// <summary>
        /// Delegate to IDisplayModel
        /// </summary>
        public string DisplayValue => _CustomEntity.DisplayValue;

        #endregion

        #region IDispose

        /// <summary>
        /// Delegate to IDisposable
        /// </summary>
        public void Dispose()
        {
            // Disposing the wrapper disposes the wrapped entity, so the wrapped instance must not
            // be reused after the wrapper is disposed.
            _CustomEntity.Dispose();
        }
        #endregion

        #region IEntityModel

        /// <summary>
        /// Delegate to IEntityModel
        /// </summary>
        public string Guid
        {
            // Identity lives only in the wrapped entity, and this wrapper keeps no copy of it.
            get { return _CustomEntity.Guid; }
            set { _CustomEntity.Guid = value; }
        }

        /// <summary>
        /// Delegate to IEntityModel
        /// </summary>
        public int ID
        {
            get { return _CustomEntity.ID; }
            set { _CustomEntity.ID = value; }
        }

        /// <summary>
        /// Delegate to IEntityModel
        /// </summary>
        public void DatabaseStateInitialized()
        {
            _CustomEntity.DatabaseStateInitialized();
        }

        /// <summary>
        /// Delegate to IEntityModel
        /// </summary>
        public bool IsDatabaseStateInitialized => _CustomEntity.IsDatabaseStateInitialized;


        #endregion

        #region IDatabaseEntity

        /// <summary>
        /// Delegate to IDatabaseEntity
        /// </summary>
        public void Save()
        {
            // Both Save overloads pass the call straight through, so any transaction rules are the
            // wrapped entity's.
            _CustomEntity.Save();
        }

        /// <summary>
        /// Delegate to IDatabaseEntity
        /// </summary>
        public void Save(DbTransaction transaction)
        {
            _CustomEntity.Save(transaction);
        }

        /// <summary>
        /// Delegate to IDatabaseEntity
        /// </summary>
        public event System.EventHandler Saved
        {
            add { _CustomEntity.Saved += value; }
            remove { _CustomEntity.Saved -= value; }
        }

        /// <summary>
        /// Delegate to IDatabaseEntity
        /// </summary>
        public void Delete()
        {
            // Delete and Undo act on the wrapped entity's state. The wrapper has no state of its
            // own to reset.
            _CustomEntity.Delete();
        }

        /// <summary>
        /// Delegate to IDatabaseEntity
        /// </summary>
        public void Undo()
        {
            _CustomEntity.Undo();
        }

        /// <summary>
        /// Delegate to IDatabaseEntity
        /// </summary>
        public IDBSet DBSet
        {
            get { return _CustomEntity.DBSet; }
            set { _CustomEntity.DBSet = value; }
        }

        /// <summary>
        /// Delegate to IDatabaseEntity
        /// </summary>
        public bool IsDirty => _CustomEntity.IsDirty;

        /// <summary>
        /// Delegate to IDatabaseEntity
        /// </summary>
        public IStorageContext StorageContext => _CustomEntity.StorageContext;

        /// <summary>
        /// Delegate to IDatabaseEntity
        /// </summary>
        public bool ShowNonEditWindowFeatures
        {
            get { return _CustomEntity.ShowNonEditWindowFeatures; }
            set { _CustomEntity.ShowNonEditWindowFeatures = value; }
        }

        /// <summary>
        /// Delegate to IDatabaseEntity
        /// </summary>
        public void InitializeStorageContext(IStorageContext storageContext, IDBSet dbSet)
        {
            // Each InitializeStorageContext overload forwards unchanged, so the choice of overload
            // is decided by the wrapped entity.
            _CustomEntity.InitializeStorageContext(storageContext, dbSet);
        }

        /// <summary>
        /// Delegate to IDatabaseEntity
        /// </summary>
        public void InitializeStorageContext(IDBSet dbSet)
        {
            _CustomEntity.InitializeStorageContext(dbSet);
        }

        /// <summary>
        /// Delegate to IDatabaseEntity
        /// </summary>
        public void InitializeStorageContext(IStorageContext storageContext)
        {
            _CustomEntity.InitializeStorageContext(storageContext);
        }

        /// <summary>
        /// Delegate to IDatabaseEntity
        /// </summary>
        public void InitializeStorageContext(IStorageContext storageContext, TableAttribute tableAttribute)
        {
            _CustomEntity.InitializeStorageContext(storageContext, tableAttribute);
        }

        /// <summary>
        /// Delegate to IDatabaseEntity
        /// </summary>
        public void SetRelationshipValue(IRelationshipResolver rel, object entity)
        {
            _CustomEntity.SetRelationshipValue(rel, entity);
        }

        /// <summary>
        /// Delegate to IDatabaseEntity
        /// </summary>
        public object GetRelationshipValue(IRelationshipResolver rel)
        {
            return _CustomEntity.GetRelationshipValue(rel);
        }

        /// <summary>
        /// Delegate to IDatabaseEntity
        /// </summary>
        public void AddForeignIDValue(string foreignAttributeLeafKeyPropertyName, int itemID)
        {
            _CustomEntity.AddForeignIDValue(foreignAttributeLeafKeyPropertyName, itemID);
        }

        /// <summary>
        /// Delegate to IDatabaseEntity
        /// </summary>
        public IEnumerable<KeyValuePair<string, int>> ForeignIDBag => _CustomEntity.ForeignIDBag;
        #endregion
    }
}
