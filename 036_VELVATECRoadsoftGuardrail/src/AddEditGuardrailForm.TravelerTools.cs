/*
 * Draws and updates the traveler strip map used to place a guardrail along a route span. The map
 * uses a vertical coordinate space where 0 is the span start and 100000 is _MaxLength miles.
 * Traveler_Setup sets the first bottom and top milepoints, then builds the guardrail and underline
 * layers. The drag handlers later move those milepoints, recreate the drag markers on the
 * underline layer, and refresh the length box, the guardrail drawing and its location.
 * Traveler_MilesToTool and Traveler_ToolsToMiles convert between milepoints and map Y values, and
 * the drag methods need the underline layer to exist already.
 */
using System;
using System.Drawing;
using LorlaRel.RENNORIX;
using VELVATEC.Roadsoft.Shared;
using static VELVATEC.Roadsoft.Shared.Length.SharedUtilsPCL.Convert;

namespace VELVATEC.Roadsoft.Guardrail
{
    internal partial class AddEditGuardrailForm : RSLDCBaseForm
    {
        /// <summary>
        /// Rebuilds the "Sidelines" layer of tick lines and length labels: orange ticks left of the
        /// axis for the bottom segment's begin, end and guardrail milepoints, and blue ticks for
        /// the top segment's. Each group also gets two vertical lock lines at the outer x position:
        /// one from the segment begin to the guardrail milepoint, one from the guardrail milepoint
        /// to the segment end, each labelled with its length.
        /// </summary>
        private void Traveler_AddSidelines()
        {
            //if already exist remove it
            if (_Traveler.Get("Sidelines") != null)
                _Traveler.Delete("Sidelines");

            //force a total redraw
            _Traveler.Invalidate();

            //create sideline layer
            DRAROVEL_Extent extent;
            // The extent reaches 12000 units either side of the axis and 3000 beyond each end of
            // the 0 to 100000 range, which leaves room for ticks at x = ±6000 and their labels.
            extent = DRAROVEL_Utils.GisExtent(-12000, -3000, 12000, 103000);
            var sideLayer = new DRAROVEL_LayerVector
            {
                Name = "Sidelines",
                Extent = extent
            };

            //Add label field
            sideLayer.AddField("label", DRAROVEL_FieldType.String, 255, 0);

            //Set up sideLayer to show line labels
            sideLayer.Params.Labels.Field = "label";
            sideLayer.Params.Labels.Alignment = DRAROVEL_LabelAlignment.LeftJustify;
            sideLayer.Params.Labels.Position = DRAROVEL_LabelPosition.MiddleLeft;
            sideLayer.Params.Labels.Allocator = false;
            sideLayer.Params.Labels.Color = Color.White;
            sideLayer.Params.Labels.Pattern = DRAROVEL_BrushStyle.Solid;
            sideLayer.Params.Labels.FontColor = Color.FromArgb(213, 94, 0);
            sideLayer.Params.Labels.OutlineStyle = DRAROVEL_PenStyle.Clear;
            sideLayer.Params.Labels.Width = 5000;
            sideLayer.Params.Labels.Visible = true;

            //Add sideLayer to traveler map
            _Traveler.Add(sideLayer);
            sideLayer.Move(_Traveler.Items.Count);

            // Tick lines run from x = bounds to the axis at x = 0, so bottom ticks always sit on
            // the negative (left) side.
            double bounds = -6000.0;
            DRAROVEL_Shape shp = sideLayer.CreateShape(DRAROVEL_ShapeType.Arc);
            Color clr = Color.FromArgb(213, 94, 0);

            //BottomBmp
            shp.AddPart();
            // Each tick's Y comes from Traveler_MilesToTool, so a milepoint at half of _MaxLength
            // lands at Y 50000.
            double aline = Traveler_MilesToTool(_BottomBmp);
            shp.AddPoint(DRAROVEL_Utils.GisPoint(bounds, aline));
            shp.AddPoint(DRAROVEL_Utils.GisPoint(0, aline));
            shp.Params.Line.Width = -1;
            shp.Params.Line.Color = clr;

            //BottomEmp
            shp = sideLayer.CreateShape(DRAROVEL_ShapeType.Arc);
            shp.AddPart();
            aline = Traveler_MilesToTool(_BottomEmp);
            shp.AddPoint(DRAROVEL_Utils.GisPoint(bounds, aline));
            shp.AddPoint(DRAROVEL_Utils.GisPoint(0, aline));
            shp.Params.Line.Width = -1;
            shp.Params.Line.Color = clr;

            //BottomMP
            shp = sideLayer.CreateShape(DRAROVEL_ShapeType.Arc);
            shp.AddPart();
            aline = Traveler_MilesToTool(_BottomMP);
            shp.AddPoint(DRAROVEL_Utils.GisPoint(bounds, aline));
            shp.AddPoint(DRAROVEL_Utils.GisPoint(0, aline));
            shp.Params.Line.Width = -1;
            shp.Params.Line.Color = clr;

            //bottom Lock Line
            shp = sideLayer.CreateShape(DRAROVEL_ShapeType.Arc);

            // This lock line runs vertically at x = bounds from _BottomBmp up to _BottomMP,
            // marking the part of the bottom segment before the guardrail point.
            shp.AddPart();
            aline = Traveler_MilesToTool(_BottomBmp);
            shp.AddPoint(DRAROVEL_Utils.GisPoint(bounds, aline));
            aline = Traveler_MilesToTool(_BottomMP);
            shp.AddPoint(DRAROVEL_Utils.GisPoint(bounds, aline));

            shp.Params.Line.Width = -1;
            shp.Params.Line.Color = clr;

            // Example: _BottomBmp 0.100 and _BottomMP 0.350 give dif 0.250, shown as "0.250" in
            // miles or converted by Miles.ToFeet when the form is in feet.
            decimal dif = _BottomMP - _BottomBmp;
            string label;

            if (_Units == Units.Feet)
            {
                label = Miles.ToFeet(dif).ToString();
            }
            else
            {
                label = dif.ToString("0.000");
            }
            // This lock line writes its label both to the layer's "label" field and to the shape's
            // own label value; the later lock lines set only the shape's label value.
            shp.SetField("label", label);
            shp.Params.Labels.Value = label;

            shp.Params.Labels.Alignment = DRAROVEL_LabelAlignment.LeftJustify;
            shp.Params.Labels.Position = DRAROVEL_LabelPosition.MiddleLeft;
            shp.Params.Labels.Allocator = false;
            shp.Params.Labels.Color = Color.White;
            shp.Params.Labels.Pattern = DRAROVEL_BrushStyle.Solid;
            shp.Params.Labels.FontColor = clr;
            shp.Params.Labels.OutlineStyle = DRAROVEL_PenStyle.Clear;
            shp.Params.Labels.OutlineColor = Color.Black;
            // Font size is raised by 2 from its current value for the length labels on lock lines.
            shp.Params.Labels.AssignSizeToFont((shp.Params.Labels.Font.Size) + 2);
            shp.Params.Labels.Width = 5000;

            // Second bottom lock line, from _BottomMP to _BottomEmp, covering the rest of the
            // bottom segment.
            shp = sideLayer.CreateShape(DRAROVEL_ShapeType.Arc);
            shp.AddPart();
            aline = Traveler_MilesToTool(_BottomMP);
            shp.AddPoint(DRAROVEL_Utils.GisPoint(bounds, aline));

            aline = Traveler_MilesToTool(_BottomEmp);
            shp.AddPoint(DRAROVEL_Utils.GisPoint(bounds, aline));
            shp.Params.Line.Width = -1;
            shp.Params.Line.Color = clr;

            dif = _BottomEmp - _BottomMP;
            if (_Units == Units.Feet)
            {
                shp.Params.Labels.Value = Miles.ToFeet(dif).ToString();
            }
            else
            {
                shp.Params.Labels.Value = dif.ToString("0.000");
            }

            shp.Params.Labels.Alignment = DRAROVEL_LabelAlignment.LeftJustify;
            shp.Params.Labels.Position = DRAROVEL_LabelPosition.MiddleLeft;
            shp.Params.Labels.Allocator = false;
            shp.Params.Labels.Color = Color.White;
            shp.Params.Labels.Pattern = DRAROVEL_BrushStyle.Solid;
            shp.Params.Labels.FontColor = clr;
            shp.Params.Labels.OutlineStyle = DRAROVEL_PenStyle.Clear;
            shp.Params.Labels.OutlineColor = Color.Black;
            shp.Params.Labels.AssignSizeToFont((shp.Params.Labels.Font.Size) + 2);
            shp.Params.Labels.Width = 5000;

            //Special Cases, top and bottom are the same point, top lines and labels go on the right side
            double lineX = 0.0;
            bool justify = false;

            // When both segments share the same end milepoint, the two sets of ticks would be
            // drawn on top of each other. The top ticks therefore go on the positive side (x =
            // 6000), and justify later moves their lock labels to MiddleRight.
            if (_BottomEmp == _TopEmp)
            {
                lineX = bounds * -1; //lines start at positive axis
                justify = true;
            }
            else
            {
                lineX = bounds;
            }

            //TopBmp
            shp = sideLayer.CreateShape(DRAROVEL_ShapeType.Arc);

            // Top segment lines switch to blue so they can be told apart from the orange bottom
            // lines.
            clr = Color.FromArgb(0, 114, 178);

            shp.AddPart();
            aline = Traveler_MilesToTool(_TopBmp);
            shp.AddPoint(DRAROVEL_Utils.GisPoint(lineX, aline));
            shp.AddPoint(DRAROVEL_Utils.GisPoint(0, aline));
            shp.Params.Line.Width = -1;
            shp.Params.Line.Color = clr;

            //TopEmp
            shp = sideLayer.CreateShape(DRAROVEL_ShapeType.Arc);
            shp.AddPart();
            aline = Traveler_MilesToTool(_TopEmp);
            shp.AddPoint(DRAROVEL_Utils.GisPoint(lineX, aline));
            shp.AddPoint(DRAROVEL_Utils.GisPoint(0, aline));
            shp.Params.Line.Width = -1;
            shp.Params.Line.Color = clr;

            //TopMP
            shp = sideLayer.CreateShape(DRAROVEL_ShapeType.Arc);
            shp.AddPart();
            aline = Traveler_MilesToTool(_TopMP);
            shp.AddPoint(DRAROVEL_Utils.GisPoint(lineX, aline));
            shp.AddPoint(DRAROVEL_Utils.GisPoint(0, aline));
            shp.Params.Line.Width = -1;
            shp.Params.Line.Color = clr;

            //top Lock Line
            shp = sideLayer.CreateShape(DRAROVEL_ShapeType.Arc);

            // Top lock line from _TopBmp to _TopMP, drawn at lineX so it follows the side chosen
            // above.
            shp.AddPart();
            aline = Traveler_MilesToTool(_TopBmp);
            shp.AddPoint(DRAROVEL_Utils.GisPoint(lineX, aline));
            aline = Traveler_MilesToTool(_TopMP);
            shp.AddPoint(DRAROVEL_Utils.GisPoint(lineX, aline));
            shp.Params.Line.Width = -1;
            shp.Params.Line.Color = clr;

            dif = _TopMP - _TopBmp;
            if (_Units == Units.Feet)
            {
                shp.Params.Labels.Value = Miles.ToFeet(dif).ToString();
            }
            else
            {
                shp.Params.Labels.Value = dif.ToString("0.000");
            }
            shp.Params.Labels.Alignment = DRAROVEL_LabelAlignment.LeftJustify;
            shp.Params.Labels.Position = DRAROVEL_LabelPosition.MiddleLeft;
            shp.Params.Labels.Allocator = false;
            shp.Params.Labels.Color = Color.White;
            shp.Params.Labels.Pattern = DRAROVEL_BrushStyle.Solid;
            shp.Params.Labels.FontColor = clr;
            shp.Params.Labels.OutlineStyle = DRAROVEL_PenStyle.Clear;
            shp.Params.Labels.OutlineColor = Color.Black;
            shp.Params.Labels.AssignSizeToFont((shp.Params.Labels.Font.Size) + 2);
            shp.Params.Labels.Width = 5000;
            // Position was just set to MiddleLeft; it is overridden only in the shared-end case.
            if (justify)
            {
                shp.Params.Labels.Position = DRAROVEL_LabelPosition.MiddleRight;
            }

            // Second top lock line from _TopMP to _TopEmp, labelled with _TopEmp - _TopMP.
            shp = sideLayer.CreateShape(DRAROVEL_ShapeType.Arc);
            shp.AddPart();
            aline = Traveler_MilesToTool(_TopEmp);
            shp.AddPoint(DRAROVEL_Utils.GisPoint(lineX, aline));
            aline = Traveler_MilesToTool(_TopMP);
            shp.AddPoint(DRAROVEL_Utils.GisPoint(lineX, aline));
            shp.Params.Line.Width = -1;
            shp.Params.Line.Color = clr;

            dif = _TopEmp - _TopMP;
            if (_Units == Units.Feet)
            {
                shp.Params.Labels.Value = Miles.ToFeet(dif).ToString();
            }
            else
            {
                shp.Params.Labels.Value = dif.ToString("0.000");
            }

            shp.Params.Labels.Alignment = DRAROVEL_LabelAlignment.LeftJustify;
            shp.Params.Labels.Position = DRAROVEL_LabelPosition.MiddleLeft;
            shp.Params.Labels.Allocator = false;
            shp.Params.Labels.Color = Color.White;
            shp.Params.Labels.Pattern = DRAROVEL_BrushStyle.Solid;
            shp.Params.Labels.FontColor = clr;
            shp.Params.Labels.OutlineStyle = DRAROVEL_PenStyle.Clear;
            shp.Params.Labels.OutlineColor = Color.Black;
            shp.Params.Labels.AssignSizeToFont((shp.Params.Labels.Font.Size) + 2);
            shp.Params.Labels.Width = 5000;
            if (justify)
            {
                shp.Params.Labels.Position = DRAROVEL_LabelPosition.MiddleRight;
            }
        }

        /// <summary>
        /// Rebuilds the underline layer: two green cross markers at the span's ends (Y 0 and Y
        /// 100000) and the line shapes along the axis, kept in fields. Which line fields are set
        /// depends on how the bottom and top segments meet, and the fields not used in a case are
        /// set to null.
        /// </summary>
        private void Traveler_AddUnderline()
        {
            //If Exists remove it
            if (_Traveler.Get(TRAV_UNDERLN_LYR) != null)
                _Traveler.Delete(TRAV_UNDERLN_LYR);

            //Force a total redraw
            _Traveler.Invalidate();

            DRAROVEL_Extent extent;
            // Narrower than the sidelines layer: only ±6000 across, with the same 3000 margin
            // beyond each end.
            extent = DRAROVEL_Utils.GisExtent(-6000, -3000, 6000, 103000);
            var sideLayer = new DRAROVEL_LayerVector
            {
                Name = TRAV_UNDERLN_LYR,
                Extent = extent
            };

            //Add sideLayer to traveler map
            _Traveler.Add(sideLayer);
            sideLayer.Move(_Traveler.Items.Count);

            _TravelerTopIntPoint = (DRAROVEL_ShapePoint)sideLayer.CreateShape(DRAROVEL_ShapeType.Point);
            _TravelerTopIntPoint.AddPart();
            // _MaxLength passed through Traveler_MilesToTool always maps to 100000, the top end of
            // the span.
            _TravelerTopIntPoint.AddPoint(DRAROVEL_Utils.GisPoint(0, Traveler_MilesToTool((decimal)_MaxLength)));
            _TravelerTopIntPoint.Params.Marker.Size = -15;
            _TravelerTopIntPoint.Params.Marker.OutlineWidth = -1;
            _TravelerTopIntPoint.Params.Marker.Style = DRAROVEL_MarkerStyle.DiagCross;
            _TravelerTopIntPoint.Params.Marker.Color = Color.Green;

            _TravelerBottomIntPoint = (DRAROVEL_ShapePoint)sideLayer.CreateShape(DRAROVEL_ShapeType.Point);
            _TravelerBottomIntPoint.AddPart();
            _TravelerBottomIntPoint.AddPoint(DRAROVEL_Utils.GisPoint(0, 0));
            _TravelerBottomIntPoint.Params.Marker.Size = -15;
            _TravelerBottomIntPoint.Params.Marker.OutlineWidth = -1;
            _TravelerBottomIntPoint.Params.Marker.Style = DRAROVEL_MarkerStyle.DiagCross;
            _TravelerBottomIntPoint.Params.Marker.Color = Color.Green;

            double aline;

            // if they are the same Then just show one object
            // else show the others as lines
            if (_TopEmp == _BottomEmp)
            {
                // Shared end milepoint: one line spans the whole axis from 0 to 100000, and the
                // separate bottom and top lines are cleared.
                _TravelerBottomLine = null;
                _TravelerTopLine = null;
                _TravelerUnderLine = (DRAROVEL_ShapeArc)sideLayer.CreateShape(DRAROVEL_ShapeType.Arc);
                _TravelerUnderLine.AddPart();
                _TravelerUnderLine.AddPoint(DRAROVEL_Utils.GisPoint(0, 0));
                aline = Traveler_MilesToTool((decimal)_MaxLength);
                _TravelerUnderLine.AddPoint(DRAROVEL_Utils.GisPoint(0, aline));
                _TravelerUnderLine.Params.Line.Width = 0;
            }
            else
            {
                // When the top segment begins where the bottom one ends, both lines start at Y 0.
                // The bottom line ends at _BottomEmp and the top line at _TopEmp, so the top line
                // overlaps the bottom one.
                if (_TopBmp == _BottomEmp)
                {
                    _TravelerUnderLine = null;
                    //construct the bottom line
                    _TravelerBottomLine = (DRAROVEL_ShapeArc)sideLayer.CreateShape(DRAROVEL_ShapeType.Arc);
                    _TravelerBottomLine.AddPart();
                    _TravelerBottomLine.AddPoint(DRAROVEL_Utils.GisPoint(0, 0));
                    aline = Traveler_MilesToTool(_BottomEmp);
                    _TravelerBottomLine.AddPoint(DRAROVEL_Utils.GisPoint(0, aline));

                    _TravelerBottomLine.Params.Line.Width = 0;
                    //construct the top line
                    _TravelerTopLine = (DRAROVEL_ShapeArc)sideLayer.CreateShape(DRAROVEL_ShapeType.Arc);
                    _TravelerTopLine.AddPart();
                    _TravelerTopLine.AddPoint(DRAROVEL_Utils.GisPoint(0, 0));
                    aline = Traveler_MilesToTool(_TopEmp);
                    _TravelerTopLine.AddPoint(DRAROVEL_Utils.GisPoint(0, aline));

                    _TravelerTopLine.Params.Line.Width = 0;
                }
                else
                {
                    // Otherwise the axis is split into three pieces in a row: 0 to _BottomEmp,
                    // _BottomEmp to _TopBmp, and _TopBmp to _TopEmp. Only the outer two are kept
                    // in fields.
                    _TravelerUnderLine = null;
                    //construct the bottom line
                    _TravelerBottomLine = (DRAROVEL_ShapeArc)sideLayer.CreateShape(DRAROVEL_ShapeType.Arc);
                    _TravelerBottomLine.AddPart();
                    _TravelerBottomLine.AddPoint(DRAROVEL_Utils.GisPoint(0, 0));
                    aline = Traveler_MilesToTool(_BottomEmp);
                    _TravelerBottomLine.AddPoint(DRAROVEL_Utils.GisPoint(0, aline));
                    _TravelerBottomLine.Params.Line.Width = 0;

                    //construct the first middle piece
                    var shp = (DRAROVEL_ShapeArc)sideLayer.CreateShape(DRAROVEL_ShapeType.Arc);
                    shp.AddPart();
                    // aline still holds the tool value of _BottomEmp here, so the middle piece
                    // starts where the bottom line ends.
                    shp.AddPoint(DRAROVEL_Utils.GisPoint(0, aline));
                    aline = Traveler_MilesToTool(_TopBmp);
                    shp.AddPoint(DRAROVEL_Utils.GisPoint(0, aline));
                    shp.Params.Line.Width = 0;

                    //construct the top line
                    _TravelerTopLine = (DRAROVEL_ShapeArc)sideLayer.CreateShape(DRAROVEL_ShapeType.Arc);
                    _TravelerTopLine.AddPart();
                    _TravelerTopLine.AddPoint(DRAROVEL_Utils.GisPoint(0, aline));
                    aline = Traveler_MilesToTool(_TopEmp);
                    _TravelerTopLine.AddPoint(DRAROVEL_Utils.GisPoint(0, aline));
                    _TravelerTopLine.Params.Line.Width = 0;
                }
            }
        }

        /// <summary>
        /// Moves the guardrail's bottom milepoint to mp and redraws its drag marker. With the
        /// length lock checked, _TopMP shifts by the same amount so the length holds. If that would
        /// push the top out of the top segment, the top is clamped and mp is recomputed from
        /// _LockedLength, so the dragged position is dropped.
        /// </summary>
        private void Traveler_CreateDragBottomPoint(decimal mp)
        {
            decimal len;

            // len is positive when the bottom moves down. Example: _BottomMP 0.400 and mp 0.300
            // give len 0.100, and with _TopMP 0.700 the locked top becomes 0.600.
            len = _BottomMP - mp;
            if (_LockLengthCheckBox.Checked)
            {
                // Past the top segment's end: _TopMP becomes _TopEmp and the bottom is placed
                // _LockedLength below it.
                if (_TopMP - len > _TopEmp)
                {
                    _TopMP = _TopEmp;
                    mp = _TopMP - _LockedLength;
                }
                else
                {
                    // At or below the top segment's begin, the top is held 0.001 above _TopBmp and
                    // the bottom follows _LockedLength below it.
                    if (_TopMP - len <= _TopBmp)
                    {
                        _TopMP = _TopBmp + new decimal(0.001);
                        mp = _TopMP - _LockedLength;
                    }
                    else
                    {
                        _TopMP = _TopMP - len;
                    }
                }
            }

            _BottomMP = mp;

            // The old marker is deleted before a new one is made, so the field holds at most one
            // bottom marker.
            if (_TravelerDragBottomPt != null)
            {
                _TravelerDragBottomPt.Delete();
                _TravelerDragBottomPt = null;
            }

            DRAROVEL_LayerVector sideLayer;
            // The underline layer must already exist here; Traveler_AddUnderline creates it.
            sideLayer = (DRAROVEL_LayerVector)_Traveler.Get(TRAV_UNDERLN_LYR);

            _TravelerDragBottomPt = (DRAROVEL_ShapePoint)sideLayer.CreateShape(DRAROVEL_ShapeType.Point);
            _TravelerDragBottomPt.AddPart();
            _TravelerDragBottomPt.AddPoint(DRAROVEL_Utils.GisPoint(0, Traveler_MilesToTool(mp)));
            _TravelerDragBottomPt.Params.Marker.Size = -8;
            _TravelerDragBottomPt.Params.Marker.Style = DRAROVEL_MarkerStyle.Circle;

            // In lock mode the top marker is rebuilt too, because _TopMP may have changed above.
            if (_LockLengthCheckBox.Checked)
            {
                if (_TravelerDragTopPt != null)
                {
                    _TravelerDragTopPt.Delete();
                    _TravelerDragTopPt = null;
                }

                _TravelerDragTopPt = (DRAROVEL_ShapePoint)sideLayer.CreateShape(DRAROVEL_ShapeType.Point);
                _TravelerDragTopPt.AddPart();
                _TravelerDragTopPt.AddPoint(DRAROVEL_Utils.GisPoint(0, Traveler_MilesToTool(_TopMP)));
                _TravelerDragTopPt.Params.Marker.Size = -8;
                _TravelerDragTopPt.Params.Marker.Style = DRAROVEL_MarkerStyle.Circle;
            }

            _TravelerDragBottomPt.Params.Marker.Color = Color.FromArgb(213, 94, 0);
            // The top marker can still be null when the lock is off and the top has never been
            // dragged.
            if (_TravelerDragTopPt != null)
                _TravelerDragTopPt.Params.Marker.Color = Color.FromArgb(213, 94, 0);

            // Traveler_UpdateLength refreshes _LockedLength from the new milepoints first. Only
            // then is the guardrail redrawn, the map updated and the location recomputed.
            Traveler_UpdateLength();
            Traveler_AddGuardrail();
            _Traveler.Update();
            UpdateGuardrailLocation();
        }

        /// <summary>
        /// Mirror of Traveler_CreateDragBottomPoint for the top milepoint. With the lock checked,
        /// _BottomMP moves by the same amount and is clamped to the bottom segment, and mp is
        /// recomputed as _BottomMP + _LockedLength when a clamp applies.
        /// </summary>
        private void Traveler_CreateDragTopPoint(decimal mp)
        {
            decimal len;
            len = _TopMP - mp;
            if (_LockLengthCheckBox.Checked)
            {
                // Example: _BottomMP 0.150 and _BottomBmp 0.100, with the top dragged down by
                // 0.080. The shifted 0.070 is below 0.100, so the bottom is clamped to 0.100 and
                // the top set to 0.100 + _LockedLength.
                if (_BottomMP - len < _BottomBmp)
                {
                    _BottomMP = _BottomBmp;
                    mp = _BottomMP + _LockedLength;
                }
                else
                {
                    // Kept 0.001 below _BottomEmp when the shift would reach or pass the bottom
                    // segment's end.
                    if (_BottomMP - len >= _BottomEmp)
                    {
                        _BottomMP = _BottomEmp - new decimal(0.001);
                        mp = _BottomMP + _LockedLength;
                    }
                    else
                    {
                        _BottomMP = _BottomMP - len;
                    }
                }
            }

            _TopMP = mp;

            if (_TravelerDragTopPt != null)
            {
                _TravelerDragTopPt.Delete();
                _TravelerDragTopPt = null;
            }

            DRAROVEL_LayerVector sideLayer;
            sideLayer = (DRAROVEL_LayerVector)_Traveler.Get(TRAV_UNDERLN_LYR);

            _TravelerDragTopPt = (DRAROVEL_ShapePoint)sideLayer.CreateShape(DRAROVEL_ShapeType.Point);
            _TravelerDragTopPt.AddPart();
            _TravelerDragTopPt.AddPoint(DRAROVEL_Utils.GisPoint(0, Traveler_MilesToTool(mp)));
            _TravelerDragTopPt.Params.Marker.Size = -8;
            _TravelerDragTopPt.Params.Marker.Style = DRAROVEL_MarkerStyle.Circle;

            if (_LockLengthCheckBox.Checked)
            {
                if (_TravelerDragBottomPt != null)
                {
                    _TravelerDragBottomPt.Delete();
                    _TravelerDragBottomPt = null;
                }

                _TravelerDragBottomPt = (DRAROVEL_ShapePoint)sideLayer.CreateShape(DRAROVEL_ShapeType.Point);
                _TravelerDragBottomPt.AddPart();
                _TravelerDragBottomPt.AddPoint(DRAROVEL_Utils.GisPoint(0, Traveler_MilesToTool(_BottomMP)));
                _TravelerDragBottomPt.Params.Marker.Size = -8;
                _TravelerDragBottomPt.Params.Marker.Style = DRAROVEL_MarkerStyle.Circle;
            }

            // The bottom marker can be null when the lock is off and the bottom was never dragged.
            if (_TravelerDragBottomPt != null)
                _TravelerDragBottomPt.Params.Marker.Color = Color.FromArgb(213, 94, 0);

            _TravelerDragTopPt.Params.Marker.Color = Color.FromArgb(213, 94, 0);

            Traveler_UpdateLength();
            Traveler_AddGuardrail();
            _Traveler.Update();
            UpdateGuardrailLocation();
        }

        /// <summary>
        /// Maps a milepoint in miles onto the 0 to 100000 Y range of the traveler map, scaled by
        /// _MaxLength. Example: with _MaxLength 0.8, mp 0.2 gives 25000.
        /// </summary>
        private double Traveler_MilesToTool(decimal mp)
        {
            return ((double)mp / _MaxLength) * 100000.0;
        }

        /// <summary>
        /// Builds the whole traveler view with drawing locked. It sets the first bottom and top
        /// milepoints, builds the guardrail and underline layers, and then fits the view.
        /// </summary>
        private void Traveler_Setup()
        {
            //No need to redraw as the changes are made
            _Traveler.Lock();

            Traveler_AddGuidelines();
            Traveler_AddIntersections();

            if (_FormMode == FormMode.EditExisting)
            {
                // The guardrail milepoint is measured from the end of its framework segment that
                // matches the guardrail's PtID: the segment's Bmp when PtID is its begin point,
                // otherwise its Emp.
                FWSeg fw = _FWSegList[_EditGuardrail.FrameworkSegmentID];
                decimal FWBeginMP;
                if (_EditGuardrail.PtID == fw.Bpt)
                {
                    FWBeginMP = fw.Bmp;
                }
                else
                {
                    FWBeginMP = fw.Emp;
                }

                decimal elen = _EditGuardrail.LengthCalculated;
                // lamp is the distance along the segment from that end, made absolute so the
                // segment's direction does not matter.
                decimal lamp = Math.Abs(_EditGuardrail.Milepoint - FWBeginMP);
                var singlesegment = (_FWSegTable.Rows.Count == 1);

                // When the guardrail point is the first point, the distance counts up from the
                // bottom of the traveler; otherwise it counts down from _MaxLength. Example:
                // _MaxLength 1.000, lamp 0.200 and elen 0.300 give bottom 0.200 and top 0.500
                // here, or top 0.800 and bottom 0.500 in the else branch.
                if (_FirstPointID == _NewGrailLocation.PtID)
                {
                    _BottomMP = lamp;
                    _TopMP = _BottomMP + elen;
                    // For a single segment whose departing milepoint is lower than the guardrail
                    // milepoint, lamp becomes the guardrail's top end and the length extends below
                    // it.
                    if (singlesegment && _NewGrailLocation.DepartingMP < _NewGrailLocation.Milepoint)
                    {
                        _TopMP = lamp;
                        _BottomMP = _TopMP - elen;
                    }
                }
                else
                {
                    _TopMP = (decimal)_MaxLength - lamp;
                    _BottomMP = _TopMP - elen;
                    // For a single segment whose departing milepoint is higher, the mirrored lamp
                    // position becomes the bottom end and the length extends above it.
                    if (singlesegment && _NewGrailLocation.DepartingMP > _NewGrailLocation.Milepoint)
                    {
                        _BottomMP = (decimal)_MaxLength - lamp;
                        _TopMP = _BottomMP + elen;
                    }
                }
            }
            else
            {
                // A new guardrail starts out covering the whole span.
                _BottomMP = 0;
                _TopMP = (decimal)_MaxLength;
            }

            // Traveler_UpdateLength runs first so _LockedLength matches the first milepoints. The
            // underline layer is added after the guardrail, and the drag methods need it later.
            Traveler_UpdateLength();
            Traveler_AddGuardrail();
            Traveler_AddUnderline();

            _Traveler.Unlock();
            // Called after Unlock to fit the view to the layers just built.
            _Traveler.FullExtent();
        }

        /// <summary>
        /// Inverse of Traveler_MilesToTool, rounded to three decimals by formatting and parsing.
        /// Example: _MaxLength 0.8 and dVal 25000 give 0.2, returned as 0.200.
        /// </summary>
        private decimal Traveler_ToolsToMiles(double dVal)
        {
            string sT;
            double db;

            db = (dVal / 100000.0) * _MaxLength;
            sT = db.ToString("0.000");
            return decimal.Parse(sT);
        }

        /// <summary>
        /// Recomputes _LockedLength from the current top and bottom milepoints and shows it in the
        /// length box; the lock in the drag methods uses this value. Example: _TopMP 0.500 and
        /// _BottomMP 0.200 give 0.300, shown as "0.300" in miles.
        /// </summary>
        private void Traveler_UpdateLength()
        {
            _LockedLength = _TopMP - _BottomMP;

            if (_Units == Units.Feet)
            {
                _LengthTextBox.Text = Miles.ToFeet(_LockedLength).ToString();
            }
            else
            {
                _LengthTextBox.Text = _LockedLength.ToString("0.000");
            }
        }
    }
}
