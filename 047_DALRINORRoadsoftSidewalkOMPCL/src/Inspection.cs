/*
 * Models a sidewalk inspection and the activities it proposes, for data binding and for storage
 * through the DB sets of App.OM. Every Inspection setter raises PropertyChanged, which also marks
 * the record dirty. The ProposedActivities collection reports its own dirty state through
 * DirtyStateChanged, and Inspection folds that into its IsDirty. Save writes the inspection first,
 * creating it when ID is -1 and updating it otherwise, so a newly assigned ID reaches the
 * proposals before their rows are deleted and the included ones created again. A collection built
 * for a stored inspection lists every activity lookup value and marks those found in storage as
 * included.
 */
using DALRINOR.Common.DB.PCL;
using DALRINOR.Common.DB.PCL.DAL;
using DALRINOR.Common.Extensions.PCL;
using DALRINOR.Common.PCL;
using DALRINOR.Entity;
using DALRINOR.Entity.Storage;
using DALRINOR.Roadsoft.Shared.PCL;
using DALRINOR.Roadsoft.Shared.PCL.EntityMirroring;
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Data;
using System.Data.Common;
using System.Data.SqlTypes;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using DependencyAttribute = DALRINOR.Common.Extensions.PCL.DependencyAttribute;

namespace DALRINOR.Roadsoft.Sidewalk.OM.PCL
{
    [DisplayName("Inspection")]
    [Table("Sidewalk_Inspection", "dbo", TableAttribute.InheritanceRule.Inherit, IsDataCollectEditable = true)]
    [Icon("InspectionIcon", typeof(Properties.Resources))]
    public class Inspection : IRoadsoftActivity<Inspection>, IAssociatedModel<Inspection>
    {
        #region Variables

        /// <summary>
        /// Created on first read of DataState, with a predicate that reports a state as new from
        /// its IsNew flag.
        /// </summary>
        private LDCDataCycleState<Inspection> _DataState = null;
        [Browsable(false)]
        public bool IsDatabaseStateInitialized { get; protected set; }

        /// <summary>
        /// The storage context is not kept; only the given set is stored.
        /// </summary>
        public void InitializeStorageContext(IStorageContext storageContext, IDBSet dbSet)
        {
            this.DBSet = dbSet;
        }
        public void InitializeStorageContext(IDBSet dbSet)
        {
            this.DBSet = dbSet;
        }
        public void InitializeStorageContext(IStorageContext storageContext)
        {
            // Resolves the set from the Table attribute found on the runtime type of this
            // instance.
            this.DBSet = storageContext.GetDBSet(this.GetType().GetCustomAttribute<TableAttribute>());
        }
        public void InitializeStorageContext(IStorageContext storageContext, TableAttribute table)
        {
            this.DBSet = storageContext.GetDBSet(table);
        }

        public event EventHandler Saved;

        [Browsable(false)]
        public virtual LDCDataCycleState<Inspection> DataState
        {
            get
            {
                // Built against App.OM.InspectionDBSet, not against whatever DBSet was assigned.
                if (_DataState == null)
                    _DataState = new LDCDataCycleState<Inspection>(App.OM.InspectionDBSet, this, state => state.IsNew);
                return _DataState;
            }
        }
        [Browsable(false)]
        public string DisplayValue { get { return string.Format("{0:d}", this.OccurrenceDate); } }
        #endregion

        #region Lookups

        private Condition _Condition = Condition.Undefined;
        [Required]
        [Foreign("0B2D4AC0-A80A-4F9D-A73F-384EF983C20E", "Condition", ForeignAttribute.TableAttributeSource.TableAttribute)]
        [View(ViewType.PropertyGrid, AppendRule = PropertyGridAppendRule.AddOnInterval, InspectionInterval = 3d)]
        [InvalidLookupSelection("UndefinedLookupValue")]
        [LookupProperty("ConditionLookup")]
        [Description("Assessment of this sidewalk's condition using agency determined assessment method.")]
        [Browsable(true)]
        [Display(Order = 2)]
        [DisplayName("Condition")]
        public Condition Condition
        {
            get { return _Condition; }
            set
            {
                // Equal assignments are ignored, so they neither raise PropertyChanged nor set
                // IsDirty.
                if (this.Condition != value)
                {
                    _Condition = value;
                    OnPropertyChanged();
                }
            }
        }

        private bool _ConditionLookupListenerSetup = false;
        [Browsable(false)]
        public EntityMirrorLookup<Condition> ConditionLookup
        {
            get
            {
                // Subscribes to the shared lookup's Refreshed event once, on the first read, so
                // each refresh is re-announced as a change of ConditionLookup. Dispose removes the
                // handler.
                if (!_ConditionLookupListenerSetup)
                {
                    Lookups.ConditionLookup.Refreshed += ConditionLookup_Refreshed;
                    _ConditionLookupListenerSetup = true;
                }
                return Lookups.ConditionLookup;
            }
        }
        private void ConditionLookup_Refreshed(object sender, EventArgs e)
        {
            OnPropertyChanged("ConditionLookup");
        }
        [Browsable(false)]
        [View(ViewType.PropertyGrid, AppendRule = PropertyGridAppendRule.AddOnInterval, InspectionInterval = 3d)]
        public Lookup<Condition> ConditionValues => Lookups.ConditionLookup;

        /// <summary>
        /// Named by the InvalidLookupSelection attribute on Condition and yields only
        /// Condition.Undefined.
        /// </summary>
        [Browsable(false)]
        public IEnumerable<Condition> UndefinedLookupValue
        {
            get { yield return Condition.Undefined; }
        }
        #endregion

        #region Properties

        [Browsable(false)]
        [Column("GUID")]
        public string Guid { get; set; } = System.Guid.NewGuid().ToString();

        /// <summary>
        /// -1 means not yet stored; Save creates the row while ID is -1 and updates it otherwise.
        /// </summary>
        private int _ID = -1;
        [Key]
        [Column("ID", SqlDbType.Int), Identity]
        [Browsable(false)]
        public int ID
        {
            get { return _ID; }
            set
            {
                if (_ID != value)
                {
                    // Only positive IDs are pushed to the proposals; zero or negative values are
                    // just stored.
                    if (value > 0)
                    {
                        // While the key is hushed, as Save does around Create, the current
                        // proposals are kept and stamped with the new ID, so selections made
                        // before the first save survive. Otherwise the collection is replaced by
                        // one loaded from storage, e.g. setting ID 17 during a load reads the
                        // stored rows for inspection 17.
                        if (HushHelper.IsKeyHushed(STFU))
                        {
                            this.ProposedActivities.InspectionID = value;
                            foreach (InspectionProposedActivity pro in this.ProposedActivities)
                                pro.InspectionID = value;
                        }
                        else
                        {
                            // Goes through the property setter, which moves the DirtyStateChanged
                            // handler to the new collection.
                            this.ProposedActivities = new ProposedActivities(value);
                        }
                    }
                    _ID = value;
                    OnPropertyChanged();
                }
            }
        }

        private string _Inspector = string.Empty;
        [Required]
        [View(ViewType.DisplayOrEdit, AppendRule = PropertyGridAppendRule.AddOnInterval, InspectionInterval = 1.5)]
        [Display(Order = 3)]
        [Browsable(true)]
        [Column("Inspector", SqlDbType.VarChar)]
        [DisplayName("Inspector Name")]
        [Description("Person(s) performing the inspection.")]
        [StringLength(50, MinimumLength = 0)]
        public string Inspector
        {
            // A null backing value reads as empty, so comparisons and display never see null.
            get { return _Inspector ?? ""; }
            set
            {
                if (this.Inspector != value)
                {
                    _Inspector = value;
                    OnPropertyChanged();
                }
            }
        }

        private bool _IsDirty;
        [Browsable(false)]
        public bool IsDirty
        {
            // Reports dirty when either the inspection's own fields or its proposals have changed.
            get => this._IsDirty || this.ProposedActivities.IsDirty;
            private set
            {
                this._IsDirty = value;
                // OnPropertyChanged skips setting IsDirty for this name, so raising it here does
                // not loop back into this setter.
                this.OnPropertyChanged();
            }
        }
        

        private string _Memo = string.Empty;
        [View(ViewType.DisplayOrEdit, AppendRule = PropertyGridAppendRule.AddOnInterval, InspectionInterval = 3)]
        [Browsable(true)]
        [DisplayName("Inspection Memo")]
        [Display(Order = 100)]
        [Column("Memo", SqlDbType.VarChar)]
        [Description("Additional information for this inspection.")]
        public string Memo
        {
            get { return _Memo; }
            set
            {
                if (value != this.Memo)
                {
                    _Memo = value;
                    OnPropertyChanged();
                }
            }
        }

        /// <summary>
        /// New inspections default to today's date.
        /// </summary>
        private DateTime _InspectionDate = DateTime.Today;
        [Range(typeof(DateTime), "1/1/1900", "12/31/2999")]
        [View(ViewType.PropertyGridOrGridViewColumn, AppendRule = PropertyGridAppendRule.AddOnInterval, InspectionInterval = 3)]
        [DisplayName("Inspection Date")]
        [Display(Order = 1)]
        [Column("InspectDate", SqlDbType.DateTime)]
        [Description("Completion date of the inspection.")]
        public DateTime OccurrenceDate
        {
            get { return _InspectionDate; }
            set
            {
                if (this.OccurrenceDate != value)
                {
                    _InspectionDate = value;
                    OnPropertyChanged();
                }
            }
        }
        [Browsable(false)]
        public string OccurrenceDateString => this.OccurrenceDate.ToString("d");

        public event EventHandler IsDirtyChanged;

        private ProposedActivities _ProposedActivities;
        [View(ViewType.PropertyGridAndCustomization, AppendRule = PropertyGridAppendRule.AddOnInterval, InspectionInterval = 3)]
        [DisplayName("Proposed Activities")]
        [LookupProperty("ProposedActivityValues")]
        [Display(Order = 4)]
        public ProposedActivities ProposedActivities
        {
            get
            {
                // A lazily made collection lists every activity with "no activity needed"
                // included, but has no inspection ID yet.
                if (_ProposedActivities == null)
                    _ProposedActivities = new ProposedActivities();
                return _ProposedActivities;
            }
            set
            {
                // The old collection is unhooked first, so it can no longer mark this inspection
                // dirty after being replaced.
                if (_ProposedActivities != null)
                    this.ProposedActivities.DirtyStateChanged -= this.ProposedActivities_DirtyStateChanged;
                _ProposedActivities = value;
                if (_ProposedActivities != null)
                    this.ProposedActivities.DirtyStateChanged += this.ProposedActivities_DirtyStateChanged;
            }
        }

        [Browsable(false)]
        [View(ViewType.PropertyGrid, AppendRule = PropertyGridAppendRule.AddOnInterval, InspectionInterval = 3)]
        public EntityMirrorLookup<Activity> ProposedActivityValues => Lookups.ActivityLookup;

        private void ProposedActivities_DirtyStateChanged(object sender, EventArgs e)
        {
            // Only a collection becoming dirty matters here; one turning clean leaves the
            // inspection flag alone. When the inspection is already dirty, IsDirty is just
            // re-announced so bound views read the combined value again.
            if (this.ProposedActivities.IsDirty)
            {
                if (this.IsDirty)
                    OnPropertyChanged("IsDirty");
                else
                    this.IsDirty = true;
            }
        }

        [Browsable(false)]
        public bool ShowNonEditWindowFeatures { get; set; }

        private int _SidewalkID = -1;
        [Browsable(false)]
        [Column("SidewalkID", SqlDbType.Int)]
        public int SidewalkID
        {
            get { return _SidewalkID; }
            set
            {
                // Assigning SidewalkID raises no notification and does not mark the record dirty.
                _SidewalkID = value;
            }
        }

        /// <summary>
        /// The same key text is used in ProposedActivities, to mark work that should skip the usual
        /// change handling.
        /// </summary>
        private static readonly string STFU = "STFU";
        #endregion

        #region Constructors
        #endregion

        #region Events

        public event PropertyChangedEventHandler PropertyChanged;
        public event EventHandler Disposed;

        #endregion

        #region Methods

        #region Virtual
        protected virtual void OnDisposed() => Disposed?.Invoke(this, EventArgs.Empty);
        /// <summary>
        /// Any property change except IsDirty itself marks the inspection dirty before listeners
        /// are notified.
        /// </summary>
        protected virtual void OnPropertyChanged([CallerMemberName]string propertyName = null)
        {
            if (propertyName != nameof(IsDirty))
                this.IsDirty = true;
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
        #endregion

        #region Interface Implements
        [Browsable(false)]
        public IStorageContext StorageContext => App.OM;

        #region IDisposable Support

        public void Dispose()
        {
            // Detaches every handler this instance added to the proposals and to the shared
            // condition lookup, then raises Disposed.
            _Condition?.Dispose();
            this.ProposedActivities.DirtyStateChanged -= this.ProposedActivities_DirtyStateChanged;
            if (_ConditionLookupListenerSetup)
            {
                Lookups.ConditionLookup.Refreshed -= ConditionLookup_Refreshed;
                _ConditionLookupListenerSetup = false;
            }
            OnDisposed();
        }

        #endregion

        #region IDatabaseEntity

        [Browsable(false)]
        public IDBSet DBSet { get; set; }

        public void Create()
        {
            // Creation goes through Save, so an inspection with no sidewalk association is not
            // written.
            Save();
        }
        public void BeginEdit()
        {
        }
        public void CancelEdit()
        {
            // Undo resets IsDirty; field values are left as they are.
            if (this.IsDirty)
                Undo();
        }

        public void DatabaseStateInitialized()
        {
            // Called once loading is done, so the setter calls made while loading do not leave the
            // record dirty.
            this.IsDirty = false;
        }

        /// <summary>
        /// Only the inspection row is passed to the set; the proposals are not touched here.
        /// </summary>
        public void Delete() => App.OM.InspectionDBSet.Delete(this);

        public void EndEdit() => Save();

        public void Save() => Save(null);

        public void Save(System.Data.Common.DbTransaction transaction = null)
        {
            // With no sidewalk association nothing is written, and IsDirty is left as it was.
            if (_SidewalkID == -1)
                return;

            if (this.ID == -1)
            {
                // Hushed so the ID setter stamps the new ID onto the existing proposals instead of
                // reloading them from storage, where none exist yet.
                using (new HushHelper(STFU))
                    ID = App.OM.InspectionDBSet.Create(this, transaction);
            }
            else
                App.OM.InspectionDBSet.Update(this, transaction);

            // Runs after the inspection write, so the proposals already carry the inspection's ID.
            this.ProposedActivities.Save(transaction);
            this.IsDirty = false;
        }
        public bool IsValid(out string reason)
        {
            reason = "";
            return true;
        }

        public void Undo()
        {
            this.IsDirty = false;
        }

        #region Default Model

        public Inspection DefaultModel(int assocationID)
        {
            // Sets the backing field directly, so the new model starts with ID -1, today's date
            // and the given sidewalk ID.
            return new Inspection() { _SidewalkID = assocationID };
        }
        object IAssociatedModel.DefaultModel(int associationID) => DefaultModel(associationID);

        #endregion

        #region Default Order
        public IEnumerable<Inspection> DefaultOrder(IEnumerable<Inspection> items)
            => items.OrderByDescending(i => i.OccurrenceDate);

        #endregion





        #endregion

        #endregion

        #endregion
    }

    [DisplayName("Proposed Activities")]
    public class ProposedActivities : IEnumerable<InspectionProposedActivity>, IEnumerable<IIncludeableList>
    {
        private static readonly string STFU = "STFU";
        /// <summary>
        /// Holds one entry per activity lookup value, with "no activity needed" kept at index 0.
        /// </summary>
        private readonly System.Collections.ObjectModel.ObservableCollection<InspectionProposedActivity> _Proposals = new System.Collections.ObjectModel.ObservableCollection<InspectionProposedActivity>();
        private int _InspectionID = 0;
        private bool _IsDirty = false;

        public ProposedActivities()
        {
            // Hushed so marking the default entry included does not run the inclusion rules or
            // mark the collection dirty.
            using (new HushHelper(STFU))
            {
                foreach (Activity act in Lookups.ActivityLookup)
                {
                    InspectionProposedActivity prop = new InspectionProposedActivity() { ProposedActivity = act };
                    prop.PropertyChanged -= ProposedActivities_PropertyChanged;
                    if (act == Activity.NoActivityNeeded)
                    {
                        prop.IsIncluded = true;
                        this._Proposals.Insert(0, prop);
                    }
                    else
                        this._Proposals.Add(prop);
                    // The handler is attached only after the entry's initial values are set.
                    prop.PropertyChanged += ProposedActivities_PropertyChanged;
                }
            }
            // A fresh collection always starts clean.
            _IsDirty = false;
        }
        /// <summary>
        /// e.g. new ProposedActivities(17) builds the full list and then marks the activities
        /// stored for inspection 17.
        /// </summary>
        public ProposedActivities(int inspectionID, DbTransaction transaction = null)
            : this()
        {
            InspectionID = inspectionID;
            RebuildProposedActivities(transaction);
        }

        [Browsable(false)]
        public bool IsDirty { get => _IsDirty; set
            {
                // DirtyStateChanged fires only on an actual change of the flag.
                if (value != _IsDirty)
                {
                    _IsDirty = value;
                    DirtyStateChanged?.Invoke(this, EventArgs.Empty);
                }
            }
        }
        public int InspectionID
        {
            get
            {
                return _InspectionID;
            }
            set
            {
                // Changing this does not update the entries; the Inspection ID setter stamps them
                // separately.
                _InspectionID = value;
            }
        }

        public IEnumerator<InspectionProposedActivity> GetEnumerator()
        {
            return _Proposals.GetEnumerator();
        }

        /// <summary>
        /// Lets the same entries be enumerated as IIncludeableList.
        /// </summary>
        IEnumerator<IIncludeableList> IEnumerable<IIncludeableList>.GetEnumerator()
        {
            return GetEnumerator();
        }

        public void RebuildProposedActivities(DbTransaction transaction = null)
        {
            // IDs below 1 have no stored rows, so the entries keep their defaults.
            if (_InspectionID < 1)
                return;
            // Hushed so the resets and matches below neither apply the inclusion rules nor mark
            // the collection dirty.
            using (new HushHelper(STFU))
            {
                foreach (InspectionProposedActivity prop in _Proposals)
                {
                    // Every entry is cleared first, "no activity needed" included, so activities
                    // with no stored row end up excluded.
                    prop.IsIncluded = false;
                    prop.Memo = "";
                    prop.InspectionID = _InspectionID;
                }
                foreach (InspectionProposedActivity curr in App.OM.ProposedActivity.Where(pa => pa.InspectionID == _InspectionID, transaction))
                {
                    // Stored rows are matched by activity ID; a row whose activity has no entry in
                    // the list is ignored.
                    var ac = this._Proposals.FirstOrDefault(po => po.ProposedActivity.ID == curr.ProposedActivity.ID);
                    if (ac != null)
                    {
                        ac.IsIncluded = true;
                        ac.Memo = curr.Memo;
                        ac.InspectionID = curr.InspectionID;
                    }
                }
                IsDirty = false;
                // IsDirty = false only notifies when the flag changed, so listeners are told
                // explicitly either way that a reload has finished.
                this.DirtyStateChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        public event EventHandler DirtyStateChanged;

        public void Save(DbTransaction transaction = null)
        {
            // Replaces rather than merges: every stored row for this inspection is deleted, then
            // one row is created for each included entry.
            App.OM.ProposedActivity.Delete(pa => pa.InspectionID == this.InspectionID, transaction);

            App.OM.ProposedActivity.Create(this._Proposals.Where(pa => pa.IsIncluded), transaction: transaction);
            this.IsDirty = false;
        }

        private void ProposedActivities_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Changes made under the hushed key are not handled here and do not mark the
            // collection dirty.
            if (HushHelper.IsKeyHushed(STFU))
                return;
            if (e.PropertyName == "IsIncluded")
            {
                InspectionProposedActivity prop = (InspectionProposedActivity)sender;
                // Keeps "no activity needed" exclusive. When nothing is included it is switched
                // on, and when more than one entry is included it is switched off. e.g. with only
                // it included, including a repair makes two, so it is cleared; that nested change
                // sees one and does nothing. Clearing the repair then makes zero, so it is
                // included again.
                if (_Proposals.Count(ip => ip.IsIncluded) == 0)
                {
                    // Expects the list to hold a NoActivityNeeded entry; First throws otherwise.
                    if (!this._Proposals.First(pro => pro.ProposedActivity == Activity.NoActivityNeeded).IsIncluded)
                        this._Proposals.First(pro => pro.ProposedActivity == Activity.NoActivityNeeded).IsIncluded = true;
                }
                else if (_Proposals.Count(ip => ip.IsIncluded) > 1)
                {
                    if (this._Proposals.First(pro => pro.ProposedActivity == Activity.NoActivityNeeded).IsIncluded)
                        this._Proposals.First(pro => pro.ProposedActivity == Activity.NoActivityNeeded).IsIncluded = false;
                }
            }
            // Any entry property change, not only IsIncluded, marks the collection dirty.
            IsDirty = true;
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return _Proposals.GetEnumerator();
        }

    }

    #region Propose Activities
    /// <summary>
    /// Each stored row records one activity included for one inspection, with an optional memo.
    /// </summary>
    [Table("Sidewalk_InspectionActivity", "dbo",
        IncludeSettingsTable = false, IncludeCustomFieldsTable = false, IsDataCollectEditable = false)]
    public class InspectionProposedActivity : BaseModel<InspectionProposedActivity>, IIncludeableList, IDynamicLabel
    {
        /// <summary>
        /// Binds the entry to the App.OM proposed activity set and the application settings.
        /// </summary>
        public InspectionProposedActivity()
            : base(App.OM.ProposedActivity, App.Settings)
        {
            this.DisplayFieldCustomizationCommand = false;
        }

        [Browsable(false)]
        [Column("InspectionID", SqlDbType.Int)]
        public int InspectionID { get; set; }

        [View(ViewType.DisplayOnly, AppendRule = PropertyGridAppendRule.AddOnInterval, InspectionInterval = 3)]
        public string DisplayLabel => this.ProposedActivity.Description;
        [Browsable(false)]
        public override string DisplayValue => this.ProposedActivity.Description;
        [Browsable(false)]
        public override string Guid { get => base.Guid; set => base.Guid = value; }

        private bool _IsProposed = false;
        [View(ViewType.Edit, AppendRule = PropertyGridAppendRule.AddOnInterval, InspectionInterval = 3)]
        [BooleanDisplayStrings("Yes", "No")]
        [IncludeInBriefList]
        public bool IsIncluded
        {
            get { return _IsProposed; }
            set
            {
                // There is no equality check, so every assignment notifies, and with it the owning
                // collection's handler.
                _IsProposed = value;
                OnPropertyChanged();
            }
        }


        /// <summary>
        /// Entries default to NoActivityNeeded until an activity is assigned.
        /// </summary>
        private Activity _Activity = Activity.NoActivityNeeded;
        [Browsable(false)]
        [Foreign("0B2D4AC0-A80A-4F9D-A73F-384EF983C20E", "ProposedActivity", ForeignAttribute.TableAttributeSource.TableAttribute)]
        public Activity ProposedActivity
        {
            get { return _Activity; }
            set
            {
                _Activity = value;
                OnPropertyChanged();
            }
        }


        private string _Memo = "";
        [DisplayName("Memo")]
        [Column("Memo", SqlDbType.VarChar)]
        [View(ViewType.DisplayOrEdit, AppendRule = PropertyGridAppendRule.AddOnInterval, InspectionInterval = 1)]
        [Dependency("IsIncluded", PropertyDependency.MustEqualTrue)]
        [Parent(nameof(InspectionProposedActivity.DisplayLabel))]
        [IncludeInBriefList]
        public string Memo
        {
            get { return _Memo; }
            set
            {
                // Like IsIncluded, every assignment raises a change, which the owning collection
                // counts as making it dirty.
                _Memo = value;
                OnPropertyChanged();
            }
        }
    }
    #endregion
}
