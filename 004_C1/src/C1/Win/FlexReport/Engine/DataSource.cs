using System;
using System.Collections.ObjectModel;
using System.Data;
using C1.Win.BeldaTor.Serialization;

namespace C1.Win.FlexReport
{
	/// <summary>
	/// The rows a report is made from: a <see cref="DataTable"/>, a <see cref="DataView"/> or an
	/// <see cref="IC1FlexReportRecordset"/>.
	/// </summary>
	public partial class DataSource
	{
		/// <summary>
		/// Gets or sets the name of the data source.
		/// </summary>
		public string Name { get; set; }

		/// <summary>
		/// Gets or sets the object holding the rows.
		/// </summary>
		public object Recordset { get; set; }

		/// <summary>
		/// Gets the report that owns the data source.
		/// </summary>
		public C1FlexReport ParentReport { get; internal set; }

		/// <summary>
		/// Reads the data source of a report definition in the legacy format; the rows are handed in
		/// through <see cref="Recordset"/>.
		/// </summary>
		internal void Init(XmlNodeWrapperBase node)
		{
			Name = Legacy.Utils.ReadString(node, "Name", Name);
		}

		/// <summary>
		/// Gets the rows as a recordset, or null when there is no recordset.
		/// </summary>
		internal IC1FlexReportRecordset GetRecordset()
		{
			var rs = Recordset as IC1FlexReportRecordset;
			if (rs != null)
				return rs;
			var table = Recordset as DataTable;
			if (table != null)
				return new DataViewRecordset(table.DefaultView);
			var view = Recordset as DataView;
			return view != null ? new DataViewRecordset(view) : null;
		}
	}

	/// <summary>
	/// The data sources of a report; the first is the report's own.
	/// </summary>
	public class DataSourceCollection : Collection<DataSource>
	{
		readonly C1FlexReport _report;

		internal DataSourceCollection(C1FlexReport report)
		{
			_report = report;
		}

		protected override void InsertItem(int index, DataSource item)
		{
			item.ParentReport = _report;
			base.InsertItem(index, item);
		}
	}

	/// <summary>
	/// The rows of a data view, read through a cursor.
	/// </summary>
	internal class DataViewRecordset : IC1FlexReportRecordset
	{
		readonly DataView _view;
		int _position;

		public DataViewRecordset(DataView view)
		{
			_view = view;
		}

		public string[] GetFieldNames()
		{
			var columns = _view.Table.Columns;
			var names = new string[columns.Count];
			for (int i = 0; i < names.Length; i++)
				names[i] = columns[i].ColumnName;
			return names;
		}

		public Type[] GetFieldTypes()
		{
			var columns = _view.Table.Columns;
			var types = new Type[columns.Count];
			for (int i = 0; i < types.Length; i++)
				types[i] = columns[i].DataType;
			return types;
		}

		public object GetFieldValue(int fieldIndex)
		{
			return _view[_position][fieldIndex];
		}

		public bool BOF() { return _position < 0; }
		public bool EOF() { return _position >= _view.Count; }
		public void MoveFirst() { _position = 0; }
		public void MoveLast() { _position = _view.Count - 1; }
		public void MovePrevious() { _position--; }
		public void MoveNext() { _position++; }
		public int GetBookmark() { return _position; }
		public void SetBookmark(int bkmk) { _position = bkmk; }
		public int Count { get { return _view.Count; } }
	}
}
