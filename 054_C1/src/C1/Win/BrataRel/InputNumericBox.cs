namespace C1.Win.BrataRel
{
	using System;
	using System.ComponentModel;
	using System.Globalization;
	using System.Xml;

	using C1.Win.BrataRel.Localization;

	using C1.Framework;

	/// <summary>
	/// Represents a box that edits a number: the text is read as a decimal, kept between
	/// <see cref="Minimum"/> and <see cref="Maximum"/> and shown in the box's format.
	/// </summary>
	[DefaultEvent("ValueChanged")]
	public class InputNumericBox : InputTextBox
	{
		private decimal _minimum = decimal.MinValue;
		private decimal _maximum = decimal.MaxValue;
		private string _format = string.Empty;
		private InputNumberFormat _standardFormat = InputNumberFormat.General;

		/// <summary>
		/// Initializes a new instance of the <see cref="InputNumericBox"/> class.
		/// </summary>
		public InputNumericBox()
			: base()
		{
			this.Validated += delegate { this.Value = this.Value; };
		}

		/// <summary>The kind of this component in the designer.</summary>
		public override NewItemType GetItemType()
		{
			return NewItemType.InputNumericBox;
		}

		internal override void Load(XmlNode node)
		{
			LoadAttributes(node, SerialParts.Text);
			this.ReadOnly = XmlUtil.Read(node, "readOnly", false);
			this.Format = XmlUtil.Read(node, "format", string.Empty);
			this.StandardFormat = XmlUtil.Read(node, "standardFormat", InputNumberFormat.General);
			this.Minimum = decimal.Parse(XmlUtil.Read(node, "minimum", decimal.MinValue.ToString(CultureInfo.InvariantCulture)), CultureInfo.InvariantCulture);
			this.Maximum = decimal.Parse(XmlUtil.Read(node, "maximum", decimal.MaxValue.ToString(CultureInfo.InvariantCulture)), CultureInfo.InvariantCulture);
			this.Value = decimal.Parse(XmlUtil.Read(node, "value", "0"), CultureInfo.InvariantCulture);
		}

		internal override void Save(XmlWriter writer)
		{
			writer.WriteStartElement("numericBox");
			SaveAttributes(writer, SerialParts.Text);
			XmlUtil.Write(writer, "readOnly", this.ReadOnly, false);
			XmlUtil.Write(writer, "format", this.Format, string.Empty);
			XmlUtil.Write(writer, "standardFormat", this.StandardFormat, InputNumberFormat.General);
			XmlUtil.Write(writer, "minimum", this.Minimum.ToString(CultureInfo.InvariantCulture), decimal.MinValue.ToString(CultureInfo.InvariantCulture));
			XmlUtil.Write(writer, "maximum", this.Maximum.ToString(CultureInfo.InvariantCulture), decimal.MaxValue.ToString(CultureInfo.InvariantCulture));
			XmlUtil.Write(writer, "value", this.Value.ToString(CultureInfo.InvariantCulture), "0");
			writer.WriteEndElement();
		}

		/// <summary>
		/// The number in the box: its text read in the current culture and kept within the range
		/// (text that is no number reads as <see cref="Minimum"/> or zero, whichever is in range).
		/// </summary>
		[C1Category("Behavior")]
		[Bindable(true)]
		public decimal Value
		{
			get
			{
				decimal value;
				string text = this.Text.Trim();
				if (_standardFormat == InputNumberFormat.Percent && text.EndsWith(NumberFormat.PercentSymbol))
				{
					if (decimal.TryParse(text.Substring(0, text.Length - NumberFormat.PercentSymbol.Length), NumberStyles.Any, NumberFormat, out value))
						return Clamp(value / 100m);
				}
				else if (_standardFormat == InputNumberFormat.Hexadecimal && this.Format.Length == 0)
				{
					long hex;
					if (long.TryParse(text, NumberStyles.HexNumber, NumberFormat, out hex))
						return Clamp(hex);
				}
				else if (decimal.TryParse(text, NumberStyles.Any, NumberFormat, out value))
					return Clamp(value);
				return Clamp(0m);
			}
			set
			{
				string text = FormatValue(Clamp(value));
				if (text != this.Text)
				{
					this.Text = text;
					OnValueChanged();
				}
			}
		}

		/// <summary>The lowest number.</summary>
		[C1Category("Behavior")]
		public decimal Minimum
		{
			get { return _minimum; }
			set
			{
				_minimum = value;
				if (_maximum < value)
					_maximum = value;
			}
		}

		/// <summary>The highest number.</summary>
		[C1Category("Behavior")]
		public decimal Maximum
		{
			get { return _maximum; }
			set
			{
				_maximum = value;
				if (_minimum > value)
					_minimum = value;
			}
		}

		/// <summary>A .NET numeric format string; when set it is used instead of <see cref="StandardFormat"/>.</summary>
		[C1Category("Appearance")]
		[DefaultValue("")]
		public string Format
		{
			get { return _format; }
			set { _format = value ?? string.Empty; }
		}

		/// <summary>The standard numeric format the number is shown in.</summary>
		[C1Category("Appearance")]
		[DefaultValue(InputNumberFormat.General)]
		public InputNumberFormat StandardFormat
		{
			get { return _standardFormat; }
			set { _standardFormat = value; }
		}

		/// <summary>Whether the box holds no number (its text is empty); setting it empties the box or shows the value.</summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool ValueIsNull
		{
			get { return this.Text.Trim().Length == 0; }
			set
			{
				if (value == this.ValueIsNull)
					return;
				if (value)
				{
					this.Text = string.Empty;
					OnValueChanged();
				}
				else
					this.Value = this.Value;
			}
		}

		/// <summary>
		/// The number is the bound value.
		/// </summary>
		public override object BoundValue
		{
			get { return this.Value; }
			set { this.Value = value == null || value == DBNull.Value ? 0m : Convert.ToDecimal(value); }
		}

		/// <summary>Occurs when <see cref="Value"/> changes.</summary>
		public event EventHandler ValueChanged;

		/// <summary>Occurs before a number is shown, so handlers can change the culture's number format.</summary>
		public event PrepareNumberFormatEventHandler PrepareNumberFormat;

		internal void OnValueChanged()
		{
			ValueChanged?.Invoke(this, EventArgs.Empty);
			RaiseBoundValueChanged(EventArgs.Empty);
		}

		private NumberFormatInfo NumberFormat
		{
			get
			{
				NumberFormatInfo info = (NumberFormatInfo)CultureInfo.CurrentCulture.NumberFormat.Clone();
				PrepareNumberFormat?.Invoke(this, new PrepareNumberFormatEventArgs(info));
				return info;
			}
		}

		private decimal Clamp(decimal value)
		{
			return Math.Max(_minimum, Math.Min(_maximum, value));
		}

		private string FormatValue(decimal value)
		{
			if (_format.Length > 0 || _standardFormat == InputNumberFormat.Custom)
				return value.ToString(_format, NumberFormat);
			switch (_standardFormat)
			{
				case InputNumberFormat.Currency: return value.ToString("C", NumberFormat);
				case InputNumberFormat.Decimal: return decimal.Truncate(value).ToString("0", NumberFormat);
				case InputNumberFormat.Scientific: return value.ToString("E", NumberFormat);
				case InputNumberFormat.FixedPoint: return value.ToString("F", NumberFormat);
				case InputNumberFormat.Number: return value.ToString("N", NumberFormat);
				case InputNumberFormat.Percent: return (value * 100m).ToString("0.##", NumberFormat) + NumberFormat.PercentSymbol;
				case InputNumberFormat.Integer: return decimal.Truncate(value).ToString("0", NumberFormat);
				case InputNumberFormat.Hexadecimal: return ((long)decimal.Truncate(value)).ToString("X");
				default: return value.ToString("G", NumberFormat);
			}
		}
	}
}
