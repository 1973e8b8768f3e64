/*
 * Shows a strategy's optimizer budget constraints as a tree grid of per-year minimum and maximum
 * budget rows, grouped first by subtype and then by treatment, and writes each edit back into the
 * strategy's overall, subtype or treatment constraint lists. On load, SetupGrid builds the cell
 * styles and images, and then PopulateDesignGrid fills the rows from the data manager's initial
 * design data, inserts the group nodes and applies the styles. Grid events drive editing:
 * StartEdit blocks read-only cells and records the row's values, and AfterEdit compares against
 * that record before it updates, adds or removes the matching constraint. A context menu inserts
 * or deletes year rows under rules based on the neighbouring rows. After the constraint lists
 * change, the strategy reloads its optimizer constraints and DataChanged is raised.
 */
using System;
using System.Collections.Specialized;
using System.Drawing;
using System.Linq;
using C1.Win.C1FlexGrid;
using DALRINOR.Common.Utils;
using DALRINOR.WinForms.Controls;
using VELVATEC.Roadsoft.Shared;
namespace VELVATEC.Roadsoft.Road
{
    /// <summary>
    /// Dockable form that holds the data manager and its strategy for its lifetime and changes the
    /// strategy's constraint lists through the grid handlers below.
    /// </summary>
    public class OptimizeBudgetForm : RSLDCBaseDockableForm
    {
        #region private fields

        /// <summary>
        /// Supplies the InitialOptimizeDesignData rows read by PopulateDesignGrid; set to null in
        /// Dispose.
        /// </summary>
        private StrategyDataManager _SDM;
        /// <summary>
        /// Its three constraint lists are edited by AfterEdit, InsertNewRow and the delete handler;
        /// BaseYear and Years give the year labels and the bounds for inserts and the year
        /// dropdown.
        /// </summary>
        private OM.Strategy.Strategy _Strategy;
        /// <summary>
        /// Set to 1 when the subtotals are built. Tree.Show with this level collapses the grid to
        /// the treatment groups, and with one level more it shows every row.
        /// </summary>
        private int _TreatmentNodeLevel;
        /// <summary>
        /// The styles are created in SetupGrid and assigned per cell by
        /// SetCellStyleForDataEntryRow, ResetYearList and LeaveEdit, so SetupGrid must run before
        /// any row is styled.
        /// </summary>
        private C1.Win.C1FlexGrid.CellStyle _EnterCellStyle;
        private C1.Win.C1FlexGrid.CellStyle _DisableMinCellStyle;
        private C1.Win.C1FlexGrid.CellStyle _DisableYearCellStyle;
        private C1.Win.C1FlexGrid.CellStyle _DataCellStyle;
        private C1.Win.C1FlexGrid.CellStyle _YearCellStyle;
        /// <summary>
        /// Used only while a Year cell is being edited; ResetYearList rebuilds its DataMap for each
        /// edit so the dropdown offers only the years that fit between the neighbouring rows.
        /// </summary>
        private C1.Win.C1FlexGrid.CellStyle _EditYearCellStyle;
        /// <summary>
        /// The new-line icon marks the cell that opens the row menu; the right and down arrows mark
        /// collapsed and expanded treatment groups in OwnerDrawCell.
        /// </summary>
        private System.Drawing.Image _NewLineImage;
        private System.Drawing.Image _DownImage;
        private System.Drawing.Image _RightImage;
        /// <summary>
        /// Values of the edited row recorded in StartEdit. AfterEdit compares against them to skip
        /// unchanged edits, and uses the old year index to find the constraint, because the Year
        /// cell may already hold the new value.
        /// </summary>
        private int _CurrentIndexYear;
        private decimal _CurrentMinBudget;
        private decimal _CurrentMaxBudget;
        private System.Drawing.Color _MainBackColor = System.Drawing.SystemColors.Control;
        private System.Drawing.Color _MainBorderColor = System.Drawing.Color.LightSteelBlue;
        /// <summary>
        /// Grid column names. A row with SubTypeID 0 is an overall-budget row; otherwise a
        /// TreatmentID of 0 makes it a subtype-budget row; otherwise it is a treatment-budget row.
        /// A Year of 0 marks the default row of a group.
        /// </summary>
        private const String _SUBTYPENAME = "SubTypeName";
        private const String _TREATMENTTYPE = "TreatmentType";
        private const String _TREATMENT = "Treatment";
        private const String _ENTER = "Enter";
        private const String _MINBUDGET = "MinBudget";
        private const String _MAXBUDGET = "MaxBudget";
        private const String _YEAR = "Year";
        private const String _NEWLINE = "NewLine";
        private const String _COST = "Cost";
        private const String _TREATMENTID = "TreatmentID";
        private const String _SUBTYPEID = "SubTypeID";
        /// <summary>
        /// Padding removed from group captions in OwnerDrawCell; the subtotal captions built in
        /// PopulateDesignGrid end in a run of spaces.
        /// </summary>
        private const String _CONST_SPACES = "                                                                      ";
        #endregion
        /// <summary>
        /// Grid setup waits for the Load event. SetupGrid runs before PopulateDesignGrid because
        /// styling the rows needs the styles it creates. With no strategy the grid stays empty, and
        /// with no segments only the styles are built.
        /// </summary>
        public OptimizeBudgetForm(StrategyDataManager sdm)
        {
            InitializeComponent();
            _SDM = sdm;
            _Strategy = sdm.Strategy;
            this.Load += (o, e) =>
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
                    // Errors raised while loading are shown against the parent form instead of
                    // escaping the Load handler.
                    ex.DisplayException(ParentForm);
                }
            };

        }
        #region events
        public event EventHandler DataChanged;
        /// <summary>
        /// Copies the delegate to a local so that a handler removed between the null check and the
        /// call cannot cause a call on null.
        /// </summary>
        void OnDataChanged()
        {
            var handler = DataChanged;
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }
        #endregion
        #region control events
        /// <summary>
        /// Selects the cell under the mouse first, so every later read of Row and Col in this and
        /// the called methods refers to the clicked cell. Only left clicks act.
        /// </summary>
        private void _DesignGrid_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            try
            {
                _DesignGrid.Col = _DesignGrid.MouseCol;
                _DesignGrid.Row = _DesignGrid.MouseRow;
                if (e.Button == System.Windows.Forms.MouseButtons.Left)
                {
                    if (_DesignGrid.Row > 0)
                    {

                        // A click on any cell of a group row toggles that group instead of
                        // editing.
                        if (_DesignGrid.Rows[_DesignGrid.Row].IsNode)
                        {
                            _DesignGrid.Rows[_DesignGrid.Row].Node.Expanded = !_DesignGrid.Rows[_DesignGrid.Row].Node.Expanded;
                        }
                        else if (_DesignGrid.Cols[_DesignGrid.Col].Index == _DesignGrid.Cols[_NEWLINE].Index)
                        {
                            // The menu items are enabled or disabled for this row before the menu
                            // opens at the cursor.
                            ToggleNewRowVisibility();
                            _EditRowContextMenuStrip.Show(System.Windows.Forms.Cursor.Position);
                        }
                        else
                        {
                            // Other data cells enter edit mode on a single click; StartEdit then
                            // decides whether the cell may be edited.
                            _DesignGrid.StartEditing();
                        }

                    }
                    else if (_DesignGrid.Row == 0 && _DesignGrid.Col == _DesignGrid.Cols[_ENTER].Index)
                    {
                        // A click on the "Expand All" header shows one level past the treatment
                        // groups, so every data row becomes visible.
                        _DesignGrid.Tree.Show(_TreatmentNodeLevel + 1);
                    }
                        else if (_DesignGrid.Row == 0)
                        {
                            if (_DesignGrid.Col == _DesignGrid.Cols[_MINBUDGET].Index
                            || _DesignGrid.Col == _DesignGrid.Cols[_MAXBUDGET].Index)
                            {
                                // A click on either budget header brings back the initial
                                // expansion.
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
        /// Cancels editing for the header and group rows, the Enter column, the Year of a default
        /// row and the Minimum Budget of an overall row. For any other cell it records the row's
        /// year and budgets for AfterEdit and writes an "Edit ..." hint into the row's Enter cell,
        /// which LeaveEdit clears.
        /// </summary>
        private void _DesignGrid_StartEdit(object sender, C1.Win.C1FlexGrid.RowColEventArgs e)
        {
            try
            {

                if (_DesignGrid.Rows[e.Row].IsNode || e.Row == 0)
                {
                    _DesignGrid.FinishEditing();
                    return;
                }
                if (_DesignGrid.Cols[e.Col].Index == _DesignGrid.Cols[_ENTER].Index)
                {
                    _DesignGrid.FinishEditing();
                    return;
                }

                // The casts need the Year, budget and SubTypeID cells to hold int and decimal
                // values, as PopulateDesignGrid and the column data types give them.
                _CurrentIndexYear = ((int)_DesignGrid.GetData(_DesignGrid.Row, _DesignGrid.Cols[_YEAR].Index));
                _CurrentMinBudget = ((decimal)_DesignGrid.GetData(_DesignGrid.Row, _DesignGrid.Cols[_MINBUDGET].Index));
                _CurrentMaxBudget = ((decimal)_DesignGrid.GetData(_DesignGrid.Row, _DesignGrid.Cols[_MAXBUDGET].Index));

                int subTypeID = ((int)_DesignGrid.GetData(_DesignGrid.Row, _DesignGrid.Cols[_SUBTYPEID].Index));
                String additionalText = "";

                // A default row keeps year 0; its Year style shows that value as "Default".
                if (e.Row > 0 && _DesignGrid.Cols[e.Col].Index == _DesignGrid.Cols[_YEAR].Index && _CurrentIndexYear == 0)
                {
                    _DesignGrid.FinishEditing();
                    return;

                }
                // Overall rows have no minimum, and their cell shows N/A.
                if (e.Row > 0 && _DesignGrid.Cols[e.Col].Index == _DesignGrid.Cols[_MINBUDGET].Index && subTypeID == 0)
                {
                    _DesignGrid.FinishEditing();
                    return;
                }

                // Narrows the year dropdown and appends the current calendar year to the hint.
                // With year index 3, the suffix is " (BaseYear + 2)".
                if (e.Row > 0 && _DesignGrid.Cols[e.Col].Index == _DesignGrid.Cols[_YEAR].Index)
                {
                    ResetYearList();
                    additionalText = " (" + (_Strategy.BaseYear + _CurrentIndexYear - 1).ToString() + ")";
                }
                // The caption "Minimum " + newline + "Budget" becomes "Minimum  Budget" once the
                // newline is replaced. The double space is then collapsed, which gives "Edit
                // Minimum Budget".
                String headerText = "Edit " + _DesignGrid.Cols[e.Col].Caption.Replace(Environment.NewLine, " ");
                headerText = headerText.Replace("  ", " ");
                headerText += additionalText;
                _DesignGrid.SetData(e.Row, _DesignGrid.Cols[_ENTER].Index, headerText);
            }
            catch (Exception ex)
            {
                ex.DisplayException(this.ParentForm);
            }
        }

        /// <summary>
        /// Clears the edit hint. For the Year cell of a non-default row, it also puts back the full
        /// year style in place of the narrowed edit style that ResetYearList applied.
        /// </summary>
        private void _DesignGrid_LeaveEdit(object sender, C1.Win.C1FlexGrid.RowColEventArgs e)
        {
            try
            {

                if (!_DesignGrid.Rows[e.Row].IsNode && e.Row > 0)
                {
                    _DesignGrid.SetData(e.Row, _DesignGrid.Cols[_ENTER].Index, "");
                    if (_DesignGrid.Cols[e.Col].Index == _DesignGrid.Cols[_YEAR].Index && _CurrentIndexYear > 0)
                    {
                        C1.Win.C1FlexGrid.CellRange cr  = new C1.Win.C1FlexGrid.CellRange();
                        cr = _DesignGrid.GetCellRange(e.Row, e.Col);
                        cr.Style = this._YearCellStyle;

                    }
                }
            }
            catch (Exception ex)
            {
                ex.DisplayException(this.ParentForm);
            }
        }

        /// <summary>
        /// Values are read from the selected row and compared with the StartEdit record. The
        /// constraint found under the old year is then updated, or removed when both budgets become
        /// zero; if none exists, one is created when the maximum is positive. Which list is used
        /// depends on the row kind. Afterwards the constraints are reloaded, the budget and year
        /// columns resized and DataChanged raised.
        /// </summary>
        private void _DesignGrid_AfterEdit(object sender, C1.Win.C1FlexGrid.RowColEventArgs e)
        {
            try
            {
                if (!_DesignGrid.Rows[e.Row].IsNode && e.Row > 0)
                {
                    decimal currentMinBudget; decimal currentMaxBudget; int subTypeID; int treatmentID; int year;
                    currentMinBudget = ((decimal)_DesignGrid.GetData(_DesignGrid.Row, _DesignGrid.Cols[_MINBUDGET].Index));
                    currentMaxBudget = ((decimal)_DesignGrid.GetData(_DesignGrid.Row, _DesignGrid.Cols[_MAXBUDGET].Index));
                    subTypeID = ((int)_DesignGrid.GetData(_DesignGrid.Row, _DesignGrid.Cols[_SUBTYPEID].Index));
                    treatmentID = ((int)_DesignGrid.GetData(_DesignGrid.Row, _DesignGrid.Cols[_TREATMENTID].Index));
                    year = ((int)_DesignGrid.GetData(_DesignGrid.Row, _DesignGrid.Cols[_YEAR].Index));
                    // Nothing changed, so the strategy is left alone and DataChanged is not
                    // raised.
                    if (_CurrentIndexYear == year && _CurrentMinBudget == currentMinBudget && _CurrentMaxBudget == currentMaxBudget)
                    {
                        return;
                    }
                    // Both lookups use the year from before the edit and take the first match.
                    // ooBudget also supplies a replacement maximum for subtype and treatment rows
                    // further down.
                    OM.Strategy.OptimizeOverallBudget ooBudget = _Strategy.ConstraintsOverallBudget.Where(p=>p.Year == _CurrentIndexYear).FirstOrDefault();
                    OM.Strategy.OptimizeSubtypeBudget osBudget = _Strategy.ConstraintsSubtypeBudget.Where(p => p.Year == _CurrentIndexYear && p.SubtypeID == subTypeID).FirstOrDefault();

                    //update
                    if (subTypeID == 0)
                    {
                        // An overall row is updated in place, including its new year. The entry
                        // for the default year (old year 0) is kept even when both of its budgets
                        // are zero.
                        if (ooBudget != null)
                        {
                            ooBudget.MaxBudget = (long)currentMaxBudget;
                            ooBudget.MinBudget = (long)currentMinBudget;
                            ooBudget.Year = year;
                            if (ooBudget.MinBudget == 0 && ooBudget.MaxBudget == 0 && _CurrentIndexYear > 0)
                            {
                                _Strategy.ConstraintsOverallBudget.Remove(ooBudget);
                            }

                        }
                        else
                        {
                            // New entries get ID -1 and are added only when the maximum is
                            // positive, so an edit that leaves a zero maximum creates nothing.
                            OM.Strategy.OptimizeOverallBudget NewOOBudget = new OM.Strategy.OptimizeOverallBudget();
                            NewOOBudget.ID = -1; NewOOBudget.MaxBudget = (long)currentMaxBudget; NewOOBudget.MinBudget = (long)currentMinBudget;
                            NewOOBudget.StrategyID = _Strategy.StrategyID; 
                            NewOOBudget.Year = year;
                            if (NewOOBudget.MaxBudget > 0)
                            {
                                _Strategy.ConstraintsOverallBudget.Add(NewOOBudget);
                            }
                        }
                    }
                    else if (treatmentID == 0)
                    {
                        // The maximum of a subtype row fell below its minimum, so it is replaced.
                        // Example: min 500, max 300 and a first overall maximum of 1000 give 1000.
                        // If this year's overall maximum is 800, which exceeds 500, the result is
                        // 800 instead. With no positive first overall maximum, the maximum becomes
                        // the minimum, 500. The grid cell is then updated to show the new value.
                        if (currentMaxBudget < currentMinBudget)
                        {
                            if ((_Strategy.ConstraintsOverallBudget.Count > 0) && (_Strategy.ConstraintsOverallBudget[0].MaxBudget > 0))
                            {
                                currentMaxBudget = _Strategy.ConstraintsOverallBudget[0].MaxBudget;
                                if (ooBudget != null && ooBudget.MaxBudget > currentMinBudget)
                                {
                                    currentMaxBudget = ooBudget.MaxBudget;
                                }
                            }
                            else
                            {
                                currentMaxBudget = currentMinBudget;
                            }
                            _DesignGrid.SetData(e.Row, _DesignGrid.Cols[_MAXBUDGET].Index, currentMaxBudget);
                        }
                        // Updates the subtype constraint and removes it when both budgets are
                        // zero; otherwise a new one is created only for a positive maximum.
                        if (osBudget != null)
                        {
                            osBudget.MaxBudget = (long)currentMaxBudget; osBudget.MinBudget = (long)currentMinBudget; osBudget.Year = year;
                            if (osBudget.MinBudget == 0 && osBudget.MaxBudget == 0)
                            {
                                _Strategy.ConstraintsSubtypeBudget.Remove(osBudget);
                            }
                        }
                        else
                        {
                            OM.Strategy.OptimizeSubtypeBudget NewOSBudget = new OM.Strategy.OptimizeSubtypeBudget();
                            NewOSBudget.ID = -1; NewOSBudget.MaxBudget = (long)currentMaxBudget; NewOSBudget.MinBudget = (long)currentMinBudget;
                            NewOSBudget.StrategyID = _Strategy.StrategyID;NewOSBudget.SubtypeID = subTypeID;
                             NewOSBudget.Year = year;
                             if (NewOSBudget.MaxBudget > 0)
                             {
                                _Strategy.ConstraintsSubtypeBudget.Add(NewOSBudget);
                             }
                        }
                    }
                    else
                    {
                        // Same replacement as for subtype rows, except that this year's subtype
                        // maximum, when it exceeds the minimum, takes precedence over the overall
                        // one. Example: min 500, a first overall maximum above 0, a yearly overall
                        // maximum of 800 and a subtype maximum of 600 give 600.
                        if (currentMaxBudget < currentMinBudget)
                        {
                            if ((_Strategy.ConstraintsOverallBudget.Count > 0) && (_Strategy.ConstraintsOverallBudget[0].MaxBudget > 0))
                            {
                                currentMaxBudget = _Strategy.ConstraintsOverallBudget[0].MaxBudget;
                                if (ooBudget != null && ooBudget.MaxBudget > currentMinBudget)
                                {
                                    currentMaxBudget = ooBudget.MaxBudget;
                                }
                                if (osBudget != null && osBudget.MaxBudget > currentMinBudget)
                                {
                                    currentMaxBudget = osBudget.MaxBudget;
                                }
                            }
                            else {  currentMaxBudget = currentMinBudget; }
                            _DesignGrid.SetData(e.Row, _DesignGrid.Cols[_MAXBUDGET].Index, currentMaxBudget);
                        }
                        // Matched on the old year, the treatment and the subtype; the first match
                        // is used.
                        OM.Strategy.OptimizeTreatmentBudget otBudget = _Strategy.ConstraintsTreatmentBudget.Where(p => p.Year == _CurrentIndexYear && p.TreatmentID == treatmentID && p.SubtypeID == subTypeID).FirstOrDefault();
                        if (otBudget != null)
                        {
                            otBudget.MaxBudget = (long)currentMaxBudget; otBudget.MinBudget = (long)currentMinBudget; otBudget.TreatmentID = treatmentID; otBudget.Year = year;
                            if (otBudget.MinBudget == 0 && otBudget.MaxBudget == 0)
                            {
                                _Strategy.ConstraintsTreatmentBudget.Remove(otBudget);
                            }
                        }
                        else
                        {
                            OM.Strategy.OptimizeTreatmentBudget NewOTBudget = new OM.Strategy.OptimizeTreatmentBudget();
                            NewOTBudget.ID = -1; NewOTBudget.MaxBudget = (long)currentMaxBudget; NewOTBudget.MinBudget = (long)currentMinBudget;
                            NewOTBudget.StrategyID = _Strategy.StrategyID; NewOTBudget.SubtypeID = subTypeID;
                            NewOTBudget.TreatmentID = treatmentID; NewOTBudget.Year = year;
                            if (NewOTBudget.MaxBudget > 0)
                            {
                                _Strategy.ConstraintsTreatmentBudget.Add(NewOTBudget);
                            }
                        }
                    }

                    // Asks the strategy to reload its optimizer constraints after the lists
                    // change, before the columns are resized and listeners are notified.
                    _Strategy.LoadOptimizerConstraints();
                    _DesignGrid.AutoSizeCol(_DesignGrid.Cols[_MAXBUDGET].Index);
                    _DesignGrid.AutoSizeCol(_DesignGrid.Cols[_MINBUDGET].Index);
                    _DesignGrid.AutoSizeCol(_DesignGrid.Cols[_YEAR].Index);
                    OnDataChanged();
                }
            }
            catch (Exception ex)
            {
                ex.DisplayException(this.ParentForm);
            }
        }

        /// <summary>
        /// Only level-1 rows (the treatment groups) are painted here; every other cell is drawn by
        /// the grid because e.Handled stays false for it. The caption is drawn one character at a
        /// time: text before a "|" in 10pt black, text after it in 8pt royal blue.
        /// </summary>
        private void _DesignGrid_OwnerDrawCell(object sender, OwnerDrawCellEventArgs e)
        {
            if(_DesignGrid.Rows[e.Row].IsNode && _DesignGrid.Rows[e.Row].Node.Level == 1)
            {
                e.DrawCell(DrawCellFlags.Background | DrawCellFlags.Border);
                if (string.IsNullOrEmpty(e.Text) == false)
                {

                    string imageText = e.Text;
                    // Left text offset scaled by DPI: 10 px at 96 dpi and 20 px at 192 dpi.
                    float x = this.DeviceDpi / 96 * 10;
                    System.Drawing.Image image = e.Image;
                    float imageOffsetY = 1;
                    // A group whose caption names none of the three icon categories gets an arrow
                    // instead of an icon, a wider offset and, while collapsed, the "(click to
                    // expand)" suffix.
                    if (!_DesignGrid.Rows[e.Row].Node.Data.ToString().Contains("Rehab") && !_DesignGrid.Rows[e.Row].Node.Data.ToString().Contains("Recon") && !_DesignGrid.Rows[e.Row].Node.Data.ToString().Contains("Prev Maint"))
                    {
                        x = this.DeviceDpi / 96 * 16;
                        imageOffsetY = this.DeviceDpi / 96 * 3;
                        if (!_DesignGrid.Rows[e.Row].Node.Expanded)
                        {
                            // Removes the caption padding so the suffix follows the name directly.
                            imageText = imageText.Replace(_CONST_SPACES, "");
                            imageText += " (click to expand)";
                            if (this.DeviceDpi <= 96)
                            {
                                // The arrow thumbnail is 16 px at 96 dpi or less and 48 px above
                                // that.
                                image = _RightImage.GetThumbnailImage(16, 16, null, IntPtr.Zero);
                            }
                            else
                            {
                                image = _RightImage.GetThumbnailImage(48, 48, null, IntPtr.Zero);
                            }
                        }
                        else
                        {
                            // When expanded, both the padding and any earlier suffix are removed.
                            imageText = imageText.Replace(_CONST_SPACES, "");
                            imageText = imageText.Replace(" (click to expand)", "");
                            if (this.DeviceDpi <= 96)
                            {
                                image = _DownImage.GetThumbnailImage(16, 16, null, IntPtr.Zero);
                            }
                            else
                            {
                                image = _DownImage.GetThumbnailImage(48, 48, null, IntPtr.Zero);
                            }
                        }
                    }
                    System.Drawing.SolidBrush[] brushs = new System.Drawing.SolidBrush[] {
                                new System.Drawing.SolidBrush(System.Drawing.Color.Black),
                                new System.Drawing.SolidBrush(System.Drawing.Color.RoyalBlue)
                    };
                    System.Drawing.Font[] fonts = new System.Drawing.Font[]{new System.Drawing.Font("Segoe UI",10),
                        new System.Drawing.Font("Segoe UI",8)};
                    System.Drawing.Graphics g = e.Graphics;
                    // Without a "|", the cutoff lies beyond any caption shorter than 99999
                    // characters, so the whole caption uses the first font and brush.
                    int boldCutoff = imageText.IndexOf("|");
                    if (boldCutoff < 0)
                    {
                        boldCutoff = 99999;
                    }
                    if (image != null)
                        g.DrawImage(image, e.Bounds.X, e.Bounds.Y + imageOffsetY);
                    
                    // Each character is drawn, and x then moves by its measured width less 5 px
                    // for the first font or 4 px for the second, which tightens the spacing. A
                    // space is measured as an apostrophe so that it still advances x by a
                    // glyph-sized amount.
                    for (int i = 0; i < imageText.Length; i++)
                        {
                            string letter = imageText[i].ToString();
                        if (i < boldCutoff)
                        {
                            e.Graphics.DrawString(letter, fonts[0], brushs[0], e.Bounds.X + x, e.Bounds.Y + 4);
                            if (letter == " ")
                            {
                                letter = "'";
                            }
                            x += e.Graphics.MeasureString(letter, fonts[0]).Width - 5;
                        }
                        else
                        { 
                            // The smaller second font is drawn 3 px lower than the first.
                            e.Graphics.DrawString(letter, fonts[1], brushs[1], e.Bounds.X + x, e.Bounds.Y + 7);
                            if (letter == " ")
                            {
                                letter = "'";
                            }
                            x += e.Graphics.MeasureString(letter, fonts[1]).Width - 4;
                        }
                    }
                  
                }
                // Marks the group cell as drawn so the grid does not paint over this output.
                e.Handled = true;
            }

        }
        #endregion
        #region methods
        /// <summary>
        /// Both insert items add a row for the year just before or just after the selected row.
        /// ToggleNewRowVisibility has already disabled them where that year is not free.
        /// </summary>
        private void _InsertAboveToolStripMenuItem_Click(object sender, EventArgs e)
        {
            InsertNewRow(true);
        }

        private void _InsertBelowToolStripMenuItem_Click(object sender, EventArgs e)
        {
            InsertNewRow(false);
        }
        /// <summary>
        /// Removes the constraint that matches the selected row's kind and year. A non-default row
        /// is then removed from the grid, while a default row (year 0) stays with both budgets set
        /// to 0, as the "Clear Row" label says. Constraints are reloaded and DataChanged raised
        /// only when a constraint was actually removed.
        /// </summary>
        private void _DeleteRowToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                Boolean change = false;
                int subTypeID = ((int)_DesignGrid.GetData(_DesignGrid.Row, _DesignGrid.Cols[_SUBTYPEID].Index));
                int treatmentID = ((int)_DesignGrid.GetData(_DesignGrid.Row, _DesignGrid.Cols[_TREATMENTID].Index));
                int year = (int)_DesignGrid.GetData(_DesignGrid.Row, _DesignGrid.Cols[_YEAR].Index);
                if (subTypeID == 0)
                {
                    var x = _Strategy.ConstraintsOverallBudget.Where(p=>p.Year == year).FirstOrDefault();
                    if (x != null)
                    {
                        _Strategy.ConstraintsOverallBudget.Remove(x);
                        change = true;
                    }
                }
                else if (treatmentID == 0)
                {
                    var x = _Strategy.ConstraintsSubtypeBudget.Where(p =>p.Year == year && p.SubtypeID == subTypeID).FirstOrDefault();
                    if (x != null)
                    {
                        _Strategy.ConstraintsSubtypeBudget.Remove(x);
                        change = true;
                    }
                }
                else
                {
                    var x = _Strategy.ConstraintsTreatmentBudget.Where(p => p.Year == year && p.TreatmentID == treatmentID && p.SubtypeID == subTypeID).FirstOrDefault();
                    if (x != null)
                    {
                        _Strategy.ConstraintsTreatmentBudget.Remove(x);
                        change = true;
                    }
                }
                if (change)
                {
                    _Strategy.LoadOptimizerConstraints();
                    OnDataChanged();
                }
                if (year > 0)
                {
                    _DesignGrid.RemoveItem(_DesignGrid.Row);
                }
                else
                {
                    _DesignGrid.SetData(_DesignGrid.Row, _DesignGrid.Cols[_MAXBUDGET].Index, 0);
                    _DesignGrid.SetData(_DesignGrid.Row, _DesignGrid.Cols[_MINBUDGET].Index, 0);
                }
            }
            catch (Exception ex)
            {
                ex.DisplayException(this);
            }
        }
        /// <summary>
        /// Appends a copy of the selected row at the bottom with the given year index and the last
        /// row's height; callers move it into place afterwards. The cell contents are copied
        /// through the Clip text of the two ranges, and the new row is styled for its own subtype
        /// and year.
        /// </summary>
        private void CloneNewRowFromCurrent(int year)
        {
            try
            {
                // Add a new row.
                int height = _DesignGrid.Rows[_DesignGrid.Rows.Count - 1].Height;
                _DesignGrid.Rows.Add().Height = height;

                // Copy current row contents to new row.
                var source = _DesignGrid.GetCellRange(_DesignGrid.Row, 0,
                _DesignGrid.Row, _DesignGrid.Cols.Count - 1);
                var dest = _DesignGrid.GetCellRange(_DesignGrid.Rows.Count - 1, 0,
                _DesignGrid.Rows.Count - 1, _DesignGrid.Cols.Count - 1);
                dest.Clip = source.Clip;
                _DesignGrid.Rows[_DesignGrid.Rows.Count - 1][_DesignGrid.Cols[_YEAR].Index] = year;
                this.SetCellStyleForDataEntryRow(_DesignGrid.Rows.Count - 1);

            }
            catch (Exception ex)
            {
                ex.DisplayException(this);
            }

        }
        private void ExpandToOriginal()
        {

            _DesignGrid.Tree.Show(_TreatmentNodeLevel);
            foreach (C1.Win.C1FlexGrid.Row r in _DesignGrid.Rows)
            {
                if (!r.IsNode && r.Index > 0)
                {
                    decimal maxBudget = (decimal)_DesignGrid.GetData(r.Index, _DesignGrid.Cols[_MAXBUDGET].Index);
                    int subTypeID = ((int)_DesignGrid.GetData(r.Index, _DesignGrid.Cols[_SUBTYPEID].Index));
                    if (maxBudget > 0 || subTypeID == 0)
                    {
                        r.Node.Expanded = true;
                    }
                }
            }

        }
        /// <summary>
        /// Adds a grid row and a matching constraint for the year next to the selected one. Above:
        /// the new row takes the selected row's position with year - 1, pushing the selected row
        /// down. Below: it goes to the next position with year + 1. Example: Insert Above on row 7
        /// with year index 3 gives a new row 7 with year 2, and the old row moves to 8. The
        /// constraint copies the selected row's budgets even when the maximum is zero.
        /// </summary>
        private void InsertNewRow(bool isAbove)
        {
            try
            {
                int upordown = 1;
                if (isAbove)
                {
                    upordown = -1;
                }
                int rownum = _DesignGrid.Row + (isAbove ? 0 : upordown);
                int celladdress = (int)_DesignGrid.GetData(_DesignGrid.Row, _DesignGrid.Cols[_YEAR].Index);
                decimal minBudget = (decimal)_DesignGrid.GetData(_DesignGrid.Row, _DesignGrid.Cols[_MINBUDGET].Index);
                decimal maxBudget = (decimal)_DesignGrid.GetData(_DesignGrid.Row, _DesignGrid.Cols[_MAXBUDGET].Index);
                int subTypeID = ((int)_DesignGrid.GetData(_DesignGrid.Row, _DesignGrid.Cols[_SUBTYPEID].Index));
                int treatmentID = ((int)_DesignGrid.GetData(_DesignGrid.Row, _DesignGrid.Cols[_TREATMENTID].Index));
                CloneNewRowFromCurrent(celladdress + upordown);
                // The clone was appended at the end, so it is moved into the target position.
                _DesignGrid.Rows[_DesignGrid.Rows.Count - 1].Move(rownum);
                _DesignGrid.Rows[rownum][_DesignGrid.Cols[_YEAR].Index] = (celladdress + upordown);
                _DesignGrid.Rows[rownum][_DesignGrid.Cols[_MINBUDGET].Index] = minBudget;
                // Collapsing and then expanding the row's node leaves its group open after the
                // move.
                _DesignGrid.Rows[rownum].Node.Expanded = false;
                _DesignGrid.Rows[rownum].Node.Expanded = true;
                if (subTypeID == 0)
                {
                    OM.Strategy.OptimizeOverallBudget NewOOBudget = new OM.Strategy.OptimizeOverallBudget();
                    NewOOBudget.ID = -1; NewOOBudget.MaxBudget = (long)maxBudget; NewOOBudget.MinBudget = (long)minBudget;
                    NewOOBudget.StrategyID = _Strategy.StrategyID; NewOOBudget.Year = celladdress + upordown;
                    _Strategy.ConstraintsOverallBudget.Add(NewOOBudget);
                }
                else if (treatmentID == 0)
                {
                    OM.Strategy.OptimizeSubtypeBudget NewOSBudget = new OM.Strategy.OptimizeSubtypeBudget();
                    NewOSBudget.ID = -1; NewOSBudget.MaxBudget = (long)maxBudget; NewOSBudget.MinBudget = (long)minBudget;
                    NewOSBudget.StrategyID = _Strategy.StrategyID; NewOSBudget.SubtypeID = subTypeID;
                    NewOSBudget.Year = celladdress + upordown;
                    _Strategy.ConstraintsSubtypeBudget.Add(NewOSBudget);
                }
                else
                {
                    OM.Strategy.OptimizeTreatmentBudget NewOTBudget = new OM.Strategy.OptimizeTreatmentBudget();
                    NewOTBudget.ID = -1; NewOTBudget.MaxBudget = (long)maxBudget; NewOTBudget.MinBudget = (long)minBudget;
                    NewOTBudget.StrategyID = _Strategy.StrategyID; NewOTBudget.SubtypeID = subTypeID;
                    NewOTBudget.TreatmentID = treatmentID; NewOTBudget.Year = celladdress + upordown;
                    _Strategy.ConstraintsTreatmentBudget.Add(NewOTBudget);
                }
                // Unlike AfterEdit and the delete handler, an insert reloads the constraints and
                // raises DataChanged every time.
                _Strategy.LoadOptimizerConstraints();
                OnDataChanged();
            }
            catch (Exception)
            {
            }
        }


        /// <summary>
        /// Rebuilds the whole grid. It clears every row but the header, names and formats the
        /// columns by position, and adds one row per design record. Subtotal then groups the rows
        /// into subtype and treatment nodes, after which the rows are styled, the columns sized and
        /// the initial expansion applied. Redraw and layout are suspended during the bulk changes.
        /// </summary>
        private void PopulateDesignGrid()
        {


            _DesignGrid.AllowEditing = true;
            // Row 0 is cleared too; the header captions are set again from the column definitions
            // below.
            if (_DesignGrid.Rows.Count > 1)
            {
                _DesignGrid.GetCellRange(0, 0, _DesignGrid.Rows.Count - 1, _DesignGrid.Cols.Count - 1).Clear();
                _DesignGrid.Rows.Count = 1;
            }
            _DesignGrid.Redraw = false;
            _DesignGrid.SuspendLayout();
            // Columns are assigned by position starting at 0, and every other method finds them by
            // these names.
            int colCounter = -1;
            _DesignGrid.Cols[++colCounter].Name = _SUBTYPENAME;
            _DesignGrid.Cols[_SUBTYPENAME].Caption = "";
            _DesignGrid.Cols[++colCounter].Name = _TREATMENT;
            _DesignGrid.Cols[_TREATMENT].Caption = "";
            _DesignGrid.Cols[++colCounter].Name = _ENTER;
            _DesignGrid.Cols[_ENTER].Caption = "Expand All";
            _DesignGrid.Cols[_ENTER].TextAlignFixed = C1.Win.C1FlexGrid.TextAlignEnum.LeftTop;
            _DesignGrid.Cols[++colCounter].Name = _MINBUDGET;
            _DesignGrid.Cols[_MINBUDGET].Caption = "Minimum " + Environment.NewLine + "Budget";
            _DesignGrid.Cols[_MINBUDGET].TextAlignFixed = C1.Win.C1FlexGrid.TextAlignEnum.CenterBottom;
            _DesignGrid.Cols[_MINBUDGET].DataType = typeof(decimal);
            _DesignGrid.Cols[_MINBUDGET].Format = "c0";
            _DesignGrid.Cols[++colCounter].Name = _MAXBUDGET;
            _DesignGrid.Cols[_MAXBUDGET].Caption = "Maximum " + Environment.NewLine + "Budget";
            _DesignGrid.Cols[_MAXBUDGET].TextAlignFixed = C1.Win.C1FlexGrid.TextAlignEnum.CenterBottom;
            _DesignGrid.Cols[_MAXBUDGET].DataType = typeof(decimal);
            _DesignGrid.Cols[_MAXBUDGET].Format = "c0";
            _DesignGrid.Cols[++colCounter].Name = _YEAR;
            _DesignGrid.Cols[_YEAR].Caption = _YEAR;
            _DesignGrid.Cols[_YEAR].TextAlignFixed = C1.Win.C1FlexGrid.TextAlignEnum.CenterBottom;
            _DesignGrid.Cols[_YEAR].TextAlign = C1.Win.C1FlexGrid.TextAlignEnum.CenterCenter;
            _DesignGrid.Cols[++colCounter].Name = _NEWLINE;
            _DesignGrid.Cols[_NEWLINE].Caption = "";
            _DesignGrid.Cols[++colCounter].Name = _COST;
            _DesignGrid.Cols[_COST].Caption = "";
            _DesignGrid.Cols[_COST].DataType = typeof(decimal);
            _DesignGrid.Cols[++colCounter].Name = _TREATMENTID;
            _DesignGrid.Cols[_TREATMENTID].Caption = "";
            _DesignGrid.Cols[_TREATMENTID].DataType = typeof(int);
            _DesignGrid.Cols[++colCounter].Name = _TREATMENTTYPE;
            _DesignGrid.Cols[_TREATMENTTYPE].Caption = "";
            _DesignGrid.Cols[_TREATMENTTYPE].DataType = typeof(OM.TreatmentType);
            _DesignGrid.Cols[++colCounter].Name = _SUBTYPEID;
            _DesignGrid.Cols[_SUBTYPEID].Caption = "";
            _DesignGrid.Cols[_SUBTYPEID].DataType = typeof(int);
            // The header row fits two lines of the normal font plus 4 px, room for the two-line
            // budget captions.
            _DesignGrid.Rows[0].Height = (int)this._DesignGrid.CreateGraphics().MeasureString("X", this._DesignGrid.Styles["normal"].Font).Height * 2 + 4;
            // The grouping and key columns are hidden by setting their width to 0, but they still
            // hold the values the handlers read.
            _DesignGrid.Cols[_SUBTYPENAME].Width = 0;
            _DesignGrid.Cols[_TREATMENTTYPE].Width = 0;
            _DesignGrid.Cols[_TREATMENT].Width = 0;
            // Visible widths scale with DPI; for example, the Enter column is 160 px at 96 dpi and
            // 320 px at 192 dpi.
            _DesignGrid.Cols[_ENTER].Width = this.DeviceDpi / 96 * 160;
            _DesignGrid.Cols[_MINBUDGET].Width = this.DeviceDpi / 96 * 88;
            _DesignGrid.Cols[_MAXBUDGET].Width = this.DeviceDpi / 96 * 88;
            _DesignGrid.Cols[_YEAR].Width = this.DeviceDpi / 96 * 70;
            _DesignGrid.Cols[_NEWLINE].Width = this.DeviceDpi / 96 * 20;
            _DesignGrid.Cols[_COST].Width = 0;
            _DesignGrid.Cols[_TREATMENTID].Width = 0;
            _DesignGrid.Cols[_SUBTYPEID].Width = 0;

            // The sort keeps each subtype and treatment in one contiguous run, because Subtotal
            // starts a new group wherever the grouping column changes. The checks on neighbouring
            // rows in ResetYearList and ToggleNewRowVisibility expect years to rise within a
            // group.
            foreach (var sdm in _SDM.InitialOptimizeDesignData.OrderBy(x => x.SortOrder).ThenBy(x => x.SubTypeName).ThenBy(x => x.TreatmentType).ThenBy(x => x.TreatmentDesc).ThenBy(x => x.Year).Select(x => x))
            {
                C1.Win.C1FlexGrid.Row row = _DesignGrid.AddItem(String.Empty);
                row[_SUBTYPENAME] = sdm.SubTypeName;
                row[_TREATMENT] = sdm.TreatmentDesc;
                row[_MINBUDGET] = sdm.MinBudget;
                row[_MAXBUDGET] = sdm.MaxBudget;
                row[_YEAR] = sdm.Year;
                row[_COST] = sdm.Cost;
                // A record without a treatment gets TreatmentID 0, which the handlers read as a
                // subtype-level or overall row.
                int treatmentID = 0;
                if (sdm.Treatment != null)
                { treatmentID = sdm.Treatment.TreatmentID; }
                row[_TREATMENTID] = treatmentID;
                row[_TREATMENTTYPE] = sdm.TreatmentType;
                row[_SUBTYPEID] = sdm.SubTypeID;

            }
            // The tree is drawn in the Enter column (index 2), where OwnerDrawCell paints the
            // level-1 group cells.
            _DesignGrid.Tree.Column = 2;
            _DesignGrid.Tree.Style = TreeStyleFlags.None;
            _DesignGrid.FocusRect = FocusRectEnum.None;
            var st = _DesignGrid.Styles[CellStyleEnum.Subtotal1];
            st.BackColor = SystemColors.GradientInactiveCaption;
            st.ForeColor = System.Drawing.Color.Black;
            st.Border.Color = _MainBorderColor;
            st.Font = new System.Drawing.Font(st.Font, System.Drawing.FontStyle.Bold);
            st = _DesignGrid.Styles[CellStyleEnum.Subtotal2];
            st.BackColor = _MainBackColor;
            st.Border.Color = _MainBorderColor;
            st.ForeColor = System.Drawing.Color.Black;
            st = _DesignGrid.Styles[CellStyleEnum.Subtotal3];
            _DesignGrid.Cols[_ENTER].StyleFixed.Font = new System.Drawing.Font(st.Font, System.Drawing.FontStyle.Regular);

          
            // Inserts a level-0 node row for each subtype and a level-1 node row for each
            // treatment. Each caption is the group value followed by padding, which OwnerDrawCell
            // trims.
            _DesignGrid.Subtotal(AggregateEnum.None, 0, _SUBTYPENAME, _SUBTYPENAME, _MAXBUDGET, "{0}                                                                      ");
            _TreatmentNodeLevel = 1;
            _DesignGrid.Subtotal(AggregateEnum.None, _TreatmentNodeLevel, _TREATMENT, _TREATMENT, _MAXBUDGET, "{0}                                                                      ");

            _DesignGrid.AllowMerging = C1.Win.C1FlexGrid.AllowMergingEnum.Nodes;
            System.Drawing.Image image = VELVATEC.Roadsoft.Road.Properties.Resources.PM.RescaleImageForHighDPI(this);
            System.Drawing.Image image3 = VELVATEC.Roadsoft.Road.Properties.Resources.Recon.RescaleImageForHighDPI(this);
            System.Drawing.Image image2 = VELVATEC.Roadsoft.Road.Properties.Resources.Rehab.RescaleImageForHighDPI(this);
            var style = _DesignGrid.Styles.Add("treat");
            style.Border.Color = _MainBorderColor;
            style.BackColor = _MainBackColor;
            // Treatment groups get the "treat" style and an icon chosen by caption text; data rows
            // get their per-cell styles; every row below the header is sized to its content.
            foreach (C1.Win.C1FlexGrid.Row r in _DesignGrid.Rows)
            {
                if (r.IsNode && r.Node.Level == 1)
                {
                    _DesignGrid.Rows[r.Index].Style = style;
                    if (r.Node.Data.ToString().Contains("Prev Maint"))
                    { _DesignGrid.SetCellImage(r.Index, _DesignGrid.Cols[_ENTER].Index, image); }
                    else if (r.Node.Data.ToString().Contains("Rehab"))
                    { _DesignGrid.SetCellImage(r.Index, _DesignGrid.Cols[_ENTER].Index, image2); }
                    else if (r.Node.Data.ToString().Contains("Recon"))
                    { _DesignGrid.SetCellImage(r.Index, _DesignGrid.Cols[_ENTER].Index, image3); }
                }
                if (!r.IsNode && r.Index > 0)
                {
                    this.SetCellStyleForDataEntryRow(r.Index);
                }
                if (r.Index > 0)
                {
                    _DesignGrid.AutoSizeRow(r.Index);
                }
            }

            //trailing blank column.
            while(colCounter<(_DesignGrid.Cols.Count - 1))
            {
                // Hides any grid columns beyond the named ones.
                _DesignGrid.Cols[++colCounter].Width = 0;
            }
            _DesignGrid.AutoSizeCol(_DesignGrid.Cols[_MAXBUDGET].Index);
            _DesignGrid.AutoSizeCol(_DesignGrid.Cols[_MINBUDGET].Index);
            _DesignGrid.AutoSizeCol(_DesignGrid.Cols[_YEAR].Index);
            _DesignGrid.ExtendLastCol = true;
            _DesignGrid.Redraw = true;
            _DesignGrid.ResumeLayout();
            // The initial expansion is applied after redraw has been turned back on.
            ExpandToOriginal();
        }

        /// <summary>
        /// Public way to rebuild the styles and rows together; errors are shown instead of thrown.
        /// </summary>
        public void RebuildGrid()
        {
            try
            {
                SetupGrid();
                PopulateDesignGrid();
            }
            catch (Exception ex)
            {
                ex.DisplayException(this);
            }
        }
        /// <summary>
        /// Limits the edit dropdown to years strictly between the neighbouring data rows, within 1
        /// to Years, and maps each index i to BaseYear + i - 1. Example: a previous row with year 2
        /// and a next row with year 6 allow 3, 4 and 5. A neighbouring group row sets no limit, and
        /// a previous default row (year 0) gives a lower bound of 1.
        /// </summary>
        private void ResetYearList()
        {
            try
            {

                var idx = _DesignGrid.Cols["Year"].Index;
                var index = (int)_DesignGrid.GetData(_DesignGrid.Row, idx);

                var minIndex = 1;
                var maxIndex = _Strategy.Years;
                if (index > 1 && _DesignGrid.Row > 1 && !_DesignGrid.Rows[_DesignGrid.Row - 1].IsNode)
                {
                    minIndex = ((int)_DesignGrid.GetData(_DesignGrid.Row - 1, idx) + 1);
                }
                if (index < _Strategy.Years && _DesignGrid.Row < _DesignGrid.Rows.Count - 1 && !_DesignGrid.Rows[_DesignGrid.Row + 1].IsNode)
                {
                    maxIndex = ((int)_DesignGrid.GetData(_DesignGrid.Row + 1, idx) - 1);
                }

                ListDictionary li = new ListDictionary();
                for (int i = minIndex; i <= maxIndex; i++)
                    li.Add(i, _Strategy.BaseYear + i - 1);
                _EditYearCellStyle.DataMap = li;
                C1.Win.C1FlexGrid.CellRange cr = new C1.Win.C1FlexGrid.CellRange();
                cr = _DesignGrid.GetCellRange(_DesignGrid.Row, idx);
                cr.Style = this._EditYearCellStyle;
            }
            catch (Exception ex)
            {
                ex.DisplayException(this);
            }
        }
        /// <summary>
        /// Styles one data row. An overall row's Minimum Budget gets a style whose "N/A" format has
        /// no digit placeholders, so the cell shows that text. A default row's Year shows
        /// "Default". The Enter and new-line cells get the enter style, and the new-line cell also
        /// gets the icon.
        /// </summary>
        private void SetCellStyleForDataEntryRow(int rowIndex)
        {
            if (((int)_DesignGrid.GetData(rowIndex, _DesignGrid.Cols[_SUBTYPEID].Index)) == 0)
            {
                _DesignGrid.SetCellStyle(rowIndex, _DesignGrid.Cols[_MINBUDGET].Index, _DisableMinCellStyle);
            }
            else
            { _DesignGrid.SetCellStyle(rowIndex, _DesignGrid.Cols[_MINBUDGET].Index, _DataCellStyle); }
            if (((int)_DesignGrid.GetData(rowIndex, _DesignGrid.Cols[_YEAR].Index)) == 0)
            {
                _DesignGrid.SetCellStyle(rowIndex, _DesignGrid.Cols[_YEAR].Index, _DisableYearCellStyle);
            }
            else
            { _DesignGrid.SetCellStyle(rowIndex, _DesignGrid.Cols[_YEAR].Index, _YearCellStyle); }
            _DesignGrid.SetCellStyle(rowIndex, _DesignGrid.Cols[_ENTER].Index, _EnterCellStyle);
            _DesignGrid.SetCellStyle(rowIndex, _DesignGrid.Cols[_MAXBUDGET].Index, _DataCellStyle);
            _DesignGrid.SetCellStyle(rowIndex, _DesignGrid.Cols[_NEWLINE].Index, _EnterCellStyle);
            _DesignGrid.SetCellImage(rowIndex, _DesignGrid.Cols[_NEWLINE].Index, _NewLineImage);
        }
        /// <summary>
        /// Creates the named styles and loads the scaled images. The normal year style maps indexes
        /// 1 to 100 to BaseYear through BaseYear + 99.
        /// </summary>
        private void SetupGrid()
        {
            _EnterCellStyle = _DesignGrid.Styles.Add("enter");
            _EnterCellStyle.BackColor = _MainBackColor;
            _EnterCellStyle.ForeColor = Color.Red;
            _EnterCellStyle.Border.Color = _MainBorderColor;
            System.Drawing.Font font = new System.Drawing.Font(_EnterCellStyle.Font, FontStyle.Bold);
            _EnterCellStyle.Font = font;

            _DataCellStyle = _DesignGrid.Styles.Add("data");
            _DataCellStyle.BackColor = Color.White;
            _DataCellStyle.ForeColor = Color.Black;
            _DataCellStyle.Border.Color = Color.Black;
            _DataCellStyle.Border.Style = C1.Win.C1FlexGrid.BorderStyleEnum.Double;
            _DataCellStyle.Format = "c0";

            _DisableMinCellStyle = _DesignGrid.Styles.Add("disable");
            _DisableMinCellStyle.BackColor = _MainBackColor;
            _DisableMinCellStyle.ForeColor = Color.RoyalBlue;
            _DisableMinCellStyle.Border.Color = Color.Black;
            _DisableMinCellStyle.Border.Style = C1.Win.C1FlexGrid.BorderStyleEnum.Double;
            _DisableMinCellStyle.Format = "N/A";
            _DisableMinCellStyle.TextAlign = C1.Win.C1FlexGrid.TextAlignEnum.RightCenter;

            // Dropdown buttons appear only on the focused cell.
            _DesignGrid.ShowButtons = ShowButtonsEnum.WithFocus;

            _NewLineImage = Properties.Resources.arrow_undo.RescaleImageForHighDPI(this);
            _RightImage = Properties.Resources.RightScroll.RescaleImageForHighDPI(this);
            _DownImage = Properties.Resources.DownScroll.RescaleImageForHighDPI(this);

            _YearCellStyle = _DesignGrid.Styles.Add("year");
            _YearCellStyle.DataType = typeof(int);
            _YearCellStyle.BackColor = Color.White;
            _YearCellStyle.ForeColor = Color.Black;
            _YearCellStyle.Border.Color = Color.Black;
            _YearCellStyle.Border.Style = C1.Win.C1FlexGrid.BorderStyleEnum.Double;
            ListDictionary li = new ListDictionary();
            for (int i = 1; i <= 100; i++)
                li.Add(i, _Strategy.BaseYear + i - 1);
            _YearCellStyle.DataMap = li;
            _YearCellStyle.TextAlign = C1.Win.C1FlexGrid.TextAlignEnum.CenterCenter;

            _EditYearCellStyle = _DesignGrid.Styles.Add("edityear");
            _EditYearCellStyle.DataType = typeof(int);
            _EditYearCellStyle.BackColor = Color.White;
            this._EditYearCellStyle.ForeColor = Color.Black;
            _EditYearCellStyle.Border.Color = Color.Black;
            this._EditYearCellStyle.Border.Style = C1.Win.C1FlexGrid.BorderStyleEnum.Double;
            _EditYearCellStyle.TextAlign = C1.Win.C1FlexGrid.TextAlignEnum.CenterCenter;

            _DisableYearCellStyle = _DesignGrid.Styles.Add("disableyear");
            _DisableYearCellStyle.DataType = typeof(int);
            _DisableYearCellStyle.BackColor = _MainBackColor;
            _DisableYearCellStyle.ForeColor = Color.RoyalBlue;
            _DisableYearCellStyle.Border.Color = Color.Black;
            _DisableYearCellStyle.Border.Style = C1.Win.C1FlexGrid.BorderStyleEnum.Double;
            ListDictionary li2 = new ListDictionary();
            // Maps year index 0 to the text "Default" for default rows.
            li2.Add(0, "Default");
            _DisableYearCellStyle.DataMap = li2;
            _DisableYearCellStyle.TextAlign = C1.Win.C1FlexGrid.TextAlignEnum.CenterCenter;
        }
        /// <summary>
        /// Decides which row-menu items apply to the selected row. Insert Above needs year index 2
        /// or more and a gap before the previous data row. Insert Below needs an index below Years
        /// and a gap before the next row. Default rows can't be deleted, except those of subtype
        /// and treatment rows, which are offered as "Clear Row". Delete is also disabled when a
        /// group row sits just above and the row is the last in its group.
        /// </summary>
        private void ToggleNewRowVisibility()
        {
            _InsertAboveToolStripMenuItem.Enabled = true;
            _InsertBelowToolStripMenuItem.Enabled = true;
            _DeleteRowToolStripMenuItem.Enabled = true;
            var celladdress = (int)_DesignGrid.GetData(_DesignGrid.Row, _DesignGrid.Cols[_YEAR].Index);
            int subTypeID = ((int)_DesignGrid.GetData(_DesignGrid.Row, _DesignGrid.Cols[_SUBTYPEID].Index));
            int treatmentID = ((int)_DesignGrid.GetData(_DesignGrid.Row, _DesignGrid.Cols[_TREATMENTID].Index));
            _DeleteRowToolStripMenuItem.Text = "Delete Row";
            if (celladdress < 2) { _InsertAboveToolStripMenuItem.Enabled = false; }
            if (celladdress == _Strategy.Years) { _InsertBelowToolStripMenuItem.Enabled = false; }
            if (celladdress == 0) { _DeleteRowToolStripMenuItem.Enabled = false; }
            if (celladdress == 0 && subTypeID > 0)
            {
                _DeleteRowToolStripMenuItem.Enabled = true;
                _DeleteRowToolStripMenuItem.Text = "Clear Row";
            }
            if (_DeleteRowToolStripMenuItem.Text == "Delete Row")
            {
                //there is a group above and this is the last row in the group
                if (_DesignGrid.Row > 1 && _DesignGrid.Rows[_DesignGrid.Row - 1].IsNode)
                {
                    if (_DesignGrid.Row == _DesignGrid.Rows.Count - 1 || _DesignGrid.Rows[_DesignGrid.Row + 1].IsNode)
                    { _DeleteRowToolStripMenuItem.Enabled = false; }

                }
            }
            // Example: the previous row has year 2 and this row year 3, so no year is free above
            // and Insert Above is disabled.
            if (celladdress > 1 && _DesignGrid.Row > 1 && !_DesignGrid.Rows[_DesignGrid.Row - 1].IsNode && (int)_DesignGrid.GetData(_DesignGrid.Row - 1, _DesignGrid.Cols[_YEAR].Index) == celladdress - 1)
            {
                _InsertAboveToolStripMenuItem.Enabled = false;
            }
            if (celladdress < _Strategy.Years && _DesignGrid.Row < _DesignGrid.Rows.Count - 1 && !_DesignGrid.Rows[_DesignGrid.Row + 1].IsNode && (int)_DesignGrid.GetData(_DesignGrid.Row + 1, _DesignGrid.Cols[_YEAR].Index) == celladdress + 1)
            {
                _InsertBelowToolStripMenuItem.Enabled = false;
            }
        }
        #endregion
        #region designer controls
        private System.Windows.Forms.ContextMenuStrip _EditRowContextMenuStrip;
        private System.Windows.Forms.ToolStripMenuItem _InsertAboveToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem _InsertBelowToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem _DeleteRowToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.TableLayoutPanel _StrategyTableLayoutPanel;
        private System.ComponentModel.IContainer components;
        private C1.Win.C1FlexGrid.C1FlexGrid _DesignGrid;
        /// <summary>
        /// Unhooks the grid handlers, completes layout, disposes the dock panel if there is one and
        /// drops the data manager and strategy references before the base disposal.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            _DesignGrid.StartEdit -= _DesignGrid_StartEdit;
            _DesignGrid.AfterEdit -= _DesignGrid_AfterEdit;
            _DesignGrid.LeaveEdit -= _DesignGrid_LeaveEdit;
            _DesignGrid.OwnerDrawCell -= _DesignGrid_OwnerDrawCell;
            _DesignGrid.MouseDown -= _DesignGrid_MouseDown;
            this.ResumeLayout(false);
            this.PerformLayout();
            if (DockPanel != null)
            {
                DockPanel.ResumeLayout(false);
                DockPanel.PerformLayout();
                DockPanel.Dispose();
            }
            this.Visible = false;
            this.DockPanel = null;
            this._SDM = null;
            this._Strategy = null;
            base.Dispose(disposing);
        }
        /// <summary>
        /// Designer layout: a one-cell table panel holding the grid, plus the Insert Above, Insert
        /// Below and Delete Row menu. The grid starts with editing off, which PopulateDesignGrid
        /// turns on, and in owner-draw mode so that OwnerDrawCell is called.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(OptimizeBudgetForm));
            this._EditRowContextMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
            this._InsertAboveToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this._InsertBelowToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this._DeleteRowToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this._StrategyTableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this._DesignGrid = new C1.Win.C1FlexGrid.C1FlexGrid();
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
            this._StrategyTableLayoutPanel.Name = "_StrategyTableLayoutPanel";
            this._StrategyTableLayoutPanel.RowCount = 1;
            this._StrategyTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this._StrategyTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this._StrategyTableLayoutPanel.Size = new System.Drawing.Size(331, 459);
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
            this._DesignGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            this._DesignGrid.DrawMode = C1.Win.C1FlexGrid.DrawModeEnum.OwnerDraw;
            this._DesignGrid.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F);
            this._DesignGrid.HighLight = C1.Win.C1FlexGrid.HighLightEnum.Never;
            this._DesignGrid.Location = new System.Drawing.Point(6, 6);
            this._DesignGrid.Name = "_DesignGrid";
            this._DesignGrid.Rows.Count = 1;
            this._DesignGrid.Rows.DefaultSize = 22;
            this._DesignGrid.ScrollOptions = C1.Win.C1FlexGrid.ScrollFlags.DelayedScroll;
            this._DesignGrid.SelectionMode = C1.Win.C1FlexGrid.SelectionModeEnum.Cell;
            this._DesignGrid.Size = new System.Drawing.Size(319, 447);
            this._DesignGrid.StyleInfo = resources.GetString("_DesignGrid.StyleInfo");
            this._DesignGrid.TabIndex = 5;
            this._DesignGrid.StartEdit += new C1.Win.C1FlexGrid.RowColEventHandler(this._DesignGrid_StartEdit);
            this._DesignGrid.AfterEdit += new C1.Win.C1FlexGrid.RowColEventHandler(this._DesignGrid_AfterEdit);
            this._DesignGrid.LeaveEdit += new C1.Win.C1FlexGrid.RowColEventHandler(this._DesignGrid_LeaveEdit);
            this._DesignGrid.OwnerDrawCell += new C1.Win.C1FlexGrid.OwnerDrawCellEventHandler(this._DesignGrid_OwnerDrawCell);
            this._DesignGrid.MouseDown += new System.Windows.Forms.MouseEventHandler(this._DesignGrid_MouseDown);
            // 
            // OptimizeBudgetForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(331, 459);
            this.CloseButton = false;
            this.CloseButtonVisible = false;
            this.ControlBox = false;
            this.Controls.Add(this._StrategyTableLayoutPanel);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "OptimizeBudgetForm";
            this.ShowInTaskbar = false;
            this.TabText = "Budgets";
            this.Text = "Budgets";
            this._EditRowContextMenuStrip.ResumeLayout(false);
            this._StrategyTableLayoutPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this._DesignGrid)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion
    }
}
