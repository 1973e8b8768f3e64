namespace C1.Win.CybeLor
{
	/// <summary>
	/// Base of the panes that show the list as a list box (one row per item, selected by the
	/// list's selection mode).
	/// </summary>
	internal class ListViewBase : Split
	{
		internal ListViewBase()
		{
		}

		internal ListViewBase(ListBase.Frame frame) : base(frame)
		{
		}

		internal ListViewBase(ListBase.View other) : base(other)
		{
		}
	}
}
