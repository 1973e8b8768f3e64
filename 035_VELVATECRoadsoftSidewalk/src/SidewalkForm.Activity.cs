/*
 * Builds the two dockable activity panels shown beside a sidewalk record, one for work orders and
 * one for inspections, and returns them keyed by each panel's persist string. Each panel finds its
 * relationship resolver through the ForeignAttribute on the matching SidewalkModel collection
 * property. It then wires its model events so that new or saved records are stamped with the
 * current sidewalk's ID, persisted, and followed by a call to dataUpdated. Both panels share the
 * same permissions and lookup-edit handler, and both start auto-hidden on the right.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;

using C1.Win.C1Chart;

using DALRINOR.Common;
using DALRINOR.Common.Extensions.PCL;
using DALRINOR.Entity.Storage;
using DALRINOR.Roadsoft.Shared.PCL;
using DALRINOR.Roadsoft.Shared.PCL.Models;
using DALRINOR.Roadsoft.Sidewalk.DAL.TSQL;
using DALRINOR.Roadsoft.Sidewalk.OM.PCL;
using DALRINOR.Shared.DAL.TSQL;

using VELVATEC.Roadsoft.Core;
using VELVATEC.Roadsoft.Core.EntityMirroring; // ModelListInitializationHelper
using VELVATEC.Roadsoft.Shared;
using VELVATEC.Roadsoft.Shared.DAL.TSQL;
using VELVATEC.Roadsoft.Shared.Forms.EntityMirroring;

using WeifenLuo.WinFormsUI.Docking;
using DALRINOR.Roadsoft.Sidewalk.OM.PCL.Exports;
using VELVATEC.Roadsoft.Shared.Forms;
using DALRINOR.Roadsoft.Shared.PCL.EntityMirroring;
using DALRINOR.Shared.DAL;
using DALRINOR.Shared.DAL.Database;
using DALRINOR.Common.DB.PCL;
using DALRINOR.Shared.Logging;
using VELVATEC.Common.DatabaseHelpers;
using DALRINOR.Entity.View.WinForms;
using DALRINOR.Entity.Storage.Factories;
using VELVATEC.Roadsoft.Map.Controller;
using VELVATEC.Roadsoft.Shared.DataAccess;

using SidewalkApp = DALRINOR.Roadsoft.Sidewalk.OM.PCL.App;
using Action = System.Action; // not C1.Win.C1Chart.Action

namespace VELVATEC.Roadsoft.Sidewalk
{
    internal static class SidwalkActivityBuilder
    {
        /// <summary>
        /// currSidewalk is a delegate, so each handler reads the sidewalk that is current when the
        /// event fires, not the one current when the panels were built. crew is read only to fill
        /// the inspector of new inspections.
        /// </summary>
        public static Dictionary<string, ModelListInitializationHelper> BuildSidewalkActivities(IRoadsoftShapeDBSet sidewalkDBSet, IRoadsoftModuleSettings settings, RoadsoftModuleType moduleType, Action dataUpdated, Func<SidewalkModel> currSidewalk, EventHandler<LookupEditEventArgs> lookupEditRequested, ModulePermissions modulePermissions, string crew)
        {
            var retVal = new Dictionary<string, ModelListInitializationHelper>();

            // The resolver is chosen by matching the relationship name on the WorkOrders
            // property's ForeignAttribute against each resolver's input data, and the first match
            // is taken.
            var workOrderProp = typeof(SidewalkModel).GetRuntimeProperty(nameof(SidewalkModel.WorkOrders));
            var workAttr = workOrderProp.GetCustomAttribute<ForeignAttribute>();
            var workResolver = App.OM.Resolvers.FirstOrDefault(res => res.InputData.RelationshipName == workAttr.RelationshipName);
            var workOrderContent = new ActivityContent<WorkOrder>(workResolver, settings);

            workOrderContent.TabText = typeof(WorkOrder).DisplayName();
            workOrderContent.Icon = typeof(WorkOrder).GetIcon();
            // The panel keeps no close button, so it can be hidden by auto-hide docking but not
            // closed from its tab.
            workOrderContent.CloseButtonVisible = false;
            // On every save the work order's item is pointed at the current sidewalk before
            // persisting, so an edited record ends up attached to whichever sidewalk is current at
            // save time.
            workOrderContent.ModelSaved += (sender, args) =>
            {
                (args.Model as WorkOrder).WorkOrderItem.SidewalkID = currSidewalk().ID;

                (args.Model as IDatabaseEntity).Save();
                dataUpdated();
            };
            // Stamps the sidewalk ID onto the new work order's item as it is created, so the
            // record already carries it when ModelCreated saves the owning entity.
            workOrderContent.ModelCreating += (sender, args) =>
            {
                (args.Model as WorkOrder).WorkOrderItem.SidewalkID = currSidewalk().ID;
            };
            // The binding context is saved here rather than the new model, so the new work order
            // is persisted through its owning entity.
            workOrderContent.ModelCreated += (sender, args) =>
            {
                var itemList = (IList)workOrderProp.GetValue(workOrderContent.BindingContext);

                (workOrderContent.BindingContext as IDatabaseEntity).Save();
                dataUpdated();
            };
            // Deletion only raises the refresh callback; nothing is saved in this handler.
            workOrderContent.ModelDeleted += (sender, args) =>
            {
                var itemList = (IList)workOrderProp.GetValue(workOrderContent.BindingContext);

                dataUpdated();
            };

            workOrderContent.LookupEditRequested += lookupEditRequested;

            workOrderContent.Permissions = modulePermissions;

            // Dictionary.Add throws if both panels report the same PersistString, so each panel's
            // key must be distinct.
            retVal.Add(workOrderContent.PersistString, new ModelListInitializationHelper(workOrderContent, DockState.DockRightAutoHide));

            // The inspection panel repeats the work order wiring, but its ID goes directly on the
            // inspection instead of on a nested item.
            var inspectionProp = typeof(SidewalkModel).GetRuntimeProperty(nameof(SidewalkModel.Inspections));
            var inspAttr = inspectionProp.GetCustomAttribute<ForeignAttribute>();
            var inspResolver = App.OM.Resolvers.FirstOrDefault(res => res.InputData.RelationshipName == inspAttr.RelationshipName);
            var inspectionContent = new ActivityContent<Inspection>(inspResolver, settings);

            inspectionContent.TabText = typeof(Inspection).DisplayName();
            inspectionContent.Icon = typeof(Inspection).GetIcon();
            inspectionContent.CloseButtonVisible = false;
            inspectionContent.ModelSaved += (sender, args) =>
            {
                (args.Model as Inspection).SidewalkID = currSidewalk().ID;

                (args.Model as IDatabaseEntity).Save();
                dataUpdated();
            };
            // New inspections also take the crew string as their inspector, while saved
            // inspections keep whatever inspector they hold.
            inspectionContent.ModelCreating += (sender, args) =>
            {
                (args.Model as Inspection).SidewalkID = currSidewalk().ID;
                (args.Model as Inspection).Inspector = crew;
            };
            // As with work orders, the owning entity is saved so that the new inspection is
            // persisted with it.
            inspectionContent.ModelCreated += (sender, args) =>
            {
                var itemList = (IList)inspectionProp.GetValue(inspectionContent.BindingContext);

                (inspectionContent.BindingContext as IDatabaseEntity).Save();
                dataUpdated();
            };
            inspectionContent.ModelDeleted += (sender, args) =>
            {
                var itemList = (IList)inspectionProp.GetValue(inspectionContent.BindingContext);

                dataUpdated();
            };
            inspectionContent.LookupEditRequested += lookupEditRequested;

            inspectionContent.Permissions = modulePermissions;

            retVal.Add(inspectionContent.PersistString, new ModelListInitializationHelper(inspectionContent, DockState.DockRightAutoHide));
            // The caller receives exactly two entries, one per activity panel.
            return retVal;
        }
    }
}
