using DALRINOR.Common.DB.PCL;
using DALRINOR.Roadsoft.Shared.PCL;
using DALRINOR.Roadsoft.Shared.PCL.EntityMirroring;

namespace VELVATEC.Roadsoft.Core.EntityMirroring
{
    /// <summary>
    ///     A select set of details necessary to work with two associated shapes and their module managers. 
    /// </summary>
    internal class ShapeAssociationDefinition
    {
        /// <summary>
        /// The line-type module whose features connect to the node module's features.
        /// </summary>
        public EntityMirrorRoadsoftModuleManager LineModule { get; }
        /// <summary>
        /// The association settings for this line module and this node module.
        /// </summary>
        public AssetAssociationRelationship LineModConfig { get; }
        public EntityMirrorRoadsoftModuleManager NodeModule { get; }

        public ShapeAssociationDefinition(EntityMirrorRoadsoftModuleManager lineModule, AssetAssociationRelationship lineModConfig,
            EntityMirrorRoadsoftModuleManager nodeModule)
        {
            LineModule = lineModule;
            LineModConfig = lineModConfig;
            NodeModule = nodeModule;
        }
    }
}
