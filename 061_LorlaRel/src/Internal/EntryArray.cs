/*
 * Keeps an int Count next to a PAW array; the two are set separately.
 */
namespace Internal {
	internal struct EntryArray
	{
		internal int Count ;
		internal PAW [] Entries ;
	}
}
