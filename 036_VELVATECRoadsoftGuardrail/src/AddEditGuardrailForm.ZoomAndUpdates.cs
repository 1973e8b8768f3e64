/*
 * Keeps the guardrail edit form's map view and its second viewer, _Traveler, in step, and turns
 * the selected end point into route numbers and milepoints. UpdateGuardrailLocation picks the
 * first or last ordered framework segment touching each end point and offsets its milepoint by the
 * distance measured along the top or bottom road. The zoom helpers change the map and, where they
 * also call it, _Traveler together, and most of them do nothing on an empty map.
 * UpdateReferencedIntersection shows the marker shapes that match the chosen end.
 */
using System;
using System.Linq;
using LorlaRel.RENNORIX;
using System.Windows.Forms;
using VELVATEC.Roadsoft.Guardrail.OM;
using VELVATEC.Roadsoft.Shared;
using DALRINOR.Common.Utils;
using static VELVATEC.Roadsoft.Shared.SharedUtils;
using VELVATEC.Tatuk;

namespace VELVATEC.Roadsoft.Guardrail
{
    internal partial class AddEditGuardrailForm : RSLDCBaseForm
    {
        #region Methods

        /// <summary>
        /// Needs at least one entry in _FWSegListOrdered, since index 0 is read without a check.
        /// </summary>
        private void UpdateGuardrailLocation()
        {
            FWSeg fwSeg;
            decimal endMP = 0, diff = 0;

            // Any point other than _FirstPointID is measured on the top road; the first point is
            // measured on the bottom road.
            var topPt = _NewGrailLocation.PtID != _FirstPointID;

            //determine primary fw seg and endMP
            fwSeg = (_FWSegListOrdered[0].Bpt == _NewGrailLocation.PtID || _FWSegListOrdered[0].Ept == _NewGrailLocation.PtID) ? _FWSegListOrdered[0] : _FWSegListOrdered.Last();

            if (fwSeg.Bpt == _NewGrailLocation.PtID)
            {
                // Example: topPt with _TopEmp 2.500 and _TopMP 2.300 gives diff 0.200, so a
                // segment with Bmp 1.000 gives endMP 1.200.
                diff = topPt ? _TopEmp - _TopMP : _BottomMP - _BottomBmp;
                endMP = fwSeg.Bmp + diff;
            }
            else
            {
                // The sign is flipped from the branch above because the offset is taken from the
                // segment's end. With the same numbers, diff is -0.200, and endMP is Emp minus
                // 0.200.
                diff = topPt ? _TopMP - _TopEmp : _BottomBmp - _BottomMP;
                endMP = fwSeg.Emp + diff;
            }
            // Only the magnitude is shown as the reference distance, so 0.200 and -0.200 both
            // display as 0.200.
            diff = Math.Abs(diff);

            //capture ref dist
            if (_Units == Units.Feet)
            {
                _RefDistTextBox.Text = diff.ToFeet().ToString();
            }
            else
            {
                _RefDistTextBox.Text = diff.ToString("0.000");
            }

            //update the primary data grid
            _NewGrailLocation.FrameworkSegmentID = fwSeg.ID;
            _NewGrailLocation.PRNo = fwSeg.PRNo;
            _NewGrailLocation.Milepoint = endMP;

            #region Departing LOC Data

            // The departing end reuses the same rules, with the opposite road chosen by flipping
            // topPt. It does not change the reference-distance box.
            endMP = 0;
            diff = 0;

            topPt = !topPt;

            //determine primary fw seg and endMP
            fwSeg = (_FWSegListOrdered[0].Bpt == _NewGrailLocation.DepartingPtID || _FWSegListOrdered[0].Ept == _NewGrailLocation.DepartingPtID) ? _FWSegListOrdered[0] : _FWSegListOrdered.Last();

            if (fwSeg.Bpt == _NewGrailLocation.DepartingPtID)
            {
                diff = topPt ? _TopEmp - _TopMP : _BottomMP - _BottomBmp;
                endMP = fwSeg.Bmp + diff;
            }
            else
            {
                diff = topPt ? _TopMP - _TopEmp : _BottomBmp - _BottomMP;
                endMP = fwSeg.Emp + diff;
            }

            //update the departing data grid
            _NewGrailLocation.DepartingPRNo = fwSeg.PRNo;
            _NewGrailLocation.DepartingMP = endMP;

            #endregion Departing LOC Data
        }

        private void UpdateMapModeToolbarButtons()
        {
            // Each button is checked only when its mode is active. A mode outside these four
            // leaves every button unchecked.
            _SelectButton.Checked = _Map.Mode == DRAROVEL_ViewerMode.Select;
            _PanButton.Checked = _Map.Mode == DRAROVEL_ViewerMode.Drag;
            _ZoomButton.Checked = _Map.Mode == DRAROVEL_ViewerMode.Zoom;
            _ZoomExButton.Checked = _Map.Mode == DRAROVEL_ViewerMode.ZoomEx;
        }

        private void UpdateReferencedIntersection()
        {
            // The first point pairs with end shape 0 and the bottom intersection marker; any other
            // point pairs with shape 1 and the top marker.
            if (_NewGrailLocation.PtID == _FirstPointID)
            {
                _EndPointShapes[0].IsHidden = false;
                _EndPointShapes[1].IsHidden = true;

                _TravelerBottomIntPoint.IsHidden = false;
                _TravelerTopIntPoint.IsHidden = true;
            }
            else
            {
                _EndPointShapes[0].IsHidden = true;
                _EndPointShapes[1].IsHidden = false;

                _TravelerBottomIntPoint.IsHidden = true;
                _TravelerTopIntPoint.IsHidden = false;
            }

            // _Traveler is redrawn so the marker visibility changes show.
            _Traveler.Update();
        }

        private void ZoomOut()
        {
            if (_Map.IsEmpty)
            {
                return;
            }

            var currentCursor = Cursor;

            try
            {
                Cursor = Cursors.WaitCursor;
                // The map and _Traveler are both halved, so their zoom levels keep the same ratio.
                _Map.Zoom /= 2;
                _Traveler.Zoom /= 2;
            }
            finally { Cursor = currentCursor; }
        }

        private void ZoomIn()
        {
            if (_Map.IsEmpty)
            {
                return;
            }

            var currentCursor = Cursor;

            try
            {
                Cursor = Cursors.WaitCursor;
                // Doubling both views mirrors ZoomOut, so one ZoomIn undoes one ZoomOut.
                _Map.Zoom *= 2;
                _Traveler.Zoom *= 2;
            }
            finally { Cursor = currentCursor; }
        }

        private void ZoomtoFullExtent()
        {
            if (_Map.IsEmpty)
            {
                return;
            }

            var currentCursor = Cursor;

            try
            {
                Cursor = Cursors.WaitCursor;
                // The map shows the framework segments' extent, while _Traveler uses its own full
                // extent.
                _Map.VisibleExtent = _FWSegExtent;
                _Traveler.FullExtent();
            }
            finally { Cursor = currentCursor; }
        }

        /// <summary>
        /// Any exception is shown to the user through DisplayException instead of being passed up.
        /// </summary>
        private void ZoomtoGuardrailExtent()
        {
            try
            {
                if (_GrailEdit1 == null)
                {
                    ZoomtoRoadExtent();
                    return;
                }

                var extent = _GrailEdit1.Extent;

                // A hidden first guardrail shape falls back to the second one, and then to the
                // road extent if there is no second.
                if (_GrailEdit1.IsHidden)
                {
                    if (_GrailEdit2 == null)
                    {
                        ZoomtoRoadExtent();
                        return;
                    }

                    extent = _GrailEdit2.Extent;
                }

                // The extent is padded by 10 using the map, so the guardrail is not drawn against
                // the view edge.
                _Map.VisibleExtent = ((Extent)extent).BufferedExtent(10, _Map);
            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex, this);
            }
        }

        private void ZoomtoRoadExtent()
        {
            if (_Map.IsEmpty)
            {
                return;
            }

            var currentCursor = Cursor;

            try
            {
                Cursor = Cursors.WaitCursor;
                // Unlike the other zoom helpers, this one leaves _Traveler unchanged.
                _Map.VisibleExtent = _RoadSegExtent;
            }
            finally { Cursor = currentCursor; }
        }

        private void ZoomToShapeExtent(DRAROVEL_Shape shape)
        {
            // The shape is buffered by 1 before its extent is taken. The cast throws if MakeBuffer
            // returns anything other than a polygon.
            var buffer = (DRAROVEL_ShapePolygon)TatukUtils.TatukTopology.MakeBuffer(shape, 1);
            _Map.VisibleExtent = buffer.Extent;
        }

        protected override void Dispose(bool disposing)
        {
            // The designer components container is disposed only on an explicit Dispose, not
            // during finalization.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion Methods
    }
}
