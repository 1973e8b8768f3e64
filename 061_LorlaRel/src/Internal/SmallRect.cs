/*
 * Holds four short edges, Left, Top, Right and Bottom, each limited to -32768..32767.
 */
namespace Internal {
	internal struct SmallRect
	{
		internal short Left ;
		internal short Top ;
		internal short Right ;
		internal short Bottom ;
	}
}
