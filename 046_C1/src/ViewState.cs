/// <summary>
/// Office colour scheme of the grid (blue, silver or graphite).
/// </summary>
enum ViewState
{
	Blue,
	
	Silver,
	
	Graphite
}
