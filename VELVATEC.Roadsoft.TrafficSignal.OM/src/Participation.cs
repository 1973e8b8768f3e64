using System;
using System.Collections.Generic;
using System.Data;
using DALRINOR.Common.Extensions.PCL;

namespace VELVATEC.Roadsoft.TrafficSignal.OM
{
    /// <summary>
    /// An agency's share in a signal location (SIGNAL_Participation).
    /// </summary>
    public class Participation
    {
        /// <summary>
        /// Holds the snapshot from BeginEdit. It is null whenever no edit is open.
        /// </summary>
        private Participation _Backup;

        /// <summary>The participation with the given ID (SIGNAL_Participation_Select: the columns SIGNAL_Participation_Update saves).</summary>
        public static Participation GetParticipation(int participationID)
        {
            using (DataTable dt = DAL.OMDAL.Participation.GetParticipation(participationID))
            {
                return dt.Rows.Count > 0 ? FromRow(dt.Rows[0]) : null;
            }
        }

        /// <summary>The participating agencies of a signal location (SIGNAL_Participation_List).</summary>
        public static List<Participation> GetParticipationList(int locationID)
        {
            var list = new List<Participation>();
            using (DataTable dt = DAL.OMDAL.Participation.GetParticipationList(locationID))
            {
                foreach (DataRow row in dt.Rows)
                {
                    list.Add(FromRow(row));
                }
            }
            return list;
        }

        private static Participation FromRow(DataRow row)
        {
            // The percent is read as a byte, so it lies in 0 to 255. Nothing here limits it to
            // 100.
            return new Participation(row["ID"].ToValueOrDefault<int>(), row["LocationID"].ToValueOrDefault<int>(),
                                     row["ParticipationAgency"].ToValueOrDefault<string>() ?? "", row["ParticipationPercent"].ToValueOrDefault<byte>(),
                                     row["ParticipationDate"].ToValueOrDefault<DateTime>(), row["MaintBy"].ToValueOrDefault<bool>(),
                                     row["ParticipationMemo"].ToValueOrDefault<string>() ?? "");
        }

        public void BeginEdit()
        {
            // Every field is a value type or a string, so this shallow copy keeps the whole state.
            _Backup = (Participation)MemberwiseClone();
        }

        public void CancelEdit()
        {
            // Calling this without BeginEdit, or twice, does nothing. ID and LocationID are never
            // restored.
            if (_Backup != null)
            {
                ParticipationAgency = _Backup.ParticipationAgency;
                ParticipationPct = _Backup.ParticipationPct;
                ParticipationDate = _Backup.ParticipationDate;
                MaintBy = _Backup.MaintBy;
                ParticipationMemo = _Backup.ParticipationMemo;
                _Backup = null;
            }
        }

        /// <summary>Ends the edit and saves the participation.</summary>
        public void EndEdit()
        {
            // The backup is dropped before saving. If Save throws, the edit can no longer be
            // cancelled.
            _Backup = null;
            DAL.OMDAL.Participation.Save(this);
        }

        public void Delete()
        {
            DAL.OMDAL.Participation.Delete(ID);
        }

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
        /// <summary>The share as the text the grid edits.</summary>
        public string ParticipationPctString
        {
            get { return ParticipationPct.ToString(); }
            // Any text that is not a whole number from 0 to 255 gives 0. For example "45" gives
            // 45, while "300", "abc", "" and null all give 0.
            set { ParticipationPct = Byte.TryParse(value, out Byte pct) ? pct : (Byte)0; }
        }
        public DateTime ParticipationDate { get; set; }
        public bool MaintBy { get; set; }
        public string ParticipationMemo { get; set; }
    }
}
