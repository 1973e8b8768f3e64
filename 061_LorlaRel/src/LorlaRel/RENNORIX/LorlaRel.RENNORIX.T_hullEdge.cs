	/*
	 * Stores indices SI and EI and a value L. Clone copies all three into a new instance.
	 */
	using LorlaRel.RTL;

namespace LorlaRel.RENNORIX
{
	internal class T_hullEdge {
		public int SI ;
		public int EI ;
		public double L ;

		public T_hullEdge Clone( )
		{
			T_hullEdge m = new T_hullEdge() ;
			m.SI = SI;
			m.EI = EI;
			m.L = L;
			return m;
		}
		public T_hullEdge()
		{
		}
	}
}
