using System.ComponentModel;

namespace C1.Win.C1Chart
{
	/// <summary>
	/// Base class for Hi-Lo and Candle series that hold the HighVal/LowVal and 
	/// OpenVal/CloseVal series data.
	/// </summary>
	/// <remarks>
	/// These classes are part of the ChartDataSeries object model.
	/// </remarks>
	[TypeConverter(typeof(C1.Win.C1ChartBase.c1ChartTypeConverter))]
	[EditorBrowsable(EditorBrowsableState.Never)]
	public abstract class c1SpecialData
	{
		#region Variables

		protected ChartGroup m_group;
		#endregion

		#region Constructor \ Destructor
		/// <summary>
		/// NotifyChanges uses this so changes are only passed on to groups whose chart type this
		/// data applies to.
		/// </summary>
		internal abstract bool IsChartTypeSupported(Chart2DTypeEnum ct);

		internal c1SpecialData()
		{
		}
		protected c1SpecialData(ChartGroup group)
		{
			m_group = group;
		}
		#endregion

		#region Public members

		internal ChartGroup Group
		{
			get { return m_group; }
			set { m_group = value; }
		}

		internal c1SpecialData SetGroup(ChartGroup group)
		{
			m_group = group;
			return this;
		}

		/// <summary>
		/// This member is for internal use only.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public virtual void NotifyChanges()
		{
            // Without a group, or when the group's chart type does not use this data, changes are
            // not passed on.
            if (m_group != null && IsChartTypeSupported(m_group.ChartType))
				m_group.NotifyChanges();
		}

		#endregion 

		#region Private members
		/// <summary>
		/// Method for clamping a value into a range and assigning it to the option
		/// </summary>
		/// <param name="opt">Option to set</param>
		/// <param name="def">Value to set the option to</param>
		/// <param name="minVal">Minimum value of the option</param>
		/// <param name="maxVal">Maximum value of the option</param>
		/// <returns>Method returns true if the option has changed value</returns>
		internal bool ClampAndSetInt32(ref int opt, int def, 
			int minVal, int maxVal)
		{
			// When minVal is greater than maxVal, minVal wins because the lower bound is checked
			// first.
			if (def < minVal) def = minVal;
			else if (def > maxVal) def = maxVal;
			if (def != opt)
			{
				opt = def; 
				return true; 
			}
			return false;
		}

		/// <summary>
		/// Method for clamping a value into a range and assigning it to the option
		/// </summary>
		/// <param name="opt">Option to set</param>
		/// <param name="def">Value to set the option to</param>
		/// <param name="minVal">Minimum value of the option</param>
		/// <param name="maxVal">Maximum value of the option</param>
		/// <returns>Method returns true if the option has changed value</returns>
		internal bool ClampAndSetDouble(ref double opt, double def, 
			double minVal, double maxVal)
		{
			// NaN fails both comparisons and is not clamped; since NaN != opt always holds, it is
			// assigned and reports a change.
			if (def < minVal)
				def = minVal;
			else if (def > maxVal)
				def = maxVal;
			// Returning true only on a real change lets callers skip change notification when
			// nothing changed.
			if (def != opt)
			{
				opt = def; 
				return true;
			}
			return false;
		}

		internal virtual bool HasSpecialRendering
		{
			get { return false; }
		}
		#endregion
	}
}
