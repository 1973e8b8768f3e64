using System;
using System.Data;

/// <summary>
/// Provides data for DataTable.
/// </summary>
internal class GridDataTable : System.Data.DataTable
{
	//constructor
	/// <summary>
	/// Initializes a new instance of the <see cref="GridDataTable"/> class.
	/// </summary>
	public GridDataTable()
	{
	}
	
	public DataColumn AddColumn(Type dr)
	{
		// Names follow the column count, e.g. the third column added is "Column2". The name
		// collides if columns were added or renamed some other way.
		DataColumn dc = new DataColumn("Column" + Columns.Count.ToString(), dr);
		Columns.Add(dc);
		return dc;
	}

	// add row-handling operations
	public int AddRow()
	{
		return AddRows(1);
	}

	/// <summary>
	/// Returns the index of the first added row. A count of zero or less adds nothing and returns
	/// Rows.Count.
	/// </summary>
	public int AddRows(int cntAdd)
	{
		int result = Rows.Count;
		while (cntAdd > 0)
		{
			DataRow dr = NewRow();
			Rows.Add(dr);
			--cntAdd;
		}
		return result;
	}

	public void SetCell(int row, int column, object data)
	{
		Rows[row][column] = data;
	}

	//indexer at all
	public object this[int row, int col]
	{
		get
		{
			return Rows[row][col];
		}
		set
		{
			Rows[row][col] = value;
		}
	}
}
