	/*
	 * Holds a point P and two flags, AU and AD.
	 */
	using LorlaRel.RTL;

namespace LorlaRel.RENNORIX
{
	internal class T_activePoint {
		public DRAROVEL_Point P ;
		public bool AU ;
		public bool AD ;
		public T_activePoint()
		{
		}
	}
}
