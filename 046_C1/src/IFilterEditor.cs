/// <summary>
/// Editor that Initialize binds to a grid, column index and filter; ApplyChanges commits its edits.
/// </summary>
interface IFilterEditor
{
	void Initialize(IGridContext grid, int columnIndex, IFilterContext filter);
	void ApplyChanges();
	bool KeepFormOpen { get; }
}
