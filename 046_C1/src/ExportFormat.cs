/// <summary>
/// Part of the grid a cell belongs to (none, heading, footer, record selector, button).
/// </summary>
enum ExportFormat
{
	None,
	
	Heading,
	
	Footer,
	
	RecordSelector,
	
	Button
}
