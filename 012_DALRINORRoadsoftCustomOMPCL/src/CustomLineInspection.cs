/*
 * Line inspection records stored in the line context's inspection set, using the line module
 * settings; edits are persisted through Save.
 */
using DALRINOR.Common.DB.PCL;
using DALRINOR.Roadsoft.Shared.PCL.EntityMirroring;
using DALRINOR.Roadsoft.Shared.PCL.Lookups;
using System;
using System.ComponentModel;

namespace DALRINOR.Roadsoft.Custom.OM.PCL
{
    [TableAttribute("LineInspection", "CustomModule", IsDataCollectEditable = true)]
    [DisplayName("Inspection")] // for Work Order Schedule screen
    public partial class CustomLineInspection : InspectionBase<CustomLineInspection, CustomLineWorkOrder>, IAssociatedModel<CustomLineInspection>
    {
        public CustomLineInspection() : base(App.CustomLine.DBContext.Inspection, App.CustomLine.DBContext.CustomLine.ModuleSettings) { }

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
        public CustomLineInspection DefaultModel(int assocationID)
        {
            var newItem = new CustomLineInspection();
            newItem.DatabaseStateInitialized();
            return newItem;
        }
        object IAssociatedModel.DefaultModel(int associationID) { return this.DefaultModel(associationID); }

        public event EventHandler IsDirtyChanged;
    }
}
