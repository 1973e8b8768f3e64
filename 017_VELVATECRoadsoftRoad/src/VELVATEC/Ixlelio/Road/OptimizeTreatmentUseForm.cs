/*
 * Shows the strategy's treatments in a grid grouped under collapsible surface-subtype rows, and
 * lets the user click rows to add or remove treatments from the strategy's TreatmentsOptimized
 * list. Loading runs SetupGrid first, so the menu, the yes/no cell styles and the check image
 * exist, then PopulateDesignGrid, which rebuilds the rows from BuildInitialTreatments; RebuildGrid
 * runs that second step again. A left click, or the right-click Select All and Deselect All menu,
 * goes through TreatmentGridUpdate, which changes the hidden UseTreatment cell, the list and the
 * row style together and raises DataChanged. OwnerDrawCell then paints each treatment row from
 * that UseTreatment cell, adding a check mark when it is set.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using C1.Win.C1FlexGrid;
using DALRINOR.Common.Utils;
using DALRINOR.WinForms.Controls;
using VELVATEC.Roadsoft.Road.OM.Strategy;
using System.Drawing;
using Control = System.Windows.Forms.Control;
using TreatmentType = VELVATEC.Roadsoft.Road.OM.TreatmentType;

namespace VELVATEC.Roadsoft.Road
{
    /// <summary>
    /// Optimize Design Form
    /// </summary>
    public partial class OptimizeTreatmentUseForm : VELVATEC.Roadsoft.Shared.RSLDCBaseDockableForm
    {
        #region Attributes

        private readonly Color _MainBackColor = SystemColors.Control;
        private readonly Color _MainBorderColor = Color.LightSteelBlue;
        /// <summary>
        /// Source of the strategy, the treatments and the user's hidden-treatment settings; set
        /// only in the constructor.
        /// </summary>
        private StrategyDataManager _SDM;
        /// <summary>
        /// Set to false whenever a row is checked and recomputed by NoTreatmentsSelected whenever
        /// one is cleared; loading the grid does not set it.
        /// </summary>
        public bool NoneSelected { get; set; }
        private Strategy _Strategy;
        /// <summary>
        /// Right-click menu whose two items both route to ToggleAllTreatments; the items are added
        /// in SetupGrid.
        /// </summary>
        private readonly System.Windows.Forms.ContextMenu _SelectAllToggle = new System.Windows.Forms.ContextMenu();
        /// <summary>
        /// Rows to show, rebuilt on each PopulateDesignGrid call; UseTreatment is true for
        /// treatments already in TreatmentsOptimized.
        /// </summary>
        private List<StrategyDataManager.InitialDesign> _InitialTreatments;
        /// <summary>
        /// Row styles for checked (yes) and unchecked (no) treatments, created in SetupGrid and
        /// used by PopulateDesignGrid and TreatmentGridUpdate.
        /// </summary>
        private CellStyle _YesCellStyle;
        private CellStyle _NoCellStyle;
        private Image _CheckImage;
        /// <summary>
        /// Grid column names, shared by the column setup, the row filling, owner drawing and the
        /// update code, so a rename here reaches all of them.
        /// </summary>
        private const string _SUBTYPENAME = "SubTypeName";
        private const string _USETREATMENT = "UseTreatment";
        private const string _TREATMENTTYPE = "TreatmentType";
        private const string _TREATMENT = "Treatment";
        private const string _TREATMENTID = "TreatmentID";
        private const string _SUBTYPEID = "SubTypeID";
        /// <summary>
        /// Menu captions used both to create the menu items and to tell them apart in
        /// ToggleAllTreatments.
        /// </summary>
        private const string _SELECTALL = "Select All";
        private const string _DESELECTALL = "Deselect All";
        /// <summary>
        /// Last choice made from the right-click menu, read by ChangeInUseAll when it updates every
        /// row.
        /// </summary>
        private bool _Select = false;
 
        #endregion

        #region Constructors and Destructors

        /// <summary>
        /// The Optimize Design Form.
        /// </summary>
        /// <param name="sdm"> </param>
        public OptimizeTreatmentUseForm(StrategyDataManager sdm)
        {
            InitializeComponent();

            _SDM = sdm;
            _Strategy = sdm.Strategy;
        }

        #endregion

        #region Protected Methods

        /// <summary>
        /// Releases the unmanaged resources used by the <see cref="T:System.Windows.Forms.UserControl"/> and optionally releases the managed resources.
        /// </summary>
        /// <param name="disposing">true to release both managed and unmanaged resources; false to release only unmanaged resources.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Everything in this branch runs only for managed disposal.
                StopListeningForMinimize(this);
                if (components != null)
                {
                    components.Dispose();
                }
            }

            // Drops all DataChanged subscribers so no handler is called on, or keeps references
            // to, the disposed form.
            DataChanged = null;
            base.Dispose(disposing);
        }

        #endregion

        #region Public Event Handlers

        /// <summary>
        /// Raised once for each row whose selection actually changes, so Select All over ten
        /// unchecked rows raises it ten times.
        /// </summary>
        public event EventHandler DataChanged = null;

        #endregion

        #region Private Event Handling

        /// <summary>
        /// Optimize Design Form Load event.
        /// </summary>
        private void _OptimizeTreatmentUseForm_Load(object sender, EventArgs e)
        {
            try
            {
                // Without a strategy the grid is left empty, with its one header row from the
                // designer.
                if (_Strategy != null)
                {
                    SetupGrid();
                    // With no segments the menu and styles are still created, but no rows are
                    // added.
                    if (_Strategy.Segments != null)
                    {
                        PopulateDesignGrid();
                    }
                }
            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex, ParentForm);
            }
        }

        /// <summary>
        /// Handler for both menu items; the clicked item's caption decides whether every row is
        /// checked or cleared.
        /// </summary>
        private void ToggleAllTreatments(object sender, EventArgs e)
        {
            switch((sender as System.Windows.Forms.MenuItem).Text)
            {
                case _SELECTALL: _Select = true; break;
                case _DESELECTALL: _Select = false; break;
            }
            // Captions other than the two constants leave _Select at its last value.
            ChangeInUseAll();
        }

        private void _DesignGrid_MouseDown(object sender, MouseEventArgs e)
        {
            try
            {
                // A right click opens the select/deselect menu at the pointer position inside the
                // grid.
                if (e.Button == MouseButtons.Right)
                {
                    SelectAllToggle(new Point(e.X, e.Y));
                }
                if (e.Button == MouseButtons.Left)
                {
                    // MouseRow is the row under the pointer; a header, a point below the last row
                    // or a group row is handled inside TreatmentGridUpdate.
                    TreatmentGridUpdate(_DesignGrid.MouseRow);
                }
            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex, this);
            }
        }

        private void _DesignGrid_StartEdit(object sender, RowColEventArgs e)
        {
            try
            {
                // Ends any edit as soon as it starts, so cells are never typed into even though
                // PopulateDesignGrid turns editing on; selections change only through clicks.
                _DesignGrid.FinishEditing();
            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex, ParentForm);
            }
        }

        /// <summary>
        /// Owner Draw Cell
        /// </summary>
        private void _DesignGrid_OwnerDrawCell(object sender, OwnerDrawCellEventArgs e)
        {
            // Only treatment rows are painted here; the header row and group rows fall through to
            // the grid's default drawing because Handled stays false.
            if (!_DesignGrid.Rows[e.Row].IsNode && e.Row != 0)
            {
                // Paints the row style's background and border, so checked and unchecked rows keep
                // their colours before the text is drawn by hand.
                e.DrawCell(DrawCellFlags.Background | DrawCellFlags.Border);
                if (!String.IsNullOrEmpty(e.Text))
                {
                    // Black is for the part before the bar on a checked row, gray for the same
                    // part on an unchecked row, and blue for the bar and all that follows it.
                    SolidBrush[] colors = { new SolidBrush(Color.Black), new SolidBrush(Color.Gray), new SolidBrush(Color.RoyalBlue) };
                    Font[] fonts = { new Font("Segoe UI", 10), new Font("Segoe UI", 8) };

                    // Integer division gives a scale of 1 at 96 to 191 DPI, so the text starts 10
                    // pixels in, and 2 at 192 DPI, so it starts 20 in.
                    float xCoord = (DeviceDpi / 96) * 10;
                    string s = e.Text;
                    var image = e.Image;
                    // Characters before the first bar get the large font; when there is no bar the
                    // index is -1 and the whole text is drawn small and blue.
                    int index = s.IndexOf("|");
                    e.Graphics.DrawImage(image, e.Bounds.X, e.Bounds.Y + 1);
                    // The hidden UseTreatment cell is the one source for the check mark and the
                    // text colour.
                    bool use = (bool)_DesignGrid.GetData(e.Row, _DesignGrid.Cols[_USETREATMENT].Index);
                    int colormodifier = 1;
                    // Checked rows get black text and the check image, and their text starts at 26
                    // scaled pixels instead of 10 to leave room for it.
                    if (use)
                    {
                        colormodifier = 0;
                        e.Graphics.DrawImage(_CheckImage, e.Bounds.X + xCoord, e.Bounds.Y + 5);
                        xCoord = (DeviceDpi / 96) * 26;
                    }
                    for (int j = 0; j < s.Length; j++)
                    {
                        string c = s[j].ToString();
                        // Characters are drawn one at a time so that each part of the text can
                        // have its own font, colour and baseline.
                        if (j < index)
                        {
                            e.Graphics.DrawString(c, fonts[0], colors[0 + colormodifier], e.Bounds.X + xCoord, e.Bounds.Y + 4);
                            // A space is measured as an apostrophe, so the advance for it comes
                            // from that character's width.
                            if (c == " ")
                                c = "'";
                            // Subtracting 5 from each measured width pulls characters closer than
                            // MeasureString alone would place them.
                            xCoord += e.Graphics.MeasureString(c, fonts[0]).Width - 5;
                        }
                        else
                        {
                            // The second part is drawn 3 pixels lower than the first, in 8 point,
                            // and spaced with a 4-pixel reduction.
                            e.Graphics.DrawString(c, fonts[1], colors[2], e.Bounds.X + xCoord, e.Bounds.Y + 7);
                            if (c == " ")
                                c = "'";
                            xCoord += e.Graphics.MeasureString(c, fonts[1]).Width - 4;
                        }
                    }
                    // Brushes and fonts are created and released on every cell paint, so nothing
                    // is kept between calls.
                    foreach (SolidBrush brush in colors) brush.Dispose();
                    foreach (Font font in fonts) font.Dispose();
                }
                // Marks treatment rows as fully painted here, including those with empty text,
                // which show only their background and border.
                e.Handled = true;
            }
        }

        /// <summary>
        /// Builds the row list from the strategy: only subtypes with Use set, ordered by subtype
        /// name, and for each one the treatments with type codes 1, 2 and 3 in that order.
        /// </summary>
        private void BuildInitialTreatments()
        {
            _InitialTreatments = new List<StrategyDataManager.InitialDesign>();

            int typeT = 1;
            int typeH = 3;
            foreach (SurfaceSubtype subType in _SDM.Strategy.SubTypes.Where<SurfaceSubtype>(st => st.Use).OrderBy(st => st.Subtype))
            {
                for (typeT = 1; typeT <= typeH; typeT++)
                {
                    // Treatments whose TypeCode is outside 1 to 3 never reach the grid.
                    var treatments = _SDM.Strategy.Treatments.Where<Treatment>(trt => trt.SubTypeID == subType.ID && trt.TypeCode == typeT);
                    foreach (Treatment treatment in treatments)
                    {
                        bool inOptimize = false;
                        // A treatment counts as in the optimization when TreatmentsOptimized holds
                        // an entry with the same SubTypeID and TreatmentID.
                        if (_SDM.Strategy.TreatmentsOptimized != null &&
                            _SDM.Strategy.TreatmentsOptimized.Count > 0 && 
                            _SDM.Strategy.TreatmentsOptimized.Where<Treatment>(trt => trt.SubTypeID == treatment.SubTypeID && trt.TreatmentID == treatment.TreatmentID).FirstOrDefault() != null)
                        {
                            inOptimize = true;
                        }
                        // A hidden treatment is still listed when it is already being optimized,
                        // so a chosen treatment never disappears from the list.
                        if (!_SDM.UserSettings.HiddenTreatments.Contains(treatment.TreatmentID) | inOptimize)
                        {
                            var newTreatment = new StrategyDataManager.InitialDesign();
                             
                            newTreatment.SubTypeName = subType.Subtype;
                            newTreatment.SubTypeID = subType.ID;
                            // The type code is cast straight to TreatmentType, which later picks
                            // the row's image.
                            newTreatment.TreatmentType = (TreatmentType)treatment.TypeCode;
                            newTreatment.Treatment = treatment;
                            newTreatment.minTrig = treatment.MinTrig;
                            newTreatment.maxTrig = treatment.MaxTrig;
                            newTreatment.Reset = treatment.Reset;
                            newTreatment.TreatmentDesc = treatment.TreatmentGridName;
                            newTreatment.Cost = (decimal)treatment.Cost;
                            newTreatment.Year = _Strategy.BaseYear;
                            newTreatment.Budget = 0;
                            newTreatment.LaneMiles = 0;
                            // The starting check state comes from the strategy's current optimized
                            // list.
                            newTreatment.UseTreatment = inOptimize;

                            _InitialTreatments.Add(newTreatment);
                        }
                    }
                }
            }
        }

        private void PopulateDesignGrid()
        {
            // Editing is switched on here, but StartEdit ends every edit at once.
            _DesignGrid.AllowEditing = true;

            //Clear if rebuilding
            if(_DesignGrid.Rows.Count > 1)
            {
                // A rebuild clears every cell, including the header, and cuts the grid back to the
                // header row before the new rows are added.
                _DesignGrid.GetCellRange(0, 0, _DesignGrid.Rows.Count - 1, _DesignGrid.Cols.Count - 1).Clear(ClearFlags.All);
                _DesignGrid.Rows.Count = 1;
            }

            // Redraw and layout stay off until every row and style is set, and are restored at the
            // end.
            _DesignGrid.Redraw = false;
            _DesignGrid.SuspendLayout();

            // Columns are named by position 0 to 5 through the running index, which is left at 5
            // for the loop that hides extra columns.
            int i = -1;

            // Column 0 must hold the subtype name, because Subtotal groups on it and Tree.Column 1
            // puts the tree in the treatment column next to it.
            _DesignGrid.Cols[++i].Name = _SUBTYPENAME;
            _DesignGrid.Cols[_SUBTYPENAME].Caption = "";
            _DesignGrid.Cols[++i].Name = _TREATMENT;
            _DesignGrid.Cols[_TREATMENT].Caption = "Click on a row to select a treatment for optimization." + Environment.NewLine + "Right-click to select/deselect all." + Environment.NewLine + "Consider checking Manually Apply Changes.";
            _DesignGrid.Cols[++i].Name = _TREATMENTID;
            _DesignGrid.Cols[_TREATMENTID].Caption = "";
            _DesignGrid.Cols[_TREATMENTID].DataType = typeof(int);
            _DesignGrid.Cols[++i].Name = _USETREATMENT;
            _DesignGrid.Cols[_USETREATMENT].Caption = "";
            _DesignGrid.Cols[_USETREATMENT].DataType = typeof(bool);
            _DesignGrid.Cols[++i].Name = _TREATMENTTYPE;
            _DesignGrid.Cols[_TREATMENTTYPE].Caption = "";
            _DesignGrid.Cols[_TREATMENTTYPE].DataType = typeof(TreatmentType);
            _DesignGrid.Cols[++i].Name = _SUBTYPEID;
            _DesignGrid.Cols[_SUBTYPEID].Caption = "";
            _DesignGrid.Cols[_SUBTYPEID].DataType = typeof(int);

            // Only the treatment column is visible; the other five only carry data for drawing and
            // for updates.
            _DesignGrid.Cols[_SUBTYPENAME].Width = 0;
            // The DPI ratio is cut to a whole number before multiplying, so the width is 190 at 96
            // to 191 DPI and 380 at 192 DPI.
            _DesignGrid.Cols[_TREATMENT].Width = (int)((float)DeviceDpi / (float)96) * 190;
            _DesignGrid.Cols[_TREATMENTID].Width = 0;
            _DesignGrid.Cols[_USETREATMENT].Width = 0;
            _DesignGrid.Cols[_TREATMENTTYPE].Width = 0;
            _DesignGrid.Cols[_SUBTYPEID].Width = 0;

            BuildInitialTreatments();

            // Rows are sorted by subtype name first because Subtotal groups runs of equal names;
            // the type and description sorts order rows inside each group.
            foreach (var item in _InitialTreatments.OrderBy(x => x.SubTypeName).ThenBy(x => x.TreatmentType).ThenBy(x => x.TreatmentDesc).Select(x => x))
            {
                var row = _DesignGrid.AddItem(string.Empty);
                row[_SUBTYPENAME] = item.SubTypeName;
                row[_TREATMENT] = item.TreatmentDesc;
                row[_TREATMENTID] = item.TreatmentID;
                row[_USETREATMENT] = item.UseTreatment;
                row[_TREATMENTTYPE] = item.TreatmentType;
                row[_SUBTYPEID] = item.SubTypeID;
            }

            // The tree sits in the treatment column with no connecting lines drawn.
            _DesignGrid.Tree.Column = 1;
            _DesignGrid.Tree.Style = TreeStyleFlags.None;
            _DesignGrid.FocusRect = FocusRectEnum.None;

            // Subtotal0 is the style of the level 0 group rows that Subtotal inserts.
            CellStyle group = _DesignGrid.Styles[CellStyleEnum.Subtotal0];
            group.BackColor = SystemColors.GradientInactiveCaption;
            group.ForeColor = Color.Black;
            group.Border.Color = _MainBorderColor;

            CellStyle row1 = _DesignGrid.Styles[CellStyleEnum.Subtotal1];
            row1.BackColor = _MainBackColor;
            row1.Border.Color = _MainBorderColor;
            row1.ForeColor = Color.Black;

            // Inserts one collapsible group row above each run of equal subtype names, with the
            // name as its caption in the treatment column.
            _DesignGrid.Subtotal(AggregateEnum.None, 0, _SUBTYPENAME, _SUBTYPENAME, _TREATMENT, "{0}");

            // Each of the three icons is scaled once here and shared by every row of its type.
            Image StraightImage15 = VELVATEC.Roadsoft.Road.Properties.Resources.PM.RescaleImageForHighDPI(this);
            Image StraightImage1 = VELVATEC.Roadsoft.Road.Properties.Resources.Recon.RescaleImageForHighDPI(this);
            Image StraightImage2 = VELVATEC.Roadsoft.Road.Properties.Resources.Rehab.RescaleImageForHighDPI(this);
            // The loop also meets the header and the new group rows; only treatment rows get a
            // style and an image.
            foreach (Row row in _DesignGrid.Rows)
            {
                if (!row.IsNode && row.Index > 0)
                {
                    // The row style follows the UseTreatment flag, so treatments already being
                    // optimized show highlighted.
                    if ((bool)_DesignGrid.GetData(row.Index, _USETREATMENT))
                    {
                        _DesignGrid.Rows[row.Index].Style = _YesCellStyle;
                    }
                    else
                    {
                        _DesignGrid.Rows[row.Index].Style = _NoCellStyle;
                    }
                    // Types other than these three get no image.
                    switch ((TreatmentType)_DesignGrid.GetData(row.Index, _DesignGrid.Cols[_TREATMENTTYPE].Index))
                    {
                        case TreatmentType.PreventativeMaintenance:
                            _DesignGrid.SetCellImage(row.Index, _DesignGrid.Cols[_TREATMENT].Index, StraightImage15);
                            break;
                        case TreatmentType.Recon:
                            _DesignGrid.SetCellImage(row.Index, _DesignGrid.Cols[_TREATMENT].Index, StraightImage1);
                            break;
                        case TreatmentType.Rehab:
                            _DesignGrid.SetCellImage(row.Index, _DesignGrid.Cols[_TREATMENT].Index, StraightImage2);
                            break;
                    }
                }
                //Resize row heights to align images properly after merging
                if (row.Index > 0)
                    _DesignGrid.AutoSizeRow(row.Index);
            }
            // Merging of group rows lets a subtype caption spill across the hidden columns.
            _DesignGrid.AllowMerging = AllowMergingEnum.Nodes | AllowMergingEnum.Spill;

            // Starting after the six named columns, any further columns the grid already has are
            // hidden too.
            while (i < _DesignGrid.Cols.Count - 1)
            {
                _DesignGrid.Cols[++i].Width = 0;
            }

            _DesignGrid.AutoSizeRows();

            _DesignGrid.ExtendLastCol = true;

            _DesignGrid.Redraw = true;

            _DesignGrid.ResumeLayout();
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Rebuilds the rows from the current strategy and settings; errors are shown rather than
        /// thrown to the caller.
        /// </summary>
        public void RebuildGrid()
        {
            try
            {
                PopulateDesignGrid();
            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex, this);
            }
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Setup the grid.
        /// </summary>
        private void SetupGrid()
        {
            // Both items go to one handler, which tells them apart by their captions.
            _SelectAllToggle.MenuItems.Add(_SELECTALL, new EventHandler(this.ToggleAllTreatments));
            _SelectAllToggle.MenuItems.Add(_DESELECTALL, new EventHandler(this.ToggleAllTreatments));
            // Adds the named styles used for checked and unchecked rows.
            _YesCellStyle = _DesignGrid.Styles.Add("yes");
            _YesCellStyle.BackColor = System.Drawing.Color.LemonChiffon;
            _YesCellStyle.Border.Color = _MainBorderColor;
            _NoCellStyle = _DesignGrid.Styles.Add("no");
            _NoCellStyle.BackColor = _MainBackColor;
            _NoCellStyle.Border.Color = _MainBorderColor;
            // Scaled to the form's DPI before OwnerDrawCell draws it on checked rows.
            _CheckImage = VELVATEC.Roadsoft.Road.Properties.Resources.check.RescaleImageForHighDPI(this);
        }

        /// <summary>
        /// Sends every non-group row to TreatmentGridUpdate with the menu choice; the header is
        /// skipped there by its row index check.
        /// </summary>
        private void ChangeInUseAll()
        {
            foreach (Row row in _DesignGrid.Rows)
            {
                if (!row.IsNode)
                {
                    TreatmentGridUpdate(row.Index, true, _Select);
                }
            }
        }

        private void SelectAllToggle(Point p)
        {
            _SelectAllToggle.Show(_DesignGrid, p);
        }

        /// <summary>
        /// Left clicks call this with one row and flip it; the bulk path passes all true with
        /// select as the target state; a group row only expands or collapses.
        /// </summary>
        private void TreatmentGridUpdate(int row, bool all = false, bool select = false)
        {
            // Moving the grid cursor here makes the rest of the method work on the current row.
            _DesignGrid.Row = row;
            if (_DesignGrid.Row > 0)
            {
                if (_DesignGrid.Rows[_DesignGrid.Row].IsNode)
                {
                    _DesignGrid.Rows[_DesignGrid.Row].Node.Expanded = !_DesignGrid.Rows[_DesignGrid.Row].Node.Expanded;
                }
                else
                {
                    bool inuse = (Boolean)_DesignGrid.GetData(_DesignGrid.Row, _DesignGrid.Cols[_USETREATMENT].Index);
                    // For a click the new state is the opposite of the current one; for a bulk
                    // call it is select.
                    bool update = (all) ? ((select) ? true : false) : !inuse;
                    // Nothing happens when the state would not change, so Select All over already
                    // checked rows adds no duplicates and raises no event.
                    if (update ^ inuse)
                    {
                        // Writing the flag first lets OwnerDrawCell and NoTreatmentsSelected see
                        // the new state.
                        _DesignGrid.Rows[_DesignGrid.Row][_DesignGrid.Cols[_USETREATMENT].Index] = update;
                        int TreatmentID = (int)_DesignGrid.GetData(_DesignGrid.Row, _DesignGrid.Cols[_TREATMENTID].Index);
                        int SubTypeID = (int)_DesignGrid.GetData(_DesignGrid.Row, _DesignGrid.Cols[_SUBTYPEID].Index);
                        // The current entry in the optimized list, found by subtype and treatment
                        // ID; null when it is not there.
                        Treatment tTmt = _SDM.Strategy.TreatmentsOptimized.Where<Treatment>(trt => trt.SubTypeID == SubTypeID && trt.TreatmentID == TreatmentID).FirstOrDefault();
                        if (update)
                        {
                            NoneSelected = false;
                            _DesignGrid.SetCellStyle(_DesignGrid.Row, _DesignGrid.Cols[_TREATMENT].Index, _YesCellStyle);
                            // A treatment is added only when it is not already listed and a
                            // matching entry exists in the strategy's full treatment list.
                            if (tTmt == null)
                            {
                                Treatment treatment = _SDM.Strategy.Treatments.Where<Treatment>(trt => trt.SubTypeID == SubTypeID && trt.TreatmentID == TreatmentID).FirstOrDefault();
                                if (treatment != null)
                                {
                                    _SDM.Strategy.TreatmentsOptimized.Add(treatment);
                                }
                            }
                        }
                        else
                        {
                            // When a row is cleared, NoneSelected is worked out after this
                            // row's flag has already been set to false.
                            NoneSelected = NoTreatmentsSelected();
                            // Only the treatment column's style is changed here, unlike
                            // PopulateDesignGrid, which sets the whole row's style.
                            _DesignGrid.SetCellStyle(_DesignGrid.Row, _DesignGrid.Cols[_TREATMENT].Index, _NoCellStyle);
                            if (tTmt != null)
                            {
                                _SDM.Strategy.TreatmentsOptimized.Remove(tTmt);
                            }
                        }
                        // Raised after the flag, the style and the optimized list have all been
                        // updated.
                        OnDataChanged();
                    }
                }
            }
        }

        /// <summary>
        /// Returns true when no treatment row has its UseTreatment flag set, despite the local
        /// variable's name; it returns false at the first set flag it finds.
        /// </summary>
        private bool NoTreatmentsSelected()
        {
            bool selected = true;
            foreach (Row row in _DesignGrid.Rows)
            {
                // The header row is skipped, and group rows carry no flag to read.
                if (row.Index != 0)
                {
                    if (_DesignGrid.Rows[row.Index].IsNode)
                    {
                        continue;
                    }
                    else if ((bool)_DesignGrid.Rows[row.Index][_DesignGrid.Cols[_USETREATMENT].Index])
                    {
                        selected = false;
                        break;
                    }
                }
            }
            return selected;
        }

        /// <summary>
        /// OnDataChanged
        /// </summary>
        private void OnDataChanged()
        {
            // Copying the delegate first means the null check and the call use the same subscriber
            // list.
            EventHandler handler = DataChanged;
            if (handler != null) handler(this, EventArgs.Empty);
        }


        #endregion
    }
}
