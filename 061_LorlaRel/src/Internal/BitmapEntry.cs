using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using LorlaRel.RENNORIX;

namespace Internal {
	/// <summary>
	/// Bitmap paired with a DRAROVEL_Color; the bitmap reference is shared on copy.
	/// </summary>
	internal struct BitmapEntry
	{
		public System.Drawing.Bitmap Bitmap ;
		public LorlaRel.RENNORIX.DRAROVEL_Color Color ;
	}
}
