/*
 * Point inspection records stored in the point context's inspection set, using the point module
 * settings; edits are persisted through Save.
 */
using DALRINOR.Common.DB.PCL;
using DALRINOR.Roadsoft.Shared.PCL.EntityMirroring;
using DALRINOR.Roadsoft.Shared.PCL.Lookups;
using System;
using System.ComponentModel;

namespace DALRINOR.Roadsoft.Custom.OM.PCL
{
    [TableAttribute("PointInspection", "CustomModule", IsDataCollectEditable = true)]
    [DisplayName("Inspection")] // for Work Order Schedule screen
    public partial class CustomPointInspection : InspectionBase<CustomPointInspection, CustomPointWorkOrder>, IAssociatedModel<CustomPointInspection>
    {
        public CustomPointInspection() : base(App.CustomPoint.DBContext.Inspection, App.CustomPoint.DBContext.CustomPoint.ModuleSettings) { }

        /// <summary>
        /// BeginEdit and CancelEdit do nothing, so cancelling leaves field changes on the object;
        /// Create and EndEdit both persist through Save.
        /// </summary>
        public void BeginEdit() { }
        public void CancelEdit() { }
        public void Create() { Save(); }
        public void EndEdit() { Save(); }

        /// <summary>
        /// The association ID is not read; the method only creates an inspection and calls
        /// DatabaseStateInitialized on it.
        /// </summary>
        public CustomPointInspection DefaultModel(int assocationID)
        {
            var newItem = new CustomPointInspection();
            newItem.DatabaseStateInitialized();
            return newItem;
        }
        object IAssociatedModel.DefaultModel(int associationID) { return this.DefaultModel(associationID); }

        public event EventHandler IsDirtyChanged;
    }
}
