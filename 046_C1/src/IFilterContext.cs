/*
 * Column filter contract: active state, item matching, editor creation, item assignment and
 * formatting of filter text.
 */
using System;
using System.Collections.Generic;

interface IFilterContext
{
	bool IsActive { get; }
	void ClearFilter();
	bool MatchesItem(object item);
	IFilterEditor GetFilterItem();
	void SetFilterItems(List<object> items);
	bool CanEdit { get; }
	bool IsVisible { get; }
	string FormatFilterText(string text, Type dataType, string format);
}
