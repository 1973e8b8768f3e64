/*
 * Keeps an int Count next to a GxW array; the two are set separately.
 */
namespace Internal {
	internal struct ItemArray
	{
		internal int Count ;
		internal GxW [] Items ;
	}
}
