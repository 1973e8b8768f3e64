using System.Linq;
using DALRINOR.Entity.Storage;
using DALRINOR.Roadsoft.Shared.PCL.EntityMirroring;

namespace DALRINOR.Roadsoft.Shared.PCL
{
    /// <summary>
    /// Finds the stored location of an asset: the reference of the layer type and asset on the
    /// network, or null.
    /// </summary>
    public static class DBSetRoadsoftSharedExtensions
    {
        public static PointReference Retrieve(this DBSet<PointReference> set, RoadsoftNetwork network, RoadsoftLayerType layerType, IShape shape)
        {
            // The IDs are read into plain ints once, before the query runs.
            int layerTypeID = layerType.ID, assetID = shape.ID;
            // The store filter matches layer type and asset. The network is then matched among
            // those results, and the first match wins. Null when none matches.
            return set.Where(r => r.LayerTypeID == layerTypeID && r.AssetID == assetID, null).FirstOrDefault(r => r.NetworkID == network.ID);
        }

        public static PolygonReference Retrieve(this DBSet<PolygonReference> set, RoadsoftNetwork network, RoadsoftLayerType layerType, IShape shape)
        {
            int layerTypeID = layerType.ID, assetID = shape.ID;
            return set.Where(r => r.LayerTypeID == layerTypeID && r.AssetID == assetID, null).FirstOrDefault(r => r.NetworkID == network.ID);
        }

        public static LineSingleLinkReference Retrieve(this DBSet<LineSingleLinkReference> set, RoadsoftNetwork network, RoadsoftLayerType layerType, IShape shape)
        {
            int layerTypeID = layerType.ID, assetID = shape.ID;
            return set.Where(r => r.LayerTypeID == layerTypeID && r.AssetID == assetID, null).FirstOrDefault(r => r.NetworkID == network.ID);
        }
    }
}
