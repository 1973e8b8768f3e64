/*
 * Loads curve data into the database through a background job and resolves map selections on the
 * curve layer by asking a stored procedure which curves the selection covers. PopulateLayer checks
 * migration state, read-only mode and power-user rights, runs ShapeCreator under a modal progress
 * form, then rebuilds indexes and reloads the layer into the current view with its earlier label
 * settings. The extent overload of SelectShapes collects UIDs geometrically, sends them to the
 * procedure, and selects only the shapes the procedure returns inside the extent it reports. Both
 * SelectShapes overloads mute notifications with nested HushHelper blocks and lock the layer,
 * raising OnSelectionChanged only after locks are released.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DALRINOR.Common.Extensions;
using DALRINOR.Common.Extensions.PCL;
using DALRINOR.Common.PCL;
using DALRINOR.Common.Utils;
using DALRINOR.Roadsoft.Shared.PCL;
using LorlaRel.RENNORIX;
using VELVATEC.Common.DB;
using VELVATEC.Common.DB.DALUtils;
using VELVATEC.Roadsoft.Shared;
using VELVATEC.Tatuk;
using System.Windows.Forms;
using System.Threading;
using System.Collections;
using DALRINOR.Common.WinForms;
using System.Diagnostics;
using System.Data;

namespace VELVATEC.Roadsoft.Core
{
    /// <summary>
    /// JALLETEC curve layer: selections are resolved through a stored procedure rather than by
    /// geometry alone.
    /// </summary>
    public class JALLETECCurveMapLayer : BuiltinMapLayer
    {
        public const string IGNORE_SELECTION_CHANGED = "IgnoreSelectionChanged";
        
        private Dictionary<int, string> _SelectByTooltips;
        private static readonly Dictionary<SelectRoadByAttributeType, string> _SelectByProcLookup;
        static JALLETECCurveMapLayer() 
        {
            // Built once per type by the static constructor from the SQL attached to each
            // SelectRoadByAttributeType member.
            _SelectByProcLookup =AssociatedSQLAttribute.GetEnumAssociatedSQL<SelectRoadByAttributeType>();
        }

        /// <summary>
        /// Initializes a new instance of the JALLETECCurveMapLayer class.
        /// </summary>
        public JALLETECCurveMapLayer(string ttkLayerName, int viewLayerID, bool clone)
            : base(RoadsoftLayerType.JALLETECCurve, ttkLayerName, viewLayerID, clone)
        {
            // Starts as an empty dictionary so readers never see null before the first extent
            // selection replaces it.
            this.SelectByTooltips = new Dictionary<int, string>();
        }

        /// <summary>
        /// Initializes a new instance of the JALLETECCurveMapLayer class.
        /// </summary>
        public JALLETECCurveMapLayer(string ttkLayerName, int viewLayerID)
            : this(ttkLayerName, viewLayerID, false)
        {
        }

        /// <summary>
        /// tooltips for select by lookup
        /// </summary>
        public Dictionary<int,string> SelectByTooltips
        {
            get {return _SelectByTooltips;}
            private set
            {
                // This is a reference comparison, so changing entries in the current dictionary
                // raises nothing; each extent selection assigns a new dictionary from
                // ToDictionary, which always raises the event.
                if (_SelectByTooltips != value)
                {
                    _SelectByTooltips = value;
                    OnPropertyChanged("SelectByTooltips");
                }
            }
        }

        public override object Clone()
        {
            // Passing true for clone goes to the base constructor; CreateDeepCopy then copies the
            // remaining state into the new instance.
            var clone = new JALLETECCurveMapLayer(this.LayerName, this.ID, true);
            CreateDeepCopy(clone);
            return clone;
        }

        public void PopulateLayer(ViewManager viewManager, Form hostingForm)
        {
            try
            {
                // The three guards run in this order and each shows a message and returns before
                // any data is touched.
                if (viewManager.MigrationRequired)
                {
                    MessageBox.Show(hostingForm, "JALLETEC Curve Import not available because a framework migration is pending.",
                        "Import JALLETEC Curve Data", MessageBoxButtons.OK, MessageBoxIcon.Error);

                    return;
                }

                if (CoreUtils.GlobalUserInfo.ReadOnly)
                {
                    MessageBox.Show(hostingForm, "You may not load JALLETEC Curve data to a read-only database.", "Database is Read-Only",
                       MessageBoxButtons.OK, MessageBoxIcon.Warning);

                    return;
                }

                if (!CoreUtils.GlobalUserInfo.IsPowerUser)
                {
                    MessageBox.Show(hostingForm, "You do not have sufficient rights to load JALLETEC Curve data.", "Insufficient Rights",
                       MessageBoxButtons.OK, MessageBoxIcon.Warning);

                    return;
                }

                //run the shape creation on a background thread

                LongProcessStatusForm statusForm = null;

                bool success = false;

                // The closure captures statusForm, which is assigned before ShowDialog starts the
                // job, so the status handler sees a live form. success is only set after
                // CreateJALLETECCurveShapes returns; any exception is shown here and leaves it
                // false.
                ThreadStart ts = (() =>
                {
                    try
                    {
                        var creator = new ShapeCreator();

                        creator.ShapeCreatorStatusUpdated += delegate(object sender, ShapeCreatorEventArgs e)
                        {
                            // The sub-status text is replaced only when the event carries text,
                            // but the progress percentage is applied on every update.
                            if (!e.Status.IsNullOrEmpty())
                            {
                                statusForm.SetSubStatus(e.Status);
                            }                          
                            statusForm.UpdateProgress(e.PctDone);
                        };

                        creator.CreateJALLETECCurveShapes();

                        success = true;
                    }
                    catch (Exception ex)
                    {
                        CommonUtils.DisplayException(ex, hostingForm);
                    }
                });

                statusForm = new LongProcessStatusForm(ts, "Loading JALLETEC Curve Data and Shapes");

                hostingForm.Cursor = Cursors.WaitCursor;
                // ShowDialog blocks until the progress form closes, so success is read only after
                // the job has ended.
                statusForm.ShowDialog(hostingForm);
                hostingForm.Cursor = Cursors.Default;

                if (success)
                {
                    // Indexes are rebuilt and the layer reloaded only when shape creation finished
                    // without an exception.
                    CommonDBUtils.RebuildDatabaseIndexes(CoreUtils.GlobalUserInfo.ConnectionInfo, hostingForm);

                    //Remove layer from map view and dont allow the selection changed to be called
					BuiltinMapLayer newMapLayer = null;
					// Map update notifications stay muted while the old layer is removed and the
					// new one loaded, so no selection-changed work runs against a half-built view.
					using (var ignore = new HushHelper(MapLayer.UpdateHushSync))
					{
						View view = viewManager.CurrentView;
						string oldLabelFieldName = String.Empty;
						bool oldLabelVisible=false;
						// Label field and visibility are saved before removal so they can be
						// reapplied to the fresh layer. If the Road layer is loaded it is made
						// active first, so the curve layer is not the active layer when it is
						// removed.
						if (view.IsLayerLoaded(RoadsoftLayerType.JALLETECCurve))
						{
							oldLabelFieldName = view.MapLayers[RoadsoftLayerType.JALLETECCurve].VectorParameters.Labels.Field;
							oldLabelVisible = view.MapLayers[RoadsoftLayerType.JALLETECCurve].VectorParameters.Labels.Visible;
							if (view.IsLayerLoaded(RoadsoftLayerType.Road))
								view.ActiveLayer = view.MapLayers[RoadsoftLayerType.Road];
							view.RemoveMapLayer(view.MapLayers[RoadsoftLayerType.JALLETECCurve], null);
						}
					
						//Load up new layer and enable labels if previously enabled 
						newMapLayer = View.LoadBuiltInLayer(ref view, RoadsoftLayerType.JALLETECCurve);
						newMapLayer.Visible = true;
						view.ActiveLayer = view.MapLayers[RoadsoftLayerType.JALLETECCurve];
						// When the layer was not loaded, oldLabelFieldName stays empty, so labels
						// are reapplied only if a field was saved and labels were visible.
						if (!oldLabelFieldName.IsNullOrEmpty() && oldLabelVisible)
						{
							newMapLayer.LabelManager.ApplyLabelFieldDataToLayer(oldLabelFieldName);
							newMapLayer.VectorParameters.Labels.Visible = true;
						}
					}
					//hushhelper allowed selection to change enable notification 
					newMapLayer.Update();
            }
            }
            catch (Exception ex)
            {
                // The cursor is reset here as well because an exception can be thrown after the
                // wait cursor was set.
                hostingForm.Cursor = Cursors.Default;
                CommonUtils.DisplayException(ex, hostingForm);
            }
        }

        //Overridden to handle our database query
        public override void SelectShapes(IEnumerable<int> UIDs, bool clearFirst)
        {
            // Replaces the selection with exactly the given UIDs and writes the elapsed time to
            // the trace output.
            Stopwatch sw = Stopwatch.StartNew();
            var drarovelLayer = (DRAROVEL_LayerVector)DRAROVELLayer;
            // The earlier lock state is kept so the finally block unlocks the layer only if this
            // call locked it; the viewer is locked and unlocked on every call.
            bool wasLocked = drarovelLayer.IsLocked;
            drarovelLayer.Lock();
            drarovelLayer.Viewer.Ref.Lock();
            try
            {
                using (var s1 = new HushHelper(this.SelectedUIDs))
                {
                    using (var sih = new HushHelper(SelectionInfoHushSync))
                    {
                        // The selection is cleared first, so the toggle that follows selects every
                        // listed shape.
                        ClearSelections(false);
                        using (var ignore = new HushHelper(MapLayer.UpdateHushSync))
                        {
                            // UIDs is enumerated twice, once by Count() and once by the loop.
                            var shapes = new List<DRAROVEL_Shape>(UIDs.Count());

                            foreach (int uid in UIDs)
                            {
                                DRAROVEL_Shape shape = drarovelLayer.GetShape(uid);
                                shapes.Add(shape.MakeEditable());
                            }

                            //Select all shapes without changing current selection
                            ToggleShapeSelect(shapes, false);
                        }

                        // The selection table and selection info are refreshed after map updates
                        // are unmuted but while the UID and selection-info notifications are still
                        // muted.
                        UpdateMapSelectionTable();
                        UpdateSelectionInfoFromSelectionTable();
                    }
                }
            }
            finally
            {
                if (!wasLocked)
                {
                    drarovelLayer.Unlock();
                }
                drarovelLayer.Viewer.Ref.Unlock();
                // Update runs in finally, so the layer redraws even when selecting throws.
                this.Update();
            }

            // Raised after the locks and mutes are released, on every call, even when UIDs is
            // empty.
            OnSelectionChanged();
            sw.Stop();

            Trace.WriteLine("Selection Elapsed time (seconds): " + sw.Elapsed.TotalSeconds.ToString());
        }

        /// <summary>
        /// Override of the select by extent routine. Handles find of JALLETEC curve shapes from stored procedure, and toggles their selection on the layer.
        /// </summary>
        /// <param name="extent">Map extent to do the select</param>
        /// <param name="selectionMode">Where the call was initiated</param>
        /// <returns></returns>
        public override bool SelectShapes(Extent extent, MapSelectionMode selectionMode)
        {
            // Stays false unless there was a prior selection that Default clears or at least one
            // shape is toggled.
            bool selectionChanged = false;
            DRAROVEL_LayerVector layer = (DRAROVEL_LayerVector)DRAROVELLayer;

            // The extent is reprojected only when the layer's coordinate system is known and
            // differs from the viewer's; otherwise the passed extent is used as is.
            var selExtent = extent;

            // If CS of layer is defined and is different from the CS of the viewer...
            if ((layer.CS.EPSG != DRAROVEL_Utils.CSUnknownCoordinateSystem.EPSG) && (layer.CS.EPSG != layer.Viewer.Ref.CS.EPSG))
            {
                //Reproject the extent to our layer's coordinate system
                selExtent = (Extent)layer.CS.ExtentFromCS(layer.Viewer.Ref.CS, (DRAROVEL_Extent)extent);
            }

            using (var sih = new HushHelper(SelectionInfoHushSync))
            {
                using (new HushHelper(this.SelectedUIDs))
                {
                    List<DRAROVEL_Shape> shapesInExtent = new List<DRAROVEL_Shape>();
                    List<int> uids = new List<int>();

                    bool wasLocked;

                    //check extent for jalletec curve shapes to select
                    foreach (DRAROVEL_Shape shape in layer.Loop(selExtent))
                    {
                        // Only shapes fully inside the extent that are also conditionally visible
                        // are gathered for the procedure.
                        if (shape.IsInsideExtent(extent, DRAROVEL_InsideType.Full) && IsShapeConditionallyVisible(shape))
                        {
                            shapesInExtent.Add(shape.CreateCopy());
                            uids.Add((int)shape.Uid);
                        }
                    }

                    // Returning here disposes both mutes and leaves the selection, tooltips and
                    // events untouched.
                    if (shapesInExtent.Count == 0)
                    {
                        return false;//nothing in extent to select
                    }

                    //create longform string from selected jalletec curve IDs
                    string extentUids = uids.CreateXmlIDString("UIDS", "UID");

                    Extent procExtent = Extent.Empty;

                    HashSet<int> uidHash = new HashSet<int>();

                    // The procedure is expected to return two tables: the first row of the first
                    // holds the four values passed in order to Extent.Create, and the second holds
                    // "uid" and "val" columns.
                    using (DataSet ds = DAL.Procs.GetDataSet(CoreUtils.GlobalUserInfo.ConnectionInfo,
                                                            "JALLETECCurve_GetCurvesByCurveID", 2, "@UidsXml", extentUids))
                    {
                        // Grab first table which is the selection extent returned row
                        DataRow extentRow = ds.Tables[0].Rows[0];
                        procExtent = Extent.Create(extentRow[0].ToValueOrDefault<double>(),
                            extentRow[1].ToValueOrDefault<double>(),
                            extentRow[2].ToValueOrDefault<double>(),
                            extentRow[3].ToValueOrDefault<double>());

                        // Grab second table which contains the returned labels and UIDs
                        DataTable dt = ds.Tables[1];
                        // Duplicate uid values in the second table make ToDictionary throw.
                        SelectByTooltips =
                            dt.AsEnumerable()
                            .ToDictionary(k => k.Field<int>("uid"), v => v.Field<string>("val"));
                        // The final selection is limited to UIDs the procedure returned. For
                        // example, if the geometric pass finds 5, 7 and 9 and the procedure
                        // returns 5 and 9, only 5 and 9 can be selected.
                        uidHash.AddRange(SelectByTooltips.Keys);
                    }
                    
                    // Each mode case records the lock state before locking, so the finally block
                    // knows whether this call owns the lock.
                    wasLocked = false;
                    try
                    {
                        using (var qq = new HushHelper(MapLayer.UpdateHushSync))
                        {
                            //Re-do the same query as before, but use our server-clipped extent, containing only the shape(s) to select.
                            shapesInExtent = new List<DRAROVEL_Shape>();

                            // The layer is looped a second time over the extent from the
                            // procedure, and shapes are kept only if their UID is in uidHash.
                            foreach (DRAROVEL_Shape shape in layer.Loop(procExtent))
                            {
                                if (uidHash.Contains((int)shape.Uid))
                                {
                                    shapesInExtent.Add(shape.CreateCopy());
                                }
                            }

                            switch (selectionMode)
                            {
                                case MapSelectionMode.Default:

                                    // Clearing a non-empty selection counts as a change even when
                                    // no new shape is selected.
                                    selectionChanged = this.SelectedUIDs.Count() > 0;
                                    wasLocked = layer.IsLocked;
                                    layer.Lock();
                                    this.ClearSelections(false);
                                    break;

                                case MapSelectionMode.Union:

                                    // Remove from the list any shapes that are already selected.
                                    for (int i = shapesInExtent.Count - 1; i >= 0; i--)
                                    {
                                        // Already selected shapes are dropped so the toggle acts
                                        // only on shapes not yet selected.
                                        if (this.SelectedUIDs.Contains((int)shapesInExtent[i].Uid)) 
                                            shapesInExtent.RemoveAt(i);
                                    }

                                    wasLocked = layer.IsLocked;
                                    layer.Lock();
                                    break;

                                case MapSelectionMode.Intersection:

                                    // Remove from the list any shapes that are not already selected.
                                    for (int i = shapesInExtent.Count - 1; i >= 0; i--)
                                    {
                                        // Example: with 5, 9 and 12 selected and 5, 7 and 9
                                        // returned, the list keeps 5 and 9.
                                        if (!this.SelectedUIDs.Contains((int)shapesInExtent[i].Uid))
                                            shapesInExtent.RemoveAt(i);
                                    }

                                    wasLocked = layer.IsLocked;
                                    layer.Lock();
                                    break;
                            }

                            //Select them all
                            if (shapesInExtent.Count() > 0)
                            {
                                ToggleShapeSelect(shapesInExtent, false);
                            }
                        }

                        // Example: a Union where every returned shape is already selected leaves
                        // the list empty, so selectionChanged stays false.
                        selectionChanged |= !shapesInExtent.IsEmpty();
                    }
                    finally //so we always unlock the layer
                    {
                        // The layer is unlocked only if it was not locked before this call.
                        if (!wasLocked && layer.IsLocked)
                        {
                            layer.Unlock();
                        }

                        if (selectionChanged)
                        {
                            this.Update();
                        }
                    }
                }
            }

            // The selection table is refreshed after both mutes are released, whether or not
            // anything changed.
            UpdateMapSelectionTable();
            UpdateSelectionInfoFromSelectionTable();

            if (selectionChanged)
            {
                OnSelectionChanged();
            }
            return selectionChanged;
        }
    }
}
