using LorlaRel.RTL;
using LorlaRel.RENNORIX;

namespace LorlaRel.RENNORIX
{
	partial class DRAROVEL_LayerGDAL
	{
		/// <summary>
		/// Per-call state shared by the pixel fill routines: the output buffer and position, the
		/// byte offset into the view buffers, and the channel order.
		/// </summary>
		internal   struct T_pixelsContext
		{
			/// <summary>
			/// Number of pixels in filled buffer
			/// </summary>
			public int pixels;
			public byte[] rgba;
			public DRAROVEL_LayerGDAL layer;
			public int off;
			public int[] _buffer;
			public int _offset;
			/// <summary>
			/// Positions of red, green and blue within the packed output, 0..2.
			/// </summary>
			public int rr;
			public int rg;
			public int rb;
		}
	}
}
