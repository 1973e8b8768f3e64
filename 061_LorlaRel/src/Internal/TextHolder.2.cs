/*
 * Wraps a single string so it can be passed as a struct.
 */
namespace Internal {
	internal struct TextHolder
	{
		internal string Text;
	}
}
