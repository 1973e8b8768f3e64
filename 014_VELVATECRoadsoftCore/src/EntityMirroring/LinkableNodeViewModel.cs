using DALRINOR.Common.DB.PCL;
using DALRINOR.Roadsoft.Shared.PCL;
using VELVATEC.Roadsoft.Shared;
using DALRINOR.Roadsoft.Shared.PCL.EntityMirroring;

namespace VELVATEC.Roadsoft.Core.EntityMirroring
{
    /// <summary>
    /// Ties one linked node model to its module managers and link settings, so a caller can save
    /// the node and its links.
    /// </summary>
    public class LinkableNodeViewModel
    {
        public EntityMirrorRoadsoftModuleManager EdgeModule { get; set; }

        /// <summary>
        /// Configuration of the association and its relationship.
        /// </summary>
        public AssetAssociationRelationship Config { get; set; }

        /// <summary>
        /// Module manager for the linked node.
        /// </summary>
        public EntityMirrorRoadsoftModuleManager NodeModule { get; set; }

        /// <summary>
        /// Model of the linked node.
        /// </summary>
        public ILinkableNode NodeModel { get; set; }

        /// <summary>
        /// Nothing in these files sets or reads this value.
        /// </summary>
        public int NodeUID { get; set; }
    }
}
