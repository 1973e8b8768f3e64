using C1.Chart;
using C1.Chart.Annotation;
using C1.Win.Chart.Localization;
using System.Drawing;

namespace C1.Win.Chart.Annotation
{
	/// <summary>
	/// Specifies the line annotation.
	/// </summary>
	public class Line : AnnotationBase, ILine
	{
		private string _content = null;

		/// <summary>
		/// Gets or sets the element content. 
		/// </summary>
		[C1Description("Annotation.Line.Content", "Gets or sets the element content.")]
		public string Content
		{
			get { return _content; }
			set
			{
				if (_content == value)
					return;
				_content = value;
				OnPropertyChanged(nameof(Content));
			}
		}

		private _Point _start;
		private _Point _end;

		/// <summary>
		/// Gets or sets the start point of line annotation.
		/// </summary>
		[C1Description("Annotation.Line.Start", "Gets or sets the start point of line annotation.")]
		public PointF Start
		{
			// The getter narrows the stored doubles to float, so a coordinate set through StartX
			// can come back slightly rounded here.
			get { return new PointF((float)_start.X, (float)_start.Y); }
			set
			{
				// The float point is widened to doubles before comparing, so assigning the current
				// value raises no change notification.
				var pt = new _Point(value.X, value.Y);

				if (_start == pt)
					return;

				_start = pt;

				OnPropertyChanged(nameof(Start));
			}
		}

		/// <summary>
		/// Gets or sets the end point of line annotation.
		/// </summary>
		[C1Description("Annotation.Line.End", "Gets or sets the end point of line annotation.")]
		public PointF End
		{
			get { return new PointF((float)_end.X, (float)_end.Y); }
			set
			{
				var pt = new _Point(value.X, value.Y);

				if (_end == pt)
					return;

				_end = pt;

				OnPropertyChanged(nameof(End));
			}
		}

		/// <summary>
		/// Gets or sets the start point X - coordinate of line annotation.
		/// </summary>
		public double StartX
		{
			get { return _start.X; }
			set
			{
				// Setting a single coordinate raises only StartX, not Start, so listeners bound to
				// Start are not told.
				if (_start.X != value)
				{
					_start.X = value;
					OnPropertyChanged(nameof(StartX));
				}
			}
		}

		/// <summary>
		/// Gets or sets the start point Y - coordinate of line annotation.
		/// </summary>
		public double StartY
		{
			get { return _start.Y; }
			set
			{
				if (_start.Y != value)
				{
					_start.Y = value;
					OnPropertyChanged(nameof(StartY));
				}
			}
		}

		/// <summary>
		/// Gets or sets the end point X - coordinate of line annotation.
		/// </summary>
		public double EndX
		{
			get { return _end.X; }
			set
			{
				if (_end.X != value)
				{
					_end.X = value;
					OnPropertyChanged(nameof(EndX));
				}
			}
		}

		/// <summary>
		/// Gets or sets the end point Y - coordinate of line annotation.
		/// </summary>
		public double EndY
		{
			get { return _end.Y; }
			set
			{
				if (_end.Y != value)
				{
					_end.Y = value;
					OnPropertyChanged(nameof(EndY));
				}
			}
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="Line"/> class.
		/// </summary>
		public Line()
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="Line"/> class.
		/// </summary>
		/// <param name="content"></param>
		public Line(string content) : this()
		{
			Content = content;
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="Line"/> class.
		/// </summary>
		/// <param name="content"></param>
		/// <param name="start"></param>
		/// <param name="end"></param>
		public Line(string content, PointF start, PointF end) : this(content)
		{
			Start = start;
			End = end;
		}

		/// <summary>
		/// The setter ignores the assigned value; the points can only be changed through the public
		/// properties.
		/// </summary>
		_Point ILine.Start
		{
			get { return _start; }
			set { }
		}

		_Point ILine.End
		{
			get { return _end; }
			set { }
		}

		/// <summary>
		/// Gets the size of the annotation.
		/// </summary>
		/// <returns></returns>
		protected override _Size GetSize()
		{
			// Size is measured in the stored coordinates, before conversion, so a line from (10,5)
			// to (4,9) gives 6 by 4.
			return new _Size(System.Math.Abs(_start.X - _end.X), System.Math.Abs(_start.Y - _end.Y));
		}

		/// <summary>
		/// The bounding rectangle of annotation.
		/// </summary>
		protected override _Rect Bounds
		{
			get
			{
				// Both ends are converted first so the box is in the same space as the hit-test
				// coordinates; min and abs keep the width and height non-negative whichever end is
				// leftmost.
				var pt1 = Convert(_start);
				var pt2 = Convert(_end);
				return new _Rect(System.Math.Min(pt1.X, pt2.X), System.Math.Min(pt1.Y, pt2.Y),
					System.Math.Abs(pt2.X - pt1.X), System.Math.Abs(pt2.Y - pt1.Y));
			}
		}

		/// <summary>
		/// Calculates the distance between the point and the annotation.
		/// </summary>
		/// <param name="x">x-coordinate.</param>
		/// <param name="y">y-coordinate.</param>
		/// <returns>If the distance is -1. The annotation is contain the point.</returns>
		protected override double Distance(double x, double y)
		{
			var pt1 = Convert(_start);
			var pt2 = Convert(_end);

			// The hit test uses distance to the segment, not to the bounding box, so clicks near a
			// diagonal line register but clicks in empty corners of its box do not.
			return MathUtils.DistanceToSegement(x, y, pt1.X, pt1.Y, pt2.X, pt2.Y);
		}
	}
}
