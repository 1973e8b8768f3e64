using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DALRINOR.Common.DB.PCL;
using DALRINOR.Common.Utils;
using DALRINOR.Roadsoft.Shared.PCL;
using DALRINOR.Roadsoft.Shared.PCL.EntityMirroring;
using LorlaRel.RENNORIX;
using LorlaRel.RENNORIX.WinForms;
using VELVATEC.Roadsoft.Shared.OM;
using VELVATEC.Tatuk;

namespace VELVATEC.Roadsoft.Core.EntityMirroring
{
    /// <summary>
    /// A collection of extension methods for adding new features to
    /// a RoadsoftModuleManager
    /// </summary>
    public static class ModuleManagerAddShapeExtensions
    {
        
        /// <summary>
        /// Dispose only raises Disposed. Each Initialize method handles that event by taking its
        /// button off the tool strip, so disposing the returned toggle is how a feature is switched
        /// off. Category is always Add.
        /// </summary>
        private class FeatureToggle : IToggleableFeature
        {
            public FeatureToggle(string name, string description, Image image)
            {
                Name = name;
                Description = description;
                Image = image;
            }

            public void Dispose()
            {
                OnDisposed();
            }

            public event EventHandler Disposed;

            public string Description { get; }

            public string Name { get; }

            public ToggleableFeatureCategory Category
            {
                get
                {
                    return ToggleableFeatureCategory.Add;
                }
            }

            public Image Image { get; }

            protected virtual void OnDisposed()
            {
                Disposed?.Invoke(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Builds a single-part, two-point line from shp1 toward shp2. Each end is the point on one
        /// shape nearest to the other shape's centroid, so for two point shapes the ends are the
        /// points themselves.
        /// </summary>
        private static DRAROVEL_ShapeArc CreateLineBetweenShapes(DRAROVEL_Shape shp1, DRAROVEL_Shape shp2)
        {
            //This draws a line between the point on each shape that is closest
            //to the centroid of the other shape

            DRAROVEL_Point point1 = shp1.Centroid();
            DRAROVEL_Point point2 = shp2.Centroid();
            DRAROVEL_Point extPoint1 = new();
            DRAROVEL_Point extPoint2 = new();

            // The nearest point is written into extPoint1 through ref, and that point, not the
            // returned distance, becomes the line's end.
            double distance1 = shp1.Distance2Part(point2, 0, 0, ref extPoint1);
            double distance2 = shp2.Distance2Part(point1, 0, 0, ref extPoint2);

            DRAROVEL_ShapeArc line2 = new();
            // A part has to exist before points are added. The point order fixes the line's
            // direction from shp1 to shp2.
            line2.AddPart();
            line2.AddPoint(extPoint1);
            line2.AddPoint(extPoint2);

            return line2;
        }

        /// <summary>
        /// Intializes a tool strip button for managing the nodes associated with an edge.
        /// Enabled when two nodes and one edge are selected.
        /// Is disabled otherwise.
        /// </summary>
        public static IToggleableFeature ManageEdgeNodesTool(this EntityMirrorRoadsoftModuleManager manager, List<EntityMirrorRoadsoftModuleManager> triggerModules, IMapSelectionChangedNotifier selectionNotifier, ToolStrip mapToolStrip, Dictionary<RoadsoftLayerType, AssetAssociationRelationship> configs, List<BuiltinMapLayer> miniMapLayers)
        {
            var drawingimage = manager.DBSet.ShapeLayer.ImageProvider;
            var imageStack = new ImageTagStack(ImageTag.Tags.Size48x48, ImageTag.Tags.Actions.Link);
            var mgrImage = drawingimage.GetImage(imageStack);

            //button to manage asset association
            var manageEdgeNodesButton = new ToolStripButton()
            {
                Checked = true,
                CheckState = CheckState.Checked,
                Image = mgrImage,
                ImageTransparentColor = Color.Magenta,
                Margin = new Padding(4),
                Name = "_ManageEdgeNode",
                Size = new Size(36, 36),
                ToolTipText = "Manage Edge/Node For " + manager.Name
            };

            //enabled when two nodes and one edge are selected
            void UpdateButtons()
            {
                var enabled = false;
                var shapesInAllNodeModules = new List<Tuple<EntityMirrorRoadsoftModuleManager, int>>();
                foreach (var tm in triggerModules)
                {
                    var shapes =
                        from shape in
                            selectionNotifier.LayerSelections((DRAROVEL_LayerVector)tm.MapLayer.DRAROVELLayer)
                        select Tuple.Create(tm, shape);
                    shapesInAllNodeModules.AddRange(shapes);
                }
                int shpCnt = shapesInAllNodeModules.Count();
                // Two node selections in total across the trigger modules, which may both be in
                // one module, plus exactly one selection in this module's own layer.
                if (shpCnt == 2)
                {
                    int selShpFromEdgeModule = selectionNotifier.LayerSelections((DRAROVEL_LayerVector)manager.MapLayer.DRAROVELLayer).Count();
                    if (selShpFromEdgeModule == 1)
                    {
                        enabled = true;
                    }
                }
                manageEdgeNodesButton.Enabled = enabled;
            }

            //update buttons when selection is changed
            selectionNotifier.MapSelectionChanged += (sender, e) => UpdateButtons();
            // Run once now so the button starts in the right state before any selection change.
            UpdateButtons();

            //add button event handler
            manageEdgeNodesButton.Click += delegate (object sender, EventArgs args)
            {
                try
                {

                    // The selection is read again at click time. If it no longer has two nodes and
                    // one edge, the click does nothing.
                    List<Tuple<EntityMirrorRoadsoftModuleManager, int>> shapesInAllNodeModules = new();

                    foreach (var tm in triggerModules)
                    {
                        var shapes =
                            from shape in
                                selectionNotifier.LayerSelections((DRAROVEL_LayerVector)tm.MapLayer.DRAROVELLayer)
                            select Tuple.Create(tm, shape);
                        shapesInAllNodeModules.AddRange(shapes);
                    }

                    //if there are two nodes and one edge selected, show the association form
                    var nodeCount = shapesInAllNodeModules.Count();
                    if (nodeCount == 2)
                    {
                        var edgeSelections = selectionNotifier.LayerSelections((DRAROVEL_LayerVector)manager.MapLayer.DRAROVELLayer);
                        if (edgeSelections.Count() == 1)
                        {
                            // With exactly two entries, First and Last are the two nodes, ordered
                            // by triggerModules and then by selection order within a layer.
                            var node1 = shapesInAllNodeModules.First();
                            var node2 = shapesInAllNodeModules.Last();
                            ShowModelAssociationForm(node1.Item1, node1.Item2, node2.Item1, node2.Item2, manager,
                                edgeSelections.First(), configs, miniMapLayers);
                        }
                    }
                }
                catch (Exception ex)
                {
                    CommonUtils.DisplayException(ex);
                }
            };

            //add the add button to map viewer's tool strip
            mapToolStrip.Items.Add(manageEdgeNodesButton);

            //the button we are going to return
            var name = "Manage Edge/Node Relationship For " + manager.Name;
            var desc = "Enables a button to manage nodes associated with an edge in the " + manager.Name + " module when there are two points/polygons selected and one edge or line.";
            var toggleableFeature = new FeatureToggle(name, desc, mgrImage);

            //when done, dispose of the button
            toggleableFeature.Disposed += delegate (object sender, EventArgs args)
            {
                //remove button from tool strip
                if (mapToolStrip.Items.Contains(manageEdgeNodesButton))
                {
                    mapToolStrip.Items.Remove(manageEdgeNodesButton);
                }
            };

            return toggleableFeature;
        }

        /// <summary>
        /// The node and edge numbers are map-layer UIDs, and the edge UID is turned into an entity
        /// ID before it is retrieved.
        /// </summary>
        private static void ShowModelAssociationForm(EntityMirrorRoadsoftModuleManager nodeMod1, int nodeUID1, EntityMirrorRoadsoftModuleManager nodeMod2, int nodeUID2, EntityMirrorRoadsoftModuleManager edgeMod, int edgeUID, Dictionary<RoadsoftLayerType, AssetAssociationRelationship> configs, List<BuiltinMapLayer> miniMapLayers)
        {
            EntityMirrorMapLayer edgeLayer = ((EntityMirrorMapLayer)edgeMod.MapLayer);
            var edgeID = edgeLayer.GetIDForUID(edgeUID);
            ILinkableEdge edge =
                (ILinkableEdge)((IDBSet)edgeMod.DBSet).Retrieve(edgeID);

            List<LinkableNodeViewModel> avms = new();
            // Unlike the add-between path, a node module with no config entry still gets a view
            // model, with Config left at null.
            configs.TryGetValue(nodeMod1.RSLayerType, out var nodeConfig1);
            configs.TryGetValue(nodeMod2.RSLayerType, out var nodeConfig2);
            avms.Add(new LinkableNodeViewModel()
            {
                EdgeModule = edgeMod,
                Config = nodeConfig1,
                NodeModule = nodeMod1,
                NodeUID = nodeUID1,
            });
            avms.Add(new LinkableNodeViewModel()
            {
                EdgeModule = edgeMod,
                Config = nodeConfig2,
                NodeModule = nodeMod2,
                NodeUID = nodeUID2,
            });

            // The association view model is disposed on every path, including cancel.
            using var avm = GetEdgeNodeModels(avms, edge);

            if (ModelAssociationForm.Show(avm) == DialogResult.OK)
            {
                avm.SaveModels();
                // The edge must be selected before OnShapeAddedOrEdited runs, because the refresh
                // reads CurrentModuleSelectionUID from the module.
                edgeMod.ModuleSelectionManager.SetSelection((PR)((IMirrorableShapeEntity)edge).LinearReference.CorridorID, ((IEntityModel)edge).ID);
                ((IDisposable)edge).Dispose();
                ((BuiltinMapLayer)edgeMod.MapLayer).OnShapeAddedOrEdited(edgeMod.CurrentModuleSelectionUID);

                //This is only in place to make the requested changes simple and obvious
                foreach (BuiltinMapLayer ml in miniMapLayers)
                {
                    // Mini map layers are matched by name, and only the first match is refreshed.
                    if (ml.Name.Equals(edgeMod.MapLayer.Name))
                    {
                        ml.OnShapeAddedOrEdited(edgeMod.CurrentModuleSelectionUID);
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Initializes a tool strip button that can add two DRAROVEL_Shapes
        /// on separate GIS layers to create a third DRAROVEL_shape on that third
        /// GIS layer.
        /// </summary>
        /// <param name="actuatedModule">The module that corresponds to the GIS layer
        /// for DRAROVEL_Shapes that will be the result of the provided tool button.</param>
        /// <param name="viewer">The viewer for the map.</param>
        /// <param name="mapToolStrip">The tool strip of the map.</param>
        /// <param name="selectShapeInModule">A delegate to set the selection to the ShapeID of
        /// a certain module.</param>
        /// <param name="triggerModules">The modules that correspond to the GIS layers
        /// for DRAROVEL_Shapes that will be tool button inputs.
        /// </param>
        /// <param name="ensureShapeVisibleEventSuppressor">Suppresses the RoadsoftModuleSelectionManager's SelectionChanged event.</param>
        public static IToggleableFeature InitializeAddLineFromLayerSelections(
            this EntityMirrorRoadsoftModuleManager actuatedModule,
            IMapSelectionChangedNotifier selectionNotifier,
            DRAROVEL_ViewerWnd viewer,
            ToolStrip mapToolStrip,
            Action<RoadsoftLayerType, int> selectShapeInModule,
            IEnumerable<EntityMirrorRoadsoftModuleManager> triggerModules,
            IEventSuppressor ensureShapeVisibleEventSuppressor,
            Dictionary<RoadsoftLayerType, AssetAssociationRelationship> associationConfigs,
            List<BuiltinMapLayer> miniMapLayers)
        {
            var drawingImage = actuatedModule.DBSet.ShapeLayer.ImageProvider;
            var imageStack = new ImageTagStack(ImageTag.Tags.Actions.Add, ImageTag.Tags.Size48x48);
            var addImg = drawingImage.GetImage(imageStack);

            //add button
            var addButton = new ToolStripButton()
            {
                Checked = true,
                CheckState = CheckState.Checked,
                Image = addImg,
                ImageTransparentColor = Color.Magenta,
                Margin = new Padding(4),
                Name = "_Add",
                Size = new Size(36, 36),
                ToolTipText = "Add " + actuatedModule.Name + " Between Selections"
            };

            //valid when exactly two shapes are selected across the trigger modules
            bool DetectIfValidSelections(bool returnShapes,
                out EntityMirrorRoadsoftModuleManager shp1Module, out DRAROVEL_Shape shp1,
                out EntityMirrorRoadsoftModuleManager shp2Module, out DRAROVEL_Shape shp2)
            {
                // The out values must be set on every path. They stay null when the selection is
                // invalid or returnShapes is false.
                shp1 = null;
                shp1Module = null;
                shp2 = null;
                shp2Module = null;

                var selectedShapes = new List<Tuple<EntityMirrorRoadsoftModuleManager, int>>();
                foreach (var tm in triggerModules)
                {
                    var shapes =
                        from shape in
                            selectionNotifier.LayerSelections((DRAROVEL_LayerVector)tm.MapLayer.DRAROVELLayer)
                        select Tuple.Create(tm, shape);
                    selectedShapes.AddRange(shapes);
                }

                // Exactly two selections across all trigger modules combined. Both may come from
                // the same module, and three or more give false.
                if (selectedShapes.Count != 2)
                {
                    return false;
                }

                // Shapes are only fetched on request, so the selection-change checks never look
                // them up.
                if (returnShapes)
                {
                    shp1Module = selectedShapes.First().Item1;
                    shp1 = ((DRAROVEL_LayerVector)shp1Module.MapLayer.DRAROVELLayer).GetShape(selectedShapes.First().Item2);
                    shp2Module = selectedShapes.Last().Item1;
                    shp2 = ((DRAROVEL_LayerVector)shp2Module.MapLayer.DRAROVELLayer).GetShape(selectedShapes.Last().Item2);
                }

                return true;
            }

            // This button is hidden rather than disabled when the selection does not fit.
            addButton.Visible = DetectIfValidSelections(false,
                out _,
                out _,
                out _,
                out _);

            selectionNotifier.MapSelectionChanged += delegate (object sender, EventArgs e)
            {
                addButton.Visible = DetectIfValidSelections(false,
                    out _,
                    out _,
                    out _,
                    out _);
            };

            //add button event handler
            addButton.Click += delegate (object sender, EventArgs args)
            {
                try
                {
                    // Suppression is switched on before any shape is created or selected. On
                    // success it is cleared and the latest held state is replayed once, so the
                    // viewer reacts only to the final selection.
                    ensureShapeVisibleEventSuppressor.IsSuppressed = true;
                    // The check runs again with returnShapes set in order to fetch the two shapes.
                    // If the selection no longer holds exactly two, shp1 and shp2 stay null, the
                    // next call throws, and the catch below shows the error.
                    addButton.Enabled = DetectIfValidSelections(true,
                        out EntityMirrorRoadsoftModuleManager shp1Module, out DRAROVEL_Shape shp1,
                        out EntityMirrorRoadsoftModuleManager shp2Module, out DRAROVEL_Shape shp2);

                    // This line is used only as geometry for the new edge entity. It is not added
                    // to any layer here.
                    var dummyLine = CreateLineBetweenShapes(shp1, shp2);


                    var data = new SegmentAddEditPointsData(dummyLine);


                    // A new, unsaved edge of the module's entity type is handed to the association
                    // form before anything is stored.
                    var edge = (ILinkableEdge)Activator.CreateInstance(((IDBSet)actuatedModule.DBSet).EntityInitializer.Type);

                    AssetAssociationRelationship nodeConfig1, nodeConfig2;
                    List<LinkableNodeViewModel> avms = new();
                    // A node whose module has no association config is left out, so the form may
                    // receive two, one or no entries.
                    if (associationConfigs.TryGetValue(shp1Module.RSLayerType, out nodeConfig1))
                    {
                        avms.Add(new LinkableNodeViewModel()
                        {
                            EdgeModule = actuatedModule,
                            Config = nodeConfig1,
                            NodeModule = shp1Module,
                            NodeUID = (int)shp1.Uid,
                        });
                    }

                    if (associationConfigs.TryGetValue(shp2Module.RSLayerType, out nodeConfig2))
                    {
                        avms.Add(new LinkableNodeViewModel()
                        {
                            EdgeModule = actuatedModule,
                            Config = nodeConfig2,
                            NodeModule = shp2Module,
                            NodeUID = (int)shp2.Uid,
                        });
                    }

                    using var avm = GetEdgeNodeModels(avms, edge);

                    if (ModelAssociationForm.Show(avm) == DialogResult.OK)
                    {
                        // The edge shape and its model are only created after OK, so cancelling
                        // stores nothing.
                        ModuleManagerAddEditShapeEventHandlerBuilder.CreateDrawnLineShapeAndModel(actuatedModule, data, edge, out int uid);

                        avm.SaveModels();
                        ((IDisposable)edge).Dispose();

                        //At this point, the shape has already been added to the module, overriding
                        //the RSModuleManager.SetSelection may not always be desired, instead
                        //selecting the shape in its module via the delegates provided
                        selectShapeInModule(actuatedModule.MapLayer.RSLayerType, uid);

                        ensureShapeVisibleEventSuppressor.IsSuppressed = false;
                        ensureShapeVisibleEventSuppressor.ExecuteMostRecentEventState();

                        //This is only in place to make the requested changes simple and obvious
                        foreach (BuiltinMapLayer ml in miniMapLayers)
                        {
                            if (ml.Name.Equals(actuatedModule.MapLayer.Name))
                            {
                                ml.OnShapeAddedOrEdited(actuatedModule.CurrentModuleSelectionUID);
                                break;
                            }
                        }


                    }
                }
                catch (Exception ex)
                {
                    CommonUtils.DisplayException(ex);
                }
                finally
                {
                    // On cancel or error, suppression is cleared here without replaying the held
                    // event state.
                    ensureShapeVisibleEventSuppressor.IsSuppressed = false;
                }
            };

            //add the add button to map viewer's tool strip
            mapToolStrip.Items.Add(addButton);

            //the button we are going to return
            var name = "Add " + actuatedModule.Name + " Between";
            var desc = "Adds a " + actuatedModule.Name + " between two selections. Selections may be from two point modules, two polygon modules, or one point and one polygon module.";
            var toggleableFeature = new FeatureToggle(name, desc, addImg);

            //when done, dispose of the button
            toggleableFeature.Disposed += delegate (object sender, EventArgs args)
            {
                //remove button from tool strip
                if (mapToolStrip.Items.Contains(addButton))
                {
                    mapToolStrip.Items.Remove(addButton);
                }
            };

            return toggleableFeature;
        }

        /// <summary>
        /// Fills NodeModel on each entry from its map UID and returns the entries with the given
        /// edge. With an empty list, EdgeModel stays null because linkEdge is only set inside the
        /// loop.
        /// </summary>
        private static AssociationViewModel GetEdgeNodeModels(List<LinkableNodeViewModel> avms, ILinkableEdge edge)
        {
            ILinkableEdge linkEdge = null;
            foreach (var avm in avms)
            {
                if (linkEdge == null)
                {
                    linkEdge = edge;
                }

                // The map UID is turned into an entity ID through the layer's ID table. A UID with
                // no row makes Rows[0] throw.
                var nodeID = (int)((EntityMirrorMapLayer)avm.NodeModule.MapLayer).GetIDsForUIDs(new[] { avm.NodeUID }).Rows[0]["ID"];

                var model = (ILinkableNode)((IDBSet)avm.NodeModule.DBSet).Retrieve(nodeID);

                avm.NodeModel = model;
            }

            return new AssociationViewModel()
            {
                Associations = avms,
                EdgeModel = linkEdge
            };
        }

        /// <summary>
        /// Intializes a tool strip button for manually adding a point shape.
        /// Enables addition of a shape when there is a single temporary point.
        /// Is disabled otherwise.
        /// </summary>
        public static IToggleableFeature InitializeAddPointFeature(this EntityMirrorRoadsoftModuleManager manager, ITemporaryEditLayerNotifier scratchShapeManager, ToolStrip mapToolStrip, Action<RoadsoftLayerType, int> selectShapeInModule)
        {

            var drawingimage = manager.DBSet.ShapeLayer.ImageProvider;
            var imageStack = new ImageTagStack(ImageTag.Tags.Actions.Add, ImageTag.Tags.Size48x48);
            var addImg = drawingimage.GetImage(imageStack);

            //defines a button to add the field shape
            var addButton = new ToolStripButton()
            {
                Checked = true,
                CheckState = CheckState.Checked,
                Image = addImg,
                ImageTransparentColor = Color.Magenta,
                Margin = new Padding(4),
                Name = "_Add",
                Size = new Size(36, 36),
                ToolTipText = "Add " + manager.Name
            };

            //enabled when there is exactly one temporary point
            addButton.Enabled = scratchShapeManager.PointCount == 1;

            scratchShapeManager.PointCountChanged += delegate (object sender, EventArgs e)
            {
                addButton.Enabled = scratchShapeManager.PointCount == 1;
            };

            //add button event handler
            addButton.Click += delegate (object sender, EventArgs args)
            {
                try
                {
                    // Lat and Lon come from the first point, read in the viewer's coordinate
                    // system.
                    var tatukShape = scratchShapeManager.PointsAsPoint().CreateCopy();

                    var geoPos = new GeoPosition(tatukShape.GetFirstPoint(), tatukShape.Viewer.Ref.CS);
                    var Lat = geoPos.Latitude;
                    var Lon = geoPos.Longitude;

                    ReferencedPoint myRefPoint;
                    // The referenced point is built against the FrameworkSegment layer. When the
                    // current view has none, one is loaded and added to the viewer for this click
                    // only, and isDefaultFound marks it for removal.
                    var drarovelPointCalibLayers = manager.ViewManager.CurrentView.MapLayers[RoadsoftLayerType.FrameworkSegment];
                    bool isDefaultFound = false;

                    if (drarovelPointCalibLayers == null)
                    {
                        isDefaultFound = true;
                        drarovelPointCalibLayers = BuiltinMapLayer.Load(RoadsoftLayerType.FrameworkSegment);
                        drarovelPointCalibLayers.AddLayerToViewer((DRAROVEL_Viewer)manager.ViewManager.CurrentView.Viewer);
                    }

                    try
                    {
                        try
                        {
                            // The candidate miles are the whole numbers 0 through 12 inclusive, 13
                            // values in all. The list is passed by ref, so the generator may
                            // change it.
                            List<double> milesToTest = new List<double>();
                            for (int x = 0; x <= 12; x++)
                            {
                                milesToTest.Add(x);
                            }

                            using (var refPtGenerator = new VELVATEC.Roadsoft.Shared.ReferencedPointGenerator((VELVATEC.Tatuk.MapLayer)drarovelPointCalibLayers))
                            {
                                var _ = tatukShape.Uid;
                                myRefPoint = refPtGenerator.GetReferencedPoint((DRAROVEL_ShapePoint)tatukShape, ref milesToTest);

                                // RefMP is the signed gap from the point's milepoint to each
                                // intersection, and rows are sorted by its absolute value, so the
                                // first row is the nearest intersection on the same PR number. For
                                // example, a milepoint of 3.25 gives -0.15 against an intersection
                                // at 3.40 and 0.25 against one at 3.00, so the 3.40 row comes
                                // first. Only intersections that also appear in dbo.Intersection
                                // are considered.
                                string SQLSearch = @"SELECT CAST(@Milepoint AS decimal(10,7)) - i.MP as RefMP, i.PtID 
                        FROM FW_Intersection i 
                           INNER JOIN dbo.Intersection userIntersections ON userIntersections.PtID=i.PtID
                        WHERE i.PRNo=@prno AND i.ptType IN (1,9) 
                        ORDER BY Abs(CAST(@Milepoint AS decimal(10,7))-i.MP)";

                                // If no intersection matches, Rows[0] throws. The inner catch then
                                // shows the error, no point is added and the temporary point stays
                                // on the scratch layer.
                                DataRow myRow = DALUtils.Inline.GetDataTable(((IDAL)manager.DBSet).ConnectionProvider
                                    , SQLSearch,
                                    "@Milepoint", myRefPoint.Milepoint,
                                    "@prno", myRefPoint.PR.PRNo).Rows[0];

                                // set reference miles and intersection id from query
                                myRefPoint.ReferenceMiles = decimal.Parse(myRow["RefMP"].ToString());
                                myRefPoint.PtID = myRow["PtID"].ToString();
                            }

                            MapPointEditData data = new MapPointEditData(Lat, Lon, true, myRefPoint, tatukShape);

                            // Use standard add shape functionality.
                            ModuleManagerAddEditShapeEventHandlerBuilder.AddPointShapeToLayer(manager, manager.DBSet, data, out var _, out int uid);
                            // The scratch layer is cleared only after the point has been added, so
                            // a failure leaves the temporary point in place for another try.
                            selectShapeInModule(manager.MapLayer.RSLayerType, uid);
                            scratchShapeManager.ClearScratchLayer();
                        }
                        catch (Exception ex)
                        {
                            CommonUtils.DisplayException(ex);
                        }
                    }
                    finally
                    { 
                        // Only a layer loaded by this handler is removed and disposed. A
                        // FrameworkSegment layer that already belonged to the view is left in
                        // place.
                        if (isDefaultFound == true)
                        {
                            drarovelPointCalibLayers.RemoveLayerFromMap();
                            drarovelPointCalibLayers.Dispose();
                        }

                    }
                }
                catch (Exception ex)
                {
                    // This catches failures before the inner try, such as building the position or
                    // loading the FrameworkSegment layer.
                    CommonUtils.DisplayException(ex);
                }
            };

            //add the add button to map viewer's tool strip
            mapToolStrip.Items.Add(addButton);

            //the button we are going to return
            var name = "Add " + manager.Name;
            var desc = "Enables a button to add a " + manager.Name + " when there is a single temporary point on the map.";
            var toggleableFeature = new FeatureToggle(name, desc, addImg);

            //when done, dispose of the button
            toggleableFeature.Disposed += delegate (object sender, EventArgs args)
            {
                //remove button from tool strip
                if (mapToolStrip.Items.Contains(addButton))
                {
                    mapToolStrip.Items.Remove(addButton);
                }
            };

            return toggleableFeature;
        }

        /// <summary>
        /// Intializes a tool strip button for adding polygon shape using vertexes.
        /// Enables addition of a shape when there are at least three temporary points.
        /// Is disabled otherwise.
        /// </summary>
        public static IToggleableFeature InitializeAddPolyFeature(this EntityMirrorRoadsoftModuleManager manager, ITemporaryEditLayerNotifier scratchShapeManager, ToolStrip mapToolStrip, Action<RoadsoftLayerType, int> selectShapeInModule)
        {
            var drawingimage = manager.DBSet.ShapeLayer.ImageProvider;
            var imageStack = new ImageTagStack(ImageTag.Tags.Actions.Add, ImageTag.Tags.Size48x48);
            var addImg = drawingimage.GetImage(imageStack);

            //defines a button to add the field shape
            var addButton = new ToolStripButton()
            {
                Checked = true,
                CheckState = CheckState.Checked,
                Image = addImg,
                ImageTransparentColor = Color.Magenta,
                Margin = new Padding(4),
                Name = "_Add",
                Size = new Size(36, 36),
                ToolTipText = "Add " + manager.Name
            };

            //enabled when there are at least three temporary points
            addButton.Enabled = scratchShapeManager.PointCount >= 3;

            scratchShapeManager.PointCountChanged += delegate (object sender, EventArgs e) { addButton.Enabled = scratchShapeManager.PointCount >= 3; };

            //add button event handler
            addButton.Click += delegate (object sender, EventArgs args)
            {
                try
                {
                    //result set with area as shape
                    var data = new SegmentAddEditPointsData(scratchShapeManager.PointsAsPolygon().CreateCopy());
                    // The same create-and-select path as lines is used here, with polygon geometry
                    // from the scratch points.
                    ModuleManagerAddEditShapeEventHandlerBuilder.CreateDrawnLineShapeAndModel(manager, data, out int uid);

                    //At this point, the shape has already been added to the module, overriding
                    //the RSModuleManager.SetSelection may not always be desired, instead
                    //selecting the shape in its module via the delegates provided
                    selectShapeInModule(manager.MapLayer.RSLayerType, uid);
                    // Clearing comes last, so a failed add keeps the drawn vertexes.
                    scratchShapeManager.ClearScratchLayer();
                }
                catch (Exception ex)
                {
                    CommonUtils.DisplayException(ex);
                }
            };

            //add the add button to map viewer's tool strip
            mapToolStrip.Items.Add(addButton);

            //the button we are going to return
            var name = "Add " + manager.Name;
            var desc = "Enables a button to add a " + manager.Name + " when there are at least three temporary points on the map.";
            var toggleableFeature = new FeatureToggle(name, desc, addImg);

            //when done, dispose of the button
            toggleableFeature.Disposed += delegate (object sender, EventArgs args)
            {
                //remove button from tool strip
                if (mapToolStrip.Items.Contains(addButton))
                {
                    mapToolStrip.Items.Remove(addButton);
                }
            };

            return toggleableFeature;
        }
        
        /// <summary>
        /// Intializes a tool strip button for adding line shape using vertexes.
        /// Enables addition of a shape when there are at least two temporary points.
        /// Is disabled otherwise.
        /// </summary>
        public static IToggleableFeature InitializeAddLineFeature(this EntityMirrorRoadsoftModuleManager manager, ITemporaryEditLayerNotifier scratchShapeManager, ToolStrip mapToolStrip, Action<RoadsoftLayerType, int> selectShapeInModule)
        {
            var drawingimage = manager.DBSet.ShapeLayer.ImageProvider;
            var imageStack = new ImageTagStack(ImageTag.Tags.Actions.Add, ImageTag.Tags.Size48x48);
            var addImg = drawingimage.GetImage(imageStack);

            //defines a button to add the field shape
            var addButton = new ToolStripButton()
            {
                Checked = true,
                CheckState = CheckState.Checked,
                Image = addImg,
                ImageTransparentColor = Color.Magenta,
                Margin = new Padding(4),
                Name = "_Add",
                Size = new Size(36, 36),
                ToolTipText = "Add " + manager.Name
            };

            //enabled when there are at least two temporary points
            addButton.Enabled = scratchShapeManager.PointCount >= 2;

            scratchShapeManager.PointCountChanged += delegate (object sender, EventArgs e) { addButton.Enabled = scratchShapeManager.PointCount >= 2; };

            //add button event handler
            addButton.Click += delegate (object sender, EventArgs args)
            {
                try
                {
                    //result set with line as shape
                    var data = new SegmentAddEditPointsData(scratchShapeManager.PointsAsLine().CreateCopy());
                    ModuleManagerAddEditShapeEventHandlerBuilder.CreateDrawnLineShapeAndModel(manager, data, out int uid);
                    //At this point, the shape has already been added to the module, overriding
                    //the RSModuleManager.SetSelection may not always be desired, instead
                    //selecting the shape in its module via the delegates provided
                    selectShapeInModule(manager.MapLayer.RSLayerType, uid);
                    // Clearing comes last, so a failed add keeps the drawn vertexes.
                    scratchShapeManager.ClearScratchLayer();
                }
                catch (Exception ex)
                {
                    CommonUtils.DisplayException(ex);
                }
            };

            //add the add button to map viewer's tool strip
            mapToolStrip.Items.Add(addButton);

            //the button we are going to return
            var name = "Add " + manager.Name;
            var desc = "Enables a button to add a " + manager.Name + " when there are at least two temporary points on the map.";
            var toggleableFeature = new FeatureToggle(name, desc, addImg);

            //when done, dispose of the button
            toggleableFeature.Disposed += delegate (object sender, EventArgs args)
            {
                //remove button from tool strip
                if (mapToolStrip.Items.Contains(addButton))
                {
                    mapToolStrip.Items.Remove(addButton);
                }
            };

            return toggleableFeature;
        }

        /// <summary>
        /// identify association models in a module and get the relationship resolvers 
        /// </summary>
        public static Dictionary<RoadsoftLayerType, AssetAssociationRelationship> FindAssociations(
            this EntityMirrorRoadsoftModuleManager edgeModule, List<EntityMirrorRoadsoftModuleManager> nodeModules)
        {
            var configs = new List<AssetAssociationConfiguration>();
            // An edge instance is created only to read the association configuration values held
            // by properties marked with AssetAssociationViewAttribute. Activator.CreateInstance
            // needs a public parameterless constructor on the entity type.
            var edge = Activator.CreateInstance(((IDBSet)edgeModule.DBSet).EntityInitializer.Type);
            foreach (var prop in ((IDBSet)edgeModule.DBSet).EntityInitializer.Type.GetRuntimeProperties())
            {
                if (prop.GetCustomAttribute<AssetAssociationViewAttribute>() != null)
                {
                    configs.Add((AssetAssociationConfiguration)prop.GetValue(edge));
                }
            }
            var relationshipTypeByModuleName = new Dictionary<RoadsoftLayerType, AssetAssociationRelationship>();
            foreach (var assocConfig in configs)
            {
                foreach (var nodeMod in nodeModules)
                {
                    if (nodeMod.DBSet.HasAssociation(assocConfig, out LinkedList<IRelationshipResolver> rel))
                    {
                        AssetAssociationRelationship rlr = new AssetAssociationRelationship
                        {
                            Association = assocConfig,
                            Relationship = rel,
                            NodeModule = nodeMod
                        };
                        // Dictionary.Add throws if two configs match the same node layer type, so
                        // each node module may match at most one association.
                        relationshipTypeByModuleName.Add(nodeMod.RSLayerType, rlr);
                    }

                }
            }
            return relationshipTypeByModuleName;
        }

    }
}
