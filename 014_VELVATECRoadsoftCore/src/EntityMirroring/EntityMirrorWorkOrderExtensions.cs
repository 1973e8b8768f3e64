/*
 * Builds a "Work Order Control" menu item that shows a manager's shapes and their work orders in a
 * modal dialog. On click, SetupWorkOrderControl uses reflection to close the generic
 * ShowWorkOrderControl over the manager's entity type and the foreign type of its first
 * relationship resolver that is a Roadsoft work order type. ShowWorkOrderControl flattens the
 * retrieved shapes into rows and adds a separately built dummy row before opening the control. Any
 * exception raised during the click is shown through CommonUtils.DisplayException instead of
 * propagating.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using DALRINOR.Common.DB.PCL;
using DALRINOR.Common.Utils;
using DALRINOR.WinForms.Controls;
using DALRINOR.Roadsoft.Shared.PCL;
using DALRINOR.Roadsoft.Shared.PCL.EntityMirroring;
using VELVATEC.Roadsoft.Core.EntityMirroring.WorkOrderControl;

namespace VELVATEC.Roadsoft.Core.EntityMirroring
{
    /// <summary>
    ///     Extension methods for EntityMirroring that relate to the use of Work Orders
    /// </summary>
    internal static class EntityMirrorWorkOrderExtensions
    {
        /// <summary>
        ///     Give us a WorkOrder control
        /// </summary>
        public static ClonableToolStripMenuItem WorkOrderMenu(this EntityMirrorRoadsoftModuleManager manager)
        {
            return new ClonableToolStripMenuItem("Work Order Control", null, (sender, e) =>
                                                                                 {
                                                                                     // Failures here include First finding no work-order
                                                                                     // resolver and Invoke wrapping errors from the
                                                                                     // generic method in a TargetInvocationException.
                                                                                     try
                                                                                     {
                                                                                         SetupWorkOrderControl(manager);
                                                                                     }
                                                                                     catch (Exception ex)
                                                                                     {
                                                                                         CommonUtils.DisplayException(ex);
                                                                                     }
                                                                                 });
        }

        private static void SetupWorkOrderControl(EntityMirrorRoadsoftModuleManager manager)
        {
            // GetRuntimeMethods also returns non-public methods, so the private generic method is
            // found by name.
            var genericMethod = typeof(EntityMirrorWorkOrderExtensions).GetRuntimeMethods().First(m => m.Name == "ShowWorkOrderControl");
            var workOrderInitializer = manager.DBSet.EntityInitializer.RelationshipResolvers.First(fo => fo.ForeignInitializer.Type.IsRoadsoftWorkOrderType());
            // The target is null because the method is static; the manager must be an
            // EntityMirrorRoadsoftModuleManager of the closed T, or Invoke rejects the argument.
            genericMethod.MakeGenericMethod(manager.DBSet.EntityInitializer.Type, workOrderInitializer.ForeignInitializer.Type).Invoke(null, new[] { manager });
        }

        private static void ShowWorkOrderControl<T, TWorkOrder>(EntityMirrorRoadsoftModuleManager<T> manager)
            where TWorkOrder : WorkOrderBase<TWorkOrder>, IWorkOrder, new()
            where T : MirrorableShapeBaseModel<T>, ITypeCategoryEntity, new()
        {
            var assets = manager.ShapeDBSet.Retrieve();
            var shapeWorkOrders = new List<WorkOrderFlatModel<T, TWorkOrder>>();

            // Produces one row per asset, work order and activity; for example, two assets with
            // one three-activity work order each give six rows. A work order without activities
            // adds no row.
            foreach (var a in assets)
                foreach (TWorkOrder wo in a.WorkOrdersBase)
                    foreach (var ao in wo.AssetActivities)
                        shapeWorkOrders.Add(new WorkOrderFlatModel<T, TWorkOrder>
                                            {
                                                WorkOrder = wo,
                                                WorkOrderItem = ao,
                                                Asset = a,
                                                LinearReference = a.LinearReference
                                            });

            // The dummy objects are initialized before use so the dummy work order can populate
            // its items against the dummy asset.
            var dummyAsset = new T();
            dummyAsset.DatabaseStateInitialized();
            var dummyWorkOrder = new TWorkOrder();
            dummyWorkOrder.DatabaseStateInitialized();
            dummyWorkOrder.PopulateWorkOrderItems(dummyAsset, new List<ITypeCategoryEntity>());

            // First requires PopulateWorkOrderItems to have created at least one activity.
            var dummy = new WorkOrderFlatModel<T, TWorkOrder>
                        {
                            WorkOrder = dummyWorkOrder,
                            Asset = dummyAsset,
                            LinearReference = dummyAsset.LinearReference,
                            WorkOrderItem = dummyWorkOrder.AssetActivities.First()
                        };
            // The cast throws if the manager's filter builder is not an EntityMirrorFilterBuilder;
            // the using block disposes the control once the dialog closes.
            using (var control = new EntityMirrorWorkOrderControl<T, TWorkOrder>(shapeWorkOrders, dummy, manager.CurrentMapLayer, (EntityMirrorFilterBuilder)manager.FilterBuilder))
            {
                control.ShowDialog();
            }
        }
    }
}
