/*
 * Models one row in an inspection's list of proposed activities, generic over a work-order type.
 * Each row pairs an activity chosen from the work-order item's activity lookup with an included
 * flag and a memo. Property setters raise PropertyChanged for data binding. Guid is created on
 * first read and refuses changes once database state is initialized. Storage is wired through the
 * InitializeStorageContext overloads, and only Guid, ID and Memo carry Column attributes. Save,
 * Undo and Delete have empty bodies here. The activity lookup is fetched lazily and its Refreshed
 * event is subscribed on first access; Dispose detaches that handler.
 */
#region Using Directives

using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Data;
using System.Reflection;
using System.Runtime.CompilerServices;
using DependencyAttribute = DALRINOR.Common.Extensions.PCL.DependencyAttribute;
using DALRINOR.Common.DB.PCL;
using DALRINOR.Common.Extensions.PCL;
using DALRINOR.Common.PCL;

#endregion

namespace DALRINOR.Roadsoft.Shared.PCL.EntityMirroring
{
	[DisplayName("Proposed Activities")]
	public class InspectionProposedActivity<TWorkOrder> : IDatabaseEntity, IDisplayModel, INotifyPropertyChanged, IDisposable, IEntityModel, IIncludeableList, IDynamicLabel where TWorkOrder : WorkOrderBase<TWorkOrder>, new()
	{
        private EntityHostedLookup<WorkOrderItem<TWorkOrder>, WorkOrderItem<TWorkOrder>.ActivityRedirect> _Activities;
        /// <summary>
        /// Starts at the lookup's Undefined value, so ProposedActivity and DisplayLabel are never
        /// read from a null reference before a choice is made.
        /// </summary>
        private EntityHostedLookupValue<WorkOrderItem<TWorkOrder>, WorkOrderItem<TWorkOrder>.ActivityRedirect> _Activity = EntityHostedLookupValue<WorkOrderItem<TWorkOrder>, WorkOrderItem<TWorkOrder>.ActivityRedirect>.Undefined;
		private string _Guid;
		private int _ID;
		private bool _IsProposed;
		private string _Memo = "";
		/// <summary>
		/// Becomes true once the Refreshed handler is attached, so the getter never attaches it
		/// twice.
		/// </summary>
		private bool _ListeningToActivities;
		[Browsable(false)]
		public string DisplayValue { get; } = "";

		public InspectionProposedActivity()
		{
		}

		[Browsable(false)]
		public EntityHostedLookup<WorkOrderItem<TWorkOrder>, WorkOrderItem<TWorkOrder>.ActivityRedirect> Activities
		{
			get
			{
				if (_Activities == null)
				{
					// A new WorkOrderItem is built just to reach its Activity lookup; the cast
					// throws InvalidCastException if Values is not an EntityHostedLookup of this
					// exact type.
					_Activities = (EntityHostedLookup<WorkOrderItem<TWorkOrder>, WorkOrderItem<TWorkOrder>.ActivityRedirect>)new WorkOrderItem<TWorkOrder>().Activity.Values;
					_Activities.Refreshed += OnActivitiesOnRefreshed;
					_ListeningToActivities = true;
                }
                else if (!_ListeningToActivities)
                {
					_Activities.Refreshed += OnActivitiesOnRefreshed;
					_ListeningToActivities = true;
				}
                return _Activities;
			}
		}

		[View(ViewType.ComboBox, AppendRule = PropertyGridAppendRule.BottomAlways)]
		public string DisplayLabel
		{
			// Follows whatever ProposedActivity holds, so a new row shows the Undefined value's
			// description until an activity is chosen.
			get { return ProposedActivity.Description; }
		}

		[Browsable(false)]
		public int ForeignID { get; set; }

		[Browsable(false)]
		[Column("Guid", SqlDbType.VarChar, 36)]
		public virtual string Guid
		{
			get
			{
				// Reading Guid on a row that has none stores a new one without raising
				// PropertyChanged, so the first read fixes the row's identity.
				if (!string.IsNullOrEmpty(_Guid))
					return _Guid;
				_Guid = System.Guid.NewGuid().ToString();
				return _Guid;
			}
			set
			{
				// Assigning the current value is a no-op. Overwriting is allowed while the Guid is
				// empty or before DatabaseStateInitialized is called. After that, any different
				// value throws, including after a read has already generated one.
				if (_Guid == value)
                    return;
                if (!string.IsNullOrEmpty(_Guid) && IsDatabaseStateInitialized)
					throw new Exception("Guid cannot be updated after it has been set.");
				_Guid = value;
				OnPropertyChanged();
			}
		}

		[Key, Display(Order = -1), Identity, Column("ID", SqlDbType.Int), Browsable(false)]
		public virtual int ID
		{
			get { return _ID; }
			set
			{
				// Unlike IsIncluded and Memo, ID raises PropertyChanged only when the value
				// actually changes.
				if (_ID != value)
				{
					_ID = value;
					OnPropertyChanged();
				}
			}
		}

		[Browsable(false)]
		public bool IsDirty { get; }

		[View(ViewType.CheckBox, AppendRule = PropertyGridAppendRule.BottomAlways)]
		[BooleanDisplayStrings("Yes", "No", false)]
		[IncludeInBriefList(true)]
		public bool IsIncluded
		{
			// Backed by _IsProposed; the setter raises PropertyChanged even when the same value is
			// assigned again.
			get { return _IsProposed; }
			set
			{
				_IsProposed = value;
				OnPropertyChanged();
			}
		}

		[DisplayName("Memo")]
		[Description("Memo: Additional information for this inspection.")]
		[Parent("DisplayLabel")]
		[Column("Memo", SqlDbType.VarChar)]
		[View(ViewType.MultilineText, AppendRule = PropertyGridAppendRule.BottomAlways)]
		[Dependency("IsIncluded")]
		[IncludeInBriefList(true)]
		public string Memo
		{
			get { return _Memo; }
			set
			{
				_Memo = value;
				OnPropertyChanged();
			}
		}

		[Browsable(false)]
		[ForeignLookup("ProposedActivityTableAttribute", true)]
		[DisplayName("Proposed Activities")]
		public EntityHostedLookupValue<WorkOrderItem<TWorkOrder>, WorkOrderItem<TWorkOrder>.ActivityRedirect> ProposedActivity
		{
			get { return _Activity; }
			set
			{
				_Activity = value;
				OnPropertyChanged();
			}
		}

		[Browsable(false)]
		public TableAttribute ProposedActivityTableAttribute
		{
			// Every read constructs a fresh WorkOrderItem only to return its activity table
			// attribute.
			get { return new WorkOrderItem<TWorkOrder>().ActivityTableAttribute; }
		}

		[Browsable(false)]
		public bool ShowNonEditWindowFeatures { get; set; }

		[Browsable(false)]
		public IStorageContext StorageContext { get; private set; }

		[Browsable(false)]
		public bool IsDatabaseStateInitialized { get; private set; }

		public void DatabaseStateInitialized()
		{
			IsDatabaseStateInitialized = true;
		}

		public void Delete()
		{
		}

		public void Dispose()
		{
            // The handler is only ever attached through the Activities getter, so a lookup that
            // was never created has nothing to detach.
            if (_Activities != null)
			{
				_Activities.Refreshed -= OnActivitiesOnRefreshed;
			}
		}

		public class ProposedActivityRedirect : EntityHostedLookupValue<TWorkOrder, InspectionProposedActivity<TWorkOrder>.ProposedActivityRedirect>.IPropertyNameRedirect
        {
			/// <summary>
			/// The string must equal the name of the ProposedActivity property, because it is
			/// returned by name rather than by reference.
			/// </summary>
			public string PropertyName { get { return "ProposedActivity"; } }
		}

		public event EventHandler Saved;

		public void Save(System.Data.Common.DbTransaction transaction)
		{
		}

		public void Save()
		{
		}

		public void Undo()
		{
		}

		public void InitializeStorageContext(IStorageContext storageContext, IDBSet dbSet)
		{
			StorageContext = storageContext;
			DBSet = dbSet;
		}

		public void InitializeStorageContext(IDBSet dbSet)
		{
			// The storage context is taken from the DBSet itself, keeping the two consistent.
			StorageContext = dbSet.DBContext;
			DBSet = dbSet;
		}

		public void InitializeStorageContext(IStorageContext storageContext)
		{
			StorageContext = storageContext;
			// The TableAttribute is read by reflection from the runtime type, so a derived or
			// closed generic type's own attribute is the one used.
			DBSet = storageContext.GetDBSet(GetType().GetCustomAttribute<TableAttribute>());
		}

		/// <summary>  Change the database context  </summary>
		public void InitializeStorageContext(IStorageContext storageContext, TableAttribute table)
		{
			StorageContext = storageContext;
			DBSet = storageContext.GetDBSet(table);
		}

		[Browsable(false)]
		public IDBSet DBSet { get; set; }

		private void OnActivitiesOnRefreshed(object sender, EventArgs e)
		{
		}

		protected virtual void OnPropertyChanged([CallerMemberName] string propertyName = null)
		{
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
		}

		public event PropertyChangedEventHandler PropertyChanged;

		public void ResetGuid()
		{
			// Clearing the field lets the next Guid read generate a new value. This bypasses the
			// set-once check in the setter and raises no PropertyChanged.
			_Guid = null;
        }

	}

}
