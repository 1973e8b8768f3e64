/*
 * Provides the check-list editor for a value filter. Initialize fetches the column's distinct
 * values from the grid, lists each one by its display text with its current check state, and a
 * one-row "select all" list mirrors the main list as checked, unchecked or indeterminate. The
 * _updating flag stops the two lists' check handlers from reacting to changes the code makes
 * itself. ApplyChanges writes the raw values whose text is checked back to the ValueFilter, or
 * null when every row is checked.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.Globalization;
using C1.Win.GaldaTia.Localization;
using C1.Win.Localization;

namespace C1.Win.GaldaTia
{
	internal partial class ValueFilterEditor : UserControl, IFilterEditor
	{
		public ValueFilterEditor()
		{
			InitializeComponent(); 
		}

		ValueFilter _filter;

		Type _type;
		string _format;
		bool _updating;

		CheckedItemSet _uniqueValues;

		string _nullString;

		void IFilterEditor.Initialize(IGridContext grid, int columnIndex, IFilterContext filter)
		{
			grid.GetCulture();

			// Localization
			StringsManager.LocalizeControl(typeof(Strings), this, typeof(ValueFilterEditor));
			DesignStrings.FillListItems(_lbSelectAll, Strings.SelectAllItems);

			IColumnInfo col = grid.GetColumnByIndex(columnIndex);

			_type = FilterManager.GetValueType(col);

			// _format is only ever set to empty here, so GetFormattedValue never takes its
			// IFormattable branch.
			_format = string.Empty;

			_filter = filter as ValueFilter;

			_uniqueValues = GetUniqueValues(grid, columnIndex);

			// The grid chooses this text with a predicate over the unique values. It becomes the
			// label for null and DBNull entries.
			_nullString = grid.FindFilterText(x => _uniqueValues.Contains(x));

			// Entries are keyed by display text, so values that format to the same text share one
			// row, and the last value's check state wins.
			var dict = GetListBoxValues();
			// Suppresses the per-item ItemCheck handling during the bulk load. Select-all is
			// computed once afterwards.
			_updating = true;
			_lbValues.BeginUpdate();
			_lbValues.Items.Clear();
			_lbValues.AddItemsWithChecks(dict);
			_lbValues.EndUpdate();
			_updating = false;
			
			UpdateSelectAllCheckState();

			_lbSelectAll.BackColorChanged += _lbSelectAll_BackColorChanged;
		}

		void _lbSelectAll_BackColorChanged(object sender, EventArgs e)
		{
			_lbSelectAll.BackColorChanged -= _lbSelectAll_BackColorChanged;
			// Each RGB channel is scaled by 0.9, for example 240 becomes 216. The handler detaches
			// itself first, so its own assignment does not retrigger it and the color darkens only
			// once.
			_lbSelectAll.BackColor = Color.FromArgb(_lbSelectAll.BackColor.A, (int)(_lbSelectAll.BackColor.R * 0.9), (int)(_lbSelectAll.BackColor.G * 0.9), (int)(_lbSelectAll.BackColor.B * 0.9));
		}

		void IFilterEditor.ApplyChanges()
		{
			// All rows checked (or no rows at all) gives Values = null, which makes the filter
			// inactive so every row is shown.
			if (AreAllItemsChecked(true))
			{
				_filter.Values = null;
				return;
			}

			List<object> selectedValues = new List<object>();

			// Raw values are matched to rows by their display text, so the filter stores the
			// original objects rather than strings.
			foreach (object item in _uniqueValues)
			{
				string value = GetFormattedValue(item);
				if (_lbValues.IsChecked(value))
				{
					selectedValues.Add(item);
				}
			}

			_filter.Values = selectedValues.ToArray();
		}

		bool IFilterEditor.KeepFormOpen
		{
			get
			{
				return false;
			}
		}

		protected override void OnLayout(LayoutEventArgs e)
		{
			// Keeps the select-all list exactly one row high.
			_lbSelectAll.Height = _lbSelectAll.ItemHeight;

			base.OnLayout(e);
		}

		private void _lbValues_ItemCheck(object sender, ItemCheckEventArgs e)
		{
			if (!_updating)
			{
				UpdateSelectAllCheckState();
			}
		}

		private void _lbSelectAll_ItemCheck(object sender, ItemCheckEventArgs e)
		{
			if (!_updating)
			{
				// An indeterminate new state is treated as unchecked, so clicking always checks or
				// clears every row.
				CheckState check = e.NewCheckState == CheckState.Checked ? CheckState.Checked : CheckState.Unchecked;

				_updating = true;
				_lbValues.BeginUpdate();
				for (int i = 0; i < _lbValues.Items.Count; i++)
				{
					_lbValues.SetCheckState(i, check);
				}
				_lbValues.EndUpdate();
				_updating = false;
			}
		}

		private void _lbSelectAll_Leave(object sender, EventArgs e)
		{
			((ListBox)sender).SelectedIndex = -1;
		}

		string GetFormattedValue(object value)
		{
			if (!string.IsNullOrEmpty(_format))
			{
				IFormattable val = value as IFormattable;
				if (val != null)
				{
					return val.ToString(_format, CultureInfo.CurrentCulture);
				}
			}

			if (value == null || value == DBNull.Value)
				return _nullString;

			return value.ToString();
		}

		void UpdateSelectAllCheckState()
		{
			_updating = true;
			// For example, three rows all checked give Checked, none checked gives Unchecked, and
			// a mix gives Indeterminate. An empty list gives Checked because the first test
			// passes.
			CheckState check = AreAllItemsChecked(true) ? CheckState.Checked : AreAllItemsChecked(false) ? CheckState.Unchecked : CheckState.Indeterminate;
			_lbSelectAll.SetCheckState(0, check);
			_updating = false;
		}

		private Dictionary<string, bool> GetListBoxValues()
		{
			Dictionary<string, bool> dict = new Dictionary<string, bool>();

			foreach (object item in _uniqueValues)
			{
				// Get Formatted Value
				string value = GetFormattedValue(item);

				// Get Selected
				dict[value] = _uniqueValues.IsChecked(item);
			}

			return dict;
		}


		private CheckedItemSet GetUniqueValues(IGridContext grid, int columnIndex)
		{
			return grid.GetFilterColumn(columnIndex);
		}

		private bool AreAllItemsChecked(bool check)
		{
			for (int i = 0; i < _lbValues.Items.Count; i++)
				if (_lbValues.IsItemChecked(i) != check)
					return false;
			return true;
		}
	}
}
