/*
 * Adds segment editing and attribute-driven selection to the Road map layer. Splitting, adjusting
 * and deleting segments all follow the same order. A stored procedure changes the road records
 * first. Then a separately loaded road layer gets new shapes with copied fields, loses the old
 * ones and is saved. User feature data is copied to the new UIDs, this layer's vector layer is
 * reverted, and the selection is refreshed inside a HushHelper scope keyed by
 * IGNORE_SELECTION_CHANGED. SelectShapes uses the base behavior for plain segment selection;
 * otherwise a stored procedure chosen by SelectByAttribute widens the hit set and returns per-UID
 * tooltip text kept in SelectByTooltips.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

using LorlaRel.RENNORIX;

using DALRINOR.Entity.Storage.TSQL;
using DALRINOR.Common.PCL;
using DALRINOR.Common.DB.PCL;
using DALRINOR.Common.Extensions;
using DALRINOR.Common.Extensions.PCL;
using DALRINOR.Roadsoft.Shared.PCL;

using VELVATEC.Common.DB;
using VELVATEC.Roadsoft.Shared;
using VELVATEC.Tatuk;
using VELVATEC.Common.DB.DALUtils;
using static VELVATEC.Tatuk.Linq.LinqExtensionMethods;

namespace VELVATEC.Roadsoft.Core {
   /// <summary>
   /// DRAROVELLayer subclass that represents a RoadSoft Road map layer. Intended to be
   /// the map layer type used for the Road layers read from a RoadSoft database (.ttkd file),
   /// and for any other regular Road layers.
   /// </summary>
   public class RoadMapLayer : BuiltinMapLayer {

      #region Constants / Static

      /// <summary>
      /// HushHelper object to check if selection changed events should be ignored.
      /// </summary>
      public const string IGNORE_SELECTION_CHANGED = "IgnoreSelectionChanged";

      /// <summary>
      /// Built once for the class from the AssociatedSQL attributes of the enum, mapping each
      /// selection mode to a stored procedure name. SelectShapes indexes it with the current
      /// SelectByAttribute for every mode except RoadSegment, so a mode without an entry would
      /// throw KeyNotFoundException there.
      /// </summary>
      private static readonly Dictionary<SelectRoadByAttributeType, string> _SelectByProcLookup =
         AssociatedSQLAttribute.GetEnumAssociatedSQL<SelectRoadByAttributeType>();

      #endregion

      #region Member Fields

      /// <summary>
      /// Current selection mode; copied to clones by CreateDeepCopy and decides which branch
      /// SelectShapes takes.
      /// </summary>
      private SelectRoadByAttributeType _SelectByAttribute;
      /// <summary>
      /// UID to tooltip text from the most recent SelectShapes call; in RoadSegment mode every
      /// value is an empty string.
      /// </summary>
      private Dictionary<int, string> _SelectByTooltips;

      #endregion

      /// <summary>
      /// Constructor for RoadMapLayer objects.
      /// </summary>
      public RoadMapLayer(string ttkLayerName, int viewLayerID, bool clone)
         : base(RoadsoftLayerType.Road, ttkLayerName, viewLayerID, clone) {
         // Set through the private setter so the property is never null before the first
         // selection; this raises PropertyChanged during construction.
         this.SelectByTooltips = new Dictionary<int, string>();
      }

      /// <summary>
      /// Constructor for RoadMapLayer objects.
      /// </summary>
      public RoadMapLayer(string ttkLayerName, int viewLayerID)
         : this(ttkLayerName, viewLayerID, false) {
      }

      #region Properties

      /// <summary>
      /// MERGE template where {0} is the target table and {1} the source, matched on UID. Matched
      /// rows are updated only when ID, FWSegID or Label differ, with nulls compared as 0 or '' so
      /// null versus null counts as equal. Source UIDs missing from the target are inserted.
      /// Target-only rows are left untouched.
      /// </summary>
      protected override string CopyUserFeaturesMergeSQL {
         get {
            return "MERGE {0} AS Target USING {1} AS Source ON Target.UID=Source.UID\r\n" +
                   "   WHEN MATCHED AND (Target.ID<>Source.ID OR ISNULL(Target.FWSegID,0)<>ISNULL(Source.FWSegID,0) OR ISNULL(Target.Label,'')<>ISNULL(Source.Label,''))\r\n" +
                   "      THEN UPDATE SET Target.ID=Source.ID, Target.Label=Source.Label, Target.FWSegID=Source.FWSegID\r\n" +
                   "   WHEN NOT MATCHED BY TARGET\r\n" +
                   "      THEN INSERT (UID, ID, Label, FWSegID) VALUES (Source.UID, Source.ID, Source.Label, Source.FWSegID);";
         }
      }

      public SelectRoadByAttributeType SelectByAttribute {
         [System.Diagnostics.DebuggerStepThrough]
         get { return _SelectByAttribute; }
         // Events fire only on a real change, and only after the field is stored, so handlers of
         // both notifications read the new value.
         set {
            if (_SelectByAttribute != value) {
               _SelectByAttribute = value;

               OnPropertyChanged("SelectByAttribute");
               OnSelectByAttributeChanged();
            }
         }
      }

      public System.Collections.Generic.Dictionary<int, string> SelectByTooltips {
         [System.Diagnostics.DebuggerStepThrough]
         get { return _SelectByTooltips; }
         private set {
            // Compares references, so assigning a new dictionary with identical contents still
            // raises PropertyChanged.
            if (!object.ReferenceEquals(_SelectByTooltips, value)) {
               _SelectByTooltips = value;

               OnPropertyChanged("SelectByTooltips");
            }
         }
      }

      #endregion

      #region Events

      public event EventHandler SelectByAttributeChanged;

      /// <summary>
      /// Copies the delegate to a local first so a handler removed between the null check and the
      /// call cannot cause a null invocation.
      /// </summary>
      protected virtual void OnSelectByAttributeChanged() {
         var handler = SelectByAttributeChanged;
         if (handler != null) handler(this, EventArgs.Empty);
      }

      #endregion

      /// <summary>
      /// Moves the boundary between two neighboring segments. Both shapes must be given, exactly
      /// two of them, and the first must carry an integer FWSegID. If SegmentSplitForm.AdjustSplit
      /// returns false, nothing is written and false is returned. Otherwise ROAD_SegmentAdjust runs
      /// with the chosen milepoint, the road layer swaps in the two reshaped pieces, and the new
      /// pieces end up selected.
      /// </summary>
      public bool AdjustSegmentAndShape(System.Collections.Generic.IEnumerable<VELVATEC.Tatuk.MapLayer> mapLayersToDisplay, System.Collections.Generic.List<LorlaRel.RENNORIX.DRAROVEL_Shape> segmentsToAdjust, double bmp, double emp, double originalSplitPoint, System.Windows.Forms.Form hostingForm) {
         if (segmentsToAdjust == null) {
            throw new ArgumentNullException("segmentsToAdjust", "Parameter 'segmentsToAdjust' can not be null.");
         }

         if (segmentsToAdjust.Count != 2) {
            throw new ArgumentException("Expected exactly 2 shapes in 'segmentsToAdjust' parameter.");
         }

         // Shapes intersecting the first segment, gathered with 40 and the FWSegID field and
         // passed to the dialog.
         Dictionary<DRAROVEL_Shape, int> intersectingSegments = this.GetIntersectingShapes(segmentsToAdjust[0], 40, "FWSegID");

         DRAROVEL_ShapeArc modifiedShape1 = null;
         DRAROVEL_ShapeArc modifiedShape2 = null;
         double adjustMP = -1.0;
         // UIDs are captured before any edit because the shapes with these UIDs are deleted from
         // the road layer and replaced by shapes with new UIDs.
         int newUid1 = (int)segmentsToAdjust[0].Uid;
         int newUid2 = (int)segmentsToAdjust[1].Uid;

         // The unboxing cast needs FWSegID of the first segment to hold a non-null int, or it
         // throws before anything is changed.
         int oldFWSegID = (int)segmentsToAdjust[0].GetField("FWSegID");
         string oldShapeLabel1 = segmentsToAdjust[0].GetField("Label").ToSafeString();
         string oldShapeLabel2 = segmentsToAdjust[1].GetField("Label").ToSafeString();
         int seg1ID = ((DRAROVEL_Shape)segmentsToAdjust[0]).Field<int>("ID");
         int seg2ID = ((DRAROVEL_Shape)segmentsToAdjust[1]).Field<int>("ID");

         if (!SegmentSplitForm.AdjustSplit(segmentsToAdjust, seg1ID, seg2ID, bmp, emp, originalSplitPoint, 0, 0, mapLayersToDisplay, intersectingSegments, hostingForm, out modifiedShape1, out modifiedShape2, out adjustMP))
            return false;

         // Update the database
         Procs.ExecuteNonQuery(CoreUtils.GlobalUserInfo.ConnectionInfo, "dbo.ROAD_SegmentAdjust", "@Segment1ID", seg1ID, "@Segment2ID", seg2ID, "@MP", adjustMP);

         // A separate copy of the Road layer is loaded from the database, edited and saved with
         // SaveAll before it is disposed at the end of the using block.
         using (var tknMapLayer = SqlMapLayer.Load(CoreUtils.GlobalUserInfo.ConnectionInfo, SharedUtils.GetTatukLayerNameForLayer(RoadsoftLayerType.Road))) {
            var roadLayer = (DRAROVEL_LayerVector)tknMapLayer;
            // AddShape receives a copy of the dialog's shape and returns the stored shape, whose
            // Uid is the new UID used for user feature data and selection below.
            modifiedShape1 = (DRAROVEL_ShapeArc)roadLayer.AddShape(modifiedShape1.CreateCopy(), false);
            modifiedShape1.SetField("ID", seg1ID);
            // Each adjusted piece keeps the FWSegID and Label of the segment it came from.
            modifiedShape1.SetField("FWSegID", oldFWSegID);
            modifiedShape1.SetField("Label", oldShapeLabel1);

            modifiedShape2 = (DRAROVEL_ShapeArc)roadLayer.AddShape(modifiedShape2.CreateCopy());
            modifiedShape2.SetField("ID", seg2ID);
            modifiedShape2.SetField("FWSegID", segmentsToAdjust[1].GetField("FWSegID"));
            modifiedShape2.SetField("Label", segmentsToAdjust[1].GetField("Label"));

            // The old shapes are removed only after both replacements are added, so the road layer
            // never loses both segments before the new ones exist.
            roadLayer.Delete(newUid1);
            roadLayer.Delete(newUid2);

            roadLayer.SaveAll();
         }

         // We have to copy any user features data for the entire shape being split, because we cannot do a proper
         // UID match to the pieces of the split shape because the UID of the original shape for this layer can
         // be different than the UIDs of the old original and new shapes for the road layer (i.e. when adjusting
         // multiple previous segments this gets a little messy).
         CopyShapeUserFeatureData(newUid1, (int)modifiedShape1.Uid, (int)modifiedShape2.Uid, true);

         // Reverts this layer's own vector layer so it reflects the shapes just saved through the
         // separate road layer.
         this.DRAROVELLayer.RevertAll();

         this.ToggleSelectionsVisible(true);
         // Selection changes made within this scope are flagged under IGNORE_SELECTION_CHANGED for
         // any listener that checks that key.
         using (new HushHelper(RoadMapLayer.IGNORE_SELECTION_CHANGED)) {
            DeselectShape(newUid1);
            DeselectShape(newUid2);

            // Selects the two new pieces in place of the old UIDs just deselected.
            this.SelectShapes(new[] { (int)modifiedShape1.Uid, (int)modifiedShape2.Uid }, false);
         }

         return true;
      }

      #region MapLayer Implementation

      public override object Clone() {
         // Passing true for clone marks the new layer as a clone before the deep copy fills in its
         // state.
         RoadMapLayer retVal = new RoadMapLayer(base.LayerName, base.ID, true);
         base.CreateDeepCopy(retVal);
         return retVal;
      }

      /// <summary>
      /// SelectByAttribute is copied before the base copy; setting it on the new layer raises that
      /// layer's change events. SelectByTooltips is not copied, so the clone starts with an empty
      /// dictionary.
      /// </summary>
      protected override void CreateDeepCopy(MapLayer newLayer, bool includeLegendManager) {
         if (newLayer is RoadMapLayer) {
            ((RoadMapLayer)newLayer).SelectByAttribute = this.SelectByAttribute;
         }

         base.CreateDeepCopy(newLayer, includeLegendManager);
      }

      #endregion

      #region Map Layer Support Functions

      public override void CreateUserFeatureTable(int userID) {
         string tableName = UserFeatureTableNameForUserID(userID);
         // Creates the per-user table with UID as primary key and FWSegID, matching the columns
         // used by CopyUserFeaturesMergeSQL.
         string ddl = String.Format(@"CREATE TABLE {0} (UID int NOT NULL PRIMARY KEY, ID int NOT NULL, Label varchar(254), UserLabel varchar(254), Filtered bit NOT NULL DEFAULT 0, CondVis int, LegendValue decimal(8,3), Selected bit, FWSegID int)",
                                 tableName);
         // Index names drop the "RSUser." prefix, so a table named RSUser.T gets indexes ix_T_ID
         // and ix_T_FWSegID. Both statements go to the server together with the table DDL in one
         // batch.
         string indexDDL = String.Format("CREATE INDEX ix_{0}_ID ON {1} (ID ASC);" +
                                         "CREATE INDEX ix_{0}_FWSegID ON {1} (FWSegID ASC);", tableName.Replace("RSUser.", String.Empty), tableName);

         Inline.ExecuteNonQuery(CoreUtils.GlobalUserInfo.ConnectionInfo, ddl + Environment.NewLine + indexDDL, null);
      }

      /// <summary>
      /// Removes segment uidToDelete by merging its geometry into uidToAdjust. When
      /// adjustingPreviousSegment is true, the adjusted shape comes first in the join; otherwise
      /// the deleted shape comes first. The merged shape takes every field except UID from the
      /// adjusted segment, and both old shapes are deleted.
      /// </summary>
      public void DeleteSegmentAndShape(bool adjustingPreviousSegment, int uidToDelete, int uidToAdjust) {
         DRAROVEL_ShapeArc roadModified = null;
         using (var tknMapLayer = SqlMapLayer.Load(CoreUtils.GlobalUserInfo.ConnectionInfo, SharedUtils.GetTatukLayerNameForLayer(RoadsoftLayerType.Road))) {

            DRAROVEL_LayerVector roadLayer = (DRAROVEL_LayerVector)tknMapLayer;
            // Editable shapes are needed because Join is called on them below.
            DRAROVEL_ShapeArc roadToDelete = (DRAROVEL_ShapeArc)roadLayer.GetShape(uidToDelete).MakeEditable();
            DRAROVEL_ShapeArc roadToAdjust = (DRAROVEL_ShapeArc)roadLayer.GetShape(uidToAdjust).MakeEditable();
            int idToDeleted = roadToDelete.Field<int>("ID");
            int idToAdjusted = roadToAdjust.Field<int>("ID");
            // The database change runs before any map edit, so if the procedure throws, the road
            // layer is left unchanged.
            Procs.ExecuteNonQuery(CoreUtils.GlobalUserInfo.ConnectionInfo, "dbo.ROAD_SegmentDelete",
                                  "@IDToDelete", idToDeleted, "@IDToAdjust", idToAdjusted, "@AdjustingPreviousSegment", adjustingPreviousSegment);

            if (adjustingPreviousSegment) {
               roadModified = (DRAROVEL_ShapeArc)roadLayer.AddShape(roadToAdjust.Join(roadToDelete).CreateCopy(), false);
            } else {
               roadModified = (DRAROVEL_ShapeArc)roadLayer.AddShape(roadToDelete.Join(roadToAdjust).CreateCopy(), false);
            }

            //set field data for new segment from adjusting road
            foreach (var fldName in TatukUtils.GetFieldInfoList(roadLayer).Where(fldInfo => !fldInfo.Name.EqualsIgnoreCase("UID")).Select(fldInfo => fldInfo.Name)) {
               // The merged shape takes ID, Label, FWSegID and every other non-UID field from the
               // adjusted segment, so it stands in for that segment.
               roadModified.SetField(fldName, roadToAdjust.GetField(fldName));
            }

            roadLayer.Delete(uidToDelete);
            roadLayer.Delete(uidToAdjust);

            roadLayer.SaveAll();
         }

         // We have to copy any user features data for the entire shape being split, because we cannot do a proper
         // UID match to the pieces of the split shape because the UID of the original shape for this layer can
         // be different than the UIDs of the old original and new shapes for the road layer (i.e. when adjusting
         // multiple previous segments this gets a little messy).
         CopyShapeUserFeatureData(uidToDelete, (int)roadModified.Uid, true);

         // Reverts this layer's vector layer so the saved merge shows here, then hides the two
         // removed UIDs from the selection.
         this.DRAROVELLayer.RevertAll();

         this.ToggleSelectionsVisible(true);
         using (new HushHelper(RoadMapLayer.IGNORE_SELECTION_CHANGED)) {
            DeselectShape(uidToDelete);
            DeselectShape(uidToAdjust);
         }
      }

      /// <summary>
      /// In RoadSegment mode the base selection is used and every selected UID gets an empty
      /// tooltip. Otherwise the shapes hit in the extent are sent to a mode-specific procedure. The
      /// procedure returns the full UID set to select, an extent covering it and a tooltip per UID,
      /// and those shapes are then combined with the current selection according to selectionMode.
      /// </summary>
      public override bool SelectShapes(Extent extent, MapSelectionMode selectionMode) {
         bool selectionChanged = false;

         if (this.SelectByAttribute == SelectRoadByAttributeType.RoadSegment) {
            bool retVal = base.SelectShapes(extent, selectionMode);
            this.SelectByTooltips = this.SelectedUIDs.ToDictionary(k => k, v => String.Empty);

            return retVal;
         }

         DRAROVEL_LayerVector vectorLayer = (DRAROVEL_LayerVector)this.DRAROVELLayer;
         Extent queryExtent = extent;
         // The extent is converted into the layer's coordinate system only when that system is
         // known and differs from the viewer's.
         if ((vectorLayer.CS.EPSG != DRAROVEL_Utils.CSUnknownCoordinateSystem.EPSG) &&
             (vectorLayer.CS.EPSG != vectorLayer.Viewer.Ref.CS.EPSG))
            queryExtent = (Extent)vectorLayer.CS.ExtentFromCS(vectorLayer.Viewer.Ref.CS, extent);

         // Both hush scopes hold back notifications while SelectedUIDs changes; the selection
         // table, selection info and event are updated after they end.
         using (new HushHelper(SelectionInfoHushSync))
         using (new HushHelper(this.SelectedUIDs)) {
            var computedSelection = new List<DRAROVEL_Shape>();
            var uids = new List<int>();

            // Compute a selection of selectable (inside) shapes
            foreach (DRAROVEL_Shape curShp in vectorLayer.Loop(queryExtent)) {
               // A shape counts as hit only when its centroid lies in the extent and it is
               // conditionally visible.
               if (curShp.IsInsideExtent(extent, DRAROVEL_InsideType.Centroid) &&
                   this.IsShapeConditionallyVisible(curShp)) {
                  computedSelection.Add(curShp.CreateCopy());
                  uids.Add((int)curShp.Uid);
               }
            }

            // Exit early if there's nothing to select
            if (computedSelection.Count == 0)
               return false;

            Extent newShapesExtent = Extent.Empty;
            var newUIDs = new HashSet<int>();
            // Hit UIDs are serialized as XML with root UIDS and element UID as the procedure's
            // @UidsXml argument.
            string uidsXml = SharedUtils.CreateXmlIDString(uids, "UIDS", "UID");

            // The procedure returns two tables. The first row of the first table holds four extent
            // values read by position, with ToValueOrDefault turning missing values into defaults.
            // The second table holds uid and val columns.
            using (DataSet selectData = Procs.GetDataSet(CoreUtils.GlobalUserInfo.ConnectionInfo,
                                                         RoadMapLayer._SelectByProcLookup[this.SelectByAttribute],
                                                         (byte)2, "@UidsXml", uidsXml)) {
               DataRow row = selectData.Tables[0].Rows[0];
               newShapesExtent = Extent.Create(row[0].ToValueOrDefault<double>(), row[1].ToValueOrDefault<double>(),
                                          row[2].ToValueOrDefault<double>(), row[3].ToValueOrDefault<double>());

               DataTable uidTooltipTable = selectData.Tables[1];

               // ToDictionary throws if the procedure returns the same uid twice.
               this.SelectByTooltips = uidTooltipTable.AsEnumerable().ToDictionary(k => k.Field<int>("uid"),
                                                                                   v => v.Field<string>("val"));

                  // The returned UIDs may include shapes outside the drawn extent, which is why
                  // shapes are re-read from newShapesExtent rather than reused.
                  newUIDs.AddRange(this.SelectByTooltips.Keys);
            }

            // Records whether the layer was already locked so the finally block releases only a
            // lock taken here.
            bool isVectorLayerLocked = false;

            try {
               using (new HushHelper(UpdateHushSync)) {
                  // Replaces the hit list with copies of every shape in the returned extent whose
                  // UID the procedure named.
                  computedSelection = (from DRAROVEL_Shape k in vectorLayer.Loop(newShapesExtent)
                                       where newUIDs.Contains((int)k.Uid)
                                       select k.CreateCopy()).ToList();

                  // New counts as a change if anything was already selected and clears it. Union
                  // drops shapes already selected. Intersect keeps only shapes already selected.
                  // Any other mode leaves the list and lock as they are.
                  if (selectionMode == MapSelectionMode.New) {
                     selectionChanged = (this.SelectedUIDs.Count() > 0);
                     isVectorLayerLocked = vectorLayer.IsLocked;
                     vectorLayer.Lock();

                     ClearSelections(false);
                  } else if (selectionMode == MapSelectionMode.Union) {
                     for (int i = computedSelection.Count - 1; i >= 0; i--) {
                        if (this.SelectedUIDs.Contains((int)computedSelection[i].Uid)) {
                           computedSelection.RemoveAt(i);
                        }
                     }

                     isVectorLayerLocked = vectorLayer.IsLocked;
                     vectorLayer.Lock();
                  } else if (selectionMode == MapSelectionMode.Intersect) {
                     for (int i = computedSelection.Count - 1; i >= 0; i--) {
                        if (!this.SelectedUIDs.Contains((int)computedSelection[i].Uid)) {
                           computedSelection.RemoveAt(i);
                        }
                     }

                  isVectorLayerLocked = vectorLayer.IsLocked;
                  vectorLayer.Lock();
                  }

                  if (computedSelection.Count() > 0) {
                     this.ToggleShapeSelect(computedSelection, false);
                  }
               }

               // Example: in New mode with three prior selections and nothing left to toggle,
               // selectionChanged stays true because the old selection was cleared.
               selectionChanged = !computedSelection.IsEmpty() || selectionChanged;
            } finally {
               // Unlocks only a lock this call took; a layer that was already locked stays locked.
               if (!isVectorLayerLocked && vectorLayer.IsLocked) {
                  vectorLayer.Unlock();
               }

               // Update runs in finally so the display refreshes after a change even if an
               // exception is thrown.
               if (selectionChanged) Update();
            }
         }

         UpdateMapSelectionTable();
         UpdateSelectionInfoFromSelectionTable();

         if (selectionChanged) {
            OnSelectionChanged();
         }

         return selectionChanged;
      }

      /// <summary>
      /// Cuts an arc at a milepoint between its begin and end milepoints. The split is rounded to
      /// three decimals and moved 0.001 inward if it rounds onto an endpoint. For example, bmp 1.0,
      /// emp 2.0 and split 1.0004 round to 1.000 and become 1.001. The distance along the shape is
      /// SharedUtils.PercentOfSegment times its length.
      /// </summary>
      public static void SplitSegmentShape(DRAROVEL_ShapeArc inputShp, double inputShpBmp, double inputShpEmp, double splitMP, out DRAROVEL_Shape outputShp1, out DRAROVEL_Shape outputShp2) {
         if ((object)inputShp == null) {
            throw new ArgumentNullException("inputShp", "Parameter 'inputShp' can not be null.");
         }

         if (inputShpBmp < 0.0) {
            throw new ArgumentOutOfRangeException("inputShpBmp", "Parameter 'inputShpBmp' must be greater than 0.0.");
         }

         if (inputShpBmp >= inputShpEmp) {
            throw new ArgumentOutOfRangeException("inputShpBmp must be less than inputShpEmp");
         }

         if (splitMP <= inputShpBmp || splitMP >= inputShpEmp) {
            throw new ArgumentOutOfRangeException(String.Format("splitMP ({0}) must be between inputShpBmp ({1}) and inputShpEmp ({2})", splitMP, inputShpBmp, inputShpEmp));
         }

         double roundedSplitMP = (double)decimal.Round((decimal)splitMP, 3);
         if (roundedSplitMP == (double)decimal.Round((decimal)inputShpBmp, 3)) {
            roundedSplitMP += 0.001;
         }

         if (roundedSplitMP == (double)decimal.Round((decimal)inputShpEmp, 3)) {
            roundedSplitMP -= 0.001;
         }

         double splitDistance = SharedUtils.PercentOfSegment(inputShpBmp, inputShpEmp, roundedSplitMP) * ((DRAROVEL_Shape)inputShp).Length();
         outputShp1 = inputShp.GetSegment(0.0, splitDistance);
         // 1e+100 serves as an end distance beyond any real shape length for the second piece.
         outputShp2 = inputShp.GetSegment(splitDistance, 1e+100);
      }

      public int SplitSegmentAndShape(System.Collections.Generic.IEnumerable<VELVATEC.Tatuk.MapLayer> mapLayersToDisplay, LorlaRel.RENNORIX.DRAROVEL_ShapeArc shapeToBeSplit, int prno, VELVATEC.Tatuk.MapLayer fwsegMapLayer, double shapeBmp, double shapeEmp) {
         // Same as the full overload with no hosting form.
         return this.SplitSegmentAndShape(mapLayersToDisplay, shapeToBeSplit, prno, fwsegMapLayer, shapeBmp, shapeEmp, null);
      }

      /// <summary>
      /// Splits one segment in two. It returns 0 if the dialog returns false or the database split
      /// returns 0, with no map change in either case. Otherwise it returns the new segment ID. The
      /// first piece keeps the original ID, the second gets the new ID, and both keep the original
      /// FWSegID and Label.
      /// </summary>
      public int SplitSegmentAndShape(System.Collections.Generic.IEnumerable<VELVATEC.Tatuk.MapLayer> mapLayersToDisplay, LorlaRel.RENNORIX.DRAROVEL_ShapeArc shapeToBeSplit, int prno, VELVATEC.Tatuk.MapLayer fwsegMapLayer, double shapeBmp, double shapeEmp, System.Windows.Forms.Form hostingForm) {
         int newSegmentID = 0;
         DRAROVEL_ShapeArc modifiedShape1 = null;
         DRAROVEL_ShapeArc modifiedShape2 = null;
         double splitPoint = -1.0;
         string newFWSegmentSID = String.Empty;

         int shapeUid = (int)((DRAROVEL_Shape)shapeToBeSplit).Uid;
         int shapeID = ((DRAROVEL_Shape)shapeToBeSplit).Field<int>("ID");

         // Shapes intersecting the segment, gathered with 40 and FWSegID, for the split dialog to
         // show.
         Dictionary<DRAROVEL_Shape, int> intersectingWidths = this.GetIntersectingShapes(shapeToBeSplit, 40, "FWSegID");
         if (!SegmentSplitForm.SplitSegment(shapeToBeSplit, shapeID, shapeBmp, shapeEmp, 0, 0, mapLayersToDisplay, intersectingWidths,
                                            hostingForm, out modifiedShape1, out modifiedShape2, out newFWSegmentSID, out splitPoint, true)) {
            return 0;
         }

         // The database split runs first, using the dialog's split point and new FWSeg value; its
         // returned ID goes to the second piece.
         newSegmentID = SharedUtils.SplitSegment(CoreUtils.GlobalUserInfo.ConnectionInfo, shapeID, splitPoint, newFWSegmentSID);

         //if the there is error split in the DB, no need to update the map
         if (newSegmentID == 0) {
            return 0;
         }

         // Reads the same ID field as shapeID, this time by parsing its string form.
         int segID1 = int.Parse(((DRAROVEL_Shape)shapeToBeSplit).GetField("ID").ToString());
         using (var tknMapLayer = SqlMapLayer.Load(CoreUtils.GlobalUserInfo.ConnectionInfo, SharedUtils.GetTatukLayerNameForLayer(RoadsoftLayerType.Road))) {

            DRAROVEL_LayerVector roadLayer = (DRAROVEL_LayerVector)tknMapLayer;
            modifiedShape1 = (DRAROVEL_ShapeArc)roadLayer.AddShape(modifiedShape1.CreateCopy(), false);
            modifiedShape1.SetField("ID", segID1);
            modifiedShape1.SetField("FWSegID", ((DRAROVEL_Shape)shapeToBeSplit).GetField("FWSegID"));
            modifiedShape1.SetField("Label", ((DRAROVEL_Shape)shapeToBeSplit).GetField("Label"));

            modifiedShape2 = (DRAROVEL_ShapeArc)roadLayer.AddShape(modifiedShape2.CreateCopy(), false);
            modifiedShape2.SetField("ID", newSegmentID);
            modifiedShape2.SetField("FWSegID", ((DRAROVEL_Shape)shapeToBeSplit).GetField("FWSegID"));
            modifiedShape2.SetField("Label", ((DRAROVEL_Shape)shapeToBeSplit).GetField("Label"));

            //Delete the shape added while editing 
            roadLayer.Delete(((DRAROVEL_Shape)shapeToBeSplit).Uid);

            roadLayer.SaveAll();
         }

         // We have to copy any user features data for the entire shape being split, because we cannot do a proper
         // UID match to the pieces of the split shape because the UID of the original shape for this layer can
         // be different than the UIDs of the old original and new shapes for the road layer (i.e. when adjusting
         // multiple previous segments this gets a little messy).
         CopyShapeUserFeatureData((int)((DRAROVEL_Shape)shapeToBeSplit).Uid, (int)modifiedShape1.Uid, (int)modifiedShape2.Uid, true);

         // Revert then Update so this layer shows the saved pieces before the selection is
         // changed.
         this.DRAROVELLayer.RevertAll();
         this.Update();

         using (new HushHelper(RoadMapLayer.IGNORE_SELECTION_CHANGED)) {
            // Deselects the original UID, which no longer exists after the save, and selects both
            // pieces inside the hush scope.
            DeselectShape(shapeUid, true);
            SelectShapes(new[] { (int)modifiedShape1.Uid, (int)modifiedShape2.Uid }, false);

         }

         // Selection visibility is turned on after the new selection is set.
         this.ToggleSelectionsVisible(true);
         return newSegmentID;
      }

      #endregion

   }
}
