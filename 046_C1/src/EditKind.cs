/// <summary>
/// Five kinds whose values 0 to 4 are set explicitly in declaration order.
/// </summary>
internal enum EditKind
{
	ColumnMove = 0,
	
	ColumnSelect = 1,
	
	ColumnSize = 2,
	
	ColumnSizeDown = 3,
	
	RowSelect = 4
}
