/// <summary>
/// Type code of a value written to a binary text file.
/// </summary>
enum EditMode
{
	Boolean,
	
	Byte,
	
	Bytes,
	
	Char,
	
	Chars,
	
	Double,
	
	Int16,
	
	Int32,
	
	Int64,
	
	Single
}
