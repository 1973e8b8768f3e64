using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

namespace C1.Chart
{
	/// <summary>
	/// What moves together in an animation: everything at once, one series after the other, or one point
	/// after the other.
	/// </summary>
	public enum AnimationType
	{
		All,
		Series,
		Points,
	}

	/// <summary>
	/// Whether an animation shows the first load of the data or a change of it.
	/// </summary>
	public enum AnimationState
	{
		Load,
		Update,
	}

	/// <summary>
	/// Options of the update animation.
	/// </summary>
	[TypeConverter(typeof(ExpandableObjectConverter))]
	public class AnimationOptions
	{
		/// <summary>
		/// Milliseconds between two animation steps.
		/// </summary>
		public const int Interval = 20;

		/// <summary>
		/// Milliseconds between two steps of the pie animations (the same step time).
		/// </summary>
		public const int TimerInterval = Interval;

		/// <summary>Gets or sets the share of the animation done in one step (0..1).</summary>
		[DefaultValue(0.05)]
		public double Speed { get; set; } = 0.05;

		/// <summary>Gets or sets the easing of the movement.</summary>
		[DefaultValue(Easing.Linear)]
		public Easing Easing { get; set; }

		/// <summary>Gets or sets what moves together.</summary>
		[DefaultValue(AnimationType.All)]
		public AnimationType Type { get; set; }

		/// <summary>Gets or sets the direction the points move in.</summary>
		[DefaultValue(AnimationDirection.Default)]
		public AnimationDirection Direction { get; set; }

		public override string ToString()
		{
			return string.Empty;
		}
	}

	/// <summary>
	/// Options of the load animation.
	/// </summary>
	public class AnimationLoadOptions : AnimationOptions
	{
	}

	/// <summary>
	/// Options of the load animation of a pie: the slices grow from the start angle.
	/// </summary>
	public class PieAnimationOptions : AnimationOptions
	{
	}

	/// <summary>
	/// Data of the AnimationTransform event: the value of one point, where it starts and how far it has
	/// moved. A handler may change Start and Position, or set Cancel and give the Value to show.
	/// </summary>
	public class AnimationTransformEventArgs : CancelEventArgs
	{
		public AnimationTransformEventArgs(AnimationState state, AxisType axisType, ISeries series, int index, double start, double value, double position)
		{
			State = state;
			AxisType = axisType;
			Series = series;
			Index = index;
			Start = start;
			Value = value;
			Position = position;
		}

		public AnimationState State { get; private set; }
		public AxisType AxisType { get; private set; }
		public ISeries Series { get; private set; }
		public int Index { get; private set; }
		public double Start { get; set; }
		public double Value { get; set; }
		public double Position { get; set; }
	}

	/// <summary>
	/// Easing curves: position 0..1 in time to position 0..1 in space.
	/// </summary>
	internal static class EasingFunctions
	{
		public static double Evaluate(double t, Easing easing)
		{
			t = Math.Max(0, Math.Min(1, t));
			switch (easing)
			{
				case Easing.EaseInQuad: return t * t;
				case Easing.EaseOutQuad: return t * (2 - t);
				case Easing.EaseInOutQuad: return t < 0.5 ? 2 * t * t : -1 + (4 - 2 * t) * t;
				case Easing.EaseInCubic: return t * t * t;
				case Easing.EaseOutCubic: return 1 + Math.Pow(t - 1, 3);
				case Easing.EaseInOutCubic: return t < 0.5 ? 4 * t * t * t : 1 + 4 * Math.Pow(t - 1, 3);
				default: return t;
			}
		}
	}

	/// <summary>
	/// Keeps the series of a chart (values and visibility) as they were when the last animation ended, so
	/// that the next one can move from there.
	/// </summary>
	internal class SeriesManager
	{
		readonly Dictionary<ISeries, SeriesData> _infos = new Dictionary<ISeries, SeriesData>();
		List<ISeries> _order = new List<ISeries>();

		/// <summary>Whether the running animation is an update (some state was kept before).</summary>
		public bool IsUpdate { get; private set; }

		public int Count
		{
			get { return _order.Count; }
		}

		public void SetupAnimationTransform(IChart owner)
		{
			IsUpdate = _infos.Count > 0;
		}

		public void ResetSeriesInfo(IChart owner)
		{
			_infos.Clear();
			_order = owner.Series.ToList();
			foreach (var s in _order)
			{
				_infos[s] = new SeriesData { Values = s.GetValues(0), Visibility = s.Visibility };
			}
		}

		public SeriesData GetSeriesInfo(ISeries series)
		{
			SeriesData d;
			return series != null && _infos.TryGetValue(series, out d) ? d : null;
		}

		public bool IsSeriesUpdate(ISeries series)
		{
			return IsUpdate && GetSeriesInfo(series) != null;
		}

		public ISeries[] GetSeriesArray()
		{
			return _order.ToArray();
		}

		/// <summary>
		/// Index of the first value that differs from the kept values (their count when none does).
		/// </summary>
		public int GetModifiedIndex(ISeries series)
		{
			var info = GetSeriesInfo(series);
			var now = series.GetValues(0);
			var old = info != null ? info.Values : null;
			if (now == null || old == null)
			{
				return 0;
			}
			int n = Math.Min(now.Length, old.Length);
			for (int i = 0; i < n; i++)
			{
				if (!now[i].Equals(old[i]))
				{
					return i;
				}
			}
			return n;
		}
	}
}
