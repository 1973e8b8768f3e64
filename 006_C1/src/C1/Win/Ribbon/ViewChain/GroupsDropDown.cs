namespace C1.Win.Ribbon
{
    /// <summary>
    /// The drop-down a tab shows at its right end when its groups don't fit: its pane holds the
    /// groups that overflowed, in a row.
    /// </summary>
    internal class GroupsDropDown : XRibbonDropDownBase
    {
        internal GroupsDropDown(IRibbonItem tab)
            : base(tab)
        {
        }

        internal override XRibbonDropDownPane CreateDropDownPane()
        {
            return new GroupsDropDownPane(this);
        }

        internal override ContainerStateData CreateDropDownHost()
        {
            return new ContainerStateData(this);
        }
    }
}
