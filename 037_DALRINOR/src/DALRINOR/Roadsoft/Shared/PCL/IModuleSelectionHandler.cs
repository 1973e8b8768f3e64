/*
 * The module asset in view and its layer type, and a call to view another one.
 */
namespace DALRINOR.Roadsoft.Shared.PCL
{
    public interface IModuleSelectionHandler
    {
        int CurrentModuleAssetID { get; }
        RoadsoftLayerType CurrentRoadsoftLayerType { get; }

        void ViewModuleAsset(RoadsoftLayerType layerType, int moduleAssetID);
    }
}
