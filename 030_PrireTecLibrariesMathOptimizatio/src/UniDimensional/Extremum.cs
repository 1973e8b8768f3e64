using System;

namespace PrireTec.Libraries.Math.Optimization.UniDimensional
{
	
	/// <summary> Class that holds a local extremum for an unidimensional function.
	/// 
	/// </summary>
	[Serializable]
	public class Extremum
	{
		/// <summary>
		/// Holds MINIMUM (1) or MAXIMUM (-1) to tell which kind of extremum value_Renamed is.
		/// </summary>
		public int type;
		public double value_Renamed;
		/// <summary>
		/// These are static fields rather than constants, so assigning to them changes the meaning
		/// of type for every caller.
		/// </summary>
		public static int MINIMUM = 1;
		public static int MAXIMUM = - 1;
	}
}
