using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using C1.Chart;
using C1.Chart.Annotation;

namespace C1.Chart.Annotation
{
	/// <summary>
	/// How the location of an annotation is given: in pixels of the chart (Absolute), in data values
	/// (DataCoordinate), as a data point of a series (DataIndex, the location is a pixel offset from it)
	/// or as fractions of the plot (Relative).
	/// </summary>
	public enum AnnotationAttachment
	{
		Absolute,
		DataCoordinate,
		DataIndex,
		Relative,
	}

	/// <summary>A line annotation: its two ends (before conversion).</summary>
	public interface ILine
	{
		_Point Start { get; set; }
		_Point End { get; set; }
	}

	/// <summary>A polygon annotation: its points (before conversion) and where its text goes.</summary>
	public interface IPolygon
	{
		List<_Point> Points { get; }
		_Point? ContentCenter { get; set; }
	}

	/// <summary>An annotation drawn as a shape with text inside.</summary>
	public interface IShape
	{
		string Content { get; set; }
	}

	/// <summary>A rectangle annotation.</summary>
	public interface IRectangle
	{
		double Width { get; set; }
		double Height { get; set; }
	}

	/// <summary>A square annotation.</summary>
	public interface ISquare
	{
		double Length { get; set; }
	}

	/// <summary>A text annotation.</summary>
	public interface IText
	{
		string Content { get; set; }
	}
}

namespace C1.Win.Chart.Annotation
{
	/// <summary>
	/// Base of the annotations: where an annotation is attached, its style, and its bounds and hit
	/// distance in chart pixels. An <see cref="AnnotationLayer"/> draws the annotations over its chart.
	/// </summary>
	public abstract class AnnotationBase : INotifyPropertyChanged
	{
		AnnotationAttachment _attachment;
		PointF _location;
		int _seriesIndex, _pointIndex;
		bool _visible = true;
		string _tooltip;
		readonly ChartStyle _style = new ChartStyle();
		readonly ChartStyle _contentStyle = new ChartStyle();

		protected AnnotationBase()
		{
			_style.PropertyChanged += (s, e) => OnPropertyChanged("Style");
			_contentStyle.PropertyChanged += (s, e) => OnPropertyChanged("ContentStyle");
		}

		/// <summary>The chart the annotation is drawn on (set by its layer).</summary>
		internal FlexChart aid { get; set; }

		/// <summary>Fires when a property changes.</summary>
		public event PropertyChangedEventHandler PropertyChanged;

		protected void OnPropertyChanged(string name)
		{
			PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(name));
		}

		void Set<T>(ref T field, T value, string name)
		{
			if (!EqualityComparer<T>.Default.Equals(field, value))
			{
				field = value;
				OnPropertyChanged(name);
			}
		}

		/// <summary>Gets or sets how the location is given.</summary>
		[DefaultValue(AnnotationAttachment.Absolute)]
		public AnnotationAttachment Attachment { get { return _attachment; } set { Set(ref _attachment, value, "Attachment"); } }

		/// <summary>Gets or sets the location (its meaning follows Attachment).</summary>
		public PointF Location { get { return _location; } set { Set(ref _location, value, "Location"); } }

		/// <summary>Gets or sets the series of a DataIndex attachment.</summary>
		[DefaultValue(0)]
		public int SeriesIndex { get { return _seriesIndex; } set { Set(ref _seriesIndex, value, "SeriesIndex"); } }

		/// <summary>Gets or sets the data point of a DataIndex attachment.</summary>
		[DefaultValue(0)]
		public int PointIndex { get { return _pointIndex; } set { Set(ref _pointIndex, value, "PointIndex"); } }

		/// <summary>Gets or sets whether the annotation is shown.</summary>
		[DefaultValue(true)]
		public bool IsVisible { get { return _visible; } set { Set(ref _visible, value, "IsVisible"); } }

		/// <summary>Gets or sets the tooltip text.</summary>
		[DefaultValue(null)]
		public string TooltipText { get { return _tooltip; } set { Set(ref _tooltip, value, "TooltipText"); } }

		/// <summary>Gets the style of the shape.</summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public ChartStyle Style { get { return _style; } }

		/// <summary>Gets the style of the text.</summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public ChartStyle ContentStyle { get { return _contentStyle; } }

		/// <summary>The size of the annotation (none for an annotation that is just text at a point).</summary>
		protected virtual _Size GetSize()
		{
			return new _Size();
		}

		/// <summary>The rectangle the annotation takes on the chart, centered on its location.</summary>
		protected virtual _Rect Bounds
		{
			get
			{
				var sz = GetSize();
				var p = Convert(new _Point(Location.X, Location.Y));
				return new _Rect(p.X - 0.5 * sz.Width, p.Y - 0.5 * sz.Height, sz.Width, sz.Height);
			}
		}

		/// <summary>Distance in pixels from a chart point to the annotation.</summary>
		protected virtual double Distance(double x, double y)
		{
			return MathUtils.Distance(Bounds, new _Point(x, y));
		}

		internal _Rect GetBounds() { return Bounds; }
		internal _Point ToPixel(_Point p) { return Convert(p); }
		internal double GetDistance(double x, double y) { return Distance(x, y); }

		/// <summary>
		/// Converts a point given as the Attachment says to chart pixels; NaN when it can't be placed (no
		/// chart, series or data point).
		/// </summary>
		protected _Point Convert(_Point p)
		{
			var chart = aid;
			if (chart == null)
			{
				return _attachment == AnnotationAttachment.Absolute ? p : new _Point(double.NaN, double.NaN);
			}
			var ser = SeriesIndex >= 0 && SeriesIndex < chart.Series.Count ? chart.Series[SeriesIndex] : null;
			IAxis ax = ser != null && ser.AxisX != null ? ser.AxisX : chart.AxisX;
			IAxis ay = ser != null && ser.AxisY != null ? ser.AxisY : chart.AxisY;
			switch (_attachment)
			{
				case AnnotationAttachment.DataCoordinate:
					return new _Point(ax.Convert(p.X), ay.Convert(p.Y));
				case AnnotationAttachment.DataIndex:
					if (ser == null)
					{
						return new _Point(double.NaN, double.NaN);
					}
					var ys = ser.GetValues(0);
					var xs = ser.GetValues(1);
					int i = PointIndex;
					if (ys == null || i < 0 || i >= ys.Length)
					{
						return new _Point(double.NaN, double.NaN);
					}
					return new _Point(ax.Convert(xs != null && i < xs.Length ? xs[i] : i) + p.X, ay.Convert(ys[i]) + p.Y);
				case AnnotationAttachment.Relative:
					var r = chart.PlotRect;
					return new _Point(r.Left + p.X * r.Width, r.Top + p.Y * r.Height);
				default:
					return p;
			}
		}
	}

	/// <summary>
	/// A circle annotation of the given radius.
	/// </summary>
	public class Circle : Shape
	{
		double _radius;

		public Circle()
		{
		}

		public Circle(string content, double radius) : base(content)
		{
			Radius = radius;
		}

		/// <summary>Gets or sets the radius in pixels.</summary>
		public double Radius
		{
			get { return _radius; }
			set
			{
				if (_radius != value)
				{
					_radius = value;
					OnPropertyChanged("Radius");
				}
			}
		}

		protected override _Size GetSize()
		{
			return new _Size(2 * Radius, 2 * Radius);
		}
	}

	/// <summary>
	/// Draws a list of annotations over a chart after it is rendered, and finds the annotation under a
	/// point. The chart repaints when an annotation changes.
	/// </summary>
	public class AnnotationLayer
	{
		readonly FlexChart _chart;
		readonly ObservableCollection<AnnotationBase> _annotations = new ObservableCollection<AnnotationBase>();

		public AnnotationLayer(FlexChart chart)
		{
			_chart = chart;
			_annotations.CollectionChanged += OnCollectionChanged;
			_chart.Rendered += OnChartRendered;
		}

		/// <summary>Gets the annotations.</summary>
		public ObservableCollection<AnnotationBase> Annotations
		{
			get { return _annotations; }
		}

		void OnCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
		{
			if (e.OldItems != null)
			{
				foreach (AnnotationBase a in e.OldItems)
				{
					a.PropertyChanged -= OnAnnotationChanged;
					a.aid = null;
				}
			}
			if (e.NewItems != null)
			{
				foreach (AnnotationBase a in e.NewItems)
				{
					a.aid = _chart;
					a.PropertyChanged += OnAnnotationChanged;
				}
			}
			_chart.Invalidate();
		}

		void OnAnnotationChanged(object sender, PropertyChangedEventArgs e)
		{
			_chart.Invalidate();
		}

		/// <summary>
		/// The visible annotation nearest to a chart point within the given distance, or null.
		/// </summary>
		public AnnotationBase HitTest(Point pt, double maxDistance = 2)
		{
			AnnotationBase best = null;
			double dist = maxDistance;
			foreach (var a in _annotations.Where(a => a.IsVisible))
			{
				double d = a.GetDistance(pt.X, pt.Y);
				if (d <= dist)
				{
					dist = d;
					best = a;
				}
			}
			return best;
		}

		void OnChartRendered(object sender, RenderEventArgs e)
		{
			var engine = e.Engine;
			var chartStyle = ((IStyleProvider)_chart).GetStyle(null);
			foreach (var a in _annotations.Where(a => a.IsVisible))
			{
				var style = a.Style.ToStyle().Combine(chartStyle);
				engine.SetStroke(style.Stroke);
				engine.SetFill(style.Fill);
				engine.SetStrokeThickness(style.StrokeThickness);
				engine.SetStrokePattern(style.StrokePattern);
				var b = a.GetBounds();
				string content = null;
				var line = a as Line;
				var polygon = a as Polygon;
				if (line != null)
				{
					var p1 = line.ToPixel(((ILine)line).Start);
					var p2 = line.ToPixel(((ILine)line).End);
					if (!double.IsNaN(p1.X + p1.Y + p2.X + p2.Y))
					{
						engine.DrawLine(p1.X, p1.Y, p2.X, p2.Y);
					}
					content = line.Content;
				}
				else if (polygon != null)
				{
					var pts = polygon.Points.Select(p => polygon.ToChartPoint(p)).ToList();
					if (pts.Count > 1 && pts.All(p => !double.IsNaN(p.X + p.Y)))
					{
						engine.DrawPolygon(pts.Select(p => p.X).ToArray(), pts.Select(p => p.Y).ToArray());
					}
					content = polygon.Content;
				}
				else if (a is Circle)
				{
					engine.DrawEllipse(b.Center.X, b.Center.Y, 0.5 * b.Width, 0.5 * b.Height);
					content = ((Shape)a).Content;
				}
				else if (a is Shape)
				{
					engine.DrawRect(b.Left, b.Top, b.Width, b.Height);
					content = ((Shape)a).Content;
				}
				else if (a is Text)
				{
					content = ((Text)a).Content;
				}
				if (!string.IsNullOrEmpty(content) && !double.IsNaN(b.Left + b.Top))
				{
					var ts = a.ContentStyle.ToStyle().Combine(chartStyle);
					engine.SetFont(ts.Font);
					engine.SetFill(ts.Stroke);
					RenderUtils.RenderText(engine, content, b.Center, 1, 1);
				}
			}
		}
	}
}
