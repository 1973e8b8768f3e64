/// <summary>
/// Filter comparison modes. LogicalOperation is 0, the default.
/// </summary>
enum EditMode
{
	LogicalOperation,
	
	StartsWith,
	
	EndsWith,
	
	Contains,
	
	DoesNotContain,
	
	DoesNotStartWith,
	
	DoesNotEndWith,
	
	EqualTo,
	
	NotEqualTo,
	
	Like
}
