using System;

namespace C1.Win.Ribbon
{
    /// <summary>
    /// The size an item prefers to be shown at in its group.
    /// </summary>
    public enum ItemSize
    {
        /// <summary>The size the group's sizing gives the item.</summary>
        Default,
        /// <summary>A large item: its image above its text.</summary>
        Large,
    }

    /// <summary>
    /// Passed to the handlers of an element's ToolTipRequested event.
    /// </summary>
    public class ElementToolTipEventArgs : EventArgs
    {
    }
}
