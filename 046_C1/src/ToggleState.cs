/// <summary>
/// Kind of a cell style rule: a plain flag rule (Cell) or a rule that also matches the cell text (Text).
/// </summary>
enum ToggleState
{
	Cell,
	
	Text
}
