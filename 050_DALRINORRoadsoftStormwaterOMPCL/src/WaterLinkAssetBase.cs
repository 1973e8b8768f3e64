/*
 * Keeps the stored and derived fields of a linear stormwater asset and keeps its Criticality in
 * step with its inspections. Most properties are attribute-tagged wrappers over private fields
 * that raise a property-changed notification when set. The two "Latest" properties read the
 * inspection with the newest OccurrenceDate. Criticality is the product of a
 * probability-of-failure ID and the ConsequenceOfFailure ID. It is recomputed when the consequence
 * is set, when the inspection collection changes, or when a watched inspection reports a new
 * ProbabilityOfFailure, but only after IsDatabaseStateInitialized is true.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Data;
using System.Linq;
using DALRINOR.Common.DB.PCL;
using DALRINOR.Common.Extensions.PCL;
using DALRINOR.Roadsoft.Shared.PCL;
using DALRINOR.Roadsoft.Shared.PCL.EntityMirroring;
using DALRINOR.Entity.Storage;

namespace DALRINOR.Roadsoft.Stormwater.OM.PCL
{
    /// <summary>
    /// Road network asset that is linear and has no Z value.
    /// </summary>
    /// <typeparam name="T">Type of network asset</typeparam>
    /// <typeparam name="TProject">Project type</typeparam>
    /// <typeparam name="TWorkOrder">Work order type</typeparam>
    /// <typeparam name="TInspection">Inspection type</typeparam>
    public abstract class WaterLinkAssetBase<T, TProject, TWorkOrder, TInspection> :
        LinkAssetBase<T, TProject, TWorkOrder, TInspection>, IWaterLinkAsset
        where T : LinkAssetBase<T, TProject, TWorkOrder, TInspection>, IMirrorableShapeEntity, new()
        where TProject : ProjectBase<TProject>, new()
        where TWorkOrder : WorkOrderBase<TWorkOrder>, new()
        where TInspection : InspectionBase<TInspection, TWorkOrder>, new()
    {
        /// <summary>
        /// The asset's own shape set is handed on to the network asset base.
        /// </summary>
        protected WaterLinkAssetBase(RoadsoftShapeDBSet<T> dbSet) : base(dbSet)
        {
        }

        /// <summary>
        /// Backing fields for the properties below; each setter assigns its field before raising
        /// the notification, so handlers already read the new value.
        /// </summary>
        bool _MaintainedBy;
        string _ExternalUniqueID;
        string _FacilityID;
        int _ReplacementYear;
        int _LifeExpectancyYears;
        double _Depth;
        DateTime _InstallDate;
        double _MeasuredLength;
        decimal _CostPerLinealFoot;
        ConfidenceGradeLookupValue _ConfidenceGradeInstallDate;
        /// <summary>
        /// Backs MeasuredLengthUnit, not a property named LengthUnit.
        /// </summary>
        LengthUnitLookupValue _LengthUnit;
        LengthUnitLookupValue _DepthUnit;
        ConsequenceOfFailureLookupValue _ConsequenceOfFailure;
        /// <summary>
        /// Written by the Criticality setter, which SetCriticality calls with the computed product
        /// or 0.
        /// </summary>
        int _Criticality;


        #region WaterAsset Interface Properties

        [ReportDefaultAttribute(false)]
        [View(ViewType.Boolean)]
        [DisplayName("Maintained By")]
        [Abbreviation("MaintBy")]
        [BooleanDisplayStrings("Yes", "No", false)]
        [Parent("AdministrativeInformation")]
        [Description("Whether the current jurisdiction is responsible for maintaining this asset.")]
        [Column("MaintainedBy", SqlDbType.Bit)]
        public bool MaintainedBy
        {
            // The setter raises a notification only when the value actually differs, so assigning
            // the same flag twice raises nothing.
            get { return _MaintainedBy; }
            set
            {
                if (_MaintainedBy != value)
                {
                    _MaintainedBy = value;
                    OnPropertyChanged("MaintainedBy");
                }
            }
        }

        [FindField]

        [RoadsoftLabelField]
        [View(ViewType.String)]
        [DisplayName("External ID")]
        [Abbreviation("ExtID")]
        [StringLength(50)]
        [Parent("AdministrativeInformation")]
        [Description("An agency identifier for this asset (ideally unique).")]
        [Column("ExternalUniqueID", SqlDbType.VarChar, 50)]
        public string ExternalUniqueID
        {
            get { return _ExternalUniqueID; }
            set
            {
                // Unlike FacilityID, there is no equality check: every assignment raises a
                // notification, even one with an unchanged value.
                _ExternalUniqueID = value;
                OnPropertyChanged("ExternalUniqueID");
            }
        }

        [FindField]
        [ReportDefaultAttribute(false)]
        [RoadsoftLabelField]
        [View(ViewType.String)]
        [DisplayName("Facility ID")]
        [Abbreviation("FacltyID")]
        [StringLength(50)]
        [Parent("AdministrativeInformation")]
        [Description("An identifier of a particular portion of the network (Geography, Maintenance district, etc.).")]
        [Column("FacilityID", SqlDbType.VarChar, 50)]
        public string FacilityID
        {
            get
            {
                return _FacilityID;
            }
            set
            {
                // The string comparison is ordinal, so a change in letter case counts as a change
                // and raises a notification.
                if (_FacilityID != value)
                {
                    _FacilityID = value;
                    OnPropertyChanged("FacilityID");
                }
            }
        }

        /// <summary>
        /// Heading row with a constant text; the Parent("ConditionInformation") values on other
        /// properties in this class match this property's name.
        /// </summary>
        [Display(Order = 3)]
        [DisplayName("Condition Information")]
        [View(ViewType.Heading)]
        [Description("")]
        public string ConditionInformation { get { return "Condition Information"; } }

        [View(ViewType.Date)]
        [DisplayName("Install Date")]
        [Abbreviation("Inst Date")]
        [Range(typeof(DateTime), "1/1/1753", "12/31/9999")]
        [Display(Order = 1)]
        [Parent("ConditionInformation")]
        [Description("Date of installation.")]
        [Column("InstallDate", SqlDbType.DateTime)]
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
        [Display(Order = 2)]
        [Parent("ConditionInformation")]
        [Description( "Receives value from the latest asset inspection record. \r\n\r\nCondition Rating:\r\n" +
            "1 - New or Excellent - Requires normal maintenance\r\n" +
            "2 - Minor Deterioration - Requires minor maintenance (5%)\r\n" +
            "3 - Moderate deterioration - Requires significant maintenance (10 -20%)\r\n" +
            "4 - Significant deterioration - Requires significant renewal/upgrade (20 -40%)\r\n" +
            "5 - Unserviceable - Over 50% of the asset requires replacement\r\n")]
        public InspectionConditionGradeLookupValue LatestConditionGrade
        {
            get
            {
                // Sorts the inspections newest first by OccurrenceDate. A null collection, an
                // empty one, or a null grade on the newest inspection all give Undefined.
                // OrderByDescending is stable, so when two inspections share the newest date, the
                // one earlier in the collection wins.
                return Inspections?.OrderByDescending(ins => ins.OccurrenceDate)
                    .FirstOrDefault()?.ConditionGrade ?? InspectionConditionGradeLookupValue.Undefined;
            }
        }

        [DALRINOR.Common.Extensions.PCL.ReadOnly]
        [View(ViewType.String)]
        [DisplayValue("Description")]
        [DisplayName("Latest Probability of Failure")]
        [Display(Order = 1)]
        [Parent("CriticalityAssessment")]
        [Description( "Receives value from the latest asset inspection record. \r\n\r\n" +
            "Probability of Failure:\r\n\r\n" +
            "1 - Improbable - Asset use loss in over 20 years\r\n" +
            "2 - Remote - Asset use loss within 10-20 years\r\n" +
            "3 - Occasional - Asset use loss within 6-10 years\r\n" +
            "4 - Probably - Asset use loss within 3-5 years\r\n" +
            "5 - Imminent - Asset use loss within 2 years\r\n")]
        public ProbabilityOfFailureLookupValue LatestProbabilityOfFailure
        {
            get
            {
                // Same newest-inspection rule as LatestConditionGrade, but it returns that
                // inspection's ProbabilityOfFailure. SetCriticality reads MostRecent rather than
                // this sorted result.
                return Inspections?.OrderByDescending(ins => ins.OccurrenceDate)
                    .FirstOrDefault()?.ProbabilityOfFailure ?? ProbabilityOfFailureLookupValue.Undefined;
            }
        }

        [ReportDefaultAttribute(false)]
        [View(ViewType.String)]
        [DisplayName("Life Expectancy (years)")]
        [Abbreviation("Life Expct")]
        [Range(-1, 999)]
        [Display(Order = 3)]
        [Parent("ConditionInformation")]
        [Description("Longevity expectation of this asset.")]
        [Column("LifeExpectancyYears", SqlDbType.Int)]
        public int LifeExpectancyYears
        {
            // No equality check; every assignment raises a notification.
            get { return _LifeExpectancyYears; }
            set
            {
                _LifeExpectancyYears = value;
                OnPropertyChanged("LifeExpectancyYears");
            }
        }

        [View(ViewType.String)]
        [DisplayName("Potential Replacement Year")]
        [Description("Expected replacement year for this asset.")]
        [Abbreviation("Potntl ReplcYr")]
        [Range(1900, 2500)]
        [Display(Order = 4)]
        [Parent("ConditionInformation")]
        [Column("ReplacementYear", SqlDbType.Int)]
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
        /// Virtual heading; Depth names it in its Parent attribute.
        /// </summary>
        [Display(Order = 1)]
        [DisplayName("Structure Features")]
        [View(ViewType.Heading)]
        public virtual string StructureFeatures { get { return "Structure Features"; } }
        
        [ReportDefaultAttribute(false)]
        [View(ViewType.Decimal, XAppend = PropertyGridAppendRule.None)]
        [LookupProperty("LengthUnitLookup", false)]
        [Parent("Depth")]
        [ForeignAttribute("0B2D4AC0-A80A-4F9D-A73F-384EF983C20E", "DepthUnit")]
        [DisplayName("Depth Unit")]
        public virtual LengthUnitLookupValue DepthUnit
        {
            // A null unit is stored as given; nothing here checks it.
            get { return _DepthUnit; }
            set
            {
                _DepthUnit = value;
                OnPropertyChanged("DepthUnit");
            }
        }

        [RoadsoftLabelField]
        [Column("Depth", SqlDbType.Decimal)]
        [View(ViewType.String)]
        [DisplayName("Depth")]
        [Range(-1d, 999d)]
        [Parent("StructureFeatures")]
        [ReportDefaultAttribute(false)]
        public virtual double Depth
        {
            // The value is a double in memory but is mapped to a SqlDbType.Decimal column.
            get { return _Depth; }
            set
            {
                _Depth = value;
                OnPropertyChanged("Depth");
            }
        }

        /// <summary>
        /// Marked ReadOnly for display, yet the setter is public; SetCriticality is the code in
        /// this class that writes it.
        /// </summary>
        [Display(Order = 3)]
        [DisplayName("Criticality")]
        [Abbreviation("Critclty")]
        [Column("Criticality", SqlDbType.TinyInt)]
        [Range(-1, 26)]
        [DALRINOR.Common.Extensions.PCL.ReadOnly]
        [Parent("CriticalityAssessment")]
        [Description("Risk assessment of this asset in relation to impact to the environment, finances, and constituents if it fails. Determined by multiplying Probability of Failure and Consequence of Failure values. 1 is low and 25 is high. Agencies determine an acceptable level of risk.")]
        public int Criticality
        {
            get { return _Criticality; }
            set
            {
                // Raises a notification on every assignment, including when SetCriticality writes
                // the same product again.
                _Criticality = value;
                OnPropertyChanged("Criticality");
            }
        }

        /// <summary>
        /// Heading that groups Criticality, ConsequenceOfFailure and LatestProbabilityOfFailure
        /// through their Parent values.
        /// </summary>
        [Display(Order = 2)]
        [DisplayName("Criticality Assessment")]
        [View(ViewType.Heading)]
        [Description("")]
        public string CriticalityAssessment { get { return "Criticality Assessment"; } }
        
        [ForeignAttribute("0B2D4AC0-A80A-4F9D-A73F-384EF983C20E", "ConsequenceOfFailure")]
        [View(ViewType.Decimal)]
        [LookupProperty("Consequences", false)]
        [DisplayName("Consequence of Failure")]
        [Display(Order = 2)]
        [Parent("CriticalityAssessment")]
        [Description("If this asset fails, how will it affect the environment, finances, and constituents. Value selection multiplied by Probability of Failure value to determine asset Criticality.\r\n\r\n" + 
            "Consequence Of Failure:\r\n\r\n" +
            "1 - Insignificant Disruption - Slight effect, slight loss of system capacity, slight health effects\r\n" +
            "2 - Minor Disruption - Minor effect, minor loss of system capacity, minor health effects, minor costs\r\n" +
            "3 - Moderate Disruption - Moderate effect, moderate loss of system capacity, moderate health effects, moderate costs, still achieve important level of service\r\n" +
            "4 - Major Disruption - Major effect, major loss of system capacity, major health effects, major costs, compromises important level of service\r\n" +
            "5 - Catastrophic Disruption - Massive system failure, severe health effects, persistent and extensive damage\r\n")]
        public ConsequenceOfFailureLookupValue ConsequenceOfFailure
        {
            // Plain read of the stored lookup value; no recomputation happens on get.
            get { return _ConsequenceOfFailure; }
            set
            {
                // The field and its notification come first, so SetCriticality reads the new
                // consequence.
                _ConsequenceOfFailure = value;
                OnPropertyChanged("ConsequenceOfFailure");
                // Recomputes only once IsDatabaseStateInitialized is true. An assignment made
                // while it is false leaves Criticality at whatever value it already had.
                if (IsDatabaseStateInitialized)
                {
                    SetCriticality();
                }
            }
        }

        /// <summary>
        /// Returns the shared static consequence lookup rather than a per-asset copy, so every
        /// asset draws from the same list.
        /// </summary>
        [Browsable(false)]
        public EntityMirrorLookup<ConsequenceOfFailureLookupValue> Consequences => DALRINOR.Roadsoft.Shared.PCL.SharedLookupsPCL.StaticLookups.ConsequenceOfFailure;

        [ForeignAttribute("0B2D4AC0-A80A-4F9D-A73F-384EF983C20E", "ConfidenceGradeInstallDate")]
        [ReportDefaultAttribute(false)]
        [View(ViewType.Decimal)]
        [LookupProperty("ConfidenceGradeLookup", false)]
        [DisplayName("Install Date Confidence Grade")]
        [Abbreviation("InstlDte ConfGrd")]
        [Display(Order = 5)]
        [Parent("InstallDate")]
        [Description( "Confidence in the accuracy of the associated data field.\r\n\r\n" +
            "Confidence Grade:\r\n\r\n" +
            "1 - Highly Reliable (+/- 2%) - Data is complete. Data accuracy estimate is +/- 2%.\r\n" +
            "2 - Reliable (+/- 10%) - Data is substantially complete and contains minimal extrapolations. Data accuracy estimate is +/- 10%.\r\n" +
            "3 - Uncertain (+/- 25%) - Data is somewhat complete but contains up to 50% extrapolations. Data accuracy estimate is +/- 25%.\r\n" +
            "4 - Very Uncertain (+/- 40%) - Data is not fully complete and contains estimations or extrapolations for most data. Data accuracy estimate is +/- 40%.\r\n" +
            "5 - All data estimated -Estimations made for all data in this category.\r\n")]
        public ConfidenceGradeLookupValue ConfidenceGradeInstallDate
        {
            get { return _ConfidenceGradeInstallDate; }
            set
            {
                _ConfidenceGradeInstallDate = value;
                OnPropertyChanged("ConfidenceGradeInstallDate");
            }
        }

        [DALRINOR.Common.Extensions.PCL.ReadOnly]
        [Browsable(false)]
        [SubCategoryModel("LineReferenceCategoryName", false, 0, "")]
        [Foreign("3FE39F68-295D-42A1-BF08-8FE7CE371705", "LineReference", LeafKeyPropertyName = "AssetID", OneToOneForeignColumnName = "AssetID", CreateForeignKey = false, Actions = ForeignAttribute.RelationalAction.Cascade)]
        public override LineSingleLinkReference LineReference
        {
            get
            {
                // Pure pass-through to the base member; the override exists so this class can
                // attach its own Foreign, ReadOnly and Browsable attributes to the reference.
                return base.LineReference;
            }
            set
            {
                base.LineReference = value;
            }
        }

        [Cache]
        [LookupProperty("LengthUnitLookup", false)]
        [Parent("MeasuredLength")]
        [Foreign("0B2D4AC0-A80A-4F9D-A73F-384EF983C20E", "MeasuredLengthUnit")]
        [DisplayName("Measured Length Unit")]
        [View(ViewType.Decimal, XAppend = PropertyGridAppendRule.None)]
        public LengthUnitLookupValue MeasuredLengthUnit
        {
            // Reads _LengthUnit, the field declared beside the depth unit field.
            get { return _LengthUnit; }
            set
            {
                _LengthUnit = value;
                OnPropertyChanged("MeasuredLengthUnit");
            }
        }

        [Cache]
        [Column("MeasuredLength", SqlDbType.Decimal, Precision = 19, Scale = 4)]
        [DisplayName("Measured Length")]
        [Range(-1d, double.MaxValue)]
        public double MeasuredLength
        {
            get
            {
                return _MeasuredLength;
            }
            set
            {
                // Compares with a tolerance instead of !=. For example, going from 10.0 to
                // 10.00000005 differs by 5e-08, which is under 1e-07, so nothing is stored or
                // raised. If either side is NaN the comparison is false, and the assignment is
                // skipped.
                if (Math.Abs(_MeasuredLength - value) > 1e-07)
                {
                    _MeasuredLength = value;
                    OnPropertyChanged("MeasuredLength");
                }
            }
        }

        [Cache]
        [Column("CostPerLinealFoot", SqlDbType.Decimal, Precision = 19, Scale = 4)]
        [DisplayName("Cost Per Lineal Foot")]
        public decimal CostPerLinealFoot
        {
            get { return _CostPerLinealFoot; }
            set
            {
                // No equality check; every assignment raises a notification.
                _CostPerLinealFoot = value;
                OnPropertyChanged("CostPerLinealFoot");
            }
        }
        #endregion

        /// <summary>
        /// Refreshes everything that depends on inspections and then persists.
        /// </summary>
        public void RunCriticalityUpdate()
        {
            // The two Latest properties have no setters, so explicit notifications are what tell
            // listeners to re-read them.
            OnPropertyChanged("LatestConditionGrade");
            OnPropertyChanged("LatestProbabilityOfFailure");
            // Criticality is recomputed before Save so the saved state includes the new product.
            SetCriticality();
            Save();
        }

        /// <summary>
        /// Multiplies the two lookup IDs. For example, a probability ID of 4 and a consequence ID
        /// of 3 give Criticality 12. If MostRecent, its ProbabilityOfFailure or
        /// ConsequenceOfFailure is null, the result is 0.
        /// </summary>
        public void SetCriticality()
        {
            // The null-conditional on MostRecent guards the test, and the multiplication runs only
            // after that test passes.
            Criticality = MostRecent?.ProbabilityOfFailure != null && ConsequenceOfFailure != null ? MostRecent.ProbabilityOfFailure.ID * ConsequenceOfFailure.ID : 0;
        }

        /// <summary>
        /// Runs the criticality refresh and save first, then attaches or detaches per-inspection
        /// listeners for added or removed items.
        /// </summary>
        protected virtual void Inspections_CollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            // While IsDatabaseStateInitialized is false, collection changes still rewire listeners
            // but trigger no recomputation or save.
            if (IsDatabaseStateInitialized)
            {
                RunCriticalityUpdate();
            }

            // Only Add and Remove actions change subscriptions; other collection actions leave the
            // existing handlers as they are.
            if (e.Action == System.Collections.Specialized.NotifyCollectionChangedAction.Add)
            {
                if (e.NewItems != null)
                {
                    // Each added item is cast to TInspection and then to INotifyPropertyChanged;
                    // an item that is not a TInspection throws InvalidCastException.
                    foreach (var o in e.NewItems)
                    {
                        ((INotifyPropertyChanged)((TInspection)o)).PropertyChanged += NetworkAssetBase_PropertyChanged;
                    }
                }
            }
            // Removing the handler on Remove stops a detached inspection from triggering this
            // asset's recomputation.
            if (e.Action == System.Collections.Specialized.NotifyCollectionChangedAction.Remove)
            {
                if (e.OldItems != null)
                {
                    foreach (var o in e.OldItems)
                    {
                        ((INotifyPropertyChanged)((TInspection)o)).PropertyChanged -= NetworkAssetBase_PropertyChanged;
                    }
                }
            }
        }

        /// <summary>
        /// Reacts to changes on individual inspections held in the collection.
        /// </summary>
        void NetworkAssetBase_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (IsDatabaseStateInitialized)
            {
                // Only a ProbabilityOfFailure change triggers a refresh. A change to an
                // inspection's condition grade or date raises no recomputation here.
                if (e.PropertyName == "ProbabilityOfFailure")
                {
                    RunCriticalityUpdate();
                }
            }
        }

        /// <summary>
        /// When the Inspections property is reported as changed, hooks
        /// Inspections_CollectionChanged onto the collection that property now returns.
        /// </summary>
        private void WaterLinkAsset_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Equals is called on PropertyName directly, so a notification with a null property
            // name throws a NullReferenceException.
            if (e.PropertyName.Equals("Inspections"))
            {
                Inspections.CollectionChanged += Inspections_CollectionChanged;
            }
        }
    }
}
