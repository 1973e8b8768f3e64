/*
 * Holds two byte arrays as a pair; copies share both arrays.
 */
namespace Internal {
	internal struct ByteArrayPair {
		internal byte[] First;
		internal byte[] Second;
	}
}
