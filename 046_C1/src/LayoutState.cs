/// <summary>
/// Half of a rectangle: the top or the bottom half.
/// </summary>
enum LayoutState
{
	TopHalf,
	
	BottomHalf
}
