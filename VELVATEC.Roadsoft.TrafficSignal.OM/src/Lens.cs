using System;

namespace VELVATEC.Roadsoft.TrafficSignal.OM
{
    /// <summary>
    /// A lens of a signal (SIGNAL_Lens) and the date it went in.
    /// </summary>
    public class Lens
    {
        public Lens(int id, int signalID, LightStyleLookupValue lightStyle, DateTime effectiveDate)
        {
            ID = id;
            SignalID = signalID;
            LightStyle = lightStyle;
            EffectiveDate = effectiveDate;
        }

        public int ID { get; set; }
        public int SignalID { get; set; }
        public LightStyleLookupValue LightStyle { get; set; }
        public DateTime EffectiveDate { get; set; }
    }
}
