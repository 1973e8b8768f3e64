using System;

namespace VELVATEC.Roadsoft.TrafficSignal.OM
{
    /// <summary>
    /// A work order on a signal (SIGNAL_WorkOrder).
    /// </summary>
    public class WorkOrder
    {
        public int ID { get; set; }
        public int SignalID { get; set; }
        public string UserWorkOrderID { get; set; } = "";
        public short Status { get; set; }
        public short Priority { get; set; }
        public DateTime DateEntered { get; set; }
        public DateTime DateCompleted { get; set; }
        public string DescriptionShort { get; set; } = "";
        public string Description { get; set; } = "";
        public string AuthorizedBy { get; set; } = "";
        public string AssignedTo { get; set; } = "";
        public string Comments { get; set; } = "";
    }
}
