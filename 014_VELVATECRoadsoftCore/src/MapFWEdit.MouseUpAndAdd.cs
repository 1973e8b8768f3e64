/*
 * Drives framework segment editing from mouse clicks on the map viewer, and saves a newly drawn
 * segment to the database. In Select mode, a first left click picks a segment from the framework
 * layer, loads its record and copies its shape into the original layer. A second click either
 * merges that segment with a neighbouring one, or picks a shape from the other snap layer and
 * starts shape editing. In Edit mode with split selection, each click extends the split line, and
 * Save is enabled only when that line crosses the shape being edited. AddNewSegment reads the
 * new-segment form opened by the click handler and the editor's current shape, then writes the
 * segment, its end intersections, the mileage shifts and a linear mark in one transaction before
 * updating the map. The handlers share state through fields such as _EditShape, _FWSegment,
 * _PickNewShape, _InEdit and _MapSelectionMode, so clicks must come in order: pick first, then
 * snap or merge.
 */
using System;
using Convert = System.Convert;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using LorlaRel.RENNORIX;
using VELVATEC.Roadsoft.Shared;
using VELVATEC.Tatuk;
using DALRINOR.Common.Utils;
using System.Data.Common;
using LorlaRel.RENNORIX.WinForms;
using DALRINOR.Common.Extensions.PCL;
using System.Data.SqlClient;
using DALRINOR.Common.WinForms;
using DALRINOR.Entity.Storage.TSQL;
using VELVATEC.Common.DB.DALUtils;

namespace VELVATEC.Roadsoft.Core
{
    public partial class MapFWEdit : RSLDCBaseForm
    {
        /// <summary>
        /// Routes a mouse release by button and viewer mode. The click is converted to map
        /// coordinates once and reused by every branch. Any exception is caught at the end and
        /// shown to the user, so a failed lookup or a failed cast never escapes the event.
        /// </summary>
        private void _Viewer_MouseUp(object sender, MouseEventArgs e)
        {
            try
            {
                DRAROVEL_Point gisPoint = _Viewer.ScreenToMap(new System.Drawing.Point(e.X, e.Y));
                switch (e.Button)
                {
                    case MouseButtons.Left:
                        {
                            if (_Viewer.Mode == LorlaRel.RENNORIX.DRAROVEL_ViewerMode.Edit)
                            {
                                // Split mode keeps the viewer in Edit mode, because it switches
                                // there when the segment is picked in Select mode. So each later
                                // left click lands here and adds one vertex to _SplitLine.
                                if (_MapSelectionMode == MapFWEdit.MapEditMode.SplitSegment)
                                {
                                    // The point is added inside a Lock/Unlock pair on the extent,
                                    // and only then is the visible extent redrawn so the new
                                    // vertex shows.
                                    this._SplitLine.Lock(DRAROVEL_Lock.Extent);
                                    this._SplitLine.AddPoint(gisPoint);
                                    this._SplitLine.Unlock();

                                    this._Viewer.InvalidateExtent(this._Viewer.VisibleExtent);
                                    // The description is cleared on every click. It is refilled
                                    // only when a shape from the other layer is adopted as the
                                    // split line below.
                                    this._SplitDescription = string.Empty;

                                    //does the line intersect an existing shape?
                                    if (this._SplitLine.Intersect(this._EditShape))
                                    {
                                        this._SaveMapButton.Enabled = true;
                                    }
                                    else
                                    {
                                        // If the drawn line does not cross the edited shape, Save
                                        // stays disabled unless a nearby shape in the other snap
                                        // layer crosses it instead.
                                        this._SaveMapButton.Enabled = false;

                                        //check the other layer
                                        double pointDist = 5.0f / this._Viewer.Zoom;
                                        double dist = 0;
                                        int id = -1;
                                        DRAROVEL_Point pr = new DRAROVEL_Point(double.NaN, double.NaN);
                                        DRAROVEL_ShapeArc shp;
                                        // LocateEx fills dist, id and pr through ref; only the
                                        // returned shape is used here. A null result leaves Save
                                        // disabled.
                                        shp = ((DRAROVEL_ShapeArc)(_OtherSnapLayer.LocateEx(gisPoint, pointDist, -1, ref dist, ref id, ref pr)));
                                        if (shp != null)
                                        {
                                            if (shp.Intersect(this._EditShape))
                                            {
                                                // A crossing shape from the other layer replaces the
                                                // drawn split line with a copy of itself, and its
                                                // label becomes the split description.
                                                this._SplitDescription = shp.GetLabel();
                                                this._SplitLine = (DRAROVEL_ShapeArc)shp.CreateCopy();
                                                this._SaveMapButton.Enabled = true;
                                            }
                                        }
                                    }

                                }
                                else if (this._InEdit)
                                {
                                    this._Viewer.InvalidateExtent(this._Viewer.VisibleExtent);
                                }
                                
                            }
                            else if (this._Viewer.Mode == LorlaRel.RENNORIX.DRAROVEL_ViewerMode.Select)
                            {
                                // The Select-mode click uses the same 5/Zoom tolerance as the
                                // split branch. The distance label is reset to its neutral text
                                // and white background on every such click.
                                int id = -1;
                                double dist = 5.0f / this._Viewer.Zoom;
                                double distance = 0;
                                DRAROVEL_Point trueClick = new DRAROVEL_Point(double.NaN, double.NaN);
                                DRAROVEL_ShapeArc shp2;
                                _DistanceLabel.Text = "Distance";
                                _DistanceLabel.BackColor = System.Drawing.Color.White;
                                // _PickNewShape is false until a framework segment has been
                                // picked. This branch therefore handles the first click of an edit
                                // session.
                                if (!_PickNewShape)
                                {
                                    shp2 = (DRAROVEL_ShapeArc)(((DRAROVEL_LayerVector)_FWSegLayer.DRAROVELLayer).LocateEx(gisPoint, dist, -1, ref distance, ref id, ref trueClick));
                                    // No framework segment near the click: break leaves the button
                                    // switch, so nothing changes except the reset distance label.
                                    if (shp2 == null)
                                        break;
                                    else
                                    {
                                        // The segment's ID field selects the database record.
                                        // PopulateFWSegGrid then fills the grid from the new
                                        // _FWSegment.
                                        int fwSegID = Convert.ToInt32(shp2.GetField("ID"));

                                        _FWSegment = new FWSegment(fwSegID);

                                        PopulateFWSegGrid();

                                        // _EditShape becomes the copy added to the original layer,
                                        // not the framework layer's shape. Styling and editing
                                        // below therefore act on that copy.
                                        _EditShape = (DRAROVEL_ShapeArc)(_OriginalLayer.DRAROVELLayer).AddShape(shp2);

                                        
                                        DRAROVEL_Point fPoint = _EditShape.GetFirstPoint();
                                        DRAROVEL_Shape temp = (DRAROVEL_ShapePoint)_OriginalLayer.DRAROVELLayer.CreateShape(DRAROVEL_ShapeType.Point);
                                        temp.AddPart();
                                        temp.AddPoint(fPoint);

                                        switch (this._MapSelectionMode)
                                        {
                                            case MapFWEdit.MapEditMode.AddNewSegment:
                                            case MapFWEdit.MapEditMode.EditExisting:
                                            case MapFWEdit.MapEditMode.SplitSegment:
                                            {
                                                switch (_MapSelectionMode)
                                                {
                                                    // Add and Edit modes mark the copy sky blue with
                                                    // width -2. They then set _PickNewShape so the next
                                                    // Select-mode click goes to the snap-or-merge
                                                    // branch, and disable the flow panel while the pick
                                                    // is pending.
                                                    case MapEditMode.AddNewSegment:
                                                    case MapEditMode.EditExisting:
                                                        this._EditShape.Params.Line.Style = DRAROVEL_PenStyle.Solid;
                                                        this._EditShape.Params.Line.Width = -2;
                                                        this._EditShape.Params.Line.Color = System.Drawing.Color.SkyBlue;
                                                        this._Viewer.InvalidateExtent(this._Viewer.VisibleExtent);
                                                        this.PopulateFWSegGrid();
                                                        this._PickNewShape = true;
                                                        this._CancelMapButton.Visible = true;
                                                        this._FlowLayoutPanel.Enabled = false;

                                                        // Delete, Merge, New PR and Set PR are shown and
                                                        // enabled only when an existing segment is being
                                                        // edited.
                                                        if (this._MapSelectionMode == MapEditMode.EditExisting)
                                                        {
                                                            this._DeleteShapeButton.Visible = true;
                                                            this._DeleteShapeButton.Enabled = true;

                                                            this._MergeShapeButton.Visible = true;
                                                            this._MergeShapeButton.Enabled = true;


                                                            _NewPRButton.Visible = true;
                                                            _NewPRButton.Enabled = true;
                                                            _SetPRButton.Visible = true;
                                                            _SetPRButton.Enabled = true;
                                                        }
                                                        break;

                                                    // Split mode styles the copy with width -3 and moves
                                                    // the viewer to Edit mode. Later clicks then build
                                                    // the split line instead of picking again.
                                                    case MapEditMode.SplitSegment:
                                                        this._EditShape.Params.Line.Style = DRAROVEL_PenStyle.Solid;
                                                        this._EditShape.Params.Line.Width = -3;
                                                        this._EditShape.Params.Line.Color = System.Drawing.Color.SkyBlue;
                                                        this._Viewer.InvalidateExtent(this._Viewer.VisibleExtent);
                                                        this._Viewer.Mode = DRAROVEL_ViewerMode.Edit;
                                                        ToggleControls(true);
                                                        break;
                                                }
                                                break;
                                            }
                                        }
                                    }
                                }
                                else
                                {
                                    // Merge handling ends in a return on every path. The
                                    // snap-to-other-shape logic below therefore never runs for a
                                    // merge click.
                                    if (_MergeShape)
                                    {
                                        DRAROVEL_ShapeArc shape3 = (DRAROVEL_ShapeArc)(((DRAROVEL_LayerVector)_FWSegLayer.DRAROVELLayer).LocateEx(gisPoint, dist, -1, ref distance, ref id, ref trueClick));
                                        if (shape3 == null)
                                        {
                                            MessageBox.Show("Shape not found. Unable to merge.", "Invalid shape", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                                        }
                                        else
                                        {
                                            FWSegment mergerSegment = new FWSegment(Convert.ToInt32(shape3.GetField("ID")));

                                            // Two segments connect only if the clicked one begins
                                            // where the current one ends (its BPT equals current
                                            // EPT), or ends where the current one begins (its EPT
                                            // equals current BPT). Otherwise the merge is refused.
                                            if (mergerSegment.BPT != _FWSegment.EPT && mergerSegment.EPT != _FWSegment.BPT)
                                            {
                                                MessageBox.Show("Shapes do not connect. Unable to merge.", "Shapes Not Connected", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                                            }
                                            else if (mergerSegment.PRNo != _FWSegment.PRNo)
                                            {
                                                // For different PR numbers, an append is offered
                                                // only when the clicked segment starts at mileage 0.
                                                // Example: the current segment ends at EMP 3.2 on
                                                // its PR, and the clicked one begins at that end
                                                // point with BMP 0. Answering Yes passes both PR
                                                // numbers and 3.2, ends the edit and returns.
                                                // Answering No falls through to the next offer and
                                                // then to the refusal message.
                                                if (mergerSegment.BPT == _FWSegment.EPT && mergerSegment.BMP == 0 && MessageBox.Show(this, "Shapes are not on the same PR. Do you want to append the second PR to the first PR?", "Append PR to another PR?", MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation) == DialogResult.Yes)
                                                {
                                                    UpdateExistingPRtoExistingPR(mergerSegment.PRNo, _FWSegment.PRNo, _FWSegment.EMP);
                                                    this.EndEdit();
                                                    return;
                                                }
                                                // This is the reverse offer: the clicked segment
                                                // ends where the current one begins, and it also
                                                // needs BMP 0. It passes the current PR number, the
                                                // clicked segment's EMP and its PR number.
                                                if (mergerSegment.EPT == _FWSegment.BPT && mergerSegment.BMP == 0 && MessageBox.Show(this, "Shapes are not on the same PR. Do you want to append the second PR to the beginning of first PR?", "Append PR to another PR?", MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation) == DialogResult.Yes)
                                                {
                                                    InsertExistingSegmentToBeginningOfPR(_FWSegment.PRNo, mergerSegment.EMP, mergerSegment.PRNo);
                                                    this.EndEdit();
                                                    return;
                                                }
                                                MessageBox.Show("Shapes are not on the same PR. Unable to merge.", "Different PRNos", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                                            }
                                            else
                                            {
                                                // Same PR and connected: a copy of the clicked shape
                                                // is added to the original layer and drawn yellow,
                                                // so the user can see it before confirming.
                                                // Declining deletes that copy and redraws.
                                                shape3 = (DRAROVEL_ShapeArc)(_OriginalLayer.DRAROVELLayer.AddShape(shape3));

                                                shape3.Params.Line.Style = DRAROVEL_PenStyle.Solid;
                                                shape3.Params.Line.Width = -3;
                                                shape3.Params.Line.Color = System.Drawing.Color.Yellow;
                                                _Viewer.InvalidateExtent(_Viewer.VisibleExtent);

                                                if (MessageBox.Show(this, "Merge Current FW Segment with this shape?", "Merge FW Segments?", MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation) == DialogResult.No)
                                                {
                                                    shape3.Delete();
                                                    _Viewer.InvalidateExtent(_Viewer.VisibleExtent);
                                                    return;
                                                }

                                                // The segment with the lower beginning mileage is
                                                // passed first, each with its own shape. Example:
                                                // current BMP 2.0 and clicked BMP 1.0 sends the
                                                // clicked segment first. Equal BMPs send the current
                                                // segment first.
                                                if (_FWSegment.BMP > mergerSegment.BMP)
                                                {
                                                    MergeFrameworkSegments(mergerSegment, shape3, _FWSegment, _EditShape);
                                                }
                                                else
                                                {
                                                    MergeFrameworkSegments(_FWSegment, _EditShape, mergerSegment, shape3);
                                                }

                                                return;

                                            }
                                        }
                                        return;
                                    }

                                    // The shape is looked up in the other snap layer. When none is
                                    // found, roadName stays empty and add stays false for the
                                    // new-segment form.
                                    this._OtherShape = null;
                                    shp2 = (DRAROVEL_ShapeArc)(_OtherSnapLayer.LocateEx(gisPoint, dist, -1, ref distance, ref id, ref trueClick));
                                    bool add = false;
                                    string roadName = string.Empty;

                                    if (shp2 == null)
                                    {
                                        // No shape to snap to: Add mode starts a new arc at the
                                        // click point in the original layer, and Edit mode edits
                                        // the picked copy from vertex 0.
                                        switch (_MapSelectionMode)
                                        {
                                            case MapFWEdit.MapEditMode.AddNewSegment:
                                                {
                                                    _Viewer.Editor.CreateShape(_OriginalLayer.DRAROVELLayer, gisPoint, DRAROVEL_ShapeType.Arc);
                                                    break;
                                                }
                                            case MapFWEdit.MapEditMode.EditExisting:
                                                {
                                                    _Viewer.Editor.EditShape(_EditShape, 0);
                                                    break;
                                                }
                                        }
                                    }
                                    else
                                    {
                                        _OtherShape = (DRAROVEL_ShapeArc)(_OtherSnapLayer.LocateEx(gisPoint, dist, -1, ref distance, ref id, ref trueClick));
                                        
                                        // The endpoints of both shapes are compared pairwise to
                                        // find where they meet. _EditShape is still the picked
                                        // segment's copy at this point, and it is replaced only
                                        // after these distances are taken.
                                        DRAROVEL_Point p1 = _EditShape.GetFirstPoint();
                                        DRAROVEL_Point p2 = _EditShape.GetLastPoint();
                                        DRAROVEL_Point p3 = shp2.GetFirstPoint();
                                        DRAROVEL_Point p4 = shp2.GetLastPoint();
                                        double firstToFirst = -1.0;
                                        double firstToLast = -1.0;
                                        double lastToFirst = -1.0;
                                        double lastToLast = -1.0;

                                        firstToFirst = DRAROVEL_Utils.GisPoint2Point(p1, p3);
                                        firstToLast = DRAROVEL_Utils.GisPoint2Point(p1, p4);
                                        lastToFirst = DRAROVEL_Utils.GisPoint2Point(p2, p3);
                                        lastToLast = DRAROVEL_Utils.GisPoint2Point(p2, p4);

                                        // The smallest of the four endpoint distances is shown in
                                        // the label, white when the ends touch exactly and red
                                        // otherwise. Example: distances 3, 0, 7 and 9 give 0 with
                                        // a white label.
                                        double min = new double[4] { firstToFirst, firstToLast, lastToFirst, lastToLast }.Min();

                                        this._DistanceLabel.Text = min.ToString();
                                        if (min == 0.0)
                                        {
                                            this._DistanceLabel.BackColor = System.Drawing.Color.White;
                                        }
                                        else
                                        {
                                            this._DistanceLabel.BackColor = System.Drawing.Color.Red;
                                        }
                                        // _EditShape is replaced by a copy of the snapped shape.
                                        // Editing starts at the vertex index that LocateEx
                                        // returned in id.
                                        this._EditShape = (DRAROVEL_ShapeArc)(_OriginalLayer.DRAROVELLayer.AddShape(shp2));
                                        _Viewer.Editor.EditShape(_EditShape, id);
                                        switch (_MapSelectionMode)
                                        {
                                            case MapFWEdit.MapEditMode.AddNewSegment:
                                                {
                                                    // The road name comes from a PRName field when the
                                                    // other layer has one; otherwise the shape's label
                                                    // is used.
                                                    if (this._OtherSnapLayer.FindField("PRName") >= 0)
                                                    {
                                                        roadName = (string)shp2.GetField("PRName");
                                                    }
                                                    else
                                                    {
                                                        roadName = shp2.GetLabel();
                                                    }

                                                    // The branch is chosen by which endpoint pair is
                                                    // closest, checked in this order, so ties go to the
                                                    // earlier branch. Meeting at the picked shape's
                                                    // first point yields add = false and at its last
                                                    // point add = true. The winding is reversed when the
                                                    // snapped shape touches with its first point
                                                    // (first-to-first) or with its last point
                                                    // (last-to-last). Example: firstToLast 0 and
                                                    // lastToFirst 4 keeps the winding with add = false.
                                                    if (min == firstToFirst)
                                                    {
                                                        _Viewer.Editor.ChangeWinding();
                                                        add = false;
                                                    }
                                                    else if (min == firstToLast)
                                                    {
                                                        add = false;
                                                    }
                                                    else if (min == lastToFirst)
                                                    {
                                                        add = true;
                                                    }
                                                    else if (min == lastToLast)
                                                    {
                                                        _Viewer.Editor.ChangeWinding();
                                                        add = true;
                                                    }
                                                    break;
                                                }
                                            case MapFWEdit.MapEditMode.EditExisting:
                                                {
                                                    // In Edit mode the winding is reversed only when the
                                                    // picked shape's first point lies strictly closer to
                                                    // the snapped shape's last point than to its first
                                                    // point.
                                                    if (firstToLast < firstToFirst)
                                                    {

                                                        _Viewer.Editor.ChangeWinding();
                                                    }
                                                    break;
                                                }
                                        }
                                    }
                                    // Once editing starts, snapping switches to the framework
                                    // segment layer for both modes.
                                    _Viewer.Editor.SnapLayer = _FWSegLayer.DRAROVELLayer;
                                    if (_MapSelectionMode == MapEditMode.AddNewSegment)
                                    {
                                        // New segment ID and PR number values are generated from
                                        // the FW_FWSegMst columns. The form is shown modelessly
                                        // with the add flag and road name worked out above;
                                        // AddNewSegment later reads its FWSegment.
                                        int newID = this.GenerateNewID("FW_FWSegMst", "ID");
                                        int newPRNo = this.GenerateNewID("FW_FWSegMst", "PRNo");
                                        _NewSegDataForm = new MapFWEdit_NewSegmentForm(_FWSegment, newID, newPRNo, add, roadName);
                                        _NewSegDataForm.Show(this);
                                    }
                                    // Clearing _PickNewShape lets the next Select-mode click pick
                                    // a segment again. Setting _InEdit makes Edit-mode clicks
                                    // redraw.
                                    this._PickNewShape = false;

                                    this._InEdit = true;
                                    this._Viewer.Mode = DRAROVEL_ViewerMode.Edit;
                                    ToggleControls(true);
                                }
                            }
                            break;
                        }
                    case MouseButtons.Right:
                        {
                            if (this._Viewer.Mode == DRAROVEL_ViewerMode.Select)
                            {
                                double pointSnap = 5 / _Viewer.Zoom; //distance to snap to nearest point
                                double snapDistance = 0;
                                int vertex = -1;
                                DRAROVEL_Point isElev = new DRAROVEL_Point(double.NaN, double.NaN);
                                DRAROVEL_ShapeArc snappedShape = (DRAROVEL_ShapeArc)(_OtherSnapLayer.LocateEx(gisPoint, pointSnap, -1, ref snapDistance, ref vertex, ref isElev));
                            }
                            break;
                        }
                }
            }
            catch (System.Exception exc)
            {
                CommonUtils.DisplayException(exc, this);
            }
        }

        /// <summary>
        /// The setter assigns only when the value changes. AddNewSegment writes the backing field
        /// directly.
        /// </summary>
        public bool EditsOccured
        {
            get
            {
                return _EditsOccured;
            }
            set
            {
                if (_EditsOccured != value)
                {
                    _EditsOccured = value;
                }
            }
        }

        /// <summary>
        /// Saves the shape under edit as a new framework segment using the data in _NewSegDataForm.
        /// The database is written in one transaction; after commit the map layers are updated and
        /// road and pavement-mark shapes are built, and EndEdit closes the session.
        /// </summary>
        private void AddNewSegment()
        {
            // Only exactly empty strings are rejected here. A null Alias or description is not
            // equal to string.Empty and passes. On rejection the method returns without ending the
            // edit, so the user can correct the form.
            if (this._NewSegDataForm.FWSegment.Alias == string.Empty || this._NewSegDataForm.FWSegment.FromDescription == string.Empty || this._NewSegDataForm.FWSegment.ToDescription == string.Empty)
            {
                MessageBox.Show("Please enter valid descriptions for Alias, From and To Descriptions", "Enter Descriptions");
                return;
            }

            this._EditShape = (DRAROVEL_ShapeArc)_Viewer.Editor.CurrentShape;

            List<DRAROVEL_Shape> intersectingIDs = GetIntersectingFWSegIDs(_EditShape);

            bool beganInside = false;
            bool endedInside = false;
            string beginningIntersection = string.Empty;
            string endingIntersection = string.Empty;

            DRAROVEL_Point n_p1 = _EditShape.GetFirstPoint();
            DRAROVEL_Point n_p2 = _EditShape.GetLastPoint();

            FWSegment beg = null, end = null;

            // The shape's mileage serves twice: as the segment length (EMP = BMP + length) and as
            // the distance every later mileage on the PR is shifted. Example: BMP 1.25 and length
            // 0.5 give EMP 1.75.
            decimal distancetoShift = GetMileage(_EditShape);

            FWSegment myFwSeg = _NewSegDataForm.FWSegment;
            myFwSeg.EMP = myFwSeg.BMP + distancetoShift;

            // Each intersecting segment is tested to see whether the new shape's start or end
            // point coincides with one of its endpoints. A matching endpoint reuses that segment's
            // intersection ID instead of creating a new one.
            foreach (DRAROVEL_Shape lay in intersectingIDs)
            {
                int id = Convert.ToInt32(lay.GetField("ID"));

                DRAROVEL_Point p1 = lay.GetFirstPoint();
                DRAROVEL_Point p2 = lay.GetLastPoint();

                //check for beginning
                bool beginFirst = IsSamePoint(n_p1, p2);
                bool end1OverlapsE = false;
                if (beginFirst)
                {
                    FWSegment existingSeg = new FWSegment(id);
                    beganInside = true;
                    // The first match always sets the intersection. A later match replaces it only
                    // when its PR number differs from the new segment's, so a different-PR
                    // neighbour is preferred for the description.
                    if (beginningIntersection == string.Empty || existingSeg.PRNo != myFwSeg.PRNo)
                    {
                        beginningIntersection = existingSeg.EPT;
                        beg = existingSeg.Copy();
                    }
                }
                else
                {
                    end1OverlapsE = IsSamePoint(n_p1, p1);
                    if (end1OverlapsE)
                    {
                        FWSegment existingSeg = new FWSegment(id);
                        beganInside = true;
                        if (beginningIntersection == string.Empty || existingSeg.PRNo != myFwSeg.PRNo)
                        {
                            beginningIntersection = existingSeg.BPT;
                            beg = existingSeg.Copy();
                        }
                    }
                }

                //check for ending
                bool endFirst = IsSamePoint(n_p2, p2);
                bool end2OverlapsE = false;
                if (endFirst)
                {
                    FWSegment existingSeg = new FWSegment(id);
                    endedInside = true;
                    if (endingIntersection == string.Empty || existingSeg.PRNo != myFwSeg.PRNo)
                    {
                        endingIntersection = existingSeg.EPT;
                        end = existingSeg.Copy();
                    }
                }
                else
                {
                    end2OverlapsE = IsSamePoint(n_p2, p1);
                    if (end2OverlapsE)
                    {
                        FWSegment existingSeg = new FWSegment(id);
                        endedInside = true;
                        if (endingIntersection == string.Empty || existingSeg.PRNo != myFwSeg.PRNo)
                        {
                            endingIntersection = existingSeg.BPT;
                            end = existingSeg.Copy();
                        }
                    }
                }


            }

            bool addSegment = false;

            // Every database change below is made in one transaction. On any failure it is rolled
            // back and rethrown wrapped in RSSharedException, so the map update after the using
            // block runs only after a commit.
            using (SqlConnection dbConn = new SqlConnection(((SqlServerConnectionInfo)CoreUtils.GlobalUserInfo.ConnectionInfo).ADONETDTCSafeConnectionString))
            {
                dbConn.Open();

                using (SqlTransaction trans = dbConn.BeginTransaction())
                {
                    try
                    {
                        // Fresh intersection IDs come from one starting value that is incremented
                        // per use. Example: with start N and both ends free, BPT gets N and EPT
                        // gets N+1; with only the end free, EPT gets N.
                        int iID = this.GenerateNewID(trans, "FW_Intersection", "ID");
                        string begDescr = string.Empty;

                        if (!beganInside)
                        {
                            myFwSeg.BPT = iID.ToSafeString();
                            iID++;

                            begDescr = myFwSeg.FullName;
                        }
                        else
                        {
                            myFwSeg.BPT = beginningIntersection;
                            // An end placed on an existing intersection gets a description of the
                            // form "new name & other name"; a free end uses the new segment's full
                            // name alone.
                            begDescr = myFwSeg.FullName + " & " + beg.FullName;
                        }

                        string endDescr = string.Empty;
                        if (!endedInside)
                        {
                            myFwSeg.EPT = iID.ToSafeString();
                            iID++;
                            endDescr = myFwSeg.FullName;

                        }
                        else
                        {
                            myFwSeg.EPT = endingIntersection;
                            endDescr = myFwSeg.FullName + " & " + end.FullName;
                        }

                        // Mileages are shifted before any new row is written. The linear mark
                        // inserted later has Bmp equal to @MP, so inserting it first would let the
                        // LMARK_LinearSegment update below move it by @Distance.
                        Procs.ExecuteNonQuery(trans, "FW_UpdateMileageNewInsertedSegment",
                                                            "@PRNo", myFwSeg.PRNo,
                                                            "@MP", myFwSeg.BMP,
                                                            "@Distance", distancetoShift);


                        // Each statement adds @Distance to measures on the same PR at or beyond
                        // the insertion mileage. Example: @MP 1.0 and @Distance 0.5 move an item
                        // at MP 1.3 to 1.8 and leave one at 0.9 unchanged. Range tables filter on
                        // BMP only and shift both BMP and EMP.
                        string strSql = "UPDATE dbo.SIGN_Support SET MP=MP+@Distance WHERE PRNo=@PRNo AND MP>=@MP; " +
                                                           @"UPDATE dbo.TCOUNT_Station SET MP=MP+@Distance WHERE PRNo=@PRNo AND MP>=@MP;
                                 UPDATE dbo.TCOUNT_StationROADSegs SET BMP=BMP+@Distance, EMP=EMP+@Distance WHERE PRNo=@PRNo AND BMP>=@MP;
                                 UPDATE dbo.LMARK_LinearSegment SET BMP=BMP+@Distance, EMP=EMP+@Distance WHERE PRNo=@PRNo AND BMP>=@MP;
                                 UPDATE dbo.CULVERT SET MP=MP+@Distance WHERE PRNo=@PRNo AND MP>=@MP;
                                 UPDATE dbo.CRASH SET MP=MP+@Distance WHERE PRNo=@PRNo AND MP>=@MP;
                                 UPDATE dbo.Bridge SET MP=MP+@Distance WHERE PRNo=@PRNo AND MP>=@MP;
                                 UPDATE dbo.DRIVEWAY SET MP=MP+@Distance WHERE PRNo=@PRNo AND MP>=@MP;
                                 UPDATE dbo.PMARK_Point SET MP=MP+@Distance WHERE PRNo=@PRNo AND MP>=@MP;
                                 UPDATE dbo.GRAIL SET RefEndMP = RefEndMP + @Distance WHERE RefPRNo = @PRNo AND RefEndMP>= @MP; 
                                 UPDATE dbo.GRAIL SET DepEndMP = DepEndMP + @Distance WHERE DepPRNo = @PRNo AND DepEndMP>= @MP;
                                 UPDATE dbo.Sidewalk SET BMP=BMP+@Distance, EMP=EMP+@Distance WHERE PRNo=@PRNo AND BMP>=@MP;
                                 UPDATE dbo.SIGNAL_Location SET MP=MP+@Distance WHERE PRNo=@PRNo AND MP>=@MP;
                                 UPDATE [Network].[PointReference] SET [MeasurePoint]=[MeasurePoint]+@Distance WHERE [CorridorID]=@PRNo AND [MeasurePoint]>=@MP;";


                        Inline.ExecuteNonQuery(trans, strSql,
                                                            "@PRNo", myFwSeg.PRNo,
                                                            "@MP", myFwSeg.BMP,
                                                            "@Distance", distancetoShift);

                        //add the FW start and end pts
                        this.InsertOrUpdateFW_Intersection(trans, myFwSeg.PRNo, myFwSeg.BPT, myFwSeg.BMP, begDescr);
                        // Both end intersections are written with the new segment's BMP and EMP,
                        // after the shift, so they carry the final mileages.
                        this.InsertOrUpdateFW_Intersection(trans, myFwSeg.PRNo, myFwSeg.EPT, myFwSeg.EMP, endDescr);
                        //add the segment
                          Procs.ExecuteNonQuery(trans, 
                                                "FW_AddFrameworkSegment", 
                                                "@FWSegID", myFwSeg.ID, 
                                                "@PRNo", myFwSeg.PRNo, 
                                                "@BPT", myFwSeg.BPT, 
                                                "@EPT", myFwSeg.EPT,
                                                "@BMP", myFwSeg.BMP, 
                                                "@EMP", myFwSeg.EMP, 
                                                "@FromDescription", myFwSeg.FromDescription, 
                                                "@ToDescription", myFwSeg.ToDescription,
                                                "@FW_Act51", myFwSeg.LegalSystemAct51, 
                                                "@FW_NFC", myFwSeg.FunctionClassNFC, 
                                                "@CountyL", myFwSeg.CountyLeft, 
                                                "@CountyR", myFwSeg.CountyRight, 
                                                "@CityTwpL", myFwSeg.CityTwpLeft, 
                                                "@CityTwpR", myFwSeg.CityTwpRight,
                                                "@Alias", myFwSeg.Alias, 
                                                "@AliasPrefix", myFwSeg.AliasPrefix, 
                                                "@AliasType", myFwSeg.AliasType, 
                                                "@AliasSuffix", myFwSeg.AliasSuffix, 
                                                "@FullName", myFwSeg.FullName);

                        //add the bike linear mark
                        iID = this.GenerateNewID(trans, "LMARK_LinearSegment", "ID");
                        // IDENTITY_INSERT allows the generated ID to be stored explicitly.
                        // CalculatedLength is Emp-Bmp and UserLength is that value times 5280.
                        // Example: Bmp 1.0 and Emp 1.5 give 0.5 and 2640. Collect is stored as 0.
                        strSql = "SET IDENTITY_INSERT dbo.LMARK_LinearSegment ON; INSERT INTO dbo.LMARK_LinearSegment (ID, PRNo, FWSegID, Bmp, Emp, Collect, CalculatedLength, CalculatedLengthUnit, UserLength, UserLengthUnit, FromDesc) VALUES (@ID, @PRNo, @FWSegID, @Bmp, @Emp, 0, @Emp-@Bmp, 4, (@Emp-@Bmp)*5280, 2, @FromDesc);SET IDENTITY_INSERT dbo.LMARK_LinearSegment OFF; ";

                         Inline.ExecuteNonQuery(trans, strSql, 
                                                                "@ID", iID, 
                                                                "@PRNo", myFwSeg.PRNo,
                                                                "@FWSegID", myFwSeg.ID, 
                                                                "@BMP", myFwSeg.BMP,
                                                                "@Emp", myFwSeg.EMP, 
                                                                "@FromDesc", myFwSeg.FromDescription + " - " + myFwSeg.ToDescription);

                        // addSegment becomes true only after Commit succeeds.
                        trans.Commit();
                        addSegment = true;
                    }
                    catch (System.Exception exc)
                    {
                        addSegment = false;
                        trans.Rollback();
                        throw new VELVATEC.Roadsoft.Shared.RSSharedException("An exception occurred while editing segment.", exc);
                    }
                    finally
                    {
                        // The connection is closed here whether or not the commit succeeded; the
                        // using block also disposes it.
                        dbConn.Close();
                    }
                }

            }


            if (addSegment)
            {
                // The edited shape is added to the framework segment layer and given the saved ID,
                // PR number, mileages and name. That layer and the road layer are then saved.
                DRAROVEL_Shape newShp =  (DRAROVEL_Shape)(DRAROVEL_ShapeArc)(((DRAROVEL_LayerVector)_FWSegLayer.DRAROVELLayer).AddShape((DRAROVEL_Shape)_EditShape));
                newShp.SetField("ID", myFwSeg.ID);
                newShp.SetField("PRNo", myFwSeg.PRNo);
                newShp.SetField("BMP", myFwSeg.BMP);
                newShp.SetField("EMP", myFwSeg.EMP);
                newShp.SetField("Name", myFwSeg.FullName);
                this._FWSegLayer.DRAROVELLayer.SaveAll();
                this._ViewManager.CurrentView.MapLayers[SharedUtils.GetTatukLayerNameForLayer(DALRINOR.Roadsoft.Shared.PCL.RoadsoftLayerType.Road)].DRAROVELLayer.SaveAll();
                List<int> mList = new List<int>();
                mList.Add(myFwSeg.ID);
                if (mList.Count > 0)
                {
                    using (ProgressHelper helper = new ProgressHelper("Creating Road Shapes"))
                    {
                        RoadShapeCreator rsc = new RoadShapeCreator();
                        // The progress bar is updated only for positive percentages and hidden for
                        // negative ones; a value of 0 is ignored.
                        rsc.ShapeCreatorStatusUpdated += delegate(object se, ShapeCreatorEventArgs ea) 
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
                        
                        // Road shapes are built only for the one new segment ID, using the global
                        // connection information. Linear pavement marking shapes follow under
                        // their own progress display.
                        rsc.CreateRoadShapes(CoreUtils.GlobalUserInfo.ConnectionInfo, mList);
                    }
                    using (new ProgressHelper("Creating Linear Pavement Marking Shapes"))
                    {
                        CreateLinearPMarkShapes(myFwSeg.ID);
                    }
                }
                this._EditsOccured = true;
            }

            // This point is reached only after a successful save: a failed validation returns
            // earlier and a database error propagates out above. The map is redrawn and the edit
            // session ends here.
            this._Viewer.InvalidateExtent(this._Viewer.VisibleExtent);

            this.EndEdit();

        }
    }
}
