/*
 * Runs the map annotation module: it supplies the Layer and View menu entry for adding an
 * annotation, opens the annotation list form, and carries out the add and edit flows started from
 * that menu or from the list form's edit event. Both flows run in the same order. They get a point
 * from the user through MapPointEdit, look up a road name if the point was located to a road, and
 * save the annotation record. They then write a shape with the same field values into the
 * annotation map layer and update the map selection. The list form, its map layer and the find
 * form are kept in fields while open and cleared when closed. Errors in either flow are wrapped in
 * CoreException and shown to the user instead of being rethrown.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Windows.Forms;
using LorlaRel.RENNORIX;
using DALRINOR.Roadsoft.Shared.PCL;
using DALRINOR.WinForms.Controls;
using DALRINOR.Common.Utils;
using DALRINOR.Common.DB.PCL;
using DALRINOR.Common.DB.PCL.DALUtils;
using DALRINOR.Common.Extensions.PCL;
using DALRINOR.Common.Logging;
using DALRINOR.Roadsoft.Shared;
using VELVATEC.Roadsoft.Shared;
using SmartPropertyGrid;
using VELVATEC.Roadsoft.Shared.OM;
using DALRINOR.Roadsoft.Shared.PCL.Enums;
using VELVATEC.Tatuk;
using VELVATEC.Roadsoft.Shared.Properties;

namespace VELVATEC.Roadsoft.Core
{
    //Module manager
    public class MapAnnotationModuleManager : ModuleManagerBase
    {
        /// <summary>
        /// Cached list form. IsModuleOpen reports true while it is set, and the FormClosed handler
        /// resets it to null so the next Show builds a new one.
        /// </summary>
        private MapAnnotationListForm _MapAnnotationListForm;
        /// <summary>
        /// Layer the list form was built on, taken from the active layer in Show, so the
        /// selection-info handler can be detached from that same instance when the form closes.
        /// </summary>
        private MapAnnotationMapLayer _MapAnnotationMapLayer;
       
        #region DEBUG

        const bool DEBUG_USE_VB = false;

        #endregion 

        #region ModuleManagerBase Methods

        /// <summary>
        /// Creates the find form on first access and reuses it until it is closed.
        /// </summary>
        protected override Form FindForm
        {
            get
            {
                if (_FindForm == null)
                {
                    // on Map Annotation module menu load create MapAnnotation find form
                    _FindForm = new FindMapAnnotationForm((BuiltinMapLayer)ModuleLayer, new FindFeatureSettings());
                    // Clearing the field on close makes the next access build a new form instead
                    // of returning the closed one.
                    _FindForm.FormClosed += (sender, e) =>
                    {
                        _FindForm = null;
                    };
                }
                return _FindForm;
            }
        }

        public override RoadsoftModuleType ImplementsModule()
        {
            return RoadsoftModuleType.MapAnnotation;
        }

        public override string Name
        {
            get
            {
                return "Map Annotation Module";
            }
        }

        /// <summary>
        /// This module exposes no settings object; callers get null.
        /// </summary>
        public override IModuleSettings Settings
        {
            get
            {
                return null;
            }
        }

        /// <summary>
        /// This module has no lookup manager; callers get null.
        /// </summary>
        public override ILookupManager Lookups
        {
            get
            {
                return null;
            }
        }

        /// <summary>
        /// Add menu handler. It refuses unless the active layer is Road or MapAnnotation, makes
        /// sure ModuleLayer is loaded, and hands off to AddNewMapAnnotation; errors are shown to
        /// the user, not rethrown.
        /// </summary>
        private void AddFeatureMenu_Click(Object sender, EventArgs e)
        {
            try
            {

                // first check to make sure the Active Layer is the Road Layer or the Map Annotation Layer ... the user is
                // only allowed to manage Map Annotation if one of these layers is active.
                if (ViewManager.CurrentView.ActiveLayer.RSLayerType != RoadsoftLayerType.Road
                    && ViewManager.CurrentView.ActiveLayer.RSLayerType != RoadsoftLayerType.MapAnnotation)
                {
                    MessageBox.Show(HostingForm
                        , "To add a Map Annotation, your Active Layer must either be the Road Layer or the Map Annotation Layer."
                        , "Unable to add Map Annotation"
                        , MessageBoxButtons.OK
                        , MessageBoxIcon.Asterisk);
                    return;
                }

                // okay...the Active Layer is valid...make sure we have the internal layer loaded
                // (this would have already been done in the LayersPanel, but...just to make sure)
                if (ModuleLayer == null)
                {
                    SneakyLoadLayer();
                }

                // Checked again after the load attempt, because the layer is not assumed to be
                // usable: a null layer or one being or already disposed stops the add with an
                // error message.
                var vo = ModuleLayer;
                if (vo == null || vo.IsDisposing || vo.IsDisposed)
                {
                    MessageBox.Show(HostingForm
                        , "Cannot add MapAnnotation...unable to load MapAnnotation Layer to Map Viewer."
                        , "Cannot Add MapAnnotation"
                        , MessageBoxButtons.OK
                        , MessageBoxIcon.Error);
                    return;
                }

                AddNewMapAnnotation();



            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex,
                    HostingForm
                    );
            }
            finally
            {
                // Runs on every exit, including the early returns after a message box, so the
                // cursor is reset whatever path was taken.
                HostingForm.Cursor = Cursors.Default;
            }
        }

        // try to load map annotation list form , if it is already loaded show it
        public void ViewAllMapAnnotations_ClickMM()
        {
            try
            {
                // first check to make sure the Active Layer is the Map Annotation Layer ... the user is
                // only allowed to view all Map Annotations if the Map Annotation Layer is active.
                if (ViewManager.CurrentView.ActiveLayer.RSLayerType != RoadsoftLayerType.MapAnnotation)
                {
                    MessageBox.Show(HostingForm,
                        "To view all Map Annotations, your Active Layer must be the Map Annotation Layer.",
                        "Unable to view Map Annotations",
                        MessageBoxButtons.OK,
                        MessageBoxIcon.Asterisk);
                    return;
                }

                // okay...the Active Layer is the Map Annotation Layer...make sure we have the internal layer loaded
                // (this would have already been done in the LayersPanel, but...just to make sure)
                if (ModuleLayer == null)
                {
                    SneakyLoadLayer();
                }

                // Show() either builds and shows the list form or re-shows the cached one;
                // returning inside the try still runs the finally that resets the cursor.
                Show();
                return;

            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex,
                    HostingForm
                    );
            }
            finally
            {
                HostingForm.Cursor = Cursors.Default;
            }

        }

        /// <summary>
        /// Forwards the annotation ID picked in the list form to the edit flow.
        /// </summary>
        private void _MapAnnotationListForm_EditPointEvent(PointEventArgs e)
        {
            try
            {
                EditMapAnnotation(e.ID);
            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex, HostingForm);
            }
        }

        /// <summary>
        /// Detaches the handlers that Show attached and drops the form reference, so IsModuleOpen
        /// turns false and the next Show builds a fresh form.
        /// </summary>
        private void _MapAnnotationModuleDockParent_FormClosed(object sender, FormClosedEventArgs e)
        {
            _MapAnnotationListForm.FormClosed -= _MapAnnotationModuleDockParent_FormClosed;
            _MapAnnotationMapLayer.CustomSelectionInfoActionRequested -= MapAnnotationModuleManager_CustomSelectionInfoActionRequested;
            _MapAnnotationListForm = null;
        }

#endregion

        /// <summary>
        /// Add flow: user picks a point, the record is saved, a matching shape is written to the
        /// annotation layer, and the new shape is selected and shown in the list form. A failing
        /// save throws CoreException, and the outer catch shows it, so later steps do not run.
        /// </summary>
        private void AddNewMapAnnotation()
        {
            try
            {

                DRAROVEL_Shape newShape = null;
                double gpsLongitude = 0;
                double gpsLatitude = 0;

                // Marker is drawn with the active layer's point symbol; the point is not snapped
                // to the road and is presented by linear reference.
                MapPointEdit.MapPointEditConfiguration addMapAnnotationConfig = new MapPointEdit.MapPointEditConfiguration(true, LinearReferenceOffsetOption.LeftCrownLine, new DRAROVEL_ParamsMarker() { Size = -30, Symbol = ViewManager.CurrentView.ActiveLayer.VectorParameters.Point.Symbol }) { SnapShapeToRoad = false, ShapePresentationReference = LinearReferenceType.LinearReference, Text = "Map Annotation Location" };
                
                // get the location of the map annotation from the user
                MapPointEditData addReferencedPoint = MapPointEdit.AddPoint(ViewManager, RoadsoftLayerType.MapAnnotation, addMapAnnotationConfig);
                // see if we should continue on
                if (addReferencedPoint == null)
                {
                    // A null result means the user gave no location, so nothing is saved.
                    return;
                }
                // Defaults stored for a point that is not located to a road. For example, a point
                // placed away from any road is saved with PRNo 0, MP -1 and FWSegID 0.
                // EditMapAnnotation later tests PRNo > 0, so these defaults route it to the
                // shape-based edit.
                int tripPrno = 0;
                decimal tripMp = decimal.MinusOne;
                int tripFwsegId = 0;
                string roadName = "Not Located to Road";
                // check if map annotation was properly located to the road
                if (addReferencedPoint.LinearReferenceData != null)
                {
                    tripPrno = addReferencedPoint.LinearReferenceData.PR.PRNo;
                    tripMp = addReferencedPoint.LinearReferenceData.Milepoint;
                    tripFwsegId = addReferencedPoint.LinearReferenceData.FWSegID;
                    roadName = GetRoadName(tripPrno, tripMp);
                }
                newShape = addReferencedPoint.NewShape.CreateCopy();
                // GPS coordinates are taken only when the point was GPS located; otherwise
                // Latitude and Longitude are saved as 0.
                if (addReferencedPoint.IsGPSLocated)
                {
                    gpsLongitude = addReferencedPoint.GPSLongitude;
                    gpsLatitude = addReferencedPoint.GPSLatitude;
                }
                bool commitSavesToDatabase = false;
                // create new map annotation entry on AdminDB
                var addingMapAnnotationData = new DALRINOR.Roadsoft.Shared.PCL.MapAnnotation();
                try
                {
                    addingMapAnnotationData.CreatedBy = CoreUtils.GlobalUserInfo.UserName;
                    addingMapAnnotationData.FWSegID = tripFwsegId;
                    addingMapAnnotationData.Latitude = (decimal)gpsLatitude;
                    addingMapAnnotationData.Longitude = (decimal)gpsLongitude;
                    addingMapAnnotationData.MP = tripMp;
                    addingMapAnnotationData.Notes = "";
                    addingMapAnnotationData.PRNo = tripPrno;
                    addingMapAnnotationData.RoadName = roadName;
                    addingMapAnnotationData.Title = "";
                    // ID and CreatedDate are read from this object after Save, to fill the ID and
                    // CreatedDate fields of the shape.
                    addingMapAnnotationData.Save();
                    commitSavesToDatabase = true;
                }
                catch (Exception ex)
                {
                    // Throwing here means no shape is written for an unsaved record; the outer
                    // catch shows the message.
                    throw new CoreException("Error saving new Map Annotation. Map Annotation not saved.", ex);
                }
                if (commitSavesToDatabase)
                {
                    // add map annotation to the RSUser map annotation Tatuk layer
                    try
                    {
                        // Loads the annotation layer by its table name, adds the shape, copies the
                        // record's values into its fields and saves it before the using block
                        // disposes the layer. The ID field links shape to record; the edit flow's
                        // selection SQL finds shapes by it.
                        using (SqlMapLayer sqlLayer = SqlMapLayer.Load(CoreUtils.GlobalUserInfo.ConnectionInfo, SharedUtils.GetTatukLayerNameForLayer(RoadsoftLayerType.MapAnnotation)))
                        {
                            DRAROVEL_LayerVector vectorMapAnnotationLayer = (DRAROVEL_LayerVector)sqlLayer;

                            newShape = vectorMapAnnotationLayer.AddShape(newShape);
                            newShape.SetField("ID", addingMapAnnotationData.ID);
                            newShape.SetField("PRNo", addingMapAnnotationData.PRNo);
                            newShape.SetField("RoadName", addingMapAnnotationData.RoadName);
                            newShape.SetField("MP", addingMapAnnotationData.MP);
                            newShape.SetField("CreatedBy", addingMapAnnotationData.CreatedBy);
                            newShape.SetField("CreatedDate", addingMapAnnotationData.CreatedDate);
                            newShape.SetField("Notes", addingMapAnnotationData.Notes);
                            newShape.SetField("Title", addingMapAnnotationData.Title);

                            vectorMapAnnotationLayer.SaveAll();
                        }
                        
                        // Makes the module layer active so the selection steps below act on the
                        // annotation layer even when the add was started from the Road layer. Show
                        // also depends on this, since it casts the active layer.
                        ViewManager.CurrentView.ActiveLayer = ModuleLayer;
                    }
                    catch (Exception ex)
                    {
                        throw new CoreException("Error saving new Map Annotation shape. Map Annotation shape not saved.", ex);
                    }
                }
                if (commitSavesToDatabase)
                { // update the map

                    // Replaces any current selection with just the new shape, found by its Uid,
                    // then redraws the layer.
                    ViewManager.CurrentView.ActiveLayer.ClearSelections(false);

                    ViewManager.CurrentView.ActiveLayer.SelectShape((int)newShape.Uid);

                    ViewManager.CurrentView.ActiveLayer.Update();
                    // finally, show the Map Annotation module...show all Map Annotation objects (already active)...show selected
                    ModuleInfo moduleInfo = new ModuleInfo((int)newShape.Uid);
                    Show(moduleInfo);
                }

            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex, base.HostingForm);
            }
        }

        /// <summary>
        /// Returns FullName for the first segment on the given PRNo whose bmp..Emp range contains
        /// mp. Both bounds are inclusive, so on segments 0–1.5 and 1.5–3 an mp of 1.5 matches both
        /// and TOP 1 returns one of them. With no match, Rows[0] throws; the callers' outer catch
        /// shows it, and no record is saved.
        /// </summary>
        private string GetRoadName(int prno, decimal mp)
        {
            var strSQL = @"SELECT TOP 1 alias.FullName
                        FROM dbo.ROAD_Segment s
                           INNER JOIN dbo.ROAD_SegmentDefaultAlias_VIEW alias on s.ID = alias.SegmentID
                        WHERE s.PRNo=@PRNo AND (s.bmp <= @MP AND s.Emp >= @MP) ";
              
            return DAL.Inline.GetDataTable(CoreUtils.GlobalUserInfo.ConnectionInfo
                    , strSQL
                    , "@PRNo", prno
                    , "@MP", mp
                    ).Rows[0]["FullName"].ToSafeString();
        }

        /// <summary>
        /// Closing has no effect for this module; an open list form stays open.
        /// </summary>
        public override void Close()
        {
        }


        /// <summary>
        /// Runs OnDisposing once with IsDisposing set while it runs, then base disposal. A second
        /// call made while disposed or disposing returns early and also skips base.Dispose.
        /// </summary>
        protected override void Dispose(Boolean disposing)
        {
            if (disposing)
            {
                if (Equals(IsDisposed, true) || Equals(IsDisposing, true))
                    return;

                // Creates the lock object only if none exists, so racing callers all lock on the
                // same instance.
                Interlocked.CompareExchange(ref _DisposeLock, new object(), null);

                lock (_DisposeLock)
                {
                    IsDisposing = true;

                    OnDisposing();
                    IsDisposing = false;
                }

            }

            base.Dispose(disposing);
        }


        /// <summary>
        /// Edit flow for a stored annotation. The user moves the point, the record's location
        /// fields are updated, the old shape is replaced by a new one with the same field values,
        /// and the new shape is selected and zoomed to. Errors are shown, not rethrown.
        /// </summary>
        private void EditMapAnnotation(int mapAnnotationID)
        {


            try
            {


                // edit the passed-in map annotation. Note that the MapAnnotation RoadsoftLayerType
                // passed into MapPointEdit.EditPoint() is valid for all configuration options and, thus,
                // technically need not be passed into MapPointEdit.EditPoint(). However, for now, we'll leave it there....
                DALRINOR.Roadsoft.Shared.PCL.MapAnnotation mapAnnotation = new DALRINOR.Roadsoft.Shared.PCL.MapAnnotation(mapAnnotationID);
                ReferencedPoint origLocation;
                var pr = new PR(mapAnnotation.PRNo);
                // Starting location for the road-based edit, built from the stored PRNo, MP and
                // FWSegID.
                origLocation = new ReferencedPoint(mapAnnotation.UID, pr,
                    SideOfStreetOffset.Unknown, null, 0, mapAnnotation.MP,
                    mapAnnotation.FWSegID, mapAnnotation.FWSegID, 0, 0);

                DRAROVEL_Shape editingshape; //former shape
                // Current shape, looked up by the stored UID; it is deleted once the replacement
                // has been added.
                editingshape = ((DRAROVEL_LayerVector)ModuleLayer).GetShape(mapAnnotation.UID);
                DRAROVEL_Shape newShape = null;
                double gpsLongitude = 0;
                double gpsLatitude = 0;

                MapPointEdit.MapPointEditConfiguration editMapAnnotationConfig =
                    new MapPointEdit.MapPointEditConfiguration(true, LinearReferenceOffsetOption.LeftCrownLine,
                        new DRAROVEL_ParamsMarker() { Size = -30, Symbol = ViewManager.CurrentView.ActiveLayer.VectorParameters.Point.Symbol })
                   {
                       SnapShapeToRoad = false,
                       ShapePresentationReference = LinearReferenceType.LinearReference,
                       Text = "Map Annotation Location"
                   };
                MapPointEditData editingReferencedPoint = null;
                // Road-located annotations, with PRNo > 0, are edited from their linear reference
                // and stored coordinates. Others, such as one saved with PRNo 0 by the add flow,
                // are edited from a copy of their current shape.
                if (mapAnnotation.PRNo > 0)
                {
                    editingReferencedPoint = MapPointEdit.EditPoint
                        (ViewManager, origLocation, true, (double)mapAnnotation.Longitude,
                        (double)mapAnnotation.Latitude, RoadsoftLayerType.MapAnnotation,
                        editMapAnnotationConfig);
                }
                else
                {
                    editingReferencedPoint = MapPointEdit.EditPoint
                        (ViewManager, editingshape.CreateCopy(), RoadsoftLayerType.MapAnnotation, editMapAnnotationConfig);
                }
                // see if we should continue on
                if (editingReferencedPoint == null)
                {
                    return;
                }

                // Same defaults as the add flow, so moving a located annotation away from the road
                // resets it to PRNo 0, MP -1 and FWSegID 0.
                int tripPrno = 0;
                decimal tripMp = decimal.MinusOne;
                int tripFwsegId = 0;
                string roadName = "Not Located to Road";
                // check if map annotation was properly located to the road
                if (editingReferencedPoint.LinearReferenceData != null)
                {
                    tripPrno = editingReferencedPoint.LinearReferenceData.PR.PRNo;
                    tripMp = editingReferencedPoint.LinearReferenceData.Milepoint;
                    tripFwsegId = editingReferencedPoint.LinearReferenceData.FWSegID;
                    roadName = GetRoadName(tripPrno, tripMp);
                }
                newShape = editingReferencedPoint.NewShape.CreateCopy();
                if (editingReferencedPoint.IsGPSLocated)
                {
                    gpsLongitude = editingReferencedPoint.GPSLongitude;
                    gpsLatitude = editingReferencedPoint.GPSLatitude;
                }
                bool commitSavesToDatabase = false;

                // Only the location fields and RoadName change; CreatedBy, Notes and Title keep
                // their stored values and are copied onto the new shape.
                try
                {
                    mapAnnotation.FWSegID = tripFwsegId;
                    mapAnnotation.Latitude = (decimal)gpsLatitude;
                    mapAnnotation.Longitude = (decimal)gpsLongitude;
                    mapAnnotation.MP = tripMp;
                    mapAnnotation.PRNo = tripPrno;
                    mapAnnotation.RoadName = roadName;
                    mapAnnotation.Save();
                    commitSavesToDatabase = true;
                }
                catch (Exception ex)
                {
                    commitSavesToDatabase = false;
                    throw new CoreException("Error adjusting Map Annotation. Map Annotation adjust not saved.", ex);
                }
                if (commitSavesToDatabase)
                {
                    // update map annotation shape in the RSUser.TTK_MapAnnotation_FEA Tatuk layer

                    try
                    {
                        // The replacement shape is added to ModuleLayer itself and given the
                        // record's fields. The old shape, fetched again by UID, is then deleted,
                        // and SaveAll writes both changes.
                        DRAROVEL_LayerVector vectorMapAnnotationLayer = (DRAROVEL_LayerVector)ModuleLayer;
                        DRAROVEL_Shape actualshape = ((DRAROVEL_LayerVector)ModuleLayer).GetShape(mapAnnotation.UID);
                        using (SqlMapLayer sqlLayer = SqlMapLayer.Load(CoreUtils.GlobalUserInfo.ConnectionInfo, SharedUtils.GetTatukLayerNameForLayer(RoadsoftLayerType.MapAnnotation)))
                        {
                            newShape = vectorMapAnnotationLayer.AddShape(newShape);
                            newShape.SetField("ID", mapAnnotation.ID);
                            newShape.SetField("PRNo", mapAnnotation.PRNo);
                            newShape.SetField("RoadName", mapAnnotation.RoadName);
                            newShape.SetField("MP", mapAnnotation.MP);
                            newShape.SetField("CreatedBy", mapAnnotation.CreatedBy);
                            newShape.SetField("CreatedDate", mapAnnotation.CreatedDate);
                            newShape.SetField("Notes", mapAnnotation.Notes);
                            newShape.SetField("Title", mapAnnotation.Title);
                        }
                        actualshape.Delete();
                        vectorMapAnnotationLayer.SaveAll();
                    }
                    catch (Exception ex)
                    {
                        commitSavesToDatabase = false;
                        throw new CoreException("Error adjusting Map Annotation Shape. Map Annotation shape adjust not saved.", ex);
                    }
                }


                if (commitSavesToDatabase)
                { // adjust Map Annotation if necessary
                    // re-fetch map annotation in order to have updated lat-long,milepoint etc
                    mapAnnotation = new DALRINOR.Roadsoft.Shared.PCL.MapAnnotation(mapAnnotationID);
                    // First removes this session's selection rows for the annotation layer whose
                    // UID no longer exists in the feature table, such as the deleted old shape.
                    // Then it inserts selection rows for every shape carrying this annotation's
                    // ID. {0} is filled in with the table name below.
                    string updateSelectionSql =
                        @"DELETE sel FROM dbo.MapSelection sel LEFT JOIN {0} shp ON sel.UID=shp.UID
                        WHERE sel.UserSessionID=@SessionID AND sel.LayerID=@RSLayerType AND shp.UID IS NULL;
                        INSERT INTO dbo.MapSelection (UserSessionID, LayerID, UID)
                        SELECT @SessionID, @RSLayerType, UID
                        FROM {0} WHERE ID=@ID ";
                    updateSelectionSql = string.Format(updateSelectionSql, "RSUser.TTK_MapAnnotation_FEA");
                    DAL.Inline.ExecuteNonQuery(CoreUtils.GlobalUserInfo.ConnectionInfo, updateSelectionSql,
                        "@SessionID", CoreUtils.GlobalUserInfo.GetSessionIDString(), "@ID", mapAnnotation.ID, "@RSLayerType", (Int32)RoadsoftLayerType.MapAnnotation);
                    // Selects the edited annotation by its stored UID on the annotation layer of
                    // the current view and zooms to it.
                    this.ViewManager.CurrentView.MapLayers[RoadsoftLayerType.MapAnnotation].SelectShape(mapAnnotation.UID, true);
                    this.ViewManager.CurrentView.MapLayers[RoadsoftLayerType.MapAnnotation].ZoomToSelection(300);
                }

            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex, HostingForm);
            }
        }

        #region ModuleManagerBase Methods

        /// <summary>
        /// Puts one Add Map Annotation item in the Layer menu and a clone of it in the View menu;
        /// both use the same click handler.
        /// </summary>
        protected override Dictionary<MenuType, List<ToolStripItem>> GenerateMenus()
        {

            var menus = new Dictionary<MenuType, List<ToolStripItem>>();

            var shapeMenu = new List<ToolStripItem>();
            var fileMenu = new List<ToolStripItem>();

            var addFeatureMenu = new ClonableToolStripMenuItem("Add Map Annotation...", Resources.Map_Annotation, AddFeatureMenu_Click);
            addFeatureMenu.Enabled = true;
            shapeMenu.Add(addFeatureMenu);

            menus.Add(MenuType.Layer, shapeMenu);

            // Cloned because a ToolStripItem has a single owner, and adding the same instance to a
            // second menu would move it out of the first.
            var viewMenu = new List<ToolStripItem> { addFeatureMenu.Clone() };
            menus.Add(MenuType.View, viewMenu);

            return menus;
        }

        public override void Initialize(ViewManager viewManager)
        {
            // this will create our new layer
            base.Initialize(viewManager);
        }

        protected override void InitializeSettings()
        {
            // currently there's nothing in particular that needs to be loaded for this module
            return;
        }

        protected override void InstantiateFilterBuilder()
        {
            // currently there's no filtering possible on Map Annotation
            return;
        }

        /// <summary>
        /// The module counts as open only while the list form reference is held.
        /// </summary>
        public override bool IsModuleOpen()
        {
            return (_MapAnnotationListForm != null);
        }

        public override void SetCurrentModuleInfo(ModuleInfo info)
        {
            // nothing to do here
            return;
        }

        public override void Show()
        {
            Show(null);
        }

        /// <summary>
        /// Ensures the layer is loaded, then builds the list form once and wires its events, or
        /// re-shows the cached form. Only the first call goes through ShowForm.
        /// </summary>
        public override void Show(object args)
        {
            if (ModuleLayer == null)
            {
                SneakyLoadLayer();
            }
            if (_MapAnnotationListForm == null)
            {
                // The cast needs the active layer to be a MapAnnotationMapLayer; both callers here
                // make the annotation layer active before calling Show.
                _MapAnnotationMapLayer = (MapAnnotationMapLayer)this.ViewManager.CurrentView.ActiveLayer;
                _MapAnnotationListForm = new MapAnnotationListForm(_MapAnnotationMapLayer, ViewManager.Viewer, CoreUtils.GlobalUserInfo.ConnectionInfo);
                _MapAnnotationMapLayer.CustomSelectionInfoActionRequested += MapAnnotationModuleManager_CustomSelectionInfoActionRequested;
                _MapAnnotationListForm.FormClosed += _MapAnnotationModuleDockParent_FormClosed;
                _MapAnnotationListForm.EditPointEvent += _MapAnnotationListForm_EditPointEvent;

                if (_MapAnnotationListForm.IsDisposed)
                    _MapAnnotationListForm.Dispose();

                ShowForm(_MapAnnotationListForm);
                return;
            }
            _MapAnnotationListForm.Show();
        }

#endregion

        /// <summary>
        /// When the layer asks for a custom selection-info action, refreshes only the data of the
        /// shape that was affected.
        /// </summary>
        void MapAnnotationModuleManager_CustomSelectionInfoActionRequested(object sender, CustomSelectionInfoActionRequestedEventArgs e)
        {
            _MapAnnotationMapLayer.DataUpdated(LayerDataUpdatedEventArgs.UpdateType.SingleShape, e.Shape);
        }


    }

}
