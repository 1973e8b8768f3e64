using LorlaRel.RENNORIX;
using LorlaRel.RTL;

namespace Internal
{
	/// <summary>
	/// Holds a storage reference in nWBr.
	/// </summary>
	internal class tCF
	{
		#region internal variables

		internal LorlaRel.RTL.IStorage nWBr;
		#endregion

		public tCF()
		{
			mbd.rbKt();
		}
	}
}
