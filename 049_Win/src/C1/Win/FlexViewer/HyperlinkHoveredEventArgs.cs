namespace C1.Win.FlexViewer
{
	using C1.Win.BeldaTor;
	using System;

	/// <summary>
	/// Represents arguments for HyperlinkHovered event.
	/// </summary>
	public class HyperlinkHoveredEventArgs : EventArgs
	{
		/// <summary>
		/// Not cancellable; it only reports the link under the pointer.
		/// </summary>
		private C1Hyperlink hyperlink;
		/// <summary>
		/// Initializes a new instance of the
		/// <see cref="HyperlinkHoveredEventArgs"/> class.
		/// </summary>
		/// <param name="hyperlink">
		/// The hovered hyperlink.
		/// </param>
		public HyperlinkHoveredEventArgs(C1Hyperlink hyperlink)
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
