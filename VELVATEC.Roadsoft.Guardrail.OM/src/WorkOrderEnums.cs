using System.ComponentModel;

namespace VELVATEC.Roadsoft.Guardrail.OM
{
    /// <summary>
    /// Status of a guardrail work order, stored as the zlkWO_Status code (0 open, 1 on hold, 2 completed);
    /// a new work order starts open.
    /// </summary>
    public enum StatusWorkOrder : short
    {
        New,
        [Description("On Hold")]
        OnHold,
        Completed
    }

    /// <summary>
    /// Priority of a guardrail work order, stored as the zlkWO_Priority code; a new work order starts
    /// without one.
    /// </summary>
    public enum PriorityWorkOrder : short
    {
        Undefined,
        Urgent,
        High,
        Low
    }
}
