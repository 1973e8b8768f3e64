using C1.Chart;
using C1.Chart.Annotation;
using C1.Win.Chart.Localization;

namespace C1.Win.Chart.Annotation
{
	/// <summary>
	/// Specifies the square annotation.
	/// </summary>
	public class Square : Shape, ISquare
	{
		private double _length;

		/// <summary>
		/// Gets or sets the length of the square annotation.
		/// </summary>
		[C1Description("Annotation.Square.Length", "Gets or sets the length of the square annotation.")]
		public double Length
		{
			get { return _length; }
			set
			{
				// Exact double comparison; only a changed value notifies.
				if (_length == value)
					return;
				_length = value;
				OnPropertyChanged(nameof(Length));
			}
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="Square"/> class.
		/// </summary>
		public Square()
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="Square"/> class.
		/// </summary>
		/// <param name="content"></param>
		public Square(string content) : base(content)
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="Square"/> class.
		/// </summary>
		/// <param name="content"></param>
		/// <param name="length"></param>
		public Square(string content, int length) : this(content)
		{
			// The int length is widened to double; negative values are stored as given.
			Length = length;
		}

		/// <summary>
		/// Gets the size of the annotation.
		/// </summary>
		/// <returns></returns>
		protected override _Size GetSize()
		{
			// A square reports equal width and height from the single Length.
			return new _Size(Length, Length);
		}
	}
}
