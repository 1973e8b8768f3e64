/// <summary>
/// Turns a list sort description collection into readable text. Each entry becomes its property
/// name, with " Desc" added for descending order, and entries are joined by ", ", e.g. "Name, Age
/// Desc"; an empty collection gives an empty string.
/// </summary>
internal static class SortDescriptionFormatter
{
	public static string Format(System.ComponentModel.ListSortDescriptionCollection listSortDescriptionCollection)
	{
		string result = "";

		foreach (System.ComponentModel.ListSortDescription col in listSortDescriptionCollection)
		{
			if (result != "")
				result += ", ";
			result += FormatDescription(col);
		}

		return result;
	}

	public static string FormatDescription(System.ComponentModel.ListSortDescription listSortDescription)
	{

		string result = listSortDescription.PropertyDescriptor.Name;
		if (listSortDescription.SortDirection == System.ComponentModel.ListSortDirection.Descending)
			result += " Desc";
		return result;
	}
}
