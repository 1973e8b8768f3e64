/*
 * Holds the DataMatrix settings (ECC mode, symbol sizes, ECC200 encoding mode, structured-append
 * flag, structure number, file identifier and text encoding) and converts them to and from a
 * comma-separated "Key=Value" string. The string constructor reads that format, and ToString
 * writes it back, emitting only values that differ from the defaults. Property setters ignore
 * unchanged values, check ranges where needed and raise NotifyChangeValue. ShouldSerialize and
 * Reset use the same defaults. Clone goes through AssignFrom, and ApplyToEngine copies every
 * setting onto a BarEngine before rendering.
 */
using System;
using System.ComponentModel;
using System.Text;
using C1.Win.BarCode.Localization;

namespace C1.BarCode
{
	/// <summary>
	/// Provides access to the options for DataMatrix barcode symbology.
	/// </summary>
	[TypeConverter(typeof(DataMatrixOptionsConverter))]
	public class DataMatrixOptions : BarCodeOptionsBase
	{
		// Constant strings for string parsing
		internal const string EccModeKey = "EccMode";
		/// <summary>
		/// Option keys are shared by the string parser and ToString, so renaming one breaks
		/// round-tripping of strings already produced.
		/// </summary>
		internal const string Ecc200SymbolSizeKey = "Ecc200SymbolSize";
		internal const string Ecc200EncodingModeKey = "Ecc200EncodingMode";
		internal const string Ecc000_140SymbolSizeKey = "Ecc000_140SymbolSize";
		internal const string StructuredAppendKey = "StructuredAppend";
		internal const string StructureNumberKey = "StructureNumber";
		internal const string FileIdentifierKey = "FileIdentifier";
		/// <summary>
		/// Unlike the other keys this one is private, but it uses the same "Key=Value" syntax, with
		/// the value being a numeric code page.
		/// </summary>
		private const string strEncodingCodePage = "EncodingCodePage";

		/// <summary>
		/// Defaults are used by the constructor, Reset, ShouldSerialize, ToString and the
		/// DefaultValue attributes; changing one changes which values get written out.
		/// </summary>
		private const DataMatrixEccMode defEccMode = DataMatrixEccMode.ECC200;
		private const DataMatrixEcc200SymbolSize defEcc200SymbolSize = DataMatrixEcc200SymbolSize.SquareAuto;
		private const DataMatrixEcc200EncodingMode defEcc200EncodingMode = DataMatrixEcc200EncodingMode.Auto;
		private const DataMatrixEcc000_140SymbolSize defEcc000_140SymbolSize = DataMatrixEcc000_140SymbolSize.Auto;
		private const bool defStructuredAppend = false;
		private const int defStructureNumber = 0;
		private const byte defFileIdentifier = 0;

		private DataMatrixEccMode _eccMode;
		private DataMatrixEcc200SymbolSize _ecc200Size;
		private DataMatrixEcc200EncodingMode _ecc200EncMode;
		private DataMatrixEcc000_140SymbolSize _ecc000_140Size;
		private bool _structuredAppend;
		private int _structNumber;
		private byte _fileIdentifier;
		/// <summary>
		/// Unicode space characters U+2000 (en quad), U+2004 (three-per-em) and U+2005
		/// (four-per-em).
		/// </summary>
		internal const char EnQuadSeparator = (char)0x2000;
		internal const char ThreePerEmSeparator = (char)0x2004;
		internal const char FourPerEmSeparator = (char)0x2005;
		private Encoding _encoding;

		/// <summary>
		/// Initializes a new instance of the <see cref="DataMatrixOptions"/> class.
		/// </summary>
		public DataMatrixOptions()
			: base()
		{
			// Fields are set directly rather than through the setters, so constructing an instance
			// raises no change notification.
			this._eccMode = defEccMode;
			this._ecc200Size = defEcc200SymbolSize;
			this._ecc200EncMode = defEcc200EncodingMode;
			this._ecc000_140Size = defEcc000_140SymbolSize;
			this._structuredAppend = defStructuredAppend;
			this._structNumber = defStructureNumber;
			this._fileIdentifier = defFileIdentifier;
			this._encoding = DefaultEncoding;
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="DataMatrixOptions"/> class that provides settings from specified string.
		/// </summary>
		/// <param name="opts">The options.</param>
		public DataMatrixOptions(string opts) : this()
		{
			this._encoding = DefaultEncoding;
            // A null or empty string leaves every setting at its default.
            if (string.IsNullOrEmpty(opts))
                return;

            // ToString joins items with ", ", so every item after the first arrives here with a
            // leading space.
            string[] arrOpts = opts.Split(new char[] { ',' });
            foreach (string opt in arrOpts)
            {
				// Each item is tested against every key, not just the first match. Because IndexOf
				// finds a key anywhere in the item, a leading space is tolerated.
				int start = -1;
				// The value starts one character past the key, skipping the "=". For example, "
				// StructureNumber=3" gives start 1, and 1 + 15 + 1 = 17, so Substring(17) is "3".
				// An unknown enum name or a malformed number throws, which aborts construction.
				if ((start = opt.IndexOf(DataMatrixOptions.EccModeKey, StringComparison.InvariantCulture)) >= 0)
					this._eccMode = (DataMatrixEccMode)Enum.Parse(typeof(DataMatrixEccMode),
						opt.Substring(start + DataMatrixOptions.EccModeKey.Length + 1));
				if ((start = opt.IndexOf(DataMatrixOptions.Ecc200SymbolSizeKey, StringComparison.InvariantCulture)) >= 0)
					this._ecc200Size = (DataMatrixEcc200SymbolSize)Enum.Parse(typeof(DataMatrixEcc200SymbolSize),
						opt.Substring(start + DataMatrixOptions.Ecc200SymbolSizeKey.Length + 1));
				if ((start = opt.IndexOf(DataMatrixOptions.Ecc200EncodingModeKey, StringComparison.InvariantCulture)) >= 0)
					this._ecc200EncMode = (DataMatrixEcc200EncodingMode)Enum.Parse(typeof(DataMatrixEcc200EncodingMode),
						opt.Substring(start + DataMatrixOptions.Ecc200EncodingModeKey.Length + 1));
				if ((start = opt.IndexOf(DataMatrixOptions.Ecc000_140SymbolSizeKey, StringComparison.InvariantCulture)) >= 0)
					this._ecc000_140Size = (DataMatrixEcc000_140SymbolSize)Enum.Parse(typeof(DataMatrixEcc000_140SymbolSize),
						opt.Substring(start + DataMatrixOptions.Ecc000_140SymbolSizeKey.Length + 1));
				if ((start = opt.IndexOf(DataMatrixOptions.StructuredAppendKey, StringComparison.InvariantCulture)) >= 0)
					this._structuredAppend = bool.Parse(opt.Substring(start + DataMatrixOptions.StructuredAppendKey.Length + 1));
				// Parsed values go straight into the fields, so the 0–15 check in the
				// StructureNumber setter is not applied here.
				if ((start = opt.IndexOf(DataMatrixOptions.StructureNumberKey, StringComparison.InvariantCulture)) >= 0)
					this._structNumber = int.Parse(opt.Substring(start + DataMatrixOptions.StructureNumberKey.Length + 1));
				// byte.Parse rejects values above 255 but accepts 255 itself, which the
				// FileIdentifier setter would refuse.
				if ((start = opt.IndexOf(DataMatrixOptions.FileIdentifierKey, StringComparison.InvariantCulture)) >= 0)
					this._fileIdentifier = byte.Parse(opt.Substring(start + DataMatrixOptions.FileIdentifierKey.Length + 1));
				// Encoding.GetEncoding throws for a code page that is not available on the
				// platform.
				if ((start = opt.IndexOf(DataMatrixOptions.strEncodingCodePage, StringComparison.InvariantCulture)) >= 0)
					this._encoding = Encoding.GetEncoding(int.Parse(opt.Substring(start + DataMatrixOptions.strEncodingCodePage.Length + 1)));
			}
		}

		/// <summary>
		/// Determines whether the <see cref="Encoding"/> is persisted.
		/// </summary>
		protected bool ShouldSerializeEncoding()
		{
			// Returns true whenever the current encoding is not the base class default, so the
			// designer persists only non-default encodings.
			return !BarCodeOptionsBase.IsDefaultEncoding(this._encoding);
		}

		/// <summary>
		/// Resets the <see cref="Encoding"/> to its default value.
		/// </summary>
		protected void ResetEncoding()
		{
			this._encoding = DefaultEncoding;
		}
		
		/// <summary>
		/// True if this property value should be reserved.
		/// </summary>
		public bool ShouldSerialize()
		{
			// Returns true if any setting differs from its default; the literals compared here
			// match the def constants.
			return (this._eccMode != DataMatrixEccMode.ECC200 ||
				this._ecc200Size != DataMatrixEcc200SymbolSize.SquareAuto ||
				this._ecc200EncMode != DataMatrixEcc200EncodingMode.Auto ||
				this._ecc000_140Size != DataMatrixEcc000_140SymbolSize.Auto ||
				this._structuredAppend != defStructuredAppend ||
				this._structNumber != defStructureNumber ||
				this._fileIdentifier != defFileIdentifier ||
				this.ShouldSerializeEncoding());
		}

		/// <summary>
		/// Resets this property value.
		/// </summary>
		public void Reset()
		{
			this._eccMode = defEccMode;
			this._ecc200Size = defEcc200SymbolSize;
			this._ecc200EncMode = defEcc200EncodingMode;
			this._ecc000_140Size = defEcc000_140SymbolSize;
			this._structuredAppend = defStructuredAppend;
			this._structNumber = defStructureNumber;
			this._fileIdentifier = defFileIdentifier;
			this._encoding = DefaultEncoding;
		}

		/// <summary>
		/// Returns a <see cref="String"/> that represents the current <see cref="DataMatrixOptions"/>.
		/// </summary>
		/// <returns>A <see cref="String"/> that represents the current <see cref="DataMatrixOptions"/>.</returns>
		public override string ToString()
		{
			// Each non-default value is appended with a ", " prefix, and the prefix is trimmed at
			// the end.
			StringBuilder sb = new StringBuilder();
			// Enum values are written by name, which matches what Enum.Parse expects when the
			// string is read back.
			if (this.EccMode != DataMatrixEccMode.ECC200)
				sb.Append(String.Format(", {0}={1}", EccModeKey, this.EccMode));
			if (this.Ecc200SymbolSize != DataMatrixEcc200SymbolSize.SquareAuto)
				sb.Append(String.Format(", {0}={1}", Ecc200SymbolSizeKey, this.Ecc200SymbolSize));
			if (this.Ecc200EncodingMode != DataMatrixEcc200EncodingMode.Auto)
				sb.Append(String.Format(", {0}={1}", Ecc200EncodingModeKey, this.Ecc200EncodingMode));
			if (this.Ecc000_140SymbolSize != DataMatrixEcc000_140SymbolSize.Auto)
				sb.Append(String.Format(", {0}={1}", Ecc000_140SymbolSizeKey, this.Ecc000_140SymbolSize));
			if (this.StructuredAppend != defStructuredAppend)
				sb.Append(String.Format(", {0}={1}", StructuredAppendKey, this.StructuredAppend));
			if (this.StructureNumber != defStructureNumber)
				sb.Append(String.Format(", {0}={1}", StructureNumberKey, this.StructureNumber));
			if (this.FileIdentifier != defFileIdentifier)
				sb.Append(String.Format(", {0}={1}", FileIdentifierKey, this.FileIdentifier));
			// Encodings are compared by code page number, and the number is written so that
			// Encoding.GetEncoding can restore it.
			if (this._encoding.CodePage != DefaultEncoding.CodePage)
				sb.Append(String.Format(", {0}={1}", strEncodingCodePage, this._encoding.CodePage));

			// Strips the leading ", ". For example, ", StructureNumber=3" becomes
			// "StructureNumber=3". When every value is default the builder is empty and "" is
			// returned.
			if (sb.Length > 2)
				return sb.ToString().Substring(2);
			return string.Empty;
		}

		/// <summary>
		/// Gets or sets the ECC mode.
		/// </summary>
		[DefaultValue(defEccMode)]
		[C1Description("Desc_DataMatrix_EccMode", "Gets or sets the ECC mode.")]
		[NotifyParentProperty(true)]
		public DataMatrixEccMode EccMode
		{
			get { return this._eccMode; }
			set
			{
				// Assigning the current value returns early without raising a notification.
				if (this._eccMode == value)
					return;
				this._eccMode = value;
				NotifyChangeValue();
			}
		}

		/// <summary>
		/// Gets or sets the size of the ECC200 symbol.
		/// </summary>
		[DefaultValue(defEcc200SymbolSize)]
		[C1Description("Desc_DataMatrix_Ecc200SymbolSize", "Gets or sets the size of the ECC200 symbol.")]
		[NotifyParentProperty(true)]
		public DataMatrixEcc200SymbolSize Ecc200SymbolSize
		{
			get { return this._ecc200Size; }
			set
			{
				if (this._ecc200Size == value)
					return;
				this._ecc200Size = value;
				NotifyChangeValue();
			}
		}

		/// <summary>
		/// Gets or sets the ECC200 encoding mode.
		/// </summary>
		[DefaultValue(defEcc200EncodingMode)]
		[C1Description("Desc_DataMatrix_Ecc200EncodingMode", "Gets or sets the ECC200 encoding mode.")]
		[NotifyParentProperty(true)]
		public DataMatrixEcc200EncodingMode Ecc200EncodingMode
		{
			get { return this._ecc200EncMode; }
			set
			{
				if (this._ecc200EncMode == value)
					return;
				this._ecc200EncMode = value;
				NotifyChangeValue();
			}
		}

		/// <summary>
		/// Gets or sets the size of the ECC000-140 symbol.
		/// </summary>
		[DefaultValue(defEcc000_140SymbolSize)]
		[C1Description("Desc_DataMatrix_Ecc000_140SymbolSize", "Gets or sets the size of the ECC000-140 symbol.")]
		[NotifyParentProperty(true)]
		public DataMatrixEcc000_140SymbolSize Ecc000_140SymbolSize
		{
			get { return this._ecc000_140Size; }
			set
			{
				if (this._ecc000_140Size == value)
					return;
				this._ecc000_140Size = value;
				NotifyChangeValue();
			}
		}

		/// <summary>
		/// Gets or sets a value indicating whether the current symbol is part of structured append symbols.
		/// </summary>
		[DefaultValue(defStructuredAppend)]
		[C1Description("Desc_DataMatrix_StructuredAppend", "Gets or sets a value indicating whether the current symbol is part of structured append symbols.")]
		[NotifyParentProperty(true)]
		public bool StructuredAppend
		{
			get { return this._structuredAppend; }
			set
			{
				if (this._structuredAppend == value)
					return;
				this._structuredAppend = value;
				NotifyChangeValue();
			}
		}

		/// <summary>
		/// Gets or sets the structure number of current symbol within the structuerd append symbols.
		/// </summary>
		[DefaultValue(defStructureNumber)]
		[C1Description("Desc_DataMatrix_StructureNumber", "Gets or sets the structure number of current symbol within the structuerd append symbols.")]
		[NotifyParentProperty(true)]
		public int StructureNumber
		{
			get { return this._structNumber; }
			set
			{
				if (this._structNumber == value)
					return;

				// The equality check runs first, so re-assigning the current value never throws.
				// Only 0 through 15 is accepted; anything else raises BarCodeException and leaves
				// the old value in place.
				if (value < 0 || value > 15)
					throw new BarCodeException(BarCodeException.EnumErrorCode.DataMatrixStructureNumber);

				this._structNumber = value;
				NotifyChangeValue();
			}
		}

		/// <summary>
		/// Gets or sets the file identifier of a related group of structured append symbols.
		/// </summary>
		[DefaultValue(defFileIdentifier)]
		[C1Description("Desc_DataMatrix_FileIdentifier", "Gets or sets the file identifier of a related group of structured append symbols.")]
		[NotifyParentProperty(true)]
		public byte FileIdentifier
		{
			get { return this._fileIdentifier; }
			set
			{
				if (this._fileIdentifier == value)
					return;
				// Every byte except 255 is accepted; 255 raises BarCodeException and leaves the
				// field unchanged.
				if (value == 255)
					throw new BarCodeException(BarCodeException.EnumErrorCode.DataMatrixFileIdentifier);
				this._fileIdentifier = value;
				NotifyChangeValue();
			}
		}

		/// <summary>
		/// Hidden from the property grid and from designer serialization; the encoding is persisted
		/// only through the "EncodingCodePage" item in the options string.
		/// </summary>
		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		internal Encoding CodePageEncoding
		{
			get { return this._encoding; }
			set
			{
				// A notification is raised only when SetEncodingIfChanged returns true.
				if (BarCodeOptionsBase.SetEncodingIfChanged(ref this._encoding, value))
					NotifyChangeValue();
			}
		}

		/// <summary>
		/// Creates a deep copy of this instance.
		/// </summary>
		/// <returns>A deep copy of this instance.</returns>
		public override object Clone()
		{
			// The copy starts from defaults and then takes every field from this instance through
			// AssignFrom; the Encoding object is shared by reference.
			DataMatrixOptions dmo = new DataMatrixOptions();
			dmo.AssignFrom(this);
			return dmo;
		}


		/// <summary>
		/// Assigns the settings from other instance.
		/// </summary>
		/// <param name="source">The source instance.</param>
		public override void AssignFrom(BarCodeOptionsBase source)
		{
			// A null source or one of another options type is silently ignored, and no
			// notification is raised.
			DataMatrixOptions rhs = source as DataMatrixOptions;
			if (rhs == null)
				return;

			// Fields are copied directly, bypassing the setters' range checks. A single
			// notification is raised after all eight fields have been copied.
			this._ecc000_140Size = rhs._ecc000_140Size;
			this._ecc200EncMode = rhs._ecc200EncMode;
			this._ecc200Size = rhs._ecc200Size;
			this._eccMode = rhs._eccMode;
			this._encoding = rhs._encoding;
			this._fileIdentifier = rhs._fileIdentifier;
			this._structNumber = rhs._structNumber;
			this._structuredAppend = rhs._structuredAppend;

			NotifyChangeValue();
		}


		internal override void ApplyToEngine(BarEngine engine)
		{
			// Passing a null engine does nothing.
			if (engine == null)
				return;

			engine.DataMatrixEccMode = this.EccMode;
			engine.DataMatrixEcc200SymbolSize = this.Ecc200SymbolSize;
			engine.DataMatrixEcc200EncodingMode = this.Ecc200EncodingMode;
			engine.DataMatrixEcc000_140SymbolSize = this.Ecc000_140SymbolSize;
			engine.DataMatrixStructuredAppend = this.StructuredAppend;
			engine.DataMatrixStructureNumber = this.StructureNumber;
			engine.DataMatrixFileIdentifier = this.FileIdentifier;
			// The engine receives the Encoding object itself, not its code page number.
			engine.DataMatrixEncoding = this.CodePageEncoding;
		}
	}
}
