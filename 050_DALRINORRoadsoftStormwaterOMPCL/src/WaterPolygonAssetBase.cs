/*
 * Defines the shared base for stormwater polygon assets, adding administrative, condition and
 * criticality fields to the polygon asset base, and each settable field reports its change through
 * OnPropertyChanged. Criticality is derived: it is recomputed as the probability-of-failure ID
 * times the consequence-of-failure ID whenever the consequence changes, the inspections collection
 * changes, or an inspection's ProbabilityOfFailure changes. The last two paths go through
 * RunCriticalityUpdate, which also re-announces the latest-inspection properties and saves. The
 * Pipes setter and its collection handler keep change subscriptions on the pipe collection and its
 * items in step. Most of these reactions are gated on IsDatabaseStateInitialized, so changes made
 * before that flag is set neither recompute nor save.
 */
using DALRINOR.Common.DB.PCL;
using DALRINOR.Common.Extensions.PCL;
using DALRINOR.Entity.Storage;
using DALRINOR.Roadsoft.Shared.PCL;
using DALRINOR.Roadsoft.Shared.PCL.EntityMirroring;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Data;
using System.Linq;
using static DALRINOR.Roadsoft.Shared.PCL.SharedLookupsPCL;

namespace DALRINOR.Roadsoft.Stormwater.OM.PCL
{
    /// <summary>
    /// T must be a polygon asset built on the same project, work order and inspection types, and
    /// TPipe is the pipe-entrance type held in Pipes; every type argument needs a parameterless
    /// constructor.
    /// </summary>
    public abstract class WaterPolygonAssetBase<T, TProject, TWorkOrder, TInspection, TPipe> : PolygonAssetBase<T, TProject, TWorkOrder, TInspection>, IWaterAsset
        where T : PolygonAssetBase<T, TProject, TWorkOrder, TInspection>, new()
        where TPipe : PointSegmentPipeEntranceBase<TPipe>, new()
        where TProject : ProjectBase<TProject>, new()
        where TWorkOrder : WorkOrderBase<TWorkOrder>, new()
        where TInspection : InspectionBase<TInspection, TWorkOrder>, new()
    {
        /// <summary>
        /// The asset's own shape set is handed on to the network asset base.
        /// </summary>
        protected WaterPolygonAssetBase(RoadsoftShapeDBSet<T> dbSet) : base(dbSet)
        {
        }

        #region Fields

        ConfidenceGradeLookupValue _ConfidenceGradeInstallDate;
        ConsequenceOfFailureLookupValue _ConsequenceOfFailure;
        /// <summary>
        /// Holds the product computed by SetCriticality, or 0 when either factor is missing.
        /// </summary>
        int _Criticality;
        double _Depth;
        LengthUnitLookupValue _DepthUnit;
        string _ExternalUniqueID;
        string _FacilityID;
        DateTime _InstallDate;
        int _LifeExpectancyYears;
        bool _MaintainedBy;
        /// <summary>
        /// Pipe entrances attached to this asset; the Pipes setter moves the collection and item
        /// event handlers whenever this reference is replaced.
        /// </summary>
        ObservableCollection<TPipe> _Pipes;
        int _ReplacementYear;

        #endregion

        #region Properties

        /// <summary>
        /// Returns constant heading text with no backing field; properties whose Parent attribute
        /// names ConditionInformation are grouped beneath it.
        /// </summary>
        [System.ComponentModel.DataAnnotations.Display(Order = 3)]
        [DisplayName("Condition Information")]
        [View(ViewType.Information)]
        [Description("")]
        public string ConditionInformation
        {
            get { return "Condition Information"; }
        }

        [ReportDefault(false)]
        [View(ViewType.ComboBox)]
        [LookupProperty("ConfidenceGradeLookup", false)]
        [Foreign("0B2D4AC0-A80A-4F9D-A73F-384EF983C20E", "ConfidenceGradeInstallDate")]
        [DisplayName("Install Date Confidence Grade")]
        [Abbreviation("InstlDte ConfGrd")]
        [System.ComponentModel.DataAnnotations.Display(Order = 5)]
        [Parent("InstallDate")]
        [Description(
            "Confidence in the accuracy of the associated data field.\r\n\r\nConfidence Grade:\r\n\r\n1 - Highly Reliable (+/- 2%) - Data is complete. Data accuracy estimate is +/- 2%.\r\n2 - Reliable (+/- 10%) - Data is substantially complete and contains minimal extrapolations. Data accuracy estimate is +/- 10%.\r\n3 - Uncertain (+/- 25%) - Data is somewhat complete but contains up to 50% extrapolations. Data accuracy estimate is +/- 25%.\r\n4 - Very Uncertain (+/- 40%) - Data is not fully complete and contains estimations or extrapolations for most data. Data accuracy estimate is +/- 40%.\r\n5 - All data estimated -Estimations made for all data in this category.\r\n")]
        public ConfidenceGradeLookupValue ConfidenceGradeInstallDate
        {
            get { return _ConfidenceGradeInstallDate; }
            // Raises the change notification on every assignment, even when the value is
            // unchanged.
            set
            {
                _ConfidenceGradeInstallDate = value;
                OnPropertyChanged("ConfidenceGradeInstallDate");
            }
        }

        [Foreign("0B2D4AC0-A80A-4F9D-A73F-384EF983C20E", "ConsequenceOfFailure")]
        [View(ViewType.ComboBox)]
        [LookupProperty("Consequences", false)]
        [DisplayName("Consequence of Failure")]
        [System.ComponentModel.DataAnnotations.Display(Order = 2)]
        [Parent("CriticalityAssessment")]
        [Description(
            "If this asset fails, how will it affect the environment, finances, and constituents. Value selection multiplied by Probability of Failure value to determine asset Criticality.\r\n\r\nConsequence Of Failure:\r\n\r\n1 - Insignificant Disruption - Slight effect, slight loss of system capacity, slight health effects\r\n2 - Minor Disruption - Minor effect, minor loss of system capacity, minor health effects, minor costs\r\n3 - Moderate Disruption - Moderate effect, moderate loss of system capacity, moderate health effects, moderate costs, still achieve important level of service\r\n4 - Major Disruption - Major effect, major loss of system capacity, major health effects, major costs, compromises important level of service\r\n5 - Catastrophic Disruption - Massive system failure, severe health effects, persistent and extensive damage\r\n")]
        public ConsequenceOfFailureLookupValue ConsequenceOfFailure
        {
            get { return _ConsequenceOfFailure; }
            // Stores the value and notifies first, so SetCriticality reads the new consequence
            // when it runs.
            set
            {
                _ConsequenceOfFailure = value;
                OnPropertyChanged("ConsequenceOfFailure");
                // Before the database state is initialized, assigning a consequence only stores
                // it; afterwards, for example, a consequence ID of 4 with a most-recent
                // probability ID of 3 sets Criticality to 12.
                if (IsDatabaseStateInitialized)
                {
                    SetCriticality();
                }
            }
        }

        [Browsable(false)]
        public EntityMirrorLookup<ConsequenceOfFailureLookupValue> Consequences
        {
            // Exposes the shared consequence lookup; the LookupProperty attribute on
            // ConsequenceOfFailure names this property as the combo box's source.
            get { return StaticLookups.ConsequenceOfFailure; }
        }

        [DALRINOR.Common.Extensions.PCL.ReadOnly]
        [DisplayName("Criticality")]
        [Abbreviation("Critclty")]
        [Column("Criticality", SqlDbType.TinyInt)]
        [System.ComponentModel.DataAnnotations.Range(-1, 26)]
        [System.ComponentModel.DataAnnotations.Display(Order = 3)]
        [Parent("CriticalityAssessment")]
        [Description(
            "Risk assessment of this asset in relation to impact to the environment, finances, and constituents if it fails. Determined by multiplying Probability of Failure and Consequence of Failure values. 1 is low and 25 is high. Agencies determine an acceptable level of risk.")]
        public int Criticality
        {
            get { return _Criticality; }
            // Public, but SetCriticality overwrites whatever is assigned here the next time it
            // runs.
            set
            {
                _Criticality = value;
                OnPropertyChanged("Criticality");
            }
        }

        /// <summary>
        /// Constant heading for the consequence, criticality and latest probability properties,
        /// which name it as their Parent.
        /// </summary>
        [System.ComponentModel.DataAnnotations.Display(Order = 2)]
        [DisplayName("Criticality Assessment")]
        [View(ViewType.Information)]
        [Description("")]
        public string CriticalityAssessment
        {
            get { return "Criticality Assessment"; }
        }

        [FindField]
        [Column("ExternalUniqueID", SqlDbType.VarChar, 50)]
        [RoadsoftLabelField]
        [View(ViewType.String)]
        [DisplayName("External ID")]
        [Abbreviation("ExtID")]
        [System.ComponentModel.DataAnnotations.StringLength(50)]
        [Description("An agency identifier for this asset (ideally unique).")]
        [Parent("AdministrativeInformation")]
        public string ExternalUniqueID
        {
            get { return _ExternalUniqueID; }
            set
            {
                _ExternalUniqueID = value;
                OnPropertyChanged("ExternalUniqueID");
            }
        }

        [FindField]
        [ReportDefault(false)]
        [RoadsoftLabelField]
        [Column("FacilityID", SqlDbType.VarChar, 50)]
        [View(ViewType.String)]
        [DisplayName("Facility ID")]
        [Abbreviation("FacltyID")]
        [System.ComponentModel.DataAnnotations.StringLength(50)]
        [Description("An identifier of a particular portion of the network (Geography, Maintenance district, etc.).")]
        [Parent("AdministrativeInformation")]
        public string FacilityID
        {
            get { return _FacilityID; }
            set
            {
                // String inequality compares contents, so assigning an equal string raises no
                // notification.
                if (_FacilityID != value)
                {
                    _FacilityID = value;
                    OnPropertyChanged("FacilityID");
                }
            }
        }

        /// <summary>
        /// Virtual so derived asset types can override the depth handling; DepthUnit names Depth as
        /// its Parent and is shown on a new row beneath it.
        /// </summary>
        [ReportDefault(false)]
        [RoadsoftLabelField]
        [Column("Depth", SqlDbType.Decimal)]
        [View(ViewType.String)]
        [DisplayName("Depth")]
        [System.ComponentModel.DataAnnotations.Range(-1d, 999d)]
        [Parent("StructureFeatures")]
        public virtual double Depth
        {
            get { return _Depth; }
            set
            {
                _Depth = value;
                OnPropertyChanged("Depth");
            }
        }

        [ReportDefault(false)]
        [View(ViewType.ComboBox, XAppend = PropertyGridAppendRule.NewRow)]
        [LookupProperty("LengthUnitLookup", false)]
        [Parent("Depth")]
        [Foreign("0B2D4AC0-A80A-4F9D-A73F-384EF983C20E", "DepthUnit")]
        [DisplayName("Depth Unit")]
        public virtual LengthUnitLookupValue DepthUnit
        {
            get { return _DepthUnit; }
            set
            {
                _DepthUnit = value;
                OnPropertyChanged("DepthUnit");
            }
        }

        [Column("InstallDate", SqlDbType.DateTime)]
        [View(ViewType.DatePicker)]
        [DisplayName("Install Date")]
        [Abbreviation("Inst Date")]
        [System.ComponentModel.DataAnnotations.Range(typeof(DateTime), "1/1/1753", "12/31/9999")]
        [Description("Date of installation.")]
        [System.ComponentModel.DataAnnotations.Display(Order = 1)]
        [Parent("ConditionInformation")]
        public DateTime InstallDate
        {
            get { return _InstallDate; }
            set
            {
                _InstallDate = value;
                OnPropertyChanged("InstallDate");
            }
        }

        [DALRINOR.Common.Extensions.PCL.ReadOnly]
        [View(ViewType.String)]
        [DisplayValue("Description")]
        [DisplayName("Latest Condition Grade")]
        [Abbreviation("Ltst CondGrd")]
        [System.ComponentModel.DataAnnotations.Display(Order = 2)]
        [Parent("ConditionInformation")]
        [Description("Receives value from the latest asset inspection record. \r\n\r\nCondition Rating:\r\n1 - New or Excellent - Requires normal maintenance\r\n2 - Minor Deterioration - Requires minor maintenance (5%)\r\n3 - Moderate deterioration - Requires significant maintenance (10 -20%)\r\n4 - Significant deterioration - Requires significant renewal/upgrade (20 -40%)\r\n5 - Unserviceable - Over 50% of the asset requires replacement\r\n")]
        public InspectionConditionGradeLookupValue LatestConditionGrade
        {
            get
            {
                // Recomputed on every read: inspections are ordered newest OccurrenceDate first,
                // and a null or empty collection, or a newest inspection without a grade, yields
                // Undefined. OrderByDescending is stable, so among inspections sharing the newest
                // date the one earliest in the collection wins.
                return (Inspections?.OrderByDescending(ins => ins.OccurrenceDate)
                           .FirstOrDefault()?.ConditionGrade) ??
                       InspectionConditionGradeLookupValue.Undefined;
            }
        }

        [DALRINOR.Common.Extensions.PCL.ReadOnly]
        [View(ViewType.String)]
        [DisplayValue("Description")]
        [DisplayName("Latest Probability of Failure")]
        [System.ComponentModel.DataAnnotations.Display(Order = 1)]
        [Parent("CriticalityAssessment")]
        [Description("Receives value from the latest asset inspection record. \r\n\r\nProbability of Failure:\r\n\r\n1 - Improbable - Asset use loss in over 20 years\r\n2 - Remote - Asset use loss within 10-20 years\r\n3 - Occasional - Asset use loss within 6-10 years\r\n4 - Probably - Asset use loss within 3-5 years\r\n5 - Imminent - Asset use loss within 2 years\r\n")]
        public ProbabilityOfFailureLookupValue LatestProbabilityOfFailure
        {
            get
            {
                // Uses the same newest-inspection rule as LatestConditionGrade; SetCriticality
                // reads MostRecent rather than this property.
                return (Inspections?.OrderByDescending(ins => ins.OccurrenceDate)
                           .FirstOrDefault()?.ProbabilityOfFailure) ??
                       ProbabilityOfFailureLookupValue.Undefined;
            }
        }

        [ReportDefault(false)]
        [Column("LifeExpectancyYears", SqlDbType.Int)]
        [View(ViewType.String)]
        [DisplayName("Life Expectancy (years)")]
        [Abbreviation("Life Expct")]
        [System.ComponentModel.DataAnnotations.Range(-1, 999)]
        [Description("Longevity expectation of this asset.")]
        [System.ComponentModel.DataAnnotations.Display(Order = 3)]
        [Parent("ConditionInformation")]
        public int LifeExpectancyYears
        {
            get { return _LifeExpectancyYears; }
            set
            {
                _LifeExpectancyYears = value;
                OnPropertyChanged("LifeExpectancyYears");
            }
        }

        [ReportDefault(false)]
        [Column("MaintainedBy", SqlDbType.Bit)]
        [View(ViewType.CheckBox)]
        [DisplayName("Maintained By")]
        [Abbreviation("MaintBy")]
        [BooleanDisplayStrings("Yes", "No", false)]
        [Description("Whether the current jurisdiction is responsible for maintaining this asset.")]
        [Parent("AdministrativeInformation")]
        public bool MaintainedBy
        {
            get { return _MaintainedBy; }
            set
            {
                // Notifies only on an actual change, as the FacilityID setter does.
                if (_MaintainedBy != value)
                {
                    _MaintainedBy = value;
                    OnPropertyChanged("MaintainedBy");
                }
            }
        }

        [Foreign("3EE4C5BA-D44F-475A-AE7C-581A5B71D29C", "Pipes")]
        [Browsable(false)]
        public ObservableCollection<TPipe> Pipes
        {
            get { return _Pipes; }
            set
            {
                // Detaches from the outgoing collection and from each of its pipes so they stop
                // calling into this asset.
                if (_Pipes != null)
                {
                    _Pipes.CollectionChanged -= _Entrances_CollectionChanged;

                    foreach (var segment in _Pipes)
                    {
                        segment.PropertyChanged -= PipeInformation_PropertyChanged;
                    }
                }

                _Pipes = value;

                // Assigning null leaves no subscriptions; reassigning the same instance first
                // removes and then re-adds the handlers, leaving exactly one of each.
                if (_Pipes != null)
                {
                    _Pipes.CollectionChanged += _Entrances_CollectionChanged;

                    foreach (var segment in _Pipes)
                    {
                        segment.PropertyChanged += PipeInformation_PropertyChanged;
                    }
                }
            }
        }

        /// <summary>
        /// Unlike the neighbouring numeric fields, the declared range starts at 1900 rather than
        /// -1.
        /// </summary>
        [Column("ReplacementYear", SqlDbType.Int)]
        [View(ViewType.String)]
        [DisplayName("Potential Replacement Year")]
        [Description("Expected replacement year for this asset.")]
        [Abbreviation("Potntl ReplcYr")]
        [System.ComponentModel.DataAnnotations.Range(1900, 2500)]
        [System.ComponentModel.DataAnnotations.Display(Order = 4)]
        [Parent("ConditionInformation")]
        public int ReplacementYear
        {
            get { return _ReplacementYear; }
            set
            {
                _ReplacementYear = value;
                OnPropertyChanged("ReplacementYear");
            }
        }

        /// <summary>
        /// Constant heading for Depth, which names StructureFeatures as its Parent.
        /// </summary>
        [System.ComponentModel.DataAnnotations.Display(Order = 1)]
        [DisplayName("Structure Features")]
        [View(ViewType.Information)]
        public string StructureFeatures
        {
            get { return "Structure Features"; }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Each pipe is deleted through _Pipes before the asset's own delete runs, so dependent
        /// pipe records are handled first.
        /// </summary>
        public override void Delete()
        {
            foreach (var pipe in _Pipes)
            {
                pipe.Delete();
            }
            base.Delete();
        }

        /// <summary>
        /// Disposes each pipe through the Pipes property before the base disposal.
        /// </summary>
        public override void Dispose()
        {
            foreach (var pipe in Pipes)
            {
                pipe.Dispose();
            }
            base.Dispose();
        }

        /// <summary>
        /// Order matters: the two read-only properties are re-announced so bound views re-read the
        /// newest inspection, SetCriticality then recomputes, and Save persists the result. Unlike
        /// the handlers that call it, this method saves unconditionally.
        /// </summary>
        public void RunCriticalityUpdate()
        {
            OnPropertyChanged("LatestConditionGrade");
            OnPropertyChanged("LatestProbabilityOfFailure");

            SetCriticality();

            Save();
        }

        public void SetCriticality()
        {
            // Both factors are required; a missing MostRecent, probability or consequence sets
            // Criticality to 0 rather than leaving the old value. With probability ID 2 and
            // consequence ID 5 the result is 10.
            if (MostRecent?.ProbabilityOfFailure != null && ConsequenceOfFailure != null)
            {
                Criticality = MostRecent.ProbabilityOfFailure.ID * ConsequenceOfFailure.ID;
            }
            else
            {
                Criticality = 0;
            }
        }

        /// <summary>
        /// Empty hook that receives property changes from every subscribed pipe; derived assets
        /// override it to react to pipe edits.
        /// </summary>
        protected virtual void PipeInformation_PropertyChanged(object sender, PropertyChangedEventArgs propertyChangedEventArgs)
        {
        }
        #endregion

        /// <summary>
        /// NewItems and OldItems are handled independently, so a Replace both subscribes the
        /// incoming pipe and unsubscribes the outgoing one.
        /// </summary>
        private void _Entrances_CollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            if (e.NewItems != null)
            {
                foreach (TPipe newItem in e.NewItems)
                {
                    newItem.PropertyChanged += PipeInformation_PropertyChanged;
                }
            }
            if (e.OldItems != null)
            {
                foreach (TPipe oldItem in e.OldItems)
                {
                    oldItem.PropertyChanged -= PipeInformation_PropertyChanged;
                }
            }

            // Any add, remove or replace of pipes is saved once the database state is initialized.
            if (IsDatabaseStateInitialized)
            {
                Save();
            }
        }
        /// <summary>
        /// Recomputes criticality before adjusting subscriptions, so a newly added inspection
        /// already counts in the update.
        /// </summary>
        protected virtual void Inspections_CollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            if (IsDatabaseStateInitialized)
            {
                RunCriticalityUpdate();
            }

            //If something was added rather than removed, subscribe to the property changed event
            if (e.Action == System.Collections.Specialized.NotifyCollectionChangedAction.Add)
            {
                // Only Add and Remove actions change item subscriptions here; each added
                // inspection is watched for ProbabilityOfFailure edits.
                if (e.NewItems != null)
                {
                    foreach (InspectionBase<TInspection, TWorkOrder> newItem in e.NewItems)
                    {
                        newItem.PropertyChanged += NetworkAssetBase_PropertyChanged;
                    }
                }
            }

            if (e.Action == System.Collections.Specialized.NotifyCollectionChangedAction.Remove)
            {
                if (e.OldItems != null)
                {
                    foreach (InspectionBase<TInspection, TWorkOrder> oldItem in e.OldItems)
                    {
                        oldItem.PropertyChanged -= NetworkAssetBase_PropertyChanged;
                    }
                }
            }
        }
        /// <summary>
        /// Other inspection property changes are ignored; only a ProbabilityOfFailure edit after
        /// initialization triggers a recompute and save.
        /// </summary>
        private void NetworkAssetBase_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (IsDatabaseStateInitialized && e.PropertyName == "ProbabilityOfFailure")
            {
                RunCriticalityUpdate();
            }
        }

        #region Event Handlers

        void Asset_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Attaches Inspections_CollectionChanged to whichever collection Inspections holds
            // when the change is reported.
            if (e.PropertyName == "Inspections")
            {
                Inspections.CollectionChanged += Inspections_CollectionChanged;
            }
        }

        #endregion
    }
}
