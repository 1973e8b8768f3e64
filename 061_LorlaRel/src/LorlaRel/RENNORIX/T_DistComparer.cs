/*
 * Wraps a Comparison<T> delegate as an IComparer<T> and exposes the data and averages given at
 * construction through static properties.
 */
using System.Collections.Generic;
using LorlaRel.RENNORIX;

namespace LorlaRel.RENNORIX
{
	internal class T_DistComparer<T> : IComparer<T>
	{
		internal static double[] FAverage;
		internal static double[][] FData;
		internal static System.Comparison<T> FFnc;
		public static double[] Average
		{
			get
			{
				return FAverage;
			}
		}
		public static double[][] Data
		{
			get
			{
				return FData;
			}
		}
		/// <summary>
		/// The fields are static per T, so each new instance replaces the delegate and arrays seen
		/// by every existing instance.
		/// </summary>
		public T_DistComparer(System.Comparison<T> _comparison, double[][] _data, double[] _avg)
		{
			T_DistComparer<T>.FAverage = _avg;
			T_DistComparer<T>.FData = _data;
			T_DistComparer<T>.FFnc = _comparison;
		}
		public int Compare(T x, T y)
		{
			return FFnc(x, y);
		}
	}
}
