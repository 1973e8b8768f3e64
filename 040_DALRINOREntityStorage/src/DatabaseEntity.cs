/*
 * Base for rows the storage layer can persist. It holds the ID, the Guid, and the IStorageContext
 * and IDBSet the instance works through, and it routes Save, Delete and Undo to that DBSet. An
 * InitializeStorageContext overload or the two-argument constructor must set both StorageContext
 * and DBSet first, because those operations check them before doing anything. ID -1 marks an
 * unsaved row, so Save creates it (assigning a new Guid if none is set) and otherwise updates it.
 * Property changes raise PropertyChanged, and a successful save raises Saved.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Data.Common;
using System.Reflection;
using System.Runtime.CompilerServices;
using DALRINOR.Common.DB.PCL;
using DALRINOR.Common.Extensions.PCL;

namespace DALRINOR.Entity.Storage
{
    public abstract class DatabaseEntity : IDatabaseEntity, IDisplayModel
    {
        /// <summary>
        /// -1 means not yet stored; Save relies on it to choose create over update.
        /// </summary>
        private int _ID = -1;
        private string _Guid = "";

        public void InitializeStorageContext(IStorageContext storageContext, IDBSet dbSet)
        {
            StorageContext = storageContext;
            DBSet = dbSet;
        }

        public override int GetHashCode()
        {
            // Mixes the Guid's hash with ID, so changing either one changes the hash.
            return Guid.GetHashCode() + ID;
        }

        public void InitializeStorageContext(IDBSet dbSet)
        {
            // Takes the context from the DBSet itself.
            StorageContext = dbSet.DBContext;
            DBSet = dbSet;
        }

        public void InitializeStorageContext(IStorageContext storageContext)
        {
            StorageContext = storageContext;
            // Looks up the DBSet by the Table attribute found on the instance's runtime type.
            DBSet = storageContext.GetDBSet(GetType().GetCustomAttribute<TableAttribute>());
        }

        public void InitializeStorageContext(IStorageContext storageContext, TableAttribute table)
        {
            StorageContext = storageContext;
            DBSet = storageContext.GetDBSet(table);
        }

        [Column(nameof(Guid), System.Data.SqlDbType.VarChar, 36)]
        [Browsable(false)]
        public virtual string Guid
        {
            get { return _Guid; }
            set
            {
                // Assigning the same value does nothing, even after initialization, and raises no
                // event.
                if (_Guid == value)
                {
                    return;
                }

                // Once DatabaseStateInitialized has run, the Guid is fixed and any different value
                // throws.
                if (IsDatabaseStateInitialized)
                {
                    throw new Exception("Guid cannot be updated after IsDatabaseStateInitialized is set to true.");
                }

                _Guid = value;

                OnPropertyChanged(nameof(Guid));
            }
        }

        [Browsable(false)]
        public virtual string DisplayValue { get; } = "";

        protected DatabaseEntity()
        {
        }

        protected DatabaseEntity(IStorageContext storageContext, IDBSet dbSet)
        {
            StorageContext = storageContext;
            DBSet = dbSet;
        }

        public event PropertyChangedEventHandler PropertyChanged;
        [Browsable(false)]
        public bool IsDisposed { get; protected set; }

        public virtual void Dispose()
        {
            IsDisposed = true;
        }

        [Column(nameof(ID), System.Data.SqlDbType.Int)]
        [Browsable(false)]
        [Identity(true)]
        [Key]
        [Display(Order = 0)]
        public virtual int ID
        {
            get { return _ID; }
            set
            {
                // Unlike Guid, ID has no lock and always raises PropertyChanged, even when the
                // value is unchanged.
                _ID = value;

                OnPropertyChanged(nameof(ID));
            }
        }

        public void DatabaseStateInitialized()
        {
            IsDatabaseStateInitialized = true;
        }

        [Browsable(false)]
        public bool IsDatabaseStateInitialized { get; set; }

        public virtual void Save()
        {
            Save(null);
        }
        
        /// <summary>
        /// Guards against re-entry: a Save started on this instance while another is still running,
        /// for example from an event handler, returns at once without saving.
        /// </summary>
        bool _SaveLock;

        public void Save(DbTransaction transaction)
        {
            if (!_SaveLock)
            {
                try
                {
                    _SaveLock = true;
                    ValidateDatabaseContext();
                    // An empty Guid is filled with a new one just before create; an existing Guid
                    // is kept.
                    if (ID == -1)
                    {
                        if (Guid.IsNullOrEmpty())
                        {
                            Guid = System.Guid.NewGuid().ToString();
                        }

                        DBSet.Create(this, transaction: transaction);
                    }
                    else
                    {
                        DBSet.Update(this, transaction);
                    }

                    OnSaved();
                }
                catch (Exception ex)
                {
                    // Every failure inside, including context validation, surfaces as a
                    // DALInitializationException wrapping the original.
                    throw new DALInitializationException(GetType(), ex);
                }
                finally
                {
                    // Cleared even on failure, so a later Save can run.
                    _SaveLock = false;
                }
            }
        }

        protected void ValidateDatabaseContext()
        {
            var suffix =
                "Without a specified storage context of some kind, there is no way to perform database operations such as, Save, Undo, and Delete on this " +
                GetType().FullName;
            // DBSet is checked before StorageContext, so when both are missing the message names
            // the DBSet.
            if (DBSet == null)
                throw new Exception("DBSet is null on " + GetType().Name +
                                    ". Please initialize the storage context for this instance using InitializeStorageContext. " +
                                    suffix);
            if (StorageContext == null)
                throw new Exception("StorageContext is null. Please initialize the storage context for this instance using InitializeStorageContext. " +
                                    suffix);
        }
        
        public event EventHandler Saved;
        public virtual void Delete()
        {
            ValidateDatabaseContext();
            DBSet.Delete(this);
        }

        public virtual void Undo()
        {
            ValidateDatabaseContext();
            DBSet.Revert(this);
        }

        [Browsable(false)]
        public IDBSet DBSet { get; set; }
        [Browsable(false)]
        public virtual bool IsDirty { get; protected set; }
        [Browsable(false)]
        public IStorageContext StorageContext { get; set; }
        [Browsable(false)]
        public virtual bool ShowNonEditWindowFeatures { get; set; }

        protected virtual void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        protected virtual void OnSaved()
        {
            Saved?.Invoke(this, EventArgs.Empty);
        }
    }
}
