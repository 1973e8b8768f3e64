using System.ComponentModel.DataAnnotations;

namespace DALRINOR.Roadsoft.Shared.PCL.EntityMirroring
{
    /// <summary>
    /// All is 0 and serves as the no-filter value.
    /// </summary>
    public enum WorkOrderStatuses
    {
        [Display(Name = "All")]
        All = 0,
        [Display(Name = "Open")]
        Open,
        [Display(Name = "On Hold")]
        OnHold,
        [Display(Name = "Completed")]
        Completed,
        /// <summary>
        /// The assets as inventoried, with no work-order status: the status of a report that is not
        /// about work orders.
        /// </summary>
        [Display(Name = "Inventoried")]
        Inventoried
    }
}
