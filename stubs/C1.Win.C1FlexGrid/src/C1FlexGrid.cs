// Stand-in for the vendor's C1.Win.C1FlexGrid assembly: a plain scrolling grid control over the rows, columns
// and cells of Model.cs, with a data source, outline nodes with subtotals, owner drawing and a text box editor.
// Only the members that the parts call; written from those callers.
using System;
using System.Collections;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using BaseBorderStyle = C1.Win.C1FlexGrid.Util.BaseControls.BorderStyleEnum;

namespace C1.Win.C1FlexGrid
{
    public class C1FlexGrid : ScrollableControl, ISupportInitialize
    {
        object _dataSource;
        bool _redraw = true;
        int _row = -1, _col = -1;
        TextBox _editor;
        int _editRow = -1, _editCol = -1;

        public C1FlexGrid()
        {
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw | ControlStyles.Selectable, true);
            Styles = new CellStyleCollection();
            Rows = new RowCollection(this);
            Cols = new ColumnCollection(this);
            Tree = new GridTree(this);
            Rows.Count = 50;
            Cols.Count = 10;
            BackColor = SystemColors.Window;
        }

        public RowCollection Rows { get; }
        public ColumnCollection Cols { get; }
        public CellStyleCollection Styles { get; }
        public GridTree Tree { get; }
        public GridFooters Footers { get; } = new GridFooters();
        public ColumnPickerInfo ColumnPickerInfo { get; } = new ColumnPickerInfo();

        public bool AllowEditing { get; set; } = true;
        /// <summary>
        /// Of the settings from here to UseCompatibleTextRendering, only AutoGenerateColumns,
        /// DrawMode, ExtendLastCol, HighLight and SelectionMode change what this stub does. The
        /// others are only stored, so it never sorts, drags, resizes, merges or searches, while the
        /// real grid acts on these settings.
        /// </summary>
        public AllowDraggingEnum AllowDragging { get; set; }
        public AllowMergingEnum AllowMerging { get; set; }
        public AllowResizingEnum AllowResizing { get; set; }
        public AllowSortingEnum AllowSorting { get; set; }
        public AutoSearchEnum AutoSearch { get; set; }
        public bool AutoGenerateColumns { get; set; } = true;
        public bool AutoResize { get; set; }
        public new BaseBorderStyle BorderStyle { get; set; } = BaseBorderStyle.Fixed3D;
        /// <summary>
        /// Only stored: Clip always splits cells by tab and rows by new line, whereas the real grid
        /// uses these characters.
        /// </summary>
        public string ClipSeparators { get; set; } = "\t\n";
        public DrawModeEnum DrawMode { get; set; }
        public bool ExtendLastCol { get; set; }
        public FocusRectEnum FocusRect { get; set; } = FocusRectEnum.Light;
        public HighLightEnum HighLight { get; set; } = HighLightEnum.Always;
        public ScrollFlags ScrollOptions { get; set; }
        public SelectionModeEnum SelectionMode { get; set; }
        public ShowButtonsEnum ShowButtons { get; set; }
        public ShowSortPositionEnum ShowSortPosition { get; set; }
        public ShowThemedHeadersEnum ShowThemedHeaders { get; set; }
        public new bool UseCompatibleTextRendering { get; set; }
        /// <summary>The style description the designer wrote; kept as given.</summary>
        public string StyleInfo { get; set; }

        /// <summary>"count,fixed,...": the designer's column layout; the first two numbers set the column count and fixed columns.</summary>
        public string ColumnInfo
        {
            get => Cols.Count + "," + Cols.Fixed + ",0,0,0," + Cols.DefaultSize + ",Columns:";
            set
            {
                var parts = (value ?? "").Split(',');
                if (parts.Length > 1 && int.TryParse(parts[0], out int count) && int.TryParse(parts[1], out int fix))
                {
                    Cols.Count = count; Cols.Fixed = fix;
                }
                // The per-column part after "Columns:" is ignored, and the getter writes no
                // columns back. The real grid reads and writes each column's settings there.
                if (parts.Length > 5 && int.TryParse(parts[5], out int size)) Cols.DefaultSize = size;
            }
        }

        /// <summary>False holds painting back while many cells change.</summary>
        public bool Redraw { get => _redraw; set { _redraw = value; if (value) Changed(); } }

        public int Row { get => _row; set => Select(value, _col); }
        public int Col { get => _col; set => Select(_row, value); }
        public int MouseRow { get; private set; } = -1;
        public int MouseCol { get; private set; } = -1;

        public event RowColEventHandler StartEdit;
        public event RowColEventHandler AfterEdit;
        public event RowColEventHandler LeaveEdit;
        public event RowColEventHandler MouseEnterCell;
        public event RowColEventHandler MouseLeaveCell;
        public event OwnerDrawCellEventHandler OwnerDrawCell;
        public event EventHandler SelChange;

        public void BeginInit() { }
        public void EndInit() { Changed(); }

        /// <summary>A DataTable, DataView or list: its columns (when AutoGenerateColumns is on) and rows fill the grid.</summary>
        public object DataSource
        {
            get => _dataSource;
            set { _dataSource = value; Bind(); }
        }

        void Bind()
        {
            Rows.Count = Rows.Fixed;
            if (_dataSource == null) { Changed(); return; }
            IList list = _dataSource is DataTable t ? t.DefaultView : _dataSource is IListSource ls ? ls.GetList() : _dataSource as IList;
            if (list == null) { Changed(); return; }
            var props = ListBindingHelper.GetListItemProperties(list);
            if (AutoGenerateColumns)
            {
                Cols.Count = Cols.Fixed;
                foreach (PropertyDescriptor p in props)
                {
                    var c = Cols.Add(); c.Name = p.Name; c.Caption = p.DisplayName; c.DataType = p.PropertyType;
                }
            }
            foreach (var item in list)
            {
                var r = Rows.Add(); r.DataSource = item;
                foreach (var c in Cols)
                {
                    var p = c.Name == null ? null : props.Find(c.Name, false);
                    if (p != null) r.Data[c] = p.GetValue(item);
                }
            }
            Changed();
        }

        internal void Changed()
        {
            if (!_redraw || Rows == null || Cols == null) return;
            int w = Cols.Sum(c => c.WidthDisplay), h = Rows.Sum(r => r.HeightDisplay) + FooterHeight;
            AutoScrollMinSize = new Size(w, h);
            Invalidate();
        }

        int FooterHeight => Footers.Descriptions.Count * Rows.DefaultSize;

        public object GetData(int row, int col)
        {
            var r = Rows[row]; var c = Cols[col];
            if (r.Data.TryGetValue(c, out var v)) return v;
            return row == 0 && Rows.Fixed > 0 ? (object)(c.Caption ?? c.Name) : null;
        }
        public object GetData(int row, string col) => GetData(row, Cols.IndexOf(col));

        /// <summary>Sets a cell, converting to the column's data type where it has one; a bound row gets the value too.</summary>
        public bool SetData(int row, int col, object data)
        {
            var r = Rows[row]; var c = Cols[col];
            if (row == 0 && Rows.Fixed > 0 && r.NodeInfo == null) c.Caption = data?.ToString();
            var type = row >= Rows.Fixed ? c.DataType : null;
            if (type != null && data != null && data != DBNull.Value && !type.IsInstanceOfType(data))
            {
                try { data = Convert.ChangeType(data, Nullable.GetUnderlyingType(type) ?? type, CultureInfo.CurrentCulture); }
                catch (Exception ex) when (ex is FormatException || ex is InvalidCastException || ex is OverflowException) { return false; }
            }
            r.Data[c] = data;
            if (r.DataSource != null && c.Name != null)
            {
                var p = TypeDescriptor.GetProperties(r.DataSource).Find(c.Name, false);
                if (p != null && !p.IsReadOnly) p.SetValue(r.DataSource, data ?? DBNull.Value);
            }
            Invalidate();
            return true;
        }
        public bool SetData(int row, string col, object data) => SetData(row, Cols.IndexOf(col), data);

        public string GetDataDisplay(int row, int col)
        {
            var v = GetData(row, col);
            var style = GetCellStyleDisplay(row, col);
            if (style.DataMap != null && v != null && style.DataMap.Contains(v)) v = style.DataMap[v];
            else if (Cols[col].DataMap != null && v != null && Cols[col].DataMap.Contains(v)) v = Cols[col].DataMap[v];
            return Fmt.Text(v, row < Rows.Fixed ? null : style.Format ?? Cols[col].Format);
        }

        public Image GetCellImage(int row, int col) => Rows[row].Images.TryGetValue(Cols[col], out var i) ? i : null;
        public void SetCellImage(int row, int col, Image image)
        {
            if (image == null) Rows[row].Images.Remove(Cols[col]); else Rows[row].Images[Cols[col]] = image;
            Invalidate();
        }

        public CellStyle GetCellStyle(int row, int col) => Rows[row].Styles.TryGetValue(Cols[col], out var s) ? s : null;
        public void SetCellStyle(int row, int col, CellStyle style)
        {
            if (style == null) Rows[row].Styles.Remove(Cols[col]); else Rows[row].Styles[Cols[col]] = style;
            Invalidate();
        }
        public void SetCellStyle(int row, int col, string styleName) => SetCellStyle(row, col, Styles[styleName]);

        /// <summary>The style a cell is drawn with: its own, else its row's, else its column's, else the grid's.</summary>
        public CellStyle GetCellStyleDisplay(int row, int col)
        {
            var r = Rows[row];
            if (row < Rows.Fixed || col < Cols.Fixed) return GetCellStyle(row, col) ?? Cols[col].StyleFixed ?? Styles.Fixed;
            return GetCellStyle(row, col) ?? r.Style ?? Cols[col].Style ?? Styles.Normal;
        }

        public CellRange GetCellRange(int row, int col) => new CellRange(this, row, col, row, col);
        public CellRange GetCellRange(int row1, int col1, int row2, int col2) => new CellRange(this, row1, col1, row2, col2);
        public CellRange Selection => new CellRange(this, _row, _col, _row, _col);

        /// <summary>Adds a row whose cells, from the first scrolling column on, take the tab-separated parts of the text.</summary>
        public Row AddItem(string item)
        {
            var r = Rows.Add();
            var parts = (item ?? "").Split('\t');
            for (int i = 0; i < parts.Length && Cols.Fixed + i < Cols.Count; i++) SetData(r.Index, Cols.Fixed + i, parts[i]);
            return r;
        }
        /// <summary>Inserts, at the given row index, a row filled like <see cref="AddItem(string)"/>.</summary>
        public Row AddItem(string item, int index)
        {
            var r = Rows.Insert(index);
            var parts = (item ?? "").Split('\t');
            for (int i = 0; i < parts.Length && Cols.Fixed + i < Cols.Count; i++) SetData(r.Index, Cols.Fixed + i, parts[i]);
            return r;
        }
        public void RemoveItem(int index) => Rows.Remove(index);

        public void Select(int row, int col)
        {
            if (row == _row && col == _col) return;
            _row = row; _col = col;
            SelChange?.Invoke(this, EventArgs.Empty);
            Invalidate();
        }

        public Rectangle GetCellRect(int row, int col)
        {
            int x = Cols.Items.Take(col).Sum(c => c.WidthDisplay), y = Rows.Items.Take(row).Sum(r => r.HeightDisplay);
            var p = AutoScrollPosition;
            return new Rectangle(x + p.X, y + p.Y, Cols[col].WidthDisplay, Rows[row].HeightDisplay);
        }

        /// <summary>The cell under a point of the control, or (-1, -1).</summary>
        public (int Row, int Col) CellAt(Point pt)
        {
            var p = AutoScrollPosition; int x = pt.X - p.X, y = pt.Y - p.Y, row = -1, col = -1;
            for (int i = 0, s = 0; i < Rows.Count; s += Rows[i].HeightDisplay, i++) if (y >= s && y < s + Rows[i].HeightDisplay) { row = i; break; }
            for (int i = 0, s = 0; i < Cols.Count; s += Cols[i].WidthDisplay, i++) if (x >= s && x < s + Cols[i].WidthDisplay) { col = i; break; }
            return (row, col);
        }

        public void AutoSizeCol(int col)
        {
            using (var g = CreateGraphics())
            {
                int w = 0;
                for (int r = 0; r < Rows.Count; r++)
                    w = Math.Max(w, (int)Math.Ceiling(g.MeasureString(GetDataDisplay(r, col), GetCellStyleDisplay(r, col).Font ?? Font).Width)
                        + (GetCellImage(r, col)?.Width ?? 0));
                Cols[col].Width = w + 6;
            }
            Changed();
        }
        public void AutoSizeCols() { for (int c = 0; c < Cols.Count; c++) AutoSizeCol(c); }
        public void AutoSizeRow(int row)
        {
            using (var g = CreateGraphics())
            {
                int h = Rows.DefaultSize;
                for (int c = 0; c < Cols.Count; c++)
                    h = Math.Max(h, (int)Math.Ceiling(g.MeasureString(GetDataDisplay(row, c), GetCellStyleDisplay(row, c).Font ?? Font, Math.Max(Cols[c].WidthDisplay, 1)).Height) + 4);
                Rows[row].Height = h;
            }
            Changed();
        }
        public void AutoSizeRows() { for (int r = 0; r < Rows.Count; r++) AutoSizeRow(r); }

        internal Node ParentNodeOf(Row row)
        {
            for (int i = row.Index - 1; i >= Rows.Fixed; i--) if (Rows[i].NodeInfo != null) return Rows[i].NodeInfo;
            return null;
        }

        /// <summary>Inserts a node row above each run of data rows whose groupFrom..groupTo cells are equal,
        /// carrying the caption (with {0} the group's value) and the aggregate of the totalOn column;
        /// groupFrom -1 makes one grand total row at the top.</summary>
        public void Subtotal(AggregateEnum function, int level, int groupFrom, int groupTo, int totalOn, string caption)
        {
            Redraw = false;
            try
            {
                if (function == AggregateEnum.Clear) { for (int i = Rows.Count - 1; i >= Rows.Fixed; i--) if (Rows[i].NodeInfo != null) Rows.Remove(i); return; }
                int start = Rows.Fixed;
                while (start < Rows.Count)
                {
                    if (Rows[start].NodeInfo != null && Rows[start].NodeInfo.Level <= level && groupFrom >= 0) { start++; continue; }
                    int end = start;
                    while (end + 1 < Rows.Count && !BreaksGroup(start, end + 1, level, groupFrom, groupTo)) end++;
                    var values = Enumerable.Range(start, end - start + 1).Where(i => Rows[i].NodeInfo == null)
                        .Select(i => GetData(i, totalOn)).Where(v => v != null && v != DBNull.Value).ToList();
                    var node = Rows.Insert(start);
                    node.IsNode = true; node.Node.Level = level;
                    node.Style = Styles[level >= 0 && level <= 5 ? CellStyleEnum.Subtotal0 + level : CellStyleEnum.GrandTotal];
                    int labelCol = Tree.Column >= 0 ? Tree.Column : Math.Max(groupFrom, Cols.Fixed);
                    var key = groupFrom >= 0 ? GetData(start + 1, groupFrom) : null;
                    node.Data[Cols[labelCol]] = string.Format(caption ?? "{0}", key);
                    node.Node.Key = key;
                    var total = Aggregate(function, values);
                    if (total != null && totalOn >= 0) node.Data[Cols[totalOn]] = total;
                    start = end + 2;
                    if (groupFrom < 0) break;
                }
            }
            finally { Redraw = true; }
        }
        public void Subtotal(AggregateEnum function, int level, int groupFrom, int totalOn, string caption) => Subtotal(function, level, groupFrom, groupFrom, totalOn, caption);
        public void Subtotal(AggregateEnum function, int level, string groupFrom, string groupTo, string totalOn, string caption)
            => Subtotal(function, level, Cols.IndexOf(groupFrom), Cols.IndexOf(groupTo), Cols.IndexOf(totalOn), caption);
        public void Subtotal(AggregateEnum function) => Subtotal(function, 0, -1, -1, -1, null);

        bool BreaksGroup(int first, int row, int level, int groupFrom, int groupTo)
        {
            if (groupFrom < 0) return false;
            var n = Rows[row].NodeInfo;
            if (n != null && n.Level <= level) return true;
            for (int c = groupFrom; c <= groupTo; c++)
                if (!Equals(GetData(first, c), GetData(row, c))) return true;
            return false;
        }

        internal static object Aggregate(AggregateEnum function, System.Collections.Generic.List<object> values)
        {
            var nums = values.Select(v => { try { return (double?)Convert.ToDouble(v, CultureInfo.CurrentCulture); } catch { return null; } })
                .Where(d => d.HasValue).Select(d => d.Value).ToList();
            switch (function)
            {
                case AggregateEnum.Sum: return nums.Sum();
                case AggregateEnum.Count: return values.Count;
                case AggregateEnum.Average: return nums.Count == 0 ? (object)null : nums.Average();
                case AggregateEnum.Max: return nums.Count == 0 ? (object)null : nums.Max();
                case AggregateEnum.Min: return nums.Count == 0 ? (object)null : nums.Min();
                // Percent, Std, Var, StdPop and VarPop give null here, so Subtotal writes no total
                // and the footer shows an empty value. The real grid computes these aggregates.
                default: return null;
            }
        }

        /// <summary>Opens a text box over the cell, unless StartEdit cancels or the cell is not editable.</summary>
        public bool StartEditing(int row, int col)
        {
            if (!AllowEditing || !Rows[row].AllowEditing || !Cols[col].AllowEditing || row < Rows.Fixed || col < Cols.Fixed) return false;
            var e = new RowColEventArgs(row, col);
            StartEdit?.Invoke(this, e);
            if (e.Cancel) return false;
            FinishEditing();
            _editRow = row; _editCol = col;
            // The editor is always a plain text box, even for a column with a DataMap, where the
            // real grid shows a drop-down list.
            _editor = new TextBox { Bounds = GetCellRect(row, col), Text = GetDataDisplay(row, col), BorderStyle = System.Windows.Forms.BorderStyle.None };
            _editor.KeyDown += (s, k) => { if (k.KeyCode == Keys.Enter) FinishEditing(); else if (k.KeyCode == Keys.Escape) FinishEditing(true); };
            _editor.LostFocus += (s, k) => FinishEditing();
            Controls.Add(_editor);
            _editor.Focus();
            return true;
        }
        public bool StartEditing() => StartEditing(_row, _col);

        /// <summary>Writes the editor's text to the cell and closes it.</summary>
        public bool FinishEditing() => FinishEditing(false);
        public bool FinishEditing(bool cancel)
        {
            if (_editor == null) return true;
            var editor = _editor; int row = _editRow, col = _editCol;
            _editor = null;
            bool ok = cancel || SetData(row, col, editor.Text);
            Controls.Remove(editor); editor.Dispose();
            LeaveEdit?.Invoke(this, new RowColEventArgs(row, col));
            if (!cancel && ok) AfterEdit?.Invoke(this, new RowColEventArgs(row, col));
            return ok;
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            Focus();
            var (row, col) = CellAt(e.Location);
            if (row < 0 || col < 0) return;
            var n = Rows[row].NodeInfo;
            if (n != null && (col == Tree.Column || col < Cols.Fixed)) { n.Expanded = !n.Expanded; Changed(); }
            if (row >= Rows.Fixed) Select(row, Math.Max(col, Cols.Fixed));
        }

        protected override void OnDoubleClick(EventArgs e)
        {
            base.OnDoubleClick(e);
            if (_row >= Rows.Fixed && _col >= Cols.Fixed) StartEditing(_row, _col);
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            var (row, col) = CellAt(e.Location);
            if (row == MouseRow && col == MouseCol) return;
            if (MouseRow >= 0 && MouseCol >= 0) MouseLeaveCell?.Invoke(this, new RowColEventArgs(MouseRow, MouseCol));
            MouseRow = row; MouseCol = col;
            if (row >= 0 && col >= 0) MouseEnterCell?.Invoke(this, new RowColEventArgs(row, col));
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            if (!_redraw) return;
            var g = e.Graphics;
            int bottom = 0;
            for (int r = 0; r < Rows.Count; r++)
            {
                if (Rows[r].HeightDisplay == 0) continue;
                for (int c = 0; c < Cols.Count; c++)
                {
                    if (Cols[c].WidthDisplay == 0) continue;
                    var rect = GetCellRect(r, c);
                    if (ExtendLastCol && c == Cols.Count - 1) rect.Width = Math.Max(rect.Width, ClientSize.Width - rect.X);
                    bottom = rect.Bottom;
                    if (!rect.IntersectsWith(e.ClipRectangle)) continue;
                    var style = GetCellStyleDisplay(r, c);
                    if (r == _row && (c == _col || SelectionMode == SelectionModeEnum.Row) && HighLight != HighLightEnum.Never) style = Styles.Highlight;
                    var text = GetDataDisplay(r, c);
                    var image = GetCellImage(r, c) ?? (c == Tree.Column ? Rows[r].NodeInfo?.Image : null);
                    if (DrawMode == DrawModeEnum.OwnerDraw && OwnerDrawCell != null)
                    {
                        var args = new OwnerDrawCellEventArgs(this, g, r, c, rect, style, text, image);
                        OwnerDrawCell(this, args);
                        if (args.Handled) continue;
                        style = args.Style; text = args.Text; image = args.Image;
                    }
                    DrawCellParts(g, r, c, rect, style, text, image, DrawCellFlags.All);
                }
            }
            for (int i = 0; i < Footers.Descriptions.Count; i++)
            {
                var y = bottom + i * Rows.DefaultSize;
                var text = string.Join("   ", Footers.Descriptions[i].Aggregates.Select(FooterText));
                TextRenderer.DrawText(g, text, Font, new Rectangle(AutoScrollPosition.X, y, Math.Max(ClientSize.Width, AutoScrollMinSize.Width), Rows.DefaultSize), ForeColor, TextFormatFlags.VerticalCenter);
            }
        }

        string FooterText(AggregateDefinition a)
        {
            int col = Cols.IndexOf(a.PropertyName);
            if (col < 0 || a.Aggregate == AggregateEnum.None) return a.Caption ?? "";
            var values = Enumerable.Range(Rows.Fixed, Rows.Count - Rows.Fixed).Where(r => Rows[r].NodeInfo == null).Select(r => GetData(r, col)).ToList();
            return string.Format(CultureInfo.CurrentCulture, a.Caption ?? "{0}", Aggregate(a.Aggregate, values));
        }

        internal void DrawCellParts(Graphics g, int row, int col, Rectangle rect, CellStyle style, string text, Image image, DrawCellFlags flags)
        {
            style = style ?? Styles.Normal;
            if ((flags & DrawCellFlags.Background) != 0)
                using (var b = new SolidBrush(style.BackColor.IsEmpty ? BackColor : style.BackColor)) g.FillRectangle(b, rect);
            if ((flags & DrawCellFlags.Border) != 0 && style.Border.Style != BorderStyleEnum.None)
                using (var p = new Pen(style.Border.Color, Math.Max(style.Border.Width, 1)))
                {
                    if (style.Border.Direction != BorderDirEnum.Vertical) g.DrawLine(p, rect.Left, rect.Bottom - 1, rect.Right - 1, rect.Bottom - 1);
                    if (style.Border.Direction != BorderDirEnum.Horizontal) g.DrawLine(p, rect.Right - 1, rect.Top, rect.Right - 1, rect.Bottom - 1);
                }
            if ((flags & DrawCellFlags.Content) == 0) return;
            var inner = rect;
            if (col == Tree.Column && Tree.Column >= 0)
            {
                var n = Rows[row].NodeInfo; int level = n?.Level + 1 ?? (ParentNodeOf(Rows[row])?.Level + 2 ?? 0);
                inner.X += level * Tree.Indent; inner.Width -= level * Tree.Indent;
                // Only the +/- symbols are drawn, and the Lines and ButtonBar flags are ignored.
                // The real grid draws tree lines.
                if (n != null && (Tree.Style & TreeStyleFlags.Symbols) != 0)
                    TextRenderer.DrawText(g, n.Expanded ? "-" : "+", Font, new Rectangle(inner.X - Tree.Indent, inner.Y, Tree.Indent, inner.Height), ForeColor);
            }
            // The image always sits at the left and is vertically centered, whatever ImageAlign
            // says. The real grid places it by ImageAlign.
            if (image != null)
            {
                g.DrawImage(image, inner.X + 1, inner.Y + Math.Max(0, (inner.Height - image.Height) / 2), Math.Min(image.Width, inner.Width), Math.Min(image.Height, inner.Height));
                inner.X += image.Width + 2; inner.Width -= image.Width + 2;
            }
            var align = style.TextAlign;
            if (row < Rows.Fixed) align = Cols[col].TextAlignFixed;
            else if (align == TextAlignEnum.GeneralCenter && Cols[col].TextAlign != TextAlignEnum.GeneralCenter) align = Cols[col].TextAlign;
            // The style's WordWrap is not applied, so text stays on one line and is cut with an
            // ellipsis. The real grid wraps it.
            TextRenderer.DrawText(g, text, style.Font ?? Font, inner, style.ForeColor.IsEmpty ? ForeColor : style.ForeColor, Flags(align, GetData(row, col)));
        }

        static TextFormatFlags Flags(TextAlignEnum align, object value)
        {
            var f = TextFormatFlags.EndEllipsis | TextFormatFlags.NoPrefix;
            var name = align.ToString();
            if (name.StartsWith("Center")) f |= TextFormatFlags.HorizontalCenter;
            else if (name.StartsWith("Right") || (name.StartsWith("General") && value != null && (value is decimal || value is double || value is int || value is float || value is long))) f |= TextFormatFlags.Right;
            if (name.EndsWith("Center")) f |= TextFormatFlags.VerticalCenter;
            else if (name.EndsWith("Bottom")) f |= TextFormatFlags.Bottom;
            return f;
        }
    }

    public enum ShowButtonsEnum { WithFocus, Always, Never }
}
