using System;
using DALRINOR.Common.DB.PCL;

namespace VELVATEC.Roadsoft.TrafficSignal.OM
{
    /// <summary>
    /// An inspection of a signal location (SIGNAL_Inspection); TestType holds the code of the
    /// activity tested.
    /// </summary>
    public class Inspection
    {
        public Inspection(int id, int locationID, DateTime workDate, string inspectors)
        {
            ID = id;
            LocationID = locationID;
            WorkDate = workDate;
            Inspectors = inspectors;
        }

        public int ID { get; set; }
        public int LocationID { get; set; }
        public DateTime WorkDate { get; set; }
        public string Inspectors { get; set; }
        public LookupValue TestType { get; set; } = new LookupValue();
        public bool TestFailed { get; set; }
        public string InspectionMemo { get; set; } = "";
    }
}
