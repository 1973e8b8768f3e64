using System;
using System.Drawing.Drawing2D;

namespace C1.Win.C1ChartBase
{
	/// <summary>
	/// String type serialization mode
	/// </summary>
	internal enum TypeSerialization
	{
		/// <summary>
		/// Empty string.
		/// </summary>
		None,

		/// <summary>
		/// Serialize with full name 
		/// </summary>
		FullName,

		/// <summary>
		/// Serialize with assembly qualified name
		/// </summary>
		AssemblyQualifiedName,

		/// <summary>
		/// Serialize with custom algorithm.
		/// </summary>
		Custom,
	};
}
