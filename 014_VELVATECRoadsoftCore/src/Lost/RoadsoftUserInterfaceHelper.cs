using System;
using System.Threading.Tasks;
using System.Windows.Forms;
using DALRINOR.Common.Extensions;
using DALRINOR.Entity.View.WinForms;
using DALRINOR.Roadsoft.Shared.PCL;
using DALRINOR.Roadsoft.Shared.PCL.EntityMirroring;

namespace VELVATEC.Roadsoft.Core.Forms
{
    /// <summary>
    /// The map's user-interface helper for the entity-mirroring models: the WinForms dialogs of
    /// UserInterfaceHelper, plus the Roadsoft requests, which go to the map's view manager.
    /// </summary>
    public class RoadsoftUserInterfaceHelper : UserInterfaceHelper, RoadsoftUIHelper.IRoadsoftUIHelper
    {
        private readonly Func<ViewManager> _ViewManager;

        public RoadsoftUserInterfaceHelper(Func<ViewManager> viewManager)
        {
            _ViewManager = viewManager;
        }

        /// <summary>Runs the action on the thread of the map's main form (at once when there is none yet).</summary>
        public void RunOnUIThread(Action action)
        {
            var form = _ViewManager()?.HostingForm;
            if (form == null || form.IsDisposed)
                action();
            else
                form.DoOnUIThread(() => action());
        }

        // How the map let the user pick or place these on the map is lost.
        public Task<MapSelectionData> EditRelatedAsset(RoadsoftModuleType relateToModuleType)
        {
            throw new NotSupportedException("RoadsoftUserInterfaceHelper.EditRelatedAsset is lost.");
        }

        public Task<DALRINOR.Entity.View.Core.DialogResult> EditRelateableAssets<TAssociation>(IMultipleMapAssociationViewModel<TAssociation> vm, RoadsoftLayerType selectFromLayerType) where TAssociation : AssociatedAsset, new()
        {
            throw new NotSupportedException("RoadsoftUserInterfaceHelper.EditRelateableAssets is lost.");
        }

        public void AssetSubmission<TAssetModel, TServiceModel>(RoadsoftLayerType layerType, IAssetSubmissionVM<TAssetModel> submissionVM, IAssetClient<TServiceModel> assetClient, Func<TAssetModel, TServiceModel> assetToServiceModelConversion) where TAssetModel : class, IAssetModel
        {
            throw new NotSupportedException("RoadsoftUserInterfaceHelper.AssetSubmission is lost.");
        }

        public void EditPointLocation(PointReference pointReference)
        {
            throw new NotSupportedException("RoadsoftUserInterfaceHelper.EditPointLocation is lost.");
        }

        public void EditPolygonLocation(PolygonReference polygonReference)
        {
            throw new NotSupportedException("RoadsoftUserInterfaceHelper.EditPolygonLocation is lost.");
        }

        public void EditLineLocation(LineSingleLinkReference lineReference)
        {
            throw new NotSupportedException("RoadsoftUserInterfaceHelper.EditLineLocation is lost.");
        }
    }
}
