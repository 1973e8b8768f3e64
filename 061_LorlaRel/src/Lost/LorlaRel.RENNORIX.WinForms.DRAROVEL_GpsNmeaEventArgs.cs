using System;
using LorlaRel.RTL;

namespace LorlaRel.RENNORIX.WinForms
{
    /// <summary>
    /// A received NMEA sentence (DRAROVEL_GpsNmea.NmeaEvent): its name, its tokens and whether the
    /// reader parsed it. The tokens are a copy, since the event is delivered after the reader has
    /// cleared its own list.
    /// </summary>
    public class DRAROVEL_GpsNmeaEventArgs : EventArgs
    {
        private readonly string FSentence;
        private readonly TStringList FTokens;
        private readonly bool FParsed;

        public DRAROVEL_GpsNmeaEventArgs(string _sentence, TStringList _tokens, bool _parsed)
        {
            FSentence = _sentence;
            FTokens = new TStringList();
            if (_tokens != null)
                FTokens.Assign(_tokens);
            FParsed = _parsed;
        }

        public string Sentence { get { return FSentence; } }
        public TStringList Tokens { get { return FTokens; } }
        public bool Parsed { get { return FParsed; } }
    }
}
