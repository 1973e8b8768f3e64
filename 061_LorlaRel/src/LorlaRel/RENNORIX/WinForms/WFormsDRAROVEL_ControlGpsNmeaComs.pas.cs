namespace LorlaRel.RENNORIX.WinForms
{
    /// <summary>
    /// GPS on message event declaration.
    /// </summary>
    /// <param name="_sender">Source of the event.</param>
    /// <param name="_e">Future arguments.</param>
    public delegate void DRAROVEL_GpsNmeaEvent(
      object _sender, DRAROVEL_GpsNmeaEventArgs _e
    );

    /// <summary>
    /// GPS raw message event declaration.
    /// </summary>
    /// <param name="_sender">Source of the event.</param>
    /// <param name="_e">Future arguments.</param>
    public delegate void DRAROVEL_GpsNmeaMessageEvent(
      object _sender, DRAROVEL_GpsNmeaMessageEventArgs _e
    );
}
