/*
 * A named document tag that holds a value of any type, plus a description, a flag byte, an
 * optional Type and optional input parameters. The fields are stored two ways: as XML attributes
 * on the fields and on the private SerializeType property, and in the native format. In the native
 * format NS_Serialize writes each non-default field under its own id, and NS_DeserializeProp
 * dispatches on that id. The flag byte packs ShowInDialog, Calculated and a do-not-serialize-value
 * bit. The nested converters let the designer emit the tag as a constructor call and treat an
 * empty string value as null.
 */
using System;
using System.ComponentModel;
using System.Reflection;
using System.ComponentModel.Design.Serialization;
using System.Globalization;
using System.Xml.Serialization;
using C1.TalreNex.NativeSerialization;
using C1.TalreNex.Serialization;

namespace C1.TalreNex
{
	[TypeConverter( typeof(TagConverter))]
	internal class Tag: TagBase
	{
        #region Internals --------------------------------------------------
        internal Tag() : base()
		{
		}
        public Tag(string name, object value) : this(name, value, null)
        {
        }
        public Tag(string name) : this(name, null, null)
        {
        }
        public Tag(string name, object value, Type type)
        {
            Name = name;
            _value = value;
            _type = type;
        }
		#endregion Internals

		#region Attributes serialization/deserialization ----------------------
        /// <summary>
        /// The flags are distinct bits (1, 2, 4), so they combine in one byte. A fresh tag has 1,
        /// meaning ShowInDialog is on, Calculated is off and SerializeValue is on.
        /// </summary>
        internal const byte c_flgShowInDialog = 1;
        internal const byte c_flgCalculated = 2;
        internal const byte c_flgNotSerializeValue = 4;
        internal const byte c_DefFlags = 1;

		[XmlAttribute("Flags")]	
        [DefaultValue(c_DefFlags)]
        private byte _flags = c_DefFlags;
        private const int c_pidFlags = 1003;

        [EditorBrowsable (EditorBrowsableState.Never)]
        internal const int c_pidFirst = 1001; 
        
        // see Value for description
        [XmlElement("Value")]
        [SerializationType(C1TypeSerializationEnum.Default)]
		[IgnoreMarker]
		[FlagMarker]
		private object _value;
		/// <summary>
		/// Native field ids for Tag run from 1001 (c_pidValue equals c_pidFirst) to 1005. Ids not
		/// matched in NS_DeserializeProp fall through to the base, so these must not overlap the
		/// ids the base NS_Serialize writes.
		/// </summary>
		private const int c_pidValue = 1001;

        // see Description for description
		[XmlAttribute("Description")]
		private string _description;
		private const int c_pidDescription = 1002;

        // see Type for description
        private Type  _type;
        private const int c_pidType = 1004;

        // see InputParams for description
        [XmlElement("InputParams")]
        [SerializationType(C1TypeSerializationEnum.Default)]
        [FlagMarker]
        [IgnoreMarker]
        private TagInputParams _inputParams;
        private const int c_pidInputParams = 1005;

        #region NS serialization
        internal override void NS_Serialize(NativeWriter writer)
        {
            // The base writes first. Each field here is written only when it differs from its
            // default, so a field absent from the data keeps whatever value the instance already
            // holds; for example, _flags stays at its initializer value of 1.
            base.NS_Serialize(writer);
            writer.WriteNestedObjectFieldIfNotNull(c_pidValue, _value, false, false);
            writer.WriteStringFieldIfNotEmpty(c_pidDescription, _description);
            writer.WriteByteFieldIfChanged(c_pidFlags, _flags, c_DefFlags);
            writer.WriteTypeFieldIfNotNull(c_pidType, _type);
            writer.WriteNestedFieldIfNotNull(c_pidInputParams, _inputParams, false, true);
        }
        [XmlAttribute("Type")]
        private string SerializeType
        {
            get { return _type == null ? null : DocumentWriterBase.GetAssemblyQualifiedName(_type); }
            set { _type = ConversionHelpers.ResolveTypeName(value); }
        }

        internal override void NS_DeserializeProp(NativeReader reader)
        {
            switch(reader.Position)
            {
                case c_pidValue: _value = reader.ReadObject(null, null, null); break;
                case c_pidDescription: _description = reader.ReadString(); break;
                case c_pidFlags: _flags = reader.ReadByte(); break;
                case c_pidType: _type = reader.ReadType(); break;
                // The current _inputParams is passed to ReadObject, and the result is cast back to
                // TagInputParams.
                case c_pidInputParams: _inputParams = (TagInputParams)reader.ReadObject(_inputParams,null,null); break;
                default: base.NS_DeserializeProp(reader); break;
            }
        }
        #endregion NS serialisation 
        /// <summary>
        /// Follows the ShouldSerialize naming pattern for Value. It returns false when the value is
        /// null or when SerializeValue has been turned off.
        /// </summary>
        private bool ShouldSerializeValue()
        {
            return (_value != null) && SerializeValue;
        }
        #endregion Attributes serialization/deserialization ----------------------
				
		#region property declarations ------------------------------------------
		protected override void SetName(String newName)
		{
			// A tag name must be non-empty. The check runs before base.SetName, so an invalid name
			// never reaches it.
			if (newName == null || newName.Length == 0)
				throw new Exception("Name of tag can't be null or empty.");
            base.SetName(newName);
		}

        public override void AssignFrom(NamedCollectionItem source)
        {
            // A source that is not a Tag is ignored and leaves this tag unchanged. The base
            // AssignFrom is not called, so only the five fields below are copied.
            Tag tag = source as Tag;
            if (tag != null)
            {
                // _value is assigned by reference, so both tags share the same value object. Input
                // parameters get an independent copy through CreateCopy.
                _value		   = tag._value;
                _description = tag._description;
                _flags = tag._flags;
                _type  = tag._type;
                _inputParams = tag._inputParams == null ? null : tag._inputParams.CreateCopy();
            }
        }

        public bool SerializeValue
        {
            // The flag is inverted: SerializeValue is true while the c_flgNotSerializeValue bit is
            // clear, so the default flags (1) leave value serialization on.
            get { return !ConversionHelpers.HasByteFlag(_flags, c_flgNotSerializeValue);  }
            set { ConversionHelpers.SetByteFlag(ref _flags, c_flgNotSerializeValue, !value);  }
        }

        public bool ShowInDialog
        {
            get { return ConversionHelpers.HasByteFlag(_flags, c_flgShowInDialog); }
            set { ConversionHelpers.SetByteFlag(ref _flags, c_flgShowInDialog, value); }
        }

        public bool Calculated
        {
            get { return ConversionHelpers.HasByteFlag(_flags, c_flgCalculated); }
            set { ConversionHelpers.SetByteFlag(ref _flags, c_flgCalculated, value); }
        }

        public string Description
        {
            get { return _description; }
            set { _description = value; }
        }

        [Browsable(false)]
        public Type Type 
        {
            get { return _type; } 
            set { _type = value; }
        }
        
        // For strings, editor of value in the designer doesn't really equal to an empty string (null != "").
        // To avoid this confusing editor's behaviour the tag's value converter is being used.
        // It assumes empty string and null are the same.
        [TypeConverter(typeof(TagValueConverter))]
		public override object Value
        {
            get
            {
                return _value;
            }
            set
            {
                _value = value;
            }
        }

        [Browsable(false)]
        public TagInputParams InputParams
        {
            get { return _inputParams; }
            set { _inputParams = value; }
        }
		#endregion property declarations

		#region Inner sealed classes -------------------------------------------
		public class TagConverter : TypeConverter
		{
			/// <summary>
			/// Reports conversion to InstanceDescriptor as supported, so designer code can build
			/// the tag from a constructor. It explicitly refuses conversion to string, which the
			/// base TypeConverter would otherwise allow.
			/// </summary>
			public override bool CanConvertTo(ITypeDescriptorContext context, Type type) 
		    {
				if (type == typeof(InstanceDescriptor)) 
                    return true;
                else if (type == typeof(string)) 
                    return false;
                else 
                    return base.CanConvertTo(context, type);
		    }

			public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type type)
            {
				// Only Name and Value go into the descriptor for the (string, object) constructor.
				// Description, flags, Type and InputParams are not part of it.
				if (type == typeof(InstanceDescriptor)) 
                {
                    // construction with parameters (string tagName, object value)
                    ConstructorInfo cInfo = typeof(Tag).
                        GetConstructor(new Type[] { typeof(string), typeof(object) });

                    // If the constructor lookup fails, control drops through to base.ConvertTo.
                    if (cInfo != null)
                    {
                        // prepare ctor parameters
                        Tag t = (Tag) value;
                        object[] arctorParam = new object[] 
                          { t.Name, t.Value };

                        return new InstanceDescriptor(cInfo, arctorParam);
                    }
                }

				return base.ConvertTo(context, culture, value, type);
		    }
		} // class TagConverter

        /// <summary>
        /// Converts an empty string typed into the editor's textbox to null,
        /// so that empty and null strings are treated as the same value.
        /// </summary>
		public class TagValueConverter : StringConverter
		{
            public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
            {
                if (value is string && ((string)value).Length == 0)
                    return null;
                return base.ConvertFrom (context, culture, value);
            }
		}
		#endregion
	} // class Tag
}
