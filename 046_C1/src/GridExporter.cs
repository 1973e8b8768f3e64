/*
 * Writes grid contents to a text file, one delimited line per row, with an optional caption line
 * first. OpenForExport must succeed before ExportGrid. It creates or truncates the file with only
 * the raw stream and then adds a text writer. ExportGrid writes the captions if asked, turns the
 * row selector into an inclusive range, and writes each row's visible cells across all splits. It
 * closes the file at the end.
 */
using System;
using System.Text;
using C1.Win.GaldaTia;

/// <summary>
/// Export the data in the grid to a file.
/// </summary>
internal class GridExporter : BinaryTextFile
{
	#region ** constructor and destructor

	internal GridExporter(string path) : base(path)
	{
	}

	internal GridExporter(string path, Encoding encoding) : base(path, encoding)
	{
	}
	#endregion

	#region ** exporting data
	/// <summary>
	/// Create the file, overwriting it if it exists, and prepare it for writing text.
	/// </summary>
	internal bool OpenForExport()
	{
		// Opening without automatic streams and then creating the writer here is what makes the
		// constructor's encoding apply; any status other than Success becomes false.
		if (this.CreateWrite(false) != SortDirection2.Success)
		{
			return false;
		}

		this.CreateTextWriter();

		return true;
	}
	/// <summary>
	/// Save the desired area of the grid to the file.
	/// </summary>
	internal void ExportGrid(GaldaTia galdaTia,
		RowSelectorEnum RowSelectorEnum, string delimiter = " ", string leftBorder = "",
		string rightBorder = "", bool exportCaptions = false)
	{
		this.WriteGridData(galdaTia, RowSelectorEnum, delimiter, leftBorder, rightBorder, exportCaptions);
	}
	/// <summary>
	/// Write the requested section of the grid to the file, then close it.
	/// </summary>
	private void WriteGridData(GaldaTia galdaTia,
		RowSelectorEnum RowSelectorEnum, string delimiter, string leftBorder,
		string rightBorder, bool exportCaptions)
	{
		galdaTia.CursorKind();

		if (exportCaptions)
		{
			this.WriteCaptions(galdaTia, delimiter, leftBorder, rightBorder);
		}
		// RowSelector
		int fromRow = 0;
		int toRow = 0;
		// Produces an inclusive range. For SelectedRows the range indexes the SelectedRows list
		// rather than grid rows, and a toRow of -1 makes the loop run zero times. Any other
		// selector leaves the range at 0 to 0 and exports row 0 alone.
		switch (RowSelectorEnum)
		{
			case RowSelectorEnum.AllRows:
				fromRow = 0;
				toRow = galdaTia.GetRowIndexLimit() - 1;
				break;

			case RowSelectorEnum.SelectedRows:
				fromRow = 0;
				if (galdaTia.SelectedRows.Count == 0)
				{
					toRow = -1;
				}
				else
				{
					toRow = galdaTia.SelectedRows.Count - 1;
				}

				break;

			case RowSelectorEnum.CurrentRow:
				fromRow = toRow = galdaTia.Row;
				break;
			default:
				break;
		}

		this.ExportData(galdaTia, RowSelectorEnum, fromRow, toRow, delimiter, leftBorder, rightBorder);

		// The file is closed after one export, so writing again needs another OpenForExport.
		this.CloseAll();
	}
	/// <summary>
	/// Write captions to the file.
	/// </summary>
	private void  WriteCaptions(GaldaTia galdaTia,
		string delimiter, string leftBorder, string rightBorder)
	{
		int splitsCount = galdaTia.Splits.Count;

		string captions = "";
		for (int split = 0; split < splitsCount; split++)
		{
			if (galdaTia.Splits[split].VisibleColumnCount2 > 0 && galdaTia.Splits[split].HasColumnHeaders)
			{
				for (int displayCol = galdaTia.Splits[split].DisplayColumns2.Count, idx = 0;
					idx < displayCol; idx++)
				{
					if (galdaTia.Splits[split].DisplayColumns2[idx].Visible)
					{
						if (captions.Length > 0)
						{
							captions += delimiter;
						}

						string displayColumnCaption = galdaTia.Splits[split].DisplayColumns2[idx].DataColumn.Caption;
						// Example: delimiter "," and borders "[" and "]" with captions Name and
						// Age give "[Name],[Age]".
						captions += leftBorder + displayColumnCaption + rightBorder;
					}
				}
			}
		}

		// A line is written only when some column contributed text.
		if (captions != "")
		{
			this.WriteLine(captions);
		}
	}
	/// <summary>
	/// Write data to the file.
	/// </summary>
	private void ExportData(GaldaTia galdaTia, 
		RowSelectorEnum RowSelectorEnum, int fromRow, int toRow,
		string delimiter, string leftBorder, string rightBorder)
	{
		int splitsCount = galdaTia.Splits.Count;

		for (int displayRow = fromRow; displayRow <= toRow; displayRow++)
		{
			// Example: with SelectedRows holding 4 and 9, displayRow 0 and 1 export rows 4 and 9.
			int row = RowSelectorEnum == RowSelectorEnum.SelectedRows ? galdaTia.SelectedRows[displayRow] : displayRow;
			string tmpLine2 = "";
			bool Beginning = true;
			
			for (int kz = 0; kz < splitsCount; kz++)
			{
				// The split's row count is compared with displayRow, not with the mapped row.
				if (displayRow < ((C1.Win.GaldaTia.BaseGrid.View)galdaTia.Splits[kz]).RowCount2 && galdaTia.Splits[kz].VisibleColumnCount2 > 0)
				{
					for (int dispCol = galdaTia.Splits[kz].DisplayColumns2.Count, idx = 0; idx < dispCol; idx++)
					{
						C1DisplayColumn displayCol = galdaTia.Splits[kz].DisplayColumns2[idx];

						if (displayCol.Visible)
						{
							// A cell for which CanMoveBetween is false keeps a single space,
							// written with the borders but with no delimiter before it and without
							// changing Beginning.
							string strData = " ";

							if (galdaTia.Splits[kz].CanMoveBetween(row, idx))
							{
								if (!Beginning)
								{
									tmpLine2 += delimiter;
								}
								Beginning = false;

								strData = galdaTia.Splits[kz].GetData(row, displayCol, -1).ToString();

								ValueItems valueItems = displayCol.DataColumn.ValueItems;
								// When translation is on and the raw text matches an item, the
								// item's display value replaces it; otherwise the raw text stays.
								if (valueItems.Translate == true)
								{
									ValueItem item = valueItems.TranslateValue(strData);
									if (item != null)
										strData = item.DisplayValue.ToString();
								}
							}

							tmpLine2 += leftBorder + strData + rightBorder;

						}
					}
				}
			}
			// A line is written for every row in the range, even an empty one when no split
			// contributed a cell.
			this.WriteLine(tmpLine2);
		}
	}
	#endregion
}
