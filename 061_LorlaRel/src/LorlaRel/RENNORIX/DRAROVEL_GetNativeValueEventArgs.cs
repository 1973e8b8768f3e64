using System;
using System.Drawing;

namespace LorlaRel.RENNORIX
{
	/// <summary>
	///   <para>Event fired by DRAROVEL_ViewerWnd when a value of a native raster data should be
	///   handled.</para>
	/// </summary>
	public class DRAROVEL_GetNativeValueEventArgs : EventArgs
	{
		/// <summary>
		/// The handler returns values for the pixel at Point by filling Array, which the caller
		/// already allocated.
		/// </summary>
		public DRAROVEL_GetNativeValueEventArgs(Point _point, double[] _array)
		{
			this.FPoint = _point;
			this.FArray = _array;
		}

		public Point Point
		{
			get
			{
				return this.FPoint;
			}
		}

		public double[] Array
		{
			get
			{
				return this.FArray;
			}
		}

		internal Point FPoint;

		internal double[] FArray;
	}
}
