using System;
using System.ComponentModel;
using C1.Win.BarCode.Localization;

namespace C1.BarCode
{
	/// <summary>
	/// Provides access to the options for MaxiCode barcode symbology.
	/// </summary>
	[TypeConverter(typeof(MaxiCodeOptionsConverter))]
	public class MaxiCodeOptions : BarCodeOptionsBase
	{
		/// <summary>
		/// Mode4 is the default, and it is the value ToString leaves out.
		/// </summary>
		private MaxiCodeMode _mode;

		/// <summary>
		/// Initializes a new instance of the <see cref="MaxiCodeOptions"/> class.
		/// </summary>
		public MaxiCodeOptions()
			: base()
		{
			this._mode = MaxiCodeMode.Mode4;
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="MaxiCodeOptions"/> class that provides settings from specified string.
		/// </summary>
		/// <param name="opts">The options.</param>
		public MaxiCodeOptions(string opts)
			: this()
		{
			if (string.IsNullOrEmpty(opts))
				return;

			// Only a single "Mode=" entry is read, and the key is matched case-insensitively. A
			// string with any other content is ignored.
			if (opts.Length > 5 && opts.StartsWith(@"Mode=", StringComparison.OrdinalIgnoreCase))
			{
				// Enum.Parse is case-sensitive here and throws on an unknown mode name.
				this._mode = (MaxiCodeMode)Enum.Parse(typeof(MaxiCodeMode), opts.Substring(5));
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
			// counts as equal.
			return obj != null && obj.ToString() == this.ToString();
		}

		/// <summary>
		/// Returns a hash code for this instance.
		/// </summary>
		/// <returns>A hash code for that instance.</returns>
		public override int GetHashCode()
		{
			return this.ToString().GetHashCode();
		}

		/// <summary>
		/// Returns a <see cref="String"/> that represents the current <see cref="MaxiCodeOptions"/>.
		/// </summary>
		/// <returns>A <see cref="String"/> that represents the current <see cref="MaxiCodeOptions"/>.</returns>
		public override string ToString()
		{
			// The default mode gives an empty string. Any other mode gives, for example,
			// "Mode=Mode2", which the string constructor reads back.
			if (this.Mode != MaxiCodeMode.Mode4)
				return @"Mode=" + this.Mode.ToString();
			return string.Empty;
		}

		/// <summary>
		/// Gets or sets the <see cref="MaxiCodeMode"/>.
		/// </summary>
		[DefaultValue(MaxiCodeMode.Mode4)]
		[C1Description("Desc_MaxiCode_Mode", "Gets or sets the MaxiCode mode.")]
		[NotifyParentProperty(true)]
		public MaxiCodeMode Mode
		{
			get { return this._mode; }
			set
			{
				if (this._mode == value)
					return;
				this._mode = value;
				NotifyChangeValue();
			}
		}

		/// <summary>
		/// Creates a deep copy of this instance.
		/// </summary>
		/// <returns>A deep copy of this instance.</returns>
		public override object Clone()
		{
			MaxiCodeOptions wr = new MaxiCodeOptions();
			wr.Mode = this.Mode;

			return wr;
		}

		/// <summary>
		/// Assigns the settings from other instance.
		/// </summary>
		/// <param name="source">The source instance.</param>
		public override void AssignFrom(BarCodeOptionsBase source)
		{
			MaxiCodeOptions o = source as MaxiCodeOptions;
			if (o == null)
				return;

			// The Mode setter already notifies when the value changes, so a change here raises two
			// notifications and no change raises one.
			this.Mode = o.Mode;

			NotifyChangeValue();
		}

		internal override void ApplyToEngine(BarEngine engine)
		{
			if (engine == null)
				return;

			engine.MaxiCodeMode = this.Mode;
		}
	}
}
