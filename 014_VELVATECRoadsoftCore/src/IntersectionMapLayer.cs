/*
 * Draws a buffer circle on a separate scratch layer for each selected intersection. When a crash
 * layer is loaded, visible and has data, it also colors and labels each circle by the crashes
 * found around it and selects those crashes. Drawing a circle records the intersection's PtID
 * against the circle's UID, and clearing reverts the circle by that UID and drops the entry. The
 * scratch layer is made lazily from the current view, so no circle can be drawn until the view is
 * set and live.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;

using DALRINOR.Common.Extensions.PCL;
using DALRINOR.Common.PCL;
using DALRINOR.Entity.Storage.TSQL;
using DALRINOR.Roadsoft.Shared.PCL;

using VELVATEC.Common.DB.DALUtils;
using VELVATEC.Roadsoft.Shared;
using VELVATEC.Tatuk;

using LorlaRel.RENNORIX;

namespace VELVATEC.Roadsoft.Core {
	public class IntersectionMapLayer :BuiltinMapLayer {

		#region Static Methods
		public static IntersectionMapLayer Load(View currentView) {
			return Load(SharedUtils.GetTatukLayerNameForLayer(RoadsoftLayerType.Intersection), -1, currentView);
		}
		public static IntersectionMapLayer Load(String layername, int ID, View currentView) {
			return new IntersectionMapLayer(layername, ID, currentView);
		}
		#endregion

		/// <summary>
		/// When a shape's PtID text equals this value, its circle is still drawn but not recorded
		/// in _Intersections, so it cannot later be cleared by PtID.
		/// </summary>
		private static String INVALID_ID = String.Empty;

		private View _CurrentView;
		/// <summary>
		/// Each value is the UID of the buffer circle in the scratch layer, not of the intersection
		/// shape; Dictionary.Add throws if a PtID still present is drawn again.
		/// </summary>
		private Dictionary<String, int> _Intersections; // <PtID, ShapeUID>
		private ScratchMapLayer _ScratchLayer;
		private bool _CrashLayerHasData;
		private decimal _CrashRadius = 0.03m; // search 'crash-surrounds' radius

		#region Constructor
		private IntersectionMapLayer(String layername, int id, View currentView)
			: base(RoadsoftLayerType.Intersection, layername, id) {
			_Intersections = new Dictionary<String, int>();
			this.CurrentView = currentView;
		}
		/// <summary>
		/// Reading ScratchLayer creates the scratch layer and adds it to the view's viewer before
		/// the base handler runs, if it does not exist yet; the value itself is unused.
		/// </summary>
		protected override void OnAddedToViewer() {
			var layer = this.ScratchLayer;
			base.OnAddedToViewer();
		}

		#endregion

		#region Public Properties
		/// <summary>
		/// {0} is the target table and {1} the source, matched on UID. A matched row is rewritten
		/// when ID or PtID differ or either PtID is null. Unmatched source rows are inserted, and
		/// target rows missing from the source are left alone.
		/// </summary>
		protected override string CopyUserFeaturesMergeSQL {
			get {
				return
@"MERGE {0} AS Target USING {1} AS Source ON Target.UID=Source.UID
WHEN MATCHED AND (Target.ID<>Source.ID OR Target.PtID IS NULL OR Source.PtID IS NULL OR Target.PtID<>Source.PtID)
   THEN UPDATE SET Target.ID=Source.ID, Target.Label=Source.Label, Target.PtID=Source.PtID
WHEN NOT MATCHED BY TARGET
   THEN INSERT (UID, ID, Label, PtID) VALUES (Source.UID, Source.ID, Source.Label, Source.PtID);";
				}
		}
		public decimal CrashRadius {
			[DebuggerStepThrough]
			get {
				return _CrashRadius;
			}
			set {
				if (_CrashRadius != value) {
					_CrashRadius = value;
				}
			}
		}
		#endregion

		#region Private Properties
		private View CurrentView {
			[DebuggerStepThrough]
			get {
				return _CurrentView;
			}
			set {
				if (_CurrentView != value) {
					_CurrentView = value;
				}
			}
		}
		/// <summary>
		/// True only when the view holds a crash layer with data that is currently Visible. The
		/// has-data flag stays true once set, so emptiness is only re-checked while the layer has
		/// been found empty; visibility is read on every call.
		/// </summary>
		private bool IsCrashLayerLoadedAndVisible {
			get {
				bool retVal = false;
				if (_CurrentView != null
				&& _CurrentView.MapLayers.Contains(RoadsoftLayerType.Crash)) {
					if (!_CrashLayerHasData) {
						_CrashLayerHasData = !_CurrentView.MapLayers[RoadsoftLayerType.Crash].IsEmpty();
					}
					retVal = _CrashLayerHasData
							  && _CurrentView.MapLayers[RoadsoftLayerType.Crash].Visible;
				}
				return retVal;
			}
		}
		private Form ViewerForm {
			get {
				if (_CurrentView != null && !_CurrentView.IsDisposed && !_CurrentView.IsDisposing) {
					return _CurrentView.Viewer.FindForm();
				}
				return null;
			}
		}
		/// <summary>
		/// The cached layer is reused while it is live. A disposed one is replaced by a new layer
		/// on the current view's viewer, and null is returned when the view is missing or disposed.
		/// </summary>
		private ScratchMapLayer ScratchLayer {
			get {
				// return pre-existing scratch map
				if (_ScratchLayer != null && !_ScratchLayer.IsDisposed && !_ScratchLayer.IsDisposing) {
					return _ScratchLayer;
				}
				if (_CurrentView != null && !_CurrentView.IsDisposed && !_CurrentView.IsDisposing) {
					// create scratch layer
					_ScratchLayer = ScratchMapLayer.Create();
					_ScratchLayer.AddLayerToViewer(_CurrentView.Viewer);
					_ScratchLayer.Transparency = 50;
					_ScratchLayer.VectorParameters.Polygon.Pattern = Pattern.Hollow;
					_ScratchLayer.VectorParameters.Labels.Alignment = DRAROVEL_LabelAlignment.Center;
					_ScratchLayer.VectorParameters.Labels.Allocator = false;
					_ScratchLayer.VectorParameters.Labels.Color = Color.Yellow;
					_ScratchLayer.VectorParameters.Labels.Font = new Font("MS SANS SERIF", 9f, FontStyle.Bold);
					_ScratchLayer.VectorParameters.Labels.FontColor = Color.Black;
					_ScratchLayer.VectorParameters.Labels.OutlineStyle = LineStyle.Solid;
					_ScratchLayer.VectorParameters.Labels.OutlineWidth = 2;
					_ScratchLayer.VectorParameters.Labels.OutlineColor = Color.Black;
					_ScratchLayer.VectorParameters.Labels.OutlinePattern = Pattern.Solid;
					_ScratchLayer.VectorParameters.Labels.Pattern = Pattern.Solid;
					_ScratchLayer.VectorParameters.Labels.Position = DRAROVEL_LabelPosition.UpLeft;
					_ScratchLayer.VectorParameters.Labels.Width = 5000;
					return _ScratchLayer;
				}
				return null;
			}
		}
		private DRAROVEL_LayerVector ScratchVectorLayer {
			get {
				var scratch = ScratchLayer;
				if (scratch != null) {
					return (DRAROVEL_LayerVector)scratch.DRAROVELLayer;
				}
				return null;
			}
		}
		#endregion

		#region Private Methods
		private void ClearIntersectionCircle(String intPtID) {
			ClearIntersectionCircle(intPtID, false);
		}
		/// <summary>
		/// Does nothing for an untracked PtID or when no scratch layer can be had. Otherwise it
		/// reverts the circle by its stored UID and drops the entry; noLayerUpdate set to true
		/// skips the repaint so a caller can do it once.
		/// </summary>
		private void ClearIntersectionCircle(String intPtID, bool noLayerUpdate) {
			if (!_Intersections.ContainsKey(intPtID)) { return; }

			DRAROVEL_LayerVector layer = ScratchVectorLayer;
			if (layer == null) { return; }

			using (new HushHelper(MapLayer.UpdateHushSync)) {
				// lookup intersection, ID
				int uid = _Intersections[intPtID];
				// delete shape drawn for intersection radius
				layer.Revert(uid);
				// remove intersection from dictionary
				_Intersections.Remove(intPtID);
			}
			if (!noLayerUpdate) {
				this.ScratchLayer.Update();
			}
		}
		public override void ClearSelections(bool updateViewer) {
			using (new HushHelper(this.SelectedUIDs)) {
				using (new HushHelper(MapLayer.UpdateHushSync)) {
					base.ClearSelections(updateViewer);
					if (_Intersections.Count > 0) {
						// Keys are copied first because ClearIntersectionCircle removes entries,
						// and changing a Dictionary while enumerating its Keys throws
						// InvalidOperationException.
						var intersectionIDs = _Intersections.Keys.ToList();
						foreach (var ptID in intersectionIDs) {
							ClearIntersectionCircle(ptID);
						}
					}
				}
				this.ScratchLayer.Update();
			}
		}
		/// <summary>
		/// The clone shares this layer's view but starts with an empty circle dictionary and its
		/// own lazily made scratch layer.
		/// </summary>
		public override object Clone() {
			IntersectionMapLayer clone = new IntersectionMapLayer(LayerName, ID, _CurrentView);
			clone.CrashRadius = this.CrashRadius;
			CreateDeepCopy(clone);
			return clone;
		}
		public override void CreateUserFeatureTable(int userID) {
			String intTable = this.UserFeatureTableNameForUserID(userID);
			String tableSQL = "CREATE TABLE " + intTable
							  + " (UID int NOT NULL PRIMARY KEY, ID int NOT NULL, PtID varchar(40) NOT NULL, "
								+ "Label varchar(254), UserLabel varchar(254), Filtered bit NOT NULL DEFAULT 0, "
								+ "CondVis int, LegendValue decimal(8,3), Selected bit)";
			// The index name drops the RSUser. prefix, so a table RSUser.X gets index ix_X_ID;
			// both statements are sent as one batch.
			String idxSql = "CREATE INDEX ix_" + intTable.Replace("RSUser.", String.Empty) + "_ID ON " + intTable + " (ID ASC);";
			DAL.Inline.ExecuteNonQuery(CoreUtils.GlobalUserInfo.ConnectionInfo, tableSQL + Environment.NewLine + idxSql, null);
		}
		private void DrawIntersectionCircle(DRAROVEL_Shape shape) {
			DRAROVEL_LayerVector layer = ScratchVectorLayer;
			if (layer == null) { return; }

			DRAROVEL_CSUnits units = this.GetUnits();
			// CurrentView.CrashRadius is taken as US feet and converted to the layer's units, and
			// MakeBuffer uses the result as the circle's distance around the shape.
			double dist = VELVATEC.Tatuk.Convert.Measurement((double)CurrentView.CrashRadius, TatukUtils.UnitsUSFeet, units);

			using (new HushHelper(MapLayer.UpdateHushSync)) {
				DRAROVEL_Shape buffer = TatukUtils.TatukTopology.MakeBuffer(shape, dist, 9, true);
				DRAROVEL_Shape newShape = layer.AddShape(buffer);

				String ptID = GetIntersectionIDFromShape(shape);
				if (ptID != INVALID_ID) {
					_Intersections.Add(ptID, (int)newShape.Uid);
				}

				if (IsCrashLayerLoadedAndVisible) {
					// Update Crash Labels based on total crashes & injury severity counts
					DataTable dt = GetCrashesForIntersection(ptID);
					if (dt.Rows.Count > 0) {
						int totalCrashCount = dt.Rows.Count;
						// Codes 1 and 2 are counted together and 3 and 4 together, matching the
						// label text; rows with other codes count only toward the total.
						int totalAOrKCrashCount = dt.Select("GretInjSev IN (1,2)").Count();
						int totalBOrCCrashCount = dt.Select("GretInjSev IN (3,4)").Count();
						// Red wins over blue. For example, 5 crashes with one code 2 and two code
						// 3 give a red circle labeled 5, 1 and 2; with no codes 1-4 the color is
						// left unchanged.
						if (totalAOrKCrashCount > 0) {
							newShape.Params.Area.Color = Color.Red;
						} else if (totalBOrCCrashCount > 0) {
							newShape.Params.Area.Color = Color.Blue;
						}
						newShape.Params.Labels.Value = String.Format("{0} Crashes\r\n{1} Fatal + A-Type\r\n{2} B + C-Type",
																	 totalCrashCount,
																	 totalAOrKCrashCount,
																	 totalBOrCCrashCount);
						// Update Crash Layer Selection
						UpdateCrashLayerSelection(dt.Select("Selected=0"));
					}
				}
			}
			this.ScratchLayer.Update();
		}
		/// <summary>
		/// Calls the stored procedure with the crash layer's filter state and feature table, the
		/// session and the animal-crash setting. Any exception is traced and yields an empty table,
		/// which callers see as zero crashes.
		/// </summary>
		private DataTable GetCrashesForIntersection(String ptID) {
			try {
				bool crashFiltered = _CurrentView.MapLayers[RoadsoftLayerType.Crash].FilterBuilder.HasCriteria;
				String crashTable = ((BuiltinMapLayer)_CurrentView.MapLayers[RoadsoftLayerType.Crash]).UserFeatureTableName;
				UserSettings settings = UserSettings.Load();
				return DAL.Procs.GetDataTable(CoreUtils.GlobalUserInfo.ConnectionInfo, "dbo.CRASH_SelectFromIntersectionRadius", 300,
					"@ptID", ptID,
					"@radius", _CrashRadius,
					"@sessionID", CoreUtils.GlobalUserInfo.SessionID,
					"@IncludeAnimalCrashes", settings.AnimalCrashesVisible,
					"@CrashFiltered", crashFiltered,
					"@CrashFeatureTable", crashTable);
			} catch (Exception ex) {
				Trace.WriteLine("Swallowed exception (" + ex.GetType().Name + ") Getting Crashes for Intersection (ptID=" + ptID + "): " + ex.ToHumanReadableString(), this.GetType().Name);
				return new DataTable();
			}
		}
		private String GetIntersectionIDFromShape(DRAROVEL_Shape shape) {
			return shape.GetField("PtID").ToString();
		}

		#endregion

		#region Public Methods
		/// <summary>
		/// The base call runs with a zero buffer and its result is discarded. For a vector layer
		/// with a selection, the extent is the bounds of the scratch circles by their stored UIDs,
		/// falling back to the visible extent when that is empty, then grown by bufferSize in
		/// bufferUnits.
		/// </summary>
		public override Extent GetSelectionExtent( double bufferSize, LorlaRel.RENNORIX.DRAROVEL_CSUnits bufferUnits ) {
			base.GetSelectionExtent( 0d, bufferUnits );
			var viewExtent = this.DRAROVELLayer.Viewer.Ref.VisibleExtent;
			if( Type != LayerType.Vector || IsSelectionEmpty ) {
				return viewExtent;
			}

			Extent selectionExtent = TatukUtils.GetExtent( _ScratchLayer, _Intersections.Values.ToList() );
			if( selectionExtent == Extent.Empty ) {
				selectionExtent = viewExtent;
			}

			TatukUtils.BufferExtent( ref selectionExtent, bufferSize, bufferUnits, this.DRAROVELLayer.Viewer.Ref );
			return selectionExtent;
		}
		/// <summary>
		/// Returns -1 for a non-vector layer or an empty ID; otherwise returns the UID whose PtID
		/// matches, parsed from the scalar's text.
		/// </summary>
		public override int GetUIDForID(String assetID) {
			if (this.Type != LayerType.Vector) {
				return -1;
			}
			if (assetID.IsNullOrEmpty()) {
				return -1;
			}
			String sql = "SELECT UID FROM " + this.TatukFeatureTableName + " WHERE PtID=@PtID";
			return int.Parse(DAL.Inline.GetScalar(CoreUtils.GlobalUserInfo.ConnectionInfo, sql, "@PtID", assetID).ToString());
		}
		/// <summary>
		/// Clears the drawn circles first. When visible, it redraws a circle for each selected UID
		/// not already in the dictionary, then repaints the scratch layer.
		/// </summary>
		public override void ToggleSelectionsVisible(bool visible) {
			using (new HushHelper(MapLayer.UpdateHushSync)) {
				base.ToggleSelectionsVisible(visible);

				// Remove any existing
				if (_Intersections.Count > 0) {
					var intersectionIDs = _Intersections.Keys.ToList();
					foreach (var id in intersectionIDs) {
						ClearIntersectionCircle(id);
					}
				}

				// Update Intersection Layer
				if (visible) {
					DRAROVEL_LayerVector vectorLayer = (DRAROVEL_LayerVector)this.DRAROVELLayer;
					foreach (int uid in this.SelectedUIDs) {
						if (!_Intersections.ContainsValue(uid)) { // prevent 'adding duplicates' exception
							DRAROVEL_Shape intersection = vectorLayer.GetShape(uid);
							DrawIntersectionCircle(intersection);
						}
					}
				}
			}
			this.ScratchLayer.Update();
		}
		public override void ToggleShapeSelect( IEnumerable<DRAROVEL_Shape> shapes, bool keepCurrentSelection = false ) {
			// Clear Crash Layer Selections as the map panel will zoom to these intersection selections.
			if (IsCrashLayerLoadedAndVisible) {
				var crash_layer = CurrentView.MapLayers[RoadsoftLayerType.Crash];
				if (crash_layer != null) {
					crash_layer.ClearSelections(false);
				}
			}

			// Update Selection in Tatuk
			foreach (var s in shapes) {
				DRAROVEL_Shape editable = s.MakeEditable();
				// Circles are handled before the base toggle, so IsSelected still gives the old
				// state: a selected shape is being deselected and loses its circle, and an
				// unselected one gains one.
				if (editable.IsSelected) {
					ClearIntersectionCircle(GetIntersectionIDFromShape(editable));
				} else {
					DrawIntersectionCircle(editable);
				}
			}
			base.ToggleShapeSelect( shapes, false );
		}
		/// <summary>
		/// Selects the given crashes in the crash layer by their UID column, which must cast to
		/// int; nothing happens when the crash layer lookup gives null.
		/// </summary>
		private void UpdateCrashLayerSelection(DataRow[] crashes) {
			var uids = crashes.Select(r => (int)r["UID"]);
			MapLayer crash_layer = CurrentView.MapLayers[RoadsoftLayerType.Crash];
			if (crash_layer != null) {
				crash_layer.SelectShapes( uids.ToList(), false ); // Select Crashes In Shapefile
			}
		}
		public override void ZoomTo(int uid) {
			base.ZoomTo(new[]{uid}, 25);
		}
		#endregion

		#region Disposable
		/// <summary>
		/// Each cleanup step has its own try, so a failure is traced and the later steps still run.
		/// Drawn shapes are reverted before the scratch layer is disposed, and the view reference
		/// is dropped last.
		/// </summary>
		protected override void Dispose(bool disposing) {
			if(disposing) {
				try {
					if (ScratchLayer != null
					&& ((MapLayer)ScratchLayer).IsOpen) {
						var inMemLayer = ScratchVectorLayer;
						if (inMemLayer != null) {
							inMemLayer.RevertAll();
						}
						((MapLayer)ScratchLayer).Dispose();
					}
				} catch (Exception ex) {
					Trace.WriteLine("Swallowed exception (" + ex.GetType().Name + ") Disposing of the IntersectionLayer.ScratchLayer: " + ex.ToHumanReadableString(), this.GetType().Name);
				}
				try {
					if (_Intersections != null) {
						_Intersections.Clear();
					}
				} catch (Exception ex) {
					Trace.WriteLine("Swallowed exception (" + ex.GetType().Name + ") Clearing the Intersection Dictionary: " + ex.ToHumanReadableString(), this.GetType().Name);
				}
				try {
					this.CurrentView = null;
				} catch (Exception ex) {
					Trace.WriteLine("Swallowed exception (" + ex.GetType().Name + ") Setting CurrentView=null: " + ex.ToHumanReadableString(), this.GetType().Name);
				}
			}
			base.Dispose(disposing);
		}
		#endregion

		#region Equality
		public override bool Equals(object obj) {
			return Equals(obj as IntersectionMapLayer);
		}
		public bool Equals(IntersectionMapLayer other) {
			return other != null
				  && base.Equals(other)
				  && LayerName.Equals(other.LayerName, System.StringComparison.OrdinalIgnoreCase);
		}
		/// <summary>
		/// Casting to object keeps the null checks from calling this operator again; two nulls are
		/// equal.
		/// </summary>
		public static bool operator ==(IntersectionMapLayer lhs, IntersectionMapLayer rhs) {
			if ((object)lhs == null) {
				return (object)rhs == null;
			} else {
				return lhs.Equals(rhs);
			}
		}
		public static bool operator !=(IntersectionMapLayer lhs, IntersectionMapLayer rhs) {
			return !(lhs == rhs);
		}
		public override int GetHashCode() {
			return base.GetHashCode() ^ LayerName.GetHashCode();
		}
		#endregion

		public override string ToString() {
			return string.Format(CultureInfo.CurrentCulture,
								 "IntersectionLayer : {0} ({1} on {2}, connected as {3})",
								 DisplayName, Name, ((SqlServerConnectionInfo)CoreUtils.GlobalUserInfo.ConnectionInfo).Database,
								 CoreUtils.GlobalUserInfo.ToString(), ((SqlServerConnectionInfo)CoreUtils.GlobalUserInfo.ConnectionInfo).Server);
		}
	}
}
