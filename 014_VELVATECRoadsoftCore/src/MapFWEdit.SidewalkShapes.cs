/*
 * Rebuilds the sidewalk line shapes for one framework segment. CreateSidewalkShapes deletes the
 * segment's old sidewalk geometry, then walks the framework-segment layer. For each arc that has
 * sidewalks, it cuts out the piece covered by each sidewalk row, offsets that piece five units to
 * one side, and adds it to the sidewalk layer, saving once at the end. The file also toggles label
 * visibility on a snap layer and disposes the form's components.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace VELVATEC.Roadsoft.Core
{
	public partial class MapFWEdit : VELVATEC.Roadsoft.Shared.RSLDCBaseForm
	{
		public void CreateSidewalkShapes(int fwSegID)
		{
			string tatukLayerNameForLayer = VELVATEC.Roadsoft.Shared.SharedUtils.GetTatukLayerNameForLayer(DALRINOR.Roadsoft.Shared.PCL.RoadsoftLayerType.Sidewalk);
			// The geo rows are deleted first because that statement finds them by joining through
			// the FEA rows; deleting the FEA rows first would leave the geo rows unreachable.
			VELVATEC.Common.DB.DALUtils.Inline.ExecuteNonQuery(CoreUtils.GlobalUserInfo.ConnectionInfo, "DELETE geo FROM RSUser.TTK_Sidewalk_GEO geo INNER JOIN RSUser.TTK_Sidewalk_FEA shp ON geo.UID=shp.UID INNER JOIN dbo.Sidewalk s ON shp.ID=s.ID WHERE s.FWSegID=@FWSegID; DELETE shp FROM RSUser.TTK_Sidewalk_FEA shp INNER JOIN dbo.Sidewalk s ON shp.ID=s.ID WHERE s.FWSegID=@FWSegID ", "@FWSegID", fwSegID);
			VELVATEC.Tatuk.SqlMapLayer sqlMapLayer = VELVATEC.Tatuk.SqlMapLayer.Load(CoreUtils.GlobalUserInfo.ConnectionInfo, VELVATEC.Roadsoft.Shared.SharedUtils.GetTatukLayerNameForLayer(DALRINOR.Roadsoft.Shared.PCL.RoadsoftLayerType.FrameworkSegment));
			try
			{
				using (VELVATEC.Tatuk.SqlMapLayer sqlMapLayer2 = VELVATEC.Tatuk.SqlMapLayer.Load(CoreUtils.GlobalUserInfo.ConnectionInfo, tatukLayerNameForLayer))
				{
					string cmdText = "SELECT shp.UID, s.ID, s.BMP, s.EMP, s.Side FROM dbo.Sidewalk s INNER JOIN RSUser.TTK_FWSeg_FEA shp ON s.FWSegID=shp.ID WHERE s.FWSegID=@FWSegID ORDER BY shp.UID, s.BMP";
					using (DataTable dataTable = VELVATEC.Common.DB.DALUtils.Inline.GetDataTable(CoreUtils.GlobalUserInfo.ConnectionInfo, cmdText, "@FWSegID", fwSegID))
					{
						// The old shapes are already deleted here, so a segment with no sidewalk
						// rows ends with no sidewalk shapes; the outer finally still disposes the
						// framework layer.
						if (dataTable.Rows.Count == 0)
						{
							return;
						}
						double num2 = 0.0;
						double num3 = 0.0;
						LorlaRel.RENNORIX.DRAROVEL_LayerVector draroVel_LayerVector = (LorlaRel.RENNORIX.DRAROVEL_LayerVector)(VELVATEC.Tatuk.MapLayer)sqlMapLayer;
						LorlaRel.RENNORIX.DRAROVEL_LayerVector draroVel_LayerVector2 = (LorlaRel.RENNORIX.DRAROVEL_LayerVector)(VELVATEC.Tatuk.MapLayer)sqlMapLayer2;
						// The distinct arc UIDs let the layer loop skip every shape that has no
						// sidewalk on this segment.
						List<int> uids = (from t in dataTable.AsEnumerable()
							select (int)t["UID"]).Distinct().ToList();
						LorlaRel.RENNORIX.DRAROVEL_LayerVectorEnumerator enumerator = draroVel_LayerVector.Loop().GetEnumerator();
						try
						{
							while (enumerator.MoveNext())
							{
								LorlaRel.RENNORIX.DRAROVEL_Shape draroVel_Shape = (LorlaRel.RENNORIX.DRAROVEL_Shape)enumerator.Current;
								int uid = (int)draroVel_Shape.Uid;
								if (!uids.Contains(uid))
								{
									continue;
								}
								// These are the framework arc's own begin and end measures, which
								// the sidewalk BMP and EMP are scaled against.
								num2 = double.Parse(draroVel_Shape.GetField("Bmp").ToString());
								num3 = double.Parse(draroVel_Shape.GetField("Emp").ToString());
								DataRow[] array = dataTable.Select("UID=" + uid);
								foreach (DataRow dataRow in array)
								{
									int num6 = (int)dataRow["ID"];
									double num7 = double.Parse(dataRow["BMP"].ToString());
									double num8 = double.Parse(dataRow["EMP"].ToString());
									short side = short.Parse(dataRow["Side"].ToString());
									// Only a Side of -1 is labelled Left; every other value,
									// including 0, is labelled Right.
									string text = ((side != -1) ? "Right" : "Left");
									LorlaRel.RENNORIX.DRAROVEL_ShapeArc draroVel_ShapeArc = draroVel_LayerVector.GetShape((int)dataRow["UID"]) as LorlaRel.RENNORIX.DRAROVEL_ShapeArc;
									double measure = VELVATEC.Roadsoft.Shared.SharedUtils.PercentOfSegment(num2, num3, num7) * draroVel_ShapeArc.Length();
									// The first cut keeps the arc from the sidewalk's start
									// onward, using a huge end measure to reach the arc's end.
									LorlaRel.RENNORIX.DRAROVEL_ShapeArc draroVel_ShapeArc2 = draroVel_ShapeArc.GetSegment(measure, 1E+100);
									// This measure is taken on the trimmed remainder, so the
									// sidewalk BMP, not the segment BMP, is the base of the
									// proportion.
									measure = VELVATEC.Roadsoft.Shared.SharedUtils.PercentOfSegment(num7, num3, num8) * draroVel_ShapeArc2.Length();
									LorlaRel.RENNORIX.DRAROVEL_ShapeArc segment = draroVel_ShapeArc2.GetSegment(0.0, measure);
									double distance = 5.0;
									LorlaRel.RENNORIX.DRAROVEL_ShapeArc arcPlus;
									LorlaRel.RENNORIX.DRAROVEL_ShapeArc arcMinus;
									VELVATEC.Tatuk.TatukUtils.CreateOffsetLines(segment, distance, out arcPlus, out arcMinus);
									LorlaRel.RENNORIX.DRAROVEL_ShapeArc ignoreAreaBorders_Line;
									// A Side of zero or less takes the minus offset line, and a
									// positive Side takes the plus line.
									ignoreAreaBorders_Line = ((side <= 0) ? ((LorlaRel.RENNORIX.DRAROVEL_ShapeArc)arcMinus.CreateCopy()) : ((LorlaRel.RENNORIX.DRAROVEL_ShapeArc)arcPlus.CreateCopy()));
									LorlaRel.RENNORIX.DRAROVEL_Shape draroVel_Shape2 = draroVel_LayerVector2.AddShape(ignoreAreaBorders_Line);
									draroVel_Shape2.SetField("ID", num6);
									// The label is written only when the sidewalk layer defines
									// that field; a negative index means it is absent.
									if (draroVel_LayerVector2.FindField("Label") >= 0)
									{
										draroVel_Shape2.SetField("Label", text);
									}
								}
							}
						}
						finally
						{
							if (enumerator != null)
							{
								enumerator.Dispose();
							}
						}
						// All shapes added in the loop are saved in one call after every arc has
						// been processed.
						draroVel_LayerVector2.SaveAll();
					}
				}
			}
			finally
			{
				// This finally block disposes the framework layer on every path, including the
				// early return when there are no rows.
				if (sqlMapLayer != null)
				{
					sqlMapLayer.Dispose();
				}
			}
		}

		private void _ToggleLabelButton_Click(object sender, EventArgs e)
		{
			_OtherSnapLayer.Params.Labels.Visible = !_OtherSnapLayer.Params.Labels.Visible;
			// The label flag alone doesn't redraw the map, so the viewer is updated after it
			// changes.
			_Viewer.Update();
		}

		protected override void Dispose(bool disposing)
		{
			// Components are released only on an explicit dispose, not during finalization.
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}
	}
}
