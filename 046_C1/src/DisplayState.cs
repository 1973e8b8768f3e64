/// <summary>
/// The display state. None is the default value, 0.
/// </summary>
enum DisplayState
{
	None,
	
	Normal,
	
	Highlighted
}
