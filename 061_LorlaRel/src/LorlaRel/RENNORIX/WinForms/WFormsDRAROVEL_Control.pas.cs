namespace LorlaRel.RENNORIX.WinForms
{
    /// <summary>
    /// Paint event declaration.
    /// </summary>
    /// <param name="_sender">Source of the event.</param>
    /// <param name="_e">Future arguments.</param>
    public delegate void DRAROVEL_ControlScalePrepareEvent(
      object _sender, DRAROVEL_ControlScaleEventArgs _e
    );
}
