/// <summary>
/// Holds a mutable row, column and split triple. All three start at -1, Reset puts them back to -1,
/// and Set assigns them together. Each property reads or writes one value with no range check.
/// </summary>
internal class CellLocation
{
    private int row = -1;
    private int col = -1;
    private int split = -1;

    internal CellLocation() {}

    internal void Set(int row, int col, int split)
    {
        this.row = row;
        this.col = col;
        this.split = split;
    }

    internal void Reset()
    {
        row = -1;
        col = -1;
        this.split = -1;
    }

    internal int Row
    {
        get
        {
            return row;
        }
        set
        {
            row = value;
        }
    }

    internal int Col
    {
        get
        {
            return col;
        }
        set
        {
            col = value;
        }
    }

    internal int Split
    {
        get
        {
            return split;
        }
        set
        {
            split = value;
        }
    }

}
