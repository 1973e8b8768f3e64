/// <summary>
/// Item state: none, normal, selected or disabled, implicitly numbered 0 to 3.
/// </summary>
enum ItemState
{
	None,
	
	Normal,
	
	Selected,
	
	Disabled
}
