/*
 * Input parameters for a numeric tag value: minimum, maximum, increment and number of decimal
 * places. The defaults are the full decimal range, an increment of 1, and BitFlagHelper (0)
 * decimal places. The native format writes each field under ids 1001 to 1004 only when it differs
 * from its default, and NS_DeserializeProp restores whichever ids are present. AssignFrom copies
 * all four fields from another instance of this type.
 */
using System.Xml.Serialization;
using System.ComponentModel;
using C1.TalreNex.NativeSerialization;

namespace C1.TalreNex
{
	/// <summary>
	/// Input parameters for input of numeric tags values
	/// </summary>
    internal class TagNumericInputParams : TagInputParams
	{
        public TagNumericInputParams()
        {
        }
        public TagNumericInputParams(decimal min, decimal max, decimal increment, int decimalPlaces)
        {
            // This constructor does not chain to this(), but field initializers still run first,
            // and all four fields are then overwritten.
            _minimum  = min;
            _maximum  = max;
            _increment  = increment;
            _decimalPlaces  = decimalPlaces;
        }
        #region Attributes serialization/deserialization ----------------------
        /// <summary>
        /// The decimal defaults are static readonly and cannot appear in an attribute argument, so
        /// the three decimal fields rely on the ShouldSerialize methods below instead of
        /// DefaultValue. Only _decimalPlaces, an int, has a DefaultValue.
        /// </summary>
        [XmlAttribute("MinValue")]			
        private decimal _minimum = DefaultMinimum;

        [XmlAttribute("MaxValue")]			
        private decimal _maximum = DefaultMaximum;

        [XmlAttribute("Increment")]			
        private decimal _increment = DefaultIncrement;
		
        [XmlAttribute("DecimalPlaces")]		
        [DefaultValue(BitFlagHelper)]		
        private int _decimalPlaces = BitFlagHelper;
		
        [EditorBrowsable (EditorBrowsableState.Never)]
        internal const int PidFirst = TagInputParams.SerializationStartId + 1000; 
        #region serialization
		/// <summary>
		/// PidFirst is 1001, giving ids 1001 for minimum, 1002 for maximum, 1003 for increment and
		/// 1004 for decimal places.
		/// </summary>
		private const int c_pidMinimum		  = PidFirst + 0;
		private const int c_pidMaximum		  = PidFirst + 1;
		private const int c_pidIncrement      = PidFirst + 2;
		private const int c_pidDecimalPlaces  = PidFirst + 3;
        #endregion
        #region NS serialization
        internal override void NS_Serialize(NativeWriter writer)
        {
            base.NS_Serialize(writer);
            writer.WriteDecimalFieldIfChanged(c_pidMinimum, _minimum, DefaultMinimum);
            writer.WriteDecimalFieldIfChanged(c_pidMaximum, _maximum, DefaultMaximum);
            writer.WriteDecimalFieldIfChanged(c_pidIncrement, _increment, DefaultIncrement);
            // DecimalPlaces is compared with BitFlagHelper, so a value of 0 is not written and
            // reads back as the initializer's 0.
            writer.WriteInt32FieldIfChanged(c_pidDecimalPlaces, _decimalPlaces, BitFlagHelper);
        }
        internal override void NS_DeserializeProp(NativeReader reader)
        {
            switch(reader.Position)
            {
                case c_pidMinimum: _minimum = reader.ReadDecimal(); break;
                case c_pidMaximum: _maximum = reader.ReadDecimal(); break;
                case c_pidIncrement: _increment = reader.ReadDecimal(); break;
                case c_pidDecimalPlaces: _decimalPlaces = reader.ReadInt32(); break;
                // Unknown ids go to the base, which does nothing with them in TagInputParams.
                default : base.NS_DeserializeProp(reader); break;
            }
        }
        #endregion
        /// <summary>
        /// These return true only for values that differ from the defaults; for example, a minimum
        /// of 0 differs from decimal.MinValue and is serialized.
        /// </summary>
        private bool ShouldSerializeMinimum()
        {
            return _minimum != DefaultMinimum;
        }
        private bool ShouldSerializeMaximum()
        {
            return _maximum != DefaultMaximum;
        }
        private bool ShouldSerializeIncrement()
        {
            return _increment != DefaultIncrement;
        }
        #endregion
		
		#region Base class overrides -------------------------------------------
        public override void AssignFrom(TagInputParams from)
        {
            base.AssignFrom (from);

            // A source of another type leaves these fields as they are.
            TagNumericInputParams f = from as TagNumericInputParams;
            if (f != null)
            {
                _minimum = f._minimum;
                _maximum = f._maximum;
                _increment = f._increment;
                _decimalPlaces = f._decimalPlaces;
            }
        }
		#endregion
		
		#region property declarations ------------------------------------------
		public decimal Minimum
		{
			get { return _minimum; }
			set { _minimum = value; }
		}
		
		public decimal Maximum
		{
			get { return _maximum; }
			set { _maximum = value; }
		}

        public decimal Increment
		{
			get { return _increment; }
			set { _increment = value; }
		}

		public int DecimalPlaces
		{
			get { return _decimalPlaces; }
			set { _decimalPlaces = value; }
		}
		#endregion

		#region Default values -------------------------------------------------
		// minimum editable value (contorol will not let you set this value to one below)
		internal static readonly decimal DefaultMinimum = decimal.MinValue;
		// maximum editable value (contorol will not let you set this value to one higher)
		internal static readonly decimal DefaultMaximum = decimal.MaxValue;
		// set the amount to increment or decrement
		internal static readonly decimal DefaultIncrement = decimal.One;
		// integer value ' sets the number of decimal places to display 
		internal const int BitFlagHelper = 0;
		#endregion
	}
}
