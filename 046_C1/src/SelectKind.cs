/// <summary>
/// Area of the grid that was hit: none, a row, the header or footer, a column header or footer.
/// </summary>
enum SelectKind
{
	None,
	
	Row,
	
	Header,
	
	Footer,
	
	ColumnHeader,
	
	ColumnFooter
}
