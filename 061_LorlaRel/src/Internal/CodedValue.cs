/*
 * Bundles a ushort code, an int value and two ushort parameters.
 */
namespace Internal {
	internal struct CodedValue
	{
		internal ushort Code ;
		internal int Value ;
		internal ushort Param1 ;
		internal ushort Param2 ;
	}
}
