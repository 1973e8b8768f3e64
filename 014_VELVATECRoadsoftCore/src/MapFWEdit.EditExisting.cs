/*
 * Applies a reshaped line to an existing framework segment and carries the change through the
 * database and the map. EditExisting compares the edited shape's two endpoints with the endpoints
 * of the shapes returned by GetIntersectingFWSegIDs to pick the beginning and ending point IDs,
 * and asks the user about any endpoint that touches nothing. One SQL transaction then rewrites the
 * intersection records, rescales interior road-segment boundaries, shifts milepoints beyond the
 * old end by the change in length, and rebuilds point links through EditPointsOnFWSeg. Only after
 * the commit does it swap the map shape, save the layers and regenerate road, point, linear,
 * guardrail and drainage shapes. It reads and updates form state such as _EditShape, _FWSegment,
 * _FWSegLayer and _EditsOccured.
 */
using System;
using Convert = System.Convert;
using System.Windows.Forms;
using System.Data.SqlClient;
using System.Data;
using System.Collections.Generic;
using DALRINOR.DockPanelSuite;
using VELVATEC.Roadsoft.Shared;
using VELVATEC.Common.DB;
using VELVATEC.Common.DB.DALUtils;
using DALRINOR.Roadsoft.Shared.PCL;
using DALRINOR.Entity.Storage.TSQL;
using VELVATEC.Tatuk;
using LorlaRel.RENNORIX;
using DALRINOR.MapComponent;
using DALRINOR.Entity;
using DALRINOR.Common.Extensions.PCL;
using DALRINOR.Common.WinForms;
using LorlaRel.RENNORIX.WinForms;

namespace VELVATEC.Roadsoft.Core
{
  public partial class MapFWEdit : RSLDCBaseForm
  {
    /// <summary>
    /// Returns early, with nothing written and without EndEdit, if the user cancels an endpoint
    /// dialog. A database failure surfaces as an RSSharedException.
    /// </summary>
    private void EditExisting()
    {
      // Despite the name, this holds shapes. Each one carries an "ID" field that is loaded as an
      // FWSegment below.
      var fwIDs = GetIntersectingFWSegIDs(_EditShape);
      // hasBPT and hasEPT record whether the new start or end lands on an endpoint of some listed
      // shape. bpt and ept hold the point ID chosen for that end.
      bool hasBPT = false;
      bool hasEPT = false;
      string bpt = string.Empty;
      string ept = string.Empty;
      DRAROVEL_Point startPoint = _EditShape.GetFirstPoint();
      DRAROVEL_Point endPoint = _EditShape.GetLastPoint();

      FWSegment intersectedSegBPT = null;
      FWSegment intersectedSegEPT = null;
      // A start that meets a candidate's last point takes that segment's EPT, and one that meets
      // its first point takes its BPT. The same test is then repeated for the edited end point.
      foreach (DRAROVEL_Shape shp in fwIDs)
      {
        int fwSegID = Convert.ToInt32(shp.GetField("ID"));
        DRAROVEL_Point nodeStart = shp.GetFirstPoint();
        DRAROVEL_Point nodeEnd = shp.GetLastPoint();
        // When the start meets the candidate's end, the start-to-start test below is skipped. A
        // loop candidate whose ends coincide therefore contributes its EPT.
        bool reverseDirection = IsSamePoint(startPoint, nodeEnd);
        if (reverseDirection)
        {
          FWSegment fw = new FWSegment(fwSegID);
          hasBPT = true;
          // The first match always fills bpt. A later match overrides it only when its PRNo
          // differs from the edited segment's, so a point on another route wins over one on the
          // same route.
          if (bpt == string.Empty || fw.PRNo != _FWSegment.PRNo)
          {
            bpt = fw.EPT;
            // intersectedSegBPT is set on the first match together with hasBPT. Its FullName is
            // later used to name the intersection.
            intersectedSegBPT = fw.Copy();
          }
        }
        if (!reverseDirection && IsSamePoint(startPoint, nodeStart))
        {
          FWSegment fw = new FWSegment(fwSegID);
          hasBPT = true;
          if (bpt == string.Empty || fw.PRNo != _FWSegment.PRNo)
          {
            bpt = fw.BPT;
            intersectedSegBPT = fw.Copy();
          }
        }

        // The variable is reused for the end point, and the matching rules mirror those used for
        // the start.
        reverseDirection = IsSamePoint(endPoint, nodeEnd);
        if (reverseDirection)
        {
          FWSegment fw = new FWSegment(fwSegID);
          hasEPT = true;
          if (ept == string.Empty || fw.PRNo != _FWSegment.PRNo)
          {
            ept = fw.EPT;
            intersectedSegEPT = fw.Copy();
          }
        }
        if (!reverseDirection && IsSamePoint(endPoint, nodeStart))
        {
          FWSegment fw = new FWSegment(fwSegID);
          hasEPT = true;
          if (ept == string.Empty || fw.PRNo != _FWSegment.PRNo)
          {
            ept = fw.BPT;
            intersectedSegEPT = fw.Copy();
          }
        }
      }

      // Shown only when the start touches no segment. Yes (or any other non-Cancel answer) keeps
      // the current BPT. No, once confirmed with OK, marks it for a new ID. Cancel on either
      // dialog aborts the edit.
      bool createNewBPT = false;
      if (!hasBPT)
      {
        var result = MessageBox.Show(this,
            "Do you want to keep the same Beginning Point ID? Basically, are you moving the previous BPT to a new location?",
            "Keep BPT ID?", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
        switch (result)
        {
          case DialogResult.Cancel:
            return;
          case DialogResult.No:
            {
              if (MessageBox.Show(this, "Creating New Point ID for the Beginning of the segment", "Creating New Beginning Point ID",
                  MessageBoxButtons.OKCancel, MessageBoxIcon.Asterisk) == DialogResult.Cancel)
              {
                return;
              }
              createNewBPT = true;
              break;
            }
          default:
            break;
        }
      }

      // Mirrors the BPT prompt for the end. Because these flags are only set when no match exists,
      // createNew and the matched-point branches below never both apply to the same end.
      bool createNewEPT = false;
      if (!hasEPT)
      {
        DialogResult dr = MessageBox.Show(this,
            "Do you want to keep the same Ending Point ID? Basically, are you moving the previous EPT to a new location?",
            "Keep EPT ID?", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
        switch (dr)
        {
          case DialogResult.Cancel:
            return;
          case DialogResult.No:
            {
              if (MessageBox.Show(this, "Creating New Point ID for the Ending of the segment", "Creating New Ending Point ID", MessageBoxButtons.OKCancel, MessageBoxIcon.Asterisk) == DialogResult.Cancel)
              {
                return;
              }
              createNewEPT = true;
              break;
            }
          default:
            break;
        }
      }

      // The difference is signed. For example, an old BMP of 1.000 and EMP of 2.250 give
      // oldMileage 1.250. If the drawn line measures 1.400, distance is 0.150, so everything
      // downstream moves 0.150 further along the route.
      decimal newMileage = GetMileage(_EditShape);
      decimal oldMileage = Math.Round(_FWSegment.EMP - _FWSegment.BMP, 3);
      decimal distance = newMileage - oldMileage;

      bool success = false;
      // Every database step below shares this transaction. Any exception rolls all of them back,
      // so the map is not touched.
      using (SqlConnection conn = new SqlConnection((CoreUtils.GlobalUserInfo.ConnectionInfo as SqlServerConnectionInfo).ADONETDTCSafeConnectionString))
      {
        conn.Open();
        using (SqlTransaction trans = conn.BeginTransaction())
        {
          try
          {
            // Drops the intersection record at the current BPT for this route (@CheckBeginning 0).
            // A fresh FW_Intersection ID is then inserted at BMP under the segment's own name, and
            // the segment's BPT is pointed at it.
            if (createNewBPT)
            {
              //remove previous BPT - ignored directions (sNegIntersections), intersection type will be set to 2
              Procs.ExecuteNonQuery(trans, "FW_Delete_FW_Intersection_Record", "@PRNo", _FWSegment.PRNo, "@PtID", _FWSegment.BPT, "@CheckBeginning", 0);

              //Insert new point with New ID  
              int newID = GenerateNewID(trans, "FW_Intersection", "ID");
              InsertOrUpdateFW_Intersection(trans, _FWSegment.PRNo, newID.ToSafeString(), _FWSegment.BMP, _FWSegment.FullName);

              //Replace PtID in fWsegment BPT
              string sqlUpdate = "UPDATE FW_FWSegMst SET BPT=@PtID WHERE ID=@ID ";
              Inline.ExecuteNonQuery(trans, sqlUpdate, "@ID", _FWSegment.ID, "@PtID", newID);
            }
            if (createNewEPT)
            {
              // Same as the BPT case but for the end, passing @CheckBeginning 1 and placing the
              // new point at EMP.
              Procs.ExecuteNonQuery(trans, "FW_Delete_FW_Intersection_Record", "@PRNo", _FWSegment.PRNo, "@PtID", _FWSegment.EPT, "@CheckBeginning", 1);

              //Insert new point with New ID  
              int newID = GenerateNewID(trans, "FW_Intersection", "ID");
              InsertOrUpdateFW_Intersection(trans, _FWSegment.PRNo, newID.ToSafeString(), _FWSegment.EMP, _FWSegment.FullName);

              //Update FW_FWSegMst
              string sqlUpdate = "UPDATE FW_FWSegMst SET EPT=@PtID WHERE ID=@ID ";
              Inline.ExecuteNonQuery(trans, sqlUpdate, "@ID", _FWSegment.ID,
                  "@PtID", newID);
            }

            // The start snapped onto another segment's point that differs from the stored BPT. The
            // old record is replaced by the matched ID at BMP, named from both segments joined by
            // " & ".
            if (hasBPT && bpt != _FWSegment.BPT)
            {
              Procs.ExecuteNonQuery(trans, "FW_Delete_FW_Intersection_Record", "@PRNo", _FWSegment.PRNo, "@PtID", _FWSegment.BPT, "@CheckBeginning", 0);
              string name1 = _FWSegment.FullName + " & " + intersectedSegBPT.FullName;
              InsertOrUpdateFW_Intersection(trans, _FWSegment.PRNo, bpt, _FWSegment.BMP, name1);

              //Replace PtID in fWsegment BPT
              string sqlUpdate = "UPDATE FW_FWSegMst SET BPT=@PtID WHERE ID=@ID ";
              Inline.ExecuteNonQuery(trans, sqlUpdate, "@ID", _FWSegment.ID,
                  "@PtID", bpt);
            }

            // End-side counterpart of the block above, using the point matched at the end, EMP and
            // @CheckBeginning 1.
            if (hasEPT && ept != _FWSegment.EPT)
            {
              Procs.ExecuteNonQuery(trans, "FW_Delete_FW_Intersection_Record", "@PRNo", _FWSegment.PRNo, "@PtID", _FWSegment.EPT, "@CheckBeginning", 1);
              string name1 = _FWSegment.FullName + " & " + intersectedSegEPT.FullName;
              InsertOrUpdateFW_Intersection(trans, _FWSegment.PRNo, ept, _FWSegment.EMP, name1);

              //Update FW_FWSegMst.EPT
              string sqlUpdate = "UPDATE FW_FWSegMst SET EPT=@PtID WHERE ID=@ID ";
              Inline.ExecuteNonQuery(trans, sqlUpdate, "@ID", _FWSegment.ID,
                  "@PtID", ept);
            }


            //Mileage update - This will adjust all the ROAD_Segment mileages proportionally and then shift all the points

            //i.e. Edit Geo of FW_FWSegMst
            //Get the old geometry info
            if (newMileage != oldMileage)
            {
              // This block runs only when the length changed. It first moves the boundaries
              // between the road segments that belong to this framework segment, then shifts
              // everything on the route at or beyond the old EMP.
              int segment1ID = 0;
              int segment2ID = 0;
              decimal leftMP = new();
              string sql = "SELECT f.ID, f.BMP, f.EMP, f.EMP as NewMP FROM dbo.ROAD_Segment f WHERE f.FWSegID=@FWSegID ORDER BY BMP";
              using (DataTable dt = Inline.GetDataTable(trans, sql, "@FWSegID", _FWSegment.ID))
              {
                // With a single road segment there is no interior boundary to move. The loop stops
                // before the last row because each row's EMP is the boundary it shares with the
                // next row.
                if (dt.Rows.Count > 1)
                {
                  //Do the same thing for each ROAD_Segment from the first to the last
                  for (int i = 0; i < dt.Rows.Count - 1; i++)
                  {
                    DataRow row = dt.Rows[i];

                    segment1ID = (int)row["ID"];
                    leftMP = (decimal)row["EMP"];

                    // The boundary keeps its fraction of the length. Example: BMP 0.000, old
                    // length 2.000, new length 3.000 and a boundary at 0.500 give 0.25, so
                    // newMPLeft becomes 0.750, rounded to three places.
                    double percentOfSegment = Convert.ToDouble(((leftMP - _FWSegment.BMP) / oldMileage));
                    decimal newMPLeft = Math.Round(_FWSegment.BMP + ((decimal)percentOfSegment * newMileage), 3);

                    //Update record (If T is the only ROAD_Segment on the FWSegment, then there should be no records to adjust)
                    if (leftMP != _FWSegment.EMP && leftMP != newMPLeft)
                    {
                      // ROAD_SegmentAdjust receives the two road segments on either side of the
                      // boundary. It is skipped when the boundary is the segment end or when it
                      // would not move.
                      segment2ID = (int)dt.Rows[i + 1]["ID"];

                      Procs.ExecuteNonQuery(trans, "dbo.ROAD_SegmentAdjust", "@Segment1ID", segment1ID, "@Segment2ID",
                          segment2ID, "@MP", newMPLeft);
                    }
                  }
                }
              }

              //Update FW_FWSegMst
              Procs.ExecuteNonQuery(trans, "FW_UpdateMileage", "@FWSegID", _FWSegment.ID, "@PRNo", _FWSegment.PRNo, "@EMP", _FWSegment.EMP, "@Distance", distance);
              //Update point tables
              sql = @"UPDATE dbo.SIGN_Support SET MP=MP+@Distance WHERE PRNo=@PRNo AND MP>=@MP; 
                             UPDATE dbo.TCOUNT_Station SET MP=MP+@Distance WHERE PRNo=@PRNo AND MP>=@MP;
                             UPDATE dbo.CULVERT SET MP = MP + @Distance WHERE PRNo = @PRNo AND MP>= @MP; 
                             UPDATE dbo.CRASH SET MP = MP + @Distance WHERE PRNo = @PRNo AND MP>= @MP;
                             UPDATE dbo.Bridge SET MP = MP + @Distance WHERE PRNo = @PRNo AND MP>= @MP;
                             UPDATE dbo.DRIVEWAY SET MP = MP + @Distance WHERE PRNo = @PRNo AND MP>= @MP; 
                             UPDATE dbo.PMARK_Point SET MP = MP + @Distance WHERE PRNo = @PRNo AND MP>= @MP; 
                             UPDATE dbo.GRAIL SET RefEndMP = RefEndMP + @Distance WHERE RefPRNo = @PRNo AND RefEndMP>= @MP;
                             UPDATE dbo.GRAIL SET DepEndMP = DepEndMP + @Distance WHERE DepPRNo = @PRNo AND DepEndMP>= @MP; 
                             UPDATE [Network].[PointReference] SET [MeasurePoint]=[MeasurePoint]+@Distance WHERE [CorridorID]=@PRNo AND [MeasurePoint]>=@MP;
                             UPDATE dbo.SIGNAL_Location SET MP = MP + @Distance WHERE PRNo = @PRNo AND MP>= @MP; ";
              // Point items on the same PRNo at or past the old EMP shift by distance, so items
              // after the edited segment keep their spacing. For guardrails, the reference and
              // departure ends are shifted separately by their own route columns.
              Inline.ExecuteNonQuery(trans, sql, "@PRNo", _FWSegment.PRNo, "@MP", _FWSegment.EMP, "@Distance", distance);

              // Ranges starting at or past the old EMP move whole. Ranges ending exactly at it
              // move only their end, with UserLength changed by distance times 5280 (feet per
              // mile). Example: a range from 1.900 to 2.000 with EMP 2.000 and distance -0.200
              // becomes 1.900 to 1.800, which the DELETE then removes.
              sql = @"UPDATE dbo.LMARK_LinearSegment SET BMP=BMP+@Distance, EMP=EMP+@Distance WHERE PRNo=@PRNo AND BMP>=@MP;
		                       UPDATE dbo.LMARK_LinearSegment SET Emp=EMP+@Distance, CalculatedLength=CalculatedLength+@Distance, UserLength=UserLength+(@Distance * 5280) WHERE PRNo=@PRNo AND Emp=@MP;
		                       DELETE FROM dbo.LMARK_LinearSegment WHERE Bmp>=Emp AND PRNo=@PRNo;";
              Inline.ExecuteNonQuery(trans, sql, "@PRNo", _FWSegment.PRNo, "@MP", _FWSegment.EMP, "@Distance", distance);

              sql = @"UPDATE dbo.TCOUNT_StationROADSegs SET BMP=BMP+@Distance, EMP=EMP+@Distance WHERE PRNo=@PRNo AND BMP>=@MP;
		                       UPDATE dbo.TCOUNT_StationROADSegs SET Emp=EMP+@Distance WHERE PRNo=@PRNo AND Emp=@MP;
		                       DELETE FROM dbo.TCOUNT_StationROADSegs WHERE Bmp>=Emp AND PRNo=@PRNo;";
              // Same start/end rule for traffic count road segments, but no length column is
              // adjusted.
              Inline.ExecuteNonQuery(trans, sql, "@PRNo", _FWSegment.PRNo, "@MP", _FWSegment.EMP, "@Distance", distance);

              //Update Sidewalk
              sql = @"UPDATE dbo.Sidewalk SET BMP=BMP+@Distance, EMP=EMP+@Distance WHERE PRNo=@PRNo AND BMP>=@MP;
		                       UPDATE dbo.Sidewalk SET Emp=EMP+@Distance, Length=Length+(@Distance * 5280) WHERE PRNo=@PRNo AND Emp=@MP;
		                       DELETE FROM dbo.Sidewalk WHERE Bmp>=Emp AND PRNo=@PRNo;";
              // Sidewalks follow the linear marking rule, with Length adjusted in feet.
              Inline.ExecuteNonQuery(trans, sql, "@PRNo", _FWSegment.PRNo, "@MP", _FWSegment.EMP, "@Distance", distance);
            }

            //Delete the intersection geometry
            string sqlIntersection = @"DELETE RSUser.TTK_Intersection_GEO FROM RSUser.TTK_Intersection_GEO
			                           INNER JOIN RSUser.TTK_Intersection_FEA ON RSUser.TTK_Intersection_GEO.UID = RSUser.TTK_Intersection_FEA.UID
			                           INNER JOIN dbo.Intersection i ON RSUser.TTK_Intersection_FEA.ID = i.ID
                                 WHERE i.ID = @BPT OR i.ID = @EPT;
                                 DELETE RSUser.TTK_Intersection_FEA FROM RSUser.TTK_Intersection_FEA
			                           INNER JOIN dbo.Intersection i ON RSUser.TTK_Intersection_FEA.ID = i.ID
                                 WHERE i.ID = @BPT OR i.ID = @EPT;";
            // Removes the intersection map features for the point IDs currently held in
            // _FWSegment.BPT and EPT.
            Inline.ExecuteNonQuery(trans, sqlIntersection, "@BPT", _FWSegment.BPT, "@EPT", _FWSegment.EPT);

            //End geo edit
            EditPointsOnFWSeg(trans, _FWSegment, "SIGN_Support", "TTK_Sign", "bGPS");
            // Each call names the data table, the RSUser shape-table prefix and the column that
            // flags GPS-located rows. These calls run after the milepoint shift in the same
            // transaction.
            EditPointsOnFWSeg(trans, _FWSegment, "CULVERT", "TTK_Culvert", "bGPS");
            EditPointsOnFWSeg(trans, _FWSegment, "DRIVEWAY", "TTK_Driveway", "bGPS");
            EditPointsOnFWSeg(trans, _FWSegment, "TCOUNT_Station", "TTK_TrafficCount", "GPSLocation");
            EditPointsOnFWSeg(trans, _FWSegment, "PMARK_Point", "TTK_PMARKP", "GPS");
            EditPointsOnFWSeg(trans, _FWSegment, "SIGNAL_Location", "TTK_TrafficSignal", "bGPS");
            // Guardrails get their own routine because they carry two route/milepoint pairs.
            EditEntityMirrorPointsOnFWSeg(trans, _FWSegment);

            //grails are a special case because they have 2 sets of roadway/mp
            EditGrailsOnFWSeg(trans, _FWSegment);

            // The commit comes after every step, and success then gates all map work below.
            trans.Commit();
            success = true;
          }
          catch (Exception ex)
          {
            success = false;
            trans.Rollback();
            // The rollback happens before rethrowing, so the caller sees the wrapped exception and
            // the map refresh and EndEdit are never reached.
            throw new RSSharedException("An exception occurred while editing segment.", ex);
          }
          finally
          {
            conn.Close();
          }
        }
      }

      // The old map shape is deleted by UID and replaced by the edited geometry. BMP is kept and
      // EMP becomes the old EMP plus distance, matching what FW_UpdateMileage is given.
      if (success)
      {
        //remove from map
        ((DRAROVEL_LayerVector)_FWSegLayer.DRAROVELLayer).Delete(_FWSegment.UID);
        //add new edit to map
        DRAROVEL_Shape addedShape = (DRAROVEL_Shape)((DRAROVEL_LayerVector)_FWSegLayer.DRAROVELLayer).AddShape(_EditShape);
        //set new attributes
        addedShape.SetField("ID", _FWSegment.ID);
        addedShape.SetField("PRNo", _FWSegment.PRNo);
        addedShape.SetField("BMP", _FWSegment.BMP);
        addedShape.SetField("EMP", (_FWSegment.EMP + distance));
        addedShape.SetField("Name", _FWSegment.FullName);
        //save changes
        _FWSegLayer.DRAROVELLayer.SaveAll();

        //Save changes to the road layer, too
        _ViewManager.CurrentView.MapLayers[SharedUtils.GetTatukLayerNameForLayer(RoadsoftLayerType.Road)].DRAROVELLayer.SaveAll();

        //kick off shape cache rebuild here
        var intSegs = new List<int>();
        // Road shapes are regenerated only for this one framework segment.
        intSegs.Add(_FWSegment.ID);

        if (intSegs.Count > 0)
        {
          using (var helper = new ProgressHelper("Creating Road Shapes"))
          {
            var rsc = new RoadShapeCreator();
            // A positive percentage advances the progress bar, a negative one hides it, and zero
            // is ignored.
            rsc.ShapeCreatorStatusUpdated += (object se, ShapeCreatorEventArgs ea) =>
            {
              if (ea.PctDone > 0)
              {
                helper.SetMainStatus(ea.PctDone);
              }
              else if (ea.PctDone < 0)
              {
                helper.HideMainProgress();
              }
            };

            rsc.CreateRoadShapes(CoreUtils.GlobalUserInfo.ConnectionInfo, intSegs);
          }
        }

        //Sign
        using (var _ = new ProgressHelper("Creating Sign Shapes"))
        {
          // For each point layer, GPS points are migrated for this segment before that layer's
          // shapes are rebuilt. Each step gets its own progress window.
          MigrateGPSPoints(_FWSegment, RoadsoftLayerType.Sign);
          CreatePointShapes(RoadsoftLayerType.Sign);
        }

        //Culvert
        using (var _ = new ProgressHelper("Creating Culvert Shapes"))
        {
          MigrateGPSPoints(_FWSegment, RoadsoftLayerType.Culvert);
          CreatePointShapes(RoadsoftLayerType.Culvert);
        }

        //Driveway
        using (var _ = new ProgressHelper("Creating Driveway Shapes"))
        {
          MigrateGPSPoints(_FWSegment, RoadsoftLayerType.Driveway);
          CreatePointShapes(RoadsoftLayerType.Driveway);
        }

        //Point Marks
        using (var _ = new ProgressHelper("Creating Point Mark Shapes"))
        {
          MigrateGPSPoints(_FWSegment, RoadsoftLayerType.PointPavementMarking);
          CreatePointShapes(RoadsoftLayerType.PointPavementMarking);
        }

        //Traffic Count
        using (var _ = new ProgressHelper("Creating Traffic Count Shapes"))
        {
          MigrateGPSPoints(_FWSegment, RoadsoftLayerType.TrafficCount);
          CreatePointShapes(RoadsoftLayerType.TrafficCount);
        }

        //Traffic Signal
        using (var _ = new ProgressHelper("Creating Traffic Signal Shapes"))
        {
          MigrateGPSPoints(_FWSegment, RoadsoftLayerType.TrafficSignal);
          CreatePointShapes(RoadsoftLayerType.TrafficSignal);
        }


        //Linear Pavement Marking
        using (var _ = new ProgressHelper("Creating Linear Pavement Marking Shapes"))
        {
          // Linear markings and sidewalks are rebuilt from the segment ID, with no GPS migration
          // step.
          CreateLinearPMarkShapes(_FWSegment.ID);
        }


        //Sidewalk
        using (var _ = new ProgressHelper("Creating Sidewalk Shapes"))
        {
          CreateSidewalkShapes(_FWSegment.ID);
        }

        //Guardrail
        using (ProgressHelper helper = new ProgressHelper("Creating Guardrail Shapes"))
        {
          // Guardrails are migrated first, then rebuilt as single-segment shapes and as
          // multi-segment shapes using the current framework projection.
          MigrateGPSGrails(_FWSegment);
          CreateGuardrailShapes_SingleSegment();
          CreateGuardrailShapes_MultiSegment(_ViewManager.CurrentFrameworkVersionInfo.Projection);
        }

        //Drainage Layer
        using (ProgressHelper helper = new ProgressHelper("Migrating Drainage Structures"))
        {
          // Drainage structures use the Generic layer type, followed by a pass over entity mirror
          // points that are left unlocated.
          MigrateGPSPoints(_FWSegment, RoadsoftLayerType.Generic);
          FixUnlocatedEntityMirrorPoints();
        }


        // Records that the map data changed.
        _EditsOccured = true;
      }
      _Viewer.InvalidateExtent(_Viewer.VisibleExtent);
      // Repaints the visible area and then leaves edit mode.
      EndEdit();

    }

    /// <summary>
    /// Runs inside the caller's transaction. It drops the map features of points on the segment,
    /// recomputes non-GPS milepoints from their reference intersections, reattaches unlinked rows
    /// to whichever segment on their route covers their MP, and deletes rows that still fit no
    /// segment. The last two statements act on every row of the table with FWSegID 0, not just this
    /// segment's rows.
    /// </summary>
    private void EditPointsOnFWSeg(SqlTransaction trans, FWSegment fwSegment, string table, string shapeTable, string gpsField)
    {
      //Main Segment
      //First delete the geometry
      string sql = $@"DELETE RSUser.{shapeTable}_GEO FROM RSUser.{shapeTable}_GEO
                     INNER JOIN RSUser.{shapeTable}_FEA ON RSUser.{shapeTable}_GEO.UID = RSUser.{shapeTable}_FEA.UID
                     INNER JOIN {table} ON RSUser.{shapeTable}_FEA.ID = {table}.ID
                     WHERE {table}.FWSegID = @FWSegID;
                     DELETE RSUser.{shapeTable}_FEA FROM RSUser.{shapeTable}_FEA
                     INNER JOIN {table} ON RSUser.{shapeTable}_FEA.ID = {table}.ID
                     WHERE {table}.FWSegID = @FWSegID ";
      Inline.ExecuteNonQuery(trans, sql, "@FWSegID", fwSegment.ID);

      // '-.01' is to deal with floating point math (subtraction) and the fact that all real numbers do not exist on the map
      // db is smallmoney but still there's going to be a few 32323.999993 value due to map shapes that cannot detemine edge

      decimal bmpFwSeg = fwSegment.BMP - (decimal).01;
      // Widens the window by 0.01 on each side. For example, BMP 1.250 and EMP 2.000 become 1.240
      // to 2.010, so GPS points sitting just past an edge are included.
      decimal empFwSeg = fwSegment.EMP + (decimal).01;
      // With an empty gpsField, every point on the segment is detached and recomputed. Otherwise
      // only non-GPS rows are detached.
      if (gpsField != string.Empty)
      {
        //Delete the geometry for gps points
        sql = $@"DELETE RSUser.{shapeTable}_GEO FROM RSUser.{shapeTable}_GEO
                      INNER JOIN RSUser.{shapeTable}_FEA ON RSUser.{shapeTable}_GEO.UID = RSUser.{shapeTable}_FEA.UID
                      INNER JOIN {table} ON RSUser.{shapeTable}_FEA.ID = {table}.ID
                      WHERE {table}.MP>=@bmp AND {table}.MP<=@emp AND {table}.PRNo=@PRNo AND {table}.{gpsField}=1;
                      DELETE RSUser.{shapeTable}_FEA FROM RSUser.{shapeTable}_FEA
                      INNER JOIN {table} ON RSUser.{shapeTable}_FEA.ID = {table}.ID
                      WHERE {table}.MP>=@bmp AND {table}.MP<=@emp AND {table}.PRNo=@PRNo AND {table}.{gpsField}=1";
        Inline.ExecuteNonQuery(trans, sql, "@PRNo", fwSegment.PRNo, "@bmp", bmpFwSeg, "@emp", empFwSeg);

        // Clears the GPS flag on sign, culvert and driveway rows that lack coordinates, whatever
        // table was passed, so those rows count as non-GPS. The last statement then detaches this
        // segment's non-GPS rows by setting FWSegID to 0 and MP to -1.
        sql = $@"UPDATE dbo.SIGN_Support SET bGPS=0 WHERE (user_x=0 OR user_y=0 or user_x is null or user_y is null) AND bGPS=1;
                 UPDATE dbo.CULVERT SET bGPS=0 WHERE (Latitude=0 OR Longitude=0 or Latitude is null or Longitude is null) AND bGPS=1;
                 UPDATE dbo.DRIVEWAY SET bGPS=0 WHERE (lat=0 OR long=0 or lat is null or long is null) AND bGPS=1;
                 UPDATE dbo.{table} SET FWSegID=0, MP=-1 WHERE FWSegID=@FWSegID AND {gpsField}=0";
        Inline.ExecuteNonQuery(trans, sql, "@FWSegID", fwSegment.ID);

        //Update non-GPS mileages from the reference intersections
        sql = $@"UPDATE s SET s.MP=i.MP+s.RefMiles FROM dbo.{table} s
                  INNER JOIN dbo.FW_Intersection i ON s.PRNo=i.PRNo and s.PtID=i.PtID WHERE s.{gpsField}=0 AND s.FWSegID=0 ";

        // The new MP is the intersection MP plus the stored offset. For example, 3.100 plus a
        // RefMiles of 0.250 gives 3.350. Rows with no matching PRNo/PtID keep MP -1.
        Inline.ExecuteNonQuery(trans, sql);
      }
      else
      {
        //Detach the points from the segment
        sql = $@"UPDATE dbo.{table} SET FWSegID=0, MP=-1 WHERE FWSegID=@FWSegID ";
        Inline.ExecuteNonQuery(trans, sql, "@FWSegID", fwSegment.ID);

        //Update mileages from the reference intersections
        sql = $@"UPDATE s SET s.MP=i.MP+s.RefMiles FROM dbo.{table} s
                  INNER JOIN dbo.FW_Intersection i ON s.PRNo=i.PRNo and s.PtID=i.PtID WHERE s.FWSegID=0 ";

        Inline.ExecuteNonQuery(trans, sql);
      }
      //Run Link does not use this - FWSegID will be 0
      //All gpsField=1, should be within a seg, otherwise it can't be traced to a sign run - set these FWSegID=0
      sql = $@"UPDATE s SET s.FWSegID = fw.ID FROM dbo.{table} s
                  INNER JOIN dbo.FW_FWSegMst fw ON s.PRNo = fw.PRNo AND s.MP >= fw.BMP AND s.MP <= fw.EMP WHERE s.FWSegID = 0";
      // Matches on PRNo with an inclusive BMP/EMP range. A point sitting exactly on a shared
      // boundary meets both segments, and SQL Server's UPDATE...FROM then applies only one of the
      // matches.
      Inline.ExecuteNonQuery(trans, sql);

      //Delete any non-gps points that are not within a seg - these signs will be re-added when running run-link - Should get 0, unless bad MP on GPS point
      sql = $@"DELETE FROM dbo.{table} WHERE FWSegID = 0";
      // Removes every row still unlinked, including any whose MP stayed at -1 because no reference
      // intersection was found.
      Inline.ExecuteNonQuery(trans, sql);
    }

    /// <summary>
    /// Runs within the caller's transaction. It deletes the map features for rows linked to the
    /// segment and for rows on its route inside the widened MP window, then detaches the linked
    /// rows. Unlike EditPointsOnFWSeg, it neither recomputes, reattaches nor deletes the data rows.
    /// </summary>
    private void EditCrashesOrBridgesOnFWSeg(SqlTransaction trans, FWSegment fwSegment, string table, string shapeTable)
    {
      //First delete the geometry
      string sql = $@"DELETE RSUser.{shapeTable}_GEO FROM RSUser.{shapeTable}_GEO
                     INNER JOIN RSUser.{shapeTable}_FEA ON RSUser.{shapeTable}_GEO.UID = RSUser.{shapeTable}_FEA.UID
                     INNER JOIN {table} ON RSUser.{shapeTable}_FEA.ID = {table}.ID
                     WHERE {table}.FWSegID = @FWSegID;
                     DELETE RSUser.{shapeTable}_FEA FROM RSUser.{shapeTable}_FEA
                     INNER JOIN {table} ON RSUser.{shapeTable}_FEA.ID = {table}.ID
                     WHERE {table}.FWSegID = @FWSegID ";
      Inline.ExecuteNonQuery(trans, sql, "@FWSegID", fwSegment.ID);

      // '-.01' is to deal with floating point math (subtraction) and the fact that all real numbers do not exist on the map
      // db is smallmoney but still there's going to be a few 32323.999993 value due to map shapes that cannot detemine edge
      decimal bmpFwSeg = fwSegment.BMP - (decimal).01;
      // Uses the same ±0.01 window as EditPointsOnFWSeg.
      decimal empFwSeg = fwSegment.EMP + (decimal).01;

      //Delete the geometry for gps points
      sql = $@"DELETE RSUser.{shapeTable}_GEO FROM RSUser.{shapeTable}_GEO
                      INNER JOIN RSUser.{shapeTable}_FEA ON RSUser.{shapeTable}_GEO.UID = RSUser.{shapeTable}_FEA.UID
                      INNER JOIN {table} ON RSUser.{shapeTable}_FEA.ID = {table}.ID
                      WHERE {table}.MP>=@bmp AND {table}.MP<=@emp AND {table}.PRNo=@PRNo 
                      DELETE RSUser.{shapeTable}_FEA FROM RSUser.{shapeTable}_FEA
                      INNER JOIN {table} ON RSUser.{shapeTable}_FEA.ID = {table}.ID
                      WHERE {table}.MP>=@bmp AND {table}.MP<=@emp AND {table}.PRNo=@PRNo ";
      Inline.ExecuteNonQuery(trans, sql, "@PRNo", fwSegment.PRNo, "@bmp", bmpFwSeg, "@emp", empFwSeg);

      //Detach the points from the segment
      sql = $@"UPDATE {table} SET FWSegID=0, MP=-1 WHERE FWSegID=@FWSegID ";
      // Detached rows are left with FWSegID 0 and MP -1, since this routine does no recalculation.
      Inline.ExecuteNonQuery(trans, sql, "@FWSegID", fwSegment.ID);
    }
  }
}
