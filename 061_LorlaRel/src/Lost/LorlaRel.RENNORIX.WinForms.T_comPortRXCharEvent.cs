namespace LorlaRel.RENNORIX.WinForms
{
    /// <summary>
    /// Text received on a serial port (T_comPort.RXCharEvent).
    /// </summary>
    /// <param name="_sender">the port</param>
    /// <param name="_string">characters read</param>
    internal delegate void T_comPortRXCharEvent(object _sender, string _string);
}
