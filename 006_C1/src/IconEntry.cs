using C1.Framework;

/// <summary>
/// One icon of the icon set being edited, as the icon set view lists it.
/// </summary>
internal class IconEntry
{
    internal IconEntry(C1Icon icon)
    {
        Icon = icon;
    }

    /// <summary>
    /// The icon (a private copy of the set's icon).
    /// </summary>
    internal C1Icon Icon { get; }
}
