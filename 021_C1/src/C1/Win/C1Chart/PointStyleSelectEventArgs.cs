/*
 * Carries the series and point index under test to Select handlers, which set Selected (initially
 * false) to claim that point.
 */
using System;

namespace C1.Win.C1Chart
{
	public class PointStyleSelectEventArgs : EventArgs
	{
		private int seriesIndex;
		private int pointIndex;
		private bool selected;

		internal PointStyleSelectEventArgs(int seriesIndex, int pointIndex)
		{
			this.seriesIndex = seriesIndex;
			this.pointIndex = pointIndex;
		}

		public int SeriesIndex
		{
			get { return seriesIndex; }
		}

		public int PointIndex
		{
			get { return pointIndex; }
		}

		public bool Selected
		{
			get { return selected; }
			set { selected = value; }
		}
	}
}
