/*
 * Persisted record that pairs one property of a giving entity type with one property of a
 * receiving type, stored in the Network schema. Each side is identified by database schema, table
 * and column, plus a display name. The four-argument constructor resolves those names from the
 * entity sets and property wrappers, while the parameterless one leaves them empty. Every column
 * setter raises PropertyChanged. Save chooses between create and update from the ID and routes
 * both through DBSet, which defaults to the type-mapping context's TypeMappings set unless an
 * InitializeStorageContext overload replaces it.
 */
#region

using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Data;
using System.Data.Common;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using DALRINOR.Common.DB.PCL;
using DALRINOR.Entity.Storage;
using JetBrains.Annotations;
using VELVATEC.Roadsoft.Core.EntityMirroring;

#endregion

namespace VELVATEC.Roadsoft.Core
{
    [Table("TypeToTypePropertyMap", "Network", IncludeSettingsTable = false, IncludeCustomFieldsTable = false)]
    public class TypeToTypePropertyMap : IDatabaseEntity
    {
        /// <summary>
        /// Assigned only by the four-argument constructor; the parameterless constructor leaves
        /// these null.
        /// </summary>
        private readonly IDBSet _GiverDBSet;
        private readonly PropertyDefinitionWrapper _GiverProp;
        private readonly IDBSet _ReceiverDBSet;
        private readonly PropertyDefinitionWrapper _ReceiverProp;

        [Browsable(false)]
        public string Guid { get; set; } = "";

        /// <summary>
        /// The initializer runs in every constructor, so NetworkApp.TypeMappingDBContext must
        /// already be usable when any map is built.
        /// </summary>
        public IDBSet DBSet { get; set; } = NetworkApp.TypeMappingDBContext.TypeMappings;

        public TypeToTypePropertyMap()
        {

        }

        /// <summary>
        /// For each side, a custom property takes its column name from its custom column, while an
        /// ordinary property uses the name in its ColumnAttribute or, failing that, the first
        /// column of the relationship whose name matches the property name. Schema and table come
        /// from whichever set is passed, whether or not the property is custom.
        /// </summary>
        public TypeToTypePropertyMap(IDBSet fromDBSet, PropertyDefinitionWrapper fromProp, IDBSet toDBSet, PropertyDefinitionWrapper toProp)
        {
            _GiverDBSet = fromDBSet;
            _GiverProp = fromProp;
            _ReceiverDBSet = toDBSet;
            _ReceiverProp = toProp;
            GiverDisplayName = fromProp.DisplayName;
            ReceiverDisplayName = toProp.DisplayName;

            if (fromProp.IsCustom)
            {
                GiverSchema = _GiverDBSet.EntityInitializer.Table.Schema;
                GiverTable = _GiverDBSet.EntityInitializer.Table.Name;
                GiverColumn = fromProp.CustomColumn.Name;
            }
            else
            {
                GiverSchema = _GiverDBSet.EntityInitializer.Table.Schema;
                GiverTable = _GiverDBSet.EntityInitializer.Table.Name;
                string giverColumn = null;
                // GetCustomAttribute returns null when the property has no ColumnAttribute, and
                // giverColumn also stays null if the attribute's Name is null; both cases fall
                // through to the relationship lookup.
                var columnAttribute = fromProp.PropertyInfo.GetCustomAttribute<ColumnAttribute>();
                if (columnAttribute != null)
                {
                    giverColumn = columnAttribute.Name;
                }
                if (giverColumn == null)
                {
                    // First throws InvalidOperationException when no resolver's relationship name
                    // equals the property name, or when that relationship lists no columns; the
                    // lambda reads _GiverProp, which must already be assigned above.
                    var relationshipResolver = _GiverDBSet.EntityInitializer.RelationshipResolvers.First((fo) => fo.InputData.RelationshipName == _GiverProp.Name);
                    GiverColumn = relationshipResolver.RelData.RelationshipColumns.First().Name;
                }
                else
                {
                    GiverColumn = giverColumn;
                }
            }

            if (toProp.IsCustom)
            {
                ReceiverSchema = _ReceiverDBSet.EntityInitializer.Table.Schema;
                ReceiverTable = _ReceiverDBSet.EntityInitializer.Table.Name;
                ReceiverColumn = toProp.CustomColumn.Name;
            }
            else
            {
                ReceiverSchema = _ReceiverDBSet.EntityInitializer.Table.Schema;
                ReceiverTable = _ReceiverDBSet.EntityInitializer.Table.Name;
                string receiverColumn = null;
                var columnAttribute = toProp.PropertyInfo.GetCustomAttribute<ColumnAttribute>();
                if (columnAttribute != null)
                {
                    receiverColumn = columnAttribute.Name;
                }
                if (receiverColumn == null)
                {
                    // Same lookup as on the giver side, matched against the receiver property's
                    // name and failing in the same way when nothing matches.
                    var relationshipResolver = _ReceiverDBSet.EntityInitializer.RelationshipResolvers.First((fo) => fo.InputData.RelationshipName == _ReceiverProp.Name);
                    ReceiverColumn = relationshipResolver.RelData.RelationshipColumns.First().Name;
                }
                else
                {
                    ReceiverColumn = receiverColumn;
                }
            }
        }

        /// <summary>
        /// DisplayName of the givers property
        /// </summary>
        [Column("GiverDisplayName", SqlDbType.VarChar, 128)]
        public string GiverDisplayName
        {
            get { return _GiverDisplayName; }
            set
            {
                _GiverDisplayName = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Schema of the giver's table
        /// </summary>
        [Column("GiverSchema", SqlDbType.VarChar, 128)]
        public string GiverSchema
        {
            get { return _GiverSchema; }
            set
            {
                _GiverSchema = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Table Name of the givers object
        /// </summary>
        [Column("GiverTable", SqlDbType.VarChar, 128)]
        public string GiverTable
        {
            get { return _GiverTable; }
            set
            {
                _GiverTable = value;
                OnPropertyChanged();
            }
        }


        /// <summary>
        /// The Giving Columns name
        /// </summary>
        [Column("GiverColumn", SqlDbType.VarChar, 128)]
        public string GiverColumn
        {
            get { return _GiverColumn; }
            set
            {
                _GiverColumn = value;
                OnPropertyChanged();
            }
        }
        /// <summary>
        /// DisplayName of the receiver's property
        /// </summary>
        [Column("ReceiverDisplayName", SqlDbType.VarChar, 128)]
        public string ReceiverDisplayName
        {
            get { return _ReceiverDisplayName; }
            set
            {
                _ReceiverDisplayName = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Schema of the receivers Table
        /// </summary>
        [Column("ReceiverSchema", SqlDbType.VarChar, 128)]
        public string ReceiverSchema
        {
            get { return _ReceiverSchema; }
            set
            {
                _ReceiverSchema = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// The receiver's table name
        /// </summary>
        [Column("ReceiverTable", SqlDbType.VarChar, 128)]
        public string ReceiverTable
        {
            get { return _ReceiverTable; }
            set
            {
                _ReceiverTable = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// The receiving column name
        /// </summary>
        [Column("ReceiverColumn", SqlDbType.VarChar, 128)]
        public string ReceiverColumn
        {
            get { return _ReceiverColumn; }
            set
            {
                _ReceiverColumn = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Example: giver display name "Width" and receiver "Lane Width" give "Width =&gt; Lane
        /// Width".
        /// </summary>
        public string DisplayValue
        {
            get { return GiverDisplayName + " => " + ReceiverDisplayName; }
        }

        public void Dispose()
        {
        }

        public void DatabaseStateInitialized()
        {
        }
        /// <summary>
        /// Backing fields start as empty strings, so the getters return "" rather than null until a
        /// value is assigned.
        /// </summary>
        private string _GiverDisplayName = "";
        private string _GiverSchema = "";
        private string _GiverTable = "";
        private string _GiverColumn = "";
        private string _ReceiverDisplayName = "";
        private string _ReceiverSchema = "";
        private string _ReceiverTable = "";
        private string _ReceiverColumn = "";

        public bool IsDatabaseStateInitialized { get; protected set; }

        [Key]
        [Identity(true)]
        [Column("ID", SqlDbType.Int)]
        public int ID
        {
            get { return _ID; }
            // Unlike the other setters it names the property explicitly instead of relying on
            // CallerMemberName; both ways yield the string "ID".
            set { _ID = value; OnPropertyChanged(nameof(ID)); }
        }

        /// <summary>
        /// -1 marks a map that has not been stored yet; Save relies on it to choose Create over
        /// Update.
        /// </summary>
        private int _ID = -1;

        public event PropertyChangedEventHandler PropertyChanged;

        public void Save()
        {
            Save(null);
        }

        /// <summary>
        /// With ID still at -1 the map is created, otherwise it is updated; Saved fires only after
        /// that call returns, so an exception from the set skips the event. A null transaction is
        /// what the parameterless overload passes.
        /// </summary>
        public void Save(DbTransaction transaction)
        {
            if (ID == -1)
            {
                DBSet.Create(this, transaction);
            }
            else
            {
                DBSet.Update(this, transaction);
            }
            OnSaved();
        }

        /// <summary>
        /// Delete and Undo take no transaction and act through whatever DBSet currently holds.
        /// </summary>
        public void Delete()
        {
            DBSet.Delete(this);
        }

        public event EventHandler Saved;

        public void Undo()
        {
            DBSet.Revert(this);
        }


        public bool IsDirty { get; }


        public void InitializeStorageContext(IStorageContext storageContext, IDBSet dbSet)
        {
            DBSet = dbSet;
        }

        public void InitializeStorageContext(IDBSet dbSet)
        {
            DBSet = dbSet;
        }

        /// <summary>
        /// Looks up the set from the TableAttribute on the runtime type, which for this class names
        /// the Network TypeToTypePropertyMap table.
        /// </summary>
        public void InitializeStorageContext(IStorageContext storageContext)
        {
            DBSet = storageContext.GetDBSet(GetType().GetCustomAttribute<TableAttribute>());
        }

        public void InitializeStorageContext(IStorageContext storageContext, TableAttribute table)
        {
            DBSet = storageContext.GetDBSet(table);
        }

        /// <summary>
        /// Always the type-mapping context, even after InitializeStorageContext has pointed DBSet
        /// elsewhere.
        /// </summary>
        public IStorageContext StorageContext { get { return NetworkApp.TypeMappingDBContext; } }

        public bool ShowNonEditWindowFeatures { get; set; }

        protected virtual void OnSaved()
        {
            Saved?.Invoke(this, EventArgs.Empty);
        }

        [NotifyPropertyChangedInvocator]
        protected virtual void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
