using System;
using System.Collections.Generic;
using System.Linq;

namespace VELVATEC.Roadsoft.Guardrail.OM
{
    /// <summary>
    /// A work order on a guardrail.
    /// </summary>
    public class WorkOrder : GuardrailActivity
    {
        /// <summary>
        /// Status and priority arrive as short codes and are cast to the enums without a range
        /// check. A code with no enum member is kept as that number.
        /// </summary>
        public WorkOrder(int id, int guardrailID, string userWorkOrderID, ActivityLookupValue activity, DateTime dateEntered,
                         DateTime dateCompleted, short status, short priority, string descriptionShort, string description,
                         string authorizedBy, string assignedTo, string comments, bool isUpdated)
        {
            ID = id;
            GuardrailID = guardrailID;
            UserWorkOrderID = userWorkOrderID;
            Activity = activity;
            DateEntered = dateEntered;
            DateCompleted = dateCompleted;
            Status = (StatusWorkOrder)status;
            Priority = (PriorityWorkOrder)priority;
            DescriptionShort = descriptionShort;
            Description = description;
            AuthorizedBy = authorizedBy;
            AssignedTo = assignedTo;
            Comments = comments;
            IsUpdated = isUpdated;
        }

        public int ID { get; set; }
        public int GuardrailID { get; set; }
        public string UserWorkOrderID { get; set; }
        public ActivityLookupValue Activity { get; set; }
        public DateTime DateEntered { get; set; }
        public DateTime DateCompleted { get; set; }
        public StatusWorkOrder Status { get; set; }
        public PriorityWorkOrder Priority { get; set; }
        public string DescriptionShort { get; set; }
        public string Description { get; set; }
        public string AuthorizedBy { get; set; }
        public string AssignedTo { get; set; }
        public string Comments { get; set; }
        public bool IsUpdated { get; set; }

        /// <summary>All work orders of the guardrail grailID.</summary>
        public static IEnumerable<WorkOrder> GetWorkOrders(int grailID)
        {
            return DAL.OMDAL.WorkOrder.LoadActivities(grailID);
        }

        /// <summary>The work order with the record ID id among the guardrail's work orders, or null.</summary>
        public static WorkOrder GetWorkOrder(int id, int grailID)
        {
            // Reads all of the guardrail's work orders and filters in memory. An id not among them
            // gives null.
            return DAL.OMDAL.WorkOrder.LoadActivities(grailID).FirstOrDefault(w => w.ID == id);
        }

        /// <summary>
        /// Overrides the base's save step. The whole object goes to DAL.OMDAL.WorkOrder.Save.
        /// </summary>
        protected override void Save()
        {
            DAL.OMDAL.WorkOrder.Save(this);
        }
    }
}
