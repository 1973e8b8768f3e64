/// <summary>
/// Sixteen interaction modes; Idle comes first, so it is 0 and the default value.
/// </summary>
internal enum ModeKind
{
	Idle,
	
	ColumnMove,
	
	ColumnSplit,
	
	RowSplit,
	
	Selecting,
	
	CellRangeSelect,
	
	ColumnDrag,
	
	ColumnDragPending,
	
	ColumnSizing,
	
	Dragging,
	
	HeaderDrag,
	
	Pending,
	
	RangeSelect,
	
	RangeSelecting,
	
	Ready,
	
	SelectPending
}
