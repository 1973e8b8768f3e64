using C1.Chart.Annotation;
using C1.Win.Chart.Localization;

namespace C1.Win.Chart.Annotation
{
	/// <summary>
	/// Represents the annotation which shows a text.
	/// </summary>
	public class Text : AnnotationBase, IText
	{
		private string _content = null;

		/// <summary>
		/// Gets or sets the text of the annotation.
		/// </summary>
		[C1Description("Annotation.Text.Content", "Gets or sets the text of the annotation.")]
		public string Content
		{
			get { return _content; }
			set
			{
				// Reassigning the current text does not raise a notification.
				if (_content == value)
					return;
				_content = value;
				OnPropertyChanged(nameof(Content));
			}
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="Text"/> class.
		/// </summary>
		public Text()
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="Text"/> class.
		/// </summary>
		/// <param name="content"></param>
		public Text(string content)
		{
			// The content is assigned through the property, so the base change notification fires
			// here too.
			Content = content;
		}
	}
}
