using System;

namespace VELVATEC.Roadsoft.Culvert.OM.PCL
{
    /// <summary>
    /// One eroding area noted by a stream crossing survey (CULV_StreamCrossingErosion).
    /// </summary>
    public class StreamCrossingErosion : StreamCrossingModelBase
    {
        private int _ID;
        private int _SurveyID;
        private decimal _Depth;
        private bool _IsReachingStream;
        private decimal _Length;
        private ErosionLocation _Location;
        private ErosionMaterial _MaterialEroded;
        private decimal _Width;

        /// <summary>
        /// Every argument is stored straight into its field, so building an item does not run
        /// SetField.
        /// </summary>
        public StreamCrossingErosion(int id, int surveyID, decimal depth, bool isReachingStream, decimal length, ErosionLocation location, ErosionMaterial materialEroded, decimal width)
        {
            _ID = id;
            _SurveyID = surveyID;
            _Depth = depth;
            _IsReachingStream = isReachingStream;
            _Length = length;
            _Location = location;
            _MaterialEroded = materialEroded;
            _Width = width;
        }

        public int ID { get { return _ID; } set { SetField(ref _ID, value, nameof(ID)); } }
        public int SurveyID { get { return _SurveyID; } set { SetField(ref _SurveyID, value, nameof(SurveyID)); } }
        public decimal Depth { get { return _Depth; } set { SetField(ref _Depth, value, nameof(Depth)); } }
        public bool IsReachingStream { get { return _IsReachingStream; } set { SetField(ref _IsReachingStream, value, nameof(IsReachingStream)); } }
        public decimal Length { get { return _Length; } set { SetField(ref _Length, value, nameof(Length)); } }
        public ErosionLocation Location { get { return _Location; } set { SetField(ref _Location, value, nameof(Location)); } }
        public ErosionMaterial MaterialEroded { get { return _MaterialEroded; } set { SetField(ref _MaterialEroded, value, nameof(MaterialEroded)); } }
        public decimal Width { get { return _Width; } set { SetField(ref _Width, value, nameof(Width)); } }
        /// <summary>
        /// These are text forms of the decimal measures for binding. Setting one goes through the
        /// decimal property, so SetField runs for that property, and the decimal stays the stored
        /// value.
        /// </summary>
        public string LengthString { get { return MeasureToString(Length); } set { Length = MeasureFromString(value); } }
        public string WidthString { get { return MeasureToString(Width); } set { Width = MeasureFromString(value); } }
        public string DepthString { get { return MeasureToString(Depth); } set { Depth = MeasureFromString(value); } }

        /// <summary>Stores the item through the culvert data access layer.</summary>
        public void Save()
        {
            DAL.OMDAL.StreamCrossingErosion.Save(this);
        }
    }
}
