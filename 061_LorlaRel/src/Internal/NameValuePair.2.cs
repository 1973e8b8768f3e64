/*
 * Pairs a name string with a value string; either may be null.
 */
namespace Internal {
	internal struct NameValuePair
	{
		internal string Name;
		internal string Value;
	}
}
