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

    /// <summary>
    /// The size shown above the icon, as height x width, e.g. "16 x 16 px".
    /// </summary>
    internal string SizeText => $"{Icon.Size.Height} x {Icon.Size.Width} px";

    /// <summary>
    /// The text shown below the icon: its key, or the kind of icon when it has no key.
    /// </summary>
    internal string Label => string.IsNullOrEmpty(Icon.Key) ? Icon.GetType().Name : Icon.Key;
}
