using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;

namespace VELVATEC.Roadsoft.Sign.PCL.OM
{
    /// <summary>
    /// Status of a sign work order, stored as its status code (0 open, 1 on hold, 2 closed, as the
    /// core work order manager lists them); Complete is the name some forms give the closed state.
    /// </summary>
    public enum StatusWorkOrder : byte
    {
        Open,
        [Description("On Hold")]
        OnHold,
        Closed,
        Complete = Closed
    }

    /// <summary>Priority of a sign work order (the core work order manager's order); Regular is the normal one.</summary>
    public enum PriorityWorkOrder : byte
    {
        Normal,
        Urgent,
        High,
        Low,
        Regular = Normal
    }

    /// <summary>A work order on supports and signs (SIGN_WorkOrder).</summary>
    public class WorkOrder : IEditableObject
    {
        private WorkOrder _Stored;
        private List<WorkOrderAsset> _WorkOrderAssets;

        public int ID { get; set; }
        public int SupportID { get; set; }
        public string UserWorkOrderID { get; set; } = "";
        public StatusWorkOrder Status { get; set; }
        public PriorityWorkOrder Priority { get; set; }
        public DateTime DateEntered { get; set; }
        public DateTime DateCompleted { get; set; }
        public string DescriptionShort { get; set; } = "";
        public string Description { get; set; } = "";
        public string AuthorizedBy { get; set; } = "";
        public string AssignedTo { get; set; } = "";
        public string Comments { get; set; } = "";

        /// <summary>The work order with this ID on this support (each column of its row to the value of the same name).</summary>
        public static WorkOrder GetWorkOrder(int id, int supportID)
        {
            var workOrder = new WorkOrder { ID = id, SupportID = supportID };
            using (DataTable table = DAL.OMDAL.WorkOrder.GetWorkOrder(id))
            {
                if (table.Rows.Count > 0)
                    DetailsState.Fill(workOrder, table.Rows[0]);
            }
            workOrder.SupportID = supportID;
            return workOrder;
        }

        /// <summary>The work orders of a support.</summary>
        public static IEnumerable<WorkOrder> GetWorkOrders(int supportID)
        {
            var workOrders = new List<WorkOrder>();
            foreach (DataRow row in DAL.OMDAL.WorkOrder.GetWorkOrders(supportID).Rows)
            {
                var workOrder = new WorkOrder();
                DetailsState.Fill(workOrder, row);
                workOrder.SupportID = supportID;
                workOrders.Add(workOrder);
            }
            return workOrders;
        }

        /// <summary>The supports and signs the work order covers, read on first access.</summary>
        public List<WorkOrderAsset> WorkOrderAssets
        {
            get
            {
                if (_WorkOrderAssets == null)
                {
                    _WorkOrderAssets = new List<WorkOrderAsset>();
                    foreach (DataRow row in DAL.OMDAL.WorkOrderAsset.GetWorkOrderAssets(ID, SupportID).Rows)
                    {
                        var asset = new WorkOrderAsset();
                        DetailsState.Fill(asset, row);
                        _WorkOrderAssets.Add(asset);
                    }
                }
                return _WorkOrderAssets;
            }
        }

        /// <summary>Keeps the current values, so that CancelEdit can restore them.</summary>
        public void BeginEdit()
        {
            if (_Stored == null)
                _Stored = (WorkOrder)MemberwiseClone();
        }

        /// <summary>Puts back the values kept by BeginEdit.</summary>
        public void CancelEdit()
        {
            if (_Stored == null) return;
            DetailsState.Copy(_Stored, this);
            _Stored = null;
        }

        /// <summary>Saves the work order.</summary>
        public void EndEdit()
        {
            DAL.OMDAL.WorkOrder.Save(this);
            _Stored = null;
        }
    }

    /// <summary>A support or sign that a work order covers (SIGN_WOSuppSign); a SignID of 0 is the support.</summary>
    public class WorkOrderAsset
    {
        public int SignID { get; set; }
        public string MUTCD { get; set; } = "";
        public WorkTypeLookupValue WorkType { get; set; }
    }
}
