namespace C1.Win.Ribbon
{
    /// <summary>
    /// Names one of an item's child lists: its items, the items of its right pane (an application
    /// menu's recent items) or its extra items (the buttons under a menu, a gallery's menu items).
    /// </summary>
    public enum ItemListType
    {
        Items,
        RightPaneItems,
        ExtraItems,
    }
}
