/*
 * Shows the road segments that belong to each selected traffic-count station on a separate scratch
 * layer. The ScratchLayer property creates that layer lazily from the current view and styles it
 * like the road layer's selection. Selecting shapes reads each station's ID, queries the matching
 * road UIDs and adds those road shapes to the scratch layer. Toggling selection visibility reverts
 * the scratch layer, and each change ends with an Update on it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DALRINOR.Entity.View.WinForms;
using DALRINOR.MapComponent;
using LorlaRel.RENNORIX;
using DALRINOR.Common.Extensions.PCL;
using VELVATEC.Roadsoft.Shared;
using System.Data;
using DALRINOR.Roadsoft.Shared.PCL;

namespace VELVATEC.Roadsoft.Core {
	/// <summary>
	/// TrafficCounts Map Layer that uses the scratch layer for displaying the Roads for a Given Station
	/// </summary>
	public class TrafficCountMapLayer : BuiltinMapLayer {
		private View _CurrentView;
		private VELVATEC.Tatuk.ScratchMapLayer _ScratchLayer;

		public TrafficCountMapLayer(string ttkLayerName, int viewLayerID, View currentView)
			: base(RoadsoftLayerType.TrafficCount, ttkLayerName, viewLayerID) {

			this._CurrentView = currentView;
		}

		protected override void OnAddedToViewer() {
			// The property is read only for its side effect, so the scratch layer exists in the
			// viewer before base.OnAddedToViewer runs.
			_ = ScratchLayer;
			base.OnAddedToViewer();
		}

		private VELVATEC.Tatuk.ScratchMapLayer ScratchLayer {
			get {
				// Reuses the cached layer while it is alive; once it is disposed or disposing a
				// new one is built, and null comes back if the view itself is gone.
				if (_ScratchLayer != null && !_ScratchLayer.IsDisposed && !_ScratchLayer.IsDisposing) return _ScratchLayer;
				if (_CurrentView != null && !_CurrentView.IsDisposed && !_CurrentView.IsDisposing) {
					_ScratchLayer = VELVATEC.Tatuk.ScratchMapLayer.Create();
					_ScratchLayer.AddLayerToViewer(_CurrentView.Viewer);
					RSMapLayer roadsLayer = _CurrentView.MapLayers[RoadsoftLayerType.Road];
					var o = (LorlaRel.RENNORIX.DRAROVEL_LayerVector)(VELVATEC.Tatuk.MapLayer)(RSMapLayer)roadsLayer.Clone();

					// Scratch lines take the road layer's selection width and color, so station
					// roads look like selected roads.
					_ScratchLayer.VectorParameters.Line.Width = (int)roadsLayer.SelectionWidth;
					_ScratchLayer.VectorParameters.Line.Color = roadsLayer.SelectionColor;
					return _ScratchLayer;
				}
				return null;
			}
		}
		private LorlaRel.RENNORIX.DRAROVEL_LayerVector ScratchVectorLayer {
			get {
				var sml = this.ScratchLayer;
				return (sml == null) ? null : (DRAROVEL_LayerVector)sml.DRAROVELLayer;
			}
		}

		/// <summary>
		/// Overridden to also Toggle the ScratchLayer
		/// </summary>
		public override void ToggleSelectionsVisible(bool visible) {
			using (new DALRINOR.Common.PCL.HushHelper(VELVATEC.Tatuk.MapLayer.UpdateHushSync)) {
				base.ToggleSelectionsVisible(visible);
				// Clears the scratch shapes inside the same HushHelper scope as the base toggle;
				// Update runs after the scope ends.
				this.ScratchVectorLayer.RevertAll();
			}
			ScratchLayer.Update();
		}


		/// <summary>
		/// Iterates over the shapes & PopulateTCNetworkLayer()
		/// <para/>then calls base....ToggleShapeSelect so the ViewerHelper class can flash the Selection on
		/// <para/>the Ttk Map.
		/// </summary>
		public override void ToggleShapeSelect(IEnumerable<LorlaRel.RENNORIX.DRAROVEL_Shape> shapes, bool keepCurrentSelection = false) {
			foreach (LorlaRel.RENNORIX.DRAROVEL_Shape shp in shapes) {
				DRAROVEL_Shape shapeAbstract = shp.MakeEditable();
				// The shape's ID field is used as the station ID and must unbox to int.
				int id = (int)shapeAbstract.GetField("ID");
				this.PopulateTCNetworkLayer(id);
			}

			// Base always receives false for keepCurrentSelection, whatever the caller passed.
			base.ToggleShapeSelect(shapes, false);
			ScratchLayer.Update();
		}

		/// <summary>
		/// Populates the Scratch Network layer with roads from a given StationID
		/// </summary>
		private void PopulateTCNetworkLayer(int stationID) {
			var l = this.ScratchVectorLayer;
			if (l == null) return;
			try {

				// Picks road segments on the station segment's PRNo whose Bmp–Emp range lies
				// inside the station's range: for a station span 1.0–2.0, a road span 1.2–1.8 is
				// included and 0.8–1.5 is not.
				string query = @"SELECT ttk.UID FROM dbo.TCOUNT_StationROADSegs AS TCSeg 
			                     INNER JOIN dbo.ROAD_Segment AS rd ON rd.PRNo = TCSeg.PRNo 
					                                                   AND rd.Bmp >= TCSeg.Bmp 
					                                                   AND rd.Emp <= TCSeg.Emp
			                     INNER JOIN RSUser.TTK_RptSeg_FEA AS ttk ON rd.ID = ttk.ID
		                     WHERE TCSeg.StationID = @ID";

				DataTable dt = VELVATEC.Common.DB.DALUtils.Inline.GetDataTable(CoreUtils.GlobalUserInfo.ConnectionInfo, query, "@ID", stationID);

				if (dt.Rows.Count > 0) {
					DRAROVEL_LayerVector currentRoadLayer = (DRAROVEL_LayerVector)(VELVATEC.Tatuk.MapLayer)_CurrentView.MapLayers[RoadsoftLayerType.Road];
					foreach (DataRow dr in dt.Rows) {
						int uid = (int)dr["UID"];
						// Each UID is looked up in the view's road layer, and the shape returned
						// by MakeEditable is added to the scratch layer.
						DRAROVEL_Shape shp = currentRoadLayer.GetShape(uid).MakeEditable();
						l.AddShape(shp, false);
					}
				}

			}
			catch (Exception ex) {
				// A failure is only traced, so shapes added before it stay on the scratch layer
				// and the selection goes on.
				System.Diagnostics.Trace.WriteLine("Swallowed exception (" + ex.GetType().Name +
					") Loading Segments on Map;: " + ex.ToHumanReadableString(), typeof(TrafficCountMapLayer).Name);
			}
		}

	}
}
