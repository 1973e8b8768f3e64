using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;
using System.Linq;
using System.Windows.Forms;
using LorlaRel.RENNORIX;
using DALRINOR.Common.PCL;
using DALRINOR.Common.DB.PCL;
using DALRINOR.Common.Extensions;
using DALRINOR.Common.Extensions.PCL;
using DALRINOR.Entity.Storage.TSQL;
using DALRINOR.Roadsoft.Shared.PCL;
using VELVATEC.Common.DB;
using VELVATEC.Roadsoft.Shared;
using VELVATEC.Tatuk;
using VELVATEC.Tatuk.Linq;
using VELVATEC.Common.DB.DALUtils;

namespace VELVATEC.Roadsoft.Core
{

    public class LinearMarkMapLayer : BuiltinMapLayer
    {

        public const string IGNORE_SELECTION_CHANGED = "IgnoreSelectionChanged";

        // this is a hash of the procs to call for getting attributes
        // of the selected segments once they are selected
        private static readonly Dictionary<SelectLMarkByAttributeType, string> _SelectByProcLookup;
        static LinearMarkMapLayer()
        {
            _SelectByProcLookup = AssociatedSQLAttribute.GetEnumAssociatedSQL<SelectLMarkByAttributeType>();
        }

        private SelectLMarkByAttributeType _SelectByAttribute;
        private Dictionary<int, string> _SelectByTooltips;

        public event EventHandler SelectByAttributeChanged;
        protected virtual void OnSelectByAttributeChanged()
        {
            var handler = SelectByAttributeChanged;
            if (handler != null) handler(this, EventArgs.Empty);
        }


        public LinearMarkMapLayer(string layername, int viewLayerID)
            : base(RoadsoftLayerType.LinearPavementMarking, layername, viewLayerID)
        {
            SelectByTooltips = new Dictionary<int, string>();
        }

        protected override string CopyUserFeaturesMergeSQL
        {
            get
            {
                // Rows are matched on UID and rewritten only when ID, Label or HasMarks differ. A
                // null HasMarks from the source is stored as 0. A target row whose HasMarks is
                // null always counts as changed, because -1 never equals the source value of 0 or
                // 1.
                return @"MERGE {0} AS Target USING {1} AS Source ON Target.UID=Source.UID
WHEN MATCHED AND (Target.ID<>Source.ID OR ISNULL(Target.Label,'')<>ISNULL(Source.Label,'') OR ISNULL(Target.HasMarks,-1)<>ISNULL(Source.HasMarks,0))
   THEN UPDATE SET Target.ID=Source.ID, Target.Label=Source.Label, Target.HasMarks=ISNULL(Source.HasMarks,0)
WHEN NOT MATCHED BY TARGET
   THEN INSERT (UID, ID, Label, HasMarks) VALUES (Source.UID, Source.ID, Source.Label, HasMarks);";
            }

        }

        public SelectLMarkByAttributeType SelectByAttribute
        {
            get { return _SelectByAttribute; }
            set
            {
                if (_SelectByAttribute != value)
                {
                    _SelectByAttribute = value;
                    OnPropertyChanged(nameof(SelectByAttribute));
                    OnSelectByAttributeChanged();
                }
            }
        }

        public Dictionary<int, string> SelectByTooltips
        {
            get { return _SelectByTooltips; }
            private set
            {
                if (_SelectByTooltips != value)
                {
                    _SelectByTooltips = value;
                    OnPropertyChanged(nameof(SelectByTooltips));
                }
            }
        }

        // Landmark and Legal extend this class so they can override these properties.  So
        // in this class these two properties are kept pretty generic.

        protected override string UpdateUserFeaturesSQL
        {
            get
            {
                // Both new UIDs take the user label, filter, visibility, legend value and HasMarks
                // of the row with the old UID. This lets the two halves of a split keep the user's
                // settings of the original segment.
                return @"UPDATE {0} SET UserLabel=f.UserLabel, Filtered=f.Filtered, CondVis=f.CondVis, LegendValue=f.LegendValue, HasMarks=f.HasMarks
FROM (SELECT UserLabel, Filtered, CondVis, LegendValue, HasMarks FROM {0} WHERE UID=@OldUID) f
WHERE UID=@NewUID1 OR UID=@NewUID2";
            }

        }

        /// <summary>
        /// Moves the shared split point between two adjacent segments. It requires exactly two
        /// shapes. It returns false, without touching the database or the layer, when the reference
        /// adjustment does not succeed. The out values start as the passed-in ones, so they are
        /// defined even on a false return.
        /// </summary>
        public bool AdjustSegmentAndShapeWithoutGPS(IEnumerable<MapLayer> mapLayersToDisplay, List<DRAROVEL_Shape> segmentsToAdjust, int prno,
            double referenceMP, MapLayer fwsegMapLayer, Dictionary<DRAROVEL_Shape, int> shapes, double bmp, double emp, double originalSplitPoint,
            Form hostingForm, bool isFeet, out bool refIsFeet, out double referenceMilepoint)
        {
            if (segmentsToAdjust == null) throw new ArgumentNullException(nameof(segmentsToAdjust), @"Parameter 'segmentsToAdjust' can not be null.");
            if (segmentsToAdjust.Count != 2) throw new ArgumentException(@"Expected exactly 2 shapes in 'segmentsToAdjust' parameter.");

            DRAROVEL_ShapeArc shape1 = null;
            DRAROVEL_ShapeArc shape2 = null;
            double newSplitMP = -1.0;
            
            refIsFeet = isFeet;
            referenceMilepoint = referenceMP;
            // The UIDs and IDs are read now because deleting and re-adding shapes below gives them
            // new UIDs.
            int oldShapeUID = (int)segmentsToAdjust[0].Uid;
            int oldShapeUID2 = (int)segmentsToAdjust[1].Uid;

            int id1 = segmentsToAdjust[0].Field<int>("ID");
            int id2 = segmentsToAdjust[1].Field<int>("ID");

            // sets newSplit MP too as a side effect when the split w/reference is successful, check for false return quite often though.
            if (!SegmentSplitForm.AdjustSplitWithReference(segmentsToAdjust, id1, id2, bmp, emp, originalSplitPoint, referenceMP, 
                    prno, fwsegMapLayer, mapLayersToDisplay, shapes, hostingForm, isFeet, ref shape1, ref shape2, ref newSplitMP, ref referenceMilepoint, ref refIsFeet))
            {
                return false;
            }

            // The database is changed before the map layer. If the proc throws, the layer still
            // holds the old shapes.
            Procs.ExecuteNonQuery(CoreUtils.GlobalUserInfo.ConnectionInfo, @"dbo.LMARK_SegmentAdjust", 
                "@Segment1ID", id1, "@Segment2ID", id2, "@MP", newSplitMP);

            // insert this new geometry into Tatuk's layer

            using (SqlMapLayer mapLayer = SqlMapLayer.Load(CoreUtils.GlobalUserInfo.ConnectionInfo, SharedUtils.GetTatukLayerNameForLayer(RoadsoftLayerType.LinearPavementMarking)))
            {
                DRAROVEL_LayerVector layer = mapLayer;

                // the new geometry is being copied in from RSWorks,
                // it needs to be added to Tatuk's In Memeory layer
                shape1 = (DRAROVEL_ShapeArc)layer.AddShape(shape1.CreateCopy(), false);

                // the new geometry is being copied in from RSWorks,
                // restore any fields on the new RSWorks shape that
                // we want preserved in the Tatuk layer
                shape1.SetField("ID", id1);
                shape1.SetField("Label", segmentsToAdjust[0].GetField("Label"));
                shape1.SetField("HasMarks", segmentsToAdjust[0].GetField("HasMarks"));

                // the new geometry is being copied in from RSWorks,
                // it needs to be added to Tatuk's In Memeory layer
                shape2 = (DRAROVEL_ShapeArc)layer.AddShape(shape2.CreateCopy());

                // the new geometry is being copied in from RSWorks,
                // restore any fields on the new RSWorks shape that
                // we want preserved in the Tatuk layer
                shape2.SetField("ID", id2);
                shape2.SetField("Label", segmentsToAdjust[1].GetField("Label"));
                shape2.SetField("HasMarks", segmentsToAdjust[1].GetField("HasMarks"));

                // Selection-changed handling is hushed so that deselecting and deleting the old
                // shapes does not fire selection events for a half-edited state.
                using (new HushHelper(IGNORE_SELECTION_CHANGED))
                {
                    DeselectShape(oldShapeUID);
                    DeselectShape(oldShapeUID2);

                    layer.Delete(oldShapeUID);
                    layer.Delete(oldShapeUID2);
                }
                // The shapes are saved before user feature data is copied, because that copy
                // targets the new UIDs.
                layer.SaveAll();
            }

            // Only the first old shape's user feature row is copied onto both new shapes. The
            // second old shape's row is not carried over.
            CopyShapeUserFeatureData(oldShapeUID, (int)shape1.Uid, (int)shape2.Uid, true);

            // Reverting reloads the displayed layer from the saved data, so it shows the new
            // shapes instead of its stale in-memory copy.
            DRAROVELLayer.RevertAll();

            // Update() calls Toggle/Show Selections which we don't want to happen, when we do our shape selects 
            // below we want them to paint
            ToggleSelectionsVisible(true);

            using (new HushHelper(IGNORE_SELECTION_CHANGED))
            {
                // The new UIDs are selected while hushed, so no selection-changed event is raised
                // for them.
                SelectShapes(new[] { (int)shape1.Uid, (int)shape2.Uid }, false);
            }

            return true;
        }


        public override void CreateUserFeatureTable(int userID)
        {
            string tableName = UserFeatureTableNameForUserID(userID);
            string sqlCreate =
                "CREATE TABLE " + tableName + " (UID int NOT NULL PRIMARY KEY, ID int NOT NULL, Label varchar(254)," +
                " UserLabel varchar(254), Filtered bit NOT NULL DEFAULT 0, CondVis int, LegendValue decimal(8,3), Selected bit, HasMarks bit)";
            // The schema prefix is stripped from the index name. For example, RSUser.X gives
            // ix_X_ID.
            string sqlIndex = "CREATE INDEX ix_" + tableName.Replace("RSUser.", String.Empty) + "_ID ON " + tableName + " (ID ASC);";
            Inline.ExecuteNonQuery(CoreUtils.GlobalUserInfo.ConnectionInfo, sqlCreate + Environment.NewLine + sqlIndex);
        }


        /// <summary>
        /// Removes one segment and merges its geometry with a neighbour. adjustingPreviousSegment
        /// decides which shape absorbs the other. Either way, the merged shape takes every field
        /// value from shapeToAdjust.
        /// </summary>
        public void DeleteSegmentAndShape(bool adjustingPreviousSegment, int uidToDelete, int uidToAdjust)
        {
            DRAROVEL_ShapeArc newShape = null;

            using (SqlMapLayer mapLayer = SqlMapLayer.Load(CoreUtils.GlobalUserInfo.ConnectionInfo, SharedUtils.GetTatukLayerNameForLayer(RoadsoftLayerType.LinearPavementMarking)))
            {
                DRAROVEL_LayerVector layer = mapLayer;
                DRAROVEL_ShapeArc shapeToDelete = (DRAROVEL_ShapeArc)layer.GetShape(uidToDelete).MakeEditable();
                DRAROVEL_ShapeArc shapeToAdjust = (DRAROVEL_ShapeArc)layer.GetShape(uidToAdjust).MakeEditable();

                int idToDelete = shapeToDelete.Field<int>("ID");
                int idToAdjust = shapeToAdjust.Field<int>("ID");

                // The database delete runs before the layer edits, so a failing proc leaves the
                // layer unchanged.
                Procs.ExecuteNonQuery(CoreUtils.GlobalUserInfo.ConnectionInfo, "dbo.LMARK_SegmentDelete",
                   "@IDToDelete", idToDelete, "@IDToAdjust", idToAdjust, "@AdjustingPreviousSegment", adjustingPreviousSegment);

                if (adjustingPreviousSegment)
                {
                    // shapeToDelete is being joined INTO shapeToAdjust
                    newShape = (DRAROVEL_ShapeArc)layer.AddShape(shapeToAdjust.Join(shapeToDelete).CreateCopy(), false);
                }
                else
                {
                    // shapeToAdjust is being joined INTO shapeToDelete
                    newShape = (DRAROVEL_ShapeArc)layer.AddShape(shapeToDelete.Join(shapeToAdjust).CreateCopy(), false);
                }

                // UID is skipped because the layer assigns it to the new shape. Every other field
                // comes from the adjusted shape.
                foreach (var fieldName in TatukUtils.GetFieldInfoList(layer).Where(fldInfo => !fldInfo.Name.EqualsIgnoreCase("UID")).Select(fldInfo => fldInfo.Name))
                {
                    newShape.SetField(fieldName, shapeToAdjust.GetField(fieldName));
                }
                layer.Delete(uidToDelete);
                layer.Delete(uidToAdjust);

                layer.SaveAll();
            }

            // The user feature row of the deleted shape's UID is the one moved onto the merged
            // shape.
            CopyShapeUserFeatureData(uidToDelete, (int)newShape.Uid, true);
            DRAROVELLayer.RevertAll();

            // Update() calls Toggle/Show Selections which we don't want to happen, when we do our shape selects 
            // below we want them to paint
            ToggleSelectionsVisible(true);

            // Both old UIDs are no longer in the layer. They are removed from the selection while
            // hushed, so no selection event fires.
            using (new HushHelper(IGNORE_SELECTION_CHANGED))
            {
                DeselectShape(uidToDelete);
                DeselectShape(uidToAdjust);
            }
        }

        protected override void OnLayerDataUpdated(LayerDataUpdatedEventArgs e)
        {
            base.OnLayerDataUpdated(e);

            string sql = String.Empty;
            int id = 0;

            switch (e.Type)
            {
                // A full refresh of every flag handles this case by itself and returns before the
                // transaction below.
                case LayerDataUpdatedEventArgs.UpdateType.EntireSelection:
                    UpdateHasMarksShapeField(CoreUtils.GlobalUserInfo.ConnectionInfo);
                    return;
                case LayerDataUpdatedEventArgs.UpdateType.SingleShape:
                    // The flag is first reset to 0 and then set to 1 only where a mark with
                    // MarkType above 0 exists. This way, removing the last mark clears the flag.
                    sql = @"UPDATE shp SET shp.HasMarks=0 FROM {0} shp WHERE shp.UID=@ID;
                       UPDATE shp SET shp.HasMarks=1 FROM {0} shp 
                          INNER JOIN dbo.LMARK_LinearSegment s ON shp.ID=s.ID 
                          INNER JOIN dbo.LMARK_Linear l ON s.ID=l.Segment 
                       WHERE l.MarkType>0 AND shp.UID=@ID;";
                    id = e.ShapeUID;
                    break;
                case LayerDataUpdatedEventArgs.UpdateType.PR:
                    // This uses the same reset-then-set pattern as the single-shape case, applied
                    // to every segment on the PR.
                    sql = @"UPDATE shp SET shp.HasMarks=0 FROM {0} shp 
                          INNER JOIN dbo.LMARK_LinearSegment s ON shp.ID=s.ID 
                       WHERE s.PRNo=@ID;
                       UPDATE shp SET shp.HasMarks=1 FROM {0} shp 
                          INNER JOIN dbo.LMARK_LinearSegment s ON shp.ID=s.ID 
                          INNER JOIN dbo.LMARK_Linear l ON s.ID=l.Segment 
                       WHERE l.MarkType>0 AND s.PRNo=@ID;";
                    id = e.PRNo;
                    // We need to update all the features to trigger Tatuk to redraw, so get all the UIDs that
                    // will be affected and include them in our update args
                    foreach (var row in Inline.GetDataTable(CoreUtils.GlobalUserInfo.ConnectionInfo, 
                                 "SELECT DISTINCT s.UID FROM dbo.LMARK_LinearSegment ls INNER JOIN RSUser.TTK_PMarkL_FEA s ON ls.ID=s.ID WHERE ls.PRNo=@PRNo",
                                 "@PRNo", e.PRNo).Rows)
                    {
                        // The value is converted through ToString, so the parse works whatever
                        // numeric type the column comes back as.
                        e.ShapeUIDs.Add(Int32.Parse(((DataRow) row)[0].ToString()));
                    }
                    break;
            }

           
            // Both feature tables are updated in one transaction, so their HasMarks flags change
            // together.
            DALBase.ExecuteDbTransaction(transaction =>
            {
                Inline.ExecuteNonQuery(transaction, sql.Replace("{0}", TatukFeatureTableName), "@ID", id);
                Inline.ExecuteNonQuery(transaction, sql.Replace("{0}", UserFeatureTableName), "@ID", id);
            }, CoreUtils.GlobalUserInfo.ConnectionInfo);
        }

        public override void OpenLayer()
        {
            // The flags are refreshed before the base layer opens, so the shapes it loads carry
            // current values.
            UpdateHasMarksShapeField(CoreUtils.GlobalUserInfo.ConnectionInfo);
            base.OpenLayer();
            ApplyFilter(true);
        }

        public override bool SelectShapes(Extent extent, MapSelectionMode selectionMode)
        {
            var trueSelection = false;
            // Without an attribute filter, the base selection is used, and each selected UID gets
            // an empty tooltip.
            if (SelectByAttribute == SelectLMarkByAttributeType.LinearSegment)
            {
                var returnVal = base.SelectShapes(extent, selectionMode);
                SelectByTooltips = base.SelectedUIDs.ToDictionary(k => k, v => String.Empty);
                return returnVal;
            }

            var layer = (DRAROVEL_LayerVector)DRAROVELLayer;
            Extent ext = extent;
            // The extent is converted only when the layer has a known coordinate system that
            // differs from the viewer's.
            if (layer.CS.EPSG != DRAROVEL_Utils.CSUnknownCoordinateSystem.EPSG && layer.CS.EPSG != layer.Viewer.Ref.CS.EPSG)
            {
                //convert extent to shape layer CS, we should use a different one than provided.
                ext = (Extent) layer.CS.ExtentFromCS(layer.Viewer.Ref.CS, extent);
            }

            using (new HushHelper(SelectionInfoHushSync))
            using (new HushHelper(base.SelectedUIDs))
            {
                var shapeCopies = new List<DRAROVEL_Shape>();
                var shapeUIDs = new List<int>();

                foreach (DRAROVEL_Shape shape in layer.Loop(ext))
                {
                    // Only shapes that are at least partly inside and conditionally visible are
                    // sent to the proc.
                    if (shape.IsInsideExtent(extent, DRAROVEL_InsideType.Partial) && IsShapeConditionallyVisible(shape))
                    {
                        shapeCopies.Add(shape.CreateCopy());
                        shapeUIDs.Add((int)shape.Uid);
                    }
                }

                // Nothing qualifies, so the selection is left as it was and no event is raised.
                if (shapeCopies.Count == 0)
                {
                    return false;
                }

                Extent procExtentBox = Extent.Empty;
                var uidsProcSelected = new HashSet<int>();

                // Ask the database for information about the selected markings
                // use the above shapeUIDs to populate an xml doc we can bind to the proc param
                string xmlUidString = SharedUtils.CreateXmlIDString(shapeUIDs, "UIDS", "UID");
                // The proc depends on the chosen attribute. It must return two tables: the bounds
                // first, then the uid/val pairs.
                using (var selectsByAttributeDs = Procs.GetDataSet(CoreUtils.GlobalUserInfo.ConnectionInfo, _SelectByProcLookup[SelectByAttribute], 2, "@UidsXml", xmlUidString))
                {
                    // First table of the dataset has low/high bounds of the selected markings
                    DataRow extentResult = selectsByAttributeDs.Tables[0].Rows[0];
                    // The bounds cover only the markings that matched, so the second loop below
                    // scans just that area.
                    procExtentBox = Extent.Create(extentResult[0].ToValueOrDefault<double>(), extentResult[1].ToValueOrDefault<double>(), extentResult[2].ToValueOrDefault<double>(), extentResult[3].ToValueOrDefault<double>());

                    // Second table of the dataset has all the markings that pass the criteria
                    DataTable tooltips = selectsByAttributeDs.Tables[1];
                    // Store off tooltips and uid
                    SelectByTooltips = tooltips.AsEnumerable().ToDictionary(k => DataRowExtensions.Field<int>(k, "uid"),
                                                                           v => DataRowExtensions.Field<string>(v, "val"));

                    uidsProcSelected.AddRange(SelectByTooltips.Keys);
                }

                // The layer is unlocked afterwards only if this call was the one that locked it.
                var wasLocked = false;
                try
                {
                    // hush the layer's update, this prevents Tatuk from repainting the segments as the shapes are deleted
                    // and recreated for a selections by attribute
                    using (new HushHelper(MapLayer.UpdateHushSync))
                    {
                        // Reset Shape Copies based on the recently excuted proc that queries from the database
                        shapeCopies = new List<DRAROVEL_Shape>();
                        foreach (DRAROVEL_Shape shape in layer.Loop(procExtentBox))
                        {
                            if (uidsProcSelected.Contains((int)shape.Uid))
                            {
                                shapeCopies.Add(shape.CreateCopy());
                            }
                        }

                        if (selectionMode == MapSelectionMode.SelectNew)
                        {
                            // Clearing an existing selection counts as a change even when nothing
                            // new matches.
                            trueSelection = SelectedUIDs.Count() > 0;
                            wasLocked = layer.IsLocked;
                            layer.Lock();
                            ClearSelections(false);
                        }
                        else if (selectionMode == MapSelectionMode.AddToSelection)
                        {
                            // The loop runs backwards so RemoveAt does not shift the indexes still
                            // to be visited.
                            for (int i = shapeCopies.Count - 1; i >= 0; --i)
                            {
                                if (SelectedUIDs.Contains((int)shapeCopies[i].Uid))
                                {
                                    shapeCopies.RemoveAt(i);
                                }
                            }
                            wasLocked = layer.IsLocked;
                            layer.Lock();
                        }
                        else if (selectionMode == MapSelectionMode.RemoveFromSelection)
                        {
                            // Only shapes that are currently selected can be toggled off.
                            for (int i = shapeCopies.Count - 1; i >= 0; --i)
                            {
                                if (!SelectedUIDs.Contains((int)shapeCopies[i].Uid))
                                {
                                    shapeCopies.RemoveAt(i);
                                }
                            }
                            wasLocked = layer.IsLocked;
                            layer.Lock();
                        }

                        if (shapeCopies.Count() > 0)
                        {
                            ToggleShapeSelect(shapeCopies, false);
                        }
                    }
                    // The flag is true if anything was toggled, or if a prior selection was
                    // cleared.
                    trueSelection = !shapeCopies.IsEmpty() || trueSelection;
                }
                finally
                {
                    if (!wasLocked && layer.IsLocked) layer.Unlock();
                    // Repainting happens in finally, so it runs even if toggling throws.
                    if (trueSelection) Update();
                }
            }
       
            // The selection table and its info are synced after the hushes end.
            UpdateMapSelectionTable();
            UpdateSelectionInfoFromSelectionTable();
            if (trueSelection) OnSelectionChanged();
            return trueSelection;
        }
        
        /// <summary>
        /// Splits one segment at a user-chosen reference point. It returns the new segment's ID, or
        /// 0 if the split was cancelled or the database produced no new ID. When it returns 0, the
        /// layer is not changed.
        /// </summary>
        public int SplitSegmentAndShapeWithoutGPS(IEnumerable<MapLayer> mapLayersToDisplay, DRAROVEL_ShapeArc shapeToBeSplit, int prno,
            double referenceMP, MapLayer fwsegMapLayer, Dictionary<DRAROVEL_Shape, int> shapes, double shapeBmp, double shapeEmp,
            Form hostingForm, bool isFeet, out bool refIsFeet, out double referenceMilepoint)
        {
            int newID = 0;
            DRAROVEL_ShapeArc shape1 = null;
            DRAROVEL_ShapeArc shape2 = null;
            double newSplitMP = -1.0;
            string referenceLeftPath = String.Empty;
            // The UID is kept so the old shape can still be deselected after deleting it changes
            // the layer.
            int shapeToBeSplitUID = (int)shapeToBeSplit.Uid;
            refIsFeet = isFeet;
            referenceMilepoint = referenceMP;

            int id = shapeToBeSplit.Field<int>("ID");

            if (!SegmentSplitForm.SplitSegmentWithReference(shapeToBeSplit, id, shapeBmp, shapeEmp, referenceMP, 
                    prno, fwsegMapLayer, mapLayersToDisplay, shapes, hostingForm, isFeet, 
                    ref shape1, ref shape2, ref referenceLeftPath, ref newSplitMP, ref referenceMilepoint, ref refIsFeet))
            {
                return 0;
            }

            // The database split runs first. Its ID becomes the second shape's ID, while the first
            // shape keeps the original ID.
            newID = SplitSegment(CoreUtils.GlobalUserInfo.ConnectionInfo, id, newSplitMP);
            if (newID == 0)
            {
                return 0;
            }

            // insert this new geometry into Tatuk's layer

            using (SqlMapLayer mapLayer = SqlMapLayer.Load(CoreUtils.GlobalUserInfo.ConnectionInfo, SharedUtils.GetTatukLayerNameForLayer(RoadsoftLayerType.LinearPavementMarking)))
            {
                DRAROVEL_LayerVector layer = mapLayer;

                // the new geometry is being copied in from RSWorks,
                // it needs to be added to Tatuk's In Memeory layer
                shape1 = (DRAROVEL_ShapeArc)layer.AddShape(shape1.CreateCopy(), false);

                // the new geometry is being copied in from RSWorks,
                // restore any fields on the new RSWorks shape that
                // we want preserved in the Tatuk layer
                shape1.SetField("ID", shapeToBeSplit.GetField("ID"));
                shape1.SetField("Label", shapeToBeSplit.GetField("Label"));
                shape1.SetField("HasMarks", shapeToBeSplit.GetField("HasMarks"));

                // the new geometry is being copied in from RSWorks,
                // it needs to be added to Tatuk's In Memeory layer
                shape2 = (DRAROVEL_ShapeArc)layer.AddShape(shape2.CreateCopy(), false);

                // the new geometry is being copied in from RSWorks,
                // restore any fields on the new RSWorks shape that
                // we want preserved in the Tatuk layer
                shape2.SetField("ID", newID);
                shape2.SetField("Label", shapeToBeSplit.GetField("Label"));
                shape2.SetField("HasMarks", shapeToBeSplit.GetField("HasMarks"));

                // The original shape is removed only after both halves are added. Its UID is still
                // readable from the local object.
                layer.Delete(shapeToBeSplit.Uid);
                layer.SaveAll();
            }

            // The original shape's user feature row is copied to both halves.
            CopyShapeUserFeatureData((int)shapeToBeSplit.Uid, (int)shape1.Uid, (int)shape2.Uid, true);

            DRAROVELLayer.RevertAll();
            // calling update to restore the layer since the edit forms basically make a mess of the layer when the OK 
            // or cancel button is pressed.
            Update();

            // Have to maan selections.  Delete and re-add changes UIDs so we need to update
            // and deselected the old split segments and select the appropriate new ones
            using (new HushHelper(IGNORE_SELECTION_CHANGED))
            {
                // The old UID is deselected and the two halves are selected while hushed, so only
                // one consistent selection state is reported.
                DeselectShape(shapeToBeSplitUID, true);
                SelectShapes(new[] { (int)shape1.Uid, (int)shape2.Uid }, false);
            }
            // Update() calls Toggle/Show Selections which we don't want to happen, when we do our shape selects 
            // below we want them to paint
            ToggleSelectionsVisible(true);

            return newID;
        }

        /// <summary>
        /// Runs the split in its own transaction. Any failure rolls the transaction back and
        /// rethrows, wrapped with the original as the inner exception.
        /// </summary>
        private static int SplitSegment(IDBConnectionProvider connectionProvider, int segmentID, double splitMilepoint)
        {
            int newID = 0;
             // start a transaction and insert our two x,y points from the above proc with DAL
            using (var connection = connectionProvider.CreateConnection())
            {
                connection.Open();
                using (var transaction = connection.BeginTransaction())
                {
                    try
                    {
                        // This calls the procedure that 
                        //1) updates the newly added point with SEG_ID (we always add to the arc x,y count point
                        //   of the shape being split
                        //2) inserts the new shapes arc x,y points into the db
                        newID = SplitSegment(transaction, segmentID, splitMilepoint);

                        // finish up our transaction
                        transaction.Commit();
                    }
                    catch (Exception ex)
                    {
                        transaction.Rollback();
                        throw new RSSharedException("Exception thrown trying to Split a Linear Segment", ex);
                    }
                }
                connection.Close();
            }
            return newID;
        }

        private static int SplitSegment(DbTransaction transaction, int segmentID, double splitMilepoint)
        {
            // The proc's single scalar is taken to be the new segment's ID.
            return (int)Procs.GetScalar(transaction, "dbo.LMARK_SegmentSplit",
                "@ID", segmentID, "@MP", splitMilepoint);
        }
        
        public void UpdateHasMarksShapeField(SqlDBConnectionInfo connectionInfo)
        {
            // Every flag is reset and then set to 1 where any mark with MarkType above 0 exists,
            // which keeps all flags consistent across the whole table.
            string sql = @"UPDATE shp SET shp.HasMarks=0 FROM {0} shp;
                        UPDATE shp SET shp.HasMarks=1 FROM {0} shp 
                           INNER JOIN dbo.LMARK_LinearSegment s ON shp.ID=s.ID 
                           INNER JOIN dbo.LMARK_Linear l ON s.ID=l.Segment 
                        WHERE l.MarkType>0;";
            DALBase.ExecuteDbTransaction(transaction => {
                Inline.ExecuteNonQuery(transaction,  sql.Replace("{0}", TatukFeatureTableName));
                // The user table may not exist yet for this user, so it is updated only when it is
                // present.
                if (CommonDBUtils.TableExists(transaction, UserFeatureTableName))
                {
                    Inline.ExecuteNonQuery(transaction,  sql.Replace("{0}", UserFeatureTableName));
                }
            }, CoreUtils.GlobalUserInfo.ConnectionInfo);
        }

    }
}
