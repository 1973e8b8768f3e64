/*
 * Joins an asset, its linear reference, a work order and a work order item in one row. Each
 * property is marked DeepProperties, so BindDeepTypes expands it into columns named like
 * "WorkOrder.X".
 */
using DALRINOR.Roadsoft.Shared.PCL;
using DALRINOR.Roadsoft.Shared.PCL.EntityMirroring;

namespace VELVATEC.Roadsoft.Core.EntityMirroring.WorkOrderControl
{
  public class WorkOrderFlatModel<TAsset, TWorkOrder>
    where TAsset: MirrorableShapeBaseModel<TAsset>, new()
    where TWorkOrder: WorkOrderBase<TWorkOrder>, new()
  {
    [DeepProperties]
    public TAsset Asset { get; set; }

    [DeepProperties]
    public LinearReference LinearReference { get; set; }

    [DeepProperties]
    public TWorkOrder WorkOrder { get; set; }

    [DeepProperties]
    public WorkOrderItem<TWorkOrder> WorkOrderItem { get; set; }
  }
}
