using System;
using System.Collections.Generic;
using System.Data;
using DALRINOR.Common.Extensions.PCL;

namespace VELVATEC.Roadsoft.Culvert.OM.PCL
{
    /// <summary>
    /// One rating of a culvert: culvert, channel and waterway ratings (codes of zlkCULV_Rating).
    /// </summary>
    public class Rating : CulvertModelBase
    {
        private int _ID;
        private int _CulvertID;
        private DateTime _Date;
        private short _CulvertRating;
        private short _ChannelRating;
        private short _WaterwayRating;
        private string _Inspector;
        private string _Memo;

        public int ID { get { return _ID; } set { SetField(ref _ID, value, nameof(ID)); } }
        public int CulvertID { get { return _CulvertID; } set { SetField(ref _CulvertID, value, nameof(CulvertID)); } }
        public DateTime Date { get { return _Date; } set { SetField(ref _Date, value, nameof(Date)); } }
        public short CulvertRating { get { return _CulvertRating; } set { SetField(ref _CulvertRating, value, nameof(CulvertRating)); } }
        public short ChannelRating { get { return _ChannelRating; } set { SetField(ref _ChannelRating, value, nameof(ChannelRating)); } }
        public short WaterwayRating { get { return _WaterwayRating; } set { SetField(ref _WaterwayRating, value, nameof(WaterwayRating)); } }
        public string Inspector { get { return _Inspector; } set { SetField(ref _Inspector, value, nameof(Inspector)); } }
        public string Memo { get { return _Memo; } set { SetField(ref _Memo, value, nameof(Memo)); } }

        /// <summary>The rating with this ID of the culvert, or null when there is none.</summary>
        public static Rating GetRating(int culvertID, int ratingID)
        {
            using (DataTable dt = DAL.OMDAL.Rating.GetRating(culvertID, ratingID))
            {
                // When the query returns several rows, only the first is used. The rating is built
                // before the table is disposed.
                return dt.Rows.Count == 0 ? null : FromRow(dt.Rows[0]);
            }
        }

        /// <summary>The ratings of the culvert.</summary>
        public static List<Rating> GetRatings(int culvertID)
        {
            // Never null: a culvert with no ratings gives an empty list.
            var list = new List<Rating>();
            using (DataTable dt = DAL.OMDAL.Rating.GetRatings(culvertID))
            {
                foreach (DataRow row in dt.Rows)
                    list.Add(FromRow(row));
            }
            return list;
        }

        /// <summary>A rating from a row of CULV_Ratings (ID, CulvertID, RateDate, Rating, ChnnlRatng, WatrwayRtg, Inspector, Memo).</summary>
        private static Rating FromRow(DataRow row)
        {
            // Fields are written directly, not through the properties, so SetField does not run
            // while a row is being loaded.
            return new Rating
            {
                _ID = row["ID"].ToValueOrDefault<int>(),
                _CulvertID = row["CulvertID"].ToValueOrDefault<int>(),
                _Date = row["RateDate"].ToValueOrDefault<DateTime>(),
                _CulvertRating = row["Rating"].ToValueOrDefault<short>(),
                _ChannelRating = row["ChnnlRatng"].ToValueOrDefault<short>(),
                _WaterwayRating = row["WatrwayRtg"].ToValueOrDefault<short>(),
                _Inspector = row["Inspector"].ToValueOrDefault<string>(),
                _Memo = row["Memo"].ToValueOrDefault<string>()
            };
        }

        /// <summary>
        /// Writes the rating through the culvert data access layer, then marks it unchanged.
        /// </summary>
        public void Save()
        {
            DAL.OMDAL.Rating.Save(this);
            // This comes after the save, so a save that throws leaves DataChanged as it was.
            DataChanged = false;
        }

        /// <summary>Stores the edits made since BeginEdit.</summary>
        public void EndEdit()
        {
            // There is no DataChanged check, so ending an edit writes to the database even when
            // nothing was changed.
            Save();
        }

        /// <summary>
        /// Removes the row only. This object keeps its values and its DataChanged state.
        /// </summary>
        public void Delete()
        {
            DAL.OMDAL.Rating.Delete(this);
        }
    }
}
