using System;
using System.Drawing;
using C1.Win.C1Chart;

namespace C1.Win.C1Chart
{
	/// <summary>
	/// This class contains the event information passed to the events raised
	/// when a data series is drawn.
	/// </summary>
	public class PostDrawSeriesEventArgs : System.EventArgs
	{
		/// <summary>
		/// The Graphics object is passed in by the drawing code and is only meant for use while the
		/// event runs.
		/// </summary>
		private System.Drawing.Graphics m_gr;
		private ChartDataSeries cds;

		internal PostDrawSeriesEventArgs(ChartDataSeries space, System.Drawing.Graphics gr)
		{
			cds = space;
			m_gr = gr;
		}

		/// <summary>
		/// This represents the Graphics object on which to draw.
		/// </summary>
		public Graphics Graphics
		{
			get
			{
				return m_gr;
			}
		}

		/// <summary>
		/// This returns the ChartDataSeries object.
		/// </summary>
		public ChartDataSeries Series
		{
			get
			{
				return cds;
			}
		}
	} // class PostDrawSeriesEventArgs

	/// <summary>
	/// This adds a cancel event option to the event returned to the user.
	/// </summary>
	public class DrawSeriesEventArgs : PostDrawSeriesEventArgs
	{
		/// <summary>
		/// Starts false, so drawing goes ahead unless a handler sets it to true.
		/// </summary>
		private bool cancel = false;

		internal DrawSeriesEventArgs(ChartDataSeries owner, Graphics gr):base(owner, gr)
		{}

		/// <summary>
		/// Sets cancel property to classs DrawSeriesEventArgs.This parameter is set to true if you need to cancel
		/// the drawing.
		/// </summary>
		public bool Cancel
		{
			set
			{
				cancel = value;
			}
			get
			{
				return cancel;
			}
		}
	} //DrawSeriesEventArgs
} // namespace C1.Win.C1Chart
