/*
 * Serves inspection lists for drainage structures by loading the structure with the given ID and
 * returning its Inspections collection. The overload that takes a sub-asset ID ignores that ID.
 */
namespace DALRINOR.Roadsoft.Stormwater.OM.PCL.Stormwater01
{
    using System.Collections.ObjectModel;
    using DALRINOR.Entity.Core;

    public class InspectionMobileDAL : IAssetActivityDAL<DrainageStructureInspection>
    {
        public ObservableCollection<DrainageStructureInspection> LoadActivities(int assetID)
        {
            return App.DrainageStructure.DBContext.DrainageStructure.Retrieve(assetID).Inspections;
        }

        public ObservableCollection<DrainageStructureInspection> LoadActivities(int assetID, int subAssetID)
        {
            return LoadActivities(assetID);
        }  
    }
}
