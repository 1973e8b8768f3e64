/*
 * A sidewalk work order entity whose columns, display and validation come from attributes, with
 * its single activity and sidewalk link held in the first entry of WoItems. Setters skip unchanged
 * values, store the new one and call OnPropertyChanged, which marks the order dirty for any
 * property but IsDirty, so every edit stays flagged until Save or DatabaseStateInitialized clears
 * it. Save writes the order row first, then gives its new identity to the item and writes the
 * item, both under one optional transaction. Lookup properties subscribe lazily to shared lookup
 * refreshes, and Dispose detaches them.
 */
using DALRINOR.Common.DB.PCL;
using DALRINOR.Common.DB.PCL.DAL;
using DALRINOR.Common.Extensions.PCL;
using DALRINOR.Entity;
using DALRINOR.Entity.Storage;
using DALRINOR.Roadsoft.Shared.PCL.EntityMirroring;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Data;
using System.Data.Common;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using DependencyAttribute = DALRINOR.Common.Extensions.PCL.DependencyAttribute;
using DALRINOR.Common.PCL;


namespace DALRINOR.Roadsoft.Sidewalk.OM.PCL
{
    [Icon("WorkorderIcon", typeof(Properties.Resources))]
    [Table("Sidewalk_WorkOrder", "dbo", TableAttribute.InheritanceRule.Inherit, IsDataCollectEditable = true)]
    [DisplayName("Work Order")]
    [Description("Work Orders will display their abbreviated activity and their entry date when incomplete.  Otherwise they will display their completed date and their completed status.")]
    public class WorkOrder : IRoadsoftActivity<WorkOrder>, IWorkOrder, IAssociatedModel<WorkOrder>
    {
        #region Declarations


        /// <summary>
        /// Set the first time ActivityLookup is read, so its Refreshed handler is attached once per
        /// instance and Dispose knows whether to detach it.
        /// </summary>
        private bool _ActivityLookupListenerSetup;
        /// <summary>
        /// Created lazily on first access to DataState and then reused.
        /// </summary>
        private LDCDataCycleState<WorkOrder> _DataState;
        private string _AssignedTo = "";
        /// <summary>
        /// 1900-01-01 means "not completed". It matches the DefaultValue and the lower Range bound
        /// on CompletedDate, and the Status setter checks for it before stamping today's date.
        /// </summary>
        private DateTime _DateCompleted = new DateTime(1900, 1, 1);
        private DateTime _DateEntered = DateTime.Today;
        private string _Description = "";
        /// <summary>
        /// -1 marks an order with no database row yet, and Save uses it to choose between create
        /// and update.
        /// </summary>
        private int _ID = -1;
        /// <summary>
        /// Priority, Status, WorkAuth and WorkReason all start as the lookup entry with ID 0. These
        /// initializers read the shared Lookups, so those must be loaded before a WorkOrder is
        /// constructed.
        /// </summary>
        private WorkOrderPriorityLookupValue _Priority = Lookups.WorkOrderPriorityLookup.GetByID(0);
        private bool _ShowNonEditWindowFeatures = true;
        private WorkOrderStatusLookupValue _Status = Lookups.WorkOrderStatusLookup.GetByID(0);
        private string _UserWorkOrderID = "";
        private WorkAuthorization _WorkAuthorization = Lookups.WorkAuthorizationLookup.GetByID(0);
        private string _WorkerComments = "";
        private WorkReason _WorkReason = Lookups.WorkReasonLookup.GetByID(0);
        /// <summary>
        /// True between BeginEdit and the next EndEdit or CancelEdit, and only EndEdit saves while
        /// it is set.
        /// </summary>
        private bool _Inedit;
        private bool _IsDirty;
        private ObservableCollection<WorkOrderItem> _WoItems;
        private bool _WorkAuthLookupListenerSetup;
        private bool _WorkReasonLookupListenerSetup;

        [Browsable(false)]
        public bool IsDatabaseStateInitialized { get; protected set; }

        /// <summary>
        /// Only the supplied set is kept. The storage context argument is not used in this
        /// overload.
        /// </summary>
        public void InitializeStorageContext(IStorageContext storageContext, IDBSet dbSet)
        {
            DBSet = dbSet;
        }

        public void InitializeStorageContext(IDBSet dbSet)
        {
            DBSet = dbSet;
        }

        /// <summary>
        /// Resolves the set from the context using the TableAttribute declared on the runtime type,
        /// so a subclass with its own attribute maps to its own table.
        /// </summary>
        public void InitializeStorageContext(IStorageContext storageContext)
        {
            DBSet = storageContext.GetDBSet(GetType().GetCustomAttribute<TableAttribute>());
        }

        public void InitializeStorageContext(IStorageContext storageContext, TableAttribute table)
        {
            DBSet = storageContext.GetDBSet(table);
        }

        #endregion

        #region Properties
        /// <summary>
        /// The print command can always execute and only raises RequestPrint. The item collection
        /// is assigned through the WoItems setter so its change handlers get attached.
        /// </summary>
        public WorkOrder()
        {
            PrintCommand = new WinCommand(o => OnRequestPrint(), o => true);
            WoItems = new ObservableCollection<WorkOrderItem>();
        }

        [LookupProperty(nameof(ActivityLookup), true)]
        [Description("Action necessary to complete this work order (example: New Install, Repair, Replace, Preventive Maintenance, etc.).")]
        [InvalidLookupSelection(nameof(NoActivityNeededLookupValue), "Work orders must have an activity. Select another option.")]
        [DisplayName("Activity")]
        [View(ViewType.Controls, PropertyGridAppendRule.None, 3)]
        [System.ComponentModel.DataAnnotations.Display(Order = 5)]
        [System.ComponentModel.DataAnnotations.Required]
        public Activity Activity
        {
            // Activity has no field of its own and is stored on the first work order item. Reading
            // it on an empty collection creates that item.
            get => WorkOrderItem.Activity;
            set
            {
                // Compares by ID, so a different instance with the same ID is not stored. A null
                // value throws here.
                if (value.ID != Activity.ID)
                {
                    WorkOrderItem.Activity = value;
                    OnPropertyChanged();
                }
            }
        }

        [Browsable(false)]
        public EntityMirrorLookup<Activity> ActivityLookup
        {
            get
            {
                // Subscribes to the shared lookup only on first read. Later refreshes then
                // re-raise ActivityLookup so bound selectors reload.
                if (!_ActivityLookupListenerSetup)
                {
                    Lookups.ActivityLookup.Refreshed += ActivityLookup_Refreshed;
                    _ActivityLookupListenerSetup = true;
                }
                return Lookups.ActivityLookup;
            }
        }

        [Column("AssignedTo", SqlDbType.VarChar, 50)]
        [Description("The person(s) assigned to perform the work order.")]
        [DisplayName("Assigned To")]
        [View(ViewType.TextBox, PropertyGridAppendRule.None, 1.5)]
        [System.ComponentModel.DataAnnotations.StringLength(50, MinimumLength = 0)]
        [System.ComponentModel.DataAnnotations.Display(Order = 10)]
        public string AssignedTo
        {
            // A null backing value reads as "". That is also why setting null after "" still
            // counts as a change.
            get => _AssignedTo ?? "";
            set
            {
                if (value != AssignedTo)
                {
                    _AssignedTo = value;
                    OnPropertyChanged();
                }
            }
        }

        [Column("ComplDate", SqlDbType.DateTime)]
        [System.ComponentModel.DataAnnotations.Range(typeof(DateTime), "1/1/1900", "12/31/2999")]
        [DefaultValue(typeof(DateTime), "1/1/1900")]
        [Description("The date of work order completion.")]
        [DisplayName("Completion Date")]
        [View(ViewType.DateTime, PropertyGridAppendRule.None, 3.0)]
        [System.ComponentModel.DataAnnotations.Display(Order = 4)]
        [Dependency(nameof(IsCompleted))]
        public DateTime CompletedDate
        {
            get => _DateCompleted;
            set
            {
                if (value != CompletedDate)
                {
                    _DateCompleted = value;
                    OnPropertyChanged();
                }
            }
        }

        [Browsable(false)]
        public string DateString => IsCompleted ? "Completed: " + CompletedDate.ToString("d") : "Entered: " + OccurrenceDate.ToString("d");

        [Browsable(false)]
        public virtual LDCDataCycleState<WorkOrder> DataState
        {
            get
            {
                if (_DataState == null)
                {
                    // The predicate allows editing while the state is new or the order is not
                    // completed, so a completed saved order is locked by this state object.
                    _DataState = new LDCDataCycleState<WorkOrder>(App.OM.WorkOrderDBSet, this, state => state.IsNew || !IsCompleted);
                }
                return _DataState;
            }
        }

        [Browsable(false)]
        public IDBSet DBSet { get; set; }

        [Column("Description", SqlDbType.VarChar)]
        [Description("Details relevant to successfully completing this work order.")]
        [DisplayName("Work Details")]
        [View(ViewType.TextBox, PropertyGridAppendRule.None, 3.0)]
        [System.ComponentModel.DataAnnotations.Display(Order = 7)]
        public string Description
        {
            get => _Description;
            set
            {
                if (value != Description)
                {
                    _Description = value;
                    OnPropertyChanged();
                }
            }
        }

        [Browsable(false)]
        public string DisplayValue => $"{OccurrenceDate:d} - ID:{UserWorkOrderID}";

        [Browsable(false)]
        public string Guid { get; set; }

        [System.ComponentModel.DataAnnotations.Key]
        [Column("ID", SqlDbType.Int)]
        [Identity(true)]
        [Browsable(false)]
        public int ID
        {
            get => _ID;
            set
            {
                if (ID != value)
                {
                    _ID = value;
                    OnPropertyChanged();
                }
            }
        }

        [Sort(ListSortDirection.Descending, 1)]
        [View(ViewType.Hidden, PropertyGridAppendRule.None, 3.0)]
        [Browsable(false)]
        public bool IsCompleted => Status == Lookups.WorkOrderStatusLookup.First(zlk => zlk.Description == "Completed");

        [Browsable(false)]
        public bool IsDirty
        {
            get => _IsDirty;
            set
            {
                if (value != IsDirty)
                {
                    _IsDirty = value;
                    OnPropertyChanged();
                }
            }
        }

        [Browsable(false)]
        public IEnumerable<Activity> NoActivityNeededLookupValue
        {
            get
            {
                // The only value the InvalidLookupSelection rule on Activity rejects.
                yield return Activity.NoActivityNeeded;
            }
        }

        [Column("EnteredDate", SqlDbType.DateTime)]
        [System.ComponentModel.DataAnnotations.Range(typeof(DateTime), "1/1/1900", "12/31/2999")]
        [DefaultValue(typeof(DateTime), "1/1/1900")]
        [Description("Date of work order creation.")]
        [DisplayName("Entry Date")]
        [View(ViewType.DateTime, PropertyGridAppendRule.None, 3.0)]
        [System.ComponentModel.DataAnnotations.Display(Order = 2)]
        public DateTime OccurrenceDate
        {
            get => _DateEntered;
            set
            {
                if (value != OccurrenceDate)
                {
                    _DateEntered = value;
                    OnPropertyChanged();
                }
            }
        }

        [Browsable(true)]
        [View(ViewType.Command, PropertyGridAppendRule.None, 3.0)]
        [System.ComponentModel.DataAnnotations.Display(Order = -1)]
        [Dependency(nameof(ShowPrintCommand))]
        [DisplayName("Print Work Order...")]
        public WinCommand PrintCommand { get; }

        [LookupProperty(nameof(WorkOrderPriorityLookup), false)]
        [DisplayName("Priority")]
        [Description("Level of urgency for work order completion.")]
        [System.ComponentModel.DataAnnotations.Display(Order = 8)]
        [View(ViewType.Controls, PropertyGridAppendRule.None, 3.0)]
        public WorkOrderPriorityLookupValue Priority
        {
            get => _Priority;
            set
            {
                if (value.ID != Priority.ID)
                {
                    _Priority = value;
                    OnPropertyChanged();
                }
            }
        }

        [Browsable(false)]
        public bool ShowNonEditWindowFeatures
        {
            get => _ShowNonEditWindowFeatures;
            set
            {
                // Raises a change even when the value is unchanged, which also sets IsDirty.
                _ShowNonEditWindowFeatures = value;
                OnPropertyChanged();
            }
        }

        [Browsable(false)]
        public bool ShowPrintCommand => App.OM.ConnectionProvider.Implementation != SqlImplementation.Invalid && ShowNonEditWindowFeatures;

        [Browsable(false)]
        [Sort(ListSortDirection.Ascending, 20)]
        public DateTime SortingDate => IsCompleted ? CompletedDate : OccurrenceDate;

        [LookupProperty(nameof(WorkOrderStatusLookup), false)]
        [DisplayName("Status")]
        [Description("Current state of this work order.")]
        [View(ViewType.Controls, PropertyGridAppendRule.None, 3.0)]
        [System.ComponentModel.DataAnnotations.Display(Order = 3)]
        public WorkOrderStatusLookupValue Status
        {
            get => _Status;
            set
            {
                if (value.ID != Status.ID)
                {
                    // IsCompleted is captured before and after the store, so a transition in
                    // either direction raises IsCompleted and can trigger date stamping.
                    bool originalStatus = IsCompleted;
                    _Status = value;
                    OnPropertyChanged();
                    bool newStatus = IsCompleted;
                    if (originalStatus != newStatus)
                    {
                        OnPropertyChanged(nameof(IsCompleted));
                        // Only a completion with the 1900-01-01 marker gets today's date. An
                        // earlier completion date is kept, and reopening does not reset it.
                        if (IsCompleted && CompletedDate == new DateTime(1900, 1, 1))
                        {
                            CompletedDate = DateTime.Today;
                        }
                    }
                    _Status = value;
                    OnPropertyChanged();
                }
            }
        }

        [Browsable(false)]
        public IStorageContext StorageContext => App.OM;

        [Description("Agency provided identification name/number for this work order.")]
        [View(ViewType.TextBox, PropertyGridAppendRule.None, 1.5)]
        [System.ComponentModel.DataAnnotations.StringLength(25, MinimumLength = 1)]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = false)]
        [System.ComponentModel.DataAnnotations.Display(Order = 1)]
        [Column("UserWorkOrderID", SqlDbType.VarChar, 25)]
        [DisplayName("Work Order ID")]
        public string UserWorkOrderID
        {
            // Same null-as-empty rule as AssignedTo. Required and StringLength(1..25) leave
            // enforcement to whatever reads these annotations.
            get => _UserWorkOrderID ?? "";
            set
            {
                if (value != UserWorkOrderID)
                {
                    _UserWorkOrderID = value;
                    OnPropertyChanged();
                }
            }
        }

        [Browsable(false)]
        [JunctionTable("SidewalkID", "WOItemID", "Sidewalk_WOSidewalk", "dbo")]
        [Foreign("BB772DAE-5B88-448C-A87E-1DD78133585B", "WoItems", ForeignAttribute.TableAttributeSource.Attribute, LeafKeyPropertyName = "WOItemID")]
        public ObservableCollection<WorkOrderItem> WoItems
        {
            get => _WoItems;
            set
            {
                // Handlers are detached from the old collection and its items before replacing it,
                // so a discarded list no longer raises changes on this order. WorkOrderItem and
                // Undo read _WoItems directly and expect it to be non-null.
                if (_WoItems != null)
                {
                    foreach (WorkOrderItem item in _WoItems)
                    {
                        item.PropertyChanged -= WorkOrderItem_PropertyChanged;
                    }
                    _WoItems.CollectionChanged -= _WoItems_CollectionChanged;
                }
                _WoItems = value;
                if (_WoItems != null)
                {
                    foreach (WorkOrderItem item in _WoItems)
                    {
                        item.PropertyChanged += WorkOrderItem_PropertyChanged;
                    }
                    _WoItems.CollectionChanged += _WoItems_CollectionChanged;
                }
            }
        }

        /// <summary>
        /// Keeps item subscriptions in step with adds and removes. Items arriving through NewItems
        /// get the Activity-forwarding handler, and items leaving through OldItems lose it.
        /// </summary>
        private void _WoItems_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (e.NewItems != null)
            {
                foreach (WorkOrderItem item in e.NewItems)
                {
                    item.PropertyChanged += WorkOrderItem_PropertyChanged;
                }
            }
            if (e.OldItems != null)
            {
                foreach (WorkOrderItem item in e.OldItems)
                {
                    item.PropertyChanged -= WorkOrderItem_PropertyChanged;
                }
            }
        }

        [Foreign("0B2D4AC0-A80A-4F9D-A73F-384EF983C20E", "WorkAuth", ForeignAttribute.TableAttributeSource.Attribute)]
        [LookupProperty(nameof(WorkAuthorizationLookup), true)]
        [Description("Person(s) or department authorizing the work order.")]
        [DisplayName("Authorized By")]
        [View(ViewType.Controls, PropertyGridAppendRule.None, 3.0)]
        [System.ComponentModel.DataAnnotations.Display(Order = 9)]
        public WorkAuthorization WorkAuth
        {
            get => _WorkAuthorization;
            set
            {
                // Uses Equals instead of the ID comparison used for lookup values. A null value
                // throws here.
                if (!value.Equals(WorkAuth))
                {
                    _WorkAuthorization = value;
                    OnPropertyChanged();
                }
            }
        }

        [Browsable(false)]
        public EntityMirrorLookup<WorkAuthorization> WorkAuthorizationLookup
        {
            get
            {
                if (!_WorkAuthLookupListenerSetup)
                {
                    Lookups.WorkAuthorizationLookup.Refreshed += WorkAuthorizationLookup_Refreshed;
                    _WorkAuthLookupListenerSetup = true;
                }
                return Lookups.WorkAuthorizationLookup;
            }
        }

        [Column("WorkerComments", SqlDbType.VarChar)]
        [Description("Worker provided details relevant to the completion of this work order..")]
        [DisplayName("Worker Comments")]
        [View(ViewType.TextBox, PropertyGridAppendRule.None, 3.0)]
        [System.ComponentModel.DataAnnotations.Display(Order = 11)]
        public string WorkerComments
        {
            get => _WorkerComments ?? "";
            set
            {
                if (value != WorkerComments)
                {
                    _WorkerComments = value;
                    OnPropertyChanged();
                }
            }
        }

        [Browsable(false)]
        public WorkOrderItem WorkOrderItem
        {
            get
            {
                // With no items, a placeholder is created with SidewalkID -1 and activity ID 0 and
                // linked back to this order, so the getter always returns the first item.
                if (_WoItems.Count < 1)
                {
                    var newItem = new WorkOrderItem { SidewalkID = -1, WorkOrder = this, Activity = ActivityLookup.GetByID(0) };
                    newItem.PropertyChanged += WorkOrderItem_PropertyChanged;
                    _WoItems.Add(newItem);
                }
                return _WoItems[0];
            }
        }

        [System.ComponentModel.DataAnnotations.Range(0, 255)]
        [Browsable(false)]
        [DefaultValue(0)]
        [Column("woPriority", SqlDbType.Int)]
        public int WorkOrderPriorityID
        {
            // Column mapping for Priority. A null priority is stored as 0.
            get => _Priority?.ID ?? 0;
            set
            {
                if (value != WorkOrderPriorityID)
                {
                    // Goes through the Priority setter. Setting 2, for example, stores lookup
                    // entry 2 and raises "Priority", which marks the order dirty.
                    Priority = Lookups.WorkOrderPriorityLookup.GetByID(value);
                }
            }
        }

        [Browsable(false)]
        public Lookup<WorkOrderPriorityLookupValue> WorkOrderPriorityLookup => Lookups.WorkOrderPriorityLookup;

        [System.ComponentModel.DataAnnotations.Range(0, 255)]
        [Browsable(false)]
        [DefaultValue(0)]
        [Column("Status", SqlDbType.Int)]
        public int WorkOrderStatusID
        {
            get => _Status?.ID ?? 0;
            set
            {
                if (value != WorkOrderStatusID)
                {
                    // Goes through the Status setter, so loading a completed status from the
                    // database also runs the completion date stamping.
                    Status = Lookups.WorkOrderStatusLookup.GetByID(value);
                }
            }
        }

        [Browsable(false)]
        public Lookup<WorkOrderStatusLookupValue> WorkOrderStatusLookup => Lookups.WorkOrderStatusLookup;

        [Foreign("0B2D4AC0-A80A-4F9D-A73F-384EF983C20E", "WorkReason", ForeignAttribute.TableAttributeSource.Attribute)]
        [LookupProperty(nameof(WorkReasonLookup), true)]
        [Description("Why this work order is necessary (Example: Trip Hazard, Vandalism, Clear Debris, Accident Damage, etc.).")]
        [DisplayName("Reason")]
        [View(ViewType.Controls, PropertyGridAppendRule.None, 3.0)]
        [System.ComponentModel.DataAnnotations.Display(Order = 6)]
        public WorkReason WorkReason
        {
            get => _WorkReason;
            set
            {
                if (!value.Equals(WorkReason))
                {
                    _WorkReason = value;
                    OnPropertyChanged();
                }
            }
        }

        [Browsable(false)]
        public EntityMirrorLookup<WorkReason> WorkReasonLookup
        {
            get
            {
                if (!_WorkReasonLookupListenerSetup)
                {
                    Lookups.WorkReasonLookup.Refreshed += WorkReasonLookup_Refreshed;
                    _WorkReasonLookupListenerSetup = true;
                }
                return Lookups.WorkReasonLookup;
            }
        }

        #endregion
          
        /// <summary>
        /// Only sets the edit flag. No snapshot is taken, and CancelEdit just clears the flag.
        /// </summary>
        public void BeginEdit()
        {
            if (!_Inedit)
            {
                _Inedit = true;
            }
        }

        public void CancelEdit()
        {
            if (_Inedit)
            {
                _Inedit = false;
            }
        }

        /// <summary>
        /// Creation and update share Save, which picks the path from the ID.
        /// </summary>
        public void Create()
        {
            Save();
        }

        public void DatabaseStateInitialized()
        {
            IsDirty = false;
        }

        public WorkOrder DefaultModel(int assocationID)
        {
            SidewalkModel origObject = App.OM.Sidewalk.Retrieve(assocationID);
            // The nested initializer sets SidewalkID on the item returned by the WorkOrderItem
            // getter. That getter creates the placeholder, so the new order is tied to the
            // retrieved sidewalk's ID.
            return new WorkOrder() { WorkOrderItem = { SidewalkID = origObject.ID } };
        }

        object IAssociatedModel.DefaultModel(int associationID)
        {
            return DefaultModel(associationID);
        }

        public IEnumerable<WorkOrder> DefaultOrder(IEnumerable<WorkOrder> items)
        {
            // Newest entry date first. It reads the field directly, so it is not affected by the
            // display logic in SortingDate.
            return items.OrderByDescending(rt => rt._DateEntered);
        }

        public void Delete()
        {
            // The item row is deleted before the order row. Reading WorkOrderItem here creates a
            // placeholder if the collection is empty.
            App.OM.WorkOrderItemDBSet.Delete(WorkOrderItem);
            App.OM.WorkOrderDBSet.Delete(this);
        }

        public void DeleteWorkOrderItems()
        {
            if (WorkOrderItem != null)
            {
                App.OM.WorkOrderItemDBSet.Delete(WorkOrderItem);
            }
        }

        public event EventHandler Disposed;

        public event EventHandler<WorkOrder> DeleteRequest;

        public event EventHandler<WorkOrder> RequestPrint;

        public event EventHandler IsDirtyChanged;

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// The activity handler is detached only if it was attached. The authorization and reason
        /// handlers are always removed, then Disposed is raised.
        /// </summary>
        public void Dispose()
        {
            if (_ActivityLookupListenerSetup)
            {
                Lookups.ActivityLookup.Refreshed -= ActivityLookup_Refreshed;
            }
            Lookups.WorkAuthorizationLookup.Refreshed -= WorkAuthorizationLookup_Refreshed;
            Lookups.WorkReasonLookup.Refreshed -= WorkReasonLookup_Refreshed;
            OnDisposed();
        }

        public void EndEdit()
        {
            if (_Inedit)
            {
                // Saves only after a matching BeginEdit, then leaves edit mode. A second EndEdit
                // does nothing.
                Save();
                _Inedit = false;
            }
        }

        public bool IsValid(out string reason)
        {
            // Reports valid with an empty reason. The attribute annotations carry the field rules.
            reason = "";
            return true;
        }

        private void ActivityLookup_Refreshed(object sender, EventArgs e)
        {
            // Raising the lookup's name lets bound lists reload. Because it goes through
            // OnPropertyChanged, a refresh also marks the order dirty.
            OnPropertyChanged(nameof(ActivityLookup));
        }

        private void WorkAuthorizationLookup_Refreshed(object sender, EventArgs e)
        {
            OnPropertyChanged(nameof(WorkAuthorizationLookup));
        }

        private void WorkOrderItem_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Only Activity changes are forwarded, under the same name, because Activity on this
            // class reads through to the first item. Other item changes do not dirty the order.
            if (e.PropertyName == nameof(Activity))
            {
                OnPropertyChanged(e.PropertyName);
            }
        }

        private void WorkReasonLookup_Refreshed(object sender, EventArgs e)
        {
            OnPropertyChanged(nameof(WorkReasonLookup));
        }

        public event EventHandler Saved;

        public void Save()
        {
            // Passing null selects the transaction overload and runs both writes with no
            // transaction supplied.
            Save(null);
        }

        public void Save(DbTransaction transaction = null)
        {
            // Makes sure the chosen authorization exists in its lookup before any rows are
            // written.
            WorkAuthorizationLookup.EnsureValueExists(WorkAuth);
            if (ID == -1)
            {
                // Create returns the new identity. Assigning it raises ID and sets IsDirty, which
                // is cleared at the end of the method.
                ID = App.OM.WorkOrderDBSet.Create(this, transaction);
                // The item's WOItemID must hold the new order ID before the item is created,
                // because it is the leaf key for the junction table.
                WorkOrderItem.WOItemID = ID;
                App.OM.WorkOrderItemDBSet.Create(WorkOrderItem, transaction);
                WorkOrderItem.IsDirty = false;
            }
            else
            {
                // Existing orders update the order row and then the item row with the same
                // transaction.
                App.OM.WorkOrderDBSet.Update(this, transaction);
                App.OM.WorkOrderItemDBSet.Update(WorkOrderItem, transaction);
                WorkOrderItem.IsDirty = false;
            }
            // Runs on both paths so the order is clean after any save. Any exception from a write
            // skips this and leaves it dirty.
            IsDirty = false;
        }

        public void Undo()
        {
            // Reverts the order through its set and then each item through its own Undo. Reverted
            // values are not re-raised from here.
            App.OM.WorkOrderDBSet.Revert(this);
            foreach (var item in _WoItems)
            {
                item.Undo();
            }
        }

        protected virtual void OnDisposed()
        {
            Disposed?.Invoke(this, EventArgs.Empty);
        }

        protected virtual void OnIsDirtyChanged()
        {
            IsDirtyChanged?.Invoke(this, EventArgs.Empty);
        }

        protected virtual void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            // Every property except IsDirty marks the order dirty. Setting IsDirty re-enters this
            // method, and the check stops the recursion.
            if (propertyName != nameof(IsDirty))
            {
                IsDirty = true;
            }
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        private void OnRequestDelete()
        {
            // Delete and print requests pass a null argument. Handlers identify the order from the
            // sender.
            DeleteRequest?.Invoke(this, null);
        }

        private void OnRequestPrint()
        {
            RequestPrint?.Invoke(this, null);
        }
    }
}
