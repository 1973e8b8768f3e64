using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;

namespace C1.Win.FlexReport
{
	public partial class Section
	{
		/// <summary>
		/// Gets or sets the script run when the section is printed; the engine runs no scripts, so
		/// the text is kept with the report only.
		/// </summary>
		public string OnPrint { get; set; }

		/// <summary>
		/// Gets or sets the script run when the section is laid out; kept like <see cref="OnPrint"/>.
		/// </summary>
		public string OnFormat { get; set; }

		/// <summary>
		/// Gets or sets the colour behind the band (transparent for none).
		/// </summary>
		public Color BackColor { get; set; } = Color.Transparent;

		public ForcePageBreakEnum ForcePageBreak { get; set; }

		public AutoSizeBehavior AutoHeight { get; set; }
	}

	public partial class Group
	{
		public KeepTogetherEnum KeepTogether { get; set; }

		/// <summary>
		/// Gets or sets the order of the groups; the engine takes the rows in their order.
		/// </summary>
		public SortEnum Sort { get; set; }
	}

	public partial class GroupCollection
	{
		/// <summary>
		/// Adds a group on the data column <paramref name="groupBy"/> and returns it.
		/// </summary>
		public Group Add(string name, string groupBy, SortEnum sort)
		{
			var group = new Group { Name = name, GroupBy = groupBy, Sort = sort };
			Add(group);
			return group;
		}
	}

	public partial class DataSource
	{
		/// <summary>
		/// Gets or sets the name of the table or query the rows come from; the rows themselves are
		/// handed in through <see cref="Recordset"/>.
		/// </summary>
		public string RecordSource { get; set; }

		/// <summary>
		/// Gets the rows that the row filter <paramref name="filter"/> keeps (all for null or
		/// empty); only rows of a data table or data view can be filtered.
		/// </summary>
		internal IC1FlexReportRecordset GetRecordset(string filter)
		{
			if (string.IsNullOrEmpty(filter))
				return GetRecordset();
			var view = Recordset as DataView;
			var table = view != null ? view.Table : Recordset as DataTable;
			if (table == null)
				throw new NotSupportedException("A subreport filter needs the subreport's rows in a data table or data view.");
			if (view != null && !string.IsNullOrEmpty(view.RowFilter))
				filter = "(" + view.RowFilter + ") AND (" + filter + ")";
			return new DataViewRecordset(new DataView(table, filter, view != null ? view.Sort : string.Empty, DataViewRowState.CurrentRows));
		}
	}
}
