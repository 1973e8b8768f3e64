using System;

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
    }
}
