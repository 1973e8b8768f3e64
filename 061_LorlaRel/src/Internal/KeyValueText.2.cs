/*
 * Pairs a key string with a value string; either may be null.
 */
namespace Internal {
	internal struct KeyValueText
	{
		internal string Key;
		internal string Value;
	}
}
