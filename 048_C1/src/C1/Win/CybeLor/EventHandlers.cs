namespace C1.Win.CybeLor
{
	// Handlers of the list controls' events; their event data classes are in PublicClasses.cs and beside it.

	public delegate void ColEventHandler(object sender, ColEventArgs e);

	/// <summary>
	/// All delegates keep the (object sender, args) shape of the .NET event pattern, so a method
	/// with a matching args type can serve several controls.
	/// </summary>
	public delegate void ColMoveEventHandler(object sender, ColMoveEventArgs e);

	public delegate void ColResizeEventHandler(object sender, ColResizeEventArgs e);

	public delegate void ErrorEventHandler(object sender, ErrorEventArgs e);

	public delegate void FetchCellStyleEventHandler(object sender, FetchCellStyleEventArgs e);

	public delegate void FetchCellTipsEventHandler(object sender, FetchCellTipsEventArgs e);

	public delegate void FetchRowStyleEventHandler(object sender, FetchRowStyleEventArgs e);

	public delegate void FetchScrollTipsEventHandler(object sender, FetchScrollTipsEventArgs e);

	public delegate void FilterEventHandler(object sender, FilterEventArgs e);

	public delegate void FormatTextEventHandler(object sender, FormatTextEventArgs e);

	public delegate void MismatchEventHandler(object sender, MismatchEventArgs e);

	public delegate void NotInListEventHandler(object sender, NotInListEventArgs e);

	public delegate void OwnerDrawCellEventHandler(object sender, OwnerDrawCellEventArgs e);

	public delegate void RowColChangeEventHandler(object sender, RowColChangeEventArgs e);

	public delegate void SplitEventHandler(object sender, SplitEventArgs e);

	public delegate void UnboundColumnFetchEventHandler(object sender, UnboundColumnFetchEventArgs e);

	/// <summary>
	/// Change, Open and Close carry no data of their own and take plain System.EventArgs. Handlers
	/// get nothing beyond the sender.
	/// </summary>
	public delegate void ChangeEventHandler(object sender, System.EventArgs e);

	public delegate void OpenEventHandler(object sender, System.EventArgs e);

	public delegate void CloseEventHandler(object sender, System.EventArgs e);
}
