using System.ComponentModel;
namespace C1.Win.FlexViewer
{
	using C1.Win.BeldaTor;
	using System.ComponentModel;

	/// <summary>
	/// Provides information about a hyperlink click.
	/// </summary>
	public class HyperlinkClickedEventArgs : CancelEventArgs
	{
		/// <summary>
		/// Cancelling the event stops the viewer's default handling of the click.
		/// </summary>
		private C1Hyperlink hyperlink;
		/// <summary>
		/// Initializes a new instance of the
		/// <see cref="HyperlinkClickedEventArgs"/> class.
		/// </summary>
		/// <param name="hyperlink">
		/// The clicked hyperlink.
		/// </param>
		public HyperlinkClickedEventArgs(C1Hyperlink hyperlink)
		{
			this.hyperlink = hyperlink;
		}
		/// <summary>
		/// Hyperlink object.
		/// </summary>
		public C1Hyperlink Hyperlink
		{
			get
			{
				return this.hyperlink;
			}
		}
	}
}
