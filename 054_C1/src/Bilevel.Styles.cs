/*
 * Builds and stores the Style objects that the input panel's parts are drawn with, keeping one
 * array per enum category and using each enum value, cast to int, as its array index. A StyleSet
 * is created for one panel and one StyleHost theme. BuildStyles reads the theme's brushes and
 * images, scales every padding, margin and spacing through the panel's zoom methods, and writes
 * each style through the typed indexers. Most entries follow one pattern: the base style is
 * registered, Hot, Pressed, HotPressed or Disabled variants are cloned from it, and images are
 * assigned after the cloning so each variant carries only its own image. The only resource the set
 * owns is a rescaled copy of the menu separator image, which survives rebuilds while the design
 * zoom stays the same and is disposed by Reset.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using C1.Framework;
using C1.Win.BrataRel;

internal partial class StyleHost
{
	/// <summary>
	/// Nested in StyleHost, so it reads the theme's private image fields, the static hot-text
	/// brushes and the per-category style counts directly. One instance pairs a single panel with a
	/// single theme.
	/// </summary>
	internal class StyleSet
	{
		#region Fields

		/// <summary>
		/// Panel whose zoom methods scale every size and thickness in this class, and whose design
		/// scale factor decides whether the separator image is rescaled.
		/// </summary>
		private BrataRel _inputPanel;
		/// <summary>
		/// Source of all brushes and images used by BuildStyles. Themes returned by
		/// StyleHost.GetTheme are cached per visual style, so these images can be shared with other
		/// sets, and this class disposes none of them.
		/// </summary>
		private StyleHost _theme;

		/// <summary>
		/// One slot per name of the matching enum, sized in the constructor from StyleHost's static
		/// counts. A slot stays null until BuildStyles or an indexer setter fills it.
		/// </summary>
		private Style[]
			_coreStyles,
			_comboStyles,
			_groupStyles,
			_menuStyles,
			_navigatorStyles,
			_scrollStyles,
			_calendarStyles,
			_trackBarStyles;

		/// <summary>
		/// Rescaled copy of the theme's menu separator image. It is created and owned here,
		/// disposed only by DisposeZoomed, and null whenever no rescaling applies.
		/// </summary>
		private Image _separatorZoomed;
		/// <summary>
		/// Design zoom that the current _separatorZoomed was made for. As a float field it starts
		/// at 0, so the first BuildStyles always runs the rescaling check.
		/// </summary>
		private float _designZoom;

		#endregion Fields

		#region Constructor

		/// <summary>
		/// Allocates every category array at the length of its enum's name list. Nothing is built
		/// here, so reading an indexer before BuildStyles returns null.
		/// </summary>
		internal StyleSet(BrataRel inputPanel, StyleHost theme)
		{
			_inputPanel = inputPanel;
			_theme = theme;

			_coreStyles = new Style[_coreStylesCount];
			_comboStyles = new Style[_comboStylesCount];
			_groupStyles = new Style[_groupStylesCount];
			_menuStyles = new Style[_menuStylesCount];
			_navigatorStyles = new Style[_navigatorStylesCount];
			_scrollStyles = new Style[_scrollStylesCount];
			_calendarStyles = new Style[_calendarStylesCount];
			_trackBarStyles = new Style[_trackBarStylesCount];
		}

		#endregion Constructor

		#region Init

		/// <summary>
		/// Drops the rescaled separator so the next BuildStyles creates a new one. The
		/// ItemSeparator style built earlier still refers to the disposed bitmap until BuildStyles
		/// assigns a fresh image to it.
		/// </summary>
		internal void Reset()
		{
			DisposeZoomed();
		}

		/// <summary>
		/// Acts only when a rescaled image exists: it disposes the image, clears the field and sets
		/// _designZoom to 1. Because 1 is the zoom at which no copy is made, a later build at zoom
		/// 1 skips the rescale block altogether.
		/// </summary>
		private void DisposeZoomed()
		{
			if (_separatorZoomed != null)
			{
				_separatorZoomed.Dispose();
				_separatorZoomed = null;
				_designZoom = 1F;
			}
		}

		#endregion Init

		#region Properties

		public BrataRel Panel
		{
			get
			{
				return _inputPanel;
			}
		}
		public StyleHost Theme
		{
			get
			{
				return _theme;
			}
		}

		#endregion Properties

		#region Indexer

		/// <summary>
		/// All eight indexers carry the name Item, since C# requires every indexer of one type to
		/// share the same IndexerName, and they differ only in the enum type of the key. Each one
		/// casts the enum straight to an array index, so a value outside 0 to count-1 throws
		/// IndexOutOfRangeException.
		/// </summary>
		[System.Runtime.CompilerServices.IndexerName("Item")]
		internal Style this[CoreStyles styleElement]
		{
			get { return _coreStyles[(int)styleElement]; }
			// Setters only replace the reference in the slot; the previous Style object is left
			// alone.
			set { _coreStyles[(int)styleElement] = value; }
		}
		[System.Runtime.CompilerServices.IndexerName("Item")]
		internal Style this[ComboBoxStyles styleElement]
		{
			get { return _comboStyles[(int)styleElement]; }
			set { _comboStyles[(int)styleElement] = value; }
		}

		[System.Runtime.CompilerServices.IndexerName("Item")]
		internal Style this[GroupStyles styleElement]
		{
			get { return _groupStyles[(int)styleElement]; }
			set { _groupStyles[(int)styleElement] = value; }
		}

		[System.Runtime.CompilerServices.IndexerName("Item")]
		internal Style this[MenuStyles styleElement]
		{
			get { return _menuStyles[(int)styleElement]; }
			set { _menuStyles[(int)styleElement] = value; }
		}

		[System.Runtime.CompilerServices.IndexerName("Item")]
		internal Style this[NavigatorStyles styleElement]
		{
			get { return _navigatorStyles[(int)styleElement]; }
			set { _navigatorStyles[(int)styleElement] = value; }
		}

		[System.Runtime.CompilerServices.IndexerName("Item")]
		internal Style this[ScrollBarStyles styleElement]
		{
			get { return _scrollStyles[(int)styleElement]; }
			set { _scrollStyles[(int)styleElement] = value; }
		}

		[System.Runtime.CompilerServices.IndexerName("Item")]
		internal Style this[CalendarStyles styleElement]
		{
			get { return _calendarStyles[(int)styleElement]; }
			set { _calendarStyles[(int)styleElement] = value; }
		}

		[System.Runtime.CompilerServices.IndexerName("Item")]
		internal Style this[TrackBarStyles styleElement]
		{
			get { return _trackBarStyles[(int)styleElement]; }
			set { _trackBarStyles[(int)styleElement] = value; }
		}
		#endregion Indexer

		#region Misc Utilities

		/// <summary>
		/// Exposes the panel's font zoom. The separator check in BuildStyles does not use it; it
		/// uses DesignScaleFactor times InputUtil.DpiK instead.
		/// </summary>
		internal float ScaleFactor
		{
			get
			{
				return _inputPanel.FontZoom;
			}
		}
		/// <summary>
		/// Scales a single length through the panel's Zoom; BuildStyles uses it for the rescaled
		/// separator width.
		/// </summary>
		internal int ScaleValue(int value)
		{
			return _inputPanel.Zoom(value);
		}
		/// <summary>
		/// Width and height pairs go through ZoomSize, while the Size overload below goes through
		/// ZoomSizeValue; BuildStyles passes (0, 0) for several panels, so even zero spacing goes
		/// through the panel.
		/// </summary>
		internal Size ScaleSize(int width, int height)
		{
			return _inputPanel.ZoomSize(width, height);
		}
		internal Size ScaleSize(Size size)
		{
			return _inputPanel.ZoomSizeValue(size);
		}
		/// <summary>
		/// One value for all four sides. PairThickness takes a horizontal and a vertical value, and
		/// the ThicknessOf overloads take four explicit sides; all of them are passed through the
		/// panel's zoom.
		/// </summary>
		internal Thickness UniformThickness(int allSides)
		{
			return _inputPanel.ZoomThickness(allSides);
		}

		/// <summary>
		/// Arguments come in horizontal, vertical order, so BuildStyles' PairThickness(0, 3) for
		/// the calendar header asks for vertical padding only.
		/// </summary>
		internal Thickness PairThickness(int horiz, int vert)
		{
			return _inputPanel.ZoomThicknessHorizontalVertical(horiz, vert);
		}
		internal Thickness ThicknessOf(int left, int top, int right, int bottom)
		{
			return _inputPanel.ZoomThicknessAllSides(left, top, right, bottom);
		}
		/// <summary>
		/// Lets a WinForms Padding, such as InputPanelDefaults.DefaultPadding, be scaled the same
		/// way as the other helpers while keeping left, top, right, bottom order.
		/// </summary>
		internal Thickness ThicknessOf(Padding p)
		{
			return _inputPanel.ZoomThicknessAllSides(p.Left, p.Top, p.Right, p.Bottom);
		}

		#endregion Misc Utilities

		#region Styles

		/// <summary>
		/// Creates new Style objects for every entry it writes, so a caller holding a Style from an
		/// earlier build keeps the old object. It runs in a fixed order: fetch the shared brushes,
		/// refresh the separator copy, then fill the core, combo box, group, menu, navigator,
		/// scroll bar, calendar and track bar entries.
		/// </summary>
		internal void BuildStyles()
		{
			StyleHost theme = _theme;
			// Scratch variables reused for each entry. The variants in hot, pressed, hotPressed
			// and disabledStyle matter only once they are attached to the base style they were
			// cloned from.
			Style childStyle, hot, pressed, hotPressed, disabledStyle;

			// Fetched once from the theme. Any of them is null if InitBrushes did not set that
			// slot for the theme's visual style.
			Brush
				inner = theme.GetBrush(InputThemeBrush.DefaultInner),
				outer = theme.GetBrush(InputThemeBrush.DefaultOuter),
				disabled = theme.GetBrush(InputThemeBrush.Disabled);

			// The design zoom is the panel's design scale factor times InputUtil.DpiK. It is
			// compared with the zoom the cached separator was made for, so the bitmap is rebuilt
			// only when this product changes.
			float designZoom = _inputPanel.DesignScaleFactor * InputUtil.DpiK;
			if (designZoom != _designZoom)
			{
				DisposeZoomed();
				// Within 0.00001 of 1 no copy is made, and the theme's own separator is used.
				// Example: a product of 1.5 builds a bitmap and records 1.5, and a later build at
				// 1.5 reuses it. A build at 1.0 then disposes it, leaves _designZoom at 1 and
				// falls back to the theme image.
				if (Math.Abs(designZoom - 1) > .00001)
				{
					// Only the width is scaled, and it goes through ScaleValue, that is the
					// panel's Zoom, rather than through designZoom itself; the height keeps the
					// source image's value. The Bitmap(Image, Size) constructor draws the source
					// into a new bitmap of that size.
					Size size = theme._menuSeparatorImage.Size;
					size.Width = ScaleValue(size.Width);
					_separatorZoomed = new Bitmap(theme._menuSeparatorImage, size);
					_designZoom = designZoom;
				}
			}

			// Template for text-bearing entries: ampersand prefixes are shown as hot-key
			// underlines, and text does not wrap. Only entries cloned from it take these two
			// settings from here; entries made with new Style() set their own.
			Style defaultStyle = new Style()
			{
				HotkeyPrefix = System.Drawing.Text.HotkeyPrefix.Show,
				WordWrap = false
			};

			// The button image cell gets a style with no values of its own.
			childStyle = new Style();
			this[CoreStyles.ButtonImageCell] = childStyle;

			childStyle = defaultStyle.Clone();
			childStyle.HorizontalAlignment = Alignment.Center;
			childStyle.VerticalAlignment = Alignment.Center;
			childStyle.Padding = UniformThickness(4);
			childStyle.ChildSpacing = ScaleSize(4, 4);
			this[CoreStyles.ButtonInner] = childStyle;

			// The Hot, Pressed and Disabled copies are taken after the layout values but before
			// any back image is set. Each one therefore starts without the normal toggle image and
			// receives only the image assigned to it below.
			hot = childStyle.Clone();
			pressed = childStyle.Clone();
			childStyle.Disabled = childStyle.Clone();

			childStyle.BackImage = theme._toggleButtonNormalImage;
			childStyle.Disabled.ForeBrush = disabled;
			childStyle.Disabled.BackImage = theme._toggleButtonDisabledImage;
			hot.BackImage = theme._toggleButtonHotImage;
			pressed.BackImage = theme._toggleButtonPressedImage;

			// The style was registered under ButtonInner above, and Style is a reference type, as
			// the assignments through childStyle.Disabled show, so attaching Hot and Pressed here
			// still changes the stored entry.
			childStyle.Hot = hot;
			childStyle.Pressed = pressed;

			childStyle = new Style();
			// A single unit of bottom padding, scaled like every other thickness.
			childStyle.Padding = ThicknessOf(0, 0, 0, 1);
			this[CoreStyles.ButtonTextCell] = childStyle;

			childStyle = new Style();
			childStyle.HorizontalAlignment = Alignment.Spread;
			childStyle.VerticalAlignment = Alignment.Spread;
			childStyle.Padding = UniformThickness(2);
			this[CoreStyles.CheckRadio] = childStyle;

			childStyle = new Style();
			childStyle.ImageAlignment = ImageAlignment.Center;
			childStyle.ImageScaling = ImageScaling.None;
			this[CoreStyles.CheckRadioImage] = childStyle;

			// The three CheckRadio text positions differ only in alignment and in which side has
			// the gap toward the glyph: left text pads on its left, right text on its right, top
			// text on its top.
			childStyle = defaultStyle.Clone();
			childStyle.HorizontalAlignment = Alignment.Near;
			childStyle.VerticalAlignment = Alignment.Center;
			childStyle.Padding = ThicknessOf(4, 0, 0, 0);
			this[CoreStyles.CheckRadioLeft] = childStyle;

			childStyle = defaultStyle.Clone();
			childStyle.HorizontalAlignment = Alignment.Far;
			childStyle.VerticalAlignment = Alignment.Center;
			childStyle.Padding = ThicknessOf(0, 0, 4, 0);
			this[CoreStyles.CheckRadioRight] = childStyle;

			childStyle = defaultStyle.Clone();
			childStyle.HorizontalAlignment = Alignment.Center;
			childStyle.VerticalAlignment = Alignment.Near;
			childStyle.Padding = ThicknessOf(0, 2, 0, 0);
			this[CoreStyles.CheckRadioTop] = childStyle;

			childStyle = new Style();
			childStyle.BackImageScaling = ImageScaling.None;
			this[CoreStyles.DropDownDateArrow] = childStyle;
			// hot and Disabled are cloned before the normal arrow image is set, so neither
			// inherits it. Disabled gets its own image, and hot gets the hot image.
			hot = childStyle.Clone();
			childStyle.Disabled = childStyle.Clone();

			childStyle.Disabled.BackImage = theme._dateArrowDisabledImage;
			childStyle.BackImage = theme._dateArrowNormalImage;

			hot.BackImage = theme._dateArrowHotImage;

			childStyle.Hot = hot;
			// Pressed is the same object as Hot, not a copy, so pressing shows the hot arrow and a
			// change to one state changes both.
			childStyle.Pressed = hot;

			childStyle = new Style();
			childStyle.HorizontalAlignment = Alignment.Center;
			childStyle.VerticalAlignment = Alignment.Center;
			childStyle.ChildSpacing = ScaleSize(0, 0);
			this[CoreStyles.DropDownDateElement] = childStyle;
			// The three state copies keep identical values to the base; no state-specific image or
			// brush is set for this element.
			hot = childStyle.Clone();
			pressed = childStyle.Clone();
			childStyle.Disabled = childStyle.Clone();
			childStyle.Hot = hot;
			childStyle.Pressed = pressed;

			childStyle = new Style();
			this[CoreStyles.ImageElement] = childStyle;
			childStyle = new Style();
			childStyle.ImageAllowFlip = true;
			this[CoreStyles.ImageElementFlip] = childStyle;
			childStyle = new Style();
			childStyle.HorizontalAlignment = Alignment.Center;
			childStyle.VerticalAlignment = Alignment.Center;
			this[CoreStyles.ImageCell] = childStyle;
			childStyle = defaultStyle.Clone();
			childStyle.ForeBrush = inner;
			this[CoreStyles.InnerText] = childStyle;
			// Disabled is cloned after ForeBrush is set and then only its brush is replaced, so
			// every other text setting carries over. The same clone-then-swap-brush step repeats
			// for many entries below.
			childStyle.Disabled = childStyle.Clone();
			childStyle.Disabled.ForeBrush = disabled;

			childStyle = defaultStyle.Clone();
			childStyle.ChildSpacing = ScaleSize(4, 2);
			this[CoreStyles.InnerPanel] = childStyle;
			childStyle = new Style();
			childStyle.HorizontalAlignment = Alignment.Spread;
			childStyle.VerticalAlignment = Alignment.Spread;
			childStyle.Padding = UniformThickness(2);
			this[CoreStyles.InputImage] = childStyle;
			childStyle.Disabled = childStyle.Clone();
			childStyle.Disabled.ForeBrush = disabled;

			childStyle = defaultStyle.Clone();
			childStyle.HorizontalAlignment = Alignment.Spread;
			childStyle.VerticalAlignment = Alignment.Spread;
			this[CoreStyles.InputLabel] = childStyle;
			childStyle.Disabled = childStyle.Clone();
			childStyle.Disabled.ForeBrush = disabled;

			childStyle = new Style();
			childStyle.HorizontalAlignment = Alignment.Spread;
			childStyle.VerticalAlignment = Alignment.Spread;
			// The outer input panel takes its padding from InputPanelDefaults.DefaultPadding,
			// scaled like the literal values, and its fill from the theme's InputPanel brush.
			childStyle.Padding = ThicknessOf(InputPanelDefaults.DefaultPadding);
			childStyle.BackBrush = theme.GetBrush(InputThemeBrush.InputPanel);
			this[CoreStyles.InputPanel] = childStyle;

			childStyle = new Style();
			childStyle.BackBrush = theme.GetBrush(InputThemeBrush.InputSeparator);
			this[CoreStyles.InputSeparator] = childStyle;

			// Three alignment-only containers follow: spread in both directions, spread and
			// top-aligned, and spread and vertically centred.
			childStyle = new Style();
			childStyle.HorizontalAlignment = Alignment.Spread;
			childStyle.VerticalAlignment = Alignment.Spread;
			this[CoreStyles.OuterElement] = childStyle;
			childStyle = new Style();
			childStyle.HorizontalAlignment = Alignment.Spread;
			childStyle.VerticalAlignment = Alignment.Near;
			this[CoreStyles.TopAlignedElement] = childStyle;
			childStyle = new Style();
			childStyle.HorizontalAlignment = Alignment.Spread;
			childStyle.VerticalAlignment = Alignment.Center;
			this[CoreStyles.CenterAlignedElement] = childStyle;

			childStyle = defaultStyle.Clone();
			childStyle.ForeBrush = outer;
			this[CoreStyles.OuterText] = childStyle;
			childStyle = new Style();
			childStyle.HorizontalAlignment = Alignment.Spread;
			childStyle.VerticalAlignment = Alignment.Center;
			childStyle.Padding = UniformThickness(2);
			this[CoreStyles.ProgressBar] = childStyle;
			childStyle.Disabled = childStyle.Clone();
			childStyle.Disabled.ForeBrush = disabled;

			childStyle = new Style();
			// The progress bar frame image is set before Disabled is cloned, so the disabled frame
			// keeps the same image and changes only its fore brush.
			childStyle.BackImage = theme._progressBarImage;
			childStyle.Padding = UniformThickness(2);
			this[CoreStyles.ProgressBarElement] = childStyle;
			childStyle.Disabled = childStyle.Clone();
			childStyle.Disabled.ForeBrush = disabled;

			childStyle = new Style();
			childStyle.BackImageScaling = ImageScaling.Stretch;
			this[CoreStyles.ProgressBarProgress] = childStyle;
			childStyle.Disabled = childStyle.Clone();
			// Disabled is cloned before the normal progress image is set, so it ends up holding
			// only the disabled image.
			childStyle.Disabled.BackImage = theme._progressDisabledImage;
			childStyle.Disabled.ForeBrush = disabled;
			childStyle.BackImage = theme._progressNormalImage;

			childStyle = new Style();
			childStyle.BackImageScaling = ImageScaling.None;
			// The spin arrows get Hot and Disabled variants but no Pressed variant; their images
			// are drawn unscaled.
			this[CoreStyles.SpinUpArrow] = childStyle;
			hot = childStyle.Clone();
			childStyle.Disabled = childStyle.Clone();
			hot.BackImage = theme._spinUpArrowHotImage;
			childStyle.BackImage = theme._spinUpArrowNormalImage;
			childStyle.Disabled.BackImage = theme._spinUpArrowDisabledImage;
			childStyle.Hot = hot;

			childStyle = new Style();
			childStyle.BackImageScaling = ImageScaling.None;
			this[CoreStyles.SpinDownArrow] = childStyle;
			hot = childStyle.Clone();
			childStyle.Disabled = childStyle.Clone();
			hot.BackImage = theme._spinDownArrowHotImage;
			childStyle.BackImage = theme._spinDownArrowNormalImage;
			childStyle.Disabled.BackImage = theme._spinDownArrowDisabledImage;
			childStyle.Hot = hot;

			childStyle = new Style();
			childStyle.HorizontalAlignment = Alignment.Center;
			childStyle.VerticalAlignment = Alignment.Center;
			this[CoreStyles.SpinUpButton] = childStyle;
			hot = childStyle.Clone();
			pressed = childStyle.Clone();
			childStyle.Disabled = childStyle.Clone();
			childStyle.Hot = hot;
			childStyle.Pressed = pressed;

			childStyle = new Style();
			childStyle.HorizontalAlignment = Alignment.Center;
			childStyle.VerticalAlignment = Alignment.Center;
			this[CoreStyles.SpinDownButton] = childStyle;
			hot = childStyle.Clone();
			pressed = childStyle.Clone();
			childStyle.Disabled = childStyle.Clone();
			childStyle.Hot = hot;
			childStyle.Pressed = pressed;

			// Text box frame: a stretched border image over a back brush, with uneven four-sided
			// padding. Hot replaces both the image and the brush, and Disabled replaces the image,
			// the brush and the fore brush.
			childStyle = defaultStyle.Clone();
			childStyle.Padding = ThicknessOf(4, 4, 3, 5);
			childStyle.BackImageScaling = ImageScaling.Stretch;
			childStyle.BackImage = theme._textBoxNormalImage;
			childStyle.ForeBrush = inner;
			childStyle.BackBrush = theme.GetBrush(InputThemeBrush.TextArea);
			this[CoreStyles.TextBoxElement] = childStyle;
			// This clone is taken after the normal frame image and TextArea brush are set, so hot
			// starts with both and then overrides them with the active image and the TextAreaHot
			// brush.
			hot = childStyle.Clone();
			hot.BackImage = theme._textBoxActiveImage;
			hot.BackBrush = theme.GetBrush(InputThemeBrush.TextAreaHot);
			childStyle.Disabled = childStyle.Clone();
			childStyle.Disabled.ForeBrush = disabled;
			childStyle.Disabled.BackImage = theme._textBoxDisabledImage;
			childStyle.Disabled.BackBrush = theme.GetBrush(InputThemeBrush.TextAreaDisabled);
			childStyle.Hot = hot;

			childStyle = defaultStyle.Clone();
			childStyle.ForeBrush = inner;
			childStyle.Padding = ThicknessOf(2, 2, 1, 2);
			childStyle.BackBrush = theme.GetBrush(InputThemeBrush.TextArea);
			// Same brush scheme as the text box element above, but without a frame image, and with
			// smaller padding.
			this[CoreStyles.UpDownTextBoxElement] = childStyle;
			hot = childStyle.Clone();
			hot.BackBrush = theme.GetBrush(InputThemeBrush.TextAreaHot);
			childStyle.Disabled = childStyle.Clone();
			childStyle.Disabled.ForeBrush = disabled;
			childStyle.Disabled.BackBrush = theme.GetBrush(InputThemeBrush.TextAreaDisabled);
			childStyle.Hot = hot;

			// A copy of UpDownTextBoxElement with one more unit of bottom padding. The padding is
			// written into Hot and Disabled explicitly because those variants held the old 2, 2,
			// 1, 2 padding when this copy was made.
			childStyle = childStyle.Clone();
			this[CoreStyles.UpDownTextBoxElementNoUpDown] = childStyle;
			childStyle.Padding = ThicknessOf(2, 2, 1, 3);
			childStyle.Hot.Padding = childStyle.Padding;
			childStyle.Disabled.Padding = childStyle.Padding;

			childStyle = defaultStyle.Clone();
			childStyle.Padding = UniformThickness(2);
			childStyle.HorizontalAlignment = Alignment.Spread;
			childStyle.VerticalAlignment = Alignment.Spread;
			childStyle.BackImageScaling = ImageScaling.Stretch;
			childStyle.BackImage = theme._textBoxNormalImage;
			childStyle.BackBrush = theme.GetBrush(InputThemeBrush.TextArea);
			// The up/down container carries the frame image and brush itself, while the inner text
			// element above carries only brushes.
			this[CoreStyles.UpDownTextBox] = childStyle;
			hot = childStyle.Clone();
			hot.BackImage = theme._textBoxActiveImage;
			hot.BackBrush = theme.GetBrush(InputThemeBrush.TextAreaHot);
			childStyle.Disabled = childStyle.Clone();
			childStyle.Disabled.ForeBrush = disabled;
			childStyle.Disabled.BackImage = theme._textBoxDisabledImage;
			childStyle.Disabled.BackBrush = theme.GetBrush(InputThemeBrush.TextAreaDisabled);
			childStyle.Hot = hot;

			// Same brush scheme as the text box, with stretch scaling selected but no frame image
			// assigned here.
			childStyle = defaultStyle.Clone();
			childStyle.Padding = ThicknessOf(4, 4, 2, 5);
			childStyle.BackImageScaling = ImageScaling.Stretch;
			childStyle.ForeBrush = inner;
			childStyle.BackBrush = theme.GetBrush(InputThemeBrush.TextArea);
			this[ComboBoxStyles.TextArea] = childStyle;
			hot = childStyle.Clone();
			hot.BackBrush = theme.GetBrush(InputThemeBrush.TextAreaHot);
			childStyle.Disabled = childStyle.Clone();
			childStyle.Disabled.ForeBrush = disabled;
			childStyle.Disabled.BackBrush = theme.GetBrush(InputThemeBrush.TextAreaDisabled);
			childStyle.Hot = hot;

			childStyle = defaultStyle.Clone();
			childStyle.VerticalAlignment = Alignment.Center;
			childStyle.HorizontalAlignment = Alignment.Spread;
			childStyle.Padding = ThicknessOf(4, 0, 1, 0);
			this[ComboBoxStyles.TextCell] = childStyle;
			childStyle.Disabled = childStyle.Clone();
			childStyle.Disabled.ForeBrush = disabled;

			// The dock panel uses zero child spacing, still passed through ScaleSize, so its
			// children touch.
			childStyle = new Style();
			childStyle.VerticalAlignment = Alignment.Spread;
			childStyle.Padding = ThicknessOf(1, 4, 0, 4);
			childStyle.ChildSpacing = ScaleSize(0, 0);
			this[ComboBoxStyles.DockPanel] = childStyle;

			childStyle = new Style();
			childStyle.BackImageScaling = ImageScaling.None;
			this[ComboBoxStyles.DropDownArrow] = childStyle;
			hot = childStyle.Clone();
			childStyle.Disabled = childStyle.Clone();
			childStyle.Disabled.BackImage = theme._dropDownArrowDisabledImage;
			childStyle.BackImage = theme._dropDownArrowNormalImage;
			// The combo box arrow takes its hot image from the ComboBoxHotPressed arrow state,
			// while the menu drop-down arrow further down uses the HotPressed state; Pressed
			// shares the same object as Hot.
			hot.BackImage = theme._comboArrowHotImage;
			childStyle.Hot = hot;
			childStyle.Pressed = hot;

			childStyle = new Style();
			childStyle.HorizontalAlignment = Alignment.Center;
			childStyle.VerticalAlignment = Alignment.Center;
			this[ComboBoxStyles.DropDownCell] = childStyle;

			childStyle = new Style();
			childStyle.HorizontalAlignment = Alignment.Spread;
			childStyle.VerticalAlignment = Alignment.Spread;
			childStyle.ChildSpacing = ScaleSize(0, 0);
			// The editable drop-down keeps identical state copies with no images, whereas the
			// non-editable one below is drawn with the toggle button images.
			this[ComboBoxStyles.DropDownEditable] = childStyle;
			hot = childStyle.Clone();
			pressed = childStyle.Clone();
			childStyle.Disabled = childStyle.Clone();
			childStyle.Hot = hot;
			childStyle.Pressed = pressed;

			childStyle = new Style();
			childStyle.HorizontalAlignment = Alignment.Spread;
			childStyle.VerticalAlignment = Alignment.Spread;
			childStyle.ChildSpacing = ScaleSize(0, 0);
			this[ComboBoxStyles.DropDownNotEditable] = childStyle;
			hot = childStyle.Clone();
			hot.BackImage = theme._toggleButtonHotImage;
			pressed = childStyle.Clone();
			pressed.BackImage = theme._toggleButtonPressedImage;
			childStyle.Disabled = childStyle.Clone();
			childStyle.Disabled.BackImage = theme._toggleButtonDisabledImage;
			childStyle.BackImage = theme._toggleButtonNormalImage;
			childStyle.Hot = hot;
			childStyle.Pressed = pressed;

			childStyle = defaultStyle.Clone();
			childStyle.ForeBrush = inner;
			childStyle.HorizontalAlignment = Alignment.Spread;
			childStyle.VerticalAlignment = Alignment.Spread;
			childStyle.Padding = ThicknessOf(0, 0, 2, 0);
			this[ComboBoxStyles.OptionElement] = childStyle;
			// Hot is cloned while ForeBrush is still the inner brush, and Disabled gets the
			// disabled brush; Pressed below is the same object as Hot.
			hot = childStyle.Clone();
			childStyle.Disabled = childStyle.Clone();
			childStyle.Disabled.ForeBrush = disabled;
			hot.BackImage = theme._optionHighlightImage;
			childStyle.Hot = hot;
			childStyle.Pressed = hot;
			// Set after the clones, so normal option text uses the ComboBoxOption brush while Hot
			// and Pressed keep DefaultInner. InitBrushes makes ComboBoxOption the DefaultInner
			// brush in each named style and the DefaultOuter brush in its default branch.
			childStyle.ForeBrush = theme.GetBrush(InputThemeBrush.ComboBoxOption);

			childStyle = defaultStyle.Clone();
			childStyle.HorizontalAlignment = Alignment.Near;
			childStyle.VerticalAlignment = Alignment.Near;
			childStyle.Padding = ThicknessOf(5, 3, 4, 4);
			this[ComboBoxStyles.OptionTextCell] = childStyle;

			// Built from a new Style rather than defaultStyle, with HotkeyPrefix.None, so
			// ampersands in option text are drawn as plain characters.
			childStyle = new Style();
			childStyle.WordWrap = false;
			childStyle.HotkeyPrefix = System.Drawing.Text.HotkeyPrefix.None;
			this[ComboBoxStyles.OptionText] = childStyle;
			childStyle.Disabled = childStyle.Clone();
			childStyle.Disabled.ForeBrush = disabled;

			childStyle = new Style();
			childStyle.HorizontalAlignment = Alignment.Spread;
			childStyle.VerticalAlignment = Alignment.Spread;
			this[ComboBoxStyles.OptionOuter] = childStyle;

			childStyle = new Style();
			childStyle.BackImage = theme._gripperImage;
			childStyle.BackImageScaling = ImageScaling.None;
			this[ComboBoxStyles.GripHandle] = childStyle;

			childStyle = new Style();
			childStyle.HorizontalAlignment = Alignment.Center;
			childStyle.VerticalAlignment = Alignment.Near;
			childStyle.Padding = ThicknessOf(0, 4, 0, 0);
			childStyle.BackImage = theme._gripPanelBottomImage;
			// The bottom and top grip panels show the north-south resize cursor and differ in
			// image and in top padding (4 against 2).
			childStyle.Cursor = Cursors.SizeNS;
			this[ComboBoxStyles.GripPanel] = childStyle;

			childStyle = new Style();
			childStyle.HorizontalAlignment = Alignment.Center;
			childStyle.VerticalAlignment = Alignment.Near;
			childStyle.Padding = ThicknessOf(0, 2, 0, 0);
			childStyle.BackImage = theme._gripPanelTopImage;
			childStyle.Cursor = Cursors.SizeNS;
			this[ComboBoxStyles.GripTopPanel] = childStyle;

			childStyle = new Style();
			childStyle.HorizontalAlignment = Alignment.Spread;
			this[ComboBoxStyles.Pane] = childStyle;

			childStyle = new Style();
			childStyle.ImageScaling = ImageScaling.None;
			this[GroupStyles.CollapseElement] = childStyle;
			// The collapse glyph and its cell only swap the fore brush when disabled.
			childStyle.Disabled = childStyle.Clone();
			childStyle.Disabled.ForeBrush = disabled;

			childStyle = new Style();
			childStyle.VerticalAlignment = Alignment.Center;
			this[GroupStyles.CollapseCell] = childStyle;
			childStyle.Disabled = childStyle.Clone();
			childStyle.Disabled.ForeBrush = disabled;

			childStyle = new Style();
			// The group header stretches its image over the GroupHeader brush; the menu group
			// header below follows the same layout with its own image and brush and one unit less
			// side padding.
			childStyle.BackImage = theme._groupHeaderImage;
			childStyle.BackImageScaling = ImageScaling.Stretch;
			childStyle.Padding = ThicknessOf(5, 0, 5, 1);
			childStyle.HorizontalAlignment = Alignment.Near;
			childStyle.VerticalAlignment = Alignment.Center;
			childStyle.BackBrush = theme.GetBrush(InputThemeBrush.GroupHeader);
			this[GroupStyles.GroupHeader] = childStyle;

			childStyle = new Style();
			childStyle.Padding = PairThickness(0, 2);
			this[GroupStyles.ImageCell] = childStyle;
			childStyle.Disabled = childStyle.Clone();
			childStyle.Disabled.ForeBrush = disabled;

			childStyle = new Style();
			childStyle.Padding = ThicknessOf(5, 2, 0, 2);
			// The collapsible variant adds five units of left padding to leave room beside the
			// collapse glyph.
			this[GroupStyles.ImageCellCollapsible] = childStyle;
			childStyle.Disabled = childStyle.Clone();
			childStyle.Disabled.ForeBrush = disabled;

			childStyle = new Style();
			childStyle.BackImage = theme._menuGroupHeaderImage;
			childStyle.BackImageScaling = ImageScaling.Stretch;
			childStyle.Padding = ThicknessOf(4, 0, 4, 1);
			childStyle.HorizontalAlignment = Alignment.Near;
			childStyle.VerticalAlignment = Alignment.Center;
			childStyle.BackBrush = theme.GetBrush(InputThemeBrush.MenuGroupHeader);
			this[GroupStyles.MenuGroupHeader] = childStyle;

			childStyle = defaultStyle.Clone();
			childStyle.VerticalAlignment = Alignment.Center;
			childStyle.HorizontalAlignment = Alignment.Near;
			childStyle.Padding = ThicknessOf(5, 2, 5, 3);
			this[GroupStyles.TextCell] = childStyle;
			childStyle.Disabled = childStyle.Clone();
			childStyle.Disabled.ForeBrush = disabled;

			childStyle = new Style();
			childStyle.VerticalAlignment = Alignment.Center;
			childStyle.Padding = ThicknessOf(3, 0, 1, 0);
			this[MenuStyles.ImageCell] = childStyle;

			childStyle = new Style();
			childStyle.ForeBrush = inner;
			childStyle.HotkeyPrefix = System.Drawing.Text.HotkeyPrefix.None;
			childStyle.WordWrap = false;
			// Menu text is built from a new Style with HotkeyPrefix.None and no wrapping, so
			// unlike defaultStyle clones it draws ampersands literally.
			this[MenuStyles.TextElement] = childStyle;
			childStyle.Disabled = childStyle.Clone();
			childStyle.Disabled.ForeBrush = disabled;

			childStyle = defaultStyle.Clone();
			childStyle.VerticalAlignment = Alignment.Center;
			childStyle.Padding = ThicknessOf(3, 0, 1, 1);
			this[MenuStyles.TextCell] = childStyle;
			childStyle.Disabled = childStyle.Clone();
			childStyle.Disabled.ForeBrush = disabled;

			childStyle = new Style();
			childStyle.BackImageScaling = ImageScaling.None;
			this[MenuStyles.DropDownArrow] = childStyle;
			hot = childStyle.Clone();
			childStyle.Disabled = childStyle.Clone();
			childStyle.Disabled.BackImage = theme._dropDownArrowDisabledImage;
			childStyle.BackImage = theme._dropDownArrowNormalImage;
			hot.BackImage = theme._dropDownArrowHotImage;
			childStyle.Hot = hot;
			// Pressed shares the Hot object, so the arrow shows the same HotPressed image in both
			// states.
			childStyle.Pressed = hot;

			childStyle = new Style();
			childStyle.HorizontalAlignment = Alignment.Spread;
			childStyle.VerticalAlignment = Alignment.Spread;
			this[MenuStyles.DropDownElement] = childStyle;
			hot = childStyle.Clone();
			hot.BackImage = theme._toggleButtonHotImage;
			pressed = childStyle.Clone();
			pressed.BackImage = theme._toggleButtonPressedImage;
			childStyle.Disabled = childStyle.Clone();
			childStyle.Disabled.BackImage = theme._toggleButtonDisabledImage;
			childStyle.BackImage = theme._toggleButtonNormalImage;
			childStyle.Hot = hot;
			// The menu drop-down element follows the toggle button scheme: distinct hot, pressed
			// and disabled images, with the normal image set last so no clone inherits it.
			childStyle.Pressed = pressed;

			childStyle = new Style();
			childStyle.VerticalAlignment = Alignment.Spread;
			childStyle.Padding = ThicknessOf(1, 4, 0, 4);
			childStyle.ChildSpacing = ScaleSize(0, 0);
			this[MenuStyles.DockPanel] = childStyle;

			childStyle = defaultStyle.Clone();
			childStyle.HorizontalAlignment = Alignment.Spread;
			childStyle.VerticalAlignment = Alignment.Spread;
			this[MenuStyles.ItemInner] = childStyle;
			hot = childStyle.Clone();
			hot.BackImage = theme._toggleButtonHotImage;
			childStyle.Disabled = childStyle.Clone();
			childStyle.Disabled.ForeBrush = disabled;
			// Menu items get only a hot image; Disabled swaps the fore brush and there is no
			// Pressed variant.
			childStyle.Hot = hot;

			childStyle = new Style();
			childStyle.Padding = ThicknessOf(4, 4, 3, 4);
			childStyle.ImageAlignment = ImageAlignment.Center;
			childStyle.BackImageAlignment = ImageAlignment.Center;
			childStyle.BackImageScaling = ImageScaling.Clip;
			this[MenuStyles.ItemImageCell] = childStyle;
			hot = childStyle.Clone();
			pressed = childStyle.Clone();
			// Hot and Pressed were cloned before this line, so they have no back image. Disabled
			// is cloned after it, so it keeps the normal cell image and changes only the brush.
			childStyle.BackImage = theme._imageCellNormalImage;
			childStyle.Disabled = childStyle.Clone();
			childStyle.Disabled.ForeBrush = disabled;
			childStyle.Hot = hot;
			childStyle.Pressed = pressed;

			childStyle = new Style();
			childStyle.Padding = ThicknessOf(4, 4, 3, 4);
			childStyle.ImageAlignment = ImageAlignment.Center;
			childStyle.BackImageAlignment = ImageAlignment.Center;
			childStyle.BackImageScaling = ImageScaling.Clip;
			this[MenuStyles.ToggleButtonImageCell] = childStyle;
			hot = childStyle.Clone();
			pressed = childStyle.Clone();
			// Toggle cells have a fourth state, HotPressed. Disabled is cloned before the normal
			// cell image is set and then takes the pressed-disabled image; Hot gets no image at
			// all.
			hotPressed = childStyle.Clone();
			pressed.BackImage = theme._togglePressedImage;
			hotPressed.BackImage = theme._togglePressedHotImage;
			childStyle.Disabled = childStyle.Clone();
			childStyle.BackImage = theme._imageCellNormalImage;
			childStyle.Disabled.BackImage = theme._togglePressedDisabledImage;
			childStyle.Disabled.ForeBrush = disabled;
			childStyle.Hot = hot;
			childStyle.Pressed = pressed;
			childStyle.HotPressed = hotPressed;

			childStyle = new Style();
			childStyle.Padding = ThicknessOf(4, 4, 3, 4);
			childStyle.ImageAlignment = ImageAlignment.Center;
			childStyle.BackImageAlignment = ImageAlignment.Center;
			childStyle.BackImageScaling = ImageScaling.Clip;
			// Same layout and order as the toggle image cell; only the pressed, hot-pressed and
			// disabled images come from the no-image set.
			this[MenuStyles.ToggleButtonNoImageCell] = childStyle;
			hot = childStyle.Clone();
			pressed = childStyle.Clone();
			hotPressed = childStyle.Clone();
			pressed.BackImage = theme._toggleNoImagePressedImage;
			hotPressed.BackImage = theme._toggleNoImagePressedHotImage;
			childStyle.Disabled = childStyle.Clone();
			childStyle.BackImage = theme._imageCellNormalImage;
			childStyle.Disabled.BackImage = theme._toggleNoImagePressedDisabledImage;
			childStyle.Disabled.ForeBrush = disabled;
			childStyle.Hot = hot;
			childStyle.Pressed = pressed;
			childStyle.HotPressed = hotPressed;

			childStyle = new Style();
			childStyle.Padding = ThicknessOf(4, 4, 3, 4);
			childStyle.ImageAlignment = ImageAlignment.Center;
			childStyle.BackImageAlignment = ImageAlignment.Center;
			childStyle.BackImageScaling = ImageScaling.Clip;
			// Same again, with the right-to-left no-image set of pressed, hot-pressed and disabled
			// images.
			this[MenuStyles.ToggleButtonRtlNoImageCell] = childStyle;
			hot = childStyle.Clone();
			pressed = childStyle.Clone();
			hotPressed = childStyle.Clone();
			pressed.BackImage = theme._toggleRtlPressedImage;
			hotPressed.BackImage = theme._toggleRtlPressedHotImage;
			childStyle.Disabled = childStyle.Clone();
			childStyle.BackImage = theme._imageCellNormalImage;
			childStyle.Disabled.BackImage = theme._toggleRtlPressedDisabledImage;
			childStyle.Disabled.ForeBrush = disabled;
			childStyle.Hot = hot;
			childStyle.Pressed = pressed;
			childStyle.HotPressed = hotPressed;

			childStyle = new Style();
			childStyle.ImageAlignment = ImageAlignment.Center;
			this[MenuStyles.ItemImage] = childStyle;
			childStyle.Disabled = childStyle.Clone();
			childStyle.Disabled.ForeBrush = disabled;

			childStyle = new Style();
			childStyle.HorizontalAlignment = Alignment.Near;
			childStyle.VerticalAlignment = Alignment.Center;
			childStyle.Padding = PairThickness(8, 0);
			// Set directly on a new Style rather than cloned from defaultStyle, giving the same
			// hot-key and wrap settings.
			childStyle.HotkeyPrefix = System.Drawing.Text.HotkeyPrefix.Show;
			childStyle.WordWrap = false;
			this[MenuStyles.ItemTextCell] = childStyle;
			childStyle.Disabled = childStyle.Clone();
			childStyle.Disabled.ForeBrush = disabled;

			childStyle = new Style();
			childStyle.HorizontalAlignment = Alignment.Near;
			childStyle.VerticalAlignment = Alignment.Center;
			childStyle.Padding = ThicknessOf(4, 0, 8, 0);
			this[MenuStyles.ItemArrowCell] = childStyle;

			childStyle = new Style();
			childStyle.BackImageScaling = ImageScaling.None;
			this[MenuStyles.ArrowElement] = childStyle;
			childStyle.Disabled = childStyle.Clone();
			childStyle.Disabled.BackImage = theme._subMenuArrowDisabledImage;
			// The submenu arrow has only normal and disabled images; Disabled is cloned before the
			// normal image is set.
			childStyle.BackImage = theme._subMenuArrowNormalImage;

			childStyle = new Style();
			// Uses the rescaled separator when BuildStyles made one for the current design zoom,
			// otherwise the theme's image.
			childStyle.BackImage = _separatorZoomed ?? theme._menuSeparatorImage;
			this[MenuStyles.ItemSeparator] = childStyle;

			childStyle = new Style();
			childStyle.VerticalAlignment = Alignment.Spread;
			childStyle.ChildSpacing = ScaleSize(0, 0);
			this[MenuStyles.SplitDockPanel] = childStyle;

			childStyle = defaultStyle.Clone();
			childStyle.HorizontalAlignment = Alignment.Near;
			childStyle.VerticalAlignment = Alignment.Spread;
			childStyle.Padding = ThicknessOf(1, 4, 2, 4);
			this[MenuStyles.SplitButton] = childStyle;
			hot = childStyle.Clone();
			pressed = childStyle.Clone();
			childStyle.Disabled = childStyle.Clone();
			childStyle.Disabled.ForeBrush = disabled;
			hot.BackImage = theme._splitButtonHotImage;
			pressed.BackImage = theme._splitButtonPressedImage;
			childStyle.Hot = hot;
			// Split button halves share one layout pattern: hot and pressed images, a disabled
			// brush, and no normal back image.
			childStyle.Pressed = pressed;

			childStyle = new Style();
			childStyle.HorizontalAlignment = Alignment.Near;
			childStyle.VerticalAlignment = Alignment.Center;
			childStyle.Padding = ThicknessOf(3, 4, 5, 4);
			this[MenuStyles.SplitDropDown] = childStyle;
			hot = childStyle.Clone();
			pressed = childStyle.Clone();
			childStyle.Disabled = childStyle.Clone();
			childStyle.Disabled.ForeBrush = disabled;
			hot.BackImage = theme._splitDropDownHotImage;
			pressed.BackImage = theme._splitDropDownPressedImage;
			childStyle.Hot = hot;
			childStyle.Pressed = pressed;

			childStyle = new Style();
			childStyle.HorizontalAlignment = Alignment.Spread;
			childStyle.VerticalAlignment = Alignment.Spread;
			this[MenuStyles.SplitOuter] = childStyle;
			hot = childStyle.Clone();
			hot.BackImage = theme._splitOuterLightHotImage;
			childStyle.Disabled = childStyle.Clone();
			childStyle.Disabled.BackImage = theme._splitOuterDisabledImage;
			childStyle.BackImage = theme._splitOuterNormalImage;
			// The outer split frame has a normal image set after Disabled is cloned, so Disabled
			// keeps only its own image.
			childStyle.Hot = hot;

			childStyle = defaultStyle.Clone();
			childStyle.HorizontalAlignment = Alignment.Near;
			childStyle.VerticalAlignment = Alignment.Spread;
			this[MenuStyles.ItemSplitButton] = childStyle;
			hot = childStyle.Clone();
			hot.BackImage = theme._splitButtonHotImage;
			childStyle.Disabled = childStyle.Clone();
			childStyle.Disabled.ForeBrush = disabled;

			// ItemSplitButton gets Hot and Disabled but no Pressed variant.
			childStyle.Hot = hot;

			childStyle = defaultStyle.Clone();
			childStyle.HorizontalAlignment = Alignment.Near;
			childStyle.VerticalAlignment = Alignment.Center;
			childStyle.Padding = ThicknessOf(6, 0, 8, 0);
			this[MenuStyles.ItemSplitDropDown] = childStyle;
			hot = childStyle.Clone();
			hot.BackImage = theme._splitDropDownHotImage;
			childStyle.Disabled = childStyle.Clone();
			childStyle.Disabled.ForeBrush = disabled;
			childStyle.Hot = hot;

			childStyle = new Style();
			childStyle.HorizontalAlignment = Alignment.Spread;
			childStyle.VerticalAlignment = Alignment.Spread;
			this[MenuStyles.ItemSplitOuter] = childStyle;
			childStyle.Hot = childStyle.Clone();
			// The item split frame gets only a Hot variant with the hot menu image; it has no
			// Disabled variant.
			childStyle.Hot.BackImage = theme._splitOuterHotMenuImage;

			childStyle = new Style();
			childStyle.HorizontalAlignment = Alignment.Spread;
			this[MenuStyles.Pane] = childStyle;

			childStyle = new Style();
			childStyle.HorizontalAlignment = Alignment.Spread;
			childStyle.VerticalAlignment = Alignment.Near;
			this[MenuStyles.ScrollableStackV] = childStyle;

			childStyle = new Style();
			childStyle.HorizontalAlignment = Alignment.Center;
			childStyle.VerticalAlignment = Alignment.Center;
			this[MenuStyles.StackScrollButton] = childStyle;
			hot = childStyle.Clone();
			pressed = childStyle.Clone();
			childStyle.BackImage = theme._stackButtonNormalImage;
			hot.BackImage = theme._stackButtonHotImage;
			// Pressed is a separate clone but reuses the hot image, so pressing and hovering look
			// the same.
			pressed.BackImage = hot.BackImage;
			childStyle.Hot = hot;
			childStyle.Pressed = pressed;

			childStyle = new Style();
			childStyle.BackImage = theme._stackArrowNearImage;
			childStyle.BackImageScaling = ImageScaling.None;
			this[MenuStyles.StackScrollArrowVPrev] = childStyle;

			childStyle = new Style();
			// The next arrow is pushed down by one unit of top margin.
			childStyle.Margins = ThicknessOf(0, 1, 0, 0);
			childStyle.BackImage = theme._stackArrowFarImage;
			childStyle.BackImageScaling = ImageScaling.None;
			this[MenuStyles.StackScrollArrowVNext] = childStyle;

			childStyle = new Style();
			childStyle.HorizontalAlignment = Alignment.Center;
			childStyle.VerticalAlignment = Alignment.Near;
			childStyle.Padding = ThicknessOf(0, 2, 0, 0);
			childStyle.BackImage = theme._gripPanelBottomImage;
			childStyle.Cursor = Cursors.SizeNS;
			this[MenuStyles.MenuGripPanel] = childStyle;

			childStyle = new Style();
			childStyle.HorizontalAlignment = Alignment.Center;
			childStyle.VerticalAlignment = Alignment.Near;
			childStyle.Padding = ThicknessOf(0, 1, 0, 0);
			childStyle.BackImage = theme._gripPanelTopImage;
			childStyle.Cursor = Cursors.SizeNS;
			this[MenuStyles.MenuGripTopPanel] = childStyle;

			childStyle = new Style();
			childStyle.BackImage = theme._gripperImage;
			childStyle.BackImageScaling = ImageScaling.None;
			this[MenuStyles.MenuGripHandle] = childStyle;

			// This single navigator button style is the starting point that the centre, left and
			// right segment styles below are cloned from.
			childStyle = new Style();
			childStyle.Padding = UniformThickness(4);
			childStyle.HorizontalAlignment = Alignment.Center;
			childStyle.VerticalAlignment = Alignment.Center;
			this[NavigatorStyles.Button] = childStyle;
			hot = childStyle.Clone();
			hot.BackImage = theme._toolBarSingleHotImage;
			pressed = childStyle.Clone();
			pressed.BackImage = theme._toolBarSinglePressedImage;
			childStyle.Disabled = childStyle.Clone();
			childStyle.Disabled.ForeBrush = disabled;
			childStyle.Disabled.BackImage = theme._toolBarSingleDisabledImage;
			childStyle.BackImage = theme._toolBarSingleNormalImage;
			childStyle.Hot = hot;
			childStyle.Pressed = pressed;

			// The centre segment is cloned from the finished single button, so its layout and
			// disabled brush carry over, and all four images, including those on its Hot, Pressed
			// and Disabled states, are replaced with the middle-segment set.
			childStyle = childStyle.Clone();
			childStyle.BackImage = theme._toolBarMiddleNormalImage;
			childStyle.Disabled.BackImage = theme._toolBarMiddleDisabledImage;
			childStyle.Hot.BackImage = theme._toolBarMiddleHotImage;
			childStyle.Pressed.BackImage = theme._toolBarMiddlePressedImage;
			this[NavigatorStyles.ButtonCenter] = childStyle;

			// Each segment is cloned from the previous one, and all four image slots are
			// reassigned, so no earlier segment's images remain in it.
			childStyle = childStyle.Clone();
			childStyle.BackImage = theme._toolBarFirstNormalImage;
			childStyle.Disabled.BackImage = theme._toolBarFirstDisabledImage;
			childStyle.Hot.BackImage = theme._toolBarFirstHotImage;
			childStyle.Pressed.BackImage = theme._toolBarFirstPressedImage;
			this[NavigatorStyles.ButtonLeft] = childStyle;

			childStyle = childStyle.Clone();
			childStyle.BackImage = theme._toolBarLastNormalImage;
			childStyle.Disabled.BackImage = theme._toolBarLastDisabledImage;
			childStyle.Hot.BackImage = theme._toolBarLastHotImage;
			childStyle.Pressed.BackImage = theme._toolBarLastPressedImage;
			this[NavigatorStyles.ButtonRight] = childStyle;

			childStyle = new Style();
			childStyle.HorizontalAlignment = Alignment.Spread;
			childStyle.VerticalAlignment = Alignment.Near;
			this[NavigatorStyles.Navigator] = childStyle;

			childStyle = new Style();
			childStyle.HorizontalAlignment = Alignment.Spread;
			childStyle.VerticalAlignment = Alignment.Center;
			this[NavigatorStyles.CenterPanel] = childStyle;

			childStyle = new Style();
			childStyle.BackImageAlignment = ImageAlignment.Center;
			childStyle.BackImageScaling = ImageScaling.None;
			this[ScrollBarStyles.ArrowLeft] = childStyle;
			childStyle.Disabled = childStyle.Clone();
			childStyle.Disabled.BackImage = theme._hArrowUpLeftDisabledImage;
			childStyle.BackImage = theme._hArrowUpLeftNormalImage;

			childStyle = new Style();
			childStyle.BackImageAlignment = ImageAlignment.Center;
			childStyle.BackImageScaling = ImageScaling.None;
			// Right and down arrows get one unit of padding and back-image padding on the side
			// that faces into the bar (left or top respectively), while left and up arrows get
			// none.
			childStyle.BackImagePadding = ThicknessOf(1, 0, 0, 0);
			childStyle.Padding = ThicknessOf(1, 0, 0, 0);
			this[ScrollBarStyles.ArrowRight] = childStyle;
			childStyle.Disabled = childStyle.Clone();
			childStyle.Disabled.BackImage = theme._hArrowDownRightDisabledImage;
			childStyle.BackImage = theme._hArrowDownRightNormalImage;

			childStyle = new Style();
			childStyle.BackImageAlignment = ImageAlignment.Center;
			childStyle.BackImageScaling = ImageScaling.None;
			this[ScrollBarStyles.ArrowUp] = childStyle;
			childStyle.Disabled = childStyle.Clone();
			childStyle.Disabled.BackImage = theme._vArrowUpLeftDisabledImage;
			childStyle.BackImage = theme._vArrowUpLeftNormalImage;

			childStyle = new Style();
			childStyle.BackImageAlignment = ImageAlignment.Center;
			childStyle.BackImageScaling = ImageScaling.None;
			childStyle.BackImagePadding = ThicknessOf(0, 1, 0, 0);
			childStyle.Padding = ThicknessOf(0, 1, 0, 0);
			this[ScrollBarStyles.ArrowDown] = childStyle;
			childStyle.Disabled = childStyle.Clone();
			childStyle.Disabled.BackImage = theme._vArrowDownRightDisabledImage;
			childStyle.BackImage = theme._vArrowDownRightNormalImage;

			childStyle = new Style();
			childStyle.HorizontalAlignment = Alignment.Center;
			childStyle.VerticalAlignment = Alignment.Center;
			this[ScrollBarStyles.HScrollButton] = childStyle;
			hot = childStyle.Clone();
			pressed = childStyle.Clone();
			// All three variants are cloned before any image is set and attached at the end.
			// Disabled here is a separate variable rather than a clone stored straight into
			// childStyle.Disabled, with the same result.
			disabledStyle = childStyle.Clone();
			childStyle.BackImage = theme._hScrollButtonNormalImage;
			hot.BackImage = theme._hScrollButtonHotImage;
			pressed.BackImage = theme._hScrollButtonPressedImage;
			disabledStyle.BackImage = theme._hScrollButtonDisabledImage;
			childStyle.Hot = hot;
			childStyle.Pressed = pressed;
			childStyle.Disabled = disabledStyle;

			childStyle = new Style();
			childStyle.HorizontalAlignment = Alignment.Center;
			childStyle.VerticalAlignment = Alignment.Center;
			this[ScrollBarStyles.VScrollButton] = childStyle;
			hot = childStyle.Clone();
			pressed = childStyle.Clone();
			disabledStyle = childStyle.Clone();
			childStyle.BackImage = theme._vScrollButtonNormalImage;
			hot.BackImage = theme._vScrollButtonHotImage;
			pressed.BackImage = theme._vScrollButtonPressedImage;
			disabledStyle.BackImage = theme._vScrollButtonDisabledImage;
			childStyle.Hot = hot;
			childStyle.Pressed = pressed;
			childStyle.Disabled = disabledStyle;

			childStyle = new Style();
			this[ScrollBarStyles.HScrollPage] = childStyle;
			// Track pages have only a Pressed variant. It is cloned before the normal track image
			// is set, so it carries only the pressed image.
			childStyle.Pressed = childStyle.Clone();
			childStyle.Pressed.BackImage = theme._hScrollTrackPressedImage;
			childStyle.BackImage = theme._hScrollTrackNormalImage;

			childStyle = new Style();
			this[ScrollBarStyles.VScrollPage] = childStyle;
			childStyle.Pressed = childStyle.Clone();
			childStyle.Pressed.BackImage = theme._vScrollTrackPressedImage;
			childStyle.BackImage = theme._vScrollTrackNormalImage;

			childStyle = new Style();
			childStyle.ImageAlignment = ImageAlignment.Center;
			this[ScrollBarStyles.HScrollThumb] = childStyle;
			hot = childStyle.Clone();
			pressed = childStyle.Clone();
			childStyle.Disabled = childStyle.Clone();
			childStyle.BackImage = theme._hScrollThumbNormalImage;
			hot.BackImage = theme._hScrollThumbHotImage;
			pressed.BackImage = theme._hScrollThumbPressedImage;
			childStyle.Disabled.BackImage = theme._hScrollThumbDisabledImage;
			childStyle.Hot = hot;
			childStyle.Pressed = pressed;

			childStyle = new Style();
			childStyle.ImageAlignment = ImageAlignment.Center;
			// The vertical thumb turns off back-image flipping; the horizontal thumb above leaves
			// it unset.
			childStyle.BackImageAllowFlip = false;
			this[ScrollBarStyles.VScrollThumb] = childStyle;
			hot = childStyle.Clone();
			pressed = childStyle.Clone();
			childStyle.Disabled = childStyle.Clone();
			childStyle.BackImage = theme._vScrollThumbNormalImage;
			hot.BackImage = theme._vScrollThumbHotImage;
			pressed.BackImage = theme._vScrollThumbPressedImage;
			childStyle.Disabled.BackImage = theme._vScrollThumbDisabledImage;
			childStyle.Hot = hot;
			childStyle.Pressed = pressed;

			// Two templates for the calendar: a far-aligned, non-wrapping text layout used by the
			// day text entries, and a spread element used by the day cell entries.
			Style
				buttonMonthYear = new Style()
					{
						Padding = ThicknessOf(0, 2, 4, 2),
						HorizontalAlignment = Alignment.Far,
						VerticalAlignment = Alignment.Center,
						WordWrap = false
					},
					buttonElement = new Style()
						{
							HorizontalAlignment = Alignment.Spread,
							VerticalAlignment = Alignment.Spread
						};

			childStyle = buttonMonthYear.Clone();
			this[CalendarStyles.Day] = childStyle;
			childStyle.Hot = childStyle.Clone();
			// Hot day text uses StyleHost's static hot brush, which is the same brush for every
			// theme.
			childStyle.Hot.ForeBrush = _textHotBrush;

			childStyle = buttonMonthYear.Clone();
			this[CalendarStyles.DayTrail] = childStyle;
			childStyle.Hot = childStyle.Clone();
			// Hot is cloned before ForeBrush is set to the disabled brush, so trailing days are
			// drawn with the disabled brush and hover uses the trail hot brush.
			childStyle.Hot.ForeBrush = _textHotTrailBrush;
			childStyle.ForeBrush = disabled;

			childStyle = buttonMonthYear.Clone();
			childStyle.BackImage = theme._dayTodayImage;
			this[CalendarStyles.DayToday] = childStyle;
			childStyle.Hot = childStyle.Clone();
			childStyle.Hot.ForeBrush = _textHotBrush;

			childStyle = buttonElement.Clone();
			this[CalendarStyles.DayCell] = childStyle;
			childStyle.Hot = childStyle.Clone();
			childStyle.Hot.BackImage = theme._dayHotImage;

			childStyle = buttonElement.Clone();
			this[CalendarStyles.DayCellFocused] = childStyle;
			childStyle.Hot = childStyle.Clone();
			// Hot is cloned before the focused image and inner brush are set, so it carries only
			// the hot-selected image.
			childStyle.Hot.BackImage = theme._dayHotSelectedImage;
			childStyle.BackImage = theme._dayFocusedImage;
			childStyle.ForeBrush = inner;

			childStyle = buttonElement.Clone();
			this[CalendarStyles.DayCellSelected] = childStyle;
			childStyle.Hot = childStyle.Clone();
			childStyle.Hot.BackImage = theme._dayHotSelectedImage;
			childStyle.BackImage = theme._daySelectedImage;
			childStyle.ForeBrush = inner;

			childStyle = new Style();
			// HasNewLook is false only for System and Windows7, so only those two styles get the
			// extra three units of bottom margin under the header.
			if (!theme.HasNewLook)
			{
				childStyle.Margins = ThicknessOf(0, 0, 0, 3);
			}
			childStyle.Padding = PairThickness(0, 3);
			childStyle.HorizontalAlignment = Alignment.Center;
			childStyle.VerticalAlignment = Alignment.Far;
			childStyle.BackImage = theme._calendarHeaderImage;
			childStyle.BackImageScaling = ImageScaling.Stretch;
			this[CalendarStyles.Header] = childStyle;

			childStyle = new Style();
			childStyle.Padding = PairThickness(4, 1);
			childStyle.HorizontalAlignment = Alignment.Far;
			childStyle.VerticalAlignment = Alignment.Center;
			childStyle.Border = ThicknessOf(0, 0, 0, 1);
			childStyle.BorderBrush = Brushes.LightGray;
			// The weekday header row draws a one-unit bottom border with the fixed LightGray
			// system brush, in every theme.
			this[CalendarStyles.DayHeader] = childStyle;

			childStyle = new Style();
			childStyle.HorizontalAlignment = Alignment.Center;
			this[CalendarStyles.MonthCaption] = childStyle;

			childStyle = new Style();
			childStyle.BackImageScaling = ImageScaling.None;
			this[CalendarStyles.PrevMonth] = childStyle;
			childStyle.Hot = childStyle.Clone();
			childStyle.BackImage = theme._prevMonthNormalImage;
			childStyle.Hot.BackImage = theme._prevMonthHotImage;

			childStyle = new Style();
			childStyle.BackImageScaling = ImageScaling.None;
			this[CalendarStyles.NextMonth] = childStyle;
			childStyle.Hot = childStyle.Clone();
			childStyle.BackImage = theme._nextMonthNormalImage;
			childStyle.Hot.BackImage = theme._nextMonthHotImage;

			childStyle = new Style();
			childStyle.BackImageScaling = ImageScaling.None;
			this[CalendarStyles.PrevYear] = childStyle;
			childStyle.Hot = childStyle.Clone();
			childStyle.BackImage = theme._prevYearNormalImage;
			childStyle.Hot.BackImage = theme._prevYearHotImage;

			childStyle = new Style();
			childStyle.BackImageScaling = ImageScaling.None;
			this[CalendarStyles.NextYear] = childStyle;
			childStyle.Hot = childStyle.Clone();
			childStyle.BackImage = theme._nextYearNormalImage;
			childStyle.Hot.BackImage = theme._nextYearHotImage;

			childStyle = new Style();
			// The bottom cell is separated by a one-unit top border in LightGray.
			childStyle.Border = ThicknessOf(0, 1, 0, 0);
			childStyle.BorderBrush = Brushes.LightGray;
			childStyle.Padding = ThicknessOf(0, 3, 0, 0);
			childStyle.HorizontalAlignment = Alignment.Center;
			this[CalendarStyles.BottomCell] = childStyle;

			childStyle = new Style();
			childStyle.VerticalAlignment = Alignment.Center;
			childStyle.ChildSpacing = ScaleSize(6, 0);
			this[CalendarStyles.TodayDemo] = childStyle;

			childStyle = new Style();
			childStyle.Padding = UniformThickness(2);
			// Grid text is black in the new-look styles. Otherwise WindowText is copied through
			// ToArgb and FromArgb, which gives a plain colour captured at build time rather than a
			// system colour.
			if (theme.HasNewLook)
				childStyle.ForeColor = Color.Black;
			else
				childStyle.ForeColor = Color.FromArgb(SystemColors.WindowText.ToArgb());
			this[CalendarStyles.PaneGrid] = childStyle;

			childStyle = new Style();
			childStyle.Margins = UniformThickness(1);
			childStyle.BackImageScaling = ImageScaling.None;
			// The minus and plus slider buttons have all four states, with one unit of margin on
			// every side and unscaled images.
			this[TrackBarStyles.MinusButton] = childStyle;
			hot = childStyle.Clone();
			pressed = childStyle.Clone();
			childStyle.Disabled = childStyle.Clone();
			childStyle.BackImage = theme._sliderPrevNormalImage;
			childStyle.Disabled.BackImage = theme._sliderPrevDisabledImage;
			hot.BackImage = theme._sliderPrevHotImage;
			pressed.BackImage = theme._sliderPrevPressedImage;
			childStyle.Hot = hot;
			childStyle.Pressed = pressed;

			childStyle = new Style();
			childStyle.Margins = UniformThickness(1);
			childStyle.BackImageScaling = ImageScaling.None;
			this[TrackBarStyles.PlusButton] = childStyle;
			hot = childStyle.Clone();
			pressed = childStyle.Clone();
			childStyle.Disabled = childStyle.Clone();
			childStyle.BackImage = theme._sliderNextNormalImage;
			childStyle.Disabled.BackImage = theme._sliderNextDisabledImage;
			hot.BackImage = theme._sliderNextHotImage;
			pressed.BackImage = theme._sliderNextPressedImage;
			childStyle.Hot = hot;
			childStyle.Pressed = pressed;

			childStyle = new Style();
			childStyle.HorizontalAlignment = Alignment.Spread;
			childStyle.VerticalAlignment = Alignment.Center;
			childStyle.Padding = ThicknessOf(2, 3, 2, 2);
			this[TrackBarStyles.HorizontalBar] = childStyle;

			childStyle = new Style();
			childStyle.VerticalAlignment = Alignment.Spread;
			this[TrackBarStyles.HorizontalDockPanel] = childStyle;

			childStyle = new Style();
			childStyle.BackImage = theme._horizontalSliderImage;
			// Horizontal track images stretch only along X, and vertical ones (StretchY) only
			// along Y.
			childStyle.BackImageScaling = ImageScaling.StretchX;
			childStyle.VerticalAlignment = Alignment.Center;
			childStyle.HorizontalAlignment = Alignment.Near;
			this[TrackBarStyles.HorizontalSlider] = childStyle;

			childStyle = new Style();
			childStyle.BackImageAlignment = ImageAlignment.Center;
			childStyle.BackImageScaling = ImageScaling.None;
			this[TrackBarStyles.HorizontalThumb] = childStyle;
			// Thumbs have Hot and Pressed variants, cloned before the normal image is set; they
			// have no Disabled variant.
			hot = childStyle.Clone();
			pressed = childStyle.Clone();
			childStyle.BackImage = theme._horizThumbNormalImage;
			hot.BackImage = theme._horizThumbHotImage;
			pressed.BackImage = theme._horizThumbPressedImage;
			childStyle.Hot = hot;
			childStyle.Pressed = pressed;

			childStyle = new Style();
			childStyle.HorizontalAlignment = Alignment.Center;
			childStyle.VerticalAlignment = Alignment.Spread;
			childStyle.Padding = ThicknessOf(3, 2, 2, 2);
			this[TrackBarStyles.VerticalBar] = childStyle;

			childStyle = new Style();
			childStyle.HorizontalAlignment = Alignment.Spread;
			this[TrackBarStyles.VerticalDockPanel] = childStyle;

			childStyle = new Style();
			childStyle.BackImage = theme._verticalSliderImage;
			childStyle.BackImageScaling = ImageScaling.StretchY;

			childStyle.HorizontalAlignment = Alignment.Center;
			childStyle.VerticalAlignment = Alignment.Near;
			this[TrackBarStyles.VerticalSlider] = childStyle;

			childStyle = new Style();
			childStyle.BackImageAlignment = ImageAlignment.Center;
			childStyle.BackImageScaling = ImageScaling.None;
			this[TrackBarStyles.VerticalThumb] = childStyle;
			hot = childStyle.Clone();
			pressed = childStyle.Clone();
			childStyle.BackImage = theme._vertThumbNormalImage;
			hot.BackImage = theme._vertThumbHotImage;
			pressed.BackImage = theme._vertThumbPressedImage;
			childStyle.Hot = hot;
			childStyle.Pressed = pressed;
		}

		#endregion Styles
	}
}
