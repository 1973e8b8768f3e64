/// <summary>
/// Sort state: none, ascending, descending or custom; None is 0, the default.
/// </summary>
enum SortState
{
	None,
	
	Ascending,
	
	Descending,
	
	Custom
}
