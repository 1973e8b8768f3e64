namespace C1.Win.BrataRel
{
	using System;
	using System.ComponentModel;
	using System.Windows.Forms;
	using System.Xml;

	using C1.Win.BrataRel.Localization;

	using C1.Framework;

	/// <summary>
	/// Represents a box that edits a time of day field by field, with optional spin buttons.
	/// </summary>
	[DefaultEvent("ValueChanged")]
	public class InputTimePicker : InputComponent
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="InputTimePicker"/> class.
		/// </summary>
		public InputTimePicker()
			: base()
		{ }

		internal override void CreateElement()
		{
			this.XInputElement = new TimePickerElement(this);
		}

		/// <summary>The kind of this component in the designer.</summary>
		public override NewItemType GetItemType()
		{
			return NewItemType.InputTimePicker;
		}

		internal override void Save(XmlWriter writer)
		{
			writer.WriteStartElement("timePicker");
			SaveAttributes(writer, SerialParts.Text);
			XmlUtil.Write(writer, "customFormat", this.CustomFormat, string.Empty);
			XmlUtil.Write(writer, "readOnly", this.ReadOnly, false);
			XmlUtil.Write(writer, "showSpinButtons", this.ShowSpinButtons, true);
			XmlUtil.Write(writer, "textAlign", this.TextAlign, HorizontalAlignment.Left);
			if (!this.ValueIsNull)
				XmlUtil.Write(writer, "value", this.Value.TimeOfDay.ToString(), string.Empty);
			writer.WriteEndElement();
		}

		internal override void Load(XmlNode node)
		{
			LoadAttributes(node, SerialParts.Text);
			this.CustomFormat = XmlUtil.Read(node, "customFormat", string.Empty);
			this.ReadOnly = XmlUtil.Read(node, "readOnly", false);
			this.ShowSpinButtons = XmlUtil.Read(node, "showSpinButtons", true);
			this.TextAlign = XmlUtil.Read(node, "textAlign", HorizontalAlignment.Left);
			string value = XmlUtil.Read(node, "value", string.Empty);
			if (value.Length > 0)
				this.Value = DateTime.MinValue.Add(TimeSpan.Parse(value));
			else
				this.ValueIsNull = true;
		}

		/// <summary>The time of day shown (its date part is not used).</summary>
		[C1Category("Behavior")]
		[Bindable(true)]
		public DateTime Value
		{
			get { return this.TimeElement.TimeValue; }
			set { this.TimeElement.TimeValue = value; }
		}

		/// <summary>Whether the box holds no time.</summary>
		[C1Category("Behavior")]
		[DefaultValue(false)]
		public bool ValueIsNull
		{
			get { return this.TimeElement.HasValue; }
			set { this.TimeElement.HasValue = value; }
		}

		/// <summary>The format of the fields (a .NET time format string; empty: the culture's long time).</summary>
		[C1Category("Appearance")]
		[DefaultValue("")]
		public string CustomFormat
		{
			get { return this.TimeElement.CustomFormat; }
			set { this.TimeElement.CustomFormat = value; }
		}

		/// <summary>
		/// The standard format of the time: it sets <see cref="CustomFormat"/> to the culture's pattern
		/// (empty for the long time); Custom keeps the custom format.
		/// </summary>
		[C1Category("Appearance")]
		[DefaultValue(InputTimeFormat.LongTime)]
		public InputTimeFormat StandardFormat
		{
			get { return _standardFormat; }
			set
			{
				_standardFormat = value;
				if (value == InputTimeFormat.LongTime)
					this.CustomFormat = string.Empty;
				else if (value == InputTimeFormat.ShortTime)
					this.CustomFormat = System.Globalization.CultureInfo.CurrentCulture.DateTimeFormat.ShortTimePattern;
			}
		}

		private InputTimeFormat _standardFormat = InputTimeFormat.LongTime;

		/// <summary>Whether the time can't be typed or spun.</summary>
		[C1Category("Behavior")]
		[DefaultValue(false)]
		public bool ReadOnly
		{
			get { return this.TimeElement.ReadOnly; }
			set { this.TimeElement.ReadOnly = value; }
		}

		/// <summary>Whether the up and down buttons show.</summary>
		[C1Category("Appearance")]
		[DefaultValue(true)]
		public bool ShowSpinButtons
		{
			get { return this.TimeElement.ShowSpinButtons; }
			set { this.TimeElement.ShowSpinButtons = value; }
		}

		/// <summary>The alignment of the text in the box.</summary>
		[C1Category("Appearance")]
		[DefaultValue(HorizontalAlignment.Left)]
		public HorizontalAlignment TextAlign
		{
			get { return this.TimeElement.TextAlignment; }
			set { this.TimeElement.TextAlignment = value; }
		}

		/// <summary>
		/// The time is the bound value (DBNull when the box is empty).
		/// </summary>
		public override object BoundValue
		{
			get { return this.ValueIsNull ? (object)DBNull.Value : this.Value; }
			set
			{
				if (value == null || value == DBNull.Value)
					this.ValueIsNull = true;
				else
				{
					this.Value = Convert.ToDateTime(value);
					this.ValueIsNull = false;
				}
			}
		}

		/// <summary>Occurs when the time changes.</summary>
		public event EventHandler ValueChanged;

		/// <summary>Occurs when <see cref="CustomFormat"/> changes.</summary>
		public event EventHandler CustomFormatChanged;

		/// <summary>Occurs when a spin button is clicked; set Handled to replace the step.</summary>
		public event SpinButtonClickEventHandler SpinButtonClick;

		/// <summary>Occurs before the fields are built from the culture's format, so handlers can change it.</summary>
		public event PrepareDateTimeFormatEventHandler PrepareDateTimeFormat;

		internal void OnValueChanged()
		{
			ValueChanged?.Invoke(this, EventArgs.Empty);
			RaiseBoundValueChanged(EventArgs.Empty);
		}

		internal void OnCustomFormatChanged()
		{
			CustomFormatChanged?.Invoke(this, EventArgs.Empty);
		}

		internal void OnSpinButtonClick(SpinButtonClickEventArgs e)
		{
			SpinButtonClick?.Invoke(this, e);
		}

		internal void OnFormatChanged()
		{
			PrepareDateTimeFormat?.Invoke(this, new PrepareDateTimeFormatEventArgs(this.TimeElement.FormatInfo));
		}

		internal TimePickerElement TimeElement
		{
			get { return (TimePickerElement)this.XInputElement; }
		}
	}
}
