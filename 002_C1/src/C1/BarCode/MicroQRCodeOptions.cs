using System;
using System.ComponentModel;
using System.Text;
using C1.Win.BarCode.Localization;
using System.Globalization;

namespace C1.BarCode
{
	/// <summary>
	/// Provides access to the options for MicroQRCode barcode symbology.
	/// </summary>
	[TypeConverter(typeof(MicroQRCodeOptionsConverter))]
	public class MicroQRCodeOptions : BarCodeOptionsBase
	{
		/// <summary>
		/// Each default here matches the value that ToString leaves out, so a field left at its
		/// default is never written to the option string.
		/// </summary>
		private MicroQRCodeErrorLevel _errLevel = MicroQRCodeErrorLevel.L;
		private MicroQRVersion _version = MicroQRVersion.Auto;
		private MicroQRCodeMask _mask = MicroQRCodeMask.Auto;
		private Encoding _encoding = DefaultEncoding;

		/// <summary>
		/// Initializes a new instance of the <see cref="MicroQRCodeOptions"/> class.
		/// </summary>
		public MicroQRCodeOptions()
			: base()
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="MicroQRCodeOptions"/> class that provides settings from specified string.
		/// </summary>
		/// <param name="opts">The options.</param>
		public MicroQRCodeOptions(string opts)
			: this()
		{
			// A null or empty string leaves every setting at its default.
			if (string.IsNullOrEmpty(opts))
				return;
				
			// Entries are comma separated, with no spaces around them, as ToString writes them.
			// Keys are matched case-insensitively on their first four letters, and entries with an
			// unknown key are ignored.
			string[] arrOpts = opts.Split(new char[] { ',' });
			foreach (string opt in arrOpts)
			{
				// The length must be more than four, so an entry that holds only a key, such as
				// "Err=", is skipped and not parsed as an empty value.
				if (opt.Length > 4 &&
					opt.Substring(0, 4).ToLower(CultureInfo.CurrentCulture) == @"err=")
				{
					// The value is converted with the enum's type converter in the current
					// culture. A name that is not known throws, and parsing stops there.
					this._errLevel = (MicroQRCodeErrorLevel)TypeDescriptor.GetConverter(typeof(MicroQRCodeErrorLevel)).
						ConvertFrom(null, CultureInfo.CurrentCulture, opt.Substring(4));
				}
				else if (opt.Length > 4 &&
					opt.Substring(0, 4).ToLower(CultureInfo.CurrentCulture) == @"ver=")
				{
					this._version = (MicroQRVersion)TypeDescriptor.GetConverter(typeof(MicroQRVersion)).
						ConvertFrom(null, CultureInfo.CurrentCulture, opt.Substring(4));
				}
				else if (opt.Length > 4 &&
					opt.Substring(0, 4).ToLower(CultureInfo.CurrentCulture) == @"mask")
				{
					// The mask is written as the bare enum name, with no key. The whole entry, not
					// a substring, is passed to the converter, so only entries that start with
					// "mask" reach it.
					this._mask = (MicroQRCodeMask)TypeDescriptor.GetConverter(typeof(MicroQRCodeMask)).
						ConvertFrom(null, CultureInfo.CurrentCulture, opt);
				}
				else if (opt.Length > 17 &&
					opt.Substring(0, 17).ToLower(CultureInfo.CurrentCulture) == @"encodingcodepage=")
					{
						// The code page number is parsed in the current culture. A number the
						// platform has no encoding for throws here.
						this._encoding = Encoding.GetEncoding(
							int.Parse(opt.Substring(17), CultureInfo.CurrentCulture));
					} 
			}
		}

		/// <summary>
		/// Determines whether two object instances are equal.
		/// </summary>
		/// <param name="obj">The object to compare with the current object.</param>
		/// <returns>True if specified object equals current object; otherwise false.</returns>
		public override bool Equals(object obj)
		{
			// Equality is by option string, so any object whose ToString gives the same text
			// counts as equal, even one of another type.
			return obj != null && obj.ToString() == this.ToString();
		}

		/// <summary>
		/// Returns a hash code for this instance.
		/// </summary>
		/// <returns>A hash code for that instance.</returns>
		public override int GetHashCode()
		{
			// The hash is taken from the same string Equals compares, so equal instances always
			// hash alike.
			return this.ToString().GetHashCode();
		}

		/// <summary>
		/// Returns a <see cref="String"/> that represents the current <see cref="MicroQRCodeOptions"/>.
		/// </summary>
		/// <returns>A <see cref="String"/> that represents the current <see cref="MicroQRCodeOptions"/>.</returns>
		public override string ToString()
		{
			// Each part is written with a leading comma, and the first comma is removed at the
			// end. For example, error level M with other defaults gives "Err=M,EncodingCodePage="
			// followed by the code page number.
			string i = "";

			if (this._errLevel != MicroQRCodeErrorLevel.L)
				i += "," + @"Err=" + this._errLevel.ToString();

			if (this._version != MicroQRVersion.Auto)
				i += "," + @"Ver=" + this._version.ToString();

			if (this._mask != MicroQRCodeMask.Auto)
				i += "," + this._mask.ToString();

			// The code page is always written, even when it is the default, so the string is never
			// empty and the length check below never returns empty.
			i += "," + @"EncodingCodePage=" + _encoding.CodePage.ToString();

			if (i.Length == 0)
				return string.Empty;
			else
				return i.Substring(1);
		}

		/// <summary>
		/// Gets or sets the error correction level for the barcode.
		/// </summary>
		[DefaultValue(MicroQRCodeErrorLevel.L)]
		[C1Description("Desc_microQRCodeOptions_ErrorLevel", "Gets or sets the error correction level for the barcode.")]
		[NotifyParentProperty(true)]
		public MicroQRCodeErrorLevel ErrorLevel
		{
			get { return this._errLevel; }
			set
			{
				// An assignment that does not change the value raises no change notification.
				if (this._errLevel == value)
					return;
				this._errLevel = value;
				NotifyChangeValue();
			}
		}

		/// <summary>
		/// Gets or sets the <see cref="MicroQRVersion"/>.
		/// </summary>
		[DefaultValue(MicroQRVersion.Auto)]
		[C1Description("Desc_microQRCodeOptions_Version", "Gets or sets the MicroQRCode's version.")]
		[NotifyParentProperty(true)]
		public MicroQRVersion Version
		{
			get { return this._version; }
			set
			{
				if (this._version == value)
					return;
				this._version = value;
				NotifyChangeValue();
			}
		}

		/// <summary>
		/// Gets or sets the pattern used for barcode masking.
		/// </summary>
		[DefaultValue(MicroQRCodeMask.Auto)]
		[C1Description("Desc_microQRCodeOptions_Mask", "Gets or sets the pattern used for the barcode's masking.")]
		[NotifyParentProperty(true)]
		public MicroQRCodeMask Mask
		{
			get { return this._mask; }
			set
			{
				if (this._mask == value)
					return;
				this._mask = value;
				NotifyChangeValue();
			}
		}

		/// <summary>
		/// Design-time property to specify encoding in designer.
		/// </summary>
		[DisplayName("Encoding")]
		[C1Description("Desc_microQRCodeOptions_Encoding", "Design-time property to specify encoding in designer.")]
		[NotifyParentProperty(true)]
		public int EncodingCodePage
		{
			get { return _encoding.CodePage; }
			set
			{
				// The setter compares code page numbers, so setting the current code page does not
				// rebuild the Encoding or notify.
				if (_encoding.CodePage == value)
					return;
				_encoding = Encoding.GetEncoding(value);
				NotifyChangeValue();
			}
		}

		/// <summary>
		/// Creates a deep copy of this instance.
		/// </summary>
		/// <returns>A deep copy of this instance.</returns>
		public override object Clone()
		{
			// The copy goes through the public setters, so each field that differs from its
			// default raises one notification on the new instance.
			MicroQRCodeOptions rd = this;

			MicroQRCodeOptions wr = new MicroQRCodeOptions();
			wr.ErrorLevel = rd.ErrorLevel;
			wr.Mask = rd.Mask;
			wr.Version = rd.Version;
			wr.EncodingCodePage = rd.EncodingCodePage;
			return wr;
		}

		/// <summary>
		/// Assigns the settings from other instance.
		/// </summary>
		/// <param name="source">The source instance.</param>
		public override void AssignFrom(BarCodeOptionsBase source)
		{
			MicroQRCodeOptions o = source as MicroQRCodeOptions;
			if (o == null)
				return;

			// The fields are copied directly without the setters, so exactly one notification is
			// raised, even when nothing changed. The Encoding instance itself is shared, not
			// rebuilt.
			this._encoding = o._encoding;
			this._errLevel = o.ErrorLevel;
			this._mask = o._mask;
			this._version = o._version;

			NotifyChangeValue();
		}

		/// <summary>
		/// A null engine is ignored. Otherwise all four settings are pushed each time.
		/// </summary>
		internal override void ApplyToEngine(BarEngine engine)
		{
			if (engine == null)
				return;

			engine.MicroQRMask = this.Mask;
			engine.MicroQREncoding = this.EncodingCodePage;
			engine.MicroQRErrorLevel = this.ErrorLevel;
			engine.MicroQRVersion = this.Version;
		}
	}
}
