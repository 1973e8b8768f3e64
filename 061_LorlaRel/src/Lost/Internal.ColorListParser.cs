using LorlaRel.RENNORIX;

namespace Internal
{
	internal partial class ColorListParser
	{
		/// <summary>
		/// Swaps the red and blue channels of the parsed colour, for an entry written in the
		/// other channel order than the list (GetColor).
		/// </summary>
		internal static void fDPv(ref ColorHolder _holder)
		{
			DRAROVEL_Color c = _holder.res;
			_holder.res = DRAROVEL_Color.FromARGB(c.A, c.B, c.G, c.R);
		}
	}
}
