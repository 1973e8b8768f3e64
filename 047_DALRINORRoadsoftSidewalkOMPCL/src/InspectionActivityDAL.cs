/*
 * Loads inspections for a sidewalk from App.OM.InspectionDBSet into observable collections, either
 * all of them or the one whose ID equals subAssetID.
 */
using DALRINOR.Entity.Core;
using DALRINOR.Entity.Storage;

namespace DALRINOR.Roadsoft.Sidewalk.OM.PCL
{
    public class InspectionActivityDAL : IAssetActivityDAL<Inspection>
    {
        public System.Collections.ObjectModel.ObservableCollection<Inspection> LoadActivities(int assetID)
        {
                return new System.Collections.ObjectModel.ObservableCollection<Inspection>(
                App.OM.InspectionDBSet.Where(ins => ins.SidewalkID == assetID));
        }

        /// <summary>
        /// Both IDs must match, so an inspection on another sidewalk is not returned even if its ID
        /// equals subAssetID.
        /// </summary>
        public System.Collections.ObjectModel.ObservableCollection<Inspection> LoadActivities(int assetID, int subAssetID)
        {
                return new System.Collections.ObjectModel.ObservableCollection<Inspection>(
                App.OM.InspectionDBSet.Where(ins => ins.SidewalkID == assetID && ins.ID == subAssetID));
        }
    }
}
