/// <summary>
/// Layout progress: None, then Pending, then Done.
/// </summary>
enum LayoutState
{
	None,
	
	Pending,
	
	Done
}
