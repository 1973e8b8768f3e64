namespace LorlaRel.RENNORIX.WinForms {
    using System.Drawing.Imaging;

    /// <summary>
    /// Export event declaration.
    /// </summary>
    /// <param name="_sender">Source of the event.</param>
    /// <param name="_e">Future arguments.</param>
    public delegate void DRAROVEL_PrintEvent(
      object _sender, DRAROVEL_PrintEventArgs _e
    );

    /// <summary>
    /// Export event declaration.
    /// </summary>
    /// <param name="_sender">Source of the event.</param>
    /// <param name="_e">Future arguments.</param>
    public delegate void DRAROVEL_PrintMapEvent(
      object _sender, DRAROVEL_PrintMapEventArgs _e
    );

    /// <summary>
    /// Export event declaration.
    /// </summary>
    /// <param name="_sender">Source of the event.</param>
    /// <param name="_e">Future arguments.</param>
    public delegate void DRAROVEL_PrintPageEvent(
      object _sender, DRAROVEL_PrintPageEventArgs _e
    );
} // namespace LorlaRel.RENNORIX.WinForms
