namespace C1.Win.BrataRel
{
	using System;
	using System.ComponentModel;
	using System.Windows.Forms;
	using System.Drawing;
	using System.Xml;
	using C1.Win.BrataRel.Localization;
	using System.ComponentModel.Design;
	using System.Drawing.Design;
	using C1.Util.Win;
	using C1.Framework;

	/// <summary>
	/// Provides a data navigator InputExp item that may be bound to a data source.
	/// </summary>
	[DefaultEvent("ButtonClick")]
	public class InputDataNavigator : InputComponent
	{
		private string _countLabelFormat;

		private CurrencyManager _currencyManager;

		/// <summary>
		/// Creates a new InputDataNavigator.
		/// </summary>
		public InputDataNavigator()
		{
		}

		/// <summary>
		/// Called by all constructors. Additional intialization.
		/// </summary>
		internal override void CreateElement()
		{
			// CreateElement reads the virtual DefaultCountLabelFormat. If it runs from the base
			// constructor, an override in a subclass executes before that subclass's own
			// constructor body, so the override must not depend on its own instance fields.
			_countLabelFormat = DefaultCountLabelFormat;

			// Every property below casts XInputElement to DataNavigatorElement, so it must always
			// be that type.
			XInputElement = new DataNavigatorElement(this);
		}

		/// <summary>
		/// Gets called when a new item type is added.
		/// Allows initializing additional properties not related to appearance or size.
		/// </summary>
		/// <param name="collection">The collection that a new item has been added to.</param>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public override void InitializeNewItem(InputComponentCollection collection)
		{
			// Runs when an item is newly added to a collection, not when one is loaded from XML.
			// It sets localized tooltips, the repeat timing and the images.
			DataNavigatorElement element = (DataNavigatorElement)XInputElement;
			element.SetToolTip(InputNavigatorButton.MoveFirst, DesignStrings.Misc.MoveFirst);
			element.SetToolTip(InputNavigatorButton.MovePrevious, DesignStrings.Misc.MovePrevious);
			element.SetToolTip(InputNavigatorButton.MoveNext, DesignStrings.Misc.MoveNext);
			element.SetToolTip(InputNavigatorButton.MoveLast, DesignStrings.Misc.MoveLast);
			element.SetToolTip(InputNavigatorButton.AddNew, DesignStrings.Misc.AddNew);
			element.SetToolTip(InputNavigatorButton.Delete, DesignStrings.Misc.Delete);
			element.SetToolTip(InputNavigatorButton.Edit, DesignStrings.Misc.Edit);
			element.SetToolTip(InputNavigatorButton.Apply, DesignStrings.Misc.ApplyChanges);
			element.SetToolTip(InputNavigatorButton.Cancel, DesignStrings.Misc.CancelChanges);
			element.SetToolTip(InputNavigatorButton.Save, DesignStrings.Misc.SaveData);
			element.SetToolTip(InputNavigatorButton.Reload, DesignStrings.Misc.ReloadData);

			// Wait 500 ms before auto-repeat starts, then repeat every 150 ms while the button is
			// held.
			MoveButtonPressDelay = 500;
			MoveButtonPressInterval = 150;

			// The built-in images go first, so the panel's glyphs then replace only the slots they
			// actually provide.
			LoadDefaultButtonImages();
			ApplyPanelButtonImages(collection.InputPanel);
		}

		internal override void OnBindingContextChanged()
		{
			base.OnBindingContextChanged();
			RefreshCurrencyManager();
		}

		internal override void RebindDataSource(object dataSource, object previousDataSource)
		{
			// Follows the panel's change of data source only when this navigator was bound to the
			// old source. A navigator bound to some other source keeps it. DataMember is carried
			// over unchanged.
			if (boundDataSource == previousDataSource)
			{
				SetDataBinding(dataSource, dataFieldName);
			}
			base.RebindDataSource(dataSource, previousDataSource);
		}

		/// <summary>
		/// Resolves the CurrencyManager for the current source and member. The result is null in
		/// design mode, while the panel is initializing, without a panel or BindingContext, or
		/// without a source. In those cases Position reads -1 and setting it does nothing.
		/// </summary>
		private void RefreshCurrencyManager()
		{
			BrataRel inputPanel = InputPanel;
			CurrencyManager currencyManager = null;
			if (boundDataSource != null && inputPanel != null && !inputPanel.IsDesignMode && !inputPanel.IsInitializing)
			{
				BindingContext bindingContext = inputPanel.BindingContext;
				if (bindingContext != null)
				{
					// BindingContext returns a PropertyManager when the member does not resolve to
					// a list. The "as" cast turns that into null, so only list sources can be
					// navigated.
					currencyManager = bindingContext[boundDataSource, dataFieldName] as CurrencyManager;
				}
			}

			// Listeners are moved only when the manager actually changes. The old manager is
			// detached before the new one is attached, so a list that was dropped cannot keep
			// updating this navigator or keep it alive through its event handlers.
			if (currencyManager != _currencyManager)
			{
				if (_currencyManager != null)
				{
					_currencyManager.PositionChanged -= new EventHandler(OnPositionChanged);
					_currencyManager.ListChanged -= new ListChangedEventHandler(OnListChanged);
				}
				_currencyManager = currencyManager;
				if (currencyManager != null)
				{
					_currencyManager.PositionChanged += new EventHandler(OnPositionChanged);
					_currencyManager.ListChanged += new ListChangedEventHandler(OnListChanged);
				}
				// After a switch, the style, position text and focus state are refreshed. This
				// also runs when the new manager is null, so the display clears.
				DataNavigatorElement element = (DataNavigatorElement)XInputElement;
				element.GetPaddedStyle();
				element.UpdatePositionText();
				element.TakeFocus();
			}
		}

		/// <summary>
		/// Updates the display before PositionChanged fires, so handlers see the refreshed text.
		/// </summary>
		private void OnPositionChanged(object sender, EventArgs e)
		{
			DataNavigatorElement element = (DataNavigatorElement)XInputElement;
			element.GetPaddedStyle();
			element.UpdatePositionText();
			RaisePositionChanged();
		}

		private void OnListChanged(object sender, ListChangedEventArgs e)
		{
			// Only a Reset rewrites the position text. Other list changes just restyle the element
			// and update its focus state.
			if (e.ListChangedType == ListChangedType.Reset)
			{
				((DataNavigatorElement)XInputElement).UpdatePositionText();
			}
			DataNavigatorElement element = (DataNavigatorElement)XInputElement;
			element.GetPaddedStyle();
			element.TakeFocus();
		}

		/// <summary>
		/// Every attribute missing from the node gets its default here, not the current value.
		/// Loading into an existing item therefore resets anything the XML omits. These defaults
		/// must match the ones Save omits, and the DefaultValue attributes.
		/// </summary>
		internal override void Load(XmlNode node)
		{
			LoadAttributes(node, SerialParts.Text | SerialParts.Appearance);
 
			// navigatorItems
			TypeConverter typeConverter;
			// Absent or empty means InputNavigatorItems.All, the value Save never writes. Flag
			// names are parsed with the invariant culture. An unknown name throws and aborts the
			// rest of the load.
			string strValue = C1.Framework.XmlUtil.Read(node, "navigatorItems", string.Empty);
			if (strValue.Length > 0)
			{
				typeConverter = TypeDescriptor.GetConverter(typeof(InputNavigatorItems));
				this.NavigatorItems = (InputNavigatorItems)typeConverter.ConvertFromString(null, System.Globalization.CultureInfo.InvariantCulture, strValue);
			}
			else
			{
				this.NavigatorItems = InputNavigatorItems.All;
			}

			// showEditButton
			this.ShowEditButton = C1.Framework.XmlUtil.Read(node, "showEditButton", false);

			// showSaveButton
			this.ShowSaveButton = C1.Framework.XmlUtil.Read(node, "showSaveButton", false);

			// showReloadButton
			this.ShowReloadButton = C1.Framework.XmlUtil.Read(node, "showReloadButton", false);

			// imageSize
			typeConverter = TypeDescriptor.GetConverter(typeof(System.Drawing.Size));
			// "-1, -1" is the invariant-culture text of the default Size, the same string Save
			// compares against. Invariant culture keeps the list separator fixed across machine
			// locales.
			strValue = C1.Framework.XmlUtil.Read(node, "imageSize", "-1, -1");
			this.ImageSize = (System.Drawing.Size)typeConverter.ConvertFromString(null, System.Globalization.CultureInfo.InvariantCulture, strValue);

			// imageAlign
			strValue = C1.Framework.XmlUtil.Read(node, "imageAlign", string.Empty);
			if (strValue.Length > 0)
			{
				// Enum.Parse here is case-sensitive and throws on a name it does not know. Values
				// are the names written by ToString in Save.
				this.ImageAlign = (InputImageAlignment)Enum.Parse(typeof(InputImageAlignment), strValue);
			}
			else
			{
				this.ImageAlign = InputImageAlignment.MiddleCenter;
			}

			// imageScaling
			strValue = C1.Framework.XmlUtil.Read(node, "imageScaling", string.Empty);
			if (strValue.Length > 0)
			{
				this.ImageScaling = (InputImageScaling)Enum.Parse(typeof(InputImageScaling), strValue);
			}
			else
			{
				this.ImageScaling = InputImageScaling.Scale;
			}

			// positionWidth
			this.PositionWidth = C1.Framework.XmlUtil.Read(node, "positionWidth", 50);

			// textAlign
			strValue = C1.Framework.XmlUtil.Read(node, "textAlign", string.Empty);
			if (strValue.Length > 0)
			{
				TextAlign = (HorizontalAlignment)Enum.Parse(typeof(HorizontalAlignment), strValue);
			}
			else
			{
				TextAlign = HorizontalAlignment.Left;
			}

			// countLabelFormat
			strValue = XmlUtil.Read(node, "countLabelFormat", string.Empty);
			if (strValue.Length > 0)
			{
				CountLabelFormat = strValue;
			}
			else
			{
				// An empty or missing format goes through Reset, so the "{0}" check in the setter
				// is never hit with "".
				ResetCountLabelFormat();
			}

			// wrongPositionErrorText
			strValue = XmlUtil.Read(node, "wrongPositionErrorText", string.Empty);
			if (strValue.Length > 0)
			{
				WrongPositionErrorText = strValue;
			}
			else
			{
				ResetWrongPositionErrorText();
			}

			// moveButtonPressDelay
			MoveButtonPressDelay = XmlUtil.Read(node, "moveButtonPressDelay", 500);

			// moveButtonPressInterval
			MoveButtonPressInterval = XmlUtil.Read(node, "moveButtonPressInterval", 150);

			// moveFirstToolTip
			MoveFirstToolTip = XmlUtil.Read(node, "moveFirstToolTip", string.Empty);
			// movePreviousToolTip
			MovePreviousToolTip = XmlUtil.Read(node, "movePreviousToolTip", string.Empty);
			// moveNextToolTip
			MoveNextToolTip = XmlUtil.Read(node, "moveNextToolTip", string.Empty);
			// moveLastToolTip
			MoveLastToolTip = XmlUtil.Read(node, "moveLastToolTip", string.Empty);
			// addNewToolTip
			AddNewToolTip = XmlUtil.Read(node, "addNewToolTip", string.Empty);
			// deleteToolTip
			DeleteToolTip = XmlUtil.Read(node, "deleteToolTip", string.Empty);
			// editToolTip
			EditToolTip = XmlUtil.Read(node, "editToolTip", string.Empty);
			// applyToolTip
			ApplyToolTip = XmlUtil.Read(node, "applyToolTip", string.Empty);
			// cancelToolTip
			CancelToolTip = XmlUtil.Read(node, "cancelToolTip", string.Empty);
			// saveToolTip
			SaveToolTip = XmlUtil.Read(node, "saveToolTip", string.Empty);
			// reloadToolTip
			ReloadToolTip = XmlUtil.Read(node, "reloadToolTip", string.Empty);

			// moveFirstImage
			MoveFirstImage = XmlUtil.ReadImage(node, "moveFirstImage");
			// movePreviousImage
			MovePreviousImage = XmlUtil.ReadImage(node, "movePreviousImage");
			// moveNextImage
			MoveNextImage = XmlUtil.ReadImage(node, "moveNextImage");
			// moveLastImage
			MoveLastImage = XmlUtil.ReadImage(node, "moveLastImage");
			// addNewImage
			AddNewImage = XmlUtil.ReadImage(node, "addNewImage");
			// deleteImage
			DeleteImage = XmlUtil.ReadImage(node, "deleteImage");
			// editImage
			EditImage = XmlUtil.ReadImage(node, "editImage");
			// applyImage
			ApplyImage = XmlUtil.ReadImage(node, "applyImage");
			// cancelImage
			CancelImage = XmlUtil.ReadImage(node, "cancelImage");
			// saveImage
			SaveImage = XmlUtil.ReadImage(node, "saveImage");
			// reloadImage
			ReloadImage = XmlUtil.ReadImage(node, "reloadImage");
		}

		/// <summary>
		/// Writes one "dataNavigator" element. Attributes equal to their defaults are left out, and
		/// Load fills them back in. Attributes must all be written before WriteEndElement.
		/// </summary>
		internal override void Save(XmlWriter writer)
		{
			writer.WriteStartElement("dataNavigator");

			SaveAttributes(writer, SerialParts.Text | SerialParts.Appearance);

			// navigatorItems
			TypeConverter typeConverter;
			if (this.NavigatorItems != InputNavigatorItems.All)
			{
				typeConverter = TypeDescriptor.GetConverter(typeof(InputNavigatorItems));
				writer.WriteAttributeString("navigatorItems", typeConverter.ConvertToString(null, System.Globalization.CultureInfo.InvariantCulture, this.NavigatorItems));
			}

			// showEditButton
			C1.Framework.XmlUtil.Write(writer, "showEditButton", this.ShowEditButton, false);

			// showSaveButton
			C1.Framework.XmlUtil.Write(writer, "showSaveButton", this.ShowSaveButton, false);

			// showReloadButton
			C1.Framework.XmlUtil.Write(writer, "showReloadButton", this.ShowReloadButton, false);

			// imageSize
			typeConverter = TypeDescriptor.GetConverter(typeof(System.Drawing.Size));
			string strValue = typeConverter.ConvertToString(null, System.Globalization.CultureInfo.InvariantCulture, this.ImageSize);
			// The default string must equal the converter's invariant output for Size(-1, -1).
			// Otherwise the default would always be written.
			C1.Framework.XmlUtil.Write(writer, "imageSize", strValue, "-1, -1");

			//imageAlign
			if (ImageAlign != InputImageAlignment.MiddleCenter)
			{
				writer.WriteAttributeString("imageAlign", ImageAlign.ToString());
			}

			// imageScaling
			if (ImageScaling != InputImageScaling.Scale)
			{
				writer.WriteAttributeString("imageScaling", ImageScaling.ToString());
			}

			// positionWidth
			C1.Framework.XmlUtil.Write(writer, "positionWidth", this.PositionWidth, 50);

			// textAlign
			if (TextAlign != HorizontalAlignment.Left)
			{
				writer.WriteAttributeString("textAlign", TextAlign.ToString());
			}

			// countLabelFormat
			if (ShouldSerializeCountLabelFormat())
			{
				writer.WriteAttributeString("countLabelFormat", CountLabelFormat);
			}

			// wrongPositionErrorText
			if (ShouldSerializeWrongPositionErrorText())
			{
				writer.WriteAttributeString("wrongPositionErrorText", WrongPositionErrorText);
			}

			// moveButtonPressDelay
			XmlUtil.Write(writer, "moveButtonPressDelay", MoveButtonPressDelay, 500);

			// moveButtonPressInterval
			XmlUtil.Write(writer, "moveButtonPressInterval", MoveButtonPressInterval, 150);

			// moveFirstToolTip
			XmlUtil.Write(writer, "moveFirstToolTip", MoveFirstToolTip, string.Empty);
			// movePreviousToolTip
			XmlUtil.Write(writer, "movePreviousToolTip", MovePreviousToolTip, string.Empty);
			// moveNextToolTip
			XmlUtil.Write(writer, "moveNextToolTip", MoveNextToolTip, string.Empty);
			// moveLastToolTip
			XmlUtil.Write(writer, "moveLastToolTip", MoveLastToolTip, string.Empty);
			// addNewToolTip
			XmlUtil.Write(writer, "addNewToolTip", AddNewToolTip, string.Empty);
			// deleteToolTip
			XmlUtil.Write(writer, "deleteToolTip", DeleteToolTip, string.Empty);
			// editToolTip
			XmlUtil.Write(writer, "editToolTip", EditToolTip, string.Empty);
			// applyToolTip
			XmlUtil.Write(writer, "applyToolTip", ApplyToolTip, string.Empty);
			// cancelToolTip
			XmlUtil.Write(writer, "cancelToolTip", CancelToolTip, string.Empty);
			// saveToolTip
			XmlUtil.Write(writer, "saveToolTip", SaveToolTip, string.Empty);
			// reloadToolTip
			XmlUtil.Write(writer, "reloadToolTip", ReloadToolTip, string.Empty);

			// moveFirstImage
			XmlUtil.WriteImage(writer, "moveFirstImage", MoveFirstImage);
			// movePreviousImage
			XmlUtil.WriteImage(writer, "movePreviousImage", MovePreviousImage);
			// moveNextImage
			XmlUtil.WriteImage(writer, "moveNextImage", MoveNextImage);
			// moveLastImage
			XmlUtil.WriteImage(writer, "moveLastImage", MoveLastImage);
			// addNewImage
			XmlUtil.WriteImage(writer, "addNewImage", AddNewImage);
			// deleteImage
			XmlUtil.WriteImage(writer, "deleteImage", DeleteImage);
			// editImage
			XmlUtil.WriteImage(writer, "editImage", EditImage);
			// applyImage
			XmlUtil.WriteImage(writer, "applyImage", ApplyImage);
			// cancelImage
			XmlUtil.WriteImage(writer, "cancelImage", CancelImage);
			// saveImage
			XmlUtil.WriteImage(writer, "saveImage", SaveImage);
			// reloadImage
			XmlUtil.WriteImage(writer, "reloadImage", ReloadImage);

			writer.WriteEndElement();
		}

		#region public properties

		/// <summary>
		/// Indicates whether this item is enabled.
		/// </summary>
		public override bool Enabled
		{
			// The element carries the enabled state. The theme is reapplied only on an actual
			// change, to avoid repainting when the same value is set again.
			get
			{
				return ((DataNavigatorElement)XInputElement).Enabled;
			}
			set
			{
				DataNavigatorElement element = (DataNavigatorElement)XInputElement;
				if (element.Enabled != value)
				{
					element.Enabled = value;
					element.ReapplyTheme();
				}
			}
		}

		/// <summary>
		/// Indicates the data source for this InputDataNavigator.
		/// </summary>
		[C1Description("InputDataNavigator.DataSource", "The data source object for this InputDataNavigator.")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		public override object DataSource
		{
			get
			{
				return boundDataSource;
			}
			// Replacing an existing source clears DataMember, because a member name from the old
			// source would not fit the new one. During panel initialization the member is kept, so
			// a DataMember assigned before DataSource in generated code survives. The first
			// assignment, when no source was set, also keeps it.
			set // InputDataNavigator has data source property, but not data field
			{
				if (boundDataSource != value)
				{
					if (InputPanel != null)
					{
						if (boundDataSource != null && !InputPanel.IsInitializing)
						{
							dataFieldName = string.Empty;
						}
					}
					else if (boundDataSource != null)
					{
						dataFieldName = string.Empty;
					}

					SetDataBinding(value, dataFieldName);
				}
			}
		}
		/// <summary>
		/// Specifies the particular list in a DataSource does the navigating.
		/// </summary>
		[C1Category("Data")]
		[C1Description("InputDataNavigator.DataMember", "The specific list in a DataSource object that the InputDataNavigator navigates.")]
		[DefaultValue("")]
		[Editor("System.Windows.Forms.Design.DataMemberListEditor, System.Design", typeof(UITypeEditor))]
		public string DataMember
		{
			get
			{
				return dataFieldName;
			}
			// Null is stored as an empty string, so null and "" count as the same member. Without
			// a source, the name is only stored and no binding is resolved. With a source,
			// SetDataBinding stores the name and rebinds.
			set
			{
				if (value == null)
				{
					value = string.Empty;
				}

				if (dataFieldName != value)
				{
					if (boundDataSource != null)
					{
						this.SetDataBinding(boundDataSource, value);
						return;
					}
					dataFieldName = value;
				}
			}
		}

		/// <summary>
		/// Gets or sets the zero-based position (index) of the current row.
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Bindable(true)]
		public int Position
		{
			get
			{
				// -1 means no manager is bound. While unbound, setting Position is silently
				// ignored.
				return _currencyManager != null ? _currencyManager.Position : -1;
			}
			set
			{
				if (_currencyManager != null)
				{
					_currencyManager.Position = value;
				}
			}
		}

		/// <summary>
		/// Gets the CurrencyManager that this navigator is bound to.
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public CurrencyManager CurrencyManager
		{
			get { return _currencyManager; }
		}

		/// <summary>
		/// Indicates which items should appear on the InputDataNavigator.
		/// </summary>
		[C1Category("Appearance")]
		[C1Description("InputDataNavigator.NavigatorItems", "Indicates which items should appear on the InputDataNavigator.")]
		[DefaultValue(InputNavigatorItems.All)]
		[Editor(typeof(Design.FlagsUITypeEditor), typeof(UITypeEditor))]
		public InputNavigatorItems NavigatorItems
		{
			get
			{
				return ((DataNavigatorElement)XInputElement).VisibleItems;
			}
			set
			{
				((DataNavigatorElement)XInputElement).VisibleItems = value;
			}
		}

		/// <summary>
		/// Indicates whether the 'Edit' button should appear on the InputDataNavigator.
		/// </summary>
		[C1Category("Appearance")]
		[C1Description("InputDataNavigator.ShowEditButton", "Indicates whether the 'Edit' button should appear on the InputDataNavigator.")]
		[DefaultValue(false)]
		public bool ShowEditButton
		{
			get
			{
				return ((DataNavigatorElement)XInputElement).ShowEditButton;
			}
			set
			{
				((DataNavigatorElement)XInputElement).ShowEditButton = value;
			}
		}

		/// <summary>
		/// Indicates whether the 'Save Data' button should appear on the InputDataNavigator.
		/// </summary>
		[C1Category("Appearance")]
		[C1Description("InputDataNavigator.ShowSaveButton", "Indicates whether the 'Save Data' button should appear on the InputDataNavigator.")]
		[DefaultValue(false)]
		public bool ShowSaveButton
		{
			get
			{
				return ((DataNavigatorElement)XInputElement).ShowSaveButton;
			}
			set
			{
				((DataNavigatorElement)XInputElement).ShowSaveButton = value;
			}
		}

		/// <summary>
		/// Indicates whether the 'Reload Data' button should appear on the InputDataNavigator.
		/// </summary>
		[C1Category("Appearance")]
		[C1Description("InputDataNavigator.ShowReloadButton", "Indicates whether the 'Reload Data' button should appear on the InputDataNavigator.")]
		[DefaultValue(false)]
		public bool ShowReloadButton
		{
			get
			{
				return ((DataNavigatorElement)XInputElement).ShowReloadButton;
			}
			set
			{
				((DataNavigatorElement)XInputElement).ShowReloadButton = value;
			}
		}

		/// <summary>
		/// The size of the images that will be displayed on the buttons.
		/// </summary>
		[C1Category("Appearance")]
		[C1Description("InputDataNavigator.ImageSize", "The size of the images that will be displayed on the buttons.")]
		[DefaultValue(typeof(System.Drawing.Size), "-1, -1")]
		[Localizable(true)]
		public System.Drawing.Size ImageSize
		{
			get
			{
				return ((DataNavigatorElement)XInputElement).ImageSize;
			}
			set
			{
				((DataNavigatorElement)XInputElement).ImageSize = value;
			}
		}

		/// <summary>
		/// The alignment of the image within the bounds specified by the ImageSize property.
		/// </summary>
		[C1Category("Appearance")]
		[C1Description("InputDataNavigator.ImageAlign", "The alignment of the image within the bounds specified by the ImageSize property.")]
		[DefaultValue(InputImageAlignment.MiddleCenter)]
		[Localizable(true)]
		public InputImageAlignment ImageAlign
		{
			get
			{
				return ((DataNavigatorElement)XInputElement).ImageAlignment;
			}
			set
			{
				((DataNavigatorElement)XInputElement).ImageAlignment = value;
			}
		}

		/// <summary>
		/// Specifies how the image will be scaled to fit within 'ImageSize'.
		/// </summary>
		[C1Category("Appearance")]
		[C1Description("InputDataNavigator.ImageScaling", "Specifies how the image will be scaled to fit within 'ImageSize'.")]
		[DefaultValue(InputImageScaling.Scale)]
		[Localizable(true)]
		public InputImageScaling ImageScaling
		{
			get
			{
				return ((DataNavigatorElement)XInputElement).ImageScaling;
			}
			set
			{
				((DataNavigatorElement)XInputElement).ImageScaling = value;
			}
		}

		/// <summary>
		/// The width of the text box that displays the current position.
		/// </summary>
		[C1Category("Appearance")]
		[C1Description("InputDataNavigator.PositionWidth", "The width of the text box that displays the current position.")]
		[DefaultValue(50)]
		[Localizable(true)]
		public int PositionWidth
		{
			get
			{
				return ((DataNavigatorElement)XInputElement).TextBoxWidth;
			}
			set
			{
				((DataNavigatorElement)XInputElement).TextBoxWidth = value;
			}
		}

		/// <summary>
		/// Gets or sets how text is aligned in the text box that displays the current position.
		/// </summary>
		[C1Category("Appearance")]
		[C1Description("InputDataNavigator.TextAlign", "Gets or sets how text is aligned in the text box that displays the current position.")]
		[DefaultValue(HorizontalAlignment.Left)]
		[Localizable(true)]
		public HorizontalAlignment TextAlign
		{
			get
			{
				return ((DataNavigatorElement)XInputElement).TextAlignment;
			}
			set
			{
				((DataNavigatorElement)XInputElement).TextAlignment = value;
			}
		}

		/// <summary>
		/// A string displayed as the count label.
		/// </summary>
		[C1Category("Appearance")]
		[C1Description("InputDataNavigator.CountLabelFormat", "A string displayed as the count label.")]
		[Localizable(true)]
		public string CountLabelFormat
		{
			get
			{
				return _countLabelFormat;
			}
			set
			{
				if (_countLabelFormat != value)
				{
					// The format must contain "{0}"; null or a string without it throws
					// ApplicationException. WrongPositionErrorText behaves differently and
					// silently ignores such values.
					if (value == null || value.IndexOf("{0}") < 0)
						throw new ApplicationException(DesignStrings.Misc.NoArgumentInCountLabel);
					_countLabelFormat = value;
					((DataNavigatorElement)XInputElement).TakeFocus();
				}
			}
		}

		/// <summary>
		/// Determines whether the CountLabelFormat property should be persisted.
		/// </summary>
		/// <returns>True if CountLabelFormat is different from its default value.</returns>
		protected bool ShouldSerializeCountLabelFormat()
		{
			// Only a value that differs from the default is written by Save. Load resets a missing
			// attribute back to the default, so the two stay symmetric.
			return !CountLabelFormat.Equals(DefaultCountLabelFormat);
		}

		/// <summary>
		/// Resets CountLabelFormat to its default value.
		/// </summary>
		protected void ResetCountLabelFormat()
		{
			CountLabelFormat = DefaultCountLabelFormat;
		}

		/// <summary>
		/// Gets the default count label format string.
		/// </summary>
		protected virtual string DefaultCountLabelFormat
		{
			get
			{
				return DesignStrings.Misc.OfX;
			}
		}

		/// <summary>
		/// Error message that appears if the specified position number is incorrect.
		/// </summary>
		[C1Category("Localization")]
		[C1Description("InputDataNavigator.WrongPositionErrorText", "Error message that appears if the specified position number is incorrect.")]
		[Localizable(true)]
		public string WrongPositionErrorText
		{
			get { return ((DataNavigatorElement)XInputElement).ValidationFormat; }
			set
			{
				// A null value, or one without "{0}", is ignored and the previous text stays.
				// Assigning "" is therefore a no-op rather than a clear.
				if (value != null && value.IndexOf("{0}") >= 0)
				{
					((DataNavigatorElement)XInputElement).ValidationFormat = value;
				}
			}
		}

		/// <summary>
		/// Determines whether the WrongPositionErrorText property should be persisted. 
		/// </summary>
		/// <returns>True if WrongPositionErrorText is different from its default value.</returns>
		protected bool ShouldSerializeWrongPositionErrorText()
		{
			// Same pattern as CountLabelFormat: the default is omitted from XML and restored by
			// Load when absent.
			return WrongPositionErrorText != InputPanelDefaults.IncorrectPositionNumberMessage;
		}

		/// <summary>
		/// Resets WrongPositionErrorText to its default value.
		/// </summary>
		protected void ResetWrongPositionErrorText()
		{
			WrongPositionErrorText = InputPanelDefaults.IncorrectPositionNumberMessage;
		}

		/// <summary>
		/// Gets or sets the ContextMenuStrip associated with the text box on the InputDataNavigator.
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public ContextMenuStrip ContextMenuStrip
		{
			get
			{
				return ((DataNavigatorElement)XInputElement).PositionTextBox.ContextMenuStrip;
			}
			set
			{
				((DataNavigatorElement)XInputElement).PositionTextBox.ContextMenuStrip = value;
			}
		}

		/// <summary>
		/// Gets the TextBox used on the InputDataNavigator.
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public TextBox TextBox
		{
			get
			{
				return ((DataNavigatorElement)XInputElement).PositionTextBox;
			}
		}

		/// <summary>
		/// Indicates the ToolTip associated with the 'Move First' button.
		/// </summary>
		[C1Category("ToolTips")]
		[C1Description("InputDataNavigator.MoveFirstToolTip", "The ToolTip associated with the 'Move First' button.")]
		[DefaultValue("")]
		[Localizable(true)]
		public string MoveFirstToolTip
		{
			get
			{
				return ((DataNavigatorElement)XInputElement).GetToolTip(InputNavigatorButton.MoveFirst);
			}
			set
			{
				((DataNavigatorElement)XInputElement).SetToolTip(InputNavigatorButton.MoveFirst, value);
			}
		}

		/// <summary>
		/// Indicates the ToolTip associated with the 'Move Previous' button.
		/// </summary>
		[C1Category("ToolTips")]
		[C1Description("InputDataNavigator.MovePreviousToolTip", "The ToolTip associated with the 'Move Previous' button.")]
		[DefaultValue("")]
		[Localizable(true)]
		public string MovePreviousToolTip
		{
			get
			{
				return ((DataNavigatorElement)XInputElement).GetToolTip(InputNavigatorButton.MovePrevious);
			}
			set
			{
				((DataNavigatorElement)XInputElement).SetToolTip(InputNavigatorButton.MovePrevious, value);
			}
		}

		/// <summary>
		/// Indicates the ToolTip associated with the 'Move Next' button.
		/// </summary>
		[C1Category("ToolTips")]
		[C1Description("InputDataNavigator.MoveNextToolTip", "The ToolTip associated with the 'Move Next' button.")]
		[DefaultValue("")]
		[Localizable(true)]
		public string MoveNextToolTip
		{
			get
			{
				return ((DataNavigatorElement)XInputElement).GetToolTip(InputNavigatorButton.MoveNext);
			}
			set
			{
				((DataNavigatorElement)XInputElement).SetToolTip(InputNavigatorButton.MoveNext, value);
			}
		}

		/// <summary>
		/// Indicates the ToolTip associated with the 'Move Last' button.
		/// </summary>
		[C1Category("ToolTips")]
		[C1Description("InputDataNavigator.MoveLastToolTip", "The ToolTip associated with the 'Move Last' button.")]
		[DefaultValue("")]
		[Localizable(true)]
		public string MoveLastToolTip
		{
			get
			{
				return ((DataNavigatorElement)XInputElement).GetToolTip(InputNavigatorButton.MoveLast);
			}
			set
			{
				((DataNavigatorElement)XInputElement).SetToolTip(InputNavigatorButton.MoveLast, value);
			}
		}

		/// <summary>
		/// Indicates the ToolTip associated with the 'Add New' button.
		/// </summary>
		[C1Category("ToolTips")]
		[C1Description("InputDataNavigator.AddNewToolTip", "The ToolTip associated with the 'Add New' button.")]
		[DefaultValue("")]
		[Localizable(true)]
		public string AddNewToolTip
		{
			get
			{
				return ((DataNavigatorElement)XInputElement).GetToolTip(InputNavigatorButton.AddNew);
			}
			set
			{
				((DataNavigatorElement)XInputElement).SetToolTip(InputNavigatorButton.AddNew, value);
			}
		}

		/// <summary>
		/// Indicates the ToolTip associated with the 'Delete' button.
		/// </summary>
		[C1Category("ToolTips")]
		[C1Description("InputDataNavigator.DeleteToolTip", "The ToolTip associated with the 'Delete' button.")]
		[DefaultValue("")]
		[Localizable(true)]
		public string DeleteToolTip
		{
			get
			{
				return ((DataNavigatorElement)XInputElement).GetToolTip(InputNavigatorButton.Delete);
			}
			set
			{
				((DataNavigatorElement)XInputElement).SetToolTip(InputNavigatorButton.Delete, value);
			}
		}

		/// <summary>
		/// Indicates the ToolTip associated with the 'Edit' button.
		/// </summary>
		[C1Category("ToolTips")]
		[C1Description("InputDataNavigator.EditToolTip", "The ToolTip associated with the 'Edit' button.")]
		[DefaultValue("")]
		[Localizable(true)]
		public string EditToolTip
		{
			get
			{
				return ((DataNavigatorElement)XInputElement).GetToolTip(InputNavigatorButton.Edit);
			}
			set
			{
				((DataNavigatorElement)XInputElement).SetToolTip(InputNavigatorButton.Edit, value);
			}
		}

		/// <summary>
		/// Indicates the ToolTip associated with the 'Apply' button.
		/// </summary>
		[C1Category("ToolTips")]
		[C1Description("InputDataNavigator.ApplyToolTip", "The ToolTip associated with the 'Apply' button.")]
		[DefaultValue("")]
		[Localizable(true)]
		public string ApplyToolTip
		{
			get
			{
				return ((DataNavigatorElement)XInputElement).GetToolTip(InputNavigatorButton.Apply);
			}
			set
			{
				((DataNavigatorElement)XInputElement).SetToolTip(InputNavigatorButton.Apply, value);
			}
		}

		/// <summary>
		/// Indicates the ToolTip associated with the 'Cancel' button.
		/// </summary>
		[C1Category("ToolTips")]
		[C1Description("InputDataNavigator.CancelToolTip", "The ToolTip associated with the 'Cancel' button.")]
		[DefaultValue("")]
		[Localizable(true)]
		public string CancelToolTip
		{
			get
			{
				return ((DataNavigatorElement)XInputElement).GetToolTip(InputNavigatorButton.Cancel);
			}
			set
			{
				((DataNavigatorElement)XInputElement).SetToolTip(InputNavigatorButton.Cancel, value);
			}
		}

		/// <summary>
		/// Indicates the ToolTip associated with the 'Save Data' button.
		/// </summary>
		[C1Category("ToolTips")]
		[C1Description("InputDataNavigator.SaveToolTip", "The ToolTip associated with the 'Save Data' button.")]
		[DefaultValue("")]
		[Localizable(true)]
		public string SaveToolTip
		{
			get
			{
				return ((DataNavigatorElement)XInputElement).GetToolTip(InputNavigatorButton.Save);
			}
			set
			{
				((DataNavigatorElement)XInputElement).SetToolTip(InputNavigatorButton.Save, value);
			}
		}

		/// <summary>
		/// The ToolTip associated with the 'Reload Data' button.
		/// </summary>
		[C1Category("ToolTips")]
		[C1Description("InputDataNavigator.ReloadToolTip", "The ToolTip associated with the 'Reload Data' button.")]
		[DefaultValue("")]
		[Localizable(true)]
		public string ReloadToolTip
		{
			get
			{
				return ((DataNavigatorElement)XInputElement).GetToolTip(InputNavigatorButton.Reload);
			}
			set
			{
				((DataNavigatorElement)XInputElement).SetToolTip(InputNavigatorButton.Reload, value);
			}
		}

		/// <summary>
		/// The image associated with the 'Move First' button.
		/// </summary>
		[C1Category("Images")]
		[C1Description("InputDataNavigator.MoveFirstImage", "The image associated with the 'Move First' button.")]
		[DefaultValue(null)]
		[Bindable(true)]
		[Localizable(true)]
		public Image MoveFirstImage
		{
			get
			{
				return ((DataNavigatorElement)XInputElement).FirstImage;
			}
			set
			{
				((DataNavigatorElement)XInputElement).FirstImage = value;
			}
		}

		/// <summary>
		/// The image associated with the 'Move Previous' button.
		/// </summary>
		[C1Category("Images")]
		[C1Description("InputDataNavigator.MovePreviousImage", "The image associated with the 'Move Previous' button.")]
		[DefaultValue(null)]
		[Bindable(true)]
		[Localizable(true)]
		public Image MovePreviousImage
		{
			get
			{
				return ((DataNavigatorElement)XInputElement).PreviousImage;
			}
			set
			{
				((DataNavigatorElement)XInputElement).PreviousImage = value;
			}
		}

		/// <summary>
		/// The image associated with the 'Move Next' button.
		/// </summary>
		[C1Category("Images")]
		[C1Description("InputDataNavigator.MoveNextImage", "The image associated with the 'Move Next' button.")]
		[DefaultValue(null)]
		[Bindable(true)]
		[Localizable(true)]
		public Image MoveNextImage
		{
			get
			{
				return ((DataNavigatorElement)XInputElement).NextImage;
			}
			set
			{
				((DataNavigatorElement)XInputElement).NextImage = value;
			}
		}

		/// <summary>
		/// The image associated with the 'Move Last' button.
		/// </summary>
		[C1Category("Images")]
		[C1Description("InputDataNavigator.MoveLastImage", "The image associated with the 'Move Last' button.")]
		[DefaultValue(null)]
		[Bindable(true)]
		[Localizable(true)]
		public Image MoveLastImage
		{
			get
			{
				return ((DataNavigatorElement)XInputElement).LastImage;
			}
			set
			{
				((DataNavigatorElement)XInputElement).LastImage = value;
			}
		}

		/// <summary>
		/// The image associated with the 'Add New' button.
		/// </summary>
		[C1Category("Images")]
		[C1Description("InputDataNavigator.AddNewImage", "The image associated with the 'Add New' button.")]
		[DefaultValue(null)]
		[Bindable(true)]
		[Localizable(true)]
		public Image AddNewImage
		{
			get
			{
				return ((DataNavigatorElement)XInputElement).AddNewImage;
			}
			set
			{
				((DataNavigatorElement)XInputElement).AddNewImage = value;
			}
		}

		/// <summary>
		/// The image associated with the 'Delete' button.
		/// </summary>
		[C1Category("Images")]
		[C1Description("InputDataNavigator.DeleteImage", "The image associated with the 'Delete' button.")]
		[DefaultValue(null)]
		[Bindable(true)]
		[Localizable(true)]
		public Image DeleteImage
		{
			get
			{
				return ((DataNavigatorElement)XInputElement).DeleteImage;
			}
			set
			{
				((DataNavigatorElement)XInputElement).DeleteImage = value;
			}
		}

		/// <summary>
		/// The image associated with the 'Edit' button.
		/// </summary>
		[C1Category("Images")]
		[C1Description("InputDataNavigator.EditImage", "The image associated with the 'Edit' button.")]
		[DefaultValue(null)]
		[Bindable(true)]
		[Localizable(true)]
		public Image EditImage
		{
			get
			{
				return ((DataNavigatorElement)XInputElement).EditImage;
			}
			set
			{
				((DataNavigatorElement)XInputElement).EditImage = value;
			}
		}

		/// <summary>
		/// The image associated with the 'Apply' button.
		/// </summary>
		[C1Category("Images")]
		[C1Description("InputDataNavigator.ApplyImage", "The image associated with the 'Apply' button.")]
		[DefaultValue(null)]
		[Bindable(true)]
		[Localizable(true)]
		public Image ApplyImage
		{
			get
			{
				return ((DataNavigatorElement)XInputElement).ApplyImage;
			}
			set
			{
				((DataNavigatorElement)XInputElement).ApplyImage = value;
			}
		}

		/// <summary>
		/// The image associated with the 'Cancel' button.
		/// </summary>
		[C1Category("Images")]
		[C1Description("InputDataNavigator.CancelImage", "The image associated with the 'Cancel' button.")]
		[DefaultValue(null)]
		[Bindable(true)]
		[Localizable(true)]
		public Image CancelImage
		{
			get
			{
				return ((DataNavigatorElement)XInputElement).CancelImage;
			}
			set
			{
				((DataNavigatorElement)XInputElement).CancelImage = value;
			}
		}

		/// <summary>
		/// The image associated with the 'Save Data' button.
		/// </summary>
		[C1Category("Images")]
		[C1Description("InputDataNavigator.SaveImage", "The image associated with the 'Save Data' button.")]
		[DefaultValue(null)]
		[Bindable(true)]
		[Localizable(true)]
		public Image SaveImage
		{
			get
			{
				return ((DataNavigatorElement)XInputElement).SaveImage;
			}
			set
			{
				((DataNavigatorElement)XInputElement).SaveImage = value;
			}
		}

		/// <summary>
		/// The image associated with the 'Reload Data' button.
		/// </summary>
		[C1Category("Images")]
		[C1Description("InputDataNavigator.ReloadImage", "The image associated with the 'Reload Data' button.")]
		[DefaultValue(null)]
		[Bindable(true)]
		[Localizable(true)]
		public Image ReloadImage
		{
			get
			{
				return ((DataNavigatorElement)XInputElement).ReloadImage;
			}
			set
			{
				((DataNavigatorElement)XInputElement).ReloadImage = value;
			}
		}

		/// <summary>
		/// Interval before the 'Move Previous' and 'Move Next' buttons start firing click events, in milliseconds.
		/// </summary>
		[C1Category("Behavior")]
		[C1Description("InputDataNavigator.MoveButtonPressDelay", "The interval before the 'Move Previous' and 'Move Next' buttons start firing click events, in milliseconds.")]
		[DefaultValue(500)]
		public int MoveButtonPressDelay
		{
			get
			{
				return ((DataNavigatorElement)XInputElement).Delay;
			}
			set
			{
				((DataNavigatorElement)XInputElement).Delay = value;
			}
		}

		/// <summary>
		/// Interval between clicks when the 'Move Previous' and 'Move Next' buttons are kept pressed, in milliseconds.
		/// </summary>
		[C1Category("Behavior")]
		[C1Description("InputDataNavigator.MoveButtonPressInterval", "The interval between clicks when the 'Move Previous' and 'Move Next' buttons are kept pressed, in milliseconds.")]
		[DefaultValue(150)]
		public int MoveButtonPressInterval
		{
			get
			{
				return ((DataNavigatorElement)XInputElement).Interval;
			}
			set
			{
				((DataNavigatorElement)XInputElement).Interval = value;
			}
		}

		#endregion

		#region hided properties overrides

		/// <summary>
		/// Indicates the text displayed on this InputDataNavigator.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
		[Bindable(false)]
		[Localizable(false)]
		public override string Text
		{
			get
			{
				return base.Text;
			}
			// The navigator shows a position, not a value, so assignments to Text are discarded.
			set
			{
			}
		}

		/// <summary>
		/// Indicates the bound value of this component.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
		[Bindable(false)]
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

		/// <summary>
		/// InputDataNavigator has DataSource property, but not DataField.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
		public override string DataField
		{
			get
			{
				return base.DataField;
			}
			// Assignments to DataField are discarded; the list is chosen through DataMember
			// instead.
			set
			{
			}
		}

		/// <summary>
		/// InputDataNavigator should never be disabled.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
		public override bool DisableOnNoData
		{
			get
			{
				return base.DisableOnNoData;
			}
			// Assignments are discarded, so DisableOnNoData keeps the base value.
			set
			{
			}
		}

		#endregion

		#region events

		/// <summary>
		/// Occurs before deleting a row. Allows to ask the user and cancel deleting if necessary.
		/// </summary>
		[C1Category("Behavior")]
		[C1Description("InputDataNavigator.ConfirmDelete", "Occurs before deleting a row. Allows to ask the user and cancel deleting if necessary.")]
		public event CancelEventHandler ConfirmDelete;

		/// <summary>
		/// Fires the ConfirmDelete event.
		/// </summary>
		/// <param name="e">A CancelEventArgs that contains the event data.</param>
		protected virtual void OnConfirmDelete(CancelEventArgs e)
		{
			if (ConfirmDelete != null)
			{
				ConfirmDelete(this, e);
			}
		}

		/// <summary>
		/// The Raise methods skip disposed items, so the element can call them during teardown
		/// without reaching handlers of a disposed component.
		/// </summary>
		internal void RaiseConfirmDelete(CancelEventArgs e)
		{
			if (!IsDisposed)
			{
				OnConfirmDelete(e);
			}
		}

		/// <summary>
		/// Occurs when the 'Edit' button has been clicked.
		/// </summary>
		[C1Category("Action")]
		[C1Description("InputDataNavigator.Editing", "Occurs when the 'Edit' button has been clicked.")]
		public event InputNavigatorEditingEventHandler Editing;

		/// <summary>
		/// Fires the Editing event.
		/// </summary>
		/// <param name="e">An InputNavigatorEditingEventArgs that contains the event data.</param>
		protected virtual void OnEditing(InputNavigatorEditingEventArgs e)
		{
			if (Editing != null)
			{
				Editing(this, e);
			}
		}

		internal void RaiseEditing(int position)
		{
			if (!IsDisposed)
			{
				OnEditing(new InputNavigatorEditingEventArgs(position));
			}
		}

		/// <summary>
		/// Occurs when the 'Save Data' button has been clicked.
		/// </summary>
		[C1Category("Action")]
		[C1Description("InputDataNavigator.SaveData", "Occurs when the 'Save Data' button has been clicked.")]
		public event EventHandler SaveData;

		/// <summary>
		/// Fires the SaveData event.
		/// </summary>
		/// <param name="e">An EventArgs that contains the event data.</param>
		protected virtual void OnSaveData(EventArgs e)
		{
			if (SaveData != null)
			{
				SaveData(this, e);
			}
		}

		internal void RaiseSaveData()
		{
			if (!IsDisposed)
			{
				OnSaveData(EventArgs.Empty);
			}
		}

		/// <summary>
		/// Occurs when the 'Reload Data' button has been clicked.
		/// </summary>
		[C1Category("Action")]
		[C1Description("InputDataNavigator.ReloadData", "Occurs when the 'Reload Data' button has been clicked.")]
		public event EventHandler ReloadData;

		/// <summary>
		/// Fires the ReloadData event.
		/// </summary>
		/// <param name="e">An EventArgs that contains the event data.</param>
		protected virtual void OnReloadData(EventArgs e)
		{
			if (ReloadData != null)
			{
				ReloadData(this, e);
			}
		}

		internal void RaiseReloadData()
		{
			if (!IsDisposed)
			{
				OnReloadData(EventArgs.Empty);
			}
		}

		/// <summary>
		/// Occurs when the current position has been changed.
		/// </summary>
		[C1Category("Behavior")]
		[C1Description("InputDataNavigator.PositionChanged", "Occurs when the current position has been changed.")]
		public event EventHandler PositionChanged;

		/// <summary>
		/// Fires the PositionChanged event.
		/// </summary>
		/// <param name="e">An EventArgs that contains the event data.</param>
		protected virtual void OnPositionChanged(EventArgs e)
		{
			if (PositionChanged != null)
			{
				PositionChanged(this, e);
			}
		}

		internal void RaisePositionChanged()
		{
			if (!IsDisposed)
			{
				OnPositionChanged(EventArgs.Empty);
			}
		}

		/// <summary>
		/// Occurs when an exception is thrown performing an action on button click.
		/// </summary>
		[C1Category("Behavior")]
		[C1Description("InputDataNavigator.Error", "Occurs when an exception is thrown performing an action on button click.")]
		public event InputNavigatorErrorEventHandler Error;

		/// <summary>
		/// Fires the Error event.
		/// </summary>
		/// <param name="e">An InputNavigatorErrorEventArgs that contains the event data.</param>
		protected virtual void OnError(InputNavigatorErrorEventArgs e)
		{
			if (Error != null)
			{
				Error(this, e);
			}
		}

		internal void RaiseError(InputNavigatorErrorEventArgs e)
		{
			if (!IsDisposed)
			{
				OnError(e);
			}
		}

		/// <summary>
		/// Occurs when a navigator button is clicked, before its built-in processing.
		/// </summary>
		[C1Category("Behavior")]
		[C1Description("InputDataNavigator.BeforeButtonClick", "Occurs when a navigator button is clicked, before its built-in processing.")]
		public event InputNavigatorClickEventHandler BeforeButtonClick;

		/// <summary>
		/// Fires the BeforeButtonClick event.
		/// </summary>
		/// <param name="e">An InputNavigatorClickEventArgs that contains the event data.</param>
		protected virtual void OnBeforeButtonClick(InputNavigatorClickEventArgs e)
		{
			if (BeforeButtonClick != null)
			{
				BeforeButtonClick(this, e);
			}
		}

		/// <summary>
		/// Occurs when a navigator button is clicked.
		/// </summary>
		[C1Category("Behavior")]
		[C1Description("InputDataNavigator.ButtonClick", "Occurs when a navigator button is clicked.")]
		public event InputNavigatorClickEventHandler ButtonClick;

		/// <summary>
		/// Order per click: BeforeButtonClick, then the built-in action unless a handler set
		/// Handled, then ButtonClick. IsDisposed is rechecked before each step because a handler
		/// may dispose the item mid-click.
		/// </summary>
		protected virtual void OnButtonClick(InputNavigatorClickEventArgs e)
		{
			if (!IsDisposed)
			{
				OnBeforeButtonClick(e);
			}

			if (!IsDisposed && !e.Handled)
			{
                switch(e.Button) 
                {
                    case InputNavigatorButton.MoveFirst:
						((DataNavigatorElement)XInputElement).MoveToFirst();
                        break;
                    
                    case InputNavigatorButton.MovePrevious:
						((DataNavigatorElement)XInputElement).MoveToPrevious(false);
                        break;
                    
                    case InputNavigatorButton.MoveNext:
						((DataNavigatorElement)XInputElement).MoveToNext(false);
                        break;
                    
                    case InputNavigatorButton.MoveLast:
						((DataNavigatorElement)XInputElement).MoveToLast();
                        break;
                    
                    case InputNavigatorButton.AddNew:
						((DataNavigatorElement)XInputElement).AddRecord();
                        break;
                    
                    case InputNavigatorButton.Delete:
						((DataNavigatorElement)XInputElement).DeleteRecord();
                        break;
                    
                    // The Edit button's built-in step is only ReleasePopup.
                    case InputNavigatorButton.Edit:
						((DataNavigatorElement)XInputElement).ReleasePopup();
                        break;
                    
                    case InputNavigatorButton.Apply:
						((DataNavigatorElement)XInputElement).ApplyRecord();
                        break;
                    
                    case InputNavigatorButton.Cancel:
						((DataNavigatorElement)XInputElement).CancelRecord();
                        break;
                    
                    case InputNavigatorButton.Save:
						((DataNavigatorElement)XInputElement).SaveRecords();
                        break;
                    
                    case InputNavigatorButton.Reload:
						((DataNavigatorElement)XInputElement).ReloadRecords();
                        break;
                    // Unknown button values run no action but still reach ButtonClick.
                    default:
                        break;
                }
			}

			// ButtonClick still fires when BeforeButtonClick set Handled and the built-in action
			// was skipped. Handlers that must not act in that case have to check e.Handled
			// themselves.
			if (!IsDisposed && ButtonClick != null)
			{
				ButtonClick(this, e);
			}
		}

		internal void PerformButtonClick(InputNavigatorButton button)
		{
			if (!IsDisposed)
			{
				// Move Previous and Move Next keep mouse capture because they repeat while the
				// button is held (MoveButtonPressDelay, then every MoveButtonPressInterval). Every
				// other button releases capture before its action runs.
				if (button != InputNavigatorButton.MovePrevious && button != InputNavigatorButton.MoveNext)
				{
					Win32.ReleaseCapture();
				}
				// If validation fails, no event fires at all, neither BeforeButtonClick nor
				// ButtonClick.
				if (ValidateInputPanel())
				{
					OnButtonClick(new InputNavigatorClickEventArgs(button));
				}
			}
		}

		#region SpecialEvents

		/// <summary>
		/// Occurs when the component is validating.
		/// </summary>
		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		public new event CancelEventHandler Validating;

		/// <summary>
		/// Occurs when the component is finished validating.
		/// </summary>
		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		public new event EventHandler Validated;

		/// <summary>
		/// Occurs when the component is clicked.
		/// </summary>
		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		public new event EventHandler Click;

		/// <summary>
		/// Occurs when the component is double-clicked.
		/// </summary>
		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		public new event EventHandler DoubleClick;

		/// <summary>
		/// Occurs when the text of the component changes.
		/// </summary>
		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		public new event EventHandler TextChanged;

		/// <summary>
		/// Occurs when the bound value of the component changes.
		/// </summary>
		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		public new event EventHandler BoundValueChanged;
		#endregion

		#endregion

		#region methods

		/// <summary>
		/// Sets data binding for the component.
		/// </summary>
		/// <param name="dataSource">The data source object.</param>
		/// <param name="dataMember">The specific list in a dataSource that will be binded.</param>
		public void SetDataBinding(object dataSource, string dataMember)
		{
			// Null is normalized to empty so that comparing against the stored member does not see
			// a change between null and "". The manager is refreshed only when the source or the
			// member really differs.
			if (dataMember == null)
			{
				dataMember = string.Empty;
			}

			if ((dataSource != boundDataSource) || (dataMember != dataFieldName))
			{
				boundDataSource = dataSource;
				dataFieldName = dataMember;
				RefreshCurrencyManager();
			}
		}

		/// <summary>
		/// Fires a button click event programmatically.
		/// </summary>
		/// <param name="button">The button of the click event to fire.</param>
		public void ClickButton(InputNavigatorButton button)
		{
			// Nothing happens when the item cannot be clicked or when the element reports the
			// button disabled. Otherwise the click takes the same validated path as a mouse click.
			if (InputUtil.CanClick(this))
			{
				if (((DataNavigatorElement)XInputElement).IsButtonEnabled(button))
				{
					PerformButtonClick(button);
				}
			}
		}

		// from Theme
		internal void ApplyPanelButtonImages(BrataRel inputPanel)
		{
			// Without a panel, nothing changes. Each of the eleven glyph slots, first to eleventh,
			// maps to a button in the order MoveFirst through Reload. A null glyph keeps the image
			// the button already has.
			if (inputPanel == null)
			{
				return;
			}

			ImageSet ni = inputPanel.NavigatorGlyphs;

			MoveFirstImage = ni.FirstImage != null ? ni.FirstImage : MoveFirstImage;
			MovePreviousImage = ni.SecondImage != null ? ni.SecondImage : MovePreviousImage;
			MoveNextImage = ni.ThirdImage != null ? ni.ThirdImage : MoveNextImage;
			MoveLastImage = ni.FourthImage != null ? ni.FourthImage : MoveLastImage;
			AddNewImage = ni.FifthImage != null ? ni.FifthImage : AddNewImage;
			DeleteImage = ni.SixthImage != null ? ni.SixthImage : DeleteImage;
			EditImage = ni.SeventhImage != null ? ni.SeventhImage : EditImage;
			ApplyImage = ni.EighthImage != null ? ni.EighthImage : ApplyImage;
			CancelImage = ni.NinthImage != null ? ni.NinthImage : CancelImage;
			SaveImage = ni.TenthImage != null ? ni.TenthImage : SaveImage;
			ReloadImage = ni.EleventhImage != null ? ni.EleventhImage : ReloadImage;
		}

        internal void LoadDefaultButtonImages()
		{
			// The resource is one strip holding 11 button images. Indices 0 to 10 follow the same
			// button order as the glyph slots and the switch in OnButtonClick.
			Image img = InputUtil.GetImageFromResource("NavigatorImages.png");

			MoveFirstImage = InputUtil.ExtractImageH(img, 0, 11);
			MovePreviousImage = InputUtil.ExtractImageH(img, 1, 11);
			MoveNextImage = InputUtil.ExtractImageH(img, 2, 11);
			MoveLastImage = InputUtil.ExtractImageH(img, 3, 11);
			AddNewImage = InputUtil.ExtractImageH(img, 4, 11);
			DeleteImage = InputUtil.ExtractImageH(img, 5, 11);
			EditImage = InputUtil.ExtractImageH(img, 6, 11);
			ApplyImage = InputUtil.ExtractImageH(img, 7, 11);
			CancelImage = InputUtil.ExtractImageH(img, 8, 11);
			SaveImage = InputUtil.ExtractImageH(img, 9, 11);
			ReloadImage = InputUtil.ExtractImageH(img, 10, 11);
		}

		#endregion

		#region ** Overrides

		/// <summary>
		/// Gets the enumeration value representing the type of input item, component or behavior.
		/// </summary>
		/// <remarks>
		/// This value is usually used in the user interface to select an item type or behavior to add to a collection.
		/// </remarks>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public override NewItemType GetItemType()
		{
			return NewItemType.InputDataNavigator;
		}

		/// <summary>
		/// Never should be called, because InputDataNavigator has no 'align' properties.
		/// </summary>
		protected override InputContentAlignment NotSetVerticalAlign
		{
			get
			{
				return InputContentAlignment.Near;
			}
		}

		/// <summary>
		/// Gets the text box contained within this InputComponent.
		/// </summary>
		internal override System.Windows.Forms.Control ToolTipTarget
		{
			// Tooltips attach to the position text box, the only real control in the item.
			get
			{
				return TextBox;
			}
		}

		/// <summary>
		/// The navigator moves the binding position itself, so it reports that it does not follow
		/// it.
		/// </summary>
		internal override bool TracksBindingPosition
		{
			get
			{
				return false;
			}
		}

		internal override bool AllowsFontEdit
		{
			get
			{
				return false;
			}
		}

		/// <summary>
		/// Only the padded style depends on the panel layout here.
		/// </summary>
		internal override void ApplyPanelLayout()
		{
			((DataNavigatorElement)XInputElement).GetPaddedStyle();
		}


		#endregion

		#region private

		/// <summary>
		/// Validates from the top-level form down before any button action runs, so the focused
		/// editor commits or rejects its value first. A false result means some control cancelled
		/// validation, and the click is dropped. If the topmost parent is not a ContainerControl,
		/// the click goes ahead without validation. InputPanel must be non-null here because the
		/// walk starts from its Parent.
		/// </summary>
		private bool ValidateInputPanel()
		{
			Control parent = InputPanel;
			while (parent.Parent != null)
			{
				parent = parent.Parent;
			}

			ContainerControl container = parent as ContainerControl;
			return container == null || container.Validate();
		}
		#endregion
	}
}
