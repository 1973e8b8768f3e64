/*
 * Holds one bridge record as an editable object whose properties feed a property grid and notify
 * listeners when they change. A bridge is built either from its ID through
 * DAL.OMDAL.Bridge.GetBridgeData or in bulk by GetSelectedBridges, and both paths end in
 * LoadFromDataRow, which copies columns into private fields and turns coded columns into lookup
 * values. Property setters change only the in-memory fields and raise PropertyChanged; the memo
 * reaches storage only through SaveMemo. Inspection and maintenance lists are fetched on first
 * access by structure number and then cached. Two Bridge objects are equal, and hash alike,
 * whenever their IDs match.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using DALRINOR.Common.DB.PCL;
using DALRINOR.Common.Extensions.PCL;
using DALRINOR.Roadsoft.Shared.PCL;

namespace VELVATEC.Roadsoft.Bridge.OM
{
    /// <summary>
    /// Implements INotifyPropertyChanged so bound views refresh on edits, and
    /// IEquatable&lt;Bridge&gt; so collections compare bridges by ID instead of by reference.
    /// </summary>
    public class Bridge: INotifyPropertyChanged, IEquatable<Bridge>
    {
        /// <summary>
        /// Identity of the record: the Equals overloads, operator ==, GetHashCode and ToString all
        /// read it, and it is assigned only in LoadFromDataRow, so it stays fixed after
        /// construction.
        /// </summary>
        private int _ID;
        private int _FWSegID;
        private int _UID;
        private string _StructureID;
        /// <summary>
        /// Key passed to BridgeInspection.GetInspections and BridgeMaintenance.GetMaintenance, so
        /// the child lists follow the structure number rather than the ID.
        /// </summary>
        private int _StructureNumber;
        private string _BetweenRoads;
        private byte _ApproachSpans;
        private MedianLookupValue _BridgeMedian;
        private decimal _DeckArea;
        private MembraneTypeLookupValue _DeckMembrane;
        private ProtectionLookupValue _DeckProtection;
        private DeckTypeLookupValue _DeckType;
        private SurfaceTypeLookupValue _DeckWearingSurface;
        private decimal _DeckWidth;
        private DesignLookupValue _Design;
        private DesignLookupValue _DesignApproach;
        private DesignLoadLookupValue _DesignLoad;
        private string _Facility;
        private HistoricalSignificanceLookupValue _HistoricalSignificance;
        private string _IntersectingFeature;
        private decimal _InventoryRating;
        private LoadRatingTypeLookupValue _InventoryRatingMethod;
        /// <summary>
        /// Latitude and Longitude are stored as float, which holds about seven significant digits,
        /// so coordinates given to six decimal places can come back slightly rounded.
        /// </summary>
        private float _Latitude;
        private string _Location;
        private float _Longitude;
        private MaterialLookupValue _MaterialApproach;
        private MaterialLookupValue _MaterialMain;
        private string _Memo;
        private decimal _MP;
        private NavigationControlLookupValue _NavigationControl;
        private decimal _NavClearanceVertical;
        private decimal _NavClearanceVerticalLiftBridge;
        private decimal _NavClearanceHorizontal;
        private decimal _OperatingRatingFed;
        private LoadRatingTypeLookupValue _OperatingRatingFedMethod;
        private decimal _OperatingRatingState;
        private LoadRatingTypeLookupValue _OperatingRatingStateMethod;
        private CustodianLookupValue _Owner;
        private PostingLookupValue _Posting;
        private RailPostTypeLookupValue _PostType;
        /// <summary>
        /// Built from the PRNo and RoadName columns during loading; PRNo, RoadName and
        /// LinearReference all read through it, and no setter replaces it.
        /// </summary>
        private PR _PR;
        private RailTypeLookupValue _RailType;
        private decimal _RoadWidth;
        private int _RouteADT;
        private short _RouteADTYear;
        private decimal _RouteApproachWidth;
        private ApprSurfTypeLookupValue _RouteApproachSurfType;
        private decimal _RouteDetourLength;
        private decimal _RouteHorizontalClearanceLeft;
        private decimal _RouteHorizontalClearanceRight;
        private ServTypeOnLookupValue _RouteServiceType;
        private ServTypeUnderLookupValue _RouteServiceTypeUnder;
        /// <summary>
        /// A byte, so only 0 to 255 fits; the load step writes straight into this field through
        /// byte.TryParse.
        /// </summary>
        private byte _RouteTruckPct;
        private byte _Skew;
        private byte _Spans;
        private SteelTypeLookupValue _SteelType;
        private bool _StructureFlared;
        private decimal _StructureLength;
        private decimal _WidthCurbSWLeft;
        private decimal _WidthCurbSWRight;
        private short _YearBuilt;
        private short _YearOverlay;
        private short _YearPainted;
        private short _YearReconstructed;
        /// <summary>
        /// Stays null until InspectionList is first read; once filled, nothing in this class clears
        /// or refreshes it.
        /// </summary>
        private List<BridgeInspection> _InspectionsList;
        /// <summary>
        /// Null until MaintenanceList is first read; unlike the inspection list,
        /// ReloadMaintenanceList can replace it later.
        /// </summary>
        private List<BridgeMaintenance> _MaintenanceList;

        /// <summary>
        /// Builds one Bridge for each row that the data layer returns for the current selection,
        /// running the query inside the caller's transaction; an empty table yields an empty list,
        /// never null.
        /// </summary>
        public static List<Bridge> GetSelectedBridges(SqlTransaction trans)
        {
            // Only this bulk query uses the transaction; later lazy loads of inspections and
            // maintenance are keyed by structure number and get no transaction passed in.
            DataTable dt = DAL.OMDAL.Bridge.GetSelectedBridgeList(trans);

            List<Bridge> retVal = new List<Bridge>();
            // Rows go through the private DataRow constructor, so a missing column or bad value
            // here is not wrapped in BridgeOMException the way the single-ID path wraps it.
            foreach (DataRow row in dt.Rows)
            {
                retVal.Add(new Bridge(row));
            }

            // List order matches the row order of the returned DataTable.
            return retVal;
        }

        #region Properties

        /// <summary>
        /// Fetched on the first read and kept afterwards, so a grid that never touches inspections
        /// never triggers the query. Browsable(false) keeps the list out of the property grid.
        /// </summary>
        [Browsable(false)]
        public List<BridgeInspection> InspectionList
        {
            get
            {
                // The null test is the only guard, so each Bridge queries inspections at most once
                // while the fetch returns a list.
                if (_InspectionsList == null)
                {
                    _InspectionsList = BridgeInspection.GetInspections(_StructureNumber);
                }
                return _InspectionsList;
            }
        }

        /// <summary>
        /// Treats the first element of InspectionList as the latest inspection; which one that is
        /// depends on the order GetInspections returns. Null when there are no inspections.
        /// </summary>
        [Browsable(false)]
        public BridgeInspection LastInspection
        {
            // Reading this forces the lazy inspection load if it has not happened yet.
            get { return InspectionList.FirstOrDefault(); }
        }

        /// <summary>
        /// Combines the latest inspection's structure condition description and its condition-based
        /// performance measure as "description / measure", or returns an empty string when no
        /// inspection exists.
        /// </summary>
        public string LastInspectionConditionAndPerfMeasure
        {
            get
            {
                string retVal = string.Empty;

                // Each use of LastInspection repeats FirstOrDefault over the cached list, so the
                // list is fetched only once even though the property is read three times.
                if (LastInspection != null)
                {
                    // With a condition description of "Fair" and a measure of 5, the text is "Fair
                    // / 5".
                    retVal = string.Format("{0} / {1}",
                                    LastInspection.StructureCondition.Description,
                                    LastInspection.CondBasedPerfMeasure);
                }

                return retVal;
            }

        }

        /// <summary>
        /// Like LastInspection, takes the first maintenance entry (null if none) and triggers the
        /// lazy maintenance load; after ReloadMaintenanceList it reflects the new list.
        /// </summary>
        [Browsable(false)]
        public BridgeMaintenance LastMaintenance
        {
            get { return MaintenanceList.FirstOrDefault(); }
        }

        /// <summary>
        /// Read-only; set only from the Latitude column during loading.
        /// </summary>
        [Category("Location")]
        [Description("Latitude for the bridge location.")]
        public float Latitude
        {
            get { return _Latitude; }
        }

        /// <summary>
        /// Joins latitude and longitude with a comma and a space using each float's default
        /// ToString, so the decimal separator follows the current culture.
        /// </summary>
        [Category("Location")]
        [Description("Lat/Lon for the bridge location.")]
        [DisplayName("Lat/Lon")]
        public string LatLonString
        {
            // With a latitude of 42.5 and a longitude of -84.25 under an invariant-style culture,
            // this gives "42.5, -84.25".
            get { return string.Format("{0}, {1}", _Latitude, _Longitude); }
        }

        /// <summary>
        /// Builds a one-line linear reference from the PR number, PR name and milepoint, showing
        /// the milepoint with exactly three decimals.
        /// </summary>
        [Category("Location")]
        [Description("Linear Reference info for the bridge location.")]
        [DisplayName("Linear Reference")]
        public string LinearReference
        {
            // PRNo 12, name "River Rd" and MP 3.5 give "PRNo: 12 - River Rd, 3.500"; the "0.000"
            // format pads or rounds MP to three places.
            get { return string.Format("PRNo: {0} - {1}, {2}", PR.PRNo, PR.Name, MP.ToString("0.000")); }
        }

        /// <summary>
        /// Editable text; as with every writable property here, the setter changes memory only and
        /// nothing is saved by assigning it.
        /// </summary>
        [Category("Location")]
        [Description("Narrative description of the bridge location.")]
        public string Location
        {
            get { return _Location; }
            set
            {
                // Skips the assignment and the event when the value is unchanged, so listeners
                // that write back the same value do not cause repeated notifications.
                if (_Location != value)
                {
                    _Location = value;
                    // The string passed must be the property name exactly, because listeners match
                    // on it; a typo here would silently leave bound views stale.
                    OnPropertyChanged("Location");
                }
            }
        }

        [Category("Location")]
        [Description("Longitude for the bridge location.")]
        public float Longitude
        {
            get { return _Longitude; }
        }

        /// <summary>
        /// Fetched on first read by structure number and cached; call ReloadMaintenanceList to
        /// replace it after maintenance records change.
        /// </summary>
        [Browsable(false)]
        public List<BridgeMaintenance> MaintenanceList
        {
            get
            {
                // Keeps the fetched list until ReloadMaintenanceList overwrites it.
                if (_MaintenanceList == null)
                {
                    _MaintenanceList = BridgeMaintenance.GetMaintenance(_StructureNumber);
                }
                return _MaintenanceList;
            }
        }

        /// <summary>
        /// The setter guard uses the lookup type's != operator, so whether reassigning an
        /// equivalent lookup raises an event depends on how that type defines equality.
        /// </summary>
        [Category("History, Type, Materials")]
        [DisplayName("Approach Material")]
        [Description("The predominant material for the Approach span(s).")]
        public MaterialLookupValue MaterialApproach
        {
            get { return _MaterialApproach; }
            set
            {
                if (_MaterialApproach != value)
                {
                    _MaterialApproach = value;
                    OnPropertyChanged("MaterialApproach");
                }
            }
        }

        [Category("History, Type, Materials")]
        [DisplayName("Main Material")]
        [Description("The predominant material for the main span(s).")]
        public MaterialLookupValue MaterialMain
        {
            get { return _MaterialMain; }
            set
            {
                if (_MaterialMain != value)
                {
                    _MaterialMain = value;
                    OnPropertyChanged("MaterialMain");
                }
            }
        }

        /// <summary>
        /// Has no Category attribute, so a property grid files it under its default "Misc" group.
        /// Assigning it does not persist anything; SaveMemo stores memo text separately.
        /// </summary>
        public string Memo
        {
            get { return _Memo; }
            set
            {
                if (_Memo != value)
                {
                    // Only the in-memory value changes here; storage is written only when SaveMemo
                    // is called.
                    _Memo=value;
                    OnPropertyChanged("Memo");
                }
            }
        }


        /// <summary>
        /// Read-only milepoint from the MP column; LinearReference shows it to three decimals.
        /// </summary>
        [Category("Location")]
        [Description("Roadway milepoint of this bridge.")]
        public decimal MP
        {
            get { return _MP; }
        }

        [Category("Navigation Data")]
        [DisplayName("Navigation Control")]
        [Description("Whether or not navigation control (a bridge permit) is required.")]
        public NavigationControlLookupValue NavigationControl
        {
            get { return _NavigationControl; }
            set
            {
                if (_NavigationControl != value)
                {
                    _NavigationControl = value;
                    OnPropertyChanged("NavigationControl");
                }
            }
        }

        /// <summary>
        /// decimal != compares numeric value and ignores scale, so replacing 12.5m with 12.50m is
        /// treated as no change and raises no event.
        /// </summary>
        [Category("Navigation Data")]
        [DisplayName("Navigation Clearance (H)")]
        [Description("The horizontal clearance measurement imposed at the site shown on the navigation permit.")]
        public decimal NavClearanceHorizontal
        {
            get { return _NavClearanceHorizontal; }
            set
            {
                if (_NavClearanceHorizontal != value)
                {
                    _NavClearanceHorizontal = value;
                    OnPropertyChanged("NavClearanceHorizontal");
                }
            }
        }

        /// <summary>
        /// A separate value from NavClearanceVertical; nothing here keeps the two in step.
        /// </summary>
        [Category("Navigation Data")]
        [DisplayName("Nav Clearance (V) for Lift Bridge")]
        [Description("The minimum vertical clearance imposed at the site as measured above a datum that is specified on a navigation permit issued by a control agency. Record this item only for vertical lift bridges in the dropped or closed position.")]
        public decimal NavClearanceVerticalLiftBridge
        {
            get { return _NavClearanceVerticalLiftBridge; }
            set
            {
                if (_NavClearanceVerticalLiftBridge != value)
                {
                    _NavClearanceVerticalLiftBridge = value;
                    OnPropertyChanged("NavClearanceVerticalLiftBridge");
                }
            }
        }

        [Category("Navigation Data")]
        [DisplayName("Navigation Clearance (V)")]
        [Description("The minimum vertical clearance imposed at the site as measured above a datum that is specified on a navigation permit issued by a control agency.")]
        public decimal NavClearanceVertical
        {
            get { return _NavClearanceVertical; }
            set
            {
                if (_NavClearanceVertical != value)
                {
                    _NavClearanceVertical = value;
                    OnPropertyChanged("NavClearanceVertical");
                }
            }
        }

        /// <summary>
        /// Federal and state operating ratings are separate fields, each with its own method
        /// property; neither is derived from the other or from InventoryRating.
        /// </summary>
        [Category("Load Rating/Posting")]
        [DisplayName("Operating Rating (Fed)")]
        [Description("The Operating Rating (fed).")]
        public decimal OperatingRatingFed
        {
            get { return _OperatingRatingFed; }
            set
            {
                if (_OperatingRatingFed != value)
                {
                    _OperatingRatingFed = value;
                    OnPropertyChanged("OperatingRatingFed");
                }
            }
        }

        /// <summary>
        /// OperatingRatingFedMethod, OperatingRatingStateMethod and InventoryRatingMethod all hold
        /// values from the same LoadRatingTypeLookup table, loaded from three different columns.
        /// </summary>
        [Category("Load Rating/Posting")]
        [DisplayName("Operating Rating Method (Fed)")]
        [Description("Federal Method used to determine Operating Rating.")]
        public LoadRatingTypeLookupValue OperatingRatingFedMethod
        {
            get { return _OperatingRatingFedMethod; }
            set
            {
                if (_OperatingRatingFedMethod != value)
                {
                    _OperatingRatingFedMethod = value;
                    OnPropertyChanged("OperatingRatingFedMethod");
                }
            }
        }

        [Category("Load Rating/Posting")]
        [DisplayName("Operating Rating (State)")]
        [Description("The Operating Rating (state).")]
        public decimal OperatingRatingState
        {
            get { return _OperatingRatingState; }
            set
            {
                if (_OperatingRatingState != value)
                {
                    _OperatingRatingState = value;
                    OnPropertyChanged("OperatingRatingState");
                }
            }
        }

        [Category("Load Rating/Posting")]
        [DisplayName("Operating Rating Method (State)")]
        [Description("State Method used to determine Operating Rating.")]
        public LoadRatingTypeLookupValue OperatingRatingStateMethod
        {
            get { return _OperatingRatingStateMethod; }
            set
            {
                if (_OperatingRatingStateMethod != value)
                {
                    _OperatingRatingStateMethod = value;
                    OnPropertyChanged("OperatingRatingStateMethod");
                }
            }
        }

        /// <summary>
        /// Loaded from the Owner column through CustodianLookup, so the owner is shown as a
        /// custodian lookup value.
        /// </summary>
        [Category("History, Type, Materials")]
        [Description("The owner of the bridge.")]
        public CustodianLookupValue Owner
        {
            get { return _Owner; }
            set
            {
                if (_Owner != value)
                {
                    _Owner = value;
                    OnPropertyChanged("Owner");
                }
            }
        }

        [Category("Load Rating/Posting")]
        [Description("Posting of Load Limits.")]
        public PostingLookupValue Posting
        {
            get { return _Posting; }
            set
            {
                if (_Posting != value)
                {
                    _Posting = value;
                    OnPropertyChanged("Posting");
                }
            }
        }

        [Category("History, Type, Materials")]
        [DisplayName("Post Type")]
        [Description("The type of posts carried on the structure.")]
        public RailPostTypeLookupValue PostType
        {
            get { return _PostType; }
            set
            {
                if (_PostType != value)
                {
                    _PostType = value;
                    OnPropertyChanged("PostType");
                }
            }
        }

        /// <summary>
        /// Hidden from the property grid; its parts are shown instead through PRNo, RoadName and
        /// LinearReference.
        /// </summary>
        [Browsable(false)]
        public PR PR
        {
            get { return _PR; }
        }

        /// <summary>
        /// Shown to users as "PR Number"; passes straight through to the PR object built at load
        /// time.
        /// </summary>
        [Category("Location")]
        [DisplayName("PR Number")]
        public int PRNo
        {
            // Reads through _PR, which LoadFromDataRow always assigns, so this depends on the
            // object having been loaded.
            get { return _PR.PRNo; }
        }

        [Category("History, Type, Materials")]
        [DisplayName("Rail Type")]
        [Description("The type of railing carried on the structure.")]
        public RailTypeLookupValue RailType
        {
            get { return _RailType; }
            set
            {
                if (_RailType != value)
                {
                    _RailType = value;
                    OnPropertyChanged("RailType");
                }
            }
        }

        /// <summary>
        /// Named RoadName but displayed as "PR Name"; it is the PR object's Name, which comes from
        /// the RoadName column.
        /// </summary>
        [Category("Location")]
        [DisplayName("PR Name")]
        public string RoadName
        {
            // Same value that LinearReference places after the dash.
            get { return _PR.Name; }
        }

        [Category("Structure Dimensions")]
        [DisplayName("Road Width")]
        [Description("The most restrictive minimum distance between curbs or rails on the structure roadway to the nearest tenth of a foot.")]
        public decimal RoadWidth
        {
            get { return _RoadWidth; }
            set
            {
                if (_RoadWidth != value)
                {
                    _RoadWidth = value;
                    OnPropertyChanged("RoadWidth");
                }
            }
        }


        /// <summary>
        /// A short, read from the ADTYear column only when it parses as a whole number from -32768
        /// to 32767; otherwise it stays 0.
        /// </summary>
        [Category("Route Info")]
        [DisplayName("ADT Year")]
        [Description("The year average daily traffic volume for the route was collected.")]
        public short RouteADTYear
        {
            get { return _RouteADTYear; }
            set
            {
                if (_RouteADTYear != value)
                {
                    _RouteADTYear = value;
                    OnPropertyChanged("RouteADTYear");
                }
            }
        }

        /// <summary>
        /// Loaded from the plain "ADT" column; the Route prefix on these properties is absent from
        /// the column names.
        /// </summary>
        [Category("Route Info")]
        [DisplayName("ADT")]
        [Description("The average daily traffic volume for the route.")]
        public int RouteADT
        {
            get { return _RouteADT; }
            set
            {
                if (_RouteADT != value)
                {
                    _RouteADT = value;
                    OnPropertyChanged("RouteADT");
                }
            }
        }

        [Category("Route Info")]
        [DisplayName("Approach Width")]
        [Description("The normal width of usable roadway approaching the structure measured to the nearest tenth of a foot.")]
        public decimal RouteApproachWidth
        {
            get { return _RouteApproachWidth; }
            set
            {
                if (_RouteApproachWidth != value)
                {
                    _RouteApproachWidth = value;
                    OnPropertyChanged("RouteApproachWidth");
                }
            }
        }

        [Category("Route Info")]
        [DisplayName("Approach Surf Type")]
        [Description("The surface type for the bridge approach.")]
        public ApprSurfTypeLookupValue RouteApproachSurfType
        {
            get { return _RouteApproachSurfType; }
            set
            {
                if (_RouteApproachSurfType != value)
                {
                    _RouteApproachSurfType = value;
                    OnPropertyChanged("RouteApproachSurfType");
                }
            }
        }

        [Category("Route Info")]
        [DisplayName("Detour Length")]
        [Description("The actual length of a detour (to the nearest mile) which would represent the total additional travel for a vehicle, which would result from closing of the bridge.")]
        public decimal RouteDetourLength
        {
            get { return _RouteDetourLength; }
            set
            {
                if (_RouteDetourLength != value)
                {
                    _RouteDetourLength = value;
                    OnPropertyChanged("RouteDetourLength");
                }
            }
        }

        [Category("Route Info")]
        [DisplayName("Horizontal Clearance (Lft)")]
        [Description("The available clearance (left) measured between the restrictive features-- curbs, rails, walls or other structural features limiting the roadway(surface and  shoulders)")]
        public decimal RouteHorizontalClearanceLeft
        {
            get { return _RouteHorizontalClearanceLeft; }
            set
            {
                if (_RouteHorizontalClearanceLeft != value)
                {
                    _RouteHorizontalClearanceLeft = value;
                    OnPropertyChanged("RouteHorizontalClearanceLeft");
                }
            }
        }

        [Category("Route Info")]
        [DisplayName("Horizontal Clearance (Rt)")]
        [Description("The available clearance (right) measured between the restrictive features-- curbs, rails, walls or other structural features limiting the roadway(surface and  shoulders)")]
        public decimal RouteHorizontalClearanceRight
        {
            get { return _RouteHorizontalClearanceRight; }
            set
            {
                if (_RouteHorizontalClearanceRight != value)
                {
                    _RouteHorizontalClearanceRight = value;
                    OnPropertyChanged("RouteHorizontalClearanceRight");
                }
            }
        }

        /// <summary>
        /// Loaded through byte.TryParse, so a stored value such as "300" or "12.5" does not parse
        /// and becomes 0.
        /// </summary>
        [Category("Route Info")]
        [DisplayName("Truck %")]
        [Description("The percentage of ADT that is truck traffic.")]
        public byte RouteTruckPct
        {
            get { return _RouteTruckPct; }
            set
            {
                if (_RouteTruckPct != value)
                {
                    _RouteTruckPct = value;
                    OnPropertyChanged("RouteTruckPct");
                }
            }
        }

        [Category("Route Info")]
        [DisplayName("Service Type")]
        [Description("The type of service 'on' the bridge.")]
        public ServTypeOnLookupValue RouteServiceType
        {
            get { return _RouteServiceType; }
            set
            {
                if (_RouteServiceType != value)
                {
                    _RouteServiceType = value;
                    OnPropertyChanged("RouteServiceType");
                }
            }
        }

        [Category("Route Info")]
        [DisplayName("Service Type Under")]
        [Description("The type of service 'under' the bridge.")]
        public ServTypeUnderLookupValue RouteServiceTypeUnder
        {
            get { return _RouteServiceTypeUnder; }
            set
            {
                if (_RouteServiceTypeUnder != value)
                {
                    _RouteServiceTypeUnder = value;
                    OnPropertyChanged("RouteServiceTypeUnder");
                }
            }
        }

        /// <summary>
        /// A byte, so the angle is held as a whole number from 0 to 255 with no further range check
        /// in the setter.
        /// </summary>
        [Category("Structure Dimensions")]
        [Description("The angle between the centerline of a pier and a line normal to the roadway centerline.")]
        public byte Skew
        {
            get { return _Skew; }
            set
            {
                if (_Skew != value)
                {
                    _Skew = value;
                    OnPropertyChanged("Skew");
                }
            }
        }

        /// <summary>
        /// Counts main-unit spans only; approach spans are kept separately in ApproachSpans.
        /// </summary>
        [Category("Structure Dimensions")]
        [DisplayName("# of Spans")]
        [Description("The number of spans in the main or major unit of the bridge.")]
        public byte Spans
        {
            get { return _Spans; }
            set
            {
                if (_Spans != value)
                {
                    _Spans = value;
                    OnPropertyChanged("Spans");
                }
            }
        }

        /// <summary>
        /// Independent of Spans; the two counts are never added together or checked against each
        /// other here.
        /// </summary>
        [Category("Structure Dimensions")]
        [DisplayName("# of Approach Spans")]
        [Description("The number of spans in the approach spans to the bridge.")]
        public byte ApproachSpans
        {
            get { return _ApproachSpans; }
            set
            {
                if (_ApproachSpans != value)
                {
                    _ApproachSpans = value;
                    OnPropertyChanged("ApproachSpans");
                }
            }
        }


        [Category("Location")]
        [DisplayName("Between Roads")]
        [Description("The intersecting roads the bridge is between.")]
        public string BetweenRoads
        {
            get { return _BetweenRoads; }
            set
            {
                if (_BetweenRoads != value)
                {
                    _BetweenRoads = value;
                    OnPropertyChanged("BetweenRoads");
                }
            }
        }

        [Category("Structure Dimensions")]
        [DisplayName("Median")]
        [Description("Whether the median is nonexistent, open or closed.")]
        public MedianLookupValue BridgeMedian
        {
            get { return _BridgeMedian; }
            set
            {
                if (_BridgeMedian != value)
                {
                    _BridgeMedian = value;
                    OnPropertyChanged("BridgeMedian");
                }
            }
        }

        /// <summary>
        /// Stored as its own column and not recomputed from DeckWidth or StructureLength, so
        /// editing either dimension leaves DeckArea as it was.
        /// </summary>
        [Category("Structure Dimensions")]
        [DisplayName("Deck Area")]
        [Description("The surface are of the deck on the bridge structure in square feet.")]
        public decimal DeckArea
        {
            get { return _DeckArea; }
            set
            {
                if (_DeckArea != value)
                {
                    _DeckArea = value;
                    OnPropertyChanged("DeckArea");
                }
            }
        }

        [Category("History, Type, Materials")]
        [DisplayName("Deck Membrane")]
        [Description("The type of protective membrane on the deck of the structure.")]
        public MembraneTypeLookupValue DeckMembrane
        {
            get { return _DeckMembrane; }
            set
            {
                if (_DeckMembrane != value)
                {
                    _DeckMembrane = value;
                    OnPropertyChanged("DeckMembrane");
                }
            }
        }

        [Category("History, Type, Materials")]
        [DisplayName("Deck Protection")]
        [Description("The type of deck protection on the deck of the structure.")]
        public ProtectionLookupValue DeckProtection
        {
            get { return _DeckProtection; }
            set
            {
                if (_DeckProtection != value)
                {
                    _DeckProtection = value;
                    OnPropertyChanged("DeckProtection");
                }
            }
        }

        [Category("History, Type, Materials")]
        [DisplayName("Deck Type")]
        [Description("The type of deck on the structure.")]
        public DeckTypeLookupValue DeckType
        {
            get { return _DeckType; }
            set
            {
                if (_DeckType != value)
                {
                    _DeckType = value;
                    OnPropertyChanged("DeckType");
                }
            }
        }

        /// <summary>
        /// The property name differs from its field name _DeckWearingSurface, and from its column
        /// DeckWearingSurface.
        /// </summary>
        [Category("History, Type, Materials")]
        [DisplayName("Deck Wearing Surface")]
        [Description("The protective wearing surface type on the deck of the structure.")]
        public SurfaceTypeLookupValue DeckWearingSurfaceType
        {
            get { return _DeckWearingSurface; }
            set
            {
                if (_DeckWearingSurface != value)
                {
                    _DeckWearingSurface = value;
                    // Raises the property name, not the field name, because that is what binding
                    // listeners compare against.
                    OnPropertyChanged("DeckWearingSurfaceType");
                }
            }
        }

        [Category("Structure Dimensions")]
        [DisplayName("Deck Width")]
        [Description("The out-to-out width of the deck on the bridge structure to the nearest tenth of a foot.")]
        public decimal DeckWidth
        {
            get { return _DeckWidth; }
            set
            {
                if (_DeckWidth != value)
                {
                    _DeckWidth = value;
                    OnPropertyChanged("DeckWidth");
                }
            }
        }

        [Category("History, Type, Materials")]
        [Description("The design for the main span(s).")]
        public DesignLookupValue Design
        {
            get { return _Design; }
            set
            {
                if (_Design != value)
                {
                    _Design = value;
                    OnPropertyChanged("Design");
                }
            }
        }

        [Category("History, Type, Materials")]
        [DisplayName("Approach Design")]
        [Description("The design for the Approach span(s).")]
        public DesignLookupValue DesignApproach
        {
            get { return _DesignApproach; }
            set
            {
                if (_DesignApproach != value)
                {
                    _DesignApproach = value;
                    OnPropertyChanged("DesignApproach");
                }
            }
        }

        [Category("Load Rating/Posting")]
        [DisplayName("Design Load")]
        [Description("The live load for which the structure was designed.")]
        public DesignLoadLookupValue DesignLoad
        {
            get { return _DesignLoad; }
            set
            {
                if (_DesignLoad != value)
                {
                    _DesignLoad = value;
                    OnPropertyChanged("DesignLoad");
                }
            }
        }

        [Category("Location")]
        [Description("The facility carried by the structure.")]
        public string Facility
        {
            get { return _Facility; }
            set
            {
                if (_Facility != value)
                {
                    _Facility = value;
                    OnPropertyChanged("Facility");
                }
            }
        }

        /// <summary>
        /// Read-only and hidden from the grid; set only from the FWSegID column at load.
        /// </summary>
        [Category("Location")]
        [DisplayName("Framework Segment")]
        [Browsable(false)]
        public int FWSegID
        {
            get { return _FWSegID; }
        }

        [Category("History, Type, Materials")]
        [DisplayName("Historical Significance")]
        [Description("The historical significance of the bridge.")]
        public HistoricalSignificanceLookupValue HistoricalSignificance
        {
            get { return _HistoricalSignificance; }
            set
            {
                if (_HistoricalSignificance != value)
                {
                    _HistoricalSignificance = value;
                    OnPropertyChanged("HistoricalSignificance");
                }
            }
        }

        /// <summary>
        /// Read-only database key, hidden from the grid; it is the sole input to equality and
        /// hashing.
        /// </summary>
        [Category("Location")]
        [DisplayName("Roadsoft ID")]
        [Browsable(false)]
        public int ID
        {
            get { return _ID; }
        }

        [Category("Location")]
        [DisplayName("Intersecting Feature")]
        [Description("The name or names of the features intersected by the structure.")]
        public string IntersectingFeature
        {
            get { return _IntersectingFeature; }
            set
            {
                if (_IntersectingFeature != value)
                {
                    _IntersectingFeature = value;
                    OnPropertyChanged("IntersectingFeature");
                }
            }
        }

        [Category("Load Rating/Posting")]
        [DisplayName("Inventory Rating")]
        [Description("The Inventory Rating.")]
        public decimal InventoryRating
        {
            get { return _InventoryRating; }
            set
            {
                if (_InventoryRating != value)
                {
                    _InventoryRating = value;
                    OnPropertyChanged("InventoryRating");
                }
            }
        }

        [Category("Load Rating/Posting")]
        [DisplayName("Inventory Rating Method")]
        [Description("Method used to determine Inventory Rating.")]
        public LoadRatingTypeLookupValue InventoryRatingMethod
        {
            get { return _InventoryRatingMethod; }
            set
            {
                if (_InventoryRatingMethod != value)
                {
                    _InventoryRatingMethod = value;
                    OnPropertyChanged("InventoryRatingMethod");
                }
            }
        }

        /// <summary>
        /// Loaded from a text form of the StructureFlared column, so any value that is not "True"
        /// or "False" leaves it false.
        /// </summary>
        [Category("Structure Dimensions")]
        [Description("Whether the structure is flared (i.e., the width of the structure varies).")]
        public bool StructureFlared
        {
            get { return _StructureFlared; }
            set
            {
                if (_StructureFlared != value)
                {
                    _StructureFlared = value;
                    OnPropertyChanged("StructureFlared");
                }
            }
        }

        [Category("Structure Dimensions")]
        [DisplayName("Length")]
        [Description("The length of roadway supported on the bridge structure to the nearest tenth of a foot.")]
        public decimal StructureLength
        {
            get { return _StructureLength; }
            set
            {
                if (_StructureLength != value)
                {
                    _StructureLength = value;
                    OnPropertyChanged("StructureLength");
                }
            }
        }

        [Category("Structure Dimensions")]
        [DisplayName("Curb/SW Widths (left)")]
        [Description("The widths of the curbs or sidewalks (left side) to the nearest tenth of a foot.")]
        public decimal WidthCurbSWLeft
        {
            get { return _WidthCurbSWLeft; }
            set
            {
                if (_WidthCurbSWLeft != value)
                {
                    _WidthCurbSWLeft = value;
                    OnPropertyChanged("WidthCurbSWLeft");
                }
            }
        }

        [Category("Structure Dimensions")]
        [DisplayName("Curb/SW Widths (right)")]
        [Description("The widths of the curbs or sidewalks (right side) to the nearest tenth of a foot.")]
        public decimal WidthCurbSWRight
        {
            get { return _WidthCurbSWRight; }
            set
            {
                if (_WidthCurbSWRight != value)
                {
                    _WidthCurbSWRight = value;
                    OnPropertyChanged("WidthCurbSWRight");
                }
            }
        }

        /// <summary>
        /// An editable string identifier, separate from the read-only integer StructureNumber;
        /// changing it does not affect which inspections or maintenance records are loaded.
        /// </summary>
        [Category("Location")]
        [DisplayName("Bridge ID")]
        [Description("The unique structure ID (string) for the bridge.")]
        public string StructureID
        {
            get { return _StructureID; }
            set
            {
                if (_StructureID != value)
                {
                    _StructureID = value;
                    OnPropertyChanged("StructureID");
                }
            }
        }

        /// <summary>
        /// Read-only because it keys the lazily loaded inspection and maintenance lists; changing
        /// it after those lists were cached would leave them mismatched.
        /// </summary>
        [Category("Location")]
        [DisplayName("Structure #")]
        [Description("The unique structure number for the bridge.")]
        public int StructureNumber
        {
            get { return _StructureNumber; }
        }

        [Category("History, Type, Materials")]
        [DisplayName("Steel Type")]
        [Description("The predominate type of steel used for the main structural members of the bridge.")]
        public SteelTypeLookupValue SteelType
        {
            get { return _SteelType; }
            set
            {
                if (_SteelType != value)
                {
                    _SteelType = value;
                    OnPropertyChanged("SteelType");
                }
            }
        }

        /// <summary>
        /// Read-only and hidden from the grid; set only from the UID column.
        /// </summary>
        [Category("Location")]
        [DisplayName("UID")]
        [Browsable(false)]
        public int UID
        {
            get { return _UID; }
        }

        /// <summary>
        /// Each year property is a short filled by short.TryParse at load, so an empty or
        /// non-numeric column leaves it at 0.
        /// </summary>
        [Category("History, Type, Materials")]
        [DisplayName("Year Built")]
        [Description("The year of construction of the structure.")]
        public short YearBuilt
        {
            get { return _YearBuilt; }
            set
            {
                if (_YearBuilt != value)
                {
                    _YearBuilt = value;
                    OnPropertyChanged("YearBuilt");
                }
            }
        }

        [Category("History, Type, Materials")]
        [DisplayName("Year Overlay")]
        [Description("The year of most recent overlay applied to the bridge deck.")]
        public short YearOverlay
        {
            get { return _YearOverlay; }
            set
            {
                if (_YearOverlay != value)
                {
                    _YearOverlay = value;
                    OnPropertyChanged("YearOverlay");
                }
            }
        }

        [Category("History, Type, Materials")]
        [DisplayName("Year Painted")]
        [Description("The year the structure was last painted.")]
        public short YearPainted
        {
            get { return _YearPainted; }
            set
            {
                if (_YearPainted != value)
                {
                    _YearPainted = value;
                    OnPropertyChanged("YearPainted");
                }
            }
        }

        [Category("History, Type, Materials")]
        [DisplayName("Year Reconstructed")]
        [Description("The year of most recent reconstruction of the structure.")]
        public short YearReconstructed
        {
            get { return _YearReconstructed; }
            set
            {
                if (_YearReconstructed != value)
                {
                    _YearReconstructed = value;
                    OnPropertyChanged("YearReconstructed");
                }
            }
        }
        #endregion

        #region Constructors

        /// <summary>
        /// Loads one bridge by ID from the data layer; any failure surfaces as BridgeOMException.
        /// </summary>
        public Bridge(int ID)
        {
            // Runs during construction, so a failed load means no Bridge object is returned to the
            // caller.
            Load(ID);
        }

        /// <summary>
        /// Private so that only GetSelectedBridges builds bridges from rows it already holds,
        /// without a second query per bridge.
        /// </summary>
        Bridge(DataRow row)
        {
            LoadFromDataRow(row);
        }

        /// <summary>
        /// Fetches the row for the ID and fills the fields, turning any exception into one that
        /// names the ID.
        /// </summary>
        void Load(int ID)
        {
            try
            {
                // A missing row, a database error, or a missing column read in LoadFromDataRow all
                // end up in the catch below.
                var row = DAL.OMDAL.Bridge.GetBridgeData(ID);
                LoadFromDataRow(row);
            }
            catch (Exception ex)
            {
                // The original exception is kept as InnerException, so its type and stack remain
                // available to callers.
                throw new BridgeOMException(string.Format("Exception loading Bridge data for ID: {0}", ID), ex);
            }
        }

        /// <summary>
        /// Copies every column into its field. Reading a column name that the row lacks throws
        /// ArgumentException from the DataRow indexer, so the query must supply all the names used
        /// here.
        /// </summary>
        void LoadFromDataRow(DataRow row)
        {
            // Plain numeric columns go through ToValueOrDefault; coded columns are read as a byte,
            // widened to int, and turned into a lookup value by GetByID.
            _ID = row["ID"].ToValueOrDefault<int>();
            _FWSegID = row["FWSegID"].ToValueOrDefault<int>();
            _UID = row["UID"].ToValueOrDefault<int>();
            _StructureNumber = row["StructureNumber"].ToValueOrDefault<int>();
            _StructureID = row["StructureID"].ToSafeString();
            _ApproachSpans = row["ApproachSpans"].ToValueOrDefault<byte>();
            // The (int) cast only widens the byte, so GetByID is always asked for an ID from 0 to
            // 255.
            _BridgeMedian = Lookups.MedianLookup.GetByID((int)row["BridgeMedian"].ToValueOrDefault<byte>());
            _DeckArea = row["DeckArea"].ToValueOrDefault<decimal>();
            _DeckMembrane = Lookups.MembraneTypeLookup.GetByID((int)row["DeckMembrane"].ToValueOrDefault<byte>());
            _DeckProtection = Lookups.ProtectionLookup.GetByID((int)row["DeckProtection"].ToValueOrDefault<byte>());
            _DeckType = Lookups.DeckTypeLookup.GetByID((int)row["DeckType"].ToValueOrDefault<byte>());
            _DeckWearingSurface = Lookups.SurfaceTypeLookup.GetByID((int)row["DeckWearingSurface"].ToValueOrDefault<byte>());
            _DeckWidth = row["DeckWidth"].ToValueOrDefault<decimal>();
            _Design = Lookups.DesignLookup.GetByID((int)row["Design"].ToValueOrDefault<byte>());
            _DesignApproach = Lookups.DesignLookup.GetByID((int)row["DesignApproach"].ToValueOrDefault<byte>());
            _DesignLoad = Lookups.DesignLoadLookup.GetByID((int)row["DesignLoad"].ToValueOrDefault<byte>());
            _Facility = row["Facility"].ToSafeString();
            _HistoricalSignificance = Lookups.HistoricalSignificanceLookup.GetByID((int)row["HistoricalSignificance"].ToValueOrDefault<byte>());
            _IntersectingFeature = row["IntersectingFeature"].ToSafeString();
            _InventoryRating = row["InventoryRating"].ToValueOrDefault<decimal>();
            _InventoryRatingMethod = Lookups.LoadRatingTypeLookup.GetByID((int)row["InventoryRatingMethod"].ToValueOrDefault<byte>());
            // One temporary is reused for both coordinates; each field is assigned only when its
            // own parse succeeds.
            float latLon = 0.0f;
            // float.TryParse uses the current culture, so a value such as "42.5" parses where the
            // decimal separator is a period; on failure the field keeps its default of 0.
            if (float.TryParse(row["Latitude"].ToSafeString(), out latLon))
                _Latitude = latLon;
            // Same rule as latitude: a string that does not parse leaves Longitude at 0.
            if (float.TryParse(row["Longitude"].ToSafeString(), out latLon))
                _Longitude = latLon;
            _Location = row["Location"].ToSafeString();
            _MaterialApproach = Lookups.MaterialLookup.GetByID((int)row["MaterialApproach"].ToValueOrDefault<byte>());
            _MaterialMain = Lookups.MaterialLookup.GetByID((int)row["MaterialMain"].ToValueOrDefault<byte>());
            _Memo = row["Memo"].ToSafeString();
            _MP = row["MP"].ToValueOrDefault<decimal>();
            _NavigationControl = Lookups.NavigationControlLookup.GetByID((int)row["NavigationControl"].ToValueOrDefault<byte>());
            _NavClearanceVertical = row["NavClearanceVertical"].ToValueOrDefault<decimal>();
            _NavClearanceVerticalLiftBridge = row["NavClearanceVerticalLiftBridge"].ToValueOrDefault<decimal>();
            _NavClearanceHorizontal = row["NavClearanceHorizontal"].ToValueOrDefault<decimal>();
            _OperatingRatingFed = row["OperatingRatingFed"].ToValueOrDefault<decimal>();
            _OperatingRatingFedMethod = Lookups.LoadRatingTypeLookup.GetByID((int)row["OperatingRatingFedMethod"].ToValueOrDefault<byte>());
            _OperatingRatingState = row["OperatingRatingState"].ToValueOrDefault<decimal>();
            _OperatingRatingStateMethod = Lookups.LoadRatingTypeLookup.GetByID((int)row["OperatingRatingStateMethod"].ToValueOrDefault<byte>());
            _Owner = Lookups.CustodianLookup.GetByID((int)row["Owner"].ToValueOrDefault<byte>());
            _Posting = Lookups.PostingLookup.GetByID((int)row["Posting"].ToValueOrDefault<byte>());
            _PostType = Lookups.RailPostTypeLookup.GetByID((int)row["PostType"].ToValueOrDefault<byte>());
            // PR number and road name come from their own columns, so the linear reference text
            // depends on both being present in the row.
            _PR = new PR(row["PRNo"].ToValueOrDefault<int>(), row["RoadName"].ToSafeString());
            _RailType = Lookups.RailTypeLookup.GetByID((int)row["RailType"].ToValueOrDefault<byte>());
            _RoadWidth = row["RoadWidth"].ToValueOrDefault<decimal>();
            // Route fields read unprefixed columns (ADT, ADTYear, TruckPct, ApproachWidth,
            // ApproachSurfType, DetourLength, HorizontalClearance*, ServiceType*), unlike their
            // Route-prefixed properties.
            _RouteADT = row["ADT"].ToValueOrDefault<int>();
            short adtYear;
            // Assigns only on success; a year such as "32768" or an empty string fails the parse
            // and leaves the field at its default of 0.
            if (short.TryParse(row["ADTYear"].ToSafeString(), out adtYear))
                _RouteADTYear = adtYear;
            // Writes straight into the field, and TryParse stores 0 on failure, so here a bad
            // value also gives 0 while the field is still at its default.
            byte.TryParse(row["TruckPct"].ToSafeString(), out _RouteTruckPct);
            _RouteApproachWidth = row["ApproachWidth"].ToValueOrDefault<decimal>();
            _RouteApproachSurfType = Lookups.ApprSurfTypeLookup.GetByID((int)row["ApproachSurfType"].ToValueOrDefault<byte>());
            _RouteDetourLength = row["DetourLength"].ToValueOrDefault<decimal>();
            _RouteHorizontalClearanceLeft = row["HorizontalClearanceLeft"].ToValueOrDefault<decimal>();
            _RouteHorizontalClearanceRight = row["HorizontalClearanceRight"].ToValueOrDefault<decimal>();
            _RouteServiceType = Lookups.ServTypeOnLookup.GetByID((int)row["ServiceType"].ToValueOrDefault<byte>());
            _RouteServiceTypeUnder = Lookups.ServTypeUnderLookup.GetByID((int)row["ServiceTypeUnder"].ToValueOrDefault<byte>());
            // Skew and Spans use ToValueOrDefault<byte> directly instead of a string parse.
            _Skew = row["Skew"].ToValueOrDefault<byte>();
            _Spans = row["Spans"].ToValueOrDefault<byte>();
            _SteelType = Lookups.SteelTypeLookup.GetByID((int)row["SteelType"].ToValueOrDefault<byte>());
            // bool.TryParse accepts only "True" or "False" (case-insensitive, surrounding
            // whitespace allowed). A null, empty or unparseable StructureFlared column is stored
            // as false, because TryParse writes false to its out argument on failure.
            bool.TryParse(row["StructureFlared"].ToSafeString(), out _StructureFlared);
            _StructureLength = row["StructureLength"].ToValueOrDefault<decimal>();
            _WidthCurbSWLeft = row["WidthCurbSWLeft"].ToValueOrDefault<decimal>();
            _WidthCurbSWRight = row["WidthCurbSWRight"].ToValueOrDefault<decimal>();

            // The four year columns repeat the ADTYear pattern: parse the text as a short and
            // assign only if parsing succeeds.
            short yearBuilt = 0;
            if (short.TryParse(row["YearBuilt"].ToSafeString(), out yearBuilt))
                _YearBuilt = yearBuilt;

            short yearOverlay = 0;
            if (short.TryParse(row["YearOverlay"].ToSafeString(), out yearOverlay))
                _YearOverlay = yearOverlay;

            short yearPainted = 0;
            if (short.TryParse(row["YearPainted"].ToSafeString(), out yearPainted))
                _YearPainted = yearPainted;

            short yearReconst = 0;
            if (short.TryParse(row["YearReconstructed"].ToSafeString(), out yearReconst))
                _YearReconstructed = yearReconst;

            // Read last, though nothing in this method depends on the order of these assignments.
            _BetweenRoads = row["BetweenRoads"].ToSafeString();
        }
        #endregion   
 
        #region Public methods

        /// <summary>
        /// Re-fetches maintenance by structure number and replaces the cached list; it raises no
        /// PropertyChanged, so bound views must refresh on their own.
        /// </summary>
        public void ReloadMaintenanceList()
        {
            _MaintenanceList = BridgeMaintenance.GetMaintenance(_StructureNumber);
        }

        /// <summary>
        /// Passes this bridge and the memo text to the data layer. It does not update the Memo
        /// property or raise an event, so callers who want both must also set Memo.
        /// </summary>
        public void SaveMemo(string memo)
        {
            DAL.OMDAL.Bridge.SaveMemo(this, memo);
        }
        #endregion   

        #region INotifyPropertyChanged Members

        /// <summary>
        /// The attribute targets the event's backing field, so subscribers are left out when the
        /// object is serialized field by field.
        /// </summary>
        [field: NonSerialized()]
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Virtual so derived classes can react to or extend every notification raised by the
        /// setters.
        /// </summary>
        protected virtual void OnPropertyChanged(string propertyName)
        {
            // Copying the handler first means an unsubscribe on another thread between the null
            // test and the call cannot lead to a call on null.
            PropertyChangedEventHandler eh = PropertyChanged;
            if (eh != null)
            {
                eh(this, new PropertyChangedEventArgs(propertyName));
            }
        }
        #endregion   

        #region IEquatable<Bridge> Members

        /// <summary>
        /// A non-Bridge argument becomes null through the as cast, so comparing with any other type
        /// returns false.
        /// </summary>
        public override bool Equals(object obj)
        {
            return Equals(obj as Bridge);
        }

        /// <summary>
        /// Only IDs are compared, so two Bridge objects loaded separately with the same ID are
        /// equal even if one has unsaved edits.
        /// </summary>
        public bool Equals(Bridge other)
        {
            return (object)other != null && this._ID == other._ID;
        }

        /// <summary>
        /// Casting to object forces a reference null check; testing lhs == null directly would call
        /// this operator again and recurse.
        /// </summary>
        public static bool operator ==(Bridge lhs, Bridge rhs)
        {
            // Check for null.
            if ((object)lhs == null)
                return (object)rhs == null;
            // lhs is known to be non-null here; Equals handles a null rhs by returning false.
            return lhs.Equals(rhs);
        }

        /// <summary>
        /// Defined as the negation of == so the two operators cannot disagree.
        /// </summary>
        public static bool operator !=(Bridge lhs, Bridge rhs)
        {
            return !(lhs == rhs);
        }

        /// <summary>
        /// Hashes only _ID to match Equals; since _ID is never changed after loading, a Bridge
        /// keeps the same hash while it sits in a dictionary or set.
        /// </summary>
        public override int GetHashCode()
        {
            return _ID.GetHashCode();
        }
        #endregion   

        #region Misc

        /// <summary>
        /// ID 5 and structure number 1234 give "Bridge ID:5, STRU: 1234".
        /// </summary>
        public override string ToString()
        {
            return string.Format("Bridge ID:{0}, STRU: {1}", _ID, _StructureNumber);
        }
        #endregion   
    }
}
