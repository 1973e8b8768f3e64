/*
 * Read fills First and then Second through ReadCardinal with width 4, and returns the two results
 * added together.
 */
namespace Internal
{
	internal struct RAP
	{
		internal uint First;
		internal uint Second;
		public int Read(LorlaRel.RTL.DRAROVEL_BaseStream a)
		{
			int b;
			b = a.ReadCardinal(ref First, 4) + a.ReadCardinal(ref Second, 4);
			return b;
		}
	}

}
