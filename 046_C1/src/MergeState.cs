/// <summary>
/// Shape of a corner: square, round or bevelled.
/// </summary>
enum MergeState
{
	Square,
	
	Round,
	
	Bevel
}
