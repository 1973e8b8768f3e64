using System;

/// <summary>
/// A declaration providing a special converter class for serialization.
/// </summary>
[AttributeUsage( AttributeTargets.Field | AttributeTargets.Property, AllowMultiple=false )]
internal class TypeReferenceAttribute : Attribute
{
	/// <summary>
	/// Holds the type given as the converter; TargetType returns that same type.
	/// </summary>
	private Type _converter;
	public TypeReferenceAttribute(Type converter)
	{
		_converter = converter;
	}
	public Type TargetType
	{
		get
		{
			return _converter;
		}
	}

}
