/// <summary>
/// The view state. Split marks a view divided into parts.
/// </summary>
enum ViewState
{
	None,
	
	Normal,
	
	Split
}
