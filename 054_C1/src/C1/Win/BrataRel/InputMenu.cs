namespace C1.Win.BrataRel {
	using System;
	using System.Windows.Forms;

	using System.Xml;
	using System.Drawing;
	using System.ComponentModel.Design;
	using System.Drawing.Design;
	using System.ComponentModel;
	using System.Drawing.Drawing2D;
	using System.Runtime.Versioning;
	using System.Windows.Forms.Design;
	using C1.Win.BrataRel.Localization;
	using C1.Framework;
	using EditDesigner = System.ComponentModel.ComponentEditor;

	/// <summary>
	/// Represents a <see cref="BrataRel"/> menu.
	/// </summary>
	[DefaultEvent("DropDown")]
	public class InputMenu : InputDropDown, IInputMenuElement, AcceleratableComponent {
		private InputComponentCollection _components;

		internal override void CreateElement() {
			XInputElement = new MenuItemElement(this);
		}

		internal override void CreateItemCollection() {
			_components = new InputComponentCollection(this);
		}

		internal override void ReleaseResources() {
			_components.Clear(true);
		}

		/// <summary>
		/// Clears collection (on design surface).
		/// </summary>
		/// <param name="changeService">The BrataRel designer.</param>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public override void ClearCollectionOnDesignSurface(IComponentChangeService changeService) {
			// First clear all of this menu's items.
			foreach (InputComponent ic in _components)
				ic.ClearCollectionOnDesignSurface(changeService);

			// Now, clear this menu's items.
			PropertyDescriptor pd = TypeDescriptor.GetProperties(this).Find("Items", false);
			// Wrapping the clear in Changing/Changed on the Items property lets the designer
			// record it for undo and serialization.
			changeService.OnComponentChanging(this, pd);
			_components.Clear(true);
			changeService.OnComponentChanged(this, pd, null, null);
		}

		/// <summary>
		/// Initializes a new item (on design surface) - called by the designer.
		/// </summary>
		/// <param name="collection">The collection of items that the component is being added to.</param>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public override void InitializeNewItem(InputComponentCollection collection) {
			// The new item gets the default image and localized caption when the designer adds it.
			Image = InputUtil.GetDefaultImage();
			Text = C1.Win.BrataRel.Localization.Strings.Menu;
		}

		internal override InputComponentCollection GetComponents() {
			return _components;
		}

		internal override C1.Framework.ElementList GetElements() {
			return Element.Content.GetElements();
		}

		/// <summary>
		/// These are the types a designer may add to a menu, and their order matters:
		/// GetDefaultNewTypeIndex returns 1, which is InputButton.
		/// </summary>
		internal override NewItemType[] GetNewItemTypes() {
			return new NewItemType[] {
				NewItemType.InputGroupHeader,
				NewItemType.InputButton,
				NewItemType.InputMenu,
				NewItemType.InputSeparator,
				NewItemType.InputSplitButton
			};
		}

		internal override int GetDefaultNewTypeIndex() {
			return 1;
		}

		internal override string GetEditorCaption() {
			return C1.Win.BrataRel.Localization.DesignStrings.Misc.MenuCollectionEditor;
		}

		internal override void Load(XmlNode node) {
			// Existing items are released before reading, so loading twice does not append a
			// second copy of the children.
			_components.Clear(true);
			LoadAttributes(node, SerialParts.Option9);
			AutoEllipsis = XmlUtil.Read(node, "autoEllipsis", true);
			MaxDropDownItems = XmlUtil.Read(node, "maxDropDownItems", 0);
			GripHandleVisible = XmlUtil.Read(node, "gripHandleVisible", false);
			TypeConverter tc = TypeDescriptor.GetConverter(typeof(Size));
			string str = XmlUtil.Read(node, "imageSize", "-1, -1");
			// The size is parsed with the invariant culture to match Save, so "10, 20" reads the
			// same under any locale.
			ImageSize = (Size)tc.ConvertFromString(null, System.Globalization.CultureInfo.InvariantCulture, str);
			str = XmlUtil.Read(node, "imageAlign", String.Empty);
			// An empty or missing attribute means the default, because Save omits the attribute
			// when the value is MiddleCenter.
			if (str.Length > 0) {
				// Enum.Parse throws on a name that is not an InputImageAlignment member, which
				// aborts the rest of the load.
				ImageAlign = (InputImageAlignment)Enum.Parse(typeof(InputImageAlignment), str);
			} else { 
				// '' = MiddleCenter, by design
				ImageAlign = InputImageAlignment.MiddleCenter;
			}
			str = XmlUtil.Read(node, "imageScaling", String.Empty);
			// An empty or missing attribute means Scale, because Save omits the attribute when the
			// value is Scale.
			if (str.Length > 0) {
				ImageScaling = (InputImageScaling)Enum.Parse(typeof(InputImageScaling), str);
			} else { 
				// '' = Scale, by design
				ImageScaling = InputImageScaling.Scale;
			}
			ImageIndex = XmlUtil.Read(node, "imageIndex", -1);
			ImageKey = XmlUtil.Read(node, "imageKey", String.Empty);
			Image = XmlUtil.ReadImage(node, "image");
			// Each element child becomes an item. It is added to the collection before its own
			// Load runs, so it already has its parent while loading. Text and comment nodes are
			// skipped.
			foreach(XmlNode child in node.ChildNodes) {
				if (child.NodeType == XmlNodeType.Element) {
					InputComponent ic = InputComponent.Create(child, null);
					_components.Add(ic);
					ic.Load(child);
				}
			}
		}

		internal override void Save(XmlWriter writer) {
			writer.WriteStartElement("menu");
			SaveAttributes(writer);
			writer.WriteEndElement();
		}

		/// <summary>
		/// This writes the attribute order and defaults that Load expects. A value equal to its
		/// default is left out, for example an imageSize of "-1, -1" or an imageIndex of -1.
		/// </summary>
		internal void SaveAttributes(XmlWriter writer) {
			SaveAttributes(writer, SerialParts.Option9);
			XmlUtil.Write(writer, "autoEllipsis", AutoEllipsis, true);
			XmlUtil.Write(writer, "maxDropDownItems", MaxDropDownItems, 0);
			XmlUtil.Write(writer, "gripHandleVisible", GripHandleVisible, false);
			TypeConverter tc = TypeDescriptor.GetConverter(typeof(Size));
			// The invariant culture keeps the separator stable across locales; Load parses it the
			// same way.
			string str = tc.ConvertToString(null, System.Globalization.CultureInfo.InvariantCulture, ImageSize);
			XmlUtil.Write(writer, "imageSize", str, "-1, -1");
			if (ImageAlign != InputImageAlignment.MiddleCenter)
				writer.WriteAttributeString("imageAlign", ImageAlign.ToString());
			if (ImageScaling != InputImageScaling.Scale)
				writer.WriteAttributeString("imageScaling", ImageScaling.ToString());
			XmlUtil.Write(writer, "imageIndex", ImageIndex, -1);
			XmlUtil.Write(writer, "imageKey", ImageKey, String.Empty);
			XmlUtil.WriteImage(writer, "image", Image);
			// Child items are written inside the open <menu> element, so they must follow every
			// attribute; an XmlWriter rejects attributes after child content.
			foreach (InputComponent ic in _components)
				ic.Save(writer);
		}

		#region Properties

		#region Items

		/// <summary>
		/// Gets the collection of menu items.
		/// </summary>
		[C1Category("Behavior")]
		[C1Description("InputMenu.Items", "Collection of items in this InputMenu.")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public InputComponentCollection Items {
			get { return _components; }
		}

		/// <summary>
		/// Gets a value indicating whether the <see cref="Items"/> property should be persisted.
		/// </summary>
		protected bool ShouldSerializeItems() {
			// An empty Items collection is not persisted by the code serializer.
			return (_components.Count > 0);
		}

		#endregion Items

		#region Text

		/// <summary>
		/// Gets or sets the text managed by the component.
		/// </summary>
		[Editor("System.ComponentModel.Design.MultilineStringEditor, System.Design", typeof(UITypeEditor))]
		public override string Text {
			get { return Element.Caption; }
			set { 
				// Null is stored as an empty string, so a null and "" never differ and no
				// TextChanged is raised between them.
				if (value == null) value = String.Empty;
				// TextChanged is raised only on a real change.
				if (Text != value) {
					Element.Caption = value;
					RaiseTextChanged();
				}
			}
		}

		#endregion Text

		#region AutoEllipsis

		/// <summary>
		/// Gets or sets a value indicating whether the text contained in this menu automatically handles 
		/// ellipsis.
		/// </summary>
		[C1Category("Behavior")]
		[C1Description("InputMenu.AutoEllipsis", "Enables the automatic handling of text that extends beyond the width of the component.")]
		[DefaultValue(true)]
		public bool AutoEllipsis {
			// The ellipsis flag is stored in the element's IsMouseCaptured slot; the name is
			// reused and says nothing about mouse capture here.
			get { return ((XInputElement)Element).IsMouseCaptured; }
			set {
				if (AutoEllipsis != value) {
					((XInputElement)Element).IsMouseCaptured = value;
					BrataRel panel = InputPanel;
					// Repaint only when the menu is attached to a panel; a detached menu has
					// nothing to redraw.
					if (panel != null)
						panel.Invalidate();
				}
			}
		}

		#endregion AutoEllipsis

		#region MaxDropDownItems

		/// <summary>
		/// Gets or sets the maximum number of items to display in the drop-down list.
		/// </summary>
		[C1Category("Behavior")]
		[C1Description("InputMenu.MaxDropDownItems", "Gets or sets the maximum number of items to display in the drop-down list.")]
		[DefaultValue(0)]
		public int MaxDropDownItems {
			// The drop-down item limit is kept in Element.Index; 0 is the default and is written
			// to XML only when it differs.
			get { return Element.Index; }
			set {
				// Values outside 0..100 go to the InputUtil constraint helpers; the assignment
				// below still runs if a helper returns instead of throwing.
				if (value < 0)
					InputUtil.ConstraintGE(value, 0, "MaxDropDownItems");
				if (value > 100)
					InputUtil.ConstraintLE(value, 100, "MaxDropDownItems");
				Element.Index = value;
			}
		}

		#endregion MaxDropDownItems

		#region GripHandleVisible

		/// <summary>
		/// Gets or sets a value indicating whether the drop-down can be resized.
		/// </summary>
		[C1Category("Appearance")]
		[C1Description("InputMenu.GripHandleVisible", "Gets or sets a value indicating whether the drop-down can be resized.")]
		[DefaultValue(false)]
		public bool GripHandleVisible {
			// The grip visibility lives in the element's IsReadOnly slot, so reading or writing
			// IsReadOnly on this element changes the resize grip.
			get { return ((XInputElement)Element).IsReadOnly; }
			set { Element.IsReadOnly = value; }
		}
		#endregion GripHandleVisible

		#region NoHideOnItemClick

		/// <summary>
		/// Gets or sets a value indicating whether the hosting drop-down is hidden on clicking on the item.
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool NoHideOnItemClick {
			// This flag is held in the element's IsCaptionVisible slot, and is hidden from the
			// designer and never saved to XML.
			get { return Element.IsCaptionVisible; }
			set { Element.IsCaptionVisible = value; }
		}
		#endregion NoHideOnItemClick

		#region Image

		/// <summary>
		/// Gets or sets the <see cref="Image"/> associated with the component.
		/// </summary>
		[C1Category("Appearance")]
		[C1Description("InputMenu.Image", "The image associated with the menu.")]
		[DefaultValue(null)]
		[Bindable(true)]
		[Localizable(true)]
		public Image Image {
			get { return Element.ThemeImage; }
			set { Element.ThemeImage = value; }
		}

		#endregion Image

		#region ImageList
		/// <summary>
		/// Gets the <see cref="BrataRel"/> control's <see cref="ImageList"/>.
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		public ImageList ImageList {
			get {
				// Without a host panel there is no image list, so an index or key has nothing to
				// resolve against.
				if (InputPanel == null) return null;
				return InputPanel.ImageList;
			}
		}

		#endregion ImageList

		#region ImageIndex
		/// <summary>
		/// Gets or sets the image index for this <see cref="InputComponent"/>.
		/// </summary>
		[C1Category("Appearance")]
		[C1Description("InputMenu.ImageIndex", "The index of the image in the ImageList.")]
		[RefreshProperties(RefreshProperties.Repaint)]
		[RelatedImageList("ImageList")]
		[TypeConverter(typeof(ImageIndexConverter))]
		[Editor("System.Windows.Forms.Design.ImageIndexEditor, System.Design", typeof(UITypeEditor))]
		[DefaultValue(-1)]
		[Localizable(true)]
		public int ImageIndex {
			// ImageIndex and ImageKey are stored in the element's StateIndex and StateName slots.
			get { return Element.StateIndex; }
			set { Element.StateIndex = value; }
		}
		#endregion ImageIndex

		#region ImageKey
		/// <summary>
		/// Gets or sets the image key for this <see cref="InputComponent"/>.
		/// </summary>
		[C1Category("Appearance")]
		[C1Description("InputMenu.ImageKey", "The image key in the ImageList.")]
		[RefreshProperties(RefreshProperties.Repaint)]
		[RelatedImageList("ImageList")]
		[TypeConverter(typeof(ImageKeyConverter))]
		[Editor("System.Windows.Forms.Design.ImageIndexEditor, System.Design", typeof(UITypeEditor))]
		[DefaultValue("")]
		[Localizable(true)]
		public string ImageKey {
			get { return Element.StateName; }
			// Null is stored as an empty string, matching the "" default used for serialization.
			set { Element.StateName = (value != null ? value : String.Empty); }
		}
		#endregion ImageKey

		#region ImageSize

		/// <summary>
		/// Gets or sets the size of the image that will be displayed on the menu button.
		/// </summary>
		[C1Category("Appearance")]
		[C1Description("InputMenu.ImageSize", "The size of the image that will be displayed on the menu button.")]
		[DefaultValue(typeof(Size), "-1, -1")]
		[Localizable(true)]
		public Size ImageSize {
			get { return Element.ImageSize; }
			set { Element.ImageSize = value; }
		}

		#endregion ImageSize

		#region ImageAlign

		/// <summary>
		/// Gets or sets the alignment of the image within the bounds specified by the <see cref="ImageSize"/> property.
		/// </summary>
		/// <remarks>Default is <see cref="InputImageAlignment.MiddleCenter"/>.</remarks>
		[C1Category("Appearance")]
		[C1Description("InputMenu.ImageAlign", "The alignment of the image within the bounds specified by the ImageSize property.")]
		[DefaultValue(InputImageAlignment.MiddleCenter)]
		[Localizable(true)]
		public InputImageAlignment ImageAlign {
			get { return Element.ImageAlignment; }
			set { Element.ImageAlignment = value; }
		}

		#endregion ImageAlign

		#region ImageScaling

		/// <summary>
		/// Gets or sets how the image will be scaled to fit within <see cref="ImageSize"/>.
		/// </summary>
		[C1Category("Appearance")]
		[C1Description("InputMenu.ImageScaling", "Specifies how the image will be scaled to fit within 'ImageSize'.")]
		[DefaultValue(InputImageScaling.Scale)]
		[Localizable(true)]
		public InputImageScaling ImageScaling {
			get { return Element.ImageScaling; }
			set { Element.ImageScaling = value; }
		}

		#endregion ImageScaling
		#endregion Properties

		#region Non-browsable properties (to hide them)
		/// <summary>
		/// Gets or sets the bound values.
		/// </summary>
		[Bindable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
		public override object BoundValue {
			get { return base.BoundValue; }
			// Data binding does not apply to a menu; the setters below discard values and only the
			// base getters remain.
			set { /* ignored */ }
		}

		/// <summary>
		/// Gets or sets the data source.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
		public override object DataSource {
			get { return base.DataSource; }
			set { /*ignored*/ }
		}

		/// <summary>
		/// Gets or sets the data field.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
		public override string DataField {
			get { return base.DataField; }
			set { /*ignored*/ }
		}

		/// <summary>
		/// Gets or sets whether this <see cref="InputComponent"/> is disabled when no data is available.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
		public override bool DisableOnNoData {
			get { return base.DisableOnNoData; }
			set { /* ignored */ }
		}
		#endregion Non-browsable properties (to hide them)

		#region Events

		/// <summary>
		/// Occurs when <see cref="BoundValue"/> is changed.
		/// </summary>
		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		public event EventHandler BoundValueChanged;

		/// <summary>
		/// Occurs when a change should be committed.
		/// </summary>
		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		public event EventHandler ChangeCommitted;

		/// <summary>
		/// Occurs when a change should not be committed.
		/// </summary>
		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		public event EventHandler ChangeCanceled;
		#endregion Events

		#region Miscellaneous methods
		/// <summary>
		/// Return the <see cref="NewItemType"/> enumeration that represents the new item type of this class.
		/// </summary>
		/// <returns>The <see cref="NewItemType"/> value that represents the new item type of this class.</returns>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public override NewItemType GetItemType() {
			return NewItemType.InputMenu;
		}

		/// <summary>
		/// A menu does not follow the binding position.
		/// </summary>
		internal override bool TracksBindingPosition {
			get { return false; }
		}
		#endregion Miscellaneous methods

		#region Private members
		/// <summary>
		/// Gets the element that is used for all layout, paint and to-client hit-test purposes.
		/// </summary>
		internal MenuItemElement Element {
			// This cast assumes CreateElement has set XInputElement to a MenuItemElement.
			get { return (MenuItemElement)XInputElement; }
		}
		#endregion Private members
	}
}
