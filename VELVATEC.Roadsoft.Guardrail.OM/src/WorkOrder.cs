using System;

namespace VELVATEC.Roadsoft.Guardrail.OM
{
    /// <summary>
    /// A work order on a guardrail.
    /// </summary>
    public class WorkOrder
    {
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
            Status = status;
            Priority = priority;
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
        public short Status { get; set; }
        public short Priority { get; set; }
        public string DescriptionShort { get; set; }
        public string Description { get; set; }
        public string AuthorizedBy { get; set; }
        public string AssignedTo { get; set; }
        public string Comments { get; set; }
        public bool IsUpdated { get; set; }
    }
}
