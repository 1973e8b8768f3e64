/*
 * Lets a user move the map shape of the selected mirrored entity and delete that entity, while
 * keeping the database record, the map layer shape, the point or link reference and the module
 * selection in step. AddEditCurrentSelectionLocation asks the user to confirm and then picks the
 * point, segment or polygon editor from the manager's linear reference type. Each editor opens a
 * form on a copy of the current shape and writes the result back with AddOrEditShape. It then
 * copies the returned UID onto the entity, the selection's entity and the module info. Editing and
 * deletion both run inside a selection event lock. Deletion picks the next selection first, then
 * removes the entity, its documents and its shape, and finally reselects or closes the module.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DALRINOR.Common.DB.PCL;
using DALRINOR.Common.Extensions.PCL;
using DALRINOR.Common.Utils;
using DALRINOR.Entity;
using DALRINOR.Roadsoft.Shared.PCL;
using DALRINOR.Roadsoft.Shared.PCL.EntityMirroring;
using LorlaRel.RENNORIX;
using VELVATEC.Tatuk;
using VELVATEC.Roadsoft.Shared;
using VELVATEC.Roadsoft.Shared.OM;
using VELVATEC.Roadsoft.Shared.PCL;

namespace VELVATEC.Roadsoft.Core.EntityMirroring
{
    /// <summary>  
    /// Extensions methods for RoadsoftModuleManager that will make it easier to use with an EntityMirrorRoadsoftModuleManager...which is derived from RoadsoftModuleManager  
    /// </summary>  
    public static class EntityMirrorRoadsoftModuleManagerExtensions
    {
        /// <summary>
        /// Writes the point editor's result into a PointReference and saves it, then replaces the
        /// map shape with the edited one and returns the UID that the layer gives back. Callers
        /// pass null when the entity has no usable reference, and a new reference on T's network is
        /// created here.
        /// </summary>
        private static int SaveShapeEdit<T>(EntityMirrorRoadsoftModuleManager<T> moduleManager, MapPointEditData data,
                                           PointReference pRef, T editable)
              where T : MirrorableShapeBaseModel<T>, new()
        {

            //if we don't have a pRef we need to create it.  
            var networkAtt = typeof(T).GetCustomAttribute<LinearNetworkComponentAttribute>();

            // The network is found by matching the LinearNetworkID from T's
            // LinearNetworkComponentAttribute against the built-in networks. It is used both for a
            // new reference and to rebind an existing one further down.
            var network = RoadsoftNetwork.BuiltinNetworks.FirstOrDefault(rsNetwork => rsNetwork.ID == networkAtt.LinearNetworkID);
            if (pRef == null)
            {
                pRef = new PointReference(network);

                // The new reference is attached to the entity only when it implements IPoint. For
                // other types it is still filled in and saved below, but the entity holds no link
                // to it.
                var ritaggable = editable as IPoint;
                if (ritaggable != null)
                {
                    ritaggable.PointReference = pRef;
                }

            }

            //else (we have a pRef) then the control interface will create the PointReference based on the data we pass to it and  
            //the Shape thats selected on the map  

            pRef.AssetID = editable.ID;
            // Asset ID, layer type and network are set on every call, not only for a new
            // reference. So a reused reference always ends up tied to this entity, this layer and
            // T's network.
            pRef.LayerTypeID = moduleManager.RSLayerType.ID;
            pRef.Network = network;
            pRef.IsGPSLocated = data.IsGPSLocated;
            pRef.Latitude = data.GPSLatitude;
            pRef.Longitude = data.GPSLongitude;
            // With no linear reference data (for example, a GPS point off the network) the link
            // fields are cleared. This stops old segment, corridor and measure values from staying
            // next to the new coordinates.
            if (data.LinearReferenceData != null)
            {
                pRef.LinkID = data.LinearReferenceData.FWSegID;
                // Milepoint and reference miles arrive as decimals and are stored as doubles. The
                // side of street is narrowed to short for OffsetPosition.
                pRef.MeasurePoint = (double)data.LinearReferenceData.Milepoint;
                pRef.OffsetPosition = (short)data.LinearReferenceData.Side;
                pRef.CorridorID = data.LinearReferenceData.PR.PRNo;
                pRef.PointID = data.LinearReferenceData.PtID;
                pRef.RefMiles = (double)data.LinearReferenceData.ReferenceMiles;
            }
            else
            {
                pRef.ClearLinearReference();
            }
            pRef.Save();

            // The existing shape is read only to carry its Label field over to the replacement
            // shape. It must be fetched before AddOrEditShape, while the old UID still exists.
            var layer = (DRAROVEL_LayerVector)(MapLayer)moduleManager.CurrentMapLayer;
            var previousShape = layer.GetShape(editable.UID);

            // A copy of the edited shape is passed in, with the entity ID and old UID. The
            // returned UID can differ from the old one, which is why it is selected on the map and
            // written back to the entity.
            int newUID = moduleManager.CurrentMapLayer.AddOrEditShape(data.NewShape.CreateCopy(), editable.ID, editable.UID, previousShape.GetField("Label").ToSafeString());
            moduleManager.CurrentMapLayer.SelectShape(newUID);
            //update the uid of the object right now  
            //we were doing it in LocationEdited event but it should have already changed'  
            editable.UID = newUID;

            return newUID;
        }

        /// <summary>
        /// Asks the user to confirm, then runs the editor that matches the manager's
        /// LinearReferenceType. It returns true only when an editor saved a change, and only then
        /// is LocationEdited raised. A "No" answer or a cancelled form returns false.
        /// </summary>
        public static bool AddEditCurrentSelectionLocation<T>(this EntityMirrorRoadsoftModuleManager<T> moduleManager)
                where T : MirrorableShapeBaseModel<T>, new()
        {
            bool didEdit = false;

            switch (moduleManager.LinearReferenceType)
            {
                case LinearReferenceType.PointAsPoint:
                case LinearReferenceType.PointAsPerpendicularLine:
                    if (MessageBox.Show("Edit the " + moduleManager.RSLayerType.Name + " Location?", "Edit Location", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                    {
                        didEdit = AddEditPointLocation(moduleManager, moduleManager.CurrentModuleSelection);
                    }
                    break;
                case LinearReferenceType.SegmentWithinLink:
                    if (MessageBox.Show("Edit the " + moduleManager.RSLayerType.Name + " Location?", "Edit Location", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                    {
                        didEdit = AddEditSegmentWithinLinkLocation(moduleManager, moduleManager.CurrentModuleSelection);
                    }
                    break;
                case LinearReferenceType.Polygon:
                    if (MessageBox.Show("Edit the " + moduleManager.RSLayerType.Name + " Location?", "Edit Location", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                    {
                        didEdit = AddEditPolygonWithinLinkLocation(moduleManager, moduleManager.CurrentModuleSelection);
                    }
                    break;
                case LinearReferenceType.SegmentSpanningLinks:
                    // Segments spanning several links have no editor here, so this case returns
                    // false without showing a dialog or raising the event.
                    break;
                case LinearReferenceType.None:
                    // None, and any value not listed above, throws instead of silently doing
                    // nothing.
                    throw new ArgumentOutOfRangeException();
                default:
                    throw new ArgumentOutOfRangeException();
            }

            // LocationEdited runs after the editor has saved, so handlers see the entity already
            // carrying its new UID and reference.
            if (didEdit)
            {
                //make sure we fire the location edited event so that our network dependent elements can be updated  
                moduleManager.LocationEdited(moduleManager.CurrentModuleSelection);
            }

            return didEdit;
        }



        /// <summary>  
        /// Edit the location for a point   
        /// </summary>  
        public static bool AddEditPointLocation<T>(this EntityMirrorRoadsoftModuleManager<T> moduleManager, T editable)
          where T : MirrorableShapeBaseModel<T>, new()
        {
            // The editor configuration comes from the DB set's shape layer, the reference type and
            // the display name of the entity type. Point editing leaves out the trailing flag that
            // segment and polygon editing pass.
            var config = MapPointEdit.MapPointEditConfiguration.Configuration(moduleManager.DBSet.ShapeLayer,
                                                                             moduleManager.LinearReferenceType,
                                                                             moduleManager.DBSet.EntityInitializer.Type.DisplayName());

            PointReference pRef = null;
            // An existing reference is reused only when its ID differs from the ID of
            // PointReference.DefaultValue. An IPoint entity that still holds the default falls
            // through to the lookup below.
            if (editable is IPoint)
            {
                var ishape = editable as IPoint;

                //Don't automatically add point reference so there's an option for it having no point reference  
                //If the data comes from GPS, but it is outside the network or no network exists, then allow  
                if (ishape.PointReference.ID != PointReference.DefaultValue.ID)
                {
                    pRef = ishape.PointReference;
                }
            }



            //if pRef is null then we don't have a point reference for our sign  
            if (pRef == null)
            {
                var networkAtt = typeof(T).GetCustomAttribute<LinearNetworkComponentAttribute>();
                var network = RoadsoftNetwork.BuiltinNetworks.FirstOrDefault(rsNetwork => rsNetwork.ID == networkAtt.LinearNetworkID);

                // Falls back to looking up a stored reference by network, layer type and shape. If
                // this also yields null, the else branch below passes null and SaveShapeEdit
                // creates a new reference.
                pRef = SharedDAL.OM.Network.PointReference.Retrieve(network, moduleManager.RSLayerType, ((IShape)editable));
            }


            // The lock object is disposed when this block exits, including the early returns when
            // the user cancels the editor.
            using (moduleManager.ModuleSelectionManager.BeginSelectionEventLock())
            {
                int newUID;
                if (pRef != null)
                {
                    //this is the 'convert' to referenced point  
                    //even though we dont actually have a referenced point at all  
                    var rp = new ReferencedPoint(editable.UID, (PR)pRef.CorridorID, (SideOfStreetOffset)pRef.OffsetPosition, pRef.PointID,
                                                 (decimal)pRef.RefMiles, (decimal)pRef.MeasurePoint, pRef.LinkID, pRef.LinkID, 0m, 0m);

                    var ogSigShape = ((DRAROVEL_LayerVector)(MapLayer)moduleManager.CurrentMapLayer).GetShape(editable.UID);
                    var data = MapPointEdit.EditPoint(moduleManager.ViewManager, ogSigShape.CreateCopy(), moduleManager.RSLayerType, config);
                    // A null result means the edit form was cancelled. Nothing is saved and the
                    // caller gets false.
                    if (data == null)
                    {
                        return false;
                    }
                    newUID = SaveShapeEdit(moduleManager, data, pRef, editable);
                }
                else
                {
                    var ogSigShape = ((DRAROVEL_LayerVector)(MapLayer)moduleManager.CurrentMapLayer).GetShape(editable.UID);

                    var data = MapPointEdit.EditPoint(moduleManager.ViewManager, ogSigShape.CreateCopy(), moduleManager.RSLayerType, config);
                    if (data != null)
                    {
                        newUID = SaveShapeEdit(moduleManager, data, null, editable);
                    }
                    else
                    {
                        return false;
                    }
                }

                // The entity is saved with its new UID before the module info is rebuilt. When
                // there is no reference, -1 stands in for the corridor ID.
                editable.Save();
                if (pRef != null)
                {
                    var newModInfo = new ModuleInfo(editable.ID, pRef.CorridorID);
                    moduleManager.SetCurrentModuleInfo(newModInfo);
                }
                else
                {
                    var newModInfo = new ModuleInfo(editable.ID, -1);
                    moduleManager.SetCurrentModuleInfo(newModInfo);
                }
                // The selection's entity, and the entry in EntitiesOnPR with the same ID, still
                // carry the old UID of the replaced shape, so both get the new one. First throws
                // if no entry in EntitiesOnPR matches that ID.
                var selectedShapeInGridView = (T)(moduleManager.ModuleSelectionManager.Selection.Entity);
                selectedShapeInGridView.UID = newUID;
                var sn = (IShape)moduleManager.ModuleSelectionManager.Selection.EntitiesOnPR.First(ent => ((IShape)ent).ID == selectedShapeInGridView.ID);
                sn.UID = newUID;


                // The selection entity's reference gets the new coordinates, link ID and measure
                // point field by field. The EntitiesOnPR entry receives a full CopyTo of the
                // edited entity's reference.
                if (selectedShapeInGridView is IPoint)
                {
                    var ooofs = selectedShapeInGridView as IPoint;
                    var bbbb = editable as IPoint;
                    ooofs.PointReference.Latitude = bbbb.PointReference.Latitude;
                    ooofs.PointReference.Longitude = bbbb.PointReference.Longitude;
                    ooofs.PointReference.LinkID = bbbb.PointReference.LinkID;
                    ooofs.PointReference.Longitude = bbbb.PointReference.Longitude;
                    ooofs.PointReference.MeasurePoint = bbbb.PointReference.MeasurePoint;

                    bbbb.PointReference.CopyTo(((IPoint)sn).PointReference);
                }

                // Both the edited entity and the selection entity are saved after the reference
                // copy, so the stored rows match what the grid shows.
                editable.Save();
                selectedShapeInGridView.Save();
            }

            return true;
        }

        /// <summary>  
        /// Edit the location for polyline, or polylines   
        /// </summary>  
        public static bool AddEditSegmentWithinLinkLocation<T>(this EntityMirrorRoadsoftModuleManager<T> moduleManager, T editable)
          where T : MirrorableShapeBaseModel<T>, new()
        {
            // Starts the line editor: it builds the configuration with the trailing true flag,
            // edits the entity's shape and returns false if the user cancels.
            var config = MapPointEdit.MapPointEditConfiguration.Configuration(moduleManager.DBSet.ShapeLayer,
                                                                              moduleManager.LinearReferenceType,
                                                                              moduleManager.DBSet.EntityInitializer.Type.DisplayName(), true);

            // The layer is taken from the current view's MapLayers by layer type, while the
            // replacement shape is written through CurrentMapLayer.
            EntityMirrorMapLayer layer = (EntityMirrorMapLayer)moduleManager.ViewManager.CurrentView.MapLayers[moduleManager.RSLayerType];
            var networkAtt = typeof(T).GetCustomAttribute<LinearNetworkComponentAttribute>();
            var network = RoadsoftNetwork.BuiltinNetworks.FirstOrDefault(rsNetwork => rsNetwork.ID == networkAtt.LinearNetworkID);
            // If a single-link reference with a linear reference exists, the line is edited along
            // that link with LineAddEditForm. Otherwise the arc's vertices are edited freely with
            // SegmentAddEditPointsForm.
            var lineSingleLink = SharedDAL.OM.Network.LineSingleLinkReference.Retrieve(network, moduleManager.RSLayerType, (IShape)editable);
            int newUID;
            using (moduleManager.ModuleSelectionManager.BeginSelectionEventLock())
            {
                if (lineSingleLink != null && lineSingleLink.HasLinearReference)
                {
                    var ogSigLayer = (DRAROVEL_LayerVector)(MapLayer)layer;
                    var ogSigShape = (DRAROVEL_ShapeArc)ogSigLayer.GetShape(editable.UID);

                    var data = LineAddEditForm.EditLine(moduleManager.ViewManager, moduleManager.RSLayerType, network, ogSigShape, lineSingleLink, config);
                    if (data != null)
                    {
                        // The reference is saved and attached to the entity before the shape is
                        // replaced, so the entity save below stores the link too.
                        lineSingleLink.Save();
                        editable.LinearReference = lineSingleLink;
                        var editedShape = ogSigLayer.GetShape(editable.UID);
                        newUID = moduleManager.CurrentMapLayer.AddOrEditShape(data.Shape.CreateCopy(), editable.ID, editable.UID, editedShape.GetField("Label").ToSafeString());
                        editable.UID = newUID;
                    }
                    else
                    {
                        return false;
                    }
                }
                else
                {
                    var ogSigLayer = (DRAROVEL_LayerVector)(MapLayer)layer;
                    var ogSigShape = (DRAROVEL_ShapeArc)ogSigLayer.GetShape(editable.UID);

                    var data = SegmentAddEditPointsForm.EditLine(moduleManager.ViewManager, moduleManager.RSLayerType, ogSigShape, config);
                    if (data != null)
                    {
                        // Free vertex editing leaves the entity's LinearReference untouched; only
                        // the shape and UID change.
                        var editedShape = ogSigLayer.GetShape(editable.UID);
                        newUID = moduleManager.CurrentMapLayer.AddOrEditShape(data.Shape.CreateCopy(), editable.ID, editable.UID, editedShape.GetField("Label").ToSafeString());
                        editable.UID = newUID;
                    }
                    else
                    {
                        return false;
                    }
                }

                editable.Save();
                // A reference that exists but has no linear reference still supplies its
                // CorridorID here. Only a missing reference gives -1.
                if (lineSingleLink != null)
                {
                    var newModInfo = new ModuleInfo(editable.ID, lineSingleLink.CorridorID);
                    moduleManager.SetCurrentModuleInfo(newModInfo);
                }
                else
                {
                    var newModInfo = new ModuleInfo(editable.ID, -1);
                    moduleManager.SetCurrentModuleInfo(newModInfo);
                }

                // Only the UID of the selection's entity is refreshed on this path; EntitiesOnPR
                // is not touched.
                var selectedShapeInGridView = (T)(moduleManager.ModuleSelectionManager.Selection.Entity);
                selectedShapeInGridView.UID = newUID;
				
				//update length  
				if(selectedShapeInGridView is ILinkAsset)
				{
					var linkedThing = editable as ILinkAsset;
				    // The length is recomputed from the new shape. The arc length is converted
				    // from the layer's units to meters, wrapped as a Length in meters and then
				    // rescaled to the entity's CalculatedLengthUnit. For example, an arc 500 units
				    // long on a meter-based layer gives 500 meters before that rescaling.
				    var shp = (DRAROVEL_ShapeArc)((DRAROVEL_LayerVector)(MapLayer)moduleManager.CurrentMapLayer).GetShape(newUID);

					double measurement = VELVATEC.Tatuk.Convert.Measurement(shp.Length(), moduleManager.CurrentMapLayer.GetUnits(), TatukUtils.UnitsMeters);
					
					//calculated length in meters  
					var meters = VELVATEC.Roadsoft.Shared.Length.Length.FromDouble(measurement, GlobalLengthUnit.Meters);
					
					//convert to whatever unit calc length is saved in  
					meters = meters.ToNewUnits((GlobalLengthUnit)linkedThing.CalculatedLengthUnit.ID);
					// The same magnitude goes to the edited entity and to the selection entity.
					// Only the edited entity is saved again, at the next step.
					linkedThing.CalculatedLength = (double)meters.Magnitude;
					((ILinkAsset)selectedShapeInGridView).CalculatedLength = (double)meters.Magnitude;
					editable.Save();

				}

            }

            return true;
        }

        /// <summary>  
        /// Edit the location for a polygon   
        /// </summary>  
        public static bool AddEditPolygonWithinLinkLocation<T>(this EntityMirrorRoadsoftModuleManager<T> moduleManager, T editable)
            where T : MirrorableShapeBaseModel<T>, new()
        {
            // Polygons use the same configuration call as segments, trailing true flag included.
            // They have no linear reference path, so the corridor is always -1.
            var config = MapPointEdit.MapPointEditConfiguration.Configuration(moduleManager.DBSet.ShapeLayer,
                                                                              moduleManager.LinearReferenceType,
                                                                              moduleManager.DBSet.EntityInitializer.Type.DisplayName(), true);

            EntityMirrorMapLayer layer = (EntityMirrorMapLayer)moduleManager.ViewManager.CurrentView.MapLayers[moduleManager.RSLayerType];

            int newUID;
            using (moduleManager.ModuleSelectionManager.BeginSelectionEventLock())
            {
                var ogSigLayer = (DRAROVEL_LayerVector)(MapLayer)layer;
                // The stored shape is cast to a polygon, matching what
                // SegmentAddEditPointsForm.EditPolygon takes.
                var ogSigShape = (DRAROVEL_ShapePolygon)ogSigLayer.GetShape(editable.UID);

                // A null result means the user cancelled, and false is returned before anything is
                // saved.
                var data = SegmentAddEditPointsForm.EditPolygon(moduleManager.ViewManager, moduleManager.RSLayerType, ogSigShape, config);
                if (data != null)
                {
                    var editedShape = ogSigLayer.GetShape(editable.UID);
                    newUID = moduleManager.CurrentMapLayer.AddOrEditShape(data.Shape.CreateCopy(), editable.ID, editable.UID, editedShape.GetField("Label").ToSafeString());
                    editable.UID = newUID;
                }
                else
                {
                    return false;
                }

                editable.Save();
                var newModInfo = new ModuleInfo(editable.ID, -1);
                moduleManager.SetCurrentModuleInfo(newModInfo);

                var curre = (T)moduleManager.ModuleSelectionManager.Selection.Entity;

                curre.UID = newUID;
				
				//update the length  
				if(curre is ILinkAsset)
				{
					// Same length recalculation as for segments, reading the replaced shape by its
					// new UID and saving the edited entity afterwards.
					var linkedThing = editable as ILinkAsset;
				    var shp = (DRAROVEL_ShapeArc)((DRAROVEL_LayerVector)(MapLayer)moduleManager.CurrentMapLayer).GetShape(newUID);

					double measurement = VELVATEC.Tatuk.Convert.Measurement(shp.Length(), moduleManager.CurrentMapLayer.GetUnits(), TatukUtils.UnitsMeters);
					
					//calculated length in meters  
					var meters = VELVATEC.Roadsoft.Shared.Length.Length.FromDouble(measurement, GlobalLengthUnit.Meters);
					
					//convert to whatever unit calc length is saved in  
					meters = meters.ToNewUnits((GlobalLengthUnit)linkedThing.CalculatedLengthUnit.ID);
					linkedThing.CalculatedLength = (double)meters.Magnitude;
					((ILinkAsset)curre).CalculatedLength = (double)meters.Magnitude;
					editable.Save();
				}

            }

            return true;
        }


        /// <summary>
        /// Asks for confirmation, then deletes the current entity while choosing what to select
        /// next. If nothing is left to select and the module is not a network module, the module is
        /// closed.
        /// </summary>
        public static void DeleteCurrentSelection<T>(this EntityMirrorRoadsoftModuleManager<T> moduleManager, Control control, EntityMirrorRoadsoftDataManager dataManager)
            where T : MirrorableShapeBaseModel<T>, new()
        {
            var message = "Are you sure you want to delete the selected " + moduleManager.RSLayerType.Name + "?";
            var title = "Delete " + moduleManager.RSLayerType.Name + "?";
            if (MessageBox.Show(control, message, title, MessageBoxButtons.YesNo) == DialogResult.Yes)
            {
                var deleteable = moduleManager.CurrentModuleSelection;
                // Raised before the delete so the mini map is rebuilt in full afterwards.
                dataManager.MiniMapRebuildAll = true;

                //that way we are setting the selection in the list, which is inside a selection event lock  
                using (moduleManager.ModuleSelectionManager.BeginSelectionEventLock())
                {
                    T selected = default(T);
                    // The current PR group is the default group for the next selection. It changes
                    // only when the next entity comes from another selected group.
                    var prnoToSet = moduleManager.ModuleSelectionManager.Selection.PRNo as IShapeGroup;

                    // When other entities share this PR, the next selection is the first one whose
                    // ID differs from the entity being deleted.
                    if (moduleManager.ModuleSelectionManager.Selection.EntitiesOnPR.Count > 1)
                    {
                        selected =
                            (T)moduleManager.ModuleSelectionManager.Selection.EntitiesOnPR.FirstOrDefault(
                                ob => ((T)ob).ID != deleteable.ID);
                        prnoToSet = (IShapeGroup)moduleManager.ModuleSelectionManager.Selection.PRNo;
                    }
                    else if (moduleManager.ModuleSelectionManager.Selection.SelectedGroups.Count > 1)
                    {
                        // Otherwise, when several groups are selected, the next group is the first
                        // one that is not the current PR. The next selection is the first entity
                        // mapped to that group in MapSelection.
                        prnoToSet = moduleManager.ModuleSelectionManager.Selection.SelectedGroups.First(sh => sh.ID != moduleManager.ModuleSelectionManager.Selection.PRNo.ID);
                        System.Collections.ObjectModel.ObservableCollection<object> ent;
                        moduleManager.ModuleSelectionManager.Selection.MapSelection.TryGetValue(prnoToSet, out ent);
                        selected = (T)ent.First();
                    }


                    try
                    {
                        // The entity is removed from the selection manager before the database
                        // delete, matched by ID rather than by reference.
                        var removeeee = moduleManager.ModuleSelectionManager.Selection.EntitiesOnPR.First(dl => ((IDatabaseEntity)dl).ID == deleteable.ID);
                        moduleManager.ModuleSelectionManager.RemoveEntity(moduleManager.ModuleSelectionManager.Selection.PRNo, removeeee);


                        // Dispose comes before Delete. The ID is read again after both calls, when
                        // documents are removed.
                        deleteable.Dispose();
                        deleteable.Delete();
                        DeleteDocs(moduleManager, deleteable.ID);

                        //Should not be a scenario where selected is null and more uids are selected  
                        if (moduleManager.CurrentMapLayer.SelectedUIDs.Any(uid => uid != deleteable.UID))
                        {
                            // If the map still has other shapes selected, the first of those UIDs
                            // overrides the earlier choice and is loaded through ShapeDBSet.
                            selected = moduleManager.ShapeDBSet.RetrieveItemByUID(moduleManager.CurrentMapLayer.SelectedUIDs.First(uid => uid != deleteable.UID));
                        }

                        // Map selection change events are ignored while the shape is deleted, so
                        // removing it does not start a reselection inside this method.
                        using (moduleManager.ModuleSelectionManager.IgnoreMapSelectionChanged())
                            moduleManager.CurrentMapLayer.DeleteShapeSynchronized(deleteable.UID, true);
                    }
                    catch (Exception e)
                    {
                        // Errors are shown to the user. The method still goes on to reselect or
                        // close and to notify.
                        CommonUtils.DisplayException(e);
                    }

                    //If there is something after being deleted, or if was originally just a single link based segment  
                    if (selected != null || moduleManager.IsNetworkModule)
                    {
                        // A network module with nothing left to select falls back to its default
                        // selection rather than closing.
                        if (selected != null)
                        {
                            moduleManager.ModuleSelectionManager.SetSelection(prnoToSet, selected);
                        }
                        else
                        {
                            moduleManager.ModuleSelectionManager.SetDefaultSelection();
                        }
                    }
                    else
                    {
                        //This module has now been deleted, so close it  
                        moduleManager.ModuleDockParent.BeginInvoke(new System.Threading.ThreadStart(() =>
                        {
                            try
                            {
                                // Closing is queued with BeginInvoke on the dock parent, so it
                                // runs later rather than inside this lock. Errors while closing
                                // are shown to the user.
                                moduleManager.Close();
                            }
                            catch (Exception ex)
                            {
                                CommonUtils.DisplayException(ex);
                            }

                        }));
                    }

                    // Raised after the try block whether or not the deletion threw.
                    moduleManager.NotifyAssetDeleted();

                }
            }
        }
        
        /// <summary>
        /// Removes the entity's documents. The first statement deletes FS_Features rows with this
        /// FeatureID whose module row's name matches the module type name through LIKE. The second
        /// deletes FS_FileStore rows that no feature row points to any longer.
        /// </summary>
        static void DeleteDocs(this EntityMirrorRoadsoftModuleManager moduleManager, int deleteableID)
        {
            var statement = @"
               DELETE FS_Features FROM FS_Features
                  INNER JOIN zlk_modules ON FS_Features.ModuleID = zlk_modules.ID AND zlk_modules.name LIKE @ModuleName
               WHERE [FeatureID]=@FeatureID

               DELETE FS_FileStore FROM FS_FileStore
                  LEFT JOIN FS_Features ON FS_Features.FSID = FS_FileStore.ID
               WHERE FeatureID IS NULL AND FSID IS NULL AND ModuleID IS NULL";

            // Parameters are passed as name and value pairs: the module type name for @ModuleName
            // and the entity ID for @FeatureID.
            DALUtils.Inline
                .ExecuteNonQuery(moduleManager.DBSet.ConnectionProvider, statement, "@ModuleName", moduleManager.ModuleType.Name, "@FeatureID", deleteableID);
        }
    }
}
