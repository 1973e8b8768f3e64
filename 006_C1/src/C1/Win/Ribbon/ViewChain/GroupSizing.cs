using System;

namespace C1.Win.Ribbon
{
    /// <summary>
    /// How far a ribbon group is shrunk to fit the width of its tab: from full size (the default)
    /// through a trimmed caption, medium and small items, to collapsed galleries and finally a
    /// group shown as one button that drops its contents down.
    /// </summary>
    [Flags]
    public enum GroupSizing
    {
        Full = 0,
        TrimGroupCaption = 1,
        Medium = 2,
        Small = 4,
        CollapsedGalleries = 8,
        /// <summary>Small and collapsed galleries: the sizings where items drop their captions.</summary>
        SmallToCG = Small | CollapsedGalleries,
        Collapsed = 16,
        Auto = 32,
    }

    /// <summary>
    /// The sizings an item keeps its caption in; 0 lets the item drop it when the group is small.
    /// </summary>
    [Flags]
    public enum SupportedGroupSizing
    {
        None = 0,
    }
}
