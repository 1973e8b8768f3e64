/*
 * Shows a strategy's treatment plans in a tree-style C1FlexGrid and writes the user's edits back
 * into the Strategy's Plans list. The grid groups rows by subtype and then by treatment, with one
 * data row per planned year. Loading runs SetupGrid, which builds the shared cell styles, images
 * and year list, and then PopulateDesignGrid, which defines the columns, fills the rows from the
 * data manager's initial design data and inserts the group nodes. On each edit, StartEdit records
 * the row's year index in _CurrentIndexYear, AfterEdit recalculates cost, budget or lane miles,
 * and UpdateStrategy uses the recorded index to find the Plan, then refreshes the state matrix,
 * notifies the data manager and recomputes remaining miles. The grid shows calendar years, but
 * Plan.Year, InflationMultiplier and Remnant take a 1-based index computed as year - BaseYear + 1.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DALRINOR.Common.Utils;
using DALRINOR.WinForms.Controls;
using VELVATEC.Roadsoft.Road.OM;
using VELVATEC.Roadsoft.Road.OM.Strategy;
using VELVATEC.Roadsoft.Shared;
using C1.Win.C1FlexGrid;
using C1.Win.C1SuperTooltip;
using Treatment = VELVATEC.Roadsoft.Road.OM.Strategy.Treatment;

namespace VELVATEC.Roadsoft.Road
{
    /// <summary>
    /// Handlers find cells by column name through the constants below; only Tree.Column in
    /// PopulateDesignGrid depends on a column's position, so reordering the columns means updating
    /// that line too.
    /// </summary>
    public class StrategyDesignForm : RSLDCBaseDockableForm
    {
        #region -- Private variables

        /// <summary>
        /// Container created in InitializeComponent for the context menu and the tooltip, and
        /// released in Dispose.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.ContextMenuStrip _EditRowContextMenuStrip;
        private System.Windows.Forms.ToolStripMenuItem _InsertAboveToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem _InsertBelowToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem _DeleteRowToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.TableLayoutPanel _StrategyTableLayoutPanel;
        private Color _MainBackColor = SystemColors.Control;
        private Color _MainBorderColor = Color.LightSteelBlue;
        /// <summary>
        /// Supplies the initial design rows and the scheduled-maintenance list, and receives
        /// ChosenSubtype; OnDataChanged is called on it after every change to Plans.
        /// </summary>
        private StrategyDataManager _SDM = null;
        /// <summary>
        /// Set from sdm.Strategy in the constructor; its Plans list is changed in place by the
        /// insert, delete and edit paths.
        /// </summary>
        private Strategy _Strategy = null;
        private C1.Win.C1FlexGrid.C1FlexGrid _DesignGrid;
        /// <summary>
        /// Balloon tooltip that shows scheduled lane miles when the mouse is over an Info cell
        /// carrying the info image.
        /// </summary>
        private C1.Win.C1SuperTooltip.C1SuperTooltip _SchedMaintInfoTooltip;
        /// <summary>
        /// Tree level of the treatment nodes, set to 1 in PopulateDesignGrid; Tree.Show with this
        /// level shows the treatment nodes, and Tree.Show with level + 1 also shows the data rows.
        /// </summary>
        private int _TreatmentNodeLevel;
        /// <summary>
        /// Created once in SetupGrid and shared by every data row, so any change to one of these
        /// styles affects all cells that use it.
        /// </summary>
        private C1.Win.C1FlexGrid.CellStyle _EnterCellStyle;
        private C1.Win.C1FlexGrid.CellStyle _DataCellStyle;
        private C1.Win.C1FlexGrid.CellStyle _RemainingCellStyle;
        private C1.Win.C1FlexGrid.CellStyle _YearCellStyle;
        /// <summary>
        /// Keys and values are both calendar years; it becomes the DataMap of the shared year
        /// style, which gives year cells a dropdown. ResetYearList replaces it at the start of each
        /// Year edit.
        /// </summary>
        private ListDictionary _YearList;
        private Image _NewLineImage;
        private Image _InfoImage;
        private Icon _LockIcon;
        private Icon _LockOpenIcon;
        /// <summary>
        /// 1-based year index of the row when an edit started. UpdateStrategy finds the Plan with
        /// this index, so it must be set for the same row before UpdateStrategy runs; StartEdit and
        /// the Info click path both set it.
        /// </summary>
        private int _CurrentIndexYear;
        #endregion

        #region -- Private constants

        /// <summary>
        /// Column names; each one is also the key used with Cols[...] and with the row indexer
        /// r[...] in PopulateDesignGrid.
        /// </summary>
        private const string _SUBTYPENAME = "SubTypeName";
        private const string _TREATMENTTYPE = "TreatmentType";
        private const string _TREATMENT = "Treatment";
        private const string _ENTER = "Enter";
        private const string _INFO = "Info";
        private const string _BUDGET = "Budget";
        private const string _LANEMILES = "LaneMiles";
        private const string _MILESREMAINING = "MilesRemaining";
        private const string _YEAR = "Year";
        private const string _NEWLINE = "NewLine";
        private const string _COST = "Cost";
        private const string _TREATMENTID = "TreatmentID";
        private const string _SUBTYPEID = "SubTypeID";
        /// <summary>
        /// Added after "{0}" in the caption format passed to both Subtotal calls in
        /// PopulateDesignGrid.
        /// </summary>
        private const string _CONST_SPACES = "                                                                      ";

        #endregion

        #region -- Public constructors

        /// <summary>
        /// sdm is dereferenced at once and must not be null. Optimized only picks the lock icon and
        /// the read-only tab text here; the grid handlers block edits separately by checking
        /// _Strategy.Optimized.
        /// </summary>
        public StrategyDesignForm(StrategyDataManager sdm)
        {
            InitializeComponent();
            IncreaseDecreaseDefaultFont = -1;

            _SDM = sdm;
            _Strategy = sdm.Strategy;
            _LockIcon = VELVATEC.Roadsoft.Road.Properties.Resources.lock_icon;
            _LockOpenIcon = VELVATEC.Roadsoft.Road.Properties.Resources.Strategy_icon;
            if (_Strategy.Optimized)
            {
                Icon = _LockIcon;
                TabText = "Strategy Design (read-only)";
            }
            else
            {
                Icon = _LockOpenIcon;
                TabText = "Strategy Design";
            }
        }

        #endregion

        #region -- Private control events

        /// <summary>
        /// SetupGrid must run first because PopulateDesignGrid applies the styles and images it
        /// creates. With a null Strategy nothing is built; with null Segments the styles exist but
        /// no rows are added.
        /// </summary>
        private void _StrategyDesignForm_Load(object sender, EventArgs e)
        {
            try
            {
                if (_Strategy != null)
                {
                    SetupGrid();
                    if (_Strategy.Segments != null)
                    {
                        PopulateDesignGrid();
                    }
                }
            }
            catch (Exception ex)
            {
                ex.DisplayException(ParentForm);
            }
        }

        /// <summary>
        /// Shows the scheduled lane miles for the hovered data row's Info cell, e.g. "2024
        /// currently scheduled maintenance : 3.5 lane miles." Nothing is shown when the value is
        /// zero, and any exception here is swallowed.
        /// </summary>
        private void _DesignGrid_MouseEnterCell(object sender, RowColEventArgs e)
        {
            try
            {
                // Only non-fixed cells on data rows qualify; node rows carry no Year or ID values
                // to look up.
                if (_DesignGrid.MouseCol >= _DesignGrid.Cols.Fixed && _DesignGrid.MouseRow >= _DesignGrid.Rows.Fixed && !_DesignGrid.Rows[_DesignGrid.MouseRow].IsNode)
                {
                    int MouseCol = _DesignGrid.MouseCol;
                    int MouseRow = _DesignGrid.MouseRow;

                    if (_DesignGrid.Cols[MouseCol].Index == _DesignGrid.Cols[_INFO].Index)
                    {
                        // The tooltip is placed at the centre of the hovered cell.
                        System.Drawing.Rectangle r = _DesignGrid.GetCellRect(_DesignGrid.MouseRow, _DesignGrid.MouseCol);
                        decimal SchedLM = GetScheduledMaintenanceForRow(MouseRow);
                        int year = (int)_DesignGrid.GetData(MouseRow, _DesignGrid.Cols[_YEAR].Index);
                        if (SchedLM > 0)
                        {
                            string s = year.ToString() + " currently scheduled maintenance : " + SchedLM.ToString() + " lane miles.";
                            _SchedMaintInfoTooltip.Show(s, _DesignGrid, r.X + (r.Width / 2), r.Y + (r.Height / 2), 1000000);
                        }
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        private void _DesignGrid_MouseLeaveCell(object sender, RowColEventArgs e)
        {
            _SchedMaintInfoTooltip.Hide();
        }

        /// <summary>
        /// Sends a left click to the right action: header cells control expansion, node rows
        /// toggle, the NewLine cell opens the row menu, the Info cell offers to match scheduled
        /// maintenance, and any other cell starts editing. Exceptions are shown to the user.
        /// </summary>
        private void _DesignGrid_MouseDown(object sender, MouseEventArgs e)
        {
            int rowindex = 0;
            object SubTypeID = null;

            try
            {
                // Moves the grid cursor to the clicked cell, because everything below, including
                // the methods it calls, reads Row and Col.
                this._DesignGrid.Col = this._DesignGrid.MouseCol;
                this._DesignGrid.Row = this._DesignGrid.MouseRow;

                if (e.Button == MouseButtons.Left)
                {
                    if (this._DesignGrid.Row > 0)
                    {
                        // find first non node row moving forward
                        rowindex = this._DesignGrid.Row;
                        if (rowindex < 0 || this._DesignGrid.Rows.Count < 1)
                            return;
                        // Walks down past node rows so a click on a subtype or treatment node
                        // still sets ChosenSubtype; e.g. clicking a treatment node at row 5 takes
                        // SubTypeID from the data row at row 6.
                        while (rowindex < this._DesignGrid.Rows.Count)
                        {
                            if (!this._DesignGrid.Rows[rowindex].IsNode)
                                break;
                            rowindex++;
                        }
                        SubTypeID = this._DesignGrid.GetData(rowindex, this._DesignGrid.Cols[_SUBTYPEID].Index);
                        if (SubTypeID != null)
                        {
                            _SDM.ChosenSubtype = (int)SubTypeID;
                        }

                        // Node rows only toggle their expansion; the column clicked does not
                        // matter.
                        if (this._DesignGrid.Rows[this._DesignGrid.Row].IsNode)
                        {
                            this._DesignGrid.Rows[_DesignGrid.Row].Node.Expanded = !this._DesignGrid.Rows[_DesignGrid.Row].Node.Expanded;
                        }
                        else if (this._DesignGrid.Cols[this._DesignGrid.Col].Index == this._DesignGrid.Cols[_NEWLINE].Index)
                        {
                            // Optimized strategies are read-only, so neither the row menu nor the
                            // lane-miles adjustment below is offered.
                            if (_Strategy.Optimized)
                                return;
                            
                            // Sets which menu items are enabled for this row before the menu
                            // appears at the cursor.
                            ToggleNewRowVisibility();
                            _EditRowContextMenuStrip.Show(Cursor.Position);
                        }
                        else if (this._DesignGrid.Cols[this._DesignGrid.Col].Index == this._DesignGrid.Cols[_INFO].Index)
                        {
                            if (_Strategy.Optimized)
                                return;
                            
                            // If col has image then allow user to adjust Lane Miles column 
                            // to be the amount that is already scheduled via maintenance records
                            decimal SchedLM = GetScheduledMaintenanceForRow(this._DesignGrid.Row);
                            // Despite its name, CurrentBudget holds the row's lane miles, which is
                            // the value compared with scheduled maintenance.
                            decimal CurrentBudget = (decimal)this._DesignGrid.GetData(this._DesignGrid.Row, this._DesignGrid.Cols[_LANEMILES].Index);
                            int yr = (int)this._DesignGrid.GetData(this._DesignGrid.Row, this._DesignGrid.Cols[_YEAR].Index);
                            string treat = (string)this._DesignGrid.GetData(this._DesignGrid.Row, this._DesignGrid.Cols[_TREATMENT].Index);
                            // Records this row's year index so that UpdateStrategy below finds
                            // this row's Plan.
                            _CurrentIndexYear = yr - _Strategy.BaseYear + 1;
                            // Only the text before the first '|' of the treatment description is
                            // shown in the prompt.
                            treat = treat.Split('|')[0];

                            // The offer is made only when scheduled miles exceed planned miles;
                            // equal or smaller schedules leave the row as it is.
                            if (SchedLM > CurrentBudget)
                            {
                                if (MessageBox.Show("Set " + yr.ToString() + " 'Lane Miles' column to value: " + SchedLM.ToString() + " ?\r\n\r\nTreatment: " + treat, "Adjust Lane Miles?", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                                    return;

                                // Budget follows from the new miles at the row's cost; e.g. 12.5
                                // scheduled miles at 40,000 per mile sets the budget to 500,000.
                                decimal newBudget = SchedLM * (decimal)this._DesignGrid.GetData(this._DesignGrid.Row, this._DesignGrid.Cols[_COST].Index);
                                this._DesignGrid.SetData(this._DesignGrid.Row, this._DesignGrid.Cols[_BUDGET].Index, newBudget);
                                this._DesignGrid.SetData(this._DesignGrid.Row, this._DesignGrid.Cols[_LANEMILES].Index, SchedLM);
                                UpdateStrategy();
                            }
                        }
                        else
                        {
                            // Any other data cell starts an edit; _DesignGrid_StartEdit then
                            // cancels it for columns that are not editable and for read-only
                            // strategies.
                            this._DesignGrid.StartEditing();
                        }
                    }
                    else if (this._DesignGrid.Row == 0 && this._DesignGrid.Col == this._DesignGrid.Cols[_ENTER].Index)
                    {
                        // The "Expand All" header shows every level down to and including the data
                        // rows.
                        this._DesignGrid.Tree.Show(_TreatmentNodeLevel + 1);
                    }
                    else if (this._DesignGrid.Row == 0 && this._DesignGrid.Col == this._DesignGrid.Cols[_INFO].Index)
                    {
                        if (_Strategy.Optimized)
                            return;

                        // Collapses to treatment level, then expands each data row's Node when its
                        // Info cell carries the scheduled-maintenance image.
                        this._DesignGrid.Tree.Show(_TreatmentNodeLevel);
                        foreach (Row r in _DesignGrid.Rows)
                        {
                            if (!r.IsNode && r.Index > 0)
                            {
                                Image image = this._DesignGrid.GetCellImage(r.Index, this._DesignGrid.Cols[_INFO].Index);
                                decimal CurrentBudget = (decimal)this._DesignGrid.GetData(r.Index, this._DesignGrid.Cols[_LANEMILES].Index);

                                if (image != null)
                                    r.Node.Expanded = true;
                            }
                        }
                    }
                    else if (this._DesignGrid.Row == 0)
                    {
                        if (this._DesignGrid.Col == this._DesignGrid.Cols[_BUDGET].Index || this._DesignGrid.Col == this._DesignGrid.Cols[_LANEMILES].Index)
                        {                            
                            // Clicking the Budget or Lane Miles header returns the tree to its
                            // initial view, showing only plans with lane miles.
                            ExpandToOriginal();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                ex.DisplayException(this);
            }
        }

        /// <summary>
        /// Vetoes edits on node rows, the header row, the display-only columns and read-only
        /// strategies. Otherwise it records the year index for UpdateStrategy, narrows the year
        /// list when Year is edited, and writes an "Edit ..." prompt into the row's Enter cell.
        /// </summary>
        private void _DesignGrid_StartEdit(object sender, C1.Win.C1FlexGrid.RowColEventArgs e)
        {
            try
            {
                // FinishEditing followed by return cancels the edit that was just starting.
                if (this._DesignGrid.Rows[e.Row].IsNode || e.Row == 0)
                {
                    this._DesignGrid.FinishEditing();
                    return;
                }
                // Enter, MilesRemaining and Info hold prompts, computed values or images, so they
                // are never edited directly.
                if (this._DesignGrid.Cols[e.Col].Index == this._DesignGrid.Cols[_ENTER].Index ||
                    this._DesignGrid.Cols[e.Col].Index == this._DesignGrid.Cols[_MILESREMAINING].Index ||
                    this._DesignGrid.Cols[e.Col].Index == this._DesignGrid.Cols[_INFO].Index)
                {
                    this._DesignGrid.FinishEditing();
                    return;
                }

                if (_Strategy.Optimized)
                {
                    this._DesignGrid.FinishEditing();
                    return;
                }

                int year = (int)this._DesignGrid.GetData(this._DesignGrid.Row, this._DesignGrid.Cols[_YEAR].Index);
                // E.g. with BaseYear 2020, a row for 2022 gives index 3.
                _CurrentIndexYear = year - _Strategy.BaseYear + 1;

                // NOTE: resetting year list to only show allowable between-values for newline row
                //       changes to any other column from year shouldn't change the value of year
                if (e.Row > 0 && this._DesignGrid.Cols[e.Col].Index == this._DesignGrid.Cols[_YEAR].Index)
                {
                    // Only an edit of the Year column narrows the dropdown; this keeps the row's
                    // year between its neighbouring plan rows.
                    ResetYearList();
                }

                // Line breaks in the caption become spaces and double spaces are collapsed; e.g.
                // "Lane " + NewLine + "Miles" becomes "Edit Lane Miles".
                string caption = "Edit " + this._DesignGrid.Cols[e.Col].Caption.Replace(Environment.NewLine, " ");
                caption = caption.Replace("  ", " ");
                this._DesignGrid.SetData(e.Row, this._DesignGrid.Cols[_ENTER].Index, caption);
            }
            catch (Exception ex)
            {
                ex.DisplayException(ParentForm);
            }
        }

        /// <summary>
        /// Clears the prompt that StartEdit wrote into the Enter cell, for data rows only.
        /// </summary>
        private void _DesignGrid_LeaveEdit(object sender, C1.Win.C1FlexGrid.RowColEventArgs e)
        {
            try
            {
                if (!this._DesignGrid.Rows[e.Row].IsNode && e.Row > 0)
                {
                    this._DesignGrid.SetData(e.Row, this._DesignGrid.Cols[_ENTER].Index, "");
                }
            }
            catch (Exception ex)
            {
                ex.DisplayException(ParentForm);
            }
        }

        /// <summary>
        /// Recalculates the row after an edit. A year change re-prices the cost, and a budget or
        /// lane-miles edit recomputes the other value. Any change is then pushed through
        /// UpdateStrategy. A decimal division by zero or a Single with no match throws, and the
        /// catch shows the error.
        /// </summary>
        private void _DesignGrid_AfterEdit(object sender, C1.Win.C1FlexGrid.RowColEventArgs e)
        {
            try
            {
                if (!this._DesignGrid.Rows[e.Row].IsNode && e.Row > 0)
                {
                    bool updated = false;
                    decimal budget = (decimal)this._DesignGrid.GetData(this._DesignGrid.Row, this._DesignGrid.Cols[_BUDGET].Index);
                    decimal cost = (decimal)this._DesignGrid.GetData(this._DesignGrid.Row, this._DesignGrid.Cols[_COST].Index);
                    decimal lanemiles = (decimal)this._DesignGrid.GetData(this._DesignGrid.Row, this._DesignGrid.Cols[_LANEMILES].Index);
                    int subtypeID = (int)this._DesignGrid.GetData(this._DesignGrid.Row, this._DesignGrid.Cols[_SUBTYPEID].Index);
                    int treatmentID = (int)this._DesignGrid.GetData(this._DesignGrid.Row, this._DesignGrid.Cols[_TREATMENTID].Index);
                    TreatmentType tp = (TreatmentType)this._DesignGrid.GetData(this._DesignGrid.Row, this._DesignGrid.Cols[_TREATMENTTYPE].Index);
                    // Computed from the Year cell after the edit, so it differs from
                    // _CurrentIndexYear exactly when the year was changed.
                    int yearIdx = (int)this._DesignGrid.GetData(this._DesignGrid.Row, this._DesignGrid.Cols[_YEAR].Index) - _Strategy.BaseYear + 1;

                    if (_CurrentIndexYear != yearIdx)
                    {
                        // Re-prices from the treatment's base cost and the new year's inflation
                        // multiplier; Single needs exactly one matching treatment.
                        cost = (decimal)(_Strategy.Treatments.Where(str => str.SubTypeID == subtypeID && str.TreatmentID == treatmentID).Single().Cost * _Strategy.InflationMultiplier[yearIdx]);

                        this._DesignGrid.SetData(e.Row, this._DesignGrid.Cols[_COST].Index, cost);

                        // With a constant budget, miles absorb the price change; e.g. a budget of
                        // 105,000 at a new cost of 21,000 gives 5 lane miles. Otherwise the miles
                        // stay fixed and the budget is recomputed.
                        if (_Strategy.InflationBudgetConstant)
                        {
                            lanemiles = budget / cost;
                            this._DesignGrid.SetData(e.Row, this._DesignGrid.Cols[_LANEMILES].Index, lanemiles);
                        }
                        else
                        {
                            budget = cost * lanemiles;
                            this._DesignGrid.SetData(e.Row, this._DesignGrid.Cols[_BUDGET].Index, budget);
                        }

                        // The actual year changed, so the Info image is looked up again for the
                        // new year.
                        UpdateScheduledMaintenanceForRow(this._DesignGrid.Row);

                        // let update loop perform update            
                        updated = true;
                    }

                    // if budget was changed then recalculate miles
                    if (this._DesignGrid.Cols[this._DesignGrid.Col].Index == this._DesignGrid.Cols[_BUDGET].Index && e.Row > 0)
                    {
                        // E.g. a budget of 100,000 at a cost of 25,000 per mile gives 4 lane
                        // miles.
                        lanemiles = budget / cost;
                        this._DesignGrid.SetData(e.Row, this._DesignGrid.Cols[_LANEMILES].Index, lanemiles);
                        updated = true;
                    }

                    // if lane miles were changed then recalculate budget
                    if (this._DesignGrid.Cols[this._DesignGrid.Col].Index == this._DesignGrid.Cols[_LANEMILES].Index && e.Row > 0)
                    {
                        // E.g. 4 lane miles at 25,000 per mile gives a budget of 100,000.
                        budget = cost * lanemiles;
                        this._DesignGrid.SetData(e.Row, this._DesignGrid.Cols[_BUDGET].Index, budget);
                        updated = true;                       
                    }

                    // let update loop perform update
                    if (updated)
                        UpdateStrategy();                
                }
            }
            catch (Exception ex)
            {
                ex.DisplayException(ParentForm);
            }
        }

        /// <summary>
        /// Custom-draws treatment-level node rows. The text before '|' is drawn large and black,
        /// and the rest, including the '|', is drawn small and in royal blue, one character at a
        /// time after the node's image. Other rows keep the grid's default drawing.
        /// </summary>
        private void _DesignGrid_OwnerDrawCell(object sender, OwnerDrawCellEventArgs e)
        {
            if (this._DesignGrid.Rows[e.Row].IsNode && this._DesignGrid.Rows[e.Row].Node.Level == 1)
            {
                // Draws background and borders only; the text is drawn by hand below.
                e.DrawCell(DrawCellFlags.All & ~DrawCellFlags.Content);
                if (!string.IsNullOrEmpty(e.Text))
                {
                    SolidBrush[] sb = new SolidBrush[2] { new SolidBrush(Color.Black), new SolidBrush(Color.RoyalBlue) };
                    Font[] f = new Font[2] { new Font("Segoe UI", 10), new Font("Segoe UI", 8) };
                    float offset = 10;
                    string title = e.Text;
                    Image image = e.Image;
                    // With no '|', IndexOf returns -1, so every character takes the small blue
                    // font.
                    int pipe = title.IndexOf("|");
                    // The node image sits at the left edge and the text starts 10 pixels to its
                    // right.
                    e.Graphics.DrawImage(image, e.Bounds.X, e.Bounds.Y + 1);
                    for (int i = 0; i < title.Length; i++)
                    {
                        string letter = title[i].ToString();
                        if (i < pipe)
                        {
                            e.Graphics.DrawString(letter, f[0], sb[0], e.Bounds.X + offset, e.Bounds.Y + 4);
                            // A space is measured as an apostrophe so that it still moves the next
                            // character to the right.
                            if (letter == " ") letter = "'";
                            // Subtracting 5 pixels (4 for the small font) tightens the spacing
                            // that MeasureString adds around each glyph.
                            offset += e.Graphics.MeasureString(letter, f[0]).Width - 5;
                        }
                        else
                        {
                            e.Graphics.DrawString(letter, f[1], sb[1], e.Bounds.X + offset, e.Bounds.Y + 7);
                            if (letter == " ") letter = "'";
                            offset += e.Graphics.MeasureString(letter, f[1]).Width - 4;
                        }
                    }
                }
                // Handled is set for every level-1 node, even with empty text, so the grid does
                // not draw the cell again.
                e.Handled = true;
            }
        }

        #endregion 

        #region -- Private new line logic

        /// <summary>
        /// Inserts a row for the year before the current row; the menu item is disabled by
        /// ToggleNewRowVisibility when that year is taken or out of range.
        /// </summary>
        private void _InsertAboveToolStripMenuItem_Click(object sender, EventArgs e)
        {
            InsertNewRow(true);
        }

        /// <summary>
        /// Inserts a row for the year after the current row, under the same enabling rules.
        /// </summary>
        private void _InsertBelowToolStripMenuItem_Click(object sender, EventArgs e)
        {
            InsertNewRow(false);
        }

        /// <summary>
        /// Removes the current row's Plan, if one exists, and then the grid row. Exceptions are
        /// swallowed without a message.
        /// </summary>
        private void _DeleteRowToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                int subtypeID = (int)this._DesignGrid.GetData(this._DesignGrid.Row, this._DesignGrid.Cols[_SUBTYPEID].Index);
                int treatmentID = (int)this._DesignGrid.GetData(this._DesignGrid.Row, this._DesignGrid.Cols[_TREATMENTID].Index);
                int year = (int)this._DesignGrid.GetData(this._DesignGrid.Row, this._DesignGrid.Cols[_YEAR].Index);
                // Converts the calendar year to the 1-based index stored in Plan.Year.
                year = year - _Strategy.BaseYear + 1;

                // Only the first Plan with this year, treatment and subtype is removed.
                Plan p = _Strategy.Plans.Where(plan => plan.Year == year && plan.TreatmentID == treatmentID && plan.SubTypeID == subtypeID).FirstOrDefault();
                if (p != null)
                {
                    _Strategy.Plans.Remove(p);
                    _Strategy.UpdateStateMatrix();
                    _SDM.OnDataChanged();

                    UpdateMilesRemainingColumnForEntireGrid();
                }

                // The grid row is removed even when no Plan matched, e.g. for a zero-budget row
                // that InsertNewRow never saved.
                this._DesignGrid.RemoveItem(this._DesignGrid.Row);
            }
            catch (Exception)
            { }
        }

        /// <summary>
        /// Appends a copy of the current row at the bottom of the grid; InsertNewRow then moves it
        /// into place. Data-entry styles are applied again because Clip copies text, not cell
        /// styles.
        /// </summary>
        private void CloneNewRowFromCurrent()
        {
            try
            {
                // The new row takes the height of the grid's last row.
                int rowHeight = this._DesignGrid.Rows[this._DesignGrid.Rows.Count - 1].Height;

                this._DesignGrid.Rows.Add().Height = rowHeight;

                // Copies the whole current row, through its tab-delimited Clip text, into the new
                // last row.
                CellRange source = this._DesignGrid.GetCellRange(this._DesignGrid.Row, 0, this._DesignGrid.Row, this._DesignGrid.Cols.Count - 1);
                CellRange target = this._DesignGrid.GetCellRange(this._DesignGrid.Rows.Count - 1, 0, this._DesignGrid.Rows.Count - 1, this._DesignGrid.Cols.Count - 1);
                target.Clip = source.Clip;
                SetCellStyleForDataEntryRow(this._DesignGrid.Rows.Count - 1);
            }
            catch (Exception ex)
            {
                ex.DisplayException(this);
            }
        }

        /// <summary>
        /// Shows the info image in the row's Info cell only when the scheduled-maintenance list has
        /// positive lane miles for the same subtype, treatment and calendar year; otherwise it
        /// clears the image.
        /// </summary>
        private void UpdateScheduledMaintenanceForRow(int rowIndex)
        {
            int subtypeID = (int)this._DesignGrid.GetData(rowIndex, _DesignGrid.Cols[_SUBTYPEID].Index);
            int treatmentID = (int)this._DesignGrid.GetData(rowIndex, _DesignGrid.Cols[_TREATMENTID].Index);
            int actualyear = (int)this._DesignGrid.GetData(rowIndex, this._DesignGrid.Cols[_YEAR].Index);
            StrategyDataManager.ScheduledMaintenanceByYear match = _SDM.ScheduledMaintenanceByYearList.Where(lm => lm.SubTypeID == subtypeID && lm.TreatmentID == treatmentID && lm.ActualYear == actualyear).FirstOrDefault();

            if (match != null)
            {
                if (match.LaneMiles > 0)
                {
                    _DesignGrid.SetCellImage(rowIndex, _DesignGrid.Cols[_INFO].Index, _InfoImage);
                }
                else
                {
                    _DesignGrid.SetCellImage(rowIndex, _DesignGrid.Cols[_INFO].Index, null);
                }
            }
            else
            {
                _DesignGrid.SetCellImage(rowIndex, _DesignGrid.Cols[_INFO].Index, null);
            }
        }

        /// <summary>
        /// Collapses to treatment level, then expands the Node of each data row with lane miles
        /// above zero, so treatments with planned work open at load and on the Budget or Lane Miles
        /// header click.
        /// </summary>
        private void ExpandToOriginal()
        {
            this._DesignGrid.Tree.Show(_TreatmentNodeLevel);
            foreach (Row r in _DesignGrid.Rows)
            {
                if (!r.IsNode && r.Index > 0)
                {
                    decimal CurrentBudget = (decimal)this._DesignGrid.GetData(r.Index, this._DesignGrid.Cols[_LANEMILES].Index);
                    if (CurrentBudget > 0)
                        r.Node.Expanded = true;
                }
            }
        }

        /// <summary>
        /// Looks up scheduled lane miles for the row's subtype, treatment and calendar year; with
        /// no match it returns 0, which the callers treat as nothing scheduled.
        /// </summary>
        private decimal GetScheduledMaintenanceForRow(int rowIndex)
        {
            int subtypeID = (int)this._DesignGrid.GetData(rowIndex, _DesignGrid.Cols[_SUBTYPEID].Index);
            int treatmentID = (int)this._DesignGrid.GetData(rowIndex, _DesignGrid.Cols[_TREATMENTID].Index);
            int actualyear = (int)this._DesignGrid.GetData(rowIndex, this._DesignGrid.Cols[_YEAR].Index);
            StrategyDataManager.ScheduledMaintenanceByYear match = _SDM.ScheduledMaintenanceByYearList.Where(lm => lm.SubTypeID == subtypeID && lm.TreatmentID == treatmentID && lm.ActualYear == actualyear).FirstOrDefault();

            if (match != null)
            {
                return match.LaneMiles;
            }
            else
            {
                return 0;
            }
        }

        /// <summary>
        /// Adds a year row next to the current one and, unless its budget truncates to zero, a
        /// matching Plan. Cost comes from the neighbouring year's inflation multiplier, and budget
        /// or lane miles are carried over according to InflationBudgetConstant. Exceptions are
        /// swallowed.
        /// </summary>
        private void InsertNewRow(bool isAbove)
        {
            try
            {
                int YearIncDec = 1;
                if (isAbove)
                    YearIncDec = -1;

                // Above: the new row takes the current row's index and pushes it down. Below: it
                // goes at Row + 1. E.g. with the current row at 7 and year 2023, above gives row 7
                // with year 2022, and below gives row 8 with year 2024.
                int insertIndex = this._DesignGrid.Row + (isAbove ? 0 : YearIncDec);
                int yearInGrid = (int)_DesignGrid.GetData(_DesignGrid.Row, _DesignGrid.Cols[_YEAR].Index);

                decimal budget = (decimal)this._DesignGrid.GetData(this._DesignGrid.Row, this._DesignGrid.Cols[_BUDGET].Index);
                decimal cost = (decimal)this._DesignGrid.GetData(this._DesignGrid.Row, this._DesignGrid.Cols[_COST].Index);

                decimal lanemiles = (decimal)this._DesignGrid.GetData(this._DesignGrid.Row, this._DesignGrid.Cols[_LANEMILES].Index);
                int subtypeID = (int)this._DesignGrid.GetData(this._DesignGrid.Row, this._DesignGrid.Cols[_SUBTYPEID].Index);
                int treatmentID = (int)this._DesignGrid.GetData(this._DesignGrid.Row, this._DesignGrid.Cols[_TREATMENTID].Index);
                TreatmentType tp = (TreatmentType)this._DesignGrid.GetData(this._DesignGrid.Row, this._DesignGrid.Cols[_TREATMENTTYPE].Index);
                int yearIdx = (int)_DesignGrid.GetData(_DesignGrid.Row, _DesignGrid.Cols[_YEAR].Index) - _Strategy.BaseYear + 1;

                CloneNewRowFromCurrent();

                // The clone added by CloneNewRowFromCurrent is always the last row, so it is moved
                // from there.
                this._DesignGrid.Rows[this._DesignGrid.Rows.Count - 1].Move(insertIndex);

                _DesignGrid.Rows[insertIndex][_DesignGrid.Cols[_YEAR].Index] = yearInGrid + YearIncDec;
                // Uses the neighbouring year's multiplier; e.g. with BaseYear 2020 and a current
                // year of 2023 (index 4), Insert Above uses InflationMultiplier[3].
                cost = (decimal)(_Strategy.Treatments.Where(str => str.SubTypeID == subtypeID && str.TreatmentID == treatmentID).Single().Cost * _Strategy.InflationMultiplier[yearIdx + YearIncDec]);
                _DesignGrid.Rows[insertIndex][_DesignGrid.Cols[_COST].Index] = cost;

                // The same rule as in AfterEdit: a constant budget keeps the budget and derives
                // the miles, otherwise the miles are kept and the budget is derived.
                if (_Strategy.InflationBudgetConstant)
                {
                    lanemiles = budget / cost;
                    _DesignGrid.Rows[insertIndex][_DesignGrid.Cols[_LANEMILES].Index] = lanemiles;
                }
                else
                {
                    budget = cost * lanemiles;
                    _DesignGrid.Rows[insertIndex][_DesignGrid.Cols[_BUDGET].Index] = budget;
                }

                // The new row's Node ends up expanded so that the inserted row is shown.
                this._DesignGrid.Rows[insertIndex].Node.Expanded = false;
                this._DesignGrid.Rows[insertIndex].Node.Expanded = true;

                // do not save plans of zero budget, and update annual scheduled maintenance msg
                if ((long)budget == 0)
                {
                    // Reached when the budget truncates to zero, e.g. 0.75 becomes 0. The row
                    // stays in the grid with no Plan behind it.
                    UpdateScheduledMaintenanceForRow(insertIndex);
                    UpdateMilesRemainingColumnForEntireGrid();
                    return;
                }

                // ID -1 marks a Plan created in this form; Year holds the 1-based index of the
                // inserted row.
                Plan p = new Plan(_Strategy);
                p.ID = -1;
                p.Year = yearIdx + YearIncDec;

                p.LaneMiles = lanemiles;
                p.CostPerLaneMile = cost;
                p.Optimized = false;
                p.ProjectID = 0;
                p.Projects = false;
                p.StrategyID = _Strategy.StrategyID;
                p.SubTypeID = subtypeID;
                p.TreatmentID = treatmentID;
                p.TreatmentType = (int)tp;
                _Strategy.Plans.Add(p);
                // The state matrix is rebuilt before the data manager is notified and the
                // remaining miles are read back from Remnant.
                _Strategy.UpdateStateMatrix();
                _SDM.OnDataChanged();

                UpdateScheduledMaintenanceForRow(insertIndex);
                UpdateMilesRemainingColumnForEntireGrid();
            }
            catch (Exception) { }
        }

        #endregion 

        /// <summary>
        /// Rebuilds the grid from _SDM.InitialDesignData. It names and sizes the columns, adds one
        /// row per design record in sorted order, and inserts subtype and treatment nodes with
        /// Subtotal. It then styles rows, sets images and restores the initial expansion. SetupGrid
        /// must already have run.
        /// </summary>
        private void PopulateDesignGrid()
        {
            int colindex = -1;

            _DesignGrid.AllowEditing = true;
            // On a rebuild, clears all existing cells and keeps only the header row.
            if (this._DesignGrid.Rows.Count > 1)
            {
                this._DesignGrid.GetCellRange(0, 0, this._DesignGrid.Rows.Count -1, this._DesignGrid.Cols.Count-1).Clear(C1.Win.C1FlexGrid.ClearFlags.All);
                this._DesignGrid.Rows.Count = 1;
            }
            // Redraw and layout are suspended while rows are added and styled, and restored near
            // the end.
            this._DesignGrid.Redraw = false;
            this._DesignGrid.SuspendLayout();

            // Columns are named in a fixed order from index 0: SubTypeName, Treatment, Enter,
            // Info, Budget, LaneMiles, MilesRemaining, Year, NewLine, Cost, TreatmentID,
            // TreatmentType, SubTypeID; so colindex ends at 12.
            this._DesignGrid.Cols[++colindex].Name = _SUBTYPENAME;
            this._DesignGrid.Cols[_SUBTYPENAME].Caption = "";

            this._DesignGrid.Cols[++colindex].Name = _TREATMENT;
            this._DesignGrid.Cols[_TREATMENT].Caption = "";

            this._DesignGrid.Cols[++colindex].Name = _ENTER;
            this._DesignGrid.Cols[_ENTER].Caption = "Expand All";
            this._DesignGrid.Cols[_ENTER].TextAlignFixed = TextAlignEnum.LeftTop;

            this._DesignGrid.Cols[++colindex].Name = _INFO;
            this._DesignGrid.Cols[_INFO].Caption = "";

            this._DesignGrid.Cols[++colindex].Name = _BUDGET;
            this._DesignGrid.Cols[_BUDGET].Caption = _BUDGET;
            this._DesignGrid.Cols[_BUDGET].TextAlignFixed = TextAlignEnum.CenterBottom;
            this._DesignGrid.Cols[_BUDGET].DataType = typeof(decimal);
            this._DesignGrid.Cols[_BUDGET].Format = "c0";

            this._DesignGrid.Cols[++colindex].Name = _LANEMILES;
            this._DesignGrid.Cols[_LANEMILES].Caption = "Lane " + Environment.NewLine + "Miles";
            this._DesignGrid.Cols[_LANEMILES].TextAlignFixed = TextAlignEnum.CenterBottom;
            this._DesignGrid.Cols[_LANEMILES].DataType = typeof(decimal);
            this._DesignGrid.Cols[_LANEMILES].Format = "n3";

            this._DesignGrid.Cols[++colindex].Name = _MILESREMAINING;
            this._DesignGrid.Cols[_MILESREMAINING].Caption = "Miles " + Environment.NewLine + "Remaining";
            this._DesignGrid.Cols[_MILESREMAINING].TextAlignFixed = TextAlignEnum.CenterBottom;
            this._DesignGrid.Cols[_MILESREMAINING].DataType = typeof(decimal);
            this._DesignGrid.Cols[_MILESREMAINING].Format = "n3";

            this._DesignGrid.Cols[++colindex].Name = _YEAR;
            this._DesignGrid.Cols[_YEAR].Caption = _YEAR;
            this._DesignGrid.Cols[_YEAR].TextAlignFixed = TextAlignEnum.CenterBottom;
            this._DesignGrid.Cols[_YEAR].TextAlign = TextAlignEnum.CenterCenter;
            this._DesignGrid.Cols[_YEAR].DataType = typeof(int);

            this._DesignGrid.Cols[++colindex].Name = _NEWLINE;
            this._DesignGrid.Cols[_NEWLINE].Caption = "";

            this._DesignGrid.Cols[++colindex].Name = _COST;
            this._DesignGrid.Cols[_COST].Caption = "";
            this._DesignGrid.Cols[_COST].DataType = typeof(decimal);

            this._DesignGrid.Cols[++colindex].Name = _TREATMENTID;
            this._DesignGrid.Cols[_TREATMENTID].Caption = "";
            this._DesignGrid.Cols[_TREATMENTID].DataType = typeof(int);

            this._DesignGrid.Cols[++colindex].Name = _TREATMENTTYPE;
            this._DesignGrid.Cols[_TREATMENTTYPE].Caption = "";
            this._DesignGrid.Cols[_TREATMENTTYPE].DataType = typeof(TreatmentType);

            this._DesignGrid.Cols[++colindex].Name = _SUBTYPEID;
            this._DesignGrid.Cols[_SUBTYPEID].Caption = "";
            this._DesignGrid.Cols[_SUBTYPEID].DataType = typeof(int);

            // The header row is twice the text height plus 4 pixels, so the two-line captions fit.
            this._DesignGrid.Rows[0].Height = (int)this._DesignGrid.CreateGraphics().MeasureString("X", this._DesignGrid.Styles["normal"].Font).Height * 2 + 4;
            this._DesignGrid.Cols[_SUBTYPENAME].Width = 0;
            this._DesignGrid.Cols[_TREATMENTTYPE].Width = 0;

            this._DesignGrid.Cols[_TREATMENT].Width = 0;            
            // DeviceDpi / 96 is integer division, so widths only scale at whole multiples: 96 and
            // 144 DPI both give a factor of 1, and 192 gives 2.
            this._DesignGrid.Cols[_ENTER].Width = (this.DeviceDpi / 96) * 150;
            this._DesignGrid.Cols[_INFO].Width = (this.DeviceDpi / 96) * 20;
            this._DesignGrid.Cols[_BUDGET].Width = (this.DeviceDpi / 96) * 78;
            this._DesignGrid.Cols[_LANEMILES].Width = (this.DeviceDpi / 96) * 66;
            this._DesignGrid.Cols[_MILESREMAINING].Width = (this.DeviceDpi / 96) * 66;
            this._DesignGrid.Cols[_YEAR].Width = (this.DeviceDpi / 96) * 63;
            this._DesignGrid.Cols[_NEWLINE].Width = (this.DeviceDpi / 96) * 20;

            this._DesignGrid.Cols[_COST].Width = 0;
            this._DesignGrid.Cols[_TREATMENTID].Width = 0;
            this._DesignGrid.Cols[_SUBTYPEID].Width = 0;

            // Sorting by subtype, treatment type, description and year keeps rows of each group
            // together, because Subtotal starts a new node each time the grouped value changes
            // between adjacent rows.
            foreach (StrategyDataManager.InitialDesign idrow in _SDM.InitialDesignData.OrderBy(x => x.SubTypeName).ThenBy(x => x.TreatmentType).ThenBy(x => x.TreatmentDesc).ThenBy(x => x.Year).Select(x => x))
            {
                Row r = this._DesignGrid.AddItem(String.Empty);
                r[_SUBTYPENAME] = idrow.SubTypeName;
                r[_TREATMENT] = idrow.TreatmentDesc;
                r[_BUDGET] = idrow.Budget;
                r[_LANEMILES] = idrow.LaneMiles;
                r[_MILESREMAINING] = idrow.Pool;
                r[_YEAR] = idrow.Year;
                r[_COST] = idrow.Cost;
                r[_TREATMENTID] = idrow.Treatment.TreatmentID;
                r[_TREATMENTTYPE] = idrow.TreatmentType;
                r[_SUBTYPEID] = idrow.SubTypeID;
            }
   
            // Column 2 is Enter, so the tree lines and the node captions appear in the Enter
            // column.
            this._DesignGrid.Tree.Column = 2;
            this._DesignGrid.Tree.Style = TreeStyleFlags.None;
            this._DesignGrid.FocusRect = FocusRectEnum.None;

            // style the grid
            CellStyle TopBandStyle = this._DesignGrid.Styles[CellStyleEnum.GroupHeader]; // treatment type
            // GroupHeader styles subtype nodes and Subtotal0 styles treatment nodes; the treatment
            // nodes are given the "treat" style further down.
            TopBandStyle.BackColor = SystemColors.GradientInactiveCaption;
            TopBandStyle.ForeColor = Color.Black;
            TopBandStyle.Border.Color = _MainBorderColor;
            TopBandStyle.Font = new Font(TopBandStyle.Font, FontStyle.Bold);

            CellStyle GroupHeaderStyle = this._DesignGrid.Styles[CellStyleEnum.Subtotal0]; // treatment
            GroupHeaderStyle.BackColor = _MainBackColor;
            GroupHeaderStyle.Border.Color = _MainBorderColor;
            GroupHeaderStyle.ForeColor = Color.Black;        

            CellStyle GroupSubtotalStyle = this._DesignGrid.Styles[CellStyleEnum.Subtotal1]; // group total (close/open tree arrow)
            this._DesignGrid.Cols[_ENTER].StyleFixed.Font = new Font(GroupSubtotalStyle.Font, FontStyle.Regular);
         
            // budget per subtype
            this._DesignGrid.Subtotal(AggregateEnum.None, 0, _SUBTYPENAME, _SUBTYPENAME, _BUDGET, "{0}" + _CONST_SPACES);

            // total budget per subtype broken down by treatment
            _TreatmentNodeLevel = 1;
            // The first Subtotal adds a level-0 node per subtype, and this one adds a level-1 node
            // per treatment inside each subtype; no totals are computed because AggregateEnum.None
            // is used.
            this._DesignGrid.Subtotal(AggregateEnum.None, _TreatmentNodeLevel, _TREATMENT, _TREATMENT, _BUDGET, "{0}" + _CONST_SPACES);
            // Lets node captions merge across the empty cells of their rows.
            this._DesignGrid.AllowMerging = C1.Win.C1FlexGrid.AllowMergingEnum.Nodes;


            Image PMTreatmentImage = (Image)VELVATEC.Roadsoft.Road.Properties.Resources.PM;
            Image ReconTreatmentImage = (Image)VELVATEC.Roadsoft.Road.Properties.Resources.Recon;
            Image RehabTreatmentImage = (Image)VELVATEC.Roadsoft.Road.Properties.Resources.Rehab;

            PMTreatmentImage = PMTreatmentImage.RescaleImageForHighDPI(this);
            ReconTreatmentImage = ReconTreatmentImage.RescaleImageForHighDPI(this);
            RehabTreatmentImage = RehabTreatmentImage.RescaleImageForHighDPI(this);

            CellStyle TreatmentColumnStyle = this._DesignGrid.Styles.Add("treat");
            TreatmentColumnStyle.Border.Color = _MainBorderColor;
            TreatmentColumnStyle.BackColor = _MainBackColor;

            foreach (Row r in this._DesignGrid.Rows)
            {
                if (r.IsNode && r.Node.Level == 1)
                {
                    this._DesignGrid.Rows[r.Index].Style = TreatmentColumnStyle;
                    
                    // The treatment image is chosen by substring, checked in order; a node caption
                    // matching none of the three gets no image.
                    if (r.Node.Data.ToString().Contains("Prev Maint"))
                        this._DesignGrid.SetCellImage(r.Index, this._DesignGrid.Cols[_ENTER].Index, PMTreatmentImage);
                    else if (r.Node.Data.ToString().Contains("Rehab"))
                        this._DesignGrid.SetCellImage(r.Index, this._DesignGrid.Cols[_ENTER].Index, RehabTreatmentImage);
                    else if (r.Node.Data.ToString().Contains("Recon"))
                        this._DesignGrid.SetCellImage(r.Index, this._DesignGrid.Cols[_ENTER].Index, ReconTreatmentImage);
                }

                // style any data rows
                if (!r.IsNode && r.Index > 0)
                {
                    // Data rows get the editable styles, the NewLine image and their Info image.
                    SetCellStyleForDataEntryRow(r.Index);      
                    UpdateScheduledMaintenanceForRow(r.Index);
                }

                if (r.Index > 0)
                    _DesignGrid.AutoSizeRow(r.Index);
            }

           // hide the extra columns that sort our lists            
            while (colindex < this._DesignGrid.Cols.Count - 1)
                this._DesignGrid.Cols[++colindex].Width = 0;
                       
            // this needs to be done last so that column width can't be changed
            this._DesignGrid.AutoSizeCol(_DesignGrid.Cols[_BUDGET].Index);
            // Auto-sizing runs after every row is filled, so the widths fit the final contents.
            this._DesignGrid.AutoSizeCol(_DesignGrid.Cols[_MILESREMAINING].Index);
            this._DesignGrid.AutoSizeCol(_DesignGrid.Cols[_LANEMILES].Index);
            this._DesignGrid.AutoSizeCol(_DesignGrid.Cols[_YEAR].Index);

            // The last column stretches to fill the rest of the grid width.
            this._DesignGrid.ExtendLastCol = true;
            this._DesignGrid.Redraw = true;
            this._DesignGrid.ResumeLayout();

            // Applies the initial expansion, then replaces the Pool values loaded into
            // MilesRemaining with values computed by the strategy.
            ExpandToOriginal();
            UpdateMilesRemainingColumnForEntireGrid();
        }

        /// <summary>
        /// Limits the year list of the current row to the years between its neighbouring plan rows.
        /// </summary>
        private void ResetYearList()
        {
            // Builds the Year dropdown for the current row from the years between its neighbouring
            // data rows. E.g. with a 2020 row above and a 2025 row below, editing 2022 offers 2021
            // to 2024. Neighbours that are node rows fall back to the strategy's first or last
            // year.
            int yearValue = (int)this._DesignGrid.GetData(this._DesignGrid.Row, this._DesignGrid.Cols[_YEAR].Index);
            _CurrentIndexYear = yearValue -  _Strategy.BaseYear + 1;

            int min = _Strategy.BaseYear;
            int max = _Strategy.BaseYear + _Strategy.Years - 1;

            // hard limiting year change
            if (yearValue > _Strategy.BaseYear &&
                this._DesignGrid.Row > 1 &&
                !this._DesignGrid.Rows[this._DesignGrid.Row - 1].IsNode)
            {
                // The row above is a data row of the same treatment, so the year must stay later
                // than that row's year.
                min = (int)this._DesignGrid.GetData(this._DesignGrid.Row - 1, this._DesignGrid.Cols[_YEAR].Index) + 1;
            }
            if (yearValue < _Strategy.BaseYear + _Strategy.Years - 1 &&
                this._DesignGrid.Row < this._DesignGrid.Rows.Count - 1 &&
                !this._DesignGrid.Rows[this._DesignGrid.Row + 1].IsNode)
            {
                // The row below is a data row of the same treatment, so the year must stay earlier
                // than that row's year.
                max = (int)this._DesignGrid.GetData(this._DesignGrid.Row + 1, this._DesignGrid.Cols[_YEAR].Index) - 1;
            }

            this._YearList = new System.Collections.Specialized.ListDictionary();
            for (int i = min; i <= max; i++)
            { 
                this._YearList.Add(i, i);            
            }
            // Replaces the DataMap on the shared year style, so every year cell now uses this
            // narrowed list.
            this._YearCellStyle.DataMap = this._YearList;            
        }

        /// <summary>
        /// Public entry point for refilling the grid from current data; errors are shown to the
        /// user rather than thrown.
        /// </summary>
        public void RebuildGrid()
        {
            try
            {
                PopulateDesignGrid();
            }
            catch (Exception ex)
            {
                ex.DisplayException(this);
            }
        }

        /// <summary>
        /// Applies the data-entry styles to one row and puts the NewLine image in its NewLine cell,
        /// which MouseDown uses to open the row menu.
        /// </summary>
        private void SetCellStyleForDataEntryRow(int rowIndex)
        {
            this._DesignGrid.SetCellStyle(rowIndex, this._DesignGrid.Cols[_ENTER].Index, _EnterCellStyle);
            this._DesignGrid.SetCellStyle(rowIndex, this._DesignGrid.Cols[_INFO].Index, _EnterCellStyle);
            this._DesignGrid.SetCellStyle(rowIndex, this._DesignGrid.Cols[_BUDGET].Index, _DataCellStyle);
            this._DesignGrid.SetCellStyle(rowIndex, this._DesignGrid.Cols[_LANEMILES].Index, _DataCellStyle);
            this._DesignGrid.SetCellStyle(rowIndex, this._DesignGrid.Cols[_MILESREMAINING].Index, _RemainingCellStyle);
            this._DesignGrid.SetCellStyle(rowIndex, this._DesignGrid.Cols[_YEAR].Index, _YearCellStyle);
            this._DesignGrid.SetCellStyle(rowIndex, this._DesignGrid.Cols[_NEWLINE].Index, _EnterCellStyle);
            this._DesignGrid.SetCellImage(rowIndex, this._DesignGrid.Cols[_NEWLINE].Index, _NewLineImage);
        }

        /// <summary>
        /// Creates the named styles, images and year list that PopulateDesignGrid and the row
        /// methods rely on. It runs once, from Load, before the grid is filled.
        /// </summary>
        private void SetupGrid()
        {
            _EnterCellStyle = _DesignGrid.Styles.Add("enter");
            _EnterCellStyle.BackColor = _MainBackColor;
            _EnterCellStyle.ForeColor = Color.Red;
            _EnterCellStyle.Border.Color = _MainBorderColor;
            Font f = new Font(_EnterCellStyle.Font, FontStyle.Bold);
            _EnterCellStyle.Font = f;

            _DataCellStyle = _DesignGrid.Styles.Add("data");
            _DataCellStyle.BackColor = Color.White;
            _DataCellStyle.ForeColor = Color.Black;
            _DataCellStyle.Border.Color = Color.Black;
            _DataCellStyle.Border.Style = BorderStyleEnum.Double;

            _RemainingCellStyle = _DesignGrid.Styles.Add("remaining");
            _RemainingCellStyle.BackColor = _MainBackColor;
            _RemainingCellStyle.ForeColor = Color.RoyalBlue;
            _RemainingCellStyle.Border.Color = Color.Black;
            _RemainingCellStyle.Border.Style = BorderStyleEnum.Double;

            // The dropdown button from the year DataMap appears only on the focused cell.
            _DesignGrid.ShowButtons = ShowButtonsEnum.WithFocus;
            Image img1 = (Image)VELVATEC.Roadsoft.Road.Properties.Resources.arrow_undo;
            _NewLineImage = img1.RescaleImageForHighDPI(this);
            Image img2 = (Image)VELVATEC.Roadsoft.Road.Properties.Resources.information;
            _InfoImage = img2.RescaleImageForHighDPI(this);

            _YearCellStyle = _DesignGrid.Styles.Add("year");
            _YearCellStyle.BackColor = Color.White;
            _YearCellStyle.ForeColor = Color.Black;
            _YearCellStyle.Border.Color = Color.Black;
            _YearCellStyle.Border.Style = BorderStyleEnum.Double;
            _YearList = new System.Collections.Specialized.ListDictionary();
            // The full range covers every strategy year; e.g. BaseYear 2020 with 10 Years gives
            // 2020 to 2029.
            for (int i = _Strategy.BaseYear; i <=  _Strategy.BaseYear + _Strategy.Years - 1; i++)
            {
                _YearList.Add(i, i);
            }
            _YearCellStyle.DataMap = _YearList;
            _YearCellStyle.TextAlign = TextAlignEnum.CenterCenter;
        }

        /// <summary>
        /// Enables all three menu items, then disables those whose action would break the rules.
        /// Insert Above is off for the first year or when the year just before is already a row.
        /// Insert Below is off for the last year or when the year just after is already a row.
        /// Delete is off for a treatment's only data row.
        /// </summary>
        private void ToggleNewRowVisibility()
        {
            _InsertAboveToolStripMenuItem.Enabled = true;
            _InsertBelowToolStripMenuItem.Enabled = true;
            _DeleteRowToolStripMenuItem.Enabled = true;
         
            int year = (int)_DesignGrid.GetData(_DesignGrid.Row, _DesignGrid.Cols[_YEAR].Index);
            if (year == _Strategy.BaseYear)
                _InsertAboveToolStripMenuItem.Enabled = false;

            if (year == _Strategy.BaseYear + _Strategy.Years - 1)
                _InsertBelowToolStripMenuItem.Enabled = false;

            // The row directly below a node is the first plan of its treatment; if the next row is
            // also a node, or there is none, it is the only plan.
            if (_DesignGrid.Row > 1 && _DesignGrid.Rows[_DesignGrid.Row - 1].IsNode)
            {
                // at the top of the list of plans for a treatment type
                if (_DesignGrid.Row == _DesignGrid.Rows.Count - 1 || _DesignGrid.Rows[_DesignGrid.Row + 1].IsNode)
                {
                    // there is no row above or below 
                    _DeleteRowToolStripMenuItem.Enabled = false;
                }
            }

            // you are not at the top of a group, check
            if (year > _Strategy.BaseYear &&
                _DesignGrid.Row > 1 &&
                !_DesignGrid.Rows[_DesignGrid.Row - 1].IsNode &&
                (int)_DesignGrid.GetData(_DesignGrid.Row - 1, _DesignGrid.Cols[_YEAR].Index) == year - 1)
            {
                // there is an existing row right above you
                _InsertAboveToolStripMenuItem.Enabled = false;
            }

            // you are not at the bottom of a group, check
            if (year < _Strategy.BaseYear + _Strategy.Years - 1 &&
                _DesignGrid.Row < _DesignGrid.Rows.Count - 1 &&
                !_DesignGrid.Rows[_DesignGrid.Row + 1].IsNode &&
                (int)_DesignGrid.GetData(_DesignGrid.Row + 1, _DesignGrid.Cols[_YEAR].Index) == year + 1)
            {
                // there is an existing row right below you
                _InsertBelowToolStripMenuItem.Enabled = false;
            }
        }

        #region -- Private other  -

        /// <summary>
        /// Loops through the grid and update the 'Remaining' column for each row.
        /// </summary>
        private void UpdateMilesRemainingColumnForEntireGrid()
        {            
            // Recomputes MilesRemaining for every data row from _Strategy.Remnant, which reflects
            // the current Plans; rows whose treatment is not in _Strategy.Treatments keep their
            // value.
            foreach (Row r in this._DesignGrid.Rows)
            {
                // skip header rows
                if (!r.IsNode && r.Index > 0)
                {
                    int treatmentID = (int)this._DesignGrid.GetData(r.Index, this._DesignGrid.Cols[_TREATMENTID].Index);
                    int subtypeID = (int)this._DesignGrid.GetData(r.Index, this._DesignGrid.Cols[_SUBTYPEID].Index);

                    Treatment t = _Strategy.Treatments.FirstOrDefault(tt => tt.TreatmentID == treatmentID && tt.SubTypeID == subtypeID);
                    if (t != null)
                    {
                        int yearIdx = (int)this._DesignGrid.GetData(r.Index, this._DesignGrid.Cols[_YEAR].Index) - _Strategy.BaseYear + 1;
                        // Remnant takes the 1-based year index; e.g. with BaseYear 2020, a 2023
                        // row passes 4.
                        decimal remaining = _Strategy.Remnant(t, yearIdx);

                        this._DesignGrid.SetData(r.Index, this._DesignGrid.Cols[_MILESREMAINING].Index, remaining);
                    }
                }
            }       
        }

        /// <summary>
        /// Update actual strategy object and it's state matrix
        /// </summary>
        private void UpdateStrategy()
        {
            // Writes the current row into its Plan: it finds the Plan recorded at
            // _CurrentIndexYear, updates its miles, cost and year, or adds a new Plan when none
            // matches. It then rebuilds the state matrix, notifies the data manager and refreshes
            // the remaining miles and column widths.
            decimal budget = (decimal)this._DesignGrid.GetData(this._DesignGrid.Row, this._DesignGrid.Cols[_BUDGET].Index);
            decimal cost = (decimal)this._DesignGrid.GetData(this._DesignGrid.Row, this._DesignGrid.Cols[_COST].Index);
            decimal lanemiles = (decimal)this._DesignGrid.GetData(this._DesignGrid.Row, this._DesignGrid.Cols[_LANEMILES].Index);
            int subtypeID = (int)this._DesignGrid.GetData(this._DesignGrid.Row, this._DesignGrid.Cols[_SUBTYPEID].Index);
            int treatmentID = (int)this._DesignGrid.GetData(this._DesignGrid.Row, this._DesignGrid.Cols[_TREATMENTID].Index);
            TreatmentType tp = (TreatmentType)this._DesignGrid.GetData(this._DesignGrid.Row, this._DesignGrid.Cols[_TREATMENTTYPE].Index);
            // Index of the year now in the grid, which differs from _CurrentIndexYear after a year
            // edit.
            int yearIdx = (int)this._DesignGrid.GetData(this._DesignGrid.Row, this._DesignGrid.Cols[_YEAR].Index) - _Strategy.BaseYear + 1;

            // Matched on the year at edit start, so after a year change the existing Plan is found
            // and moved instead of a second Plan being added.
            Plan p = _Strategy.Plans.Where(plan => plan.Year == _CurrentIndexYear && plan.TreatmentID == treatmentID && plan.SubTypeID == subtypeID).FirstOrDefault();
            if (p != null)
            {
                p.LaneMiles = lanemiles;
                p.CostPerLaneMile = cost;
                // E.g. changing a row from 2022 to 2023 with BaseYear 2020 finds the Plan at index
                // 3 and sets its Year to 4.
                p.Year = yearIdx;          
            }
            else
            {
                // No Plan existed for this row, e.g. a row from InsertNewRow with a zero budget,
                // so one is created with ID -1.
                Plan np = new Plan(_Strategy);
                np.ID = -1;
                np.LaneMiles = lanemiles;
                np.CostPerLaneMile = cost;
                np.ProjectID = 0;
                np.Projects = false;
                np.StrategyID = _Strategy.StrategyID;
                np.SubTypeID = subtypeID;
                np.TreatmentID = treatmentID;
                np.TreatmentType = (int)tp;
                np.Year = yearIdx;

                _Strategy.Plans.Add(np);
            }
            _Strategy.UpdateStateMatrix();
            _SDM.OnDataChanged();

            UpdateMilesRemainingColumnForEntireGrid();
            // Columns are auto-sized again because the new values may be wider than before.
            this._DesignGrid.AutoSizeCol(this._DesignGrid.Cols[_BUDGET].Index);
            this._DesignGrid.AutoSizeCol(this._DesignGrid.Cols[_MILESREMAINING].Index);
            this._DesignGrid.AutoSizeCol(this._DesignGrid.Cols[_LANEMILES].Index);
            this._DesignGrid.AutoSizeCol(this._DesignGrid.Cols[_YEAR].Index);
        }

        #endregion

        /// <summary>
        /// Designer-built layout. The grid starts non-editable until PopulateDesignGrid enables
        /// editing, OwnerDraw mode makes OwnerDrawCell fire, and all grid, menu and Load handlers
        /// are wired here.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(StrategyDesignForm));
            this._EditRowContextMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
            this._InsertAboveToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this._InsertBelowToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this._DeleteRowToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this._StrategyTableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this._DesignGrid = new C1.Win.C1FlexGrid.C1FlexGrid();
            this._SchedMaintInfoTooltip = new C1.Win.C1SuperTooltip.C1SuperTooltip(this.components);
            this._EditRowContextMenuStrip.SuspendLayout();
            this._StrategyTableLayoutPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._DesignGrid)).BeginInit();
            this.SuspendLayout();
            // 
            // _EditRowContextMenuStrip
            // 
            this._EditRowContextMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this._InsertAboveToolStripMenuItem,
            this._InsertBelowToolStripMenuItem,
            this.toolStripSeparator1,
            this._DeleteRowToolStripMenuItem});
            this._EditRowContextMenuStrip.Name = "_CheckContextMenuStrip";
            this._EditRowContextMenuStrip.Size = new System.Drawing.Size(141, 76);
            // 
            // _InsertAboveToolStripMenuItem
            // 
            this._InsertAboveToolStripMenuItem.Name = "_InsertAboveToolStripMenuItem";
            this._InsertAboveToolStripMenuItem.Size = new System.Drawing.Size(140, 22);
            this._InsertAboveToolStripMenuItem.Text = "Insert Above";
            this._InsertAboveToolStripMenuItem.Click += new System.EventHandler(this._InsertAboveToolStripMenuItem_Click);
            // 
            // _InsertBelowToolStripMenuItem
            // 
            this._InsertBelowToolStripMenuItem.Name = "_InsertBelowToolStripMenuItem";
            this._InsertBelowToolStripMenuItem.Size = new System.Drawing.Size(140, 22);
            this._InsertBelowToolStripMenuItem.Text = "Insert Below";
            this._InsertBelowToolStripMenuItem.Click += new System.EventHandler(this._InsertBelowToolStripMenuItem_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(137, 6);
            // 
            // _DeleteRowToolStripMenuItem
            // 
            this._DeleteRowToolStripMenuItem.Name = "_DeleteRowToolStripMenuItem";
            this._DeleteRowToolStripMenuItem.Size = new System.Drawing.Size(140, 22);
            this._DeleteRowToolStripMenuItem.Text = "Delete Row";
            this._DeleteRowToolStripMenuItem.Click += new System.EventHandler(this._DeleteRowToolStripMenuItem_Click);
            // 
            // _StrategyTableLayoutPanel
            // 
            this._StrategyTableLayoutPanel.CellBorderStyle = System.Windows.Forms.TableLayoutPanelCellBorderStyle.InsetDouble;
            this._StrategyTableLayoutPanel.ColumnCount = 1;
            this._StrategyTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this._StrategyTableLayoutPanel.Controls.Add(this._DesignGrid, 0, 0);
            this._StrategyTableLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this._StrategyTableLayoutPanel.Location = new System.Drawing.Point(0, 0);
            this._StrategyTableLayoutPanel.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this._StrategyTableLayoutPanel.Name = "_StrategyTableLayoutPanel";
            this._StrategyTableLayoutPanel.RowCount = 1;
            this._StrategyTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this._StrategyTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 954F));
            this._StrategyTableLayoutPanel.Size = new System.Drawing.Size(541, 956);
            this._StrategyTableLayoutPanel.TabIndex = 11;
            // 
            // _DesignGrid
            // 
            this._DesignGrid.AllowDragging = C1.Win.C1FlexGrid.AllowDraggingEnum.None;
            this._DesignGrid.AllowEditing = false;
            this._DesignGrid.AllowResizing = C1.Win.C1FlexGrid.AllowResizingEnum.None;
            this._DesignGrid.AllowSorting = C1.Win.C1FlexGrid.AllowSortingEnum.None;
            this._DesignGrid.AutoResize = true;
            this._DesignGrid.ColumnInfo = "22,1,0,0,0,95,Columns:";
            this._DesignGrid.ColumnPickerInfo.SearchMode = C1.Win.C1FlexGrid.ColumnPickerSearchMode.None;
            this._DesignGrid.ColumnPickerInfo.ShowColumnMenuItem = false;
            this._DesignGrid.ColumnPickerInfo.ShowToolButton = false;
            this._DesignGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            this._DesignGrid.DrawMode = C1.Win.C1FlexGrid.DrawModeEnum.OwnerDraw;
            this._DesignGrid.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F);
            this._DesignGrid.HighLight = C1.Win.C1FlexGrid.HighLightEnum.Never;
            this._DesignGrid.Location = new System.Drawing.Point(6, 7);
            this._DesignGrid.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this._DesignGrid.Name = "_DesignGrid";
            this._DesignGrid.Rows.Count = 1;
            this._DesignGrid.Rows.DefaultSize = 22;
            this._DesignGrid.ScrollOptions = C1.Win.C1FlexGrid.ScrollFlags.AlwaysVisible;
            this._DesignGrid.SelectionMode = C1.Win.C1FlexGrid.SelectionModeEnum.Cell;
            this._DesignGrid.Size = new System.Drawing.Size(529, 942);
            this._DesignGrid.StyleInfo = resources.GetString("_DesignGrid.StyleInfo");
            this._DesignGrid.TabIndex = 4;
            this._DesignGrid.UseCompatibleTextRendering = false;
            this._DesignGrid.MouseEnterCell += new C1.Win.C1FlexGrid.RowColEventHandler(this._DesignGrid_MouseEnterCell);
            this._DesignGrid.MouseLeaveCell += new C1.Win.C1FlexGrid.RowColEventHandler(this._DesignGrid_MouseLeaveCell);
            this._DesignGrid.StartEdit += new C1.Win.C1FlexGrid.RowColEventHandler(this._DesignGrid_StartEdit);
            this._DesignGrid.AfterEdit += new C1.Win.C1FlexGrid.RowColEventHandler(this._DesignGrid_AfterEdit);
            this._DesignGrid.LeaveEdit += new C1.Win.C1FlexGrid.RowColEventHandler(this._DesignGrid_LeaveEdit);
            this._DesignGrid.OwnerDrawCell += new C1.Win.C1FlexGrid.OwnerDrawCellEventHandler(this._DesignGrid_OwnerDrawCell);
            this._DesignGrid.MouseDown += new System.Windows.Forms.MouseEventHandler(this._DesignGrid_MouseDown);
            // 
            // _SchedMaintInfoTooltip
            // 
            this._SchedMaintInfoTooltip.Font = new System.Drawing.Font("Tahoma", 8F);
            this._SchedMaintInfoTooltip.IsBalloon = true;
            this._SchedMaintInfoTooltip.RightToLeft = System.Windows.Forms.RightToLeft.Inherit;
            // 
            // StrategyDesignForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(541, 956);
            this.CloseButton = false;
            this.CloseButtonVisible = false;
            this.Controls.Add(this._StrategyTableLayoutPanel);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "StrategyDesignForm";
            this.ShowInTaskbar = false;
            this.TabText = "Strategy Design";
            this.Text = "Strategy Design";
            this.Load += new System.EventHandler(this._StrategyDesignForm_Load);
            this._EditRowContextMenuStrip.ResumeLayout(false);
            this._StrategyTableLayoutPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this._DesignGrid)).EndInit();
            this.ResumeLayout(false);

        }

        /// <summary>
        /// Disposes the designer container, which owns the context menu and the tooltip, before the
        /// base form is disposed.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        enum DesignPanelFields
        {
            Strategy = -1,
            StrategyName = -2,
            StrategyID = -3,
            BaseYear = -4,
            DateRun = -5,
            Memo = -6,
            FilterName = -7,
            FilterID = -8,
            Inflation = -9,
            Optimized = -10,
            Projects = -11,
            NumYears = -12
        }
    }
}
