/*
 * Hosts a set of splitter panels inside one XView-based control and owns the appearance they
 * share: splitter, header, collapsing handle, border, close button and tooltip settings. Most
 * property setters clamp or normalize the value and store it. They then call RelayoutElements or
 * RefreshLayout to update the screen and NotifyPanelsChanged to push the change through each panel
 * to nested containers. The _initializing flag is shared state that suppresses relayout, repaint
 * and propagation while the constructor, ISupportInitialize, Dispose or a preset application is
 * running. Visual styles come from the ambient parent value, an explicit VisualStyle assignment,
 * or a theme object handled in ThemeChanged.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;
using System.Drawing.Drawing2D;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;
using System.ComponentModel;
using System.ComponentModel.Design;

using C1.Framework;
using C1.Win.C1SplitContainer.Design;
using C1.Win.C1SplitContainer.Localization;

using C1.Util.Win;
using XView = C1.Framework.XView;

namespace C1.Win.C1SplitContainer
{
	/// <summary>
	/// Represents a container for resizable docked panels.
	/// </summary>
	[ToolboxItem(true), ToolboxBitmap(typeof(C1SplitContainer), "C1SplitContainer.png")]
	[LicenseProvider(typeof(LicenseProvider))]
    [C1Description("C1SplitContainer", "Represents a container for resizable docked panels.")]
    [Designer(typeof(SplitContainerDesigner))]
    [ClassInterface(ClassInterfaceType.AutoDispatch)]
    [ComVisible(true)]
	public class C1SplitContainer : XView, ISupportInitialize, C1.Win.C1Themes.Shared.IC1ThemeControl
	{
		/// <summary>
		/// Root key for every theme lookup in ThemeChanged and ReadCustomTheme; each section
		/// appends its own segment ending in a backslash, such as Common or Splitter.
		/// </summary>
		private const string ThemeKeyPrefix = "C1SplitContainer\\";

		/// <summary>
		/// Root layout element created in the constructor and handed to the base class through
		/// Element. RelayoutElements, RefreshLayout, OnResize, OnVisibleChanged and EndInit all act
		/// on it.
		/// </summary>
		private SplitContainerElement _element;
		/// <summary>
		/// Owned panel collection. It is iterated to propagate appearance changes, to scale panel
		/// metrics and to decide in OnPaint whether to validate the window. Dispose clears it with
		/// Clear(true).
		/// </summary>
		private PanelCollection _panels;
		/// <summary>
		/// Ambient lookup of the parent's VisualStyle, falling back to Custom; GetValue is read
		/// when the style is inherited, reset or the parent changes.
		/// </summary>
		private AmbientValue<VisualStyle> _visualStyle;

		/// <summary>
		/// These four colors get theme defaults in the constructor, and their setters replace an
		/// Empty value with the same theme color, so they are never stored as Empty.
		/// </summary>
		private Color _fixedLineColor;
		private Color _collapsingAreaColor;
		private Color _splitterColor;
		private Color _splitterMovingColor;
		/// <summary>
		/// Color.Empty means unset here: ShouldSerializeBorderColor saves only non-empty values and
		/// ResetBorderColor restores Empty.
		/// </summary>
		private Color _borderColor = Color.Empty;
		/// <summary>
		/// Empty means the collapsing cue has no color of its own; Combined_H and Combined_V then
		/// use FixedLineColor for the cue.
		/// </summary>
		private Color _collapsingCueColor = Color.Empty;
		private Color _headerBackColor = Color.Empty;
		/// <summary>
		/// When Empty, _GetCloseButtonInnerImageColor falls back to the control's ForeColor.
		/// </summary>
		private Color _headerForeColor = Color.Empty;
		/// <summary>
		/// Starts as Transparent, whereas ResetHeaderButtonBackColor sets Empty and
		/// ShouldSerializeHeaderButtonBackColor only tests IsEmpty.
		/// </summary>
		private Color _headerButtonBackColor = Color.Transparent;

		/// <summary>
		/// A positive value makes _ResetClientArea clip the control to a path from
		/// DrawUtil.CreatePath and makes OnPaint draw the parent background first.
		/// </summary>
		private int _corners;
		private int _borderWidth;
		private int _headerLineWidth;
		/// <summary>
		/// Initial values match the DefaultValue attributes of the public properties and the values
		/// _SetVisualStyle writes back before applying a preset.
		/// </summary>
		private int _splitterWidth = 4;
		private double _splitterMovingOpacity = 0.5;
		private int _fixedLineWidth = 1;
		private int _headerHeight = 21;
		private int _captionOffset = 6;

		/// <summary>
		/// Whether the visual style follows the ambient parent value. Any VisualStyle assignment
		/// clears it, and ResetVisualStyle sets it again.
		/// </summary>
		private bool _useParentStyle = true;
		private bool _enlargeCollapsingHandle;
		private bool _boldHeaderFont = true;
		/// <summary>
		/// Becomes true only when ToolTipFont receives a non-null font. While it is false,
		/// OnFontChanged keeps the tooltip font equal to the control Font.
		/// </summary>
		private bool _toolTipFontAssigned;
		private bool _lineBelowHeader = true;
		/// <summary>
		/// Gates NotifyPanelsChanged. When false, appearance changes stay on this container and are
		/// not pushed to nested ones.
		/// </summary>
		private bool _updateNestedContainers = true;
		private bool _useSizingCursor = true;
		/// <summary>
		/// Shared suppression flag. While it is true, setters skip relayout and propagation,
		/// RefreshLayout does nothing and OnPaint draws nothing. The constructor, BeginInit,
		/// Dispose and the CurrentVisualStyle setter set it.
		/// </summary>
		private bool _initializing;

		/// <summary>
		/// Lazily built collapsing-handle images, cached until _ResetImages disposes them. Each of
		/// the four _H and four _V images is one slice of _combinedImage_H or _combinedImage_V.
		/// </summary>
		private Image _imageLeft_H;
		private Image _imageUp_H;
		private Image _imageLeftDown_H;
		private Image _imageUpDown_H;
		private Image _imageLeft_V;
		private Image _imageUp_V;
		private Image _imageLeftDown_V;
		private Image _imageUpDown_V;
		private Image _combinedImage_H;
		private Image _combinedImage_V;

		/// <summary>
		/// Tooltip texts start from SplitterDefaults in _ResetToolTipDefaultProperties; their
		/// setters turn null into an empty string, so they are never null after construction.
		/// </summary>
		private string _closeButtonToolTip;
		private string _collapsedToolTip;
		private string _collapsingToolTip;

		/// <summary>
		/// Initializes a new instance of the <see cref="C1SplitContainer"/> class.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public C1SplitContainer()
		{
			// The check in C1.Util.Licensing runs first, before any field or style is set up.
			C1.Util.Licensing.ProviderInfo.Validate(typeof(C1SplitContainer), this);
			// Kept true for the rest of the constructor, so the assignments below do not try to
			// lay out elements or notify panels that are not yet built.
			_initializing = true;

			// Marks the control as a container that paints its own background opaquely and cannot
			// take focus. OnBackColorChanged may later clear Opaque for a translucent BackColor.
			SetStyle(ControlStyles.ContainerControl, true);
			SetStyle(ControlStyles.Opaque, true);
			SetStyle(ControlStyles.Selectable, false);

			// Registers the ambient VisualStyle lookup for this control under the name
			// "VisualStyle", with Custom as the fallback value.
			_visualStyle = new AmbientValue<VisualStyle>(this, "VisualStyle", C1.Win.C1SplitContainer.VisualStyle.Custom);
			AutoSizeElement = AutoSizeElement.Both;
			// Base border, padding, scroll bars and tab stop are fixed here; the hiding overrides
			// further down discard later assignments to them.
			base.BorderStyle = BorderStyle.None;
			base.Padding = Padding.Empty;
			base.ScrollBars = ScrollBars.None;
			base.TabStop = false;
			Text = string.Empty;

			// The panel collection is bound to this container before the element and the tooltip
			// defaults are created.
			_panels = new PanelCollection(this);

			// Theme colors that also serve as the normalization targets for Empty in the matching
			// setters and as the reference values in their ShouldSerialize methods.
			_collapsingAreaColor = SplitContainerTheme.BackgroundColor;
			_splitterColor = SplitContainerTheme.PanelBorderColor;
			_splitterMovingColor = SplitContainerTheme.BlackColor;
			_fixedLineColor = SplitContainerTheme.FrameColor;

			// Sets the tooltip texts and the initial InnerTooltip look before the root element is
			// built.
			_ResetToolTipDefaultProperties();
			_element = new SplitContainerElement(this);
			Element = _element;

			// Default close-button colors for the normal, hot and pressed states. The normal inner
			// image color follows HeaderForeColor, or ForeColor when that is Empty, and
			// _UpdateCloseButtonStyle keeps it in step later.
			CloseButtonStyle.SetDefaults(Color.Transparent, Color.Transparent, 0, Color.Silver, _GetCloseButtonInnerImageColor());
			CloseButtonStyle.Hot.SetDefaults(Color.White, Color.Pink, 1, Color.Pink, Color.Crimson);
			CloseButtonStyle.Pressed.SetDefaults(Color.Maroon, Color.Transparent, 0, Color.Salmon, Color.White);

			// Construction is finished; from here on setters lay out and propagate normally.
			_initializing = false;
		}

		protected override void Dispose(bool disposing)
		{
			// Set first, so property changes that happen while panels are cleared do not trigger
			// relayout or propagation on a control being torn down.
			_initializing = true;
			if (disposing)
			{
				// Only a disposing call releases the panels, the ten cached handle images and the
				// close-button style; the base class is disposed in both cases.
				_panels.Clear(true);
				_ResetImages();
				CloseButtonStyle?.Dispose();
			}
			base.Dispose(disposing);
		}

		void ISupportInitialize.BeginInit()
		{
			// Defers relayout, repaint and propagation while the designer or serialized code
			// assigns many properties in a row.
			_initializing = true;
		}

		void ISupportInitialize.EndInit()
		{
			// Ends the deferral and only marks the root element dirty, so the next layout pass
			// picks up all deferred values. NotifyPanelsChanged calls skipped during the block are
			// not replayed here.
			_initializing = false;
			_element.SetDirty();
		}

		#region Public members

		/// <summary>
		/// Gets or sets the radii of the control corners.
		/// </summary>
		[C1Category("Appearance")]
		[C1Description("C1SplitContainer.CloseButtonStyle", "The radii of the C1SplitContainer corners.")]
		[DefaultValue(0)]
		public int Corners
		{
			get
			{
				return _corners;
			}
			set
			{
				// Equal values are ignored. A change rebuilds the rounded clip region and repaints
				// through RefreshLayout.
				if (_corners != value)
				{
					_corners = value;
					RefreshLayout();
				}
			}
		}

		/// <summary>
		/// Gets or sets whether the visual style is taken from the parent.
		/// </summary>
		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		[RefreshProperties(RefreshProperties.Repaint)]
		[DefaultValue(true)]
		public bool UseParentVisualStyle
		{
			get
			{
				// True only while inheritance is enabled and the current properties still match a
				// preset. Once any styled property diverges, DetectPreset returns Custom and this
				// reports false.
				return _useParentStyle && CurrentVisualStyle != VisualStyle.Custom;
			}
			set
			{
				_useParentStyle = value;
			}
		}

		/// <summary>
		/// Gets or sets the visual style for the <see cref="C1SplitContainer"/> control.
		/// </summary>
		[C1Category("Appearance")]
        [C1Description("C1SplitContainer.VisualStyle", "Gets or sets the visual style for the C1SplitContainer control.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[RefreshProperties(RefreshProperties.Repaint)]
		public VisualStyle VisualStyle
		{
			get
			{
				return CurrentVisualStyle;
			}
			set
			{
				// Custom has no preset to apply, so it changes no properties; any other value is
				// applied and then announced to child controls that read the ambient value.
				if (value != VisualStyle.Custom)
				{
					CurrentVisualStyle = value;
					AmbientValue<VisualStyle>.NotifyChildren(this, "VisualStyle");
				}

				// Every assignment, Custom included, stops inheriting the parent's style.
				_useParentStyle = false;
			}
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		protected bool ShouldSerializeVisualStyle()
		{
			// The style is serialized only when it is not inherited, so an inherited style is
			// taken from the parent again when the form loads.
			return !UseParentVisualStyle;
		}

		/// <summary>
		/// Resets the visual style to the default value.
		/// </summary>
		public void ResetVisualStyle()
		{
			// The ambient value is applied first, because the VisualStyle setter clears
			// _useParentStyle, and inheritance is switched back on afterwards. If the ambient
			// value is Custom, no preset is applied.
			VisualStyle = _visualStyle.GetValue();
			_useParentStyle = true;
		}

        [EditorBrowsable(EditorBrowsableState.Never)]
        protected void OnAmbientChangedVisualStyle()
        {
            // Handles a change of the ambient VisualStyle. The parent's style is adopted only when
            // not initializing, still inheriting, the ambient value is a real preset and
            // _IsInitializingInDesigner is true. Assigning CurrentVisualStyle rather than
            // VisualStyle leaves _useParentStyle set.
            if (!_initializing && UseParentVisualStyle)
            {
                var visualStyle = _visualStyle.GetValue();
                if (visualStyle != VisualStyle.Custom && _IsInitializingInDesigner)
                    CurrentVisualStyle = visualStyle;
            }
        }

		/// <summary>
		/// Gets or sets the border color of a <see cref="C1SplitContainer"/>.
		/// </summary>
		/// <remarks>
		/// If the color is set to transparent the control will have no border.
		/// </remarks>
        [C1Category("Appearance")]
        [C1Description("C1SplitContainer.BorderColor", "Specifies the border color of a C1SplitContainer.")]
        [Localizable(true)]
		public Color BorderColor
		{
			get
			{
				return _borderColor;
			}
			set
			{
				if (_borderColor != value)
				{
					// Empty is accepted and means unset. A change is pushed to nested containers
					// and then repainted.
					_borderColor = value;
					NotifyPanelsChanged(ChangeKind.BorderColor);
					RefreshLayout();
				}
			}
		}

        [EditorBrowsable(EditorBrowsableState.Never)]
        protected bool ShouldSerializeBorderColor()
        {
            // Only an explicitly chosen border color is written to designer code.
            return !BorderColor.IsEmpty;
        }

        /// <summary>
        /// Restores the unset state, which ShouldSerializeBorderColor then skips.
        /// </summary>
        public void ResetBorderColor()
        {
            BorderColor = Color.Empty;
        }

		/// <summary>
		/// Gets or sets the width border width of a split container.
		/// </summary>
        [C1Category("Layout")]
        [C1Description("C1SplitContainer.BorderWidth", "Specifies the border width of the split container.")]
        [DefaultValue(0)]
        [Localizable(true)]
		public int BorderWidth
		{
			get
			{
				return _borderWidth;
			}
			set
			{
				// Clamped to the range 0 to SplitterDefaults.ScaledHalfMaxSize. Relayout is deferred while
				// initializing.
				if (value < 0)
					value = 0;
				if (value > SplitterDefaults.ScaledHalfMaxSize)
					value = SplitterDefaults.ScaledHalfMaxSize;
				// The value is stored even during initialization; the layout pass runs later, when
				// the element is next laid out.
				if (_borderWidth != value)
				{
					_borderWidth = value;
					if (!_initializing)
						RelayoutElements();
				}
			}
		}

		/// <summary>
		/// Specifies whether a fixed dividing line is visible between divided panels.
		/// </summary>
		/// <remarks>
		/// If the specified values is 0, the fixed line will not be visible.
		/// </remarks>
		[C1Category("Layout")]
        [C1Description("C1SplitContainer.FixedLineWidth", "Specifies the width of a fixed dividing line.")]
        [DefaultValue(1)]
        [Localizable(true)]
		public int FixedLineWidth
		{
			get
			{
				return _fixedLineWidth;
			}
			set
			{
				// Clamped to 0..50; for example, -3 becomes 0 and 80 becomes 50. A width of 0
				// hides the fixed line.
				if (value < 0)
					value = 0;
				if (value > 50)
					value = 50;
				if (_fixedLineWidth != value)
				{
					_fixedLineWidth = value;
					// While initializing, neither the relayout nor the propagation runs.
					if (!_initializing)
					{
						RelayoutElements();
						NotifyPanelsChanged(ChangeKind.FixedLineWidth);
					}
				}
			}
		}

		/// <summary>
		/// Gets or sets the color of a fixed dividing line.
		/// </summary>
		[C1Category("Appearance")]
        [C1Description("C1SplitContainer.FixedLineColor", "The color of a fixed dividing line.")]
        [RefreshProperties(RefreshProperties.Repaint)]
        [Localizable(true)]
		public Color FixedLineColor
		{
			get
			{
				return _fixedLineColor;
			}
			set
			{
				// Empty is normalized to the theme frame color, so reading FixedLineColor never
				// returns Empty.
				if (value.IsEmpty) 
					value = SplitContainerTheme.FrameColor;
				if (_fixedLineColor != value)
				{
					_fixedLineColor = value;
					// The handle images are recolored with this color, so the cache is dropped and
					// rebuilt on the next getter call.
					_ResetImages();
					NotifyPanelsChanged(ChangeKind.FixedLineColor);
					RefreshLayout();
				}
			}
		}

        [EditorBrowsable(EditorBrowsableState.Never)]
        protected bool ShouldSerializeFixedLineColor()
        {
            // Saved only when it differs from the theme frame color that the constructor and the
            // Reset method use.
            return FixedLineColor != SplitContainerTheme.FrameColor;
        }
        public void ResetFixedLineColor()
        {
            FixedLineColor = SplitContainerTheme.FrameColor;
        }

		////////////////////////////////////////////////
		// header
		/// <summary>
		/// Gets or sets the height of the <see cref="C1SplitterPanel"/> header.
		/// </summary>
        [C1Category("Layout")]
        [C1Description("C1SplitContainer.HeaderHeight", "Specifies the height of the C1SplitterPanel header.")]
        [DefaultValue(21)]
        [Localizable(true)]
		public int HeaderHeight
		{
			get
			{
				return _headerHeight;
			}
			set
			{
				// Clamped to 0..SplitterDefaults.ScaledMaxPanelSize. During initialization only
				// the field changes.
				if (value < 0)
					value = 0;
				if (value > SplitterDefaults.ScaledMaxPanelSize)
					value = SplitterDefaults.ScaledMaxPanelSize;

				if (_headerHeight != value)
				{
					_headerHeight = value;
					if (!_initializing)
					{
						RelayoutElements();
						NotifyPanelsChanged(ChangeKind.HeaderHeight);
					}
				}
			}
		}

		/// <summary>
		/// Gets the styles of the close button on the <see cref="C1SplitterPanel"/> header.
		/// </summary>
		[C1Category("Appearance")]
        [C1Description("C1SplitContainer.CloseButtonStyle", "The close button styles.")]
        [TypeConverter(typeof(ExpandableObjectConverter))]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public CloseButtonStyle CloseButtonStyle { get; } = new CloseButtonStyle();

		protected bool ShouldSerializeCloseButtonStyle()
		{
			// Delegates the serialization decision to the style object, which covers its hot and
			// pressed states too.
			return CloseButtonStyle.ShouldSerialize();
		}

		protected void ResetCloseButtonStyle()
		{
			CloseButtonStyle.Reset();
		}

		/// <summary>
		/// Specifies the ToolTip text of the Panel's close button.
		/// </summary>
		[C1Category("Behavior")]
        [C1Description("C1SplitContainer.CloseButtonToolTip", "Tooltip text for the Close button of a panel.")]
        [Localizable(true)]
		public string CloseButtonToolTip
		{
			get
			{
				return _closeButtonToolTip;
			}
			set
			{
				// Null is stored as an empty string, so the getter never returns null. Only
				// propagation follows; no repaint happens here.
				if (value == null)
					value = string.Empty;
				if (_closeButtonToolTip != value)
				{
					_closeButtonToolTip = value;
					NotifyPanelsChanged(ChangeKind.CloseButtonToolTip);
				}
			}
		}

        [EditorBrowsable(EditorBrowsableState.Never)]
        protected bool ShouldSerializeCloseButtonToolTip()
        {
            // Saved only when it differs from the SplitterDefaults text loaded during
            // construction.
            return CloseButtonToolTip != SplitterDefaults.CloseButtonToolTip;
        }
        public void ResetCloseButtonToolTip()
        {
            CloseButtonToolTip = SplitterDefaults.CloseButtonToolTip;
        }

		/// <summary>
		/// Gets or sets a color of the collapsing area.
		/// </summary>
        [C1Category("Appearance")]
        [C1Description("C1SplitContainer.CollapsingAreaColor", "The color of the collapsing area.")]
		[RefreshProperties(RefreshProperties.Repaint)]
        [Localizable(true)]
		public Color CollapsingAreaColor
		{
			get
			{
				return _collapsingAreaColor;
			}
			set
			{
				// Empty becomes the theme background color, the same value the constructor
				// assigns.
				if (value.IsEmpty)
					value = SplitContainerTheme.BackgroundColor;
				if (_collapsingAreaColor != value)
				{
					_collapsingAreaColor = value;
					NotifyPanelsChanged(ChangeKind.CollapsingAreaColor);
					RefreshLayout();
				}
			}
		}

        [EditorBrowsable(EditorBrowsableState.Never)]
        protected bool ShouldSerializeCollapsingAreaColor()
        {
            return CollapsingAreaColor != SplitContainerTheme.BackgroundColor;
        }
        public void ResetCollapsingAreaColor()
        {
            CollapsingAreaColor = SplitContainerTheme.BackgroundColor;
        }

		/// <summary>
		/// Gets or sets the color of a small triangle drawing on the collapsing handle.
		/// </summary>
        [C1Category("Appearance")]
        [C1Description("C1SplitContainer.CollapsingCueColor", "The color of a small triangle drawing on the collapsing handle.")]
		[RefreshProperties(RefreshProperties.Repaint)]
        [Localizable(true)]
		public Color CollapsingCueColor
		{
			get
			{
				return _collapsingCueColor;
			}
			set
			{
				// Empty is stored as is. A change drops the handle images because they carry the
				// cue color.
				if (_collapsingCueColor != value)
				{
					_collapsingCueColor = value;
					_ResetImages();
					NotifyPanelsChanged(ChangeKind.CollapsingCueColor);
					RefreshLayout();
				}
			}
		}

        [EditorBrowsable(EditorBrowsableState.Never)]
        protected bool ShouldSerializeCollapsingCueColor()
        {
            // Saved only when a cue color was chosen; Empty means it follows FixedLineColor.
            return !CollapsingCueColor.IsEmpty;
        }
        public void ResetCollapsingCueColor()
        {
            CollapsingCueColor = Color.Empty;
        }

		/// <summary>
		/// Gets or sets whether the enlarged image should appear on the collapsing handle.
		/// </summary>
        [C1Category("Appearance")]
        [C1Description("C1SplitContainer.EnlargeCollapsingHandle", "Indicates whether the large image should appear as the collapsing handle.")]
        [DefaultValue(false)]
        [Localizable(true)]
		public bool EnlargeCollapsingHandle
		{
			get
			{
				return _enlargeCollapsingHandle;
			}
			set
			{
				if (_enlargeCollapsingHandle != value)
				{
					_enlargeCollapsingHandle = value;
					// The images are dropped even during initialization because their size depends
					// on this flag; relayout and propagation wait until initialization ends.
					_ResetImages();
					if (!_initializing)
					{
						RelayoutElements();

						NotifyPanelsChanged(ChangeKind.EnlargeCollapsingHandle);
					}
				}
			}
		}

		/// <summary>
		/// Gets the width of a divider area.
		/// </summary>
		internal int CollapsingHandleSize
		{
			get
			{
				// The base size is 11 pixels when enlarged and 7 otherwise, passed through
				// ScUtil.Scale.
				return ScUtil.Scale(_enlargeCollapsingHandle ? 11 : 7);
			}
		}

		/// <summary>
		/// Gets or sets the ToolTip text of a collapsed Panel's expanding handle.
		/// </summary>
        [C1Category("Behavior")]
        [C1Description("C1SplitContainer.CollapsedToolTip", "Tooltip text for the expanding handle of a collapsed panel.")]
        [Localizable(true)]
        public string CollapsedToolTip
		{
			get
			{
				return _collapsedToolTip;
			}
			set
			{
				// Null becomes an empty string, as in the other tooltip-text setters.
				if (value == null)
					value = string.Empty;
				if (_collapsedToolTip != value)
				{
					_collapsedToolTip = value;
					NotifyPanelsChanged(ChangeKind.CollapsedToolTip);
				}
			}
		}

        [EditorBrowsable(EditorBrowsableState.Never)]
        protected bool ShouldSerializeCollapsedToolTip()
        {
            // Compared with SplitterDefaults.ExpandText, which is the value set at construction.
            return CollapsedToolTip != SplitterDefaults.ExpandText;
        }
        public void ResetCollapsedToolTip()
        {
            CollapsedToolTip = SplitterDefaults.ExpandText;
        }

		/// <summary>
		/// Gets or sets the ToolTip text of a expanded Panel's collapsing handle.
		/// </summary>
        [C1Category("Behavior")]
        [C1Description("C1SplitContainer.CollapsingToolTip", "Tooltip text for the collapsing handle of an expanded panel.")]
        [Localizable(true)]
		public string CollapsingToolTip
		{
			get
			{
				return _collapsingToolTip;
			}
			set
			{
				// Null becomes an empty string; only nested containers are notified.
				if (value == null)
					value = string.Empty;
				if (_collapsingToolTip != value)
				{
					_collapsingToolTip = value;
					NotifyPanelsChanged(ChangeKind.CollapsingToolTip);
				}
			}
		}

        [EditorBrowsable(EditorBrowsableState.Never)]
        protected bool ShouldSerializeCollapsingToolTip()
        {
            // Compared with SplitterDefaults.MinimizeText, which is the value set at construction.
            return CollapsingToolTip != SplitterDefaults.MinimizeText;
        }
        public void ResetCollapsingToolTip()
        {
            CollapsingToolTip = SplitterDefaults.MinimizeText;
        }

		/// <summary>
		/// Gets or sets the background color of the Panel header.
		/// </summary>
        [C1Category("Appearance")]
        [C1Description("C1SplitContainer.HeaderBackColor", "The background color of a C1SplitterPanel header.")]
        [Localizable(true)]
		public Color HeaderBackColor
		{
			get
			{
				return _headerBackColor;
			}
			set
			{
				if (_headerBackColor != value)
				{
					// Empty is allowed and stored; ShouldSerializeHeaderBackColor treats it as
					// unset.
					_headerBackColor = value;
					NotifyPanelsChanged(ChangeKind.HeaderBackColor);
					RefreshLayout();
				}
			}
		}

        [EditorBrowsable(EditorBrowsableState.Never)]
        protected bool ShouldSerializeHeaderBackColor()
        {
            return !HeaderBackColor.IsEmpty;
        }
        public void ResetHeaderBackColor()
        {
            HeaderBackColor = Color.Empty;
        }

		/// <summary>
		/// Gets or sets the foreground color of the Panel header.
		/// </summary>
        [C1Category("Appearance")]
        [C1Description("C1SplitContainer.HeaderForeColor", "The foreground color of a C1SplitterPanel header.")]
        [Localizable(true)]
		public Color HeaderForeColor
		{
			get
			{
				return _headerForeColor;
			}
			set
			{
				if (_headerForeColor != value)
				{
					_headerForeColor = value;
					// Runs before propagation, so the close button's default inner image color
					// already follows the new header fore color when nested containers copy it.
					_UpdateCloseButtonStyle();
					NotifyPanelsChanged(ChangeKind.HeaderForeColor);
					RefreshLayout();
				}
			}
		}

        [EditorBrowsable(EditorBrowsableState.Never)]
        protected bool ShouldSerializeHeaderForeColor()
        {
            return !HeaderForeColor.IsEmpty;
        }
        public void ResetHeaderForeColor()
        {
            HeaderForeColor = Color.Empty;
        }

		/// <summary>
		/// Gets or sets the background color of the close button area on a <see cref="C1SplitterPanel"/> header.
		/// </summary>
        [C1Category("Appearance")]
        [C1Description("C1SplitContainer.HeaderButtonBackColor", "The background color of a close button area of the C1SplitterPanel header.")]
        [Localizable(true)]
		public Color HeaderButtonBackColor
		{
			get
			{
				return _headerButtonBackColor;
			}
			set
			{
				if (_headerButtonBackColor != value)
				{
					// Repaints only; unlike most appearance setters, this one does not call
					// NotifyPanelsChanged.
					_headerButtonBackColor = value;
					RefreshLayout();
				}
			}
		}

        protected bool ShouldSerializeHeaderButtonBackColor()
        {
            return !HeaderButtonBackColor.IsEmpty;
        }
        public void ResetHeaderButtonBackColor()
        {
            HeaderButtonBackColor = Color.Empty;
        }

		/// <summary>
		/// If the property is set <b>true</b>, the bold font will be used in the <see cref="C1SplitterPanel"/> header.
		/// Otherwise, a regular(not bold) font will be used.
		/// </summary>
        [C1Category("Appearance")]
        [C1Description("C1SplitContainer.BoldHeaderFont", "Indicates whether the panel headers use a bold font.")]
        [DefaultValue(true)]
        [Localizable(true)]
		public bool BoldHeaderFont
		{
			get
			{
				return _boldHeaderFont;
			}
			set
			{
				if (_boldHeaderFont != value)
				{
					// Repaints and propagates; the header text is measured with the new font on
					// the next layout.
					_boldHeaderFont = value;
					NotifyPanelsChanged(ChangeKind.BoldHeaderFont);
					RefreshLayout();
				}
			}
		}

		/// <summary>
		/// Gets or sets the offset value(in pixels) of caption text.
		/// </summary>
        [C1Category("Layout")]
        [C1Description("C1SplitContainer.HeaderTextOffset", "Specifies the offset value (in pixels) of the panel caption text.")]
        [DefaultValue(6)]
        [Localizable(true)]
        public int HeaderTextOffset
		{
			get
			{
				return _captionOffset;
			}
			set
			{
				// Uses the same clamp range as HeaderHeight:
				// 0..SplitterDefaults.ScaledMaxPanelSize.
				if (value < 0)
					value = 0;
				if (value > SplitterDefaults.ScaledMaxPanelSize)
					value = SplitterDefaults.ScaledMaxPanelSize;

				if (_captionOffset != value)
				{
					_captionOffset = value;
					if (!_initializing)
					{
						RelayoutElements();
						NotifyPanelsChanged(ChangeKind.HeaderTextOffset);
					}
				}
			}
		}

		/// <summary>
		/// Gets or sets a value indicating whether a horizontal line should appear below the <see cref="C1SplitterPanel"/> header.
		/// </summary>
        [C1Category("Appearance")]
        [C1Description("C1SplitContainer.LineBelowHeader", "Indicates whether a horizontal line should appear below panel headers.")]
        [DefaultValue(true)]
        [Localizable(true)]
		public bool LineBelowHeader
		{
			get
			{
				return _lineBelowHeader;
			}
			set
			{
				if (_lineBelowHeader != value)
				{
					// The setter always propagates; RefreshLayout then redraws the headers with or
					// without the line.
					_lineBelowHeader = value;
					NotifyPanelsChanged(ChangeKind.LineBelowHeader);
					RefreshLayout();
				}
			}
		}

		/// <summary>
		/// Gets or sets the width of horizontal line that appears below the panel headers.
		/// </summary>
        [C1Category("Layout")]
        [C1Description("C1SplitContainer.HeaderLineWidth", "Specifies the width of a horizontal line that appears below panel headers.")]
        [DefaultValue(0)]
        [Localizable(true)]
		public int HeaderLineWidth
		{
			get
			{
				return _headerLineWidth;
			}
			set
			{
				// Clamped to 0..20. A value of 0 is legal, and ScaleControl then uses
				// FixedLineWidth as the header line thickness.
				if (value < 0)
					value = 0;
				if (value > 20)
					value = 20;

				if (_headerLineWidth != value)
				{
					_headerLineWidth = value;
					NotifyPanelsChanged(ChangeKind.HeaderLineWidth);
					// Propagation happens in every case, but a repaint is needed only while the
					// line below the header is shown.
					if (_lineBelowHeader)
						RefreshLayout();
				}
			}
		}

		/// <summary>
		/// Gets or sets the width of splitter element.
		/// </summary>
        [C1Category("Layout")]
        [C1Description("C1SplitContainer.SplitterWidth", "Specifies the width of a splitter element.")]
        [DefaultValue(4)]
        [Localizable(true)]
		public int SplitterWidth
		{
			get
			{
				return _splitterWidth;
			}
			set
			{
				// Clamped to 0..SplitterDefaults.ScaledHalfMaxSize. During initialization only the
				// field changes.
				if (value < 0)
					value = 0;
				if (value > SplitterDefaults.ScaledHalfMaxSize)
					value = SplitterDefaults.ScaledHalfMaxSize;

				if (_splitterWidth != value)
				{
					_splitterWidth = value;
					if (!_initializing)
					{
						RelayoutElements();

						NotifyPanelsChanged(ChangeKind.SplitterWidth);
					}
				}
			}
		}

		/// <summary>
		/// Gets or sets the color of a splitter element.
		/// </summary>
        [C1Category("Appearance")]
        [C1Description("C1SplitContainer.SplitterColor", "The color of a splitter element.")]
		[RefreshProperties(RefreshProperties.Repaint)]
        [Localizable(true)]
		public Color SplitterColor
		{
			get
			{
				return _splitterColor;
			}
			set
			{
				// Empty becomes the theme panel border color, so the stored color is never Empty.
				if (value.IsEmpty)
					value = SplitContainerTheme.PanelBorderColor;
				if (_splitterColor != value)
				{
					_splitterColor = value;
					NotifyPanelsChanged(ChangeKind.SplitterColor);
					RefreshLayout();
				}
			}
		}

        [EditorBrowsable(EditorBrowsableState.Never)]
        protected bool ShouldSerializeSplitterColor()
        {
            return SplitterColor != SplitContainerTheme.PanelBorderColor;
        }
        public void ResetSplitterColor()
        {
            SplitterColor = SplitContainerTheme.PanelBorderColor;
        }

		/// <summary>
		/// Gets or sets the color of a splitter being moved by the user.
		/// </summary>
        [C1Category("Appearance")]
        [C1Description("C1SplitContainer.SplitterMovingColor", "The color of a splitter being moved by the user.")]
        [Localizable(true)]
		public Color SplitterMovingColor
		{
			get
			{
				return _splitterMovingColor;
			}
			set
			{
				// Empty becomes the theme black color. Only propagation follows; this control is
				// not repainted.
				if (value.IsEmpty) 
					value = SplitContainerTheme.BlackColor;
				if (_splitterMovingColor != value)
				{
					_splitterMovingColor = value;
					NotifyPanelsChanged(ChangeKind.SplitterMovingColor);
				}
			}
		}

        [EditorBrowsable(EditorBrowsableState.Never)]
        protected bool ShouldSerializeSplitterMovingColor()
        {
            return SplitterMovingColor != SplitContainerTheme.BlackColor;
        }
        public void ResetSplitterMovingColor()
        {
            SplitterMovingColor = SplitContainerTheme.BlackColor;
        }

		/// <summary>
		/// Gets or sets the opacity level of a splitter being moved by the user.
		/// Default value is 50% (<b>0.5</b>).
		/// </summary>
        [C1Category("Appearance")]
        [C1Description("C1SplitContainer.SplitterMovingOpacity", "The opacity level of a splitter being moved by the user.")]
        [DefaultValue(0.5)]
        [TypeConverter(typeof(OpacityConverter))]
        [Localizable(true)]
		public double SplitterMovingOpacity
		{
			get
			{
				return _splitterMovingOpacity;
			}
			set
			{
				// Clamped to 0..1; for example, 1.5 becomes 1 and -0.2 becomes 0. Equal values
				// after clamping are ignored.
				if (value < 0d) 
					value = 0d;
				if (value > 1d) 
					value = 1d;

				if (_splitterMovingOpacity != value)
				{
					_splitterMovingOpacity = value;
					NotifyPanelsChanged(ChangeKind.SplitterMovingOpacity);
				}
			}
		}

		/// <summary>
		/// Gets or sets whether changes to the style properties affect the nested split containers as well.
		/// </summary>
        [C1Category("Behavior")]
        [C1Description("C1SplitContainer.UpdateNestedContainers", "Indicates whether changes to the style properties affect the nested split containers as well.")]
		[RefreshProperties(RefreshProperties.Repaint)]
        [DefaultValue(true)]
		public bool UpdateNestedContainers
		{
			get
			{
				return _updateNestedContainers;
			}
			set
			{
				if (_updateNestedContainers != value)
				{
					_updateNestedContainers = value;
					if (!_initializing)
					{
						// Turning propagation on pushes this container's appearance down through
						// each panel at once; turning it off calls SyncNestedAppearance on each
						// panel instead. Nothing happens during initialization.
						foreach (C1SplitterPanel p in _panels)
						{
							if (value)
							{
								p.CopyAppearanceToNested();
							}
							else
							{
								p.SyncNestedAppearance();
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Gets or sets an option for using sizing cursor for splitters instead of split cursor.
		/// </summary>
        [C1Category("Appearance")]
        [C1Description("C1SplitContainer.UseSizingCursor", "Indicates whether the sizing cursor should appear for splitters instead of the split cursor.")]
        [DefaultValue(true)]
        [Localizable(true)]
        public bool UseSizingCursor
		{
			get
			{
				return _useSizingCursor;
			}
			set
			{
				if (_useSizingCursor != value)
				{
					_useSizingCursor = value;
					NotifyPanelsChanged(ChangeKind.UseSizingCursor);
					RefreshLayout();
				}
			}
		}

		#region ToolTips

		private void _ResetToolTipDefaultProperties()
		{
			// The texts are written to the fields directly, bypassing the setters and therefore
			// NotifyPanelsChanged.
			_closeButtonToolTip = SplitterDefaults.CloseButtonToolTip;
			_collapsedToolTip = SplitterDefaults.ExpandText;
			_collapsingToolTip = SplitterDefaults.MinimizeText;

			// InnerTooltip starts without a gradient, with a gray border and the control's current
			// font. _toolTipFontAssigned stays false, so later font changes keep flowing to the
			// tooltip.
			ShowToolTips = true;
			C1.Win.C1SuperTooltip.C1SuperTooltipBase t = InnerTooltip;
			t.BackgroundGradient = C1.Win.C1SuperTooltip.BackgroundGradient.None;
			t.BorderColor = Color.Gray;
			t.Font = Font;
		}

		/// <summary>
		/// Specifies the background gradient for the tooltips.
		/// </summary>
		[C1Category("Appearance")]
		[C1Description("C1SplitContainer.ToolTipGradient", "Specifies a background gradient for the tooltips.")]
		[RefreshProperties(RefreshProperties.Repaint)]
		[DefaultValue(ToolTipGradient.None)]
		public ToolTipGradient ToolTipGradient
		{
			get
			{
				return InnerTooltip.BackgroundGradient;
			}
			set
			{
				// No backing field exists; the tooltip's own value is both the stored state and
				// the comparison target.
				if (ToolTipGradient != value)
				{
					InnerTooltip.BackgroundGradient = value;
					NotifyPanelsChanged(ChangeKind.ToolTipGradient);
				}
			}
		}

		/// <summary>
		/// Gets or sets the background color of splitter panels' tooltips.
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public Color ToolTipBackColor
		{
			get
			{
				return InnerTooltip.BackColor;
			}
			set
			{
				// Any color with alpha below 255, including Empty and Transparent, is replaced by
				// SystemColors.Info, so the tooltip background is always opaque.
				if (value.A < 255)
					value = SystemColors.Info;
				if (ToolTipBackColor != value)
				{
					InnerTooltip.BackColor = value;
					NotifyPanelsChanged(ChangeKind.ToolTipBackColor);
				}
			}
		}

		/// <summary>
		/// Gets or sets the text color of splitter panels' tooltips.
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public Color ToolTipForeColor
		{
			get
			{
				return InnerTooltip.ForeColor;
			}
			set
			{
				// Any color is accepted, Empty included; only an actual change propagates.
				if (ToolTipForeColor != value)
				{
					InnerTooltip.ForeColor = value;
					NotifyPanelsChanged(ChangeKind.ToolTipForeColor);
				}
			}
		}

		/// <summary>
		/// Gets or sets the font of splitter panels' tooltips.
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public Font ToolTipFont
		{
			get
			{
				// Returns null until a font is assigned explicitly, even though InnerTooltip
				// always holds a font, so an unassigned tooltip font reads as unset.
				if (!_toolTipFontAssigned)
					return null;
				return InnerTooltip.Font;
			}
			set
			{
				if (ToolTipFont != value)
				{
					// A non-null font is pinned to the tooltip. Null restores the control Font and
					// clears the assigned flag, so OnFontChanged keeps the two in step again.
					if (value != null)
					{
						InnerTooltip.Font = value;
						_toolTipFontAssigned = true;
					}
					else
					{
						InnerTooltip.Font = Font;
						_toolTipFontAssigned = false;
					}
					NotifyPanelsChanged(ChangeKind.ToolTipFont);
				}
			}
		}

		/// <summary>
		/// Gets or sets whether tooltips have border.
		/// Does not affect if option is handled by theme.
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public bool ToolTipBorder
		{
			get
			{
				return InnerTooltip.Border;
			}
			set
			{
				// Stored only on InnerTooltip; the doc comment notes that a theme may override it.
				if (ToolTipBorder != value)
				{
					InnerTooltip.Border = value;
					NotifyPanelsChanged(ChangeKind.ToolTipBorder);
				}
			}
		}

		/// <summary>
		/// Gets or sets the border's color of splitter panels' tooltips.
		/// Does not affect if option is handled by theme.
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public Color ToolTipBorderColor
		{
			get
			{
				return InnerTooltip.BorderColor;
			}
			set
			{
				// Stored only on InnerTooltip; like ToolTipBorder, it is read back from there.
				if (ToolTipBorderColor != value)
				{
					InnerTooltip.BorderColor = value;
					NotifyPanelsChanged(ChangeKind.ToolTipBorderColor);
				}
			}
		}

		/// <summary>
		/// Gets or sets whether tooltips have shadow.
		/// Does not affect if option is handled by theme.
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public bool ToolTipShadow
		{
			get
			{
				return InnerTooltip.Shadow;
			}
			set
			{
				// Stored only on InnerTooltip and propagated when it changes.
				if (ToolTipShadow != value)
				{
					InnerTooltip.Shadow = value;
					NotifyPanelsChanged(ChangeKind.ToolTipShadow);
				}
			}
		}

		/// <summary>
		/// Gets or sets whether tooltips have rounded corners.
		/// Does not affect if option is handled by theme.
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public bool ToolTipRoundedCorners
		{
			get
			{
				return InnerTooltip.RoundedCorners;
			}
			set
			{
				// Stored only on InnerTooltip and propagated when it changes.
				if (ToolTipRoundedCorners != value)
				{
					InnerTooltip.RoundedCorners = value;
					NotifyPanelsChanged(ChangeKind.ToolTipRoundedCorners);
				}
			}
		}

		/// <summary>
		/// Gets or sets whether tooltips have fading effect.
		/// Does not affect if option is handled by theme.
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public bool ToolTipUseFading
		{
			get
			{
				return InnerTooltip.UseFading;
			}
			set
			{
				// Stored only on InnerTooltip and propagated when it changes.
				if (ToolTipUseFading != value)
				{
					InnerTooltip.UseFading = value;
					NotifyPanelsChanged(ChangeKind.ToolTipUseFading);
				}
			}
		}

		#endregion ToolTips

		#endregion

		#region Panels

		/// <summary>
		/// Gets the collection of docking panels.
		/// </summary>
		[C1Category("Behavior")]
        [C1Description("C1SplitContainer.Panels", "The collection of panels.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public PanelCollection Panels
		{
			get
			{
				// Same instance for the whole life of the control; it is created once in the
				// constructor.
				return _panels;
			}
		}

        [EditorBrowsable(EditorBrowsableState.Never)]
        protected bool ShouldSerializePanels()
        {
            // An empty collection writes nothing to designer code.
            return _panels.Count > 0;
        }

		#endregion

		#region Hidden from base class

		/// <summary>
		/// Grabbing focus does not work with this control.
		/// </summary>
        [Browsable(false), EditorBrowsable(EditorBrowsableState.Never), DefaultValue(false)]
		public new bool TabStop
		{
			get
			{
				// Always false; assignments are ignored, in line with the Selectable style being
				// turned off in the constructor.
				return false;
			}
			set
			{
			}
		}

        /// <summary>
        /// Gets default size for the control
        /// </summary>
        protected override Size DefaultSize
        {
            get
            {
                // Initial size, 300 by 200 pixels, used when the control is dropped on a form
                // without explicit bounds.
                return new Size(300, 200);
            }
        }
		/// <summary>
		/// Displays About Box.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public virtual void ShowAboutBox()
		{
			// Delegates to the licensing helper that is also used in the constructor.
			C1.Util.Licensing.ProviderInfo.ShowAboutBox(this);
		}

		#region Not supported

		/// <summary>
		/// Hiding it from the outside world.
		/// </summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), EditorBrowsable(EditorBrowsableState.Advanced)]
		public new System.Drawing.Text.TextRenderingHint TextRenderingHint
		{
			get
			{
                // Passes straight through to the base value; RelayoutElements copies it onto its
                // measuring Graphics.
                return base.TextRenderingHint;
			}
			set
			{
                base.TextRenderingHint = value;
			}
		}

        /// <summary>
        /// Hidden from designer serialization; the getter returns the base collection unchanged.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), EditorBrowsable(EditorBrowsableState.Never)]
        public new Control.ControlCollection Controls
        {
            get
            {
                return base.Controls;
            }
        }

        [Browsable(false), EditorBrowsable(EditorBrowsableState.Never), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public override bool AllowDrop
        {
            get
            {
                return base.AllowDrop;
            }
            // The getter passes through; the setter discards every assignment.
            set { }
        }

        /// <summary>
        /// The getter passes through; the setter discards the value, so no background image can be
        /// set.
        /// </summary>
        [Browsable(false), EditorBrowsable(EditorBrowsableState.Never), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public override Image BackgroundImage
        {
            get
            {
                return base.BackgroundImage;
            }
            set
            {
            }
        }

        /// <summary>
        /// The getter passes through; the setter discards the value.
        /// </summary>
        [Browsable(false), EditorBrowsable(EditorBrowsableState.Never), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public override ImageLayout BackgroundImageLayout
        {
            get
            {
                return base.BackgroundImageLayout;
            }
            set
            {
            }
        }

        /// <summary>
        /// Fixed at None by the constructor; later assignments are discarded.
        /// </summary>
        [Browsable(false), EditorBrowsable(EditorBrowsableState.Never), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public override BorderStyle BorderStyle
        {
            get
            {
                return base.BorderStyle;
            }
            set
            {
            }
        }

		/// <summary>
		/// Stays Empty as set in the constructor; the setter discards the value.
		/// </summary>
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Localizable(false)]
		public new Padding Padding
		{
			get
			{
				return base.Padding;
			}
			set
			{
			}
		}

        /// <summary>
        /// Fixed at None by the constructor; the setter discards the value.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public override ScrollBars ScrollBars
        {
            get
            {
                return base.ScrollBars;
            }
            set
            {
            }
        }

        /// <summary>
        /// The setter discards every assignment; the getter reports the base value.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public override Point ScrollPosition
        {
            get
            {
                return base.ScrollPosition;
            }
            set
            {
            }
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        public override Size ScrollSize
        {
            get
            {
                return base.ScrollSize;
            }
            set
            {
                // Forwarded to the base only once a window handle exists; earlier assignments are
                // dropped.
                if (IsHandleCreated)
                    base.ScrollSize = value;
            }
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        public override bool ScrollTrack
        {
            get
            {
                return base.ScrollTrack;
            }
            // The setter discards every assignment.
            set
            {
            }
        }

        #endregion Not supported

        #region Not supported events

        /// <summary>
        /// Redeclared with new so that the base events are hidden from the property grid and the
        /// code editor.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
		public new event EventHandler TabStopChanged;

		[EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
		public new event EventHandler PaddingChanged;

		[EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
		public new event EventHandler BackgroundImageChanged;

		[EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
		public new event EventHandler BackgroundImageLayoutChanged;

		[EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
		public new event ControlEventHandler ControlAdded;

		[EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
		public new event ControlEventHandler ControlRemoved;

		#endregion Not supported events

		#endregion

		protected override void OnBackColorChanged(EventArgs e)
		{
			// enable transparent background
			if (BackColor.A < 255)
			{
				// A translucent BackColor needs the background painted behind it, so the Opaque
				// style is turned off; this method never sets it again.
				SetStyle(ControlStyles.Opaque, false);
			}
			base.OnBackColorChanged(e);
			// Nested containers get the new back color before this control repaints.
			NotifyPanelsChanged(ChangeKind.BackColor);
			RefreshLayout();
		}

		protected override void OnForeColorChanged(EventArgs e)
		{
			base.OnForeColorChanged(e);

			// The close-button inner image falls back to ForeColor when HeaderForeColor is Empty,
			// so its default is refreshed first.
			_UpdateCloseButtonStyle();
			NotifyPanelsChanged(ChangeKind.ForeColor);
			RefreshLayout();
		}

		protected override void OnEnabledChanged(EventArgs e)
		{
			// The root element's state is synced before the base raises EnabledChanged, so
			// handlers see a consistent element.
			_element.Enabled = Enabled;
			base.OnEnabledChanged(e);
		}

		protected override void OnVisibleChanged(EventArgs e)
		{
			base.OnVisibleChanged(e);
			// Becoming visible marks the root element dirty, so changes made while hidden are laid
			// out again.
			if (Visible)
				_element.SetDirty();
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			// Nothing is painted while initializing, including the parent background.
			if (!_initializing)
			{
				// Rounded corners leave parts of the rectangle outside the region, so the parent
				// background is drawn behind them first.
				if (Corners > 0)
				{
					DrawUtil.DrawParentBackground(this, e.Graphics);
				}
				base.OnPaint(e);

				// Returns before the ValidateRect call below when any visible panel has a
				// BackColor with alpha below 255, or a tiled background image whose flags include
				// HasAlpha. Otherwise the whole client area is validated after the base paint.
				foreach (C1SplitterPanel p in _panels)
				{
					if (p.Visible)
					{
						if (p.BackColor.A < 255)
							return;

						Image img = p.BackgroundImage;
						if (img != null && ((img.Flags & (int)ImageFlags.HasAlpha) != 0) &&
							p.BackgroundImageLayout == ImageLayout.Tile)
							return;
					}
				}

				// validate immediately
				Win32.ValidateRect(Handle, IntPtr.Zero);
			}
		}

		protected override void OnFontChanged(EventArgs e)
		{
			base.OnFontChanged(e);
			// The tooltip font tracks the control font only when no tooltip font was assigned
			// explicitly.
			if (!_toolTipFontAssigned)
			{
				InnerTooltip.Font = Font;
			}
			NotifyPanelsChanged(ChangeKind.Font);
			RefreshLayout();
		}

		protected override void OnResize(EventArgs e)
		{
			base.OnResize(e);
            // The rounded clip region depends on ClientRectangle, so it is rebuilt on every
            // resize, even to zero size.
            _ResetClientArea();
            // A zero width or height is skipped, so the element tree is never sized or laid out
            // empty.
            if (Width > 0 && Height > 0)
            {
                _element.Parent.SetSize(Width, Height);
                if (!_initializing)
                    RelayoutElements();
            }
		}

		protected override void ScaleControl(SizeF factor, BoundsSpecified specified)
		{
			base.ScaleControl(factor, specified);

			// Uses the mean of the horizontal and vertical factors; a mean within 0.0001 of 1
			// counts as no scaling, so repeated scale calls at 100% change nothing.
			float f = (factor.Width + factor.Height) * 0.5f;
			if (f < 0.9999f || f > 1.0001f)
			{
				// scale metrics
				foreach (C1SplitterPanel p in _panels)
				{
					// Width and height are scaled from each panel's _OriginalWidth and
					// _OriginalHeight, while the minimums are scaled from their current values.
					p.Width = ScUtil.Scale(p._OriginalWidth, f);
					p.Height = ScUtil.Scale(p._OriginalHeight, f);
					p.MinWidth = ScUtil.Scale(p.MinWidth, f);
					p.MinHeight = ScUtil.Scale(p.MinHeight, f);
				}

				// Written to the fields directly, bypassing the setters' clamping and propagation.
				_borderWidth = ScUtil.Scale(_borderWidth, f);
				_splitterWidth = ScUtil.Scale(_splitterWidth, f);

				// The header line thickness stays unscaled: it is subtracted before scaling and
				// added back after. With HeaderHeight 21, HeaderLineWidth 0, FixedLineWidth 1 and
				// a factor of 1.5, the height 20 scales to 30, giving 31.
				int lineWidth = HeaderLineWidth;
				if (lineWidth == 0)
					lineWidth = FixedLineWidth;
				int hHeight = _headerHeight;
				if (LineBelowHeader) hHeight -= lineWidth;
				hHeight = ScUtil.Scale(hHeight, f);
				if (LineBelowHeader) hHeight += lineWidth;
				_headerHeight = hHeight;

				// One relayout covers all the metrics changed above.
				if (!_initializing)
					RelayoutElements();
			}
		}

		protected override void OnRightToLeftChanged(EventArgs e)
		{
			base.OnRightToLeftChanged(e);

			// Mirroring depends on IsRightToLeft, so the elements are laid out again.
			if (!_initializing)
				RelayoutElements();
		}

        protected override void OnParentChanged(EventArgs e)
        {
            base.OnParentChanged(e);
            // A new parent may supply a different ambient style; it is adopted under the same
            // conditions as in OnAmbientChangedVisualStyle.
            if (!_initializing && UseParentVisualStyle)
            {
                var visualStyle = _visualStyle.GetValue();
                if (visualStyle != VisualStyle.Custom && _IsInitializingInDesigner)
                    CurrentVisualStyle = visualStyle;
            }
        }

        private void _UpdateCloseButtonStyle()
        {
			// When the inner image color is not explicitly set, the new default is applied and the
			// current color is reset to it. When it is set, only the default changes and the
			// chosen color stays.
			if (!CloseButtonStyle.ShouldSerializeInnerImageColor())
			{
				CloseButtonStyle.DefaultInnerImageColor = _GetCloseButtonInnerImageColor();
				CloseButtonStyle.ResetInnerImageColor();
			}
			else
				CloseButtonStyle.DefaultInnerImageColor = _GetCloseButtonInnerImageColor();
        }

		private Color _GetCloseButtonInnerImageColor()
		{
			// The header fore color wins; Empty falls back to the control's ForeColor.
			Color c = HeaderForeColor;
			if (c.IsEmpty) c = ForeColor;
			return c;
		}

		#region Images

		private Image Combined_H
		{
			get
			{
				// Built once from the vertical handle image, large or small according to
				// EnlargeCollapsingHandle, by ScUtil.Replace2Colors with FixedLineColor and the
				// cue color. When CollapsingCueColor is Empty, the cue color is FixedLineColor.
				if (_combinedImage_H == null)
				{
					Color c = CollapsingCueColor;
					if (c.IsEmpty) c = FixedLineColor;
					_combinedImage_H = ScUtil.Replace2Colors(_enlargeCollapsingHandle ?
						SplitContainerTheme.VerticalHandleLargeImage : SplitContainerTheme.VerticalHandleSmallImage,
						FixedLineColor, c);
				}
				return _combinedImage_H;
			}
		}

		private Image Combined_V
		{
			get
			{
				// Same construction as Combined_H, but it starts from the horizontal handle
				// images.
				if (_combinedImage_V == null)
				{
					Color c = CollapsingCueColor;
					if (c.IsEmpty) c = FixedLineColor;
					_combinedImage_V = ScUtil.Replace2Colors(_enlargeCollapsingHandle ?
						SplitContainerTheme.HorizontalHandleLargeImage : SplitContainerTheme.HorizontalHandleSmallImage,
						FixedLineColor, c);
				}
				return _combinedImage_V;
			}
		}

		/// <summary>
		/// Each Horizontal image is one of 4 slices of Combined_H cut by ScUtil.ExtractImageH:
		/// First takes index 0, Second 1, Third 2 and Fourth 3, and each is cached in its own
		/// field.
		/// </summary>
		internal Image HorizontalImageFirst
		{
			get
			{
				if (_imageLeft_H == null)
				{
					_imageLeft_H = ScUtil.ExtractImageH(Combined_H, 0, 4);
				}
				return _imageLeft_H;
			}
		}

		internal Image HorizontalImageSecond
		{
			get
			{
				if (_imageUp_H == null)
				{
					_imageUp_H = ScUtil.ExtractImageH(Combined_H, 1, 4);
				}
				return _imageUp_H;
			}
		}

		internal Image HorizontalImageFourth
		{
			get
			{
				if (_imageLeftDown_H == null)
				{
					_imageLeftDown_H = ScUtil.ExtractImageH(Combined_H, 3, 4);
				}
				return _imageLeftDown_H;
			}
		}

		/// <summary>
		/// Index 2 of Combined_H, cached in _imageUpDown_H.
		/// </summary>
		internal Image HorizontalImageThird
		{
			get
			{
				if (_imageUpDown_H == null)
				{
					_imageUpDown_H = ScUtil.ExtractImageH(Combined_H, 2, 4);
				}
				return _imageUpDown_H;
			}
		}

		/// <summary>
		/// Each Vertical image is one of 4 slices of Combined_V cut by ScUtil.ExtractImageV, using
		/// the same index order as the Horizontal images.
		/// </summary>
		internal Image VerticalImageFirst
		{
			get
			{
				if (_imageLeft_V == null)
				{
					_imageLeft_V = ScUtil.ExtractImageV(Combined_V, 0, 4);
				}
				return _imageLeft_V;
			}
		}

		internal Image VerticalImageSecond
		{
			get
			{
				if (_imageUp_V == null)
				{
					_imageUp_V = ScUtil.ExtractImageV(Combined_V, 1, 4);
				}
				return _imageUp_V;
			}
		}

		internal Image VerticalImageFourth
		{
			get
			{
				if (_imageLeftDown_V == null)
				{
					_imageLeftDown_V = ScUtil.ExtractImageV(Combined_V, 3, 4);
				}
				return _imageLeftDown_V;
			}
		}

		/// <summary>
		/// Index 2 of Combined_V, cached in _imageUpDown_V.
		/// </summary>
		internal Image VerticalImageThird
		{
			get
			{
				if (_imageUpDown_V == null)
				{
					_imageUpDown_V = ScUtil.ExtractImageV(Combined_V, 2, 4);
				}
				return _imageUpDown_V;
			}
		}

		private void _ResetImages()
		{
			// Disposes and nulls all ten cached images, so the next getter call rebuilds them from
			// the current colors and handle size. It runs on color or size changes and on
			// disposal.
			if (_combinedImage_H != null)
			{
                _combinedImage_H.Dispose();
				_combinedImage_H = null;
			}
			if (_combinedImage_V != null)
			{
                _combinedImage_V.Dispose();
				_combinedImage_V = null;
			}
			if (_imageLeft_H != null)
			{
                _imageLeft_H.Dispose();
				_imageLeft_H = null;
			}
			if (_imageUp_H != null)
			{
                _imageUp_H.Dispose();
				_imageUp_H = null;
			}
			if (_imageLeftDown_H != null)
			{
                _imageLeftDown_H.Dispose();
				_imageLeftDown_H = null;
			}
			if (_imageUpDown_H != null)
			{
                _imageUpDown_H.Dispose();
				_imageUpDown_H = null;
			}
			if (_imageLeft_V != null)
			{
                _imageLeft_V.Dispose();
				_imageLeft_V = null;
			}
			if (_imageUp_V != null)
			{
                _imageUp_V.Dispose();
				_imageUp_V = null;
			}
			if (_imageLeftDown_V != null)
			{
                _imageLeftDown_V.Dispose();
				_imageLeftDown_V = null;
			}
			if (_imageUpDown_V != null)
			{
                _imageUpDown_V.Dispose();
				_imageUpDown_V = null;
			}
		}
		#endregion


        #region Inner parts properties

        internal bool IsLoading
        {
            get
            {
                // Exposes the shared suppression flag to the element and panel classes.
                return _initializing;
            }
        }

        internal bool IsInDesignMode
        {
            get
            {
                return base.DesignMode;
            }
        }

        internal SplitContainerElement RootElement
        {
            get
            {
                return _element;
            }
        }

        internal bool IsRightToLeft
        {
            get
            {
                // Only RightToLeft.Yes counts; No and Inherit both give false.
                return RightToLeft == RightToLeft.Yes;
            }
        }

        #endregion


        #region Internals

        internal void RelayoutElements()
        {
            // Marks the element dirty and sizes it to the client area before laying it out.
            // Setters above check _initializing before calling this method.
            _element.SetDirty();
            _element.Size = ClientSize;

            // Layout uses a temporary Graphics with the control's SmoothingMode and
            // TextRenderingHint, so measurements use the same settings as rendering.
            using (Graphics g = CreateGraphics())
            {
                g.SmoothingMode = SmoothingMode;
                g.TextRenderingHint = TextRenderingHint;
                _element.Layout(g);
            }
        }

        internal void RefreshLayout()
        {
            if (!_initializing)
            {
                // Does nothing during initialization; otherwise the element invalidates its parent
                // and the clip region is rebuilt for the current Corners.
                _element.InvalidateParent();
                _ResetClientArea();
            }
        }

        private void _ResetClientArea()
        {
            (Region as IDisposable)?.Dispose();
            // The previous Region was disposed just above and is cleared here. A new rounded
            // region is made only when Corners is positive, so 0 leaves the control rectangular.
            Region = null;
            if (Corners > 0) 
            {
                using (GraphicsPath gp = DrawUtil.CreatePath((C1.Framework.Corners)Corners, false, ClientRectangle))
                {
                    Region = new Region(gp);
                }
            }
        }

        private bool _IsInitializingInDesigner
        {
            get
            {
                // Returns false only when the control is sited in design mode and its designer is
                // an InitializableDesigner whose Initialized is false. Outside the designer, or
                // with any other designer, it returns true.
                var site = Site;
                if (site != null && site.DesignMode)
                {
                    var host = (IDesignerHost)site.GetService(typeof(IDesignerHost));
                    if (host != null)
                    {
                        if (host.GetDesigner(this) is InitializableDesigner designer)
                        {
                            if (!designer.Initialized)
                                return false;
                        }
                    }
                }
                return true;
            }
        }

		#region VisualStyle

		internal VisualStyle CurrentVisualStyle
        {
            get
            {
                // Not stored: each read asks VisualStylePreset.DetectPreset to match the current
                // properties against the presets.
                return VisualStylePreset.DetectPreset(this);
            }
            set
            {
                // Custom, the style already in effect and a disposed control are all ignored.
                if (value != VisualStyle.Custom && value != CurrentVisualStyle && !IsDisposed)
                {
                    // Remembers whether an init block was already open. ApplyPreset then sets many
                    // properties without each one relaying out or notifying. Afterwards a single
                    // VisualStyle notification and repaint follow, unless the outer init block is
                    // still open, in which case the flag stays true.
                    var manageInit = _initializing;
                    _initializing = true;
                    VisualStylePreset.ApplyPreset(this, value);

                    if (!manageInit)
                    {
                        _initializing = false;
                        NotifyPanelsChanged(ChangeKind.VisualStyle);
                        RefreshLayout();
                    }
                }
            }
        }

		#endregion VisualStyle

		internal void NotifyPanelsChanged(ChangeKind kind)
        {
            // No propagation while initializing or when UpdateNestedContainers is false; otherwise
            // each panel receives the change kind to forward to its nested containers.
            if (!_initializing && UpdateNestedContainers)
            {
                foreach (C1SplitterPanel p in _panels)
                {
                    p.PropagateNestedAppearance(kind);
                }
            }
        }

        #endregion


		#region Events

		/// <summary>
		/// Occurs when the splitter control is in the process of moving.
		/// </summary>
        [C1Description("C1SplitContainer.SplitterMoving", "Occurs when the splitter control is in the process of moving.")]
		public event SplitterCancelEventHandler SplitterMoving;

		/// <summary>
		/// Occurs when the splitter control is moved.
		/// </summary>
		[C1Description("C1SplitContainer.SplitterMoved", "Occurs when the splitter control is moved.")]
		public event SplitterEventHandler SplitterMoved;

		/// <summary>
		/// Raises the <see cref="E:SplitterMoving"/> event.
		/// </summary>
		/// <param name="e">A <see cref="SplitterCancelEventArgs"/> that contains the event data.</param>
		protected internal virtual void OnSplitterMoving(SplitterCancelEventArgs e)
		{
			// Raised with this control as the sender, and only when handlers are attached.
			if (SplitterMoving != null)
				SplitterMoving(this, e);
	    }

        /// <summary>
        /// Raises the <see cref="E:SplitterMoved"/> event.
        /// </summary>
        /// <param name="e">A <see cref="SplitterEventArgs"/> that contains the event data.</param>
        protected internal virtual void OnSplitterMoved(SplitterEventArgs e)
		{
			// Raised with this control as the sender, and only when handlers are attached.
			if (SplitterMoved != null)
				SplitterMoved(this, e);
		}

		#endregion Events

		#region Static methods

		[EditorBrowsable(EditorBrowsableState.Never)]
		public C1SplitterPanel HitTestPanel(Point point)
		{
			// Only a hit on a HeaderPanel maps to a panel; any other element, or no element,
			// returns null.
			Element el = HitTest(point);
			if (el is HeaderPanel ep)
				return ep.SplitterPanel;
			return null;
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		public static Cursor GetSplitterCursor(Element element)
		{
			// A HeightSplitterDragHandler gets the vertical resize cursor SizeNS, any other
			// splitter gets SizeWE, and a non-splitter gets null.
			if (element is SplitterElement)
			{
				if (!(element is HeightSplitterDragHandler))
					return Cursors.SizeWE;
				return Cursors.SizeNS;
			}
			return null;
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		public static bool GetSplitterResizeMode(Element element)
		{
			// Precondition: the element is a SplitterElement; the direct cast throws
			// InvalidCastException for any other type.
			return ((SplitterElement)element).IsDragging;
		}

		#endregion

		#region IC1ThemeControl

        /// <summary>
        /// Applies the theme. 
        /// </summary>
        /// <param name="newTheme"></param>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public void ThemeChanged(object newTheme)
        {
            // A null theme restores the built-in Office2010Blue style through _SetVisualStyle,
            // without the BeginUpdate and EndUpdate pair.
            if (newTheme == null)
                // set builtin visual style as default
                _SetVisualStyle(VisualStyle.Office2010Blue);
            else
            {
                // Brackets the whole read in an update block, so the many setter calls below are
                // batched by the base class.
                BeginUpdate();

                var xmlReader = new ThemeValueReader(newTheme);

                // First check if "VisualStyle" element exists. To use standard themes...
                var sblVisualStyle = xmlReader.GetEnum<VisualStyle>(ThemeKeyPrefix + "VisualStyle", VisualStyle.Custom);
                // A theme that names a preset under the VisualStyle key takes the same
                // reset-and-apply path as a null theme; otherwise every setting is read as a
                // custom theme.
                if (sblVisualStyle != VisualStyle.Custom)
                {
                    _SetVisualStyle(sblVisualStyle);
                }
                // ... or if it's custom file, we will read from file.
                else
                {
                    ReadCustomTheme(xmlReader);
                }

                EndUpdate();
            }
        }

        private void _SetVisualStyle(VisualStyle style)
        {
            // Need this to get "default" font.
            ResetFont();

            // Layout and tooltip properties are first set back to their constructor defaults, so
            // values from an earlier custom theme do not survive. The preset is applied last, so
            // its values win.
            ResetSplitterMovingColor();
            SplitterMovingOpacity = 0.5;
            SplitterWidth = 4;
            UseSizingCursor = true;

            EnlargeCollapsingHandle = false;
            HeaderHeight = 21;
            BoldHeaderFont = true;
            HeaderTextOffset = 6;
            LineBelowHeader = true;
            HeaderLineWidth = 0;
            FixedLineWidth = 1;

            ResetBorderColor();
			CloseButtonStyle.Reset();
            ResetHeaderButtonBackColor();

            ToolTipBackColor = SystemColors.Info;
            ToolTipForeColor = SystemColors.InfoText;
            ToolTipFont = null;
            ToolTipBorder = true;
            ToolTipBorderColor = Color.Gray;
            ToolTipShadow = true;
            ToolTipRoundedCorners = false;
            ToolTipUseFading = true;

            // Assigning VisualStyle also clears _useParentStyle, so a themed control stops
            // inheriting its parent's style.
            this.VisualStyle = style;
        }

        private void ReadCustomTheme(ThemeValueReader xmlReader)
        {
            string strCommon = ThemeKeyPrefix + "Common\\",
                    strSplitter = ThemeKeyPrefix + "Splitter\\",
                    strCollapsingArea = ThemeKeyPrefix + "CollapsingArea\\",
                    strPanelHeader = ThemeKeyPrefix + "PanelHeader\\",
                    strPanelHeaderCloseButton = strPanelHeader + "CloseButton\\",
                    strToolTip = ThemeKeyPrefix + "Tooltip\\",
                    strMisc = ThemeKeyPrefix + "Miscellaneous\\";

			// Starts from the System preset as a base, then overrides it with the values present
			// in the theme.
			CurrentVisualStyle = VisualStyle.System;

            Color color;

            // common
            color =  xmlReader.GetColor(strCommon + "BackColor", Color.Empty);
            // A missing common color leaves BackColor or ForeColor as the preset set them, whereas
            // most later colors fall back to their Reset method.
            if (!color.IsEmpty) BackColor = color;
            color =  xmlReader.GetColor(strCommon + "ForeColor", Color.Empty);
            if (!color.IsEmpty) ForeColor = color;
            string strKey = strCommon + "Font";
            if (xmlReader.HasValue(strKey))
                Font = xmlReader.GetFont(strKey);
            else
                ResetFont();

            // A missing numeric or boolean key falls back to the literal default given in the
            // call. Values go through the property setters, so out-of-range theme numbers are
            // clamped, for example a SplitterWidth above SplitterDefaults.ScaledHalfMaxSize.
            Corners = xmlReader.GetInt(strCommon + "Corners", 0);

            // splitter
            color = xmlReader.GetColor(strSplitter + "SplitterColor", Color.Empty);
            if (!color.IsEmpty) SplitterColor = color;
            else ResetSplitterColor();

            color = xmlReader.GetColor(strSplitter + "SplitterMovingColor", Color.Empty);
            if (!color.IsEmpty) SplitterMovingColor = color;
            else ResetSplitterMovingColor();

            SplitterMovingOpacity = xmlReader.GetDouble(strSplitter + "SplitterMovingOpacity", 0.5);
            SplitterWidth = xmlReader.GetInt(strSplitter + "SplitterWidth", 4);
            UseSizingCursor = xmlReader.GetBool(strSplitter + "UseSizingCursor", true);

            // collapsing area
            color = xmlReader.GetColor(strCollapsingArea + "CollapsingAreaColor", Color.Empty);
            if (!color.IsEmpty) CollapsingAreaColor = color;
            else ResetCollapsingAreaColor();

            color = xmlReader.GetColor(strCollapsingArea + "CollapsingCueColor", Color.Empty);
            if (!color.IsEmpty) CollapsingCueColor = color;
            else ResetCollapsingCueColor();

            EnlargeCollapsingHandle = xmlReader.GetBool(strCollapsingArea + "EnlargeCollapsingHandle", false);

            // panel headers
            HeaderHeight = xmlReader.GetInt(strPanelHeader + "HeaderHeight", 21);
            BoldHeaderFont = xmlReader.GetBool(strPanelHeader + "BoldHeaderFont", true);
            HeaderTextOffset = xmlReader.GetInt(strPanelHeader + "HeaderTextOffset", 6);

            color = xmlReader.GetColor(strPanelHeader + "HeaderBackColor", Color.Empty);
            if (!color.IsEmpty) HeaderBackColor = color;
            else ResetHeaderBackColor();

            color = xmlReader.GetColor(strPanelHeader + "HeaderButtonBackColor", Color.Empty);
            if (!color.IsEmpty) HeaderButtonBackColor = color;
            else ResetHeaderButtonBackColor();

            color = xmlReader.GetColor(strPanelHeader + "HeaderForeColor", Color.Empty);
            if (!color.IsEmpty) HeaderForeColor = color;
            else ResetHeaderForeColor();

            LineBelowHeader = xmlReader.GetBool(strPanelHeader + "LineBelowHeader", true);
            HeaderLineWidth = xmlReader.GetInt(strPanelHeader + "HeaderLineWidth", 0);

            // panel header's close buttom
            color = xmlReader.GetColor(strPanelHeaderCloseButton + "ImageColor", Color.Empty);
            // Normal close-button state: each missing color calls the matching Reset, and Border
            // defaults to 6 when absent.
            if (!color.IsEmpty) CloseButtonStyle.ImageColor = color;
            else CloseButtonStyle.ResetImageColor();

            color = xmlReader.GetColor(strPanelHeaderCloseButton + "InnerImageColor", Color.Empty);
            if (!color.IsEmpty) CloseButtonStyle.InnerImageColor = color;
            else CloseButtonStyle.ResetInnerImageColor();

            color = xmlReader.GetColor(strPanelHeaderCloseButton + "BackColor", Color.Empty);
            if (!color.IsEmpty) CloseButtonStyle.BackColor = color;
            else CloseButtonStyle.ResetBackColor();

            color = xmlReader.GetColor(strPanelHeaderCloseButton + "BorderColor", Color.Empty);
            if (!color.IsEmpty) CloseButtonStyle.BorderColor = color;
            else CloseButtonStyle.ResetBorderColor();

			CloseButtonStyle.Border = xmlReader.GetInt(strPanelHeaderCloseButton + "Border", 6);

            // hot state
            string strPanelHeaderCloseButtonHot = strPanelHeaderCloseButton + "Hot\\";
            // The hot state follows the same pattern under the Hot sub-key, with its own Reset
            // methods and the same default Border of 6.
            color = xmlReader.GetColor(strPanelHeaderCloseButtonHot + "ImageColor", Color.Empty);
            if (!color.IsEmpty) CloseButtonStyle.Hot.ImageColor = color;
            else CloseButtonStyle.Hot.ResetImageColor();

            color = xmlReader.GetColor(strPanelHeaderCloseButtonHot + "InnerImageColor", Color.Empty);
            if (!color.IsEmpty) CloseButtonStyle.Hot.InnerImageColor = color;
            else CloseButtonStyle.Hot.ResetInnerImageColor();

            color = xmlReader.GetColor(strPanelHeaderCloseButtonHot + "BackColor", Color.Empty);
            if (!color.IsEmpty) CloseButtonStyle.Hot.BackColor = color;
            else CloseButtonStyle.Hot.ResetBackColor();

            color = xmlReader.GetColor(strPanelHeaderCloseButtonHot + "BorderColor", Color.Empty);
            if (!color.IsEmpty) CloseButtonStyle.Hot.BorderColor = color;
            else CloseButtonStyle.Hot.ResetBorderColor();

			CloseButtonStyle.Hot.Border = xmlReader.GetInt(strPanelHeaderCloseButtonHot + "Border", 6);

            // pressed state
            string strPanelHeaderCloseButtonPressed = strPanelHeaderCloseButton + "Pressed\\";
            // The pressed state follows the same pattern under the Pressed sub-key.
            color = xmlReader.GetColor(strPanelHeaderCloseButtonPressed + "ImageColor", Color.Empty);
            if (!color.IsEmpty) CloseButtonStyle.Pressed.ImageColor = color;
            else CloseButtonStyle.Pressed.ResetImageColor();

            color = xmlReader.GetColor(strPanelHeaderCloseButtonPressed + "InnerImageColor", Color.Empty);
            if (!color.IsEmpty) CloseButtonStyle.Pressed.InnerImageColor = color;
            else CloseButtonStyle.Pressed.ResetInnerImageColor();

            color = xmlReader.GetColor(strPanelHeaderCloseButtonPressed + "BackColor", Color.Empty);
            if (!color.IsEmpty) CloseButtonStyle.Pressed.BackColor = color;
            else CloseButtonStyle.Pressed.ResetBackColor();

            color = xmlReader.GetColor(strPanelHeaderCloseButtonPressed + "BorderColor", Color.Empty);
            if (!color.IsEmpty) CloseButtonStyle.Pressed.BorderColor = color;
            else CloseButtonStyle.Pressed.ResetBorderColor();

			CloseButtonStyle.Pressed.Border = xmlReader.GetInt(strPanelHeaderCloseButtonPressed + "Border", 6);

            // ToolTip
			ToolTipGradient = xmlReader.GetEnum<ToolTipGradient>(strToolTip + "Gradient", ToolTipGradient.None);

            // Only a solid brush is used for the tooltip background; a gradient or a missing entry
            // gives SystemColors.Info, and the setter would also turn a translucent color into
            // Info.
            ThemeSolidBrush tbrsh = GradientBrushCache.ReadGradient(xmlReader, strToolTip + "Background") as ThemeSolidBrush;
            ToolTipBackColor = tbrsh != null ? tbrsh.Color : SystemColors.Info;
            color = xmlReader.GetColor(strToolTip + "TextColor", Color.Empty);
            ToolTipForeColor = !color.IsEmpty ? color : SystemColors.InfoText;
            strKey = strToolTip + "Font";
            // A theme font pins the tooltip font; without one, null makes the tooltip follow the
            // control Font again.
            if (xmlReader.HasValue(strKey))
                ToolTipFont = xmlReader.GetFont(strKey);
            else
                ToolTipFont = null;

            ToolTipBorder = xmlReader.GetBool(strToolTip + "HasBorder", true);
            color =  xmlReader.GetColor(strToolTip + "BorderColor", Color.Empty);
            ToolTipBorderColor = !color.IsEmpty ? color : Color.Gray;
            ToolTipShadow = xmlReader.GetBool(strToolTip + "HasShadow", true);
            // A missing RoundedCorners key yields true here.
            ToolTipRoundedCorners = xmlReader.GetBool(strToolTip + "RoundedCorners", true);
            ToolTipUseFading = xmlReader.GetBool(strToolTip + "UseFading", true);

            // miscellaneous
            color = xmlReader.GetColor(strMisc + "FixedLineColor", Color.Empty);
            // A missing key resets the fixed line color to the theme frame color, which also drops
            // the handle image cache if the color changes.
            if (!color.IsEmpty) FixedLineColor = color;
            else ResetFixedLineColor();

            FixedLineWidth = xmlReader.GetInt(strMisc + "FixedLineWidth", 1);
            // A missing border color resets it to Empty, which ShouldSerializeBorderColor treats
            // as unset.
            color =  xmlReader.GetColor(strMisc + "BorderColor", Color.Empty);
            if (!color.IsEmpty) BorderColor = color;
            else ResetBorderColor();
        }
		#endregion
	}
}
