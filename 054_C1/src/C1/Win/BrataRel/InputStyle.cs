/*
 * Assembles a themed palette of brushes, colors, integer constants, flags, font adjustments and
 * glyph images, which consumers read through the six set properties. The palette depends on a
 * theme color and a lightness level, and only the values handled by its switches get
 * theme-specific entries. A process-wide instance is created lazily under InputUtil.InputLock from
 * the statically stored theme. UpdateInstance changes that stored theme and recolors the instance
 * if one exists. Refresh resets the sets and refills them through RefreshBrushes, RefreshColors
 * and, for a full refresh, RefreshFull, all inside a BeginUpdate/EndUpdate pair, so listeners see
 * at most one StyleChanged at the end. Whether the OS is Windows 11 is read once when the type
 * loads and switches several flags and colors.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using C1.Util.Win;

namespace C1.Win.BrataRel
{
    /// <summary>
    /// A container that holds set of brushes, colors, constants and fonts for subcomponents.
    /// </summary>
    public class InputStyle : IDisposable
    {
        /// <summary>
        /// Theme color that Instance uses when it first builds the shared object. UpdateInstance
        /// overwrites it, together with CurrentThemeLightness, under InputUtil.InputLock, so an
        /// instance created afterwards picks up the new theme.
        /// </summary>
        internal static ThemeColor
            CurrentThemeColor = ThemeColor.Blue;
        /// <summary>
        /// Lightness half of the stored theme, written and read alongside CurrentThemeColor.
        /// </summary>
        internal static ThemeLightness
            CurrentThemeLightness = ThemeLightness.LightGray;
        /// <summary>
        /// Evaluated once during type initialization and reused by every later check. RefreshFull,
        /// RefreshBrushes and RefreshColors pick their Windows 11 variants of flags, the
        /// checked-box fill, the text box border and the check mark colors from this value.
        /// </summary>
        internal static bool 
            IsWin11 = Win32.IsWin11();     //#752715

        /// <summary>
        /// Each of the six sets is assigned only in the constructor and is never replaced. Refresh
        /// and Dispose clear or reset their contents in place, so a reference obtained from a
        /// property stays the live set.
        /// </summary>
        private StyleBrushSet _styleBrushSet = null;
        private StyleColorSet _styleColorSet = null;
        private StyleConstSet _styleConstSet = null;
        private StyleFlagSet _styleFlagSet = null;
        private StyleFontSet _styleFontSet = null;
        private StyleGlyphSet _styleGlyphSet = null;
        /// <summary>
        /// Nesting depth of open BeginUpdate calls; RaiseStyleChanged fires only when it is zero.
        /// Dispose pushes it to a large value to mute the event.
        /// </summary>
        private int _updating = 0;
        /// <summary>
        /// Shared object returned by Instance. It is checked and created only while holding
        /// InputUtil.InputLock, and nothing in this class sets it back to null.
        /// </summary>
        private static InputStyle _instance = null;

        /// <summary>
        /// Defines version of a release. Update this member on each release that equals to minor 
        /// version of this library if no visual changes were made, or to major version in other case.
        /// </summary>
        public readonly int Version = 1;

        ///<overload>
        ///Initializes a new instance of the <see cref="InputStyle"/> class.
        ///</overload>
        public InputStyle()
        {
            // Only creates the six sets, each given this object; no theme values are written here.
            // Instance follows construction with RefreshFull, and Refresh with updateColorsOnly
            // false is the public way to fill every set of an object made with new.
            _styleBrushSet = new StyleBrushSet(this);
            _styleColorSet = new StyleColorSet(this);
            _styleConstSet = new StyleConstSet(this);
            _styleFlagSet = new StyleFlagSet(this);
            _styleFontSet = new StyleFontSet(this);
            _styleGlyphSet = new StyleGlyphSet(this);
        }

        /// <summary>
        /// Releases all resources used by current instance.
        /// </summary>
        public void Dispose()
        {
            // The counter goes up before the resets, so any RaiseStyleChanged reached during or
            // after them finds a nonzero count and does nothing. Because EndUpdate lowers the
            // count by one per call, the object stays muted after disposal. ConstSet and FlagSet
            // are not touched here.
            _updating = 1000000;
            _styleBrushSet.ResetBrushes();
            _styleColorSet.ResetColors();
            _styleFontSet.ResetDeltas();
            _styleGlyphSet.ClearAll();
        }

        /// <summary>
        /// Gets the <see cref="StyleBrushSet"/> object.
        /// </summary>
        /// <value>
        /// Instance of <see cref="StyleBrushSet"/>.
        /// </value>
        public StyleBrushSet BrushSet
        {
            get { return _styleBrushSet; }
        }

        /// <summary>
        /// Gets the <see cref="StyleColorSet"/> object.
        /// </summary>
        /// <value>
        /// Instance of <see cref="StyleColorSet"/>.
        /// </value>
        public StyleColorSet ColorSet
        {
            get { return _styleColorSet; }
        }

        /// <summary>
        /// Gets the <see cref="StyleConstSet"/> object.
        /// </summary>
        /// <value>
        /// Instance of <see cref="StyleConstSet"/>.
        /// </value>
        public StyleConstSet ConstSet
        {
            get { return _styleConstSet; }
        }

        /// <summary>
        /// Gets the <see cref="StyleFlagSet"/> object.
        /// </summary>
        /// <value>
        /// Instance of <see cref="StyleFlagSet"/>.
        /// </value>
        public StyleFlagSet FlagSet
        {
            get { return _styleFlagSet; }
        }

        /// <summary>
        /// Gets the <see cref="StyleFontSet"/> object.
        /// </summary>
        /// <value>
        /// Instance of <see cref="StyleFontSet"/>.
        /// </value>
        public StyleFontSet FontSet
        {
            get { return _styleFontSet; }
        }

        /// <summary>
        /// Gets the <see cref="StyleGlyphSet"/> object.
        /// </summary>
        /// <value>
        /// Instance of <see cref="StyleGlyphSet"/>.
        /// </value>
        public StyleGlyphSet GlyphSet
        {
            get { return _styleGlyphSet; }
        }

        /// <summary>
        /// Occurs when style changes.
        /// </summary>
        public event EventHandler StyleChanged;

        /// <summary>
        /// Increments current unfinished change counter.
        /// </summary>
        /// <remarks>
        /// Methods call and return are pairwise and should be independent from
        /// outer context. Calling this method can improve general speed in case many changes is
        /// made to this object. It prevents throwing <see cref="StyleChanged"/> event.
        /// E.g. changing either color or font one by one causes much more updates than setting
        /// both inside <see cref="BeginUpdate"/> and <see cref="EndUpdate"/> methods.
        /// </remarks>
        public void BeginUpdate()
        {
            // No limit or check; each call needs exactly one matching EndUpdate before
            // StyleChanged can fire again.
            _updating++;
        }

        /// <summary>
        /// Decrement current unfinished change counter and execute possible changes after zero
        /// value has been reached.
        /// </summary>
        public void EndUpdate()
        {
            // Trace: after two BeginUpdate calls the count is 2. The first EndUpdate lowers it to
            // 1 and raises nothing; the second takes the else branch, zeroes it and raises
            // StyleChanged once. At zero, an extra EndUpdate matches neither branch, so an
            // unbalanced call neither goes negative nor fires the event.
            if (_updating > 1)
                _updating--;
            else if (_updating != 0)
            {
                // Zeroed before raising because RaiseStyleChanged does nothing while the count is
                // nonzero.
                _updating = 0;
                RaiseStyleChanged();
            }
        }

        /// <summary>
        /// Internal entry point for announcing a change. It is a no-op while any update is open or
        /// when no handler is subscribed; handlers get this object as sender and EventArgs.Empty.
        /// </summary>
        internal void RaiseStyleChanged()
        {
            if (_updating == 0 && StyleChanged != null)
                StyleChanged(this, EventArgs.Empty);
        }

        /// <summary>
        /// Gets a reference to intrinsic object if intrinsic object exists. Otherwise, creates 
        /// a new object and gets its reference.
        /// </summary>
        /// <value>
        /// A reference to the shared <see cref="InputStyle"/> object.
        /// </value>
        public static InputStyle Instance
        {
            get
            {
                // The lock makes check-and-create atomic, so concurrent first callers share one
                // object. The fill runs inside an update pair, so its many writes end in at most
                // one StyleChanged, and a brand-new object has no subscribers at that point
                // anyway.
                lock (InputUtil.InputLock)
                {
                    if (_instance == null)
                    {
                        _instance = new InputStyle();
                        _instance.BeginUpdate();
                        _instance.RefreshFull(CurrentThemeColor, CurrentThemeLightness);
                        _instance.EndUpdate();
                    }
                }
                // Returned outside the lock; since the field is set once and never cleared, every
                // caller after the first gets the same reference.
                return _instance;
            }
        }

        /// <summary>
        /// Updates intrinsic <see cref="InputStyle"/> object.
        /// </summary>
        /// <remarks>
        /// Stores the theme used by the intrinsic object and, if that object exists already,
        /// refreshes its brushes and colors.
        /// </remarks>
        public static void UpdateInstance(ThemeColor themeColor, ThemeLightness themeLightness)
        {
            // Takes the same lock as Instance, so a theme change and a first creation cannot
            // interleave: either the creation sees the new theme or the existing object is
            // recolored here. When no instance exists yet, the theme is only stored. Refresh runs
            // with updateColorsOnly true, so constants, flags, fonts and glyphs keep their values.
            lock (InputUtil.InputLock)
            {
                CurrentThemeColor = themeColor;
                CurrentThemeLightness = themeLightness;

                if (_instance != null)
                    _instance.Refresh(themeColor, themeLightness, true);
            }
        }

        /// <summary>
        /// Rebuilds the style for a theme. Brushes and colors are always reset and refilled. With
        /// updateColorsOnly false, constants, font deltas and glyphs are also cleared and
        /// RefreshFull refills everything, including the flags it assigns. The
        /// BeginUpdate/EndUpdate pair yields one StyleChanged when the count returns to zero, or
        /// none if the caller already holds an open update.
        /// </summary>
        public void Refresh(ThemeColor themeColor, ThemeLightness themeLightness, bool updateColorsOnly)
        {
            BeginUpdate();
            BrushSet.ResetBrushes();
            ColorSet.ResetColors();

            if (updateColorsOnly)
            {
                RefreshBrushes(themeColor, themeLightness);
                RefreshColors(themeColor, themeLightness);
            }
            else
            {
                // FlagSet is not cleared. RefreshFull overwrites the nine flags it sets, and any
                // other flag keeps whatever value it had.
                ConstSet.ClearValues();
                FontSet.ResetDeltas();
                GlyphSet.ClearAll();
                RefreshFull(themeColor, themeLightness);
            }
            EndUpdate();
        }

        /// <summary>
        /// Writes every set: brushes and colors first, then flags, size constants, font tweaks and
        /// glyph images. It is private and runs only from Instance on creation and from Refresh
        /// with updateColorsOnly false, both inside an open update, so any StyleChanged is held
        /// until the closing EndUpdate.
        /// </summary>
        private void RefreshFull(ThemeColor themeColor, ThemeLightness themeLightness)
        {
            RefreshBrushes(themeColor, themeLightness);
            RefreshColors(themeColor, themeLightness);

            // Tooltips get a border but no shadow, rounded corners or fading, and no extra font
            // padding is applied to text, headers or menu headers.
            FlagSet[StyleFlag.TooltipBorder] = true;
            FlagSet[StyleFlag.TooltipShadow] = false;
            FlagSet[StyleFlag.TooltipRoundedCorners] = false;
            FlagSet[StyleFlag.TooltipUseFading] = false;
            FlagSet[StyleFlag.TextFontPadding] = false;
            FlagSet[StyleFlag.HeaderTextFontPadding] = false;
            FlagSet[StyleFlag.MenuHeaderFontPadding] = false;
            // On Windows 11 elements get rounded corners and text boxes an underline; on other
            // systems both flags are false.
            FlagSet[StyleFlag.ElementRoundedCorners] = IsWin11;           //#752715
            FlagSet[StyleFlag.TextBoxUnderLine] = IsWin11;                //#752715

            // Integer constants stored per key. A colors-only refresh leaves them at their last
            // values, while a full Refresh clears them first and then writes these again.
            ConstSet[StyleConst.CheckBoxSize] = 13;
            ConstSet[StyleConst.RadioBoxSize] = 13;
            ConstSet[StyleConst.RadioMarkSize] = 7;
            ConstSet[StyleConst.NavigatorSeparatorWidth] = 4;

            ConstSet[StyleConst.ProgressBarPadding] = 2;
            ConstSet[StyleConst.TrackBarThumbWidth] = 5;
            ConstSet[StyleConst.TrackBarThumbHeight] = 13;
            ConstSet[StyleConst.TrackBarTickWidth] = 1;
            ConstSet[StyleConst.TrackBarTickHeight] = 5;

            ConstSet[StyleConst.GripPanelHeight] = 7;

            ConstSet[StyleConst.StackScrollButtonHeight] = 12;

            ConstSet[StyleConst.MenuSeparatorLeftPadding] = 28;

            ConstSet[StyleConst.TooltipGradient] = 0;

            // The Text font is capped at MaxSize 12, header and menu header fonts are bold, and
            // the tooltip font is explicitly not italic. Dispose and a full Refresh reset these
            // deltas through ResetDeltas before they are applied again.
            FontSet[StyleFont.Text].MaxSize = 12f;

            FontSet[StyleFont.HeaderText].Bold = true;
            FontSet[StyleFont.MenuHeader].Bold = true;
            FontSet[StyleFont.Tooltip].Italic = false;

            // build glyph set
            foreach (StyleGlyph styleGlyph in Enum.GetValues(typeof(StyleGlyph)))
            {
                // None is skipped. Each other member's image is looked up by its own enum name, so
                // a member named Foo loads "Office2013.Foo.png"; renaming a StyleGlyph member
                // therefore requires renaming its embedded image to match.
                if (styleGlyph == StyleGlyph.None) continue;
                GlyphSet.Update(styleGlyph,
                    InputUtil.GetImageFromResource(
                        "Office2013." + styleGlyph.ToString() + ".png"),
                    true);
            }
        }

        /// <summary>
        /// Fills the brush colors in three layers. First come fixed neutrals. Then four accent
        /// shades chosen by themeColor are shared by buttons, check boxes, calendar days and menus.
        /// Last, panel, group header and scroll bar grays are chosen by themeLightness, and the
        /// progress bar fill is chosen by both.
        /// </summary>
        private void RefreshBrushes(ThemeColor themeColor, ThemeLightness themeLightness)
        {
            BrushSet.SetColor(StyleBrush.Button, Color.Empty);
            BrushSet.SetColor(StyleBrush.ButtonDisabled, Color.Empty);

            BrushSet.SetColor(StyleBrush.CheckBox, Color.FromArgb(255, 253, 253, 253));
            BrushSet.SetColor(StyleBrush.CheckBoxChecked, Color.FromArgb(255, 253, 253, 253));
            BrushSet.SetColor(StyleBrush.CheckBoxDisabled, Color.FromArgb(255, 225, 225, 225));
            BrushSet.SetColor(StyleBrush.CheckBoxCheckedDisabled, Color.FromArgb(255, 225, 225, 225));

            // TFS issue: 107192 codeplex issue: 292053
            BrushSet.SetColor(StyleBrush.ProgressBarDisabled, Color.FromArgb(255, 198, 198, 198));
            BrushSet.SetColor(StyleBrush.MenuHeader, Color.FromArgb(255, 238, 238, 238));

            // 91245: New calendar header color
            BrushSet.SetColor(StyleBrush.CalendarHeader, Color.FromArgb(255, 235, 235, 235));
            BrushSet.SetColor(StyleBrush.ScrollBarThumb, Color.White);
            BrushSet.SetColor(StyleBrush.ScrollBarButton, Color.White);
            BrushSet.SetColor(StyleBrush.ScrollBarButtonDisabled, Color.FromArgb(255, 240, 240, 240));

            // Locals start Empty, and progress starts as the same near-white as the CheckBox fill.
            // A themeColor without a case below leaves them that way, and MenuHot and MenuCheckBox
            // are then not set. Example: Blue gives hovered 213,225,242, pressed 163,189,227,
            // mildPressed 194,213,242 and progress 62,109,181. In every case MenuHot repeats
            // hovered.
            Color hovered = Color.Empty,
                  pressed = Color.Empty,
                  mildPressed = Color.Empty,
                  progress = Color.FromArgb(255, 253, 253, 253);
           
            switch (themeColor)
            {
                case ThemeColor.Azure:
                    hovered = Color.FromArgb(255, 205, 230, 247);
                    pressed = Color.FromArgb(255, 146, 192, 224);
                    mildPressed = Color.FromArgb(255, 177, 214, 240);
                    progress = Color.FromArgb(255, 42, 141, 212);
                    BrushSet.SetColor(StyleBrush.MenuHot, Color.FromArgb(255, 205, 230, 247));
                    BrushSet.SetColor(StyleBrush.MenuCheckBox, Color.FromArgb(255, 230, 242, 250));
                    break;

                case ThemeColor.Blue:
                    hovered = Color.FromArgb(255, 213, 225, 242);
                    pressed = Color.FromArgb(255, 163, 189, 227);
                    mildPressed = Color.FromArgb(255, 194, 213, 242);
                    progress = Color.FromArgb(255, 62, 109, 181);
                    BrushSet.SetColor(StyleBrush.MenuHot, Color.FromArgb(255, 213, 225, 242));
                    BrushSet.SetColor(StyleBrush.MenuCheckBox, Color.FromArgb(255, 230, 238, 250));
                    break;

                case ThemeColor.Green:
                    hovered = Color.FromArgb(255, 211, 240, 224);
                    pressed = Color.FromArgb(255, 134, 191, 160);
                    mildPressed = Color.FromArgb(255, 159, 213, 183);
                    progress = Color.FromArgb(255, 67, 148, 103);
                    BrushSet.SetColor(StyleBrush.MenuHot, Color.FromArgb(255, 211, 240, 224));
                    BrushSet.SetColor(StyleBrush.MenuCheckBox, Color.FromArgb(255, 233, 245, 238));
                    break;

                case ThemeColor.Orange:
                    hovered = Color.FromArgb(255, 252, 228, 220);
                    pressed = Color.FromArgb(255, 245, 186, 157);
                    mildPressed = Color.FromArgb(255, 252, 205, 182);
                    progress = Color.FromArgb(255, 240, 98, 62);
                    BrushSet.SetColor(StyleBrush.MenuHot, Color.FromArgb(255, 252, 228, 220));
                    BrushSet.SetColor(StyleBrush.MenuCheckBox, Color.FromArgb(255, 252, 240, 237));
                    break;

                case ThemeColor.Orchid:
                    hovered = Color.FromArgb(255, 240, 218, 238);
                    pressed = Color.FromArgb(255, 212, 169, 209);
                    mildPressed = Color.FromArgb(255, 224, 191, 222);
                    progress = Color.FromArgb(255, 163, 86, 158);
                    BrushSet.SetColor(StyleBrush.MenuHot, Color.FromArgb(255, 240, 218, 238));
                    BrushSet.SetColor(StyleBrush.MenuCheckBox, Color.FromArgb(255, 247, 237, 247));
                    break;

                case ThemeColor.Red:
                    hovered = Color.FromArgb(255, 250, 220, 221);
                    pressed = Color.FromArgb(255, 247, 168, 171);
                    mildPressed = Color.FromArgb(255, 252, 194, 196);
                    progress = Color.FromArgb(255, 199, 86, 89);
                    BrushSet.SetColor(StyleBrush.MenuHot, Color.FromArgb(255, 250, 220, 221));
                    BrushSet.SetColor(StyleBrush.MenuCheckBox, Color.FromArgb(255, 252, 240, 240));
                    break;

                case ThemeColor.Teal:
                    hovered = Color.FromArgb(255, 211, 240, 236);
                    pressed = Color.FromArgb(255, 124, 186, 178);
                    mildPressed = Color.FromArgb(255, 151, 204, 198);
                    progress = Color.FromArgb(255, 62, 148, 138);
                    BrushSet.SetColor(StyleBrush.MenuHot, Color.FromArgb(255, 211, 240, 236));
                    BrushSet.SetColor(StyleBrush.MenuCheckBox, Color.FromArgb(255, 233, 245, 243));
                    break;

                case ThemeColor.Violet:
                    hovered = Color.FromArgb(255, 234, 220, 242);
                    pressed = Color.FromArgb(255, 195, 169, 212);
                    mildPressed = Color.FromArgb(255, 211, 191, 224);
                    progress = Color.FromArgb(255, 134, 83, 165);
                    BrushSet.SetColor(StyleBrush.MenuHot, Color.FromArgb(255, 234, 220, 242));
                    BrushSet.SetColor(StyleBrush.MenuCheckBox, Color.FromArgb(255, 244, 237, 247));
                    break;
            }

#region New Style
            //#752715
            if (IsWin11)
            {
                // On Windows 11 this overwrites the near-white CheckBoxChecked fill written above
                // with the theme's progress shade, such as 62,109,181 for Blue. The order matters,
                // because placing it before the base assignments would let those undo it. This is
                // the only use of progress; the ProgressBar brush comes from background below.
                BrushSet.SetColor(StyleBrush.CheckBoxChecked, progress);            //#754170
            }
#endregion

            // Hot, pressed and toggled states of buttons, check boxes and calendar days all draw
            // on the same three shades, so editing one theme case recolors all of them together;
            // MenuPressed shares pressed.
            BrushSet.SetColor(StyleBrush.ButtonHot, hovered);
            BrushSet.SetColor(StyleBrush.ButtonPressed, pressed);
            BrushSet.SetColor(StyleBrush.ButtonToggled, mildPressed);

            BrushSet.SetColor(StyleBrush.CheckBoxHot, hovered);
            BrushSet.SetColor(StyleBrush.CheckBoxPressed, pressed);

            BrushSet.SetColor(StyleBrush.CheckBoxCheckedHot, hovered);
            BrushSet.SetColor(StyleBrush.CheckBoxCheckedPressed, pressed);

            BrushSet.SetColor(StyleBrush.CalendarHotDay, hovered);
            BrushSet.SetColor(StyleBrush.CalendarPressedDay, pressed);
            BrushSet.SetColor(StyleBrush.CalendarToggledDay, mildPressed);
            BrushSet.SetColor(StyleBrush.MenuPressed, pressed);

            // Becomes the progress bar fill. It is a theme-specific shade for LightGray and White
            // and a fixed dark gray for Black whatever themeColor is; it stays Empty for an
            // unhandled combination. Example: Blue gives 25,71,138 on LightGray and 43,87,154 on
            // White.
            Color background = Color.Empty;

            switch (themeLightness)
            {
                case ThemeLightness.LightGray:
                    BrushSet.SetColor(StyleBrush.Panel, Color.FromArgb(255, 250, 250, 250));
                    BrushSet.SetColor(StyleBrush.GroupHeader, Color.FromArgb(255, 198, 198, 198));
                    BrushSet.SetColor(StyleBrush.ScrollBarThumbHot, Color.White);
                    BrushSet.SetColor(StyleBrush.ScrollBarThumbPressed, Color.FromArgb(255, 225, 225, 225));
                    BrushSet.SetColor(StyleBrush.ScrollBarButtonHot, Color.White);
                    BrushSet.SetColor(StyleBrush.ScrollBarButtonPressed, Color.FromArgb(255, 225, 225, 225));
                    BrushSet.SetColor(StyleBrush.ScrollBarTrack, Color.FromArgb(255, 230, 230, 230));
                    // These LightGray shades reappear as low in RefreshColors, where they color
                    // pressed glyphs and arrows, so both tables must be changed together.
                    switch (themeColor)
                    {
                        case ThemeColor.Azure:
                            background = Color.FromArgb(255, 0, 103, 176);
                            break;

                        case ThemeColor.Blue:
                            background = Color.FromArgb(255, 25, 71, 138);
                            break;

                        case ThemeColor.Green:
                            background = Color.FromArgb(255, 10, 99, 50);
                            break;

                        case ThemeColor.Orange:
                            background = Color.FromArgb(255, 184, 59, 29);
                            break;

                        case ThemeColor.Orchid:
                            background = Color.FromArgb(255, 108, 47, 104);
                            break;

                        case ThemeColor.Red:
                            background = Color.FromArgb(255, 145, 44, 47);
                            break;

                        case ThemeColor.Teal:
                            background = Color.FromArgb(255, 35, 100, 92);
                            break;

                        case ThemeColor.Violet:
                            background = Color.FromArgb(255, 88, 46, 115);
                            break;
                    }
                    break;

                case ThemeLightness.White:
                    BrushSet.SetColor(StyleBrush.Panel, Color.White);
                    BrushSet.SetColor(StyleBrush.GroupHeader, Color.FromArgb(255, 225, 225, 225));
                    BrushSet.SetColor(StyleBrush.ScrollBarThumbHot, Color.FromArgb(255, 240, 240, 240));
                    BrushSet.SetColor(StyleBrush.ScrollBarThumbPressed, Color.FromArgb(255, 240, 240, 240));
                    BrushSet.SetColor(StyleBrush.ScrollBarButtonHot, Color.FromArgb(255, 240, 240, 240));
                    BrushSet.SetColor(StyleBrush.ScrollBarButtonPressed, Color.FromArgb(255, 240, 240, 240));
                    BrushSet.SetColor(StyleBrush.ScrollBarTrack, Color.FromArgb(255, 243, 243, 243));
                    switch (themeColor)
                    {
                        case ThemeColor.Azure:
                            background = Color.FromArgb(255, 0, 114, 198);
                            break;

                        case ThemeColor.Blue:
                            background = Color.FromArgb(255, 43, 87, 154);
                            break;

                        case ThemeColor.Green:
                            background = Color.FromArgb(255, 33, 115, 70);
                            break;

                        case ThemeColor.Orange:
                            background = Color.FromArgb(255, 210, 71, 38);
                            break;

                        case ThemeColor.Orchid:
                            background = Color.FromArgb(255, 128, 57, 123);
                            break;

                        case ThemeColor.Red:
                            background = Color.FromArgb(255, 164, 55, 58);
                            break;

                        case ThemeColor.Teal:
                            background = Color.FromArgb(255, 7, 117, 104);
                            break;

                        case ThemeColor.Violet:
                            background = Color.FromArgb(255, 106, 56, 137);
                            break;
                    }
                    break;

                case ThemeLightness.Black:
                    BrushSet.SetColor(StyleBrush.Panel, Color.FromArgb(255, 243, 243, 243));
                    BrushSet.SetColor(StyleBrush.GroupHeader, Color.FromArgb(255, 171, 171, 171));
                    BrushSet.SetColor(StyleBrush.ScrollBarThumbHot, Color.White);
                    BrushSet.SetColor(StyleBrush.ScrollBarThumbPressed, Color.FromArgb(255, 225, 225, 225));
                    BrushSet.SetColor(StyleBrush.ScrollBarButtonHot, Color.White);
                    BrushSet.SetColor(StyleBrush.ScrollBarButtonPressed, Color.FromArgb(255, 243, 243, 243));
                    BrushSet.SetColor(StyleBrush.ScrollBarTrack, Color.FromArgb(255, 214, 214, 214));
                    // Black ignores themeColor here, so every theme color gets the same 51,51,51
                    // progress fill.
                    background = Color.FromArgb(255, 51, 51, 51);
                    break;
            }

            BrushSet.SetColor(StyleBrush.ProgressBar, background);
        }

        /// <summary>
        /// Sets text, border, glyph and arrow colors. Most are fixed values. The rest come from
        /// three accent shades picked by themeColor and four grays picked by themeLightness, which
        /// are spread over many keys at the end. The locals standart and desabled are reassigned
        /// for successive groups of keys that share a value.
        /// </summary>
        private void RefreshColors(ThemeColor themeColor, ThemeLightness themeLightness)
        {
            ColorSet[StyleColor.DropDownBackground] = Color.White;
            ColorSet[StyleColor.MenuSeparator] = Color.FromArgb(255, 224, 227, 230);
            ColorSet[StyleColor.MenuHeaderText] = Color.FromArgb(255, 119, 119, 119);

            Color standart = Color.FromArgb(255, 94, 94, 94);
            ColorSet[StyleColor.MenuText] = standart;
            ColorSet[StyleColor.MenuHotText] = standart;
            ColorSet[StyleColor.MenuPressedText] = standart;
            ColorSet[StyleColor.CalendarText] = standart;
            ColorSet[StyleColor.MenuCheckMark] = standart;

            ColorSet[StyleColor.TooltipBackground] = Color.White;
            ColorSet[StyleColor.TooltipBorder] = Color.FromArgb(255, 190, 190, 190);
            ColorSet[StyleColor.TooltipText] = Color.FromArgb(255, 93, 93, 93);

            ColorSet[StyleColor.DayTodayBorder] = Color.FromArgb(255, 239, 72, 16);

            ColorSet[StyleColor.BoxDisabledBackground] = Color.FromArgb(255, 253, 253, 253);
            ColorSet[StyleColor.BoxBackground] = Color.White;

            standart = Color.FromArgb(255, 225, 225, 225);
            ColorSet[StyleColor.ButtonDisabledBorder] = standart;
            ColorSet[StyleColor.CheckBoxDisabledBorder] = standart;
            ColorSet[StyleColor.CheckBoxCheckedDisabledBorder] = standart;
            ColorSet[StyleColor.BoxDisabledBorder] = standart;
            ColorSet[StyleColor.ProgressBarDisabledBorder] = standart;

            standart = Color.FromArgb(255, 171, 171, 171);
            ColorSet[StyleColor.ButtonBorder] = standart;
            ColorSet[StyleColor.CheckBoxBorder] = standart;
            ColorSet[StyleColor.CheckBoxCheckedBorder] = standart;

            ColorSet[StyleColor.BoxBorder] = standart;
            ColorSet[StyleColor.ButtonBoxBorder] = standart;
            ColorSet[StyleColor.ProgressBarBorder] = standart;

            // On Windows 11 the text box border is a lightened SystemColors.Control, computed at
            // refresh time, so it follows the current system colors; other systems use the same
            // 171 gray as the other box borders.
            ColorSet[StyleColor.TextBoxBorder] = IsWin11 ? ControlPaint.Light(SystemColors.Control, 0.2F) : standart;    //#752715
            ColorSet[StyleColor.FocusedBorderColor] = Color.Black;

            Color desabled = Color.FromArgb(255, 177, 177, 177);
            ColorSet[StyleColor.BoxDisabledText] = desabled;
            ColorSet[StyleColor.MenuDisabledText] = desabled;
            ColorSet[StyleColor.CalendarTextInactive] = desabled;

            ColorSet[StyleColor.BoxText] = Color.Black;

            ColorSet[StyleColor.DropDownArrowDisabled] = Color.FromArgb(255, 198, 198, 198);
            ColorSet[StyleColor.DropDownArrowHot] = Color.FromArgb(255, 68, 68, 68);
            ColorSet[StyleColor.DropDownArrowPressed] = Color.FromArgb(255, 68, 68, 68);
            ColorSet[StyleColor.DropDownArrow] = Color.FromArgb(255, 119, 119, 119);

            ColorSet[StyleColor.MenuResizeGripper] = Color.FromArgb(255, 181, 190, 199);

            // #739703
            ColorSet[StyleColor.CheckMarkDisabled] = Color.FromArgb(255, 188, 188, 188);
            // Windows 11 check marks are white in every state, which is the same case in which
            // RefreshBrushes fills checked boxes with the saturated progress shade. Other systems
            // use darker grays, with black when pressed.
            ColorSet[StyleColor.CheckMarkHot] = IsWin11 ? Color.White : Color.FromArgb(255, 57, 60, 65);      //#752715
            ColorSet[StyleColor.CheckMarkPressed] = IsWin11 ? Color.White : Color.Black;                      //#752715
            ColorSet[StyleColor.CheckMark] = IsWin11 ? Color.White : Color.FromArgb(255, 125, 125, 125);      //#752715

            desabled = Color.FromArgb(255, 152, 152, 152);
            ColorSet[StyleColor.DisabledText] = desabled;
            ColorSet[StyleColor.ButtonDisabledText] = desabled;
            ColorSet[StyleColor.HeaderDisabledText] = desabled;

            standart = Color.FromArgb(255, 171, 171, 171);
            ColorSet[StyleColor.ScrollBarThumbBorder] = standart;
            ColorSet[StyleColor.ScrollBarButtonBorder] = standart;
            ColorSet[StyleColor.ScrollBarButtonDisabledBorder] = standart;

            standart = Color.FromArgb(255, 119, 119, 119);
            ColorSet[StyleColor.ScrollBarThumbPressedBorder] = standart;
            ColorSet[StyleColor.ScrollBarButtonPressedBorder] = standart;

            // All start Empty; a themeColor or themeLightness value without a case below leaves
            // its part Empty, and then ItemSeparator and DropDownBorder are not assigned.
            Color hovered = Color.Empty,
                pressed = Color.Empty,
                low = Color.Empty,
                textNormal = Color.Empty,
                borderNormal = Color.Empty,
                borderHot = Color.Empty,
                scrollBarBorderHot = Color.Empty;

            // These repeat values from RefreshBrushes. For Blue, borderHot 163,189,227 is its
            // pressed fill, pressed 62,109,181 is its progress shade, and low 25,71,138 is the
            // LightGray progress bar fill. Editing a theme in one method without the other lets
            // borders and fills drift apart.
            switch (themeColor)
            {
                case ThemeColor.Azure:
                    borderHot = Color.FromArgb(255, 146, 192, 224);
                    pressed = Color.FromArgb(255, 42, 141, 212);
                    low = Color.FromArgb(255, 0, 103, 176);
                    break;

                case ThemeColor.Blue:
                    borderHot = Color.FromArgb(255, 163, 189, 227);
                    pressed = Color.FromArgb(255, 62, 109, 181);
                    low = Color.FromArgb(255, 25, 71, 138);
                    break;

                case ThemeColor.Green:
                    borderHot = Color.FromArgb(255, 134, 191, 160);
                    pressed = Color.FromArgb(255, 67, 148, 103);
                    low = Color.FromArgb(255, 10, 99, 50);
                    break;

                case ThemeColor.Orange:
                    borderHot = Color.FromArgb(255, 245, 186, 157);
                    pressed = Color.FromArgb(255, 240, 98, 62);
                    low = Color.FromArgb(255, 184, 59, 29);
                    break;

                case ThemeColor.Orchid:
                    borderHot = Color.FromArgb(255, 212, 169, 209);
                    pressed = Color.FromArgb(255, 163, 86, 158);
                    low = Color.FromArgb(255, 108, 47, 104);
                    break;

                case ThemeColor.Red:
                    borderHot = Color.FromArgb(255, 247, 168, 171);
                    pressed = Color.FromArgb(255, 199, 86, 89);
                    low = Color.FromArgb(255, 145, 44, 47);
                    break;

                case ThemeColor.Teal:
                    borderHot = Color.FromArgb(255, 124, 186, 178);
                    pressed = Color.FromArgb(255, 62, 148, 138);
                    low = Color.FromArgb(255, 35, 100, 92);
                    break;

                case ThemeColor.Violet:
                    borderHot = Color.FromArgb(255, 195, 169, 212);
                    pressed = Color.FromArgb(255, 134, 83, 165);
                    low = Color.FromArgb(255, 88, 46, 115);
                    break;
            }

            // Here hovered is a neutral gray used for idle glyphs and arrows, unrelated to the
            // accent hovered of RefreshBrushes. borderNormal serves as the disabled color further
            // down.
            switch (themeLightness)
            {
                case ThemeLightness.LightGray:
                    textNormal = Color.FromArgb(255, 68, 68, 68);
                    borderNormal = Color.FromArgb(255, 171, 171, 171);
                    hovered = Color.FromArgb(255, 94, 94, 94);
                    scrollBarBorderHot = Color.FromArgb(255, 119, 119, 119);
                    ColorSet[StyleColor.ItemSeparator] = Color.FromArgb(255, 198, 198, 198);
                    ColorSet[StyleColor.DropDownBorder] = Color.FromArgb(255, 198, 198, 198);
                    break;

                case ThemeLightness.White:
                    textNormal = Color.FromArgb(255, 68, 68, 68);
                    borderNormal = Color.FromArgb(255, 198, 198, 198);
                    hovered = Color.FromArgb(255, 119, 119, 119);
                    scrollBarBorderHot = Color.FromArgb(255, 171, 171, 171);
                    ColorSet[StyleColor.ItemSeparator] = Color.FromArgb(255, 225, 225, 225);
                    ColorSet[StyleColor.DropDownBorder] = Color.FromArgb(255, 212, 212, 212);
                    break;

                case ThemeLightness.Black:
                    textNormal = Color.FromArgb(255, 38, 38, 38);
                    borderNormal = Color.FromArgb(255, 198, 198, 198);
                    hovered = Color.FromArgb(255, 119, 119, 119);
                    scrollBarBorderHot = Color.FromArgb(255, 119, 119, 119);
                    ColorSet[StyleColor.ItemSeparator] = Color.FromArgb(255, 171, 171, 171);
                    ColorSet[StyleColor.DropDownBorder] = Color.FromArgb(255, 171, 171, 171);
                    break;
            }

            // Text, header and button text share one color across normal, hot, pressed and toggled
            // states, so only borders and fills mark those states.
            ColorSet[StyleColor.Text] = textNormal;
            ColorSet[StyleColor.HeaderText] = textNormal;
            ColorSet[StyleColor.CalendarHeaderText] = textNormal;
            ColorSet[StyleColor.ButtonText] = textNormal;
            ColorSet[StyleColor.ButtonHotText] = textNormal;
            ColorSet[StyleColor.ButtonPressedText] = textNormal;
            ColorSet[StyleColor.ButtonToggledText] = textNormal;
            // The hot border of every box-like control and of the menu check box uses the accent
            // borderHot.
            ColorSet[StyleColor.ButtonHotBorder] = borderHot;
            ColorSet[StyleColor.CheckBoxHotBorder] = borderHot;
            ColorSet[StyleColor.CheckBoxCheckedHotBorder] = borderHot;
            ColorSet[StyleColor.BoxHotBorder] = borderHot;
            ColorSet[StyleColor.ButtonBoxHotBorder] = borderHot;
            ColorSet[StyleColor.CalendarHotToggledBorder] = borderHot;
            ColorSet[StyleColor.MenuCheckBoxBorder] = borderHot;

            ColorSet[StyleColor.ButtonPressedBorder] = pressed;
            ColorSet[StyleColor.CheckBoxPressedBorder] = pressed;
            ColorSet[StyleColor.CheckBoxCheckedPressedBorder] = pressed;

            // Glyphs and arrows below follow one pattern per state: idle takes hovered, disabled
            // takes borderNormal, hot takes pressed and pressed takes low. Example for Blue on
            // LightGray: TrackBarGlyph 94,94,94, disabled 171,171,171, hot 62,109,181, pressed
            // 25,71,138.
            ColorSet[StyleColor.HeaderGlyph] = hovered;
            ColorSet[StyleColor.HeaderGlyphDisabled] = borderNormal;

            // submenu arrow changes colors according context
            ColorSet[StyleColor.SubmenuArrow] = hovered;
            ColorSet[StyleColor.DisabledSubmenuArrow] = borderNormal;
            ColorSet[StyleColor.HotSubmenuArrow] = pressed;
            ColorSet[StyleColor.PressedSubmenuArrow] = low;

            ColorSet[StyleColor.StackScrollArrow] = hovered;
            ColorSet[StyleColor.StackScrollHotArrow] = pressed;

            // Scroll bar hot borders take the lightness gray rather than an accent shade, so they
            // do not change with themeColor.
            ColorSet[StyleColor.ScrollBarButtonHotBorder] = scrollBarBorderHot;
            ColorSet[StyleColor.ScrollBarThumbHotBorder] = scrollBarBorderHot;
            ColorSet[StyleColor.ScrollBarArrow] = hovered;
            ColorSet[StyleColor.ScrollBarArrowDisabled] = borderNormal;

            ColorSet[StyleColor.TrackBarGlyph] = hovered;
            ColorSet[StyleColor.TrackBarGlyphDisabled] = borderNormal;
            ColorSet[StyleColor.TrackBarGlyphHot] = pressed;
            ColorSet[StyleColor.TrackBarGlyphPressed] = low;
            ColorSet[StyleColor.TrackBarSlider] = hovered;
            ColorSet[StyleColor.TrackBarSliderDisabled] = borderNormal;

            // Calendar navigation arrows have no disabled entry here; they use the idle, hot and
            // pressed steps of the same pattern.
            ColorSet[StyleColor.CalendarArrowGlyph] = hovered;
            ColorSet[StyleColor.CalendarArrowGlyphHot] = pressed;
            ColorSet[StyleColor.CalendarArrowGlyphPressed] = low;
        }
    }
}
