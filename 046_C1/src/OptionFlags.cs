/// <summary>
/// Visual state of a themed element; keys of the palette's colour scheme table.
/// </summary>
enum OptionFlags
{
	Normal,
	
	Inactive,
	
	Highlighted,
	
	Hot,
	
	Pressed,
	
	PressedHot,
	
	Checked
}
