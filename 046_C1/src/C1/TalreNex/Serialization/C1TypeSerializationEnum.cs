namespace C1.TalreNex.Serialization
{
	/// <summary>
	/// How the type of a serialized value is written: Default writes the type name where the value's
	/// type differs from the declared one, None never writes it, Content writes the value's content only.
	/// </summary>
	public enum C1TypeSerializationEnum
	{
		Default,
		None,
		Content,
	}
}
