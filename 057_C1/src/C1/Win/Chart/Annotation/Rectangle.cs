using C1.Chart;
using C1.Chart.Annotation;
using C1.Win.Chart.Localization;

namespace C1.Win.Chart.Annotation
{
	/// <summary>
	/// Specifies the rectangle annotation.
	/// </summary>
	public class Rectangle : Shape, IRectangle
	{
		private double _width;
		private double _height;

		/// <summary>
		/// Gets or sets the width of rectangle annotation.
		/// </summary>
		[C1Description("Annotation.Rectangle.Width", "Gets or sets the width of rectangle annotation.")]
		public double Width
		{
			get { return _width; }
			set
			{
				if (_width == value)
					return;
				_width = value;
				OnPropertyChanged(nameof(Width));
			}
		}
		/// <summary>
		/// Gets or sets the height of rectangle annotation.
		/// </summary>
		[C1Description("Annotation.Rectangle.Height", "Gets or sets the height of rectangle annotation.")]
		public double Height
		{
			get { return _height; }
			set
			{
				if (_height == value)
					return;
				_height = value;
				OnPropertyChanged(nameof(Height));
			}
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="Rectangle"/> class.
		/// </summary>
		public Rectangle()
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="Rectangle"/> class.
		/// </summary>
		/// <param name="content"></param>
		public Rectangle(string content) : base(content)
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="Rectangle"/> class.
		/// </summary>
		/// <param name="content"></param>
		/// <param name="width"></param>
		/// <param name="height"></param>
		public Rectangle(string content, int width, int height) : this(content)
		{
			// Height is assigned before Width; each raises its own change notification.
			Height = height;
			Width = width;
		}

		/// <summary>
		/// Gets the size of the annotation.
		/// </summary>
		/// <returns></returns>
		protected override _Size GetSize()
		{
			// Width and Height are used unconverted, while Bounds places them around the converted
			// location.
			return new _Size(Width, Height);
		}

		/// <summary>
		/// The bounding rectangle of annotation.
		/// </summary>
		protected override _Rect Bounds
		{
			get
			{
				var p = Convert(new _Point(Location.X, Location.Y));
				// Location is the center of the rectangle, so the box extends half the width and
				// height each way, e.g. center (100,50) with 40 by 20 gives left 80, top 40.
				return new _Rect(p.X - 0.5 * Width, p.Y - 0.5 * Height, Width, Height);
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
			return MathUtils.Distance(Bounds, new _Point(x, y));
		}
	}
}
