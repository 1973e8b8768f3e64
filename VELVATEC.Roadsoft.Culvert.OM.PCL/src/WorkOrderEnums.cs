using System.ComponentModel;

namespace VELVATEC.Roadsoft.Culvert.OM.PCL
{
    /// <summary>Status of a culvert work order.</summary>
    public enum StatusWorkOrder
    {
        Open,
        [Description("On Hold")]
        OnHold,
        Completed,
        // The status a new work order starts with: no file shows a code of its own, so it stands for Open.
        NotCompleted = Open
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
