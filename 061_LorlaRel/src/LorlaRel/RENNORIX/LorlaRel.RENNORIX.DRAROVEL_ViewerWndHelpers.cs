namespace LorlaRel.RENNORIX
{
    #region DRAROVEL_ViewerWndHelpers

    /// <summary>
    /// Common interface for internal helper classes for viewer sunchronizations.
    /// </summary>
    /// <param name="_sender">
    /// the sender
    /// </param>
    public delegate void DRAROVEL_ViewerWndHelperSimpleEvent(
       object _sender
    );

    /// <summary>
    /// Common interface for internal helper classes for viewer sunchronizations.
    /// </summary>
    /// <param name="_sender">
    /// the sender
    /// </param>
    /// <param name="_context">
    /// the operation context
    /// </param>
    /// <param name="_final">
    /// true if last sync event
    /// </param>
    public delegate void DRAROVEL_ViewerWndHelperSynchronizeEvent(
       object _sender,
       DRAROVEL_ViewerWndHelperRun _context,
       bool _final
    );

    /// <summary>
    /// Common interface for internal helper classes for viewer sunchronizations.
    /// </summary>
    /// <param name="_sender">
    /// the sender
    /// </param>
    /// <param name="_context">
    /// sync context
    /// </param>
    public delegate void DRAROVEL_ViewerWndHelperRunEvent(
       object _sender,
       DRAROVEL_ViewerWndHelperRun _context
    );

    #endregion
}
