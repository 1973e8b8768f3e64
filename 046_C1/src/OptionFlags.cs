using System;

/// <summary>
/// The numeric values are stored and compared, so changing any value changes stored option sets.
/// </summary>
[Flags()]
enum OptionFlags
{
	None = 0,
	
	Option1 = 1,
	
	Option2 = 2,
	
	Option3 = 3,
	
	Option4 = 4,
	
	Option5 = 5,
	
	Option6 = 6
}
