/*
 * Builds the map and "traveler" displays for the guardrail edit form. SetupScratchMap creates the
 * scratch layers on _Map. The Traveler_ methods each rebuild one named vector layer in _Traveler,
 * and they draw positions along the route as y coordinates converted from miles through
 * Traveler_MilesToTool. Traveler_AddIntersections looks up intersection names in the database and
 * walks the ordered segments from both ends, filling _BottomEmp, _TopEmp and _TopBmp when they are
 * 0. Traveler_AddGuardrail compares _BottomMP and _TopMP against these shared fields, and
 * Traveler_AddGuidelines fixes _GuidelineInterval from _MaxLength on first use.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Data;
using System.Data.SqlClient;
using System.Windows.Forms;
using System.Linq;

using LorlaRel.RENNORIX;
using VELVATEC.Common.DB;
using VELVATEC.Roadsoft.Core;
using VELVATEC.Tatuk;
using DALRINOR.Entity.Storage.TSQL;


namespace VELVATEC.Roadsoft.Guardrail
{
    internal partial class AddEditGuardrailForm : VELVATEC.Roadsoft.Shared.RSLDCBaseForm
    {
        #region " Private Methods "
        /// <summary>
        /// Creates five scratch layers in order: segment labels, road labels, guardrail, selection
        /// and intersection points. Each is added to _Map before its style is set, and these fields
        /// are what later code draws into.
        /// </summary>
        private void SetupScratchMap()
        {
            this._FWSegLayer = new ScratchMapLayer();
            this._FWSegLayer.AddLayerToViewer(this._Map);
            // Labels come from each shape's "Name" field, drawn along the line, with duplicate
            // labels turned off.
            this._FWSegLayer.VectorParameters.Labels.Field = "Name";

            this._FWSegLayer.VectorParameters.Labels.Alignment = DRAROVEL_LabelAlignment.LeftMiddle;
            this._FWSegLayer.VectorParameters.Labels.Position = DRAROVEL_LabelPosition.AlongLine;

            this._FWSegLayer.VectorParameters.Labels.Color = this._FWSegLayer.VectorParameters.Labels.FontColor = System.Drawing.Color.Black;
            // One 12-point font is built from the layer's existing font family and shared by both
            // labelled layers.
            Font f1 = new Font(this._FWSegLayer.VectorParameters.Labels.Font.FontFamily, 12.0F);

            this._FWSegLayer.VectorParameters.Labels.Font = f1;

            this._FWSegLayer.VectorParameters.Labels.Visible = true;
            this._FWSegLayer.VectorParameters.Labels.Duplicates = false;

            // Set up like the segment layer above, with the same label field, placement and shared
            // font.
            this._RoadSegLayer = new ScratchMapLayer();
            this._RoadSegLayer.AddLayerToViewer(this._Map);
            this._RoadSegLayer.VectorParameters.Labels.Field = "Name";

            this._RoadSegLayer.VectorParameters.Labels.Alignment = DRAROVEL_LabelAlignment.LeftMiddle;
            this._RoadSegLayer.VectorParameters.Labels.Position = DRAROVEL_LabelPosition.AlongLine;

            this._RoadSegLayer.VectorParameters.Labels.Color = this._FWSegLayer.VectorParameters.Labels.FontColor = System.Drawing.Color.Black;

            this._RoadSegLayer.VectorParameters.Labels.Font = f1;
            this._RoadSegLayer.VectorParameters.Labels.Visible = true;
            this._RoadSegLayer.VectorParameters.Labels.Duplicates = false;

            this._GrailLayer = new ScratchMapLayer();
            this._GrailLayer.AddLayerToViewer(this._Map);
            this._GrailLayer.VectorParameters.Line.Width = -3;

            // The selection line uses the same orange as the guardrail's middle arc in
            // Traveler_AddGuardrail, with a white outline.
            this._SelectionLayer = new ScratchMapLayer();
            this._SelectionLayer.AddLayerToViewer(this._Map);
            this._SelectionLayer.VectorParameters.Line.Color = System.Drawing.Color.FromArgb(213, 94, 0);
            this._SelectionLayer.VectorParameters.Line.Width = -3;
            this._SelectionLayer.VectorParameters.Line.OutlineWidth = -1;
            this._SelectionLayer.VectorParameters.Line.OutlineColor = System.Drawing.Color.White;

            // The intersection layer draws points as green circles with a black outline.
            this._IntLayer = new ScratchMapLayer();
            this._IntLayer.AddLayerToViewer(this._Map);
            this._IntLayer.VectorParameters.Point.Color = System.Drawing.Color.Green;
            this._IntLayer.VectorParameters.Point.Style = PointStyle.Circle;
            this._IntLayer.VectorParameters.Point.Size = -15;
            this._IntLayer.VectorParameters.Point.OutlineColor = System.Drawing.Color.Black;
            this._IntLayer.VectorParameters.Point.OutlineWidth = -1;
            // A 40-character "PtID" text field, the same width as the PTID column in the temp
            // table used by Traveler_AddIntersections.
            this._IntLayer.DRAROVELLayer.AddField("PtID", DRAROVEL_FieldType.String, 40, 0);


        }
        /// <summary>
        /// Rebuilds the "Guardrail" traveler layer as a vertical line at x = 0. A gold arc runs
        /// below _BottomMP, an orange arc runs up to _TopMP, and a gold arc runs above it. Side
        /// lines are then added by Traveler_AddSidelines.
        /// </summary>
        private void Traveler_AddGuardrail()
        {
            // An existing layer of the same name is deleted first, so repeated calls replace the
            // drawing instead of stacking copies.
            if (this._Traveler.Get("Guardrail") != null)
            {
                this._Traveler.Delete("Guardrail");
            }

            DRAROVEL_Extent l_extent = DRAROVEL_Utils.GisExtent(-3000, -3000, 3000, 103000);
            DRAROVEL_LayerVector l_gailwayLayer = new DRAROVEL_LayerVector();
            l_gailwayLayer.Name = "Guardrail";
            l_gailwayLayer.Extent = l_extent;
            this._Traveler.Add(l_gailwayLayer);
            l_gailwayLayer.AddField("label", DRAROVEL_FieldType.String, 255, 0);
            // Moving to Items.Count places the new layer at the last position in the traveler's
            // layer list.
            l_gailwayLayer.Move(this._Traveler.Items.Count);


            #region Bookends
            //add bookends at ends
            this._TravelerTopGrailPoint = (DRAROVEL_ShapePoint)l_gailwayLayer.CreateShape(DRAROVEL_ShapeType.Point);
            // Point shapes at the top and bottom mile points, each with a marker size of 0.
            this._TravelerTopGrailPoint.AddPart();
            this._TravelerTopGrailPoint.AddPoint(DRAROVEL_Utils.GisPoint(0, this.Traveler_MilesToTool(this._TopMP)));
            this._TravelerTopGrailPoint.Params.Marker.Size = 0;

            this._TravelerBottomGrailPoint = (DRAROVEL_ShapePoint)l_gailwayLayer.CreateShape(DRAROVEL_ShapeType.Point);
            this._TravelerBottomGrailPoint.AddPart();
            this._TravelerBottomGrailPoint.AddPoint(DRAROVEL_Utils.GisPoint(0, this.Traveler_MilesToTool(this._BottomMP)));
            this._TravelerBottomGrailPoint.Params.Marker.Size = 0;
            #endregion Bookends

            // Carries the y coordinate where the previous arc ended, so each arc starts where the
            // last one stopped.
            double l_lastOffset = 0;
            #region "Bottom Segment"
            // The lower gold arc is drawn only when _BottomMP lies above _BottomBmp. When it is
            // skipped, l_lastOffset stays 0 and the orange arc below starts at 0, not at
            // _BottomMP.
            if (this._BottomMP > this._BottomBmp)
            {
                //bottom invisible segment
                DRAROVEL_Shape l_vectorSegment;
                l_vectorSegment = l_gailwayLayer.CreateShape(DRAROVEL_ShapeType.Arc);
                l_vectorSegment.AddPart();
                l_vectorSegment.AddPoint(DRAROVEL_Utils.GisPoint(0, 0));
                l_lastOffset = this.Traveler_MilesToTool(this._BottomMP);
                l_vectorSegment.AddPoint(DRAROVEL_Utils.GisPoint(0, l_lastOffset));
                l_vectorSegment.Params.Line.Width = -2;
                l_vectorSegment.Params.Line.Color = Color.Gold;
            }

            //middle visible segment
            DRAROVEL_Shape l_vectorSegment2;
            // The orange arc ends at _TopMP, and l_lastOffset is updated to that point so the top
            // arc can continue from it.
            l_vectorSegment2 = l_gailwayLayer.CreateShape(DRAROVEL_ShapeType.Arc);
            l_vectorSegment2.AddPart();
            l_vectorSegment2.AddPoint(DRAROVEL_Utils.GisPoint(0, l_lastOffset));
            l_lastOffset = this.Traveler_MilesToTool(this._TopMP);
            l_vectorSegment2.AddPoint(DRAROVEL_Utils.GisPoint(0, l_lastOffset));
            l_vectorSegment2.Params.Line.Width = -3;
            l_vectorSegment2.Params.Line.Color = System.Drawing.Color.FromArgb(213, 94, 0);

            // The upper gold arc is drawn only when _TopMP is below _TopEmp. It runs from _TopMP
            // to _MaxLength.
            if (this._TopMP < this._TopEmp)
            {
                //top invisible segment
                DRAROVEL_Shape l_vectorSegment3;
                l_vectorSegment3 = l_gailwayLayer.CreateShape(DRAROVEL_ShapeType.Arc);
                l_vectorSegment3.AddPart();
                l_vectorSegment3.AddPoint(DRAROVEL_Utils.GisPoint(0, l_lastOffset));
                l_lastOffset = this.Traveler_MilesToTool((Decimal)this._MaxLength);
                l_vectorSegment3.AddPoint(DRAROVEL_Utils.GisPoint(0, l_lastOffset));
                l_vectorSegment3.Params.Line.Width = -2;
                l_vectorSegment3.Params.Line.Color = Color.Gold;
            }
            #endregion Length Segment
            this.Traveler_AddSidelines();

        }
        /// <summary>
        /// Rebuilds the "GUIDES" layer as dashed gray horizontal lines spanning the full x extent,
        /// one per _GuidelineInterval miles from 0 up to _MaxLength.
        /// </summary>
        private void Traveler_AddGuidelines()
        {
            if (this._Traveler.Get("GUIDES") != null)
            {
                this._Traveler.Delete("GUIDES");
            }
            DRAROVEL_Extent l_extent = DRAROVEL_Utils.GisExtent(0, -3000, 48000, 103000);

            DRAROVEL_LayerVector l_guideLayer = new DRAROVEL_LayerVector();
            l_guideLayer.Name = "GUIDES";
            l_guideLayer.Extent = l_extent;
            this._Traveler.Add(l_guideLayer);
            l_guideLayer.Move(this._Traveler.Items.Count);
            // Each guide line stores its converted y coordinate in the "offset" field.
            l_guideLayer.AddField("offset", DRAROVEL_FieldType.Number, 4, 3);

            // The value -1 means the interval has not been chosen yet. Once it is picked it is
            // written back to the field, so later calls reuse it even if _MaxLength changes.
            if (this._GuidelineInterval == -1)
            {
                //compute automatically
                if (this._MaxLength >= 0 && this._MaxLength <= 1.1)
                {
                    this._GuidelineInterval = 0.1M;
                }
                else if (this._MaxLength > 1.1 && this._MaxLength <= 3)
                {
                    this._GuidelineInterval = 0.25M;
                }
                else if (this._MaxLength > 3 && this._MaxLength <= 7.5)
                {
                    this._GuidelineInterval = 0.50M;
                }
                else if (this._MaxLength > 7.5 & this._MaxLength <= 10)
                {
                    this._GuidelineInterval = 0.75M;
                }
                else if (this._MaxLength > 10 && this._MaxLength <= 15)
                {
                    this._GuidelineInterval = 1;
                }
                else //all else at 2 int
                {
                    // Lengths above 15 get a 2-mile interval, and so does a negative _MaxLength,
                    // since it matches none of the ranges above.
                    this._GuidelineInterval = 2;
                }

            }

            // An interval of 0, or any negative value other than -1, draws no guide lines.
            if (this._GuidelineInterval > 0)
            {
                double l_offset = 0;
                // The loop stops before _MaxLength itself. For example, _MaxLength 2.0 gives an
                // interval of 0.25 and lines at 0, 0.25, and so on up to 1.75, which is 8 lines.
                while (l_offset < this._MaxLength)
                {
                    double l_os = this.Traveler_MilesToTool((Decimal)l_offset);
                    DRAROVEL_ShapeArc lshpArc = (DRAROVEL_ShapeArc)l_guideLayer.CreateShape(DRAROVEL_ShapeType.Arc);
                    lshpArc.AddPart();
                    lshpArc.AddPoint(DRAROVEL_Utils.GisPoint(l_guideLayer.Extent.XMin, l_os));
                    lshpArc.AddPoint(DRAROVEL_Utils.GisPoint(l_guideLayer.Extent.XMax, l_os));
                    lshpArc.SetField("offset", l_os);
                    lshpArc.Params.Line.Width = -1;
                    lshpArc.Params.Line.Style = DRAROVEL_PenStyle.Dash;
                    lshpArc.Params.Line.Color = System.Drawing.Color.Gray;

                    l_offset += (Double)this._GuidelineInterval;
                }
            }

        }

        /// <summary>
        /// Rebuilds the "INTS" layer. It fetches names and types for every point touched by the
        /// ordered segments and draws a labelled line at each segment end. Walking from the bottom
        /// sets _BottomEmp, and walking from the top sets _TopEmp and _TopBmp, each only while it
        /// is still 0.
        /// </summary>
        private void Traveler_AddIntersections()
        {
            if (this._Traveler.Get("INTS") != null)
            {
                this._Traveler.Delete("INTS");
            }

            DRAROVEL_Extent l_extent = DRAROVEL_Utils.GisExtent(0, -3000, 48000, 103000);

            DRAROVEL_LayerVector l_intsLayer = new DRAROVEL_LayerVector();
            l_intsLayer.Name = "INTS";
            l_intsLayer.Extent = l_extent;
            this._Traveler.Add(l_intsLayer);
            l_intsLayer.AddField("Name", DRAROVEL_FieldType.String, 255, 0);

            //get the intersection names
            this._IntersectionInfoList = new Dictionary<string, IntInfo>();
            // A DataTable of (idx, PTID) rows is bulk-copied to the server. idx records the order
            // each point was first seen, and l_ptIdList stops the same point from being added
            // twice.
            using (DataTable l_intIdList = new DataTable())
            {
                l_intIdList.Columns.Add(new DataColumn("idx", typeof(int)));
                l_intIdList.Columns.Add(new DataColumn("PTID", typeof(string)));
                List<string> l_ptIdList = new List<string>();
                //add the first pointid
                int l_intIdIdx = 1;
                // _FirstPointID always takes idx 1.
                DataRow l_dr = l_intIdList.NewRow();
                l_dr["idx"] = l_intIdIdx;
                l_dr["PTID"] = this._FirstPointID;
                l_intIdList.Rows.Add(l_dr);
                l_ptIdList.Add(this._FirstPointID);

                //add the rest
                for (int l_segIdx = 1; l_segIdx < this._FWSegListOrdered.Count; l_segIdx++)
                {
                    // The loop starts at segment index 1, and adds each segment's Bpt and then its
                    // Ept the first time either appears.
                    FWSeg l_seg = this._FWSegListOrdered[l_segIdx];
                    if (!l_ptIdList.Contains(l_seg.Bpt))
                    {
                        l_intIdIdx++;
                        l_dr = l_intIdList.NewRow();
                        l_dr["idx"] = l_intIdIdx;
                        l_dr["PTID"] = l_seg.Bpt;
                        l_intIdList.Rows.Add(l_dr);
                        l_ptIdList.Add(l_seg.Bpt);

                    }
                    if (!l_ptIdList.Contains(l_seg.Ept))
                    {
                        l_intIdIdx++;
                        l_dr = l_intIdList.NewRow();
                        l_dr["idx"] = l_intIdIdx;
                        l_dr["PTID"] = l_seg.Ept;
                        l_intIdList.Rows.Add(l_dr);
                        l_ptIdList.Add(l_seg.Ept);

                    }
                }

                //do the rial guardrail endpts
                if (!l_ptIdList.Contains(this._EndPointIDs[0]))
                {
                    // The two guardrail end points are added if they were not seen yet. They are
                    // not put into l_ptIdList.
                    l_intIdIdx++;
                    l_dr = l_intIdList.NewRow();
                    l_dr["idx"] = l_intIdIdx;
                    l_dr["PTID"] = this._EndPointIDs[0];
                    l_intIdList.Rows.Add(l_dr);
                }
                if (!l_ptIdList.Contains(this._EndPointIDs[1]))
                {
                    l_intIdIdx++;
                    l_dr = l_intIdList.NewRow();
                    l_dr["idx"] = l_intIdIdx;
                    l_dr["PTID"] = this._EndPointIDs[1];
                    l_intIdList.Rows.Add(l_dr);
                }

                // The connection string comes from the global user's SQL Server connection info,
                // so the cast fails for any other connection type.
                using (SqlConnection l_conn = new SqlConnection(((SqlServerConnectionInfo)CoreUtils.GlobalUserInfo.ConnectionInfo).ADONETConnectionString))
                {
                    l_conn.Open();
                    // The temp table, bulk copy and query all run on one connection and
                    // transaction, because a #temp table exists only in the session that created
                    // it.
                    using (SqlTransaction l_trans = l_conn.BeginTransaction())
                    {
                        //create temp table on server
                        DALUtils.Inline.ExecuteNonQuery(l_trans, "CREATE TABLE #ptids (idx int NOT NULL PRIMARY KEY, PTID varchar(40) NOT NULL)");

                        //bulk insert into temp table
                        SqlBulkCopy l_bulkCopy = new SqlBulkCopy(l_conn, SqlBulkCopyOptions.Default, l_trans);
                        // Passing the open transaction to SqlBulkCopy is required, since the
                        // connection already has an active transaction.
                        l_bulkCopy.DestinationTableName = "#ptids";
                        l_bulkCopy.WriteToServer(l_intIdList);

                        //select ptids back out
                        using (DataTable l_dt = DALUtils.Inline.GetDataTable(l_trans, "SELECT DISTINCT #ptids.idx, #ptids.PTID, f.Name, f.PtType FROM #ptids INNER JOIN dbo.FW_Intersection f ON #ptIDs.PTID=f.PtID ORDER BY #ptids.idx"))
                        {
                            // The inner join drops any PTID with no FW_Intersection row, so that
                            // point has no dictionary entry. Any later lookup of it in the walks
                            // below throws KeyNotFoundException.
                            foreach (DataRow l_row in l_dt.Rows)
                            {
                                string l_ptid = l_row["PTID"].ToString();
                                // The (byte) unboxing needs PtType to come back as a byte, which
                                // is how ADO.NET returns a SQL tinyint column.
                                this._IntersectionInfoList.Add(l_ptid, new IntInfo(l_row["PTID"].ToString(), l_row["Name"].ToString(), (byte)l_row["PtType"]));
                            }
                        }

                        //commit transaction
                        l_trans.Commit();
                    }
                    l_conn.Close();
                }
            }

            #region Zip from the bottom
            // l_offset keeps a running total in miles of segment lengths, and l_currPtID holds the
            // point reached so far.
            int l_count = 0;
            Decimal l_offset = 0;
            string l_currPtID = string.Empty;
            foreach (FWSeg l_seg in this._FWSegListOrdered)
            {
                double l_os = 0;
                l_count++;
                // Only the first segment decides where the walk starts. The start is whichever of
                // its ends is a guardrail end point, or Ept if neither is.
                if (l_count == 1)
                {
                    if (this._EndPointIDs.Contains(l_seg.Bpt))
                    {
                        l_currPtID = l_seg.Bpt;
                    }
                    else
                    {
                        l_currPtID = l_seg.Ept;
                    }

                    l_os = this.Traveler_MilesToTool(l_offset);
                    DRAROVEL_ShapeArc lshpArc = (DRAROVEL_ShapeArc)l_intsLayer.CreateShape(DRAROVEL_ShapeType.Arc);
                    lshpArc.AddPart();
                    lshpArc.AddPoint(DRAROVEL_Utils.GisPoint(l_intsLayer.Extent.XMin, l_os));
                    lshpArc.AddPoint(DRAROVEL_Utils.GisPoint(l_intsLayer.Extent.XMax, l_os));
                    lshpArc.SetField("Name", this._IntersectionInfoList[l_currPtID].Name);
                    lshpArc.Params.Line.Width = -1;
                    lshpArc.Params.Line.Color = System.Drawing.Color.FromArgb(100, 100, 100);
                    lshpArc.Params.Labels.Value = this._IntersectionInfoList[l_currPtID].Name;
                    lshpArc.Params.Labels.Allocator = true;
                    lshpArc.Params.Labels.Alignment = DRAROVEL_LabelAlignment.LeftMiddle;
                    lshpArc.Params.Labels.Color = System.Drawing.Color.Black;
                }

                #region Bottom End
                // The walk moves to the segment's other end. This assumes l_currPtID is one of its
                // two ends; any other value goes to Bpt.
                if (l_currPtID == l_seg.Bpt)
                {
                    l_currPtID = l_seg.Ept;
                }
                else
                {
                    l_currPtID = l_seg.Bpt;
                }

                // With lengths 0.3, 0.5 and 0.2, the labelled lines fall at 0 (drawn above), 0.3,
                // 0.8 and 1.0.
                l_offset = l_offset + l_seg.Length;

                l_os = this.Traveler_MilesToTool(l_offset);
                DRAROVEL_ShapeArc lshpArc2 = (DRAROVEL_ShapeArc)l_intsLayer.CreateShape(DRAROVEL_ShapeType.Arc);
                lshpArc2.AddPart();
                lshpArc2.AddPoint(DRAROVEL_Utils.GisPoint(l_intsLayer.Extent.XMin, l_os));
                lshpArc2.AddPoint(DRAROVEL_Utils.GisPoint(l_intsLayer.Extent.XMax, l_os));
                lshpArc2.SetField("Name", this._IntersectionInfoList[l_currPtID].Name);
                lshpArc2.Params.Line.Width = -1;
                lshpArc2.Params.Line.Color = System.Drawing.Color.FromArgb(100, 100, 100);
                lshpArc2.Params.Labels.Value = this._IntersectionInfoList[l_currPtID].Name;
                lshpArc2.Params.Labels.Allocator = true;
                lshpArc2.Params.Labels.Alignment = DRAROVEL_LabelAlignment.LeftMiddle;
                lshpArc2.Params.Labels.Color = System.Drawing.Color.Black;

                // _BottomEmp is set to the offset of the first migratable point reached from the
                // bottom, and only while it is still 0.
                if (this._BottomEmp == 0)
                {
                    if (this._IntersectionInfoList[l_currPtID].IsMigratablePoint) { this._BottomEmp = l_offset; }
                }

                #endregion
            }

            #endregion

            #region Zip from the TOP
            // This walk starts with l_offset at the total length left by the bottom walk, and
            // subtracts each segment's length while stepping down the list in reverse.
            for (int i = this._FWSegListOrdered.Count - 1; i >= 0; i--)
            {
                FWSeg l_seg = this._FWSegListOrdered[i];

                #region Top End
                // When _TopEmp is 0, it is set to the total length, and the start is re-chosen as
                // the last segment's guardrail end. Otherwise l_currPtID keeps the point where the
                // bottom walk ended.
                if (this._TopEmp == 0)
                {
                    this._TopEmp = l_offset;

                    if (this._EndPointIDs.Contains(l_seg.Bpt))
                    {
                        l_currPtID = l_seg.Bpt;
                    }
                    else
                    {
                        l_currPtID = l_seg.Ept;
                    }
                }

                // Moving to the segment's other end, as in the bottom walk.
                if (l_currPtID == l_seg.Bpt)
                {
                    l_currPtID = l_seg.Ept;
                }
                else
                {
                    l_currPtID = l_seg.Bpt;
                }
                l_offset = l_offset - l_seg.Length;
                // _TopBmp takes the offset of the first migratable point found from the top, and
                // the loop then breaks. If _TopBmp is already nonzero, the loop runs through every
                // segment without changing any field.
                if (this._TopBmp == 0)
                {
                    if (this._IntersectionInfoList[l_currPtID].IsMigratablePoint) { this._TopBmp = l_offset; break; }
                }

                #endregion
            }
            #endregion
        }



        #endregion //private methods
    }
}
