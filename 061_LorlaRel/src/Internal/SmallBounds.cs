/*
 * Holds four short coordinates, X1, Y1, X2 and Y2, each limited to -32768..32767.
 */
namespace Internal {
	internal struct SmallBounds
	{
		internal short X1 ;
		internal short Y1 ;
		internal short X2 ;
		internal short Y2 ;
	}
}
