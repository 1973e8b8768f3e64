namespace C1.Win.BrataRel
{
	using System;
	using System.ComponentModel;
	using System.Globalization;
	using System.Windows.Forms;
	using System.Xml;

	using C1.Win.BrataRel.Localization;

	using C1.Framework;

	/// <summary>
	/// Represents a box that edits a date part by part, with a drop-down calendar.
	/// </summary>
	[DefaultEvent("ValueChanged")]
	public class InputDatePicker : InputDropDown
	{
		private bool _showTodayCircle = true;
		private string _todayFormat = string.Empty;

		/// <summary>
		/// Initializes a new instance of the <see cref="InputDatePicker"/> class.
		/// </summary>
		public InputDatePicker()
			: base()
		{ }

		internal override void CreateElement()
		{
			this.XInputElement = new CalendarOwner(this);
		}

		/// <summary>A date picker holds no items.</summary>
		internal override void CreateItemCollection()
		{
		}

		/// <summary>The kind of this component in the designer.</summary>
		public override NewItemType GetItemType()
		{
			return NewItemType.InputDatePicker;
		}

		internal override void Save(XmlWriter writer)
		{
			writer.WriteStartElement("datePicker");
			SaveAttributes(writer, SerialParts.Text);
			XmlUtil.Write(writer, "customFormat", this.CustomFormat, string.Empty);
			XmlUtil.Write(writer, "readOnly", this.ReadOnly, false);
			XmlUtil.Write(writer, "showTodayCircle", this.ShowTodayCircle, true);
			XmlUtil.Write(writer, "todayFormat", this.TodayFormat, string.Empty);
			if (!this.ValueIsNull)
				XmlUtil.Write(writer, "value", this.Value.ToString("s", CultureInfo.InvariantCulture), string.Empty);
			writer.WriteEndElement();
		}

		internal override void Load(XmlNode node)
		{
			LoadAttributes(node, SerialParts.Text);
			this.CustomFormat = XmlUtil.Read(node, "customFormat", string.Empty);
			this.ReadOnly = XmlUtil.Read(node, "readOnly", false);
			this.ShowTodayCircle = XmlUtil.Read(node, "showTodayCircle", true);
			this.TodayFormat = XmlUtil.Read(node, "todayFormat", string.Empty);
			string value = XmlUtil.Read(node, "value", string.Empty);
			if (value.Length > 0)
				this.Value = DateTime.ParseExact(value, "s", CultureInfo.InvariantCulture);
			else
				this.ValueIsNull = true;
		}

		/// <summary>The date shown (with the time part the element keeps).</summary>
		[C1Category("Behavior")]
		[Bindable(true)]
		public DateTime Value
		{
			get { return this.Element.DateTimeValue; }
			set { this.Element.DateTimeValue = value; }
		}

		/// <summary>Whether the box holds no date.</summary>
		[C1Category("Behavior")]
		[DefaultValue(false)]
		public bool ValueIsNull
		{
			get { return this.Element.IsNull; }
			set { this.Element.IsNull = value; }
		}

		/// <summary>The format of the parts (a .NET date format string; empty: the culture's short date).</summary>
		[C1Category("Appearance")]
		[DefaultValue("")]
		public string CustomFormat
		{
			get { return this.Element.FormatString; }
			set { this.Element.FormatString = value; }
		}

		/// <summary>
		/// The standard format of the date: it sets <see cref="CustomFormat"/> to the culture's pattern
		/// (empty for the short date); Custom keeps the custom format.
		/// </summary>
		[C1Category("Appearance")]
		[DefaultValue(InputDateFormat.ShortDate)]
		public InputDateFormat StandardFormat
		{
			get { return _standardFormat; }
			set
			{
				_standardFormat = value;
				System.Globalization.DateTimeFormatInfo info = System.Globalization.CultureInfo.CurrentCulture.DateTimeFormat;
				switch (value)
				{
					case InputDateFormat.ShortDate: this.CustomFormat = string.Empty; break;
					case InputDateFormat.LongDate: this.CustomFormat = info.LongDatePattern; break;
					case InputDateFormat.MonthDay: this.CustomFormat = info.MonthDayPattern; break;
					case InputDateFormat.YearMonth: this.CustomFormat = info.YearMonthPattern; break;
				}
			}
		}

		private InputDateFormat _standardFormat = InputDateFormat.ShortDate;

		/// <summary>Whether the date can't be typed or picked.</summary>
		[C1Category("Behavior")]
		[DefaultValue(false)]
		public bool ReadOnly
		{
			get { return this.Element.ReadOnly; }
			set { this.Element.ReadOnly = value; }
		}

		/// <summary>The alignment of the text in the box.</summary>
		[C1Category("Appearance")]
		[DefaultValue(HorizontalAlignment.Left)]
		public HorizontalAlignment TextAlign
		{
			get { return this.Element.TextAlignment; }
			set { this.Element.TextAlignment = value; }
		}

		/// <summary>Whether the calendar marks today's date.</summary>
		[C1Category("Appearance")]
		[DefaultValue(true)]
		public bool ShowTodayCircle
		{
			get { return _showTodayCircle; }
			set { _showTodayCircle = value; }
		}

		/// <summary>The format of today's date under the calendar (empty: the culture's short date).</summary>
		[C1Category("Appearance")]
		[DefaultValue("")]
		public string TodayFormat
		{
			get { return _todayFormat; }
			set { _todayFormat = value ?? string.Empty; }
		}

		/// <summary>
		/// The date is the bound value (DBNull when the box is empty).
		/// </summary>
		public override object BoundValue
		{
			get { return this.ValueIsNull ? (object)DBNull.Value : this.Value; }
			set
			{
				if (value == null || value == DBNull.Value)
					this.ValueIsNull = true;
				else
					this.Value = Convert.ToDateTime(value);
			}
		}

		/// <summary>Occurs when the date changes.</summary>
		public event EventHandler ValueChanged;

		/// <summary>Occurs when <see cref="CustomFormat"/> changes.</summary>
		public event EventHandler CustomFormatChanged;

		/// <summary>Occurs before the parts are built from the culture's format, so handlers can change it.</summary>
		public event PrepareDateTimeFormatEventHandler PrepareDateTimeFormat;

		/// <summary>The date was changed by typing or picking.</summary>
		internal void MarkPickerModified()
		{
			ValueChanged?.Invoke(this, EventArgs.Empty);
		}

		/// <summary>A date picked in the calendar was accepted when it closed.</summary>
		internal void DoPicker()
		{
			RaiseChangeCommitted();
		}

		internal void NotifyFormatChanged()
		{
			CustomFormatChanged?.Invoke(this, EventArgs.Empty);
		}

		internal void UpdateCalendarSettings()
		{
			PrepareDateTimeFormat?.Invoke(this, new PrepareDateTimeFormatEventArgs(this.Element.DateFormat));
		}

		internal CalendarOwner Element
		{
			get { return (CalendarOwner)this.XInputElement; }
		}
	}
}
