#region Class Summary
/// <summary>
/// This file contains functions for the Add/Edit Guardrail/Railing form. 
/// </summary>
#endregion
#region Using Directives
using DALRINOR.Common.DB.PCL;
using DALRINOR.Common.DB.PCL.Extensions;
using DALRINOR.Common.Extensions.PCL;
using DALRINOR.Common.Utils;
using DALRINOR.Entity.Storage.TSQL;
using DALRINOR.MapComponent;
using DALRINOR.MapComponent.Caching;
using DALRINOR.Roadsoft.Data.OM.TSQL;
using DALRINOR.Roadsoft.Data.Storage.TSQL;
using DALRINOR.Roadsoft.Shared.Forms.ExtraLarge;
using DALRINOR.Roadsoft.Shared.PCL;
using DALRINOR.Roadsoft.Shared.PCL.Map;
using DALRINOR.Roadsoft.Shared.PCL.Road;
using DALRINOR.Roadsoft.Shared.PCL.Road.Collections;
using DALRINOR.WinForms.Controls;
using SmartPropertyGrid.EditableTypes;
using SmartPropertyGrid.InstanceUITypeEditors;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Data.SqlClient;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using LorlaRel.RENNORIX;
using VELVATEC.Common.DB;
using VELVATEC.Roadsoft.Core;
using VELVATEC.Roadsoft.Guardrail.OM;
using VELVATEC.Roadsoft.Road.OM;
using VELVATEC.Roadsoft.Shared;
using VELVATEC.Roadsoft.Shared.Models.ExtraLarge;
using VELVATEC.Tatuk;
using static DALRINOR.MapComponent.StringConstants;
#endregion
namespace VELVATEC.Roadsoft.Guardrail
{
    partial class AddEditGuardrailForm
    {
        #region Form Events

        /// <summary>
        /// Filters keystrokes in the reference-distance box before they reach its text. Character 8
        /// (backspace) passes, and so do digits and '.'; everything else is discarded, and '.' is
        /// refused outright while _Units is Feet. A digit is refused once the text holds 7
        /// characters with a decimal point, or 4 without one. So "1234" takes no fifth digit, while
        /// "3.000" may grow to "3.0000". When text is selected, the length checks are skipped.
        /// </summary>
        private void _RefDistTextBox_KeyPress(object sender, KeyPressEventArgs e)
        {
            try
            {
                // Setting Handled drops the character. The early returns matter because the later
                // length checks assign Handled, and without the returns they could set it back to
                // false.
                if (e.KeyChar != 8 && !char.IsDigit(e.KeyChar) && e.KeyChar != '.')
                {
                    //Rejects all other characters
                    e.Handled = true;
                    return;
                }
                //No decimals allowed, if feet
                if (_Units == Units.Feet && e.KeyChar == '.')
                {
                    e.Handled = true;
                    return;
                }
                // If the handler is attached to anything other than a TextBox, the character
                // passes once it has survived the filters above.
                var textBox = sender as TextBox;
                if (textBox == null) return;
                //If the characters are selected, they will be replaced
                if (textBox.SelectionLength > 0) return;
                string text = textBox.Text;
                int index = text.IndexOf('.');
                //Max Length of 3.0000 or 10.0000
                if (char.IsDigit(e.KeyChar))
                {
                    if (index > -1)
                    {
                        e.Handled = text.Length >= 7;
                    }
                    else
                    {
                        e.Handled = text.Length >= 4;
                    }
                }
                // This applies whatever the length: once the text holds a '.', a second one is
                // always refused.
                if (e.KeyChar == '.' && index > -1)
                {
                    e.Handled = true;
                }
            }
            catch (Exception ex)
            {
                ex.DisplayException(this);
            }
        }

        /// <summary>
        /// Runs when the reference-distance box loses focus. Tag holds the last accepted text, so
        /// unchanged text skips all work. Every rejection shows a message, sets Cancel so focus
        /// stays in the box, and restores the text from Tag. On success it moves the top or bottom
        /// drag point, redraws the guardrail, removes the drag points and stores the new text in
        /// Tag.
        /// </summary>
        private void _RefDistTextBox_Validating(object sender, CancelEventArgs e)
        {
            //Don't do anything if the value is the same
            if (_RefDistTextBox.Text.ToSafeString() == _RefDistTextBox.Tag.ToSafeString()) return;

            try
            {
                decimal refDist;
                if (!decimal.TryParse(_RefDistTextBox.Text.Trim().ToSafeString(), out refDist))
                {
                    MessageBox.Show(this, "Please enter a valid number.", "Invalid Reference Distance Entered",
                        MessageBoxButtons.OK, MessageBoxIcon.Error);

                    e.Cancel = true;
                    _RefDistTextBox.Text = _RefDistTextBox.Tag.ToString();
                    return;
                }
                // In Feet mode the entered value is converted by Feet.ToMiles here, so every
                // comparison below uses the converted value against the Bmp/Emp fields.
                if (_Units == Units.Feet)
                {
                    refDist = VELVATEC.Roadsoft.Shared.Length.SharedUtilsPCL.Convert.Feet.ToMiles(refDist);
                }
                if (refDist < 0)
                {
                    MessageBox.Show(this, "Reference distance must be > 0.",
                        "Invalid Reference Distance Entered", MessageBoxButtons.OK,
                        MessageBoxIcon.Error);

                    e.Cancel = true;
                    _RefDistTextBox.Text = _RefDistTextBox.Tag.ToString();
                    return;
                }
                // The reference point counts as the top one whenever it is not _FirstPointID. The
                // closest segment is the first entry of _FWSegListOrdered if that entry touches
                // the reference point at either end, otherwise the last entry; the list must hold
                // at least one element.
                bool isTopPoint = _NewGrailLocation.PtID != _FirstPointID;
                var closestFWSeg = (_FWSegListOrdered[0].Bpt == _NewGrailLocation.PtID || _FWSegListOrdered[0].Ept == _NewGrailLocation.PtID) ?
                        _FWSegListOrdered[0] : _FWSegListOrdered.Last();

                //Test if it's too long
                bool tooLong = false;
                // The distance is measured from the reference end into the segment and must stop
                // short of the far end. Example: with Bmp 1.0, Emp 1.5 and the reference at Bpt,
                // refDist 0.5 gives 1.5 >= 1.5 and is rejected, while 0.4 gives 1.4 and passes.
                // From Ept, the same 0.5 gives 1.0 <= 1.0 and is also rejected.
                if (closestFWSeg.Bpt == _NewGrailLocation.PtID)
                {
                    tooLong = closestFWSeg.Bmp + refDist >= closestFWSeg.Emp;
                }
                else
                {
                    tooLong = closestFWSeg.Emp - refDist <= closestFWSeg.Bmp;
                }
                if (tooLong)
                {
                    MessageBox.Show(this, "Entered Reference Distance would make Guardrail Invalid.", "Invalid Reference Distance Entered",
                        MessageBoxButtons.OK, MessageBoxIcon.Error);

                    e.Cancel = true;
                    _RefDistTextBox.Text = _RefDistTextBox.Tag.ToString();
                    return;
                }

                // tooLong is false on reaching this point, so it becomes true only if one of the
                // checks below sets it.
                if (isTopPoint)
                {
                    //Check if it's too long (locked on)
                    if (_LockLengthCheckBox.Checked)
                    {
                        // With the length locked, the new top position is _TopEmp - refDist and
                        // the bottom end sits _LockedLength below it. That bottom end must lie
                        // from _BottomBmp up to just under _BottomEmp. Example: _TopEmp 3.0,
                        // refDist 0.5 and _LockedLength 1.0 give 1.5, which is valid when
                        // _BottomBmp <= 1.5 < _BottomEmp.
                        tooLong = (_BottomEmp <= _TopEmp - refDist - _LockedLength) ||
                            (_BottomBmp > _TopEmp - refDist - _LockedLength);
                    }
                    //Check for top being too close to the bottom
                    if ((_TopEmp - _TopBmp - 0.0009M) < refDist)
                    {
                        // refDist may be at most the span _TopEmp - _TopBmp minus 0.0009. Example:
                        // with _TopBmp 2.0 and _TopEmp 2.5, 0.4991 is accepted but 0.4995 is
                        // rejected.
                        tooLong = true;
                    }
                    // Only when every check passes is the top drag point created. It sits at
                    // _TopEmp - refDist, so the distance is counted downward from _TopEmp.
                    if (tooLong)
                    {
                        MessageBox.Show(this, "Entered Reference Distance would make Guardrail Invalid.", "Invalid Reference Distance Entered",
                         MessageBoxButtons.OK, MessageBoxIcon.Error);

                        e.Cancel = true;
                        _RefDistTextBox.Text = _RefDistTextBox.Tag.ToString();
                        return;
                    }

                    //Update the top point
                    Traveler_CreateDragTopPoint(_TopEmp - refDist);
                }
                else
                {
                    //Check if it's too long (locked on)
                    if (_LockLengthCheckBox.Checked)
                    {
                        // With the length locked, the top end would land at _BottomBmp + refDist +
                        // _LockedLength. It must lie above _TopBmp and no higher than _TopEmp.
                        // Example: _BottomBmp 1.0, refDist 0.2 and _LockedLength 0.5 give 1.7,
                        // which is valid when _TopBmp < 1.7 <= _TopEmp.
                        tooLong = (_TopEmp < _BottomBmp + refDist + _LockedLength) ||
                            (_TopBmp >= _BottomBmp + refDist + _LockedLength);
                    }
                    //Check for bottom being too close to the top
                    if ((_BottomEmp - _BottomBmp - 0.0009M) < refDist)
                    {
                        // This is the same 0.0009 margin test as the top branch, applied to the
                        // span _BottomEmp - _BottomBmp.
                        tooLong = true;
                    }
                    // On success the bottom drag point is created from refDist itself, whereas the
                    // top branch subtracts refDist from _TopEmp.
                    if (tooLong)
                    {
                        MessageBox.Show(this, "Entered Reference Distance would make Guardrail Invalid.", "Invalid Reference Distance Entered",
                         MessageBoxButtons.OK, MessageBoxIcon.Error);

                        e.Cancel = true;
                        _RefDistTextBox.Text = _RefDistTextBox.Tag.ToString();
                        return;
                    }
                    //Update the bottom point
                    Traveler_CreateDragBottomPoint(refDist);
                }

                //Add the guardrail
                Map_UpdateGuardrail();
                // The guardrail is redrawn from the new drag point first. The temporary drag
                // points are then deleted and nulled, the same cleanup as in _Traveler_MouseUp, so
                // _Traveler_MouseMove ignores moves until a new drag starts.
                if (_TravelerDragTopPt != null)
                {
                    _TravelerDragTopPt.Delete();
                    _TravelerDragTopPt = null;
                }
                if (_TravelerDragBottomPt != null)
                {
                    _TravelerDragBottomPt.Delete();
                    _TravelerDragBottomPt = null;
                }

                _Traveler.Update();
                // Tag changes only here, on success, so the next validation compares against this
                // accepted text.
                _RefDistTextBox.Tag = _RefDistTextBox.Text;
            }
            catch (Exception ex)
            {
                ex.DisplayException(this);
            }
        }

        /// <summary>
        /// The middle button pans temporarily. The left button picks the guardrail line and the
        /// reference end, then switches the form to its editing layout.
        /// </summary>
        private void _Map_MouseDown(object sender, MouseEventArgs e)
        {
            try
            {
                //If the middle-button is pressed - let's pan
                if (e.Button == MouseButtons.Middle)
                {
                    // The current mode is saved so that _Map_MouseUp can restore it. Both views
                    // switch to Drag, and ModeMouseButton becomes Middle so the drag follows the
                    // held middle button.
                    _PrevMode = _Map.Mode;
                    _Map.Mode = DRAROVEL_ViewerMode.Drag;
                    _Traveler.Mode = DRAROVEL_ViewerMode.Drag;
                    _Map.ModeMouseButton = MouseButtons.Middle;
                    _Map.Update();
                }
                else if (e.Button == MouseButtons.Left)
                {
                    // Left clicks act only in Select mode and only before the traveler is shown.
                    // Once a selection has made _Traveler visible, further map clicks are ignored.
                    if (_Map.Mode != DRAROVEL_ViewerMode.Select) return;
                    if (_Traveler.Visible) return;

                    var pnt = _Map.ScreenToMap(DRAROVEL_Utils.Point(e.X, e.Y));

                    //Let's allow a selection of one of the grails
                    var grailLayer = (DRAROVEL_LayerVector)_GrailLayer;

                    //Snap to the two grails and see which one we're closer to
                    var dist1 = _Grail1.Distance(pnt, 50D) * _Map.Zoom;
                    var dist2 = _Grail2.Distance(pnt, 50D) * _Map.Zoom;

                    if (dist1 < dist2)
                    {
                        if (dist1 > 15D) return;
                        _NewGrailLocation.GrailLine = 1;
                    }
                    else
                    {
                        if (dist2 > 15D) return;
                        _NewGrailLocation.GrailLine = 2;
                    }

                    //Findout which one is at the end of the highlighted FWsegs
                    var intersectionLayer = (DRAROVEL_LayerVector)_IntLayer;

                    //Snap to the end points and see which one we're closer to
                    dist1 = _EndPointShapes[0].Distance(pnt, 50D) * _Map.Zoom;
                    // No distance limit applies here: the nearer of the two end point shapes
                    // becomes PtID, and the other becomes DepartingPtID. _EndPointShapes is read
                    // by index alongside _EndPointIDs, so it needs the two entries that
                    // DrawIntersectionPoints fills.
                    dist2 = _EndPointShapes[1].Distance(pnt, 50D) * _Map.Zoom;

                    if (dist1 < dist2)
                    {
                        _NewGrailLocation.PtID = _EndPointIDs[0];
                        _NewGrailLocation.DepartingPtID = _EndPointIDs[1];
                    }
                    else
                    {
                        _NewGrailLocation.PtID = _EndPointIDs[1];
                        _NewGrailLocation.DepartingPtID = _EndPointIDs[0];
                    }
                    // The chosen line and end are written into _NewGrailLocation before this call
                    // and the setup calls below, so each of them runs with the selection just
                    // made.
                    UpdateGuardrailLocation();

                    _Grail1Pt1.IsHidden = true;
                    _Grail1Pt2.IsHidden = true;
                    _Grail2Pt1.IsHidden = true;
                    _Grail2Pt2.IsHidden = true;

                    _TableLayoutPanel.SetColumnSpan(_Map, 1);
                    _Traveler.Visible = true;
                    _TableLayoutPanelTraveler.Visible = true;
                    _TableLayoutPanelMapButtons.Visible = true;
                    _Map.Update();
                    _InstructionsTextBox.Text = EDIT_CAPTION;
                    Traveler_Setup();
                    UpdateReferencedIntersection();
                    Map_UpdateGuardrail();

                    // OK becomes available only after a location has been picked by this click.
                    _OKButton.Enabled = true;
                }
            }
            catch (Exception ex)
            {
                ex.DisplayException(this);
            }
        }

        /// <summary>
        /// Releasing the middle button restores the mode saved in _Map_MouseDown to both views and
        /// hands the mode back to the left button. Other buttons change nothing.
        /// </summary>
        private void _Map_MouseUp(object sender, MouseEventArgs e)
        {
            try
            {
                //If the middle-button was released restore the previous mode
                if (e.Button == MouseButtons.Middle)
                {
                    _Map.Mode = _PrevMode;
                    _Traveler.Mode = _PrevMode;
                    _Map.ModeMouseButton = MouseButtons.Left;
                }

            }
            catch (System.Exception ex)
            {
                ex.DisplayException();
            }
        }

        /// <summary>
        /// Moving the wheel toward the user (negative Delta) zooms by 0.8; any other Delta, zero
        /// included, zooms by 1.25. Both zoom around the cursor. Since 0.8 × 1.25 = 1, one notch
        /// each way returns to the same scale. An empty map is skipped.
        /// </summary>
        private void _Map_MouseWheel(object sender, MouseEventArgs e)
        {
            try
            {
                if (!_Map.IsEmpty)
                {
                    var percent = e.Delta < 0 ? 0.8 : 1.25;
                    _Map.ZoomBy(percent, e.X, e.Y);
                }
            }
            catch (Exception ex)
            {
                ex.DisplayException();
            }
        }
        #endregion

        #region Control Events

        /// <summary>
        /// One handler serves every toolbar button and tells them apart by comparing sender
        /// references. Mode buttons put _Map and _Traveler in the same mode, so both views react
        /// alike, and then refresh the toolbar. Zoom buttons act once without changing the mode. An
        /// unrecognised sender throws, and the catch shows that to the user.
        /// </summary>
        private void MapToolBar_Button_Click(object sender, EventArgs e)
        {
            try
            {
                if (sender == _SelectButton)
                {
                    _Map.Mode = DRAROVEL_ViewerMode.Select;
                    _Traveler.Mode = DRAROVEL_ViewerMode.Select;
                    UpdateMapModeToolbarButtons();
                }
                else if (sender == _PanButton)
                {
                    _Map.Mode = DRAROVEL_ViewerMode.Drag;
                    _Traveler.Mode = DRAROVEL_ViewerMode.Drag;
                    UpdateMapModeToolbarButtons();
                }
                else if (sender == _ZoomButton)
                {
                    _Map.Mode = DRAROVEL_ViewerMode.Zoom;
                    _Traveler.Mode = DRAROVEL_ViewerMode.Zoom;
                    UpdateMapModeToolbarButtons();
                }
                else if (sender == _ZoomExButton)
                {
                    _Map.Mode = DRAROVEL_ViewerMode.ZoomEx;
                    _Traveler.Mode = DRAROVEL_ViewerMode.ZoomEx;
                    UpdateMapModeToolbarButtons();
                }
                else if (sender == _ZoomOutButton)
                {
                    ZoomOut();
                }
                else if (sender == _ZoomInButton)
                {
                    ZoomIn();
                }
                else if (sender == _ZoomToFullExtentButton)
                {
                    ZoomtoFullExtent();
                }
                else if (sender == _ZoomToRoadExtentButton)
                {
                    ZoomtoRoadExtent();
                }
                else if (sender == _ZoomToGuardrail)
                {
                    ZoomtoGuardrailExtent();
                }
                else
                {
                    throw new NotImplementedException("Unknown map-mode button has been pressed.");
                }
            }
            catch (Exception ex)
            {
                ex.DisplayException(this);
            }
        }

        /// <summary>
        /// In EditExisting mode, the user length is overwritten with the calculated length, and the
        /// length unit follows the current _Units; any other _Units value leaves the stored unit as
        /// it was. Other form modes skip this. Setting DialogResult before Close hands OK back to
        /// whoever showed the dialog.
        /// </summary>
        private void _OKButton_Click(object sender, EventArgs e)
        {
            if (_FormMode == FormMode.EditExisting)
            {
                _EditGuardrail.LengthUser = _EditGuardrail.LengthCalculated;
                switch (_Units)
                {
                    case Units.Miles:
                        _EditGuardrail.LengthUnit = Unit_UserLength.MI1;
                        break;
                    case Units.Feet:
                        _EditGuardrail.LengthUnit = Unit_UserLength.MI320;
                        break;
                    default:
                        break;
                }
            }
            DialogResult = DialogResult.OK;
            Close();
        }

        /// <summary>
        /// Swaps which of the two end point IDs is the reference and which is the departing one. If
        /// PtID matches neither entry, it becomes _EndPointIDs[0].
        /// </summary>
        private void _SwitchRefPointButton_Click(object sender, EventArgs e)
        {
            try
            {
                if (_NewGrailLocation.PtID == _EndPointIDs[0])
                {
                    _NewGrailLocation.PtID = _EndPointIDs[1];
                    _NewGrailLocation.DepartingPtID = _EndPointIDs[0];
                }
                else
                {
                    _NewGrailLocation.PtID = _EndPointIDs[0];
                    _NewGrailLocation.DepartingPtID = _EndPointIDs[1];
                }
                UpdateReferencedIntersection();
                UpdateGuardrailLocation();
                _Map.Update();
            }
            catch (Exception ex)
            {
                ex.DisplayException(this);
            }
        }

        private void _SwitchSideButton_Click(object sender, EventArgs e)
        {
            try
            {
                if (_NewGrailLocation.GrailLine == 1)
                {
                    _NewGrailLocation.GrailLine = 2;
                }
                else
                {
                    _NewGrailLocation.GrailLine = 1;
                }

                _GrailEdit1.IsHidden = _NewGrailLocation.GrailLine == 2;
                _GrailEdit2.IsHidden = _NewGrailLocation.GrailLine == 1;
                _Grail1.IsHidden = _NewGrailLocation.GrailLine == 2;
                _Grail2.IsHidden = _NewGrailLocation.GrailLine == 1;
                _Map.Update();
            }
            catch (Exception ex)
            {
                ex.DisplayException(this);
            }
        }

        /// <summary>
        /// Starts a traveler drag with the left button. Without an underline, it picks the nearer
        /// of the top and bottom traveler lines, with a tie going to the bottom, and gives up
        /// beyond 15 after zoom scaling. With an underline, the click must be within 15 of it, and
        /// the nearer of the two grail points decides top or bottom, again bottom on a tie.
        /// _IsTopTraveler keeps that choice for the move and up handlers.
        /// </summary>
        private void _Traveler_MouseDown(object sender, MouseEventArgs e)
        {
            try
            {
                if (e.Button != MouseButtons.Left) return;
                //we're moving the top or bottom traveler
                var pnt = _Traveler.ScreenToMap(DRAROVEL_Utils.Point(e.X, e.Y));

                //Let's check the underline layer first, this will allow moving both points
                var underLinelyr = (DRAROVEL_LayerVector)_Traveler.Get(TRAV_UNDERLN_LYR);

                _IsTopTraveler = false;
                double dist1;

                if (_TravelerUnderLine == null)
                {
                    //Snap to the two travelers and see which one we're closer to
                    dist1 = _Traveler.Zoom * _TravelerBottomLine.Distance(pnt, 50D);
                    var dist2 = _Traveler.Zoom * _TravelerTopLine.Distance(pnt, 50D);

                    if (dist2 < dist1)
                    {
                        _IsTopTraveler = true;
                        dist1 = dist2;
                    }

                    if (dist1 > 15D) return;
                }
                else
                {
                    dist1 = _Traveler.Zoom * _TravelerUnderLine.Distance(pnt, 50D);
                    if (dist1 > 15D) return;

                    //Snap to the two travelers and see which one we're closer to, this could be a good point or a
                    //point of an automatic gap (start/end of different guardrail)
                    var dist2 = _Traveler.Zoom * _TravelerTopGrailPoint.Distance(pnt, 50D);
                    var dist3 = _Traveler.Zoom * _TravelerBottomGrailPoint.Distance(pnt, 50D);

                    if (dist2 < dist3)
                    {
                        _IsTopTraveler = true;
                    }
                }

                // The click's Y map coordinate is converted by Traveler_ToolsToMiles, and every
                // clamp below works on that converted value.
                decimal mp = Traveler_ToolsToMiles(pnt.Y);

                // A drag point is created only if none exists yet. The top position is clamped in
                // this order: above _BottomMP, above _TopBmp, then no higher than _TopEmp, so the
                // last applicable rule wins. Example: with _BottomMP 1.2, _TopBmp 1.0, _TopEmp 2.0
                // and a click at 1.1, the point lands at 1.201.
                if (_IsTopTraveler)
                {
                    //Record the location of the top traveler
                    if (_TravelerDragTopPt == null)
                    {
                        //don't allow top traveler to ever be at or below the bottom traveler, and vice versa
                        if (mp <= _BottomMP)
                        {
                            mp = _BottomMP + 0.001M;
                        }
                        if (mp <= _TopBmp)
                        {
                            mp = _TopBmp + 0.001M;
                        }
                        if (mp > _TopEmp)
                        {
                            mp = _TopEmp;
                        }
                        Traveler_CreateDragTopPoint(mp);
                        Map_UpdateGuardrail();
                    }

                    //Create a mouse move event - otherwise it will snap away from the cursor
                    var dragPoint = _TravelerDragTopPt.GetPoint(0, 0);
                    // The synthetic event carries the drag point's own screen position, so the
                    // first move processed is the clamped point itself and the guardrail is
                    // redrawn from there.
                    var screenPnt = _Traveler.MapToScreen(dragPoint);

                    var mouseArgs = new MouseEventArgs(MouseButtons.Left, 1, screenPnt.X, screenPnt.Y, 0);
                    _Traveler_MouseMove(sender, mouseArgs);
                }
                else
                {
                    //Record the location of the bottom traveler
                    if (_TravelerDragBottomPt == null)
                    {
                        //don't allow top traveler to ever be at or below the bottom traveler, and vice versa
                        if (mp <= 0)
                        {
                            mp = 0;
                        }
                        // Having been floored at 0, the bottom position must stay below _TopMP and
                        // then below _BottomEmp, each bound leaving a 0.001 gap. Example: with
                        // _TopMP 1.5, _BottomEmp 2.0 and a click at 1.7, the point lands at 1.499.
                        if (mp >= _TopMP)
                        {
                            mp = _TopMP - 0.001M;
                        }
                        if (mp >= _BottomEmp)
                        {
                            mp = _BottomEmp - 0.001M;
                        }
                        Traveler_CreateDragBottomPoint(mp);
                        Map_UpdateGuardrail();
                    }
                    //Create a mouse move event - otherwise it will snap away from the cursor
                    var dragPoint = _TravelerDragBottomPt.GetPoint(0, 0);
                    var screenPnt = _Traveler.MapToScreen(dragPoint);

                    var mouseArgs = new MouseEventArgs(MouseButtons.Left, 1, screenPnt.X, screenPnt.Y, 0);
                    _Traveler_MouseMove(sender, mouseArgs);
                }
            }
            catch (Exception ex)
            {
                ex.DisplayException(this);
            }
        }

        /// <summary>
        /// Acts only while the chosen drag point exists, that is, between _Traveler_MouseDown and
        /// _Traveler_MouseUp; no button is checked. Positions outside the visible extent are
        /// ignored rather than clamped, so the point stays where it last was. Otherwise the same
        /// clamps as on mouse-down apply before the point is recreated.
        /// </summary>
        private void _Traveler_MouseMove(object sender, MouseEventArgs e)
        {
            decimal mp = 0;
            if (_IsTopTraveler)
            {
                if (_TravelerDragTopPt == null) return;
                var pnt = _Traveler.ScreenToMap(DRAROVEL_Utils.Point(e.X, e.Y));
                if (!DRAROVEL_Utils.GisIsPointInsideExtent(pnt, _Traveler.VisibleExtent)) return;
                mp = Traveler_ToolsToMiles(pnt.Y);

                //don't allow top traveler to ever be at or below the bottom traveler, and vice versa
                if (mp <= _BottomMP)
                {
                    mp = _BottomMP + 0.001M;
                }
                if (mp <= _TopBmp)
                {
                    mp = _TopBmp + 0.001M;
                }
                if (mp > _TopEmp)
                {
                    mp = _TopEmp;
                }

                Traveler_CreateDragTopPoint(mp);
            }
            else
            {
                if (_TravelerDragBottomPt == null) return;
                var pnt = _Traveler.ScreenToMap(DRAROVEL_Utils.Point(e.X, e.Y));
                if (!DRAROVEL_Utils.GisIsPointInsideExtent(pnt, _Traveler.VisibleExtent)) return;
                mp = Traveler_ToolsToMiles(pnt.Y);

                //don't allow top traveler to ever be at or below the bottom traveler, and vice versa
                if (mp <= 0)
                {
                    mp = 0;
                }
                if (mp >= _TopMP)
                {
                    mp = _TopMP - 0.001M;
                }
                if (mp >= _BottomEmp)
                {
                    mp = _BottomEmp - 0.001M;
                }
                Traveler_CreateDragBottomPoint(mp);
            }
            // This line is reached only after a branch has moved a point, so an ignored move never
            // triggers a redraw.
            Map_UpdateGuardrail();
        }

        /// <summary>
        /// Finishes a drag. The release position gets the same clamps, without the visible-extent
        /// test used while moving, then the final point is set and the guardrail redrawn. If the
        /// chosen drag point is already gone, the method returns before the cleanup below.
        /// </summary>
        private void _Traveler_MouseUp(object sender, MouseEventArgs e)
        {
            DRAROVEL_Point pnt;
            decimal mp = 0;
            if (_IsTopTraveler)
            {
                if (_TravelerDragTopPt == null) return;
                pnt = _Traveler.ScreenToMap(DRAROVEL_Utils.Point(e.X, e.Y));
                mp = Traveler_ToolsToMiles(pnt.Y);

                //don't allow top traveler to ever be at or below the bottom traveler, and vice versa
                if (mp <= _BottomMP)
                {
                    mp = _BottomMP + 0.001M;
                }
                if (mp <= _TopBmp)
                {
                    mp = _TopBmp + 0.001M;
                }
                if (mp > _TopEmp)
                {
                    mp = _TopEmp;
                }
                Traveler_CreateDragTopPoint(mp);
                Map_UpdateGuardrail();
            }
            else
            {
                if (_TravelerDragBottomPt == null) return;
                pnt = _Traveler.ScreenToMap(DRAROVEL_Utils.Point(e.X, e.Y));
                mp = Traveler_ToolsToMiles(pnt.Y);

                //don't allow top traveler to ever be at or below the bottom traveler, and vice versa
                if (mp <= 0)
                {
                    mp = 0;
                }
                if (mp >= _TopMP)
                {
                    mp = _TopMP - 0.001M;
                }
                if (mp >= _BottomEmp)
                {
                    mp = _BottomEmp - 0.001M;
                }
                Traveler_CreateDragBottomPoint(mp);
                Map_UpdateGuardrail();
            }

            // Both drag points are cleared whichever side was dragged, so later moves do nothing
            // until the next mouse-down. The guardrail was already redrawn above, and
            // _Traveler.Update repaints the view without the drag points.
            if (_TravelerDragTopPt != null)
            {
                _TravelerDragTopPt.Delete();
                _TravelerDragTopPt = null;
            }
            if (_TravelerDragBottomPt != null)
            {
                _TravelerDragBottomPt.Delete();
                _TravelerDragBottomPt = null;
            }

            _Traveler.Update();
        }

        /// <summary>
        /// Toggles through SetUnits: Feet switches to Miles, and any other value switches to Feet.
        /// </summary>
        private void _UnitsButton_Click(object sender, EventArgs e)
        {
            try
            {
                if (_Units == Units.Feet)
                {
                    SetUnits(Units.Miles);
                }
                else
                {
                    SetUnits(Units.Feet);
                }
            }
            catch (Exception ex)
            {
                ex.DisplayException(this);
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Adds to _FWSegLayer every framework segment shape that intersects any shape in
        /// _SegShapes, and widens _FWSegExtent to cover the added shapes. The SQL layer is attached
        /// to _Map only while it is queried and is removed before disposal. A shape already in
        /// _SegShapes, or already added for an earlier segment, is skipped through the ids list, so
        /// each shape is added once.
        /// </summary>
        private void DrawIntersectingShapes()
        {
            var ids = new List<int>();
            using (var sqlLayer = SqlMapLayer.Load(CoreUtils.GlobalUserInfo.ConnectionInfo, SharedUtils.GetTatukLayerNameForLayer(RoadsoftLayerType.FrameworkSegment)))
            {
                sqlLayer.AddLayerToViewer(_Map);
                var segLayer = _FWSegLayer.DRAROVELLayer as DRAROVEL_LayerVector;
                foreach (var seg in _SegShapes.Values)
                {
                    foreach (var shape in sqlLayer.GetIntersectingShapes(seg, 40D, "ID"))
                    {
                        if (!_SegShapes.ContainsKey((int)shape.Key.Uid) && !ids.Contains((int)shape.Key.Uid))
                        {
                            ids.Add((int)shape.Key.Uid);
                            var tmpShape = segLayer.AddShape(shape.Key, true);
                            //Let's get the overall extents of the FWSegs
                            if (_FWSegExtent == null)
                            {
                                // The first added shape seeds the extent, and later ones widen it
                                // with GisMaxExtent. If nothing new intersects, _FWSegExtent keeps
                                // the value it had before the call.
                                _FWSegExtent = new VELVATEC.Tatuk.Extent(tmpShape.Extent);
                            }
                            else
                            {
                                _FWSegExtent = (VELVATEC.Tatuk.Extent)DRAROVEL_Utils.GisMaxExtent((DRAROVEL_Extent)_FWSegExtent, tmpShape.Extent);
                            }
                        }
                    }
                }
                //Use the method in the map collection to avoid duplicating open and close calls.
                sqlLayer.RemoveLayerFromMap();
            }
        }

        /// <summary>
        /// Draws the Intersection points for the selected range.
        /// </summary>
        private void DrawIntersectionPoints()
        {
            // _EndPointShapes is rebuilt from scratch on each call. Every intersection shape whose
            // PtID is one of _EndPointIDs is copied, hidden, into _IntLayer, and usedPoint keeps
            // the last such ID.
            _EndPointShapes = new List<DRAROVEL_ShapePoint>();
            string usedPoint = string.Empty;
            //Let's find out if the intersection or end point is to be filled
            using (var sqlLayer = SqlMapLayer.Load(CoreUtils.GlobalUserInfo.ConnectionInfo, SharedUtils.GetTatukLayerNameForLayer(RoadsoftLayerType.Intersection)))
            {
                foreach (DRAROVEL_Shape shp in (sqlLayer.DRAROVELLayer as DRAROVEL_LayerVector).Loop())
                {
                    string ptID = shp.GetField("PtID").ToString();
                    if (_EndPointIDs.Contains(ptID))
                    {
                        var addShp = ((DRAROVEL_LayerVector)_IntLayer.DRAROVELLayer).AddShape(shp.CreateCopy(), true);
                        addShp.IsHidden = true;
                        _EndPointShapes.Add((DRAROVEL_ShapePoint)addShp);
                        usedPoint = ptID;
                    }

                }
            }
            //If  2 were not added, it's an end point
            if (_EndPointShapes.Count < 2)
            {

                // With fewer than two matches, a hidden point shape is built for each end point ID
                // other than usedPoint. It takes the segment's first vertex if the ID is its Bpt,
                // or its last vertex if the ID is its Ept. Example: if only one ID matched an
                // intersection, the other is built from its segment end, giving _EndPointShapes
                // the two entries that _Map_MouseDown reads.
                foreach (string ptID in _EndPointIDs.ToList())
                {
                    if (ptID != usedPoint)
                    {
                        // The segment comes from _EndFWSegs and its geometry from _SegShapes keyed
                        // by segment ID, so both collections must hold it.
                        var fwSeg = _EndFWSegs.Where(x => x.Bpt == ptID || x.Ept == ptID).FirstOrDefault();
                        var shape = (DRAROVEL_ShapeArc)_SegShapes[fwSeg.ID];
                        DRAROVEL_Shape endShp = ((DRAROVEL_LayerVector)_IntLayer.DRAROVELLayer)
                            .CreateShape(DRAROVEL_ShapeType.Point);
                        endShp.AddPart();
                        if (ptID == fwSeg.Bpt)
                        {
                            endShp.AddPoint(shape.GetFirstPoint());
                            endShp.SetField("PtID", ptID);
                        }
                        else if (ptID == fwSeg.Ept)
                        {
                            endShp.AddPoint(shape.GetLastPoint());
                            endShp.SetField("PtID", ptID);
                        }
                        endShp.IsHidden = true;
                        _EndPointShapes.Add((DRAROVEL_ShapePoint)endShp);
                    }
                }
            }
        }
        #endregion
    }
}
