/// <summary>
/// A two-state toggle. Off is 0, the default.
/// </summary>
enum ToggleState
{
	Off,
	
	On
}
