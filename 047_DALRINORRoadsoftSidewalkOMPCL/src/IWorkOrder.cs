/*
 * Read-only work-order contract covering activity, assignee, dates, description, priority and
 * status lookups, authorization, reason and worker comments.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Data;
using DALRINOR.Common.DB.PCL;
using DALRINOR.Entity.Storage;

namespace DALRINOR.Roadsoft.Sidewalk.OM.PCL
{
	public interface IWorkOrder
	{
        Activity Activity { get;}

        string AssignedTo { get;}

        /// <summary>
        /// Validated against the attribute's range, whose lower bound is also the default, and
        /// stored in the ComplDate column.
        /// </summary>
        [Range(typeof(DateTime), "1/1/1900", "12/31/2999")]
		[DefaultValue(typeof(DateTime), "1/1/1900")]
        [Column("ComplDate", SqlDbType.DateTime)]
        DateTime CompletedDate { get;}

        [Column("Description", SqlDbType.VarChar)]
        string Description { get;}

        /// <summary>
        /// Has the same range and default as CompletedDate but is stored in the EnteredDate column,
        /// not one named after the property.
        /// </summary>
        [Range(typeof(DateTime), "1/1/1900", "12/31/2999")]
		[DefaultValue(typeof(DateTime), "1/1/1900")]
        [Column("EnteredDate", SqlDbType.DateTime)]
        DateTime OccurrenceDate { get;}

        DALRINOR.Roadsoft.Shared.PCL.EntityMirroring.WorkOrderPriorityLookupValue Priority { get;}

        DALRINOR.Roadsoft.Shared.PCL.EntityMirroring.WorkOrderStatusLookupValue Status { get;}

        string UserWorkOrderID { get;}

        WorkAuthorization WorkAuth { get;}

        string WorkerComments { get;}

        WorkReason WorkReason { get;}
	}
}
