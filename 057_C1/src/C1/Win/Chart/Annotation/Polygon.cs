using C1.Chart;
using C1.Chart.Annotation;
using C1.Win.Chart.Localization;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Drawing;
using System.Linq;

namespace C1.Win.Chart.Annotation
{
	/// <summary>
	/// Specifies the polygon annotation.
	/// </summary>
	public class Polygon : Shape, IPolygon
	{
		/// <summary>
		/// Gets the collection of points of the polygon annotation.
		/// </summary>
		[C1Description("Annotation.Polygon.Points", "Gets the collection of points of the polygon annotation.")]
		public ObservableCollection<PointF> Points { get; private set; }

		/// <summary>
		/// Initializes a new instance of the <see cref="Polygon"/> class.
		/// </summary>
		public Polygon()
		{
			Points = new ObservableCollection<PointF>();
			// Any add, remove or replace of a point raises a Points change, so in-place edits of
			// the collection still refresh the annotation.
			Points.CollectionChanged += (_, __) => OnPropertyChanged(nameof(Points));
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="Polygon"/> class.
		/// </summary>
		/// <param name="content"></param>
		public Polygon(string content) : this()
		{
			Content = content;
		}

		/// <summary>
		/// Gets the size of annotation.
		/// </summary>
		/// <returns></returns>
		protected override _Size GetSize()
		{
			// NaN marks that no point has been seen yet; with an empty collection the result is a
			// NaN by NaN size.
			var xmin = double.NaN;
			var xmax = double.NaN;
			var ymin = double.NaN;
			var ymax = double.NaN;

			foreach (var pt in Points.Select(x => ToChartPoint(x)))
			{
				xmin = double.IsNaN(xmin) ? pt.X : Math.Min(xmin, pt.X);
				ymin = double.IsNaN(ymin) ? pt.Y : Math.Min(ymin, pt.Y);
				xmax = double.IsNaN(xmax) ? pt.X : Math.Max(xmax, pt.X);
				ymax = double.IsNaN(ymax) ? pt.Y : Math.Max(ymax, pt.Y);
			}

			// Extents come from converted chart points, unlike Line which measures raw
			// coordinates.
			return new _Size(xmax - xmin, ymax - ymin);
		}

		#region IPolygon
		internal _Point ToChartPoint(PointF p)
		{
			// The point stays NaN whenever the attachment cannot be resolved, such as a missing
			// series or axis or an index past the data.
			var pt = new _Point(double.NaN, double.NaN);
			var n = new _Point(p.X, p.Y);

			var idx = SeriesIndex;
			// A series index beyond the series count resolves to no series rather than throwing.
			var ser = aid.Series == null || idx > aid.Series.Count - 1 ? null : aid.Series[idx];
			// A series axis takes priority over the chart's default axis.
			var axisx = ser == null ? null : ser.AxisX != null ? ser.AxisX : aid.AxisX;
			var axisy = ser == null ? null : ser.AxisY != null ? ser.AxisY : aid.AxisY;

			switch (Attachment)
			{
				case AnnotationAttachment.Absolute:
					pt = n;
					break;
				case AnnotationAttachment.DataIndex:
					if (ser != null && axisx != null && axisy != null)
					{
						var i = PointIndex;
						var xvals = ser.GetValues(1);
						var yvals = ser.GetValues(0);

						// A null x array means the point index itself is used as the x value; the
						// y array is still indexed.
						if ((xvals == null || i <= xvals.Length - 1) && (yvals != null && i <= yvals.Length - 1))
						{
							var pi = new _Point(
								xvals == null ? axisx.Convert(i) : axisx.Convert(xvals[i]),
								axisy.Convert(yvals[i]));

							// An empty point means "exactly on the data point"; any other value is
							// an offset added to the data position, e.g. data at (120,40) with
							// point (5,-10) gives (125,30).
							if (p != PointF.Empty)
							{
								pt.X = pi.X + n.X;
								pt.Y = pi.Y + n.Y;
							}
							else
							{
								pt.X = pi.X;
								pt.Y = pi.Y;
							}
						}
					}
					break;
				case AnnotationAttachment.DataCoordinate:
					if (ser != null && axisx != null && axisy != null)
					{
						pt.X = axisx.Convert(n.X);
						pt.Y = axisy.Convert(n.Y);
					}
					break;
				case AnnotationAttachment.Relative:
					// Relative values are fractions of the plot width and height; Y uses min minus
					// max because screen Y grows downward. With a 400-wide plot, x = 0.25 maps to
					// 100.
					var sw = aid.AxisX.Convert(aid.AxisX.ActualMax) - aid.AxisX.Convert(aid.AxisX.ActualMin);
					var sh = aid.AxisY.Convert(aid.AxisY.ActualMin) - aid.AxisY.Convert(aid.AxisY.ActualMax);

					pt.X = sw * n.X;
					pt.Y = sh * n.Y;
					break;
			}
			return pt;
		}

		List<_Point> IPolygon.Points
        {
            get
            {
                var list = new List<_Point>();
                for (var i = 0; i < Points.Count; i++)
                {
                    // Raw stored points are passed, not converted through ToChartPoint.
                    list.Add(new _Point(Points[i].X, Points[i].Y));
                }
                return list;
            }
        }

		private PointF? _center;
		/// <summary>
		/// <para>Gets or sets the center of annotation's content.</para>
		/// <para>If the property value is null (default value), the position of content is selected automatically.</para>
		/// </summary>
		[C1Description("Annotation.Polygon.ContentCenter", "Gets or sets the center of annotation's content. If the property value is null (default value), the position of content is selected automatically.")]
		public PointF? ContentCenter
		{
			get { return _center; }
			set
			{
				if (_center == value)
					return;

				_center = value;

				// The notification uses the name ContentLocation, not ContentCenter.
				OnPropertyChanged("ContentLocation");
			}
		}

		_Point? IPolygon.ContentCenter
		{
			get { return ContentCenter.HasValue ? new _Point(ContentCenter.Value.X, ContentCenter.Value.Y) : default(_Point?); }
			set
			{
				if (value == null)
				{
					ContentCenter = null;
				}
				else
				{
					ContentCenter = new PointF((float)value.Value.X, (float)value.Value.Y);
				}
			}
		}

		/// <summary>
		/// The bounding rectangle of annotation.
		/// </summary>
		protected override _Rect Bounds
		{
			get
			{
				_Point p0 = new _Point(), p1 = new _Point();
				ObservableCollection<PointF> points = Points;
				for (int i = 0; i < points.Count; i++)
				{
					var pt = ToChartPoint(points[i]);
					// The first point seeds both corners, since starting from the default zero
					// point would pull the box toward the origin; with no points the result is an
					// empty rectangle at zero.
					if (i > 0)
					{
						p0.X = Math.Min(p0.X, pt.X);
						p0.Y = Math.Min(p0.Y, pt.Y);
						p1.X = Math.Max(p1.X, pt.X);
						p1.Y = Math.Max(p1.Y, pt.Y);
					}
					else
					{
						p0 = p1 = pt;
					}
				}
				return new _Rect(p0.X, p0.Y, p1.X - p0.X, p1.Y - p0.Y);
			}
		}

		/// <summary>
		/// Calculates the distance between the point and the annotation.
		/// </summary>
		/// <param name="x">x-coordinate.</param>
		/// <param name="y">y-coordinate.</param>
		/// <returns>If the distance is -1.D. The annotation is contain the point.</returns>
		protected override double Distance(double x, double y)
		{
			// Hit testing uses the bounding box, so a click inside the box but outside the polygon
			// outline still counts.
			return MathUtils.Distance(Bounds, new _Point(x, y));
		}
		#endregion
	}
}
