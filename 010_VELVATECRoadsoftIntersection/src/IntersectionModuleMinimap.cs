/*
 * Highlights the current intersection on a minimap by drawing a buffer around its shape, sized by
 * the current view's crash radius. It then fills two scratch layers: one with stop and yield signs
 * and one with traffic signals, covering the points found within that radius of the intersection.
 * Each scratch layer is created and added to the viewer the first time it is needed. Later calls
 * revert that same layer before querying the database again. Each result UID is matched to a point
 * in the matching builtin layer, then added to the scratch layer and given its own marker and
 * label style.
 */
using System;
using System.Data;
using System.Drawing;

using LorlaRel.RENNORIX;
using WeifenLuo.WinFormsUI.Docking;

using DALRINOR.Common.Extensions.PCL;
using DALRINOR.Common.DB.PCL;
using DALRINOR.Roadsoft.Shared.PCL;
using VELVATEC.Tatuk;
using VELVATEC.Roadsoft.Core;

namespace VELVATEC.Roadsoft.Intersection
{
	public class IntersectionModuleMinimap : ModuleMinimap
	{
		public IntersectionModuleMinimap(IModuleMiniMapInfo moduleMiniMapInfo, IModuleDataManager dataManager, IModuleManager moduleManager, ViewManager viewManager, RSMapLayer rsMapLayer)
			: base(moduleMiniMapInfo, dataManager, moduleManager, viewManager, rsMapLayer)
		{
		}

		#region Private Fields

		/// <summary>
		/// Holds the styled stop and yield sign points; it stays null until the first highlight,
		/// then is reused and reverted on every later one.
		/// </summary>
		private ScratchMapLayer _SignScratchMapLayer;
		/// <summary>
		/// Same lifecycle as the sign layer, but holds traffic signal points.
		/// </summary>
		private ScratchMapLayer _TrafficSignalScratchMapLayer;

		#endregion Private Fields

		protected override void HighlightCurrentShape_AddShape(DRAROVEL_LayerVector layer, DRAROVEL_Shape currentShape)
		{
			// Crash radius is held in US feet, so it is converted into the layer's units for the
			// buffer; the SQL queries below receive the unconverted feet value.
			DRAROVEL_CSUnits zoomUnits = _ModuleMapLayer.GetUnits();
			double radiusInZoomUnits = VELVATEC.Tatuk.Convert.Measurement((double)_ViewManager.CurrentView.CrashRadius, TatukUtils.UnitsUSFeet, zoomUnits);
			DRAROVEL_Shape newShape = TatukUtils.TatukTopology.MakeBuffer(currentShape, radiusInZoomUnits, 9, true);
			layer.AddShape(newShape);

			// stop and yield signs
			PopulateStopAndYieldSigns();
			PopulateTrafficSignals();
		}

		private void PopulateStopAndYieldSigns()
		{
			BuiltinMapLayer builtinSignLayer = BuiltinMapLayer.Load(RoadsoftLayerType.Sign);
			DRAROVEL_LayerVector dstLayer;

			#region Create scratch layer or revert layer

			// The first call also copies the builtin sign layer's point parameters as the scratch
			// layer's defaults; later calls only revert the existing layer.
			if (null == _SignScratchMapLayer)
			{
				_SignScratchMapLayer = new ScratchMapLayer();
				_SignScratchMapLayer.AddLayerToViewer(_MapViewer);
				dstLayer = (DRAROVEL_LayerVector)_SignScratchMapLayer.DRAROVELLayer;

				FeatureParameters.CopyValues(builtinSignLayer.VectorParameters.Point, _SignScratchMapLayer.VectorParameters.Point);
			}
			else
			{
				dstLayer = (DRAROVEL_LayerVector)_SignScratchMapLayer.DRAROVELLayer;
				dstLayer.RevertAll();
			}

			#endregion Create scratch layer or revert layer

			// The revert runs before this check, so when there is no current intersection (UID -1
			// or below) nothing new is added to the reverted layer.
			if (ModuleMinimapInfo.MiniMapCurrentUID <= -1)
			{
				return;
			}

			// RefMiles times 5280 gives feet, so 0.08 mi becomes 422.4 ft and is kept for a 500 ft
			// radius. DISTINCT merges duplicate rows, but a support holding both an R1-1 and an
			// R1-2 sign still yields two rows, one per label.
			const string sql = @"SELECT DISTINCT shp.UID, CASE s.MMUTCD WHEN 'R1-1' THEN 'Stop' ELSE 'Yield' END AS SignType
FROM dbo.SIGN_Support sup INNER JOIN dbo.SIGN s ON sup.ID=s.SupportID
	INNER JOIN RSUser.TTK_Sign_FEA shp ON sup.ID=shp.ID
	INNER JOIN RSUser.TTK_Intersection_FEA iShp ON sup.PtID=ishp.PtID
WHERE ishp.UID=@UID AND s.MMUTCD IN ('R1-1', 'R1-2') AND (sup.RefMiles*5280)<=@radiusInFeet AND shp.Archived=0";

			DataTable results = DALUtils.Inline.GetDataTable(CoreUtils.GlobalUserInfo.ConnectionInfo, sql, "@UID", ModuleMinimapInfo.MiniMapCurrentUID, "@radiusInFeet", _ViewManager.CurrentView.CrashRadius);

			DRAROVEL_LayerVector srcLayer = (DRAROVEL_LayerVector)builtinSignLayer;

			foreach (DataRow dataRow in results.Rows)
			{
				int uid = dataRow["UID"].ToValueOrDefault<int>();
				string label = dataRow["SignType"].ToString();

				// The UID from the query is looked up in the builtin sign layer; the shape
				// returned by AddShape below is the one that gets styled.
				DRAROVEL_ShapePoint foundShape = srcLayer.GetShape(uid).CreateCopy() as DRAROVEL_ShapePoint;

				// add point to the dst layer
				foundShape = dstLayer.AddShape(foundShape) as DRAROVEL_ShapePoint;
				// R1-1 rows are labelled Stop and get a circle marker; all other rows, which can
				// only be R1-2, get a downward triangle.
				if (label == "Stop")
				{
					foundShape.Params.Marker.Style = DRAROVEL_MarkerStyle.Circle;
				}
				else
				{
					foundShape.Params.Marker.Style = DRAROVEL_MarkerStyle.TriangleDown;
				}
				foundShape.Params.Marker.Color = Color.Red;
				foundShape.Params.Marker.OutlineColor = Color.Black;
				foundShape.Params.Labels.Position = DRAROVEL_LabelPosition.UpRight;
				foundShape.Params.Labels.Allocator = true;
				foundShape.Params.Labels.Color = Color.Red;
				foundShape.Params.Labels.OutlineColor = Color.Red;
				foundShape.Params.Labels.FontColor = Color.Red;
				foundShape.Params.Labels.Value = label;
				foundShape.Params.Labels.OutlineWidth = 1;
				foundShape.Params.Labels.OutlineStyle = DRAROVEL_PenStyle.Solid;
			}
		}

		private void PopulateTrafficSignals()
		{
			BuiltinMapLayer builtinSignalLayer = BuiltinMapLayer.Load(RoadsoftLayerType.TrafficSignal);
			DRAROVEL_LayerVector dstLayer;

			#region Create scratch layer or revert layer

			if (null == _TrafficSignalScratchMapLayer)
			{
				_TrafficSignalScratchMapLayer = new ScratchMapLayer();
				_TrafficSignalScratchMapLayer.AddLayerToViewer(_MapViewer);
				dstLayer = (DRAROVEL_LayerVector)_TrafficSignalScratchMapLayer.DRAROVELLayer;

				FeatureParameters.CopyValues(builtinSignalLayer.VectorParameters.Point, _TrafficSignalScratchMapLayer.VectorParameters.Point);
			}
			else
			{
				dstLayer = (DRAROVEL_LayerVector)_TrafficSignalScratchMapLayer.DRAROVELLayer;
				dstLayer.RevertAll();
			}

			#endregion Create scratch layer or revert layer

			if (ModuleMinimapInfo.MiniMapCurrentUID <= -1)
			{
				return;
			}

			// Uses the same feet-based radius test as the sign query, but has no Archived filter
			// and no label column, so every signal is styled the same way.
			const string sql = @"SELECT DISTINCT shp.UID
FROM dbo.SIGNAL_Location sig INNER JOIN RSUser.TTK_TrafficSignal_FEA shp ON sig.ID=shp.ID
	INNER JOIN RSUser.TTK_Intersection_FEA iShp ON sig.PtID=ishp.PtID
WHERE ishp.UID=@UID AND (sig.RefMiles*5280)<=@radiusInFeet";

			DataTable results = DALUtils.Inline.GetDataTable(CoreUtils.GlobalUserInfo.ConnectionInfo, sql, "@UID", ModuleMinimapInfo.MiniMapCurrentUID, "@radiusInFeet", _ViewManager.CurrentView.CrashRadius);

			DRAROVEL_LayerVector srcLayer = (DRAROVEL_LayerVector)builtinSignalLayer;

			foreach (DataRow dataRow in results.Rows)
			{
				int uid = dataRow["UID"].ToValueOrDefault<int>();

				DRAROVEL_ShapePoint foundShape = srcLayer.GetShape(uid).CreateCopy() as DRAROVEL_ShapePoint;

				// add point to the dst layer
				foundShape = dstLayer.AddShape(foundShape) as DRAROVEL_ShapePoint;
				foundShape.Params.Marker.Style = DRAROVEL_MarkerStyle.DiagCross;
				foundShape.Params.Marker.Color = Color.Silver;
				foundShape.Params.Marker.OutlineColor = Color.Black;
				foundShape.Params.Labels.Position = DRAROVEL_LabelPosition.UpRight;
				foundShape.Params.Labels.Color = Color.Black;
				foundShape.Params.Labels.OutlineColor = Color.Black;
				foundShape.Params.Labels.FontColor = Color.Black;
				foundShape.Params.Labels.Value = "Signal";
			}
		}

		/// <summary>
		/// This override has an empty body, so this minimap makes no selection-color change of its
		/// own.
		/// </summary>
		protected override void UpdateSelectionColor()
		{
		}
	}
}
