/// <summary>
/// Selection modes. None is 0, the default.
/// </summary>
enum SelectKind
{
	None,
	
	Single,
	
	Multiple
}
