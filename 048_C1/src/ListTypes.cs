using System.Windows.Forms;

/// <summary>
/// Themed part state of a button, header or check box; the values are the theme's state numbers
/// (normal 1, hot 2, pressed 3, disabled 4), so they are passed to the renderer as they are.
/// </summary>
internal enum ButtonDrawState
{
	Normal = 1,
	Hot = 2,
	Pressed = 3,
	Disabled = 4,
	Selected = 5,
	Current = 6,
}

/// <summary>Part of a split that a dragged column is over.</summary>
internal enum DragDropTarget
{
	None,
	Header,
	Footer,
	/// <summary>The button inside a cell.</summary>
	Cell,
}

/// <summary>What a press on a split's edge starts: resizing the split, or inserting a new one.</summary>
internal enum SplitHitKind
{
	Drag,
	Insert,
}

/// <summary>Options of a drop-down container.</summary>
[System.Flags]
internal enum DropDownFlags
{
	None = 0,
	Sizable = 1,
	ActivatesOwner = 2,
}

/// <summary>Where the list keeps its rows when it scrolls to a row.</summary>
internal enum ScrollAnchor
{
	Top,
}

/// <summary>The drag that the list's frame is doing with the mouse.</summary>
internal enum DragMode
{
	None,
	ColumnResize,
	RowResize,
	SplitResize,
	HorizontalSplit,
	VerticalSplit,
	HorizontalSplitter,
	VerticalSplitter,
	VScrollDragging,
	/// <summary>A view's column edge is pressed; the resize starts once the mouse moves.</summary>
	ColumnResizePending,
	ColumnMove,
	/// <summary>A view's column header is pressed; the move starts once the mouse leaves the drag bounds.</summary>
	ColumnMovePending,
	/// <summary>A view's cell is pressed; a range selection starts once the mouse leaves the drag bounds.</summary>
	SelectPending,
	CellSelecting,
	RowSelecting,
}

/// <summary>
/// A window that sees the messages of a window it hooks: PrefilterMsg returns true when it handled
/// the message, else HandleMsg passes it on.
/// </summary>
internal interface IComboBoxHost
{
	bool PrefilterMsg(ref Message m);
	void HandleMsg(ref Message m);
}

/// <summary>A control painted through a back buffer so it does not flicker.</summary>
internal class BufferedControl : Control
{
	internal BufferedControl()
	{
		SetStyle(ControlStyles.OptimizedDoubleBuffer | ControlStyles.AllPaintingInWmPaint | ControlStyles.UserPaint, true);
	}
}

/// <summary>Handles a change of a cell's border settings.</summary>
internal delegate void BorderChangedHandler(object sender, System.EventArgs e);

/// <summary>The header or footer button of a column that is held down; a means none is held.</summary>
internal enum PressedButtonKind
{
	a,
	b,
	c,
}

/// <summary>How a view marks its current cell or row (a: a dotted rectangle round the cell, h: round the
/// whole row, b: a plain rectangle, e and Highlight2: the row highlighted, c: only the current cell
/// highlighted, g: as a, except in a quick-edit column).</summary>
internal enum FocusRectMode
{
	a,
	b,
	c,
	e,
	g,
	h,
	Highlight2,
}

/// <summary>Keys of the images in a frame's ImageTable and LoadedImageKeys and of the shared
/// cursors in Frame.CursorCache.</summary>
internal enum ImageKeys
{
	Open,
	Close,
	RowModified,
	RowNew,
	RowSelected,
	RowCurrent,
	RowCurrentModified,
	RowCurrentNew,
	ColumnMove,
	ColSelect,
	RowSelect,
	ColSizeHorz,
	ColSizeHorzDown,
	InsertRight,
	InsertBottom,
	SortDesc,
	SortAsc,
	ScrollBarThumb,
	ScrollBarButton,
}

/// <summary>How a click on a row of a list chooses that row.</summary>
internal enum DropDownOptionEnum
{
	/// <summary>A click chooses the row.</summary>
	SetByClick,
	/// <summary>A click leaves the chosen row as it is.</summary>
	None,
}
