/*
 * Defines the shared work order entity: its mapped columns, status-driven completion, and the
 * child collection of asset activity items. Setting Status recomputes IsCompleted. Once the record
 * has been marked as loaded from the database, a change to Completed also stamps today's
 * completion date and arms a flag. Save then raises WorkOrderCompleted once and clears that flag.
 * Child items are stored through a DBSet found from the context's relationships. That DBSet is
 * kept in a static field per closed type T, built on first need and registered with the context as
 * a dynamic DBSet.
 */
using DALRINOR.Common.DB.PCL;
using DALRINOR.Common.Extensions.PCL;
using DALRINOR.Common.PCL;
using DALRINOR.Entity.Storage;
using DALRINOR.Roadsoft.Shared.PCL;
using DALRINOR.Roadsoft.Shared.PCL.Lookups;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Data;
using System.Linq;

namespace DALRINOR.Roadsoft.Shared.PCL.EntityMirroring
{
    [Icon("WorkOrderIcon", typeof(Properties.Resources))]
    public abstract class WorkOrderBase<T> : ActivityBase<T>, IWorkOrder where T : WorkOrderBase<T>, new()
    {
        #region Initialization

        protected WorkOrderBase(DALRINOR.Entity.Storage.DBSet<T> dbSet, IModuleSettingsPortable moduleSettings)
            : base(dbSet, moduleSettings)
				{
            // Assigning through the setter, not the field, attaches the CollectionChanged handler
            // to the new collection.
            AssetActivities = new ObservableCollection<WorkOrderItem<T>>();

            // The field is static, so only the first work order of a given T that finds a
            // relationship builds the item DBSet; each distinct T gets its own field.
            if (_WorkOrderItemDBSet == null) InitializeItemDBSet();
        }
        #endregion

        #region Private Properties

        private LDCDataCycleState<T> _DataState;
				[Browsable(false)]
				public override LDCDataCycleState<T> DataState
				{
						get
						{
								if (_DataState == null)
								{
										// The predicate returns true for new entities and for work
										// orders not yet completed, so it is false only for a
										// stored, completed work order.
										_DataState = new LDCDataCycleState<T>(_DBSet, (T)this, (state) => { return state.IsNew || !this.IsCompleted; });
								}
								return _DataState;
						}
				}

				private string _AssignedTo = "";

				private ObservableCollection<WorkOrderItem<T>> _AssetActivities = null;
        /// <summary>
        /// This stores the work order item/activities this work order is allowed to do
        /// </summary>
				[Browsable(false)]
				public EntityHostedLookup<WorkOrderItem<T>, WorkOrderItem<T>.ActivityRedirect> Activities
				{
						get
						{
								// Borrows the activity lookup from a throwaway item and caches it
								// on this work order.
								if (this._Activities == null) this._Activities = new WorkOrderItem<T>().Activities;
								return this._Activities;
						}
				}
        [JunctionTable("AssetID", "AssociationID", "Item")]
				[LookupProperty("Activities", editable:true)]
        [ListValidation(ListValidationAttribute.ValidationType.SortAndTrim)]
        [Display(Order = 4)]
        [DisplayName("Work Order Activities")]
        [View(ViewType.EntityGridList, height:3.0)]
        public ObservableCollection<WorkOrderItem<T>> AssetActivities
        {
            get { return _AssetActivities; }
            set
            {
                // Detaching from the old collection before swapping keeps a replaced collection
                // from still calling this work order's handler.
                if (_AssetActivities != null)
                    _AssetActivities.CollectionChanged -= _Associations_CollectionChanged;
                _AssetActivities = value;
                if (_AssetActivities != null)
                    _AssetActivities.CollectionChanged += _Associations_CollectionChanged;
            }
        }

				[ReportConfiguration(DefaultIndex = 8)]
        [Column("AssignedTo", SqlDbType.VarChar, 50)]
        [StringLength(50)]
        [Display(Order = 9)]
        [DisplayName("Assigned To")]
        [Description("Person(s) assigned to complete the work order.")]
        public string AssignedTo
        {
            get
            {
                return _AssignedTo;
            }
            set
            {
                _AssignedTo = value;
                OnPropertyChanged();
            }
        }

				[ReportConfiguration(DefaultIndex = 7)]
        [StringLength(50)]
				[Required]
        [Column("AuthorizedBy", SqlDbType.VarChar, 50)]
        [Display(Order = 8)]
        [DisplayName("Authorized By")]
        [Description("Person(s) or department authorizing the work order.")]
				public string AuthorizedBy
				{
						get
						{
								return _WorkAuthBy;
						}
						set
						{
								_WorkAuthBy = value;
								OnPropertyChanged();
						}
				}

				[Browsable(false)]
				public string DateString
				{
						get
						{
								// "d" is the culture's short date pattern; a completed order shows
								// its completion date, any other its entry date.
								return this.IsCompleted ? "Completed: " + this.OccurrenceDate.ToString("d") : "Entered: " + this.EntryDate.ToString("d");
						}
				}

        [Browsable(false)]
        public override string DisplayValue
        {
            get
            {
                // Produces "MM/dd/yyyy: id: status abbreviation", e.g. an open order with ID WO-17
                // gives its entry date, then ": WO-17: Open"; the EntryDate, UserWorkOrderID and
                // Status setters raise DisplayValue so bound views refresh.
                return string.Format("{0:MM/dd/yyyy}: {1}: {2}", EntryDate, _UserWorkOrderID, _Status.Abbreviation);
            }
        }

        /// <summary>
        /// Captured when the object is constructed, so a new work order defaults to the day it was
        /// created.
        /// </summary>
        private DateTime _EntryDate = DateTime.Today.Date;

				[ReportConfiguration(DefaultIndex = 1)]
        [Column("EntryDate", SqlDbType.DateTime)]
        [Range(typeof(DateTime), "1/1/1900", "12/31/9999")]
        [Display(Order = 1)]
        [DisplayName("Entry Date")]
        [Description("Date of work order creation.")]
        [View(ViewType.DateTimePicker, height:3.0)]
        public DateTime EntryDate
        {
            get
            {
                return _EntryDate;
            }
            set
            {
                _EntryDate = value;
                OnPropertyChanged();
                OnPropertyChanged("DisplayValue");
            }
        }

        [Browsable(false)]
        public string EntryDateString
				{
						get
						{
								return EntryDate.ToString("d");
								
						}
				}

        [Browsable(false)]
        public bool HasShortDescription { get { return !ShortDescription.IsNullOrEmpty(); } }

				[Key]
				[Display(Order = -1)]
				[Identity(true)]
				[Column("ID", SqlDbType.Int)]
				[Browsable(false)]
        [ShapeField(DRAROVELFieldType.gisFieldTypeNumber, 9, 0, true, "ID")]
				public override int ID
				{
						get
						{
								// base.ID is the value stored by the base class; this override
								// only adds propagation to the child items.
								return base.ID;
						}
						set
						{
								base.ID = value;
								// Each item's AssociationID is set to the work order's ID. Items
								// added before the work order received its stored identity
								// therefore point at it once it is assigned. This relies on
								// AssetActivities already being non-null when the ID is set.
								foreach (WorkOrderItem<T> asset in AssetActivities)
								{
										asset.AssociationID = ID;
								}
						}
				}

				[Browsable(false)]
				public IEnumerable<EntityHostedLookupValue<WorkOrderItem<T>, WorkOrderItem<T>.ActivityRedirect>> InvalidActivities { get { return new List<EntityHostedLookupValue<WorkOrderItem<T>, WorkOrderItem<T>.ActivityRedirect>>() { EntityHostedLookupValue<WorkOrderItem<T>, WorkOrderItem<T>.ActivityRedirect>.Undefined }; } }

				[Browsable(false)]
				public bool IsCompleted
        {
            get { return _IsCompleted; }
            set
            {
                // Raises the change only on a real transition, so the Status setter can assign it
                // freely.
                if (_IsCompleted != value)
                {
                    _IsCompleted = value;
                    OnPropertyChanged();
                }
            }
        }

				[ReportConfiguration(DefaultIndex = 3)]
        [Column("CompletionDate", SqlDbType.DateTime)]
        [Range(typeof(DateTime), "1/1/1900", "12/31/9999")]
        [Display(Order = 3)]
        [DisplayName("Completion Date")]
        [Description("Date work order completed.")]
        [View(ViewType.DateTimePicker, height:3.0)]
        [Dependency("IsCompleted", PropertyDependency.ReadOnly)]
        public override System.DateTime OccurrenceDate
        {
            get
            {
                return base.OccurrenceDate;
            }

            set
            {
                // Time of day is dropped, so every completion date is stored at midnight.
                base.OccurrenceDate = value.Date;
            }
        }

        [Browsable(false)]
        public string OccurrenceDateString { get { return OccurrenceDate.ToString("d"); } }

				[Browsable(false)]
				public virtual EntityMirrorLookup<WorkOrderPriorityLookupValue> Priorities { get { return WorkOrderStaticLookups.WorkOrderPriorities; } }

        [ReportConfiguration(DefaultIndex = 6)]
        [LookupProperty("Priorities")]
        [View(ViewType.ComboBox)]
        [Foreign("0B2D4AC0-A80A-4F9D-A73F-384EF983C20E", "Priority", ForeignAttribute.TableAttributeSource.Table)]
        [Display(Order = 7)]
        [DisplayName("Priority")]
        [Description("Level of urgency for work order completion.")]
				public WorkOrderPriorityLookupValue Priority
				{
						get
						{
								return this._Priority;
						}

						set
						{
								this._Priority = value;
								this.OnPropertyChanged();
						}
				}

				/// <summary>
				/// Starts at Undefined rather than null, so views and DisplayValue always have a
				/// lookup value to read.
				/// </summary>
				private WorkOrderPriorityLookupValue _Priority = WorkOrderPriorityLookupValue.Undefined;

        [ReportConfiguration(DefaultIndex = 5)]
        [LookupProperty("ReasonsLookup", true)]
        [View(ViewType.ComboBox)]
        [ForeignLookup("_Reasons")]
        [Display(Order = 5)]
        [DisplayName("Reason")]
        [Description("Why this work order is necessary (Example: Trip Hazard, Vandalism, Clear Debris, Accident Damage, etc.).")]
				public EntityHostedLookupValue<T, ReasonRedirect> Reason
				{
						get
						{
								return this._Reason;
						}
						set
						{
								this._Reason = value;
								this.OnPropertyChanged();
						}
				}

				private EntityHostedLookupValue<T, ReasonRedirect> _Reason = EntityHostedLookupValue<T, ReasonRedirect>.Undefined;

				public class ReasonRedirect : EntityHostedLookupValue<T, ReasonRedirect>.IPropertyNameRedirect
				{
						/// <summary>
						/// Names the Reason property so the hosted lookup value can be tied to it.
						/// </summary>
						public string PropertyName { get { return "Reason"; } }
				}

				[Dependency("HasShortDescription")]
				[DALRINOR.Common.Extensions.PCL.ReadOnly]
        [ReportScript(@"If (Len(colShortDescription) =0) 
                      Then 
                        txtcolShortDescription.AutoHeight = 2
                        lblcolShortDescription.AutoHeight = 2
                        txtcolShortDescription.Visible=False 
                        lblcolShortDescription.Visible=False 
                      EndIf")]
				[Column("ShortDescription", SqlDbType.VarChar, 80)]
        [StringLength(80, MinimumLength = 0)]
        [Display(Order = 10)]
        [DisplayName("Short Description")]
        [View(ViewType.TextBox)]
        [Description("Short summary of the work details.")]
				public string ShortDescription
				{
						get
						{
								return _ShortDescription;
						}
						set
						{
								_ShortDescription = value;
								OnPropertyChanged();
						}
				}

				private string _ShortDescription = "";

        [ReportConfiguration(DefaultIndex = 2)]
        [LookupProperty("Statuses")]
        [View(ViewType.ComboBox)]
        [Foreign("0B2D4AC0-A80A-4F9D-A73F-384EF983C20E", "Status", ForeignAttribute.TableAttributeSource.Table)]
        [Display(Order = 2)]
        [DisplayName("Status")]
        [Description("Current state of this work order.")]
        public WorkOrderStatusLookupValue Status {
						get
						{
								return this._Status;
						}

						set
						{
								if (_Status != value)
								{
										this._Status = value;
										// The new status is checked against the static Completed
										// instance; any other status, including On Hold, makes the
										// order not completed.
										this.IsCompleted = _Status == WorkOrderStatusLookupValue.Completed;
										// Before DatabaseStateInitialized is called, loading a
										// completed record does not overwrite its stored
										// completion date or arm the completion event. After it,
										// switching to Completed stamps today and arms the event
										// for the next Save. Switching away clears it.
										if (_DatabaseStateInitialized && this.IsCompleted) 
										{
												this.OccurrenceDate = System.DateTime.Now.Date;
												_IsBeingCompletedOnSave = true;
										}
										else 
										{
												this._IsBeingCompletedOnSave = false;
										}

										this.OnPropertyChanged();
										this.OnPropertyChanged("DisplayValue");
								}
						}
				}

        [Browsable(false)]
        public virtual EntityMirrorLookup<WorkOrderStatusLookupValue> Statuses { get { return WorkOrderStaticLookups.WorkOrderStatuses; } }

        /// <summary>
        /// Starts as Open, the same instance WorkOrderStatusLookupValue.Undefined returns.
        /// </summary>
        private WorkOrderStatusLookupValue _Status = WorkOrderStatusLookupValue.Open;

        [ReportConfiguration(DefaultIndex = -20)]
				[Column("UserWorkOrderID", SqlDbType.VarChar, 25)]
        [StringLength(25, MinimumLength = 1)]
				[Required]
        [Display(Order = 0)]
        [DisplayName("Work Order ID")]
        [Description("Agency provided identification name/number for the work order.")]
        public string UserWorkOrderID
        {
            get
            {
                return _UserWorkOrderID;
            }
            set
            {
                _UserWorkOrderID = value;
                OnPropertyChanged();
                OnPropertyChanged("DisplayValue");
            }
        }

        private string _UserWorkOrderID = "";

				[Column("WorkDetails", SqlDbType.VarChar)]
        [Display(Order = 6)]
        [DisplayName("Work Details")]
        [View(ViewType.TextBox, height:3.0)]
        [Description("Details relevant to successfully completing this work order.")]
				public string WorkDetails
				{
						get
						{
								return _WorkDetails;
						}
						set
						{
								_WorkDetails = value;
								OnPropertyChanged();
						}
				}

				[Column("WorkerComments", SqlDbType.VarChar)]
        [Display(Order = 11)]
        [DisplayName("Worker Comments")]
        [Description("Worker provided details relevant to the completion of this work order.")]
        [View(ViewType.TextBox, height:3.0)]
				public string WorkerComments
				{
						get
						{
								return _WorkerComments;
						}
						set
						{
								_WorkerComments = value;
								OnPropertyChanged();
						}
				}

				[Browsable(false)]
				public IDBSet WorkOrderItemDBSet
				{
						get
						{
								// If no relationship was found earlier the field is still null, so
								// each read tries the lookup again and may return null.
								if (_WorkOrderItemDBSet == null) InitializeItemDBSet();
								return _WorkOrderItemDBSet;
						}
				}

				private void InitializeItemDBSet()
				{
						IRelationshipResolver relRes = null;
						// Stops at the first DBSet whose initializer has a foreign relationship
						// with this work order's initializer; that resolver's junction table
						// describes the item rows.
						foreach (var initializer in this.DBSet.DBContext.DBSets)
						{
								if (initializer.EntityInitializer.HasForeignRelationshipWith(this.DBSet.EntityInitializer, out relRes)) break;
						}

						if (relRes != null)
						{
								// The new DBSet shares this work order's connection, language
								// service and context, so items are saved alongside their work
								// order.
								var woiDBSet = new DALRINOR.Entity.Storage.DBSet<WorkOrderItem<T>>(this.DBSet.ConnectionProvider,
                    this.DBSet.EntityInitializer.LanguageService, relRes.RelData.JunctionTable.EntityDescriptor)
								{
										DBContext = this.DBSet.DBContext
								};
								_WorkOrderItemDBSet = woiDBSet;
                (this.DBSet.DBContext).AddDynamicDBSet(_WorkOrderItemDBSet);
						}
				}

				private string _WorkAuthBy = "";
				private string _WorkDetails = "";
				private string _WorkerComments = "";

				private bool _DatabaseStateInitialized = false;
				public override void DatabaseStateInitialized()
				{
						base.DatabaseStateInitialized();
						// Set after the base call; this flag, not the base one, gates the
						// completion stamping in the Status setter.
						this._DatabaseStateInitialized = true;
				}

        #endregion

        #region Public Methods

        private EntityHostedLookup<WorkOrderItem<T>, WorkOrderItem<T>.ActivityRedirect> _Activities;

				private static IDBSet _WorkOrderItemDBSet = null;
				public override void Dispose()
				{
						base.Dispose();
				}

				public void PopulateWorkOrderItems(ITypeCategoryEntity shapeAsset, IEnumerable<ITypeCategoryEntity> subAssets)
        {
            // First throws InvalidOperationException when no relationship points at this work
            // order's initializer, so nothing is added in that case.
            var driv = shapeAsset.DBSet.EntityInitializer.RelationshipResolvers.First(fore => fore.ForeignInitializer == this._DBSet.EntityInitializer);
            // The shape asset's own item goes first with no sub-asset, then one item per
            // sub-asset; two sub-assets give three items, all using the same item DBSet.
            this.AssetActivities.Add(new WorkOrderItem<T>(shapeAsset, null) { DBSet = this.WorkOrderItemDBSet });
            foreach (var sa in subAssets)
            {
                this.AssetActivities.Add(new WorkOrderItem<T>(shapeAsset, sa) { DBSet = this.WorkOrderItemDBSet });
            }
        }

				private bool _IsBeingCompletedOnSave = false;
				private bool _IsCompleted = false;

				public override void Save()
				{
						base.Save();
						// Runs after base.Save finishes, so handlers see a saved record; clearing
						// the flag keeps a later Save from raising the event again.
						if (this._IsBeingCompletedOnSave && this.IsCompleted)
						{
								OnWorkOrderCompleted();
								this._IsBeingCompletedOnSave = false;
						}
				}

				public override void Update()
				{
						base.Update();

				}

        public void RefreshAssetActivityLabels(ITypeCategoryEntity drainageStructure)
        {
            // Relies on index 0 holding the shape asset's item as PopulateWorkOrderItems adds it;
            // an empty collection throws ArgumentOutOfRangeException.
            AssetActivities[0].Item = drainageStructure;
        }
        #endregion

        void _Associations_CollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            System.Diagnostics.Trace.WriteLine("Associations Changed");
        }

        #region Events
        public event EventHandler WorkOrderCompleted;

        protected virtual void OnWorkOrderCompleted()
        {
            // Copying the delegate first means a handler removed on another thread between the
            // check and the call cannot cause a null invocation.
            var handler = this.WorkOrderCompleted;
            if (handler != null) handler(this, EventArgs.Empty);
        }
        #endregion
    }
}
