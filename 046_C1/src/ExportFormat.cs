/// <summary>
/// Export formats. Html is 0, the default.
/// </summary>
enum ExportFormat
{
	Html,
	
	Pdf,
	
	Rtf,
	
	Xls,
	
	Csv
}
