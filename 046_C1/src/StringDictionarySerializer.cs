/*
 * Lists a Dictionary's entries as serializable key/value items and copies them back.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

[ClassSerialization(true)]
internal class StringDictionarySerializer : List<StringDictionaryItemSerializer>
{
	public StringDictionarySerializer()
	{
	}

	public StringDictionarySerializer(Dictionary<string, string> dictionary)
	{
		foreach (KeyValuePair<string, string> kvp in dictionary)
		{
			this.Add(new StringDictionaryItemSerializer(kvp.Key, kvp.Value));
		}
	}

	/// <summary>
	/// The target is cleared first so it ends up holding exactly these items; a duplicate or null
	/// key makes Dictionary.Add throw partway through.
	/// </summary>
	public void CopyToDictionary(Dictionary<string, string> dictionary)
	{
		dictionary.Clear();

		foreach (StringDictionaryItemSerializer kvp in this)
		{
			dictionary.Add(kvp.Key, kvp.Value);
		}
	}
}
