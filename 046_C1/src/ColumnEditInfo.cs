/// <summary>
/// Holds a column together with the edit mask and format string given at construction.
/// </summary>
internal class ColumnEditInfo
{
    internal string EditMask;

    internal string Format;

    internal C1.Win.GaldaTia.C1DataColumn Column;

    internal ColumnEditInfo(C1.Win.GaldaTia.C1DataColumn column, string editMask, string format)
    {
        this.Column = column;
        this.EditMask = editMask;
        this.Format = format;
    }
}
