/// <summary>
/// Normal, hot or pressed drawing state, implicitly numbered 0, 1 and 2.
/// </summary>
enum DrawState
{
	Normal,
	
	Hot,
	
	Pressed
}
