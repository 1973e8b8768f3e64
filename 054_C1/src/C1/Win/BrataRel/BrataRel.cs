/*
 * Applies themes to the panel. ThemeChanged reads a theme object through ThemeReader and switches
 * VisualStyle when the theme names a built-in style; otherwise it fills an InputStyle palette from
 * keys under the BrataRel\ prefix. ApplyThemePalette refreshes the style from the theme's color
 * and lightness, then overrides each brush, color, flag, font, constant and glyph the theme
 * defines, leaving missing keys at their refreshed values. Navigator glyph images are kept on the
 * panel and pushed to every data navigator, searching nested layout panels recursively. When
 * IsThemedControlHost is on, the theme is also passed by reflection to hosted controls that have a
 * public ThemeChanged method.
 */
using System.ComponentModel;
using System.Drawing;
using System.Reflection;
using C1.Win.BrataRel.Localization;

namespace C1.Win.BrataRel
{
	/// <summary>Represents a control that hosts a set of input components and supports automatic binding, layout, and styling.</summary>
	public partial class BrataRel : BrataRelBase, System.ComponentModel.ISupportInitialize, C1.Win.BrataRel.IInputComponent, C1.Win.C1Themes.Shared.IC1ThemeControl
	{
		/// <summary>Gets or sets a value indicating whether the theme applies to the InputControlHost.</summary>
		[C1Description("BrataRel.IsThemedControlHost", "Indicating whether the theme applies to the InputControlHost.")]
		[C1Category("Appearance")]
		[DefaultValue(true)]
		public bool IsThemedControlHost { get; set; } = true;

		/// <summary>Applies the specified theme to the control.</summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public void ThemeChanged(object newTheme)
		{
			// Old navigator glyphs are cleared, and every navigator, nested ones included, gets
			// its default images back before the new theme is read.
			if (NavigatorGlyphs.HasImages())
			{
				NavigatorGlyphs.ClearImages();
				ResetNavigatorThemes(Items);
			}

			// A null theme leaves reader null, so the palette is restored from the static current
			// theme color and lightness.
			ThemeReader reader = null;
			if (newTheme != null)
			{
				reader = new ThemeReader(newTheme);
				// A missing VisualStyle key defaults to Custom, so such a theme is read as a full
				// palette. For a built-in style the method returns here, after only the navigator
				// reset and the style switch.
				VisualStyle visualStyle = reader.GetEnum<VisualStyle>(kInputPanel + "VisualStyle", C1.Win.BrataRel.VisualStyle.Custom); // NOXLATE
				if (visualStyle != VisualStyle)
					VisualStyle = visualStyle;
				if (visualStyle != C1.Win.BrataRel.VisualStyle.Custom)
					return;
			}

			InputStyle style = _style;
			bool created = false;
			// A style this control created earlier is reused; otherwise a new InputStyle is built,
			// leaving the shared instance untouched.
			if (style == null || !IsInputStyleDisposable)
			{
				style = new InputStyle();
				created = true;
			}

			Image backgroundImage = null;
			if (reader == null)
			{
				style.Refresh(C1.Win.BrataRel.InputStyle.CurrentThemeColor, C1.Win.BrataRel.InputStyle.CurrentThemeLightness, false);
			}
			else
			{
				ApplyThemePalette(style, reader);
				// The background image comes from the theme's content section; when absent it
				// stays null and clears any previous image.
				string key = kContent + "BackgroundImage"; // NOXLATE
				if (reader.HasValue(key))
					backgroundImage = reader.GetImage(key);
			}

			// Assigning through InputStyle unsubscribes the old style and runs the change handler.
			// The flag is set afterwards, so the old shared style is not disposed and DisposeStyle
			// later disposes this new one.
			if (created)
			{
				InputStyle = style;
				IsInputStyleDisposable = true;
			}

			BackgroundImage = backgroundImage;
			// Navigators receive images after the palette is read, so they get the glyphs just
			// loaded.
			ApplyNavigatorThemes(Items);

			// Hosted controls receive the raw theme object, which may be null.
			if (IsThemedControlHost)
			{
				foreach (InputComponent component in Items)
					ApplyThemeToControlHost(component, newTheme);
			}
		}

		/// <summary>
		/// Depth-first over layout panels, so navigators anywhere in the tree get the panel's
		/// themed images.
		/// </summary>
		private void ApplyNavigatorThemes(InputComponentCollection items)
		{
			foreach (InputComponent component in items)
			{
				InputLayoutPanelBase panel = component as InputLayoutPanelBase;
				if (panel != null)
					ApplyNavigatorThemes(panel.Items);

				InputDataNavigator navigator = component as InputDataNavigator;
				if (navigator != null)
					navigator.ApplyPanelButtonImages(this);
			}
		}

		private void ResetNavigatorThemes(InputComponentCollection items)
		{
			foreach (InputComponent component in items)
			{
				InputLayoutPanelBase panel = component as InputLayoutPanelBase;
				if (panel != null)
					ResetNavigatorThemes(panel.Items);

				InputDataNavigator navigator = component as InputDataNavigator;
				if (navigator != null)
					navigator.LoadDefaultButtonImages();
			}
		}

		/// <summary>
		/// Recurses into layout panels; a host whose control is null or lacks a public instance
		/// ThemeChanged method is skipped.
		/// </summary>
		private void ApplyThemeToControlHost(InputComponent component, object theme)
		{
			InputLayoutPanelBase panel = component as InputLayoutPanelBase;
			if (panel != null)
			{
				foreach (InputComponent child in panel.Items)
					ApplyThemeToControlHost(child, theme);
			}

			InputControlHost host = component as InputControlHost;
			if (host != null)
			{
				// Because lookup is by name, any control type with a public instance ThemeChanged
				// method taking one argument receives the theme.
				MethodInfo method = host.Control?.GetType().GetMethod("ThemeChanged", BindingFlags.Instance | BindingFlags.Public); // NOXLATE
				if (method == null)
					return;
				method.Invoke(host.Control, new object[] { theme });
			}
		}

		/// <summary>
		/// BeginUpdate and EndUpdate bracket all writes to the style; EndUpdate is in finally, so
		/// it runs even if a read throws.
		/// </summary>
		internal void ApplyThemePalette(InputStyle style, ThemeReader reader)
		{
			// The palette defaults to Blue and LightGray when the theme omits these keys.
			ThemeColor color = reader.GetEnum<ThemeColor>(kPalette + "ThemeColor", ThemeColor.Blue); // NOXLATE
			ThemeLightness lightness = reader.GetEnum<ThemeLightness>(kPalette + "ThemeLightness", ThemeLightness.LightGray); // NOXLATE

			style.BeginUpdate();
			try
			{
				// Refresh lays down the base palette; each Read helper below overrides one entry
				// only when its key exists.
				style.Refresh(color, lightness, false);

				// content
				ReadBrush(reader, style, StyleBrush.Panel, kContent + _kInput + "Background");
				ReadColor(reader, style, StyleColor.Text, kContent + _kInput + "TextColor");
				ReadColor(reader, style, StyleColor.DisabledText, kContent + _kDisabled + "TextColor");

				// common element settings
				ReadFlag(reader, style, StyleFlag.ElementRoundedCorners, kElements + "ElementRoundedCorners");
				ReadFlag(reader, style, StyleFlag.TextBoxUnderLine, kElements + "TextBoxUnderLine");
				ReadFlag(reader, style, StyleFlag.FocusedBorder, kElements + "FocusedBorder");
				ReadColor(reader, style, StyleColor.FocusedBorderColor, kElements + "FocusedBorderColor");

				// group header
				ReadBrush(reader, style, StyleBrush.GroupHeader, kGroupHeader + _kInput + "Background");
				ReadColor(reader, style, StyleColor.HeaderText, kGroupHeader + _kInput + "TextColor");
				ReadColor(reader, style, StyleColor.HeaderGlyph, kGroupHeader + _kInput + "GlyphColor");
				ReadColor(reader, style, StyleColor.HeaderDisabledText, kGroupHeader + _kDisabled + "TextColor");
				ReadColor(reader, style, StyleColor.HeaderGlyphDisabled, kGroupHeader + _kDisabled + "GlyphColor");
				ReadGlyph(reader, style, StyleGlyph.CollapseGroup, kGroupHeader + "CollapseGroupGlyph");
				ReadGlyph(reader, style, StyleGlyph.ExpandGroup, kGroupHeader + "ExpandGroupGlyph");
				ReadFont(reader, style, StyleFont.HeaderText, kGroupHeader + "Font");
				ReadFlag(reader, style, StyleFlag.HeaderTextFontPadding, kGroupHeader + "FontPadding");

				// buttons
				ReadBrush(reader, style, StyleBrush.Button, kButton + _kInput + "Background");
				ReadColor(reader, style, StyleColor.ButtonText, kButton + _kInput + "TextColor");
				ReadColor(reader, style, StyleColor.ButtonBorder, kButton + _kInput + "BorderColor");
				ReadColor(reader, style, StyleColor.DropDownArrow, kButton + _kInput + "ArrowColor");
				ReadBrush(reader, style, StyleBrush.ButtonDisabled, kButton + _kDisabled + "Background");
				ReadColor(reader, style, StyleColor.ButtonDisabledText, kButton + _kDisabled + "TextColor");
				ReadColor(reader, style, StyleColor.ButtonDisabledBorder, kButton + _kDisabled + "BorderColor");
				ReadColor(reader, style, StyleColor.DropDownArrowDisabled, kButton + _kDisabled + "ArrowColor");
				ReadBrush(reader, style, StyleBrush.ButtonHot, kButton + _kHot + "Background");
				ReadColor(reader, style, StyleColor.ButtonHotText, kButton + _kHot + "TextColor");
				ReadColor(reader, style, StyleColor.ButtonHotBorder, kButton + _kHot + "BorderColor");
				ReadColor(reader, style, StyleColor.DropDownArrowHot, kButton + _kHot + "ArrowColor");
				// The HotPressed segment feeds the Pressed brushes and colors, and the Pressed
				// segment feeds the Toggled ones.
				ReadBrush(reader, style, StyleBrush.ButtonPressed, kButton + _kHotPressed + "Background");
				ReadColor(reader, style, StyleColor.ButtonPressedText, kButton + _kHotPressed + "TextColor");
				ReadColor(reader, style, StyleColor.ButtonPressedBorder, kButton + _kHotPressed + "BorderColor");
				ReadColor(reader, style, StyleColor.DropDownArrowPressed, kButton + _kHotPressed + "ArrowColor");
				ReadBrush(reader, style, StyleBrush.ButtonToggled, kButton + _kPressed + "Background");
				ReadColor(reader, style, StyleColor.ButtonToggledText, kButton + _kPressed + "TextColor");

				// check box
				// These keys have no state segment. They are read before the state-specific keys
				// below, so the unchecked, checked and disabled backgrounds win where a theme holds
				// both.
				ReadBrush(reader, style, StyleBrush.CheckBox, kCheckBoxBox + _kInput + "Background");
				ReadBrush(reader, style, StyleBrush.CheckBoxChecked, kCheckBoxBox + _kChecked + "Background");
				ReadBrush(reader, style, StyleBrush.CheckBoxDisabled, kCheckBoxBox + _kDisabled + "Background");
				ReadBrush(reader, style, StyleBrush.CheckBoxChecked, kCheckBoxBox + _kChecked + _kInput + "Background");
				ReadColor(reader, style, StyleColor.CheckBoxCheckedBorder, kCheckBoxBox + _kChecked + _kInput + "BorderColor");
				ReadBrush(reader, style, StyleBrush.CheckBoxCheckedHot, kCheckBoxBox + _kChecked + _kHot + "Background");
				ReadColor(reader, style, StyleColor.CheckBoxCheckedHotBorder, kCheckBoxBox + _kChecked + _kHot + "BorderColor");
				ReadBrush(reader, style, StyleBrush.CheckBoxCheckedPressed, kCheckBoxBox + _kChecked + _kPressed + "Background");
				ReadColor(reader, style, StyleColor.CheckBoxCheckedPressedBorder, kCheckBoxBox + _kChecked + _kPressed + "BorderColor");
				ReadBrush(reader, style, StyleBrush.CheckBoxCheckedDisabled, kCheckBoxBox + _kChecked + _kDisabled + "Background");
				ReadColor(reader, style, StyleColor.CheckBoxCheckedDisabledBorder, kCheckBoxBox + _kChecked + _kDisabled + "BorderColor");
				ReadBrush(reader, style, StyleBrush.CheckBox, kCheckBoxBox + _kUnchecked + _kInput + "Background");
				ReadColor(reader, style, StyleColor.CheckBoxBorder, kCheckBoxBox + _kUnchecked + _kInput + "BorderColor");
				ReadBrush(reader, style, StyleBrush.CheckBoxHot, kCheckBoxBox + _kUnchecked + _kHot + "Background");
				ReadColor(reader, style, StyleColor.CheckBoxHotBorder, kCheckBoxBox + _kUnchecked + _kHot + "BorderColor");
				ReadBrush(reader, style, StyleBrush.CheckBoxPressed, kCheckBoxBox + _kUnchecked + _kPressed + "Background");
				ReadColor(reader, style, StyleColor.CheckBoxPressedBorder, kCheckBoxBox + _kUnchecked + _kPressed + "BorderColor");
				ReadBrush(reader, style, StyleBrush.CheckBoxDisabled, kCheckBoxBox + _kUnchecked + _kDisabled + "Background");
				ReadColor(reader, style, StyleColor.CheckBoxDisabledBorder, kCheckBoxBox + _kUnchecked + _kDisabled + "BorderColor");
				// Sizes and paddings are stored as integers in the constant set.
				ReadConst(reader, style, StyleConst.CheckBoxSize, kCheckBoxBox + "Size");
				ReadColor(reader, style, StyleColor.CheckMark, kCheckBoxMark + _kInput + "GlyphColor");
				ReadColor(reader, style, StyleColor.CheckMarkDisabled, kCheckBoxMark + _kDisabled + "GlyphColor");
				ReadColor(reader, style, StyleColor.CheckMarkHot, kCheckBoxMark + _kHot + "GlyphColor");
				ReadColor(reader, style, StyleColor.CheckMarkPressed, kCheckBoxMark + _kHotPressed + "GlyphColor");
				ReadGlyph(reader, style, StyleGlyph.CheckMark, kCheckBoxMark + "CheckMarkGlyph");
				ReadGlyph(reader, style, StyleGlyph.IndeterminateMark, kCheckBoxMark + "IndeterminateGlyph");

				// edit box
				ReadOpaqueColor(reader, style, StyleColor.BoxBackground, kEditBox + _kInput + "Background");
				ReadColor(reader, style, StyleColor.BoxText, kEditBox + _kInput + "TextColor");
				ReadColor(reader, style, StyleColor.BoxBorder, kEditBox + _kInput + "BorderColor");
				// Edit box backgrounds go through ReadOpaqueColor, which accepts only solid-color
				// sources and makes them opaque.
				ReadOpaqueColor(reader, style, StyleColor.BoxDisabledBackground, kEditBox + _kDisabled + "Background");
				ReadColor(reader, style, StyleColor.BoxDisabledText, kEditBox + _kDisabled + "TextColor");
				ReadColor(reader, style, StyleColor.BoxDisabledBorder, kEditBox + _kDisabled + "BorderColor");
				ReadColor(reader, style, StyleColor.BoxHotBorder, kEditBox + _kHot + "BorderColor");

				// progress bar
				ReadBrush(reader, style, StyleBrush.ProgressBar, kProgressBar + _kInput + "Background");
				ReadColor(reader, style, StyleColor.ProgressBarBorder, kProgressBar + _kInput + "BorderColor");
				ReadBrush(reader, style, StyleBrush.ProgressBarDisabled, kProgressBar + _kDisabled + "Background");
				ReadColor(reader, style, StyleColor.ProgressBarDisabledBorder, kProgressBar + _kDisabled + "BorderColor");
				ReadConst(reader, style, StyleConst.ProgressBarPadding, kProgressBar + "Padding");

				// track bar
				ReadColor(reader, style, StyleColor.TrackBarSlider, kTrackBar + _kInput + "SliderColor");
				ReadColor(reader, style, StyleColor.TrackBarGlyph, kTrackBar + _kInput + "GlyphColor");
				ReadColor(reader, style, StyleColor.TrackBarSliderDisabled, kTrackBar + _kDisabled + "SliderColor");
				ReadColor(reader, style, StyleColor.TrackBarGlyphDisabled, kTrackBar + _kDisabled + "GlyphColor");
				ReadColor(reader, style, StyleColor.TrackBarGlyphHot, kTrackBar + _kHot + "GlyphColor");
				ReadColor(reader, style, StyleColor.TrackBarGlyphPressed, kTrackBar + _kHotPressed + "GlyphColor");
				ReadGlyph(reader, style, StyleGlyph.MinusButton, kTrackBar + "MinusGlyph");
				ReadGlyph(reader, style, StyleGlyph.PlusButton, kTrackBar + "PlusGlyph");
				ReadConst(reader, style, StyleConst.TrackBarThumbWidth, kTrackBar + "ThumbWidth");
				ReadConst(reader, style, StyleConst.TrackBarThumbHeight, kTrackBar + "ThumbHeight");
				ReadConst(reader, style, StyleConst.TrackBarTickWidth, kTrackBar + "TickWidth");
				ReadConst(reader, style, StyleConst.TrackBarTickHeight, kTrackBar + "TickHeight");

				// data navigator
				NavigatorGlyphs.FirstImage = reader.GetImage(kNavigator + "MoveFirstGlyph", null)?.Clone() as Image;
				// Each glyph is cloned, so the panel's ImageSet holds its own copies; a missing
				// key returns the null fallback and the ?. operator skips the clone.
				NavigatorGlyphs.SecondImage = reader.GetImage(kNavigator + "MovePreviousGlyph", null)?.Clone() as Image;
				NavigatorGlyphs.ThirdImage = reader.GetImage(kNavigator + "MoveNextGlyph", null)?.Clone() as Image;
				NavigatorGlyphs.FourthImage = reader.GetImage(kNavigator + "MoveLastGlyph", null)?.Clone() as Image;
				NavigatorGlyphs.FifthImage = reader.GetImage(kNavigator + "AddNewGlyph", null)?.Clone() as Image;
				NavigatorGlyphs.SixthImage = reader.GetImage(kNavigator + "DeleteGlyph", null)?.Clone() as Image;
				NavigatorGlyphs.SeventhImage = reader.GetImage(kNavigator + "EditGlyph", null)?.Clone() as Image;
				NavigatorGlyphs.EighthImage = reader.GetImage(kNavigator + "ApplyGlyph", null)?.Clone() as Image;
				NavigatorGlyphs.NinthImage = reader.GetImage(kNavigator + "CancelGlyph", null)?.Clone() as Image;
				NavigatorGlyphs.TenthImage = reader.GetImage(kNavigator + "SaveGlyph", null)?.Clone() as Image;
				NavigatorGlyphs.EleventhImage = reader.GetImage(kNavigator + "ReloadGlyph", null)?.Clone() as Image;

				// miscellaneous elements
				ReadColor(reader, style, StyleColor.ItemSeparator, kMisc + "SeparatorColor");
				ReadConst(reader, style, StyleConst.NavigatorSeparatorWidth, kMisc + "NavigatorSeparatorWidth");
				ReadConst(reader, style, StyleConst.RadioBoxSize, kMisc + "RadioBoxSize");
				ReadConst(reader, style, StyleConst.RadioMarkSize, kMisc + "RadioMarkSize");
				ReadGlyph(reader, style, StyleGlyph.SmallArrowUp, kMisc + "ArrowUpGlyph");
				ReadGlyph(reader, style, StyleGlyph.SmallArrowDown, kMisc + "ArrowDownGlyph");
				ReadFont(reader, style, StyleFont.Text, kElements + "Font");
				ReadFlag(reader, style, StyleFlag.TextFontPadding, kElements + "FontPadding");

				// drop-downs
				ReadOpaqueColor(reader, style, StyleColor.DropDownBackground, kDropDowns + "Background");
				ReadColor(reader, style, StyleColor.DropDownBorder, kDropDowns + "BorderColor");
				ReadConst(reader, style, StyleConst.DropDownCorners, kDropDowns + "Corners");
				ReadConst(reader, style, StyleConst.ItemPadding, kDropDowns + "ItemPadding");

				ReadBrush(reader, style, StyleBrush.MenuHeader, kDropMenu + "Background");
				ReadColor(reader, style, StyleColor.MenuHeaderText, kDropMenu + "TextColor");
				ReadFont(reader, style, StyleFont.MenuHeader, kDropMenu + "Font");
				ReadFlag(reader, style, StyleFlag.MenuHeaderFontPadding, kDropMenu + "FontPadding");

				ReadColor(reader, style, StyleColor.MenuText, kDropMenuItem + _kInput + "TextColor");
				ReadColor(reader, style, StyleColor.MenuDisabledText, kDropMenuItem + _kDisabled + "TextColor");
				ReadBrush(reader, style, StyleBrush.MenuHot, kDropMenuItem + _kHot + "Background");
				ReadColor(reader, style, StyleColor.MenuHotText, kDropMenuItem + _kHot + "TextColor");
				ReadBrush(reader, style, StyleBrush.MenuPressed, kDropMenuItem + _kPressed + "Background");
				ReadColor(reader, style, StyleColor.MenuPressedText, kDropMenuItem + _kPressed + "TextColor");

				ReadBrush(reader, style, StyleBrush.MenuCheckBox, kDropMenuCheck + "Background");
				ReadColor(reader, style, StyleColor.MenuCheckBoxBorder, kDropMenuCheck + "BorderColor");
				ReadColor(reader, style, StyleColor.MenuCheckMark, kDropMenuCheck + "GlyphColor");
				ReadGlyph(reader, style, StyleGlyph.MenuCheckMark, kDropMenuCheck + "CheckMarkGlyph");

				ReadColor(reader, style, StyleColor.SubmenuArrow, kDropSubmenu + _kInput + "GlyphColor");
				ReadColor(reader, style, StyleColor.DisabledSubmenuArrow, kDropSubmenu + _kDisabled + "GlyphColor");
				ReadColor(reader, style, StyleColor.HotSubmenuArrow, kDropSubmenu + _kHot + "GlyphColor");
				ReadColor(reader, style, StyleColor.PressedSubmenuArrow, kDropSubmenu + _kPressed + "GlyphColor");
				ReadGlyph(reader, style, StyleGlyph.SubmenuArrow, kDropSubmenu + "Glyph");

				ReadColor(reader, style, StyleColor.ButtonBoxBorder, kDropButtonBox + _kInput + "BorderColor");
				ReadColor(reader, style, StyleColor.StackScrollArrow, kDropButtonBox + _kInput + "GlyphColor");
				ReadColor(reader, style, StyleColor.ButtonBoxHotBorder, kDropButtonBox + _kHot + "BorderColor");
				ReadColor(reader, style, StyleColor.StackScrollHotArrow, kDropButtonBox + _kHot + "GlyphColor");
				ReadConst(reader, style, StyleConst.StackScrollButtonHeight, kDropButtonBox + "StackScrollHeight");

				// calendar
				ReadBrush(reader, style, StyleBrush.CalendarHeader, kDropDeckHeader + _kInput + "Background");
				ReadColor(reader, style, StyleColor.CalendarHeaderText, kDropDeckHeader + _kInput + "TextColor");
				ReadColor(reader, style, StyleColor.CalendarArrowGlyph, kDropDeckHeader + _kInput + "GlyphColor");
				ReadColor(reader, style, StyleColor.CalendarArrowGlyphHot, kDropDeckHeader + _kHot + "GlyphColor");
				ReadColor(reader, style, StyleColor.CalendarArrowGlyphPressed, kDropDeckHeader + _kHotPressed + "GlyphColor");
				ReadGlyph(reader, style, StyleGlyph.PrevMonthArrow, kDropDeckHeader + "PrevMonthGlyph");
				ReadGlyph(reader, style, StyleGlyph.NextMonthArrow, kDropDeckHeader + "NextMonthGlyph");
				ReadGlyph(reader, style, StyleGlyph.PrevYearArrow, kDropDeckHeader + "PrevYearGlyph");
				ReadGlyph(reader, style, StyleGlyph.NextYearArrow, kDropDeckHeader + "NextYearGlyph");
				ReadColor(reader, style, StyleColor.CalendarText, kDropDeck + _kInput + "TextColor");
				ReadColor(reader, style, StyleColor.CalendarTextInactive, kDropDeck + _kInactive + "TextColor");
				ReadBrush(reader, style, StyleBrush.CalendarHotDay, kDropDeck + _kHot + "Background");
				ReadBrush(reader, style, StyleBrush.CalendarPressedDay, kDropDeck + _kHotPressed + "Background");
				ReadBrush(reader, style, StyleBrush.CalendarToggledDay, kDropDeck + _kPressed + "Background");
				ReadColor(reader, style, StyleColor.CalendarHotToggledBorder, kDropDeck + _kHotToggled + "BorderColor");
				ReadColor(reader, style, StyleColor.DayTodayBorder, kDropDeck + "TodayBorderColor");
				ReadGlyph(reader, style, StyleGlyph.CalendarDropDown, kDropDeck + "DropDownGlyph");

				// miscellaneous drop-down settings
				ReadColor(reader, style, StyleColor.MenuSeparator, kDropMisc + "SeparatorColor");
				ReadConst(reader, style, StyleConst.MenuSeparatorLeftPadding, kDropMisc + "SeparatorLeftPadding");
				ReadColor(reader, style, StyleColor.MenuResizeGripper, kDropMisc + "ResizeGripperColor");
				ReadGlyph(reader, style, StyleGlyph.PopupResizeGripper, kDropMisc + "ResizeGripperGlyph");
				ReadConst(reader, style, StyleConst.GripPanelHeight, kDropMisc + "GripPanelHeight");

				// scroll bars
				ReadBrush(reader, style, StyleBrush.ScrollBarTrack, kScroll + "TrackBackground");
				ReadBrush(reader, style, StyleBrush.ScrollBarButton, kScrollButton + _kInput + "Background");
				ReadColor(reader, style, StyleColor.ScrollBarButtonBorder, kScrollButton + _kInput + "BorderColor");
				ReadColor(reader, style, StyleColor.ScrollBarArrow, kScrollButton + _kInput + "ArrowColor");
				ReadBrush(reader, style, StyleBrush.ScrollBarButtonHot, kScrollButton + _kHot + "Background");
				ReadColor(reader, style, StyleColor.ScrollBarButtonHotBorder, kScrollButton + _kHot + "BorderColor");
				ReadBrush(reader, style, StyleBrush.ScrollBarButtonPressed, kScrollButton + _kHotPressed + "Background");
				ReadColor(reader, style, StyleColor.ScrollBarButtonPressedBorder, kScrollButton + _kHotPressed + "BorderColor");
				ReadBrush(reader, style, StyleBrush.ScrollBarButtonDisabled, kScrollButton + _kDisabled + "Background");
				ReadColor(reader, style, StyleColor.ScrollBarButtonDisabledBorder, kScrollButton + _kDisabled + "BorderColor");
				ReadColor(reader, style, StyleColor.ScrollBarArrowDisabled, kScrollButton + _kDisabled + "ArrowColor");
				ReadGlyph(reader, style, StyleGlyph.ArrowUp, kScrollButton + "ArrowUpGlyph");
				ReadGlyph(reader, style, StyleGlyph.ArrowDown, kScrollButton + "ArrowDownGlyph");
				ReadGlyph(reader, style, StyleGlyph.ArrowLeft, kScrollButton + "ArrowLeftGlyph");
				ReadGlyph(reader, style, StyleGlyph.ArrowRight, kScrollButton + "ArrowRightGlyph");
				ReadBrush(reader, style, StyleBrush.ScrollBarThumb, kScrollThumb + _kInput + "Background");
				ReadColor(reader, style, StyleColor.ScrollBarThumbBorder, kScrollThumb + _kInput + "BorderColor");
				ReadBrush(reader, style, StyleBrush.ScrollBarThumbHot, kScrollThumb + _kHot + "Background");
				ReadColor(reader, style, StyleColor.ScrollBarThumbHotBorder, kScrollThumb + _kHot + "BorderColor");
				ReadBrush(reader, style, StyleBrush.ScrollBarThumbPressed, kScrollThumb + _kHotPressed + "Background");
				ReadColor(reader, style, StyleColor.ScrollBarThumbPressedBorder, kScrollThumb + _kHotPressed + "BorderColor");

				// tooltips
				ReadFont(reader, style, StyleFont.Tooltip, kTooltipStyle + "Font");
				ReadOpaqueColor(reader, style, StyleColor.TooltipBackground, kTooltipStyle + "Background");
				ReadColor(reader, style, StyleColor.TooltipText, kTooltipStyle + "ForeColor");
				ReadColor(reader, style, StyleColor.TooltipBorder, kTooltipStyle + "BorderColor");
				// The gradient is stored as an int in the constant set, and UpdateToolTipSettings
				// casts it back. A missing key writes None, unlike the other entries, which keep
				// their refreshed value.
				style.ConstSet[StyleConst.TooltipGradient] = (int)reader.GetEnum<ToolTipGradient>(kTooltips + "BackgroundGradient", ToolTipGradient.None);
				ReadFlag(reader, style, StyleFlag.TooltipShadow, kTooltips + "Shadow");
				ReadFlag(reader, style, StyleFlag.TooltipBorder, kTooltips + "Border");
				ReadFlag(reader, style, StyleFlag.TooltipRoundedCorners, kTooltips + "RoundedCorners");
				ReadFlag(reader, style, StyleFlag.TooltipUseFading, kTooltips + "UseFading");
			}
			finally
			{
				style.EndUpdate();
			}
		}

		/// <summary>
		/// Every Read helper follows the same rule: a missing key leaves the refreshed value
		/// unchanged.
		/// </summary>
		private static void ReadFont(ThemeReader reader, InputStyle style, StyleFont font, string key)
		{
			if (reader.HasValue(key))
				style.FontSet[font].SpecificFont = reader.GetFont(key);
		}

		private static void ReadColor(ThemeReader reader, InputStyle style, StyleColor color, string key)
		{
			if (reader.HasValue(key))
				style.ColorSet[color] = reader.GetColor(key);
		}

		private static void ReadOpaqueColor(ThemeReader reader, InputStyle style, StyleColor color, string key)
		{
			if (reader.HasValue(key))
			{
				// Only a solid-color source is used; gradient or other brush sources are ignored
				// here.
				StyleColorSource source = ThemeResolver.ResolveBrush(reader, key) as StyleColorSource;
				if (source != null)
					style.ColorSet[color] = InputUtil.MakeOpaque(source.Color);
			}
		}

		private static void ReadBrush(ThemeReader reader, InputStyle style, StyleBrush brush, string key)
		{
			if (reader.HasValue(key))
			{
				// Any resolved brush source is accepted, gradients included.
				StyleBrushSource source = ThemeResolver.ResolveBrush(reader, key);
				if (source != null)
					style.BrushSet.SetSource(brush, source);
			}
		}

		private static void ReadConst(ThemeReader reader, InputStyle style, StyleConst constant, string key)
		{
			if (reader.HasValue(key))
				style.ConstSet[constant] = reader.GetInt(key);
		}

		private static void ReadFlag(ThemeReader reader, InputStyle style, StyleFlag flag, string key)
		{
			if (reader.HasValue(key))
				style.FlagSet[flag] = reader.GetBool(key);
		}

		private static void ReadGlyph(ThemeReader reader, InputStyle style, StyleGlyph glyph, string key)
		{
			if (reader.HasValue(key))
				style.GlyphSet.Update(glyph, reader.GetImage(key), false);
		}
	}
}
