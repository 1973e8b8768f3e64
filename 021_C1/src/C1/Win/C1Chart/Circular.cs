using System;
using System.ComponentModel;
using System.Drawing.Design;

namespace C1.Win.C1Chart
{
	/// <summary>
	/// Attributes for a Polar or Radar chart.
	/// </summary>
	[EditorBrowsable(EditorBrowsableState.Never)]
	public class Circular : c1SpecialData
	{
		internal Circular() {}

		internal Circular(ChartGroup a) : base(a) {}

		internal override bool IsChartTypeSupported(Chart2DTypeEnum ct)
		{
			return ct == Chart2DTypeEnum.Polar || ct == Chart2DTypeEnum.Radar;
		}
		
		internal virtual double FullCircle
		{
			get 
			{
				// One full turn in the current unit: 360 in degrees, or about 6.283 in radians.
				return m_degrees ? 360 : 2*Math.PI;
			}
		}

		internal virtual double StartOffset { get { return 0; } }

		/// <summary>
		/// The stored value is in the current unit. For example, a stored value of π/2 with Degrees
		/// false returns 90.
		/// </summary>
		internal double ToDegreesIfRadians(double startValue)
		{
			if(m_degrees == false)
				startValue *= DegreesPerRadian;

			return startValue;
		}

		private const double DegreesPerRadian = (180 / Math.PI);
		private const double RadiansPerDegree = (Math.PI / 180);

		internal double ToRadiansIfDegrees(double startValue)
		{
			if(m_degrees)
				startValue *= RadiansPerDegree;

			return startValue;
		}

		/// <summary>
		/// This converts a degree value into the current unit. For example, 180 becomes π when
		/// Degrees is false.
		/// </summary>
		internal double DegreesToStored(double value)
		{
			return m_degrees ? value : value * RadiansPerDegree;
		}

		internal double RadiansToStored(double angle)
		{
			return m_degrees ? angle * DegreesPerRadian : angle;
		}

		internal double DegreesToRadians(double angle)
		{
			return angle * RadiansPerDegree;
		}

		internal double RadiansToDegrees(double angle)
		{
			return angle * DegreesPerRadian;
		}

		double m_start = 0.0;
		bool m_degrees = true;

		/// <summary>
		/// Retrieves the starting point of the angular axis of a chart in degrees
		/// </summary>
		/// <returns>the starting point of the angular axis</returns>
		public double GetStartDegrees()
		{
			return ToDegreesIfRadians(m_start);
		}

		/// <summary>
		/// Sets the starting point of a chart's angular axis.
		/// </summary>
		/// <param name="value">the starting point of the angular axis</param>
		public void SetStartDegrees(double value)
		{
			// Setting the start through this method does not call NotifyChanges, unlike the Start
			// property.
			m_start = DegreesToStored(value);
		}

		/// <summary>
		/// Retrieves the starting point of the angular axis of a chart in radians
		/// </summary>
		/// <returns>the starting point of the angular axis</returns>
		public double GetStartRadians()
		{
			return ToRadiansIfDegrees(m_start);
		}

		/// <summary>
		/// Sets the starting point of a chart's angular axis
		/// </summary>
		/// <param name="value">the starting point of the angular axis</param>
		public void SetStartRadians(double value)
		{
			m_start = RadiansToStored(value);
		}

		/// <summary>
		/// Gets or sets the starting angle of <see cref="Polar"/> and <see cref="Radar"/> charts.
		/// The angle is measured in degrees if the <see cref="Degrees"/> property is true, 
		/// radians otherwise
		/// </summary>
		[LocalizedDescription("Gets or sets the starting angle of Polar and Radar charts.  The angle is measured in degrees if the Degrees property is true, radians otherwise")]
		[RefreshProperties(RefreshProperties.Repaint)]
		public double Start
		{
			get 
			{ 
				return m_start; 
			}

			set
			{
				// ClampAndSetDouble gets the bounds StartOffset and value % FullCircle, which
				// keeps the angle within one turn in the current unit.
				if(ClampAndSetDouble(ref m_start, value, StartOffset, value % FullCircle))
					NotifyChanges();
			}
		}

		/// <summary>
		/// Gets or sets whether the X data values and Start value reflect angles in degrees 
		/// (true) or radians (false) for Polar charts and Radar
		/// </summary>
		[LocalizedDescription("Gets or sets whether the X data values and Start value reflect angles in degrees (true) or radians (false) for Polar charts and Radar")]
		[RefreshProperties(RefreshProperties.Repaint)]
		public bool Degrees
		{
			get { return m_degrees; }

			set
			{
				if(value != m_degrees)
				{
					// The stored start is converted before the flag flips, so the same angle is
					// kept. For example, 90 degrees becomes π/2 radians.
					if(m_degrees)
						m_start *= RadiansPerDegree;
					else
						m_start *= DegreesPerRadian;
					m_degrees = value;
					NotifyChanges();
				}
			}
		}

		internal override bool HasSpecialRendering
		{
			get
			{
				// Defaults are degrees with a start of zero. Subclasses add their own flags to
				// this test.
				return m_degrees && m_start == 0;
			}
		}
	}
}
