using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using LorlaRel.RENNORIX;

namespace Internal {
	/// <summary>
	/// Start and end vectors in single precision, as DRAROVEL_SingleVector holds.
	/// </summary>
	internal struct VectorPair
	{
		internal LorlaRel.RENNORIX.DRAROVEL_SingleVector From ;
		internal LorlaRel.RENNORIX.DRAROVEL_SingleVector To ;
	}
}
