/// <summary>
/// There is no zero member, so default(LicenseLevel) is not a named level.
/// </summary>
enum LicenseLevel
{
	Level1 = 1,
	
	Level2 = 2,
	
	Level3 = 3,
	
	Level4 = 4,
	
	Level5 = 5
}
