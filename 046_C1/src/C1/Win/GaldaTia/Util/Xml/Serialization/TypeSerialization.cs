using System;

namespace C1.Win.GaldaTia.Util.Xml.Serialization
{
	/// <summary>
	/// Member Type Serialization options.
	/// </summary>
	public enum TypeSerialization
	{
		/// <summary>
		/// Do not serialize type of member if it is an object.
		/// </summary>
		None = 0,
		/// <summary>
		/// Serialize using System.Type.FullName.
		/// </summary>
		FullName = 1,
		/// <summary>
		/// Serialize using System.Type.AssemblyQualifiedName.
		/// </summary>
		AssemblyQualifiedName = 2,
		/// <summary>
		/// Serialize using IMemberTypeEncoder that has to be specified.
		/// </summary>
		Custom = 3
	}
}
