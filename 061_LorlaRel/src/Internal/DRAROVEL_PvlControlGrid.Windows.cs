/*
 * Implements a grid view on Windows Forms: an outer Panel holds a client panel, two scroll bars
 * and an in-place text box, while the owning grid object (oPvlGrid) keeps the cells, active cell
 * and scroll position. Mouse, wheel and key input on the client panel and the scroll bars is
 * turned into calls on that grid object, which calls back into DrawCell, DrawAll, RealignControl,
 * BeginEdit and EndEdit here. The bInPlaceEditor flag is the shared edit state: BeginEdit sets it,
 * EndEdit clears it, and DrawCell and DrawAll read it to decide how the active cell looks and
 * whether the text box is shown. fset_DataSet copies a DataTable into the grid, shifted by one row
 * and one column for the headers, and EndEdit writes accepted edits back with the reverse shift.
 * doCreate must run before any other member, because every child control is created there.
 */
namespace Internal {
using System;
using System.Data;
using LorlaRel.RENNORIX;
using LorlaRel.RENNORIX.PVL;
using System.Drawing;
using System.Windows.Forms;

using LorlaRel.RTL;

/// <summary>
/// Each child control and the loaded table belong to one instance; all grid logic goes through
/// oPvlGrid, so none of the handlers can run before doCreate has set it.
/// </summary>
internal class DRAROVEL_PvlControlGrid : DRAROVEL_PvlControlWinForms, IGIS_PvlGrid {

    /// <summary>
    /// The parent, cast with "as", so it is null when the parent is of another type; nearly every
    /// member dereferences it.
    /// </summary>
    private DRAROVEL_PvlGrid oPvlGrid ;
    private DRAROVEL_PvlGridInPlaceEdit oInPlaceTextBox ;
    /// <summary>
    /// Last text the editor accepted; a failed validation on Leave puts it back, and a successful
    /// one replaces it.
    /// </summary>
    private string sOldText;
    private DRAROVEL_PvlGridClientPanel oClientPanel ;
    private DRAROVEL_PvlGridHScrollBar oHScrollBar ;
    private DRAROVEL_PvlGridVScrollBar oVScrollBar ;
    /// <summary>
    /// True while a cell is being edited; DrawAll shows the text box only while it is set.
    /// </summary>
    private bool bInPlaceEditor ;
    /// <summary>
    /// The table last passed to fset_DataSet, or null; EndEdit writes accepted values back into it.
    /// </summary>
    private DataTable odataTable ;

    /// <summary>
    /// Builds the control tree once. Both Resize and VisibleChanged of the outer panel run
    /// oControl_Resize, and the scroll bars start hidden until RealignControl decides they are
    /// needed. The text box gets two Leave handlers, subscribed in this order: validation first,
    /// then EndEdit(true), so a rejected text has already been put back to sOldText when it is
    /// committed. oInPlaceTextBox_KeyDown is subscribed to KeyUp, so it runs when a key is
    /// released.
    /// </summary>
    protected internal override void doCreate(
        DRAROVEL_PvlContext _context
    ) {
        oPvlGrid = oParent as DRAROVEL_PvlGrid ;
        oControl = new System.Windows.Forms.Panel() ;
        (oControl as Panel).Parent = _context.NativeParent as Control;
        (oControl as Panel).Resize += new System.EventHandler(this.oControl_Resize) ;
        (oControl as Panel).VisibleChanged += new System.EventHandler(this.oControl_Resize) ;
        oClientPanel = new DRAROVEL_PvlGridClientPanel() ;
        oClientPanel.Parent = oControl as Control ;
        oClientPanel.oPvlGrid = oPvlGrid ;
        oClientPanel.MouseUp += new System.Windows.Forms.MouseEventHandler(this.oClientPanel_MouseUp) ;
        oClientPanel.MouseWheel += new System.Windows.Forms.MouseEventHandler(this.oClientPanel_MouseWheel) ;
        oHScrollBar = new DRAROVEL_PvlGridHScrollBar() ;
        oHScrollBar.Parent = oControl as Control ;
        oHScrollBar.Visible = false ;
        oHScrollBar.Scroll += new System.Windows.Forms.ScrollEventHandler(this.oScrollBar_Scroll) ;
        oVScrollBar = new DRAROVEL_PvlGridVScrollBar() ;
        oVScrollBar.Parent = oControl as Control ;
        oVScrollBar.Visible = false ;
        oVScrollBar.Scroll += new System.Windows.Forms.ScrollEventHandler(this.oScrollBar_Scroll) ;
        oClientPanel.KeyDown += new System.Windows.Forms.KeyEventHandler(this.oClientPanel_KeyDown) ;
        oInPlaceTextBox = new DRAROVEL_PvlGridInPlaceEdit() ;
        oInPlaceTextBox.Parent = oControl as Control ;
        oInPlaceTextBox.Leave += new System.EventHandler(this.oInPlaceTextBox_Leave) ;
        oInPlaceTextBox.KeyUp += new System.Windows.Forms.KeyEventHandler(this.oInPlaceTextBox_KeyDown) ;
        oInPlaceTextBox.Visible = false ;
        oInPlaceTextBox.Leave += new System.EventHandler(this.oControl_InPlace_LostFocus) ;
    }

    /// <summary>
    /// Lays out again before scrolling, so the scroll bars already carry the Value and Maximum that
    /// fit the new size when the grid is moved to their positions.
    /// </summary>
    internal void oControl_Resize(
         object _sender ,
         System.EventArgs _e
     ) {
        RealignControl();
        oPvlGrid.ScrollTo((int)LorlaRel.RTL.__Global.RoundS(oHScrollBar.Value), (int)LorlaRel.RTL.__Global.RoundS(oVScrollBar.Value));
    }

    internal void oControl_InPlace_LostFocus(
        object _sender ,
        System.EventArgs _e
    ) {
        oPvlGrid.EndEdit(true);
    }

    /// <summary>
    /// Both bars share this handler, so each scroll passes both positions to the grid; Refresh then
    /// repaints at once rather than waiting for the next paint message.
    /// </summary>
    internal void oScrollBar_Scroll(
        object _sender ,
        System.Windows.Forms.ScrollEventArgs _e
    ) {
        oPvlGrid.ScrollTo((int)LorlaRel.RTL.__Global.RoundS(oHScrollBar.Value), (int)LorlaRel.RTL.__Global.RoundS(oVScrollBar.Value));
        oClientPanel.Refresh() ;
    }

    internal void oClientPanel_OnDrawAll(
        object _sender ,
        System.Drawing.Graphics _graphics ,
        System.Drawing.RectangleF _rect
    ) {
        oPvlGrid.DrawAll(_graphics) ;
    }

    /// <summary>
    /// Focus is taken first, so DrawCell's focus test sees the client panel as focused when the
    /// cell is repainted. A click on the cell that is already active starts an edit, but only for
    /// data cells (X and Y both above zero). A click elsewhere commits any open edit before it
    /// moves. Example: with (2,3) active, a click on (2,3) opens the editor, while a click on the
    /// row header (0,3) commits and makes (0,3) active.
    /// </summary>
    internal void oClientPanel_MouseUp(
        object _sender ,
        System.Windows.Forms.MouseEventArgs _e
    ) {
        Point pos;
        oClientPanel.Focus() ;
        pos = oPvlGrid.CellByLocation((int)LorlaRel.RTL.__Global.RoundS(_e.X), (int)LorlaRel.RTL.__Global.RoundS(_e.Y));
        if ((pos) == (oPvlGrid.ActiveCell)) {
            if ((pos.X > 0) && (pos.Y > 0)) {
                oPvlGrid.BeginEdit("", '\0');
            }
        }
        else {
            oPvlGrid.EndEdit(true);
            oPvlGrid.ActiveCell = pos;
            InvalidateControl();
        }
    }

    /// <summary>
    /// The wheel delta is negated for vertical scrolling; one notch away from the user (Delta 120)
    /// calls ScrollBy(0, -120).
    /// </summary>
    internal void oClientPanel_MouseWheel(
        object _sender ,
        System.Windows.Forms.MouseEventArgs _e
    ) {
        oPvlGrid.ScrollBy(0, -_e.Delta);
    }

    /// <summary>
    /// Branch order matters: the unmodified keys are tested first, so Ctrl+Home and Ctrl+End reach
    /// their own branches only because Modifiers is not None. F2 and Return open the editor
    /// whatever the modifiers. Any other key whose code is 32 or more opens it with the key code
    /// cast to char, which is a virtual-key value rather than the typed character; Keys.A (65)
    /// gives 'A' whether or not Shift is held.
    /// </summary>
    internal void oClientPanel_KeyDown(
        object _sender ,
        System.Windows.Forms.KeyEventArgs _e
    ) {
        if ((_e.KeyCode == Keys.Up) && ((_e.Modifiers) == (Keys.None))) {
            oPvlGrid.ScrollUp() ;
        }
        else if ((_e.KeyCode == Keys.Down) && ((_e.Modifiers) == (Keys.None))) {
            oPvlGrid.ScrollDown() ;
        }
        else if ((_e.KeyCode == Keys.PageUp) && ((_e.Modifiers) == (Keys.None))) {
            oPvlGrid.ScrollPageUp() ;
        }
        else if ((_e.KeyCode == Keys.PageDown) && ((_e.Modifiers) == (Keys.None))) {
            oPvlGrid.ScrollPageDown() ;
        }
        else if ((_e.KeyCode == Keys.Left) && ((_e.Modifiers) == (Keys.None))) {
            oPvlGrid.ScrollLeft() ;
        }
        else if ((_e.KeyCode == Keys.Right) && ((_e.Modifiers) == (Keys.None))) {
            oPvlGrid.ScrollRight() ;
        }
        else if ((_e.KeyCode == Keys.Home) && ((_e.Modifiers) == (Keys.None))) {
            oPvlGrid.ScrollHome() ;
        }
        else if ((_e.KeyCode == Keys.End) && ((_e.Modifiers) == (Keys.None))) {
            oPvlGrid.ScrollEnd() ;
        }
        else if ((_e.KeyCode == Keys.Home) && (_e.Control)) {
            oPvlGrid.ScrollTop() ;
        }
        else if ((_e.KeyCode == Keys.End) && (_e.Control)) {
            oPvlGrid.ScrollBottom() ;
        }
        else if ((_e.KeyCode == Keys.F2)) {
            oPvlGrid.BeginEdit("", '\0');
        }
        else if ((_e.KeyCode == Keys.Right) && (_e.Control)) {
            oPvlGrid.ScrollNext() ;
        }
        else if ((_e.KeyCode == Keys.Left) && (_e.Control)) {
            oPvlGrid.ScrollPrevious() ;
        }
        else if ((_e.KeyCode == Keys.Up) && (_e.Control)) {
            oPvlGrid.ScrollUp() ;
        }
        else if ((_e.KeyCode == Keys.Down) && (_e.Control)) {
            oPvlGrid.ScrollDown() ;
        }
        else if ((_e.KeyCode == Keys.Return)) {
            oPvlGrid.BeginEdit("", '\0');
        }
        else if ((int)_e.KeyCode >= 32) {
            oPvlGrid.BeginEdit("", (char)_e.KeyCode);
        }
    }

    /// <summary>
    /// Checks the editor text against the active column's Validate; the same text then becomes the
    /// new baseline, or a rejected text is replaced by the last accepted one.
    /// </summary>
    internal void oInPlaceTextBox_Leave(
        object _sender ,
        System.EventArgs _e
    ) {
        if (!oPvlGrid[oPvlGrid.ActiveCell.X].Validate(oInPlaceTextBox.Text)) {
            oInPlaceTextBox.Text = sOldText ;
        }
        else {
            sOldText = oInPlaceTextBox.Text ;
        }
    }

    /// <summary>
    /// Plain navigation keys commit the edit and move. The Ctrl+arrow keys commit, move, and reopen
    /// the editor on the new cell, starting from a one-character string holding '\0'. Return
    /// commits and Escape discards, because EndEdit(false) clears the flag without storing
    /// anything. The repaint at the end runs on every key release, including ordinary typing.
    /// </summary>
    internal void oInPlaceTextBox_KeyDown(
        object _sender ,
        System.Windows.Forms.KeyEventArgs _e
    ) {
        if ((_e.KeyCode == Keys.Up) && ((_e.Modifiers) == (Keys.None))) {
            oPvlGrid.EndEdit(true) ;
            oPvlGrid.ScrollUp() ;
        }
        else if ((_e.KeyCode == Keys.Down) && ((_e.Modifiers) == (Keys.None))) {
            oPvlGrid.EndEdit(true) ;
            oPvlGrid.ScrollDown() ;
        }
        else if ((_e.KeyCode == Keys.PageUp) && ((_e.Modifiers) == (Keys.None))) {
            oPvlGrid.EndEdit(true) ;
            oPvlGrid.ScrollPageUp() ;
        }
        else if ((_e.KeyCode == Keys.PageDown) && ((_e.Modifiers) == (Keys.None))) {
            oPvlGrid.EndEdit(true) ;
            oPvlGrid.ScrollPageDown() ;
        }
        else if ((_e.KeyCode == Keys.Right) && (_e.Control)) {
            oPvlGrid.EndEdit(true) ;
            oPvlGrid.ScrollNext() ;
            oPvlGrid.BeginEdit(new string('\0', 1), '\0');
        }
        else if ((_e.KeyCode == Keys.Left) && (_e.Control)) {
            oPvlGrid.EndEdit(true) ;
            oPvlGrid.ScrollPrevious() ;
            oPvlGrid.BeginEdit(new string('\0', 1), '\0');
        }
        else if ((_e.KeyCode == Keys.Up) && (_e.Control)) {
            oPvlGrid.EndEdit(true) ;
            oPvlGrid.ScrollUp() ;
            oPvlGrid.BeginEdit(new string('\0', 1), '\0');
        }
        else if ((_e.KeyCode == Keys.Down) && (_e.Control)) {
            oPvlGrid.EndEdit(true) ;
            oPvlGrid.ScrollDown() ;
            oPvlGrid.BeginEdit(new string('\0', 1), '\0');
        }
        else if ((_e.KeyCode == Keys.Return)) {
            oPvlGrid.EndEdit(true) ;
        }
        else if ((_e.KeyCode == Keys.Escape)) {
            oPvlGrid.EndEdit(false) ;
        }
        InvalidateControl() ;
    }
    /// <summary>
    /// The client panel's width, which RealignControl has already reduced by the vertical scroll
    /// bar and the border padding.
    /// </summary>
    protected internal int fget_ClientWidth(
    ) {
        int result ;
        result = (int)LorlaRel.RTL.__Global.TruncS(oClientPanel.Width);
        return result;
    }
    int IGIS_PvlGrid.fget_ClientWidth() {
        return this.fget_ClientWidth();
    }

    /// <summary>
    /// The client panel's height, already reduced by the horizontal scroll bar and the border
    /// padding.
    /// </summary>
    protected internal int fget_ClientHeight(
    ) {
        int result ;
        result = (int)LorlaRel.RTL.__Global.TruncS(oClientPanel.Height);
        return result;
    }
    int IGIS_PvlGrid.fget_ClientHeight() {
        return this.fget_ClientHeight();
    }

    /// <summary>
    /// Returns the table last loaded, or null if the last value was not a DataTable.
    /// </summary>
    protected internal object fget_DataSet(
    ) {
        object result ;
        result = odataTable;
        return result;
    }
    object IGIS_PvlGrid.fget_DataSet() {
        return this.fget_DataSet();
    }

    /// <summary>
    /// Assigning the same reference again returns at once, so later changes to that table's rows
    /// are not reloaded this way. BeginUpdate and EndUpdate bracket the rebuild, and SetSize(0,0)
    /// clears the old rows and columns first. Columns of types not listed below (long or DateTime,
    /// for example) are added without any Align or FieldType set here.
    /// </summary>
    protected internal void fset_DataSet(
        object _value
    ) {
        DRAROVEL_PVlGridColumn mCol ;
        DRAROVEL_PVlGridRow mRow ;
        DataColumn col ;
        int maxCol;
        int i;
        int maxRow;
        int j;

        if ((_value) == (odataTable)) {
            return ;
        }
        oPvlGrid.BeginUpdate() ;
        odataTable = _value as DataTable;
        oPvlGrid.SetSize(0, 0) ;
        // A null or non-DataTable value leaves the grid empty. This return happens after
        // BeginUpdate, so the matching EndUpdate is called before it.
        if ((odataTable) == null) {
            oPvlGrid.EndUpdate() ;
            return ;
        }
        // Row headers take the first column, so table column i becomes grid column i+1, and each
        // added row lines up with table row i; EndEdit undoes this shift with its minus ones.
        oPvlGrid.RowsHeader = LorlaRel.RENNORIX.PVL.DRAROVEL_PVlGridHeader.First ;
        oPvlGrid.ColumnsHeader = LorlaRel.RENNORIX.PVL.DRAROVEL_PVlGridHeader.Auto ;
        maxCol = (odataTable.Columns.Count) - (1);
        for (i = 0; i <= maxCol; i++)  {
            mCol = oPvlGrid.AddColumn() ;
            col = odataTable.Columns[i];
            mCol.Caption = col.Caption;
            if ((col.DataType) == (typeof(bool))) {
                mCol.Align = LorlaRel.RENNORIX.PVL.DRAROVEL_PvlGridCellAlignment.Center ;
                mCol.FieldType = LorlaRel.RENNORIX.DRAROVEL_FieldType.@Boolean ;
            }
            else if ((col.DataType) == (typeof(float)) || (col.DataType) == (typeof(double))) {
                mCol.Align = LorlaRel.RENNORIX.PVL.DRAROVEL_PvlGridCellAlignment.Right ;
                mCol.FieldType = LorlaRel.RENNORIX.DRAROVEL_FieldType.Float ;
            }
            else if ((col.DataType) == (typeof(string)) || (col.DataType) == (typeof(char))) {
                mCol.Align = LorlaRel.RENNORIX.PVL.DRAROVEL_PvlGridCellAlignment.Left ;
                mCol.FieldType = LorlaRel.RENNORIX.DRAROVEL_FieldType.String ;
            }
            else if ((col.DataType) == (typeof(object))) {
                mCol.Align = LorlaRel.RENNORIX.PVL.DRAROVEL_PvlGridCellAlignment.Left ;
                mCol.FieldType = LorlaRel.RENNORIX.DRAROVEL_FieldType.String ;
            }
            else if ((col.DataType) == (typeof(short)) || (col.DataType) == (typeof(int)) || (col.DataType) == (typeof(ushort)) || (col.DataType) == (typeof(uint)) || (col.DataType) == (typeof(sbyte)) || (col.DataType) == (typeof(byte))) {
                mCol.Align = LorlaRel.RENNORIX.PVL.DRAROVEL_PvlGridCellAlignment.Right ;
                mCol.FieldType = LorlaRel.RENNORIX.DRAROVEL_FieldType.Number ;
            }
        }
        maxRow = (odataTable.Rows.Count) - (1);
        for (i = 0; i <= maxRow; i++)  {
            mRow = oPvlGrid.AddRow() ;
            maxCol = (odataTable.Columns.Count) - (1);
            for (j = 0; j <= maxCol; j++)  {
                // Example: the value in table row 0, column 2 goes to index 3 of the first added
                // grid row.
                mRow[j + 1] = odataTable.Rows[i][j];
            }
        }
        // ScrollTop and AutoSize run after EndUpdate, so they work on the finished content.
        oPvlGrid.EndUpdate() ;
        oPvlGrid.ScrollTop() ;
        oPvlGrid.AutoSize() ;
    }
    void IGIS_PvlGrid.fset_DataSet(object value) {
        this.fset_DataSet(value);
    }

    public void Focus(
    ) {
        oClientPanel.Focus() ;
    }

    /// <summary>
    /// Adds 6 pixels to the text's measured width and height in the editor's font, leaving room for
    /// the cell's 3-pixel text inset on each side.
    /// </summary>
    public Point MeasureText(
        string _text
    ) {
        Point result = default(Point);
        result.X = TextRenderer.MeasureText(_text , oInPlaceTextBox.Font).Width + 6;
        result.Y = TextRenderer.MeasureText(_text , oInPlaceTextBox.Font).Height + 6;
        return result;
    }

    /// <summary>
    /// Paints one cell at grid coordinates (_x, _y). The background rectangle is shifted half a
    /// pixel up and left, and the text rectangle is inset 3 pixels from each cell edge. Row 0 is
    /// tested first, so the corner cell (0,0) is painted as a column header.
    /// </summary>
    public void DrawCell(
        int _x ,
        int _y ,
        string _text ,
        object _graphics
    ) {
        Rectangle rect;
        System.Drawing.RectangleF rf;
        System.Drawing.RectangleF r2;
        string txt;
        System.Drawing.Graphics g;
        System.Drawing.SolidBrush bf;
        System.Drawing.Pen pne;
        System.Drawing.StringFormat fmt = null;

        rect = oPvlGrid.CellRect(_x , _y);
        rf = LorlaRel.RTL.__Global.RectF((float)((rect.Left) - (0.5f)), (float)((rect.Top) - (0.5f)), (float)((rect.Right) - (0.5f)), (float)((rect.Bottom) - (0.5f)));
        r2 = LorlaRel.RTL.__Global.RectF((int)(rect.Left) + 3, (int)(rect.Top) + 3, (int)(rect.Right) - 3, (int)(rect.Bottom) - 3);
        g = _graphics as Graphics;
        txt = _text;
        // Column header row: silver fill, and the text is always centred, whatever the column's
        // alignment.
        if ((_y) == (0)) {
            bf = new SolidBrush(Color.Silver);
            g.FillRectangle(bf, rf);
            pne = new Pen(Color.Gray);
            g.DrawRectangle(pne, rf.Left, rf.Top, rf.Width, rf.Height);
            bf = new SolidBrush(Color.Black);
            g.DrawString(txt, oInPlaceTextBox.Font, bf, r2, new StringFormat() {Alignment = StringAlignment.Center});
        }
        else if ((_x) == (0)) {
            bf = new SolidBrush(Color.LightGray);
            g.FillRectangle(bf, rf);
            pne = new Pen(Color.Gray);
            g.DrawRectangle(pne, rf.Left, rf.Top, rf.Width, rf.Height);
            switch (oPvlGrid[_x].Align) {
                case LorlaRel.RENNORIX.PVL.DRAROVEL_PvlGridCellAlignment.Left:
                    fmt = new StringFormat() {Alignment = StringAlignment.Near};
                    break;
                case LorlaRel.RENNORIX.PVL.DRAROVEL_PvlGridCellAlignment.Center:
                    fmt = new StringFormat() {Alignment = StringAlignment.Center};
                    break;
                case LorlaRel.RENNORIX.PVL.DRAROVEL_PvlGridCellAlignment.Right:
                    fmt = new StringFormat() {Alignment = StringAlignment.Far};
                    break;
            }
            bf = new SolidBrush(Color.Black);
            g.DrawString(txt, oInPlaceTextBox.Font, bf, r2, fmt);
        }
        else {
            // A data cell is highlighted only while the client panel or the editor has focus, it
            // is in the active row, and it is either the active column or RowSelect is on.
            if (((oClientPanel.Focused) || (oInPlaceTextBox.Focused)) && ((oPvlGrid.ActiveCell.X == _x) || (oPvlGrid.RowSelect)) && ((oPvlGrid.ActiveCell.Y) == (_y))) {
                // The cell being edited is painted white with a sky-blue border beneath the text
                // box, which DrawAll places over it.
                if (bInPlaceEditor && (oPvlGrid.ActiveCell.X) == (_x)) {
                    bf = new SolidBrush(Color.White);
                    g.FillRectangle(bf, rf);
                    pne = new Pen(Color.SkyBlue);
                    pne.Width = 1f;
                    g.DrawRectangle(pne, rf.Left, rf.Top, rf.Width, rf.Height);
                    switch (oPvlGrid[_x].Align) {
                        case LorlaRel.RENNORIX.PVL.DRAROVEL_PvlGridCellAlignment.Left:
                            fmt = new StringFormat() {Alignment = StringAlignment.Near};
                            break;
                        case LorlaRel.RENNORIX.PVL.DRAROVEL_PvlGridCellAlignment.Center:
                            fmt = new StringFormat() {Alignment = StringAlignment.Center};
                            break;
                        case LorlaRel.RENNORIX.PVL.DRAROVEL_PvlGridCellAlignment.Right:
                            fmt = new StringFormat() {Alignment = StringAlignment.Far};
                            break;
                    }
                    bf = new SolidBrush(Color.Black);
                    g.DrawString(txt, oInPlaceTextBox.Font, bf, r2, fmt);
                }
                else {
                    // The other highlighted cells in the selection get a sky-blue fill.
                    bf = new SolidBrush(Color.SkyBlue);
                    g.FillRectangle(bf, rf);
                    pne = new Pen(Color.Silver);
                    pne.Width = 1f;
                    g.DrawRectangle(pne, rf.Left, rf.Top, rf.Width, rf.Height);
                    switch (oPvlGrid[_x].Align) {
                        case LorlaRel.RENNORIX.PVL.DRAROVEL_PvlGridCellAlignment.Left:
                            fmt = new StringFormat() {Alignment = StringAlignment.Near};
                            break;
                        case LorlaRel.RENNORIX.PVL.DRAROVEL_PvlGridCellAlignment.Center:
                            fmt = new StringFormat() {Alignment = StringAlignment.Center};
                            break;
                        case LorlaRel.RENNORIX.PVL.DRAROVEL_PvlGridCellAlignment.Right:
                            fmt = new StringFormat() {Alignment = StringAlignment.Far};
                            break;
                    }
                    bf = new SolidBrush(Color.Black);
                    g.DrawString(txt, oInPlaceTextBox.Font, bf, r2, fmt);
                }
            }
            else {
                // An unselected cell, or any cell while neither control has focus: white fill with
                // a light gray border.
                bf = new SolidBrush(Color.White);
                g.FillRectangle(bf, rf);
                pne = new Pen(Color.LightGray);
                pne.Width = 1f;
                g.DrawRectangle(pne, rf.Left, rf.Top, rf.Width, rf.Height);
                switch (oPvlGrid[_x].Align) {
                    case LorlaRel.RENNORIX.PVL.DRAROVEL_PvlGridCellAlignment.Left:
                        fmt = new StringFormat() {Alignment = StringAlignment.Near};
                        break;
                    case LorlaRel.RENNORIX.PVL.DRAROVEL_PvlGridCellAlignment.Center:
                        fmt = new StringFormat() {Alignment = StringAlignment.Center};
                        break;
                    case LorlaRel.RENNORIX.PVL.DRAROVEL_PvlGridCellAlignment.Right:
                        fmt = new StringFormat() {Alignment = StringAlignment.Far};
                        break;
                }
                bf = new SolidBrush(Color.Black);
                g.DrawString(txt, oInPlaceTextBox.Font, bf, r2, fmt);
            }
        }
    }

    /// <summary>
    /// Clears the whole control to the ButtonFace colour, then shows or hides the text box from
    /// bInPlaceEditor and gives it focus when shown. The text box is a child of the outer panel,
    /// not of the client panel, so the edit rectangle is offset by the client panel's position and
    /// inset 1 pixel on every side. It is moved even while hidden, so it is already in place when
    /// the next edit opens.
    /// </summary>
    public void DrawAll(
        object _graphics
    ) {
        Graphics g;
        Rectangle r2;

        g = _graphics as Graphics;
        g.FillRectangle(new SolidBrush(System.Drawing.SystemColors.ButtonFace), 0, 0, fget_Width(), fget_Height());
        r2 = oPvlGrid.CellEditRect();
        oInPlaceTextBox.Visible = bInPlaceEditor;
        if (oInPlaceTextBox.Visible) {
            oInPlaceTextBox.BringToFront() ;
            oInPlaceTextBox.Focus() ;
        }
        oInPlaceTextBox.Left = (r2.Left + 1) + oClientPanel.Left;
        oInPlaceTextBox.Top = (r2.Top + 1) + oClientPanel.Top;
        oInPlaceTextBox.Width = (r2.Width) - (2);
        oInPlaceTextBox.Height = (r2.Height) - (2);
    }

    /// <summary>
    /// Refresh invalidates the client panel and repaints it at once, so callers see the new state
    /// before they return.
    /// </summary>
    public void InvalidateControl(
    ) {
        oClientPanel.Refresh() ;
    }

    /// <summary>
    /// Places the client panel inside the border padding, then decides which scroll bars to show.
    /// The loop runs again whenever a pass changes the client panel's width or height, so that the
    /// visibility of both bars is tested again after the size change. Example: if adding the
    /// horizontal bar takes away rows that used to fit, the next pass shows the vertical bar too.
    /// </summary>
    public void RealignControl(
    ) {
        bool changed;
        int pad = 0;

        if (((Panel)oControl).BorderStyle != BorderStyle.None) {
            pad = SystemInformation.BorderSize.Width;
        }
        oClientPanel.Left = pad;
        oClientPanel.Top = pad;
        do  {
            changed = false;
            // The vertical bar appears only when the content is taller than the visible area and
            // at least one row exists.
            oVScrollBar.Visible = (oPvlGrid.ScrollRect.Height < oPvlGrid.ScrollMax.Y) && ((oPvlGrid.RowsCount) > (0));
            if (oVScrollBar.Visible) {
                if ((oClientPanel.Width) != ((oControl as Panel).Width - oVScrollBar.Width - 2 * pad)) {
                    oClientPanel.Width = (oControl as Panel).Width - oVScrollBar.Width - 2 * pad;
                    changed = true;
                }
                oClientPanel.Width = (oControl as Panel).Width - oVScrollBar.Width - 2 * pad;
                oVScrollBar.Value = oPvlGrid.ScrollPos.Y;
                oVScrollBar.Maximum = oPvlGrid.ScrollMax.Y;
                oVScrollBar.Height = oPvlGrid.ScrollRect.Height;
                oVScrollBar.SmallChange = oPvlGrid.RowsHeight;
                oVScrollBar.Left = (oClientPanel.Left) + (oClientPanel.Width);
                oVScrollBar.Top = oClientPanel.Top;
                // This last assignment sets the final height, making the bar exactly as tall as
                // the client panel.
                oVScrollBar.Height = oClientPanel.Height;
            }
            else {
                oClientPanel.Width = (oControl as Panel).Width - 2 * pad;
            }
            // The horizontal bar appears only when the content is wider than the visible area and
            // at least one column exists.
            oHScrollBar.Visible = (oPvlGrid.ScrollRect.Width < oPvlGrid.ScrollMax.X) && ((oPvlGrid.ColumnsCount) > (0));
            if (oHScrollBar.Visible) {
                if ((oClientPanel.Height) != ((oControl as Panel).Height - oHScrollBar.Height - 2 * pad)) {
                    oClientPanel.Height = (oControl as Panel).Height - oHScrollBar.Height - 2 * pad;
                    changed = true;
                }
                oHScrollBar.Value = oPvlGrid.ScrollPos.X;
                oHScrollBar.Maximum = oPvlGrid.ScrollMax.X;
                oHScrollBar.Width = oPvlGrid.ScrollRect.Width;
                oHScrollBar.SmallChange = oPvlGrid.RowsHeight;
                oHScrollBar.Left = oClientPanel.Left;
                oHScrollBar.Top = (oClientPanel.Top) + (oClientPanel.Height);
                oHScrollBar.Width = oClientPanel.Width;
            }
            else {
                oClientPanel.Height = (oControl as Panel).Height - 2 * pad;
            }
        }
        while (changed) ;
    }

    /// <summary>
    /// The _key argument is not used here. Both the text and the baseline for Leave validation are
    /// set from _text, and the flag is set before the repaint; DrawAll reads that flag to show and
    /// focus the text box.
    /// </summary>
    public void BeginEdit(
        string _text ,
        char _key
    ) {
        oInPlaceTextBox.Text = _text;
        sOldText = oInPlaceTextBox.Text ;
        bInPlaceEditor = true;
        InvalidateControl() ;
    }

    /// <summary>
    /// Returns at once when no edit is open, so the calls from Leave, MouseUp and the key handlers
    /// can overlap without effect. The text is converted by the active column's FieldType; Float
    /// and Number are both parsed with DotStrToFloat, and any other type leaves val null, which is
    /// still stored.
    /// </summary>
    public void EndEdit(
        bool _accept
    ) {
        object val = null;

        if (!bInPlaceEditor) {
            return ;
        }
        if (_accept) {
            try {
                switch (oPvlGrid[oPvlGrid.ActiveCell.X].FieldType) {
                    case LorlaRel.RENNORIX.DRAROVEL_FieldType.String:
                        val = oInPlaceTextBox.Text;
                        break;
                    case LorlaRel.RENNORIX.DRAROVEL_FieldType.Float:
                    case LorlaRel.RENNORIX.DRAROVEL_FieldType.Number:
                        val = LorlaRel.RTL.__Global.DotStrToFloat(oInPlaceTextBox.Text);
                        break;
                    case LorlaRel.RENNORIX.DRAROVEL_FieldType.@Boolean:
                        val = LorlaRel.RTL.__Global.VarToBoolean(oInPlaceTextBox.Text);
                        break;
                    case LorlaRel.RENNORIX.DRAROVEL_FieldType.Date:
                        val = LorlaRel.RTL.__Global.VarToDateTime(oInPlaceTextBox.Text);
                        break;
                }
                // The value is stored in the grid first, then in table row Y-1, column X-1.
                // Example: with (2,5) active, table row 4, column 1 is set. If conversion throws,
                // the outer catch skips both stores. If only the table write fails, the inner
                // catch keeps the grid value.
                oPvlGrid.get_Row(oPvlGrid.ActiveCell.Y)[oPvlGrid.ActiveCell.X] = val;
                if ((odataTable) != (null)) {
                    try {
                        odataTable.Rows[oPvlGrid.ActiveCell.Y - 1].SetField(oPvlGrid.ActiveCell.X - 1, val);
                    }
                    catch (System.Exception) {
                    }
                }
            }
            catch (System.Exception) {
            }
        }
        // The flag is cleared whether or not the edit was accepted, and focus goes back to the
        // client panel if the editor held it, so keyboard navigation keeps working.
        bInPlaceEditor = false;
        if (oInPlaceTextBox.Focused) {
            oClientPanel.Focus() ;
        }
        InvalidateControl() ;
    }

    public void First(
    ) {
    }

    public void MoveBy(
        int _count
    ) {
    }

    /// <summary>
    /// Returns the shared MetaClass singleton for this type.
    /// </summary>
    public override DRAROVEL_PvlBase.MetaClass GetMetaClass() {
        return DRAROVEL_PvlControlGrid.MetaClass.Instance;
    }

    /// <summary>
    /// Creates no controls itself; they are built in doCreate.
    /// </summary>
    public DRAROVEL_PvlControlGrid(DRAROVEL_PvlContext _context, IGIS_PvlBase _parent) : base(_context, _parent) {
    }
    public new class MetaClass : DRAROVEL_PvlControlWinForms.MetaClass {
        public readonly static MetaClass Instance = new MetaClass();
        protected internal MetaClass() : base() { }
        public override System.Type ActualType() { 
            return typeof(DRAROVEL_PvlControlGrid);
        }
        public override object @new(DRAROVEL_PvlContext _context, IGIS_PvlBase _parent) {
            return new DRAROVEL_PvlControlGrid(_context, _parent);
        }
    }
}
}
