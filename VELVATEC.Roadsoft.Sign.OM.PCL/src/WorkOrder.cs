using System;

namespace VELVATEC.Roadsoft.Sign.PCL.OM
{
    /// <summary>A work order on supports and signs (SIGN_WorkOrder).</summary>
    public class WorkOrder
    {
        public int ID { get; set; }
        public string UserWorkOrderID { get; set; } = "";
        public byte Status { get; set; }
        public byte Priority { get; set; }
        public DateTime DateEntered { get; set; }
        public DateTime? DateCompleted { get; set; }
        public string DescriptionShort { get; set; } = "";
        public string Description { get; set; } = "";
        public string AuthorizedBy { get; set; } = "";
        public string AssignedTo { get; set; } = "";
        public string Comments { get; set; } = "";
    }

    /// <summary>A support or sign that a work order covers (SIGN_WOSuppSign).</summary>
    public class WorkOrderAsset
    {
    }
}
