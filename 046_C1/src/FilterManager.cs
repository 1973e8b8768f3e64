/*
 * Holds the filter switches for a grid, opens one filter editor popup at a time, and converts
 * column filters to and from XML. ShowEditor looks up the column's filter, sets IsEditorOpen and
 * shows a new FilterEditorForm anchored to the cell. SaveFilters writes each column's filter as a
 * CompositeFilter element with optional condition and value parts. LoadFilters first clears every
 * column's filter and then rebuilds filters from that XML. Column indexes in the XML are stored
 * relative to Grid.VisibleColumnCount.
 */
using System.Collections.Generic;
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Xml;
using System.Text;
using System.Globalization;
using C1.Win.GaldaTia;

// column filter management for the grid
//
internal class FilterManager
{
	internal IGridContext Grid;

	private bool _filtersEnabled;
	private bool _popupEnabled;

	FilterEditorForm _activeEditor;
	bool _isEditorOpen;

	internal FilterManager(IGridContext grid)
	{
		Grid = grid;
		_filtersEnabled = true;
	}

	/// <summary>
	/// The setter redraws the grid only when the value actually changes.
	/// </summary>
	internal bool FiltersEnabled
	{
		get { return _filtersEnabled; }
		set
		{
			if (value != this._filtersEnabled)
			{
				_filtersEnabled = value;
				Grid.Invalidate();
			}
		}
	}

	internal bool PopupEnabled
	{
		get { return _popupEnabled; }
		set
		{
			if (value != _popupEnabled)
			{
				_popupEnabled = value;
				Grid.Invalidate();
			}
		}
	}

	internal IFilterContext GetFilter(int columnIndex)
	{
		// A filter is returned only while filtering is enabled and the index is at least
		// VisibleColumnCount. Otherwise null makes ShowEditor do nothing.
		if (_filtersEnabled && (columnIndex >= Grid.VisibleColumnCount))
			return Grid.GetColumnByIndex(columnIndex).FilterInfo;
		return null;
	}

	internal void ShowEditor(int row, int column) // show editor
	{
		IFilterContext filter = this.GetFilter(column);
		if (filter != null && !IsEditorOpen)
		{
			// The flag is set before the form is built, so a second request arriving during Show
			// is rejected.
			IsEditorOpen = true;

			Rectangle rc = Grid.GetCellRectangle(row, column);
			rc = Grid.ToGridRectangle(rc);

			// The grid control is disabled while the popup is created and re-enabled once Show
			// returns.
			Grid.ActiveControl.Enabled = false;

			ActiveEditor = new C1.Win.GaldaTia.FilterEditorForm();
			ActiveEditor.Show(Grid, column, rc, filter);

			Grid.ActiveControl.Enabled = true;
		}
	}

	internal C1.Win.GaldaTia.FilterEditorForm ActiveEditor
	{
		get { return _activeEditor; }
		set { _activeEditor = value; }
	}

	internal bool IsEditorOpen // showing
	{
		get { return _isEditorOpen; }
		set { _isEditorOpen = value; }
	}

	/// <summary>
	/// True when no editor exists or its grace period has passed.
	/// </summary>
	internal bool CanClose
	{
		get 
		{
			return (ActiveEditor == null || ActiveEditor.AllowToClose);
		}
	}

	/// <summary>
	/// If ValueItems has any entry, the type of the first DisplayValue replaces DataType. For
	/// example, an int column with string display values yields string.
	/// </summary>
	internal static Type GetValueType(IColumnInfo column)
	{
		Type columnType = column.DataType;

		ValueItems vi = column.ValueItems;
		if (vi != null)
			foreach (ValueItem temp in vi.Values)
			{
				columnType = temp.DisplayValue.GetType();
				break;
			}
		return columnType;
	}

	internal string SaveFilters()
	{
		StringBuilder sb = new StringBuilder();

		// Entitized newlines keep line breaks inside attribute values. Omitting the declaration
		// lets the result be embedded as a fragment.
		XmlWriterSettings settings = new XmlWriterSettings();
		settings.Encoding = Encoding.UTF8;
		settings.NewLineHandling = NewLineHandling.Entitize;
		settings.OmitXmlDeclaration = true;

		using (XmlWriter xw = XmlWriter.Create(sb, settings))
		{
			xw.WriteStartElement(@"ColumnFilters");

			// Indexes 0 to RowCount-1 are passed to GetColumnByIndex as column indexes.
			for (int i = 0; i < Grid.RowCount; i++)
			{
				IColumnInfo col = Grid.GetColumnByIndex(i);
				// A lone ConditionPair or ValueFilter is wrapped in a new CompositeFilter, so a
				// single path writes all three kinds. Any other default filter type is skipped.
				CompositeFilter filter = col.DefaultFilter as CompositeFilter;
				if (filter == null)
				{
					ConditionPair csf = col.DefaultFilter as ConditionPair;
					if (csf != null)
					{
						filter = new CompositeFilter();
						filter.TextPart = csf;
					}
					ValueFilter vsf = col.DefaultFilter as ValueFilter;
					if (vsf != null)
					{
						filter = new CompositeFilter();
						filter.ListPart = vsf;
					}
				}

				// save only active columns
				if (filter != null)
				{
					xw.WriteStartElement("ColumnFilter");

					// For example, ColumnIndex 5 with VisibleColumnCount 2 is saved as "3".
					// FindColumn adds the offset back.
					int index = col.ColumnIndex - Grid.VisibleColumnCount;
					xw.WriteAttributeString("ColumnIndex", index.ToString());
					if (!string.IsNullOrEmpty(col.Name))
						xw.WriteAttributeString("ColumnName", col.Name);

					if (col.AllowFiltering != AllowFiltering.Default)
						xw.WriteAttributeString("AllowFiltering", col.AllowFiltering.ToString());

					ConditionPair condition = filter.TextPart;
					// Inactive parts are omitted, so a ColumnFilter element can have no children.
					if (condition != null && condition.IsActive)
					{
						xw.WriteStartElement("ConditionFilter");
						xw.WriteAttributeString("AndConditions", condition.UseAnd.ToString());

						// conditions
						WriteConditionToXml(xw, condition.First);
						WriteConditionToXml(xw, condition.Second);

						xw.WriteEndElement();
					}

					ValueFilter value = filter.ListPart;
					if (value != null && value.IsActive)
					{
						xw.WriteStartElement("ValueFilter");
						xw.WriteStartElement("ShowValues");
						foreach (object item in value.Values)
						{
							xw.WriteStartElement("Value");
							xw.WriteAttributeString("Value", ToString(item));
							xw.WriteEndElement();
						}
						xw.WriteEndElement();
						xw.WriteEndElement();
					}

					xw.WriteEndElement();
				}
			}

			xw.WriteEndElement();
		}

		return sb.ToString();
	}

	private static void WriteConditionToXml(XmlWriter xw, Condition condition)
	{
		// Inactive conditions write nothing, so a ConditionFilter holds zero to two Condition
		// elements.
		if (condition.IsActive)
		{
			xw.WriteStartElement("Condition");
			xw.WriteAttributeString("Operator", condition.Operator.ToString());
			xw.WriteAttributeString("Parameter", ToString(condition.Parameter));
			xw.WriteAttributeString("ParameterText", condition.ParameterText ?? condition.Parameter?.ToString());
			xw.WriteEndElement();
		}
	}

	private static string ToString(object value)
	{
		if (value == null)
			return string.Empty;

		// Formatting with the invariant culture matches the invariant parsing in
		// ConvertToConditionParameter. For example, 1234.5 is always written as "1234.5".
		if (value is IFormattable)
			return ((IFormattable)value).ToString(null, CultureInfo.InvariantCulture);

		return Convert.ToString(value, CultureInfo.InvariantCulture);
	}

	internal void LoadFilters(string s)
	{
		// Every filter is cleared before parsing, so columns missing from the XML end up
		// unfiltered. If LoadXml throws, the filters are already gone.
		for (int i = 0; i < Grid.RowCount; i++)
			Grid.GetColumnByIndex(i).FilterInfo = null;

		XmlDocument doc = new XmlDocument();
		doc.XmlResolver = null;
		doc.LoadXml(s);

		foreach (XmlNode node in doc.SelectNodes("ColumnFilters/ColumnFilter"))
		{
			IColumnInfo col = FindColumn(node);
			if (col != null)
			{
				// get AllowFiltering
				col.AllowFiltering = AllowFiltering.Default;
				string sAllowFiltering = node.Attributes["AllowFiltering"]?.Value;
				if (sAllowFiltering != null)
				{
					try
					{
						col.AllowFiltering = (AllowFiltering)Enum.Parse(typeof(AllowFiltering), sAllowFiltering, true);
					}
					catch { }
				}

				CompositeFilter filter = XmlToFilter(node, col.DataType);
				// Only an active composite is applied, and AllowFiltering decides whether the
				// column gets the value part, the condition part or both.
				if (filter.IsActive)
				{
					switch (col.AllowFiltering)
					{
						case AllowFiltering.ByValue:
							col.FilterInfo = filter.ListPart;
							break;
						case AllowFiltering.ByCondition:
							col.FilterInfo = filter.TextPart;
							break;
						default:
							col.FilterInfo = filter;
							break;
					}
				}
			}
		}
	}

	private IColumnInfo FindColumn(XmlNode node)
	{
		// A non-empty name wins and its lookup result is returned as is, even if null, without
		// trying the index. An empty name falls through to ColumnIndex.
		if (node.Attributes["ColumnName"] != null)
		{
			// ColumnName
			string columnName = node.Attributes["ColumnName"]?.Value;
			if (!string.IsNullOrEmpty(columnName))
				return Grid.GetColumnByName(columnName);
		}

		if (node.Attributes["ColumnIndex"] != null)
		{
			// ColumnIndex
			int index = -1;
			if (int.TryParse(node.Attributes["ColumnIndex"]?.Value, out index))
			{
				// For example, "3" with VisibleColumnCount 2 gives 5. An out-of-range result
				// returns null and the node is skipped. A non-numeric index, or no id attribute at
				// all, reaches the exception.
				index += Grid.VisibleColumnCount;
				if (index <= -1 || index >= Grid.RowCount)
					return null;

				return Grid.GetColumnByIndex(index);
			}
		}

		throw new Exception("missing column id in filter definition");
	}

	private static CompositeFilter XmlToFilter(XmlNode node, Type columnType)
	{
		CompositeFilter filter = new CompositeFilter();
		foreach (XmlNode child in node)
		{
			if (child.Name == "ConditionFilter")
			{
				ReadConditionFilter(child, filter.TextPart, columnType);
			}

			if (child.Name == "ValueFilter")
			{
				ReadValueFilter(child, filter.ListPart, columnType);
			}
		}

		return filter;
	}

	private static void ReadConditionFilter(XmlNode node, ConditionPair cf, Type columnType)
	{
		// Only the first two Condition children are read, into First and then Second. Any later
		// ones are ignored.
		Condition condition = cf.First;

		// and or
		if (node.Attributes["AndConditions"] != null)
		{
			bool result = true;
			if (bool.TryParse(node.Attributes["AndConditions"]?.Value, out result))
				cf.UseAnd = result;
		}

		foreach (XmlNode child in node)
		{
			if (child.Name == "Condition")
			{
				// operator
				if (child.Attributes["Operator"] != null)
				{
					// An unknown operator name leaves the operator as None.
					ConditionOperator conditionOperator = ConditionOperator.None;
					try
					{
						conditionOperator = (ConditionOperator)Enum.Parse(typeof(ConditionOperator), child.Attributes["Operator"]?.Value, true);
					}
					catch { }
					condition.Operator = conditionOperator;
				}

				// parameter
				if (child.Attributes["Parameter"] != null)
				{
					condition.Parameter = ConvertToConditionParameter(child.Attributes["Parameter"]?.Value, columnType);
				}

				// parameter text
				if (child.Attributes["ParameterText"] != null)
				{
					condition.ParameterText = child.Attributes["ParameterText"]?.Value;
				}

				// increment condition
				if (condition == cf.First)
					condition = cf.Second;
				else
					break;
			}
		}
	}

	private static void ReadValueFilter(XmlNode node, ValueFilter vf, Type columnType)
	{
		List<object> values = new List<object>();

		// Without ShowValues an empty array is assigned, which makes the ValueFilter active while
		// matching nothing.
		XmlNode valuesNode = node["ShowValues"];
		if (valuesNode != null)
		{
			foreach (XmlNode child in valuesNode)
			{
				if (child.Name == "Value" && child.Attributes["Value"] != null)
				{
					values.Add(ConvertToConditionParameter(child.Attributes["Value"]?.Value, columnType));
				}
			}
		}

		vf.Values = values.ToArray();
	}

	private static object ConvertToConditionParameter(string value, Type columnType)
	{
		// Text is returned unchanged for null, object or string column types.
		if (columnType == null || columnType == typeof(object) || columnType == typeof(string))
			return value;

		// get base type of nullable types
		if (columnType != null && columnType.IsGenericType && columnType.GetGenericTypeDefinition() == typeof(Nullable<>))
		{
			// Empty text for a nullable type yields null.
			if (string.IsNullOrEmpty(value))
				return null;

			columnType = Nullable.GetUnderlyingType(columnType);
		}

		// try to convert to enum manually
		if (columnType.IsEnum)
			return Enum.Parse(columnType, value, true);

		// SrcDataType = Double, value = ""
		if (columnType == typeof(double))
		{
			double d = 0;
			// Empty or invalid text yields 0.0.
			double.TryParse(value, NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out d);
			return d;
		}

		if (columnType == typeof(DateTime) && string.IsNullOrEmpty(value))
			return null;

		// convert to time-span
		DateTime dt;
		// The text is parsed as a DateTime in the current culture and only its time of day is
		// kept, so "08:30:00" becomes 08:30. Failed parses fall through to the conversion below.
		if (columnType == typeof(TimeSpan) && DateTime.TryParse(value, out dt))
			return dt.TimeOfDay;

		if (string.IsNullOrEmpty(value))
			return value;

		try
		{
			// If conversion fails, the original string is returned, so a loaded value may not have
			// the column's type.
			return Convert.ChangeType(value, columnType, CultureInfo.InvariantCulture);
		}
		catch
		{
			return value;
		}
	}
}
