/*
 * Entity mapped to the Sidewalk_WOSidewalk link table that pairs a SidewalkID and a WOItemID key
 * with an Activity and a WorkOrder. Each InitializeStorageContext overload only sets DBSet, either
 * directly or through a storage context's lookup by TableAttribute. The Activity and WorkOrder
 * setters mark IsDirty only when the value changes. Save, Delete and Dispose have empty bodies,
 * while Undo asks App.OM.WorkOrderItemDBSet to revert the item.
 */
using System;
using System.ComponentModel;
using System.Linq;
using DALRINOR.Common.DB.PCL;
using DALRINOR.Entity.Storage;
using System.Data.Common;
using System.ComponentModel.DataAnnotations;
using System.Data;
using System.Reflection;


namespace DALRINOR.Roadsoft.Sidewalk.OM.PCL
{
	[Table("Sidewalk_WOSidewalk", "dbo", TableAttribute.InheritanceRule.Default, IncludeCustomFieldsTable = false, IncludeSettingsTable = false, IsDataCollectEditable = true)]
	[DisplayName("Work Order")]
	[Description("Work Orders will display their abbreviated activity and their entry date when incomplete.  Otherwise they will display their completed date and their completed status.")]
	public class WorkOrderItem : IDatabaseEntity, IDisplayModel, INotifyPropertyChanged, IDisposable, IEntityModel
	{
		private Activity _Activity;
		private WorkOrder _WorkOrder;
		

		/// <summary>
		/// The storage context argument is ignored and only the set is kept.
		/// </summary>
		public void InitializeStorageContext(IStorageContext storageContext, IDBSet dbSet)
		{
			DBSet = dbSet;
		}

		public void InitializeStorageContext(IDBSet dbSet)
		{
			DBSet = dbSet;
		}

		public void InitializeStorageContext(IStorageContext storageContext)
		{
			// Finds the set from this class's own TableAttribute, which is Sidewalk_WOSidewalk.
			DBSet = storageContext.GetDBSet(GetType().GetCustomAttribute<TableAttribute>());
		}

		public void InitializeStorageContext(IStorageContext storageContext, TableAttribute table)
		{
			DBSet = storageContext.GetDBSet(table);
		}

		public WorkOrderItem()
		{
			// Starts on the lookup entry with ID 0; First throws if the activity lookup has no
			// such entry.
			_Activity = Lookups.ActivityLookup.First(ac => ac.ID == 0);
		}

		[ForeignAttribute("0B2D4AC0-A80A-4F9D-A73F-384EF983C20E", "Activity", ForeignAttribute.TableAttributeSource.Column, OneToOneForeignColumnName = "Activity")]
		public Activity Activity
		{
			get { return _Activity; }
			set
			{
				if (value != _Activity)
				{
					_Activity = value;
					IsDirty = true;
				}
			}
		}

		public string DisplayValue
		{
			get
			{
				// Throws if Activity has been set to null.
				return Activity.Description;
			}
		}

		[Browsable(false)]
		public int ID
		{
			// ID is an alias for the WOItemID key, so setting one changes both.
			get { return WOItemID; }
			set { WOItemID = value; }
		}

		[Browsable(false)]
		public bool IsDatabaseStateInitialized { get; protected set;}
		public bool IsDirty { get; internal set;  }
		
		public bool ShowNonEditWindowFeatures { get; set; }

		[Browsable(false)]
		[Column("SidewalkID", SqlDbType.Int)]
		public int SidewalkID
		{
			get { return _SidewalkID; }
			set
			{
				// Unlike Activity and WorkOrder, assigning this does not mark the item dirty.
				_SidewalkID = value;
			}
		}
		private int _SidewalkID;

		public IStorageContext StorageContext
		{
			// Always returns DAL.OMDAL, whatever was passed to InitializeStorageContext.
			get { return DAL.OMDAL; }
		}
		
		[Browsable(false)]
		[Column("WOItemID", SqlDbType.Int)]
		[Identity(false)]
		[Key]
		public int WOItemID { get; set;
		}
		
		public WorkOrder WorkOrder
		{
			get { return _WorkOrder; }
			set
			{
				if (value != _WorkOrder)
				{
					_WorkOrder = value;
					IsDirty = true;
				}
			}
		}

		public void DatabaseStateInitialized()
		{
			
		}

		[Browsable(false)]
		public string Guid { get; set; }

		public void Delete()
		{
			return;
		}

		public void Dispose()
		{
		}

		public event EventHandler Saved;

		public void Save()
		{
		}

		public void Save(DbTransaction transaction)
		{
		}

		public void Undo()
		{
			App.OM.WorkOrderItemDBSet.Revert(this);
		}
	

		[Browsable(false)]
		public IDBSet DBSet { get; set; }

		#region INotifyPropertyChanged Implementation
		protected virtual void OnPropertyChanged([System.Runtime.CompilerServices.CallerMemberName] string propertyName = null)
		{
			PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
		}

		public event PropertyChangedEventHandler PropertyChanged;
		#endregion
	}
}
