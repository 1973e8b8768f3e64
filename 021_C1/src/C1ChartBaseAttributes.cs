using System;
using C1.Win.C1ChartBase;

/// <summary>
/// A serialization attribute that can be applied to properties which controls the serialization of <see cref="TypeSerialization"/>.
/// </summary>
[AttributeUsage(AttributeTargets.Property | AttributeTargets.Field, AllowMultiple = false)]
internal class TypeSerializationAttribute : System.Attribute {

	/// <summary>
	/// Set once in the constructor and read-only afterwards.
	/// </summary>
	private TypeSerialization _ts;

	/// <summary>
	/// Create a new <see cref="TypeSerializationAttribute"/>, passing the <see cref="TypeSerialization"/>.
	/// </summary>
	/// <param name="ts"></param>
	public TypeSerializationAttribute(TypeSerialization ts) {
		_ts = ts;
	}

	/// <summary>
	/// Gets the serialization type.
	/// </summary>
	public TypeSerialization Serialization {
		get { 
			return _ts; 
		}
	}

	/// <summary>
	/// The Serialization Indicator
	/// </summary>
	/// <returns></returns>
	public override string ToString() {
		// Returns the enum member name of the serialization setting.
		return _ts.ToString();
	}
}

/// <summary>
/// A serialization attribute that can be applied to properties which controls the type of items in collection.
/// </summary>
[AttributeUsage(AttributeTargets.Property | AttributeTargets.Field, AllowMultiple = false)]
internal class SerializedTypeAttribute : System.Attribute {

	/// <summary>
	/// Element type for collection serialization, fixed when the attribute is created.
	/// </summary>
	private System.Type _t;

	/// <summary>
	/// Create a new <see cref="SerializedTypeAttribute"/>, passing the <see cref="Type"/>.
	/// </summary>
	/// <param name="t"></param>
	public SerializedTypeAttribute(System.Type t) {
		_t = t;
	}

	/// <summary>
	/// Gets the type.
	/// </summary>
	public System.Type TargetType {
		get { 
			return _t; 
		}
	}
}
