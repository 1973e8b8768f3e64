/*
 * Groups the custom line's data sets for assets, work orders and inspections on one connection and
 * hands out two activity loaders. The loaders do not query activities directly; they fetch the
 * parent asset and return its own collection.
 */
using DALRINOR.Common.DB.PCL;
using DALRINOR.Entity.Core;
using DALRINOR.Entity.Storage;
using DALRINOR.Roadsoft.Shared.PCL;
using DALRINOR.Roadsoft.Shared.PCL.EntityMirroring;
using System.Collections.ObjectModel;

namespace DALRINOR.Roadsoft.Custom.OM.PCL
{
    public class CustomLineDBContext : RoadsoftDBContext
    {
        public RoadsoftShapeDBSet<CustomLine> CustomLine { get; set; }
        public DBSet<CustomLineWorkOrder> WorkOrder { get; set; }
        public DBSet<CustomLineInspection> Inspection { get; set; }
        public IAssetActivityDAL<CustomLineInspection> InspectionDAL { get; }
        public IAssetActivityDAL<CustomLineWorkOrder> WorkOrderDAL { get; }
        
        public CustomLineDBContext(IDBConnectionProvider connectionProvider, ISQLLanguageService languageService) : base(connectionProvider, languageService)
        {
            WorkOrderDAL = new WorkOrderMobileDAL();
            InspectionDAL = new InspectionMobileDAL();
        }
        public class WorkOrderMobileDAL : IAssetActivityDAL<CustomLineWorkOrder>
        {
            /// <summary>
            /// Goes through the shared App.CustomLine.DBContext rather than the context that
            /// created this loader, so after the application is replaced it reads from the new
            /// context.
            /// </summary>
            public ObservableCollection<CustomLineWorkOrder> LoadActivities(int assetID) { return App.CustomLine.DBContext.CustomLine.Retrieve(assetID).WorkOrders; }
            /// <summary>
            /// The sub-asset ID is ignored, and the result is the same as the single-argument
            /// overload.
            /// </summary>
            public ObservableCollection<CustomLineWorkOrder> LoadActivities(int assetID, int subAssetID) { return LoadActivities(assetID); }
        }
        public class InspectionMobileDAL : IAssetActivityDAL<CustomLineInspection>
        {
            public ObservableCollection<CustomLineInspection> LoadActivities(int assetID) { return App.CustomLine.DBContext.CustomLine.Retrieve(assetID).Inspections; }
            public ObservableCollection<CustomLineInspection> LoadActivities(int assetID, int subAssetID) { return LoadActivities(assetID); }
        }
    }
}
