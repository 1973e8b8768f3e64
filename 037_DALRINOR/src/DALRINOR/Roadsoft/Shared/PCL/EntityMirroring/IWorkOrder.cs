/*
 * A work order's fields (assignee, authorizer, entry date, priority, status, descriptions and
 * comments) plus an event for its completion.
 */
using System.Collections.Generic;
using DALRINOR.Common.DB.PCL;
using System;

namespace DALRINOR.Roadsoft.Shared.PCL.EntityMirroring
{
    public interface IWorkOrder
    {
        /// <summary>
        /// Fills the order's items from one shape asset and its sub assets, all typed as
        /// type-category entities.
        /// </summary>
        void PopulateWorkOrderItems(ITypeCategoryEntity shapeAsset, IEnumerable<ITypeCategoryEntity> subAssets);
        string AssignedTo { get; set; }
        string AuthorizedBy { get; set; }
        DateTime EntryDate { get; set; }
        WorkOrderPriorityLookupValue Priority { get; set; }
        string ShortDescription { get; set; }
        WorkOrderStatusLookupValue Status { get; set; }
        string UserWorkOrderID { get; set; }
        string WorkerComments { get; set; }

        event EventHandler WorkOrderCompleted;
    }
}
