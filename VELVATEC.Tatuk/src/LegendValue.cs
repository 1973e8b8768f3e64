using System;

namespace VELVATEC.Tatuk
{
    /// <summary>
    /// A value of a legend field, with the text the legend shows for it.
    /// </summary>
    public class LegendValue : IEquatable<LegendValue>
    {
        private readonly object _Value;
        private readonly string _Description;

        public LegendValue(object value)
            : this(value, null)
        {
        }

        public LegendValue(object value, string description)
        {
            _Value = value;
            _Description = description;
        }

        public object Value { get { return _Value; } }

        /// <summary>
        /// The text shown in the legend: the description, or the value when there is none.
        /// </summary>
        public string Description
        {
            get { return string.IsNullOrEmpty(_Description) ? Text : _Description; }
        }

        /// <summary>
        /// The value as text.
        /// </summary>
        public string Text
        {
            get { return _Value == null ? string.Empty : _Value.ToString(); }
        }

        public bool Equals(LegendValue other)
        {
            return !ReferenceEquals(other, null) && string.Equals(Text, other.Text);
        }

        public override bool Equals(object obj) { return Equals(obj as LegendValue); }

        public override int GetHashCode() { return Text.GetHashCode(); }

        public override string ToString() { return Description; }
    }
}
