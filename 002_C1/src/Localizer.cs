/*
 * Forwards four string tables and the current culture's name, such as "en-US", to the per-culture
 * loading method, which leaves the tables unchanged.
 */
using System.Collections;
using System.Globalization;

internal class Localizer
{
	internal static void LoadStrings(Hashtable firstTable, Hashtable secondTable, Hashtable thirdTable, Hashtable fourthTable)
	{
		LoadStringsForCulture(firstTable, secondTable, thirdTable, fourthTable, CultureInfo.CurrentCulture.Name);
	}

	internal static void LoadStringsForCulture(Hashtable firstTable, Hashtable secondTable, Hashtable thirdTable, Hashtable fourthTable, string cultureName)
	{
	}

	public Localizer()
	{
	}
}
