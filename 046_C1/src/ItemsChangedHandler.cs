/// <summary>
/// Callback given one SelectableEntry and an array of SelectableEntry items.
/// </summary>
internal delegate void ItemsChangedHandler(SelectableEntry item, SelectableEntry[] items);
