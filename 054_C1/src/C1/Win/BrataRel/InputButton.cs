namespace C1.Win.BrataRel
{
	using System;
	using System.ComponentModel;
	using System.Windows.Forms;
	using System.Drawing;
	using System.Drawing.Design;
	using System.Xml;
	using System.Globalization;

	using C1.Win.BrataRel.Localization;

	using C1.Framework;

	/// <summary>
	/// Represents a Button object.
	/// </summary>
	[DefaultEvent("Click")]
	public class InputButton : InputComponent, IInputMenuElement, AcceleratableComponent
	{
		private DialogResult _dialogResult;

		#region Ctor
		/// <summary>
		/// Initializes a new instance of the <see cref="InputButton"/> class.
		/// </summary>
		public InputButton()
			: base()
		{ }
		#endregion

		#region InputComponent Overrides

		internal override void CreateElement()
		{
			// Element must exist before any property below is read, since they all read and write
			// through it.
			this.XInputElement = new ButtonItemElement(this);
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		public override void InitializeNewItem(InputComponentCollection collection)
		{
			// Gives a designer-created button a default image and caption; not called for buttons
			// made in code.
			this.Image = InputUtil.GetDefaultImage();
			this.Text = Strings.Button;
		}

		internal override void Load(XmlNode element)
		{
			// First read attributes common for all.
			LoadAttributes(element, SerialParts.Common);

			// CheckOnClick is set before Pressed, because ResetPressed only clears the state in
			// toggle mode.
			this.CheckOnClick = XmlUtil.Read(element, "checkOnClick", false);

			string readStr = XmlUtil.Read(element, "pressed", string.Empty);
			// A missing or empty attribute means the default; a present but invalid value makes
			// Boolean.Parse throw.
			if (readStr.Length > 0)
				this.Pressed = Boolean.Parse(readStr);
			else
				ResetPressed();

			readStr = XmlUtil.Read(element, "dialogResult", string.Empty);
			// Enum.Parse is case-sensitive here and throws on unknown names, so hand-edited XML
			// must match enum names exactly.
			if (readStr.Length > 0)
				this.DialogResult = (DialogResult)Enum.Parse(typeof(DialogResult), readStr);
			else
				this.DialogResult = DialogResult.None;

			this.AutoEllipsis = XmlUtil.Read(element, "autoEllipsis", true);

			TypeConverter converter = TypeDescriptor.GetConverter(typeof(Size));
			// The default string must equal what the converter writes for the default size, so
			// that the value omitted by Save round-trips back to -1, -1.
			readStr = XmlUtil.Read(element, "imageSize", "-1, -1");
			// InvariantCulture keeps the separator the same whatever the machine's culture,
			// matching Save.
			this.ImageSize = (Size)converter.ConvertFromString(null, CultureInfo.InvariantCulture, readStr);

			readStr = XmlUtil.Read(element, "imageAlign", string.Empty);
			if (readStr.Length > 0)
				this.ImageAlign = (InputImageAlignment)Enum.Parse(typeof(InputImageAlignment), readStr);
			else
				this.ImageAlign = InputImageAlignment.MiddleCenter;

			readStr = XmlUtil.Read(element, "imageScaling", string.Empty);
			if (readStr.Length > 0)
				this.ImageScaling = (InputImageScaling)Enum.Parse(typeof(InputImageScaling), readStr);
			else
				this.ImageScaling = InputImageScaling.Scale;

			this.ImageIndex = XmlUtil.Read(element, "imageIndex", -1);
			this.ImageKey = XmlUtil.Read(element, "imageKey", string.Empty);
			// Image is read last; a missing attribute is read through XmlUtil.ReadImage like any
			// other.
			this.Image = XmlUtil.ReadImage(element, "image");
		}

		internal override void Save(XmlWriter writer)
		{
			writer.WriteStartElement("button");

			// Save attributes common to all elements.
			SaveAttributes(writer, SerialParts.Common);

			XmlUtil.Write(writer, "checkOnClick", this.CheckOnClick, false);

			// Pressed is written only when it is true in toggle mode, mirroring Load, which resets
			// it when absent.
			if (ShouldSerializePressed())
				writer.WriteAttributeString("pressed", this.Pressed.ToString());

			// Defaults are omitted so the XML stays small; Load restores each omitted value to the
			// same default.
			if (this.DialogResult != DialogResult.None)
				writer.WriteAttributeString("dialogResult", this.DialogResult.ToString());

			XmlUtil.Write(writer, "autoEllipsis", this.AutoEllipsis, true);

			TypeConverter converter = TypeDescriptor.GetConverter(typeof(Size));
			// Must use the same culture as Load or the stored size may fail to parse on another
			// machine.
			string sSize = converter.ConvertToString(null, CultureInfo.InvariantCulture, this.ImageSize);
			XmlUtil.Write(writer, "imageSize", sSize, "-1, -1");

			if (this.ImageAlign != InputImageAlignment.MiddleCenter)
				writer.WriteAttributeString("imageAlign", this.ImageAlign.ToString());

			if (this.ImageScaling != InputImageScaling.Scale)
				writer.WriteAttributeString("imageScaling", this.ImageScaling.ToString());

			XmlUtil.Write(writer, "imageIndex", this.ImageIndex, -1);
			XmlUtil.Write(writer, "imageKey", this.ImageKey, string.Empty);
			XmlUtil.WriteImage(writer, "image", this.Image);

			writer.WriteEndElement();
		}
		#endregion

		#region Public Properties

		/// <summary>
        /// Indicates whether the button should toggle its pressed state when it is clicked.
		/// </summary>
		[C1Category("Behavior")]
		[C1Description("InputButton.CheckOnClick", "Indicates whether the button should toggle its pressed state when it is clicked.")]
		[RefreshProperties(RefreshProperties.Repaint)]
		[DefaultValue(false)]
		public bool CheckOnClick
		{
			get { return Element.IsToggleMode; }
			set { Element.IsToggleMode = value; }
		}

		/// <summary>
		/// Indicates whether the button is pressed.
		/// </summary>
		[C1Category("Appearance")]
        [C1Description("InputButton.Pressed", "Indicates whether the button is pressed.")]
		public bool Pressed
		{
			// Pressed, and the properties below, are stored in element fields whose names differ
			// from the property; the mapping is per element type.
			get { return Element.IsSettingFocus; }
			set { Element.IsSettingFocus = value; }
		}

		/// <summary>
		/// ShouldSerializePressed.
		/// </summary>
		protected bool ShouldSerializePressed()
		{
			// Pressed is only persisted when the button toggles; a plain button never saves a
			// pressed state.
			return this.CheckOnClick && this.Pressed;
		}

		/// <summary>
		/// Resets the pressed indicator.
		/// </summary>
		protected void ResetPressed()
		{
			// Outside toggle mode the pressed state is left alone.
			if (this.CheckOnClick)
				this.Pressed = false;
		}

		/// <summary>
        /// The dialog-box result produced in a modal form by clicking the button.
		/// </summary>
		[C1Category("Behavior")]
		[C1Description("InputButton.DialogResult", "The dialog-box result produced in a modal form by clicking the button.")]
		[DefaultValue(DialogResult.None)]
		public DialogResult DialogResult
		{
			get { return _dialogResult; }
			set { _dialogResult = value; }
		}

		/// <summary>
		/// The text to be displayed on the button.
		/// </summary>
		[Editor("System.ComponentModel.Design.MultilineStringEditor, System.Design", typeof(UITypeEditor))]
		public override string Text
		{
			get { return this.Element.Caption; }
			set
			{
				// Null is stored as an empty string, so Text never returns null from this setter.
				if (value == null)
					value = string.Empty;
				// TextChanged is raised only on a real change, so setting the same text is silent.
				if (this.Text != value)
				{
					this.Element.Caption = value;
					RaiseTextChanged();
				}
			}
		}

		/// <summary>
		/// Enables the automatic handling of text that extends beyond the width of the button.
		/// </summary>
		[C1Category("Behavior")]
		[C1Description("InputButton.AutoEllipsis", "Enables the automatic handling of text that extends beyond the width of the button.")]
		[DefaultValue(true)]
		public bool AutoEllipsis
		{
			get { return this.Element.IsMouseCaptured; }
			set
			{
				// Invalidates only on a real change; the panel may be null before the button is
				// placed.
				if (this.AutoEllipsis != value)
				{
					this.Element.IsMouseCaptured = value;
					InputPanel?.Invalidate();
				}
			}
		}

		/// <summary>
		/// The image associated with the button.
		/// </summary>
		[C1Category("Appearance")]
		[C1Description("InputButton.Image", "The image associated with the button.")]
		[DefaultValue(null)]
		[Bindable(true)]
		[Localizable(true)]
		public Image Image
		{
			get { return this.Element.IsRequired; }
			set
			{
				this.Element.IsRequired = value;
			}
		}

		/// <summary>
		/// The image list associated with the button. The default is the ImageList shared by the parent form.
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		public ImageList ImageList
		{
			get
			{
				// With no panel there is no image list, so ImageIndex and ImageKey cannot resolve
				// an image.
				if (this.InputPanel == null)
					return null;
				else
					return this.InputPanel.ImageList;
			}
		}

		/// <summary>
		/// The index of the image in the ImageList.
		/// </summary>
		[C1Category("Appearance")]
		[C1Description("InputButton.ImageIndex", "The index of the image in the ImageList.")]
		[RefreshProperties(RefreshProperties.Repaint)]
		[RelatedImageList("ImageList")]
		[TypeConverter(typeof(System.Windows.Forms.ImageIndexConverter))]
		[Editor("System.Windows.Forms.Design.ImageIndexEditor, System.Design", typeof(UITypeEditor))]
		[DefaultValue(-1)]
		[Localizable(true)]
		public int ImageIndex
		{
			get { return Element.IsHighlighted; }
			set { Element.IsHighlighted = value; }
		}

		/// <summary>
		/// The image key in the ImageList.
		/// </summary>
		[C1Category("Appearance")]
		[C1Description("InputButton.ImageKey", "The image key in the ImageList.")]
		[RefreshProperties(RefreshProperties.Repaint)]
		[RelatedImageList("ImageList")]
		[TypeConverter(typeof(System.Windows.Forms.ImageKeyConverter))]
		[Editor("System.Windows.Forms.Design.ImageIndexEditor, System.Design", typeof(UITypeEditor))]
		[DefaultValue("")]
		[Localizable(true)]
		public string ImageKey
		{
			get { return Element.IsSelected; }
			// Null is stored as an empty string, matching the default that Save omits.
			set { Element.IsSelected = value != null ? value : string.Empty; }
		}

		/// <summary>
		/// The size of the image that will be displayed on the button.
		/// </summary>
		[C1Category("Appearance")]
		[C1Description("InputButton.ImageSize", "The size of the image that will be displayed on the button.")]
		[DefaultValue(typeof(Size), "-1, -1")]
		[Localizable(true)]
		public Size ImageSize
		{
			get { return Element.IsEmbedded; }
			set { Element.IsEmbedded = value; }
		}

		/// <summary>
		/// The alignment of the image within the bounds specified by the ImageSize property.
		/// </summary>
		[C1Category("Appearance")]
		[C1Description("InputButton.ImageAlign", "The alignment of the image within the bounds specified by the ImageSize property.")]
		[DefaultValue(InputImageAlignment.MiddleCenter)]
		[Localizable(true)]
		public InputImageAlignment ImageAlign
		{
			get { return Element.IsFocusSuppressed; }
			set { Element.IsFocusSuppressed = value; }
		}

		/// <summary>
		/// Specifies how the image will be scaled to fit within 'ImageSize'.
		/// </summary>
		[C1Category("Appearance")]
		[C1Description("InputButton.ImageScaling", "Specifies how the image will be scaled to fit within 'ImageSize'.")]
		[DefaultValue(InputImageScaling.Scale)]
		[Localizable(true)]
		public InputImageScaling ImageScaling
		{
			get { return Element.IsTabStop; }
			set { Element.IsTabStop = value; }
		}


		#region IDataBoundComponent
		/// <summary>
		/// Gets or sets the value for this data bound component.
		/// </summary>
		[Bindable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
		public override object BoundValue
		{
			get { return base.BoundValue; }
			// Setting is ignored; the button takes no data from a binding.
			set { /* no extra handling at this moment */ }
		}

		/// <summary>
		/// Gets or sets the data source.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
		public override object DataSource
		{
			get { return base.DataSource; }
			set { /* no extra handling at this moment */ }
		}

		/// <summary>
		/// Gets or sets the data field.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
		public override string DataField
		{
			get { return base.DataField; }
			set { /* no extra handling at this moment */ }
		}

		/// <summary>
		/// Gets or sets a value that indicates whether the component should be disabled when the data source cannot provide data.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
		public override bool DisableOnNoData
		{
			get { return base.DisableOnNoData; }
			set { /* no extra handling at this moment */ }
		}
		#endregion

		#endregion

		#region Events

		/// <summary>
		/// Fires when the Pressed property is changed.
		/// </summary>
        [C1Category("Action")]
        [C1Description("InputButton.PressedChanged", "Fires when the Pressed property is changed.")]
		public event EventHandler PressedChanged;

		/// <summary>
		/// OnPressedChanged. 
		/// </summary>
		protected virtual void OnPressedChanged(EventArgs e)
		{
			if (this.PressedChanged != null)
				this.PressedChanged(this, e);
		}

		internal void RaisePressedChanged()
		{
			// No event is raised once the button is disposed.
			if (!IsDisposed)
				this.OnPressedChanged(EventArgs.Empty);
		}

		/// <summary>
		/// Fires when the mouse button is double-clicked.
		/// </summary>
		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		public event EventHandler DoubleClick;


		/// <summary>
		/// Fires when the BoundValue property has changed. See IDataBoundComponent.
		/// </summary>
		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		public event EventHandler BoundValueChanged;

		/// <summary>
		/// Fires when the changes are accepted. See IDataBoundComponent.
		/// </summary>
		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		public event EventHandler ChangeCommitted;

		/// <summary>
		/// Fires when the changes are canceled. See IDataBoundComponent.
		/// </summary>
		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		public event EventHandler ChangeCanceled;

		#endregion

		/// <summary>
		/// Generates a Click event for the button. 
		/// </summary>
		public void PerformClick()
		{
			// Raises the same click path as a user click, including the toggle behaviour.
			this.Element.IsChecked.Activate();
		}

		/// <summary>
		/// GetItemType.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public override NewItemType GetItemType()
		{
			return NewItemType.InputButton;
		}

		#region Internal

		internal override bool TracksBindingPosition
		{
			// The button does not follow the binding's current position.
			get { return false; }
		}

		internal override bool AllowsFontEdit
		{
			get { return false; }
		}

		internal ButtonItemElement Element
		{
			get { return (ButtonItemElement)XInputElement; }
		}

		#endregion
	}
}
