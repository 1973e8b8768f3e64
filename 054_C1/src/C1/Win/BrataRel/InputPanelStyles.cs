/*
 * Builds and holds the renderer's named Style objects in five arrays (core, generic element,
 * drop-down, calendar and menu), each indexed by the integer value of its matching enum. The
 * constructor sizes each array from the names of that enum. The enum-typed indexers store a style
 * and stamp it with the enum member's name. InitializeStyles reads the parent's current
 * InputStyle, font and zoom, then creates the styles and writes them through the indexers. It
 * calls Freeze on many of them, passing either DynamicStyle.Empty or a DynamicStyle that carries a
 * brush, border or fore colour from the InputStyle. Most sizes, paddings and spacings pass through
 * the helper methods, which delegate to the parent's zoom functions.
 */
using System;
using System.Drawing;
using System.Drawing.Design;
using System.Drawing.Text;
using System.Drawing.Drawing2D;
using System.Globalization;
using System.Windows.Forms;

using System.Xml.Serialization;
using System.ComponentModel.Design.Serialization;

using C1.Framework;

namespace C1.Win.BrataRel
{
	/// <summary>
	/// All known styling elements of the renderer.
	/// </summary>
	internal class InputPanelStyles
	{
		/// <summary>
		/// Core elements - xml names
		/// </summary>
		static string[] _xCoreNames = Enum.GetNames(typeof(XCoreStyles));

		/// <summary>
		/// Generic element - xml names
		/// </summary>
		static string[] _xElementNames = Enum.GetNames(typeof(XElementStyles));

		/// <summary>
		/// Drop-down - xml names
		/// </summary>
		static string[] _xDropDownNames = Enum.GetNames(typeof(XDropDownStyles));

		/// <summary>
		/// Calendar - xml names
		/// </summary>
		static string[] _xCalendarNames = Enum.GetNames(typeof(XCalendarStyles));

		/// <summary>
		/// Menu - xml names
		/// </summary>
		static string[] _xMenuNames = Enum.GetNames(typeof(XMenuStyles));
		/// <summary>
		/// Core elements
		/// </summary>
		Style[] _core;

		/// <summary>
		/// Generic elements
		/// </summary>
		Style[] _elements;

		/// <summary>
		/// Drop-down elements
		/// </summary>
		Style[] _dropDowns;

		/// <summary>
		/// Calendar elements
		/// </summary>
		Style[] _calendars;

		/// <summary>
		/// Menu elements
		/// </summary>
		Style[] _menus;

		/// <summary>
		/// Private fields...
		/// </summary>
		BrataRel _parent;
		/// <summary>
		/// Assigned only inside InitializeStyles. The InputStyle property returns this stored
		/// value, so it reflects the settings used for the last rebuild rather than reading the
		/// parent's property again.
		/// </summary>
		InputStyle _style;

		/// <summary>
		/// Initializes a new instance of the <see cref="InputPanelStyles"/> class.
		/// </summary>
		/// <param name="parent">The parent.</param>
		internal InputPanelStyles(BrataRel parent)
		{
			// Kept so that the zoom helpers, ScaleFactor and InitializeStyles can read the
			// parent's zoom, font and InputStyle later.
			_parent = parent;
			// Each array length equals the number of names in the matching enum. The indexers use
			// the enum value directly as the index, which lines up only while the enum values run
			// from 0 to Length-1. A cast value outside that range makes an indexer throw
			// IndexOutOfRangeException.
			_core = new Style[_xCoreNames.Length];
			_elements = new Style[_xElementNames.Length];
			// The five arrays start with only default elements; they receive styles when
			// InitializeStyles assigns them through the indexers.
			_dropDowns = new Style[_xDropDownNames.Length];
			_calendars = new Style[_xCalendarNames.Length];
			_menus = new Style[_xMenuNames.Length];
		}

		/// <summary>
		/// Gets or sets the specified style element.
		/// </summary>
		internal Style this[XCoreStyles styleElement]
		{
			get
			{
				// Reads the slot directly. It returns whatever was last stored for this member, or
				// the array's default element if nothing has been assigned yet.
				return _core[(int)styleElement];
			}
			set
			{
				// The same integer indexes both the name array and the style array. Both were
				// sized from the same enum, so name and style slots stay aligned.
				int indexer = (int)styleElement;
				// Enum.GetNames orders names by underlying value. For values 0..n-1, the name at
				// index i therefore belongs to the member whose value is i, and the style receives
				// that name before it is stored.
				value.Name = _xCoreNames[indexer];
				// Replaces any style previously held in the slot; this table keeps no reference to
				// the old one.
				_core[indexer] = value;
			}
		}

		/// <summary>
		/// Gets or sets the specified style element.
		/// </summary>
		internal Style this[XElementStyles styleElement]
		{
			get
			{
				// Same pattern as the core indexer, backed by the generic element array and its
				// name list.
				return _elements[(int)styleElement];
			}
			set
			{
				int indexer = (int)styleElement;
				// As with the core indexer, the name is written onto the incoming style object
				// itself, so the object carries the enum member's name after assignment.
				value.Name = _xElementNames[indexer];
				_elements[indexer] = value;
			}
		}
		/// <summary>
		/// Gets or sets the specified style element.
		/// </summary>
		internal Style this[XDropDownStyles styleElement]
		{
			get
			{
				// Drop-down styles use the same index-equals-enum-value scheme.
				return _dropDowns[(int)styleElement];
			}
			set
			{
				int indexer = (int)styleElement;
				value.Name = _xDropDownNames[indexer];
				_dropDowns[indexer] = value;
			}
		}

		/// <summary>
		/// Gets or sets the specified style element.
		/// </summary>
		internal Style this[XCalendarStyles styleElement]
		{
			get
			{
				// Calendar styles use the same index-equals-enum-value scheme.
				return _calendars[(int)styleElement];
			}
			set
			{
				int indexer = (int)styleElement;
				value.Name = _xCalendarNames[indexer];
				_calendars[indexer] = value;
			}
		}

		/// <summary>
		/// Gets or sets the specified style element.
		/// </summary>
		internal Style this[XMenuStyles styleElement]
		{
			get
			{
				// Menu styles use the same index-equals-enum-value scheme.
				return _menus[(int)styleElement];
			}
			set
			{
				int indexer = (int)styleElement;
				value.Name = _xMenuNames[indexer];
				_menus[indexer] = value;
			}
		}

		/// <summary>
		/// Returns the <see cref="BrataRel"/>. 
		/// </summary>
		/// <value>The <see cref="BrataRel"/>.</value>
		internal BrataRel Panel
		{
			// Exposes the owner passed to the constructor; the field is never reassigned in this
			// class.
			get { return _parent; }
		}

		/// <summary>
		/// Returns current <see cref="C1.Win.BrataRel.InputStyle"/> settings.
		/// </summary>
		/// <value>The <see cref="C1.Win.BrataRel.InputStyle"/>.</value>
		internal InputStyle InputStyle
		{
			// This is the snapshot stored by InitializeStyles, not a live read of the parent.
			get { return _style; }
		}

		/// <summary>
		/// Gets the zoom coefficient.
		/// </summary>
		/// <value>The zoom coefficient.</value>
		internal float ScaleFactor
		{
			// Reads the parent's FontZoom on every call instead of caching it. InitializeStyles
			// passes the same FontZoom when it resolves fonts.
			get { return _parent.FontZoom; }
		}

		#region helpers
		/// <summary>
		/// Zooms absolute value.
		/// </summary>
		/// <param name="value">The number to zoom.</param>
		/// <returns>The zoomed number.</returns>
		internal int ApplyZoom(int value)
		{
			// This class holds no zoom factor of its own; every helper in this region forwards to
			// a parent method.
			return _parent.Zoom(value);
		}

		/// <summary>
		/// Creates <see cref="Size"/> instance with zoom coefficient applied to values.
		/// </summary>
		/// <param name="width">The width.</param>
		/// <param name="height">The height.</param>
		/// <returns>New size based on zoom coefficient and normal size.</returns>
		internal Size MakeSize(int width, int height)
		{
			// Width and height go to the parent together. For example, InnerPanel calls
			// MakeSize(4, 2), asking for width 4 and height 2 before zoom.
			return _parent.ZoomSize(width, height);
		}

		/// <summary>
		/// Creates <see cref="Size"/> instance with zoom coefficient applied to values.
		/// </summary>
		/// <param name="normalSize">Normal size.</param>
		/// <returns>New zoomed size.</returns>
		internal Size ScaleSize(Size normalSize)
		{
			// Same zooming as MakeSize, but it starts from an existing Size value instead of two
			// integers.
			return _parent.ZoomSizeValue(normalSize);
		}

		/// <summary>
		/// Creates normal padding thickness with specified integer with zoom coefficient.
		/// </summary>
		/// <param name="value">The specified value.</param>
		/// <returns>New padding thickness.</returns>
		internal Thickness UniformThickness(int value)
		{
			// A single value is used for all sides. For example, BoxElement's UniformThickness(1)
			// asks the parent for a thickness of 1 before zoom.
			return _parent.ZoomThickness(value);
		}

		/// <summary>
		/// Creates normal padding thickness with specified integer with zoom coefficient.
		/// </summary>
		/// <param name="horzontal">The horzontal.</param>
		/// <param name="vertical">The vertical.</param>
		/// <returns>New padding thickness.</returns>
		internal Thickness SymmetricThickness(int horzontal, int vertical)
		{
			// Both values are handed to the parent's paired-thickness zoom. The GroupHeaderOuter
			// styles use this with 7, 2 in the element set and 4, 2 in the menu set.
			return _parent.ZoomThicknessHorizontalVertical(horzontal, vertical);
		}

		/// <summary>
		/// Creates thickness with specified integers and zoom coefficient.
		/// </summary>
		/// <param name="left">The left.</param>
		/// <param name="top">The top.</param>
		/// <param name="right">The right.</param>
		/// <param name="bottom">The bottom.</param>
		/// <returns>New thickness applying zoom coefficient to input data.</returns>
		internal Thickness BoxThickness(int left, int top, int right, int bottom)
		{
			// Arguments are forwarded in left, top, right, bottom order. The text styles'
			// BoxThickness(0, 0, 0, 1) asks for 0 on left, top and right and 1 on bottom, before
			// zoom.
			return _parent.ZoomThicknessAllSides(left, top, right, bottom);
		}

		/// <summary>
		/// Creates thickness with specified integers and zoom coefficient.
		/// </summary>
		/// <param name="paddings">The <see cref="System.Windows.Forms.Padding"/> source.</param>
		/// <returns>New thickness applying zoom coefficient to input data.</returns>
		internal Thickness PaddingToThickness(System.Windows.Forms.Padding paddings)
		{
			// Unpacks the WinForms Padding into the same all-sides call that BoxThickness makes,
			// so PaddingToThickness(p) gives the same result as BoxThickness(p.Left, p.Top,
			// p.Right, p.Bottom).
			return _parent.ZoomThicknessAllSides(paddings.Left, paddings.Top, paddings.Right, paddings.Bottom);
		}

		#endregion

		/// <summary>
		/// Handles the change of <see cref="BrataRel.InputStyle"/> property.
		/// </summary>
		internal void InitializeStyles()
		{
			// All styles below derive from this one read of the parent's InputStyle. Calling the
			// method again creates new Style objects and overwrites every slot assigned here.
			InputStyle inputStyle = _parent.InputStyle;
			// The local colorSet supplies the separator brush providers. The calendar colours and
			// border brushes are read through inputStyle.ColorSet instead, which is the same
			// object.
			StyleColorSet colorSet = inputStyle.ColorSet;

			// Stored before any style is built, so the InputStyle property returns the new
			// settings from this point on.
			_style = inputStyle;

			// The parent font is the base that each FontSet entry resolves against, together with
			// FontZoom.
			Font parentFont = _parent.Font;
			// Resolved once, and the same Font object is assigned to every style that uses the
			// plain text font. These are OuterText and its clones, BoxText, OptionText, the text
			// boxes and the calendar text styles, so they all share one instance.
			Font textFont = inputStyle.FontSet[StyleFont.Text].GetFont(parentFont, _parent.FontZoom);
			// Read once and copied only into styles that set FontPadding from it. BoxText,
			// TextBoxElement, UpDownTextBox and ComboTextBox receive textFont but leave
			// FontPadding untouched.
			bool textFontPadding = inputStyle.FlagSet[StyleFlag.TextFontPadding];

			// Core elements

			Style style;

			// core elements:

			// SpreadContents
			style = new Style(this);
			// Centered on both axes with no padding; it is stored and then frozen with
			// DynamicStyle.Empty.
			style.HorizontalAlignment = Alignment.Center;
			style.VerticalAlignment = Alignment.Center;
			this[XCoreStyles.SpreadContents] = style;
			// Store-then-Freeze is the pattern throughout: the indexer has already set Name on the
			// object when Freeze receives it.
			style.Freeze(DynamicStyle.Empty);

			// DropDownItem
			style = new Style(this);
			style.HorizontalAlignment = Alignment.Center;
			style.VerticalAlignment = Alignment.Center;
			// Padding comes from the InputStyle's ItemPadding constant cast to Thickness. It does
			// not pass through any zoom helper in this class.
			style.Padding = (Thickness)inputStyle.ConstSet[StyleConst.ItemPadding];
			this[XCoreStyles.DropDownItem] = style;
			style.Freeze(DynamicStyle.Empty);

			// MiddleAlignedContents
			style = new Style(this);
			style.HorizontalAlignment = Alignment.Center;
			// Differs from SpreadContents only in using Middle instead of Center vertically.
			style.VerticalAlignment = Alignment.Middle;
			this[XCoreStyles.MiddleAlignedContents] = style;
			style.Freeze(DynamicStyle.Empty);

			// TopAlignedContents
			style = new Style(this);
			style.HorizontalAlignment = Alignment.Center;
			// Near vertical alignment; horizontal stays Center like the two styles above.
			style.VerticalAlignment = Alignment.Near;
			this[XCoreStyles.TopAlignedContents] = style;
			style.Freeze(DynamicStyle.Empty);

			// ImageCell
			style = new Style(this);
			// Uses Middle on both axes, whereas the content styles above use Center horizontally.
			style.HorizontalAlignment = Alignment.Middle;
			style.VerticalAlignment = Alignment.Middle;
			this[XCoreStyles.ImageCell] = style;
			style.Freeze(DynamicStyle.Empty);

			// ImageElement
			style = new Style(this);
			// ImageElement keeps every default setting; it is stored and frozen without changes.
			this[XCoreStyles.ImageElement] = style;
			style.Freeze(DynamicStyle.Empty);

			// ImageElementFlip
			style = new Style(this);
			// Identical to ImageElement except that ImageAllowFlip is set.
			style.ImageAllowFlip = true;
			this[XCoreStyles.ImageElementFlip] = style;
			style.Freeze(DynamicStyle.Empty);

			// OuterText
			style = new Style(this);
			// OuterText is stored without Freeze, and the two clones below start from its
			// settings. OuterText, NormalText and MenuText show the hotkey prefix, while
			// HeaderText, MenuHeaderText and BoxText hide it.
			style.Font = textFont;
			style.FontPadding = textFontPadding;
			style.HorizontalAlignment = Alignment.Near;
			style.HotkeyPrefix = HotkeyPrefix.Show;
			style.WordWrap = false;
			this[XCoreStyles.OuterText] = style;

			// NormalText
			Style styleCopy = style.Clone();
			// NormalText is a clone of OuterText with a bottom padding of 1 added through
			// BoxThickness. It therefore keeps the shared text font, FontPadding flag, Near
			// alignment, shown hotkey prefix and disabled word wrap.
			styleCopy.Padding = this.BoxThickness(0, 0, 0, 1);
			this[XCoreStyles.NormalText] = styleCopy;

			// MenuText
			styleCopy = styleCopy.Clone();
			// Cloned from NormalText rather than OuterText, so MenuText also carries the bottom
			// padding of 1. It is stored with no further changes.
			this[XCoreStyles.MenuText] = styleCopy;

			// HeaderText
			style = new Style(this);
			// HeaderText resolves its own font from the HeaderText entry, and its own FontPadding
			// flag, instead of reusing textFont.
			style.Font = inputStyle.FontSet[StyleFont.HeaderText].GetFont(parentFont, _parent.FontZoom);
			style.FontPadding = inputStyle.FlagSet[StyleFlag.HeaderTextFontPadding];
			style.HorizontalAlignment = Alignment.Near;
			style.HotkeyPrefix = HotkeyPrefix.Hide;
			style.Padding = this.BoxThickness(0, 0, 0, 1);
			style.WordWrap = false;
			this[XCoreStyles.HeaderText] = style;

			// MenuHeaderText
			style = new Style(this);
			// Same settings as HeaderText, except that font and FontPadding flag come from the
			// MenuHeader entries.
			style.Font = inputStyle.FontSet[StyleFont.MenuHeader].GetFont(parentFont, _parent.FontZoom);
			style.FontPadding = inputStyle.FlagSet[StyleFlag.MenuHeaderFontPadding];
			style.HorizontalAlignment = Alignment.Near;
			style.HotkeyPrefix = HotkeyPrefix.Hide;
			style.Padding = this.BoxThickness(0, 0, 0, 1);
			style.WordWrap = false;
			this[XCoreStyles.MenuHeaderText] = style;

			// TextCell
			style = new Style(this);
			style.HorizontalAlignment = Alignment.Near;
			style.VerticalAlignment = Alignment.Middle;
			this[XCoreStyles.TextCell] = style;
			style.Freeze(DynamicStyle.Empty);

			// BoxElement
			style = new Style(this);
			// Padding 1 on each side before zoom; the element is centered on both axes.
			style.Padding = this.UniformThickness(1);
			style.HorizontalAlignment = Alignment.Center;
			style.VerticalAlignment = Alignment.Center;
			// With the ElementRoundedCorners flag on, the style gets Corners cast from 1,
			// otherwise from 0. Later styles use 2 or 3 for the same flag.
			style.Corners = inputStyle.FlagSet[StyleFlag.ElementRoundedCorners] ? (Corners)1 : (Corners)0;
			this[XCoreStyles.BoxElement] = style;

			// BoxText
			style = new Style(this);
			// Uses the shared textFont but, unlike OuterText, hides the hotkey prefix and keeps
			// FontPadding at its default.
			style.Font = textFont;
			style.VerticalAlignment = Alignment.Middle;
			style.HorizontalAlignment = Alignment.Near;
			style.HotkeyPrefix = HotkeyPrefix.Hide;
			style.WordWrap = false;
			this[XCoreStyles.BoxText] = style;

			// DropDownArrow
			style = new Style(this);
			// Centered and Downsized background image; most arrow and glyph styles below repeat
			// this pair.
			style.BackImageAlignment = ImageAlignment.Center;
			style.BackImageScaling = ImageScaling.Downsized;
			this[XCoreStyles.DropDownArrow] = style;

			// Elements:

			// InputPanel
			style = new Style(this);
			style.HorizontalAlignment = Alignment.Center;
			style.VerticalAlignment = Alignment.Center;
			// InputPanelDefaults.DefaultPadding is converted through PaddingToThickness, so it is
			// zoomed like the literal paddings.
			style.Padding = this.PaddingToThickness(InputPanelDefaults.DefaultPadding);
			this[XElementStyles.InputPanel] = style;

			// InnerPanel
			style = new Style(this);
			// Child spacing of width 4 and height 2 before zoom, with no other settings.
			style.ChildSpacing = this.MakeSize(4, 2);
			this[XElementStyles.InnerPanel] = style;
			style.Freeze(DynamicStyle.Empty);

			// CheckRadio
			style = new Style(this);
			style.HorizontalAlignment = Alignment.Center;
			style.VerticalAlignment = Alignment.Center;
			// Padding 2 on every side; centered on both axes.
			style.Padding = this.UniformThickness(2);
			this[XElementStyles.CheckRadio] = style;
			style.Freeze(DynamicStyle.Empty);

			// CheckRadioLeft
			style = new Style(this);
			style.HorizontalAlignment = Alignment.Near;
			style.VerticalAlignment = Alignment.Middle;
			// The three CheckRadio placement styles mirror each other. Left pads 4 on the left
			// with Near alignment, Right pads 4 on the right with Far alignment, and Top pads 2 on
			// top with Near vertical alignment.
			style.Padding = this.BoxThickness(4, 0, 0, 0);
			this[XElementStyles.CheckRadioLeft] = style;
			style.Freeze(DynamicStyle.Empty);

			// CheckRadioRight
			style = new Style(this);
			style.HorizontalAlignment = Alignment.Far;
			style.VerticalAlignment = Alignment.Middle;
			style.Padding = this.BoxThickness(0, 0, 4, 0);
			this[XElementStyles.CheckRadioRight] = style;
			style.Freeze(DynamicStyle.Empty);

			// CheckRadioTop
			style = new Style(this);
			style.HorizontalAlignment = Alignment.Middle;
			style.VerticalAlignment = Alignment.Near;
			style.Padding = this.BoxThickness(0, 2, 0, 0);
			this[XElementStyles.CheckRadioTop] = style;
			style.Freeze(DynamicStyle.Empty);

			// CheckImage
			style = new Style(this);
			style.BackImageAlignment = ImageAlignment.Center;
			style.BackImageScaling = ImageScaling.Downsized;
			// Uses (Corners)2 when rounded corners are enabled, unlike the (Corners)1 of
			// BoxElement.
			style.Corners = inputStyle.FlagSet[StyleFlag.ElementRoundedCorners] ? (Corners)2 : (Corners)0;
			this[XElementStyles.CheckImage] = style;

			// RadioButtonImage
			style = new Style(this);
			style.HorizontalAlignment = Alignment.Middle;
			style.VerticalAlignment = Alignment.Middle;
			// Both radio styles set Ellipse. RadioInnerImage sets nothing else, while
			// RadioButtonImage also centers with Middle on both axes.
			style.Ellipse = true;
			this[XElementStyles.RadioButtonImage] = style;

			// RadioInnerImage
			style = new Style(this);
			style.Ellipse = true;
			this[XElementStyles.RadioInnerImage] = style;

			// ButtonInner
			style = new Style(this);
			style.HorizontalAlignment = Alignment.Middle;
			style.VerticalAlignment = Alignment.Middle;
			// The right padding of 5 differs from the 4 on the other three sides. ChildSpacing of
			// 4 by 4 separates the button's children.
			style.Padding = this.BoxThickness(4, 4, 5, 4);
			style.ChildSpacing = this.MakeSize(4, 4);
			style.Corners = inputStyle.FlagSet[StyleFlag.ElementRoundedCorners] ? (Corners)2 : (Corners)0;
			this[XElementStyles.ButtonInner] = style;

			// MenuDockPanel
			style = new Style(this);
			style.VerticalAlignment = Alignment.Center;
			// Padding through SymmetricThickness(2, 4), and rounded with (Corners)2 under the
			// flag.
			style.Padding = this.SymmetricThickness(2, 4);
			style.Corners = inputStyle.FlagSet[StyleFlag.ElementRoundedCorners] ? (Corners)2 : (Corners)0;
			this[XElementStyles.MenuDockPanel] = style;

			// MenuImageCell
			style = new Style(this);
			style.VerticalAlignment = Alignment.Middle;
			// MenuImageCell and MenuTextCell share SymmetricThickness(2, 0) padding; only
			// MenuTextCell sets horizontal alignment.
			style.Padding = this.SymmetricThickness(2, 0);
			this[XElementStyles.MenuImageCell] = style;
			style.Freeze(DynamicStyle.Empty);

			// MenuTextCell
			style = new Style(this);
			style.VerticalAlignment = Alignment.Middle;
			style.HorizontalAlignment = Alignment.Center;
			style.Padding = this.SymmetricThickness(2, 0);
			this[XElementStyles.MenuTextCell] = style;
			style.Freeze(DynamicStyle.Empty);

			// MenuDropDownCell
			style = new Style(this);
			style.VerticalAlignment = Alignment.Middle;
			// Asymmetric padding of 4 left and 2 right, with 0 top and bottom.
			style.Padding = this.BoxThickness(4, 0, 2, 0);
			this[XElementStyles.MenuDropDownCell] = style;
			style.Freeze(DynamicStyle.Empty);

			// SplitOuter
			style = new Style(this);
			style.HorizontalAlignment = Alignment.Center;
			style.VerticalAlignment = Alignment.Center;
			style.Padding = this.UniformThickness(1);
			// The outer split frame has uniform padding of 1 and (Corners)2 under the flag; its
			// two inner parts follow.
			style.Corners = inputStyle.FlagSet[StyleFlag.ElementRoundedCorners] ? (Corners)2 : (Corners)0;
			this[XElementStyles.SplitOuter] = style;

			// SplitButton
			style = new Style(this);
			style.HorizontalAlignment = Alignment.Near;
			style.VerticalAlignment = Alignment.Middle;
			// SplitButton pads 1, 3, 2, 3, while SplitDropDown pads 4, 3, 3, 3. Both are Near and
			// Middle aligned and left unfrozen.
			style.Padding = this.BoxThickness(1, 3, 2, 3);
			this[XElementStyles.SplitButton] = style;

			// SplitDropDown
			style = new Style(this);
			style.HorizontalAlignment = Alignment.Near;
			style.VerticalAlignment = Alignment.Middle;
			style.Padding = this.BoxThickness(4, 3, 3, 3);
			// Instead of a uniform cast, this builds Corners with 2 in the second and fourth
			// arguments and 0 in the first and third. With the flag off it falls back to
			// (Corners)0.
			style.Corners = inputStyle.FlagSet[StyleFlag.ElementRoundedCorners] ? new Corners(0, 2, 0, 2) : (Corners)0;
			this[XElementStyles.SplitDropDown] = style;

			// InputSeparator
			style = new Style(this);
			this[XElementStyles.InputSeparator] = style;
			// InputSeparator has no static settings. Its background comes only from a DynamicStyle
			// whose BackBrushProvider is the color set's ItemSeparator provider, passed to Freeze
			// in place of DynamicStyle.Empty.
			DynamicStyle dynamicStyle = new DynamicStyle(style);
			dynamicStyle.BackBrushProvider = colorSet.GetBrushProvider(StyleColor.ItemSeparator);
			style.Freeze(dynamicStyle);

			// GroupHeaderOuter
			style = new Style(this);
			// Padded through SymmetricThickness(7, 2), aligned Near and Middle, and left unfrozen.
			style.Padding = this.SymmetricThickness(7, 2);
			style.HorizontalAlignment = Alignment.Near;
			style.VerticalAlignment = Alignment.Middle;
			this[XElementStyles.GroupHeaderOuter] = style;

			// GroupHeaderInner
			style = new Style(this);
			style.HorizontalAlignment = Alignment.Near;
			style.VerticalAlignment = Alignment.Middle;
			// Width 6 and height 0 of child spacing, so only one dimension gets a gap.
			style.ChildSpacing = this.MakeSize(6, 0);
			this[XElementStyles.GroupHeaderInner] = style;
			style.Freeze(DynamicStyle.Empty);

			// CollapsingCell
			style = new Style(this);
			style.VerticalAlignment = Alignment.Middle;
			this[XElementStyles.CollapsingCell] = style;
			style.Freeze(DynamicStyle.Empty);

			// CollapsingGlyph
			style = new Style(this);
			style.BackImageAlignment = ImageAlignment.Center;
			style.BackImageScaling = ImageScaling.Downsized;
			// Both the background image padding and the element padding use SymmetricThickness(0,
			// 1).
			style.BackImagePadding = this.SymmetricThickness(0, 1);
			style.Padding = this.SymmetricThickness(0, 1);
			this[XElementStyles.CollapsingGlyph] = style;

			// HeaderTextCell
			style = new Style(this);
			style.VerticalAlignment = Alignment.Middle;
			style.HorizontalAlignment = Alignment.Near;
			this[XElementStyles.HeaderTextCell] = style;
			style.Freeze(DynamicStyle.Empty);

			// OptionElement
			style = new Style(this);
			style.HorizontalAlignment = Alignment.Center;
			style.VerticalAlignment = Alignment.Center;
			style.Padding = this.BoxThickness(5, 3, 6, 4);
			// OptionElement is the first element style to use (Corners)3 under the rounded-corners
			// flag.
			style.Corners = inputStyle.FlagSet[StyleFlag.ElementRoundedCorners] ? (Corners)3 : (Corners)0;
			this[XElementStyles.OptionElement] = style;

			// OptionText
			style = new Style(this);
			style.Font = textFont;
			style.FontPadding = textFontPadding;
			style.HorizontalAlignment = Alignment.Near;
			style.WordWrap = false;
			// HotkeyPrefix.None here, whereas the text box styles use Hide and OuterText uses
			// Show.
			style.HotkeyPrefix = HotkeyPrefix.None;
			this[XElementStyles.OptionText] = style;

			// TrackBarHorizontal
			style = new Style(this);
			style.HorizontalAlignment = Alignment.Center;
			style.VerticalAlignment = Alignment.Middle;
			// TrackBarVertical uses the same numbers with the first two swapped, 3, 2, 2, 2
			// instead of 2, 3, 2, 2, and swaps the alignments to match.
			style.Padding = this.BoxThickness(2, 3, 2, 2);
			this[XElementStyles.TrackBarHorizontal] = style;
			style.Freeze(DynamicStyle.Empty);

			// TrackBarVertical
			style = new Style(this);
			style.HorizontalAlignment = Alignment.Middle;
			style.VerticalAlignment = Alignment.Center;
			style.Padding = this.BoxThickness(3, 2, 2, 2);
			this[XElementStyles.TrackBarVertical] = style;
			style.Freeze(DynamicStyle.Empty);

			// TrackBarDockHorizontal
			style = new Style(this);
			// The two dock styles each set a single alignment: Center vertically for horizontal,
			// Center horizontally for vertical.
			style.VerticalAlignment = Alignment.Center;
			this[XElementStyles.TrackBarDockHorizontal] = style;
			style.Freeze(DynamicStyle.Empty);

			// TrackBarDockVertical
			style = new Style(this);
			style.HorizontalAlignment = Alignment.Center;
			this[XElementStyles.TrackBarDockVertical] = style;
			style.Freeze(DynamicStyle.Empty);

			// TrackBarButton
			style = new Style(this);
			style.BackImageAlignment = ImageAlignment.Center;
			style.BackImageScaling = ImageScaling.Downsized;
			// Both the image padding and the element padding are uniform 4 before zoom.
			style.BackImagePadding = this.UniformThickness(4);
			style.Padding = this.UniformThickness(4);
			this[XElementStyles.TrackBarButton] = style;

			// TrackBarSliderHorizontal
			style = new Style(this);
			// The horizontal slider aligns Near horizontally and Middle vertically; the vertical
			// slider swaps them.
			style.VerticalAlignment = Alignment.Middle;
			style.HorizontalAlignment = Alignment.Near;
			this[XElementStyles.TrackBarSliderHorizontal] = style;

			// TrackBarSliderVertical
			style = new Style(this);
			style.VerticalAlignment = Alignment.Near;
			style.HorizontalAlignment = Alignment.Middle;
			this[XElementStyles.TrackBarSliderVertical] = style;

			// TrackBarThumb
			style = new Style(this);
			// TrackBarThumb keeps all defaults and is left unfrozen.
			this[XElementStyles.TrackBarThumb] = style;

			// ProgressBarOuter
			style = new Style(this);
			style.HorizontalAlignment = Alignment.Center;
			style.VerticalAlignment = Alignment.Middle;
			// Built directly with new Thickness from the ProgressBarPadding constant, without a
			// zoom helper from this class.
			style.Padding = new Thickness(inputStyle.ConstSet[StyleConst.ProgressBarPadding]);
			this[XElementStyles.ProgressBarOuter] = style;
			style.Freeze(DynamicStyle.Empty);

			// ProgressBarInner
			style = new Style(this);
			// Inner padding 2 on every side; the progress style below stretches its image with
			// StretchAspect.
			style.Padding = this.UniformThickness(2);
			this[XElementStyles.ProgressBarInner] = style;

			// ProgressBarProgress
			style = new Style(this);
			style.BackImageScaling = ImageScaling.StretchAspect;
			this[XElementStyles.ProgressBarProgress] = style;

			// TextBoxElement
			style = new Style(this);
			style.Font = textFont;
			// Padding 4, 4, 3, 5 with Near vertical alignment, and (Corners)1 under the rounded
			// flag like BoxElement.
			style.Padding = this.BoxThickness(4, 4, 3, 5);
			style.VerticalAlignment = Alignment.Near;
			style.Corners = inputStyle.FlagSet[StyleFlag.ElementRoundedCorners] ? (Corners)1 : (Corners)0;
			this[XElementStyles.TextBoxElement] = style;

			// UpDownElement
			style = new Style(this);
			// Uniform padding of 1 and nothing else.
			style.Padding = this.UniformThickness(1);
			this[XElementStyles.UpDownElement] = style;

			// UpDownTextBox
			style = new Style(this);
			style.Font = textFont;
			// UpDownTextBox and ComboTextBox receive identical settings as separate objects:
			// shared font, padding 3, 3, 2, 4, Middle and Near alignment, hidden prefix and no
			// word wrap.
			style.Padding = this.BoxThickness(3, 3, 2, 4);
			style.VerticalAlignment = Alignment.Middle;
			style.HorizontalAlignment = Alignment.Near;
			style.HotkeyPrefix = HotkeyPrefix.Hide;
			style.WordWrap = false;
			this[XElementStyles.UpDownTextBox] = style;

			// SpinPanel
			style = new Style(this);
			// Only a left padding of 1 separates the spin buttons from the text.
			style.Padding = this.BoxThickness(1, 0, 0, 0);
			this[XElementStyles.SpinPanel] = style;

			// SpinUpButton
			style = new Style(this);
			// SpinUpButton and SpinDownButton get identical settings, as do the two spin arrows
			// below.
			style.Padding = this.SymmetricThickness(4, 0);
			style.VerticalAlignment = Alignment.Middle;
			this[XElementStyles.SpinUpButton] = style;

			// SpinDownButton
			style = new Style(this);
			style.Padding = this.SymmetricThickness(4, 0);
			style.VerticalAlignment = Alignment.Middle;
			this[XElementStyles.SpinDownButton] = style;

			// SpinUpArrow
			style = new Style(this);
			style.BackImageAlignment = ImageAlignment.Center;
			style.BackImageScaling = ImageScaling.Downsized;
			// The arrow image and the element are padded alike through SymmetricThickness(1, 0).
			style.BackImagePadding = this.SymmetricThickness(1, 0);
			style.Padding = this.SymmetricThickness(1, 0);
			this[XElementStyles.SpinUpArrow] = style;

			// SpinDownArrow
			style = new Style(this);
			style.BackImageAlignment = ImageAlignment.Center;
			style.BackImageScaling = ImageScaling.Downsized;
			style.BackImagePadding = this.SymmetricThickness(1, 0);
			style.Padding = this.SymmetricThickness(1, 0);
			this[XElementStyles.SpinDownArrow] = style;

			// ComboTextBox
			style = new Style(this);
			style.Font = textFont;
			style.Padding = this.BoxThickness(3, 3, 2, 4);
			style.VerticalAlignment = Alignment.Middle;
			style.HorizontalAlignment = Alignment.Near;
			style.HotkeyPrefix = HotkeyPrefix.Hide;
			style.WordWrap = false;
			this[XElementStyles.ComboTextBox] = style;

			// ComboDropDown
			style = new Style(this);
			style.HorizontalAlignment = Alignment.Near;
			style.VerticalAlignment = Alignment.Middle;
			// Same padding and alignment as SplitDropDown but without any Corners setting.
			style.Padding = this.BoxThickness(4, 3, 3, 3);
			this[XElementStyles.ComboDropDown] = style;

			// DatePickerDropDown
			style = new Style(this);
			style.HorizontalAlignment = Alignment.Near;
			style.VerticalAlignment = Alignment.Middle;
			// Slimmer vertical padding of 1 than the combo drop-down's 3.
			style.Padding = this.BoxThickness(3, 1, 2, 1);
			this[XElementStyles.DatePickerDropDown] = style;

			// InputImage
			style = new Style(this);
			style.HorizontalAlignment = Alignment.Center;
			style.VerticalAlignment = Alignment.Center;
			// Uniform padding of 2, centered, and frozen.
			style.Padding = this.UniformThickness(2);
			this[XElementStyles.InputImage] = style;
			style.Freeze(DynamicStyle.Empty);

			// ImageElement
			style = new Style(this);
			// A separate generic-element ImageElement, distinct from the core ImageElement, also
			// stored with defaults and frozen.
			this[XElementStyles.ImageElement] = style;
			style.Freeze(DynamicStyle.Empty);

			// NavigatorButton
			style = new Style(this);
			// Uniform padding of 4 and Middle alignment on both axes.
			style.Padding = this.UniformThickness(4);
			style.HorizontalAlignment = Alignment.Middle;
			style.VerticalAlignment = Alignment.Middle;
			this[XElementStyles.NavigatorButton] = style;

			// Drop-downs:

			// VScrollBar
			style = new Style(this);
			// The scroll bar container is frozen with defaults, while its arrow, button, thumb and
			// page styles stay unfrozen.
			this[XDropDownStyles.VScrollBar] = style;
			style.Freeze(DynamicStyle.Empty);

			// VScrollArrow
			style = new Style(this);
			// The arrow image is centered and Downsized.
			style.BackImageAlignment = ImageAlignment.Center;
			style.BackImageScaling = ImageScaling.Downsized;
			this[XDropDownStyles.VScrollArrow] = style;

			// VScrollLineDown
			style = new Style(this);
			style.HorizontalAlignment = Alignment.Middle;
			style.VerticalAlignment = Alignment.Middle;
			// The scroll bar button is centered with Middle alignment on both axes.
			this[XDropDownStyles.VScrollBarButton] = style;

			// VScrollThumb
			style = new Style(this);
			// The thumb and page styles keep all defaults.
			this[XDropDownStyles.VScrollBarThumb] = style;

			// VScrollPage
			style = new Style(this);
			this[XDropDownStyles.VScrollBarPage] = style;

			// HScrollBar
			style = new Style(this);
			// The horizontal scroll styles mirror the vertical set one for one.
			this[XDropDownStyles.HScrollBar] = style;
			style.Freeze(DynamicStyle.Empty);

			// HScrollArrow
			style = new Style(this);
			style.BackImageAlignment = ImageAlignment.Center;
			style.BackImageScaling = ImageScaling.Downsized;
			this[XDropDownStyles.HScrollArrow] = style;

			// HScrollLineDown
			style = new Style(this);
			style.HorizontalAlignment = Alignment.Middle;
			style.VerticalAlignment = Alignment.Middle;
			this[XDropDownStyles.HScrollBarButton] = style;

			// HScrollThumb
			style = new Style(this);
			this[XDropDownStyles.HScrollBarThumb] = style;

			// HScrollPage
			style = new Style(this);
			this[XDropDownStyles.HScrollBarPage] = style;

			// ComboGripPanel
			style = new Style(this);
			style.HorizontalAlignment = Alignment.Middle;
			style.VerticalAlignment = Alignment.Near;
			style.Padding = this.BoxThickness(0, 2, 0, 0);
			// Both grip panels show the SizeNS cursor. ComboGripPanel pads 2 on top and
			// ComboGripTopPanel pads 1.
			style.Cursor = Cursors.SizeNS;
			this[XDropDownStyles.ComboGripPanel] = style;
			style.Freeze(DynamicStyle.Empty);

			// ComboGripTopPanel
			style = new Style(this);
			style.HorizontalAlignment = Alignment.Middle;
			style.VerticalAlignment = Alignment.Near;
			style.Padding = this.BoxThickness(0, 1, 0, 0);
			style.Cursor = Cursors.SizeNS;
			this[XDropDownStyles.ComboGripTopPanel] = style;
			style.Freeze(DynamicStyle.Empty);
			// ComboGripHandle
			style = new Style(this);
			// Only Downsized scaling is set; image alignment stays at its default.
			style.BackImageScaling = ImageScaling.Downsized;
			this[XDropDownStyles.ComboGripHandle] = style;

			// Panel
			style = new Style(this);
			// Centered horizontally and frozen with no other settings.
			style.HorizontalAlignment = Alignment.Center;
			this[XDropDownStyles.Panel] = style;
			style.Freeze(DynamicStyle.Empty);

			// MainPanel
			style = new Style(this);
			style.HorizontalAlignment = Alignment.Center;
			// Border and Padding are assigned the plain integer 1 rather than a value from the
			// zoom helpers.
			style.Border = 1;
			style.Padding = 1;
			// All corners come from the DropDownCorners constant cast to Corners, independent of
			// the rounded-corners flag.
			style.Corners = (Corners)inputStyle.ConstSet[StyleConst.DropDownCorners];
			this[XDropDownStyles.MainPanel] = style;

			// ComboMainPanel
			style = new Style(this);
			style.HorizontalAlignment = Alignment.Center;
			style.Border = 1;
			style.Padding = 1;
			// The DropDownCorners constant is passed only as the third and fourth Corners
			// arguments, with 0 for the first two, unlike MainPanel, which casts it for all.
			style.Corners = new Corners(0, 0, inputStyle.ConstSet[StyleConst.DropDownCorners], inputStyle.ConstSet[StyleConst.DropDownCorners]);
			this[XDropDownStyles.ComboMainPanel] = style;

			// Calendars:

			// PaneGrid
			style = new Style(this);
			// Uniform padding of 2 around the calendar pane grid.
			style.Padding = this.UniformThickness(2);
			this[XCalendarStyles.PaneGrid] = style;
			style.Freeze(DynamicStyle.Empty);

			// Header
			style = new Style(this);
			// A bottom margin of 3 plus uniform padding of 2, both zoomed.
			style.Margins = this.BoxThickness(0, 0, 0, 3);
			style.Padding = this.UniformThickness(2);
			style.HorizontalAlignment = Alignment.Middle;
			style.VerticalAlignment = Alignment.Center;
			this[XCalendarStyles.Header] = style;

			// The header background comes through a DynamicStyle that uses the CalendarHeader
			// provider from the InputStyle's BrushSet, not from the color set.
			dynamicStyle = new DynamicStyle(style);
			dynamicStyle.BackBrushProvider = inputStyle.BrushSet.GetBrushProvider(StyleBrush.CalendarHeader);
			style.Freeze(dynamicStyle);

			// HeaderText
			style = new Style(this);
			style.Font = textFont;
			style.FontPadding = textFontPadding;
			// Uses the shared text font and padding flag and is centered with Middle on both axes.
			style.HorizontalAlignment = Alignment.Middle;
			style.VerticalAlignment = Alignment.Middle;
			this[XCalendarStyles.HeaderText] = style;

			dynamicStyle = new DynamicStyle(style);
			// Only the fore colour is dynamic here: CalendarHeaderText from the color set.
			dynamicStyle.ForeColor = inputStyle.ColorSet[StyleColor.CalendarHeaderText];
			style.Freeze(dynamicStyle);

			// PrevButton
			style = new Style(this);
			// PrevButton pads 6 on the right and NextButton pads 6 on the left, with 5 on the
			// remaining sides of each.
			style.Padding = this.BoxThickness(5, 5, 6, 5);
			style.VerticalAlignment = Alignment.Middle;
			this[XCalendarStyles.PrevButton] = style;
			style.Freeze(DynamicStyle.Empty);

			// NextButton
			style = new Style(this);
			style.Padding = this.BoxThickness(6, 5, 5, 5);
			style.VerticalAlignment = Alignment.Middle;
			this[XCalendarStyles.NextButton] = style;
			style.Freeze(DynamicStyle.Empty);

			// PrevNextArrow
			style = new Style(this);
			// The shared arrow image style for both navigation buttons is centered and Downsized.
			style.BackImageAlignment = ImageAlignment.Center;
			style.BackImageScaling = ImageScaling.Downsized;
			this[XCalendarStyles.PrevNextArrow] = style;

			// DayHeader
			style = new Style(this);
			style.Font = textFont;
			style.FontPadding = textFontPadding;
			// Padding 4, 1, 4, 2 with Far horizontal alignment.
			style.Padding = this.BoxThickness(4, 1, 4, 2);
			style.HorizontalAlignment = Alignment.Far;
			style.VerticalAlignment = Alignment.Middle;
			this[XCalendarStyles.DayHeader] = style;

			dynamicStyle = new DynamicStyle(style);
			// DayHeader gets a bottom border of 1 through BoxThickness, drawn with the
			// MenuSeparator brush, plus CalendarText as fore colour.
			dynamicStyle.Border = this.BoxThickness(0, 0, 0, 1);
			dynamicStyle.BorderBrush = inputStyle.ColorSet.GetBrush(StyleColor.MenuSeparator);
			dynamicStyle.ForeColor = inputStyle.ColorSet[StyleColor.CalendarText];
			style.Freeze(dynamicStyle);

			// Day
			style = new Style(this);
			// Day, DayToday and DayTrail receive identical static settings as three separate
			// unfrozen objects.
			style.Font = textFont;
			style.FontPadding = textFontPadding;
			style.Padding = this.BoxThickness(0, 2, 4, 2);
			style.HorizontalAlignment = Alignment.Far;
			style.VerticalAlignment = Alignment.Middle;
			style.WordWrap = false;
			this[XCalendarStyles.Day] = style;

			// DayToday
			style = new Style(this);
			style.Font = textFont;
			style.FontPadding = textFontPadding;
			style.Padding = this.BoxThickness(0, 2, 4, 2);
			style.HorizontalAlignment = Alignment.Far;
			style.VerticalAlignment = Alignment.Middle;
			style.WordWrap = false;
			this[XCalendarStyles.DayToday] = style;

			// DayTrail
			style = new Style(this);
			style.Font = textFont;
			style.FontPadding = textFontPadding;
			style.Padding = this.BoxThickness(0, 2, 4, 2);
			style.HorizontalAlignment = Alignment.Far;
			style.VerticalAlignment = Alignment.Middle;
			style.WordWrap = false;
			this[XCalendarStyles.DayTrail] = style;

			// DayCell
			style = new Style(this);
			// DayCell and DayCellFocused are likewise identical, centered on both axes and left
			// unfrozen.
			style.HorizontalAlignment = Alignment.Center;
			style.VerticalAlignment = Alignment.Center;
			this[XCalendarStyles.DayCell] = style;

			// DayCellFocused
			style = new Style(this);
			style.HorizontalAlignment = Alignment.Center;
			style.VerticalAlignment = Alignment.Center;
			this[XCalendarStyles.DayCellFocused] = style;

			// BottomCell
			style = new Style(this);
			// A top padding of 4 sits below the top border that the dynamic style adds.
			style.Padding = this.BoxThickness(0, 4, 0, 0);
			style.HorizontalAlignment = Alignment.Middle;
			this[XCalendarStyles.BottomCell] = style;

			dynamicStyle = new DynamicStyle(style);
			// A top border of 1, drawn with the same MenuSeparator brush used under DayHeader.
			dynamicStyle.Border = this.BoxThickness(0, 1, 0, 0);
			dynamicStyle.BorderBrush = inputStyle.ColorSet.GetBrush(StyleColor.MenuSeparator);
			style.Freeze(dynamicStyle);

			// TodayDemo
			style = new Style(this);
			style.VerticalAlignment = Alignment.Middle;
			// Child spacing of width 6 and height 0, with Middle vertical alignment.
			style.ChildSpacing = this.MakeSize(6, 0);
			this[XCalendarStyles.TodayDemo] = style;
			style.Freeze(DynamicStyle.Empty);

			// TodayDemoText
			style = new Style(this);
			style.Font = textFont;
			style.FontPadding = textFontPadding;
			style.HorizontalAlignment = Alignment.Middle;
			style.VerticalAlignment = Alignment.Middle;
			this[XCalendarStyles.TodayDemoText] = style;

			dynamicStyle = new DynamicStyle(style);
			// Only the fore colour is dynamic: CalendarText, matching DayHeader.
			dynamicStyle.ForeColor = inputStyle.ColorSet[StyleColor.CalendarText];
			style.Freeze(dynamicStyle);

			// Menus:

			// MenuItem
			style = new Style(this);
			style.HorizontalAlignment = Alignment.Center;
			style.VerticalAlignment = Alignment.Middle;
			// Uniform padding of 2, with (Corners)3 under the rounded flag.
			style.Padding = this.UniformThickness(2);
			style.Corners = inputStyle.FlagSet[StyleFlag.ElementRoundedCorners] ?
				(Corners)3 : (Corners)0;
			this[XMenuStyles.MenuItem] = style;

			// MenuImageCell
			style = new Style(this);
			// Uniform padding of 2 and Middle alignment on both axes, then frozen.
			style.Padding = this.UniformThickness(2);
			style.HorizontalAlignment = Alignment.Middle;
			style.VerticalAlignment = Alignment.Middle;
			this[XMenuStyles.MenuImageCell] = style;
			style.Freeze(DynamicStyle.Empty);

			// MenuToggleImageCell
			style = new Style(this);
			style.BackImageAlignment = ImageAlignment.Center;
			style.BackImageScaling = ImageScaling.Downsized;
			// Image padding 4 and element padding 2, both uniform, with a centered and Downsized
			// image.
			style.BackImagePadding = this.UniformThickness(4);
			style.Padding = this.UniformThickness(2);
			this[XMenuStyles.MenuToggleImageCell] = style;

			// MenuLabelCell
			style = new Style(this);
			style.HorizontalAlignment = Alignment.Near;
			style.VerticalAlignment = Alignment.Middle;
			// Padded through SymmetricThickness(5, 0) and aligned Near and Middle.
			style.Padding = this.SymmetricThickness(5, 0);
			this[XMenuStyles.MenuLabelCell] = style;
			style.Freeze(DynamicStyle.Empty);

			// MenuSplit
			style = new Style(this);
			style.HorizontalAlignment = Alignment.Center;
			style.VerticalAlignment = Alignment.Center;
			// Centered on both axes, with (Corners)3 under the rounded flag and no padding.
			style.Corners = inputStyle.FlagSet[StyleFlag.ElementRoundedCorners] ?
				(Corners)3 : (Corners)0;
			this[XMenuStyles.MenuSplit] = style;

			// MenuSplitButton
			style = new Style(this);
			style.HorizontalAlignment = Alignment.Near;
			style.VerticalAlignment = Alignment.Middle;
			// Padding 2, 2, 1, 2, frozen, unlike the element-level SplitButton.
			style.Padding = this.BoxThickness(2, 2, 1, 2);
			this[XMenuStyles.MenuSplitButton] = style;
			style.Freeze(DynamicStyle.Empty);

			// MenuSplitDropDown
			style = new Style(this);
			style.VerticalAlignment = Alignment.Middle;
			style.Padding = this.BoxThickness(7, 3, 7, 2);
			// Corners with 3 in the second and fourth arguments, the menu counterpart of
			// SplitDropDown's 2.
			style.Corners = inputStyle.FlagSet[StyleFlag.ElementRoundedCorners] ? new Corners(0, 3, 0, 3) : (Corners)0;
			this[XMenuStyles.MenuSplitDropDown] = style;

			// SubmenuArrowCell
			style = new Style(this);
			style.VerticalAlignment = Alignment.Middle;
			// Padding 7, 1, 5, 0 through the same BoxThickness helper.
			style.Padding = BoxThickness(7, 1, 5, 0);
			this[XMenuStyles.SubmenuArrowCell] = style;
			style.Freeze(DynamicStyle.Empty);

			// SubmenuArrowElement
			style = new Style(this);
			style.BackImageAlignment = ImageAlignment.Center;
			// Unlike the other arrow styles, this one uses ImageScaling.None.
			style.BackImageScaling = ImageScaling.None;
			this[XMenuStyles.SubmenuArrowElement] = style;

			// ScrollableStack
			style = new Style(this);
			// Center horizontally and Near vertically; frozen.
			style.HorizontalAlignment = Alignment.Center;
			style.VerticalAlignment = Alignment.Near;
			this[XMenuStyles.ScrollableStack] = style;
			style.Freeze(DynamicStyle.Empty);

			// StackScrollButton
			style = new Style(this);
			style.HorizontalAlignment = Alignment.Middle;
			style.VerticalAlignment = Alignment.Middle;
			// Middle on both axes and (Corners)3 under the rounded flag; left unfrozen.
			style.Corners = inputStyle.FlagSet[StyleFlag.ElementRoundedCorners] ? (Corners)3 : (Corners)0;
			this[XMenuStyles.StackScrollButton] = style;

			// StackScrollArrowVPrev
			style = new Style(this);
			// Only the previous arrow has a top margin of 1; the next arrow sets scaling alone.
			style.Margins = this.BoxThickness(0, 1, 0, 0);
			style.BackImageScaling = ImageScaling.Downsized;
			this[XMenuStyles.StackScrollArrowVPrev] = style;

			// StackScrollArrowVNext
			style = new Style(this);
			style.BackImageScaling = ImageScaling.Downsized;
			this[XMenuStyles.StackScrollArrowVNext] = style;

			// ItemSeparator
			style = new Style(this);
			// The left margin is the MenuSeparatorLeftPadding constant, passed through
			// BoxThickness, so it is zoomed together with the margin of 1 above and below.
			style.Margins = this.BoxThickness(inputStyle.ConstSet[StyleConst.MenuSeparatorLeftPadding], 1, 0, 1);
			this[XMenuStyles.ItemSeparator] = style;

			dynamicStyle = new DynamicStyle(style);
			// The background comes from the color set's MenuSeparator provider, whereas the
			// element InputSeparator uses ItemSeparator.
			dynamicStyle.BackBrushProvider = colorSet.GetBrushProvider(StyleColor.MenuSeparator);
			style.Freeze(dynamicStyle);

			// GroupHeader
			style = new Style(this);
			style.HorizontalAlignment = Alignment.Center;
			style.VerticalAlignment = Alignment.Near;
			// Center horizontally and Near vertically; frozen.
			this[XMenuStyles.GroupHeader] = style;
			style.Freeze(DynamicStyle.Empty);

			// GroupHeaderOuter
			style = new Style(this);
			// Padded through SymmetricThickness(4, 2), compared with (7, 2) for the element-level
			// GroupHeaderOuter.
			style.Padding = this.SymmetricThickness(4, 2);
			style.HorizontalAlignment = Alignment.Near;
			style.VerticalAlignment = Alignment.Middle;
			this[XMenuStyles.GroupHeaderOuter] = style;

			// GroupHeaderInner
			style = new Style(this);
			style.HorizontalAlignment = Alignment.Center;
			style.VerticalAlignment = Alignment.Center;
			// Centered, with child spacing of width 1, against the element version's Near
			// alignment and width 6.
			style.ChildSpacing = this.MakeSize(1, 0);
			this[XMenuStyles.GroupHeaderInner] = style;
			style.Freeze(DynamicStyle.Empty);

			// HeaderTextCell
			style = new Style(this);
			style.VerticalAlignment = Alignment.Middle;
			style.HorizontalAlignment = Alignment.Near;
			// Padded through SymmetricThickness(6, 0), unlike the element HeaderTextCell, which
			// has no padding.
			style.Padding = this.SymmetricThickness(6, 0);
			this[XMenuStyles.HeaderTextCell] = style;
			style.Freeze(DynamicStyle.Empty);
		}
	}
}
