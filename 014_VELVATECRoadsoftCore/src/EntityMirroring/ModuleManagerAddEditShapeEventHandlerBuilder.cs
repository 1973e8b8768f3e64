/*
 * Builds the per-module menu items that let a user import, report on, add and draw map-linked
 * records, and supplies the event-handler closures behind them. InitializeMenus picks handlers by
 * the shape layer's linear reference type and files each item into the menu lists keyed by
 * MenuType. The add and draw handlers make sure the module's map layer is in the current view,
 * collect a location through an editing form, and create the entity through the shape set to
 * obtain its ID. Where the entity type supports it, they then write its point, line or polygon
 * reference, add the drawn shape to the map layer under that ID, and open the module on the new
 * record. Handler closures catch exceptions from the work they start and show them through
 * CommonUtils.DisplayException instead of letting them escape the click.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Resources;
using System.Threading;
using System.Windows.Forms;
using DALRINOR.Common.PCL;
using DALRINOR.Common.Utils;
using DALRINOR.Roadsoft.Shared.PCL;
using DALRINOR.Roadsoft.Shared.PCL.Enums;
using DALRINOR.Roadsoft.Shared.PCL.EntityMirroring;
using DALRINOR.WinForms.Controls;
using VELVATEC.Roadsoft.Core.Properties;
using VELVATEC.Roadsoft.Shared;
using VELVATEC.Roadsoft.Shared.PCL;
using VELVATEC.Tatuk;
using LorlaRel.RENNORIX;
using Length = VELVATEC.Roadsoft.Shared.Length.Length;

namespace VELVATEC.Roadsoft.Core.EntityMirroring
{
    public static class ModuleManagerAddEditShapeEventHandlerBuilder
    {

        /// <summary>
        /// Write permission is computed once from CoreUtils.GlobalUserInfo for this module type and
        /// becomes Enabled on the import, add and draw items. Read-only users therefore still get
        /// those items, only disabled.
        /// </summary>
        public static void InitializeMenus(
            this EntityMirrorRoadsoftModuleManager manager,
            IRoadsoftShapeDBSet shapeSet,
            Dictionary<MenuType,List<ToolStripItem>> menus,
            ViewManager viewManager,
            ResourceManager resourceManager
        )
        {
            ClonableToolStripMenuItem menuItem = null;
            // The lists filled here are the four that GenerateMenus creates before it calls this
            // method: management (import), export (reporting), add/draw, and add records.

            Type entityType = shapeSet.EntityInitializer.Type;
            MapShapeLayerAttribute shapeLayerAttribute = shapeSet.ShapeLayer;
            var writePermissions = CoreUtils.GlobalUserInfo[shapeSet.RoadsoftModuleType] == ModulePermissions.ReadWrite;

            ClonableToolStripMenuItem addTollStripMenuItem, importStripMenuItem;
            // The module bitmap is handed to the import handler, which passes it on to
            // ImportDataToLayer; the import menu item itself is built with a null image.
            EventHandler handler = manager.ImportShapesEventHandler(shapeSet, viewManager, manager.ModuleBitmap);
            importStripMenuItem = new ClonableToolStripMenuItem("Import "+manager.MapLayer.DisplayName,(Image)null, handler)
            {
                Enabled = writePermissions
            };
            menus[MenuType.ADD_MODULE_MANAGEMENT_MENU].Add(importStripMenuItem);

            var showReports = manager.ShowReportsEventHandler(shapeSet);
            // The reporting item has no Enabled setting, so it stays usable without write
            // permission.
            var resourcePoint = new ClonableToolStripMenuItem(manager.MapLayer.DisplayName+" Reporting...",Resources.drainage_report, showReports);
            menus[MenuType.ADD_MODULE_EXPORT_MENU].Add(resourcePoint);

            // Point and RelativeDynamicSegment get one "Add" item backed by the point handler.
            // LinkAsset gets both "Add ...", through the line form, and "Draw ...", through free
            // drawing. FixedLengthPolygonAsset gets only "Draw ...". None, PolygonAsset and any
            // other value throw ArgumentOutOfRangeException, and by then the import and reporting
            // items are already in their lists.
            switch (shapeLayerAttribute.LinearReferenceType)
            {
                case LinearReferenceType.None:
                    throw new ArgumentOutOfRangeException();
                case LinearReferenceType.Point:
                case LinearReferenceType.RelativeDynamicSegment:
                    handler = manager.AddPointShapeEventHandler(shapeSet, viewManager);
                    Bitmap bitmap = manager.ModuleBitmap;
                    addTollStripMenuItem = new ClonableToolStripMenuItem("Add " + manager.MapLayer.DisplayName, bitmap, handler)
                    {
                        Enabled = writePermissions
                    };

                    menus[MenuType.ADD_VECTOR_MENU].Add(addTollStripMenuItem);
                    // The records menu gets a Clone rather than the same instance, because a
                    // single ToolStripItem can sit in only one ToolStrip at a time.
                    menus[MenuType.ADD_RECORDS_MENU].Add(addTollStripMenuItem.Clone());
                    break;
                case LinearReferenceType.LinkAsset:
                    bitmap = manager.ModuleBitmap;
                    handler = manager.AddLineEventHandler(shapeSet);
                    addTollStripMenuItem = new ClonableToolStripMenuItem("Add " + manager.MapLayer.DisplayName+"...", bitmap, handler)
                    {
                        Enabled = writePermissions
                    };

                    var handler2 = manager.DrawLineOrPolygonEventHandler(shapeSet);
                    menuItem = new ClonableToolStripMenuItem("Draw " + manager.MapLayer.DisplayName+"...", bitmap, handler2)
                    {
                        Enabled = writePermissions
                    };

                    menus[MenuType.ADD_VECTOR_MENU].Add(addTollStripMenuItem);
                    menus[MenuType.ADD_RECORDS_MENU].Add(addTollStripMenuItem.Clone());
                    menus[MenuType.ADD_VECTOR_MENU].Add(menuItem);
                    menus[MenuType.ADD_RECORDS_MENU].Add(menuItem.Clone());
                    break;
                case LinearReferenceType.PolygonAsset:
                    throw new ArgumentOutOfRangeException();
                case LinearReferenceType.FixedLengthPolygonAsset:
                    handler = manager.DrawLineOrPolygonEventHandler(shapeSet);
                    // This branch uses its own copied draw icon instead of the module bitmap, and
                    // its text comes from LayerDefaults.Name rather than the map layer's display
                    // name.
                    bitmap = new Bitmap(Shared.Properties.Resources.basin_draw16);

                    menuItem = new ClonableToolStripMenuItem("Draw " + shapeLayerAttribute.LayerDefaults.Name + "...", bitmap, handler)
                    {
                        Enabled = writePermissions
                    };

                    menus[MenuType.ADD_VECTOR_MENU].Add(menuItem);
                    menus[MenuType.ADD_RECORDS_MENU].Add(menuItem.Clone());
                    break;
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        /// <summary>
        /// The returned closure does all its work at click time. It loads the module layer if it is
        /// missing, then gathers the view's External layers. It stops with an error dialog when
        /// there are none; otherwise it passes them all to ImportDataToLayer.
        /// </summary>
        public static EventHandler ImportShapesEventHandler(
            this EntityMirrorRoadsoftModuleManager manager,
            IRoadsoftShapeDBSet shapeSet,
            ViewManager viewManager,
            Image image
        )
        {
            return (o, args) =>
            {
                try
                {
                    // Loading must come first, because the MapLayers indexer below is looked up by
                    // this layer type.
                    if (!viewManager.CurrentView.IsLayerLoaded(shapeSet.RoadsoftLayerType))
                    {
                        manager.LoadLayer(shapeSet.RoadsoftLayerType);
                    }

                    var mapLayer = (EntityMirrorMapLayer) viewManager.CurrentView.MapLayers[shapeSet.RoadsoftLayerType];

                    // The layers variable is a deferred LINQ query over MapLayers. It is evaluated
                    // by Any() and again by anything that enumerates it inside ImportDataToLayer.
                    var layers = viewManager.CurrentView.MapLayers.Where(
                        rs => rs.RSLayerType == RoadsoftLayerType.External);

                    if (!layers.Any())
                    {
                        MessageBox.Show(Form.ActiveForm,
                            "The shapefile external layer is missing for this data type." + Environment.NewLine +
                            Environment.NewLine +
                            "First, add the shapefile as an external layer on the map, then attempt data import.",
                            "Import Data ",
                            MessageBoxButtons.OK, MessageBoxIcon.Error
                        );

                        return;
                    }

                    mapLayer.ImportDataToLayer(viewManager, image, shapeSet, layers,
                        SharedUtils.GetModuleForLayer(shapeSet.RoadsoftLayerType));
                }
                catch (Exception e)
                {
                    CommonUtils.DisplayException(e);
                }

            };
        }

        /// <summary>
        /// The active-layer check sits outside the try block. When it fails, the user only sees an
        /// information message and nothing is loaded or created.
        /// </summary>
        public static EventHandler AddPointShapeEventHandler(this EntityMirrorRoadsoftModuleManager manager, IRoadsoftShapeDBSet shapeSet, ViewManager viewManager)
        {
            return (o, args) =>
            {
                var pointName = shapeSet.ShapeLayer.LayerDefaults.Name;
                if (viewManager.CurrentView.ActiveLayer.RSLayerType != shapeSet.RoadsoftLayerType)
                {
                    MessageBox.Show(Form.ActiveForm,
                        "To add a " + manager.MapLayer.DisplayName + ", your Active Layer " + "must be the " +
                        manager.MapLayer.DisplayName + " Layer.",
                        "Unable to add " + manager.MapLayer.DisplayName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
                }

                try
                {
                    AddPointFeature(manager, shapeSet);
                }
                catch (Exception e)
                {
                    CommonUtils.DisplayException(e);
                }

            };
        }

        /// <summary>
        /// Ensures the layer is loaded and configures a point editor with a gray circle marker and
        /// road snapping off. It then opens MapPointEdit.AddPoint and creates a record from the
        /// data it returns. The setter handed to the editor also creates a record through
        /// AddPointShapeToLayer inside the same HushHelper scope, discarding that call's outputs.
        /// </summary>
        private static void AddPointFeature(EntityMirrorRoadsoftModuleManager manager, IRoadsoftShapeDBSet shapeSet)
        {
            EntityMirrorMapLayer mapLayer;
            int newID;
            if (!manager.ViewManager.CurrentView.IsLayerLoaded(shapeSet.RoadsoftLayerType))
            {
                manager.LoadLayer(shapeSet.RoadsoftLayerType);
            }

            DRAROVEL_ParamsMarker pointParams = new DRAROVEL_ParamsMarker()
            {
                Color = Color.Gray,
                OutlineStyle = DRAROVEL_PenStyle.Solid,
                OutlinePattern = DRAROVEL_BrushStyle.Solid,
                OutlineColor = Color.Black,
                OutlineWidth = -1,
                Style = DRAROVEL_MarkerStyle.Circle,
                Size = -12
            };

            var layerdefaultparams = new MapPointEdit.MapPointEditConfiguration(shapeSet.ShapeLayer.AllowGeoReferenceOnly,
                shapeSet.ShapeLayer.OffsetOptions, pointParams)
            {
                ShapePresentationReference = LinearReferenceType.Point,
                SnapShapeToRoad = false,
                Text = manager.MapLayer.DisplayName + " Location"
            };

            Action<MapPointEditData> setter = newMapData =>
            {
                using (new HushHelper(manager.SELECTION_SILENCER))
                {
                    AddPointShapeToLayer(manager, shapeSet, newMapData, out EntityMirrorMapLayer _, out int _);
                }
            };
            MapPointEditData data = MapPointEdit.AddPoint(manager.ViewManager,
                shapeSet.RoadsoftLayerType, layerdefaultparams, setter);

            // A null result ends the operation with no record created here.
            if (data == null)
            {
                return;
            }

            using (new HushHelper(manager.SELECTION_SILENCER))
            {
                // mapLayer and newID come back through the out parameters. The UI-thread callback
                // and the ModuleInfo below both read them.
                manager.AddPointShapeToLayer(shapeSet, data, out mapLayer, out newID);

                manager.ViewManager.CurrentView.ActiveLayer = mapLayer;
            }

            // pr stays 0 when there is no linear reference, so a GPS-only point with new ID 57
            // gives ModuleInfo(57, 0).
            var pr = 0;
            if (data.LinearReferenceData != null)
            {
                pr = data.LinearReferenceData.PR.PRNo;
            }

            // Control.Invoke runs the selection, layer update and Show on the host dock panel's UI
            // thread and blocks until they finish. As a result, SetCurrentModuleInfo runs only
            // after the module has been shown.
            var moduleInfo = new ModuleInfo(newID, pr);
            ((Control) manager.ViewManager.HostFormDockPanel).Invoke(new ThreadStart(
                () =>
                {
                    try
                    {
                        mapLayer.SelectShape(mapLayer.FindShapeForFeatureID(newID));

                        mapLayer.Update();

                        // With a linear reference the module opens on the specific ModuleInfo;
                        // without one it opens through plain Show().
                        if (data.LinearReferenceData != null)
                        {
                            manager.Show(moduleInfo);
                        }
                        else
                        {
                            manager.Show();
                        }
                    }
                    catch (Exception e)
                    {
                        CommonUtils.DisplayException(e);
                    }

                }));


            manager.SetCurrentModuleInfo(moduleInfo);
        }

        /// <summary>
        /// Creates an entity through the type's public parameterless constructor. An IPoint gets
        /// its GPS coordinates copied from the editor data before the first save. The map layer and
        /// new ID are returned through out parameters for the caller to select and show.
        /// </summary>
        public static void AddPointShapeToLayer(
            this EntityMirrorRoadsoftModuleManager manager,
            IRoadsoftShapeDBSet shapeSet,
            MapPointEditData data, out EntityMirrorMapLayer mapLayer, out int newID
        )
        {
            object newObj = Activator.CreateInstance(shapeSet.EntityInitializer.Type);

            if (newObj is DALRINOR.Roadsoft.Shared.PCL.EntityMirroring.IPoint)
            {
                var newPointObj = newObj as IPoint;

                newPointObj.PointReference.Latitude = data.GPSLatitude;
                newPointObj.PointReference.Longitude = data.GPSLongitude;
            }

            // The record must be created before the reference, because ToPointReference is given
            // newID to key the reference to this entity.
            newID = shapeSet.Create(newObj);

            // The entity type's LinearNetworkComponentAttribute supplies a network ID that is
            // matched against RoadsoftNetwork.BuiltinNetworks. FirstOrDefault yields null when no
            // built-in network has that ID.
            var networkAtt = shapeSet.EntityInitializer.Type.GetCustomAttribute<LinearNetworkComponentAttribute>();
            var rsNetwork = RoadsoftNetwork.BuiltinNetworks.FirstOrDefault(network => network.ID == networkAtt.LinearNetworkID);

            if (data.LinearReferenceData != null)
            {
                var pointreference = data.LinearReferenceData.ToPointReference(shapeSet.RoadsoftLayerType, newID, data.IsGPSLocated, data.GPSLatitude, data.GPSLongitude, rsNetwork);
            
                // The reference row is created first, then attached to the entity and saved again
                // with shapeSet.Update so the stored entity refers to it.
                DALRINOR.Roadsoft.Shared.PCL.SharedDAL.OM.Network.PointReference.Create(pointreference);

                if (newObj is IPoint)
                {
                    var newPointObj = newObj as IPoint;
                    newPointObj.PointReference = pointreference;
                    shapeSet.Update(newPointObj);
                }
            }


            // The map-layer changes run under the module selection manager's event lock, which is
            // released when the using block disposes it.
            using (manager.ModuleSelectionManager.BeginSelectionEventLock())
            {
                mapLayer = (EntityMirrorMapLayer) manager.ViewManager.CurrentView.MapLayers[shapeSet.RoadsoftLayerType];

                // The drawn shape is stored under newID, with "Undefined" as the third argument;
                // FindShapeForFeatureID fetches it back by that same ID.
                mapLayer.AddOrEditShape(data.NewShape, newID, "Undefined");

                DRAROVEL_Shape shape = mapLayer.FindShapeForFeatureID(newID);

                // The new shape is deselected only when its layer is not the view's active layer;
                // on the active layer, selection is left as AddOrEditShape set it.
                if (manager.ViewManager.CurrentView.ActiveLayer != mapLayer)
                {
                    mapLayer.DeselectShape(shape);
                }

                manager.IsModuleOpen();

                // The entity instance is disposed after its ID and reference have been saved;
                // callers receive only newID and mapLayer.
                if (newObj is IDisposable)
                {
                    ((IDisposable) newObj).Dispose();
                }
            }
        }


        /// <summary>
        /// Uses the same active-layer guard as the point handler, but inside the try. It then
        /// collects one or more lines through LineAddEditForm and creates an entity, a link
        /// reference and a map shape for each of them.
        /// </summary>
        public static EventHandler AddLineEventHandler(this EntityMirrorRoadsoftModuleManager manager, IRoadsoftShapeDBSet shapeSet)
        {
            return (o, args) =>
            {
                try
                {
                    if (manager.ViewManager.CurrentView.ActiveLayer.RSLayerType != shapeSet.RoadsoftLayerType)
                    {
                        MessageBox.Show(Form.ActiveForm,
                            "To add a " + manager.MapLayer.DisplayName + ", your Active Layer " + "must be the " +
                            manager.MapLayer.DisplayName + " Layer.",
                            "Unable to add " + manager.MapLayer.DisplayName, MessageBoxButtons.OK,
                            MessageBoxIcon.Information);
                        return;
                    }

                    if (!manager.ViewManager.CurrentView.IsLayerLoaded(shapeSet.RoadsoftLayerType))
                    {
                        manager.LoadLayer(shapeSet.RoadsoftLayerType);
                    }

                    // The extent stays Extent.Empty when the view has no road layer. Otherwise it
                    // is the road selection's extent, with 20d passed to GetSelectionExtent, or
                    // the viewer's visible extent when no road is selected.
                    Extent extent = Extent.Empty;

                    if (manager.ViewManager.CurrentView.MapLayers.Contains(RoadsoftLayerType.Road))
                    {
                        MapLayer roadLayer = manager.ViewManager.CurrentView.MapLayers[RoadsoftLayerType.Road];
                        if (!roadLayer.IsSelectionEmpty)
                        {
                            extent = roadLayer.GetSelectionExtent(20d);
                        }
                        else
                        {
                            extent = (Extent) manager.ViewManager.CurrentView.Viewer.VisibleExtent;
                        }
                    }

                    DRAROVEL_ParamsLine paramsLine = new DRAROVEL_ParamsLine()
                    {
                        Color = Color.Gray,
                        OutlineStyle = DRAROVEL_PenStyle.Solid,
                        OutlinePattern = DRAROVEL_BrushStyle.Solid,
                        OutlineColor = Color.Black,
                        OutlineWidth = -5,
                        Style = DRAROVEL_PenStyle.Solid
                    };

                    // Unlike the point editor, the first constructor argument is fixed at true
                    // here instead of coming from ShapeLayer.AllowGeoReferenceOnly.
                    var layerdefaultparams = new MapPointEdit.MapPointEditConfiguration(true,
                        shapeSet.ShapeLayer.OffsetOptions, paramsLine)
                    {
                        ShapePresentationReference = LinearReferenceType.LinkAsset,
                        Text = shapeSet.RoadsoftLayerType.Name + " Location"
                    };

                    var mapLayer = (EntityMirrorMapLayer) manager.ViewManager.CurrentView.MapLayers[shapeSet.RoadsoftLayerType];
                    // A null argument returns before anything is created. Each line is handled in
                    // order: create the entity, dispose it, stamp its ID on the line's reference,
                    // create that reference, then add the shape. Once the loop ends, the layer
                    // becomes active and the module opens on the first line. An empty non-null
                    // sequence passes the loop, but datas.First() then throws
                    // InvalidOperationException.
                    Action<IEnumerable<LineAddEditData>> setter = datas =>
                    {
                        if (datas == null)
                        {
                            return;
                        }

                        using (manager.ModuleSelectionManager.BeginSelectionEventLock())
                        {
                            foreach (LineAddEditData newMapData in datas)
                            {
                                object newObj = Activator.CreateInstance(shapeSet.EntityInitializer.Type);

                                if (newObj is ILinkAsset)
                                {
                                    var newLineObj = newObj as ILinkAsset;
                                    //Calculate distance
                                    Length calculatedLength = Length.FromDouble(
                                        VELVATEC.Tatuk.Convert.Measurement(((DRAROVEL_ShapeArc) newMapData.Shape).Length(),
                                            mapLayer.GetUnits(),
                                            TatukUtils.UnitsMeters),
                                        GlobalLengthUnit.Meters);


                                    calculatedLength =
                                        calculatedLength.ToNewUnits((GlobalLengthUnit) newLineObj.CalculatedLengthUnit.ID);

                                    newLineObj.CalculatedLength = (double) calculatedLength.Magnitude;
                                }


                                // Disposing right after Create is possible because everything
                                // after this point needs only newID, not the entity instance.
                                var newID = shapeSet.Create(newObj);

                                if (newObj is IDisposable)
                                {
                                    ((IDisposable) newObj).Dispose();
                                }

                                // Stamping AssetID before LineSingleLinkReference.Create is what
                                // ties the stored reference to the entity just created.
                                newMapData.LinearReference.AssetID = newID;

                                DALRINOR.Roadsoft.Shared.PCL.SharedDAL.OM.Network.LineSingleLinkReference.Create(newMapData.LinearReference);

                                mapLayer.AddOrEditShape(newMapData.Shape, newID, "Undefined");

                                if (manager.ViewManager.CurrentView.ActiveLayer != mapLayer)
                                {
                                    DRAROVEL_Shape shape = mapLayer.GetShapeByAssetID(newID.ToString());
                                    mapLayer.DeselectShape(shape);
                                }
                            }

                            manager.ViewManager.CurrentView.ActiveLayer = mapLayer;

                            // Only the first line decides what opens. If it has a reference,
                            // ModuleInfo is built from that line's AssetID and CorridorID;
                            // otherwise plain Show() is used, even when several lines were added.
                            if (datas.First().LinearReference != null)
                            {
                                var moduleInfo = new ModuleInfo(datas.First().LinearReference.AssetID,
                                    datas.First().LinearReference.CorridorID);
                                manager.Show(moduleInfo);
                            }
                            else
                            {
                                manager.Show();
                            }
                        }
                    };

                    // The network is resolved the same way as for points and is passed to
                    // LineAddEditForm.AddLine.
                    var networkAtt = shapeSet.EntityInitializer.Type.GetCustomAttribute<LinearNetworkComponentAttribute>();
                    var rsNetwork = RoadsoftNetwork.BuiltinNetworks.FirstOrDefault(network => network.ID == networkAtt.LinearNetworkID);

                    var datasLines = LineAddEditForm.AddLine(manager.ViewManager,
                        shapeSet.RoadsoftLayerType, rsNetwork, extent, layerdefaultparams, setter);

                    // The setter is handed to LineAddEditForm.AddLine and is also applied here to
                    // the value AddLine returns; a null return is absorbed by the setter's own
                    // null check.
                    setter(datasLines);
                }
                catch (Exception e)
                {
                    CommonUtils.DisplayException(e);
                }
            };
        }

        /// <summary>
        /// Unlike the add handlers, this handler has no active-layer check. The presentation
        /// reference comes from the shape layer's own type: LinkAsset or FixedLengthPolygonAsset,
        /// going by the menu branches that use this handler. The record is created through
        /// manager.DBSet and manager.MapLayer rather than the shapeSet captured here.
        /// </summary>
        public static EventHandler DrawLineOrPolygonEventHandler(this EntityMirrorRoadsoftModuleManager manager, IRoadsoftShapeDBSet shapeSet)
        {
            return (o, args) =>
            {
                try
                {
                    if (!manager.ViewManager.CurrentView.IsLayerLoaded(shapeSet.RoadsoftLayerType))
                    {
                        manager.LoadLayer(shapeSet.RoadsoftLayerType);
                    }

                    Extent extent = Extent.Empty;

                    if (manager.ViewManager.CurrentView.MapLayers.Contains(RoadsoftLayerType.Road))
                    {
                        MapLayer roadLayer = manager.ViewManager.CurrentView.MapLayers[RoadsoftLayerType.Road];
                        if (!roadLayer.IsSelectionEmpty)
                        {
                            extent = roadLayer.GetSelectionExtent(20d);
                        }
                        else
                        {
                            extent = (Extent) manager.ViewManager.CurrentView.Viewer.VisibleExtent;
                        }
                    }

                    DRAROVEL_ParamsLine paramsLine = new DRAROVEL_ParamsLine()
                    {
                        Color = Color.Gray,
                        OutlineStyle = DRAROVEL_PenStyle.Solid,
                        OutlinePattern = DRAROVEL_BrushStyle.Solid,
                        OutlineColor = Color.Black,
                        OutlineWidth = -5,
                        Style = DRAROVEL_PenStyle.Solid
                    };

                    var layerdefaultparams = new MapPointEdit.MapPointEditConfiguration(true,
                        shapeSet.ShapeLayer.OffsetOptions, paramsLine)
                    {
                        ShapePresentationReference = shapeSet.ShapeLayer.LinearReferenceType,
                        Text = shapeSet.RoadsoftLayerType.Name + " Location"
                    };

                    var mapLayer = (EntityMirrorMapLayer) manager.ViewManager.CurrentView.MapLayers[shapeSet.RoadsoftLayerType];

                    var newMapData = SegmentAddEditPointsForm.AddLine(manager.ViewManager,
                        shapeSet.RoadsoftLayerType,
                        extent, layerdefaultparams);

                    // A null result means nothing was drawn, so nothing is created and the module
                    // is not shown.
                    if (newMapData != null)
                    {
                        manager.CreateDrawnLineShapeAndModel(newMapData, out int newID);

                        manager.ViewManager.CurrentView.ActiveLayer = mapLayer;

                        // Here the second ModuleInfo value is -1, whereas the point path uses 0
                        // when there is no linear reference.
                        var moduleInfo = new ModuleInfo(newID, -1);
                        manager.Show(moduleInfo);
                    }
                }
                catch (Exception e)
                {
                    CommonUtils.DisplayException(e);
                }
            };
        }


        /// <summary>
        /// The caller owns newObj; this overload saves it but never disposes it. Create runs first
        /// so newID can key the references. The ILinkAsset and IPolygonAsset blocks are independent
        /// ifs, so a type implementing both gets both references, each followed by its own
        /// dBSet.Update. The shape is added last.
        /// </summary>
        public static void CreateDrawnLineShapeAndModel(
            this EntityMirrorRoadsoftModuleManager manager,
            SegmentAddEditPointsData data,
            object newObj,
            out int newID
        )
        {
            //Create the new model
            IRoadsoftShapeDBSet dBSet = manager.DBSet;
            EntityMirrorMapLayer mapLayer = (EntityMirrorMapLayer) manager.MapLayer;

            newID = dBSet.Create(newObj);
            
            var networkAtt = dBSet.EntityInitializer.Type.GetCustomAttribute<LinearNetworkComponentAttribute>();
            // rsNetwork can be null when no built-in network matches the attribute's ID; it is
            // stored as-is on whichever reference is built below.
            var rsNetwork = RoadsoftNetwork.BuiltinNetworks.FirstOrDefault(network => network.ID == networkAtt.LinearNetworkID);

            if (newObj is ILinkAsset)
            {
                var newLineObj = newObj as ILinkAsset;
                
                //Calculate distance
                Length calculatedLength = Length.FromDouble(
                    VELVATEC.Tatuk.Convert.Measurement(((DRAROVEL_ShapeArc) data.Shape).Length(), mapLayer.GetUnits(),
                        TatukUtils.UnitsMeters),
                    GlobalLengthUnit.Meters);

                calculatedLength = calculatedLength.ToNewUnits((GlobalLengthUnit) newLineObj.CalculatedLengthUnit.ID);

                newLineObj.CalculatedLength = (double) calculatedLength.Magnitude;

                // The reference gets CorridorID 0, offset 0, an empty RefPointID and -1 for
                // LinkID, BMP and EMP. Its CalculatedLength is rounded to three decimals, so
                // 1234.56789 becomes 1234.568, while the entity's CalculatedLength keeps full
                // precision.
                LineSingleLinkReference newLSLRef = new LineSingleLinkReference
                {
                    AssetID = newID,
                    LayerTypeID = dBSet.RoadsoftLayerType.ID,
                    LinkID = -1,
                    BMP = -1,
                    RefPointID = string.Empty,
                    Network = rsNetwork,
                    OffsetPosition = (short) 0,
                    CorridorID = 0,
                    CalculatedLength = (double) (Math.Round(calculatedLength.Magnitude, 3)),
                    EMP = -1
                };

                DALRINOR.Roadsoft.Shared.PCL.SharedDAL.OM.Network.LineSingleLinkReference.Create(newLSLRef);

                // The entity is linked to the reference only after the reference row exists, then
                // saved with Update.
                newLineObj.LineReference = newLSLRef;
                dBSet.Update(newObj);
            }

            if (newObj is IPolygonAsset)
            {
                var newPolObj = (IPolygonAsset) newObj;

                // The polygon reference is marked GPS-located with latitude and longitude both 0
                // and the resolved network.
                PolygonReference newPolyRef = new PolygonReference
                {
                    AssetID = newID,
                    LayerTypeID = dBSet.RoadsoftLayerType.ID,
                    IsGPSLocated = true,
                    Latitude = 0,
                    Longitude = 0,
                    Network = rsNetwork
                };

                DALRINOR.Roadsoft.Shared.PCL.SharedDAL.OM.Network.PolygonReference.Create(newPolyRef);

                newPolObj.PolygonReference = newPolyRef;
                dBSet.Update(newObj);
            }

            // The map shape is added only after every record is saved, keyed by newID. The
            // deselect below finds it again through GetShapeByAssetID, using the ID's string form.
            mapLayer.AddOrEditShape(data.Shape, newID, "Undefined");

            if (manager.ViewManager.CurrentView.ActiveLayer != mapLayer)
            {
                DRAROVEL_Shape shape = mapLayer.GetShapeByAssetID(newID.ToString());
                mapLayer.DeselectShape(shape);
            }
        }
        
        /// <summary>
        /// Creates the entity from manager.DBSet's type, delegates all persistence and map work to
        /// the other overload, and then disposes the instance, so ownership ends here.
        /// </summary>
        public static void CreateDrawnLineShapeAndModel(this EntityMirrorRoadsoftModuleManager manager, SegmentAddEditPointsData data, out int newID)
        {
            object newObj = Activator.CreateInstance(manager.DBSet.EntityInitializer.Type);
            manager.CreateDrawnLineShapeAndModel(data,newObj,out newID);

            if (newObj is IDisposable)
            {
                ((IDisposable) newObj).Dispose();
            }

        }

        /// <summary>
        /// Wraps manager.ShowReports so that any exception it raises is shown in a dialog instead
        /// of escaping the menu click.
        /// </summary>
        public static EventHandler ShowReportsEventHandler(
            this EntityMirrorRoadsoftModuleManager manager,
            IRoadsoftShapeDBSet shapeSet
        )
        {
            return (o, args) =>
            {
                try
                {
                    manager.ShowReports();
                }
                catch (Exception e)
                {
                    CommonUtils.DisplayException(e);
                }
            };
        }

    }
}
