/*
 * A report over sub entities: its relationship, query text, report id and a settable work-order
 * status.
 */
using DALRINOR.Common.DB.PCL;

namespace DALRINOR.Roadsoft.Shared.PCL.EntityMirroring
{
    public interface ISubEntityReport
    {
        IRelationshipResolver Relationship { get; }
        string Query { get; }
        string ReportID { get; }
        WorkOrderStatuses WorkOrderStatus { get; set;}
    }
}
