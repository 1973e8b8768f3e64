/*
 * Abstract base for project entities, adding project columns, a status lookup and a collection of
 * associated assets to ActivityBase. Associations are kept tied to the project's ID: added items
 * take the current ID, and a later change of ID to a value above -1 rewrites every item's
 * AssociationID. Setting Status derives IsCompleted; once database state is initialized, a
 * completed status also stamps OccurrenceDate with today's date. Most setters return early on an
 * equal value and raise PropertyChanged otherwise. Derived classes supply the Statuses lookup that
 * the Status combo box draws from.
 */
using System;
using System.Collections;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Data;
using System.Drawing;
using DALRINOR.Common.DB.PCL;
using DALRINOR.Common.Extensions.PCL;
using DALRINOR.Common.PCL;
using DALRINOR.Roadsoft.Shared.PCL.Properties;
using DALRINOR.Entity.Storage;

namespace DALRINOR.Roadsoft.Shared.PCL.EntityMirroring
{
    [Icon("Vector", typeof (Resources))]
    [ModelEditor(ModelEditorAttribute.EditorType.MultipleMapAssociatedAssets, nameof(Associations))]
    public abstract class ProjectBase<T> : ActivityBase<T>, IProject where T : ProjectBase<T>, new()
    {
        /// <summary>
        /// Named by the LookupProperty attribute on Status, so a derived class must return the list
        /// of statuses offered for selection.
        /// </summary>
        [Browsable(false)]
        public abstract EntityMirrorLookup<ProjectStatusLookupValue> Statuses { get; }

        private static EntityKeyedLookup _Activities;
        private string _Memo = "";
        private string _Scope = "";
        private decimal _ActualCost;
        private decimal _EstimatedCost;
        /// <summary>
        /// A new project's start date is the day the object is constructed, with no time portion.
        /// </summary>
        private DateTime _StartDate = DateTime.Today;
        private ProjectStatusLookupValue _Status = ProjectStatusLookupValue.Undefined;
        private short _LifeExpectancy;
        private string _WorkDescription = "";
        private string _Location = "";
        private string _ProjectNumber = "";
        private bool _ReactionaryProject;
        private bool _WarrantyProject;
        /// <summary>
        /// OccurrenceDate starts at this fixed early default until it is set or stamped by Status.
        /// </summary>
        private System.DateTime _OccurenceDate = new DateTime(1900, 1, 1);
        private string _SourceOfFunds = "";
        private ObservableCollection<ProjectAssociatedAsset> _Associations;
        private bool _IsCompleted;
        /// <summary>
        /// Set only by the DatabaseStateInitialized override. Until then, assigning a completed
        /// Status leaves OccurrenceDate as it is; afterwards it overwrites it with today's date.
        /// </summary>
        private bool _DatabaseStateInitialized;
        private bool _ActivityListenerSetup;

        protected ProjectBase(DBSet<T> dbSet, IModuleSettingsPortable moduleSettings) : base(dbSet, moduleSettings)
        {
            // Assigning through the property, not the field, attaches the CollectionChanged
            // handler to the initial collection.
            Associations = new ObservableCollection<ProjectAssociatedAsset>();
            // When the model's ID is updated, update all of the associations immediately
            ((INotifyPropertyChanged)this).PropertyChanged += (sender, args) =>
            {
                // IDs of -1 or below are skipped, so items stay unchanged until a real ID arrives;
                // e.g. when ID changes to 42, every existing association gets AssociationID 42.
                if (args.PropertyName == nameof(ID) && ID > -1 && Associations != null)
                {
                    foreach (var ass in Associations)
                    {
                        ass.AssociationID = ID;
                    }
                }
            };
        }

        [Description("The geographic location description or area of the project.")]
        [Column("Location", SqlDbType.VarChar, 120)]
        [DisplayName("Location")]
        [Display(Order = 0)]
        [View(ViewType.Text, AppendRule = PropertyGridAppendRule.BottomAlways)]
        [Required(AllowEmptyStrings = false)]
        [StringLength(120, MinimumLength = 1)]
        public string Location
        {
            get { return _Location; }
            set
            {
                // The early return stops PropertyChanged from being raised when a bound editor
                // writes back an unchanged value; the other setters in this class follow the same
                // pattern.
                if (_Location == value)
                    return;
                _Location = value;
                OnPropertyChanged();
            }
        }

        [Description("A unique project identifier.")]
        [Column("ProjectNumber", SqlDbType.VarChar, 50)]
        [DisplayName("Project Number/ID")]
        [Display(Order = 1)]
        [View(ViewType.Text, AppendRule = PropertyGridAppendRule.BottomAlways)]
        [Required(AllowEmptyStrings = false)]
        [StringLength(50, MinimumLength = 1)]
        public string ProjectNumber
        {
            get { return _ProjectNumber; }
            set
            {
                if (_ProjectNumber == value)
                    return;
                _ProjectNumber = value;
                OnPropertyChanged();
            }
        }

        [Description("How long the results of the work should last, in years.")]
        [Display(Order = 3)]
        [Column("LifeExpectancy", SqlDbType.TinyInt)]
        [DisplayName("Life Expectancy")]
        public short LifeExpectancy
        {
            get { return _LifeExpectancy; }
            set
            {
                if (_LifeExpectancy == value)
                    return;
                _LifeExpectancy = value;
                OnPropertyChanged();
            }
        }

        [Description("The estimated cost of the project.")]
        [Column("EstimatedCost", SqlDbType.Decimal, Precision = 19, Scale = 4)]
        [View(ViewType.Text, AppendRule = PropertyGridAppendRule.BottomAlways)]
        [DisplayName("Estimated Cost")]
        [Display(Order = 4)]
        public decimal EstimatedCost
        {
            get { return _EstimatedCost; }
            set
            {
                if (_EstimatedCost == value)
                    return;
                _EstimatedCost = value;
                OnPropertyChanged();
            }
        }

        [Column("ActualCost", SqlDbType.Decimal, Precision = 19, Scale = 4)]
        [View(ViewType.Text, AppendRule = PropertyGridAppendRule.BottomAlways)]
        [DisplayName("Actual Cost")]
        [Description("The actual total costs of the completed project.")]
        [Display(Order = 5)]
        public decimal ActualCost
        {
            get { return _ActualCost; }
            set
            {
                if (_ActualCost == value)
                    return;
                _ActualCost = value;
                OnPropertyChanged();
            }
        }

        [Description("The date the project will begin.")]
        [Column("StartDate", SqlDbType.DateTime)]
        [DisplayName("Start Date")]
        [View(ViewType.Date, AppendRule = PropertyGridAppendRule.BottomAlways)]
        [Display(Order = 6)]
        [Range(typeof(DateTime), "1/1/1753", "12/31/9999")]
        public DateTime StartDate
        {
            get { return _StartDate; }
            set
            {
                if (_StartDate == value)
                    return;
                _StartDate = value;
                OnPropertyChanged();
                // DisplayValue is also announced, so views bound to it re-read it when the start
                // date changes.
                OnPropertyChanged(nameof(DisplayValue));
            }
        }

        [Description("The current status of the project.")]
        [View(ViewType.ComboBox, AppendRule = PropertyGridAppendRule.BottomAlways)]
        [LookupProperty(nameof(Statuses), false)]
        [Foreign("0B2D4AC0-A80A-4F9D-A73F-384EF983C20E", nameof(Status), ForeignAttribute.TableAttributeSource.Corresponding)]
        [DisplayName("Status")]
        [Display(Order = 7)]
        [Required]
        public ProjectStatusLookupValue Status
        {
            get { return _Status; }
            set
            {
                if (_Status == value)
                    return;
                _Status = value;
                // IsCompleted is set first so the check below sees the new status. Moving away
                // from Completed clears IsCompleted but leaves the stamped date in place.
                IsCompleted = _Status == ProjectStatusLookupValue.Completed;
                if (_DatabaseStateInitialized && IsCompleted)
                {
                    // Today's date is written through the OccurrenceDate setter, which raises its
                    // own notification before Status and DisplayValue are announced.
                    OccurrenceDate = DateTime.Now.Date;
                }
                OnPropertyChanged();
                OnPropertyChanged(nameof(DisplayValue));
            }
        }

        [Description("The completed date of the project, or when it was opened to the public.")]
        [DisplayName("Completed Date")]
        [Column("EndDate", SqlDbType.DateTime)]
        [View(ViewType.Date, AppendRule = PropertyGridAppendRule.BottomAlways)]
        [Display(Order = 8)]
        [Range(typeof (DateTime), "1/1/1753", "12/31/9999")]
        [Dependency("IsCompleted")]
        public override DateTime OccurrenceDate
        {
            get { return _OccurenceDate; }
            set
            {
                // The incoming value is compared with time included while the stored value has
                // none, so a value carrying a time of day is stored again and raises
                // PropertyChanged even on the same day.
                if (_OccurenceDate == value)
                    return;
                _OccurenceDate = value.Date; //we don't care about time, might be used as key
                OnPropertyChanged();
            }
        }

        [Browsable(false)]
        public bool IsCompleted {
            get { return _IsCompleted; }
            set
            {
                if (_IsCompleted == value)
                    return;
                _IsCompleted = value;
                OnPropertyChanged();
            }
        }

        [Description("Is the project the result of an unplanned event?")]
        [DisplayName("Reactionary Project")]
        [Column("ReactionaryProject", SqlDbType.Bit)]
        [View(ViewType.CheckBox, AppendRule = PropertyGridAppendRule.BottomAlways)]
        [BooleanDisplayStrings("Yes", "No//Unknown")]
        [Display(Order = 9)]
        public bool ReactionaryProject
        {
            get { return _ReactionaryProject; }
            set
            {
                if (_ReactionaryProject == value)
                    return;
                _ReactionaryProject = value;
                OnPropertyChanged();
            }
        }

        [Description("Does the project have a warranty?")]
        [DisplayName("Warranty Project")]
        [Column("WarrantyProject", SqlDbType.Bit)]
        [View(ViewType.CheckBox, AppendRule = PropertyGridAppendRule.BottomAlways)]
        [BooleanDisplayStrings("Yes", "No/Unknown")]
        [Display(Order = 10)]
        public bool WarrantyProject
        {
            get { return _WarrantyProject; }
            set
            {
                if (_WarrantyProject == value)
                    return;
                _WarrantyProject = value;
                OnPropertyChanged();
            }
        }

        [Description("A general description of the project.")]
        [Column("WorkDescription", SqlDbType.VarChar, 255)]
        [DisplayName("Description")]
        [View(ViewType.MultilineText, AppendRule = PropertyGridAppendRule.BottomAlways)]
        [Display(Order = 11)]
        public string WorkDescription
        {
            get { return _WorkDescription; }
            set
            {
                if (_WorkDescription == value)
                    return;
                _WorkDescription = value;
                OnPropertyChanged();
            }
        }

        [Description("")]
        [Column("Scope", SqlDbType.VarChar, 255)]
        [DisplayName("Scope")]
        [View(ViewType.MultilineText, AppendRule = PropertyGridAppendRule.BottomAlways)]
        [Display(Order = 12)]
        public string Scope
        {
            get { return _Scope; }
            set
            {
                if (_Scope == value)
                    return;
                _Scope = value;
                OnPropertyChanged();
            }
        }

        [Description("A listing of the source of funds for the project.")]
        [Column("SourceOfFunds", SqlDbType.VarChar, 255)]
        [DisplayName("Source Of Funds")]
        [View(ViewType.MultilineText, AppendRule = PropertyGridAppendRule.BottomAlways)]
        [Display(Order = 12)]
        public string SourceOfFunds
        {
            get { return _SourceOfFunds; }
            set
            {
                if (_SourceOfFunds == value)
                    return;
                _SourceOfFunds = value;
                OnPropertyChanged();
            }
        }

        [Description("Anything related to the project that is not covered by thte existing fields.")]
        [Column("Memo", SqlDbType.VarChar)]
        [DisplayName("Memo")]
        [View(ViewType.MultilineText, AppendRule = PropertyGridAppendRule.BottomAlways)]
        [Display(Order = 13)]
        public string Memo
        {
            get { return _Memo; }
            set
            {
                if (_Memo == value)
                    return;
                _Memo = value;
                OnPropertyChanged();
            }
        }

        public override void Dispose()
        {
            // The base class is disposed first, then the handler is detached from the static
            // lookup if one exists.
            base.Dispose();
            if (_Activities != null)
            {
                _Activities.Refreshed -= OnActivitiesOnRefreshed;
            }
        }

        private void OnActivitiesOnRefreshed(object sender, EventArgs args)
        {
        }

        [Browsable(false)]
        public override string DisplayValue
        {
            // This is being used as a marker to show the project in other models like workorder which show other display strings
            get { return ""; }
        }

        [JunctionTable("AssetID", "AssociationID")]
        [Browsable(false)]
        public ObservableCollection<ProjectAssociatedAsset> Associations
        {
            get { return _Associations; }
            set
            {
                // The handler is detached from the outgoing collection so it no longer stamps IDs.
                // Items already in a new collection keep their AssociationID until ID changes, and
                // null is accepted and leaves no handler attached.
                if (_Associations != null)
                {
                    _Associations.CollectionChanged -= _Associations_CollectionChanged;
                }
                _Associations = value;
                if (_Associations != null)
                {
                    _Associations.CollectionChanged += _Associations_CollectionChanged;
                }
            }
        }

        [Browsable(false)]
        IEnumerable IProject.Associations
        {
            // Exposes the same collection instance to IProject callers as a non-generic
            // IEnumerable.
            get { return _Associations; }
        }

        private void _Associations_CollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            switch (e.Action)
            {
                case System.Collections.Specialized.NotifyCollectionChangedAction.Add:
                    foreach (var item in e.NewItems)
                    {
                        var newItem = (ProjectAssociatedAsset) item;
                        // New items take ID as it stands at the moment of adding, even -1. The
                        // handler set up in the constructor later overwrites this once ID changes
                        // to a value above -1.
                        newItem.AssociationID = ID;
                    }
                    break;
                // Removed, replaced, moved or reset items are left untouched, so removed items
                // keep their AssociationID.
                case System.Collections.Specialized.NotifyCollectionChangedAction.Remove:
                    break;
                case System.Collections.Specialized.NotifyCollectionChangedAction.Replace:
                    break;
                case System.Collections.Specialized.NotifyCollectionChangedAction.Move:
                    break;
                case System.Collections.Specialized.NotifyCollectionChangedAction.Reset:
                    break;
                default:
                    // All five NotifyCollectionChangedAction values are handled above, so this is
                    // reached only for a value outside the enum.
                    throw new ArgumentOutOfRangeException();
            }
        }

        public override void DatabaseStateInitialized()
        {
            // Base initialization runs before the flag is set, so any Status assignment made
            // during the base call does not stamp OccurrenceDate.
            base.DatabaseStateInitialized();
            _DatabaseStateInitialized = true;
        }
    }
}
