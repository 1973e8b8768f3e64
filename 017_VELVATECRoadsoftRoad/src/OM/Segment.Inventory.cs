using System;
using DALRINOR.Roadsoft.Shared.PCL;
using VELVATEC.Roadsoft.Core;

namespace VELVATEC.Roadsoft.Road.OM
{
    /// <summary>
    /// The place of a road segment on the framework (route, mileposts, framework segment and shape UID, held in
    /// <see cref="SegmentInfo"/>), its inventory and its current rating, as SegmentDAL reads them from
    /// dbo.ROAD_GetSegmentData and stores them.
    /// </summary>
    public partial class Segment
    {
        /// <summary>A light segment holding its identity (dbo.ROAD_GetSelectedSegmentInfo).</summary>
        public Segment(int id, int frameworkSegmentID, int prNo, decimal bmp, decimal emp, string fromDescription, string toDescription,
                       string prName, int uid, bool selected, int controlSection, decimal csBmp, decimal csEmp, string userInventoryID)
        {
            // This goes through the SegmentInfo property, so ID, PRNo, BMP and EMP are copied from
            // it here as well.
            SegmentInfo = new SegmentInfo(id, frameworkSegmentID, prNo, bmp, emp, prName, uid, selected, controlSection, csBmp, csEmp, userInventoryID);
            FromDescription = fromDescription;
            ToDescription = toDescription;
            // This is a separate copy of the value held in SegmentInfo. Setting this property
            // later does not change SegmentInfo.UserInventoryID.
            UserInventoryID = userInventoryID;
        }

        private SegmentInfo _SegmentInfo;

        /// <summary>The identity of the segment; setting it also sets the ID, route number and mileposts.</summary>
        public SegmentInfo SegmentInfo
        {
            get { return _SegmentInfo; }
            set
            {
                // Setting null keeps the ID, route number and mileposts from before; only a
                // non-null value overwrites them.
                _SegmentInfo = value;
                if (value != null)
                {
                    ID = value.SegmentID;
                    PRNo = value.PRNo;
                    BMP = value.BMP;
                    EMP = value.EMP;
                }
            }
        }

        // A segment known only by its ID (the strategy model's) has no SegmentInfo: it reads as 0, no name, not selected.
        public int FrameworkSegmentID { get { return SegmentInfo?.FrameworkSegmentID ?? 0; } }
        /// <summary>
        /// A new PR is built on every read from PRNo and the name in SegmentInfo. With no
        /// SegmentInfo the name is empty, but PRNo keeps whatever was set last.
        /// </summary>
        public PR PR { get { return new PR(PRNo, SegmentInfo?.PRName ?? string.Empty); } }
        public int UID { get { return SegmentInfo?.UID ?? 0; } }
        /// <summary>
        /// Without SegmentInfo the setter does nothing and the segment stays unselected.
        /// OnSelectionChanged runs only when the value actually changes.
        /// </summary>
        public bool Selected { get { return SegmentInfo?.Selected ?? false; } set { if (SegmentInfo != null && SegmentInfo.Selected != value) { SegmentInfo.Selected = value; OnSelectionChanged(); } } }
        public int ControlSection { get { return SegmentInfo?.ControlSection ?? 0; } }

        public string FromDescription { get; set; }
        public string ToDescription { get; set; }
        public string UserInventoryID { get; set; }
        public string Memo { get; set; }

        public byte ThruLanes { get; set; }
        public decimal Width { get; set; }
        public decimal RightOfWay { get; set; }
        public bool MaintainedBy { get; set; }
        public bool FedAid { get; set; }
        public int RoundaboutID { get; set; }
        public string StateParkID { get; set; }

        public CityTownshipOwnershipLookupValue CityTownship { get; set; }
        public CityTownshipOwnershipLookupValue CityTwpL { get; set; }
        public CityTownshipOwnershipLookupValue CityTwpR { get; set; }
        public CountyLookupValue CountyL { get; set; }
        public CountyLookupValue CountyR { get; set; }
        public CountyLookupValue OwnerCounty { get; set; }
        public CityTownshipLookupValue OwnerCityTwp { get; set; }
        public LegalSystemLookupValue LegalSystemAct51 { get; set; }
        public NFCLookupValue NFC { get; set; }
        public NHSLookupValue NHS { get; set; }
        public RuralUrbanDesignationLookupValue RU_L { get; set; }
        public RuralUrbanDesignationLookupValue RU_R { get; set; }
        public IRRClassLookupValue IRRClass { get; set; }
        public IRRCodeLookupValue IRRCode { get; set; }

        public SurfaceDesign SurfaceDesign { get; set; }
        public CurbGutters CurbGutters { get; set; }
        public Shoulders Shoulders { get; set; }
        public GenericFields GenericFields { get; set; }
        public Restriction Restriction { get; set; }
        public TrafficVolume TrafficVolume { get; set; }

        public short PriorityScore { get; set; }
        public bool PriorityManual { get; set; }
        public short BRATETORYear { get; set; }
        public short Confidence { get; set; }
        public byte CurveFit { get; set; }
        public bool BRATETORStatus { get; set; }
        public PavementPaserRatings CurrentRating { get; set; }
        public string LDCStructurePreset { get; set; }
        public string LDCStructurePresetEditedBy { get; set; }

        public AccessControl AccessControl { get; set; }
        public DividedDirection DividedDirection { get; set; }
        public MedianType MedianType { get; set; }
        public FacilityType FacilityType { get; set; }
        public GovOwner GovernmentOwner { get; set; }
        public MIRESurfaceType MIRESurfType { get; set; }

        /// <summary>The MIRE values the state (MDOT) holds for the segment, with their sources.</summary>
        public MIRESurfaceType MDOTMIRESurfaceType { get; set; }
        public string MDOTMIRESurfTypeDataSource { get; set; }
        public string MDOTMIRESurfTypeSourceType { get; set; }
        public short MDOTMIREThroughLanes { get; set; }
        public string MDOTMIREThruLaneDataSource { get; set; }
        public string MDOTMIREThruLaneSourceType { get; set; }
        public MedianType MDOTMIREMedianType { get; set; }
        public int MDOTMIREAADT { get; set; }
        public DateTime MDOTMIREAADTDate { get; set; }
        public FacilityType MDOTMIREFacilityType { get; set; }
        public YesNo99 MDOTMIREIsPaved { get; set; }
        public GovOwner MDOTMIREOwnership { get; set; }
        public DividedDirection MDOTMIRETravelDirection { get; set; }
        public AccessControl MDOTMIREAccessControl { get; set; }
    }
}
