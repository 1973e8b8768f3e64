namespace C1.Win.FlexViewer
{
	/// <summary>
	/// How the viewer pane sizes the pages.
	/// </summary>
	public enum FlexViewerZoomMode
	{
		/// <summary>The zoom factor set by the user.</summary>
		Custom,
		/// <summary>Pages at their actual size (zoom factor 1).</summary>
		ActualSize,
		/// <summary>A page fills the width of the view.</summary>
		PageWidth,
		/// <summary>A whole page fits in the view.</summary>
		WholePage,
	}

	/// <summary>
	/// The angle by which the viewed pages are rotated.
	/// </summary>
	public enum FlexViewerRotateView
	{
		/// <summary>Pages are not rotated.</summary>
		NoRotation,
		/// <summary>Pages are turned 90 degrees clockwise.</summary>
		Rotation90Clockwise,
		/// <summary>Pages are turned upside down.</summary>
		Rotation180,
		/// <summary>Pages are turned 90 degrees counterclockwise.</summary>
		Rotation90CounterClockwise,
	}

	/// <summary>
	/// The alignment of non-paginated content in the view.
	/// </summary>
	public enum FlexViewerContentAlignment
	{
		/// <summary>Content is aligned to the near edge.</summary>
		Near,
		/// <summary>Content is centred.</summary>
		Center,
		/// <summary>Content is aligned to the far edge.</summary>
		Far,
		/// <summary>Content is stretched across the view.</summary>
		Justify,
	}

	/// <summary>
	/// The side of the pane on which a side panel (outline, parameters) stands.
	/// </summary>
	public enum FlexViewerPanelAlignment
	{
		/// <summary>The near side (left, or right in right-to-left layout).</summary>
		Near,
		/// <summary>The far side (right, or left in right-to-left layout).</summary>
		Far,
	}

	/// <summary>
	/// The direction in which the thumbnail panel scrolls.
	/// </summary>
	public enum FlexViewerThumbScrollDirection
	{
		/// <summary>Thumbnails are laid out in rows and scroll vertically.</summary>
		Vertical,
		/// <summary>Thumbnails are laid out in columns and scroll horizontally.</summary>
		Horizontal,
	}

	/// <summary>
	/// The kind of XPS document that an export wrote.
	/// </summary>
	public enum FlexViewerXpsType
	{
		/// <summary>Nothing was written.</summary>
		Unknown,
		/// <summary>A Microsoft XPS document.</summary>
		Xps,
		/// <summary>An OpenXPS document.</summary>
		OpenXps,
	}

	/// <summary>
	/// The operation of the viewer pane in which an error occurred.
	/// </summary>
	public enum FlexViewerErrorOperation
	{
		/// <summary>An error outside the operations below.</summary>
		Unexpected,
		/// <summary>Generating the document.</summary>
		Generate,
		/// <summary>Printing.</summary>
		Print,
		/// <summary>Exporting.</summary>
		Export,
		/// <summary>Searching for text.</summary>
		FindAction,
		/// <summary>Running a document action (a hyperlink, a drill-through, a sort).</summary>
		CustomAction,
	}

	/// <summary>
	/// The mouse cursors of the viewer pane; an element's cursor kind is one of these values.
	/// </summary>
	public enum FlexViewerCursor
	{
		/// <summary>The default arrow.</summary>
		Default,
		/// <summary>Over a hyperlink.</summary>
		Hand,
		/// <summary>Over a page that can be panned.</summary>
		HandHover,
		/// <summary>While a page is panned.</summary>
		HandGrab,
		/// <summary>In text selection mode.</summary>
		IBeam,
		/// <summary>Over a vertical splitter.</summary>
		VSplit,
		/// <summary>Over a horizontal splitter.</summary>
		HSplit,
	}
}
