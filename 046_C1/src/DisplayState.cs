/// <summary>
/// State of a licence.
/// </summary>
enum DisplayState
{
	Invalid,
	
	Licensed,
	
	TrialExpired
}
