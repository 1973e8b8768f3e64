using VELVATEC.Roadsoft.Core;

namespace VELVATEC.Roadsoft.Intersection.OM
{
    /// <summary>
    /// A framework segment that meets an intersection (IntersectionLegs joined to FW_FWSegMst), with the
    /// compass direction it leaves in.
    /// </summary>
    public class IntersectionLeg
    {
        /// <summary>
        /// Every argument is stored as given, with no checks: BMP need not be below EMP, and the
        /// strings may be null.
        /// </summary>
        public IntersectionLeg(int prNo, int fwSegID, int uid, decimal bmp, decimal emp, string bpt, string ept,
            int controlSection, decimal csBmp, decimal csEmp, string name, IntLegDirection cardinalDirection)
        {
            PRNo = prNo;
            FWSegID = fwSegID;
            UID = uid;
            BMP = bmp;
            EMP = emp;
            BPT = bpt;
            EPT = ept;
            CS = controlSection;
            CSBMP = csBmp;
            CSEMP = csEmp;
            Name = name;
            CardinalDirection = cardinalDirection;
        }

        public int PRNo { get; set; }
        public int FWSegID { get; set; }
        public int UID { get; set; }
        public decimal BMP { get; set; }
        public decimal EMP { get; set; }
        public string BPT { get; set; }
        public string EPT { get; set; }
        /// <summary>
        /// Set from controlSection. CSBMP and CSEMP belong to this control section, separate from
        /// BMP and EMP.
        /// </summary>
        public int CS { get; set; }
        public decimal CSBMP { get; set; }
        public decimal CSEMP { get; set; }
        public string Name { get; set; }
        public IntLegDirection CardinalDirection { get; set; }
    }
}
