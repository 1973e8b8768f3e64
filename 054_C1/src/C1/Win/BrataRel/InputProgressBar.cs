namespace C1.Win.BrataRel
{
	using System;
	using System.ComponentModel;
	using System.Xml;

	using C1.Win.BrataRel.Localization;

	using C1.Framework;

	/// <summary>
	/// Represents a bar that shows how far a task has come between a minimum and a maximum.
	/// </summary>
	[DefaultEvent("ValueChanged")]
	public class InputProgressBar : InputComponent
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="InputProgressBar"/> class.
		/// </summary>
		public InputProgressBar()
			: base()
		{ }

		internal override void CreateElement()
		{
			this.XInputElement = new ProgressBarInputElement(this);
		}

		/// <summary>The kind of this component in the designer.</summary>
		public override NewItemType GetItemType()
		{
			return NewItemType.InputProgressBar;
		}

		internal override void Save(XmlWriter writer)
		{
			writer.WriteStartElement("progressBar");
			SaveAttributes(writer, SerialParts.Text);
			XmlUtil.Write(writer, "minimum", this.Minimum, 0);
			XmlUtil.Write(writer, "maximum", this.Maximum, 100);
			XmlUtil.Write(writer, "value", this.Value, 0);
			XmlUtil.Write(writer, "step", this.Step, 10);
			writer.WriteEndElement();
		}

		internal override void Load(XmlNode node)
		{
			LoadAttributes(node, SerialParts.Text);
			this.Maximum = XmlUtil.Read(node, "maximum", 100);
			this.Minimum = XmlUtil.Read(node, "minimum", 0);
			this.Value = XmlUtil.Read(node, "value", 0);
			this.Step = XmlUtil.Read(node, "step", 10);
		}

		/// <summary>
		/// The position of the bar between <see cref="Minimum"/> and <see cref="Maximum"/>.
		/// </summary>
		[C1Category("Behavior")]
		[DefaultValue(0)]
		[Bindable(true)]
		public int Value
		{
			get { return this.Element.Value; }
			set { this.Element.Value = value; }
		}

		/// <summary>
		/// The lowest value.
		/// </summary>
		[C1Category("Behavior")]
		[DefaultValue(0)]
		public int Minimum
		{
			get { return this.Element.Minimum; }
			set { this.Element.Minimum = value; }
		}

		/// <summary>
		/// The highest value.
		/// </summary>
		[C1Category("Behavior")]
		[DefaultValue(100)]
		public int Maximum
		{
			get { return this.Element.Maximum; }
			set { this.Element.Maximum = value; }
		}

		/// <summary>
		/// The step size kept with the bar.
		/// </summary>
		[C1Category("Behavior")]
		[DefaultValue(10)]
		public int Step
		{
			get { return this.Element.StepSize; }
			set { this.Element.StepSize = value; }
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

		internal void OnValueChanged()
		{
			ValueChanged?.Invoke(this, EventArgs.Empty);
		}

		/// <summary>
		/// A progress bar has no text.
		/// </summary>
		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		public override string Text
		{
			get { return string.Empty; }
			set { }
		}

		private ProgressBarInputElement Element
		{
			get { return (ProgressBarInputElement)this.XInputElement; }
		}
	}
}
