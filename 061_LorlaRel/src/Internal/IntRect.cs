/*
 * Holds four int edges, Left, Top, Right and Bottom, with no ordering enforced.
 */
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using LorlaRel.RENNORIX;

namespace Internal {
	internal struct IntRect
	{
		internal int Left ;
		internal int Top ;
		internal int Right ;
		internal int Bottom ;
	}
}
