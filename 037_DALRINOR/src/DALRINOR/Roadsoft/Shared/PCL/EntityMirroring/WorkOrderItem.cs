/*
 * Represents one asset attached to a work order of type TWorkOrder, stored by the table schema and
 * name of the asset plus its AssetID, an optional SubAssetID, and the owning work order's ID in
 * AssociationID. Each item also carries an Activity chosen from a per-work-order-type activity
 * table whose name is derived from TWorkOrder's own table. Every InitializeStorageContext overload
 * sets DBSet and then makes sure the static activity DBSet exists for the current database,
 * registering it with the context. DisplayLabel loads the referenced asset on first use from
 * ItemTable/ItemSchema. Guid is generated on demand and becomes fixed once the entity's database
 * state is initialized.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Data;
using System.Data.Common;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using DALRINOR.Common.DB.PCL;
using DALRINOR.Common.Extensions.PCL;
using DALRINOR.Common.PCL;
using DALRINOR.Entity.Storage;
using DALRINOR.Entity.View.Core;

namespace DALRINOR.Roadsoft.Shared.PCL.EntityMirroring
{
	/// <summary>
	/// The static activity fields below are shared by all items of the same TWorkOrder, but differ
	/// between work order types.
	/// </summary>
	public sealed class WorkOrderItem<TWorkOrder> : AssociatedAsset, IDatabaseEntity
		where TWorkOrder : WorkOrderBase<TWorkOrder>, new()
	{
		#region Activity
		internal static DBSet<EntityHostedLookupValue<WorkOrderItem<TWorkOrder>, ActivityRedirect>>
			_ActivityDBSet;

		private static EntityHostedLookup<WorkOrderItem<TWorkOrder>, ActivityRedirect>
			_Activities;

		private EntityHostedLookupValue<WorkOrderItem<TWorkOrder>, ActivityRedirect>
			_Activity = EntityHostedLookupValue<WorkOrderItem<TWorkOrder>, ActivityRedirect>.Undefined;
		#endregion

		private string _Guid;
		private bool _ListeningToActivities = false;
		private ITypeCategoryEntity _Item;

		public void InitializeStorageContext(IStorageContext storageContext, IDBSet dbSet)
		{
			DBSet = dbSet;

			// Runs after DBSet is assigned, because InitializeDynamicDBSets registers the activity
			// set on DBSet.DBContext.
			InitializeDynamicDBSets(dbSet.EntityInitializer.LanguageService, dbSet.ConnectionProvider);
		}

		void InitializeDynamicDBSets(ISQLLanguageService languageService, IDBConnectionProvider connectionProvider)
		{
			//
			// Ensure we only create DBSet's once for any given context, this way we're not constantly
			// hammering the DB when querying.
			//
			if (_ActivityDBSet == null || _ActivityDBSet.ConnectionProvider.Database != connectionProvider.Database)
			{
				// The set is rebuilt when none exists yet or when the cached one points at a
				// different database than the incoming provider, so switching databases does not
				// reuse a set bound to the old one.
				var initializer = EntityDBInitializer.GetOrCreate(typeof(EntityHostedLookupValue<WorkOrderItem<TWorkOrder>, ActivityRedirect>), languageService, null, ActivityTableAttribute);

				_ActivityDBSet = new DBSet<EntityHostedLookupValue<WorkOrderItem<TWorkOrder>, ActivityRedirect>>(connectionProvider, languageService, initializer);

				((DBContext)DBSet.DBContext).AddDynamicDBSet(_ActivityDBSet);
			}
		}

		public void InitializeStorageContext(IDBSet dbSet)
		{
			DBSet = dbSet;

			InitializeDynamicDBSets(dbSet.EntityInitializer.LanguageService, dbSet.ConnectionProvider);
		}

		public void InitializeStorageContext(IStorageContext storageContext)
		{
			// The TableAttribute is read from the runtime type, and the resulting DBSet supplies
			// the language service and provider for the activity set.
			DBSet = storageContext.GetDBSet(GetType().GetCustomAttribute<TableAttribute>());

			InitializeDynamicDBSets(DBSet.EntityInitializer.LanguageService, DBSet.ConnectionProvider);
		}

		public void InitializeStorageContext(IStorageContext storageContext, TableAttribute table)
		{
			DBSet = storageContext.GetDBSet(table);

			InitializeDynamicDBSets(DBSet.EntityInitializer.LanguageService, DBSet.ConnectionProvider);
		}

		#region Item, TableAttribute etc
		[Browsable(false)]
		public ITypeCategoryEntity Item
		{
			get
			{
				return _Item;
			}
			internal set
			{
				// update this value
				_Item = value;

				// update display label
				OnPropertyChanged(nameof(DisplayLabel));
			}
		}


		[Column("ItemSchema", SqlDbType.VarChar, 128)]
		[Browsable(false)]
		public string ItemSchema { get; set; } = "";


		[Column("ItemTable", SqlDbType.VarChar, 128)]
		[Browsable(false)]
		public string ItemTable { get; set; } = "";
		#endregion

		public WorkOrderItem()
		{
			System.Diagnostics.Trace.WriteLine("WorkOrderItem Created");
		}

		public WorkOrderItem(ITypeCategoryEntity dbEntity, ITypeCategoryEntity subAsset = null)
			: this()
		{
			// The asset's own table location and ID are recorded first, and SubAssetID 0 means
			// there is no sub-asset.
			ItemSchema = dbEntity.DBSet.EntityInitializer.Table.Schema;
			ItemTable = dbEntity.DBSet.EntityInitializer.Table.Name;
			SubAssetID = 0;

			AssetID = dbEntity.ID;

			Item = dbEntity;

			//
			// Handle Sub-Asset information if relevant
			//
			if (subAsset != null)
			{
				// When a sub-asset is given, the table and Item switch to the sub-asset, but
				// AssetID keeps the parent's ID. DisplayLabel depends on this split to pick the
				// right ID.
				ItemSchema = subAsset.DBSet.EntityInitializer.Table.Schema;
				ItemTable = subAsset.DBSet.EntityInitializer.Table.Name;
				SubAssetID = subAsset.ID;

				Item = subAsset;
			}
		}

		#region Activity
		#region Activities
		[Browsable(false)]
		public EntityHostedLookup<WorkOrderItem<TWorkOrder>, ActivityRedirect> Activities
		{
			get
			{
				// The list of options comes from the current Activity value's Values and is cast
				// to the hosted lookup type.
				return (EntityHostedLookup<WorkOrderItem<TWorkOrder>, ActivityRedirect>)_Activity.Values;
			}
		}
		#endregion

		#region Activity
		public class ActivityRedirect : EntityHostedLookupValue<WorkOrderItem<TWorkOrder>, ActivityRedirect>.IPropertyNameRedirect
		{
			public string PropertyName
			{
				// Points the hosted lookup at the Activity property of this class.
				get { return nameof(Activity); }
			}
		}

		[ReportConfiguration(DefaultIndex = 4)]
		[LookupProperty(nameof(Activities))]
		[Required]
		[InvalidLookupSelection(nameof(InvalidActivities), "Work orders must have an activity. Select another option.")]

		[ForeignLookupAttribute(nameof(ActivityTableAttribute))]
		[DisplayName("Activity")]

		[Column("Activity", SqlDbType.Int)]
		[Display(Order = 2)]
		[Description("Action necessary to complete this work order (example: New Install, Repair, Replace, Preventive Maintenance, etc.).")]

		[Parent(nameof(DisplayLabel), 0)]
		[View(DALRINOR.Common.Extensions.PCL.ViewType.All, default(PropertyGridAppendRule), 3, XAppend = PropertyGridAppendRule.Last)]

		[IncludeInBriefList(true)]
		public EntityHostedLookupValue<WorkOrderItem<TWorkOrder>, ActivityRedirect>
			Activity
		{
			get { return _Activity; }
			set
			{
				// A change is only raised when a different value is assigned.
				if (_Activity != value)
				{
					_Activity = value;
					OnPropertyChanged(nameof(Activity));
				}
			}
		}
		#endregion

		#region ActivityTableAttribute
		[Browsable(false)]
		public TableAttribute ActivityTableAttribute
		{
			get
			{
				// Builds a new attribute on every read. For example, if TWorkOrder's table is "WO"
				// in schema "S", the activity table is "WO_Activity" in "S", with data-collect
				// editing and the extra tables turned off.
				var table = typeof(TWorkOrder).GetTypeInfo().GetCustomAttribute<TableAttribute>();

				return new TableAttribute($"{table.Name}_Activity", table.Schema)
				{
					IsDataCollectEditable = false,
					IncludeSettingsTable = false,
					IncludeCustomFieldsTable = false
				};
			}
		}
		#endregion
		#endregion

		[Column("AssetID", SqlDbType.Int)]
		[Browsable(false)]
		public override int AssetID { get; set; }

		[Column("WorkOrderID", SqlDbType.Int)]
		[Browsable(false)]
		public override int AssociationID { get; set; }

		[Browsable(false)]
		public IDBSet DBSet { get; set; }


		public string DisplayLabel
		{
			get
			{
				if (Item == null)
				{
					// A nonzero SubAssetID wins. With AssetID 12 and SubAssetID 0, row 12 is
					// loaded; with SubAssetID 7, row 7 is loaded from the sub-asset table stored
					// in ItemTable/ItemSchema.
					var assetID = SubAssetID == 0 ? AssetID : SubAssetID;

					// The retrieved entity is cached through the Item setter, so later reads skip
					// the database.
					Item = (ITypeCategoryEntity)((DBContext)DBSet.DBContext).GetDBSet(new TableAttribute(ItemTable, ItemSchema)).Retrieve(assetID);
				}

				return Item.TypeCategoryName;
			}
		}

		#region IDisplayModel
		[Browsable(false)]
		public string DisplayValue
		{
			get
			{
				return DisplayLabel;
			}
		}
		#endregion

		[Browsable(false)]
		[Column("Guid", SqlDbType.VarChar, 36)]
		public string Guid
		{
			get
			{
				// Reading Guid before one is assigned creates and keeps a new 36-character value,
				// which fits the column width.
				if (_Guid.IsNullOrEmpty())
				{
					_Guid = System.Guid.NewGuid().ToString();
				}

				return _Guid;
			}

			set
			{
				// ignore no changes
				if (_Guid == value)
				{
					// Assigning the current value is a no-op and raises no change.
					return;
				}

				// cannot update set value
				if (_Guid.IsNullOrEmpty() == false && IsDatabaseStateInitialized)
				{
					// Before database state is initialized the Guid may still be replaced, for
					// example by the stored value during loading. After that, an existing Guid is
					// locked.
					throw new Exception($"{nameof(Guid)} cannot be updated after it has been set.");
				}

				_Guid = value;
				OnPropertyChanged(nameof(Guid));
			}
		}

		#region InvalidActivities
		[Browsable(false)]
		public IEnumerable<EntityHostedLookupValue<WorkOrderItem<TWorkOrder>, ActivityRedirect>>
			InvalidActivities
		{
			get
			{
				// Entries with ID 0 are reported to the InvalidLookupSelection rule on Activity as
				// choices that may not be selected.
				return Activities.Where(ek => ek.ID == 0);
			}
		}
		#endregion


		[Browsable(false)]
		public bool IsDirty { get; }


		[Browsable(false)]
		public bool ShowNonEditWindowFeatures { get; set; }

		[Browsable(false)]
		public IStorageContext StorageContext { get { return DBSet.DBContext; } }

		[Column("SubAssetID", SqlDbType.Int)]
		[Browsable(false)]
		public int SubAssetID { get; set; }


		public void Delete()
		{
		}

		public void Dispose()
		{
		}


		public void Save(DbTransaction transaction)
		{
		}

		public void Save()
		{
		}

		public event EventHandler Saved;

		public void Undo()
		{
		}
	}
}
