/*
 * Grid services that the filter code relies on: row counts and column lookup by name or index,
 * font, colour and direction, client and cell rectangles, the checked items of a filter column,
 * culture, a search over filter texts, and a hook to customise the filter editor.
 */
using System;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using C1.Win.GaldaTia;

interface IGridContext
{
	int RowCount { get; }
	IColumnInfo GetColumnByName(string name);
	IColumnInfo GetColumnByIndex(int index);
	System.Windows.Forms.RightToLeft RightToLeft { get; }
	Font GridFont { get; }
	Color GridColor { get; }
	Rectangle GetClientRectangle();
	Control ActiveControl { get; }
	void Invalidate();
	bool ContainsControl(Control control);
	void RefreshLayout();
	int VisibleColumnCount { get; }
	Rectangle GetCellRectangle(int row, int column);
	Rectangle ToGridRectangle(Rectangle rectangle);
	CheckedItemSet GetFilterColumn(int column);
	CultureInfo GetCulture();
	string FindFilterText(Predicate<string> match);
	void OnCustomizeFilterEditor(C1.Win.GaldaTia.CustomizeFilterEditorEventArgs e);
}
