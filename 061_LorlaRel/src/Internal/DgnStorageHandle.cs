/*
 * Holds one storage reference, nWBr; the constructor only calls mbd.rbKt.
 */
using LorlaRel.RENNORIX;
using LorlaRel.RTL;

namespace Internal
{
	internal class DgnStorageHandle
	{
		#region internal variables

		internal LorlaRel.RTL.IStorage nWBr;
		#endregion

		public DgnStorageHandle()
		{
			mbd.rbKt();
		}
	}
}
