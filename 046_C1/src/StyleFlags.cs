/// <summary>
/// Visual state of a themed panel; keys of the palette's panel table.
/// </summary>
enum StyleFlags
{
	Normal,
	
	Focused,
	
	Default,
	
	Hot,
	
	Pressed
}
