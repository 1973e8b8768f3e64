using System;

/// <summary>
/// An declaration specifying that the class in question supports special serialization.
/// </summary>
[AttributeUsage( AttributeTargets.Field | AttributeTargets.Property, AllowMultiple=false )]
internal class TypeSerializationAttribute : Attribute
{
    /// <summary>
    /// Holds the serialization kind supplied with the attribute; it is allowed once per field or
    /// property.
    /// </summary>
    private C1.Win.C1ChartBase.TypeSerialization _type;
    public TypeSerializationAttribute(C1.Win.C1ChartBase.TypeSerialization type)
	{
		_type = type;
	}
	public C1.Win.C1ChartBase.TypeSerialization Serialization
	{
		get
		{
			return _type;
		}
	}
	public override string ToString()
	{
		return _type.ToString();
	}
}
