/// <summary>
/// Result of opening a file.
/// </summary>
enum SortDirection2
{
	Success,
	
	FileNotFound,
	
	FileLocked
}
