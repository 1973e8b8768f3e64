/*
 * Describes one group header or footer row: the row range it covers, from startRow to endRow
 * inclusive, plus its text, nesting level and an expanded flag. RowType returns FooterRow as
 * given; otherwise it derives ExpandedGroupRow or CollapsedGroupRow from the flag held in Tag.
 * Clone goes through the copy constructor, which copies the range, text, level, type and flag and
 * builds a new ViewRowList from the source's m_rows.
 */
using System;
using System.Collections;
using C1.Win.GaldaTia.BaseGrid;

#pragma warning disable 1591

namespace C1.Win.GaldaTia
{
  public class GroupRow : ViewRow
  {
    internal string groupText = String.Empty;

    /// <summary>
    /// Stays -1 until the constructor sets it; with endRow it forms an inclusive range.
    /// </summary>
    internal int startRow = -1;

    internal int endRow = -1;

    internal int level = -1;

    internal Hashtable groupedRowsTable = new Hashtable();

    internal Hashtable childCache = new Hashtable();

    private bool _expanded;

    [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
    public ViewRowList m_rows;

    internal RowTypeEnum rowType;

    internal GroupRow(int startIndex, int endIndex, string groupedText, int lev, RowTypeEnum rowType )
    {
      this.startRow = startIndex;
	    this.endRow = endIndex;
      this.groupText = groupedText;
      this.level = lev;
      this.rowType = rowType;
    }

    /// <summary>
    /// Holds the expanded state rather than an arbitrary object, and RowType reads it.
    /// </summary>
    internal bool Tag
    {
      get
      {
        return this._expanded;
      }
      set
      {
        this._expanded = value;
      }
    }

    internal GroupRow(GroupRow row): base(row)
    {
      this.startRow = row.startRow;
      this.endRow = row.endRow;
      this.groupText = row.groupText;
      this.level = row.level;
      this.rowType = row.rowType;
      // The copy gets a newly built list rather than the source's list reference.
      this.m_rows = new ViewRowList(null, row.m_rows);
      this._expanded = row.Tag;
    }

    internal override ViewRow Clone()
    {
      return new GroupRow(this);
    }

    public override RowTypeEnum RowType
    {
      get
      {
        // A footer keeps its type whatever the expanded flag says.
        if (this.rowType == RowTypeEnum.FooterRow)
        {
          return this.rowType;
        }
        if (this.Tag)
        {
          return RowTypeEnum.ExpandedGroupRow;
        }
        return RowTypeEnum.CollapsedGroupRow;
      }
    }

    public string GroupedText
    {
      get
      {
        return this.groupText;
      }
    }

    public int Level
    {
      get
      {
        return this.level;
      }
    }

    public int StartIndex
    {
      get
      {
        return this.startRow;
      }
    }

    public int EndIndex
    {
      get
      {
        return this.endRow;
      }
    }

    public int Count
    {
      get
      {
        // Inclusive range: start 4 and end 7 give 4 rows; the unset -1 and -1 give 1.
        return this.endRow - this.startRow + 1;
      }
    }
  }
}

#pragma warning restore 1591
