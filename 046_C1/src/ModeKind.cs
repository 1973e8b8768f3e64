/// <summary>
/// The current interaction mode. Idle is 0, the default.
/// </summary>
internal enum ModeKind
{
	Idle = 0,
	
	ColumnMove = 1,
	
	ColumnSplit = 2,
	
	RowSplit = 3,
	
	ColumnSize = 4,
	
	RowSize = 5,
	
	RowMove = 6,
	
	Selecting = 7
}
