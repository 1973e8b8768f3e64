using System.ComponentModel;

namespace VELVATEC.Roadsoft.PointPMark.OM
{
    /// <summary>Status of a point marking work order.</summary>
    public enum StatusWorkOrder
    {
        Open,
        [Description("On Hold")]
        OnHold,
        Completed,
        Complete = Completed,
        // No file shows its stored code: chosen, the next free one.
        Scheduled = 3
    }

    /// <summary>Priority of a point marking work order.</summary>
    public enum PriorityWorkOrder
    {
        Normal,
        Urgent,
        High,
        Low
    }
}
