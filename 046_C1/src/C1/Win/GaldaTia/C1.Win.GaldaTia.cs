/*
 * Exposes the grid's public settings, indexers and state flags, most of which forward to other
 * objects rather than holding data themselves. Data access goes through boundRowSource (its list
 * and Position) and columnCollection, and indexer writes go through SetCellValueSafely. Many
 * getters read only the active view from viewManager, while the matching setters write the same
 * value to every split in splitCollection, so a read reflects just the focused split. Pending
 * edits are tracked in pendingCellValues and the _addRowPending flag. The Col setter stores the
 * target cell in positionRecorder before raising its events, and the Destination properties read
 * those values back.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Design;
using System.Collections.Generic;
using System.Drawing.Drawing2D;
using System.Diagnostics.CodeAnalysis;
using System.Resources;
using System.IO.IsolatedStorage;

using C1.Win.GaldaTia.BaseGrid;
using C1.Win.GaldaTia.Design;
using C1.Win.GaldaTia.Localization;
using C1.Win.GaldaTia.Util;

namespace C1.Win.GaldaTia
{
    /// <summary>
    /// GaldaTia
    /// </summary>
    public partial class GaldaTia : BaseGrid.Frame, C1.Win.C1Themes.Shared.IC1ThemeControl
    {
        /// <summary>
        /// Maps a view row index in the first split to the item of the bound list behind it. It
        /// returns null when there is no bound source, when the index is outside split 0's row
        /// count, when the row is not a data row, or when its DataRowIndex is outside the source's
        /// count. Example: view row 3 whose DataRowIndex is 7 returns List[7], because view and
        /// data indexes can differ once non-data rows are present.
        /// </summary>
        public object/*c1.c1preserver.CCRecordset|IDataView*/ GetDataBoundItem(int viewrow)
        {
            if(boundRowSource == null)
            {
                return null;
            }

            // The range check always uses split 0's rows, whichever split has focus, so the
            // viewrow argument is read as an index into that split.
            if (viewrow >= this.Splits[0].Rows.Count || viewrow < 0)
                return null;
                    
            BaseGrid.ViewRow vr = this.Splits[0].Rows[viewrow];
            int newindex = viewrow;
            // Only data rows carry a DataRowIndex into the source; any other row type falls to the
            // else branch and yields null.
            if (vr.RowType == RowTypeEnum.DataRow)
            {
                newindex = vr.DataRowIndex;
                // The data index is checked again against the source's current Count so that the
                // List indexer below is never given a position outside the list.
                if (newindex < 0 || newindex >= boundRowSource.Count)
                    return null;
            }
            else
                return null;

            // newindex is a position in the bound list, not the view row passed in.
            return boundRowSource.List[newindex];
        }

        /// <summary>
        /// Gets or sets the language to use when localizing the column filters.
        /// </summary>
        [C1Category("Behavior"), C1Description("GaldaTia.Language", "Gets or sets the language to use when localizing the column filters."), DefaultValue(Util.Localization.Language.Default)]
        [Obsolete("Use the System.Threading.Thread.CurrentThread.CurrentUICulture.")]
        public Util.Localization.Language Language
        {
            get
            {
                // The getter and setter only read and write the language field; assigning it
                // triggers no reload or repaint.
                return language;
            }
            set
            {
                language = value;
            }
        }

        /// <summary>
        /// Retrieves the row object associated with the given row.
        /// </summary>
        [C1Description("GaldaTia.this", "Retrieves the row object associated with the given row."),
        Browsable(false),
        DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)
        ]
        public object this[int row]
        {
            get
            {
                // Unlike GetDataBoundItem, this indexer treats row as a position in the bound
                // list, not a view row. It does no range check of its own, so an out-of-range row
                // goes straight to List's indexer.
                if (boundRowSource == null)
                {
                    return null;
                }
                return boundRowSource.List[row];
            }
        }

        /// <summary>
        /// Set or retrieve the cell value at the given row and column.
        /// </summary>
        [C1Description("GaldaTia.this2", "Set or retrieve the cell value at the given row and column."),
        Browsable(false),
        DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)
        ]
        public object this[int row, int col]
        {
            get
            {
                // col is an index into columnCollection, and the value is whatever that column's
                // CellValue returns for the row.
                C1DataColumn dc = columnCollection[col];
                return dc.CellValue(row);
            }
            set
            {
                // Each row/column indexer setter clears _modifiedBookmarkArray before it hands the
                // write to SetCellValueSafely.
                _modifiedBookmarkArray = false;
                SetCellValueSafely(row, columnCollection[col], value);
            }
        }

        /// <summary>
        /// Set or retrieve the cell value at the given row and column.
        /// </summary>
        [C1Description("GaldaTia.this2", "Set or retrieve the cell value at the given row and column."),
        Browsable(false),
        DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)
        ]
        public object this[int row, string columnName]
        {
            get
            {
                // Same as the integer overload, except that the column is found by name in
                // columnCollection.
                C1DataColumn dc = columnCollection[columnName];
                return dc.CellValue(row);
            }
            set
            {
                _modifiedBookmarkArray = false;
                SetCellValueSafely(row, columnCollection[columnName], value);
            }
        }


        [EditorBrowsable(EditorBrowsableState.Never), Obsolete("For compatibility with legacy code")]
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public object this[int row, string columnName, bool isDataSource = false]
        {
            get
            {
                // Only when isDataSource is true is the flag passed to the two-argument CellValue
                // overload; otherwise the read falls back to this[row, columnName]. The setter
                // ignores isDataSource and always writes the same way as the two-argument indexer.
                if (isDataSource)
                {
                    C1DataColumn dc = columnCollection[columnName];
                    return dc.CellValue(row, isDataSource);
                }
                return this[row, columnName];
            }
            set
            {
                _modifiedBookmarkArray = false;
                SetCellValueSafely(row, columnCollection[columnName], value);
            }
        }

        /// <summary>
        /// Returns the current AddNew state
        /// </summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [C1Description("GaldaTia.AddNewMode", "Returns the current AddNew state")]
        public AddNewModeEnum AddNewMode
        {
            get
            {
                // A pending add takes precedence over everything else. It reports AddNewPending
                // even when allowAddNew has since been turned off.
                if (_addRowPending)
                    return AddNewModeEnum.AddNewPending;

                // AddNewCurrent needs both allowAddNew and an active view whose CurrentRow equals
                // the value CursorKind() returns. In every other case the result is NoAddNew.
                if (allowAddNew && viewManager.ActiveView.CurrentRow == this.CursorKind())
                    return AddNewModeEnum.AddNewCurrent;
                else
                    return AddNewModeEnum.NoAddNew;
            }
        }

        /// <summary>
        /// Enables/disables interactive record deletion.
        /// </summary>
        [C1Category("Behavior"), DefaultValue(false), C1Description("GaldaTia.AllowDelete", "Enables/disables interactive record deletion")]
        [Layout, Localizable(true)]
        public bool AllowDelete
        {
            get
            {
                // Backed by allowDeleteRows.
                return allowDeleteRows;
            }
            set
            {
                allowDeleteRows = value;
            }
        }

        /// <summary>
        /// Enables/disables interactive record addition.
        /// </summary>
        [C1Category("Behavior"), DefaultValue(false), C1Description("GaldaTia.AllowAddNew", "Enables/disables interactive record addition")]
        [Layout, Localizable(true)]
        public bool AllowAddNew
        {
            get
            {
                return allowAddNew;
            }
            set
            {
                // The change check avoids recomputing row selectability and repainting when the
                // value is the same. In both design and run mode, the new value goes to
                // viewManager.SetRowsSelectable, then the grid repaints.
                if (allowAddNew != value)
                {
                    allowAddNew = value;

                    if (DesignMode)
                    {
                        viewManager.SetRowsSelectable(value);
                        this.Invalidate();
                    }
                    else
                    {
                        viewManager.SetRowsSelectable(value);

                        this.Invalidate();
                    }
                }
            }
        }

        /// <summary>
        /// Enables/disables use of arrow keys for grid navigation.
        /// </summary>
        [C1Category("Behavior"), DefaultValue(true), C1Description("GaldaTia.AllowArrows", "Enables/disables use of arrow keys for grid navigation")]
        [Layout, Localizable(true)]
        public bool AllowArrows
        {
            get
            {
                return allowArrowNavigation;
            }
            set
            {
                allowArrowNavigation = value;
            }
        }

        /// <summary>
        /// Enables/disables interactive column movement.
        /// </summary>
        [C1Category("Behavior"), DefaultValue(true), C1Description("GaldaTia.AllowColMove", "Enables/disables interactive column movement")]
        [Localizable(true)]
        public bool AllowColMove
        {
            get
            {
                // The getter reads AllowColumnDrag from the active view only. The setter writes
                // AllowColMove on each split, so after a set every split agrees.
                return viewManager.ActiveView.AllowColumnDrag;
            }
            set
            {
                foreach (Split split in splitCollection)
                {
                    split.AllowColMove = value;
                }
            }
        }

        /// <summary>
        /// Enables/disables interactive column selection.
        /// </summary>
        [C1Category("Behavior"), DefaultValue(true)]
        [Localizable(true), C1Description("GaldaTia.AllowColSelect", "Enables/disables interactive column selection")]
        public bool AllowColSelect
        {
            get
            {
                // The getter reports the active view's AllowHeaderClick. The setter applies
                // AllowColSelect to each split in splitCollection.
                return viewManager.ActiveView.AllowHeaderClick;
            }
            set
            {
                foreach (Split split in splitCollection)
                {
                    split.AllowColSelect = value;
                }
            }
        }

        /// <summary>
        /// Enables/disables dragging.
        /// </summary>
        [C1Category("Behavior"), DefaultValue(false)]
        [C1Description("GaldaTia.AllowDrag", "Enables/disables dragging")]
        [Layout, Localizable(true)]
        public bool AllowDrag
        {
            get
            {
                return allowDrag;
            }
            set
            {
                allowDrag = value;
            }
        }

        /// <summary>
        /// Enables/disables interactive row selection.
        /// </summary>
        [C1Category("Behavior"), DefaultValue(true)]
        [C1Description("GaldaTia.AllowRowSelect", "Enables/disables interactive row selection")]
        [Localizable(true)]
        public bool AllowRowSelect
        {
            get
            {
                // The getter returns the active view's AllowColumnResize. The setter assigns
                // AllowRowSelect on each split.
                return viewManager.ActiveView.AllowColumnResize;
            }
            set
            {
                foreach (Split split in splitCollection)
                {
                    split.AllowRowSelect = value;
                }
            }
        }

        /// <summary>
        /// Enables/disables interactive record modification.
        /// </summary>
        [C1Category("Behavior"), DefaultValue(true)]
        [C1Description("GaldaTia.AllowUpdate", "Enables/disables interactive record modification")]
        [Layout, Localizable(true)]
        public bool AllowUpdate
        {
            get
            {
                // The value is kept in the showRowSelectors field; get and set read and write that
                // field directly.
                return showRowSelectors;
            }
            set
            {
                showRowSelectors = value;
            }
        }

        /// <summary>
        /// Enables/disables updates when the grid loses focus
        /// </summary>
        [C1Category("Behavior"), DefaultValue(true)]
        [C1Description("GaldaTia.AllowUpdateOnBlur", "Enables/disables updates when the grid loses focus")]
        [Layout, Localizable(true)]
        public bool AllowUpdateOnBlur
        {
            get
            {
                // Backed by commitOnLeave. Nothing else runs when it is set.
                return commitOnLeave;
            }
            set
            {
                commitOnLeave = value;
            }
        }

        /// <summary>
        /// Get the number of bands in an Hierarchical grid
        /// </summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [C1Description("GaldaTia.Bands", "Get the number of bands in an Hierarchical grid")]
        public int Bands
        {
            get
            {
                // The value comes from GetColumnCount(), and the property has no setter.
                return this.GetColumnCount();
            }
        }

        /// <summary>
        /// Sets/returns current row number.
        /// </summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [C1Description("GaldaTia.Bookmark", "Sets/returns current row number")]
        public int Bookmark
        {
            get
            {
                // Bookmark is the currency Position of boundRowSource, or -1 when no source is
                // bound. When unbound, the setter silently ignores the value.
                return (boundRowSource == null) ? -1 : boundRowSource.Position;
            }
            set
            {
                if (boundRowSource != null)
                {
                    boundRowSource.Position = value;
                }
            }
        }

        /// <summary>
        /// Enables/disables cell tips.
        /// </summary>
        [DefaultValue(CellTipEnum.NoCellTips)]
        [C1Description("GaldaTia.CellTips", "Enables/disables cell tips")]
        [Layout]
        public CellTipEnum CellTips
        {
            get
            {
                return cellTips;
            }
            set
            {
                // For any tip mode other than NoCellTips, stopping and then starting focusTimer
                // restarts its countdown from the moment of the change. Selecting NoCellTips only
                // stops the timer.
                cellTips = value;
                if (value != CellTipEnum.NoCellTips)
                {
                    focusTimer.Stop();
                    focusTimer.Start();
                }
                else
                {
                    focusTimer.Stop();
                }
            }
        }

        /// <summary>
        /// Sets/returns idle time in milliseconds before a cell tip are displayed.
        /// </summary>
        [DefaultValue(500)]
        [C1Description("GaldaTia.CellTipsDelay", "Sets/returns idle time in milliseconds before a cell tip are displayed")]
        [Layout, Localizable(true)]
        public int CellTipsDelay
        {
            get
            {
                return hoverDelayMs;
            }
            set
            {
                // The timer Interval is written only when the delay really changes, so it always
                // equals hoverDelayMs. Example: setting 800 makes the timer fire 800 ms after each
                // restart.
                if (hoverDelayMs != value)
                {
                    hoverDelayMs = value;
                    focusTimer.Interval = value;
                }
            }
        }

        /// <summary>
        /// Sets/returns width of the cell tip window.
        /// </summary>
        [DefaultValue(0)]
        [C1Description("GaldaTia.CellTipsWidth", "Sets/returns width of the cell tip window")]
        [Layout, Localizable(true)]
        public int CellTipsWidth
        {
            get
            {
                // Stored without validation. The default of 0 is a plain value here and gets no
                // special handling in this setter.
                return cellTipsWidth;
            }
            set
            {
                cellTipsWidth = value;
            }
        }

        /// <summary>
        /// Sets or retrieves the current split column index.
        /// </summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [C1Description("GaldaTia.Col", "Sets or retrieves the current split column index.")]
        public int Col
        {
            get
            {
                return viewManager.ActiveView.CurrentColumn;
            }
            set
            {
                // The target split index, current row and new column are recorded before any event
                // is raised, so DestinationSplit, DestinationRow and DestinationCol return them
                // while BeforeRowColChange handlers run. The record stays even if a handler
                // cancels.
                positionRecorder.Record(splitCollection.IndexOf(viewManager.ActiveView), viewManager.ActiveView.CurrentRow, value);
                RowChangePending = false;

                int oldCol = viewManager.ActiveView.CurrentColumn;
                // BeforeRowColChange is raised only when the active view reports the value as a
                // new column. A cancel returns before the column is selected.
                if (viewManager.ActiveView.IsNewColumn(value))
                {
                    CancelEventArgs ce = new CancelEventArgs();
                    this.RaiseBeforeRowColChange(ce);
                    if (ce.Cancel)
                        return;
                }

                // Moves the active view to the requested column. The false argument is passed
                // straight to SelectColumn.
                viewManager.ActiveView.SelectColumn(value, false);

                // RowColChange is raised only when the column index actually changed, and its
                // arguments carry the current row and the previous column. Example: moving from
                // column 2 to column 5 raises the event with (currentRow, 2).
                if (oldCol != value)
                {
                    this.RaiseRowColChange(new RowColChangeEventArgs(viewManager.ActiveView.CurrentRow, oldCol));
                }
            }
        }

        /// <summary>
        /// Sets or retrieves the color of the collapse icon.
        /// </summary>
        [DefaultValue(typeof(Color), "Black"), C1Category("Appearance")]
        [Layout, Localizable(true)]
        [C1Description("GaldaTia.CollapseColor", "Sets or retrieves the color of the collapse icon")]
        public Color CollapseColor
        {
            get
            {
                return CollapseColorValue;
            }
            set
            {
                // The collapse glyph is rebuilt and the grid repainted only when the color
                // changes. Setting the same color does no work.
                if (CollapseColorValue != value)
                {
                    CollapseColorValue = value;
                    this.LoadCollapsedGlyph();
                    this.Invalidate();
                }
            }
        }

        /// <summary>
        /// Gets a reference to the cell editor that is currently active.
        /// </summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [C1Description("GaldaTia.Editor", "Gets a reference to the cell editor that is currently active.")]
        public Control Editor
        {
            get
            {
                // Returns the host control of the focused split's active editor, or null when that
                // split has no editor open.
                return (FocusedSplit.ActiveEditor == null) ? null : FocusedSplit.ActiveEditor.HostControl;
            }
        }

        /// <summary>
        /// Retrieves the focused split.
        /// </summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Split FocusedSplit
        {
            get
            {
                // A direct cast, so it throws InvalidCastException if the active view is not a
                // Split. Editor and the filter and row properties all rely on it.
                return (Split)viewManager.ActiveView;
            }
        }

        /// <summary>
        /// Specifies column width for auto-created columns.
        /// </summary>
        [DefaultValue(0)]
        [C1Category("Data")]
        [Layout, Localizable(true), C1Description("GaldaTia.DefColWidth", "Specifies column width for auto-created columns")]
        public int DefColWidth
        {
            get
            {
                // The value is read from and written to the lastRowIndex field.
                return lastRowIndex;
            }
            set
            {
                lastRowIndex = value;
            }
        }

        /// <summary>
        /// Sets/returns the color of the expand icon.
        /// </summary>
        [DefaultValue(typeof(Color), "Black"), C1Category("Appearance")]
        [Layout, Localizable(true)]
        [C1Description("GaldaTia.ExpandColor", "Sets/returns the color of the expand icon")]
        public Color ExpandColor
        {
            get
            {
                return ExpandColorValue;
            }
            set
            {
                // Same pattern as CollapseColor: the expanded glyph is reloaded only on a real
                // change, then the control is invalidated.
                if (ExpandColorValue != value)
                {
                    ExpandColorValue = value;
                    this.LoadExpandedGlyph();
                    this.Invalidate();
                }
            }
        }

        /// <summary>
        /// Enables/disabled column headings.
        /// </summary>
        [C1Category("Display"), DefaultValue(true), C1Description("GaldaTia.ColumnHeaders", "Enables/disabled column headings")]
        [Layout, Localizable(true)]
        public bool ColumnHeaders
        {
            get
            {
                return columnHeaders;
            }
            set
            {
                if (columnHeaders != value)
                {
                    // The flag goes to every view before the field is updated. Scroll bars are
                    // then recalculated and the grid repainted. Assigning the current value does
                    // nothing.
                    foreach (BaseGrid.View view in splitCollection)
                    {
                        view.HasColumnHeaders = value;
                    }

                    columnHeaders = value;
                    viewManager.RecalcScrollBars();
                    this.Invalidate();
                }
            }
        }

        /// <summary>
        /// Enables/disabled column footers.
        /// </summary>
        [C1Category("Display"), DefaultValue(false), C1Description("GaldaTia.ColumnFooters", "Enables/disabled column footers")]
        [Layout, Localizable(true)]
        public bool ColumnFooters
        {
            get
            {
                return columnFooters;
            }
            set
            {
                if (columnFooters != value)
                {
                    // Here the field is set before the views get HasFooter; scroll bars are then
                    // recalculated, as with ColumnHeaders.
                    columnFooters = value;

                    foreach (BaseGrid.View view in splitCollection)
                    {
                        view.HasFooter = value;
                    }

                    viewManager.RecalcScrollBars();
                    this.Invalidate();
                }
            }
        }

        /// <summary>
        /// Contains a collection of C1DataColumn objects.
        /// </summary>
        [C1Category("Data")]
        [C1Description("GaldaTia.Columns", "Contains a collection of C1DataColumn objects")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public C1DataColumnCollection Columns
        {
            get
            {
                return columnCollection;
            }
        }

        /// <summary>
        /// Sets/returns the visibility of the current cell.
        /// </summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [C1Description("GaldaTia.CurrentCellVisible", "Sets/returns the visibility of the current cell")]
        public bool CurrentCellVisible
        {
            get
            {
                // The getter reads the focused split. The setter acts only on true, asking every
                // split to show its current cell, so assigning false has no effect.
                return FocusedSplit.CurrentCellVisible;
            }
            set
            {
                if (value)
                {
                    foreach (Split split in splitCollection)
                    {
                        split.CurrentCellVisible = true;
                    }
                }
            }
        }

        /// <summary>
        /// Sets/returns modification status of the current row.
        /// </summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [C1Description("GaldaTia.DataChanged", "Sets/returns modification status of the current row")]
        public bool DataChanged
        {
            get
            {
                // True whenever at least one cell value is held in pendingCellValues. A pending
                // add with no cell values reads as false.
                return (pendingCellValues.Count > 0);
            }
            set
            {
                // Only assigning false on a bound grid does anything, and only when cell values or
                // an insert are pending. Assigning true never changes state.
                if (boundRowSource != null && !value)
                {
                    if (pendingCellValues.Count > 0 || _addRowPending)
                    {
                        // The pending values are discarded first, then the active cell edit is
                        // finished. A pending new row is cancelled; otherwise the source's
                        // EditBegin is called. Last, the row at the source's Position is scrolled
                        // to the top.
                        pendingCellValues.Clear();
                        viewManager.ActiveView.FinishCellEdit();

                        if (_addRowPending)
                            CancelPendingInsert();
                        else
                            boundRowSource.EditBegin();

                        viewManager.ScrollRowToTop(boundRowSource.Position);
                    }
                }
            }
        }

        /// <summary>
        /// Returns the split index of the destination split during cell transition.
        /// </summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [C1Description("GaldaTia.DestinationSplit", "Returns the split index of the destination split during cell transition")]
        public int DestinationSplit
        {
            get
            {
                // These destination getters return whatever positionRecorder last stored, for
                // example the split, row and column recorded by the Col setter.
                return positionRecorder.DestinationSplit;
            }
        }

        /// <summary>
        /// Returns the row number of the destination row during cell transition.
        /// </summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [C1Description("GaldaTia.DestinationRow", "Returns the row number of the destination row during cell transition")]
        public int DestinationRow
        {
            get
            {
                return positionRecorder.DestinationRow;
            }
        }

        /// <summary>
        /// Returns the column number of the destination column during cell transition.
        /// </summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [C1Description("GaldaTia.DestinationCol", "Returns the column number of the destination column during cell transition")]
        public int DestinationCol
        {
            get
            {
                return positionRecorder.DestinationCol;
            }
        }

        /// <summary>
        /// Sets/returns whether the grid's editor is active in the current cell.
        /// </summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [C1Description("GaldaTia.EditActive", "Sets/returns whether the grid's editor is active in the current cell")]
        public bool EditActive
        {
            get
            {
                return viewManager.ActiveView.IsEditing;
            }
            set
            {
                // Assigning the current state does nothing. To start editing, a key press with
                // character 0 is fed to the active view, and then CommitEdit(false) is called.
                // Assigning false calls ExitEdit.
                if (viewManager.ActiveView.IsEditing != value)
                {
                    if (value)
                    {
                        viewManager.ActiveView.HandleKeyPress((char)0, false, false);
                        viewManager.ActiveView.CommitEdit(false);
                    }
                    else
                    {
                        viewManager.ActiveView.ExitEdit();
                    }
                }
            }
        }

        /// <summary>
        /// Sets/returns whether a pop-up text window is used for editing large fields.
        /// </summary>
        [DefaultValue(true)]
        [C1Category("Behavior"), C1Description("GaldaTia.EditDropDown", "Sets/returns whether a pop-up text window is used for editing large fields")]
        [Layout, Localizable(true)]
        public bool EditDropDown
        {
            get
            {
                // Backed by editDropDown. The value is read elsewhere when editing starts, and
                // setting it triggers no repaint.
                return editDropDown;
            }
            set
            {
                editDropDown = value;
            }
        }

        /// <summary>
        /// Enables/disables empty rows in an underpopulated grid.
        /// </summary>
        [C1Category("Display"), DefaultValue(false), C1Description("GaldaTia.EmptyRows", "Enables/disables empty rows in an underpopulated grid")]
        [Layout, Localizable(true)]
        public bool EmptyRows
        {
            get
            {
                return emptyRows;
            }
            set
            {
                // A real change to the flag repaints the grid, so filler rows appear or disappear
                // at once.
                if (emptyRows != value)
                {
                    emptyRows = value;
                    this.Invalidate();
                }
            }
        }

        /// <summary>
        /// The image used for ErrorProvider
        /// </summary>
        [C1Category("Display"), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false), Editor(typeof(ImageEditor), typeof(UITypeEditor)), C1Description("GaldaTia.ErrorImage", "The image used for ErrorProvider")]
        public Image ErrorImage
        {
            get
            {
                return errorIcon;
            }
            set
            {
                errorIcon = value;
            }
        }

        /// <summary>
        /// When true, the last column is expanded to fill the current split. 
        /// </summary>
        [C1Category("Display"), DefaultValue(false), C1Description("GaldaTia.ExtendRightColumn", "Returns the value of ExtendRightColumn for current split, or sets it for all splits")]
        [Layout, Localizable(true)]
        public bool ExtendRightColumn
        {
            get
            {
                // The value maps to each view's HasSplitColumns. The setter applies it to every
                // split, then recalculates scroll bars and repaints, even when the value is
                // unchanged.
                return viewManager.ActiveView.HasSplitColumns;
            }
            set
            {
                foreach (BaseGrid.View view in splitCollection)
                {
                    view.HasSplitColumns = value;
                }
                viewManager.RecalcScrollBars();
                this.Invalidate();
            }
        }

        /// <summary>
        /// Controls scrolling behavior when rightmost visible cell is clicked.
        /// </summary>
        [C1Category("Behavior"), DefaultValue(ExposeCellModeEnum.ScrollOnSelect), C1Description("GaldaTia.ExposeCellMode", "Controls scrolling behavior when rightmost visible cell is clicked")]
        [Layout, Localizable(true)]
        public ExposeCellModeEnum ExposeCellMode
        {
            get
            {
                return exposeCellMode;
            }
            set
            {
                exposeCellMode = value;
            }
        }

        /// <summary>
        /// Controls whether the FetchRowStyle event will be fired.
        /// </summary>
        [C1Category("Behavior"), DefaultValue(false)]
        [C1Description("GaldaTia.FetchRowStyles", "Controls whether the FetchRowStyle event will be fired")]
        [Localizable(true)]
        public bool FetchRowStyles
        {
            get
            {
                // The getter reads the active view's AllowRowSizing3. The setter writes
                // AllowRowSizing3 on each split, then invalidates the control.
                return viewManager.ActiveView.AllowRowSizing3;
            }
            set
            {
                foreach (BaseGrid.View view in splitCollection)
                {
                    view.AllowRowSizing3 = value;
                }

                this.Invalidate();
            }
        }

        /// <summary>
        /// Determines whether the FetchFilterStyle event should be fired.
        /// </summary>
        [C1Category("Behavior"), DefaultValue(false)]
        [C1Description("GaldaTia.FetchFilterStyles", "Determines whether the FetchFilterStyle event should be fired.")]
        [Localizable(true)]
        public bool FetchFilterStyles
        {
            get
            {
                // Read from the active view's RepaintSuspended. The setter assigns
                // RepaintSuspended on every split, then invalidates the grid.
                return viewManager.ActiveView.RepaintSuspended;
            }
            set
            {
                foreach (BaseGrid.View view in splitCollection)
                {
                    view.RepaintSuspended = value;
                }

                this.Invalidate();
            }
        }

        /// <summary>
        /// Sets/returns whether editing in the filter bar.
        /// </summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [C1Description("GaldaTia.FilterActive", "Sets/returns whether editing in the filter bar")]
        public bool FilterActive
        {
            get
            {
                // Both get and set act only on the focused split, not on all splits.
                return FocusedSplit.FilterActive;
            }
            set
            {
                FocusedSplit.FilterActive = value;
            }
        }

        /// <summary>
        /// Allow/Disallow filter bar for current split.
        /// </summary>
        [DefaultValue(false), C1Category("Behavior"), C1Description("GaldaTia.FilterBar", "Allow/Disallow filter bar for current split")]
        [Localizable(true)]
        public bool FilterBar
        {
            get
            {
                return FocusedSplit.FilterBar;
            }
            set
            {
                // When the bar is turned off, filter editing is deactivated on each split before
                // that split's bar is hidden, so no split is left editing a filter row it no
                // longer shows.
                foreach (Split split in splitCollection)
                {
                    if (!value)
                        split.FilterActive = false;
                    split.FilterBar = value;
                }
            }
        }

        /// <summary>
        /// Sets/returns row number of the first visible row.
        /// </summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [C1Description("GaldaTia.FirstRow", "Sets/returns row number of the first visible row")]
        public int FirstRow
        {
            get
            {
                // The getter reads the focused split's first visible row. The setter scrolls every
                // split to the same row number.
                return FocusedSplit.FirstRow;
            }
            set
            {
                foreach (Split split in splitCollection)
                {
                    split.FirstRow = value;
                }
            }
        }

        /// <summary>
        /// Sets/returns index of leftmost visible column.
        /// </summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [C1Description("GaldaTia.LeftCol", "Sets/returns index of leftmost visible column")]
        public int LeftCol
        {
            get
            {
                // The getter asks the active view for its first visible column (with false
                // passed). The setter writes LeftCol on each split.
                return viewManager.ActiveView.GetFirstVisibleColumn(false);
            }
            set
            {
                foreach (Split split in splitCollection)
                {
                    split.LeftCol = value;
                }
            }
        }

        /// <summary>
        /// Returns type of marquee used to show current row/cell, or sets it for all splits.
        /// </summary>
        [C1Category("Display"), DefaultValue(MarqueeEnum.DottedCellBorder), C1Description("GaldaTia.MarqueeStyle", "Returns type of marquee used to show current row/cell, or sets it for all splits")]
        public MarqueeEnum MarqueeStyle
        {
            get
            {
                return viewManager.ActiveView.Marquee;
            }
            set
            {
                // Every split gets the new marquee. Outside design mode, the active view's
                // floating editor is then updated with false so that it matches the new style.
                foreach (Split split in splitCollection)
                {
                    split.MarqueeStyle = value;
                }

                if (!DesignMode)
                    viewManager.ActiveView.UpdateFloatingEditor(false);
            }
        }

        /// <summary>
        /// Returns or sets type of marquee used to show cells in the FilterBar row.
        /// </summary>
        [C1Category("Display"), DefaultValue(MarqueeEnum.DottedCellBorder), C1Description("GaldaTia.FilterBarMarqueeStyle", "Returns or sets type of marquee used to show cells in the FilterBar row.")]
        public MarqueeEnum FilterBarMarqueeStyle
        {
            get
            {
                // Reads Marquee2 from the active view. The setter writes FilterBarMarqueeStyle on
                // each split and does no repaint or editor update.
                return viewManager.ActiveView.Marquee2;
            }
            set
            {
                foreach (Split split in splitCollection)
                {
                    split.FilterBarMarqueeStyle = value;
                }
            }
        }

        /// <summary>
        /// Gets/Sets a value indicating the timeout, in milliseconds, for incremental searching in a DropDownList.
        /// </summary>
        [C1Category("Behavior"), DefaultValue(2000)]
        [C1Description("GaldaTia.MatchEntryTimeOut", "Gets/Sets a value indicating the timeout, in milliseconds, for incremental searching in a DropDownList.")]
        [Layout]
        public int MatchEntryTimeOut
        {
            get
            {
                // The timeout is read from and written to maxRowCacheSize; no range check is
                // applied to it.
                return maxRowCacheSize;
            }
            set
            {
                maxRowCacheSize = value;
            }
        }
        /// <summary>
        /// Sets/returns the type of selection allowed in the grid.
        /// </summary>
        [C1Category("Behavior"), DefaultValue(MultiSelectEnum.Extended), C1Description("GaldaTia.MultiSelect", "Sets/returns the type of selection allowed in the grid")]
        [Layout]
        public MultiSelectEnum MultiSelect
        {
            get
            {
                // Backed by multiSelectMode. Changing it does not clear any existing selection
                // here.
                return multiSelectMode;
            }
            set
            {
                multiSelectMode = value;
            }
        }

        /// <summary>
        /// Sets/returns picture displayed for the current row in the record selector column.
        /// </summary>
        [C1Category("Display"), C1Description("GaldaTia.PictureCurrentRow", "Sets/returns picture displayed for the current row in the record selector column")]
        [Layout, Localizable(true)]
        [Editor(typeof(ImageEditor), typeof(UITypeEditor))]
        public System.Drawing.Image PictureCurrentRow
        {
            get
            {
                // The image comes from the Glyphs table under the CurrentRow slot.
                return Glyphs[GlyphType.CurrentRow];
            }
            set
            {
                Glyphs[GlyphType.CurrentRow] = value;
            }
        }
        /// <summary>
        /// Found by name by the component model. The designer serializes PictureCurrentRow only
        /// when the Glyphs table reports that the slot does not use its default glyph.
        /// </summary>
        protected bool ShouldSerializePictureCurrentRow()
        {
            return !Glyphs.UsesDefaultGlyph(GlyphType.CurrentRow);
        }
        /// <summary>
        /// Called for the property grid's Reset command; it writes null into the CurrentRow slot of
        /// Glyphs.
        /// </summary>
        protected void ResetPictureCurrentRow()
        {
            Glyphs[GlyphType.CurrentRow] = null;
        }

        /// <summary>
        /// Sets/returns picture displayed for a modified row in the record selector column.
        /// </summary>
        [C1Category("Display"), C1Description("GaldaTia.PictureModifiedRow", "Sets/returns picture displayed for a modified row in the record selector column")]
        [Layout, Localizable(true)]
        [Editor(typeof(ImageEditor), typeof(UITypeEditor))]
        public System.Drawing.Image PictureModifiedRow
        {
            get
            {
                // Reads and writes the ModifiedRow slot of the same Glyphs table used for the
                // current-row picture.
                return Glyphs[GlyphType.ModifiedRow];
            }
            set
            {
                Glyphs[GlyphType.ModifiedRow] = value;
            }
        }
        /// <summary>
        /// Found by name by the component model, like the current-row pair. The image is serialized
        /// only when the ModifiedRow slot holds a non-default glyph.
        /// </summary>
        protected bool ShouldSerializePictureModifiedRow()
        {
            return !Glyphs.UsesDefaultGlyph(GlyphType.ModifiedRow);
        }
        /// <summary>
        /// Reset clears the ModifiedRow slot by assigning null to it through the Glyphs indexer.
        /// </summary>
        protected void ResetPictureModifiedRow()
        {
            Glyphs[GlyphType.ModifiedRow] = null;
        }
    }
}
