/*
 * Lets the user place a new guardrail along a chosen run of framework road segments, or move and
 * resize an existing one, and hands back the resulting shape and location. AddGuardrail and
 * EditGuardrail open the form modally through one of two private constructors; both chain to a
 * shared constructor for icons, coordinate system and layers, then fill a dictionary of segments
 * keyed by ID. Form_Load builds the map layers and copies any measurement-tool shapes onto them.
 * It then calls the drawing helpers and reorders the segment and endpoint lists so each starts at
 * the endpoint nearest the first guardrail shape's first point. Form_Shown unlocks the map and
 * zooms. The length box filters keystrokes and, when validated, moves a traveler drag point to
 * match the new length within the segment milepoint bounds.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DALRINOR.Common.Extensions.PCL;
using DALRINOR.Common.Utils;
using DALRINOR.ExceptionHandling.WinForms;
using LorlaRel.RENNORIX;
using LorlaRel.RENNORIX.WinForms;
using VELVATEC.Common.DB;
using VELVATEC.Roadsoft.Core;
using VELVATEC.Roadsoft.Guardrail.OM;
using VELVATEC.Roadsoft.Shared;
using VELVATEC.Tatuk;
using MapLayer = VELVATEC.Roadsoft.Core.RSMapLayer;

namespace VELVATEC.Roadsoft.Guardrail
{
    partial class AddEditGuardrailForm : RSLDCBaseForm
    {
        #region Constants and Fields

        private const int EXTENT_BUFFER = 3000;
        private const int MAX_SEGLEN = 100000;
        private const int LINE_WIDTH = -4;
        private const int LINE_OFFSET = 12000;
        private const string TRAV_UNDERLN_LYR = "UNDERLN";

        #endregion Constants and Fields

        #region Private Variables

        /// <summary>
        /// Milepoint bounds read by _LengthTextBox_Validating: a guardrail measured back from
        /// _TopEmp must end at or after _BottomBmp and before _BottomEmp.
        /// </summary>
        private decimal _BottomBmp;
        private decimal _BottomEmp;
        private decimal _BottomMP;
        private string _CSWKT;
        private List<FWSeg> _EndFWSegs;
        /// <summary>
        /// Set only by the edit constructor, so it stays null in add mode.
        /// </summary>
        private OM.Guardrail _EditGuardrail;
        /// <summary>
        /// Reversed in Form_Load when needed, so element 0 is _FirstPointID.
        /// </summary>
        private List<string> _EndPointIDs;
        /// <summary>
        /// Form_Load reads indexes 0 and 1, so it needs at least two shapes by then; it is
        /// reordered so element 0 has PtID equal to _FirstPointID.
        /// </summary>
        private List<DRAROVEL_ShapePoint> _EndPointShapes;
        private int _FirstFWSegID;
        private string _FirstPointID;
        private FormMode _FormMode;
        private Extent _FWSegExtent;
        private List<int> _FWSegIDs;
        private ScratchMapLayer _FWSegLayer;
        /// <summary>
        /// Keyed by FWSegID; both data constructors call Add, so a duplicate ID in the source table
        /// throws ArgumentException.
        /// </summary>
        private Dictionary<int, FWSeg> _FWSegList;
        /// <summary>
        /// After Form_Load, element 0 is the segment that touches _FirstPointID, and _FirstFWSegID
        /// is its ID.
        /// </summary>
        private List<FWSeg> _FWSegListOrdered;
        private DataTable _FWSegTable;
        private DRAROVEL_ShapeArc _GrailEdit1;
        private DRAROVEL_ShapeArc _GrailEdit2;
        private DRAROVEL_ShapeArc _Grail1;
        private DRAROVEL_ShapeArc _Grail2;
        private DRAROVEL_ShapePoint _Grail1Pt1;
        private DRAROVEL_ShapePoint _Grail1Pt2;
        private DRAROVEL_ShapePoint _Grail2Pt1;
        private DRAROVEL_ShapePoint _Grail2Pt2;
        private DRAROVEL_ViewerMode _PrevMode;
        private ScratchMapLayer _GrailLayer;
        private Dictionary<string, IntInfo> _IntersectionInfoList;
        private ScratchMapLayer _IntLayer;
        private bool _IsTopTraveler;
        /// <summary>
        /// Passed unchanged into the GuardrailShapeInfo that GrailShapeInfo returns.
        /// </summary>
        private decimal _LockedLength;
        private double _MaxLength;
        private GuardrailLocation _NewGrailLocation;
        private Extent _RoadSegExtent;
        private ScratchMapLayer _RoadSegLayer;
        private Dictionary<int, DRAROVEL_ShapeArc> _SegShapes;
        private ScratchMapLayer _SelectionLayer;
        /// <summary>
        /// Upper bounds for the other validation case: a guardrail measured forward from _BottomBmp
        /// must end after _TopBmp and at or before _TopEmp.
        /// </summary>
        private decimal _TopBmp;
        private decimal _TopEmp;
        private decimal _TopMP;
        private DRAROVEL_ShapePoint _TravelerDragBottomPt;
        private DRAROVEL_ShapePoint _TravelerDragTopPt;
        private DRAROVEL_ShapePoint _TravelerTopGrailPoint;
        private DRAROVEL_ShapePoint _TravelerBottomGrailPoint;
        private DRAROVEL_ShapePoint _TravelerTopIntPoint;
        private DRAROVEL_ShapePoint _TravelerBottomIntPoint;
        private DRAROVEL_ShapeArc _TravelerTopLine;
        private DRAROVEL_ShapeArc _TravelerBottomLine;
        private DRAROVEL_ShapeArc _TravelerUnderLine;
        private readonly string EDIT_CAPTION = "Edit the Length and/or Reference Distance using the traveler on the right." +
                                    Environment.NewLine + "Click 'OK' when finished.";
        private Units _Units;
        /// <summary>
        /// Display strings for interval choices; the last entry, "(none)", is not a number.
        /// </summary>
        private List<string> _GuidelinesList = new List<string> { "0.100", "0.250", "0.500", "0.750", "1.000", "2.000", "3.000", "4.000", "5.000", "(none)" };
        private decimal _GuidelineInterval = -1; // Not a valid value to use initially!
        private List<MapLayer> _VisibleLayerList;
        private MapLayerBindingList<VELVATEC.Tatuk.MapLayer> _MeasureToolLayers;

        #endregion Private Variables

        #region Controls

        private System.ComponentModel.IContainer components;
        private TableLayoutPanel _TableLayoutPanel;
        private TextBox _InstructionsTextBox;
        private ToolStrip _MapToolStrip;
        private ToolStripButton _SelectButton;
        private ToolStripButton _PanButton;
        private ToolStripButton _ZoomButton;
        private ToolStripButton _ZoomExButton;
        private ToolStripSeparator _toolStripSeparator;
        private ToolStripButton _ZoomOutButton;
        private ToolStripButton _ZoomToFullExtentButton;
        private ToolStripButton _ZoomToRoadExtentButton;
        private ToolStripButton _ZoomToGuardrail;
        private DRAROVEL_ViewerWnd _Traveler;
        private DRAROVEL_ViewerWnd _Map;
        private TableLayoutPanel _TableLayoutPanelMapButtons;
        private Button _SwitchRefPointButton;
        private Button _SwitchSideButton;
        private TableLayoutPanel _TableLayoutPanelTraveler;
        private Label _LabelLength;
        private TextBox _LengthTextBox;
        private Button _UnitsButton;
        private CheckBox _LockLengthCheckBox;
        private Panel _DividerPanel;
        private Button _CancelButton;
        private TableLayoutPanel _TableLayoutPanelButtons;
        private Button _OKButton;
        private Label _LabelRefDist;
        private TextBox _RefDistTextBox;
        private ToolStripButton _ZoomInButton;

        #endregion Controls

        #region Public Functions

        /// <summary>
        /// Returns null for any dialog result other than OK. GrailShapeInfo is read inside the
        /// using block, before the form is disposed.
        /// </summary>
        public static GuardrailShapeInfo AddGuardrail(DataTable fwSegTable, string csWKT, List<MapLayer> visibleLayerList, Form parentForm)
        {
            using (var grailForm = new AddEditGuardrailForm(fwSegTable, csWKT, visibleLayerList))
            {
                if (grailForm.ShowDialog(parentForm) != DialogResult.OK) return null;
                return grailForm.GrailShapeInfo;
            }
        }

        /// <summary>
        /// Same flow as AddGuardrail, but the form starts from the existing guardrail's segments
        /// and position.
        /// </summary>
        public static GuardrailShapeInfo EditGuardrail(OM.Guardrail guardrail, string csWKT, List<MapLayer> visibleLayerList, Form parentForm)
        {
            using (var grailForm = new AddEditGuardrailForm(guardrail, csWKT, visibleLayerList))
            {
                if (grailForm.ShowDialog(parentForm) != DialogResult.OK) return null;
                return grailForm.GrailShapeInfo;
            }
        }

        /// <summary>
        /// Takes whichever of the two edit arcs is not hidden, checking _GrailEdit1 first. If
        /// _GrailEdit1 is hidden, _GrailEdit2 is used whether or not it is also hidden. The result
        /// wraps the CreateCopy result, not the arc itself, together with _NewGrailLocation and
        /// _LockedLength.
        /// </summary>
        private GuardrailShapeInfo GrailShapeInfo
        {
            get
            {
                DRAROVEL_ShapeArc shape = null;

                if (_GrailEdit1.IsHidden)
                {
                    shape = (DRAROVEL_ShapeArc)_GrailEdit2.CreateCopy();
                }
                else
                {
                    shape = (DRAROVEL_ShapeArc)_GrailEdit1.CreateCopy();
                }


                return new GuardrailShapeInfo(_NewGrailLocation, shape, _LockedLength);
            }
        }

        #endregion Public Functions

        #region Constructors

        /// <summary>
        /// Add mode: the segments come from the caller's table, and _FWSegIDs keeps the table's row
        /// order.
        /// </summary>
        private AddEditGuardrailForm(DataTable fwSegTable, string csWKT, List<MapLayer> visibleLayerList)
            : this(csWKT, visibleLayerList)
        {
            _FWSegTable = fwSegTable;
            _FWSegIDs = fwSegTable.AsEnumerable().Select(r => (int)r["FWSegID"]).ToList();
            _FormMode = FormMode.AddNew;

            _FWSegList = new Dictionary<int, FWSeg>();
            foreach (var dr in fwSegTable.Rows)
            {
                var key = (int)((DataRow)dr)["FWSegID"];
                // BMP and EMP go through ToString and decimal.Parse, so any numeric column type
                // works. PRNo is unboxed straight to int, so here that column must hold an int or
                // the cast throws InvalidCastException.
                _FWSegList.Add(key, new FWSeg(key, decimal.Parse(((DataRow)dr)["BMP"].ToString()),
                    decimal.Parse(((DataRow)dr)["EMP"].ToString()), ((DataRow)dr)["BPT"].ToString(),
                    ((DataRow)dr)["EPT"].ToString(), (int)((DataRow)dr)["PRNo"]));
            }
        }

        /// <summary>
        /// Edit mode: the segment rows are reloaded from dbo.FW_FWSegMst, ordered by PRNo then BMP.
        /// </summary>
        private AddEditGuardrailForm(OM.Guardrail guardrail, string csWKT, List<MapLayer> visibleLayerList)
            : this(csWKT, visibleLayerList)
        {
            _FormMode = FormMode.EditExisting;
            _EditGuardrail = guardrail;

            // This call must come first: this constructor does not otherwise set _FWSegIDs, and
            // the query's IN list is built from it. For example, IDs 12 and 15 give "WHERE ID IN
            // (12,15)".
            GetFWSegListForExistingGuardrail();
            _FWSegTable = DALUtils.Inline.GetDataTable(CoreUtils.GlobalUserInfo.ConnectionInfo,
                string.Format("SELECT ID AS FWSegID, BPT, EPT, BMP, EMP, PRNo FROM dbo.FW_FWSegMst " +
                               "WHERE ID IN ({0}) ORDER BY PRNo, BMP", string.Join(",", _FWSegIDs)));


            _FWSegList = new Dictionary<int, FWSeg>();
            foreach (var dr in _FWSegTable.Rows)
            {
                var key = (int)((DataRow)dr)["FWSegID"];
                // Unlike the add constructor, PRNo is parsed from its string form, so a non-int
                // numeric column still converts.
                _FWSegList.Add(key, new FWSeg(key, decimal.Parse(((DataRow)dr)["BMP"].ToString()),
                            decimal.Parse(((DataRow)dr)["EMP"].ToString()), ((DataRow)dr)["BPT"].ToString(),
                            ((DataRow)dr)["EPT"].ToString(), int.Parse(((DataRow)dr)["PRNo"].ToString())));
            }
        }

        /// <summary>
        /// Shared setup for both modes. InitializeComponent has to run before the image assignments
        /// because it creates the buttons.
        /// </summary>
        private AddEditGuardrailForm(string csWKT, List<MapLayer> visibleLayerList)
        {
            InitializeComponent();

            _SelectButton.Image = Shared.Properties.Resources.cursor;
            _PanButton.Image = Shared.Properties.Resources.pan_big;
            _ZoomButton.Image = Shared.Properties.Resources.zoom_fit_big;
            _ZoomExButton.Image = Shared.Properties.Resources.zoom_extend_big;
            _ZoomInButton.Image = Shared.Properties.Resources.zoom_in_big;
            _ZoomOutButton.Image = Shared.Properties.Resources.zoom_out_big;
            _ZoomToFullExtentButton.Image = Shared.Properties.Resources.Zoom_to_Full_Extent_Big;
            _ZoomToRoadExtentButton.Image = Shared.Properties.Resources.segment32;
            _ZoomToGuardrail.Image = Guardrail.Properties.Resources.guardrail_extent32;
            _SwitchRefPointButton.Image = Shared.Properties.Resources.arrow_refresh;
            _SwitchSideButton.Image = Shared.Properties.Resources.arrow_refresh;
            _OKButton.Image = Shared.Properties.Resources.accept;
            _CancelButton.Image = Shared.Properties.Resources.cancel;

            _CSWKT = csWKT;
            // A null layer list becomes empty, so Form_Load's layer loop simply runs zero times.
            _VisibleLayerList = visibleLayerList ?? new List<MapLayer>();
        }

        #endregion Constructors

        #region Event Handlers

        private void Form_Load(object sender, EventArgs e)
        {
            try
            {
                // The map stays locked while layers and shapes are built; Form_Shown unlocks it.
                _Map.AutoCenter = false;
                _Map.SelectionOutlineOnly = true;
                _Map.SelectionWidth = -2;
                _Map.SelectionTransparency = 50;
                _Map.Lock();
                _Map.SetCSByWKT(_CSWKT);


                // first add user defined layers
                foreach (var ml in _VisibleLayerList)
                {
                    if (ml.IsJurisdictionalLayer) continue; // dont include jurisdiction layers
                    // Each caller layer is added through a Clone rather than as the caller's own
                    // layer object.
                    var newML = ml.Clone() as MapLayer;
                    newML.AddLayerToViewer(_Map);
                }

                //Additional layers for the MeasureTool
                _MeasureToolLayers = new MapLayerBindingList<VELVATEC.Tatuk.MapLayer>();
                // Only a form named "MeasureToolForm" that has more than one selected scratch
                // shape in the current view is used. The break below stops after the first such
                // form.
                foreach (Form mForm in Application.OpenForms)
                {
                    if (mForm.Name.Equals("MeasureToolForm"))
                    {
                        if (CoreUtils.GetViewManager().CurrentView.ScratchLayer.GetShapes(
                            CoreUtils.GetViewManager().CurrentView.ScratchLayer.GetSelectionExtent()).Count >
                            1) //Make sure its not an empty selection being passed in
                        {
                            var pointList =
                                new List<DRAROVEL_Point>(); //Prepare the list of points to draw when using the measurement tool
                            var shapeList =
                                CoreUtils.GetViewManager().CurrentView.ScratchLayer.GetShapes(
                                    CoreUtils.GetViewManager().CurrentView.ScratchLayer.GetSelectionExtent());
                            // Order matters here. Point shapes place markers at the vertices that
                            // arcs earlier in this loop added to pointList, so a point shape met
                            // before any arc adds nothing. The reversal decides which shapes come
                            // first.
                            shapeList.Reverse();
                            foreach (var s in shapeList)
                            {
                                if (s.ShapeType == DRAROVEL_ShapeType.Arc) //Measurement Lines
                                {
                                    var scratch = new ScratchMapLayer();
                                    var FWShape = scratch.DRAROVELLayer.AddShape(s);
                                    // Reads only part 0 of the arc, so vertices of any other parts
                                    // are not collected.
                                    for (var l = 0; l < FWShape.GetNumPoints(); l++)
                                    {
                                        pointList.Add(FWShape.GetPoint(0, l));
                                    }
                                    scratch.Transparency = 50;
                                    scratch.AddLayerToViewer(_Map);
                                    _MeasureToolLayers.Add(scratch);

                                    //Set style of line - black and yellow dashed line
                                    //Yellow
                                    var scratch2 = new ScratchMapLayer();
                                    var FWShape2 = scratch2.DRAROVELLayer.AddShape(s);
                                    FWShape2.Params.Line.Width = -1;
                                    FWShape2.Params.Line.Color = Color.Yellow;

                                    //Black Behind
                                    var FWShape3 = scratch2.DRAROVELLayer.AddShape(s);
                                    FWShape3.Params.Line.Style = DRAROVEL_PenStyle.Dash;
                                    FWShape3.Params.Line.Width = -1;
                                    FWShape3.Params.Line.Color = Color.Black;
                                    scratch2.AddLayerToViewer(_Map);
                                    _MeasureToolLayers.Add(scratch2);
                                }
                                else //Measurement Points
                                {
                                    // Each non-arc shape gets one marker layer per collected
                                    // vertex. For example, 3 vertices and 2 point shapes add 6
                                    // scratch layers.
                                    foreach (var p in pointList)
                                    {
                                        var scratch = new ScratchMapLayer();
                                        var FWShape = scratch.DRAROVELLayer.AddShape(s);
                                        FWShape.SetPosition(p, scratch, 0);
                                        FWShape.Params.Marker.Color = Color.Green;
                                        FWShape.Params.Marker.Size = -7;
                                        FWShape.Params.Marker.Pattern = DRAROVEL_BrushStyle.Solid;
                                        scratch.AddLayerToViewer(_Map);
                                        _MeasureToolLayers.Add(scratch);
                                    }
                                }
                            }
                            break;
                        }
                    }
                }


                // These run before the drawing calls and before the code below that indexes
                // _EndPointShapes and _FWSegListOrdered.
                GetEndPointIDs();
                SetupScratchMap();

                _Map.Mode = DRAROVEL_ViewerMode.Select;

                DrawSelectedRoadShapes();
                DrawIntersectingShapes();
                UpdateMapModeToolbarButtons();

                if (_FormMode == FormMode.AddNew)
                {
                    Text = "Add New Guardrail";
                    _InstructionsTextBox.Text = "Click one of the guardrails to select the side of the road the guardrail is on.";
                    // In add mode the traveler and side/reference buttons stay hidden and OK stays
                    // disabled until a side is picked. The map spans both columns to fill the
                    // space.
                    _TableLayoutPanelMapButtons.Visible = false;
                    _TableLayoutPanelTraveler.Visible = false;
                    _OKButton.Enabled = false;
                    _Traveler.Visible = false;
                    _TableLayoutPanel.SetColumnSpan(_Map, 2);
                }
                else
                {
                    Text = "Edit Guardrail Location";
                    _InstructionsTextBox.Text = EDIT_CAPTION;
                    _LockLengthCheckBox.Checked = true;
                }

                DrawOffsetGuardrailShapes();
                DrawIntersectionPoints();

                // Compares the first guardrail point with each endpoint. The strict less-than
                // sends ties to the second endpoint; for example, distances 10 and 400 pick
                // endpoint 0.
                var dist1 = _Grail1Pt1.Distance(_EndPointShapes[0].GetPoint(0, 0), 50);
                var dist2 = _Grail1Pt1.Distance(_EndPointShapes[1].GetPoint(0, 0), 50);

                if (dist1 < dist2)
                {
                    _FirstPointID = _EndPointShapes[0].GetField("PtID").ToString();
                }
                else
                {
                    _FirstPointID = _EndPointShapes[1].GetField("PtID").ToString();
                }

                // If the first ordered segment touches the first point at either end, the order
                // stays as it is. Otherwise the last segment is taken as the first and the list is
                // reversed. For example, [A,B,C] with C touching becomes [C,B,A] with
                // _FirstFWSegID = C.ID.
                var firstSeg = _FWSegListOrdered[0];
                if (firstSeg.Bpt == _FirstPointID || firstSeg.Ept == _FirstPointID)
                {
                    _FirstFWSegID = firstSeg.ID;
                }
                else
                {
                    _FirstFWSegID = _FWSegListOrdered.Last().ID;
                    _FWSegListOrdered.Reverse();
                }

                if (_EndPointIDs[0] != _FirstPointID)
                {
                    _EndPointIDs.Reverse();
                }

                if (_EndPointShapes[0].GetField("PtID").ToString() != _FirstPointID)
                {
                    _EndPointShapes.Reverse();
                }

                // The edit location is rebuilt from the stored guardrail, then the traveler and
                // map are synced to it. After that the four end markers are hidden and OK is
                // enabled, because the position is already valid.
                if (_FormMode == FormMode.EditExisting)
                {
                    _NewGrailLocation = new GuardrailLocation(
                        _EditGuardrail.ID,
                        _EditGuardrail.UID,
                        _EditGuardrail.PR,
                        _EditGuardrail.FrameworkSegmentID,
                        _EditGuardrail.Milepoint,
                        _EditGuardrail.PtID,
                        _EditGuardrail.IntersectionName,
                        false,
                        0,
                        0,
                        0,
                        0,
                        _EditGuardrail.DepartingPRNo,
                        _EditGuardrail.DepartingMP,
                        _EditGuardrail.DepartingPtID,
                        _EditGuardrail.GrailLine
                    );
                    _InstructionsTextBox.Text = EDIT_CAPTION;
                    Traveler_Setup();
                    UpdateReferencedIntersection();
                    Map_UpdateGuardrail();
                    UpdateGuardrailLocation();
                    _Grail1Pt1.IsHidden = true;
                    _Grail1Pt2.IsHidden = true;
                    _Grail2Pt1.IsHidden = true;
                    _Grail2Pt2.IsHidden = true;
                    _OKButton.Enabled = true;
                }
                else
                {
                    _NewGrailLocation = new GuardrailLocation();
                }
            }
            catch (Exception ex)
            {
                // After any load failure the interactive controls are disabled, leaving Cancel as
                // the way out.
                CommonUtils.DisplayException(ex, this);
                _Map.Enabled = false;
                _Traveler.Enabled = false;
                _SwitchRefPointButton.Enabled = false;
                _SwitchSideButton.Enabled = false;
                _LengthTextBox.Enabled = false;
                _UnitsButton.Enabled = false;
                _OKButton.Enabled = false;
            }
        }

        private void Form_Shown(object sender, EventArgs e)
        {
            _Map.Unlock();
            // The road extent is buffered once here, before either zoom uses it. Edit mode zooms
            // to the guardrail and add mode zooms to the road.
            TatukUtils.BufferExtent(ref _RoadSegExtent, 5, _Map);
            if (_FormMode == FormMode.EditExisting)
            {
                ZoomtoGuardrailExtent();
                return;
            }
            ZoomtoRoadExtent();
        }

        private void _LengthTextBox_Enter(object sender, EventArgs e)
        {
            // The text on entry is remembered so Validating can skip unchanged text and restore it
            // after a rejected entry.
            _LengthTextBox.Tag = _LengthTextBox.Text;
        }

        private void _LengthTextBox_KeyPress(object sender, KeyPressEventArgs e)
        {
            try
            {
                // Backspace always passes the filter. Other non-digits are rejected except '.',
                // which is rejected in Feet mode, so feet entries are whole numbers.
                if (e.KeyChar != '\b')
                {
                    if (!Char.IsDigit(e.KeyChar))
                    {
                        if (e.KeyChar == '.')
                        {
                            if (_Units == Units.Feet)
                            {
                                e.Handled = true;
                                return;
                            }
                        }
                        else
                        {
                            e.Handled = true;
                            return;
                        }
                    }
                }

                var tb = sender as TextBox;
                if (tb == null) return;

                //Don't do this editing while text is selected (ex. during a paste)
                //We'll let the the parsing work at the end
                if (tb.SelectionLength > 0) return;

                var text = tb.Text;
                var decimalIndex = text.IndexOf('.');

                //Limit ... based on length of text box
                if (Char.IsDigit(e.KeyChar))
                {
                    // A digit is refused once the text reaches 7 characters if it has a decimal
                    // point, or 4 if it has none. For example, "1234" refuses a fifth digit but
                    // accepts ".", and then digits up to "1234.56".
                    if (decimalIndex > -1)
                    {
                        e.Handled = text.Length >= 7;
                    }
                    else
                    {
                        e.Handled = text.Length >= 4;
                    }
                }

                if (e.KeyChar == '.')
                {
                    // A second decimal point is always refused.
                    if (decimalIndex > -1)
                    {
                        e.Handled = true;
                    }
                }
            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex, this);
            }
        }

        private void _LengthTextBox_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Unchanged text, compared against the Tag set on Enter, needs no work.
            if (_LengthTextBox.Text.ToSafeString() == _LengthTextBox.Tag.ToSafeString()) return;
            try
            {
                var newLength = _LengthTextBox.Text.Trim().ToSafeString();
                var decRefDist = 0M;
                // An unparsable reference distance leaves decRefDist at 0.
                decimal.TryParse(_RefDistTextBox.Text.Trim().ToSafeString(), out decRefDist);

                decimal length = 0;
                var grailLength = decimal.TryParse(newLength, out length); //grail length in miles
                if (!grailLength)
                {
                    MessageBox.Show(this, "Please enter a valid number.", "Invalid Length Entered",
                        MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    // Cancelling keeps focus in the box, and the text reverts to the value held on
                    // entry.
                    e.Cancel = true;
                    _LengthTextBox.Text = _LengthTextBox.Tag.ToString();
                    return;
                }

                if (_Units == Units.Feet)
                {
                    // Internally lengths are in miles, so a feet entry is converted before the
                    // 0.001-mile minimum check.
                    length = VELVATEC.Roadsoft.Shared.Length.SharedUtilsPCL.Convert.Feet.ToMiles(length);
                }

                if (length < 0.001M)
                {
                    MessageBox.Show(this, "Guardrail Length has to be at least 5 feet long (.001 miles).",
                        "Invalid Length Entered", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    e.Cancel = true;
                    _LengthTextBox.Text = _LengthTextBox.Tag.ToString();
                    return;
                }

                if (_Units == Units.Feet)
                {
                    // Only the local reference distance is converted; the text box keeps showing
                    // feet.
                    decRefDist = VELVATEC.Roadsoft.Shared.Length.SharedUtilsPCL.Convert.Feet.ToMiles(decRefDist); //Don't want to modify text box
                }

                // The branch depends on which end the guardrail is referenced from. When PtID is
                // not the first point, the new end is _TopEmp - refDist - length and must satisfy
                // _BottomBmp <= end < _BottomEmp. For example, 2.0 - 0.1 - 0.5 = 1.4.
                if (_NewGrailLocation.PtID != _FirstPointID)
                {
                    //end at endpoint, and EMP and topEMP 
                    if (_BottomEmp <= (_TopEmp - decRefDist - length) ||
                        _BottomBmp > (_TopEmp - decRefDist - length))
                    {
                        MessageBox.Show(this, "Entered Length would make Guardrail Invalid.",
                            "Invalid Length Entered", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                        e.Cancel = true;
                        _LengthTextBox.Text = _LengthTextBox.Tag.ToString();
                        return;
                    }

                    // The lock is cleared while the drag point is created and set again further
                    // down, so the length lock is on once the entry is applied.
                    _LockLengthCheckBox.Checked = false;
                    Traveler_CreateDragBottomPoint(_TopEmp - decRefDist - length);
                }
                else
                {
                    // Referenced from the first point, the new end is _BottomBmp + refDist +
                    // length and must satisfy _TopBmp < end <= _TopEmp. For example, 1.0 + 0.2 +
                    // 0.3 = 1.5.
                    if (_TopEmp < (_BottomBmp + decRefDist + length) ||
                        _TopBmp >= (_BottomBmp + decRefDist + length))
                    {
                        MessageBox.Show(this, "Entered Length would make Guardrail Invalid.",
                            "Invalid Length Entered", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                        e.Cancel = true;
                        _LengthTextBox.Text = _LengthTextBox.Tag.ToString();
                        return;
                    }

                    _LockLengthCheckBox.Checked = false;
                    Traveler_CreateDragTopPoint(_BottomBmp + decRefDist + length);
                }
                _LockLengthCheckBox.Checked = true;
                Map_UpdateGuardrail();
                // The drag points created above are only used to move the guardrail. They are
                // deleted once Map_UpdateGuardrail has applied them.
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
                // Storing the accepted text means a repeat validation with no change returns
                // early.
                _LengthTextBox.Tag = _LengthTextBox.Text;
            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex, this);
            }
        }

        private void _RefDistTextBox_Enter(object sender, EventArgs e)
        {
            // Remembers the reference distance on entry, the same way the length box does.
            _RefDistTextBox.Tag = _RefDistTextBox.Text;
        }

        #endregion Event Handlers
    }
}
