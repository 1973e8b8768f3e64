/*
 * A static facade that forwards map and asset-editing requests to a pluggable IRoadsoftUIHelper,
 * together with MapSelectionData, the value returned when an asset is picked on the map. Helper is
 * set by EntityMirrorArchitecture.Initialize or directly through its public setter. Every
 * forwarding method dereferences it, so a call made before it is set throws
 * NullReferenceException.
 */
using System;
using System.Threading.Tasks;
using DALRINOR.Entity.View.Core;
using DALRINOR.Common.Extensions.PCL;
using JetBrains.Annotations;
using DALRINOR.Common.DB.PCL;
using DALRINOR.Roadsoft.Shared.PCL.EntityMirroring;
using DALRINOR.Entity.Storage;

namespace DALRINOR.Roadsoft.Shared.PCL
{
    public static class RoadsoftUIHelper
    {
        public static IRoadsoftUIHelper Helper {get; set;}

        public static async Task<MapSelectionData> EditRelatedAsset(RoadsoftModuleType relateToModuleType)
        {
            return await Helper.EditRelatedAsset(relateToModuleType);
        }

        public static void EditPolygonLocation(PolygonReference polygonReference)
        {
            Helper.EditPolygonLocation(polygonReference);
        }

        public static void EditLineLocation(LineSingleLinkReference lineReference)
        {
            Helper.EditLineLocation(lineReference);
        }
        
        public static void EditPointLocation(PointReference pointReference)
        {
            Helper.EditPointLocation(pointReference);
        }

        /// <summary>
        /// TAssetModel must be a reference type that implements IAssetModel, both here and on the
        /// interface method it forwards to.
        /// </summary>
        public static void AssetSubmission<TAssetModel, TServiceModel>(RoadsoftLayerType layerType, IAssetSubmissionVM<TAssetModel> submissionVM, IAssetClient<TServiceModel> assetClient, Func<TAssetModel, TServiceModel> assetToServiceModelConversion) where TAssetModel : class, IAssetModel
        {
            Helper.AssetSubmission(layerType, submissionVM, assetClient, assetToServiceModelConversion);
        }

        public static void RunOnUIThread(Action action)
        {
            Helper.RunOnUIThread(action);
        }

        [UsedImplicitly]
        public interface IRoadsoftUIHelper : UIHelper.IUIHelper, UIDBHelper.IUIDBHelper
        {
            Task<MapSelectionData> EditRelatedAsset(RoadsoftModuleType relateToModuleType);

            Task<DALRINOR.Entity.View.Core.DialogResult> EditRelateableAssets<TAssociation>(IMultipleMapAssociationViewModel<TAssociation> vm, RoadsoftLayerType selectFromLayerType) where TAssociation : AssociatedAsset, new();

            void AssetSubmission<TAssetModel, TServiceModel>(RoadsoftLayerType layerType, IAssetSubmissionVM<TAssetModel> submissionVM, IAssetClient<TServiceModel> assetClient, Func<TAssetModel, TServiceModel> assetToServiceModelConversion) where TAssetModel : class, IAssetModel;

            void EditPointLocation(PointReference pointReference);

            void EditPolygonLocation(PolygonReference polygonReference);

            void EditLineLocation(LineSingleLinkReference lineReference);

            void RunOnUIThread(Action action);
        }
    }

    /// <summary>
    /// Equality uses LayerType and AssetID only and ignores DisplayString, so two selections of the
    /// same asset with different text are equal.
    /// </summary>
    public class MapSelectionData : IEquatable<MapSelectionData>
    {
        public RoadsoftLayerType LayerType { get; set; }
        public int AssetID { get; set; }
        public string DisplayString { get; set; }
        public bool Equals(MapSelectionData other)
        {
            if (ReferenceEquals(null, other))
            {
                return false;
            }
            if (ReferenceEquals(this, other))
            {
                return true;
            }
            return object.Equals(this.LayerType, other.LayerType) && this.AssetID == other.AssetID;
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj))
            {
                return false;
            }
            if (ReferenceEquals(this, obj))
            {
                return true;
            }
            // An object of a different runtime type, including a subclass, is never equal through
            // this overload.
            if (obj.GetType() != this.GetType())
            {
                return false;
            }
            return Equals((MapSelectionData)obj);
        }

        public override int GetHashCode()
        {
            unchecked
            {
                // Example: a layer hashing to 2 with AssetID 5 gives (2*397)^5 = 794^5 = 799. A
                // null layer contributes 0, which leaves just the AssetID.
                return ((LayerType != null ? LayerType.GetHashCode() : 0) * 397) ^ AssetID;
            }
        }

        public static bool operator ==(MapSelectionData left, MapSelectionData right)
        {
            // object.Equals handles null on either side first, then calls the instance
            // Equals(object).
            return Equals(left, right);
        }

        public static bool operator !=(MapSelectionData left, MapSelectionData right)
        {
            return !Equals(left, right);
        }
    }
}
