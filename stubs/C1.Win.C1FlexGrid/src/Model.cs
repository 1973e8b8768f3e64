// Stand-in for the vendor's C1.Win.C1FlexGrid assembly: the grid's rows, columns, styles, ranges, nodes and
// footers as plain objects (written from what the parts call); C1FlexGrid.cs draws and edits them.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Linq;

namespace C1.Win.C1FlexGrid
{
    public enum AggregateEnum { None, Clear, Sum, Percent, Count, Average, Max, Min, Std, Var, StdPop, VarPop }
    public enum AllowDraggingEnum { None, Columns, Rows, Both }
    public enum AllowMergingEnum { None, Free, RestrictRows, RestrictCols, RestrictAll, Fixed, Spill, Nodes, Custom }
    public enum AllowResizingEnum { None, Columns, Rows, Both, ColumnsUniform, RowsUniform, BothUniform }
    public enum AllowSortingEnum { None, SingleColumn, MultiColumn }
    public enum AutoSearchEnum { None, FromTop, FromCursor, MatchPart }
    public enum BorderDirEnum { Both, Horizontal, Vertical }
    public enum BorderStyleEnum { None, Flat, Double, Raised, Inset, Groove, Fillet, Dotted, Dot, DashedLine, FixedSingle, Rounded, Solid, Thick }
    public enum CellStyleEnum { Normal, Alternate, Fixed, Highlight, Focus, Editor, Search, Frozen, NewRow, EmptyArea, SelectedColumnHeader, SelectedRowHeader, GrandTotal, Subtotal0, Subtotal1, Subtotal2, Subtotal3, Subtotal4, Subtotal5, FilterEditor, FirstCustomStyle, GroupHeader, Footer }
    [Flags] public enum ClearFlags { Content = 1, Style = 2, UserData = 4, All = 7 }
    public enum ColumnPickerSearchMode { None, StartsWith, Contains }
    [Flags] public enum DrawCellFlags { Background = 1, Border = 2, Content = 4, All = 7 }
    public enum DrawModeEnum { Normal, OwnerDraw }
    public enum FocusRectEnum { None, Light, Heavy, Solid, Inset, Raised }
    public enum HighLightEnum { Never, Always, WithFocus }
    public enum ImageAlignEnum { LeftTop, LeftCenter, LeftBottom, CenterTop, CenterCenter, CenterBottom, RightTop, RightCenter, RightBottom, Scale, Stretch, Tile, Hide, TileStretch }
    [Flags] public enum ScrollFlags { None = 0, DelayedScroll = 1, AlwaysVisible = 2, ScrollByRowColumn = 4 }
    public enum SelectionModeEnum { Default, Cell, CellRange, Row, RowRange, Column, ColumnRange, ListBox, MultiRange }
    public enum ShowSortPositionEnum { None, Auto, Both }
    public enum ShowThemedHeadersEnum { None, Columns, Rows, Both, Default }
    public enum TextAlignEnum { LeftTop, LeftCenter, LeftBottom, CenterTop, CenterCenter, CenterBottom, RightTop, RightCenter, RightBottom, GeneralTop, GeneralCenter, GeneralBottom }
    [Flags] public enum TreeStyleFlags { None = 0, Lines = 1, Symbols = 2, ButtonBar = 4, Leaf = 8, Complete = 3, Simple = 3 }

    /// <summary>The line under or beside a cell.</summary>
    public class CellBorder
    {
        public BorderStyleEnum Style { get; set; } = BorderStyleEnum.Flat;
        public Color Color { get; set; } = SystemColors.ControlDark;
        public int Width { get; set; } = 1;
        public BorderDirEnum Direction { get; set; }
    }

    /// <summary>How a cell looks; a style left unset takes the grid's normal style.</summary>
    public class CellStyle
    {
        internal CellStyle(string name) { Name = name; }
        public string Name { get; }
        public Color BackColor { get; set; } = Color.Empty;
        public Color ForeColor { get; set; } = Color.Empty;
        public Font Font { get; set; }
        public CellBorder Border { get; } = new CellBorder();
        public IDictionary DataMap { get; set; }
        public Type DataType { get; set; }
        public string Format { get; set; }
        public TextAlignEnum TextAlign { get; set; } = TextAlignEnum.GeneralCenter;
        public ImageAlignEnum ImageAlign { get; set; } = ImageAlignEnum.LeftCenter;
        public bool WordWrap { get; set; }
    }

    /// <summary>The grid's named styles.</summary>
    public class CellStyleCollection : IEnumerable<CellStyle>
    {
        readonly List<CellStyle> _styles = new List<CellStyle>();
        internal CellStyleCollection() { AddBuiltIn(); }
        void AddBuiltIn()
        {
            foreach (CellStyleEnum e in Enum.GetValues(typeof(CellStyleEnum)))
                if (e != CellStyleEnum.FirstCustomStyle) _styles.Add(new CellStyle(e.ToString()));
            this[CellStyleEnum.Fixed].BackColor = SystemColors.Control;
            this[CellStyleEnum.Highlight].BackColor = SystemColors.Highlight;
            this[CellStyleEnum.Highlight].ForeColor = SystemColors.HighlightText;
        }
        public CellStyle Add(string name)
        {
            if (Contains(name)) throw new ArgumentException("A style named " + name + " already exists.");
            var s = new CellStyle(name); _styles.Add(s); return s;
        }
        public CellStyle Add(string name, CellStyle basedOn)
        {
            var s = Add(name);
            s.BackColor = basedOn.BackColor; s.ForeColor = basedOn.ForeColor; s.Font = basedOn.Font; s.DataMap = basedOn.DataMap;
            s.DataType = basedOn.DataType; s.Format = basedOn.Format; s.TextAlign = basedOn.TextAlign; s.ImageAlign = basedOn.ImageAlign;
            return s;
        }
        public bool Contains(string name) => _styles.Any(s => s.Name == name);
        public void Clear() { _styles.Clear(); AddBuiltIn(); }
        public int Count => _styles.Count;
        public CellStyle this[string name] => _styles.FirstOrDefault(s => s.Name == name);
        public CellStyle this[CellStyleEnum style] => this[style.ToString()];
        public CellStyle Normal => this[CellStyleEnum.Normal];
        public CellStyle Fixed => this[CellStyleEnum.Fixed];
        public CellStyle Highlight => this[CellStyleEnum.Highlight];
        public CellStyle Footer => this[CellStyleEnum.Footer];
        public IEnumerator<CellStyle> GetEnumerator() => _styles.GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    /// <summary>What rows and columns share.</summary>
    public abstract class RowCol
    {
        internal C1FlexGrid Grid;
        public bool Visible { get; set; } = true;
        public bool AllowEditing { get; set; } = true;
        public bool AllowMerging { get; set; }
        public CellStyle Style { get; set; }
        public object UserData { get; set; }
        public abstract int Index { get; }
        public CellStyle StyleNew => Style ?? (Style = Grid.Styles.Add(GetType().Name + "_" + Guid.NewGuid().ToString("N")));
    }

    public class Column : RowCol
    {
        public string Name { get; set; }
        public string Caption { get; set; }
        public int Width { get; set; } = -1;
        public int WidthDisplay => Visible ? (Width < 0 ? Grid?.Cols.DefaultSize ?? 75 : Width) : 0;
        public Type DataType { get; set; }
        public string Format { get; set; }
        public TextAlignEnum TextAlign { get; set; } = TextAlignEnum.GeneralCenter;
        public TextAlignEnum TextAlignFixed { get; set; } = TextAlignEnum.CenterCenter;
        public CellStyle StyleFixed { get; set; }
        public IDictionary DataMap { get; set; }
        public ImageAlignEnum ImageAlign { get; set; } = ImageAlignEnum.LeftCenter;
        public override int Index => Grid == null ? -1 : Grid.Cols.IndexOf(this);
        public int SafeIndex => Index;
        /// <summary>The data held in this column by a row.</summary>
        public object this[int row] { get => Grid.GetData(row, Index); set => Grid.SetData(row, Index, value); }
    }

    public class Row : RowCol
    {
        internal readonly Dictionary<Column, object> Data = new Dictionary<Column, object>();
        internal readonly Dictionary<Column, Image> Images = new Dictionary<Column, Image>();
        internal readonly Dictionary<Column, CellStyle> Styles = new Dictionary<Column, CellStyle>();
        internal Node NodeInfo;
        public int Height { get; set; } = -1;
        public int HeightDisplay => Visible && (NodeInfo == null || ParentCollapsed() == false) ? (Height < 0 ? Grid.Rows.DefaultSize : Height) : 0;
        public string Caption { get => Grid.GetDataDisplay(Index, 0); set => Grid.SetData(Index, 0, value); }
        public object DataSource { get; internal set; }
        public override int Index => Grid == null ? -1 : Grid.Rows.IndexOf(this);
        public bool IsNode { get => NodeInfo != null; set => NodeInfo = value ? NodeInfo ?? new Node(this) : null; }
        public Node Node => NodeInfo ?? (Grid.Rows.IndexOf(this) >= 0 ? Grid.ParentNodeOf(this) : null);
        public object this[int col] { get => Grid.GetData(Index, col); set => Grid.SetData(Index, col, value); }
        public object this[string col] { get => Grid.GetData(Index, Grid.Cols[col].Index); set => Grid.SetData(Index, Grid.Cols[col].Index, value); }
        /// <summary>Moves this row to another index.</summary>
        public void Move(int indexNew) { Grid.Rows.MoveTo(this, indexNew); }
        internal bool ParentCollapsed()
        {
            // A row is hidden when a node above it with a lower level is collapsed.
            int level = NodeInfo?.Level ?? int.MaxValue;
            for (int i = Index - 1; i >= Grid.Rows.Fixed; i--)
            {
                var n = Grid.Rows[i].NodeInfo;
                if (n == null || n.Level >= level) continue;
                if (!n.Expanded) return true;
                level = n.Level;
            }
            return false;
        }
    }

    /// <summary>The outline part of a row that stands for a group.</summary>
    public class Node
    {
        internal Node(Row row) { Row = row; }
        public Row Row { get; }
        public int Level { get; set; }
        public object Key { get; set; }
        public Image Image { get; set; }
        public bool Expanded { get; set; } = true;
        public bool Collapsed { get => !Expanded; set => Expanded = !value; }
        public object Data
        {
            get => Row.Grid.GetData(Row.Index, Math.Max(Row.Grid.Tree.Column, 0));
            set => Row.Grid.SetData(Row.Index, Math.Max(Row.Grid.Tree.Column, 0), value);
        }
        public void Select() { Row.Grid.Select(Row.Index, Math.Max(Row.Grid.Tree.Column, 0)); }
    }

    /// <summary>The outline settings of the grid.</summary>
    public class GridTree
    {
        readonly C1FlexGrid _grid;
        internal GridTree(C1FlexGrid grid) { _grid = grid; }
        public int Column { get; set; } = -1;
        public TreeStyleFlags Style { get; set; } = TreeStyleFlags.Complete;
        public int Indent { get; set; } = 16;
        /// <summary>Expands the nodes up to the given level and collapses the deeper ones.</summary>
        public void Show(int level)
        {
            foreach (var r in _grid.Rows)
                if (r.NodeInfo != null) r.NodeInfo.Expanded = r.NodeInfo.Level < level;
            _grid.Invalidate();
        }
    }

    public abstract class RowColCollection<T> : IEnumerable<T> where T : RowCol
    {
        internal readonly List<T> Items = new List<T>();
        internal readonly C1FlexGrid Grid;
        internal RowColCollection(C1FlexGrid grid) { Grid = grid; }
        protected abstract T Create();
        public int Fixed { get; set; }
        /// <summary>
        /// Only stored: frozen rows and columns scroll with the rest here, while the real grid
        /// keeps them in view.
        /// </summary>
        public int Frozen { get; set; }
        public int DefaultSize { get; set; }
        public int Count
        {
            get => Items.Count;
            set
            {
                while (Items.Count > value) Items.RemoveAt(Items.Count - 1);
                while (Items.Count < value) Items.Add(Create());
                Grid.Changed();
            }
        }
        public T this[int index] => Items[index];
        public int IndexOf(T item) => Items.IndexOf(item);
        public T Add() { var t = Create(); Items.Add(t); Grid.Changed(); return t; }
        public T Insert(int index) { var t = Create(); Items.Insert(index, t); Grid.Changed(); return t; }
        public void Remove(int index) { Items.RemoveAt(index); Grid.Changed(); }
        public void RemoveRange(int index, int count) { Items.RemoveRange(index, count); Grid.Changed(); }
        internal void MoveTo(T item, int index) { Items.Remove(item); Items.Insert(index, item); Grid.Changed(); }
        public IEnumerator<T> GetEnumerator() => Items.GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    public class RowCollection : RowColCollection<Row>
    {
        internal RowCollection(C1FlexGrid grid) : base(grid) { DefaultSize = 20; Fixed = 1; }
        protected override Row Create() => new Row { Grid = Grid };
        /// <summary>Removes the data rows, keeping the fixed ones.</summary>
        public void Clear() => Count = Fixed;
    }

    public class ColumnCollection : RowColCollection<Column>
    {
        internal ColumnCollection(C1FlexGrid grid) : base(grid) { DefaultSize = 75; Fixed = 1; }
        protected override Column Create() => new Column { Grid = Grid };
        public Column this[string name] => Items.FirstOrDefault(c => c.Name == name);
        public bool Contains(string name) => Items.Any(c => c.Name == name);
        public int IndexOf(string name) => Items.FindIndex(c => c.Name == name);
    }

    /// <summary>A block of cells.</summary>
    public struct CellRange
    {
        internal C1FlexGrid Grid;
        public int r1, c1, r2, c2;
        internal CellRange(C1FlexGrid grid, int row1, int col1, int row2, int col2)
        {
            Grid = grid; r1 = Math.Min(row1, row2); r2 = Math.Max(row1, row2); c1 = Math.Min(col1, col2); c2 = Math.Max(col1, col2);
        }
        public int TopRow => r1;
        public int LeftCol => c1;
        public int BottomRow => r2;
        public int RightCol => c2;
        public bool IsValid => Grid != null && r1 >= 0 && c1 >= 0 && r2 < Grid.Rows.Count && c2 < Grid.Cols.Count;
        IEnumerable<(int r, int c)> Cells()
        {
            for (int r = r1; r <= r2; r++) for (int c = c1; c <= c2; c++) yield return (r, c);
        }
        /// <summary>The top-left cell's data; setting it sets every cell of the range.</summary>
        public object Data
        {
            get => Grid.GetData(r1, c1);
            set { var g = Grid; var v = value; foreach (var (r, c) in Cells()) g.SetData(r, c, v); }
        }
        public Image Image
        {
            get => Grid.GetCellImage(r1, c1);
            set { var g = Grid; var v = value; foreach (var (r, c) in Cells()) g.SetCellImage(r, c, v); }
        }
        public CellStyle Style
        {
            get => Grid.GetCellStyle(r1, c1);
            set { var g = Grid; var v = value; foreach (var (r, c) in Cells()) g.SetCellStyle(r, c, v); }
        }
        /// <summary>The range's text: cells split by tabs, rows by new lines.</summary>
        public string Clip
        {
            get
            {
                var g = Grid; var r0 = r1; var r9 = r2; var a = c1; var b = c2;
                return string.Join("\r\n", Enumerable.Range(r0, r9 - r0 + 1).Select(r =>
                    string.Join("\t", Enumerable.Range(a, b - a + 1).Select(c => g.GetDataDisplay(r, c)))));
            }
            set
            {
                var lines = (value ?? "").Split(new[] { "\r\n", "\n" }, StringSplitOptions.None);
                for (int i = 0; i < lines.Length && r1 + i <= r2; i++)
                {
                    var cells = lines[i].Split('\t');
                    for (int j = 0; j < cells.Length && c1 + j <= c2; j++) Grid.SetData(r1 + i, c1 + j, cells[j]);
                }
            }
        }
        public void Clear() => Clear(ClearFlags.All);
        public void Clear(ClearFlags flags)
        {
            foreach (var (r, c) in Cells())
            {
                var row = Grid.Rows[r]; var col = Grid.Cols[c];
                if ((flags & ClearFlags.Content) != 0) { row.Data.Remove(col); row.Images.Remove(col); }
                // ClearFlags.UserData clears nothing here, while the real grid clears the cells'
                // user data with it.
                if ((flags & ClearFlags.Style) != 0) row.Styles.Remove(col);
            }
            Grid.Invalidate();
        }
    }

    /// <summary>One total shown in the footer: the aggregate of the column named PropertyName.</summary>
    public class AggregateDefinition
    {
        public string PropertyName { get; set; }
        public string Caption { get; set; }
        public AggregateEnum Aggregate { get; set; }
    }

    public class FooterDescription
    {
        public List<AggregateDefinition> Aggregates { get; } = new List<AggregateDefinition>();
        public string Caption { get; set; }
    }

    public class GridFooters
    {
        public List<FooterDescription> Descriptions { get; } = new List<FooterDescription>();
        public bool Fixed { get; set; }
    }

    public class ColumnPickerInfo
    {
        public bool ShowToolButton { get; set; }
        public bool ShowColumnMenuItem { get; set; }
        public ColumnPickerSearchMode SearchMode { get; set; }
    }

    public class RowColEventArgs : EventArgs
    {
        public RowColEventArgs(int row, int col) { Row = row; Col = col; }
        public int Row { get; }
        public int Col { get; }
        public bool Cancel { get; set; }
    }
    public delegate void RowColEventHandler(object sender, RowColEventArgs e);

    public class OwnerDrawCellEventArgs : EventArgs
    {
        readonly C1FlexGrid _grid;
        internal OwnerDrawCellEventArgs(C1FlexGrid grid, Graphics g, int row, int col, Rectangle bounds, CellStyle style, string text, Image image)
        {
            _grid = grid; Graphics = g; Row = row; Col = col; Bounds = bounds; Style = style; Text = text; Image = image;
        }
        public Graphics Graphics { get; }
        public int Row { get; }
        public int Col { get; }
        public Rectangle Bounds { get; }
        public CellStyle Style { get; set; }
        public string Text { get; set; }
        public Image Image { get; set; }
        public bool Handled { get; set; }
        /// <summary>Draws the chosen parts of the cell now (the grid draws nothing more when Handled is set).</summary>
        public void DrawCell(DrawCellFlags flags) { _grid.DrawCellParts(Graphics, Row, Col, Bounds, Style, Text, Image, flags); }
        public void DrawCell() => DrawCell(DrawCellFlags.All);
    }
    public delegate void OwnerDrawCellEventHandler(object sender, OwnerDrawCellEventArgs e);

    static class Fmt
    {
        internal static string Text(object value, string format)
        {
            if (value == null || value == DBNull.Value) return "";
            if (!string.IsNullOrEmpty(format) && value is IFormattable f) return f.ToString(format, CultureInfo.CurrentCulture);
            return Convert.ToString(value, CultureInfo.CurrentCulture);
        }
    }
}

namespace C1.Win.C1FlexGrid.Util.BaseControls
{
    public enum BorderStyleEnum { None, FixedSingle, Fixed3D, Light3D, XpThemes }
}
