/*
 * Records the pixel rectangle of grid cells by row and column and finds one by a linear scan.
 * Rectangle.Empty comes back when nothing matches.
 */
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using System.Xml.Serialization;

internal class CellHitEntry
{
    public int Row = -1;
    public int Column = -1;
    public Rectangle Bounds = Rectangle.Empty;
    public CellHitEntry(int row, int column, Rectangle bounds)
    {
        this.Row = row;
        this.Column = column;
        this.Bounds = bounds;
    }
}

internal class CellHitList : ArrayList
{
    public Rectangle FindBounds(int row, int column)
    {
        Rectangle result = Rectangle.Empty;
        foreach (CellHitEntry entry in this)
        {
            // With duplicate row and column pairs, the earliest added entry wins.
            if (entry.Row == row && entry.Column == column)
            {
                return entry.Bounds;
            }
        }
        return result;
    }
}
