namespace C1.Win.BrataRel
{
	using System.ComponentModel;
	using System.Windows.Forms;
	using System.Xml;

	using C1.Win.BrataRel.Localization;

	using C1.Framework;

	/// <summary>
	/// Represents a text box on the input panel.
	/// </summary>
	[DefaultEvent("TextChanged")]
	public class InputTextBox : InputComponent
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="InputTextBox"/> class.
		/// </summary>
		public InputTextBox()
			: base()
		{ }

		#region InputComponent Overrides

		internal override void CreateElement()
		{
			this.XInputElement = new TextBoxInputElement(this);
		}

		/// <summary>The kind of this component in the designer.</summary>
		public override NewItemType GetItemType()
		{
			return NewItemType.InputTextBox;
		}

		internal override void Load(XmlNode node)
		{
			LoadAttributes(node, SerialParts.None);
			this.MaxLength = XmlUtil.Read(node, "maxLength", 250);
			this.Multiline = XmlUtil.Read(node, "multiline", false);
			this.ReadOnly = XmlUtil.Read(node, "readOnly", false);
		}

		internal override void Save(XmlWriter writer)
		{
			writer.WriteStartElement("textBox");
			SaveAttributes(writer, SerialParts.None);
			XmlUtil.Write(writer, "maxLength", this.MaxLength, 250);
			XmlUtil.Write(writer, "multiline", this.Multiline, false);
			XmlUtil.Write(writer, "readOnly", this.ReadOnly, false);
			writer.WriteEndElement();
		}

		internal override Control TextControl
		{
			get { return this.TextBox; }
		}

		internal override Control ToolTipTarget
		{
			get { return this.TextBox; }
		}

		internal override void ApplyReadOnly()
		{
			this.Element.ReadOnly = this.ReadOnly;
		}

		#endregion

		/// <summary>
		/// The text in the box.
		/// </summary>
		public override string Text
		{
			get { return this.TextBox.Text; }
			set
			{
				if (value == null)
					value = string.Empty;
				if (this.Text != value)
				{
					this.Element.SetText(value);
					RaiseTextChanged();
				}
			}
		}

		/// <summary>
		/// The text box that the component hosts.
		/// </summary>
		[Browsable(false)]
		public TextBox TextBox
		{
			get { return this.Element.InnerTextBox; }
		}

		/// <summary>
		/// The most characters the box takes.
		/// </summary>
		[C1Category("Behavior")]
		[DefaultValue(250)]
		public int MaxLength
		{
			get { return this.TextBox.MaxLength; }
			set { this.TextBox.MaxLength = value; }
		}

		/// <summary>
		/// Whether the box holds more than one line.
		/// </summary>
		[C1Category("Behavior")]
		[DefaultValue(false)]
		public bool Multiline
		{
			get { return this.TextBox.Multiline; }
			set
			{
				this.TextBox.Multiline = value;
				ApplyPanelLayout();
			}
		}

		/// <summary>
		/// Whether a multiline box breaks its lines at the box's edge.
		/// </summary>
		[C1Category("Behavior")]
		[DefaultValue(true)]
		public bool WordWrap
		{
			get { return this.TextBox.WordWrap; }
			set { this.TextBox.WordWrap = value; }
		}

		/// <summary>
		/// Whether ENTER adds a new line in a multiline box instead of committing the value.
		/// </summary>
		[C1Category("Behavior")]
		[DefaultValue(false)]
		public bool AcceptsReturn
		{
			get { return this.TextBox.AcceptsReturn; }
			set { this.TextBox.AcceptsReturn = value; }
		}

		/// <summary>
		/// Whether the text can be read but not changed.
		/// </summary>
		[C1Category("Behavior")]
		[DefaultValue(false)]
		public bool ReadOnly
		{
			get { return this.Element.ReadOnly; }
			set { this.Element.ReadOnly = value; }
		}

		private TextBoxInputElement Element
		{
			get { return (TextBoxInputElement)this.XInputElement; }
		}
	}
}
