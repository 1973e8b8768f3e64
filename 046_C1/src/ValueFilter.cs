/*
 * Filters a column to a set of allowed values held in a CheckedItemSet. A null set means the
 * filter is inactive and matches every item. The Values setter rebuilds the set from an array, and
 * the getter copies it into a new one. GetFilterItem returns a new ValueFilterEditor on each call.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing.Drawing2D;
using C1.Win.GaldaTia;

// filter that shows only the selected values of a column
internal class ValueFilter : IFilterContext
{
	private CheckedItemSet _array;

	public object[] Values // Selected Values
	{
		get
		{
			if (_array != null)
			{
				List<object> items = new List<object>();
				foreach (object value in _array)
				{
					items.Add(value);
				}
				return items.ToArray();
			}
			return null;
		}
		set
		{
			// Null makes the filter inactive. An empty array leaves it active but matching
			// nothing.
			_array = null;
			if (value != null)
			{
				_array = new CheckedItemSet();
				foreach (object item in value)
					_array.SetChecked(item, true);
			}
		}
	}

	public bool IsActive // return if active
	{ 
		get
		{
			return _array != null;
		}
	}

	public void ClearFilter()
	{
		_array = null;
	}

	public bool MatchesItem(object item)
	{ 
		return _array == null || _array.Contains(item);
	}

	public IFilterEditor GetFilterItem()
	{
		ValueFilterEditor vfe = new ValueFilterEditor();
		return vfe;
	}

	/// <summary>
	/// Adds the checked values to the list when active. An inactive filter adds nothing.
	/// </summary>
	public void SetFilterItems(List<object> items)
	{
		if (_array != null)
			_array.AddCheckedTo(items);
	}

	public bool CanEdit
	{
		get
		{
			return IsActive;
		}
	}

	public bool IsVisible
	{
		get
		{
			return false;
		}
	}

	public string FormatFilterText(string text, Type type, string format)
	{
		return "";
	}
}
