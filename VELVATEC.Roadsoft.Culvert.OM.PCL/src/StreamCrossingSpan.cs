using System;

namespace VELVATEC.Roadsoft.Culvert.OM.PCL
{
    /// <summary>
    /// One span of the structure measured by a stream crossing survey (CULV_StreamCrossingSpan).
    /// </summary>
    public class StreamCrossingSpan : StreamCrossingModelBase
    {
        private int _ID;
        private int _SurveyID;
        private decimal _Height;
        private decimal _Length;
        private CulvertMaterial _Material;
        private short _SpanNumber;
        private decimal _Width;

        /// <summary>
        /// Every argument is stored straight into its field, so building a span does not run
        /// SetField.
        /// </summary>
        public StreamCrossingSpan(int id, int surveyID, decimal height, decimal length, CulvertMaterial material, short spanNumber, decimal width)
        {
            _ID = id;
            _SurveyID = surveyID;
            _Height = height;
            _Length = length;
            _Material = material;
            _SpanNumber = spanNumber;
            _Width = width;
        }

        public int ID { get { return _ID; } set { SetField(ref _ID, value, nameof(ID)); } }
        public int SurveyID { get { return _SurveyID; } set { SetField(ref _SurveyID, value, nameof(SurveyID)); } }
        public decimal Height { get { return _Height; } set { SetField(ref _Height, value, nameof(Height)); } }
        public decimal Length { get { return _Length; } set { SetField(ref _Length, value, nameof(Length)); } }
        public CulvertMaterial Material { get { return _Material; } set { SetField(ref _Material, value, nameof(Material)); } }
        /// <summary>
        /// The number of this span within the structure. It is kept as a short, like the other
        /// coded survey values.
        /// </summary>
        public short SpanNumber { get { return _SpanNumber; } set { SetField(ref _SpanNumber, value, nameof(SpanNumber)); } }
        public decimal Width { get { return _Width; } set { SetField(ref _Width, value, nameof(Width)); } }
        /// <summary>
        /// These are text forms of the decimal measures for binding. Setting one goes through the
        /// decimal property, so SetField runs for that property, and the decimal stays the stored
        /// value.
        /// </summary>
        public string LengthString { get { return MeasureToString(Length); } set { Length = MeasureFromString(value); } }
        public string WidthString { get { return MeasureToString(Width); } set { Width = MeasureFromString(value); } }
        public string HeightString { get { return MeasureToString(Height); } set { Height = MeasureFromString(value); } }

        /// <summary>Stores the item through the culvert data access layer.</summary>
        public void Save()
        {
            DAL.OMDAL.StreamCrossingSpan.Save(this);
        }
    }
}
