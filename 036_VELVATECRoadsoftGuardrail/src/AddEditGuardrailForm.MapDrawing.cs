/*
 * Builds the map graphics for a guardrail being added or edited, and switches the form's length
 * fields between feet and miles. GetFWSegListForExistingGuardrail fills _FWSegIDs for an existing
 * guardrail by finding a shortest path between its start and departing segments.
 * DrawSelectedRoadShapes copies those framework segment shapes into the road layer and _SegShapes,
 * adding up _MaxLength and the combined extent. GetEndPointIDs finds the chain's loose ends from
 * _FWSegTable. DrawOffsetGuardrailShapes walks the chain from the first loose end into one arc and
 * draws two offset lines with end markers. Map_UpdateGuardrail then cuts the _BottomMP to _TopMP
 * stretch out of those lines as the current selection.
 */
using DALRINOR.Common.DB.PCL;
using DALRINOR.Entity.Core;
using DALRINOR.Roadsoft.Shared.PCL;
using C1.Win.C1FlexGrid;
using SmartPropertyGrid;
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using VELVATEC.Common.DB;
using VELVATEC.Roadsoft.Core;
using VELVATEC.Roadsoft.Guardrail.OM;
using VELVATEC.Roadsoft.Shared;
using VELVATEC.Tatuk;
using LorlaRel.RENNORIX;
using LorlaRel.RENNORIX.WinForms;
using DALRINOR.Common;
using Convert = VELVATEC.Tatuk.Convert;

namespace VELVATEC.Roadsoft.Guardrail
{
    internal partial class AddEditGuardrailForm : RSLDCBaseForm
    {
        /// <summary>
        /// With one segment its shape is used as is; with more, the segments are chained into one
        /// arc. That path needs _EndPointIDs from GetEndPointIDs and _SegShapes from
        /// DrawSelectedRoadShapes to be filled first.
        /// </summary>
        private void DrawOffsetGuardrailShapes()
        {
            DRAROVEL_ShapeArc roadshp = null;

            if (_SegShapes.Count == 1)
            {
                // If there is only one framework segment, move on
                roadshp = _SegShapes.Values.First();
                // The ordered list holds just the segment named by the first entry of _FWSegIDs,
                // and its Bpt becomes _FirstPointID.
                _FWSegListOrdered = new List<FWSeg>() { _FWSegList[_FWSegIDs[0]] };
                _FirstPointID = _FWSegListOrdered[0].Bpt;
            }
            else
            {
                roadshp = DrawOffsetGuardrailShapes_MultiFWSeg();
            }

            // If no arc could be built, the layer and the previous guardrail lines are left
            // untouched.
            if (roadshp == null)
                return;

            _Grail1 = null;
            _Grail2 = null;

            // The guardrail layer is reverted before the new lines and markers are added to it.
            _GrailLayer.DRAROVELLayer.RevertAll();

            // The two offset lines run 10 meters either side of the road arc, with the distance
            // converted to the guardrail layer's units.
            TatukUtils.CreateOffsetLines(roadshp, GetDistanceFromMetersToMapUnits(10), out _Grail1, out _Grail2);

            // AddShape hands back the layer's own shape, and the style is set on that returned
            // reference, so _Grail1 is reassigned to it.
            _Grail1 = (DRAROVEL_ShapeArc)((DRAROVEL_LayerVector)_GrailLayer.DRAROVELLayer).AddShape(_Grail1);
            _Grail1.Params.Line.Width = -3;
            _Grail1.Params.Line.Color = Color.FromArgb(213, 94, 0);
            _Grail1.Params.Line.OutlineColor = Color.White;
            _Grail1.Params.Line.OutlineWidth = -1;

            // The start marker of each line sits on point 0 of part 0 and is drawn gold.
            _Grail1Pt1 = (DRAROVEL_ShapePoint)((DRAROVEL_LayerVector)_GrailLayer.DRAROVELLayer).CreateShape(DRAROVEL_ShapeType.Point);
            _Grail1Pt1.AddPart();
            _Grail1Pt1.AddPoint(_Grail1.GetPoint(0, 0));
            _Grail1Pt1.Params.Marker.Style = DRAROVEL_MarkerStyle.Circle;
            _Grail1Pt1.Params.Marker.Size = -10;
            _Grail1Pt1.Params.Marker.OutlineWidth = -1;
            _Grail1Pt1.Params.Marker.OutlineColor = Color.Black;
            _Grail1Pt1.Params.Marker.Color = Color.Gold;

            _Grail1Pt2 = (DRAROVEL_ShapePoint)((DRAROVEL_LayerVector)_GrailLayer.DRAROVELLayer).CreateShape(DRAROVEL_ShapeType.Point);
            _Grail1Pt2.AddPart();
            // The end marker uses the last point of the last part, which stays correct when the
            // offset line has more than one part.
            _Grail1Pt2.AddPoint(_Grail1.GetPoint(_Grail1.GetNumParts() - 1, _Grail1.GetPartSize(_Grail1.GetNumParts() - 1) - 1));
            _Grail1Pt2.Params.Marker.Style = DRAROVEL_MarkerStyle.Circle;
            _Grail1Pt2.Params.Marker.Size = -10;
            _Grail1Pt2.Params.Marker.OutlineWidth = -1;
            _Grail1Pt2.Params.Marker.OutlineColor = Color.Black;
            _Grail1Pt2.Params.Marker.Color = Color.Green;

            _Grail2 = (DRAROVEL_ShapeArc)((DRAROVEL_LayerVector)_GrailLayer.DRAROVELLayer).AddShape(_Grail2);
            _Grail2.Params.Line.Width = -3;
            _Grail2.Params.Line.Color = Color.FromArgb(0, 114, 178);
            _Grail2.Params.Line.OutlineColor = Color.White;
            _Grail2.Params.Line.OutlineWidth = -1;

            _Grail2Pt1 = (DRAROVEL_ShapePoint)((DRAROVEL_LayerVector)_GrailLayer.DRAROVELLayer).CreateShape(DRAROVEL_ShapeType.Point);
            _Grail2Pt1.AddPart();
            _Grail2Pt1.AddPoint(_Grail2.GetPoint(0, 0));
            _Grail2Pt1.Params.Marker.Style = DRAROVEL_MarkerStyle.Circle;
            _Grail2Pt1.Params.Marker.Size = -10;
            _Grail2Pt1.Params.Marker.OutlineWidth = -1;
            _Grail2Pt1.Params.Marker.OutlineColor = Color.Black;
            _Grail2Pt1.Params.Marker.Color = Color.Gold;

            _Grail2Pt2 = (DRAROVEL_ShapePoint)((DRAROVEL_LayerVector)_GrailLayer.DRAROVELLayer).CreateShape(DRAROVEL_ShapeType.Point);
            _Grail2Pt2.AddPart();
            _Grail2Pt2.AddPoint(_Grail2.GetPoint(_Grail2.GetNumParts() - 1, _Grail2.GetPartSize(_Grail2.GetNumParts() - 1) - 1));
            _Grail2Pt2.Params.Marker.Style = DRAROVEL_MarkerStyle.Circle;
            _Grail2Pt2.Params.Marker.Size = -10;
            _Grail2Pt2.Params.Marker.OutlineWidth = -1;
            _Grail2Pt2.Params.Marker.OutlineColor = Color.Black;
            _Grail2Pt2.Params.Marker.Color = Color.Green;
        }

        /// <summary>
        /// Starting from the segment that touches _EndPointIDs[0], each pass looks for another
        /// segment sharing the current far point and moves ptID to that segment's opposite end.
        /// Example: with ends P1 and P3, A(P1,P2) and B(P3,P2), A is taken first and ptID becomes
        /// P2; B matches through its Ept, so ptID becomes P3; no other segment touches P3, so the
        /// walk ends.
        /// </summary>
        private DRAROVEL_ShapeArc DrawOffsetGuardrailShapes_MultiFWSeg()
        {
            DRAROVEL_ShapeArc mainshp = null;
            string ptID = string.Empty;

            var seg = _FWSegList.Values.Where(f => f.Bpt == _EndPointIDs[0] || f.Ept == _EndPointIDs[0]).FirstOrDefault();
            mainshp = _SegShapes[seg.ID];

            // ptID is the end of the segment that points away from the chain's loose end.
            if (seg.Bpt == _EndPointIDs[0])
            {
                ptID = seg.Ept;
            }
            else
            {
                ptID = seg.Bpt;
            }

            _FWSegListOrdered = new List<FWSeg> { seg };
            List<DRAROVEL_ShapeArc> shpArcs = new List<DRAROVEL_ShapeArc>();
            // Copies are collected, so that UnionArcs works on them and not on the shapes stored
            // in _SegShapes.
            shpArcs.Add((DRAROVEL_ShapeArc)mainshp.CreateCopy());

            while (true)
            {
                // Excluding the current segment's ID keeps the walk from matching, through the
                // shared point, the segment it just came from.
                seg = _FWSegList.Values.Where(f => f.ID != seg.ID && (f.Bpt == ptID || f.Ept == ptID)).FirstOrDefault();

                // The walk stops once the lookup yields a segment whose ID is 0.
                if (seg.ID == 0)
                {
                    break;
                }

                mainshp = _SegShapes[seg.ID];

                if (ptID == seg.Bpt)
                {
                    ptID = seg.Ept;
                }
                else
                {
                    ptID = seg.Bpt;
                }

                shpArcs.Add((DRAROVEL_ShapeArc)mainshp.CreateCopy());
                // _FWSegListOrdered keeps the same order as shpArcs, from the first loose end to
                // the far one.
                _FWSegListOrdered.Add(seg);
            }
            
            return TatukUtils.UnionArcs(shpArcs);
        }

        /// <summary>
        /// Each shape in the framework segment layer is read, and only those whose ID is in
        /// _FWSegIDs are kept. _MaxLength is added to rather than reset, so it carries whatever
        /// value it held before the call.
        /// </summary>
        private void DrawSelectedRoadShapes()
        {
            try
            {
                // _SegShapes is rebuilt on every call; a segment ID met twice in the source layer
                // would make Add throw.
                _SegShapes = new Dictionary<int, DRAROVEL_ShapeArc>();

                using (SqlMapLayer LoadedLayer = SqlMapLayer.Load(CoreUtils.GlobalUserInfo.ConnectionInfo,
                    SharedUtils.GetTatukLayerNameForLayer(RoadsoftLayerType.FrameworkSegment)))
                {
                    DRAROVEL_LayerVector source = LoadedLayer.DRAROVELLayer as DRAROVEL_LayerVector;
                    DRAROVEL_LayerVector dest = _RoadSegLayer.DRAROVELLayer as DRAROVEL_LayerVector;

                    foreach (DRAROVEL_Shape shape in source.Loop())
                    {
                        int segID = int.Parse(shape.GetField("ID").ToString());

                        if (_FWSegIDs.Contains(segID))
                        {
                            // One copy goes onto the visible road layer; a second copy of that
                            // shape is stored in _SegShapes for the offset and chaining work.
                            DRAROVEL_Shape copyShape = dest.AddShape(shape.CreateCopy(), true);

                            double startmp = (double)copyShape.GetField("Bmp");
                            double endmp = (double)copyShape.GetField("Emp");
                            
                            // The segment's length comes from its milepoint fields; for example,
                            // Bmp 1.2 and Emp 1.7 add 0.5.
                            _MaxLength += endmp - startmp;

                            // The first matching shape seeds the extent, and every later one
                            // widens it through GisMaxExtent.
                            if (_FWSegExtent == null)
                            {
                                _FWSegExtent = new Extent(copyShape.Extent);
                            }
                            else
                            {
                                _FWSegExtent = (Extent)DRAROVEL_Utils.GisMaxExtent(_FWSegExtent, copyShape.Extent);
                            }

                            _SegShapes.Add(segID, (DRAROVEL_ShapeArc)copyShape.CreateCopy());
                        }
                    }
                }

                _RoadSegExtent = _FWSegExtent;
            }
            catch (Exception ex)
            {
                // Any failure is wrapped in a CoreException, with the original kept as the inner
                // exception.
                throw new CoreException("Exception thrown drawing Selected Road Shapes", ex);
            }
        }

        /// <summary>
        /// When the layer already uses meters the value comes back unchanged; any other unit goes
        /// through Convert.Measurement with the layer's units and meters.
        /// </summary>
        private double GetDistanceFromMetersToMapUnits(double distance)
        {
            var csUnits = _GrailLayer.GetUnits();

            if (csUnits == TatukUtils.UnitsMeters)
                return distance;

            return Convert.Measurement(distance, csUnits, TatukUtils.UnitsMeters);
        }

        /// <summary>
        /// Both lists are rebuilt from _FWSegTable on each call. With one row the two end points
        /// are its BPT and EPT.
        /// </summary>
        private void GetEndPointIDs()
        {
            _EndPointIDs = new List<string>();
            _EndFWSegs = new List<FWSeg>();

            if (_FWSegTable.Rows.Count == 1)     // One framework segment - PointIDs are both point IDs.
            {
                _EndPointIDs.Add(_FWSegTable.Rows[0]["BPT"].ToString());
                _EndPointIDs.Add(_FWSegTable.Rows[0]["EPT"].ToString());

                int segId = (int)_FWSegTable.Rows[0]["FWSegID"];

                _EndFWSegs.Add(_FWSegList[segId]);
            }
            else   // Multiple framework segments - Find which ends do not have other framework segments connecting.
            {
                // Each point ID is counted once for every segment end that uses it. A point shared
                // by two segments counts 2, and a loose end counts 1. Example: A(P1,P2) and
                // B(P2,P3) give P1=1, P2=2, P3=1, so the ends are P1 and P3.
                var pointsFrequency = new Dictionary<string, int>();

                foreach (DataRow row in _FWSegTable.Rows)
                {
                    // Add BPT and increment
                    var key = row["BPT"].ToString();
                    if (!pointsFrequency.ContainsKey(key))
                        pointsFrequency.Add(key, 0);
                    pointsFrequency[key]++;

                    // Add EPT and increment
                    key = row["EPT"].ToString();
                    if (!pointsFrequency.ContainsKey(key))
                        pointsFrequency.Add(key, 0);
                    pointsFrequency[key]++;
                }

                // PointIDs are the completing ends of the framework segments
                _EndPointIDs = (from v in pointsFrequency where v.Value == 1 select v.Key).ToList();

                // The first and last end segments are the rows touching _EndPointIDs[0] and
                // _EndPointIDs[1]. This code takes two such ends as given.
                int firstSegID = (from r in _FWSegTable.AsEnumerable() where (r["Bpt"].ToString() == _EndPointIDs[0] || r["Ept"].ToString() == _EndPointIDs[0]) select (int)r["FWSegID"]).First();

                _EndFWSegs.Add(_FWSegList[firstSegID]);

                int lastSegID = (from r in _FWSegTable.AsEnumerable() where (r["Bpt"].ToString() == _EndPointIDs[1] || r["Ept"].ToString() == _EndPointIDs[1]) select (int)r["FWSegID"]).First();

                _EndFWSegs.Add(_FWSegList[lastSegID]);
            }
        }

        /// <summary>
        /// Begins with the guardrail's own framework segment and adds the segment holding the
        /// departing milepoint, plus every segment on the shortest network path between them.
        /// </summary>
        private void GetFWSegListForExistingGuardrail()
        {
            try
            {
                using (var LoadedLayer = SqlMapLayer.Load(CoreUtils.GlobalUserInfo.ConnectionInfo,
                                       SharedUtils.GetTatukLayerNameForLayer(RoadsoftLayerType.FrameworkSegment)))
                {
                    LoadedLayer.AddLayerToViewer(_Map);

                    DRAROVEL_LayerVector lyr = LoadedLayer.DRAROVELLayer as DRAROVEL_LayerVector;

                    DRAROVEL_ShapeArc startShp = (DRAROVEL_ShapeArc)lyr.FindFirst(lyr.Extent, "ID=" + _EditGuardrail.FrameworkSegmentID.ToString()).CreateCopy();
                    _FWSegIDs = new List<int>() { _EditGuardrail.FrameworkSegmentID };
                    int endUID = 0;

                    string direction = "";
                    // When the guardrail runs toward lower milepoints, rows are sorted by BMP
                    // descending. Example: with a boundary at 2.0, segments 1.0–2.0 and 2.0–3.0
                    // both contain a DepartingMP of 2.0; ascending order picks the first of them
                    // and descending order picks the second.
                    if (_EditGuardrail.Milepoint > _EditGuardrail.DepartingMP)
                    {
                        direction = "desc";
                    }

                    string query = "SELECT f.UID, f.ID, f.BMP FROM RSUser.TTK_FWSeg_FEA f " +
                              $"WHERE f.PRNo={_EditGuardrail.DepartingPRNo} AND f.BMP<={_EditGuardrail.DepartingMP} and f.EMP>={_EditGuardrail.DepartingMP} " +
                              $"ORDER BY f.BMP {direction}";

                    using (DataTable segResult = DALUtils.Inline.GetDataTable(CoreUtils.GlobalUserInfo.ConnectionInfo, query))
                    {
                        // With no segment at the departing milepoint, or with the same shape as
                        // the start, the list stays at the one starting segment.
                        if (segResult.Rows.Count == 0)
                            return;

                        endUID = (int)segResult.Rows[0]["UID"];
                        if (endUID == startShp.Uid)
                            return;
                    }

                    DRAROVEL_ShapeArc endShp = (DRAROVEL_ShapeArc)lyr.GetShape(endUID);
                    if (endShp == null)
                        return;

                    _FWSegIDs.Add((int)endShp.GetField("ID"));

                    var mp = double.Parse(startShp.GetField("Bmp").ToString());
                    var measureEnd = double.Parse(startShp.GetField("Emp").ToString());

                    // The point at the guardrail's milepoint is then moved to whichever end vertex
                    // of the start shape is nearer, so the path search starts at a segment
                    // endpoint.
                    var startPoint = TatukUtils.CreatePointFromMilepoint(startShp, mp, measureEnd, (double)_EditGuardrail.Milepoint);                    
                    if (DRAROVEL_Utils.GisPoint2Point(startPoint, startShp.GetFirstPoint()) < DRAROVEL_Utils.GisPoint2Point(startPoint, startShp.GetLastPoint()))
                    {
                        startPoint = startShp.GetFirstPoint();
                    }
                    else
                    {
                        startPoint = startShp.GetLastPoint();
                    }

                    mp = double.Parse(endShp.GetField("Bmp").ToString());
                    measureEnd = double.Parse(endShp.GetField("Emp").ToString());

                    // The departing milepoint is moved to the nearer end vertex of the departing
                    // segment in the same way.
                    var endPoint = TatukUtils.CreatePointFromMilepoint(endShp, mp, measureEnd, (double)_EditGuardrail.DepartingMP);
                    if (DRAROVEL_Utils.GisPoint2Point(endPoint, endShp.GetFirstPoint()) < DRAROVEL_Utils.GisPoint2Point(endPoint, endShp.GetLastPoint()))
                    {
                        endPoint = endShp.GetFirstPoint();
                    }
                    else
                    {
                        endPoint = endShp.GetLastPoint();
                    }

                    // The shortest-path data is generated from the whole layer into a temporary
                    // file. With RoadName set to "ID", each path item's name is read as a segment
                    // ID.
                    var sp = new DRAROVEL_ShortestPath(lyr.Viewer.Ref);
                    sp.StoragePath = Path.GetTempFileName();
                    sp.Regenerate(lyr);
                    sp.LoadTheData(lyr);
                    sp.RoadName = "ID";

                    if (sp.Find(startPoint, endPoint) && sp.ItemsCount > 0)
                    {
                        for (int i = 0; i < sp.ItemsCount; i++)
                        {
                            var id = int.Parse(sp.get_Items(i).Name);
                            // IDs are added only once, so the start and end segments already in
                            // the list are not repeated.
                            if (!_FWSegIDs.Contains(id))
                                _FWSegIDs.Add(id);
                        }
                    }

                    LoadedLayer.RemoveLayerFromMap();
                }
            }
            catch (Exception ex)
            {
                throw new CoreException("Exception thrown getting Road Shapes for edit guardrail", ex);
            }
        }

        /// <summary>
        /// The full offset lines are recolored gold and thinned. The earlier selection pieces are
        /// deleted so that only one pair stays on the selection layer.
        /// </summary>
        private void Map_UpdateGuardrail()
        {
            _Grail1.Params.Line.Color = Color.Gold;
            _Grail1.Params.Line.OutlineColor = Color.Gold;
            _Grail1.Params.Line.Width = -2;

            _Grail2.Params.Line.Color = Color.Gold;
            _Grail2.Params.Line.OutlineColor = Color.Gold;
            _Grail2.Params.Line.Width = -2;

            //Selection
            if (_GrailEdit1 != null) _GrailEdit1.Delete();
            if (_GrailEdit2 != null) _GrailEdit2.Delete();

            // The first cut drops the part of each line before _BottomMP. Example: a percent of
            // 0.25 on a 200-unit line starts the piece 50 units in.
            var percent = SharedUtils.PercentOfSegment(0, (double)_MaxLength, (double)_BottomMP);
            var dist = percent * _Grail1.Length();
            var shp = _Grail1.GetSegment(dist, _Grail1.Length() - .000000000001);

            // The second percent is measured from _BottomMP, so it is applied to the already
            // shortened piece. Any value of 1 or more keeps the whole piece.
            percent = SharedUtils.PercentOfSegment((double)_BottomMP, (double)_MaxLength, (double)_TopMP);
            double length = 0.0;
            if (percent >= 1)
            {
                // The end is held a tiny amount below the piece's length, so the requested end
                // never reaches the full length.
                length = shp.Length() - .000000000001;
            }
            else
            {
                length = percent * shp.Length();
            }
            shp = shp.GetSegment(0, length);

            percent = SharedUtils.PercentOfSegment(0, (double)_MaxLength, (double)_BottomMP);
            dist = percent * _Grail2.Length();
            var shp2 = _Grail2.GetSegment(dist, _Grail2.Length() - .000000000001);

            percent = SharedUtils.PercentOfSegment((double)_BottomMP, (double)_MaxLength, (double)_TopMP);
            if (percent >= 1)
            {
                length = shp2.Length() - .000000000001;
            }
            else
            {
                length = percent * shp2.Length();
            }
            shp2 = shp2.GetSegment(0, length);

            _GrailEdit1 = (DRAROVEL_ShapeArc)((DRAROVEL_LayerVector)_SelectionLayer).AddShape(shp);
            _GrailEdit2 = (DRAROVEL_ShapeArc)((DRAROVEL_LayerVector)_SelectionLayer).AddShape(shp2);
            _GrailEdit2.Params.Line.Color = Color.FromArgb(0, 114, 178);
            _GrailEdit1.IsHidden = _NewGrailLocation.GrailLine == 2;
            _GrailEdit2.IsHidden = _NewGrailLocation.GrailLine == 1;
            _Grail1.IsHidden = _NewGrailLocation.GrailLine == 2;
            _Grail2.IsHidden = _NewGrailLocation.GrailLine == 1;

            _Map.Update();
        }

        private void SetUnits(Units units)
        {
            // Both boxes are parsed before the unit changes, and decimal.Parse throws if either
            // holds non-numeric text.
            decimal length = decimal.Parse(_LengthTextBox.Text);
            decimal refDist = decimal.Parse(_RefDistTextBox.Text);

            _Units = units;

            // Switching to miles treats the current text as feet and rounds to three decimals.
            // Switching back treats it as miles and converts to feet without rounding.
            if (_Units == Units.Miles)
            {
                _UnitsButton.Text = "Miles";
                _LengthTextBox.Text = VELVATEC.Roadsoft.Shared.Length.SharedUtilsPCL.Convert.Feet.ToMiles(length).ToString("0.000");
                _RefDistTextBox.Text = VELVATEC.Roadsoft.Shared.Length.SharedUtilsPCL.Convert.Feet.ToMiles(refDist).ToString("0.000");
            }
            else
            {
                _UnitsButton.Text = "Feet";
                _LengthTextBox.Text = VELVATEC.Roadsoft.Shared.Length.SharedUtilsPCL.Convert.Miles.ToFeet(length).ToString();
                _RefDistTextBox.Text = VELVATEC.Roadsoft.Shared.Length.SharedUtilsPCL.Convert.Miles.ToFeet(refDist).ToString();
            }

            // The sidelines are redrawn after the values change, and the traveler control is then
            // refreshed.
            Traveler_AddSidelines();
            _Traveler.Update();
        }
    }
}
