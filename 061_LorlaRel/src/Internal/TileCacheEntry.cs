/*
 * One cached tile: its factor, position and band key, plus a memory stream holding the saved data.
 */
using LorlaRel.RTL;
using LorlaRel.RENNORIX;

namespace Internal
{
	internal class TileCacheEntry : DRAROVEL_ObjectDisposable
	{
		public int Factor ;
		public System.Drawing.Point Position ;
		public int Band ;
		public DRAROVEL_MemoryStream Data ;

		protected internal override void doDestroy()       
		{
			try
			{
				{
					// Frees the stream first; the finally block makes sure base teardown still
					// runs if freeing throws.
					object obj0 = Data; LorlaRel.RTL.__Global.FreeObject(ref obj0 ); Data = (DRAROVEL_MemoryStream)obj0; 
				}
			}
			finally {base.doDestroy();}
		}

		public TileCacheEntry()       
		{
			Position = LorlaRel.RTL.__Global.Point(0,0);
			Data = new DRAROVEL_MemoryStream();
		}
	}
}
