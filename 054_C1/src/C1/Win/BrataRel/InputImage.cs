namespace C1.Win.BrataRel
{
	using System;
	using System.ComponentModel;
	using System.Drawing;
	using System.Xml;

	using C1.Win.BrataRel.Localization;

	using C1.Framework;

	/// <summary>
	/// Represents a picture on the input panel.
	/// </summary>
	[DefaultEvent("ImageChanged")]
	public class InputImage : InputComponent
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="InputImage"/> class.
		/// </summary>
		public InputImage()
			: base()
		{ }

		internal override void CreateElement()
		{
			this.XInputElement = new ImageInputElement(this);
		}

		/// <summary>The kind of this component in the designer.</summary>
		public override NewItemType GetItemType()
		{
			return NewItemType.InputImage;
		}

		internal override void Save(XmlWriter writer)
		{
			writer.WriteStartElement("image");
			SaveAttributes(writer, SerialParts.Text);
			if (this.ImageAlign != InputImageAlignment.MiddleCenter)
				writer.WriteAttributeString("imageAlign", this.ImageAlign.ToString());
			if (this.ImageScaling != InputImageScaling.Scale)
				writer.WriteAttributeString("imageScaling", this.ImageScaling.ToString());
			XmlUtil.WriteImage(writer, "image", this.Image);
			writer.WriteEndElement();
		}

		internal override void Load(XmlNode node)
		{
			LoadAttributes(node, SerialParts.Text);
			string str = XmlUtil.Read(node, "imageAlign", string.Empty);
			this.ImageAlign = str.Length > 0 ? (InputImageAlignment)Enum.Parse(typeof(InputImageAlignment), str) : InputImageAlignment.MiddleCenter;
			str = XmlUtil.Read(node, "imageScaling", string.Empty);
			this.ImageScaling = str.Length > 0 ? (InputImageScaling)Enum.Parse(typeof(InputImageScaling), str) : InputImageScaling.Scale;
			this.Image = XmlUtil.ReadImage(node, "image");
		}

		/// <summary>
		/// The picture shown.
		/// </summary>
		[C1Category("Appearance")]
		[DefaultValue(null)]
		[Bindable(true)]
		public Image Image
		{
			get { return this.Element.Picture; }
			set { this.Element.Picture = value; }
		}

		/// <summary>
		/// Where the picture sits inside the component.
		/// </summary>
		[C1Category("Appearance")]
		[DefaultValue(InputImageAlignment.MiddleCenter)]
		public InputImageAlignment ImageAlign
		{
			get { return this.Element.Alignment; }
			set { this.Element.Alignment = value; }
		}

		/// <summary>
		/// How the picture is sized to the component.
		/// </summary>
		[C1Category("Appearance")]
		[DefaultValue(InputImageScaling.Scale)]
		public InputImageScaling ImageScaling
		{
			get { return this.Element.Scaling; }
			set { this.Element.Scaling = value; }
		}

		/// <summary>
		/// The picture is the bound value.
		/// </summary>
		public override object BoundValue
		{
			get { return this.Image; }
			set { this.Image = value as Image; }
		}

		/// <summary>Occurs when the picture changes.</summary>
		public event EventHandler ImageChanged;

		/// <summary>Occurs when the picture's alignment changes.</summary>
		public event EventHandler ImageAlignChanged;

		internal void RaiseImageChanged()
		{
			ApplyLayout();
			ImageChanged?.Invoke(this, EventArgs.Empty);
		}

		internal void RaiseImageAlignChanged()
		{
			ImageAlignChanged?.Invoke(this, EventArgs.Empty);
		}

		/// <summary>
		/// An image has no text.
		/// </summary>
		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		public override string Text
		{
			get { return string.Empty; }
			set { }
		}

		private ImageInputElement Element
		{
			get { return (ImageInputElement)this.XInputElement; }
		}
	}
}
