using DALRINOR.Common.Extensions.PCL;
using DALRINOR.Common.PCL;
using DALRINOR.Roadsoft.Shared.PCL;
using DALRINOR.Roadsoft.Shared.PCL.EntityMirroring;
using System;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Data;
using System.Linq;
using DALRINOR.Common.DB.PCL;
using DALRINOR.Entity.Storage;



namespace DALRINOR.Roadsoft.Stormwater.OM.PCL
{
    /// <summary>
    /// Base for stormwater point assets that link to pipes. Criticality is the ProbabilityOfFailure
    /// ID of the MostRecent inspection times the ConsequenceOfFailure ID. Handlers on inspections
    /// and pipes keep that score and the saved record current.
    /// </summary>
    public abstract class WaterPointAssetBase<T, TProject, TWorkOrder, TInspection, TPipe> : 
        PointAssetBase<T, TProject, TWorkOrder, TInspection>, IWaterAsset 
        where T : MirrorableShapeBaseModel<T>, INetworkAsset, IMirrorableShapeEntity, new()
        where TProject : ProjectBase<TProject>, new()
        where TWorkOrder : WorkOrderBase<TWorkOrder>, new()
        where TInspection : InspectionBase<TInspection, TWorkOrder>, new()
        where TPipe : PointSegmentPipeEntranceBase<TPipe>, new()
    {
        /// <summary>
        /// The asset's own shape set is handed on to the network asset base.
        /// </summary>
        protected WaterPointAssetBase(RoadsoftShapeDBSet<T> dbSet) : base(dbSet)
        {
        }

                private ConfidenceGradeLookupValue _ConfidenceGradeInstallDate;
        private ConsequenceOfFailureLookupValue _ConsequenceOfFailure;
        private int _Criticality;
        private double _Depth;
        private LengthUnitLookupValue _DepthUnit;
        private string _ExternalUniqueID;
        private string _FacilityID;
        private DateTime _InstallDate;
        private int _LifeExpectancyYears;
        private bool _MaintainedBy;
        private ObservableCollection<TPipe> _Pipes;
        private int _ReplacementYear;

        #region Properties

        /// <summary>
        /// Group header for the property grid. Properties with Parent("ConditionInformation") are
        /// listed under it, so the property name must match those strings.
        /// </summary>
        [Display(Order = 03)]
        [DisplayName("Condition Information")]
        [View(ViewType.Group, PropertyGridAppendRule.AppendNew, 3.0F)]
        [Description("")]
        public string ConditionInformation => "Condition Information";

        /// <summary>
        ///     Confidence in the accuracy of the associated data field.
        ///     Confidence Grade: 1 - Highly Reliable (+/- 2%) - Data is complete. Data accuracy estimate is +/- 2%. 2 - Reliable
        ///     (+/- 10%) - Data is substantially complete and contains minimal extrapolations. Data accuracy estimate is +/- 10%.
        ///     3 - Uncertain (+/- 25%) - Data is somewhat complete but contains up to 50% extrapolations. Data accuracy estimate
        ///     is +/- 25%. 4 - Very Uncertain (+/- 40%) - Data is not fully complete and contains estimations or extrapolations for
        ///     most data. Data accuracy estimate is +/- 40%. 5 - All data estimated -Estimations made for all data in this
        ///     category.
        /// </summary>
        [View(ViewType.ComboBox, PropertyGridAppendRule.AppendNew, 03)]
        [LookupProperty("ConfidenceGradeLookup")]
        [Foreign("0B2D4AC0-A80A-4F9D-A73F-384EF983C20E", "ConfidenceGradeInstallDate")]
        [DisplayName("Install Date Confidence Grade")]
        [Abbreviation("InstlDte ConfGrd")]
        [Display(Order = 05)]
        [ReportDefault(false)]
        [Parent("InstallDate")]
        [Description(@"Confidence in the accuracy of the associated data field.

Confidence Grade:

1 - Highly Reliable (+/- 2%) - Data is complete. Data accuracy estimate is +/- 2%.
2 - Reliable (+/- 10%) - Data is substantially complete and contains minimal extrapolations. Data accuracy estimate is +/- 10%.
3 - Uncertain (+/- 25%) - Data is somewhat complete but contains up to 50% extrapolations. Data accuracy estimate is +/- 25%.
4 - Very Uncertain (+/- 40%) - Data is not fully complete and contains estimations or extrapolations for most data. Data accuracy estimate is +/- 40%.
5 - All data estimated -Estimations made for all data in this category.
")]
        public ConfidenceGradeLookupValue ConfidenceGradeInstallDate
        {
            get => _ConfidenceGradeInstallDate;
            set
            {
                _ConfidenceGradeInstallDate = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        ///     If this asset fails, how will it affect the environment, finances, and constituents. Value selection multiplied
        ///     by Probability of Failure value to determine asset Criticality.
        ///     Consequence Of Failure: 1 - Insignificant Disruption - Slight effect, slight loss of system capacity, slight health
        ///     effects 2 - Minor Disruption - Minor effect, minor loss of system capacity, minor health effects, minor costs 3 -
        ///     Moderate Disruption - Moderate effect, moderate loss of system capacity, moderate health effects, moderate costs,
        ///     still achieve important level of service 4 - Major Disruption - Major effect, major loss of system capacity, major
        ///     health effects, major costs, compromises important level of service 5 - Catastrophic Disruption - Massive system
        ///     failure, severe health effects, persistent and extensive damage
        /// </summary>
        [Foreign("0B2D4AC0-A80A-4F9D-A73F-384EF983C20E", "ConsequenceOfFailure")]
        [View(ViewType.ComboBox, PropertyGridAppendRule.AppendNew, 03)]
        [LookupProperty("Consequences")]
        [DisplayName("Consequence of Failure")]
        [Display(Order = 02)]
        [Parent("CriticalityAssessment")]
        [Description(@"If this asset fails, how will it affect the environment, finances, and constituents. Value selection multiplied by Probability of Failure value to determine asset Criticality.

Consequence Of Failure:

1 - Insignificant Disruption - Slight effect, slight loss of system capacity, slight health effects
2 - Minor Disruption - Minor effect, minor loss of system capacity, minor health effects, minor costs
3 - Moderate Disruption - Moderate effect, moderate loss of system capacity, moderate health effects, moderate costs, still achieve important level of service
4 - Major Disruption - Major effect, major loss of system capacity, major health effects, major costs, compromises important level of service
5 - Catastrophic Disruption - Massive system failure, severe health effects, persistent and extensive damage
")]
        public ConsequenceOfFailureLookupValue ConsequenceOfFailure
        {
            get => _ConsequenceOfFailure;
            // Changing the consequence recomputes Criticality only once IsDatabaseStateInitialized
            // is true. Before that, an assigned value leaves the stored Criticality untouched.
            // This setter does not save.
            set
            {
                _ConsequenceOfFailure = value;
                OnPropertyChanged();

                if (IsDatabaseStateInitialized)
                    SetCriticality();
            }
        }

        /// <summary>
        /// Bound by name through LookupProperty("Consequences") on ConsequenceOfFailure, so
        /// renaming it leaves the combo box with no list.
        /// </summary>
        [Browsable(false)]
        public EntityMirrorLookup<ConsequenceOfFailureLookupValue> Consequences => SharedLookupsPCL.StaticLookups.ConsequenceOfFailure;

        /// <summary>
        ///     Risk assessment of this asset in relation to impact to the environment, finances, and constituents if it fails.
        ///     Determined by multiplying Probability of Failure and Consequence of Failure values. 1 is low and 25 is high.
        ///     Agencies determine an acceptable level of risk.
        /// </summary>
        [Common.Extensions.PCL.ReadOnly]
        [DisplayName("Criticality")]
        [Abbreviation("Critclty")]
        [Column("Criticality", SqlDbType.TinyInt)]
        [Range(-1, 26)]
        [Display(Order = 03)]
        [Parent("CriticalityAssessment")]
        [Description("Risk assessment of this asset in relation to impact to the environment, finances, and constituents if it fails. Determined by multiplying Probability of Failure and Consequence of Failure values. 1 is low and 25 is high. Agencies determine an acceptable level of risk.")]
        public int Criticality
        {
            // Both factors are 1 to 5, so a computed score runs from 1 to 25; for example 4 x 3 =
            // 12. SetCriticality writes 0 when there is no MostRecent inspection. The Range of -1
            // to 26 and the TinyInt column admit both cases.
            get => _Criticality;
            set
            {
                _Criticality = value;
                OnPropertyChanged();
            }
        }

        [Display(Order = 02)]
        [DisplayName("Criticality Assessment")]
        [View(ViewType.Group, PropertyGridAppendRule.AppendNew, 3.0F)]
        [Description("")]
        public string CriticalityAssessment => "Criticality Assessment";

        /// <summary>
        /// The value is stored as entered. DepthUnit, grouped under it, says what unit it is in,
        /// and nothing here converts between units.
        /// </summary>
        public double Depth
        {
            get => _Depth;
            set
            {
                _Depth = value;
                OnPropertyChanged();
            }
        }

        [ReportDefault(false)]
        [View(ViewType.ComboBox, PropertyGridAppendRule.AppendNew, 3.0F, XAppend = PropertyGridAppendRule.AppendToPrior)]
        [LookupProperty("LengthUnitLookup")]
        [Parent("Depth")]
        [Foreign("0B2D4AC0-A80A-4F9D-A73F-384EF983C20E", "DepthUnit")]
        [DisplayName("Depth Unit")]
        public LengthUnitLookupValue DepthUnit
        {
            get => _DepthUnit;
            set
            {
                _DepthUnit = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        ///     An agency identifier for this asset (ideally unique).
        /// </summary>
        [FindField]
        [Column("ExternalUniqueID", SqlDbType.VarChar, 50)]
        [RoadsoftLabelField]
        [View(ViewType.Text, PropertyGridAppendRule.AppendNew, 3.0F)]
        [DisplayName("External ID")]
        [Abbreviation("ExtID")]
        [StringLength(50)]
        [Description("An agency identifier for this asset (ideally unique).")]
        [Parent("AdministrativeInformation")]
        public string ExternalUniqueID
        {
            get => _ExternalUniqueID;
            set
            {
                _ExternalUniqueID = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        ///     An identifier of a particular portion of the network (Geography, Maintenance district, etc.).
        /// </summary>
        [FindField]
        [ReportDefault(false)]
        [RoadsoftLabelField]
        [Column("FacilityID", SqlDbType.VarChar, 50)]
        [View(ViewType.Text, PropertyGridAppendRule.AppendNew, 3.0F)]
        [DisplayName("Facility ID")]
        [Abbreviation("FacltyID")]
        [StringLength(50)]
        [Description("An identifier of a particular portion of the network (Geography, Maintenance district, etc.).")]
        [Parent("AdministrativeInformation")]
        public string FacilityID
        {
            get => _FacilityID;
            set
            {
                    // Raises PropertyChanged only on a real change. Most setters in this class
                    // raise it on every assignment, even the same value.
                    if (_FacilityID != value)
                    {
                        _FacilityID = value;
                        OnPropertyChanged();
                    }
            }
        }

        /// <summary>
        ///     Date of installation.
        /// </summary>
        [Column("InstallDate", SqlDbType.DateTime)]
        [View(ViewType.Date, PropertyGridAppendRule.AppendNew, 3.0F)]
        [DisplayName("Install Date")]
        [Abbreviation("Inst Date")]
        [Range(typeof(DateTime), "1/1/1753", "12/31/9999")]
        [Description("Date of installation.")]
        [Display(Order = 01)]
        [Parent("ConditionInformation")]
        public DateTime InstallDate
        {
            // The Range lower bound is the earliest date the SQL Server datetime type holds.
            // default(DateTime) falls outside it.
            get => _InstallDate;
            set
            {
                _InstallDate = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        ///     Receives value from the latest asset inspection record. Condition Rating: 1 - New or Excellent - Requires normal
        ///     maintenance 2 - Minor Deterioration - Requires minor maintenance (5%) 3 - Moderate deterioration - Requires
        ///     significant maintenance (10 -20%) 4 - Significant deterioration - Requires significant renewal/upgrade (20 -40%) 5
        ///     - Unserviceable - Over 50% of the asset requires replacement
        /// </summary>
        [Common.Extensions.PCL.ReadOnly]
        [View(ViewType.Text, PropertyGridAppendRule.AppendNew, 3.0F)]
        [DisplayValue("Description")]
        [DisplayName("Latest Condition Grade")]
        [Abbreviation("Ltst CondGrd")]
        [Display(Order = 02)]
        [Parent("ConditionInformation")]
        [Description(@"Receives value from the latest asset inspection record. 

Condition Rating:
1 - New or Excellent - Requires normal maintenance
2 - Minor Deterioration - Requires minor maintenance (5%)
3 - Moderate deterioration - Requires significant maintenance (10 -20%)
4 - Significant deterioration - Requires significant renewal/upgrade (20 -40%)
5 - Unserviceable - Over 50% of the asset requires replacement
")]
        public InspectionConditionGradeLookupValue LatestConditionGrade => Inspections?.OrderByDescending(ins => ins.OccurrenceDate).FirstOrDefault()?.ConditionGrade ?? InspectionConditionGradeLookupValue.Undefined;

        /// <summary>
        ///     Receives value from the latest asset inspection record. Probability of Failure: 1 - Improbable - Asset use loss in
        ///     over 20 years 2 - Remote - Asset use loss within 10-20 years 3 - Occasional - Asset use loss within 6-10 years 4 -
        ///     Probably - Asset use loss within 3-5 years 5 - Imminent - Asset use loss within 2 years
        /// </summary>
        [Common.Extensions.PCL.ReadOnly]
        [View(ViewType.Text, PropertyGridAppendRule.AppendNew, 3.0F)]
        [DisplayValue("Description")]
        [DisplayName("Latest Probability of Failure")]
        [Display(Order = 01)]
        [Parent("CriticalityAssessment")]
        [Description(@"Receives value from the latest asset inspection record. 

Probability of Failure:

1 - Improbable - Asset use loss in over 20 years
2 - Remote - Asset use loss within 10-20 years
3 - Occasional - Asset use loss within 6-10 years
4 - Probably - Asset use loss within 3-5 years
5 - Imminent - Asset use loss within 2 years
")]
        public ProbabilityOfFailureLookupValue LatestProbabilityOfFailure => Inspections?.OrderByDescending(ins => ins.OccurrenceDate).FirstOrDefault()?.ProbabilityOfFailure ?? ProbabilityOfFailureLookupValue.Undefined;

        /// <summary>
        ///     Longevity expectation of this asset.
        /// </summary>
        [ReportDefault(false)]
        [Column("LifeExpectancyYears", SqlDbType.Int)]
        [View(ViewType.Text, PropertyGridAppendRule.AppendNew, 3.0F)]
        [DisplayName("Life Expectancy (years)")]
        [Abbreviation("Life Expct")]
        [Range(-1, 999)]
        [Description("Longevity expectation of this asset.")]
        [Display(Order = 03)]
        [Parent("ConditionInformation")]
        public int LifeExpectancyYears
        {
            get => _LifeExpectancyYears;
            set
            {
                _LifeExpectancyYears = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        ///     Whether the current jurisdiction is responsible for maintaining this asset.
        /// </summary>
        [ReportDefault(false)]
        [Column("MaintainedBy", SqlDbType.Bit)]
        [View(ViewType.Boolean, PropertyGridAppendRule.AppendNew, 3.0F)]
        [DisplayName("Maintained By")]
        [Abbreviation("MaintBy")]
        [BooleanDisplayStrings("Yes", "No")]
        [Description("Whether the current jurisdiction is responsible for maintaining this asset.")]
        [Parent("AdministrativeInformation")]
        public bool MaintainedBy
        {
            get => _MaintainedBy;
            set
            {
                // Raises PropertyChanged only when the flag actually flips.
                if (_MaintainedBy != value)
                {
                    _MaintainedBy = value;
                    OnPropertyChanged();
                }
            }
        }

        [Foreign("3EE4C5BA-D44F-475A-AE7C-581A5B71D29C", "Pipes")]
        [Browsable(false)]
        public ObservableCollection<TPipe> Pipes
        {
            get => _Pipes;
            set
            {
                // Detach from the old collection and from each of its pipes before swapping.
                // Otherwise a replaced collection would still raise
                // PipeInformation_PropertyChanged and _Entrances_CollectionChanged on this asset.
                if (_Pipes != null)
                {
                    _Pipes.CollectionChanged -= _Entrances_CollectionChanged;
                    foreach (var p in _Pipes)
                        p.PropertyChanged -= PipeInformation_PropertyChanged;
                }

                _Pipes = value;

                if (_Pipes != null)
                {
                    // Pipes already in the new collection are hooked here. Pipes added later are
                    // hooked by _Entrances_CollectionChanged.
                    _Pipes.CollectionChanged += _Entrances_CollectionChanged;
                    foreach (var p in _Pipes)
                        p.PropertyChanged += PipeInformation_PropertyChanged;
                }
            }
        }

        /// <summary>
        ///     Expected replacement year for this asset.
        /// </summary>
        [Column("ReplacementYear", SqlDbType.Int)]
        [View(ViewType.Text, PropertyGridAppendRule.AppendNew, 3.0F)]
        [DisplayName("Potential Replacement Year")]
        [Description("Expected replacement year for this asset.")]
        [Abbreviation("Potntl ReplcYr")]
        [Range(1900, 2500)]
        [Display(Order = 4)]
        [Parent("ConditionInformation")]
        public int ReplacementYear
        {
            // The Range admits only 1900 to 2500, so the int default of 0 falls outside it.
            get => _ReplacementYear;
            set
            {
                _ReplacementYear = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Constant label used as a group caption, like ConditionInformation and
        /// CriticalityAssessment.
        /// </summary>
        public string StructureFeatures => "Structure Features";

        #endregion

        #region Public Methods

        /// <summary>
        /// Each connected pipe is deleted before the asset itself.
        /// </summary>
        public override void Delete()
        {
            foreach (var p in _Pipes)
                p.Delete();
            base.Delete();
        }
        /// <summary>
        /// Pipes are disposed before the base asset releases its own resources.
        /// </summary>
        public override void Dispose()
        {
            foreach (var pipe in Pipes)
                pipe.Dispose();
            base.Dispose();
        }

        /// <summary>
        ///     Manual method to update Criticality. Used when the Inspection, Probability of Failure, or Consequence of Failure
        ///     values are determined to be updated outside of regular functionality and don't fire a trigger. Method will
        ///     reassess the asset values, asset criticality, and save the result to the database.
        /// </summary>
        public void RunCriticalityUpdate()
        {
            // LatestConditionGrade and LatestProbabilityOfFailure have no backing field and are
            // recomputed from Inspections on every read. Bound views only refresh if they are
            // notified by name here.
            OnPropertyChanged("LatestConditionGrade");
            OnPropertyChanged("LatestProbabilityOfFailure");
            SetCriticality();
            // Saves on every call, even when the score did not change.
            Save();
        }

        /// <summary>
        /// Uses MostRecent from the base class, not the OccurrenceDate ordering behind
        /// LatestProbabilityOfFailure. Only Criticality is set, and the caller decides whether to
        /// save.
        /// </summary>
        public void SetCriticality()
        {
            if (MostRecent?.ProbabilityOfFailure != null && ConsequenceOfFailure != null)
                Criticality = MostRecent.ProbabilityOfFailure.ID * ConsequenceOfFailure.ID;
            else
                Criticality = 0;
        }

        #endregion

        #region Event Handlers

        protected virtual void Inspections_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {

            // Recompute and save before the subscriptions below are adjusted. Only Add and Remove
            // change subscriptions; Replace, Move and Reset leave them as they are.
            if (IsDatabaseStateInitialized)
            {
                RunCriticalityUpdate();
            }

            // Each added item is cast to TInspection, so an item of any other type throws
            // InvalidCastException.
            if (e.Action == NotifyCollectionChangedAction.Add && e.NewItems != null)
                foreach (var newItem in e.NewItems)
                    ((TInspection)newItem).PropertyChanged += NetworkAssetBase_PropertyChanged;

            if (e.Action == NotifyCollectionChangedAction.Remove && e.OldItems != null)
                foreach (var oldItem in e.OldItems)
                    ((TInspection)oldItem).PropertyChanged -= NetworkAssetBase_PropertyChanged;
        }

        /// <summary>
        /// Only a change to an inspection's ProbabilityOfFailure triggers a recompute and save.
        /// Edits to ConditionGrade or other inspection fields do not.
        /// </summary>
        private void NetworkAssetBase_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (IsDatabaseStateInitialized)
                if (e.PropertyName == "ProbabilityOfFailure")
                {
                    RunCriticalityUpdate();
                }
        }

        /// <summary>
        /// Empty hook, raised for every property change of any connected pipe. Derived assets
        /// override it to react to pipe edits.
        /// </summary>
        protected virtual void PipeInformation_PropertyChanged(object sender, PropertyChangedEventArgs propertyChangedEventArgs)
        {
            
        }

        /// <summary>
        /// Keeps per-pipe subscriptions in step with the collection. It reads NewItems and OldItems
        /// whatever the action, so a Replace unhooks the old pipe and hooks the new one.
        /// </summary>
        private void _Entrances_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (e.NewItems != null)
                foreach (TPipe item in e.NewItems)
                    item.PropertyChanged += PipeInformation_PropertyChanged;

            if (e.OldItems != null)
                foreach (TPipe item in e.OldItems)
                    item.PropertyChanged -= PipeInformation_PropertyChanged;

            // Any add or remove of a pipe is saved immediately once the asset is loaded.
            if (IsDatabaseStateInitialized)
                Save();
        }

        private void WaterPointAssetBase_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // When the Inspections collection is replaced, the new collection is hooked so that
            // its changes drive Criticality.
            if (e.PropertyName.Equals("Inspections"))
                Inspections.CollectionChanged += Inspections_CollectionChanged;
        }

        #endregion
    }
}
