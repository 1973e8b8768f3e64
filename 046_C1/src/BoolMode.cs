/// <summary>
/// Two-value mode selector; Editor2 and Calculated take the implicit values 0 and 1.
/// </summary>
enum BoolMode
{
	Editor2,
	
	Calculated
}
