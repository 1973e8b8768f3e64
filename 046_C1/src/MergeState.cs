/// <summary>
/// Merge modes. None is the default value, 0.
/// </summary>
enum MergeState
{
	None,
	
	Restricted,
	
	Free
}
