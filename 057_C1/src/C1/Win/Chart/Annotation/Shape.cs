using C1.Chart.Annotation;
using C1.Win.Chart.Localization;

namespace C1.Win.Chart.Annotation
{
	/// <summary>
	/// Represents the base class for shape annotation objects.
	/// </summary>
	public abstract class Shape : AnnotationBase, IShape
	{
		/// <summary>
		/// Content is held here so Rectangle, Square and Polygon share one text property and its
		/// change notification.
		/// </summary>
		private string _content = null;

		/// <summary>
		/// Gets or sets the text of the annotation.
		/// </summary>
		[C1Description("Annotation.Shape.Content", "Gets or sets the text of the annotation.")]
		public string Content
		{
			get { return _content; }
			set
			{
				// Assigning the same string, including null to null, raises no notification.
				if (_content == value)
					return;
				_content = value;
				OnPropertyChanged(nameof(Content));
			}
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="Shape"/> class.
		/// </summary>
		public Shape()
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="Shape"/> class.
		/// </summary>
		/// <param name="content"></param>
		public Shape(string content)
		{
			// Going through the property raises a change notification during construction.
			Content = content;
		}
	}
}
