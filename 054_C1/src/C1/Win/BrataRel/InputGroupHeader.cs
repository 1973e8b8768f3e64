using System;
using System.Drawing;
using System.Drawing.Design;
using System.Drawing.Imaging;
using System.ComponentModel;
using System.Xml;
using System.Diagnostics.CodeAnalysis;
using System.Drawing.Text;
using System.Windows.Forms;
using C1.Win.BrataRel.Localization;
using C1.Framework;
using C1.Framework.Html;


namespace C1.Win.BrataRel
{
	/// <summary>
	/// A header for grouping one or more <see cref="InputComponent"/>s together 
	/// on a <see cref="BrataRel"/>.
	/// </summary>
	[DefaultEvent("CollapsedChanged")]
	public class InputGroupHeader : InputComponent, IInputMenuElement, AcceleratableComponent
	{
		//****************************************************************
		#region Construction


		/// <summary>
		/// Initializes a new instance of the <see cref="InputGroupHeader"/> class.
		/// </summary>
		public InputGroupHeader()
		{
		}


		/// <summary>
		/// Each header gets its own GroupHeaderElement, and every property below reads and writes
		/// through it via HeaderElement, so this must run before any property is touched.
		/// </summary>
		internal override void CreateElement()
		{
			this.XInputElement = new GroupHeaderElement(this);
			XInputElement.IsElementFlagSet = false;
		}


		/// <summary>
		/// Initializes the <see cref="Text"/> property of a newly instantiated 
		/// <see cref="InputGroupHeader"/> object.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public override void InitializeNewItem(InputComponentCollection collection)
		{
			// set defaults from our resources
			Text = Strings.Group;
		}


		//****************************************************************
		// serialization

		internal override void Load(XmlNode elem)
		{
			// The option mask must match the one passed to SaveAttributes in Save, or attributes
			// written there are ignored here or read with no value written.
			LoadAttributes(elem,
				SerialParts.Option3 |
				SerialParts.Option5 |
				SerialParts.Option6 |
				SerialParts.Option9 |
				SerialParts.Option12);

			// The hex form "backColor0x" is tried first because it keeps the alpha channel;
			// "backColor" is read as a decimal integer only when the hex form is absent. For
			// example, "80FF0000" gives a half-transparent red.
			string color = Framework.XmlUtil.Read(elem, "backColor0x", string.Empty);
			if (color.Length > 0)
				BackColor = Color.FromArgb(int.Parse(color, System.Globalization.NumberStyles.AllowHexSpecifier));
			else
			{
				// With neither attribute present the colour is reset to Color.Empty, so loading
				// always overwrites a colour set earlier on this instance.
				color = Framework.XmlUtil.Read(elem, "backColor", string.Empty);
				if (color.Length > 0)
					BackColor = Color.FromArgb(int.Parse(color));
				else
					ResetBackColor();
			}
			// Collapsible is set before Collapsed, so the collapsed state is applied after the
			// group is already allowed to collapse.
			Collapsible = Framework.XmlUtil.Read(elem, "collapsible", false);
			Collapsed = Framework.XmlUtil.Read(elem, "collapsed", false);

			// An absent attribute restores the default rather than keeping the current value,
			// matching Save, which writes only non-default values. The same pattern holds for
			// textAlign, imageAlign and imageScaling.
			string attr = Framework.XmlUtil.Read(elem, "hotkeyPrefix", string.Empty);
			if (attr.Length > 0)
				HotkeyPrefix = (HotkeyPrefix)Enum.Parse(typeof(HotkeyPrefix), attr);
			else
				HotkeyPrefix = HotkeyPrefix.Show;

			attr = Framework.XmlUtil.Read(elem, "textAlign", string.Empty);
			if (attr.Length > 0)
				TextAlign = (HorizontalAlignment)Enum.Parse(typeof(HorizontalAlignment), attr);
			else
				TextAlign = HorizontalAlignment.Left;

			// The size is parsed with the invariant culture so "-1, -1" reads the same on every
			// machine; the default string must match the one Save compares against and the
			// DefaultValue attribute.
			TypeConverter sizeConverter = TypeDescriptor.GetConverter(typeof(Size));
			attr = Framework.XmlUtil.Read(elem, "imageSize", "-1, -1");
			ImageSize = (Size)sizeConverter.ConvertFromString(null, System.Globalization.CultureInfo.InvariantCulture, attr);

			attr = Framework.XmlUtil.Read(elem, "imageAlign", string.Empty);
			if (attr.Length > 0)
				ImageAlign = (InputImageAlignment)Enum.Parse(typeof(InputImageAlignment), attr);
			else
				ImageAlign = InputImageAlignment.MiddleCenter;

			attr = Framework.XmlUtil.Read(elem, "imageScaling", string.Empty);
			if (attr.Length > 0)
				ImageScaling = (InputImageScaling)Enum.Parse(typeof(InputImageScaling), attr);
			else
				ImageScaling = InputImageScaling.Scale;

			// ImageIndex, ImageKey and Image are applied in that order, so if the element lets
			// only one image source stay set, the last one read wins.
			ImageIndex = Framework.XmlUtil.Read(elem, "imageIndex", -1);
			ImageKey = Framework.XmlUtil.Read(elem, "imageKey", string.Empty);
			Image = Framework.XmlUtil.ReadImage(elem, "image");
		}


		/// <summary>
		/// Every optional attribute is written only when it differs from the default Load assumes
		/// for a missing attribute, so a round trip restores the same state.
		/// </summary>
		internal override void Save(XmlWriter writer)
		{
			writer.WriteStartElement("groupHeader");
			SaveAttributes(writer,
				SerialParts.Option3 |
				SerialParts.Option5 |
				SerialParts.Option6 |
				SerialParts.Option9 |
				SerialParts.Option12);

			// use ARGB format to preserve alpha value
			if (ShouldSerializeBackColor())
				writer.WriteAttributeString("backColor0x", BackColor.ToArgb().ToString("X8"));
			// The default passed here must equal the one Load uses when reading, or a value equal
			// to that default is lost.
			Framework.XmlUtil.Write(writer, "collapsible", Collapsible, false);
			Framework.XmlUtil.Write(writer, "collapsed", Collapsed, false);

			if (HotkeyPrefix != HotkeyPrefix.Show)
				writer.WriteAttributeString("hotkeyPrefix", HotkeyPrefix.ToString());
			if (TextAlign != HorizontalAlignment.Left)
				writer.WriteAttributeString("textAlign", TextAlign.ToString());

			// The invariant culture keeps the separator stable, so Load can parse the string no
			// matter which culture wrote it.
			string size = TypeDescriptor.GetConverter(typeof(Size)).ConvertToString(null, System.Globalization.CultureInfo.InvariantCulture, ImageSize);
			Framework.XmlUtil.Write(writer, "imageSize", size, "-1, -1");

			if (ImageAlign != InputImageAlignment.MiddleCenter)
				writer.WriteAttributeString("imageAlign", ImageAlign.ToString());
			if (ImageScaling != InputImageScaling.Scale)
				writer.WriteAttributeString("imageScaling", ImageScaling.ToString());

			Framework.XmlUtil.Write(writer, "imageIndex", ImageIndex, -1);
			Framework.XmlUtil.Write(writer, "imageKey", ImageKey, string.Empty);
			Framework.XmlUtil.WriteImage(writer, "image", Image);
			writer.WriteEndElement(/*groupHeader*/);
		}


		#endregion

		//****************************************************************
		#region Properties

		/// <summary>
		/// Gets or sets the text specifying the group header text and prompt.
		/// </summary>
		/// <remarks>
		/// You can specify the hotkey through the Text property by specifying
		/// a character preceded by an ampersand as the hotkey. 
		/// For example, "Group &Name" specifies 'N' as the hotkey.
		/// </remarks>
		public override string Text
		{
			get {return HeaderElement.Caption;}
			set
			{
				// Null is stored as an empty string, so Text never returns null, and TextChanged
				// fires only on a real change.
				if (value == null)
					value = string.Empty;
				if (Text != value)
				{
					HeaderElement.Caption = value;
					RaiseTextChanged();
				}
			}
		}






		/// <summary>
		/// Gets or sets the type of display for hot-key prefixes in the <see cref="Text"/> property.
		/// </summary>
		[C1Category("Behavior")]
		[C1Description("InputGroupHeader.HotkeyPrefix", "Specifies the type of display for hot-key prefixes in the group header text.")]
		[DefaultValue(HotkeyPrefix.Show)]
		public HotkeyPrefix HotkeyPrefix
		{
			get {return HeaderElement.KeyPrefix;}
			set {HeaderElement.KeyPrefix = value;}
		}


		/// <summary>
		/// Text alignment for this <see cref="InputComponent"/>.
		/// </summary>
		[C1Category("Appearance")]
		[C1Description("InputGroupHeader.TextAlign", "Gets or sets how text is aligned in the InputGroupHeader.")]
		[DefaultValue(HorizontalAlignment.Left)]
		[Localizable(true)]
		public HorizontalAlignment TextAlign
		{
			get {return HeaderElement.HeaderAlignment;}
			set {HeaderElement.HeaderAlignment = value;}
		}


		/// <summary>
		/// Gets or sets the image associated with the <see cref="InputGroupHeader"/>. 
		/// </summary>
		/// <remarks>
		/// An <see cref="InputGroupHeader"/> cannot have both an 'Image' and an
		/// 'ImageIndex'. Setting one will reset the other.
		/// </remarks>
		[C1Category("Appearance")]
		[C1Description("InputGroupHeader.Image", "The image associated with the InputGroupHeader.")]
		[DefaultValue(null)]
		[Bindable(true)]
		[Localizable(true)]
		public Image Image
		{
			get {return HeaderElement.IsChecked;}
			set {HeaderElement.IsChecked = value;}
		}


		/// <summary>
		/// Gets the list of images used by this group header.
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		public ImageList ImageList
		{
			get 
			{
				if (InputPanel == null)
					return null;
				return InputPanel.ImageList; 
			}
		}


		/// <summary>
		/// Gets or sets the index of the image in the <see cref="ImageList"/> property.
		/// </summary>
		[C1Category("Appearance")]
		[C1Description("InputGroupHeader.ImageIndex", "The index of the image in the ImageList.")]

		[System.ComponentModel.RefreshPropertiesAttribute(System.ComponentModel.RefreshProperties.Repaint)]
		[System.Windows.Forms.RelatedImageList("ImageList")]
		[System.ComponentModel.TypeConverterAttribute(typeof(System.Windows.Forms.ImageIndexConverter))]
		[System.ComponentModel.Editor("System.Windows.Forms.Design.ImageIndexEditor, System.Design", typeof(System.Drawing.Design.UITypeEditor))]

		[DefaultValue(-1)]
		[Localizable(true)]
		public int ImageIndex
		{
			get {return HeaderElement.ImageIndex;}
			set {HeaderElement.ImageIndex = value;}
		}


		/// <summary>
		/// Gets or sets the key of the image in the <see cref="ImageList"/> property.
		/// </summary>
		[C1Category("Appearance")]
		[C1Description("InputGroupHeader.ImageKey", "The image key in the ImageList.")]

		[System.ComponentModel.RefreshPropertiesAttribute(System.ComponentModel.RefreshProperties.Repaint)]
		[System.Windows.Forms.RelatedImageList("ImageList")]
		[System.ComponentModel.TypeConverterAttribute(typeof(System.Windows.Forms.ImageKeyConverter))]
		[System.ComponentModel.Editor("System.Windows.Forms.Design.ImageIndexEditor, System.Design", typeof(System.Drawing.Design.UITypeEditor))]

		[DefaultValue("")]
		[Localizable(true)]
		public string ImageKey
		{
			get {return HeaderElement.IsEditing;}
			// Null is turned into an empty string so the saved default "" and DefaultValue("")
			// match.
			set {HeaderElement.IsEditing = value != null ? value : string.Empty;}
		}


		/// <summary>
		/// Gets or sets the size of the image that will be displayed on the <see cref="InputGroupHeader"/>.
		/// </summary>
		[C1Category("Appearance")]
		[C1Description("InputGroupHeader.ImageSize", "The size of the image that will be displayed on the InputGroupHeader.")]
		[DefaultValue(typeof(Size), "-1, -1")]
		[Localizable(true)]
		public Size ImageSize
		{
			get {return HeaderElement.IsSkipped;}
			set {HeaderElement.IsSkipped = value;}
		}


		/// <summary>
		/// Gets or sets the alignment of the image within the bounds specified by the <see cref="ImageSize"/> property.
		/// </summary>
		[C1Category("Appearance")]
		[C1Description("InputGroupHeader.ImageAlign", "The alignment of the image within the bounds specified by the ImageSize property.")]
		[DefaultValue(InputImageAlignment.MiddleCenter)]
		[Localizable(true)]
		public InputImageAlignment ImageAlign
		{
			get {return HeaderElement.IsRequired;}
			set {HeaderElement.IsRequired = value;}
		}


		/// <summary>
		/// Gets or sets a <see cref="InputImageScaling"/> enumeration value that specifies how the image
		/// will be scaled to fit within <see cref="ImageSize"/>.
		/// </summary>
		[C1Category("Appearance")]
		[C1Description("InputGroupHeader.ImageScaling", "Specifies how the image will be scaled to fit within 'ImageSize'.")]
		[DefaultValue(InputImageScaling.Scale)]
		[Localizable(true)]
		public InputImageScaling ImageScaling
		{
			get {return HeaderElement.IsHighlighted;}
			set {HeaderElement.IsHighlighted = value;}
		}


		/// <summary>
		/// Gets or sets the background color for the panel.
		/// </summary>
		/// <remarks>
		/// For information about how to specify semi-transparent colors,
		/// refer to the documentation for the <see cref="ControlPaint"/> class.
		/// </remarks>
		[C1Category("Appearance")]
		[C1Description("InputGroupHeader.BackColor", "The background color for the InputGroupHeader.")]
		public Color BackColor
		{
			get {return HeaderElement.IsSelected;}
			set {HeaderElement.IsSelected = value;}
		}


		/// <summary>
		/// Supports the .NET Framework infrastructure and is not intended 
		/// to be used directly from your code.
		/// </summary>
		protected bool ShouldSerializeBackColor()
		{
			// Color.Empty means no colour was set; only a non-empty colour is written by Save and
			// kept by the designer.
			return !BackColor.IsEmpty;
		}


		/// <summary>
		/// Supports the .NET Framework infrastructure and is not intended 
		/// to be used directly from your code.
		/// </summary>
		protected void ResetBackColor()
		{
			BackColor = Color.Empty;
		}


		/// <summary>
		/// Gets or sets a value indicating whether a group is collapsible.
		/// </summary>
		[C1Category("Behavior")]
		[C1Description("InputGroupHeader.Collapsible", "Indicates whether the group can be expanded/collapsed.")]
		[DefaultValue(false)]
		public bool Collapsible
		{
			get {return HeaderElement.IsFocusSuppressed;}
			set {HeaderElement.IsFocusSuppressed = value;}
		}


		/// <summary>
		/// Gets or sets a value indicating whether the group is in collapsed state.
		/// </summary>
		[C1Category("Behavior")]
		[C1Description("InputGroupHeader.Collapsed", "Indicates whether the group is in collapsed state.")]
		[DefaultValue(false)]
		public bool Collapsed
		{
			get {return HeaderElement.IsTabStop;}
			set {HeaderElement.IsTabStop = value;}
		}


		/// <summary>
		/// A header holds no data, so the binding setters below ignore writes and the getters
		/// return the base values.
		/// </summary>
		[Bindable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
		public override object BoundValue
		{
			get
			{
				return base.BoundValue;
			}
			set
			{
			}
		}


		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
		public override object DataSource
		{
			get
			{
				return base.DataSource;
			}
			set
			{
			}
		}


		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
		public override string DataField
		{
			get
			{
				return base.DataField;
			}
			set
			{
			}
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
		public override bool DisableOnNoData
		{
			get
			{
				return base.DisableOnNoData;
			}
			set
			{
			}
		}

		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		[Localizable(false)]
		public override int ElementWidth
		{
			get
			{
				return base.ElementWidth;
			}
			set
			{
			}
		}


		/// <summary>
		/// The header reports a fixed width of -1 and ignores any width given, so layout code
		/// cannot size it.
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		[Localizable(false)]
		public override int Width
		{
			get { return -1; }
			set {}
		}


		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		[Localizable(false)]
		public override bool AutoAdjustWidth
		{
			get {return false;}
			set {}
		}


		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		[Localizable(false)]
		public override InputContentAlignment HorizontalAlign
		{
			get {return base.HorizontalAlign;}
			set {}
		}








		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public override bool TabStop
		{
			get {return base.TabStop;}
			set {}
		}


		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Localizable(false)]
		public override BreakType Break
		{
			get {return base.Break;}
			set {}
		}


		#endregion

		//****************************************************************
		#region "Changed" events

		/// <summary>
		/// Fires when the <see cref="BackColor"/> property changes.
		/// </summary>
		[C1Category("PropertyChanged", "Property Changed")]
		[C1Description("InputGroupHeader.BackColorChanged", "Fires when the BackColor property changes.")]
		public event EventHandler BackColorChanged;

		/// <summary>
		/// Raises the <see cref="E:C1.Win.BrataRel.InputGroupHeader.BackColorChanged"/> event. 
		/// </summary>
		/// <param name="e">Event arguments.</param>
		protected virtual void OnBackColorChanged(EventArgs e)
		{
			if (BackColorChanged != null)
				BackColorChanged(this, e);
		}


		internal void RaiseBackColorChanged()
		{
			// Events are not raised after disposal, so handlers never see a disposed header.
			if (!IsDisposed)
				OnBackColorChanged(EventArgs.Empty);
		}


		/// <summary>
		/// Fires when the <see cref="Collapsed"/> property changes.
		/// </summary>
		[C1Category("Behavior")]
		[C1Description("InputGroupHeader.CollapsedChanged", "Fires when the Collapsed property changes.")]
		public event EventHandler CollapsedChanged;

		/// <summary>
		/// Raises the <see cref="E:C1.Win.BrataRel.InputGroupHeader.CollapsedChanged"/> event. 
		/// </summary>
		/// <param name="e">Event arguments.</param>
		protected virtual void OnCollapsedChanged(EventArgs e)
		{
			if (CollapsedChanged != null)
				CollapsedChanged(this, e);
		}


		internal void RaiseCollapsedChanged()
		{
			if (!IsDisposed)
				OnCollapsedChanged(EventArgs.Empty);
		}


		#endregion

		//****************************************************************
		#region element events

		/// <summary>
		/// InputGroupHeader doesn't fire the Validating event.
		/// </summary>
		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		public new event CancelEventHandler Validating;
		/// <summary>
		/// InputGroupHeader doesn't fire the Validated event.
		/// </summary>
		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		public new event EventHandler Validated;
		/// <summary>
		/// InputGroupHeader doesn't fire the KeyDown event.
		/// </summary>
		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		public new event KeyEventHandler KeyDown;
		/// <summary>
		/// InputGroupHeader doesn't fire the KeyPress event.
		/// </summary>
		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		public new event KeyPressEventHandler KeyPress;
		/// <summary>
		/// InputGroupHeader doesn't fire the KeyUp event.
		/// </summary>
		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		public new event KeyEventHandler KeyUp;
		/// <summary>
		/// InputGroupHeader doesn't fire the GotFocus event.
		/// </summary>
		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		#pragma warning disable 67
		public new event EventHandler GotFocus;
		#pragma warning restore 67
		/// <summary>
		/// InputGroupHeader doesn't fire the LostFocus event.
		/// </summary>
		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		#pragma warning disable 67
		public new event EventHandler LostFocus;
		#pragma warning restore 67
		/// <summary>
		/// InputGroupHeader doesn't fire the BoundValueChanged event.
		/// </summary>
		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		public new event EventHandler BoundValueChanged;
		/// <summary>
		/// InputGroupHeader doesn't fire the ChangeCommitted event.
		/// </summary>
		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		public new event EventHandler ChangeCommitted;
		/// <summary>
		/// InputGroupHeader doesn't fire the ChangeCanceled event.
		/// </summary>
		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		public new event EventHandler ChangeCanceled;

		#endregion

		//****************************************************************
		#region misc framework

		/// <summary>
		/// Supports the .NET Framework infrastructure and is not intended 
		/// to be used directly from your code.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public override NewItemType GetItemType()
		{
			return NewItemType.InputGroupHeader;
		}


		#endregion

		//****************************************************************
		#region internal

		
		/// <summary>
		/// For internal use only.
		/// </summary>
		protected override InputContentAlignment NotSetVerticalAlign
		{
			get { return InputContentAlignment.Near; }
		}


		internal override bool TracksBindingPosition
		{
			get
			{
				return false;
			}
		}


		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		public override bool HorizontallySizable
		{
			get
			{
				return false;
			}
		}


		#endregion

		//****************************************************************
		#region ** fields and properties

		private GroupHeaderElement HeaderElement
		{
			// This cast holds because CreateElement always installs a GroupHeaderElement.
			get {return (GroupHeaderElement)XInputElement;}
		}

		#endregion ** fields and properties
	}
}
