using DALRINOR.Common.DB.PCL;

namespace DALRINOR.Roadsoft.Shared.PCL.EntityMirroring
{
    /// <summary>
    /// Describes the query keys for a sub report object
    /// </summary>
    /// <remarks>
    /// All of the links to the object follow the path of the Relationship to a common parent object type
    /// </remarks>
    public class SubReportQueryKey
    {
        /// <summary>
        /// Each key joins through Relationship to a shared parent type, with the two column names
        /// naming the join columns on either side.
        /// </summary>
        public SubReportQueryKey(IRelationshipResolver relationship, string entityIDColumnName, string foreignIDColumnName)
        {
            Relationship = relationship;
            EntityIDColumnName = entityIDColumnName;
            ForeignIDColumnName = foreignIDColumnName;
        }

        public IRelationshipResolver Relationship { get; }

        public string EntityIDColumnName { get; }

        public string ForeignIDColumnName { get; }
    }
}
