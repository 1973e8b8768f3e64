/*
 * Splits a framework road segment where a drawn split line crosses it, then rebuilds the map
 * shapes that depend on it, and also creates missing point shapes for asset layers. SplitSegment
 * checks the geometric split, asks for a description, and runs all database changes in one
 * transaction: road segment split, new intersection, framework split, pavement marking and
 * sidewalk splits, then reassigning downstream assets. Only after a successful commit does it tag
 * the two map pieces, save layers and regenerate road, sidewalk and marking shapes.
 * CreatePointShapes places assets at milepoint positions along framework segment shapes, with
 * optional side offsets.
 */
#region Using statements

using System;
using System.Runtime.CompilerServices;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using C1.Win.C1FlexGrid;
using DALRINOR.Entity.View.WinForms;
using DALRINOR.Entity.Storage.TSQL;
using DALRINOR.Common.DB.PCL;
using DALRINOR.Common.Extensions.PCL;
using DALRINOR.Common.WinForms;
using DALRINOR.Roadsoft.Shared.PCL;
using DALRINOR.Roadsoft.Stormwater.OM.PCL;
using LorlaRel.RENNORIX;
using LorlaRel.RENNORIX.WinForms;
using VELVATEC.Common.DB;
using VELVATEC.Common.DB.DALUtils;
using VELVATEC.Roadsoft.Shared;
using VELVATEC.Tatuk;



#endregion

namespace VELVATEC.Roadsoft.Core
{
    public partial class MapFWEdit : RSLDCBaseForm
    {
        #region private methods

        private void SplitSegment()
        {
            // Cuts the edit shape with the split line. Crossings are counted separately so that a
            // line touching the shape more than once is rejected even if the cut still yields two
            // pieces.
            var shapes = new DRAROVEL_Topology().SplitByArc(_EditShape, _SplitLine, true);
            DRAROVEL_PointList crossings = _EditShape.GetCrossings(_SplitLine);

            if (shapes == null)
                return;

            // A valid split has exactly one crossing and at most two pieces; anything more means
            // several split points.
            if (shapes.Count > 2 || crossings.Count > 1)
            {
                MessageBox.Show(this, "Split Line creates more than one split point. Unable to split.", "Invalid Split", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            // The default description is the segment's full name, unless a pending
            // _SplitDescription is set. That field is cleared in the finally block, so it applies
            // to one split attempt only.
            string description = _FWSegment.FullName;

            if (_SplitDescription != string.Empty)
                description = _SplitDescription;

            // Flags input that is empty or whitespace-only as invalid, setting Cancel and a
            // message for the input box.
            InputBoxValidatingHandler validatingHandler = (args) =>
            {
                if (string.IsNullOrEmpty(args.Text.Trim()))
                {
                    args.Cancel = true;
                    args.Message = "Must specify split description.";
                }
            };
            if (InputBoxForm.Show("Specify Split Description", "Please specify a split description.", description, validatingHandler, out description) == DialogResult.Cancel)
                return;
            
            // Checks the returned text again after the dialog closes and refuses a blank
            // description.
            if (string.IsNullOrEmpty(description.Trim()))
            {
                MessageBox.Show(this, "Split Description cannot be empty.", "Split Description", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            
            // Reverts pending edits on the original layer before adding the two pieces. The pieces
            // are highlighted red and green with the same line width setting so they can be told
            // apart on screen.
            _OriginalLayer.DRAROVELLayer.RevertAll();
            DRAROVEL_Shape newShape1 = ((DRAROVEL_LayerVector)_OriginalLayer.DRAROVELLayer).AddShape((DRAROVEL_Shape)shapes[0]);
            newShape1.Params.Line.Color = Color.Red;
            newShape1.Params.Line.Width = -8;

            DRAROVEL_Shape newShape2 = ((DRAROVEL_LayerVector)_OriginalLayer.DRAROVELLayer).AddShape((DRAROVEL_Shape)shapes[1]);
            newShape2.Params.Line.Color = Color.Green;
            newShape2.Params.Line.Width = -8;

            _Viewer.InvalidateExtent(_Viewer.VisibleExtent);

            // The single crossing becomes the split milepoint. It is used in every database step
            // and as the shared EMP/BMP boundary of the two map pieces.
            var pt = crossings[0];
            decimal newFromMp_= this.GenerateMilepoint(_EditShape, pt);

            // Looks up a road segment by PR number at the split milepoint. The road segment is
            // split only when this returns a positive ID.
            var segmentID = GetRoadSegmentID(CoreUtils.GlobalUserInfo.ConnectionInfo, this._FWSegment.PRNo, newFromMp_);
            int newFWSegmentID = 0;
            int newLinearPMarkID = 0;
            bool newSidewalkIDs = false;
            List<int> segmentIDs = new List<int>();

            // All database changes share one transaction. Any exception sets newFWSegmentID to 0,
            // rolls back, and rethrows wrapped in RSSharedException. The finally block clears
            // _SplitDescription whether the split succeeds or fails.
            using (var sqlConnection = new System.Data.SqlClient.SqlConnection(((SqlServerConnectionInfo)CoreUtils.GlobalUserInfo.ConnectionInfo).ADONETDTCSafeConnectionString))
            {
                sqlConnection.Open();
                using (var transaction = sqlConnection.BeginTransaction())
                {
                    try
                    {
                        if (segmentID > 0)
                        {
                            SharedUtils.SplitSegment(transaction, segmentID, (double)newFromMp_, description);
                        }

                        // Creates an intersection row at the split milepoint. Its new ID is passed
                        // as @PtID to the framework split procedure.
                        var newIDInt = GenerateNewID(transaction, "FW_Intersection", "ID");
                        InsertOrUpdateFW_Intersection(transaction, _FWSegment.PRNo, newIDInt.ToSafeString(), newFromMp_, _FWSegment.FullName);

                        // The split procedure returns the ID of the new framework segment, which
                        // receives all assets beyond the split further down.
                        newFWSegmentID = (int)(DALUtils.Procs.GetScalar(transaction, "dbo.FW_FrameworkSegmentSplit",
                                                                        new object[] { "@ID", this._FWSegment.ID, "@MP", newFromMp_, "@PtID", newIDInt, "@SplitDescription", description }));

                        // Finds a linear pavement marking that strictly straddles the split (BMP <
                        // MP < EMP). A marking that starts or ends exactly at the split is not
                        // split. A null result leaves newLinearPMarkID at 0.
                        object linearPMarkID = DALUtils.Inline.GetScalar(transaction, "SELECT ID FROM dbo.LMARK_LinearSegment WHERE FWSegID=@FWSegID AND BMP<@MP AND EMP>@MP;",
                                                                         new object[] { "@FWSegID", this._FWSegment.ID, "@MP", newFromMp_ });
                        if (linearPMarkID != null)
                            newLinearPMarkID = (int)linearPMarkID;

                        // Splitting the marking here matters: the upper half then starts at the
                        // split and is reassigned by the BMP>=@MP update below.
                        if (newLinearPMarkID > 0)
                        {
                            DALUtils.Procs.GetScalar(transaction, "dbo.LMARK_SegmentSplit",
                                                      new object[] { "@ID", newLinearPMarkID, "@MP", newFromMp_ });
                        }
                                           
                        //Resize sidewalk segment
                        DataTable sidewalks = DALUtils.Inline.GetDataTable(transaction, "SELECT ID, BMP, EMP FROM dbo.Sidewalk WHERE FWSegID=@FWSegID AND BMP<@MP AND EMP>@MP;",
                                                                         new object[] { "@FWSegID", this._FWSegment.ID, "@MP", newFromMp_ });
                        
                        // Each sidewalk straddling the split is cut in two. Example: BMP 1.0, EMP
                        // 1.5, split 1.2. The original becomes 1.0–1.2 with the feet length of 0.2
                        // mi. A copy is made for 1.2–1.5 with the feet length of 0.3 mi. Both IDs
                        // are kept so their shapes can be regenerated.
                        foreach (DataRow sidewalkRow in sidewalks.Rows)
                        {
                            int sidewalkID = (int)sidewalkRow["ID"];
                            decimal sidewalkBMP = (decimal)sidewalkRow["BMP"];
                            decimal sidewalkEMP = (decimal)sidewalkRow["EMP"];
                            int tNewLength = VELVATEC.Roadsoft.Shared.Length.SharedUtilsPCL.Convert.Miles.ToFeet((newFromMp_ - sidewalkBMP));

                            DALUtils.Inline.ExecuteNonQuery(transaction, "UPDATE dbo.Sidewalk SET EMP=@MP, Length=@NewLength WHERE ID = @ID",
                                                                         new object[] { "@ID", sidewalkID, "@NewLength", tNewLength, "@MP", newFromMp_ });
                            tNewLength = VELVATEC.Roadsoft.Shared.Length.SharedUtilsPCL.Convert.Miles.ToFeet((sidewalkEMP - newFromMp_));

                            int newSidewalkID = (int)(DALUtils.Procs.GetScalar(transaction, "dbo.Sidewalk_CopySidewalk",
                                                                 new object[] { "@ID", sidewalkID, "@NewBMP", newFromMp_, "@NewEMP", sidewalkEMP, "@NewLength", tNewLength }));
                            newSidewalkIDs = true;
                            segmentIDs.Add(sidewalkID);
                            segmentIDs.Add(newSidewalkID);
                        }

                        // Moves every asset at or beyond the split to the new segment. Point
                        // assets match on MP, linear ones on BMP, guardrail on RefEndMP, and
                        // network references on MeasurePoint by LinkID. Items exactly at the split
                        // go to the new segment. This must run after the sidewalk copies and
                        // marking split, so that their upper halves, which start at the split, are
                        // moved too.
                        string sql = @"UPDATE dbo.SIGN_Support SET FWSegID=@NewID WHERE FWSegID=@FWSegID AND MP>=@MP; 
                                 UPDATE dbo.TCOUNT_Station SET FWSegID=@NewID WHERE FWSegID=@FWSegID AND MP>=@MP;
                                 UPDATE dbo.SIGNAL_Location SET FWSegID=@NewID WHERE FWSegID=@FWSegID AND MP>=@MP;
                                 UPDATE dbo.LMARK_LinearSegment SET FWSegID=@NewID WHERE FWSegID=@FWSegID AND BMP>=@MP;
                                 UPDATE dbo.CULVERT SET FWSegID=@NewID WHERE FWSegID=@FWSegID AND MP>=@MP;
                                 UPDATE dbo.DRIVEWAY SET FWSegID=@NewID WHERE FWSegID=@FWSegID AND MP>=@MP;
                                 UPDATE dbo.PMARK_Point SET FWSegID=@NewID WHERE FWSegID=@FWSegID AND MP>=@MP;
                                 UPDATE dbo.Sidewalk SET FWSegID = @NewID WHERE FWSegID = @FWSegID AND BMP>= @MP; 
                                 UPDATE dbo.GRAIL SET FWSegID = @NewID WHERE FWSegID = @FWSegID AND RefEndMP>= @MP;
                                 UPDATE [Network].[PointReference] SET LinkID=@NewID WHERE LinkID=@FWSegID AND MeasurePoint>=@MP;
                                 UPDATE dbo.CRASH SET FWSegID=@NewID WHERE FWSegID=@FWSegID AND MP>=@MP;
                                 UPDATE dbo.Bridge SET FWSegID = @NewID WHERE FWSegID = @FWSegID AND MP>= @MP; ";
                        
                        DALUtils.Inline.ExecuteNonQuery(transaction, sql,
                                                                     new object[] { "@FWSegID", this._FWSegment.ID, "@NewID", newFWSegmentID, "@MP", newFromMp_ });
                        // Nothing is persisted until this commit; the map-layer work below depends
                        // on it.
                        transaction.Commit();
                    }
                    catch (Exception ex)
                    {
                        newFWSegmentID = 0;
                        transaction.Rollback();
                        throw new RSSharedException("An exception occurred while splitting segment.", ex);
                    }
                    finally
                    {
                        _SplitDescription = string.Empty;
                        sqlConnection.Close();
                    }
                }
            }

            // Map layers change only when the split produced a new segment ID.
            if (newFWSegmentID > 0)
            {
                //Update/Insert FWSegment Layer
                DRAROVEL_ShapeArc newFWSegShape = (DRAROVEL_ShapeArc)((DRAROVEL_LayerVector)_FWSegLayer.DRAROVELLayer).AddShape(newShape1);
                // The first piece keeps the original segment ID and BMP and ends at the split
                // milepoint.
                newFWSegShape.SetField("ID", this._FWSegment.ID);
                newFWSegShape.SetField("PRNo", this._FWSegment.PRNo);
                newFWSegShape.SetField("BMP", this._FWSegment.BMP);
                newFWSegShape.SetField("EMP", newFromMp_);
                newFWSegShape.SetField("Name", this._FWSegment.FullName);

                DRAROVEL_ShapeArc newFWSegShape2 = (DRAROVEL_ShapeArc)((DRAROVEL_LayerVector)_FWSegLayer.DRAROVELLayer).AddShape(newShape2);
                // The second piece gets the new segment ID and runs from the split milepoint to
                // the original EMP.
                newFWSegShape2.SetField("ID", newFWSegmentID);
                newFWSegShape2.SetField("PRNo", this._FWSegment.PRNo);
                newFWSegShape2.SetField("BMP", newFromMp_);
                newFWSegShape2.SetField("EMP", this._FWSegment.EMP);
                newFWSegShape2.SetField("Name", this._FWSegment.FullName);

                // Saves the framework layer, then the road layer of the current view, before road
                // shapes are regenerated.
                _FWSegLayer.DRAROVELLayer.SaveAll();

                _ViewManager.CurrentView.MapLayers[SharedUtils.GetTatukLayerNameForLayer(RoadsoftLayerType.Road)].DRAROVELLayer.SaveAll();

                // Road shapes are rebuilt for both the original and the new segment.
                List<int> roadSegmentIDs = new List<int>();
                roadSegmentIDs.Add(this._FWSegment.ID);
                roadSegmentIDs.Add(newFWSegmentID);

                if (roadSegmentIDs.Count > 0)
                {
                    RoadShapeCreator shapeCreator;
                    using (var progHelper = new ProgressHelper("Creating Road Shapes"))
                    {
                        // create the shapes in the database
                        shapeCreator = new RoadShapeCreator();
                        // A positive percentage updates the progress display, a negative one hides
                        // it, and zero is ignored.
                        shapeCreator.ShapeCreatorStatusUpdated += (se, ea) =>
                        {
                            if (ea.PctDone > 0)
                            {
                                progHelper.SetMainStatus(ea.PctDone);
                            }
                            else if (ea.PctDone < 0)
                            {
                                progHelper.HideMainProgress();
                            }
                        };
                        shapeCreator.CreateRoadShapes(CoreUtils.GlobalUserInfo.ConnectionInfo, roadSegmentIDs);
                    }
                }

                // Sidewalk shapes are regenerated only if a sidewalk was split; segmentIDs holds
                // both halves of each split sidewalk.
                if (newSidewalkIDs && segmentIDs.Count > 0)
                {
                    SidewalkShapeCreator shapeCreator;
                    using (var progHelper = new ProgressHelper("Creating Sidewalk Shapes"))
                    {
                        // create the shapes in the database
                        shapeCreator = new SidewalkShapeCreator();
                        shapeCreator.ShapeCreatorStatusUpdated += (se, ea) =>
                        {
                            if (ea.PctDone > 0)
                            {
                                progHelper.SetMainStatus(ea.PctDone);
                            }
                            else if (ea.PctDone < 0)
                            {
                                progHelper.HideMainProgress();
                            }
                        };

                        shapeCreator.CreateShapes(CoreUtils.GlobalUserInfo.ConnectionInfo, segmentIDs);
                    }
                }

                // The progress helper is shown either way, but linear marking shapes are rebuilt
                // for both segments only when a marking was split.
                using (var progHelper = new ProgressHelper("Creating Linear Pavement Marking Shapes"))
                {
                    if (newLinearPMarkID > 0)
                    {
                        CreateLinearPMarkShapes(this._FWSegment.ID);
                        CreateLinearPMarkShapes(newFWSegmentID);
                    }
                }
                // Records that the map was edited.
                _EditsOccured = true;
            }
            // Redraws and ends the edit whether or not a new segment was created.
            _Viewer.InvalidateExtent(_Viewer.VisibleExtent);
            EndEdit();
        }

        /// <summary>
        /// Button visibility follows enable, but whether each button is enabled depends on _InEdit
        /// or _PickNewShape. The flow layout panel is enabled only while these controls are hidden.
        /// </summary>
        private void ToggleControls(bool enable)
        {
            _UndoButton.Visible = enable;
            _RedoButton.Visible = enable;
            _DeleteShapeButton.Visible = enable;
            _NewPRButton.Visible = enable;
            _SetPRButton.Visible = enable;
            _MergeShapeButton.Visible = enable;
            _ChangeWindingButton.Visible = enable;
            _ToolStrip1.Visible = enable;
            _ToolStrip2.Visible = enable;
            _SaveMapButton.Visible = enable;
            _CancelMapButton.Visible = enable;

            _UndoButton.Enabled = _InEdit;
            _RedoButton.Enabled = _InEdit;
            _DeleteShapeButton.Enabled = _PickNewShape;
            _NewPRButton.Enabled = _PickNewShape;
            _SetPRButton.Enabled = _PickNewShape;
            _MergeShapeButton.Enabled = _PickNewShape;
            _ChangeWindingButton.Enabled = _InEdit;
            _SaveMapButton.Enabled = _InEdit;
            _FlowLayoutPanel.Enabled = !enable; 

        }

        /// <summary>
        /// Does nothing on an empty viewer. Otherwise halves the zoom value under a wait cursor.
        /// The previous cursor is restored in finally, even if the zoom throws.
        /// </summary>
        private void ZoomOut()
        {
            if (_Viewer.IsEmpty)
            {
                return;
            }

            var cur = this.Cursor;
            try
            {
                this.Cursor = Cursors.WaitCursor;
                _Viewer.Zoom = _Viewer.Zoom / 2;
            }
            finally
            {
                this.Cursor = cur;
            }
        }

        /// <summary>
        /// Does nothing on an empty viewer. Otherwise shows the full extent, restoring the previous
        /// cursor afterwards as ZoomOut does.
        /// </summary>
        private void ZoomtoFullExtent()
        {
            if (_Viewer.IsEmpty)
            {
                return;
            }

            var cur = this.Cursor;
            try
            {
                this.Cursor = Cursors.WaitCursor;
                _Viewer.FullExtent();
            }
            finally
            {
                this.Cursor = cur;
            }
        }

        #endregion
        /// <summary>
        /// Builds shapes for assets of the given layer type that lie on a framework segment shape
        /// but have no shape of their own. Each query uses a LEFT JOIN with ID IS NULL for this and
        /// orders rows by segment UID and MP. Culverts, point markings, counts and signals are
        /// drawn on the centerline with no offset.
        /// </summary>
        public void CreatePointShapes(RoadsoftLayerType rsLayerType)
        {
            string tatukLayerName = SharedUtils.GetTatukLayerNameForLayer(rsLayerType);

            string sql = string.Empty;

            bool useLine = false;

            double jogAmt = 0;

            if (rsLayerType == RoadsoftLayerType.Culvert)
            {
                sql = @"SELECT z.Abbreviation as Label, shp.UID, s.ID, s.MP, 0 as RSside
                        FROM dbo.CULVERT s
	                        INNER JOIN dbo.zlkCULV_Type z ON s.Type=z.Code
                           INNER JOIN RSUser.TTK_FWSeg_FEA shp ON s.FWSegID = shp.ID
                           LEFT JOIN RSUser.TTK_Culvert_FEA ptshp ON s.ID=ptshp.ID 
                        WHERE ptshp.ID IS NULL
                        ORDER BY shp.UID, s.MP";
            }
            else if (rsLayerType == RoadsoftLayerType.Driveway)
            {
                // Driveways become short arcs from the centerline to a point 25 units to one side,
                // depending on RSside.
                jogAmt = 25;
                useLine = true;
                sql = @"SELECT d.sDesc AS Label, shp.UID, d.ID, d.MP, d.RSside
                        FROM dbo.DRIVEWAY d
                           INNER JOIN RSUser.TTK_FWSeg_FEA shp ON d.FWSegID = shp.ID
                           LEFT JOIN RSUser.TTK_Driveway_FEA tShp ON d.ID = tShp.ID
                        WHERE tShp.ID IS NULL
                        ORDER BY shp.UID, d.MP";
            }
            else if (rsLayerType == RoadsoftLayerType.PointPavementMarking)
            {
                sql = @"SELECT z.Abbreviation as Label, shp.UID, s.ID, s.MP, 0 as RSside
                        FROM dbo.PMARK_Point s
	                        INNER JOIN dbo.zlkPMARK_PointType z ON s.MarkType=z.Code
                           INNER JOIN RSUser.TTK_FWSeg_FEA shp ON s.FWSegID = shp.ID
                           LEFT JOIN RSUser.TTK_PMarkP_FEA ptshp ON s.ID=ptshp.ID 
                        WHERE ptshp.ID Is Null
                        ORDER BY shp.UID, s.MP";
            }
            else if (rsLayerType == RoadsoftLayerType.Sign)
            {
                // Signs are placed 5 units off the centerline on the side given by RSside. A temp
                // table gathers each support's MUTCD codes into one comma-separated label: FOR XML
                // PATH joins ",A,B" and stuff removes the leading comma, giving "A,B".
                jogAmt = 5;
                sql = @"CREATE TABLE #codes (ID INTEGER NOT NULL PRIMARY KEY, MUTCD varchar(max));" + Environment.NewLine +
                      @"INSERT INTO #codes SELECT DISTINCT s.SupportID, stuff((SELECT CAST(',' + MMUTCD AS VARCHAR(MAX)) FROM dbo.SIGN WHERE (SIGN.SupportID = s.SupportID) FOR XML PATH ('')), 1,1,'') as signsMUTCD FROM dbo.Sign s;" +
                      Environment.NewLine +
                      @"   SELECT #codes.MUTCD as Label, shp.UID, s.ID, s.MP, s.RSside FROM dbo.SIGN_Support s INNER JOIN RSUser.TTK_FWSeg_FEA shp ON s.FWSegID=shp.ID LEFT JOIN #codes ON s.ID=#codes.ID LEFT JOIN RSUser.TTK_Sign_FEA sShp ON s.ID=sShp.ID WHERE sShp.ID IS NULL ORDER BY shp.UID, s.MP";
            }
            else if (rsLayerType == RoadsoftLayerType.TrafficCount)
            {
                sql = @"SELECT t.UserStationID AS Label, shp.UID, t.ID, t.MP, 0 as RSside
                        FROM dbo.TCOUNT_Station t
                           INNER JOIN RSUser.TTK_FWSeg_FEA shp ON t.FWSegID = shp.ID
                           LEFT JOIN RSUser.TTK_TrafficCount_FEA tShp ON t.ID = tShp.ID
                        WHERE tShp.ID IS NULL
                        ORDER BY shp.UID, t.MP";
            }
            else if (rsLayerType == RoadsoftLayerType.TrafficSignal)
            {
                sql = @"SELECT t.AgencyID AS Label, shp.UID, t.ID, t.MP, 0 as RSside
                        FROM dbo.SIGNAL_Location t
                           INNER JOIN RSUser.TTK_FWSeg_FEA shp ON t.FWSegID = shp.ID
                           LEFT JOIN RSUser.TTK_TrafficSignal_FEA tShp ON t.ID = tShp.ID
                        WHERE tShp.ID IS NULL
                        ORDER BY shp.UID, t.MP";
            }

            using (var fwSegLayer = VELVATEC.Tatuk.SqlMapLayer.Load(CoreUtils.GlobalUserInfo.ConnectionInfo, SharedUtils.GetTatukLayerNameForLayer(RoadsoftLayerType.FrameworkSegment)))
            using (var pointLayer = VELVATEC.Tatuk.SqlMapLayer.Load(CoreUtils.GlobalUserInfo.ConnectionInfo, tatukLayerName))
            using (var dataTable = DALUtils.Inline.GetDataTable(CoreUtils.GlobalUserInfo.ConnectionInfo, sql))
            {
                // With no rows there is nothing to draw; the using blocks still dispose both
                // layers.
                if (dataTable.Rows.Count == 0)
                    return;

                double lastMP = -1;
                
                double fromMP = 0;
                double toMP = 0;

                DRAROVEL_Point pt = new DRAROVEL_Point();
                DRAROVEL_Point ptL = new DRAROVEL_Point();
                DRAROVEL_Point ptR = new DRAROVEL_Point();
              
                DRAROVEL_LayerVector fromlayer = fwSegLayer.DRAROVELLayer as DRAROVEL_LayerVector;
                DRAROVEL_LayerVector tolayer = pointLayer.DRAROVELLayer as DRAROVEL_LayerVector;
              
                // Distinct segment UIDs that have pending assets; the loop over framework shapes
                // skips every other shape.
                List<int> segmentIDs = dataTable.AsEnumerable().Select(row => (int)row["UID"]).Distinct().ToList();
                
                foreach (DRAROVEL_Shape shp in fromlayer.Loop())
                {
                    int uid = (int)shp.Uid;

                    if (!segmentIDs.Contains(uid))
                        continue;

                    // The segment's milepoint range maps asset milepoints onto its shape length.
                    fromMP = Double.Parse(shp.GetField("Bmp").ToString());
                    toMP = Double.Parse(shp.GetField("Emp").ToString());
              
                    DataRow[] dr = dataTable.Select("UID=" + uid);
                    // Resets the cache per segment, so points computed on one shape are never
                    // reused on the next.
                    lastMP = -1;

                    foreach (DataRow row in dr)
                    {
                        int ID = (int)row["ID"];
                        string label = row["Label"].ToSafeString();

                        double MP = Double.Parse(row["MP"].ToString());
                        short rsSide = Int16.Parse(row["RSside"].ToString());

                        // Rows with the same MP as the previous row reuse the three computed
                        // points. Assets at one location share a position.
                        if (MP != lastMP)
                        {
                            lastMP = MP;

                            // Example: BMP 2.0, EMP 3.0, MP 2.25 gives frac 0.25, so the point is
                            // a quarter of the shape length along it. Values above 1 are capped,
                            // so an MP past EMP lands at the shape's end.
                            double frac = ((MP - fromMP) / (toMP - fromMP));

                            if (frac > 1) frac = 1;

                            // The second argument is a side offset: 0 for the centerline point,
                            // -jogAmt and +jogAmt for the left and right points. With jogAmt 0 all
                            // three coincide.
                            pt = ((DRAROVEL_ShapeArc)shp).GetPointOnLine(frac * shp.Length(), 0);
                            ptL = ((DRAROVEL_ShapeArc)shp).GetPointOnLine(frac * shp.Length(), -jogAmt);
                            ptR = ((DRAROVEL_ShapeArc)shp).GetPointOnLine(frac * shp.Length(), jogAmt);
                        }
                    
                        if (!useLine)
                        {
                            DRAROVEL_Shape shape = tolayer.CreateShape(DRAROVEL_ShapeType.Point);
                            shape.Lock(DRAROVEL_Lock.Extent);
                            shape.AddPart();

                            // RSside -1, 0 and 1 choose the left, centre and right point; any
                            // other value adds no point.
                            switch (rsSide)
                            {
                                case -1: shape.AddPoint(ptL); break;
                                case 0: shape.AddPoint(pt); break;
                                case 1: shape.AddPoint(ptR); break;
                            }

                            shape.Unlock();
                            shape.SetField("ID", ID);
                            // Label is written only when the target layer has a Label field.
                            if (tolayer.FindField("Label") >= 0)
                                shape.SetField("Label", label);
                        }                    
                        else
                        {
                            DRAROVEL_Shape shape = tolayer.CreateShape(DRAROVEL_ShapeType.Arc);
                            shape.Lock(DRAROVEL_Lock.Extent);
                            shape.AddPart();
                            // The arc always starts on the centerline. For side -1 or 1 it ends at
                            // the offset point; any other side adds no second point.
                            shape.AddPoint(pt);

                            switch (rsSide)
                            {
                                case -1: shape.AddPoint(ptL); break;
                                case 1: shape.AddPoint(ptR); break;
                            }

                            shape.Unlock();
                            shape.SetField("ID", ID );
                            if (tolayer.FindField("Label") >= 0)
                                shape.SetField("Label", label);
                        }
                    }                    
                }

                // All created shapes are persisted in one save after every segment has been
                // processed.
                tolayer.SaveAll();
            }
        }
    }
}
