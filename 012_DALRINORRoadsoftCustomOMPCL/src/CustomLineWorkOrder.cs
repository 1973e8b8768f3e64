/*
 * Line work orders stored in the line context's work order set. A default order is filled from its
 * asset, and lists show the newest entries first.
 */
using DALRINOR.Common.DB.PCL;
using DALRINOR.Roadsoft.Shared.PCL.EntityMirroring;
using DALRINOR.Roadsoft.Shared.PCL.Lookups;
using DALRINOR.Roadsoft.Stormwater.OM.PCL;
using DALRINOR.Roadsoft.Stormwater.OM.PCL.BaseShapeLayer;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

namespace DALRINOR.Roadsoft.Custom.OM.PCL
{
    [TableAttribute("LineWorkOrder", "CustomModule", IsDataCollectEditable = true)]
    [DisplayName("Work Order")] // for Work Order Schedule screen
    public partial class CustomLineWorkOrder : UtilityWorkOrderBase<CustomLineWorkOrder>, IAssociatedModel<CustomLineWorkOrder>
    {
        public CustomLineWorkOrder() : base(App.CustomLine.DBContext.WorkOrder, App.CustomLine.DBContext.CustomLine.ModuleSettings) { }

        /// <summary>
        /// Only Create and EndEdit persist, through Save; BeginEdit and CancelEdit are empty.
        /// </summary>
        public void BeginEdit() { }
        public void CancelEdit() { }
        public void Create() { Save(); }
        public void EndEdit() { Save(); }

        /// <summary>
        /// Loads the line asset with the given ID from the shared context and fills the new order's
        /// items from it, passing an empty resource list.
        /// </summary>
        public CustomLineWorkOrder DefaultModel(int assocationID)
        {
            var newItem = new CustomLineWorkOrder();
            newItem.DatabaseStateInitialized();

            IEnumerable<ITypeCategoryEntity> BaseResources = new List<ITypeCategoryEntity>();

            var newAsset = App.CustomLine.DBContext.CustomLine.Retrieve(assocationID);
            newItem.PopulateWorkOrderItems(newAsset, BaseResources);

            return newItem;
        }
        object IAssociatedModel.DefaultModel(int associationID) { return this.DefaultModel(associationID); }

        /// <summary>
        /// Sorted by EntryDate descending; for example, entry days 3, 1 and 2 come out as 3, 2, 1.
        /// </summary>
        public override IEnumerable<CustomLineWorkOrder> DefaultOrder(IEnumerable<CustomLineWorkOrder> items)
        {
            return items.OrderByDescending(rt => rt.EntryDate);
        }

        public event EventHandler IsDirtyChanged;
    }
}
