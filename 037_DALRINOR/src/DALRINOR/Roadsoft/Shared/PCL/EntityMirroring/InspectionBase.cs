/*
 * Defines an abstract inspection record that holds a condition grade, a probability of failure, an
 * inspector name, a memo and a date-only inspection date, plus a set of proposed activities picked
 * from a shared activity lookup. When database state is initialized, it loads the stored
 * proposed-activity rows for this inspection's ID. It then builds one candidate entry per lookup
 * activity and marks the stored ones as included. Event handlers keep the activity with ID 0
 * checked only when nothing else is. Save replaces the stored rows with the included candidates,
 * and a refresh of the shared lookup resyncs the candidate list.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Data;
using System.Linq;

using DALRINOR.Common.DB.PCL;
using DALRINOR.Common.Extensions.PCL;
using DALRINOR.Entity;
using DALRINOR.Entity.Storage;

using Resources = DALRINOR.Roadsoft.Shared.PCL.Properties.Resources;

namespace DALRINOR.Roadsoft.Shared.PCL.EntityMirroring
{
    /// <summary>
    /// Inspection base entity whose proposed activities are kept as a candidate list
    /// (PossibleProposedActivities) with an IsIncluded flag each, and persisted as separate rows
    /// keyed by ForeignID.
    /// </summary>
    [Icon("InspectionIcon", typeof(Resources))]
    public abstract class InspectionBase<T, TWorkOrder>
        : ActivityBase<T>, IInspection, IRoadsoftActivity
        where T : ActivityBase<T>, new()
        where TWorkOrder : WorkOrderBase<TWorkOrder>, new()
    {
        /// <summary>
        /// Static, so one lookup is shared by every instance of the same closed generic type (same
        /// T and TWorkOrder); it is created lazily by ActivityValues.
        /// </summary>
        private static EntityHostedLookup<WorkOrderItem<TWorkOrder>, WorkOrderItem<TWorkOrder>.ActivityRedirect> _Activities;
        /// <summary>
        /// Per-instance flag that tracks whether this instance has subscribed to the shared
        /// lookup's events; it is needed because a later instance finds _Activities already built
        /// but is not yet subscribed itself.
        /// </summary>
        private bool _ListeningToActivities;
        private ObservableCollection<InspectionProposedActivity<TWorkOrder>> _PossibleProposedActivities;
        private DBSet<InspectionProposedActivity<TWorkOrder>> _ProposedActivityDBSet;
        /// <summary>
        /// Set when a Refreshed sync reports changes and cleared by RefreshCompleted, so one
        /// refresh cycle syncs at most once until it reports a change.
        /// </summary>
        private bool _ChangesFound;

        protected InspectionBase(DBSet<T> dbSet, IModuleSettingsPortable moduleSettings) :
          base(dbSet, moduleSettings)
        {
            System.Diagnostics.Trace.WriteLine("Inspection constructed");
        }

        /// <summary>
        /// The initializer holds a single entry with an Undefined activity;
        /// DatabaseStateInitialized replaces the whole collection with the rows stored for this ID.
        /// </summary>
        [Foreign("BB772DAE-5B88-448C-A87E-1DD78133585B", "CurrentProposedActivities", LeafKeyPropertyName = "ForeignID")]
        [Browsable(false)]
        [DisplayName("Proposed Activities")]
        public ObservableCollection<InspectionProposedActivity<TWorkOrder>> CurrentProposedActivities { get; set; } = new ObservableCollection<InspectionProposedActivity<TWorkOrder>>()
            { new  InspectionProposedActivity<TWorkOrder>()
            {
                ProposedActivity = EntityHostedLookupValue<WorkOrderItem<TWorkOrder>, WorkOrderItem<TWorkOrder>.ActivityRedirect>.Undefined
            }};

        [Browsable(false)]
        public EntityHostedLookup<WorkOrderItem<TWorkOrder>, WorkOrderItem<TWorkOrder>.ActivityRedirect> ActivityValues
        {
            get
            {
                // The first access from any instance takes the lookup values and backing DBSet
                // from a throwaway WorkOrderItem. It attaches that set to this entity's DBContext
                // and registers it with StorageContext before subscribing to the lookup's events.
                if (_Activities == null)
                {
                    WorkOrderItem<TWorkOrder> simpleWorkOrderItem = new WorkOrderItem<TWorkOrder>();
                    _Activities = (EntityHostedLookup<WorkOrderItem<TWorkOrder>, WorkOrderItem<TWorkOrder>.ActivityRedirect>)(simpleWorkOrderItem.Activity.Values);
                    IDBSet baseSet = simpleWorkOrderItem.Activity.DBSet;
                    baseSet.DBContext = DBSet.DBContext;
                    StorageContext.AddDynamicDBSet(baseSet);

                    _Activities.Refreshed += OnActivitiesOnRefreshed;
                    _Activities.RefreshCompleted += OnActivitiesOnRefreshCompleted;
                    _ListeningToActivities = true;
                }
                else if (!_ListeningToActivities)
                {
                    _Activities.Refreshed += OnActivitiesOnRefreshed;
                    _Activities.RefreshCompleted += OnActivitiesOnRefreshCompleted;
                    _ListeningToActivities = true;
                }
                return _Activities;
            }
        }

        [ReportConfiguration(DefaultIndex = 3)]
        [Required]
        [View(ViewType.PropertyGrid | ViewType.Details | ViewType.Report | ViewType.Summary, PropertyGridIndex = 3d)]
        [LookupProperty("ConditionGradeLookup", false)]
        [Foreign("0B2D4AC0-A80A-4F9D-A73F-384EF983C20E", "ConditionGrade")]
        [DisplayName("Condition Grade")]
        [InvalidLookupSelection("InvalidConditionGrades")]
        [Display(Order = 1)]
        [Description("Asset condition rating based on quantitative measures (example: 5% of the asset needs minor maintenance).\r\n\r\nCondition Rating:\r\n1 - New or Excellent - Requires normal maintenance\r\n2 - Minor Deterioration - Requires minor maintenance (5%)\r\n3 - Moderate deterioration - Requires significant maintenance (10 -20%)\r\n4 - Significant deterioration - Requires significant renewal/upgrade (20 -40%)\r\n5 - Unserviceable - Over 50% of the asset requires replacement\r\n")]
        public InspectionConditionGradeLookupValue ConditionGrade
        {
            get
            {
                return _ConditionGrade;
            }
            set
            {
                _ConditionGrade = value;
                OnPropertyChanged("ConditionGrade");
            }
        }

        /// <summary>
        /// Starts as Undefined, which InvalidConditionGrades lists as an invalid selection.
        /// </summary>
        InspectionConditionGradeLookupValue _ConditionGrade = InspectionConditionGradeLookupValue.Undefined;

        [Browsable(false)]
        public EntityMirrorLookup<InspectionConditionGradeLookupValue> ConditionGradeLookup
        {
            get
            {
                return SharedLookupsPCL.StaticLookups.InspectionConditionGradeLookupValue;
            }
        }

        [Browsable(false)]
        public override string DisplayValue
        {
            get
            {
                // Fixed two-digit month/day and four-digit year pattern, independent of culture,
                // unlike OccurrenceDateString.
                return string.Format("{0:MM/dd/yyyy}", OccurrenceDate);
            }
        }

        [Browsable(false)]
        public Lookup<ProbabilityOfFailureLookupValue> FailureValues
        {
            get
            {
                return SharedLookupsPCL.StaticLookups.ProbabilityOfFailure;
            }
        }

        [ReportConfiguration(DefaultIndex = 5)]
        [Required]
        [DisplayName("Inspector Name")]
        [Display(Order = 3)]
        [View(ViewType.DataGrid | ViewType.PropertyGrid | ViewType.Details | ViewType.Summary, PropertyGridIndex = 3d)]
        [Column("InspectorName", SqlDbType.VarChar, 50)]
        [StringLength(50, MinimumLength = 1)]
        [Description("Person(s) performing the inspection.")]
        public string InspectorName
        {
            get
            {
                return _InspectorName;
            }
            set
            {
                _InspectorName = value;
                OnPropertyChanged("InspectorName");
            }
        }

        string _InspectorName = "";

        [Browsable(false)]
        public IEnumerable<InspectionConditionGradeLookupValue> InvalidConditionGrades
        {
            get
            {
                // A new list is built on each read and contains only Undefined; the
                // InvalidLookupSelection attribute on ConditionGrade names this property.
                List<InspectionConditionGradeLookupValue> list = new List<InspectionConditionGradeLookupValue>();
                list.Add(InspectionConditionGradeLookupValue.Undefined);
                return list;
            }
        }

        [Browsable(false)]
        public IEnumerable<ProbabilityOfFailureLookupValue> InvalidProbabilityOfFailures
        {
            get
            {
                List<ProbabilityOfFailureLookupValue> list = new List<ProbabilityOfFailureLookupValue>();
                list.Add(ProbabilityOfFailureLookupValue.Undefined);
                return list;
            }
        }

        [DisplayName("Inspection Memo")]
        [Display(Order = 100)]
        [View(ViewType.DataGrid | ViewType.PropertyGrid | ViewType.Summary, PropertyGridIndex = 3d)]
        [Column("Memo", SqlDbType.VarChar)]
        public string Memo
        {
            get
            {
                return _Memo;
            }
            set
            {
                _Memo = value;
                OnPropertyChanged("Memo");
            }
        }

        string _Memo = "";

        [ReportConfiguration(DefaultIndex = 2)]
        [Column("OccurrenceDate", SqlDbType.DateTime)]
        [DisplayName("Inspection Date")]
        [Description("Date of this inspection.")]
        [Range(typeof(DateTime), "1/1/1900", "12/31/9999")]
        [View(ViewType.Report | ViewType.Details | ViewType.PropertyGrid | ViewType.Summary, PropertyGridIndex = 3d)]
        [Display(Order = 0)]
        public override DateTime OccurrenceDate
        {
            get
            {
                return base.OccurrenceDate;
            }
            set
            {
                // Any time of day is dropped, so an entry at 14:30 is stored as midnight of the
                // same day; DisplayValue is notified too because it is formatted from this date.
                base.OccurrenceDate = value.Date;
                OnPropertyChanged("OccurrenceDate");
                OnPropertyChanged("DisplayValue");
            }
        }

        [Browsable(false)]
        public string OccurrenceDateString
        {
            get
            {
                // The "d" standard format with no provider uses the current culture's short date
                // pattern.
                return OccurrenceDate.ToString("d");
            }
        }

        [View(ViewType.Details | ViewType.PropertyGrid | ViewType.Summary, PropertyGridIndex = 3d)]
        [DisplayName("Proposed Activities")]
        [LookupProperty("ActivityValues", true)]
        [Display(Order = 9)]
        public ObservableCollection<InspectionProposedActivity<TWorkOrder>> PossibleProposedActivities
        {
            get
            {
                return _PossibleProposedActivities;
            }
            set
            {
                // Detaches from the old collection and its items so that they no longer call back
                // into this inspection after being replaced.
                if (_PossibleProposedActivities != null)
                {
                    _PossibleProposedActivities.CollectionChanged -= _PossibleProposedActivities_CollectionChanged;
                    foreach (InspectionProposedActivity<TWorkOrder> ipa in _PossibleProposedActivities)
                    {
                        ipa.PropertyChanged -= InspectionProposedActivity_PropertyChanged;
                    }
                }
                _PossibleProposedActivities = value;
                if (_PossibleProposedActivities != null)
                {
                    _PossibleProposedActivities.CollectionChanged += _PossibleProposedActivities_CollectionChanged;
                    foreach (InspectionProposedActivity<TWorkOrder> ipa in _PossibleProposedActivities)
                    {
                        ipa.PropertyChanged += InspectionProposedActivity_PropertyChanged;
                    }
                }
                OnPropertyChanged("PossibleProposedActivities");
            }
        }

        /// <summary>
        /// Keeps the ID 0 activity as the fallback choice. For example, if the user checks activity
        /// A while ID 0 is checked, the count becomes 2 and ID 0 is unchecked. If the user then
        /// unchecks A, the count becomes 0 and ID 0 is checked again. First requires that the list
        /// contain an entry whose activity ID is 0.
        /// </summary>
        private void InspectionProposedActivity_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "IsIncluded")
            {
                if (_PossibleProposedActivities.Count(ipa => ipa.IsIncluded) > 1)
                {
                    InspectionProposedActivity<TWorkOrder> activity = _PossibleProposedActivities.First(ipa => ipa.ProposedActivity.ID == 0);
                    if (activity.IsIncluded)
                    {
                        activity.IsIncluded = false;
                    }
                }
                if (_PossibleProposedActivities.Count(ipa => ipa.IsIncluded) == 0)
                {
                    InspectionProposedActivity<TWorkOrder> activity = _PossibleProposedActivities.First(ipa => ipa.ProposedActivity.ID == 0);
                    activity.IsIncluded = true;
                }
            }
        }

        /// <summary>
        /// Keeps the per-item IsIncluded subscriptions in step with the items added to or removed
        /// from the collection.
        /// </summary>
        private void _PossibleProposedActivities_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (e.NewItems != null)
            {
                foreach (InspectionProposedActivity<TWorkOrder> ipa in e.NewItems)
                {
                    ipa.PropertyChanged += InspectionProposedActivity_PropertyChanged;
                }
            }
            if (e.OldItems != null)
            {
                foreach (InspectionProposedActivity<TWorkOrder> ipa in e.OldItems)
                {
                    ipa.PropertyChanged -= InspectionProposedActivity_PropertyChanged;
                }
            }
        }

        [ReportConfiguration(DefaultIndex = 4)]
        [Required]
        [Display(Order = 2)]
        [DisplayName("Probability of Failure")]
        [View(ViewType.PropertyGrid | ViewType.Details | ViewType.Report | ViewType.Summary, PropertyGridIndex = 3d)]
        [LookupProperty("FailureValues", false)]
        [Foreign("0B2D4AC0-A80A-4F9D-A73F-384EF983C20E", "ProbabilityOfFailure")]
        [InvalidLookupSelection("InvalidProbabilityOfFailures")]
        [Description("A determination based on factors such as asset age, condition of asset, failure history, historical knowledge, experiences with that type of asset, and knowledge regarding how that type of asset is likely to fail.\r\n\r\nProbability of Failure\r\n\r\n1 - Improbable - Asset use loss in over 20 years\r\n2 - Remote - Asset use loss within 10-20 years\r\n3 - Occasional - Asset use loss within 6-10 years\r\n4 - Probably - Asset use loss within 3-5 years\r\n5 - Imminent - Asset use loss within 2 years\r\n")]
        public ProbabilityOfFailureLookupValue ProbabilityOfFailure
        {
            get
            {
                return _Probability;
            }
            set
            {
                _Probability = value;
                OnPropertyChanged("ProbabilityOfFailure");
            }
        }

        ProbabilityOfFailureLookupValue _Probability = ProbabilityOfFailureLookupValue.Undefined;

        protected DBSet<InspectionProposedActivity<TWorkOrder>> ProposedActivityDBSet
        {
            get
            {
                if (_ProposedActivityDBSet == null)
                {
                    // Finds the relationship resolver named like the Foreign attribute's
                    // relationship on CurrentProposedActivities; First throws if no such resolver
                    // exists.
                    IEntityDBInitializer backing = _DBSet.EntityInitializer.RelationshipResolvers.First(kvp => kvp.InputData.RelationshipName == "CurrentProposedActivities").ForeignInitializer;
                    // The new set shares this entity set's connection provider, and it uses the
                    // foreign initializer's language service.
                    DBSet<InspectionProposedActivity<TWorkOrder>> path = new DBSet<InspectionProposedActivity<TWorkOrder>>(_DBSet.ConnectionProvider, backing.LanguageService, (EntityDBInitializer)backing);
                    path.DBContext = _DBSet.DBContext;

                    // Registers the set with the context so it is tracked alongside this entity's
                    // own set; the instance is cached for later calls.
                    DBSet.DBContext.AddDynamicDBSet(path);
                    _ProposedActivityDBSet = path;
                }
                return _ProposedActivityDBSet;
            }
        }

        /// <summary>
        /// Unsubscribing goes through ActivityValues, which first subscribes if this instance was
        /// not yet listening, so either way the handlers end up removed.
        /// </summary>
        public override void Dispose()
        {
            if (_Activities != null)
            {
                ActivityValues.Refreshed -= OnActivitiesOnRefreshed;
                ActivityValues.RefreshCompleted -= OnActivitiesOnRefreshCompleted;
            }
            base.Dispose();
        }

        public override void DatabaseStateInitialized()
        {
            base.DatabaseStateInitialized();

            // Loads only the stored rows whose ForeignID equals this inspection's ID.
            CurrentProposedActivities = new ObservableCollection<InspectionProposedActivity<TWorkOrder>>(ProposedActivityDBSet.Where(activity => activity.ForeignID == ID));
            // OrderByDescending starts a new primary sort that puts the ID 0 activity first, and
            // ThenBy orders the rest by description. Because the sort is stable, the lookup's
            // default order only decides ties. The query is deferred and runs when the collection
            // is built on the next line.
            var proposalsBasedOnActivitiesList = ActivityValues.OrderBy(t => t.DefaultOrder(t, ActivityValues.SortOrder)).Select(ek => new InspectionProposedActivity<TWorkOrder> { ProposedActivity = ek, DBSet = ProposedActivityDBSet }).OrderByDescending(ip => ip.ProposedActivity.ID == 0).ThenBy(ac => ac.ProposedActivity.Description);
            // Assigning through the setter subscribes to every candidate's PropertyChanged, so the
            // IsIncluded changes below already pass through the ID 0 rule.
            PossibleProposedActivities = new ObservableCollection<InspectionProposedActivity<TWorkOrder>>(proposalsBasedOnActivitiesList);
            // Copies each stored row onto its matching candidate, matched by activity ID. Stored
            // rows whose activity is no longer in the lookup are skipped. The candidate ends with
            // the stored row's ID, memo and Guid.
            foreach (InspectionProposedActivity<TWorkOrder> curr in CurrentProposedActivities.ToList().OrderBy(ac => ac.ProposedActivity.Description))
            {
                InspectionProposedActivity<TWorkOrder> onList = PossibleProposedActivities.FirstOrDefault(po => po.ProposedActivity.ID == curr.ProposedActivity.ID);
                if (onList == null)
                {
                    continue;
                }
                onList.IsIncluded = true;
                onList.Memo = curr.Memo;
                onList.ID = curr.ID;
                onList.ResetGuid();
                onList.Guid = curr.Guid;
            }
            // The fallback picks the first candidate whose own ID is 0. It checks the entry's ID,
            // not its ProposedActivity ID as the change handler does.
            if (!PossibleProposedActivities.Any(pa => pa.IsIncluded))
            {
                PossibleProposedActivities.First(pa => pa.ID == 0).IsIncluded = true;
            }
        }

        /// <summary>
        /// Runs the base save first, so the ID used below is the one in effect after that save.
        /// </summary>
        public override void Save()
        {
            base.Save();
            // Replaces rather than updates: every stored row for this inspection is deleted first.
            ProposedActivityDBSet.Delete(ipa => ipa.ForeignID == ID);
            // Every candidate, included or not, is stamped with this ID and given a fresh Guid.
            foreach (InspectionProposedActivity<TWorkOrder> proposedActivity in PossibleProposedActivities)
            {
                proposedActivity.ForeignID = ID;
                proposedActivity.ResetGuid();
            }
            // Only the checked candidates are written; for example, with five candidates of which
            // two are checked, two rows are created.
            ProposedActivityDBSet.Create(PossibleProposedActivities.Where(pa => pa.IsIncluded));
        }

        private void OnActivitiesOnRefreshed(object sender, System.EventArgs e)
        {
            // The lookup itself is reported as changed on every refresh, whether or not the
            // candidates change.
            OnPropertyChanged("ActivityValues");
            // _ChangesFound is held per inspection. After this instance finds changes, it skips
            // further syncs until RefreshCompleted clears the flag, and only raises the change
            // notification.
            if (!_ChangesFound)
            {
                _ChangesFound = SyncActivityListToPossibleProposedActivities();
            }
            if (_ChangesFound)
            {
                OnPropertyChanged("PossibleProposedActivities");
            }
        }

        private void OnActivitiesOnRefreshCompleted(object sender, System.EventArgs e)
        {
            _ChangesFound = false;
        }

        /// <summary>
        /// Syncs in three passes: remove candidates whose activity left the lookup, add candidates
        /// for new activities, then copy changed descriptions. For example, candidates {0, 4, 7}
        /// against lookup {0, 4, 9} remove 7, add 9 and return true.
        /// </summary>
        private bool SyncActivityListToPossibleProposedActivities()
        {
            bool changesMade = false;
            // Materialized with ToList so that removing candidates does not change the sequence
            // being enumerated; each Remove also unsubscribes that item through CollectionChanged.
            var removed = PossibleProposedActivities.Where(ipa => !ActivityValues.Any(ekv => ipa.ProposedActivity.ID == ekv.ID)).ToList();
            if (removed.Any())
            {
                foreach (InspectionProposedActivity<TWorkOrder> ipa in removed)
                {
                    PossibleProposedActivities.Remove(ipa);
                    changesMade = true;
                }
            }
            // Computed after the removals, so only lookup IDs with no candidate left are added.
            var added = ActivityValues.Where(ekv => !PossibleProposedActivities.Any(ipa => ipa.ProposedActivity.ID == ekv.ID)).ToList();
            if (added.Any())
            {
                foreach (EntityHostedLookupValue<WorkOrderItem<TWorkOrder>, WorkOrderItem<TWorkOrder>.ActivityRedirect> ekv in added)
                {
                    var ipa = new InspectionProposedActivity<TWorkOrder>
                    {
                        ProposedActivity = ekv, DBSet = ProposedActivityDBSet
                    };
                    PossibleProposedActivities.Add(ipa);
                    changesMade = true;
                }
            }
            foreach (InspectionProposedActivity<TWorkOrder> ipa in PossibleProposedActivities)
            {
                // First cannot miss here, because after the two passes above every remaining
                // candidate has an activity ID that is present in the lookup.
                var ekv = ActivityValues.First(kev => kev.ID == ipa.ProposedActivity.ID);
                if (ekv.Description != ipa.ProposedActivity.Description)
                {
                    ipa.ProposedActivity.Description = ekv.Description;
                    changesMade = true;
                }
            }
            return changesMade;
        }
    }
}
