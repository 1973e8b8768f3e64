using LorlaRel.RENNORIX;
using LorlaRel.RTL;

namespace Internal
{
	/// <summary>
	///   Reference holder for a point.
	/// </summary>
	internal class T_PointRef
	{
		/// <summary>
		/// Point is a struct field, so its coordinates can be set in place through this holder.
		/// </summary>
		public LorlaRel.RENNORIX.DRAROVEL_Point Point ;
		public T_PointRef( LorlaRel.RENNORIX.DRAROVEL_Point a )
		{
			// copy initial values
			Point.X = a.X ;
			Point.Y = a.Y ;

		}

	}

}
