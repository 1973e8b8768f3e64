	using LorlaRel.RTL;

namespace LorlaRel.RENNORIX
{
	/// <summary>
	/// Extended point
	/// </summary>
	public class T_ExPoint {

		/// <summary>
		/// The constructor sets nothing; flags start false and Point at default.
		/// </summary>
		public DRAROVEL_Point Point ;

		public bool IsCross ;

		public bool IsPartStart ;

		/// <summary>
		/// Constructor.
		/// </summary>
		public T_ExPoint(  )
		{
		}

	}
}
