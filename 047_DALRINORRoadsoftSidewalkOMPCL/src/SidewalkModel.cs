/*
 * Defines the sidewalk asset model. It notifies on property changes, and its attributes map each
 * property to a column of the Sidewalk table, group it under heading properties in a property
 * grid, and describe its line layer on the map. Location data enters through FWSegID, whose setter
 * loads the framework segment and its alias name; the Segment setter then derives BetweenRoads and
 * CityTownship. Work orders, inspections and obstructions are child objects, wired up through
 * property setters and CollectionChanged handlers, and their dirty state folds into IsDirty. Save
 * inserts a record when ID is -1, otherwise updates it and writes dirty children, then clears the
 * model, custom-field and obstruction dirty flags.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Data;
using System.Data.Common;
using System.Linq;
using DALRINOR.Common.DB.PCL;
using DALRINOR.Common.DB.PCL.CustomFields;
using DALRINOR.Common.DB.PCL.DAL;
using DALRINOR.Common.Extensions.PCL;
using DALRINOR.Common.PCL;
using DALRINOR.Entity.Core;
using DALRINOR.Entity.Storage;
using DALRINOR.Entity.View.Core;
using DALRINOR.Roadsoft.Shared.PCL;
using DALRINOR.Roadsoft.Shared.PCL.EntityMirroring;
using static DALRINOR.Roadsoft.Shared.PCL.SharedDAL;
using VELVATEC.Roadsoft.Shared.PCL;
using ReadOnlyAttribute = DALRINOR.Common.Extensions.PCL.ReadOnlyAttribute;

namespace DALRINOR.Roadsoft.Sidewalk.OM.PCL
{
    [Table("Sidewalk", IsDataCollectEditable = true)]
    [RoadsoftLayerShapeType(RoadsoftLayerShapeType.Line)]
    [MapShapeLayer(typeof(SidewalkMapLayer)
                  ,LinearReferenceType = LinearReferenceType.SingleLink
                  ,ImageSource         = @"sidewalk"
                  )]
    [DisplayName("Sidewalk")]
    public class SidewalkModel : BaseModel<SidewalkModel>, ISegment, IAssociatedModel<SidewalkModel>, IMirrorableShapeEntity, IDatabaseModelService, IEquatable<SidewalkModel>
    {
        /// <summary>
        /// Map layer definition for sidewalks. The parameterless constructor hands the base class
        /// the values built by Default, so every instance starts from the same layer ID, name,
        /// table and line shape type.
        /// </summary>
        public class SidewalkMapLayer : MapShapeLayerAttribute.MapLayerDefinition<SidewalkMapLayer>
        {
            public SidewalkMapLayer() : base(Default)
            {
            }

            /// <summary>
            /// Builds a new lookup value on each read. The same layer name fills both of the first
            /// two constructor arguments, followed by the table name, layer ID and shape type.
            /// </summary>
            private static LayerDefaultLookupValue Default
            {
                get
                {
                    var layerID = "Sidewalk";
                    var assetlayer = DRAROVELShapeType.Line;
                    var layername = "Sidewalk";
                    var table     = "TTK_Sidewalk";

                    return new LayerDefaultLookupValue(layername, layername, table, layerID, assetlayer, 0);
                }
            }

            /// <summary>
            /// Getter-only auto-property that nothing in this class assigns.
            /// </summary>
            public override ImageProvider ImageProvider { get; }
        }

        #region Fields

        private const String ZLK_TEXT     = "field values are editable by selecting the + to expand the item and clicking the hyperlink to the right.";
        /// <summary>
        /// Concatenated into the HeightAboveCurb description at compile time, which works only
        /// because attribute arguments must be constants and this is a const.
        /// </summary>
        private const String UNITS_TEXT   = "Use the drop-down list on the right to adjust units.";

        /// <summary>
        /// Holds the end curb ramp lookup value object itself. EndCurbRamp reads and writes it, and
        /// Dispose disposes it.
        /// </summary>
        CurbRampLookupValue   _EndCurbRampID         = CurbRampLookupValue.Undefined;

        ADACompliance         _EndRampCompliance     = ADACompliance.Undefined;

        String                _EPT = "";
        Decimal               _EPTOffset;

        /// <summary>
        /// Backing field for FWSegID, starting at 0. Segment loading happens only in the setter, so
        /// a model whose FWSegID is never assigned keeps Segment null and the location strings
        /// empty.
        /// </summary>
        Int32                 _FWSegID;

        Double                _HeightAboveCurb;

        GlobalLengthUnit      _HeightAboveCurbUnits;

        ObservableCollection<Inspection>  _Inspections = new ObservableCollection<Inspection>();

        /// <summary>
        /// Defaults to the lower bound of the Range attribute on InstallDate, so an install date
        /// that is never set still falls inside that range.
        /// </summary>
        DateTime _InstallDate = DateTime.Parse("1/1/1900");

        Boolean _IsSelectedOnMap;

        Double _Length;

        SidewalkMaterialLookupValue _Material = SidewalkMaterialLookupValue.Undefined;

        String _Memo = String.Empty;

        Int32 _NumSlabs;

        /// <summary>
        /// Stays null until the Obstructions getter creates an empty set or the ID setter builds
        /// one for a stored record.
        /// </summary>
        SidewalkObstructions _Obstructions = null;

        /// <summary>
        /// Defaults like this read the entry with ID 0 from the shared lookups when the model is
        /// constructed.
        /// </summary>
        OwnerMaintainer _OwnerMaintainer = Lookups.OwnerMaintainerLookup.GetByID(0);

        Double _ParkwayWidth;

        LengthUnitInFeMe _ParkwayWidthUnits   = LengthUnitInFeMe.Feet;

        String _Permit = String.Empty;

        /// <summary>
        /// Starts as the null PR, which is also what AltPRNo stores when its lookup finds no match.
        /// </summary>
        PR _PRNo = PR.NULL_PRNo;

        RelationToStreetLookupValue _RelationToStreet = RelationToStreetLookupValue.Undefined;

        Int32 _Side;

        SideOfStreet _SideOfStreet = Lookups.SideOfStreetLookup.GetByID(0);

        CurbRampLookupValue _StartCurbRampID = Lookups.CurbRampLookup.GetByID(0);

        ADACompliance _StartRampCompliance = Lookups.ADAComplianceLookup.GetByID(0);

        Double _Thickness;

        LengthUnitInFeMeCe _ThicknessUnits = LengthUnitInFeMeCe.Inches;

        Double _Width;

        LengthUnitInFeMe _WidthUnit = LengthUnitInFeMe.Feet;

        ObservableCollection<WorkOrder> _WorkOrders = new ObservableCollection<WorkOrder>();
        #endregion // Fields

        #region Constructor
        /// <summary>
        /// Binds the model to the sidewalk data set and the application settings; the order of the
        /// steps below matters.
        /// </summary>
        public SidewalkModel()
            : base(App.OM.Sidewalk, App.Settings)
        {
            // These names go into the base class's non-dirtying list. They include UID, the lookup
            // properties whose Refreshed handlers raise PropertyChanged, and the customization
            // properties.
            _NonDirtyingPropertyChangedList.Add("UID");
            _NonDirtyingPropertyChangedList.Add("RelationToStreetLookup");
            _NonDirtyingPropertyChangedList.Add("MaterialLookup");
            _NonDirtyingPropertyChangedList.Add("OwnerMaintainerLookup");
            _NonDirtyingPropertyChangedList.Add("CurbRampLookup");
            _NonDirtyingPropertyChangedList.Add("DisplayFieldCustomizationCommand");
            _NonDirtyingPropertyChangedList.Add("HasCustomFields");
            _NonDirtyingPropertyChangedList.Add("AllowCustomization");
            // Cleared through base rather than the override, because the override also writes
            // base.CustomData and Obstructions, and CustomData is only assigned a few lines below.
            base.IsDirty = false;

            // Replacing the field-initialized collections through their setters is what attaches
            // the CollectionChanged handlers; the instances from the field initializers have none.
            WorkOrders = new ObservableCollection<WorkOrder>();
            Inspections = new ObservableCollection<Inspection>();

            // Starts from the default custom-field values of the sidewalk data set.
            base.CustomData                              = App.OM.Sidewalk.CustomFields.CustomFieldsDBSet.Default();
            // Stays subscribed for the life of the model; Dispose removes it.
            Lookups.ObstructionLookup.Refreshed += ObstructionLookup_Refreshed;
        } 
        #endregion // Constructor

        #region public properties
        /// <summary>
        /// Gets the GUID representing this instance of the model.
        /// </summary>
        [Browsable(false)]
        public override String Guid
        {
            get { return base.Guid; }
            set { base.Guid = value; }
        }

        /// <summary>
        /// Gets the lookup for the ADA compliance.
        /// </summary>
        /// <value>The ADA compliance lookup.</value>
        [Browsable(false)]
        public EntityMirrorLookup<ADACompliance> ADAComplianceLookup
        {
            get
            {
                return Lookups.ADAComplianceLookup;
            }
        }

        /// <summary>
        /// Exposes the PR as a plain integer for the PRNo column and the shape file's AltPRNo
        /// field. The getter relies on an implicit conversion from PR to Int32, and the setter maps
        /// a number back to a PR object.
        /// </summary>
        [Browsable(false)]
        [Column("PRNo", SqlDbType.Int)]
        [ShapeField(DRAROVELFieldType.FTInteger, 15, 0, true, "AltPRNo")]
        public int AltPRNo
        {
            get
            {
                return PRNo;
            }
            set
            {
                // The lookup runs only when the number actually differs. If no PR matches,
                // the null PR (PR.NULL_PRNo) is stored.
                if (value != PRNo.PRNo)
                {
                    PRNo = SharedDAL.OM.PR.RetrivePRs(new int[] { value }).FirstOrDefault() ?? PR.NULL_PRNo;
                }
            }
        }

        [ReadOnly]
        [Browsable(false)]
        [Column(ColumnName = "BMP", ColumnType = SqlDbType.Decimal)]
        [View(Position = 3)]
        [Description("The beginning mile point of this asset.")]
        [Display(Order = 2)]
        [Parent("SidewalkLocationGroup")]
        public Decimal BMP
        {
            get { return _BMP; }
            set 
            {
                // Like the other setters here, it raises PropertyChanged only on a real change, so
                // writing the same value again notifies nothing.
                if (_BMP != value)
                {
                    _BMP = value;
                    OnPropertyChanged("BMP");
                }
            }
        }
        Decimal _BMP;

        /// <summary>
        /// Stored in a 40-character VarChar column and hidden from the grid by Browsable(false);
        /// BPTOffset and EPT follow the same pattern.
        /// </summary>
        [Browsable(false)]
        [Column(ColumnName = "BPT", ColumnType = SqlDbType.VarChar, Length = 40)]
        [Display(Order = 20)]
        public String BPT
        {
            get { return _BPT; }
            set 
            {
                if (_BPT != value)
                {
                    _BPT = value;
                    OnPropertyChanged("BPT");
                }
            }
        }
        String _BPT = "";


        [Browsable(false)]
        [Column(ColumnName = "BPTOffset", ColumnType = SqlDbType.Decimal)]
        public Decimal BPTOffset
        {
            get { return _BPTOffset; }
            set 
            {
                if (_BPTOffset != value)
                {
                    _BPTOffset = value;
                    OnPropertyChanged("BPTOffset");
                }
            }
        }
        Decimal _BPTOffset;

        [Browsable(false)]
        [View(Type = ViewType.LookupControl, Position = 3)]
        public Lookup<Condition> ConditionValues
        {
            get { return Lookups.ConditionLookup; }
        }

        [Column(ColumnName = "Contractor", ColumnType = SqlDbType.VarChar)]
        [StringLength(255)]
        [DefaultValue("")]
        [Description("Name of contractor installing this sidewalk.")]
        [Parent("SidewalkConstruction")]
        [Display(Order = 21)]
        public String Contractor
        {
	        get 
	        { 
		        return _Contractor;
	        }
	        set 
	        {
		        if (_Contractor != value)
                {
                    _Contractor = value;
                    OnPropertyChanged("Contractor");
                }
	        }
        }
        String _Contractor = String.Empty;

        /// <summary>
        /// Heading row for the grid. The start and end curb ramp and compliance properties name it
        /// in their Parent attributes, and its settable string is only the heading text.
        /// </summary>
        [Parent("SidewalkInventory")]
        [View(Type = ViewType.Heading)]
        [DisplayName("Curb/Ramp")]
        [Display(Order = 4)]
        public String CurbRamp { get; set; } = "Curb/Ramp";

        /// <summary>
        /// Gets the CurbRamp lookup.
        /// </summary>
        [Browsable(false)]
        public EntityMirrorLookup<CurbRampLookupValue> CurbRampLookup
        {
            get
            {
                // Subscribes to the shared lookup's Refreshed event on the first read only. The
                // flag keeps repeated reads from adding duplicate handlers and tells Dispose
                // whether there is a handler to remove.
                if (!_CurbRampLookupListenerSetup)
                {
                    Lookups.CurbRampLookup.Refreshed += CurbRampLookup_Refreshed;
                    _CurbRampLookupListenerSetup = true;
                }
                return Lookups.CurbRampLookup;
            }
        }
        Boolean _CurbRampLookupListenerSetup = false;

        /// <summary>
        /// Triggered on CurbRampLookup.Refreshed.
        /// </summary>
        private void CurbRampLookup_Refreshed(Object sender, EventArgs e)
        {
            // Re-raising the lookup property's change lets bound lookup controls reload after the
            // shared list refreshes; this name is one of those registered in the constructor's
            // non-dirtying list.
            OnPropertyChanged("CurbRampLookup");
        }

        [Browsable(false)]
        public override String DisplayValue
        {
            get
            {
                // For a PR named Main St with BMP 0.25 and EMP 0.5 this yields "Main St BMP: 0.25
                // EMP: 0.5"; each decimal prints with its stored scale.
                return this.PRNo.DisplayName + " BMP: " + BMP.ToString() + " EMP: " + EMP.ToString();
            }
        }

        [Column(ColumnName = "EMP", ColumnType = SqlDbType.Decimal)]
        [View(Position = 3)]
        [Description("The ending mile point of this asset.")]
        [ReadOnly]
        [Display(Order = 3)]
        [Parent("SidewalkLocationGroup")]
        [Browsable(false)]
        public Decimal EMP
        {
            get { return _EMP; }
            set 
            {
                if (_EMP != value)
                {
                    _EMP = value;
                    OnPropertyChanged("EMP");
                }
            }
        }
        Decimal _EMP;

        /// <summary>
        /// Stored through a foreign relation rather than a Column attribute. LookupProperty points
        /// the view to CurbRampLookup, the same list StartCurbRamp uses.
        /// </summary>
        [Foreign(FGuid = "0B2D4AC0-A80A-4F9D-A73F-384EF983C20E", ForeignProperty = "EndCurbRamp", Source = ForeignAttribute.TableAttributeSource.Attribute)]
        [LookupProperty("CurbRampLookup", true)]
        [DisplayName("End Curb Ramp")]
        [Display(Order = 3)]
        [View(Type = ViewType.LookupControl, Position = 3)]
        [Parent("CurbRamp")]
        [Description("The construction/design for the ending point of this sidewalk.")]
        public CurbRampLookupValue EndCurbRamp
        {
            get { return _EndCurbRampID; }
            set 
            {
                if (_EndCurbRampID != value)
                {
                    _EndCurbRampID = value;
                    OnPropertyChanged("EndCurbRamp");
                }
            }
        }

        [Foreign(FGuid = "0B2D4AC0-A80A-4F9D-A73F-384EF983C20E", ForeignProperty = "EndRampCompliance", Source = ForeignAttribute.TableAttributeSource.Attribute)]
        [LookupProperty("ADAComplianceLookup", false)]
        [View(Type = ViewType.LookupControl, Position = 3)]
        [DisplayName("End Ramp ADA Compliance")]
        [Parent("CurbRamp")]
        [Display(Order = 4)]
        [Description("Indicates whether the end curb ramp for this sidewalk is ADA compliant.")]
        public ADACompliance EndRampCompliance
        {
            get { return _EndRampCompliance; }
            set 
            {
                if(_EndRampCompliance != value)
                {
                    _EndRampCompliance = value;
                    OnPropertyChanged("EndRampCompliance");
                }
            }
        }

        [Column(ColumnName = "EPT", ColumnType = SqlDbType.VarChar, Length = 40)]
        [Browsable(false)]
        [Display(Order = 22)]
        public String EPT
        {
            get { return _EPT; }
            set 
            {
                if (_EPT != value)
                {
                    _EPT = value;
                    OnPropertyChanged("EPT");
                }
            }
        }

        [Column(ColumnName = "EPTOffset", ColumnType = SqlDbType.Decimal)]
        [Browsable(false)]
        public Decimal EPTOffset
        {
            get { return _EPTOffset; }
            set 
            {
                if (_EPTOffset != value)
                {
                    _EPTOffset = value;
                    OnPropertyChanged("EPTOffset");
                }
            }
        }

        /// <summary>
        /// Plain auto-property with no change notification and no column mapping.
        /// </summary>
        [Browsable(false)]
        public String ExternalUniqueID
        {
            get;
            set;
        }

        [ReadOnly]
        [Description("Jurisdiction location of this asset.")]
        [DisplayName("City/Township")]
        [Display(Order = 0)]
        [Parent("SidewalkLocationGroup")]
        [DisplayValue("Description")]
        public CityTownshipLookupValue CityTownship
        {
            get { return _CityTwp; }
            // Assigned by the Segment setter. Unlike most setters here it raises no
            // PropertyChanged, so a binding sees the new township only when it reads the property
            // again.
            set 
            {
                _CityTwp = value;
            }
        }
        CityTownshipLookupValue _CityTwp = CityTownshipLookupValue.UndefinedValue;

        [Column(ColumnName = "FWSegID", ColumnType = SqlDbType.Int)]
        [ReadOnly]
        [Browsable(false)]
        [Display(Order = 5)]
        public Int32 FWSegID
        {
            get { return _FWSegID; }
            set 
            {
                if (_FWSegID != value)
                {
                    _FWSegID = value;
                    // An ID of 0 or more loads the framework segment and its alias name; -1 or
                    // lower installs an empty segment and the name None. Example: setting 57
                    // assigns Segment from Retrive(57), which fills BetweenRoads and CityTownship,
                    // and then sets SegmentName from the alias for 57.
                    if (_FWSegID > -1)
                    {
                        Segment = SharedDAL.OM.FrameworkSegment.Retrive(_FWSegID);
                        SegmentName = SharedDAL.OM.FWSegmentAlias.Retrive(_FWSegID).Name;
                    }
                    else
                    {
                        // The empty segment still goes through the Segment setter, so BetweenRoads
                        // and CityTownship are recomputed from its default values rather than kept
                        // from the previous segment.
                        Segment = new FrameworkSegmentData();
                        SegmentName = "None";
                    }
                    OnPropertyChanged("FWSegID");
                }
            }
        }

        [ReadOnly]
        [DisplayName("Segment Name")]
        [Description("Name of the segment as defined by the framework.")]
        [Display(Order = 1)]
        [Parent("SidewalkLocationGroup")]
        public String SegmentName
        {
            // Raises PropertyChanged on every assignment, even when the value is unchanged;
            // BetweenRoads behaves the same way.
            get { return _SegmentName; }
            set 
            { 
                _SegmentName = value; 
                OnPropertyChanged("SegmentName"); 
            }
        }
        String _SegmentName = "";

        [ReadOnly]
        [Parent("SidewalkLocationGroup")]
        [View(YWeight = 1.5)]
        [DisplayName("Between Roads")]
        [Description("Roads this asset is between.")]
        [Display(Order = 2)]
        public String BetweenRoads
        {
            get { return _BetweenRoads; }
            set 
            { 
                _BetweenRoads = value; 
                OnPropertyChanged("BetweenRoads"); 
            }
        }
        String _BetweenRoads = "";

        /// <summary>
        /// Framework segment data for location parameters.
        /// </summary>
        [Browsable(false)]
        FrameworkSegmentData Segment
        {
            get { return _Segment; }
            set 
            {
                _Segment = value;
                // A null segment is stored, but BetweenRoads and CityTownship keep their previous
                // values.
                if (_Segment != null)
                {
                    // A segment with FromDesc "Elm" and ToDesc "Oak" gives "Elm-Oak".
                    BetweenRoads = Segment.FromDesc + "-" + Segment.ToDesc;
                    // Only a positive township ID is looked up. An ID of 0 or less, or one the
                    // lookup returns null for, falls back to the undefined township value.
                    if (Segment.CityTwp > 0)
                    {
                        CityTownship = SharedDAL.OM.Lookups.CityTownship.GetByID(Segment.CityTwp);
                        if (CityTownship == null)
                        {
                            CityTownship = CityTownshipLookupValue.UndefinedValue;
                        }
                    }
                    else
                    {
                        CityTownship = CityTownshipLookupValue.UndefinedValue;
                    }
                }
                OnPropertyChanged("Segment"); //to refresh seg description
            }
        }
        FrameworkSegmentData _Segment = null;

        /// <summary>
        /// Range limits input to 0 through 1000 in whatever unit HeightAboveCurbUnits holds. The
        /// number is not converted when the unit changes; the same holds for ParkwayWidth,
        /// Thickness and Width.
        /// </summary>
        [Column(ColumnName = "HeightAboveCurb", ColumnType = SqlDbType.Decimal)]
        [DisplayName("Height Above Curb")]
        [View(Position = 3)]
        [LookupProperty("HeightAboveCurbUnits", false)]
        [Description("Curb height & units in relation to the street. "+UNITS_TEXT)]
        [Parent("SidewalkDimensions")]
        [Range(0, 1000)]
        [Browsable(false)]
        public Double HeightAboveCurb
        {
            get { return _HeightAboveCurb; }
            set 
            {
                if (_HeightAboveCurb != value)
                {
                    _HeightAboveCurb = value;
                    OnPropertyChanged("HeightAboveCurb");
                }
            }
        }

        [View(Type = ViewType.Combobox, XAppend = PropertyGridAppendRule.Append)]
        [LookupProperty("HeightAboveCurbUnits", false)]
        [Parent("HeightAboveCurb")]
        [Column(ColumnName = "HeightAboveCurbUnits", ColumnType = SqlDbType.Int)]
        [DisplayName("Ht. Above Curb Units")]
        [Browsable(false)]
        public GlobalLengthUnit HeightAboveCurbUnits
        {
            get { return _HeightAboveCurbUnits; }
            set
            {
                if (_HeightAboveCurbUnits != value)
                {
                    _HeightAboveCurbUnits = value;
                    OnPropertyChanged("HeightAboveCurbUnits");
                }
            }
        }

        /// <summary>
        /// Key and identity column; Save treats an ID of -1 as a record not yet stored.
        /// </summary>
        [Key]
        [Identity(true)]
        [Column(ColumnName = "ID", ColumnType = SqlDbType.Int)]
        [ShapeField(DRAROVELFieldType.FTInteger, 15, 0, true, "ID")]
        [Description("The ID Roadsoft uses to track this sidewalk.")]
        [DisplayName("ID")]
        [Display(Order = -1)]
        [Parent("SidewalkLocationGroup")]
        [ReadOnly]
        [Browsable(false)]
        public override Int32 ID
        {
            get
            {
                return base.ID;
            }
            set
            {
                if (base.ID != value)
                {
                    base.ID = value;
                    // A positive ID replaces Obstructions with a set built for that ID, and the
                    // Obstructions setter moves the dirty-state subscription to the new set. An ID
                    // of 0 or less keeps the current set.
                    if(value>0)
                    {
                        Obstructions = new SidewalkObstructions(value);
                    }
                    OnPropertyChanged("ID");
                }
            }
        }

        [Browsable(false)]
        [Foreign(FGuid = "3EE4C5BA-D44F-475A-AE7C-581A5B71D29C", ForeignProperty = "Inspections", Source = ForeignAttribute.TableAttributeSource.Attribute)]
        public ObservableCollection<Inspection> Inspections
        {
            get
            {
                return _Inspections;
            }
            set
            {
                // The old collection's handler is removed before the swap, so a replaced
                // collection no longer reaches this model. Assigning null leaves the property null
                // with no handler.
                if (_Inspections != null)
                {
                    Inspections.CollectionChanged -= Inspections_CollectionChanged;
                }

                _Inspections = value;

                if (_Inspections != null)
                {
                    Inspections.CollectionChanged += Inspections_CollectionChanged;
                }

            }
        }

        [View]
        [DisplayName("Install Date")]
        [Description("Date of installation.")]
        [Range(typeof(DateTime), "1/1/1900", "12/31/2999")]
        [Parent("SidewalkConstruction")]
        [Display(Order = 22)]
        [Column(ColumnName = "DateInstalled", ColumnType = SqlDbType.DateTime)]
        public DateTime InstallDate
        {
            get
            {
                return _InstallDate;
            }
            set
            {
                if (_InstallDate != value)
                {
                    _InstallDate = value;
                    OnPropertyChanged("InstallDate");
                }
            }
        }

        [Browsable(false)]
        public override Boolean IsDirty
        {
            // The model counts as dirty when its own flag, the custom fields or the obstruction
            // set is dirty.
            get { return base.IsDirty || base.CustomData.IsDirty || Obstructions.IsDirty; }
            // Any assignment, true or false, clears the custom-field and obstruction flags, then
            // raises the IsDirty notification and IsDirtyChanged. Setting true still leaves the
            // getter true through the base flag.
            protected set { base.IsDirty = value; base.CustomData.IsDirty = false; Obstructions.IsDirty = false; OnPropertyChanged("IsDirty"); OnIsDirtyChanged(); }
        }

        [Browsable(false)]
        public Boolean IsMobile
        {
            // Named by the Dependency attribute on Obstructions.
            get { return DAL.OMDAL.IsMobile; }
        }

        [DisplayName("Selected")]
        [Browsable(false)]
        [View(Type = ViewType.CheckBox)]
        public Boolean IsSelectedOnMap
        {
            get { return _IsSelectedOnMap; }
            set 
            {
                if (_IsSelectedOnMap != value)
                {
                    _IsSelectedOnMap = value;
                    OnPropertyChanged("IsSelectedOnMap");
                }
            }
        }

        [Column(ColumnName = "Length", ColumnType = SqlDbType.Decimal)]
        [View(Position = 3)]
        [Description("Total asset lenth (in feet).")]
        [DisplayName("Length (feet)")]
        [Parent("SidewalkDimensions")]
        [Range(-1, Double.MaxValue)]
        [DefaultIncluded(false)]
        public Double Length
        {
            get
            {
                return _Length;
            }
            set
            {
                // Differences below 1e-8 count as equal, absorbing floating-point noise. Going
                // from 10.0 to 10.000000005 raises nothing, while 10.0 to 10.01 updates and
                // notifies. The Range attribute allows -1 as the lowest value.
                if (Math.Abs(_Length - value) > .00000001)
                {
                    _Length = value;
                    OnPropertyChanged("Length");
                }
            }
        }

        [View(Type = ViewType.LookupControl, Position = 3)]
        [LookupProperty("MaterialLookup", true)]
        [Foreign(FGuid = "0B2D4AC0-A80A-4F9D-A73F-384EF983C20E", ForeignProperty = "Material", Source = ForeignAttribute.TableAttributeSource.Attribute)]
        [Parent("SidewalkInventory")]
        [Description("Material this sidewalk is made of.")]
        [Display(Order = 3)]
        public SidewalkMaterialLookupValue Material
        {
            get
            {
                return _Material;
            }
            set
            {
                if (_Material != value)
                {
                    _Material = value;
                    OnPropertyChanged("Material");
                }
            }
        }

        [Browsable(false)]
        public EntityMirrorLookup<SidewalkMaterialLookupValue> MaterialLookup
        {
            get
            {
                // Uses the same one-time lazy subscription as CurbRampLookup, and Dispose checks
                // this flag before unhooking.
                if (!_MaterialLookupListenerSetup)
                {
                    Lookups.MaterialLookup.Refreshed += MaterialLookup_Refreshed;
                    _MaterialLookupListenerSetup = true;
                }
                return Lookups.MaterialLookup;
            }
        }
        Boolean _MaterialLookupListenerSetup = false;

        /// <summary>
        /// Triggered on MaterialLookup.Refreshed.
        /// </summary>
        private void MaterialLookup_Refreshed(Object sender, EventArgs e)
        {
            OnPropertyChanged("MaterialLookup");
        }

        [Browsable(false)]
        [Parent("Material")]
        [View(Type = ViewType.LookupControl, Position = 3)]
        public Lookup<SidewalkMaterialLookupValue> MaterialValues
        {
            // Reads the same shared Lookups.MaterialLookup as MaterialLookup but attaches no
            // Refreshed handler.
            get { return Lookups.MaterialLookup; }
        }

        [View(YWeight = 3, HeightMultiplier = 3.0)]
        [Description("Additional information for this asset.")]
        [Display(Order = 100)]
        [DisplayName("Memo")]
        [Column(ColumnName = "Memo", ColumnType = SqlDbType.VarChar)]
        public String Memo
        {
            get { return _Memo; }
            set 
            {
                if (_Memo != value)
                {
                    _Memo = value;
                    OnPropertyChanged("Memo");
                }
            }
        }

        [Description("The beginning and ending mile points of this asset.")]
        [ReadOnly]
        [Display(Order = 3)]
        [Parent("SidewalkLocationGroup")]
        [DisplayName("BMP - EMP")]
        public String Milepoints
        {
            get
            {
                // BMP 0.25 and EMP 0.5 give "0.25 - 0.5". The string is recomputed on each read
                // and has no change notification of its own.
                return BMP.ToString() + " - " + EMP.ToString();
            }
        }

        [Column(ColumnName = "NumSlabs", ColumnType = SqlDbType.Int)]
        [Range(0, Int16.MaxValue)]
        [View(Position = 3)]
        [DisplayName("Number of Slabs")]
        [Description("The number of slabs in this sidewalk.")]
        [Parent("SidewalkDimensions")]
        [DefaultIncluded(false)]
        [Browsable(false)]
        public Int32 NumSlabs
        {
            get
            {
                return _NumSlabs;
            }
            set 
            {
                if (_NumSlabs != value)
                {
                    _NumSlabs = value;
                    OnPropertyChanged("NumSlabs");
                }
            }
        }

        [View(Type = ViewType.CheckedTreeView)]
        [DisplayName("Obstructions")]
        [LookupProperty("ObstructionValues", true)]
        [Display(Order = 10)]
        [Dependency("IsMobile", PropertyDependency.DoesNotDependsOn)]
        public SidewalkObstructions Obstructions
        {
            get 
            {
                // Creates an empty set directly into the field, bypassing the setter, so that set
                // has no DirtyStateChanged handler from this model. The getter never returns null,
                // which is what lets IsDirty, Save, Delete and Dispose use Obstructions without a
                // null check.
                if (_Obstructions == null)
                {
                    _Obstructions = new SidewalkObstructions();
                }
                return _Obstructions;
            }
            set 
            {
                // Moves the dirty-state subscription from the old set to the new one. Assigning
                // null leaves the field null until the next get creates an empty set.
                if (_Obstructions != null)
                {
                    Obstructions.DirtyStateChanged -= Obstructions_DirtyStateChanged;
                }

                _Obstructions = value;

                if (_Obstructions != null)
                {
                    Obstructions.DirtyStateChanged += Obstructions_DirtyStateChanged;
                }
            }
        }

        [Browsable(false)]
        [View(Type = ViewType.LookupControl, Position = 3)]
        public EntityMirrorLookup<ObstructionLookupValue> ObstructionValues
        {
            // Supplies the choices for the checked tree view, as named by the LookupProperty
            // attribute on Obstructions.
            get { return Lookups.ObstructionLookup; }
        }

        [DisplayName("Maintained By")]
        [View(Type = ViewType.LookupControl, Position = 3)]
        [Foreign(FGuid = "0B2D4AC0-A80A-4F9D-A73F-384EF983C20E", ForeignProperty = "OwnerMaintainer", Source = ForeignAttribute.TableAttributeSource.Attribute)]
        [LookupProperty("OwnerMaintainerLookup", true)]
        [Parent("SidewalkInventory")]
        [Display(Order = 2)]
        [Description("The entity responsible for maintaining this sidewalk.")]
        public OwnerMaintainer OwnerMaintainer
        {
            get
            {
                return _OwnerMaintainer;
            }
            set
            {
                if (_OwnerMaintainer != value)
                {
                    _OwnerMaintainer = value;
                    OnPropertyChanged("OwnerMaintainer");
                }
            }
        }

        [Browsable(false)]
        public EntityMirrorLookup<OwnerMaintainer> OwnerMaintainerLookup
        {
            get
            {
                if (!_OwnerMaintainerLookupListenerSetup)
                {
                    // Same one-time lazy subscription as the other lookup properties; Dispose
                    // unhooks it only when the flag is set.
                    Lookups.OwnerMaintainerLookup.Refreshed += OwnerMaintainerLookup_Refreshed;
                    _OwnerMaintainerLookupListenerSetup = true;
                }
                return Lookups.OwnerMaintainerLookup;
            }
        }
        Boolean _OwnerMaintainerLookupListenerSetup = false;

        /// <summary>
        /// Triggered on OwnerMaintainerLookup.Refreshed.
        /// </summary>
        private void OwnerMaintainerLookup_Refreshed(Object sender, EventArgs e)
        {
            OnPropertyChanged("OwnerMaintainerLookup");
        }

        [Browsable(false)]
        [Parent("OwnerMaintainer")]
        [View(Type = ViewType.LookupControl, Position = 3)]
        public Lookup<OwnerMaintainer> OwnerMaintainerValues
        {
            get { return Lookups.OwnerMaintainerLookup; }
        }

        [Column(ColumnName = "ParkwayWidth", ColumnType = SqlDbType.Decimal)]
        [DisplayName("Parkway Width")]
        [Description("Unpaved area from back of curb to edge of sidewalk.")]
        [View(Position = 3)]
        [Parent("SidewalkDimensions")]
        [Range(0, 1000)]
        public Double ParkwayWidth
        {
            get { return _ParkwayWidth; }
            set 
            {
                if (_ParkwayWidth != value)
                {
                    _ParkwayWidth = value;
                    OnPropertyChanged("ParkwayWidth");
                }
            }
        }

        /// <summary>
        /// Combobox appended beside ParkwayWidth; its options come from ParkwayWidthUnitsLookup.
        /// </summary>
        [View(Type = ViewType.Combobox, XAppend = PropertyGridAppendRule.Append)]
        [LookupProperty("ParkwayWidthUnitsLookup", false)]
        [Browsable(true)]
        [Parent("ParkwayWidth")]
        [Column(ColumnName = "ParkwayWidthUnits", ColumnType = SqlDbType.Int)]
        [DisplayName("Parkway Width Units")]
        public LengthUnitInFeMe ParkwayWidthUnits
        {
            get
            {
                return _ParkwayWidthUnits;
            }
            set
            {
                if (_ParkwayWidthUnits != value)
                {
                    _ParkwayWidthUnits = value;
                    OnPropertyChanged("ParkwayWidthUnits");
                }
            }
        }

        [Browsable(false)]
        public IEnumerable<LengthUnitInFeMe> ParkwayWidthUnitsLookup
        {
            get
            {
                // Builds the list from every value of the enum on each read, so a new enum member
                // becomes a choice without changes here; WidthUnitsLookup and ThicknessUnitsLookup
                // work the same way.
                return Enum.GetValues(typeof(LengthUnitInFeMe)).Cast<LengthUnitInFeMe>().AsEnumerable();
            }
        }

        [Column(ColumnName = "Permit", ColumnType = SqlDbType.VarChar)]
        [StringLength(50)]
        [Description("Permit information relating to this sidewalk.")]
        [Parent("SidewalkConstruction")]
        [Display(Order = 23)]
        public String Permit
        {
            get { return _Permit; }
            set 
            {
                if (_Permit != value)
                {
                    _Permit = value;
                    OnPropertyChanged("Permit");
                }
            }
        }

        [ReadOnly]
        [Description("The PR Number and Road Name of the road this sidewalk is on.")]
        [Browsable(false)]
        [Parent("SidewalkLocationGroup")]
        [View]
        [DisplayValue("PRNo")]
        [Display(Order = 3)]
        [DisplayName("PR/Road Name")]
        public String PRandRoadName
        {
            get
            {
                // For a PR whose display number is 12 and display name is Main St, this reads "PR:
                // 12 - Main St".
                return "PR: " + this.PRNo.DisplayNumber.ToString() + " - " + this.PRNo.DisplayName;
            }
        }

        [ReadOnly]
        [Description("The PRNo of the road this sidewalk is on.")]
        [Browsable(false)]
        [Parent("SidewalkLocationGroup")]
        [View]
        [DisplayValue("PRNo")]
        [Display(Order = 3)]
        [DisplayName("PRNo")]
        public PR PRNo
        {
            get { return _PRNo; }
            set 
            {
                // The != between two PR objects uses PR's equality operator if it defines one,
                // otherwise reference identity.
                if (value != _PRNo)
                {
                    _PRNo = value;
                    OnPropertyChanged("PRNo");
                }
            }
        }

        [DisplayName("Relation to Street")]
        [View(Type = ViewType.LookupControl)]
        [LookupProperty("RelationToStreetLookup", true)]
        [Foreign(FGuid = "0B2D4AC0-A80A-4F9D-A73F-384EF983C20E", ForeignProperty = "RelationToStreet", Source = ForeignAttribute.TableAttributeSource.Attribute)]
        [Parent("SidewalkInventory")]
        [Description("Relationship of the sidewalk to the street.")]
        [Display(Order = 1)]
        public RelationToStreetLookupValue RelationToStreet
        {
            get
            {
                return _RelationToStreet;
            }
            set
            {
                if (_RelationToStreet != value)
                {
                    _RelationToStreet = value;
                    OnPropertyChanged("RelationToStreet");
                }
            }
        }

        [Browsable(false)]
        public EntityMirrorLookup<RelationToStreetLookupValue> RelationToStreetLookup
        {
            get
            {
                if (!_RelationToStreetLookupListenerSetup)
                {
                    Lookups.RelationToStreetLookup.Refreshed += RelationToStreetLookup_Refreshed;
                    _RelationToStreetLookupListenerSetup = true;
                }
                return Lookups.RelationToStreetLookup;
            }
        }
        Boolean _RelationToStreetLookupListenerSetup = false;

        /// <summary>
        /// Triggered on RelationToStreetLookup.Refreshed.
        /// </summary>
        private void RelationToStreetLookup_Refreshed(Object sender, EventArgs e)
        {
            OnPropertyChanged("RelationToStreetLookup");
        }

        [Browsable(false)]
        [Parent("RelationToStreet")]
        [View(Type = ViewType.LookupControl, Position = 3)]
        public Lookup<RelationToStreetLookupValue> RelationToStreetValues
        {
            get { return Lookups.RelationToStreetLookup; }
        }

        [Browsable(false)]
        [Column(ColumnName = "Side", ColumnType = SqlDbType.SmallInt)]
        public Int32 Side
        {
            // Stored in a SmallInt column, hidden from the grid, and set independently of
            // SideOfStreet.
            get { return _Side; }
            set 
            {
                if (_Side != value)
                {
                    _Side = value;
                    OnPropertyChanged("Side");
                }
            }
        }

        [DisplayName("Side of Street")]
        [View(Type = ViewType.LookupControl, Position = 3)]
        [LookupProperty("SideOfStreetLookup", false)]
        [Foreign(FGuid = "0B2D4AC0-A80A-4F9D-A73F-384EF983C20E", ForeignProperty = "SideOfStreet", Source = ForeignAttribute.TableAttributeSource.Attribute)]
        [Parent("SidewalkLocationGroup")]
        [Description("The side of street this sidewalk is located on.")]
        public SideOfStreet SideOfStreet
        {
            get
            {
                return _SideOfStreet;
            }
            set
            {
                if (_SideOfStreet != value)
                {
                    _SideOfStreet = value;
                    OnPropertyChanged("SideOfStreet");
                }
            }
        }

        [Browsable(false)]
        public EntityMirrorLookup<SideOfStreet> SideOfStreetLookup
        {
            // Unlike the other EntityMirrorLookup properties, this one attaches no Refreshed
            // handler.
            get { return Lookups.SideOfStreetLookup; }
        }

        [Browsable(false)]
        [Parent("SideOfStreet")]
        [View(Type = ViewType.LookupControl, Position = 3)]
        public Lookup<SideOfStreet> SideOfStreetValues
        {
            get { return Lookups.SideOfStreetLookup; }
        }

        /// <summary>
        /// These four read-only heading properties group the grid. Other properties name them in
        /// Parent attributes, and their Display orders put Location first, then Dimensions,
        /// Inventory and Construction.
        /// </summary>
        [Display(Order = 20)]
        [DisplayName("Construction")]
        [View(Type = ViewType.Heading)]
        [Description("Construction and inspection information relating to this sidewalk.")]
        public String SidewalkConstruction
        {
            get { return "Construction"; }
        }

        [Display(Order = 2)]
        [DisplayName("Dimensions")]
        [View(Type = ViewType.Heading)]
        [Description("Physical characteristics and dimensions of this sidewalk.")]
        public String SidewalkDimensions
        {
            get { return "Dimensions"; }
        }

        [Display(Order = 3)]
        [DisplayName("Inventory")]
        [View(Type = ViewType.Heading)]
        [Description("Inventory information relating to this sidewalk.")]
        public String SidewalkInventory
        {
            get { return "Inventory"; }
        }

        [Display(Order = 1)]
        [DisplayName("Location")]
        [View(Type = ViewType.Heading)]
        [Description("Location information relating to this sidewalk.")]
        public String SidewalkLocationGroup
        {
            get { return "Location"; }
        }

        [Foreign(FGuid = "0B2D4AC0-A80A-4F9D-A73F-384EF983C20E", ForeignProperty = "StartCurbRamp", Source = ForeignAttribute.TableAttributeSource.Attribute)]
        [LookupProperty("CurbRampLookup", true)]
        [View(Type = ViewType.LookupControl, Position = 3)]
        [DisplayName("Start Curb Ramp")]
        [Parent("CurbRamp")]
        [Display(Order = 1)]
        [Description("The construction/design for the starting point of this sidewalk.")]
        public CurbRampLookupValue StartCurbRamp
        {
            get { return _StartCurbRampID; }
            set 
            {
                if (_StartCurbRampID != value)
                {
                    _StartCurbRampID = value;
                    OnPropertyChanged("StartCurbRamp");
                }
            }
        }

        [Foreign(FGuid = "0B2D4AC0-A80A-4F9D-A73F-384EF983C20E", ForeignProperty = "StartRampCompliance", Source = ForeignAttribute.TableAttributeSource.Attribute)]
        [LookupProperty("ADAComplianceLookup", false)]
        [View(Type = ViewType.LookupControl, Position = 3)]
        [DisplayName("Start Ramp ADA Compliance")]
        [Parent("CurbRamp")]
        [Display(Order = 2)]
        [Description("Indicates whether the start curb ramp for this sidewalk is ADA compliant.")]
        public ADACompliance StartRampCompliance
        {
            get { return _StartRampCompliance; }
            set 
            {
                if (_StartRampCompliance != value)
                {
                    _StartRampCompliance = value;
                    OnPropertyChanged("StartRampCompliance");
                }
            }
        }


        /// <summary>
        /// Stored as a plain number whose unit is given by ThicknessUnits, which uses a different
        /// unit enum from the width properties.
        /// </summary>
        [DisplayName("Thickness")]
        [Column(ColumnName = "Thickness", ColumnType = SqlDbType.Decimal)]
        [Description("Thickness of this sidewalk (includes measurement unit).")]
        [View(Position = 3)]
        [Parent("SidewalkDimensions")]
        [Range(0, 1000)]
        public Double Thickness
        {
            get { return _Thickness; }
            set 
            {
                if (_Thickness != value)
                {
                    _Thickness = value;
                    OnPropertyChanged("Thickness");
                }
            }
        }

        [View(Type = ViewType.Combobox, XAppend = PropertyGridAppendRule.Append)]
        [LookupProperty("ThicknessUnitsLookup", false)]
        [Parent("Thickness")]
        [Column(ColumnName = "ThicknessUnits", ColumnType = SqlDbType.Int)]
        [DisplayName("Thickness Units")]
        public LengthUnitInFeMeCe ThicknessUnits
        {
            get
            {
                return _ThicknessUnits;
            }
            set
            {
                if (_ThicknessUnits != value)
                {
                    _ThicknessUnits = value;
                    OnPropertyChanged("ThicknessUnits");
                }
            }
        }

        [Browsable(false)]
        public IEnumerable<LengthUnitInFeMeCe> ThicknessUnitsLookup
        {
            get
            {
                return Enum.GetValues(typeof(LengthUnitInFeMeCe)).Cast<LengthUnitInFeMeCe>().AsEnumerable();
            }
        }

        [Browsable(false)]
        public Int32 UID
        {
            // Not mapped to a column, and listed as non-dirtying in the constructor.
            get { return _UID; }
            set
            {
                if (_UID != value)
                {
                    _UID = value;
                    OnPropertyChanged("UID");
                }
            }
        }
        Int32 _UID;

        [Column(ColumnName = "Width", ColumnType = SqlDbType.Decimal)]
        [DisplayName("Width")]
        [Description("Width of this sidewalk (includes measurement unit).")]
        [View(Position = 3)]
        [Parent("SidewalkDimensions")]
        public Double Width
        {
            get { return _Width; }
            set 
            {
                if (_Width != value)
                {
                    _Width = value;
                    OnPropertyChanged("Width");
                }
            }
        }

        [View(Type = ViewType.Combobox, XAppend = PropertyGridAppendRule.Append)]
        [LookupProperty("WidthUnitsLookup", false)]
        [Parent("Width")]
        [Column(ColumnName = "WidthUnits", ColumnType = SqlDbType.Int)]
        [DisplayName("Width Units")]
        public LengthUnitInFeMe WidthUnits
        {
            get
            {
                return _WidthUnit;
            }
            set
            {
                if (_WidthUnit != value)
                {
                    _WidthUnit = value;
                    OnPropertyChanged("WidthUnits");
                }
            }
        }

        [Browsable(false)]
        public IEnumerable<LengthUnitInFeMe> WidthUnitsLookup
        {
            get
            {
                return Enum.GetValues(typeof(LengthUnitInFeMe)).Cast<LengthUnitInFeMe>().AsEnumerable();
            }
        }

        [Browsable(false)]
        [Foreign(FGuid = "3EE4C5BA-D44F-475A-AE7C-581A5B71D29C", ForeignProperty = "WorkOrders", Source = ForeignAttribute.TableAttributeSource.Attribute)]
        public ObservableCollection<WorkOrder> WorkOrders
        {
            get
            {
                return _WorkOrders;
            }
            set
            {
                // Before the swap, each old work order loses its print and delete handlers and the
                // old collection loses its CollectionChanged handler. The items already in the new
                // collection are then hooked, so a model loaded with work orders forwards their
                // requests right away.
                if (_WorkOrders != null)
                {
                    foreach (WorkOrder wo in _WorkOrders)
                    {
                        wo.RequestPrint -= WorkOrder_OnPrintRequest;
                        wo.DeleteRequest -= WorkOrder_OnDeleteRequest;
                    }
                    WorkOrders.CollectionChanged -= WorkOrders_CollectionChanged;
                }

                _WorkOrders = value;

                if (_WorkOrders != null)
                {
                    foreach (WorkOrder wo in _WorkOrders)
                    {
                        wo.RequestPrint += WorkOrder_OnPrintRequest;
                        wo.DeleteRequest += WorkOrder_OnDeleteRequest;
                    }
                    WorkOrders.CollectionChanged += WorkOrders_CollectionChanged;
                }
            }
        }
        #endregion // public properties
        /// <summary>
        /// Called when [delete request].
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="WorkOrder"/> instance containing the event data.</param>
        void WorkOrder_OnDeleteRequest(Object sender, WorkOrder e)
        {
            // Re-raises the work order's delete request from this model, passing the sender as a
            // WorkOrder (null if the sender is not one); the event argument e is not forwarded.
            var handler = WorkOrderDeleteRequest;
            if (handler != null) WorkOrderDeleteRequest(this, sender as WorkOrder);

        }

        #region Interface Implementations
        #region IDatabaseModelService Interface
        public void Create()
        {
            // New rows are inserted by Save when ID is -1, not through this method.
            throw new NotSupportedException();
        }

        public override void DatabaseStateInitialized()
        {
            // Runs after the model is filled from the database. Clearing IsDirty afterwards drops
            // any dirtiness that loading caused, including in the custom fields and obstructions.
            base.DatabaseStateInitialized();
            IsDirty = false;
        }

        public Object DefaultModel(Int32 assetID)
        {
            // Both DefaultModel overloads ignore their ID argument and return a new model from the
            // parameterless constructor.
            return new SidewalkModel();
        }

        SidewalkModel IAssociatedModel<SidewalkModel>.DefaultModel(Int32 assocationID)
        {
            return new SidewalkModel();
        }

        public IEnumerable<SidewalkModel> DefaultOrder(IEnumerable<SidewalkModel> enumerable)
        {
            // Orders by ID descending, so IDs 3, 9 and 5 come out as 9, 5, 3.
            return enumerable.OrderByDescending<SidewalkModel, Int32>(c => c.ID);
        }

        /// <summary>
        /// No snapshot is taken here; CancelEdit restores state through the data set instead.
        /// </summary>
        public void BeginEdit()
        {
        }

        public void CancelEdit()
        {
            // Reverts through the data set, then clears the model, custom-field and obstruction
            // flags through the IsDirty setter.
            _DBSet.Revert(this);
            IsDirty = false;
        }

        public void EndEdit()
        {
            // Committing an edit saves at once, with no transaction.
            Save();
        }
        #endregion // IDatabaseModelService Interface

        #region IDeletable Interface
        public override void Delete()
        {
            // Children go first: each work order and inspection is deleted and each obstruction is
            // marked not included. Only then is the sidewalk removed through the data set and the
            // dirty flags cleared.
            foreach (WorkOrder wo in WorkOrders)
            {
                wo.Delete();
            }

            foreach (Inspection insp in Inspections)
            {
                insp.Delete();
            }

            foreach (SidewalkObstruction so in Obstructions)
            {
                so.IsIncluded = false;
            }

            App.OM.Sidewalk.Delete(this);
            IsDirty = false;
        } 
        #endregion // IDeletable Interface

        #region IDisposeable Interface
        public override void Dispose()
        {
            base.Dispose();
            // Unhooks only the lookup handlers whose flags show they were attached, then disposes
            // the lookup values this model holds and removes its other event subscriptions.
            if (_CurbRampLookupListenerSetup)
            {
                Lookups.CurbRampLookup.Refreshed -= CurbRampLookup_Refreshed;
            }
            if (_MaterialLookupListenerSetup)
            {
                Lookups.MaterialLookup.Refreshed -= MaterialLookup_Refreshed;
            }
            if (_OwnerMaintainerLookupListenerSetup)
            {
                Lookups.OwnerMaintainerLookup.Refreshed -= OwnerMaintainerLookup_Refreshed;
            }
            if (_RelationToStreetLookupListenerSetup)
            {
                Lookups.RelationToStreetLookup.Refreshed -= RelationToStreetLookup_Refreshed;
            }

            // The null-conditional calls skip any of these values that was assigned null.
            _EndCurbRampID?.Dispose();
            _Material?.Dispose();
            _RelationToStreet?.Dispose();
            _SideOfStreet?.Dispose();
            _StartCurbRampID?.Dispose();
            _OwnerMaintainer?.Dispose();
            Lookups.ObstructionLookup.Refreshed -= ObstructionLookup_Refreshed;
            Inspections.CollectionChanged -= Inspections_CollectionChanged;
            WorkOrders.CollectionChanged -= WorkOrders_CollectionChanged;
            // Obstructions is read through its getter, which creates an empty set if the field is
            // null.
            Obstructions.DirtyStateChanged -= Obstructions_DirtyStateChanged;

            base.CustomData.DirtyStateChanged -= _CustomFields_DirtyStateChanged;
        } 
        #endregion // IDisposeable Interface

        #region IEquatable Interface
        public Boolean Equals(SidewalkModel other)
        {
            // Identity is the ID alone: two models with the same ID are equal even when their
            // other fields differ, and two unsaved models that both hold -1 compare equal.
            // ReferenceEquals is used for the null checks because == is overloaded to call back
            // into Equals.
            if (ReferenceEquals(other, null)) { return false; }
            if (ReferenceEquals(this, other)) { return true; }
            return ID == other.ID;
        }

        public override bool Equals(Object obj)
        {
            if (ReferenceEquals(obj, null)) { return false; }
            if (ReferenceEquals(this, obj)) { return true; }
            // The exact type check keeps a subclass instance from equalling a plain SidewalkModel
            // with the same ID.
            if (obj.GetType() != GetType()) { return false; }
            return Equals((SidewalkModel)obj);
        }
        public void FireIsDirtyPropertyChanged()
        {
            // Raises the IsDirty notification without changing any flag.
            OnPropertyChanged("IsDirty");
        }

        public override Int32 GetHashCode()
        {
            // Matches Equals by using the ID. Because Save changes ID from -1 on insert, the hash
            // of an unsaved model changes when it is first saved.
            return ID;
        } 
        #endregion // IEquatable Interface

        #region IMirrorableEntity Interface
        public IShape GetShape(Int32 id)
        {
            // Returns this instance when asked for its own ID, so its current in-memory values are
            // used. Otherwise it loads the other sidewalk and calls DatabaseStateInitialized, so
            // the loaded copy starts with its dirty flags cleared.
            if (id == ID)
            {
                return this;
            }
            else
            {
                var model = App.OM.Sidewalk.Retrieve(id);
                model.DatabaseStateInitialized();
                return model;
            }
        } 
        #endregion // IMirrorableEntity Interface

        #region IValidatable Interface
        /// <summary>
        /// Check is the model is valid for saveing.
        /// </summary>
        /// <param name="reason">Reason for failure.</param>
        /// <returns>If the model OK.</returns>
        public Boolean IsValid(out String reason)
        {
            // No checks are made: the reason is empty and the model is always reported valid.
            reason = "";

            return true;
        } 
        #endregion // IValidateable Interface

        #region ISaveable Interface
        public override void Save()
        {
            // Saves without a transaction.
            Save(null);
        }

        public void Save(DbTransaction transaction)
        {
            // An ID of -1 means the record is not yet stored. The row is inserted and the returned
            // ID goes through the ID setter, which for a positive ID builds a new obstruction set
            // for this sidewalk. Only the update path writes dirty work orders, inspections and
            // obstructions.
            if(ID == -1)
            {
                ID = App.OM.Sidewalk.Create(this, transaction);
            }
            else
            {
                App.OM.Sidewalk.Update(this, transaction);
                foreach (WorkOrder wo in WorkOrders.Where<WorkOrder>(wo => wo.IsDirty))
                {
                    wo.Save(transaction);
                }
                foreach (Inspection insp in Inspections.Where<Inspection>(insp => insp.IsDirty))
                {
                    // Each dirty inspection is stamped with this sidewalk's ID before it is
                    // written in the same transaction as the update.
                    insp.SidewalkID = ID;
                    insp.Save(transaction);
                }

                Obstructions.Save(transaction);

                base.CustomData.IsDirty = false;
            }

            // The setter clears the model, custom-field and obstruction flags and raises
            // IsDirtyChanged; OnSaved follows on both paths.
            IsDirty = false;
            OnSaved();
        } 
        #endregion // ISaveable Interface

        #region IUndoable Interface
        public override void Undo()
        {
            // Reverting comes first, then the obstructions are rebuilt, and only then is IsDirty
            // cleared, so any dirtiness raised by either step is dropped.
            App.OM.Sidewalk.Revert(this);
            Obstructions.RebuildObstructions(null);
            IsDirty = false;
        } 
        #endregion // IUndoable Interface

        public static Boolean operator ==(SidewalkModel left, SidewalkModel right)
        {
            // Calls the static object.Equals, which treats two nulls as equal and one null as
            // unequal, and otherwise calls the overridden Equals.
            return Equals(left, right);
        }

        public static Boolean operator !=(SidewalkModel left, SidewalkModel right)
        {
            return !Equals(left, right);
        }
        #endregion // Interface Implementations



        void _CustomFields_DirtyStateChanged(object sender, EventArgs e)
        {
            // Reacts only when the custom fields have become dirty. If the model is already dirty
            // it just re-raises the IsDirty notification; otherwise it sets IsDirty, whose setter
            // clears the custom-field flag but leaves the base flag, so the model stays dirty.
            if (base.CustomData.IsDirty)
            {
                if (IsDirty)
                {
                    OnPropertyChanged("IsDirty");
                }
                else
                {
                    IsDirty = true;
                }
            }
        }

        #region Inspection Methods
        void Insp_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Returning on SidewalkID changes keeps the assignment below from being handled again
            // through its own notification.
            if(e.PropertyName == "SidewalkID")
                return;

            // An inspection still at -1 is stamped with this model's current ID on its next change
            // to any other property.
            if (((Inspection)sender).SidewalkID == -1)
            {
                ((Inspection)sender).SidewalkID = this.ID;
            }
        }

        void Inspections_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // On Add, each new item that Inspections does not already contain gets this ID and a
            // property listener and is then added. On Remove, the listener is detached and the
            // item removed from Inspections. Other actions, such as Reset, are ignored.
            switch (e.Action)
            {
                case NotifyCollectionChangedAction.Add:
                    foreach (Inspection insp in e.NewItems)
                    {
                        if (!Inspections.Contains(insp))
                        {
                            insp.SidewalkID = ID;
                            insp.PropertyChanged += Insp_PropertyChanged;
                            Inspections.Add(insp);
                        }
                    }
                    break;
                case NotifyCollectionChangedAction.Remove:
                    foreach (Inspection insp in e.OldItems)
                    {
                        insp.PropertyChanged -= Insp_PropertyChanged;
                        Inspections.Remove(insp);
                    }
                    break;

            }
        } 
        #endregion // InspectionMethods

        #region work Order Methods
        /// <summary>
        /// Attached to added work orders but does nothing.
        /// </summary>
        void WO_PropertyChanged(Object sender, PropertyChangedEventArgs e)
        {
        }

        void WorkOrders_CollectionChanged(Object sender, NotifyCollectionChangedEventArgs e)
        {
            // On Add, an item not already in WorkOrders gets a property listener and this
            // sidewalk's ID on its work order item before it is added; print and delete handlers
            // are attached to every new item either way. On Remove, all three handlers are
            // detached and the item removed. Other actions are ignored.
            switch (e.Action)
            {
                case NotifyCollectionChangedAction.Add:
                    foreach (WorkOrder wo in e.NewItems)
                    {
                        if (!WorkOrders.Contains(wo))
                        {
                            wo.PropertyChanged += WO_PropertyChanged;
                            wo.WorkOrderItem.SidewalkID = ID;
                            WorkOrders.Add(wo);
                        }
                        wo.RequestPrint += WorkOrder_OnPrintRequest;
                        wo.DeleteRequest += WorkOrder_OnDeleteRequest;
                    }
                    break;
                case NotifyCollectionChangedAction.Remove:
                    foreach (WorkOrder wo in e.OldItems)
                    {
                        wo.PropertyChanged -= WO_PropertyChanged;
                        WorkOrders.Remove(wo);
                        wo.RequestPrint -= WorkOrder_OnPrintRequest;
                        wo.DeleteRequest -= WorkOrder_OnDeleteRequest;
                    }
                    break;
            }
        }

        void WorkOrder_OnPrintRequest(Object sender, WorkOrder wo)
        {
            // Forwards a work order's print request from this model, the same way the delete
            // request is forwarded.
            var handler = WorkOrderPrintRequest;
            if (handler != null) WorkOrderPrintRequest(this, sender as WorkOrder);

        }

        /// <summary>
        /// Raised with this model as sender and the work order that made the request, so listeners
        /// subscribe to the sidewalk rather than to each work order.
        /// </summary>
        public event EventHandler<WorkOrder> WorkOrderPrintRequest;
        public event EventHandler<WorkOrder> WorkOrderDeleteRequest;
        public event EventHandler IsDirtyChanged;

        protected virtual void OnIsDirtyChanged()
        {
            // Copies the delegate to a local before the null check, so a handler removed between
            // the check and the call cannot cause a null invocation.
            var handler = IsDirtyChanged;
            if (handler != null) handler(this, EventArgs.Empty);
        }
        #endregion // WorkOrder Methods

        void Obstructions_DirtyStateChanged(Object sender, EventArgs e)
        {
            // Mirrors the custom-field handler: an obstruction set that has become dirty either
            // re-raises IsDirty or sets it true, and transitions back to clean are ignored here.
            if (Obstructions.IsDirty)
            {
                if (IsDirty)
                {
                    OnPropertyChanged("IsDirty");
                }
                else
                {
                    IsDirty = true;
                }
            }
        }

        /// <summary>
        /// Subscribed in the constructor and removed in Dispose, but does nothing when the
        /// obstruction lookup refreshes.
        /// </summary>
        private void ObstructionLookup_Refreshed(object sender, EventArgs e)
        {
        }

        #region IMirrorableEntity Interface
        [Browsable(false)]
        public LinearReference LinearReference
        {
            // Builds a new single-link reference on every read from the current ID, PR and
            // framework segment ID, so it always reflects the latest values and is never cached.
            get 
            {
                return new LineSingleLinkReference()
                {
                    AssetID = ID,
                    CorridorID = PRNo,
                    LinkID = FWSegID
                };
            }
        }
        #endregion // IMirrorableEntity Interface
    }
}
