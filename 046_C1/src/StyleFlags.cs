using System;

/// <summary>
/// The numeric values are stored and compared, so they must stay as they are.
/// </summary>
[Flags()]
enum StyleFlags
{
	None = 0,
	
	Normal = 1,
	
	Hot = 2,
	
	Pressed = 3,
	
	Disabled = 4
}
