/// <summary>
/// Drawing state of a button or glyph.
/// </summary>
enum LicenseLevel
{
	Normal,
	
	Hot,
	
	Pressed,
	
	Disabled
}
