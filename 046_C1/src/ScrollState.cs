/// <summary>
/// A corner of a rectangle.
/// </summary>
enum ScrollState
{
	TopLeft,
	
	TopRight,
	
	BottomLeft,
	
	BottomRight
}
