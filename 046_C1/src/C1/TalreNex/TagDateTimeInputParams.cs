/*
 * Input parameters for a date/time tag value: an allowed range, a DateTimePickerFormat and an
 * optional custom format string. Constructors chain from the four-argument form through the
 * two-argument form to the parameterless one. Field initializers run before any of them, so any
 * setting not passed keeps its default. The values go to the native format under ids 1001 to 1004,
 * each written only when it differs from its default, and AssignFrom copies them from another
 * instance of the same type.
 */
using System;
using C1.TalreNex.NativeSerialization;
using System.Windows.Forms;
using System.Xml.Serialization;
using System.ComponentModel;

namespace C1.TalreNex
{
    /// <summary>
    /// Input parameters for input of date\time tags values
    /// </summary>
    internal class TagDateTimeInputParams : TagInputParams
    {
        public TagDateTimeInputParams()
        {
        }
        public TagDateTimeInputParams(DateTime minDate, DateTime maxDate, 
            DateTimePickerFormat pickerFormat, string customFormat)
            : this(pickerFormat, customFormat)
        {
            _minDate = minDate;
            _maxDate = maxDate;
        }
        public TagDateTimeInputParams(DateTimePickerFormat pickerFormat, string customFormat)
            : this()
        {
            _format = pickerFormat;
            _customFormat = customFormat;
        }

        #region Attributes serialization/deserialization ----------------------
        /// <summary>
        /// The DateTime defaults are static readonly rather than const, so these fields carry no
        /// DefaultValue attribute. ShouldSerializeMinDate and ShouldSerializeMaxDate compare
        /// against the defaults instead.
        /// </summary>
        [XmlAttribute("MinDate")]
        private DateTime _minDate = DefaultMinDate;

        [XmlAttribute("MaxDate")]
        private DateTime _maxDate = DefaultMaxDate;

        [XmlAttribute("Format")]
        [DefaultValue(DefaultFormat)]
        private DateTimePickerFormat _format = DefaultFormat;

        [XmlAttribute("CustomFormat")]
        private string _customFormat;

        [EditorBrowsable (EditorBrowsableState.Never)]
        internal const int PidFirst = TagInputParams.SerializationStartId + 1000; 
        #region serialize
        private const int c_pidMinDate = PidFirst + 0;
        private const int c_pidMaxDate = PidFirst + 1;
        private const int c_pidFormat = PidFirst + 2;
        private const int c_pidCustomFormat = PidFirst + 3;
        #endregion
        #region NS serialization
        internal override void NS_Serialize(NativeWriter writer)
        {
            // The base writes first; in TagInputParams its NS_Serialize writes nothing.
            base.NS_Serialize(writer);
            writer.WriteDateTimeFieldIfChanged(c_pidMinDate, _minDate, DefaultMinDate);
            writer.WriteDateTimeFieldIfChanged(c_pidMaxDate, _maxDate, DefaultMaxDate);
            // The enum is written as a variable-length integer, and only when it is not Long.
            // NS_DeserializeProp casts it back through int.
            writer.WriteVarInt64FieldIfChanged(c_pidFormat, (int)_format, (int)DefaultFormat);
            writer.WriteStringFieldIfNotEmpty(c_pidCustomFormat, _customFormat);
        }
        internal override void NS_DeserializeProp(NativeReader reader)
        {
            switch(reader.Position)
            {
                case c_pidMinDate: _minDate = reader.ReadDateTime(); break;
                case c_pidMaxDate: _maxDate = reader.ReadDateTime(); break;
                case c_pidFormat: _format = (DateTimePickerFormat)(int)reader.ReadVarInt64(); break;
                case c_pidCustomFormat: _customFormat = reader.ReadString(); break;
                // Ids not handled here go to the base, whose TagInputParams version does nothing
                // with them.
                default : base.NS_DeserializeProp(reader); break;
            }
        }
        #endregion
        // methods for conditional serialization of minDate, maxDate
        private bool ShouldSerializeMinDate()
        {
            return _minDate != DefaultMinDate;
        }
        private bool ShouldSerializeMaxDate()
        {
            return _maxDate != DefaultMaxDate;
        }
        #endregion

        #region Base class overrides -------------------------------------------
        public override void AssignFrom(TagInputParams from)
        {
            base.AssignFrom(from);
            
            // A source of another TagInputParams type copies nothing beyond what the base copies,
            // and the base copies nothing in TagInputParams.
            TagDateTimeInputParams f = from as TagDateTimeInputParams;
            if (f != null)
            {
                _minDate = f._minDate;
                _maxDate = f._maxDate;
                _format = f._format;
                _customFormat = f._customFormat;
            }
        }
        #endregion

        #region property declarations ------------------------------------------
        public String CustomFormat
        {
            // A null custom format reads as an empty string; the setter stores null exactly as
            // given.
            get { return _customFormat != null ? _customFormat : String.Empty; }
            set { _customFormat = value; }
        }
        public DateTime MinDate
        {
            get { return _minDate; }
            set { _minDate = value; }
        }
        public DateTime MaxDate
        {
            get { return _maxDate; }
            set { _maxDate = value; }
        }
        public DateTimePickerFormat Format
        {
            get { return _format; }
            set { _format = value; }
        }
        #endregion

        #region Default values -------------------------------------------------
        // the earliest value that can be entered in the picker.
        internal static readonly DateTime DefaultMinDate = DateTime.MinValue;
        // the latest value that can be entered in the picker.
        internal static readonly DateTime DefaultMaxDate = DateTime.MaxValue;
        // default format getting from the operating system or regional settings.
        internal const DateTimePickerFormat DefaultFormat = DateTimePickerFormat.Long;
        #endregion
    }
}
