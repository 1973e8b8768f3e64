using System;

namespace VELVATEC.Roadsoft.TrafficSignal.OM
{
    /// <summary>
    /// An agency's share in a signal location (SIGNAL_Participation).
    /// </summary>
    public class Participation
    {
        public Participation(int id, int locationID, string participationAgency, Byte participationPct,
                             DateTime participationDate, bool maintBy, string participationMemo)
        {
            ID = id;
            LocationID = locationID;
            ParticipationAgency = participationAgency;
            ParticipationPct = participationPct;
            ParticipationDate = participationDate;
            MaintBy = maintBy;
            ParticipationMemo = participationMemo;
        }

        public int ID { get; set; }
        public int LocationID { get; set; }
        public string ParticipationAgency { get; set; }
        public Byte ParticipationPct { get; set; }
        public DateTime ParticipationDate { get; set; }
        public bool MaintBy { get; set; }
        public string ParticipationMemo { get; set; }
    }
}
