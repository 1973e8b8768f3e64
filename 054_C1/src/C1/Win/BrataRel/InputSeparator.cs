namespace C1.Win.BrataRel
{
	using System.ComponentModel;
	using System.Xml;

	/// <summary>
	/// Represents a line that separates components on the input panel or items of a menu.
	/// </summary>
	public class InputSeparator : InputComponent, IInputMenuElement
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="InputSeparator"/> class.
		/// </summary>
		public InputSeparator()
			: base()
		{ }

		internal override void CreateElement()
		{
			this.XInputElement = new SeparatorElement(this);
		}

		/// <summary>The kind of this component in the designer.</summary>
		public override NewItemType GetItemType()
		{
			return NewItemType.InputSeparator;
		}

		internal override void Save(XmlWriter writer)
		{
			writer.WriteStartElement("separator");
			SaveAttributes(writer, SerialParts.Text);
			writer.WriteEndElement();
		}

		internal override void Load(XmlNode node)
		{
			LoadAttributes(node, SerialParts.Text);
		}

		/// <summary>
		/// A separator has no text.
		/// </summary>
		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		public override string Text
		{
			get { return string.Empty; }
			set { }
		}

		/// <summary>
		/// A separator takes no focus.
		/// </summary>
		[DefaultValue(false)]
		public override bool TabStop
		{
			get { return false; }
			set { }
		}
	}
}
