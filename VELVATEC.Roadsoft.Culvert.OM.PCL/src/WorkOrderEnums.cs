using System.ComponentModel;

namespace VELVATEC.Roadsoft.Culvert.OM.PCL
{
    /// <summary>Status of a culvert work order.</summary>
    public enum StatusWorkOrder
    {
        Open,
        [Description("On Hold")]
        OnHold,
        Completed
    }

    /// <summary>Priority of a culvert work order.</summary>
    public enum PriorityWorkOrder
    {
        Normal,
        Urgent,
        High,
        Low
    }
}
