using System;

namespace C1.Win.GaldaTia.Util.Xml.Serialization
{
	/// <summary>
	///		This attribute is used to specify the serialization of a type both for XML
	///		and binary serialization.
	/// </summary>
	[AttributeUsage( AttributeTargets.Property|AttributeTargets.Field, AllowMultiple = false )]
	public class TypeSerializationAttribute : Attribute
	{
		#region Members
		/// <summary>
		/// This attribute is limited to one use per property or field.
		/// </summary>
		private TypeSerialization typesrl; 
		#endregion

		#region Construction
		public TypeSerializationAttribute( TypeSerialization ts )
		{
			typesrl = ts;
		} 
		#endregion

		#region Property accessor
		public TypeSerialization TypeSerialization
		{
			get {return typesrl;}
		} 
		#endregion

		#region Overrides
		public override string ToString()
		{
			return typesrl.ToString();
		} 
		#endregion
	} 

	/// <summary>
	///		This attribute is used to declare the underlying element type of a collection
	///		so the binary serializer can encode elements efficiently and yet still allow
	///		subclassed collections.
	/// </summary>
	[AttributeUsage( AttributeTargets.Property|AttributeTargets.Field, AllowMultiple = false )]
	public class CollectionElementTypeAttribute : Attribute
	{
		#region Members
		private System.Type type; 
		#endregion

		#region Construction
		public CollectionElementTypeAttribute(System.Type type)
		{
			this.type = type;
		} 
		#endregion

		#region Property accessors
		public System.Type CollectionElementType
		{
			get {return type;}
		} 
		#endregion
	}
}
