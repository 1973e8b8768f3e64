namespace C1.Win.BrataRel
{
	using System.ComponentModel;
	using System.Xml;

	using C1.Framework;

	/// <summary>
	/// Represents one entry of an <see cref="InputComboBox"/>.
	/// </summary>
	public class InputOption : InputComponent
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="InputOption"/> class.
		/// </summary>
		public InputOption()
			: base()
		{ }

		/// <summary>
		/// Initializes a new instance of the <see cref="InputOption"/> class with its text.
		/// </summary>
		/// <param name="text">The text of the entry.</param>
		public InputOption(string text)
			: base()
		{
			this.Text = text;
		}

		internal override void CreateElement()
		{
			this.XInputElement = new ComboOptionElement(this);
		}

		/// <summary>The kind of this component in the designer.</summary>
		public override NewItemType GetItemType()
		{
			return NewItemType.InputOption;
		}

		internal override void Save(XmlWriter writer)
		{
			writer.WriteStartElement("option");
			SaveAttributes(writer, SerialParts.None);
			writer.WriteEndElement();
		}

		/// <summary>
		/// The text of the entry.
		/// </summary>
		public override string Text
		{
			get { return this.XOption.OptionText; }
			set
			{
				if (value == null)
					value = string.Empty;
				if (this.Text != value)
				{
					this.XOption.OptionText = value;
					RaiseTextChanged();
				}
			}
		}

		/// <summary>The element of the entry in the combo box's list.</summary>
		internal ComboOptionElement XOption
		{
			get { return (ComboOptionElement)this.XInputElement; }
		}
	}
}
