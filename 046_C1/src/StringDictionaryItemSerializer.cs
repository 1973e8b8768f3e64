/*
 * Holds one dictionary entry as Key and Value XML attributes on private fields. The parameterless
 * constructor leaves both null, and the pair constructor is used when a dictionary is copied out.
 */
using System.Xml.Serialization;

[ClassSerialization(true)]
internal class StringDictionaryItemSerializer
{
	#region Properties & member fields

	[XmlAttribute("Key")]
	private string _key;

	[XmlAttribute("Value")]
	private string _value;

	#endregion Properties & member fields

	#region Constructors & destructors

	public StringDictionaryItemSerializer()
	{
	}

	public StringDictionaryItemSerializer(string key, string value)
	{
		this._key = key;
		this._value = value;
	}

	#endregion Constructors & destructors

	#region Public Members

	public string Key
	{
		get { return this._key; }
		set { this._key = value; }
	}

	public string Value
	{
		get { return this._value; }
		set { this._value = value; }
	}

	#endregion Public Members
}
