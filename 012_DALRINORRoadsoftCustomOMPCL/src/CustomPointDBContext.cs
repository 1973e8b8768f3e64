/*
 * Extends the Roadsoft context with sets for custom points, their work orders and inspections,
 * plus two loaders that read a point's activities. Rather than using the WorkOrder or Inspection
 * sets, each loader retrieves the point through the global App.CustomPoint.DBContext, not the
 * instance that built it, and returns that point's own collection.
 */
using DALRINOR.Common.DB.PCL;
using DALRINOR.Entity.Storage;
using DALRINOR.Roadsoft.Shared.PCL;
using DALRINOR.Roadsoft.Shared.PCL.EntityMirroring;
using System.Collections.ObjectModel;
using DALRINOR.Entity.Core;


namespace DALRINOR.Roadsoft.Custom.OM.PCL
{
    public class CustomPointDBContext : RoadsoftDBContext
    {
        public CustomPointDBContext(IDBConnectionProvider connectionProvider, ISQLLanguageService languageService) : base(connectionProvider, languageService)
        {
            // Both loaders are assigned here because their properties are get-only.
            WorkOrderDAL = new WorkOrderMobileDAL();
            InspectionDAL = new InspectionMobileDAL();
        }
        
        public class WorkOrderMobileDAL : IAssetActivityDAL<CustomPointWorkOrder>
        {
            public ObservableCollection<CustomPointWorkOrder> LoadActivities(int assetID)
            {
                return App.CustomPoint.DBContext.CustomPoint.Retrieve(assetID).WorkOrders;
            }

            public ObservableCollection<CustomPointWorkOrder> LoadActivities(int assetID, int subAssetID)
            {
                // subAssetID is ignored, so both overloads return the same collection for a given
                // asset; the inspection loader below works the same way.
                return LoadActivities(assetID);
            }
        }

        public class InspectionMobileDAL : IAssetActivityDAL<CustomPointInspection>
        {
            public ObservableCollection<CustomPointInspection> LoadActivities(int assetID)
            {
                return App.CustomPoint.DBContext.CustomPoint.Retrieve(assetID).Inspections;
            }

            public ObservableCollection<CustomPointInspection> LoadActivities(int assetID, int subAssetID)
            {
                return LoadActivities(assetID);
            }
        }

        public DBSet<CustomPointWorkOrder> WorkOrder { get; set; }

        public DBSet<CustomPointInspection> Inspection { get; set; }

        public IAssetActivityDAL<CustomPointInspection> InspectionDAL { get; }

        public IAssetActivityDAL<CustomPointWorkOrder> WorkOrderDAL { get; }

        public RoadsoftShapeDBSet<CustomPoint> CustomPoint { get; set; }
    }
}
