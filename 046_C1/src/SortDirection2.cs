/// <summary>
/// Sort directions. None is 0, the default.
/// </summary>
enum SortDirection2
{
	None,
	
	Ascending,
	
	Descending
}
