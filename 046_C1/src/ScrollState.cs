/// <summary>
/// Scroll directions. Both means horizontal and vertical together.
/// </summary>
enum ScrollState
{
	None,
	
	Horizontal,
	
	Vertical,
	
	Both
}
