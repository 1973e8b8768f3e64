/*
 * Fetches a record by layer type and id and returns it as object.
 */
namespace DALRINOR.Roadsoft.Shared.PCL.EntityMirroring
{
    public interface IRelateAssetsViewModel
    {
        object Retrieve(RoadsoftLayerType layerType, int id);
    }
}
