	using LorlaRel.RTL;

namespace LorlaRel.RENNORIX
{
	/// <summary>
	/// Splice relasted information
	/// </summary>
	public class T_Edge {

		/// <summary>
		/// The constructor assigns nothing; fields start null, default or false.
		/// </summary>
		public T_Vertex PrevVertex ;

		public T_Vertex NextVertex ;

		public T_Edge CommonEdge ;

		public T_EdgeSite Site ;

		public bool Marked ;

		/// <summary>
		/// Constructor.
		/// </summary>
		public T_Edge(  )
		{
		}

	}
}
