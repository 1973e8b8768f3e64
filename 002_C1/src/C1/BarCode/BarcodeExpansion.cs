using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Text;
using C1.BarCode;
using C1.Win.BarCode.Localization;

#region PDF417
namespace C1.BarCode
{
	/// <summary>
	/// Represents a micro PDF417 barcode options.
	/// </summary>
	[TypeConverter(typeof(MicroPDF417OptionsConverter))]
	public class MicroPDF417Options : BarCodeOptionsBase
	{
		internal const char SpaceCharacter = '\u2000';// for display purposes

		private const MicroPDF417SymbolCompactionMode __defaultCompactionMode = MicroPDF417SymbolCompactionMode.Auto;
		private const MicroPDF417SymbolVersion __defaultVersion = MicroPDF417SymbolVersion.ColumnPriorAuto;
		private const int __defaultSegmentIndex = 0;
		private const int __defaultSegmentCount = 0;
		private const int __defaultFileID = 0;

		private const string __CompactionModeTag = "CompactionMode";
		private const string __VersionTag = "Version";
		private const string __SegmentIndexTag = "SegmentIndex";
		private const string __SegmentCountTag = "SegmentCount";
		private const string __FileIDTag = "FileID";
		private const string __EncodingCodePageTag = "EncodingCodePage";

        private MicroPDF417SymbolCompactionMode _compactionMode;
		private MicroPDF417SymbolVersion _version;
		private int _segmentIndex;
		private int _segmentCount;
		private int _fileID;
		private Encoding _encoding;

        #region Quick configuration parsing

		/// <summary>
		/// Initializes a new instance of the MicroPDF417Options class.
		/// </summary>
		public MicroPDF417Options()
			: base()
		{
			this._segmentCount = __defaultSegmentCount;
			this._segmentIndex = __defaultSegmentIndex;
			this._fileID = __defaultFileID;

			this._compactionMode = __defaultCompactionMode;
			this._version = __defaultVersion;

			this._encoding = DefaultEncoding;
		}

		/// <summary>
		/// Initializes a new instance of the MicroPDF417Options class.
		/// </summary>
		/// <param name="options">Quick configuration string.</param>
		/// <example>
		///  ?C#
		/// // Set MicroPDF417 options by code
		/// BarCode barCode = new BarCode();
		/// barCode.Symbology = Symbology.MicroPDF417;
		/// barCode.Text = "ABC123abc123!";
		/// ((MicroPDF417Options)barCode.SymbologyOptions).CompactionMode = MicroPDF417SymbolCompactionMode.Text;
		/// ((MicroPDF417Options)barCode.SymbologyOptions).Version = MicroPDF417SymbolVersion.Version1AC;
		/// ((MicroPDF417Options)barCode.SymbologyOptions).SegmentIndex = 0;
		/// ((MicroPDF417Options)barCode.SymbologyOptions).SegmentCount = 3;
		/// ((MicroPDF417Options)barCode.SymbologyOptions).FileID = 444;
		/// 
		/// // Or set MicroPDF417 options by quick configuration string
		/// barCode.SymbologyOptions = new MicroPDF417Options("CompactionMode=Text, Version=Version1AC, SegmentIndex=0, SegmentCount=3, FileID=444");
		/// 
		/// // The System.ArgumentException exception will be thrown when
		/// // followed quick configuration string are set, because "xxxx",
		/// // will not be recognized in quick configuration string.
		/// barCode.SymbologyOptions = new MicroPDF417Options("xxxx");
		/// 
		/// // Allow "xxxx", which will be ignored in quick configuration string
		/// barCode.SymbologyOptions = new MicroPDF417Options("xxxx,CompactionMode=Text, Version=Version1AC, SegmentIndex=0, SegmentCount=3, FileID=444");
		///  ?
		///  ?VB
		/// ' Set MicroPDF417 options by code
		/// Dim barCode As New BarCode()
		/// barCode.Symbology = Symbology.MicroPDF417
		/// barCode.Text = "ABC123abc123!"
		/// CType(barCode.SymbologyOptions, MicroPDF417Options).CompactionMode = MicroPDF417SymbolCompactionMode.Text
		/// CType(barCode.SymbologyOptions, MicroPDF417Options).Version = MicroPDF417SymbolVersion.Version1AC
		/// CType(barCode.SymbologyOptions, MicroPDF417Options).SegmentIndex = 0
		/// CType(barCode.SymbologyOptions, MicroPDF417Options).SegmentCount = 3
		/// CType(barCode.SymbologyOptions, MicroPDF417Options).FileID = 444
		/// 
		/// ' Or set MicroPDF417 options by quick configuration string
		/// barCode.SymbologyOptions = New MicroPDF417Options("CompactionMode=Text, Version=Version1AC, SegmentIndex=0, SegmentCount=3, FileID=444")
		/// 
		/// ' The System.ArgumentException exception will be thrown when
		/// ' followed quick configuration string are set, because "xxxx",
		/// ' will not be recognized in quick configuration string.
		/// barCode.SymbologyOptions = New MicroPDF417Options("xxxx")
		/// 
		/// ' Allow "xxxx", which will be ignored in quick configuration string
		/// barCode.SymbologyOptions = New MicroPDF417Options("xxxx,CompactionMode=Text, Version=Version1AC, SegmentIndex=0, SegmentCount=3, FileID=444")
		///  ?
		/// </example>
		public MicroPDF417Options(string options)
			: this()
		{
			this._encoding = DefaultEncoding;

			if (!String.IsNullOrEmpty(options))
			{
				string[] parts = options.Split(',');

				foreach (string part in parts)
				{
					int index = -1;

					// Each part is matched by searching for a tag anywhere in it. Leading spaces,
					// such as the one ToString writes after each comma, are tolerated, and a part
					// naming no tag is skipped without error. No tag name contains another, so the
					// order of these tests does not decide which branch wins.
					if ((index = part.IndexOf(__CompactionModeTag, StringComparison.InvariantCulture)) >= 0)
					{
						// The string is a comma-separated list of Tag=value pairs in any order, so
						// a value can never itself contain a comma. Null or empty input leaves
						// every option at the default set by the parameterless constructor.
						this._compactionMode = (MicroPDF417SymbolCompactionMode)Enum.Parse(typeof(MicroPDF417SymbolCompactionMode), part.Substring(index + __CompactionModeTag.Length + 1));//fix bug:41870
					}
					else if ((index = part.IndexOf(__VersionTag, StringComparison.InvariantCulture)) >= 0)
					{
						// An enum name that is not defined makes Enum.Parse throw
						// ArgumentException.
						this._version = (MicroPDF417SymbolVersion)Enum.Parse(typeof(MicroPDF417SymbolVersion), part.Substring(index + __VersionTag.Length + 1));//fix bug:41870
					}
					else if ((index = part.IndexOf(__SegmentIndexTag, StringComparison.InvariantCulture)) >= 0)
					{
						// Parsed values go straight into the fields, so the setters' range checks
						// and NotifyChangeValue do not run for text input. A non-numeric value
						// throws FormatException, and one beyond Int32 throws OverflowException.
						this._segmentIndex = Int32.Parse(part.Substring(index + __SegmentIndexTag.Length + 1));//fix bug:41870
					}
					else if ((index = part.IndexOf(__SegmentCountTag, StringComparison.InvariantCulture)) >= 0)
					{
						// The value is taken from one character past the tag, which assumes '='
						// follows the tag directly. For " SegmentCount=3" the tag sits at index 1,
						// so reading starts at 1 + 12 + 1 = 14 and yields "3".
						this._segmentCount = Int32.Parse(part.Substring(index + __SegmentCountTag.Length + 1));//fix bug:41870
					}
					else if ((index = part.IndexOf(__FileIDTag, StringComparison.InvariantCulture)) >= 0)
					{
						this._fileID = Int32.Parse(part.Substring(index + __FileIDTag.Length + 1));//fix bug:41870
					}
					else if ((index = part.IndexOf(__EncodingCodePageTag, StringComparison.InvariantCulture)) >= 0)
					{
						// The encoding is carried as a numeric code page, the same form ToString
						// writes. A code page the platform does not support makes
						// Encoding.GetEncoding throw.
						this._encoding = Encoding.GetEncoding(Int32.Parse(part.Substring(index + __EncodingCodePageTag.Length + 1)));//fix bug:41870
					}
				}
			}
		}

		#region serialize methods

		/// <summary>
		/// Determine if the Encoding class should be serialized by JIT.
		/// </summary>
		/// <returns>True if the Encoding class should be serialized.</returns>
		protected bool ShouldSerializeEncoding()
		{
			return !IsDefaultEncoding(this._encoding);
		}

		/// <summary>
		/// Reset the Encoding class.
		/// </summary>
		protected void ResetEncoding()
		{
			this._encoding = DefaultEncoding;
		}

		/// <summary>
		/// Determines whether the object should be serialized.
		/// </summary>
		/// <returns>True if the object should be serialized.</returns>
		public bool ShouldSerialize()
		{
			// This must cover the same fields and defaults as the constructor, Reset, ToString and
			// the DefaultValue attributes. A field added to one but not the others is either lost
			// from designer output or written when it need not be.
			return (this._segmentCount != MicroPDF417Options.__defaultSegmentCount
				|| this._segmentIndex != MicroPDF417Options.__defaultSegmentIndex
				|| this._fileID != MicroPDF417Options.__defaultFileID
				|| this._compactionMode != MicroPDF417Options.__defaultCompactionMode
				|| this._version != MicroPDF417Options.__defaultVersion
				|| !IsDefaultEncoding(this._encoding));
		}

		/// <summary>
		/// Reset the object to the default value.
		/// </summary>
		public void Reset()
		{
			this._segmentCount = __defaultSegmentCount;
			this._segmentIndex = __defaultSegmentIndex;
			this._fileID = __defaultFileID;

			this._compactionMode = __defaultCompactionMode;
			this._version = __defaultVersion;

			this._encoding = DefaultEncoding;
		}
		#endregion

		#endregion

		#region Override methods

		/// <summary>
		/// Kept internal and hidden from the grid, the code editor and designer serialization. It
		/// reaches the engine through ApplyToEngine and the text form as a code page.
		/// </summary>
		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		internal Encoding Encoding
		{
			get { return this._encoding; }
			set
			{
				// SetEncodingIfChanged reports whether the field was replaced, and a change is
				// signalled only then.
				if (SetEncodingIfChanged(ref this._encoding, value))
				{
					NotifyChangeValue();
				}
			}
		}

		/// <summary>
		/// Determines the compaction mode of barcode.
		/// </summary>
		[DefaultValue(MicroPDF417SymbolCompactionMode.Auto)]
		[C1Description("Desc_MicroPDF417_CompactionMode", "Gets or sets the CompactionMode.")]
		[NotifyParentProperty(true)]//fix bug:41855
		public MicroPDF417SymbolCompactionMode CompactionMode
		{
			get { return this._compactionMode; }
			set
			{
				if (this._compactionMode == value)
				{
					return;
				}

				this._compactionMode = value;
				NotifyChangeValue();
			}
		}

		/// <summary>
		/// Gets or sets the barcode symbol size.
		/// </summary>
		[DefaultValue(MicroPDF417SymbolVersion.ColumnPriorAuto)]
		[C1Description("Desc_MicroPDF417_SymbolVersion", "Gets or sets the symbol size.")]
		[NotifyParentProperty(true)]//fix bug:41855
		public MicroPDF417SymbolVersion Version
		{
			get { return this._version; }
			set
			{
				if (this._version == value)
				{
					return;
				}
				this._version = value;
				NotifyChangeValue();
			}
		}

		/// <summary>
		/// Gets or sets the eci segment index value that the symbol corresponds to in the structured append.
		/// </summary>
		[DefaultValue(__defaultSegmentIndex)]
		[C1Description("Desc_MicroPDF417_SegmentIndex", "Gets or sets the segment index of structured append symbol.")]
		[NotifyParentProperty(true)]//fix bug:41855
		public int SegmentIndex
		{
			get { return this._segmentIndex; }
			set
			{
				// Returning early means re-setting the current value never throws and raises no
				// change notification.
				if (this._segmentIndex == value)
				{
					return;
				}

				// value range
				// 0~99998:structured append symbol index
				if (value < 0 || value > 99998)
				{
					throw new BarCodeException(BarCodeException.EnumErrorCode.MicroPDF417SegmentIndex);
				}

				this._segmentIndex = value;
				NotifyChangeValue();
			}
		}

		/// <summary>
		/// Gets or sets the count of segment in structured append.
		/// </summary>
		[DefaultValue(__defaultSegmentCount)]
		[C1Description("Desc_MicroPDF417_SegmentCount", "Gets or sets the segment count of structured append symbol.")]
		[NotifyParentProperty(true)]//fix bug:41855
		public int SegmentCount
		{
			get { return this._segmentCount; }
			set
			{
				if (this._segmentCount == value)
				{
					return;
				}

				// value range
				// 1~99999:structured append symbols count
				if (value < 0 || value > 99999)
				{
					// Zero passes this check and is the default; otherwise the count runs up to
					// 99999.
					throw new BarCodeException(BarCodeException.EnumErrorCode.MicroPDF417SegmentCount);
				}

				this._segmentCount = value;
				NotifyChangeValue();
			}
		}

		/// <summary>
		/// Gets or sets the Identifier that all segments of the structured append.
		/// </summary>
		[DefaultValue(__defaultFileID)]
		[C1Description("Desc_MicroPDF417_FileID", "Gets or sets the file id of structured append symbol.")]
		[NotifyParentProperty(true)]//fix bug:41855
		public int FileID
		{
			get { return this._fileID; }
			set
			{
				if (this._fileID == value)
				{
					return;
				}

				// FileID is limited to 0 through 899. Only this setter enforces it; the string
				// constructor and AssignFrom write the field directly.
				if (value < 0 || value > 899)
				{
					throw new BarCodeException(BarCodeException.EnumErrorCode.MicroPDF417FileID);
				}

				this._fileID = value;
				NotifyChangeValue();
			}
		}

		/// <summary>
		/// Returns a String that represents the current Object.
		/// </summary>
		/// <returns> String that represents the current object.</returns>
		public override string ToString()
		{
			StringBuilder builder = new StringBuilder();
			// Only options that differ from their defaults are written, each prefixed with ", ".
			// With Version=Version1AC and FileID=444 set, the builder holds ", Version=Version1AC,
			// FileID=444", and dropping the first two characters gives the text the string
			// constructor reads back.
			if (this.CompactionMode != MicroPDF417Options.__defaultCompactionMode)
			{
				builder.Append(string.Format(", {0}={1}", MicroPDF417Options.__CompactionModeTag, this.CompactionMode));
			}
			if (this.Version != MicroPDF417Options.__defaultVersion)
			{
				builder.Append(string.Format(", {0}={1}", MicroPDF417Options.__VersionTag, this.Version));
			}
			if (this.SegmentIndex != MicroPDF417Options.__defaultSegmentIndex)
			{
				builder.Append(string.Format(", {0}={1}", MicroPDF417Options.__SegmentIndexTag, this.SegmentIndex));
			}
			if (this.SegmentCount != MicroPDF417Options.__defaultSegmentCount)
			{
				builder.Append(string.Format(", {0}={1}", MicroPDF417Options.__SegmentCountTag, this.SegmentCount));
			}
			if (this.FileID != MicroPDF417Options.__defaultFileID)
			{
				builder.Append(string.Format(", {0}={1}", MicroPDF417Options.__FileIDTag, this.FileID));
			}
			// Compared by code page because the code page is all that the text form records.
			if (this._encoding.CodePage != DefaultEncoding.CodePage)
			{
				builder.Append(string.Format(", {0}={1}", MicroPDF417Options.__EncodingCodePageTag, this._encoding.CodePage));
			}
			// Any entry is longer than two characters, so this is false only when nothing was
			// appended. All-default options then give an empty string, which the string
			// constructor turns back into defaults.
			if (builder.Length > 2)
			{
				return builder.ToString().Substring(2);
			}
			else
			{
				return string.Empty;
			}
		}

		/// <summary>
		/// Clones a copy of this instance.
		/// </summary>
		/// <returns>Cloned object.</returns>
		public override object Clone()
		{
			// The clone gets every field through AssignFrom, so a field left out of AssignFrom
			// would come back at its default.
			MicroPDF417Options options = new MicroPDF417Options();
			options.AssignFrom(this);
			return options;
		}

		/// <summary>
		/// Assigns from.
		/// </summary>
		/// <param name="source">The source object.</param>
		public override void AssignFrom(BarCodeOptionsBase source)
		{
			// A source of any other options type is ignored, leaving this instance unchanged and
			// raising no notification.
			MicroPDF417Options options = source as MicroPDF417Options;
			if (options == null)
			{
				return;
			}

			// Fields are copied directly, without setter checks, and one notification is raised
			// after all of them are in place rather than one per field.
			this._compactionMode = options._compactionMode;
			this._encoding = options._encoding;
			this._fileID = options._fileID;
			this._segmentCount = options._segmentCount;
			this._segmentIndex = options._segmentIndex;
			this._version = options._version;
			this.NotifyChangeValue();
		}

		internal override void ApplyToEngine(BarEngine engine)
		{
			// A null engine is ignored.
			if (engine == null)
			{
				return;
			}
			engine.MicroPDF417CompactionMode = this.CompactionMode;
			engine.MicroPDF417Encoding = this.Encoding;
			engine.MicroPDF417FileID = this.FileID;
			engine.MicroPDF417SegmentCount = this.SegmentCount;
			engine.MicroPDF417SegmentIndex = this.SegmentIndex;
			engine.MicroPDF417Version = this.Version;
		}
		#endregion
	}
}
#endregion PDF417

#region GroupBarCode
namespace C1.BarCode
{
	/// <summary>
	/// Provides ability to customize Group barcode.
	/// </summary>
	[TypeConverter(typeof(GS1CompositeOptionsConverter))]
	public class GS1CompositeOptions : BarCodeOptionsBase
	{
		private const string __Type = "Type";
		private const string __Value = "Value";

		private const GS1CompositeType __defaultType = GS1CompositeType.None;

		private GS1CompositeType _type;
		internal const char SpaceCharacter = '\u2000';// for display purpose
		private string _value;

		/// <summary>
		/// Initializes a new instance of the GS1CompositeOptions class.
		/// </summary>
		public GS1CompositeOptions()
			: base()
		{
			this._value = string.Empty;
		}

		internal GS1CompositeOptions(GS1CompositeType type, string value)
			: this()
		{
			this._type = type;
			// Null is stored as empty, so ShouldSerializeValue and ToString see no data.
			this._value = (value == null) ? string.Empty : value;
		}

		#region serialize methods
		/// <summary>
		/// Determine if the Value should be serialized.
		/// </summary>
		/// <returns>True if the Value should be serialized.</returns>
		protected bool ShouldSerializeValue()
		{
			return !string.IsNullOrEmpty(this._value);
		}

		/// <summary>
		/// Reset the Value.
		/// </summary>
		protected void ResetValue()
		{
			this._value = string.Empty;
		}

		/// <summary>
		/// Determines whether the object should be serialized.
		/// </summary>
		/// <returns>True if the object should be serialized.</returns>
		public bool ShouldSerialize()
		{
			return (this._type != GS1CompositeOptions.__defaultType
				|| this.ShouldSerializeValue());
		}

		/// <summary>
		/// Reset the object to the default value.
		/// </summary>
		public void Reset()
		{
			this._type = __defaultType;
			this._value = string.Empty;
		}
		#endregion

		/// <summary>
		/// Determines the composite type of GS1 barcode symbol.
		/// </summary>
		[DefaultValue(GS1CompositeType.None)]
		[C1Description("Desc_GS1Composite_Type", "Gets or sets the composite symbol type.")]
		[NotifyParentProperty(true)]//fix bug:41855
		public GS1CompositeType Type
		{
			get { return this._type; }
			set
			{
				if (this._type != value)
				{
					this._type = value;
					this.NotifyChangeValue();
				}
			}
		}

		/// <summary>
		/// Gets or sets the composite symbol data.
		/// </summary>
		[C1Description("Desc_GS1Composite_Value", "Gets or sets the CCA or CCB character data.")]
		[NotifyParentProperty(true)]//fix bug:41855
		public string Value
		{
			get { return this._value; }
			set
			{
				// The setter stores null as given. ToString and ShouldSerializeValue both treat
				// null and empty alike.
				if (this._value != value)
				{
					this._value = value;
					this.NotifyChangeValue();
				}
			}
		}

		/// <summary>
		/// Returns a String that represents the current Object.
		/// </summary>
		/// <returns> String that represents the current object.</returns>
		public override string ToString()
		{
			// This type has no string constructor and its converter refuses text input, so this
			// form is for display only. A Value containing ", " could not be split back apart.
			StringBuilder builder = new StringBuilder();

			if (this._type != GS1CompositeOptions.__defaultType)
			{
				builder.Append(string.Format(", {0}={1}", GS1CompositeOptions.__Type, this._type));
			}
			if (!string.IsNullOrEmpty(this._value))
			{
				builder.Append(string.Format(", {0}={1}", GS1CompositeOptions.__Value, this._value));
			}
			if (builder.Length > 2)
			{
				return builder.ToString().Substring(2);
			}
			else
			{
				return string.Empty;
			}
		}

		/// <summary>
		/// Clone the GS1CompositeOptions.
		/// </summary>
		/// <returns>cloned object.</returns>
		public override object Clone()
		{
			GS1CompositeOptions options = new GS1CompositeOptions();
			options.AssignFrom(this);
			return options;
		}

		/// <summary>
		/// Assigns from.
		/// </summary>
		/// <param name="source">The source object.</param>
		public override void AssignFrom(BarCodeOptionsBase source)
		{
			GS1CompositeOptions options = source as GS1CompositeOptions;
			if (options == null)
			{
				return;
			}

			this._type = options._type;
			this._value = options._value;
			this.NotifyChangeValue();
		}

		internal override void ApplyToEngine(BarEngine engine)
		{
			if (engine == null)
			{
				return;
			}
			engine.GS1CompositeType = this.Type;
			// The column count is derived from the engine's current CodeType, so the code type
			// must already be set on the engine before this runs. An RSSLimited engine, for
			// example, gets 3.
			engine.GS1CompositeColumn = GS1CompositeOptions.GetCompositeColumn((CodeType)engine.CodeType);
		}

		/// <summary>
		/// Gets the composite column count for the given code type.
		/// </summary>
		/// <param name="codeType">The code type.</param>
		/// <returns>The composite Column</returns>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public static int GetCompositeColumn(CodeType codeType)
		{
			// Stacked RSS types give 2, RSSLimited gives 3, the other listed RSS types give 4, and
			// every other code type gives 0.
			switch (codeType)
			{
				case CodeType.RSS14Stacked:
				case CodeType.RSS14StackedOmnidirectional:
					return 2;
				case CodeType.RSSLimited:
					return 3;
				case CodeType.RSS14:
				case CodeType.RSS14Truncated:
				case CodeType.RSSExpanded:
				case CodeType.RSSExpandedStacked:
					return 4;
				default:
					return 0;
			}
		}
	}
}
#endregion

#region MultiPartOptionsConverter
#region Inner classes 
/// <summary>
/// Base type converter. Mainly to update BarCode when property changed.
/// </summary>
internal abstract class ExpandableOptionsConverter : ExpandableObjectConverter
{
	/// <summary>
	/// Subclasses build a new options object from the grid's text. That text is in the same form
	/// the options' ToString produces.
	/// </summary>
	protected abstract object ConvertFromString(ITypeDescriptorContext context, CultureInfo provider, object value);

	// Overrides the CanConvertFrom.
	public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
	{
		if (sourceType == typeof(string))
		{
			return true;
		}
		return base.CanConvertFrom(context, sourceType);
	}

	// Overrides the ConvertFrom.
	public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo provider, object value)
	{
		if (value is string)
		{
			return ConvertFromString(context, provider, value);
		}
		return base.ConvertFrom(context, provider, value);
	}

	// Overrides the CanConvertTo.
	public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
	{
		if (destinationType == typeof(string))
		{
			return true;
		}
		return base.CanConvertTo(context, destinationType);
	}

	// Overrides the ConvertTo.
	public override object ConvertTo(ITypeDescriptorContext context, CultureInfo provider, object value, Type destinationType)
	{
		if (destinationType == typeof(string))
		{
			// The collapsed grid row shows the options' ToString form, for example "FileID=444",
			// or nothing when all options are at their defaults.
			return value.ToString();
		}
		return base.ConvertTo(context, provider, value, destinationType);
	}

	/// <summary>
	/// Returning true makes the grid show an expander with the options' sub-properties.
	/// </summary>
	public override bool GetPropertiesSupported(ITypeDescriptorContext context)
	{
		// Ensure the property grid is to show the sub properties.
		return true;
	}
}

/// <summary>
/// Both directions use the current culture rather than the culture passed in, so text round-trips
/// only under the same culture settings.
/// </summary>
internal class Int32TextConverter : Int32Converter
{
	public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
	{
		if (destinationType == typeof(string))
		{
			return value.ToString();
		}
		return base.ConvertTo(context, culture, value, destinationType);
	}

	public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
	{
		return Int32.Parse(value.ToString(), CultureInfo.CurrentCulture);
	}
}
#endregion

internal class MicroPDF417OptionsConverter : ExpandableOptionsConverter
{
	// Override the ConvertFrom.
	protected override object ConvertFromString(ITypeDescriptorContext context, CultureInfo provider, object value)
	{
		return new MicroPDF417Options(value.ToString());
	}

	public override PropertyDescriptorCollection GetProperties(ITypeDescriptorContext context, object value, Attribute[] attributes)
	{
		return TypeDescriptor.GetProperties(value);
	}

	public override bool GetCreateInstanceSupported(ITypeDescriptorContext context)
	{
		return true;
	}

	public override object CreateInstance(ITypeDescriptorContext context, IDictionary propertyValues)
	{
		// The grid passes each sub-property's current value keyed by property name. Keys must
		// match those names exactly, and each cast needs the boxed value to be exactly that type.
		// Values go through the setters here, so an out-of-range segment index, segment count or
		// file ID throws.
		return new MicroPDF417Options()
		{
			CompactionMode = (MicroPDF417SymbolCompactionMode)propertyValues["CompactionMode"],
			FileID = (int)propertyValues["FileID"],
			SegmentCount = (int)propertyValues["SegmentCount"],
			SegmentIndex = (int)propertyValues["SegmentIndex"],
			Version = (MicroPDF417SymbolVersion)propertyValues["Version"],
			Encoding = GetEncoding(context, propertyValues)
		};
	}

	private static Encoding GetEncoding(ITypeDescriptorContext context, IDictionary propertyValues)
	{
		Encoding encoding = propertyValues["Encoding"] as Encoding;
		if (encoding == null && context != null && context.Instance != null && context.PropertyDescriptor != null
			&& context.PropertyDescriptor.ComponentType.IsInstanceOfType(context.Instance))
		{
			MicroPDF417Options current = context.PropertyDescriptor.GetValue(context.Instance) as MicroPDF417Options;
			if (current != null)
			{
				encoding = current.Encoding;
			}
		}
		return encoding ?? new MicroPDF417Options().Encoding;
	}
}

internal class GS1CompositeOptionsConverter : ExpandableOptionsConverter
{
	// Override the CanConvertFrom.
	public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
	{
		// Text input is refused, so this type can be edited only through its sub-properties.
		if (sourceType == typeof(string))
		{
			return false;
		}
		return base.CanConvertFrom(context, sourceType);
	}

	// Override the ConvertFrom.
	protected override object ConvertFromString(ITypeDescriptorContext context, CultureInfo provider, object value)
	{
		// The grid never reaches this because CanConvertFrom refuses strings; a direct call gets
		// NotSupportedException from GetConvertFromException.
		throw GetConvertFromException(value);
	}

	public override PropertyDescriptorCollection GetProperties(ITypeDescriptorContext context, object value, Attribute[] attributes)
	{
		return TypeDescriptor.GetProperties(value);
	}

	public override bool GetCreateInstanceSupported(ITypeDescriptorContext context)
	{
		return true;
	}

	public override object CreateInstance(ITypeDescriptorContext context, IDictionary propertyValues)
	{
		return new GS1CompositeOptions()
		{
			Type = (GS1CompositeType)propertyValues["Type"],
			Value = (string)propertyValues["Value"]
		};
	}
}
#endregion

#region QR Code
internal class QRCodeOptionsConverter : ExpandableOptionsConverter
{
	// Override the ConvertFrom.
	protected override object ConvertFromString(ITypeDescriptorContext context, CultureInfo provider, object value)
	{
		return new QRCodeOptions(value.ToString());
	}

	public override PropertyDescriptorCollection GetProperties(ITypeDescriptorContext context, object value, Attribute[] attributes)
	{
		// Sort puts the listed properties first, in this order, with the rest after them.
		return TypeDescriptor.GetProperties(value).Sort(new string[] { "Model", "ErrorLevel", "Version", "Mask", "Connection", "ConnectionNumber" });
	}

	public override bool GetCreateInstanceSupported(ITypeDescriptorContext context)
	{
		return true;
	}

	public override object CreateInstance(ITypeDescriptorContext context, IDictionary propertyValues)
	{
		return new QRCodeOptions()
		{
			Model = (QRCodeModel)propertyValues["Model"],
			ErrorLevel = (QRCodeErrorLevel)propertyValues["ErrorLevel"],
			Version = (int)propertyValues["Version"],
			Mask = (QRCodeMask)propertyValues["Mask"],
			Connection = (bool)propertyValues["Connection"],
			ConnectionNumber = (int)propertyValues["ConnectionNumber"]
		};
	}
}

internal class MicroQRCodeOptionsConverter : ExpandableOptionsConverter
{
	// Override the ConvertFrom.
	protected override object ConvertFromString(ITypeDescriptorContext context, CultureInfo provider, object value)
	{
		return new MicroQRCodeOptions(value.ToString());
	}

	public override bool GetCreateInstanceSupported(ITypeDescriptorContext context)
	{
		return true;
	}

	public override object CreateInstance(ITypeDescriptorContext context, IDictionary propertyValues)
	{
		// The error level is fitted to the chosen version before construction. M1 always gets
		// None, Q becomes L for M2 and M3, and None becomes L for every version except M1. With
		// Version=M3 and ErrorLevel=Q the symbol is built with L.
		MicroQRCodeErrorLevel errorlevel = (MicroQRCodeErrorLevel)propertyValues["ErrorLevel"];
		if (propertyValues["Version"].ToString() == "M1")
			errorlevel = MicroQRCodeErrorLevel.None;
		// These tests compare enum names as text and always read the grid's original values, never
		// the adjusted errorlevel.
		if (propertyValues["Version"].ToString() == "M2" || propertyValues["Version"].ToString() == "M3")
			if (propertyValues["ErrorLevel"].ToString() == "Q")
				errorlevel = MicroQRCodeErrorLevel.L;
		if (propertyValues["Version"].ToString() != "M1" && propertyValues["ErrorLevel"].ToString() == "None")
			errorlevel = MicroQRCodeErrorLevel.L;

		return new MicroQRCodeOptions()
		{
			ErrorLevel = errorlevel,
			Version = (MicroQRVersion)propertyValues["Version"],
			Mask = (MicroQRCodeMask)propertyValues["Mask"],
			EncodingCodePage = (int)propertyValues["EncodingCodePage"]
		};
	}
}

internal class MaxiCodeOptionsConverter : ExpandableOptionsConverter
{
	// Override the ConvertFrom.
	protected override object ConvertFromString(ITypeDescriptorContext context, CultureInfo provider, object value)
	{
		return new MaxiCodeOptions(value.ToString());
	}

	public override PropertyDescriptorCollection GetProperties(ITypeDescriptorContext context, object value, Attribute[] attributes)
	{
		// Unlike the other converters, this one goes through the base converter, which applies the
		// grid's attribute filter when listing properties.
		return base.GetProperties(context, value, attributes).Sort(new string[] { "Mode" });
	}

	public override bool GetCreateInstanceSupported(ITypeDescriptorContext context)
	{
		return true;
	}

	public override object CreateInstance(ITypeDescriptorContext context, IDictionary propertyValues)
	{
		return new MaxiCodeOptions()
		{
			Mode = (MaxiCodeMode)propertyValues["Mode"]
		};
	}
}

internal class RssExpandedStackedOptionsConverter : ExpandableOptionsConverter
{
	// Override the ConvertFrom.
	protected override object ConvertFromString(ITypeDescriptorContext context, CultureInfo provider, object value)
	{
		return new RssExpandedStackedOptions(value.ToString());
	}

	public override PropertyDescriptorCollection GetProperties(ITypeDescriptorContext context, object value, Attribute[] attributes)
	{
		return TypeDescriptor.GetProperties(value).Sort(new string[] { "RowCount" });
	}

	public override bool GetCreateInstanceSupported(ITypeDescriptorContext context)
	{
		return true;
	}

	public override object CreateInstance(ITypeDescriptorContext context, IDictionary propertyValues)
	{
		return new RssExpandedStackedOptions()
		{
			RowCount = (int)propertyValues["RowCount"]
		};
	}
}

internal class DataMatrixOptionsConverter : ExpandableOptionsConverter
{
	// Override the ConvertFrom.
	protected override object ConvertFromString(ITypeDescriptorContext context, CultureInfo provider, object value)
	{
		return new DataMatrixOptions(value.ToString());
	}

	/// <summary>
	/// Listed names come first in this order; any other property of the options follows them.
	/// </summary>
	public override PropertyDescriptorCollection GetProperties(ITypeDescriptorContext context, object value, Attribute[] attributes)
	{
		return TypeDescriptor.GetProperties(value).Sort(new string[] {
			"EccMode", "Ecc200SymbolSize", "Ecc200EncodingMode", "Ecc000_140SymbolSize", "StructuredAppend", "StructureNumber",
			"FileIdentifier"
		});
	}

	public override bool GetCreateInstanceSupported(ITypeDescriptorContext context)
	{
		return true;
	}

	public override object CreateInstance(ITypeDescriptorContext context, IDictionary propertyValues)
	{
		return new DataMatrixOptions()
		{
			EccMode = (DataMatrixEccMode)propertyValues["EccMode"],
			Ecc200SymbolSize = (DataMatrixEcc200SymbolSize)propertyValues["Ecc200SymbolSize"],
			Ecc200EncodingMode = (DataMatrixEcc200EncodingMode)propertyValues["Ecc200EncodingMode"],
			Ecc000_140SymbolSize = (DataMatrixEcc000_140SymbolSize)propertyValues["Ecc000_140SymbolSize"],
			StructuredAppend = (bool)propertyValues["StructuredAppend"],
			StructureNumber = (int)propertyValues["StructureNumber"],
			FileIdentifier = (byte)propertyValues["FileIdentifier"],
			CodePageEncoding = (Encoding)propertyValues["Encoding"]
		};
	}
}
#endregion

#region PDF417Options
internal class PDF417OptionsConverter : ExpandableOptionsConverter
{
	// Override the ConvertFrom.
	protected override object ConvertFromString(ITypeDescriptorContext context, CultureInfo provider, object value)
	{
		return new PDF417Options(value.ToString());
	}

	public override PropertyDescriptorCollection GetProperties(ITypeDescriptorContext context, object value, Attribute[] attributes)
	{

		return TypeDescriptor.GetProperties(value).Sort(new string[] { "Column", "Row", "ErrorLevel", "Type" });
	}

	public override bool GetCreateInstanceSupported(ITypeDescriptorContext context)
	{
		return true;
	}

	public override object CreateInstance(ITypeDescriptorContext context, IDictionary propertyValues)
	{
		return new PDF417Options()
		{
			ErrorLevel = (int)propertyValues["ErrorLevel"],
			Column = (int)propertyValues["Column"],
			Row = (int)propertyValues["Row"],
			Type = (PDF417Type)propertyValues["Type"],
			EncodingValue = (Encoding)propertyValues["Encoding"]
		};
	}
}
#endregion

#region Ean128 details
/// <summary>
/// Provides the type converter for Ean128Fnc1Options.
/// </summary>
internal sealed class Ean128Fnc1OptionsConverter : ExpandableOptionsConverter
{
	// Overrides the ConvertFrom.
	protected override object ConvertFromString(ITypeDescriptorContext context, CultureInfo provider, object value)
	{
		return new Ean128Fnc1Options(value.ToString());
	}

	public override PropertyDescriptorCollection GetProperties(ITypeDescriptorContext context, object value, Attribute[] attributes)
	{

		return TypeDescriptor.GetProperties(value).Sort(new string[] { "Dpi", "BarAdjust", "ModuleSize" });
	}

	public override bool GetCreateInstanceSupported(ITypeDescriptorContext context)
	{
		return true;
	}

	public override object CreateInstance(ITypeDescriptorContext context, IDictionary propertyValues)
	{
		return new Ean128Fnc1Options()
		{
			Dpi = (int)propertyValues["Dpi"],
			BarAdjust = (int)propertyValues["BarAdjust"],
			ModuleSize = (int)propertyValues["ModuleSize"]
		};
	}
}
#endregion

#region code49 details
/// <summary>
/// Provides the type converter for Code49Options.
/// </summary>
internal class Code49OptionsConverter : ExpandableOptionsConverter
{
	public override PropertyDescriptorCollection GetProperties(ITypeDescriptorContext context, object value, Attribute[] attributes)
	{
		return TypeDescriptor.GetProperties(value).Sort(new string[] { "Grouping", "Group" });
	}

	public override bool GetCreateInstanceSupported(ITypeDescriptorContext context)
	{
		return true;
	}

	public override object CreateInstance(ITypeDescriptorContext context, IDictionary propertyValues)
	{
		return new Code49Options()
		{
			Grouping = (bool)propertyValues["Grouping"],
			Group = (int)propertyValues["Group"]
		};
	}

	// Overrides the ConvertFrom.
	protected override object ConvertFromString(ITypeDescriptorContext context, CultureInfo provider, object value)
	{
		return new Code49Options(value.ToString());
	}
}
#endregion
