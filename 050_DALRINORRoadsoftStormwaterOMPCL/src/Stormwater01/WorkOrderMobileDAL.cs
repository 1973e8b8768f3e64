using DALRINOR.Entity.Core;
using DALRINOR.Roadsoft.Shared.PCL.EntityMirroring;

namespace DALRINOR.Roadsoft.Stormwater.OM.PCL.Stormwater01
{
    /// <summary>
    /// This class retrieves WorkOrder records for drainage structures on mobile.
    /// </summary>
    public class WorkOrderMobileDAL : IAssetActivityDAL<DrainageStructureWorkOrder>
    {
        /// <summary>
        /// Retrieve WorkOrder records for the specified Asset.
        /// </summary>
        /// <param name="assetID">WorkOrder parent asset.</param>
        /// <returns>Collection of WorkOrders for the specified Asset.</returns>
        public System.Collections.ObjectModel.ObservableCollection<DrainageStructureWorkOrder> LoadActivities(int assetID)
        {
            // Work orders come from the drainage structure held by the App context, so an ID with
            // no matching structure gives no collection to read WorkOrders from.
            return App.DrainageStructure.DBContext.DrainageStructure.Retrieve(assetID).WorkOrders;
        }

        /// <summary>
        /// Drainage structure work orders have no sub-asset level, so subAssetID is ignored and the
        /// overload returns the same list as the asset-only one.
        /// </summary>
        public System.Collections.ObjectModel.ObservableCollection<DrainageStructureWorkOrder> LoadActivities(int assetID, int subAssetID)
        {
            return LoadActivities(assetID);
        }
    }
}
