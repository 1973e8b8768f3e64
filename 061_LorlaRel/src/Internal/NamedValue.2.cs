/*
 * Ties a name to an int index and a double value.
 */
using System;

namespace Internal {
	internal struct NamedValue
	{
		internal string Name;
		internal int Index;
		internal double Value;
	}
}
