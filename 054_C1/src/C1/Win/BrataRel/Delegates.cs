/*
 * Declares event handler delegates that follow the standard sender plus event-args signature, one
 * for each event-args type, so an event declared with one of them hands its handler exactly that
 * args class.
 */
namespace C1.Win.BrataRel
{
    public delegate void ContextMenuShowingEventHandler(object sender, ContextMenuShowingEventArgs e);

    /// <summary>
    /// The three navigator handlers differ only in their args type (click, editing, error), so a
    /// handler written for one cannot be attached to the others.
    /// </summary>
    public delegate void InputNavigatorClickEventHandler(object sender, InputNavigatorClickEventArgs e);

    public delegate void InputNavigatorEditingEventHandler(object sender, InputNavigatorEditingEventArgs e);

    public delegate void InputNavigatorErrorEventHandler(object sender, InputNavigatorErrorEventArgs e);

    public delegate void LinkClickedEventHandler(object sender, LinkClickedEventArgs e);

    /// <summary>Handles a click on a hyperlink in a tooltip.</summary>
    public delegate void ToolTipLinkClickedEventHandler(object sender, ToolTipLinkClickedEventArgs e);

    public delegate void PrepareDateTimeFormatEventHandler(object sender, PrepareDateTimeFormatEventArgs e);

    public delegate void PrepareNumberFormatEventHandler(object sender, PrepareNumberFormatEventArgs e);

    public delegate void SpinButtonClickEventHandler(object sender, SpinButtonClickEventArgs e);
}
