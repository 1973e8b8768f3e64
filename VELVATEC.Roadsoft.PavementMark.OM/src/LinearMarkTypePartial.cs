using DALRINOR.Common.DB.PCL;

namespace VELVATEC.Roadsoft.PavementMark.OM.Linear
{
    /// <summary>A marking colour of LMARK_zlk_Color.</summary>
    public partial class ColorLookupValue : LookupValue
    {
        public ColorLookupValue() { }
        public ColorLookupValue(int id, string desc) : base(id, desc) { }
    }

    /// <summary>A line style (solid, broken, ...) of a partial.</summary>
    public class LineStyleLookupValue : LookupValue
    {
        public LineStyleLookupValue() { }
        public LineStyleLookupValue(int id, string desc) : base(id, desc) { }
    }

    /// <summary>
    /// One side of a linear mark type (LMARK_LinearPartial): a colour and a line style.
    /// </summary>
    public partial class LinearMarkTypePartial : LookupValue
    {
        private string _Name;
        private bool _UserDefined;
        private ColorLookupValue _Color;
        private LineStyleLookupValue _LineStyle;
        private bool _UseShapeA;

        public LinearMarkTypePartial()
        {
        }

        /// <summary>
        /// Fields are set directly, so building a partial raises no change notifications.
        /// </summary>
        public LinearMarkTypePartial(int id, string name, string description, string abbreviation, bool userDefined, ColorLookupValue color, LineStyleLookupValue lineStyle, bool useShapeA)
            : base(id, description, abbreviation)
        {
            _Name = name;
            _UserDefined = userDefined;
            _Color = color;
            _LineStyle = lineStyle;
            _UseShapeA = useShapeA;
        }

        /// <summary>
        /// Each setter raises a change only when the value differs. For Color and LineStyle, !=
        /// compares references unless those types overload the operator.
        /// </summary>
        public string Name { get { return _Name; } set { if (_Name != value) { _Name = value; OnPropertyChanged(nameof(Name)); } } }
        public bool UserDefined { get { return _UserDefined; } set { if (_UserDefined != value) { _UserDefined = value; OnPropertyChanged(nameof(UserDefined)); } } }
        public ColorLookupValue Color { get { return _Color; } set { if (_Color != value) { _Color = value; OnPropertyChanged(nameof(Color)); } } }
        public LineStyleLookupValue LineStyle { get { return _LineStyle; } set { if (_LineStyle != value) { _LineStyle = value; OnPropertyChanged(nameof(LineStyle)); } } }
        public bool UseShapeA { get { return _UseShapeA; } set { if (_UseShapeA != value) { _UseShapeA = value; OnPropertyChanged(nameof(UseShapeA)); } } }
    }

    public interface ILinearMarkTypePartialDAL : IDAL
    {
        /// <summary>
        /// The partial is passed by ref, so the implementation may replace the caller's reference
        /// as well as return one.
        /// </summary>
        LinearMarkTypePartial Create(ref LinearMarkTypePartial val);
        void Delete(LinearMarkTypePartial val);
        void Update(LinearMarkTypePartial val);
    }
}
