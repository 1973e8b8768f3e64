/*
 * Builds the map editing tools for a set of mirrored modules and the callback that saves a shape
 * edited on the map. The constructor subscribes to map selection changes, then sorts the modules
 * by linear reference type into point, line and polygon lists. Each module then adds an add
 * feature and an edit feature to the shared map feature collection. Line modules whose layer type
 * is not the custom line type also get an add-line-from-selections tool and an edge node tool.
 * Edit features call UpdateShapeAndReference, which holds the suppressor raised while it rewrites
 * the shape, saves the reference and restores the selection. Dispose removes the selection
 * handler.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Forms;
using DALRINOR.Common.DB.PCL;
using DALRINOR.Common.Extensions.PCL;
using static DALRINOR.Roadsoft.Custom.OM.PCL.App;
using DALRINOR.Roadsoft.Shared.PCL;
using DALRINOR.Roadsoft.Shared.PCL.EntityMirroring;
using LorlaRel.RENNORIX;
using LorlaRel.RENNORIX.WinForms;
using VELVATEC.Tatuk;

namespace VELVATEC.Roadsoft.Core.EntityMirroring
{
    public class MapEditorTools : IDisposable
    {
        private readonly List<BuiltinMapLayer> _LayersOnMinimap;
        private readonly ObservableCollection<IToggleableFeature> _MapFeatures;
        private readonly EnsureShapeVisibleEventSuppressor _MapLayerShapeChangeUpdateSuppressor;
        private readonly IMapSelectionChangedNotifier _MapSelectionNotifier;
        private readonly ToolStrip _MapToolStrip;
        private readonly IEnumerable<EntityMirrorRoadsoftModuleManager> _Modules;
        private readonly Action<RoadsoftLayerType, int> _SelectShapeInModule;
        private readonly SelectedShapeNotifier _ShapeSelectionNotifier;
        private readonly DRAROVEL_ViewerWnd _Viewer;
        private readonly List<EntityMirrorRoadsoftModuleManager> _LineModules = new();
        private readonly List<EntityMirrorRoadsoftModuleManager> _PointModules = new();
        private readonly List<EntityMirrorRoadsoftModuleManager> _PolygonModules = new();


        public MapEditorTools(DRAROVEL_ViewerWnd viewer, IMapSelectionChangedNotifier mapSelectionNotifier,
            IEnumerable<EntityMirrorRoadsoftModuleManager> modules, List<BuiltinMapLayer> layersOnMinimap,
            ToolStrip mapToolStrip, SelectedShapeNotifier shapeSelectionNotifier,
            EnsureShapeVisibleEventSuppressor mapLayerShapeChangeUpdateSuppressor,
            ObservableCollection<IToggleableFeature> mapFeatures, Action<RoadsoftLayerType, int> selectShapeInModule)
        {
            _Viewer = viewer;
            _MapSelectionNotifier = mapSelectionNotifier;
            _Modules = modules;
            _LayersOnMinimap = layersOnMinimap;
            _MapToolStrip = mapToolStrip;
            _ShapeSelectionNotifier = shapeSelectionNotifier;
            _MapLayerShapeChangeUpdateSuppressor = mapLayerShapeChangeUpdateSuppressor;
            _MapFeatures = mapFeatures;
            _SelectShapeInModule = selectShapeInModule;
            _MapSelectionNotifier.MapSelectionChanged += _MapSelectionNotifier_MapSelectionChanged;
            InitializeTools();
        }

        /// <summary>
        /// Forwards to the explicit implementation, so a call through the class and a call through
        /// IDisposable both unsubscribe.
        /// </summary>
        public void Dispose() => ((IDisposable)this).Dispose();

        #region private functions

        void IDisposable.Dispose() => _MapSelectionNotifier.MapSelectionChanged -= _MapSelectionNotifier_MapSelectionChanged;

        private void InitializeTools()
        {
            // Must run first, because the loops below read the three lists it fills; an
            // unsupported reference type throws here and stops construction.
            OrganizeModules();

            // First throws InvalidOperationException when no modules are given; the temporary
            // shape image comes only from the first module's layer.
            var imgStack =
                _Modules.First().DBSet.ShapeLayer.ImageProvider.GetImage(
                    new ImageTagStack(RoadsoftMapTags.MapTemporaryShape));

            // This one helper is passed to every add feature below and is also registered as a
            // feature itself.
            var editToggleableFeature = _Viewer.TemporaryShapeHelper(_LayersOnMinimap, imgStack);

            _MapFeatures.Add((IToggleableFeature)editToggleableFeature);
            // The intersection and framework segment layers are loaded once, added to the viewer,
            // and shared by every edit feature.
            var iLoad = IntersectionMapLayer.Load(_Modules.First().ViewManager.CurrentView);
            iLoad.AddLayerToViewer(_Viewer);
            var fsl = BuiltinMapLayer.Load(RoadsoftLayerType.FrameworkSegment);
            fsl.AddLayerToViewer(_Viewer);

            // Each point module contributes its add feature and then its edit feature, in that
            // order.
            foreach (var module in _PointModules)
            {
                IToggleableFeature feature = module.InitializeAddPointFeature(editToggleableFeature, _MapToolStrip, _SelectShapeInModule);
                _MapFeatures.Add(feature);

                feature = module.InitializeEditPointFeature(_Viewer, _MapToolStrip, _ShapeSelectionNotifier,
                    iLoad, fsl, UpdateShapeAndReference);
                _MapFeatures.Add(feature);
            }

            foreach (var lineModule in _LineModules)
            {
                IToggleableFeature
                    feature = lineModule.InitializeAddLineFeature(editToggleableFeature, _MapToolStrip,
                        _SelectShapeInModule);
                _MapFeatures.Add(feature);

                // First throws InvalidOperationException when no minimap layer has this module's
                // layer type, which ends initialization at this point.
                _LayersOnMinimap.First(lr => lr.RSLayerType == lineModule.RSLayerType);

                feature = lineModule.InitializeEditLineFeature(_Viewer, _MapToolStrip, _ShapeSelectionNotifier,
                    iLoad, fsl, UpdateShapeAndReference);
                _MapFeatures.Add(feature);
            }

            foreach (var polyModule in _PolygonModules)
            {
                IToggleableFeature
                    feature = polyModule.InitializeAddPolyFeature(editToggleableFeature, _MapToolStrip,
                        _SelectShapeInModule);
                _MapFeatures.Add(feature);

                _LayersOnMinimap.First(lr => lr.RSLayerType == polyModule.RSLayerType);

                feature = polyModule.InitializeEditPolygonFeature(_Viewer, _MapToolStrip, _ShapeSelectionNotifier,
                    iLoad, fsl, UpdateShapeAndReference);
                _MapFeatures.Add(feature);
            }

            // Points and polygons together are the candidate shapes that a line can be associated
            // with.
            var pointAndPolyModules = new List<EntityMirrorRoadsoftModuleManager>();
            pointAndPolyModules.AddRange(_PointModules);
            pointAndPolyModules.AddRange(_PolygonModules);
            // The custom line layer type is left out here, so it gets only the add and edit
            // features from the loop above.
            foreach (var lineModule in _LineModules.Where(module => module.RSLayerType != CustomLine.DBContext.CustomLine.RoadsoftLayerType))
            {
                // The associations are found once per line module and given to both of its tools.
                var associatedModules = lineModule.FindAssociations(pointAndPolyModules);
                IToggleableFeature
                    feature = lineModule.InitializeAddLineFromLayerSelections(_MapSelectionNotifier, _Viewer,
                        _MapToolStrip, _SelectShapeInModule, pointAndPolyModules, _MapLayerShapeChangeUpdateSuppressor,
                        associatedModules, _LayersOnMinimap);
                _MapFeatures.Add(feature);

                feature = lineModule.ManageEdgeNodesTool(pointAndPolyModules, _MapSelectionNotifier, _MapToolStrip,
                    associatedModules, _LayersOnMinimap);
                _MapFeatures.Add(feature);
            }
        }
        /// <summary>
        /// Edit callback: writes the new shape into the module's layer under the asset's existing
        /// UID, copies the new reference into the module's current selection and saves it, then
        /// reselects the shape on both layers and brings it into view.
        /// </summary>
        private void UpdateShapeAndReference(RoadsoftLayerType layerType, IMirrorableShapeEntity asset, DRAROVEL_Shape newShape,
            LinearReference linearReference)
        {
            // Each of these First calls throws when no module or minimap layer matches layerType.
            var targetModule = _Modules.First(mod => mod.RSLayerType == layerType);
            var layer = (BuiltinMapLayer)targetModule.MapLayer;
            var layerOnMap = _LayersOnMinimap.First(lr => lr.RSLayerType == layerType);

            // Raised before any layer change and lowered only after EnsureShapeVisible, right
            // before the stored action runs.
            _MapLayerShapeChangeUpdateSuppressor.IsSuppressed = true;

            // Get the original shape before removing it
            var originalShape = ((DRAROVEL_LayerVector)layer.DRAROVELLayer).GetShape(layer.GetUIDForID(asset.ID.ToString()));

            // Records whether the asset was selected on the minimap so that selection can be put
            // back afterwards with the new shape.
            var selected = _MapSelectionNotifier.RemoveShapeSelection((DRAROVEL_LayerVector)(MapLayer)layerOnMap, asset.ID);
            // Reuses the asset's current UID and the Label field of the original shape, which is
            // why the original must be read before this call.
            var shapeUID = layer.AddOrEditShape(newShape.CreateCopy(), asset.ID, layer.GetUIDForID(asset.ID.ToString()), (originalShape.GetField("Label")).ToSafeString());
            // Read after the edit, so this is the shape that the restored selection will point to.
            var minimapShape = layer.GetShapeByAssetID(asset.ID.ToString());
            layerOnMap.DRAROVELLayer.RevertAll();
            // The lock returned here is released when the block ends; the reference is copied
            // before Save so that the saved record holds the new reference.
            using (targetModule.ModuleSelectionManager.BeginSelectionEventLock())
            {
                linearReference.CopyTo(targetModule.CurrentSelection.LinearReference);
                targetModule.CurrentSelection.Save();
                layer.SelectShape(shapeUID);

                layer.Update();

                // The corridor comes from the asset's own reference, not from the linearReference
                // argument.
                targetModule.ModuleSelectionManager.SetSelection(asset.LinearReference.CorridorID, asset.ID);
            }

            // Set after the lock has ended, with the selection that was just saved.
            _ShapeSelectionNotifier.SelectedShape = targetModule.CurrentSelection; 

            // Only a shape that was selected before the edit is selected again.
            if (selected)
            {
                _MapSelectionNotifier.AddShapeSelection((DRAROVEL_LayerVector)(MapLayer)layerOnMap, minimapShape);
            }

            layerOnMap.SelectShape(layer.GetUIDForID(targetModule.CurrentSelection.ID.ToString()));

            _MapLayerShapeChangeUpdateSuppressor.EnsureShapeVisible(
                layer.GetUIDForID(targetModule.CurrentSelection.ID.ToString()), targetModule.RSLayerType);
            // Lowering first and then running the action lets the most recent stored event run
            // without suppression, before the viewer redraws.
            _MapLayerShapeChangeUpdateSuppressor.IsSuppressed = false;
            _MapLayerShapeChangeUpdateSuppressor.ExecuteMostRecentEventState();
            ((DRAROVEL_Viewer)_Viewer).Update();
        }

        private void _MapSelectionNotifier_MapSelectionChanged(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Sorts modules into Points, Lines, and Polygons.
        /// </summary>
        private void OrganizeModules()
        {
            // Clearing makes the sort start from empty, so calling it again does not add any
            // module twice.
            _PointModules.Clear();
            _LineModules.Clear();
            _PolygonModules.Clear();

            foreach (var module in _Modules)
            {
                // For example, a module with LinearReferenceType.SegmentWithinLink goes to the
                // line list, and any type not listed throws ArgumentOutOfRangeException.
                switch (module.DBSet.ShapeLayer.LinearReferenceType)
                {
                    case LinearReferenceType.PointAsPoint:
                    case LinearReferenceType.PointAsPerpendicularLine:
                        _PointModules.Add(module);
                        break;

                    case LinearReferenceType.SegmentSpanningLinks:
                    case LinearReferenceType.SegmentWithinLink:
                        _LineModules.Add(module);
                        break;

                    case LinearReferenceType.Polygon:
                        _PolygonModules.Add(module);
                        break;

                    default:
                        throw new ArgumentOutOfRangeException();
                }
            }
        }
        #endregion
    }




}
