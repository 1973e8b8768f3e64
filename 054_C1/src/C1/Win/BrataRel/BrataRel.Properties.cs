/*
 * Defines the main body of the panel control. It owns an XInputPanel root element that stores most
 * appearance values, an item collection and a data binder, all created in InternalConstructor.
 * Property setters either forward to the root element, or store a field and then call
 * RefreshLayout or mark the root element dirty. RefreshLayout does nothing while IsUpdating is
 * true, which covers nested BeginUpdate calls, loading and disposal. Load and Save round-trip the
 * panel as an inputPanel XML element whose attributes are written only when they differ from
 * defaults. Mouse input is routed to the input component under the pointer, and one component can
 * hold capture across a left-button drag.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Diagnostics.CodeAnalysis;
using System.Drawing.Design;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Security.Permissions;
using System.Windows.Forms;
using System.Xml;
using System.Linq;
using System.Text;
using System.IO;
using System.ComponentModel.Design;
using System.Globalization;
using C1.Win.C1SuperTooltip;
using System.ComponentModel.Design.Serialization;
using System.Drawing.Drawing2D;
using Array = System.Array;
using Object = System.Object;
using String = System.String;
using Control = System.Windows.Forms.Control;

using C1.Win.BrataRel.Localization;
using C1.Util;
using C1.Util.Win;
using C1.Framework;

namespace C1.Win.BrataRel
{
	/// <summary> <para>Represents a control that hosts a set of input components and supports automatic binding, layout, and styling.</para></summary>
	[System.ComponentModel.LicenseProviderAttribute]
	[ToolboxItem(true), ToolboxBitmap(typeof(BrataRel), "BrataRel.png")]
	[C1Description("BrataRel", "Represents a control that hosts a set of InputComponent components and supports automatic binding, layout, and styling.")]
	[ComplexBindingProperties("DataSource", "DataMember")]
	[Designer(typeof(C1.Win.BrataRel.Design.BrataRelDesigner))]
	[ClassInterface(ClassInterfaceType.AutoDispatch)]
	[ComVisible(true)]
	public partial class BrataRel : BrataRelBase, System.ComponentModel.ISupportInitialize, IInputComponent
	{
		/// <summary>
		/// Root element created in InternalConstructor; it holds back color, border, theme and
		/// scroll state. It is set to null only in Dispose, which is why ScrollBars and BorderColor
		/// test it for null.
		/// </summary>
		private XInputPanel _panel;
		/// <summary>
		/// Items on the panel; the collection editor also reaches it through
		/// IInputComponent.GetComponents.
		/// </summary>
		private InputComponentCollection _items;
		/// <summary>
		/// Nesting depth of BeginUpdate calls; IsUpdating is true while it is above zero.
		/// </summary>
		private int _beginUpdate;
		private DataSourceBinder _binding;
		private Padding _padding;
		private Size _childSpacing;
		private int _groupIndent;
		private ToolTipSettings _toolTipSettings;
		/// <summary>
		/// The component holding mouse capture after a left press, and the component last reported
		/// under the pointer; the Handle*For methods use both to route enter, leave, move and up.
		/// </summary>
		private InputComponent _mouseCapturedComponent, _mouseOverComponent;
		private ImageList _imageList;
		private bool _mouseWheelEdit;
		/// <summary>
		/// True during construction and between ISupportInitialize.BeginInit and EndInit; it makes
		/// IsUpdating true and suppresses binding-context and ReadOnly work.
		/// </summary>
		private bool _loading;
		private bool _disposing;
		/// <summary>
		/// Set around the base Cursor and Site setters and parent cursor changes, so
		/// OnCursorChanged forwards only those notifications; other cursor-change notifications are
		/// dropped.
		/// </summary>
		private bool _suspendCursorChange;
		private bool _readOnly;
		/// <summary>
		/// Set when focus is lost while an element is focused and some form is active; cleared on
		/// GotFocus, or at once when no form is active.
		/// </summary>
		private bool _lostFocusPending;
		/// <summary>
		/// Backs ThemeDirty; set by style changes, font changes, font zoom changes and design scale
		/// changes.
		/// </summary>
		private bool _styleChanged;
		/// <summary>
		/// True only when the current InputStyle was created by ThemeChanged, so DisposeStyle
		/// disposes it; the shared Instance is only unsubscribed.
		/// </summary>
		private bool _inputStyleDisposable;
		/// <summary>
		/// Set by SetSizeInternal so SetBoundsCore passes the requested size through instead of
		/// recomputing the auto size.
		/// </summary>
		private bool _sizeChanging;
		internal XInputElement inputHostElement;
		/// <summary>
		/// Visual style that may be inherited from an ambient source; the constructor registers it
		/// under the name VisualStyle with VisualStyle.System as default.
		/// </summary>
		private AmbientValue<VisualStyle> _visualStyle;
		/// <summary>
		/// Null until the InputStyle getter first reads it, which assigns the shared
		/// InputStyle.Instance; DisposeStyle sets it back to null.
		/// </summary>
		private InputStyle _style;

		/// <summary>
		/// Theme keys are built as backslash-separated paths. For example, kButton + _kHot +
		/// "Background" gives BrataRel\Elements\Buttons\Hot\Background.
		/// </summary>
		const string _kInput = "Default\\"; // NOXLATE
		/// <summary>
		/// Further state segments. Each ends in a backslash so segments concatenate directly:
		/// kCheckBoxBox + _kChecked + _kHot + "Background" gives
		/// BrataRel\Elements\CheckBox\Box\Checked\Hot\Background.
		/// </summary>
		const string _kInactive = "Inactive\\"; // NOXLATE
		const string _kDisabled = "Disabled\\"; // NOXLATE
		const string _kChecked = "Checked\\"; // NOXLATE
		const string _kUnchecked = "Unchecked\\"; // NOXLATE
		const string _kHot = "Hot\\"; // NOXLATE
		const string _kHotPressed = "HotPressed\\"; // NOXLATE
		const string _kPressed = "Pressed\\"; // NOXLATE
		const string _kHotToggled = "HotToggled\\"; // NOXLATE

		/// <summary>
		/// Root of every theme key read by ThemeChanged and ApplyThemePalette; the section prefixes
		/// below are built from it at compile time.
		/// </summary>
		const string kInputPanel = @"BrataRel\"; // NOXLATE
		const string kPalette     = kInputPanel + @"Palette\";
		const string kContent     = kInputPanel + @"Content\";
		const string kElements    = kInputPanel + @"Elements\";
		const string kGroupHeader = kElements + @"GroupHeader\";
		const string kButton      = kElements + @"Buttons\";
		const string kCheckBox    = kElements + @"CheckBox\";
		const string kCheckBoxBox = kCheckBox + @"Box\";
		const string kCheckBoxMark = kCheckBox + @"Mark\";
		const string kEditBox     = kElements + @"EditBox\";
		const string kTextBox     = kElements + @"TextBox\";
		const string kProgressBar = kElements + @"ProgressBar\";
		const string kTrackBar    = kElements + @"TrackBar\";
		const string kNavigator   = kElements + @"DataNavigator\";
		const string kMisc        = kElements + @"Miscellaneous\";
		const string kDropDowns   = kInputPanel + @"DropDowns\";
		const string kDropMenu    = kDropDowns  + @"MenuHeader\";
		const string kDropMenuItem = kDropDowns + @"MenuItems\";
		const string kDropMenuCheck = kDropDowns + @"MenuCheck\";
		const string kDropSubmenu = kDropDowns  + @"SubmenuArrow\";
		const string kDropButtonBox = kDropDowns + @"ButtonBox\";
		const string kDropDeck    = kDropDowns  + @"Calendar\";
		const string kDropDeckHeader = kDropDeck + @"Header\";
		const string kDropMisc    = kDropDowns  + @"Miscellaneous\";
		const string kScroll      = kInputPanel + @"ScrollBars\";
		const string kScrollButton = kScroll    + @"Buttons\";
		const string kScrollThumb = kScroll     + @"Thumb\";
		const string kTooltips    = kInputPanel + @"Tooltips\"; // NOXLATE
		const string kTooltipStyle = kTooltips + @"TooltipStyle\";

		/// <summary>
		/// WM_CONTEXTMENU is intercepted in WndProc; WM_NCACTIVATE is sent to the owning form after
		/// a tooltip link click.
		/// </summary>
		private const int WM_CONTEXTMENU = 0x007B;
		private const int WM_NCACTIVATE = 0x0086;

		/// <summary>
		/// Backing values for ErrorFrameColor and ErrorFrameThickness; Load, Save and the Reset and
		/// ShouldSerialize methods treat AccentRed and 2 as the defaults.
		/// </summary>
		internal Color errorFrameColorValue = global::StyleHost.AccentRed;
		internal int errorFrameThicknessValue = 2;
		/// <summary>
		/// Font zoom set by UpdateFontZoom and passed to the tooltip font lookup; 1 means no zoom.
		/// </summary>
		private float _zoom = 1;
		/// <summary>
		/// Design scale factor used by Zoom and Unzoom; DesignScaleFactor accepts only values in
		/// [1, 10.1), and ScaleControl clamps it to at least 1.
		/// </summary>
		private float _designScaleFactor = 1;
		/// <summary>
		/// Themed data-navigator images; ApplyThemePalette fills them, ThemeChanged clears them,
		/// and Dispose disposes them.
		/// </summary>
		private readonly ImageSet _navigatorGlyphs = new ImageSet();

		#region Ctors
		/// <summary>
		/// Initializes a new instance of the <see cref="BrataRel"/> class.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public BrataRel()
		{
			// Licence validation runs before any state is built.
			C1.Util.Licensing.ProviderInfo.Validate(typeof(BrataRel), this);
			InternalConstructor();
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		public BrataRel(string runtimeKey)
		{
			// Validates against the calling assembly and the runtime key before building state.
			C1.Util.Licensing.ProviderInfo.Validate(typeof(BrataRel), this, System.Reflection.Assembly.GetCallingAssembly(), runtimeKey);
			InternalConstructor();
		}

		/// <summary>
		/// Constructor body
		/// </summary>
		private void InternalConstructor()
		{
			// _loading stays true for the whole body, so RefreshLayout, which checks IsUpdating,
			// does nothing until the constructor finishes.
			_loading = true;
			// The root element is created first and assigned to Element because most property
			// accessors forward to it.
			_panel = new XInputPanel(this);
			Element = _panel;

			_items = new InputComponentCollection(this);
			_binding = new DataSourceBinder(this);

			// Opaque painting stays on until a translucent BackColor turns it off in
			// OnBackColorChanged.
			SetStyle(ControlStyles.Opaque, true);

			_styleChanged = true;
			_visualStyle = new AmbientValue<VisualStyle>(this, "VisualStyle", VisualStyle.System); // NOXLATE
			// Static flag shared by all InputStyle users; RefreshLayout refreshes it again on
			// every run.
			C1.Win.BrataRel.InputStyle.IsWin11 = this.IsStyleFlagSet;

			// The base padding is emptied and the panel's own padding is kept in _padding, which
			// the new Padding property exposes.
			base.Padding = Padding.Empty;
			_padding = global::InputPanelDefaults.DefaultPadding;
			_childSpacing = new Size(4, 2);
			_groupIndent = 8;

			_mouseWheelEdit = true;
			// Base scroll bars are turned off; from here on ScrollBars forwards to the root
			// element.
			base.ScrollBars = ScrollBars.None;

			AutoSizeElement = AutoSizeElement.Both;

			ShowToolTips = true;
			// Tooltip settings wrap the inner tooltip with the current font; ResubscribeTooltip
			// moves the link handler to a replacement tooltip.
			_toolTipSettings = new ToolTipSettings(InnerTooltip, Font);
			InnerTooltip.LinkClicked += _innerTooltip_LinkClicked;

			// BorderStyle stays None, because the public BorderStyle setter ignores values; the
			// border comes from BorderThickness and BorderColor.
			base.BorderStyle = BorderStyle.None;
			HandleElementFocus = true;
			_loading = false;
		}

		/// <summary>
		/// Moves the LinkClicked handler when the tooltip in use is replaced, so link clicks keep
		/// reaching OnToolTipLinkClicked.
		/// </summary>
		protected override void ResubscribeTooltip(C1SuperTooltipBase oldTooltip, C1SuperTooltipBase newTooltip)
		{
			oldTooltip.LinkClicked -= _innerTooltip_LinkClicked;
			newTooltip.LinkClicked += _innerTooltip_LinkClicked;
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			// _disposing is raised before the items are cleared, so IsUpdating and IsInitializing
			// are true and the mouse handlers return early during teardown.
			if (disposing)
			{
				_disposing = true;
				_items.Clear(true);
			}

			// The root element is released only after base disposal, so base code running during
			// disposal still finds _panel.
			base.Dispose(disposing);

			if (disposing)
			{
				if (_panel != null)
				{
					_panel.DisposeBrushes();
					_panel = null;
				}

				// Unsubscribes from the style, disposing it only when ThemeChanged created it,
				// then disposes the navigator images.
				DisposeStyle();
				NavigatorGlyphs.Dispose();
			}
		}

		#endregion

		#region ISupportInitialize

		/// <summary>
		/// Marks the control as loading so designer-generated property assignments do not trigger
		/// layout.
		/// </summary>
		void ISupportInitialize.BeginInit()
		{
			_loading = true;
		}

		void ISupportInitialize.EndInit()
		{
			// The flag is cleared before elements are rebuilt so the following RefreshLayout can
			// run, unless a BeginUpdate is still open.
			_loading = false;
			_items.UpdateElements();
			_items.ResetElements();
			RefreshLayout();
		}

		#endregion

		#region IInputComponent

		/// <summary>
		/// Reports the loading or disposing state to code that works through the interface.
		/// </summary>
		bool IInputComponent.Initializing
		{
			get { return this.IsInitializing; }
		}

		InputComponentCollection IInputComponent.GetComponents()
		{
			return _items;
		}

		ElementList IInputComponent.GetElements()
		{
			// Returns the elements of the content panel, not the children of the root element
			// itself.
			return ((Element)_panel.ContentPanel).Children;
		}

		NewItemType[] IInputComponent.GetEditorNewItemTypes()
		{
			// Item types offered by the collection editor; GetDefaultNewTypeIndex returns 0, so
			// InputGroupHeader is the default choice.
			return new[]
			{
				NewItemType.InputGroupHeader,
				NewItemType.InputButton,
				NewItemType.InputCheckBox,
				NewItemType.InputComboBox,
				NewItemType.InputDataNavigator,
				NewItemType.InputDatePicker,
				NewItemType.InputImage,
				NewItemType.InputLabel,
				NewItemType.InputHtmlLabel,
				NewItemType.InputMaskedTextBox,
				NewItemType.InputMenu,
				NewItemType.InputNumericBox,
				NewItemType.InputProgressBar,
				NewItemType.InputRadioButton,
				NewItemType.InputSeparator,
				NewItemType.InputSplitButton,
				NewItemType.InputTextBox,
				NewItemType.InputTimePicker,
				NewItemType.InputTrackBar,
				NewItemType.InputControlHost,
				NewItemType.InputFlowPanel,
				NewItemType.InputGridPanel,
			};
		}

		int IInputComponent.GetDefaultNewTypeIndex()
		{
			return 0;
		}

		string IInputComponent.GetEditorCaption()
		{
			return DesignStrings.Misc.PanelCollectionEditor;
		}

		IContainer IInputComponent.Container
		{
			get { return Container; }
		}

		#endregion

		#region Serialization

		/// <summary>
		/// Loads from a file; the XmlResolver is cleared so external resources referenced by the
		/// XML are not resolved.
		/// </summary>
		public void Load(string fileName)
		{
			XmlDocument doc = new XmlDocument();
			doc.XmlResolver = null;
			doc.Load(fileName);
			Load(doc);
		}

		public void Load(Stream stream)
		{
			XmlDocument doc = new XmlDocument();
			doc.XmlResolver = null;
			doc.Load(stream);
			Load(doc);
		}

		/// <summary>
		/// Replaces the panel's content with an inputPanel XML element. Existing items are removed,
		/// panel attributes are read with defaults when absent, and child elements then become
		/// items or tooltip settings.
		/// </summary>
		public void Load(XmlDocument doc)
		{
			// SelectSingleNode with a bare name on the document matches only a document element
			// named inputPanel.
			XmlNode node = doc.SelectSingleNode("inputPanel"); // NOXLATE
			if (node == null) // none of XmlElements passed
				throw new XmlException(Strings.NoInputPanelInXML);

			Exception exception = null;
			DesignerTransaction trans = null;

			// Drawing and layout stay suspended for the whole load; EndUpdate runs even when
			// reading throws, and the exception is rethrown afterwards.
			BeginUpdate();

			ISite site = Site;
			if (site != null)
			{
				IDesignerHost host = site.GetService(typeof(IDesignerHost)) as IDesignerHost;
				if (host != null)
				{
					// At design time the load is wrapped in a designer transaction so it is undone
					// as one step; the transaction is cancelled on failure.
					trans = host.CreateTransaction(string.Format(
						DesignStrings.Misc.LoadXFromXML, site.Name));
				}
			}

			try
			{
				// In the designer, sited items are removed through the change service; otherwise
				// the collection is cleared directly.
				if (DesignMode)
					PurgeItemsAtDesignTime(true);
				else
					_items.Clear(true);

				// Each attribute falls back to its Reset method or default when missing, so a
				// loaded panel does not keep values from its previous content.
				string str = XmlUtil.Read(node, "visualStyle", string.Empty); // NOXLATE
				if (str.Length > 0)
				{
					VisualStyle = (VisualStyle)Enum.Parse(typeof(VisualStyle), str);
				}
				else
				{
					ResetVisualStyle();
				}

				str = XmlUtil.Read(node, "font", string.Empty); // NOXLATE
				if (str.Length > 0)
				{
					TypeConverter fontConv = TypeDescriptor.GetConverter(typeof(Font));
					Font = (Font)fontConv.ConvertFromString(null, CultureInfo.InvariantCulture, str);
				}
				else
					ResetFont();

				str = XmlUtil.Read(node, "cursor", string.Empty); // NOXLATE
				if (str.Length > 0)
				{
					TypeConverter fontConv = TypeDescriptor.GetConverter(typeof(Cursor));
					Cursor = (Cursor)fontConv.ConvertFromString(null, CultureInfo.InvariantCulture, str);
				}
				else
					ResetCursor();

				// The 0x attribute holds hexadecimal ARGB, as Save writes it; the plain attribute
				// is decimal. For example, FF0000FF parses to -16776961, which is opaque blue.
				str = XmlUtil.Read(node, "backColor0x", string.Empty); // NOXLATE
				if (str.Length > 0)
				{
					BackColor = Color.FromArgb(int.Parse(str, NumberStyles.AllowHexSpecifier));
				}
				else
				{
					str = XmlUtil.Read(node, "backColor", string.Empty); // NOXLATE
					if (str.Length > 0)
						BackColor = Color.FromArgb(int.Parse(str));
					else
						ResetBackColor();
				}

				str = XmlUtil.Read(node, "foreColor0x", string.Empty); // NOXLATE
				if (str.Length > 0)
				{
					ForeColor = Color.FromArgb(int.Parse(str, NumberStyles.AllowHexSpecifier));
				}
				else
				{
					str = XmlUtil.Read(node, "foreColor", string.Empty); // NOXLATE
					if (str.Length > 0)
						ForeColor = Color.FromArgb(int.Parse(str));
					else
						ResetForeColor();
				}

				BackgroundImage = XmlUtil.ReadImage(node, "backgroundImage"); // NOXLATE

				str = XmlUtil.Read(node, "backgroundImageLayout", string.Empty); // NOXLATE
				if (str.Length > 0)
				{
					BackgroundImageLayout = (ImageLayout)Enum.Parse(typeof(ImageLayout), str);
				}
				else
				{
					// Tile is the default, matching Save, which writes the layout only when it
					// differs from Tile.
					BackgroundImageLayout = ImageLayout.Tile;
				}

				BorderThickness = XmlUtil.Read(node, "borderThickness", 0); // NOXLATE
				
				// Border color defaults to SeparatorGray; a hex attribute takes precedence over
				// the decimal one.
				int color = global::StyleHost.SeparatorGray.ToArgb();
				str = XmlUtil.Read(node, "borderColor0x", string.Empty); // NOXLATE
				if (str.Length > 0)
				{
					color = int.Parse(str, NumberStyles.AllowHexSpecifier);
				}
				else
				{
					color = XmlUtil.Read(node, "borderColor", color); // NOXLATE
				}
				BorderColor = Color.FromArgb(color);

				int def = 2; // default error frame thickness
				ErrorFrameThickness = XmlUtil.Read(node, "errorFrameThickness", def); // NOXLATE

				color = global::StyleHost.AccentRed.ToArgb();
				str = XmlUtil.Read(node, "errorFrameColor0x", string.Empty); // NOXLATE
				if (str.Length > 0)
				{
					color = int.Parse(str, NumberStyles.AllowHexSpecifier);
				}
				else
				{
					color = XmlUtil.Read(node, "errorFrameColor", color); // NOXLATE
				}
				ErrorFrameColor = Color.FromArgb(color);

				TypeConverter sizeConv = TypeDescriptor.GetConverter(typeof(Size));
				// Spacing is stored as text in the invariant Size format; the default "4, 2"
				// matches the constructor.
				str = XmlUtil.Read(node, "childSpacing", "4, 2"); // NOXLATE
				ChildSpacing = (Size)sizeConv.ConvertFromString(null, CultureInfo.InvariantCulture, str);

				def = 8;
				GroupIndent = XmlUtil.Read(node, "groupIndent", def); // NOXLATE

				str = XmlUtil.Read(node, "padding", string.Empty); // NOXLATE
				if (str.Length > 0)
				{
					TypeConverter paddingConv = TypeDescriptor.GetConverter(typeof(Padding));
					Padding = (Padding)paddingConv.ConvertFromString(null, CultureInfo.InvariantCulture, str);
				}
				else
					ResetPadding();

				ForceScrollBars = XmlUtil.Read(node, "forceScrollBars", false); // NOXLATE

				SmoothScrolling = XmlUtil.Read(node, "smoothScrolling", false); // NOXLATE

				MouseWheelEdit = XmlUtil.Read(node, "mouseWheelEdit", true); // NOXLATE

				// Only element children are processed, in document order, so item order in the
				// collection follows the XML.
				foreach (XmlNode child in node.ChildNodes)
				{
					if (child.NodeType == XmlNodeType.Element)
					{
						if (child.Name == "toolTipSettings") // NOXLATE
						{
							// toolTipSettings is a reserved element name; every other element is
							// handed to InputComponent.Create.
							_toolTipSettings.Load(child);
						}
						else
						{
							InputComponent iComp = InputComponent.Create(child, this);
							// The component is added before its Load call, so it is attached to
							// this panel while it reads its own content.
							_items.Add(iComp);
							iComp.Load(child); // to resolve references to elements
						}
					}
				}

				// ReadOnly is applied after the items exist; while not loading, a change resets
				// every item's elements.
				ReadOnly = XmlUtil.Read(node, "readOnly", false); // NOXLATE

				// fire "components deserialized" event on each component
				PerformOnItemDeserialized(_items);

				// The panel-level event fires after every per-item event.
				OnInputPanelDeserialized(EventArgs.Empty);

				if (trans != null)
					trans.Commit();
			}
			catch (Exception e)
			{
				exception = e;
				if (trans != null)
					trans.Cancel();
			}
			// EndUpdate sits outside the try so the update counter is balanced on both paths; it
			// also runs RefreshLayout.
			EndUpdate();

			// A failure is rethrown only after drawing has resumed; RefreshComponentsIfVisible
			// runs only for a successful load.
			if (exception != null)
				throw exception;

			RefreshComponentsIfVisible();
		}

		/// <summary>
		/// Walks the tree depth-first in post-order, so a component's nested components raise
		/// ItemDeserialized before the component itself; a group with two children raises child 1,
		/// child 2, then the group. A null collection ends the recursion.
		/// </summary>
		private void PerformOnItemDeserialized(InputComponentCollection components)
		{
			if (components != null)
			{
				for (int i = 0; i < components.Count; i++)
				{
					InputComponent ic = components[i];
					PerformOnItemDeserialized(ic.GetComponents());
					OnItemDeserialized(new ItemDeserializedEventArgs(ic));
				}
			}
		}

		/// <summary>
		/// Saves as indented UTF-8 XML.
		/// </summary>
		public void Save(string fileName)
		{
			Save(fileName, Encoding.UTF8);
		}

		public void Save(string fileName, Encoding encoding)
		{
			// The writer is closed in finally even when Save throws, which releases the file.
			XmlWriter writer = null;
			try
			{
				XmlWriterSettings settings = new XmlWriterSettings();
				settings.Encoding = encoding;
				settings.Indent = true;
				writer = XmlWriter.Create(fileName, settings);
				Save(writer);
				writer.Flush();
			}
			finally
			{
				if (writer != null)
					writer.Close();
			}
		}

		/// <summary>
		/// Because the writer is created over the stream with CloseOutput left false, closing the
		/// writer leaves the stream open.
		/// </summary>
		public void Save(Stream stream)
		{
			Save(stream, Encoding.UTF8);
		}

		public void Save(Stream stream, Encoding encoding)
		{
			XmlWriter writer = null;
			try
			{
				XmlWriterSettings settings = new XmlWriterSettings();
				settings.Encoding = encoding;
				settings.Indent = true;
				writer = XmlWriter.Create(stream, settings);
				Save(writer);
				writer.Flush();
			}
			finally
			{
				if (writer != null)
					writer.Close();
			}
		}

		/// <summary>
		/// Writes one inputPanel element whose attributes appear only for non-default values;
		/// attribute names and defaults must stay in step with Load.
		/// </summary>
		public void Save(XmlWriter writer)
		{
			writer.WriteStartElement("inputPanel"); // NOXLATE

			if (ShouldSerializeVisualStyle())
			{
				writer.WriteAttributeString("visualStyle", VisualStyle.ToString()); // NOXLATE
			}

			// ShouldSerializeFont and ShouldSerializeCursor are found by reflection as non-public
			// instance methods; if the lookup fails, the value is not written.
			MethodInfo mi = this.GetType().GetMethod("ShouldSerializeFont", BindingFlags.Instance | BindingFlags.NonPublic); // NOXLATE
			string str;
			if (mi != null && (bool)mi.Invoke(this, null))
			{
				TypeConverter conv = TypeDescriptor.GetConverter(typeof(Font));
				str = conv.ConvertToString(null, CultureInfo.InvariantCulture, Font);
				writer.WriteAttributeString("font", str); // NOXLATE
			}

			mi = this.GetType().GetMethod("ShouldSerializeCursor", BindingFlags.Instance | BindingFlags.NonPublic);
			if (mi != null && (bool)mi.Invoke(this, null))
			{
				TypeConverter conv = TypeDescriptor.GetConverter(typeof(Cursor));
				str = conv.ConvertToString(null, CultureInfo.InvariantCulture, Cursor);
				writer.WriteAttributeString("cursor", str); // NOXLATE
			}

			if (ShouldSerializeBackColor())
			{
				//using 0x notation for colors does not affect backward compatibility because
				//previously used an integer value will be read behind this notation with int.Parse(,NumberStyles.AllowHexSpecifier)
				writer.WriteAttributeString("backColor0x", BackColor.ToArgb().ToString("X8")); // NOXLATE
			}

			if (ShouldSerializeForeColor())
			{
				writer.WriteAttributeString("foreColor0x", ForeColor.ToArgb().ToString("X8")); // NOXLATE
			}

			if (BackgroundImage != null)
			{
				XmlUtil.WriteImage(writer, "backgroundImage", BackgroundImage); // NOXLATE
			}

			if (BackgroundImageLayout != ImageLayout.Tile)
			{
				writer.WriteAttributeString("backgroundImageLayout", BackgroundImageLayout.ToString()); // NOXLATE
			}

			// common properties that we don't need to serialize if they contain default values
			XmlUtil.Write(writer, "borderThickness", BorderThickness, 0); // NOXLATE

			// Compared against the same defaults Load uses, so a default value is omitted and then
			// restored on load.
			if (BorderColor != global::StyleHost.SeparatorGray)
			{
				writer.WriteAttributeString("borderColor0x", BorderColor.ToArgb().ToString("X8")); // NOXLATE
			}

			int thickness = 2;
			XmlUtil.Write(writer, "errorFrameThickness", ErrorFrameThickness, thickness); // NOXLATE

			if (ErrorFrameColor != global::StyleHost.AccentRed)
			{
				writer.WriteAttributeString("errorFrameColor0x", ErrorFrameColor.ToArgb().ToString("X8")); // NOXLATE
			}

			// Converted to the invariant text form so it compares equal to the default "4, 2" when
			// unchanged.
			str = TypeDescriptor.GetConverter(typeof(Size)).ConvertToString(null, CultureInfo.InvariantCulture, ChildSpacing);
			XmlUtil.Write(writer, "childSpacing", str, "4, 2"); // NOXLATE

			thickness = 8;
			XmlUtil.Write(writer, "groupIndent", GroupIndent, thickness); // NOXLATE

			if (ShouldSerializePadding())
			{
				str = TypeDescriptor.GetConverter(typeof(Padding)).ConvertToString(null, CultureInfo.InvariantCulture, Padding);
				writer.WriteAttributeString("padding", str); // NOXLATE
			}

			XmlUtil.Write(writer, "forceScrollBars", ForceScrollBars, false); // NOXLATE

			XmlUtil.Write(writer, "smoothScrolling", SmoothScrolling, false); // NOXLATE

			XmlUtil.Write(writer, "mouseWheelEdit", MouseWheelEdit, true); // NOXLATE

			XmlUtil.Write(writer, "readOnly", ReadOnly, false); // NOXLATE

			// Tooltip settings are written before the items; Load recognizes them by element name,
			// so their position does not matter when reading.
			_toolTipSettings.Save(writer);

			foreach (InputComponent iComp in _items)
				iComp.Save(writer);

			writer.WriteEndElement();
		}
		#endregion Serialization

		internal ImageSet NavigatorGlyphs
		{
			get { return _navigatorGlyphs; }
		}

		#region Properties

		/// <summary>Gets or sets a value indicating whether the size of the control automatically adjusts.</summary>
		[C1Category("Behavior")]
		[C1Description("BrataRel.AutoSize", "Indicates whether the size of the control automatically adjusts.")]
		[DefaultValue(false)]
		[Browsable(true)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		[EditorBrowsable(EditorBrowsableState.Always)]
		public override bool AutoSize
		{
			// Turning AutoSize on recomputes the size from content at once; turning it off keeps
			// the current size.
			get { return base.AutoSize; }
			set
			{
				if (base.AutoSize != value)
				{
					base.AutoSize = value;
					if (value)
						Size = GetAutoSize(Size.Width, Size.Height);
					OnAutoSizeChanged(EventArgs.Empty);
				}
			}
		}

		/// <summary>Gets or sets which scroll bars should appear on the panel.</summary>
		[C1Category("Appearance")]
		[C1Description("BrataRel.ScrollBars", "Gets or sets which scroll bars should appear on the BrataRel.")]
		[Browsable(true)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		public override ScrollBars ScrollBars
		{
			// Before the root element exists, or after disposal, the base storage is used.
			get
			{
				if (_panel == null)
					return base.ScrollBars;
				return _panel.ScrollBars;
			}
			set
			{
				if (_panel == null)
				{
					base.ScrollBars = value;
					return;
				}
				_panel.ScrollBars = value;
			}
		}

		/// <summary>Gets or sets the visual style of the panel.</summary>
		[C1Category("Appearance")]
		[C1Description("BrataRel.VisualStyle", "The visual style of the input panel control.")]
		public VisualStyle VisualStyle
		{
			get { return _visualStyle.GetValue(); }
			// Storing the value and then syncing pushes it straight to the root element's Theme.
			set
			{
				_visualStyle.SetValue(value);
				SyncVisualStyle();
			}
		}

		/// <summary>
		/// True only when a value was set on this control rather than inherited.
		/// </summary>
		protected bool ShouldSerializeVisualStyle()
		{
			return _visualStyle.HasValue();
		}

		/// <summary>Resets the visual style to its default value.</summary>
		public void ResetVisualStyle()
		{
			_visualStyle.ResetValue();
			SyncVisualStyle();
		}

		/// <summary>
		/// Runs when the inherited value changes; ignored during disposal.
		/// </summary>
		protected void OnAmbientChangedVisualStyle()
		{
			if (!_disposing)
				SyncVisualStyle();
		}

		/// <summary>Gets or sets the style settings used to draw the panel.</summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public InputStyle InputStyle
		{
			// The first read subscribes to the shared InputStyle.Instance; this control never
			// disposes that instance, because IsInputStyleDisposable stays false for it.
			get
			{
				if (_style == null)
				{
					_style = C1.Win.BrataRel.InputStyle.Instance;
					_style.StyleChanged += OnInputStyleChanged;
				}
				return _style;
			}
			set
			{
				// Replacing the style detaches and possibly disposes the old one, then runs the
				// change handler once for the new value, including null.
				if (_style != value)
				{
					DisposeStyle();
					_style = value;
					if (value != null)
						_style.StyleChanged += OnInputStyleChanged;
					OnInputStyleChanged(this, EventArgs.Empty);
				}
			}
		}

		/// <summary>
		/// Marks the theme dirty; relayout happens only when the root element uses the simple
		/// style.
		/// </summary>
		private void OnInputStyleChanged(object sender, EventArgs e)
		{
			_styleChanged = true;
			if (_panel.UsesSimpleStyle)
			{
				InputUtil.SetElementDirty(_panel);
				RefreshLayout();
			}
		}

		/// <summary>Gets or sets the background color of the panel.</summary>
		public override Color BackColor
		{
			// Colors live on the root element: BackColor is PanelBackColor and ForeColor is
			// OuterBorderColor. Color.Empty means unset.
			get { return _panel.PanelBackColor; }
			set { _panel.PanelBackColor = value; }
		}

		protected bool ShouldSerializeBackColor()
		{
			// Empty means unset, so only explicit colors are serialized.
			return !BackColor.IsEmpty;
		}

		/// <summary>Resets the background color to its default value.</summary>
		public override void ResetBackColor()
		{
			BackColor = Color.Empty;
		}

		/// <summary>Gets or sets the foreground color of the panel.</summary>
		public override Color ForeColor
		{
			get { return _panel.OuterBorderColor; }
			set { _panel.OuterBorderColor = value; }
		}

		protected bool ShouldSerializeForeColor()
		{
			return !ForeColor.IsEmpty;
		}

		/// <summary>Resets the foreground color to its default value.</summary>
		public override void ResetForeColor()
		{
			ForeColor = Color.Empty;
		}

		/// <summary>Gets or sets the background image of the panel.</summary>
		public override Image BackgroundImage
		{
			get { return _panel.BackImage; }
			set { _panel.BackImage = value; }
		}

		/// <summary>Gets or sets the layout of the background image.</summary>
		public override ImageLayout BackgroundImageLayout
		{
			get { return _panel.BackImageLayout; }
			set { _panel.BackImageLayout = value; }
		}

		/// <summary>Gets or sets the thickness of the border.</summary>
		[C1Category("Appearance")]
		[C1Description("BrataRel.BorderThickness", "The thickness of the border.")]
		[DefaultValue(0)]
		[Localizable(true)]
		public int BorderThickness
		{
			// Border width lives on the root element; with 0, OnPaint draws a dashed outline in
			// the designer.
			get { return _panel.BorderWidth; }
			set { _panel.BorderWidth = value; }
		}

		/// <summary>Gets or sets the color of the border.</summary>
		[C1Category("Appearance")]
		[C1Description("BrataRel.BorderColor", "The color of the border.")]
		[Browsable(true)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		public override Color BorderColor
		{
			get
			{
				if (_panel == null)
					return base.BorderColor;
				return _panel.PanelBorderColor;
			}
			set
			{
				if (_panel == null)
				{
					base.BorderColor = value;
					return;
				}
				_panel.PanelBorderColor = value;
			}
		}

		protected bool ShouldSerializeBorderColor()
		{
			return BorderColor != global::StyleHost.SeparatorGray;
		}

		protected void ResetBorderColor()
		{
			BorderColor = global::StyleHost.SeparatorGray;
		}

		/// <summary>Gets or sets the frame thickness for invalid input visual alert.</summary>
		[C1Category("Appearance")]
		[C1Description("BrataRel.ErrorFrameThickness", "The frame thickness for invalid input visual alert.")]
		[DefaultValue(2)]
		[Localizable(true)]
		public int ErrorFrameThickness
		{
			get { return errorFrameThicknessValue; }
			set
			{
				// Only a real change marks the root element dirty.
				if (errorFrameThicknessValue != value)
				{
					errorFrameThicknessValue = value;
					((Element)_panel).SetDirty();
				}
			}
		}

		/// <summary>Gets or sets the color that is used for invalid input visual alert.</summary>
		[C1Category("Appearance")]
		[C1Description("BrataRel.ErrorFrameColor", "The color that is used for invalid input visual alert.")]
		public Color ErrorFrameColor
		{
			get { return errorFrameColorValue; }
			set
			{
				if (errorFrameColorValue != value)
				{
					errorFrameColorValue = value;
					((Element)_panel).SetDirty();
				}
			}
		}

		protected bool ShouldSerializeErrorFrameColor()
		{
			return ErrorFrameColor != global::StyleHost.AccentRed;
		}

		protected void ResetErrorFrameColor()
		{
			ErrorFrameColor = global::StyleHost.AccentRed;
		}

		/// <summary>Gets or sets the ImageList to get the images to display on the panel.</summary>
		[C1Category("Appearance")]
		[C1Description("BrataRel.ImageList", "The ImageList to get the images to display on the input panel.")]
		[RefreshProperties(RefreshProperties.Repaint)]
		[DefaultValue(null)]
		public ImageList ImageList
		{
			// Handlers are created fresh on each set, but removal still works because delegates
			// with the same target and method compare equal.
			get { return _imageList; }
			set
			{
				if (_imageList != value)
				{
					EventHandler recreateHandler = new EventHandler(OnImageListRecreateHandle);
					EventHandler disposedHandler = new EventHandler(OnImageListDisposed);
					if (_imageList != null)
					{
						_imageList.RecreateHandle -= recreateHandler;
						_imageList.Disposed -= disposedHandler;
					}
					_imageList = value;
					if (value != null)
					{
						value.RecreateHandle += recreateHandler;
						value.Disposed += disposedHandler;
					}
					// A new list, or recreation of its handle, triggers RefreshLayout; when the
					// list is disposed, OnImageListDisposed drops the reference.
					RefreshLayout();
				}
			}
		}

		/// <summary>Gets or sets the spacing between input components.</summary>
		[C1Category("Layout")]
		[C1Description("BrataRel.ChildSpacing", "The spacing between input components.")]
		[DefaultValue(typeof(Size), "4, 2")]
		[Localizable(true)]
		public Size ChildSpacing
		{
			get { return _childSpacing; }
			set
			{
				if (value != ChildSpacing)
				{
					_childSpacing = value;
					RefreshLayout();
				}
			}
		}

		/// <summary>Gets or sets the indentation before input components within a group.</summary>
		[C1Category("Layout")]
		[C1Description("BrataRel.GroupIndent", "The indentation before input components within a group.")]
		[DefaultValue(8)]
		[Localizable(true)]
		public int GroupIndent
		{
			get { return _groupIndent; }
			set
			{
				// Unlike ChildSpacing, a change here only marks the root element dirty instead of
				// calling RefreshLayout.
				if (value != _groupIndent)
				{
					_groupIndent = value;
					((Element)_panel).SetDirty();
				}
			}
		}

		/// <summary>Gets or sets the interior spacing of the panel.</summary>
		[C1Category("Layout")]
		[C1Description("BrataRel.Padding", "The interiour spacing of the input panel.")]
		[Localizable(true)]
		public new Padding Padding
		{
			// Hides Control.Padding; the value lives in _padding while the base padding stays
			// empty.
			get { return _padding; }
			set
			{
				if (_padding != value)
				{
					_padding = value;
					// OnPaddingChanged runs RefreshLayout.
					OnPaddingChanged(EventArgs.Empty);
				}
			}
		}

		protected bool ShouldSerializePadding()
		{
			// The default comes from InputPanelDefaults.DefaultPadding, the same value the
			// constructor sets.
			return Padding != global::InputPanelDefaults.DefaultPadding;
		}

		protected void ResetPadding()
		{
			Padding = global::InputPanelDefaults.DefaultPadding;
		}

		/// <summary>Gets or sets whether the scroll bars remain visible even if they are not needed.</summary>
		[C1Category("Behavior")]
		[C1Description("BrataRel.ForceScrollBars", "Indicates whether the scrollbars should remain visible even if they are not needed.")]
		[DefaultValue(false)]
		public bool ForceScrollBars
		{
			get { return _panel.ForceScrollBars; }
			set { _panel.ForceScrollBars = value; }
		}

		/// <summary>Gets or sets whether the panel scrolls smoothly.</summary>
		[C1Category("Behavior")]
		[C1Description("BrataRel.SmoothScrolling", "Indicates whether to scroll the panel smoothly.")]
		[DefaultValue(false)]
		public bool SmoothScrolling
		{
			get { return _panel.ScrollablePanel.SmoothScrolling; }
			set { _panel.ScrollablePanel.SmoothScrolling = value; }
		}

		/// <summary>Gets or sets the scroll position of the panel.</summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public Point ScrollPosition
		{
			get { return _panel.ScrollablePanel.ScrollPosition; }
			set { _panel.ScrollablePanel.ScrollPosition = value; }
		}

		/// <summary>Gets or sets whether a user can change data values in the input components using the mouse wheel.</summary>
		[C1Category("Behavior")]
		[C1Description("BrataRel.MouseWheelEdit", "Indicates whether a user can change data values in the input components using the mouse wheel.")]
		[DefaultValue(true)]
		public bool MouseWheelEdit
		{
			get { return _mouseWheelEdit; }
			set { _mouseWheelEdit = value; }
		}

		/// <summary>Gets or sets whether the panel operates in the read-only mode.</summary>
		[C1Category("Behavior")]
		[C1Description("BrataRel.ReadOnly", "Indicates whether the panel operates in the read-only mode.")]
		[DefaultValue(false)]
		public bool ReadOnly
		{
			get { return _readOnly; }
			set
			{
				// Item elements are reset only outside loading; EndInit resets them anyway.
				if (_readOnly != value)
				{
					_readOnly = value;
					if (!_loading)
						_items.ResetElements();
				}
			}
		}

		/// <summary>Gets the properties of the built-in tooltip.</summary>
		[C1Category("Behavior")]
		[C1Description("BrataRel.ToolTipSettings", "Properties of the built-in tooltip.")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public ToolTipSettings ToolTipSettings
		{
			get { return _toolTipSettings; }
		}

		protected bool ShouldSerializeToolTipSettings()
		{
			return InputUtil.ShouldSerializeObject(_toolTipSettings);
		}

		/// <summary>Gets or sets the text rendering hint.</summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public override System.Drawing.Text.TextRenderingHint TextRenderingHint
		{
			get { return base.TextRenderingHint; }
			set { base.TextRenderingHint = value; }
		}

		/// <summary>Gets the collection of input components on this panel.</summary>
		[C1Category("Behavior")]
		[C1Description("BrataRel.Items", "Collection of input components on this panel.")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public InputComponentCollection Items
		{
			get { return _items; }
		}

		protected bool ShouldSerializeItems()
		{
			return _items.Count > 0;
		}

		/// <summary>Gets or sets the specific list in a DataSource object that the panel should display.</summary>
		[C1Category("Data")]
		[C1Description("BrataRel.DataMember", "The specific list in a DataSource object that the panel should display.")]
		[DefaultValue("")]
		[Editor("System.Windows.Forms.Design.DataMemberListEditor, System.Design", typeof(UITypeEditor))]
		public string DataMember
		{
			get { return _binding.DataMember; }
			set { _binding.DataMember = value; }
		}

		/// <summary>Gets or sets the data source object for the panel.</summary>
		[C1Category("Data")]
		[C1Description("BrataRel.DataSource", "The data source object for the panel.")]
		[DefaultValue(null)]
		[RefreshProperties(RefreshProperties.Repaint)]
		[AttributeProvider(typeof(IListSource))]
		public object DataSource
		{
			get { return _binding.DataSource; }
			set { _binding.DataSource = value; }
		}

		/// <summary>This property is not used by the panel.</summary>
		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public override BorderStyle BorderStyle
		{
			// The setter ignores values, so the border style stays None as set in the constructor.
			get { return base.BorderStyle; }
			set { }
		}

		/// <summary>Gets or sets the size of the scrollable area.</summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public override Size ScrollSize
		{
			get { return base.ScrollSize; }
			set
			{
				// Ignored until a window handle exists.
				if (IsHandleCreated)
					base.ScrollSize = value;
			}
		}

		/// <summary>This property is not used by the panel.</summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public override bool ScrollTrack
		{
			get { return base.ScrollTrack; }
			set { }
		}

		/// <summary>Gets or sets the text associated with the control.</summary>
		[Bindable(false)]
		public override string Text
		{
			get { return base.Text; }
			set { base.Text = value; }
		}

		#endregion

		#region Overrides

		/// <summary>
		/// Every bounds change passes through GetAutoSize, which replaces the requested size with
		/// the content size when AutoSize is on; SetSizeInternal bypasses this through
		/// _sizeChanging.
		/// </summary>
		protected override void SetBoundsCore(int x, int y, int width, int height, BoundsSpecified specified)
		{
			if (!_sizeChanging)
			{
				Size size = GetAutoSize(width, height);
				width = size.Width;
				height = size.Height;
			}
			base.SetBoundsCore(x, y, width, height, specified);
		}

		protected override bool ScaleChildren
		{
			// Child controls are not scaled by the base scaling; the panel scales through
			// _designScaleFactor instead.
			get { return false; }
		}

		/// <summary>
		/// Cached fonts depend on the control font, so they are cleared before relayout.
		/// </summary>
		protected override void OnFontChanged(EventArgs e)
		{
			base.OnFontChanged(e);
			if (_style != null)
				_style.FontSet.ClearFontCaches();
			ThemeDirty = true;
			RefreshLayout();
		}

		/// <summary>
		/// Multiplies _designScaleFactor by the average of the width and height factors. Starting
		/// at 1 with factors 1.5 and 1.5 gives 1.5; a factor of 0.5 from 1 gives 0.5, which is
		/// clamped back to 1.
		/// </summary>
		protected override void ScaleControl(SizeF factor, BoundsSpecified specified)
		{
			float oldScaleFactor = _designScaleFactor;
			_designScaleFactor *= (factor.Width + factor.Height) / 2f;
			if (_designScaleFactor < 1f)
				_designScaleFactor = 1f;

			// snap to quarter steps when the result is close enough
			float rounded = (float)Math.Round((double)(_designScaleFactor * 4f)) * 0.25f;
			// For example, 1.2500004 times 4 rounds to 5, giving 1.25; the difference is under
			// 1e-5, so the factor becomes exactly 1.25. A factor of 1.3 stays, since 1.25 is 0.05
			// away.
			if (Math.Abs(rounded - _designScaleFactor) < 1e-05f)
				_designScaleFactor = rounded;

			base.ScaleControl(factor, specified);

			// The old factor is at least 1, so the division is safe. The tooltip maximum width
			// follows the same ratio, rounded half up: 300 at ratio 1.5 becomes 450.
			float ratio = _designScaleFactor / oldScaleFactor;
			if (Math.Abs(ratio - 1f) > 1e-05)
			{
				int maximumWidth = _toolTipSettings.MaximumWidth;
				if (maximumWidth > 0)
					_toolTipSettings.MaximumWidth = (int)(maximumWidth * ratio + 0.5f);
				ThemeDirty = true;
				RefreshLayout();
			}
		}

		protected override void OnRightToLeftChanged(EventArgs e)
		{
			base.OnRightToLeftChanged(e);
			RefreshLayout();
		}

		protected override void OnBindingContextChanged(EventArgs e)
		{
			base.OnBindingContextChanged(e);
			// Components without their own binding context are told about the new one; skipped
			// while loading, after disposal, or when the context is null.
			if (!_loading && !IsDisposed)
			{
				if (BindingContext == null)
					return;

				foreach (InputComponent component in _items)
				{
					if (component.LocalBindingContext == null)
						component.OnBindingContextChanged();
				}
			}
		}

		protected override void OnBackColorChanged(EventArgs e)
		{
			// A translucent back color needs the parent painted underneath, so Opaque is turned
			// off; nothing in this class turns it back on.
			if (IsTransparentBackColor())
				SetStyle(ControlStyles.Opaque, false);
			base.OnBackColorChanged(e);
		}

		/// <summary>
		/// Enabled is copied to the root element before the base notification, so the relayout that
		/// follows sees the new state.
		/// </summary>
		protected override void OnEnabledChanged(EventArgs e)
		{
			((Element)_panel).Enabled = Enabled;
			base.OnEnabledChanged(e);
			RefreshLayout();
		}

		protected override void OnVisibleChanged(EventArgs e)
		{
			base.OnVisibleChanged(e);
			RefreshComponentsIfVisible();
		}

		protected override void OnCursorChanged(EventArgs e)
		{
			// Notifications pass to the base only while _suspendCursorChange is set, which happens
			// in the Cursor and Site setters and in OnParentCursorChanged; all others are
			// swallowed.
			if (_suspendCursorChange)
				base.OnCursorChanged(e);
		}

		protected override void OnParentCursorChanged(EventArgs e)
		{
			_suspendCursorChange = true;
			base.OnParentCursorChanged(e);
			_suspendCursorChange = false;
		}

		protected override void OnPaddingChanged(EventArgs e)
		{
			base.OnPaddingChanged(e);
			RefreshLayout();
		}

		// Needed to avoid mouse wheel propagation to next InputPanel control
		protected override void OnMouseWheel(MouseEventArgs e)
		{
			// Skipped while a popup is open or while disposing; otherwise the wheel goes to the
			// focused input element when wheel editing is on and either the panel or the
			// component's tooltip target has focus.
			if (!_disposing && PopupForm.ActivePopup == null)
			{
				XInputElement focused = FocusedElement as XInputElement;
				if (_mouseWheelEdit && focused != null)
				{
					bool hasFocus = Focused;
					if (!hasFocus)
					{
						Control target = focused.InputComponent.ToolTipTarget;
						hasFocus = target != null && target.Focused;
					}
					// When the element handles the wheel, Handled is set and the base handler is
					// skipped; otherwise the base handler runs.
					if (hasFocus && focused.TryHandleMouseDown(e))
					{
						HandledMouseEventArgs handled = e as HandledMouseEventArgs;
						if (handled != null)
							handled.Handled = true;
						return;
					}
				}
				base.OnMouseWheel(e);
			}
		}

		protected override void OnMouseEnter(EventArgs e)
		{
			if (!_disposing)
			{
				// Enter and leave both recompute the component under the pointer, so component
				// enter and leave events stay paired.
				SetMouseOverComponent(GetComponentUnderMouse());
				base.OnMouseEnter(e);
			}
		}

		protected override void OnMouseLeave(EventArgs e)
		{
			if (!_disposing)
			{
				SetMouseOverComponent(GetComponentUnderMouse());
				base.OnMouseLeave(e);
			}
		}

		protected override bool IsMouseInsideXView()
		{
			// The pointer counts as inside when it is over the tooltip window or over this control
			// or any descendant window; the loop climbs parents until it reaches this handle or
			// runs out.
			IntPtr hWnd = Win32.WindowFromPoint(new Win32.POINT(MousePosition));
			if (hWnd != IntPtr.Zero)
			{
				Control control = FromHandle(hWnd);
				if (EffectiveTooltip.IsTooltipWindow(control))
					return true;
			}

			IntPtr handle = Handle;
			while (hWnd != IntPtr.Zero && hWnd != handle)
				hWnd = Win32.GetParent(hWnd);

			return hWnd != IntPtr.Zero;
		}

		protected override void OnMouseDown(MouseEventArgs e)
		{
			base.OnMouseDown(e);
			if (!_disposing)
				HandleMouseDownFor(GetComponentUnderMouse(), e);
		}

		protected override void OnMouseMove(MouseEventArgs e)
		{
			base.OnMouseMove(e);
			if (!_disposing)
				HandleMouseMoveFor(GetComponentUnderMouse(), e);
		}

		protected override void OnMouseUp(MouseEventArgs e)
		{
			if (!IsDisposed)
			{
				base.OnMouseUp(e);
				if (!_disposing)
					HandleMouseUpFor(GetComponentUnderMouse(), e);
			}
		}

		protected override void OnClick(EventArgs e)
		{
			// Mouse capture is released first so the click handlers run without the panel holding
			// the mouse.
			Win32.ReleaseCapture();
			base.OnClick(e);
		}

		protected override void OnDoubleClick(EventArgs e)
		{
			Win32.ReleaseCapture();
			base.OnDoubleClick(e);
			if (!_disposing)
				HandleDoubleClickFor(GetComponentUnderMouse());
		}

		protected override void OnLostFocus(EventArgs e)
		{
			base.OnLostFocus(e);
			// Loss is delivered to the element at once only when no form of the application is
			// active; otherwise _lostFocusPending records it for IsLostFocusPending readers.
			if (!_disposing && FocusedElement != null)
			{
				_lostFocusPending = true;
				if (Form.ActiveForm == null)
				{
					_lostFocusPending = false;
					FocusedElement.OnLostFocus(e);
					// The element's handler may clear FocusedElement, so it is checked again
					// before invalidating.
					if (FocusedElement != null)
						Invalidate(FocusedElement);
				}
			}
		}

		protected override void OnGotFocus(EventArgs e)
		{
			// The pending flag is cleared before base handling only when no element is focused,
			// and again after it.
			if (FocusedElement == null)
				_lostFocusPending = false;
			base.OnGotFocus(e);
			_lostFocusPending = false;
		}

		public override bool IsInputKey(Control ctl, Keys keyData)
		{
			// Tab and Shift+Tab count as input keys while a popup is open, so they reach the popup
			// instead of moving focus.
			if (keyData == Keys.Tab || keyData == (Keys.Shift | Keys.Tab))
			{
				if (PopupForm.ActivePopup != null)
					return true;
			}
			return base.IsInputKey(keyData);
		}

		[SecurityPermission(SecurityAction.LinkDemand, Flags = SecurityPermissionFlag.UnmanagedCode)]
		protected override void WndProc(ref Message m)
		{
			// Context-menu messages are consumed only when a component's handlers set Handled;
			// otherwise default processing runs.
			if (m.Msg == WM_CONTEXTMENU && HandleContextMenu((uint)(int)m.LParam))
				return;
			base.WndProc(ref m);
		}

		protected override void OnPaintBackground(PaintEventArgs pevent)
		{
			// The base background is painted only for translucent colors and never while updates
			// are suspended.
			if (!IsUpdating && IsTransparentBackColor())
				base.OnPaintBackground(pevent);
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			// Nothing is drawn while updates are suspended.
			if (IsUpdating)
				return;

			if (_panel.Theme != VisualStyle)
				SyncVisualStyle();

			base.OnPaint(e);

			// In the designer, a panel with no border gets a dashed outline so its bounds stay
			// visible.
			if (BorderThickness == 0 && DesignMode)
				ControlPaint.DrawBorder(e.Graphics, ClientRectangle, SystemColors.ControlDark, ButtonBorderStyle.Dashed);
		}

		protected override bool ProcessMnemonic(char charCode)
		{
			// Mnemonics are ignored if this control or any ancestor is disabled or hidden.
			for (Control control = this; control != null; control = control.Parent)
			{
				if (!control.Enabled || !control.Visible)
					return false;
			}

			// Only top-level content children are checked, in order; the first one that accepts
			// the character gets ProcessCharPreview, and that result is returned.
			foreach (Element child in _panel.ContentElement.Children)
			{
				XInputElement element = child as XInputElement;
				if (element != null && element.Visible && element.Enabled && element.ProcessCharInput(charCode))
					return element.ProcessCharPreview(charCode);
			}
			return false;
		}

		protected override Element GetNextElement(Element e, bool forward, bool tabStopOnly, bool nested, bool wrap)
		{
			// Builds the tab order afresh on each call by flattening the items depth-first, with
			// nested children before their panel. With focusable elements [a, b, c], forward from
			// b gives c, forward from c gives null, and backward from the root panel gives c.
			List<Element> focusable = new List<Element>();
			List<Element> roots = Items.Cast<InputComponent>().Select(x => x.XInputElement).Cast<Element>().ToList();
			CollectFocusableElements(focusable, roots, tabStopOnly);

			// An element not in the list gets index -1, so forward returns the first entry and
			// backward returns null.
			int index = focusable.IndexOf(e);
			if (e is XInputPanel)
				index = forward ? 0 : focusable.Count - 1;
			else
				index = forward ? index + 1 : index - 1;

			if (index >= 0 && index < focusable.Count)
				return focusable[index];
			return null;
		}

		#endregion

		#region Implementation

		/// <summary>
		/// Recurses into layout panels before testing the panel itself, so a panel's children come
		/// before it in the order.
		/// </summary>
		private void CollectFocusableElements(List<Element> result, List<Element> elements, bool tabStopOnly)
		{
			foreach (Element element in elements)
			{
				LayoutPanelElement panel = element as LayoutPanelElement;
				if (panel != null)
					CollectFocusableElements(result, panel.GetChildElements(), tabStopOnly);

				if (element.IsVisible && element.IsEnabled && element.Focusable)
				{
					// With tabStopOnly, elements lacking the TabStop flag are skipped.
					if (!tabStopOnly || element.GetFlags(Element.ElementFlags.TabStop))
						result.Add(element);
				}
			}
		}

		private void OnImageListRecreateHandle(object sender, EventArgs e)
		{
			RefreshLayout();
		}

		/// <summary>
		/// Detaches with method-group delegates, which equal the ones the ImageList setter added,
		/// then drops the reference without relayout.
		/// </summary>
		private void OnImageListDisposed(object sender, EventArgs e)
		{
			if (_imageList != null)
			{
				_imageList.RecreateHandle -= OnImageListRecreateHandle;
				_imageList.Disposed -= OnImageListDisposed;
				_imageList = null;
			}
		}

		private void _innerTooltip_LinkClicked(object sender, C1SuperLabelLinkClickedEventArgs e)
		{
			C1SuperTooltipBase tooltip = sender as C1SuperTooltipBase;
			// A tracking tooltip is hidden and the owning form is reactivated: WM_NCACTIVATE with
			// 1 draws its caption as active, and focus then returns to the form.
			if (tooltip != null && tooltip.TrackingMode)
			{
				tooltip.Hide();
				Form form = FindForm();
				if (form != null)
				{
					if (form != Form.ActiveForm)
						Win32.SendMessage(form.Handle, WM_NCACTIVATE, (IntPtr)1, IntPtr.Zero);
					if (form.CanFocus)
						form.Focus();
					// Forms with transparency are repainted as well.
					if (form.AllowTransparency)
						form.Invalidate();
				}
			}
			// The event is raised for every link click, whether the tooltip was tracking or not.
			OnToolTipLinkClicked(new ToolTipLinkClickedEventArgs(e.Button, e.HRef, e.Target));
		}

		private Size GetAutoSize(int width, int height)
		{
			// Computes the content size only when AutoSize is on, a handle exists and the root
			// element is present; otherwise the requested size is returned unchanged.
			if (AutoSize && IsHandleCreated && _panel != null)
			{
				// Forces a fresh layout with a temporary Graphics so Bounds reflects the current
				// content.
				_panel.ContentElement.SetDirty(true);
				using (Graphics g = CreateGraphics())
				{
					((Element)_panel).Layout(g);
				}

				Element panel = _panel;
				// For example, a content width of 200 with a margin width of 2, a style padding
				// width of 4 and a Padding width of 6 gives 212.
				Size size = _panel.ContentElement.Bounds.Size;
				// The height line adds Height values of margins, padding and Padding. This mirrors
				// the width line.
				size.Width += panel.Style.Margins.Width + panel.Style.Padding.Width + Padding.Size.Width;
				size.Height += panel.Style.Margins.Height + panel.Style.Padding.Height + Padding.Size.Height;
				width = size.Width;
				height = size.Height;
			}
			return new Size(width, height);
		}

		internal void SetSizeInternal(Size size)
		{
			// Sets the size while SetBoundsCore skips the auto-size recomputation.
			_sizeChanging = true;
			Size = size;
			_sizeChanging = false;
		}

		internal bool IsInitializing
		{
			// True while loading or disposing, but not inside BeginUpdate.
			get { return _loading || _disposing; }
		}

		public override bool IsUpdating
		{
			// Nested updates, loading or disposing each suspend painting and RefreshLayout.
			get { return _beginUpdate > 0 || _loading || _disposing; }
		}

		internal bool IsDesignMode
		{
			get { return DesignMode; }
		}

		/// <summary>Gets the root element of the panel.</summary>
		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		public XInputPanel XInputPanel
		{
			get { return _panel; }
		}

		/// <summary>
		/// Returns the root element's IsWin11SystemStyle; the constructor and RefreshLayout copy it
		/// into the static InputStyle.IsWin11.
		/// </summary>
		internal bool IsStyleFlagSet
		{
			get { return _panel.IsWin11SystemStyle; }
		}

		internal bool IsLostFocusPending
		{
			get { return _lostFocusPending; }
		}

		internal bool IsRightToLeft
		{
			get { return RightToLeft == RightToLeft.Yes; }
		}

		internal bool IsStyleApplied
		{
			get { return _panel.UsesSimpleStyle; }
		}

		/// <summary>
		/// Forward to the root element's ItemStyles and PanelStyles.
		/// </summary>
		internal InputPanelStyles TooltipElement
		{
			get { return _panel.ItemStyles; }
		}

		internal StyleHost.StyleSet PointerState
		{
			get { return _panel.PanelStyles; }
		}

		private bool IsInputStyleDisposable
		{
			get { return _inputStyleDisposable; }
			set { _inputStyleDisposable = value; }
		}

		/// <summary>
		/// Unsubscribes first, disposes only a style this control created, then clears the field so
		/// the next InputStyle read falls back to the shared instance.
		/// </summary>
		private void DisposeStyle()
		{
			if (_style != null)
			{
				_style.StyleChanged -= OnInputStyleChanged;
				if (IsInputStyleDisposable)
				{
					IsInputStyleDisposable = false;
					_style.Dispose();
				}
				_style = null;
			}
		}

		internal bool ThemeDirty
		{
			get { return _styleChanged; }
			set { _styleChanged = value; }
		}

		private bool IsTransparentBackColor()
		{
			Color color = BackColor;
			// Empty counts as not transparent; any alpha below 255 counts as transparent.
			return !color.IsEmpty && color.A < 255;
		}

		internal float FontZoom
		{
			get { return _zoom; }
		}

		/// <summary>Scales a value by the design scale factor.</summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public int Zoom(int n)
		{
			// Rounds half away from zero, but with 0.4995, so exact halves shrink in magnitude: at
			// factor 1.5, 3 becomes (int)4.9995 = 4 and -3 becomes -4; at 1.25, 10 becomes 12; 0
			// stays 0.
			return (int)(_designScaleFactor * n + (n > 0 ? 0.4995f : -0.4995f));
		}

		/// <summary>Scales a value back by the design scale factor.</summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public int Unzoom(int n)
		{
			// Inverse of Zoom with the same rounding: at factor 1.5, 7 becomes (int)(4.667 +
			// 0.4995) = 5.
			return (int)(n / _designScaleFactor + (n > 0 ? 0.4995f : -0.4995f));
		}

		internal Size ZoomSize(int width, int height)
		{
			return new Size(Zoom(width), Zoom(height));
		}

		internal Size ZoomSizeValue(Size size)
		{
			return new Size(Zoom(size.Width), Zoom(size.Height));
		}

		internal Thickness ZoomThickness(int value)
		{
			return new Thickness(Zoom(value));
		}

		internal Thickness ZoomThicknessHorizontalVertical(int horizontal, int vertical)
		{
			return new Thickness(Zoom(horizontal), Zoom(vertical));
		}

		internal Thickness ZoomThicknessAllSides(int left, int top, int right, int bottom)
		{
			return new Thickness(Zoom(left), Zoom(top), Zoom(right), Zoom(bottom));
		}

		private void SyncVisualStyle()
		{
			_panel.Theme = VisualStyle;
		}

		/// <summary>
		/// For built-in styles, tooltip defaults come from a fixed gradient per style family and
		/// the remaining defaults are reset; only Custom reads them from the InputStyle color,
		/// flag, font and constant sets.
		/// </summary>
		private void UpdateToolTipSettings()
		{
			ToolTipSettings settings = _toolTipSettings;
			if (VisualStyle != C1.Win.BrataRel.VisualStyle.Custom)
			{
				switch (VisualStyle)
				{
					case C1.Win.BrataRel.VisualStyle.Office2007Black:
					case C1.Win.BrataRel.VisualStyle.Office2010Black:
					case C1.Win.BrataRel.VisualStyle.Windows7:
						settings.DefaultBackgroundGradient = ToolTipGradient.Vista;
						break;
					case C1.Win.BrataRel.VisualStyle.Office2007Blue:
					case C1.Win.BrataRel.VisualStyle.Office2010Blue:
						settings.DefaultBackgroundGradient = ToolTipGradient.Blue;
						break;
					case C1.Win.BrataRel.VisualStyle.Office2007Silver:
					case C1.Win.BrataRel.VisualStyle.Office2010Silver:
						settings.DefaultBackgroundGradient = ToolTipGradient.Silver;
						break;
					default:
						settings.DefaultBackgroundGradient = ToolTipGradient.None;
						break;
				}
				settings.DefaultFont = Font;
				settings.ResetDefaultBackColor();
				settings.ResetDefaultForeColor();
				settings.ResetDefaultBorderColor();
				settings.ResetDefaultBorder();
				settings.ResetDefaultShadow();
				settings.ResetDefaultRoundedCorners();
				settings.ResetDefaultUseFading();
				return;
			}

			InputStyle style = InputStyle;
			settings.DefaultBackgroundGradient = (ToolTipGradient)style.ConstSet[StyleConst.TooltipGradient];
			// The tooltip font is resolved against the control font and the font zoom, and the
			// background is made opaque.
			settings.DefaultFont = style.FontSet[StyleFont.Tooltip].GetFont(Font, _zoom);
			settings.DefaultBackColor = InputUtil.MakeOpaque(style.ColorSet[StyleColor.TooltipBackground]);
			settings.DefaultForeColor = style.ColorSet[StyleColor.TooltipText];
			settings.DefaultBorderColor = style.ColorSet[StyleColor.TooltipBorder];
			settings.DefaultBorder = style.FlagSet[StyleFlag.TooltipBorder];
			settings.DefaultShadow = style.FlagSet[StyleFlag.TooltipShadow];
			settings.DefaultRoundedCorners = style.FlagSet[StyleFlag.TooltipRoundedCorners];
			settings.DefaultUseFading = style.FlagSet[StyleFlag.TooltipUseFading];
		}

		internal void RaiseBackgroundImageChanged()
		{
			OnBackgroundImageChanged(EventArgs.Empty);
		}

		internal void RaiseBackgroundImageLayoutChanged()
		{
			OnBackgroundImageLayoutChanged(EventArgs.Empty);
		}

		internal void RaiseBackColorChanged()
		{
			OnBackColorChanged(EventArgs.Empty);
		}

		internal void RaiseForeColorChanged()
		{
			OnForeColorChanged(EventArgs.Empty);
		}

		internal void RefreshComponentsIfVisible()
		{
			// Bindings are refreshed only at run time and only while visible; OnVisibleChanged and
			// Load call this again.
			if (Visible && !DesignMode)
			{
				foreach (InputComponent component in _items)
					component.RefreshBindings();
			}
		}

		/// <summary>
		/// Central relayout. It is skipped while IsUpdating; otherwise it syncs the theme, the
		/// static Win11 flag, the tooltip defaults and right-to-left, then reapplies the current
		/// style.
		/// </summary>
		internal void RefreshLayout()
		{
			if (!IsUpdating)
			{
				if (_panel.Theme != VisualStyle)
					SyncVisualStyle();

				C1.Win.BrataRel.InputStyle.IsWin11 = IsStyleFlagSet;
				UpdateToolTipSettings();
				((Element)_panel).RightToLeft = IsRightToLeft;
				_panel.ApplyCurrentStyle();
			}
		}

		private bool HandleContextMenu(uint lParam)
		{
			InputComponent component = null;
			// lParam packs screen x in the low word and y in the high word, both signed, so
			// positions left of or above the primary monitor come out negative. All bits set, that
			// is (-1, -1), means the keyboard opened the menu.
			int x = (short)(lParam & 0xFFFF);
			int y = (short)(lParam >> 16);

			if (lParam == uint.MaxValue)
			{
				// invoked from the keyboard
				XInputElement focused = FocusedElement as XInputElement;
				if (focused != null)
					component = focused.InputComponent;
			}
			else
			{
				Point pt = new Point(x, y);
				component = GetComponentUnderPoint(PointToClient(pt), pt, false);
			}

			return component != null && ShowContextMenuFor(component, x, y);
		}

		internal bool ShowContextMenuFor(InputComponent component, int x, int y)
		{
			// Keyboard case: the menu is placed at the centre of the component's layout element in
			// screen coordinates; a rectangle at X 100 with width 40 gives x = 20 + 100 = 120.
			if (x == -1 && y == -1)
			{
				Rectangle rc = RectangleToScreen(GetBounds(component.XInputElement.LayoutElement));
				x = (rc.Width >> 1) + rc.X;
				y = (rc.Height >> 1) + rc.Y;
			}

			// The tooltip is hidden first; the return value is whatever the handlers set in
			// Handled.
			EffectiveTooltip.Hide();
			ContextMenuShowingEventArgs args = new ContextMenuShowingEventArgs(x, y);
			component.RaiseContextMenuShowing(args);
			return args.Handled;
		}

		internal void HandleMouseMoveFor(InputComponent component, MouseEventArgs e)
		{
			// While a component holds capture it receives every move, and mouse-over tracking is
			// frozen.
			if (_mouseCapturedComponent != null)
			{
				_mouseCapturedComponent.RaiseMouseMove(e);
				return;
			}

			SetMouseOverComponent(component);
			if (component != null && component.AllowsAlignEdit)
				component.RaiseMouseMove(e);
		}

		/// <summary>
		/// A left press while another component holds capture first sends it a synthetic left
		/// MouseUp and releases capture; a non-left press goes only to the captured component.
		/// </summary>
		internal void HandleMouseDownFor(InputComponent component, MouseEventArgs e)
		{
			if (_mouseCapturedComponent != null)
			{
				if (e.Button != MouseButtons.Left)
				{
					_mouseCapturedComponent.RaiseMouseDown(e);
					return;
				}
				_mouseCapturedComponent.RaiseMouseUp(new MouseEventArgs(MouseButtons.Left, 1, e.X, e.Y, e.Delta));
				_mouseCapturedComponent = null;
			}

			SetMouseOverComponent(component);
			// Only components that allow align editing get mouse events; a left press makes the
			// component the captured one until a left release.
			if (component != null && component.AllowsAlignEdit)
			{
				if (e.Button == MouseButtons.Left)
					_mouseCapturedComponent = component;
				component.RaiseMouseDown(e);
			}
		}

		internal void HandleMouseUpFor(InputComponent component, MouseEventArgs e)
		{
			// The captured component gets the release, and capture ends only on a left release;
			// without capture, the component under the pointer gets it.
			if (_mouseCapturedComponent != null)
			{
				_mouseCapturedComponent.RaiseMouseUp(e);
				if (e.Button == MouseButtons.Left)
					_mouseCapturedComponent = null;
			}
			else if (component != null && component.AllowsAlignEdit)
			{
				component.RaiseMouseUp(e);
			}

			SetMouseOverComponent(component);
		}

		internal void HandleDoubleClickFor(InputComponent component)
		{
			// Double clicks reach only components whose AllowsFontEdit is true.
			if (component != null && component.AllowsFontEdit)
				component.RaiseDoubleClick(true);
		}

		private void SetMouseOverComponent(InputComponent component)
		{
			// Leave is raised on the old component before enter on the new one; setting the same
			// component again raises nothing.
			if (component != _mouseOverComponent)
			{
				if (_mouseOverComponent != null && _mouseOverComponent.AllowsAlignEdit)
					_mouseOverComponent.RaiseMouseLeave(EventArgs.Empty);

				_mouseOverComponent = component;

				if (component != null && component.AllowsAlignEdit)
					component.RaiseMouseEnter(EventArgs.Empty);
			}
		}

		private InputComponent GetComponentUnderMouse()
		{
			Point pt = MousePosition;
			return GetComponentUnderPoint(PointToClient(pt), pt, false);
		}

		/// <summary>
		/// Hit-tests elements first. If none is hit, the point may be over a child window hosted by
		/// an element, found by climbing window parents to the direct child of this control and
		/// reading its Tag.
		/// </summary>
		private InputComponent GetComponentUnderPoint(Point clientPoint, Point screenPoint, bool includeDisabled)
		{
			Element element = HitTest(clientPoint);
			if (element == null)
			{
				// the point may be over a hosted child control
				IntPtr hWnd = Win32.WindowFromPoint(new Win32.POINT(screenPoint));
				if (hWnd != IntPtr.Zero)
				{
					IntPtr parent = Win32.GetParent(hWnd);
					IntPtr handle = Handle;
					while (parent != IntPtr.Zero && parent != handle)
					{
						hWnd = parent;
						parent = Win32.GetParent(parent);
					}

					// hWnd is now a direct child of this control; its Tag must be an element
					// hosted by this panel, otherwise it is ignored.
					if (parent == handle)
					{
						Control control = FromHandle(hWnd);
						if (control != null)
						{
							element = control.Tag as Element;
							if (element != null && element.HostControl != this)
								element = null;
						}
					}
				}
			}

			XInputElement inputElement = element as XInputElement;
			// A nested element is mapped to its nearest XInputElement ancestor.
			if (element != null && inputElement == null)
				inputElement = element.GetParentOfType(typeof(XInputElement)) as XInputElement;

			// Disabled components are returned only when includeDisabled is set, as GetItemAt
			// does.
			if (inputElement == null || (!includeDisabled && !inputElement.IsEnabled))
				return null;

			return inputElement.InputComponent;
		}

		#endregion
	}
}
