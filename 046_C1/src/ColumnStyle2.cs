/*
 * Holds per-column display overrides where -1 in an index field and an empty string mean "not
 * set", and the Has* properties test for those sentinels. HorzAlignment turns the stored
 * AlignmentIndex into an AlignHorzEnum.
 */
using C1.Win.GaldaTia;

internal class ColumnStyle2
{
    internal bool Locked;

    internal int AlignmentIndex = -1;

    internal int DisplayIndex = -1;

    /// <summary>
    /// Visible treats only 1 as visible; any other set value, such as 0, reads as hidden.
    /// </summary>
    internal int VisibleState = -1;

    internal string Caption = string.Empty;

    internal string Format = string.Empty;

    internal string Footer = string.Empty;

    internal bool Changed;

    internal bool Merged;

    internal AlignHorzEnum HorzAlign;

    internal int SortIndex = -1;

    internal bool Resizable;

    internal bool Frozen;

    /// <summary>
    /// Puts the sentinel fields back to -1 and the strings to empty, clears the flags, sets
    /// HorzAlign to General and Resizable to true, and leaves Frozen untouched.
    /// </summary>
    public void Reset()
    {
        Locked = false;
        Changed = false;
        AlignmentIndex = -1;
        DisplayIndex = -1;
        VisibleState = -1;
        Caption = string.Empty;
        Format = string.Empty;
        Footer = string.Empty;
        Merged = false;
        HorzAlign = AlignHorzEnum.General;
        SortIndex = -1;
        Resizable = true;
    }

    public bool HasVisibleState => VisibleState != -1;

    public bool Visible => VisibleState == 1;

    public bool HasAlignment => AlignmentIndex != -1;

    public AlignHorzEnum HorzAlignment
    {
        get
        {
            // Indexes 0 to 4 map to General, Near, Center, Far and Justify; anything else,
            // including the unset -1, reads as Near.
            AlignHorzEnum result = AlignHorzEnum.Near;
            switch (AlignmentIndex)
            {
                case 0:
                    result = AlignHorzEnum.General;
                    break;
                case 1:
                    result = AlignHorzEnum.Near;
                    break;
                case 2:
                    result = AlignHorzEnum.Center;
                    break;
                case 3:
                    result = AlignHorzEnum.Far;
                    break;
                case 4:
                    result = AlignHorzEnum.Justify;
                    break;
            }
            return result;
        }
    }

    public bool IsLocked => Locked;

    public bool HasDisplayIndex => DisplayIndex != -1;

    public int CurrentDisplayIndex => DisplayIndex;
}
