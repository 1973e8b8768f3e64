/*
 * Column view used by filtering: identity and data type, filter and sort capability, current and
 * default filter, value items.
 */
using System;

interface IColumnInfo
{
	void Refresh();
	IFilterContext FilterInfo { get; set; }
	IFilterContext DefaultFilter { get; }
	bool IsFilterable { get; }
	bool IsSortable { get; }
	Type DataType { get; }
	int ColumnIndex { get; }
	string Name { get; }
	string Caption { get; }
	C1.Win.GaldaTia.AllowFiltering AllowFiltering { get; set; }
	C1.Win.GaldaTia.ValueItems ValueItems { get; }
}
