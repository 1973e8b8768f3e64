/*
 * Declares five type-name encoding modes for serialization; None is the zero default.
 */
using System.ComponentModel;

namespace C1.Win.BeldaTor.Serialization
{
	[EditorBrowsable(EditorBrowsableState.Never)]
	public enum C1TypeNameEncodingMode
	{
		None,
		FullName,
		AssemblyName,
		Always,
		Custom
	}
}
