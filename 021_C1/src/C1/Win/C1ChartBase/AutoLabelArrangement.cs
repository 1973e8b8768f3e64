using System;

namespace C1.Win.C1ChartBase
{
	/// <summary>
	/// Settings of the automatic label arrangement: which placements are tried, the search used,
	/// its iteration limit and the distance between a label and its anchor.
	/// </summary>
	public abstract class AutoLabelArrangement
	{
		internal const int DefaultIterations = 500;
		internal const int DefaultOffset = 10;

		internal ArrangementOptions m_flags = ArrangementOptions.Auto;
		internal ArrangeMode m_method = ArrangeMode.Decimation;
		/// <summary>Largest number of iterations of the search.</summary>
		internal int m_figureRestrictionX = DefaultIterations;
		/// <summary>Distance in pixels between a label and its anchor.</summary>
		internal int m_ClippingMethod = DefaultOffset;

		protected abstract void NotifyChanges();

		internal ArrangementOptions PositionFlags
		{
			get { return m_flags; }
		}

		internal ArrangeMode Mode
		{
			get { return m_method; }
		}

		internal int IterationLimit
		{
			get { return m_figureRestrictionX; }
		}

		internal int LabelOffset
		{
			get { return m_ClippingMethod; }
		}

		/// <summary>
		/// True while every setting has its default value, so nothing needs to be saved.
		/// </summary>
		internal bool IsDefault()
		{
			return m_flags == ArrangementOptions.Auto && m_method == ArrangeMode.Decimation
				&& m_figureRestrictionX == DefaultIterations && m_ClippingMethod == DefaultOffset;
		}
	}
}
