/*
 * A database entity linking a node to the edge named by EdgeID.
 */
using DALRINOR.Common.DB.PCL;

namespace DALRINOR.Roadsoft.Shared.PCL.EntityMirroring
{
    public interface INodeEdgeLink : IDatabaseEntity
    {
        int EdgeID { get; set; }
    }
}
