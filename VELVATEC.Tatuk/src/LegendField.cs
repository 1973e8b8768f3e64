using System;
using System.ComponentModel;
using DALRINOR.MapComponent;

namespace VELVATEC.Tatuk
{
    /// <summary>
    /// A field a legend groups the shapes of a layer by.
    /// </summary>
    public class LegendField : INotifyPropertyChanged
    {
        private LegendFieldType _Type;
        private string _Name;
        private string _FriendlyName;

        public LegendField()
        {
        }

        public LegendField(LegendFieldType type, string name, string friendlyName)
        {
            _Type = type;
            _Name = name;
            _FriendlyName = friendlyName;
        }

        public event PropertyChangedEventHandler PropertyChanged;

        protected virtual void OnPropertyChanged(string propertyName)
        {
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null) handler(this, new PropertyChangedEventArgs(propertyName));
        }

        public LegendFieldType Type
        {
            get { return _Type; }
            set { _Type = value; }
        }

        /// <summary>
        /// The name of the field in the layer.
        /// </summary>
        public string Name
        {
            get { return _Name; }
            set { _Name = value; }
        }

        public string FriendlyName
        {
            get { return _FriendlyName; }
            set { _FriendlyName = value; }
        }

        /// <summary>
        /// Two fields are equal when the name (compared ordinally, case counts) and the type both
        /// match. The friendly name plays no part.
        /// </summary>
        public override bool Equals(object obj)
        {
            LegendField other = obj as LegendField;
            return !ReferenceEquals(other, null) && string.Equals(_Name, other._Name) && _Type == other._Type;
        }

        public override int GetHashCode()
        {
            // Only the name is hashed, which stays consistent with Equals. A null name hashes to
            // 0.
            return _Name == null ? 0 : _Name.GetHashCode();
        }

        public override string ToString()
        {
            // This is what the builder's field list shows: the friendly name, or the name when the
            // friendly one is null or empty.
            return string.IsNullOrEmpty(_FriendlyName) ? _Name : _FriendlyName;
        }
    }

    /// <summary>
    /// Which shapes a legend item stands for: those whose field holds the value, or lies between the
    /// two values.
    /// </summary>
    public class LegendQuery
    {
        private readonly LegendField _Field;
        private readonly LegendValue _MinValue;
        private readonly LegendValue _MaxValue;

        public LegendQuery(LegendField field, LegendValue value)
            : this(field, value, null)
        {
        }

        public LegendQuery(LegendField field, LegendValue minValue, LegendValue maxValue)
        {
            // The field is required; either value may be null.
            if (field == null) throw new ArgumentNullException("field");
            _Field = field;
            _MinValue = minValue;
            _MaxValue = maxValue;
        }

        public LegendField Field { get { return _Field; } }

        public LegendValue MinValue { get { return _MinValue; } }

        public LegendValue MaxValue { get { return _MaxValue; } }

        /// <summary>
        /// A single-value query has no maximum, so the maximum alone decides whether this is a
        /// range.
        /// </summary>
        public bool IsRange { get { return _MaxValue != null; } }

        public override string ToString()
        {
            if (_MinValue == null) return string.Empty;
            // With no minimum the label is empty, even if a maximum is set. A range joins the
            // minimum's Description and the maximum's Text, as in "low - high".
            return _MaxValue == null ? _MinValue.Description : _MinValue.Description + " - " + _MaxValue.Text;
        }
    }
}
