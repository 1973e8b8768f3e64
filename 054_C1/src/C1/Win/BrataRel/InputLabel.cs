namespace C1.Win.BrataRel
{
	using System.ComponentModel;
	using System.Drawing.Design;
	using System.Xml;

	using C1.Win.BrataRel.Localization;

	using C1.Framework;

	/// <summary>
	/// Represents a label that shows text on the input panel.
	/// </summary>
	public class InputLabel : InputComponent, IInputMenuElement, AcceleratableComponent
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="InputLabel"/> class.
		/// </summary>
		public InputLabel()
			: base()
		{ }

		#region InputComponent Overrides

		internal override void CreateElement()
		{
			this.XInputElement = new LabelInputElement(this);
		}

		/// <summary>The kind of this component in the designer.</summary>
		public override NewItemType GetItemType()
		{
			return NewItemType.InputLabel;
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		public override void InitializeNewItem(InputComponentCollection collection)
		{
			this.Text = Strings.Label;
		}

		internal override void Load(XmlNode node)
		{
			LoadAttributes(node, SerialParts.None);
			this.WordWrap = XmlUtil.Read(node, "wordWrap", true);
		}

		internal override void Save(XmlWriter writer)
		{
			writer.WriteStartElement("label");
			SaveAttributes(writer, SerialParts.None);
			XmlUtil.Write(writer, "wordWrap", this.WordWrap, true);
			writer.WriteEndElement();
		}

		#endregion

		/// <summary>
		/// The text shown by the label.
		/// </summary>
		[Editor("System.ComponentModel.Design.MultilineStringEditor, System.Design", typeof(UITypeEditor))]
		public override string Text
		{
			get { return this.Element.LabelText; }
			set
			{
				if (value == null)
					value = string.Empty;
				if (this.Text != value)
				{
					this.Element.LabelText = value;
					RaiseTextChanged();
				}
			}
		}

		/// <summary>
		/// Whether the text wraps onto more lines when it is wider than the label.
		/// </summary>
		[C1Category("Behavior")]
		[DefaultValue(true)]
		public bool WordWrap
		{
			get { return this.Element.WordWrap; }
			set { this.Element.WordWrap = value; }
		}

		/// <summary>
		/// A label takes no focus.
		/// </summary>
		[DefaultValue(false)]
		public override bool TabStop
		{
			get { return false; }
			set { }
		}

		private LabelInputElement Element
		{
			get { return (LabelInputElement)this.XInputElement; }
		}
	}
}
