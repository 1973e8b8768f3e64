/*
 * A database entity on the node side of node–edge links: it exposes its links, adds one, and
 * creates a new link object.
 */
using DALRINOR.Common.DB.PCL;
using System.Collections.Generic;
using System.Data.Common;

namespace DALRINOR.Roadsoft.Shared.PCL.EntityMirroring
{
    public interface ILinkableNode : IDatabaseEntity
    {
        IEnumerable<INodeEdgeLink> NodeEdgeLinks { get; }
        void AddNode(INodeEdgeLink node);
        INodeEdgeLink CreateNode();
    }
}
