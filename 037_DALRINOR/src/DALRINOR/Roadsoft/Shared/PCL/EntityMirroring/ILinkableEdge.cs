/*
 * A database entity on the edge side of node–edge links, exposing its links and adding or removing
 * them one at a time.
 */
using DALRINOR.Common.DB.PCL;
using System.Collections.Generic;

namespace DALRINOR.Roadsoft.Shared.PCL.EntityMirroring
{
    public interface ILinkableEdge : IDatabaseEntity
    {
        IEnumerable<INodeEdgeLink> NodeEdgeLinks { get; }
        void AddNodeLink(INodeEdgeLink link);
        void RemoveNodeLink(INodeEdgeLink link);
    }
}
