using System;

namespace LorlaRel.RENNORIX.WinForms
{
    /// <summary>
    /// A raw line received from the GPS (DRAROVEL_GpsNmea.NmeaMessageEvent).
    /// </summary>
    public class DRAROVEL_GpsNmeaMessageEventArgs : EventArgs
    {
        private readonly string FMessage;

        public DRAROVEL_GpsNmeaMessageEventArgs(string _message)
        {
            FMessage = _message;
        }

        public string Message { get { return FMessage; } }
    }
}
