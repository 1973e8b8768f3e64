using System;

/// <summary>
/// Converts the types of serialized members to and from the names written in the XML.
/// </summary>
internal interface ITypeSerializer
{
	string TypeToString(object o);
	Type StringToType(string s);
}

/// <summary>
/// Checks an object before it is written and after it is read back.
/// </summary>
internal interface IValidatable
{
	void Validate();
}
