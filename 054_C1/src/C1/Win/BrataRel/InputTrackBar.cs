namespace C1.Win.BrataRel
{
	using System;
	using System.ComponentModel;
	using System.Windows.Forms;
	using System.Xml;

	using C1.Win.BrataRel.Localization;

	using C1.Framework;

	/// <summary>
	/// Represents a slider that picks a whole number between a minimum and a maximum, with ticks and
	/// step buttons.
	/// </summary>
	[DefaultEvent("ValueChanged")]
	public class InputTrackBar : InputComponent
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="InputTrackBar"/> class.
		/// </summary>
		public InputTrackBar()
			: base()
		{ }

		internal override void CreateElement()
		{
			this.XInputElement = new TrackBarElement(this);
		}

		/// <summary>The kind of this component in the designer.</summary>
		public override NewItemType GetItemType()
		{
			return NewItemType.InputTrackBar;
		}

		internal override void Save(XmlWriter writer)
		{
			writer.WriteStartElement("trackBar");
			SaveAttributes(writer, SerialParts.Text);
			XmlUtil.Write(writer, "minimum", this.Minimum, 0);
			XmlUtil.Write(writer, "maximum", this.Maximum, 10);
			XmlUtil.Write(writer, "value", this.Value, 0);
			XmlUtil.Write(writer, "stepFrequency", this.StepFrequency, 1);
			XmlUtil.Write(writer, "tickFrequency", this.TickFrequency, 5);
			XmlUtil.Write(writer, "orientation", this.Orientation, Orientation.Horizontal);
			writer.WriteEndElement();
		}

		internal override void Load(XmlNode node)
		{
			LoadAttributes(node, SerialParts.Text);
			this.Maximum = XmlUtil.Read(node, "maximum", 10);
			this.Minimum = XmlUtil.Read(node, "minimum", 0);
			this.Value = XmlUtil.Read(node, "value", 0);
			this.StepFrequency = XmlUtil.Read(node, "stepFrequency", 1);
			this.TickFrequency = XmlUtil.Read(node, "tickFrequency", 5);
			this.Orientation = XmlUtil.Read(node, "orientation", Orientation.Horizontal);
		}

		/// <summary>
		/// The position of the slider between <see cref="Minimum"/> and <see cref="Maximum"/>.
		/// </summary>
		[C1Category("Behavior")]
		[DefaultValue(0)]
		[Bindable(true)]
		public int Value
		{
			get { return this.Element.Value; }
			set { this.Element.Value = value; }
		}

		/// <summary>The lowest value.</summary>
		[C1Category("Behavior")]
		[DefaultValue(0)]
		public int Minimum
		{
			get { return this.Element.Minimum; }
			set { this.Element.Minimum = value; }
		}

		/// <summary>The highest value.</summary>
		[C1Category("Behavior")]
		[DefaultValue(10)]
		public int Maximum
		{
			get { return this.Element.Maximum; }
			set { this.Element.Maximum = value; }
		}

		/// <summary>The step the buttons and the arrow keys move the slider by.</summary>
		[C1Category("Behavior")]
		[DefaultValue(1)]
		public int StepFrequency
		{
			get { return this.Element.IsLayoutPending; }
			set { this.Element.IsLayoutPending = value; }
		}

		/// <summary>The distance between two ticks (0: no ticks).</summary>
		[C1Category("Appearance")]
		[DefaultValue(5)]
		public int TickFrequency
		{
			get { return this.Element.IsSelectionChanged; }
			set { this.Element.IsSelectionChanged = value; }
		}

		/// <summary>Whether the slider runs across or up and down.</summary>
		[C1Category("Appearance")]
		[DefaultValue(Orientation.Horizontal)]
		public Orientation Orientation
		{
			get { return this.Element.TrackOrientation; }
			set { this.Element.TrackOrientation = value; }
		}

		/// <summary>
		/// The value is the bound value.
		/// </summary>
		public override object BoundValue
		{
			get { return this.Value; }
			set { this.Value = value == null || value == DBNull.Value ? this.Minimum : Convert.ToInt32(value); }
		}

		/// <summary>Occurs when <see cref="Value"/> changes.</summary>
		public event EventHandler ValueChanged;

		/// <summary>Occurs when the user moves the slider (by the mouse, the buttons or the keyboard).</summary>
		public event EventHandler Scroll;

		internal void OnValueChanged()
		{
			ValueChanged?.Invoke(this, EventArgs.Empty);
			RaiseBoundValueChanged(EventArgs.Empty);
		}

		internal void OnScroll()
		{
			Scroll?.Invoke(this, EventArgs.Empty);
		}

		/// <summary>
		/// A track bar has no text.
		/// </summary>
		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		public override string Text
		{
			get { return string.Empty; }
			set { }
		}

		private TrackBarElement Element
		{
			get { return (TrackBarElement)this.XInputElement; }
		}
	}
}
