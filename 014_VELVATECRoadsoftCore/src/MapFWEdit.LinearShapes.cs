/*
 * Builds map shapes for linear pavement markings and guardrails by cutting, joining and offsetting
 * framework segment arcs, then saves them to their map layers. Pavement markings are rebuilt for
 * one framework segment: a lone marking gets a copy of the whole segment shape in SQL, while
 * several markings each get a sub-arc cut by milepoint. Guardrails that have no shape yet are
 * handled in two passes, one for rails whose ends lie on one framework segment and one for rails
 * that span segments. The multi-segment pass can route through a shortest-path network between the
 * two end segments. Both guardrail passes write a computed length, and the multi-segment pass also
 * writes adjusted end milepoints, back to dbo.GRAIL in a transaction.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using DALRINOR.Entity.Storage.TSQL;
using VELVATEC.Roadsoft.Shared;
using VELVATEC.Tatuk;
namespace VELVATEC.Roadsoft.Core;

public partial class MapFWEdit : RSLDCBaseForm
{
	/// <summary>
	/// Rebuilds every linear pavement marking shape that belongs to fwSegID; existing shapes for
	/// those markings are deleted first, so calling it again replaces rather than duplicates them.
	/// </summary>
	public void CreateLinearPMarkShapes(int fwSegID)
	{
		string tatukLayerNameForLayer = SharedUtils.GetTatukLayerNameForLayer(DALRINOR.Roadsoft.Shared.PCL.RoadsoftLayerType.LinearPavementMarking);
		// Geometry rows are deleted first because they are found through the feature rows;
		// deleting the features first would leave these geometry rows with nothing to join on.
		string text = "DELETE geo FROM RSUser.TTK_PMarkL_GEO geo INNER JOIN RSUser.TTK_PMarkL_FEA shp ON geo.UID=shp.UID INNER JOIN dbo.LMARK_LinearSegment s ON shp.ID=s.ID WHERE s.FWSegID=@FWSegID ";
		VELVATEC.Common.DB.DALUtils.Inline.ExecuteNonQuery(CoreUtils.GlobalUserInfo.ConnectionInfo, text, "@FWSegID", fwSegID);
		text = "DELETE shp FROM RSUser.TTK_PMarkL_FEA shp INNER JOIN dbo.LMARK_LinearSegment s ON shp.ID=s.ID WHERE s.FWSegID=@FWSegID ";
		VELVATEC.Common.DB.DALUtils.Inline.ExecuteNonQuery(CoreUtils.GlobalUserInfo.ConnectionInfo, text, "@FWSegID", fwSegID);
		// Handles a segment with exactly one marking: the whole framework shape is copied, with
		// each UID shifted past the current maximum. For example, a maximum UID of 50 gives an
		// offset of 51, so framework UID 7 becomes 58. The feature row links the new UID to the
		// marking's ID.
		text = "CREATE TABLE #segs (ID INT NOT NULL PRIMARY KEY);\r\n                  INSERT INTO #segs\r\n                  SELECT FWSegID \r\n                  FROM dbo.LMARK_LinearSegment WHERE FWSegID=@FWSegID\r\n                  GROUP BY FWSegID\r\n                  HAVING COUNT(*)=1;\r\n                  DECLARE @maxUID INT;\r\n                  SET @maxUID=(SELECT COALESCE(MAX(UID),0) As maxUID from RSUser.TTK_PMarkL_FEA);\r\n                  SET @maxUID = @maxUID + 1\t\r\n\r\n                  -- OK, now that we have our segs, just copy the shapes\r\n                  INSERT INTO RSUser.TTK_PMarkL_GEO (UID, XMIN, XMAX, YMIN, YMAX, SHAPETYPE, GEOMETRY)\r\n                  SELECT geo.UID + @maxUID, geo.XMIN, geo.XMAX, geo.YMIN, geo.YMAX, geo.SHAPETYPE, geo.GEOMETRY FROM RSUser.TTK_FWSeg_GEO geo\r\n\t                  INNER JOIN RSUser.TTK_FWSeg_FEA fea on geo.UID=fea.UID\r\n\t                  INNER JOIN #segs s ON fea.ID=s.ID\r\n\r\n                  -- and the features\r\n                  INSERT INTO RSUser.TTK_PMarkL_FEA (UID, ID)\r\n                  SELECT fea.UID + @maxUID, seg.ID\r\n                  FROM RSUser.TTK_FWSeg_FEA fea\r\n\t                  INNER JOIN #segs s ON fea.ID=s.ID\r\n\t                  INNER JOIN dbo.LMARK_LinearSegment seg ON s.ID=seg.FWSegID;\r\n                  DROP TABLE #segs;";
		VELVATEC.Common.DB.DALUtils.Inline.ExecuteNonQuery(CoreUtils.GlobalUserInfo.ConnectionInfo, text, 3600, "@FWSegID", fwSegID);
		using SqlMapLayer sqlMapLayer = SqlMapLayer.Load(CoreUtils.GlobalUserInfo.ConnectionInfo, SharedUtils.GetTatukLayerNameForLayer(DALRINOR.Roadsoft.Shared.PCL.RoadsoftLayerType.FrameworkSegment));
		LorlaRel.RENNORIX.DRAROVEL_LayerVector layer2 = (LorlaRel.RENNORIX.DRAROVEL_LayerVector)(MapLayer)sqlMapLayer;
		using SqlMapLayer sqlMapLayer2 = SqlMapLayer.Load(CoreUtils.GlobalUserInfo.ConnectionInfo, tatukLayerNameForLayer);
		LorlaRel.RENNORIX.DRAROVEL_LayerVector layer = (LorlaRel.RENNORIX.DRAROVEL_LayerVector)(MapLayer)sqlMapLayer2;
		// Selects the markings of a segment that has more than one, together with the framework
		// segment's milepoint range and shape UID. A segment is therefore handled either by the
		// SQL copy above or by this loop, never both, and by neither if it has no markings.
		text = "CREATE TABLE #segs (ID INT NOT NULL PRIMARY KEY);\r\n                        INSERT INTO #segs\r\n                        SELECT FWSegID \r\n                        FROM dbo.LMARK_LinearSegment WHERE FWSegID=@FWSegID\r\n                        GROUP BY FWSegID\r\n                        HAVING COUNT(*)>1;\r\n                        DECLARE @maxUID INT;\r\n                        SET @maxUID=(SELECT COALESCE(MAX(UID),0) As maxUID from RSUser.TTK_PMarkL_FEA);\r\n                        SET @maxUID = @maxUID + 1\t\r\n\r\n                        SELECT pls.BMP AS LPMBMP, pls.EMP AS LPMEMP, pls.FWSegID, pls.ID, pls.PRNo, tff.BMP AS FWBMP, tff.EMP AS FWEMP, tff.Name, tff.UID\r\n                            FROM LMARK_LinearSegment pls\r\n                                INNER JOIN RSUser.TTK_FWSeg_FEA AS tff ON tff.ID = pls.FWSegID\r\n                                INNER JOIN #segs ON tff.ID=#segs.ID;\r\n                        DROP TABLE #segs;";
		using DataTable dataTable = VELVATEC.Common.DB.DALUtils.Inline.GetDataTable(CoreUtils.GlobalUserInfo.ConnectionInfo, text, "@FWSegID", fwSegID);
		LorlaRel.RENNORIX.DRAROVEL_ShapeArc draroVel_ShapeArc;
		LorlaRel.RENNORIX.DRAROVEL_ShapeArc draroVel_ShapeArc2 = (draroVel_ShapeArc = null);
		IEnumerator enumerator = default(IEnumerator);
		try
		{
			enumerator = dataTable.Rows.GetEnumerator();
			while (enumerator.MoveNext())
			{
				DataRow dataRow = (DataRow)enumerator.Current;
				// A missing framework shape aborts the whole rebuild. No shapes from this loop are
				// saved, because SaveAll only runs after the loop ends.
				draroVel_ShapeArc = (LorlaRel.RENNORIX.DRAROVEL_ShapeArc)layer2.GetShape((int)dataRow["UID"]);
				if (draroVel_ShapeArc == null)
				{
					throw new NullReferenceException("No shape found in fwSegLayer");
				}
				// The marking's begin and end milepoints are turned into fractions along the
				// framework segment. Multiplying them by the arc length gives distances, so
				// fractions of 0.25 and 0.75 on a 400-unit arc cut from 100 to 300.
				double num3 = SharedUtils.PercentOfSegment(double.Parse(dataRow["FWBMP"].ToString()), double.Parse(dataRow["FWEMP"].ToString()), double.Parse(dataRow["LPMBMP"].ToString()));
				double num4 = SharedUtils.PercentOfSegment(double.Parse(dataRow["FWBMP"].ToString()), double.Parse(dataRow["FWEMP"].ToString()), double.Parse(dataRow["LPMEMP"].ToString()));
				double val = num3 * ((LorlaRel.RENNORIX.DRAROVEL_Shape)draroVel_ShapeArc).Length();
				double val2 = num4 * ((LorlaRel.RENNORIX.DRAROVEL_Shape)draroVel_ShapeArc).Length();
				// The check rejects a reversed or zero-length marking, where a begin fraction
				// equal to the end fraction would produce an empty cut.
				if (num3 >= num4)
				{
					throw new ArgumentException("Beginning percentage can't be greater than or equal to the ending percentage");
				}
				draroVel_ShapeArc2 = draroVel_ShapeArc.GetSegment(val, val2);
				if (draroVel_ShapeArc2 == null)
				{
					throw new Exception("Check the bpct and epct calculations and then determine if/why the numbers aren't lining up. \r\n                                          This previously occured due to migrating the old database data, then performing framework \r\n                                          migration(which didn't include new data) and then Executing the shape update.");
				}
				// Each cut sub-arc is added with the marking's ID as its feature ID; nothing is
				// written to the database until SaveAll below.
				layer.AddShape(draroVel_ShapeArc2).SetField("ID", dataRow["ID"]);
			}
		}
		finally
		{
			if (enumerator is IDisposable)
			{
				(enumerator as IDisposable).Dispose();
			}
		}
		((LorlaRel.RENNORIX.DRAROVEL_Layer)layer).SaveAll();
	}

	/// <summary>
	/// Creates guardrail shapes for rails whose departure end lies on the approach framework
	/// segment itself. Only rails with no guardrail shape yet are picked up, because of the LEFT
	/// JOIN with tShp.ID IS NULL.
	/// </summary>
	private void CreateGuardrailShapes_SingleSegment()
	{
		string tatukLayerNameForLayer = SharedUtils.GetTatukLayerNameForLayer(DALRINOR.Roadsoft.Shared.PCL.RoadsoftLayerType.Guardrail);
		// The WHERE clause accepts either travel direction when reference and departure are on the
		// same PR, using a half-open milepoint range on the side the rail extends toward. When the
		// PRs differ, it only requires the departure milepoint to fall inside the segment's range.
		string text = "SELECT g.ID, g.RefEndMP as gBMP, g.FWSegID as AppFWSeg, shp.UID AS AppFWUID, g.DepEndMP as gEMP, fw.ID as DepFWSeg, g.GrailLine, g.CalcLength \r\n                           FROM dbo.GRAIL g \r\n                              LEFT JOIN RSUser.TTK_Grail_FEA tShp ON g.ID=tShp.ID\r\n                              INNER JOIN dbo.FW_FWSegMST fw ON g.FWSegID=fw.ID \r\n                              INNER JOIN RSUser.TTK_FWSeg_FEA shp ON g.FWSegID=shp.ID \r\n                           WHERE ((g.RefPRNo=g.DepPRNo AND g.RefEndMP>g.DepEndMP AND g.DepEndMP>=fw.Bmp AND g.DepEndMP<fw.Emp) \r\n                              OR (g.RefPRNo=g.DepPRNo AND g.RefEndMP<g.DepEndMP AND g.DepEndMP>fw.Bmp AND g.DepEndMP<=fw.Emp) \r\n                              OR (g.RefPRNo<>g.DepPRNo AND g.DepEndMP>fw.Bmp AND g.DepEndMP<=fw.Emp)) AND tShp.ID IS NULL\r\n                           ORDER BY g.ID";
		using DataTable dataTable = VELVATEC.Common.DB.DALUtils.Inline.GetDataTable(CoreUtils.GlobalUserInfo.ConnectionInfo, text, null);
		// When nothing qualifies, the method returns early, so no layers are loaded and no update
		// transaction is opened.
		if (dataTable.Rows.Count == 0)
		{
			return;
		}
		using (SqlMapLayer sqlMapLayer = SqlMapLayer.Load(CoreUtils.GlobalUserInfo.ConnectionInfo, SharedUtils.GetTatukLayerNameForLayer(DALRINOR.Roadsoft.Shared.PCL.RoadsoftLayerType.FrameworkSegment)))
		{
			using SqlMapLayer sqlMapLayer2 = SqlMapLayer.Load(CoreUtils.GlobalUserInfo.ConnectionInfo, tatukLayerNameForLayer);
			LorlaRel.RENNORIX.DRAROVEL_LayerVector draroVel_LayerVector = (LorlaRel.RENNORIX.DRAROVEL_LayerVector)(MapLayer)sqlMapLayer;
			LorlaRel.RENNORIX.DRAROVEL_LayerVector draroVel_LayerVector2 = (LorlaRel.RENNORIX.DRAROVEL_LayerVector)(MapLayer)sqlMapLayer2;
			IEnumerator enumerator = default(IEnumerator);
			try
			{
				enumerator = dataTable.Rows.GetEnumerator();
				while (enumerator.MoveNext())
				{
					DataRow dataRow = (DataRow)enumerator.Current;
					double num = double.Parse(dataRow["gBMP"].ToString());
					double num2 = double.Parse(dataRow["gEMP"].ToString());
					// A direction of -1 means the reference end has the lower milepoint. In both
					// cases the first cut is made at the lower milepoint of the two.
					int direction = ((num < num2) ? (-1) : 1);
					LorlaRel.RENNORIX.DRAROVEL_ShapeArc draroVel_ShapeArc = draroVel_LayerVector.GetShape((int)dataRow["AppFWUID"]) as LorlaRel.RENNORIX.DRAROVEL_ShapeArc;
					double num3 = double.Parse(draroVel_ShapeArc.GetField("Bmp").ToString());
					double num4 = double.Parse(draroVel_ShapeArc.GetField("Emp").ToString());
					double val;
					if (direction == -1)
					{
						val = SharedUtils.PercentOfSegment(num3, num4, num) * draroVel_ShapeArc.Length();
					}
					else
					{
						val = SharedUtils.PercentOfSegment(num3, num4, num2) * draroVel_ShapeArc.Length();
					}
					// Passing 1E+100 as the end distance keeps everything from the lower milepoint
					// to the end of the arc.
					LorlaRel.RENNORIX.DRAROVEL_ShapeArc draroVel_ShapeArc2 = draroVel_ShapeArc.GetSegment(val, 1E+100);
					if (direction == -1)
					{
						// The second fraction is measured on the shortened arc, whose range now
						// starts at the lower milepoint and runs to Emp. For example, a first cut
						// at 200 of 1000 leaves 800 units, and a fraction of 0.5 then keeps the
						// first 400.
						val = SharedUtils.PercentOfSegment(num, num4, num2) * draroVel_ShapeArc2.Length();
					}
					else
					{
						val = SharedUtils.PercentOfSegment(num2, num4, num) * draroVel_ShapeArc2.Length();
					}
					LorlaRel.RENNORIX.DRAROVEL_ShapeArc shape = draroVel_ShapeArc2.GetSegment(0.0, val);
					LorlaRel.RENNORIX.DRAROVEL_ShapeArc tatukShape;
					LorlaRel.RENNORIX.DRAROVEL_ShapeArc draroVel_ShapeArc3;
					LorlaRel.RENNORIX.DRAROVEL_ShapeArc draroVel_ShapeArc4;
					// Two lines offset from the trimmed centre arc are produced; GrailLine equal
					// to 1 selects the first one, and any other value selects the second.
					TatukUtils.CreateOffsetLines(shape, out tatukShape, out draroVel_ShapeArc3);
					if ((byte)dataRow["GrailLine"] == 1)
					{
						draroVel_ShapeArc4 = (LorlaRel.RENNORIX.DRAROVEL_ShapeArc)tatukShape.CreateCopy();
					}
					else
					{
						draroVel_ShapeArc4 = (LorlaRel.RENNORIX.DRAROVEL_ShapeArc)draroVel_ShapeArc3.CreateCopy();
					}
					draroVel_LayerVector2.AddShape(draroVel_ShapeArc4).SetField("ID", dataRow["ID"]);
					// The stored length is the milepoint span regardless of direction. For
					// example, gBMP 2.3 and gEMP 1.9 give 0.4.
					dataRow["CalcLength"] = Math.Abs(num2 - num);
				}
			}
			finally
			{
				if (enumerator is IDisposable)
				{
					(enumerator as IDisposable).Dispose();
				}
			}
			((LorlaRel.RENNORIX.DRAROVEL_Layer)draroVel_LayerVector2).SaveAll();
		}
		using SqlDataAdapter sqlDataAdapter = new SqlDataAdapter();
		using SqlConnection sqlConnection = new SqlConnection(((SqlServerConnectionInfo)CoreUtils.GlobalUserInfo.ConnectionInfo).ADONETConnectionString);
		sqlConnection.Open();
		SqlTransaction sqlTransaction = sqlConnection.BeginTransaction();
		sqlDataAdapter.UpdateCommand = (SqlCommand)DALRINOR.Common.Extensions.PCL.DbExtensions.CreateCommand(sqlTransaction);
		sqlDataAdapter.UpdateCommand.CommandText = "UPDATE dbo.GRAIL SET CalcLength=@CalcLength WHERE ID=@ID";
		sqlDataAdapter.UpdateCommand.Parameters.Add("@CalcLength", SqlDbType.Decimal).SourceColumn = "CalcLength";
		sqlDataAdapter.UpdateCommand.Parameters.Add("@ID", (object)DbType.Int32).SourceColumn = "ID";
		sqlDataAdapter.Update(dataTable);
		sqlTransaction.Commit();
		sqlConnection.Close();
	}

	/// <summary>
	/// Creates guardrail shapes for rails whose departure end lies on a different framework segment
	/// of the departure PR. csWKT sets the scratch map's coordinate system, read as an EPSG code
	/// when it parses as an integer and as WKT text otherwise.
	/// </summary>
	private void CreateGuardrailShapes_MultiSegment(string csWKT)
	{
		int num = 0;
		// This query has the same milepoint filter as the single-segment query, but it joins the
		// departure segment by PRNo and excludes the approach segment (g.FWSegID<>fw.ID). It also
		// fetches both segments' BPT/EPT endpoint values and shape UIDs.
		string text = "SELECT g.ID, g.RefEndMP AS AppEndMP, g.FWSegID as AppFWSeg, fwApp.BPT as AppBPT, fwApp.EPT as AppEPT, g.DepEndMP,\r\n                           fw.ID as DepFWSeg, fw.BPT as DepBPT, fw.EPT as DepEPT, g.GrailLine, shp.UID as AppFWUID, shp1.UID as DepFWUID, g.CalcLength \r\n                        FROM dbo.GRAIL g INNER JOIN dbo.FW_FWSegMST fw ON g.DepPRNo=fw.PRNo \r\n                           LEFT JOIN RSUser.TTK_Grail_FEA tShp ON g.ID=tShp.ID\r\n                           INNER JOIN dbo.FW_FWSegMst fwApp ON g.FWSegID=fwApp.ID \r\n                           INNER JOIN RSUser.TTK_FWSeg_FEA shp ON g.FWSegID=shp.ID \r\n                           INNER JOIN RSUser.TTK_FWSeg_FEA shp1 ON fw.ID=shp1.ID \r\n                        WHERE ((g.RefPRNo=g.DepPRNo AND g.RefEndMP>g.DepEndMP AND g.DepEndMP>=fw.Bmp AND g.DepEndMP<fw.Emp) \r\n                           OR (g.RefPRNo=g.DepPRNo AND g.RefEndMP<g.DepEndMP AND g.DepEndMP>fw.Bmp AND g.DepEndMP<=fw.Emp) \r\n                           OR (g.RefPRNo<>g.DepPRNo AND g.DepEndMP>fw.Bmp AND g.DepEndMP<=fw.Emp)) AND g.FWSegID<>fw.ID AND tShp.ID IS NULL\r\n                        ORDER BY g.ID";
		using DataTable dataTable = VELVATEC.Common.DB.DALUtils.Inline.GetDataTable(CoreUtils.GlobalUserInfo.ConnectionInfo, text, null);
		if (dataTable.Rows.Count == 0)
		{
			return;
		}
		using (ScratchMap scratchMap = new ScratchMap())
		{
			if (int.TryParse(csWKT, out var result))
			{
				((LorlaRel.RENNORIX.DRAROVEL_Viewer)scratchMap.Viewer).SetCSByEPSG(result);
			}
			else
			{
				((LorlaRel.RENNORIX.DRAROVEL_Viewer)scratchMap.Viewer).SetCSByWKT(csWKT);
			}
			using (SqlMapLayer sqlMapLayer = SqlMapLayer.Load(CoreUtils.GlobalUserInfo.ConnectionInfo, SharedUtils.GetTatukLayerNameForLayer(DALRINOR.Roadsoft.Shared.PCL.RoadsoftLayerType.FrameworkSegment)))
			{
				((MapLayer)sqlMapLayer).AddLayerToViewer((LorlaRel.RENNORIX.DRAROVEL_Viewer)scratchMap.Viewer);
				LorlaRel.RENNORIX.DRAROVEL_LayerVector layer = (LorlaRel.RENNORIX.DRAROVEL_LayerVector)(MapLayer)sqlMapLayer;
				// A shortest-path network is generated over the framework layer in a temporary
				// file. With RoadName set to "ID", each path item's Name holds a framework segment
				// ID, which is later parsed as an int.
				LorlaRel.RENNORIX.DRAROVEL_ShortestPath draroVel_ShortestPath = new LorlaRel.RENNORIX.DRAROVEL_ShortestPath(((LorlaRel.RENNORIX.DRAROVEL_Layer)layer).Viewer.Ref);
				draroVel_ShortestPath.StoragePath = Path.GetTempFileName();
				draroVel_ShortestPath.Regenerate(layer);
				draroVel_ShortestPath.LoadTheData(layer);
				draroVel_ShortestPath.RoadName = "ID";
				using SqlMapLayer sqlMapLayer2 = SqlMapLayer.Load(CoreUtils.GlobalUserInfo.ConnectionInfo, SharedUtils.GetTatukLayerNameForLayer(DALRINOR.Roadsoft.Shared.PCL.RoadsoftLayerType.Guardrail));
				LorlaRel.RENNORIX.DRAROVEL_LayerVector draroVel_LayerVector = (LorlaRel.RENNORIX.DRAROVEL_LayerVector)(MapLayer)sqlMapLayer2;
				// list collects the IDs of rails for which no path was found. dictionary caches
				// framework segment rows that are looked up for path items, so each one is queried
				// only once across all rails.
				List<int> list = new List<int>();
				Dictionary<int, DataRow> dictionary = new Dictionary<int, DataRow>();
				IEnumerator enumerator = default(IEnumerator);
				try
				{
					enumerator = dataTable.Rows.GetEnumerator();
					while (enumerator.MoveNext())
					{
						DataRow dataRow = (DataRow)enumerator.Current;
						num = (int)dataRow["ID"];
						double num2 = double.Parse(dataRow["AppEndMP"].ToString());
						double num3 = double.Parse(dataRow["DepEndMP"].ToString());
						DirectionOfTravel directionOfTravel;
						DirectionOfTravel directionOfTravel2 = (directionOfTravel = DirectionOfTravel.None);
						int num4 = (int)dataRow["AppFWSeg"];
						int num5 = (int)dataRow["DepFWSeg"];
						string text2 = dataRow["AppBPT"].ToString();
						string text3 = dataRow["AppEPT"].ToString();
						string text4 = dataRow["DepBPT"].ToString();
						string text5 = dataRow["DepEPT"].ToString();
						int num6 = 0;
						// The rail's direction is found from shared endpoints. If the departure
						// segment touches the approach segment's BPT, the approach direction is
						// Forward; if it touches the approach EPT, the direction is Backward. num6
						// becomes 1 whenever the two segments touch.
						if (!(text4 == text2) && !(text5 == text2))
						{
							if (text4 == text3 || text5 == text3)
							{
								num6 = 1;
								directionOfTravel = DirectionOfTravel.Backward;
							}
						}
						else
						{
							num6 = 1;
							directionOfTravel = DirectionOfTravel.Forward;
						}
						// Mirrors the check above from the departure side. An approach segment
						// touching the departure segment's BPT gives Backward, and one touching
						// its EPT gives Forward.
						if (!(text2 == text4) && !(text3 == text4))
						{
							if (text2 == text5 || text3 == text5)
							{
								num6 = 1;
								directionOfTravel2 = DirectionOfTravel.Forward;
							}
						}
						else
						{
							num6 = 1;
							directionOfTravel2 = DirectionOfTravel.Backward;
						}
						// Copies are taken so the trimming below does not change the shapes held
						// by the framework layer.
						LorlaRel.RENNORIX.DRAROVEL_ShapeArc draroVel_ShapeArc = layer.GetShape((int)dataRow["AppFWUID"]).CreateCopy() as LorlaRel.RENNORIX.DRAROVEL_ShapeArc;
						LorlaRel.RENNORIX.DRAROVEL_ShapeArc draroVel_ShapeArc2 = layer.GetShape((int)dataRow["DepFWUID"]).CreateCopy() as LorlaRel.RENNORIX.DRAROVEL_ShapeArc;
						List<int> list2 = new List<int>();
						decimal num7 = default(decimal);
						double val;
						// When the two segments do not touch, each rail end is snapped to the
						// nearer end of its own arc, and the shortest path between those two
						// points supplies the segments in between.
						if (num6 == 0)
						{
							val = double.Parse(draroVel_ShapeArc.GetField("Bmp").ToString());
							double val2 = double.Parse(draroVel_ShapeArc.GetField("Emp").ToString());
							LorlaRel.RENNORIX.DRAROVEL_Point pt = TatukUtils.CreatePointFromMilepoint(draroVel_ShapeArc, val, val2, num2);
							double num8 = LorlaRel.RENNORIX.DRAROVEL_Utils.GisPoint2Point(pt, draroVel_ShapeArc.GetFirstPoint());
							double num9 = LorlaRel.RENNORIX.DRAROVEL_Utils.GisPoint2Point(pt, draroVel_ShapeArc.GetLastPoint());
							pt = ((!(num8 < num9)) ? draroVel_ShapeArc.GetLastPoint() : draroVel_ShapeArc.GetFirstPoint());
							val = double.Parse(draroVel_ShapeArc2.GetField("Bmp").ToString());
							val2 = double.Parse(draroVel_ShapeArc2.GetField("Emp").ToString());
							LorlaRel.RENNORIX.DRAROVEL_Point pt2 = TatukUtils.CreatePointFromMilepoint(draroVel_ShapeArc2, val, val2, num3);
							double num10 = LorlaRel.RENNORIX.DRAROVEL_Utils.GisPoint2Point(pt2, draroVel_ShapeArc2.GetFirstPoint());
							num9 = LorlaRel.RENNORIX.DRAROVEL_Utils.GisPoint2Point(pt2, draroVel_ShapeArc2.GetLastPoint());
							pt2 = ((!(num10 < num9)) ? draroVel_ShapeArc2.GetLastPoint() : draroVel_ShapeArc2.GetFirstPoint());
							// If no path is found, or the path is empty, the rail is skipped. It
							// gets no shape and its row is left unchanged for the update.
							if (!draroVel_ShortestPath.Find(pt, pt2))
							{
								((LorlaRel.RENNORIX.DRAROVEL_Layer)layer).RevertAll();
								list.Add(num);
								continue;
							}
							if (draroVel_ShortestPath.ItemsCount == 0)
							{
								((LorlaRel.RENNORIX.DRAROVEL_Layer)layer).RevertAll();
								list.Add(num);
								continue;
							}
							for (int i = 0; i < draroVel_ShortestPath.ItemsCount; i++)
							{
								int num11 = int.Parse(draroVel_ShortestPath.get_Items(i).Name);
								// Only segments in between count here. Each one may reset a
								// direction when it touches an approach or departure endpoint,
								// adds its shape UID, and adds its full Emp minus Bmp to the
								// running length num7.
								if (num11 != num4 && num11 != num5)
								{
									DataRow dataRow2 = null;
									if (dictionary.ContainsKey(num11))
									{
										dataRow2 = dictionary[num11];
									}
									else
									{
										dataRow2 = VELVATEC.Common.DB.DALUtils.Inline.GetDataRow(CoreUtils.GlobalUserInfo.ConnectionInfo, "SELECT shp.UID, fw.BPT, fw.EPT, fw.BMP, fw.EMP FROM dbo.FW_FWSegMst fw INNER JOIN RSUser.TTK_FWSeg_FEA shp ON fw.ID=shp.ID WHERE fw.ID=@ID", "@ID", num11);
										dictionary.Add(num11, dataRow2);
									}
									string text6 = dataRow2["BPT"].ToString();
									string text7 = dataRow2["EPT"].ToString();
									if (text6 == text2 || text7 == text2)
									{
										directionOfTravel = DirectionOfTravel.Forward;
									}
									else if (text6 == text3 || text7 == text3)
									{
										directionOfTravel = DirectionOfTravel.Backward;
									}
									if (text6 == text4 || text7 == text4)
									{
										directionOfTravel2 = DirectionOfTravel.Backward;
									}
									else if (text6 == text5 || text7 == text5)
									{
										directionOfTravel2 = DirectionOfTravel.Forward;
									}
									list2.Add((int)dataRow2["UID"]);
									num7 += (decimal)dataRow2["EMP"] - (decimal)dataRow2["BMP"];
								}
							}
							((LorlaRel.RENNORIX.DRAROVEL_Layer)layer).RevertAll();
						}
						val = double.Parse(draroVel_ShapeArc.GetField("Bmp").ToString());
						double num12 = double.Parse(draroVel_ShapeArc.GetField("Emp").ToString());
						// An approach end lying exactly on the boundary the rail runs toward is
						// moved 0.001 inside the segment. For example, a Backward rail with
						// AppEndMP 2.5 equal to Emp 2.5 becomes 2.499. The adjusted value is
						// stored in the row and later written to RefEndMP.
						if (directionOfTravel == DirectionOfTravel.Backward && num2 == num12)
						{
							num2 -= 0.001;
						}
						if (directionOfTravel == DirectionOfTravel.Forward && num2 == val)
						{
							num2 += 0.001;
						}
						dataRow["AppEndMP"] = num2;
						double val3 = SharedUtils.PercentOfSegment(val, num12, num2) * draroVel_ShapeArc.Length();
						// Backward keeps the part of the approach arc from the cut to its end and
						// adds Emp minus AppEndMP to the length; Forward keeps the part from the
						// start to the cut and adds AppEndMP minus Bmp.
						if (directionOfTravel == DirectionOfTravel.Backward)
						{
							draroVel_ShapeArc = draroVel_ShapeArc.GetSegment(val3, 1E+100);
							num7 += (decimal)(num12 - num2);
						}
						else
						{
							draroVel_ShapeArc = draroVel_ShapeArc.GetSegment(0.0, val3);
							num7 += (decimal)(num2 - val);
						}
						val = double.Parse(draroVel_ShapeArc2.GetField("Bmp").ToString());
						double num13 = double.Parse(draroVel_ShapeArc2.GetField("Emp").ToString());
						// The same 0.001 adjustment is applied to the departure end, on the
						// boundary side opposite the one chosen by its direction. The result is
						// stored for DepEndMP.
						if (directionOfTravel2 == DirectionOfTravel.Backward && num3 == val)
						{
							num3 += 0.001;
						}
						if (directionOfTravel2 == DirectionOfTravel.Forward && num3 == num13)
						{
							num3 -= 0.001;
						}
						dataRow["DepEndMP"] = num3;
						val3 = SharedUtils.PercentOfSegment(val, num13, num3) * draroVel_ShapeArc2.Length();
						// Forward keeps the part of the departure arc from the cut to its end and
						// adds Emp minus DepEndMP; Backward keeps the part from the start to the
						// cut and adds DepEndMP minus Bmp.
						if (directionOfTravel2 == DirectionOfTravel.Forward)
						{
							draroVel_ShapeArc2 = draroVel_ShapeArc2.GetSegment(val3, 1E+100);
							num7 += (decimal)(num13 - num3);
						}
						else
						{
							draroVel_ShapeArc2 = draroVel_ShapeArc2.GetSegment(0.0, val3);
							num7 += (decimal)(num3 - val);
						}
						List<LorlaRel.RENNORIX.DRAROVEL_ShapeArc> list3 = new List<LorlaRel.RENNORIX.DRAROVEL_ShapeArc>();
						// Touching segments are joined directly. Otherwise the union takes the
						// approach piece, the in-between segments in path order, and then the
						// departure piece.
						if (num6 == 1)
						{
							list3.Add(draroVel_ShapeArc);
							list3.Add(draroVel_ShapeArc2);
						}
						else
						{
							list3.Add(draroVel_ShapeArc);
							IEnumerator enumerator2 = default(IEnumerator);
							try
							{
								enumerator2 = list2.GetEnumerator();
								while (enumerator2.MoveNext())
								{
									int num14 = (int)enumerator2.Current;
									list3.Add(layer.GetShape(num14).CreateCopy() as LorlaRel.RENNORIX.DRAROVEL_ShapeArc);
								}
							}
							finally
							{
								if (enumerator2 is IDisposable disposable3)
								{
									disposable3.Dispose();
								}
							}
							list3.Add(draroVel_ShapeArc2);
						}
						LorlaRel.RENNORIX.DRAROVEL_ShapeArc tatukShapeUnion = TatukUtils.UnionArcs(list3);
						LorlaRel.RENNORIX.DRAROVEL_ShapeArc tatukShape;
						LorlaRel.RENNORIX.DRAROVEL_ShapeArc draroVel_ShapeArc3;
						LorlaRel.RENNORIX.DRAROVEL_ShapeArc draroVel_ShapeArc4;
						// As in the single-segment pass, GrailLine equal to 1 selects the first
						// offset line and any other value selects the second. The new shape takes
						// the rail's ID.
						TatukUtils.CreateOffsetLines(tatukShapeUnion, out tatukShape, out draroVel_ShapeArc3);
						if ((byte)dataRow["GrailLine"] == 1)
						{
							draroVel_ShapeArc4 = (LorlaRel.RENNORIX.DRAROVEL_ShapeArc)tatukShape.CreateCopy();
						}
						else
						{
							draroVel_ShapeArc4 = (LorlaRel.RENNORIX.DRAROVEL_ShapeArc)draroVel_ShapeArc3.CreateCopy();
						}
						draroVel_LayerVector.AddShape(draroVel_ShapeArc4).SetField("ID", num);
						// num7 is the sum of the trimmed approach mileage, the full mileage of
						// each in-between segment, and the trimmed departure mileage.
						dataRow["CalcLength"] = num7;
					}
				}
				finally
				{
					if (enumerator is IDisposable disposable4)
					{
						disposable4.Dispose();
					}
				}
				((LorlaRel.RENNORIX.DRAROVEL_Layer)draroVel_LayerVector).SaveAll();
			}
		}
		using SqlDataAdapter sqlDataAdapter = new SqlDataAdapter();
		using SqlConnection sqlConnection = new SqlConnection(((SqlServerConnectionInfo)CoreUtils.GlobalUserInfo.ConnectionInfo).ADONETConnectionString);
		sqlConnection.Open();
		SqlTransaction sqlTransaction = sqlConnection.BeginTransaction();
		sqlDataAdapter.UpdateCommand = (SqlCommand)DALRINOR.Common.Extensions.PCL.DbExtensions.CreateCommand(sqlTransaction);
		// Unlike the single-segment pass, this update also writes the adjusted end milepoints, so
		// the stored ends match the shapes that were just built.
		sqlDataAdapter.UpdateCommand.CommandText = "UPDATE dbo.GRAIL SET CalcLength=@CalcLength, RefEndMP=@AppEndMP, DepEndMP=@DepEndMP WHERE ID=@ID";
		sqlDataAdapter.UpdateCommand.Parameters.Add("@CalcLength", SqlDbType.Decimal).SourceColumn = "CalcLength";
		sqlDataAdapter.UpdateCommand.Parameters.Add("@AppEndMP", SqlDbType.Decimal).SourceColumn = "AppEndMP";
		sqlDataAdapter.UpdateCommand.Parameters.Add("@DepEndMP", SqlDbType.Decimal).SourceColumn = "DepEndMP";
		sqlDataAdapter.UpdateCommand.Parameters.Add("@ID", (object)DbType.Int32).SourceColumn = "ID";
		sqlDataAdapter.Update(dataTable);
		sqlTransaction.Commit();
		sqlConnection.Close();
	}
}
