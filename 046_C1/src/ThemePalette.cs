/*
 * Holds one mutable set of UI colour settings and fills it from one of three built-in themes. The
 * constructor creates every style object and then loads the blue theme, so a new instance is
 * usable at once. Each Load method builds two new state-keyed Hashtables and, for the styles it
 * covers, writes gradients and colours into the style objects the public fields hold. Callers read
 * everything through those fields and the four read-only properties. The tables are rebuilt from
 * scratch on every load, but any style member a load does not assign keeps whatever value the
 * previous load or the constructor left there.
 */
using System.Drawing;
using System.Collections;
using System.Windows.Forms;

/// <summary>
/// The style fields are public and assignable, so outside code can swap a whole style object. The
/// Load methods then write into whatever object the field holds at that moment, not into the one
/// the constructor made.
/// </summary>
internal class ThemePalette
{
    /// <summary>
    /// LoadBlueTheme and LoadSilverTheme assign HoverGradient, PressedGradient, BorderColor,
    /// CheckedGradient and DisabledColor on this object. LoadGraphiteTheme does not touch it, so
    /// after a graphite load it still holds the values of the load before.
    /// </summary>
    public ButtonColors TitleBarStyle;
    /// <summary>
    /// Created once in the constructor and never reassigned. No Load method touches it, so
    /// switching themes leaves its contents as they were.
    /// </summary>
    private GeneralSettings general;
    public ThemeColors MenuStyle;
    /// <summary>
    /// The Blue and Silver loads write into its NormalHeader, HoverHeader and PressedHeader
    /// sub-objects in place rather than replacing them. Those sub-objects therefore have to exist
    /// before a load runs, or the first assignment throws.
    /// </summary>
    public HeaderColorSchemes TabStyle;
    public SelectionColors ToolbarStyle;
    /// <summary>
    /// Only LoadSilverTheme assigns members of this object. After the constructor's blue load it
    /// holds only what its own constructor set.
    /// </summary>
    public ScrollBarColors StatusBarStyle;
    public ControlStyleSettings ControlStyle;
    public DropDownStyleSettings DropDownStyle;
    public MenuItemStyleSettings MenuItemStyle;
    /// <summary>
    /// Only LoadSilverTheme writes this field, and it does so by replacing the whole object. Every
    /// other style field is written member by member, so a reference to the old HeaderStyle taken
    /// before a silver load will not see the new values.
    /// </summary>
    public HeaderStyleSettings HeaderStyle;
    /// <summary>
    /// The Blue and Silver loads replace NormalItem, HotItem and PressedItem with fresh
    /// ToolStripItemSettings instances. Any member a theme leaves unset, such as NormalItem's
    /// TopGradient, falls back to that type's defaults rather than keeping the previous theme's
    /// value.
    /// </summary>
    public ToolStripStyleSettings ToolStripStyle;
    /// <summary>
    /// The per-state objects Normal, Hot and Pressed are replaced on each Blue or Silver load.
    /// CheckGradient, CheckBorderGradient and CheckMarkColor live on this object itself, so all
    /// three states share them.
    /// </summary>
    public CheckBoxStyleSettings CheckBoxStyle;
    /// <summary>
    /// Maps OptionFlags values to ThemeGradientSet objects. Several keys point at one shared
    /// instance, so changing a set found under one key also changes it under its partner key. Keys
    /// are boxed enums, and boxed enum equality includes the type, so a lookup must use an
    /// OptionFlags value. An int or another enum with the same number finds nothing, and the
    /// Hashtable indexer then returns null.
    /// </summary>
    private System.Collections.Hashtable schemeTable = new System.Collections.Hashtable();
    /// <summary>
    /// Maps StyleFlags values to ColorSet objects, with the same shared-instance and key-type rules
    /// as schemeTable. The two tables use different enum types as keys and cannot be read with each
    /// other's flags.
    /// </summary>
    private System.Collections.Hashtable panelTable = new System.Collections.Hashtable();
    /// <summary>
    /// Like general, it is built once in the constructor and is left alone by every theme load.
    /// </summary>
    private BaseStyleSettings baseStyle;
    /// <summary>
    /// Every style object is constructed before LoadBlueTheme is called, because that method
    /// assigns into their members rather than creating them. Moving the load call above any of
    /// these lines would dereference a field that is not yet set.
    /// </summary>
    public ThemePalette()
    {
        general = new GeneralSettings();
        this.baseStyle = new BaseStyleSettings();
        this.MenuItemStyle = new MenuItemStyleSettings();
        this.StatusBarStyle = new ScrollBarColors();
        this.TitleBarStyle = new ButtonColors();
        this.HeaderStyle = new HeaderStyleSettings();
        this.MenuStyle = new ThemeColors();
        this.ControlStyle = new ControlStyleSettings();
        this.TabStyle = new HeaderColorSchemes();
        this.ToolStripStyle = new ToolStripStyleSettings();
        this.ToolbarStyle = new SelectionColors();
        this.DropDownStyle = new DropDownStyleSettings();
        this.CheckBoxStyle = new CheckBoxStyleSettings();
        // Runs last so that all the objects above exist. It also replaces the two Hashtables
        // created by the field initializers.
        this.LoadBlueTheme();
    }

    /// <summary>
    /// Fills both tables and writes TitleBarStyle, ControlStyle, TabStyle, ToolStripStyle,
    /// ToolbarStyle, DropDownStyle and CheckBoxStyle. It does not assign HeaderStyle or
    /// StatusBarStyle, so those keep whatever they held before the call.
    /// </summary>
    internal void LoadBlueTheme()
    {
        // A new table rather than Clear(). Code that kept the table returned by SchemeTable before
        // this call still sees the old entries, while later reads through the property get this
        // one.
        this.schemeTable = new System.Collections.Hashtable();
        // This first set assigns only Background, Pressed, Selected and TextColor. Checked, Hover,
        // Disabled, Focus and Border stay at whatever ThemeGradientSet's constructor gives them.
        ThemeGradientSet gradients = new ThemeGradientSet();
        gradients.Background = new ColorGradient(ColorParser.ParseHexColor("DCE7F4"), ColorParser.ParseHexColor("D1DFF0"));
        gradients.Pressed = new ColorGradient(ColorParser.ParseHexColor("C7D8ED"), ColorParser.ParseHexColor(""));
        gradients.Selected = new ColorGradient(ColorParser.ParseHexColor("ABC1DE"), ColorParser.ParseHexColor("ABC1DE"));
        gradients.TextColor = ColorParser.ParseHexColor("15428B");
        // Normal and Inactive receive the same object reference, so they always render identically
        // unless one entry is later replaced by assignment.
        this.schemeTable[OptionFlags.Normal] = gradients;
        this.schemeTable[OptionFlags.Inactive] = gradients;
        // Pointing the local at a new object keeps the sets separate. If the old object were
        // reused and overwritten, the entries already stored under Normal and Inactive would
        // change too, because the table holds references, not copies.
        gradients = new ThemeGradientSet();
        gradients.Selected = new ColorGradient(ColorParser.ParseHexColor("DDCF9B"), ColorParser.ParseHexColor("C0A776"));
        gradients.Checked = new ColorGradient(ColorParser.ParseHexColor("FFFFF7"), ColorParser.ParseHexColor("FFF2BE"));
        gradients.Background = new ColorGradient(ColorParser.ParseHexColor("FFFCD9"), ColorParser.ParseHexColor("FFE78D"));
        // Color.FromArgb(alpha, baseColor) keeps the RGB of white and sets alpha to 192 of 255,
        // about 75% opaque. The end colour is fully transparent, so this gradient fades from a
        // strong white overlay to nothing.
        gradients.Hover = new ColorGradient(Color.FromArgb(192, Color.White), Color.Transparent);
        gradients.Pressed = new ColorGradient(ColorParser.ParseHexColor("FFD748"), ColorParser.ParseHexColor("FFE793"));
        // Alpha 132 of 255 is about 52% opaque white. It fades out the same way as Hover.
        gradients.Disabled = new ColorGradient(Color.FromArgb(132, Color.White), Color.Transparent);
        gradients.Focus = new ColorGradient(ColorParser.ParseHexColor("DBC374"), ColorParser.ParseHexColor("DBC373"));
        gradients.Border = new ColorGradient(ColorParser.ParseHexColor("FFF0BF"), ColorParser.ParseHexColor("FFF4D9"));
        gradients.TextColor = ColorParser.ParseHexColor("15428B");
        // Highlighted and Hot share one instance, in the same way that Normal and Inactive do.
        this.schemeTable[OptionFlags.Highlighted] = gradients;
        this.schemeTable[OptionFlags.Hot] = gradients;
        gradients = new ThemeGradientSet();
        gradients.Selected = new ColorGradient(ColorParser.ParseHexColor(""), ColorParser.ParseHexColor(""));
        gradients.Checked = new ColorGradient(ColorParser.ParseHexColor("B1905D"), ColorParser.ParseHexColor("FDAD11"));
        gradients.Background = new ColorGradient(ColorParser.ParseHexColor("F8B869"), ColorParser.ParseHexColor("FDA361"));
        // Alpha 64 is about 25% white. The hover overlays step down across the sets: 192 for
        // Highlighted, 64 for Pressed and 32 for Checked.
        gradients.Hover = new ColorGradient(Color.FromArgb(64, Color.White), Color.Transparent);
        gradients.Pressed = new ColorGradient(ColorParser.ParseHexColor("FB8A3C"), ColorParser.ParseHexColor("FEBB60"));
        gradients.Disabled = new ColorGradient(ColorParser.ParseHexColor("FFDCA6"), Color.Transparent);
        gradients.Focus = new ColorGradient(ColorParser.ParseHexColor("B07D4B"), ColorParser.ParseHexColor("907853"));
        gradients.Border = new ColorGradient(ColorParser.ParseHexColor("FAC094"), ColorParser.ParseHexColor("FFD9AC"));
        gradients.TextColor = ColorParser.ParseHexColor("00156E");
        // Pressed and PressedHot share this set, so a pressed item looks the same whether or not
        // the pointer is over it.
        this.schemeTable[OptionFlags.Pressed] = gradients;
        this.schemeTable[OptionFlags.PressedHot] = gradients;
        gradients = new ThemeGradientSet();
        gradients.Selected = new ColorGradient(ColorParser.ParseHexColor("CBB499"), ColorParser.ParseHexColor("FFE47F"));
        gradients.Checked = new ColorGradient(ColorParser.ParseHexColor("EBD1B4"), Color.Transparent);
        gradients.Background = new ColorGradient(ColorParser.ParseHexColor("FBDBB5"), ColorParser.ParseHexColor("FEC778"));
        gradients.Hover = new ColorGradient(Color.FromArgb(32, Color.White), Color.Transparent);
        gradients.Pressed = new ColorGradient(ColorParser.ParseHexColor("FEB456"), ColorParser.ParseHexColor("FDEB9F"));
        gradients.Disabled = new ColorGradient(ColorParser.ParseHexColor("FDEB9F"), Color.Transparent);
        // Color.Empty is a distinct "no colour" value whose IsEmpty is true, unlike
        // Color.Transparent, which is a real colour with alpha 0. Both ends of Focus and Border
        // use it here.
        gradients.Focus = new ColorGradient(Color.Empty, Color.Empty);
        gradients.Border = new ColorGradient(Color.Empty, Color.Empty);
        gradients.TextColor = ColorParser.ParseHexColor("00156E");
        // Checked is the only key with no partner. Its set is stored under this one key.
        this.schemeTable[OptionFlags.Checked] = gradients;
        // Rebuilt for the same reason as schemeTable, and after it, so both tables are always
        // replaced together within one load.
        this.panelTable = new System.Collections.Hashtable();
        ColorSet box = new ColorSet();
        box.LightColor = ColorParser.ParseHexColor("EAF2FB");
        box.MediumColor = ColorParser.ParseHexColor("567DB1");
        box.DarkColor = ColorParser.ParseHexColor("ABC1DE");
        // Normal, Focused and Default share this ColorSet. A change through any of the three keys
        // shows under all of them.
        this.panelTable[StyleFlags.Normal] = box;
        this.panelTable[StyleFlags.Focused] = box;
        this.panelTable[StyleFlags.Default] = box;
        box = new ColorSet();
        box.LightColor = ColorParser.ParseHexColor("");
        box.MediumColor = ColorParser.ParseHexColor("567DB1");
        box.DarkColor = ColorParser.ParseHexColor("");
        // Hot and Pressed share the second ColorSet.
        this.panelTable[StyleFlags.Hot] = box;
        this.panelTable[StyleFlags.Pressed] = box;
        // From here on the load writes into the existing style objects member by member, so
        // whoever already holds these objects sees the new values straight away.
        this.TitleBarStyle.HoverGradient = new ColorGradient(ColorParser.ParseHexColor(""), ColorParser.ParseHexColor("C7DCF8"));
        this.TitleBarStyle.PressedGradient = new ColorGradient(ColorParser.ParseHexColor(""), ColorParser.ParseHexColor(""));
        this.TitleBarStyle.BorderColor = ColorParser.ParseHexColor("BAD4F7");
        this.TitleBarStyle.CheckedGradient = new ColorGradient(ColorParser.ParseHexColor("FAFAFA"), Color.Empty);
        this.TitleBarStyle.DisabledColor = ColorParser.ParseHexColor("868686");
        // Each ControlStyle gradient uses Color.Empty as its second colour, so IsEmpty is true for
        // that end.
        this.ControlStyle.BackGradient = new ColorGradient(ColorParser.ParseHexColor("FAFAFA"), Color.Empty);
        this.ControlStyle.BorderGradient = new ColorGradient(ColorParser.ParseHexColor("868686"), Color.Empty);
        this.ControlStyle.DisabledGradient = new ColorGradient(ColorParser.ParseHexColor("E9EEEE"), Color.Empty);
        this.ControlStyle.HotGradient = new ColorGradient(ColorParser.ParseHexColor(""), Color.Empty);
        this.ControlStyle.PressedGradient = new ColorGradient(ColorParser.ParseHexColor(""), Color.Empty);
        this.ControlStyle.FocusGradient = new ColorGradient(ColorParser.ParseHexColor(""), Color.Empty);
        // ButtonStops belongs to the same ControlStyle object across loads, so without Clear each
        // load would append. For example, a blue load followed by a silver load would leave 4 + 2
        // = 6 stops instead of 2.
        this.ControlStyle.ButtonStops.Clear();
        // Offsets run 0, 0.4, 0.4, 1 in ascending order, and two entries share the 0.4 offset.
        // Color.FromArgb(r, g, b) produces fully opaque colours with alpha 255.
        this.ControlStyle.ButtonStops.AddRange(new ColorStop[] { new ColorStop(Color.FromArgb(215, 229, 247), 0f), new ColorStop(Color.FromArgb(218, 231, 247), 0.4f), new ColorStop(Color.FromArgb(207, 223, 243), 0.4f), new ColorStop(Color.FromArgb(189, 211, 239), 1f) });
        this.ControlStyle.HighlightColor = Color.White;
        // The three-argument FromArgb gives an opaque colour. Unlike the other colours here, it
        // does not go through ColorParser.
        this.ControlStyle.ShadowColor = Color.FromArgb(155, 175, 202);
        this.ControlStyle.BackColor = ColorParser.ParseHexColor("FAFAFA");
        this.ControlStyle.HotBackColor = ColorParser.ParseHexColor("");
        this.ControlStyle.DisabledBackColor = ColorParser.ParseHexColor("E9EAEE");
        // Cleared for the same reason as ButtonStops, so each load leaves exactly the stops it
        // adds.
        this.ControlStyle.PressedButtonStops.Clear();
        // This list uses the same offset pattern as ButtonStops: 0, 0.4, 0.4 and 1.
        this.ControlStyle.PressedButtonStops.AddRange(new ColorStop[] { new ColorStop(Color.FromArgb(189, 211, 239), 0f), new ColorStop(Color.FromArgb(190, 212, 240), 0.4f), new ColorStop(Color.FromArgb(176, 201, 234), 0.4f), new ColorStop(Color.FromArgb(207, 224, 245), 1f) });
        // NormalHeader gets only its two border colours. HoverHeader and PressedHeader each get
        // two border colours plus four gradients.
        this.TabStyle.NormalHeader.BorderColor = ColorParser.ParseHexColor("668EAF");
        this.TabStyle.NormalHeader.InnerBorderColor = ColorParser.ParseHexColor("");
        this.TabStyle.HoverHeader.BorderColor = ColorParser.ParseHexColor("668EAF");
        // Color.FromArgb(192, parsed) keeps the RGB of the parsed colour and replaces its alpha
        // with 192. Any alpha that ColorParser returned is discarded.
        this.TabStyle.HoverHeader.InnerBorderColor = Color.FromArgb(192, ColorParser.ParseHexColor(""));
        this.TabStyle.HoverHeader.TopGradient = new ColorGradient(ColorParser.ParseHexColor(""), ColorParser.ParseHexColor("FFEFA7"));
        this.TabStyle.HoverHeader.BottomGradient = new ColorGradient(ColorParser.ParseHexColor("FFD975"), ColorParser.ParseHexColor("FFE398"));
        this.TabStyle.HoverHeader.InnerTopGradient = new ColorGradient(ColorParser.ParseHexColor(""), ColorParser.ParseHexColor("FFFBF2"));
        this.TabStyle.HoverHeader.InnerBottomGradient = new ColorGradient(ColorParser.ParseHexColor("DBCE99"), ColorParser.ParseHexColor(""));
        this.TabStyle.PressedHeader.BorderColor = ColorParser.ParseHexColor("668EAF");
        this.TabStyle.PressedHeader.InnerBorderColor = Color.FromArgb(192, ColorParser.ParseHexColor(""));
        this.TabStyle.PressedHeader.TopGradient = new ColorGradient(ColorParser.ParseHexColor("E8DEBD"), ColorParser.ParseHexColor("EAC68D"));
        this.TabStyle.PressedHeader.BottomGradient = new ColorGradient(ColorParser.ParseHexColor("FFA738"), ColorParser.ParseHexColor("FFCC4E"));
        this.TabStyle.PressedHeader.InnerTopGradient = new ColorGradient(ColorParser.ParseHexColor("F0EAD4"), ColorParser.ParseHexColor("FFE391"));
        this.TabStyle.PressedHeader.InnerBottomGradient = new ColorGradient(ColorParser.ParseHexColor(""), ColorParser.ParseHexColor("B0A472"));
        // A new item object, on which only BorderGradient, HighlightColor and BorderColor are set.
        // Its other members come from ToolStripItemSettings defaults.
        this.ToolStripStyle.NormalItem = new ToolStripItemSettings();
        this.ToolStripStyle.NormalItem.BorderGradient = new ColorGradient(ColorParser.ParseHexColor("798DA7"), ColorParser.ParseHexColor("8BA7CC"));
        this.ToolStripStyle.NormalItem.HighlightColor = ColorParser.ParseHexColor("F8F9FA");
        this.ToolStripStyle.NormalItem.BorderColor = ColorParser.ParseHexColor("656565");
        // HotItem gets the full set of members: borders, top and bottom gradients, two glows, an
        // inner border and an inner gradient.
        this.ToolStripStyle.HotItem = new ToolStripItemSettings();
        this.ToolStripStyle.HotItem.BorderGradient = new ColorGradient(ColorParser.ParseHexColor("798DA7"), ColorParser.ParseHexColor("8BA7CC"));
        this.ToolStripStyle.HotItem.HighlightColor = ColorParser.ParseHexColor("F8F9FA");
        this.ToolStripStyle.HotItem.BorderColor = ColorParser.ParseHexColor("656565");
        this.ToolStripStyle.HotItem.TopGradient = new ColorGradient(ColorParser.ParseHexColor("F5F8FE"), ColorParser.ParseHexColor("EAF2FF"));
        this.ToolStripStyle.HotItem.BottomGradient = new ColorGradient(ColorParser.ParseHexColor("D2E4FE"), ColorParser.ParseHexColor("D1E2FB"));
        // Both glows end in Color.Transparent, so they fade out toward their second end.
        this.ToolStripStyle.HotItem.TopGlow = new ColorGradient(ColorParser.ParseHexColor(""), Color.Transparent);
        this.ToolStripStyle.HotItem.BottomGlow = new ColorGradient(ColorParser.ParseHexColor(""), Color.Transparent);
        this.ToolStripStyle.HotItem.InnerBorderGradient = new ColorGradient(ColorParser.ParseHexColor("C1D4EE"), ColorParser.ParseHexColor("AAC4E9"));
        this.ToolStripStyle.HotItem.InnerGradient = new ColorGradient(ColorParser.ParseHexColor("FEFEFF"), ColorParser.ParseHexColor("E6F4FE"));
        // Built in the same shape as HotItem, with every member assigned.
        this.ToolStripStyle.PressedItem = new ToolStripItemSettings();
        this.ToolStripStyle.PressedItem.BorderGradient = new ColorGradient(ColorParser.ParseHexColor("798DA7"), ColorParser.ParseHexColor("8BA7CC"));
        this.ToolStripStyle.PressedItem.HighlightColor = ColorParser.ParseHexColor("F8F9FA");
        this.ToolStripStyle.PressedItem.BorderColor = ColorParser.ParseHexColor("656565");
        this.ToolStripStyle.PressedItem.TopGradient = new ColorGradient(ColorParser.ParseHexColor("BAD5F8"), ColorParser.ParseHexColor("9EC2ED"));
        this.ToolStripStyle.PressedItem.TopGlow = new ColorGradient(ColorParser.ParseHexColor("B8CEE9"), Color.Transparent);
        this.ToolStripStyle.PressedItem.BottomGradient = new ColorGradient(ColorParser.ParseHexColor(""), ColorParser.ParseHexColor("AFD6F7"));
        this.ToolStripStyle.PressedItem.BottomGlow = new ColorGradient(ColorParser.ParseHexColor("C6EAFD"), Color.Transparent);
        this.ToolStripStyle.PressedItem.InnerBorderGradient = new ColorGradient(ColorParser.ParseHexColor("A1BFE5"), ColorParser.ParseHexColor("B2CAE7"));
        this.ToolStripStyle.PressedItem.InnerGradient = new ColorGradient(ColorParser.ParseHexColor("D3E6FF"), ColorParser.ParseHexColor("DCE9FB"));
        // ToolbarStyle's NormalColors and SelectedColors are written in place and never replaced,
        // so they must already exist. These two use opaque three-argument FromArgb colours.
        this.ToolbarStyle.NormalColors.OuterBorderColor = Color.FromArgb(59, 90, 130);
        this.ToolbarStyle.NormalColors.InnerBorderColor = Color.FromArgb(177, 198, 225);
        this.ToolbarStyle.SelectedColors.OuterBorderColor = ColorParser.ParseHexColor("");
        this.ToolbarStyle.SelectedColors.InnerBorderColor = ColorParser.ParseHexColor("");
        this.ToolbarStyle.NormalColors.TopGradient = new ColorGradient(ColorParser.ParseHexColor("E3EBF6"), ColorParser.ParseHexColor(""));
        this.ToolbarStyle.NormalColors.BottomGradient = new ColorGradient(ColorParser.ParseHexColor("CADEF7"), ColorParser.ParseHexColor("E4EFFD"));
        this.ToolbarStyle.NormalColors.TextColor = ColorParser.ParseHexColor("3E6AAA");
        this.ToolbarStyle.SelectedColors.TopGradient = new ColorGradient(ColorParser.ParseHexColor("E3E7EC"), ColorParser.ParseHexColor("DEE5ED"));
        this.ToolbarStyle.SelectedColors.BottomGradient = new ColorGradient(ColorParser.ParseHexColor("D8E1EC"), ColorParser.ParseHexColor("E3E8EF"));
        this.ToolbarStyle.SelectedColors.TextColor = ColorParser.ParseHexColor("3E6AAA");
        this.ToolbarStyle.SeparatorColor = ColorParser.ParseHexColor("AFC9EB");
        // DropDownStyle's NormalButton, HotButton and PressedButton are written in place, unlike
        // the ToolStripStyle items, which are recreated on each load.
        this.DropDownStyle.NormalButton.BackGradient = new ColorGradient(ColorParser.ParseHexColor("C3DBFA"), ColorParser.ParseHexColor(""));
        this.DropDownStyle.NormalButton.BorderGradient = new ColorGradient(ColorParser.ParseHexColor("9ABBE6"), ColorParser.ParseHexColor(""));
        this.DropDownStyle.NormalButton.HighlightColor = ColorParser.ParseHexColor("F1F9FE");
        this.DropDownStyle.NormalButton.ShadowColor = ColorParser.ParseHexColor("");
        this.DropDownStyle.NormalButton.InnerBorderColor = ColorParser.ParseHexColor("");
        this.DropDownStyle.HotButton.BackGradient = new ColorGradient(ColorParser.ParseHexColor("D5E0ED"), ColorParser.ParseHexColor("C8D7EA"));
        this.DropDownStyle.HotButton.BorderGradient = new ColorGradient(ColorParser.ParseHexColor(""), ColorParser.ParseHexColor("D4DEEC"));
        this.DropDownStyle.HotButton.HighlightColor = ColorParser.ParseHexColor("E9ECEF");
        this.DropDownStyle.HotButton.ShadowColor = ColorParser.ParseHexColor("C7D2DF");
        this.DropDownStyle.HotButton.InnerBorderColor = ColorParser.ParseHexColor("DBE2ED");
        // The parameterless ColorGradient constructor decides what this gradient holds. No colours
        // are given here.
        this.DropDownStyle.PressedButton.BackGradient = new ColorGradient();
        this.DropDownStyle.PressedButton.BorderGradient = new ColorGradient(ColorParser.ParseHexColor("B2CDED"), ColorParser.ParseHexColor("AAC5EA"));
        this.DropDownStyle.PressedButton.HighlightColor = ColorParser.ParseHexColor("7EA1CD");
        // Color.Empty marks "no colour" for this shadow.
        this.DropDownStyle.PressedButton.ShadowColor = Color.Empty;
        this.DropDownStyle.PressedButton.InnerBorderColor = ColorParser.ParseHexColor("DCE8F7");
        // The per-state check box objects are recreated, so members a theme skips fall back to
        // CheckBoxStateSettings defaults.
        this.CheckBoxStyle.Normal = new CheckBoxStateSettings();
        this.CheckBoxStyle.Normal.BorderGradient = new ColorGradient(ColorParser.ParseHexColor(""), ColorParser.ParseHexColor(""));
        this.CheckBoxStyle.Normal.BackGradient = new ColorGradient(ColorParser.ParseHexColor("7DAAE6"), ColorParser.ParseHexColor("D8E7FA"));
        this.CheckBoxStyle.Normal.InnerColor = ColorParser.ParseHexColor("F3F7FD");
        this.CheckBoxStyle.Normal.BorderColor = ColorParser.ParseHexColor("");
        this.CheckBoxStyle.Normal.TextColor = ColorParser.ParseHexColor("15428B");
        this.CheckBoxStyle.Hot = new CheckBoxStateSettings();
        this.CheckBoxStyle.Hot.BorderGradient = new ColorGradient(ColorParser.ParseHexColor("DAE8FA"), ColorParser.ParseHexColor(""));
        this.CheckBoxStyle.Hot.BackGradient = new ColorGradient(ColorParser.ParseHexColor("CBDFF8"), ColorParser.ParseHexColor("F3F7FD"));
        this.CheckBoxStyle.Hot.InnerColor = ColorParser.ParseHexColor("F3F7FD");
        this.CheckBoxStyle.Hot.BorderColor = ColorParser.ParseHexColor("567DB0");
        this.CheckBoxStyle.Hot.TextColor = ColorParser.ParseHexColor("15428B");
        this.CheckBoxStyle.Pressed = new CheckBoxStateSettings();
        this.CheckBoxStyle.Pressed.BorderGradient = new ColorGradient(ColorParser.ParseHexColor("E3EFFF"), ColorParser.ParseHexColor("D7E8FF"));
        this.CheckBoxStyle.Pressed.BackGradient = new ColorGradient(ColorParser.ParseHexColor("CBDFF8"), ColorParser.ParseHexColor("EEF4FD"));
        this.CheckBoxStyle.Pressed.InnerColor = ColorParser.ParseHexColor("F3F7FD");
        this.CheckBoxStyle.Pressed.BorderColor = ColorParser.ParseHexColor("567DB0");
        this.CheckBoxStyle.Pressed.TextColor = ColorParser.ParseHexColor("15428B");
        // These three members sit on CheckBoxStyle itself rather than on a state object, so
        // Normal, Hot and Pressed all share them.
        this.CheckBoxStyle.CheckGradient = new ColorGradient(ColorParser.ParseHexColor("E3EFFF"), ColorParser.ParseHexColor("B0D2FF"));
        this.CheckBoxStyle.CheckBorderGradient = new ColorGradient(ColorParser.ParseHexColor(""), ColorParser.ParseHexColor("9DBCE3"));
        this.CheckBoxStyle.CheckMarkColor = ColorParser.ParseHexColor("");
    }

    /// <summary>
    /// Writes everything LoadBlueTheme writes, and in addition replaces HeaderStyle and assigns
    /// StatusBarStyle. It leaves general and baseStyle untouched.
    /// </summary>
    internal void LoadSilverTheme()
    {
        // A fresh table, so references taken through SchemeTable before this call keep the
        // previous theme's entries.
        this.schemeTable = new System.Collections.Hashtable();
        // The key layout matches the blue load: Normal and Inactive share a set, Highlighted and
        // Hot share one, Pressed and PressedHot share one, and Checked stands alone.
        ThemeGradientSet gradients = new ThemeGradientSet();
        gradients.Background = new ColorGradient(ColorParser.ParseHexColor("ECF0F5"), ColorParser.ParseHexColor("E4E9EF"));
        gradients.Pressed = new ColorGradient(ColorParser.ParseHexColor("DAE0E7"), ColorParser.ParseHexColor("EFF2F6"));
        gradients.Selected = new ColorGradient(ColorParser.ParseHexColor(""), ColorParser.ParseHexColor(""));
        gradients.TextColor = ColorParser.ParseHexColor("000000");
        this.schemeTable[OptionFlags.Normal] = gradients;
        this.schemeTable[OptionFlags.Inactive] = gradients;
        gradients = new ThemeGradientSet();
        gradients.Selected = new ColorGradient(ColorParser.ParseHexColor("DDCF9B"), ColorParser.ParseHexColor("C0A776"));
        gradients.Checked = new ColorGradient(ColorParser.ParseHexColor("FFFFF7"), ColorParser.ParseHexColor("FFF796"));
        gradients.Background = new ColorGradient(ColorParser.ParseHexColor("FFFCD9"), ColorParser.ParseHexColor("FFE78D"));
        gradients.Hover = new ColorGradient(Color.FromArgb(192, Color.White), Color.Transparent);
        gradients.Pressed = new ColorGradient(ColorParser.ParseHexColor("FFD748"), ColorParser.ParseHexColor("FFE793"));
        // Alpha 164 of 255, about 64% white, against 132 in the blue load.
        gradients.Disabled = new ColorGradient(Color.FromArgb(164, Color.White), Color.Transparent);
        gradients.Focus = new ColorGradient(ColorParser.ParseHexColor("DBC374"), ColorParser.ParseHexColor("C8BB8C"));
        gradients.Border = new ColorGradient(ColorParser.ParseHexColor("FFF0BF"), ColorParser.ParseHexColor("FFF6DF"));
        gradients.TextColor = ColorParser.ParseHexColor("15428B");
        this.schemeTable[OptionFlags.Highlighted] = gradients;
        this.schemeTable[OptionFlags.Hot] = gradients;
        gradients = new ThemeGradientSet();
        gradients.Selected = new ColorGradient(ColorParser.ParseHexColor("8B7654"), ColorParser.ParseHexColor(""));
        gradients.Checked = new ColorGradient(ColorParser.ParseHexColor("E9A861"), ColorParser.ParseHexColor("FDAD11"));
        gradients.Background = new ColorGradient(ColorParser.ParseHexColor("F8B56A"), ColorParser.ParseHexColor("FCA060"));
        gradients.Hover = new ColorGradient(Color.FromArgb(64, Color.White), Color.Transparent);
        gradients.Pressed = new ColorGradient(ColorParser.ParseHexColor("FB8A3C"), ColorParser.ParseHexColor("FEBD62"));
        gradients.Disabled = new ColorGradient(ColorParser.ParseHexColor("FFE0AF"), Color.Transparent);
        gradients.Focus = new ColorGradient(ColorParser.ParseHexColor("B07D4B"), ColorParser.ParseHexColor("907853"));
        gradients.Border = new ColorGradient(ColorParser.ParseHexColor("FAC094"), ColorParser.ParseHexColor("FFD9AC"));
        gradients.TextColor = ColorParser.ParseHexColor("00156E");
        this.schemeTable[OptionFlags.Pressed] = gradients;
        this.schemeTable[OptionFlags.PressedHot] = gradients;
        gradients = new ThemeGradientSet();
        // Checked again gets its own set with no partner key, and Focus and Border are set to
        // Color.Empty at both ends.
        gradients.Selected = new ColorGradient(ColorParser.ParseHexColor("9F7559"), ColorParser.ParseHexColor("FFCF2D"));
        gradients.Checked = new ColorGradient(ColorParser.ParseHexColor("EBD1B4"), Color.Transparent);
        gradients.Background = new ColorGradient(ColorParser.ParseHexColor("FBDBB5"), ColorParser.ParseHexColor("FEC778"));
        gradients.Hover = new ColorGradient(Color.FromArgb(32, Color.White), Color.Transparent);
        gradients.Pressed = new ColorGradient(ColorParser.ParseHexColor("FEB456"), ColorParser.ParseHexColor("FDEB9F"));
        gradients.Disabled = new ColorGradient(ColorParser.ParseHexColor("FFF59F"), Color.Transparent);
        gradients.Focus = new ColorGradient(Color.Empty, Color.Empty);
        gradients.Border = new ColorGradient(Color.Empty, Color.Empty);
        gradients.TextColor = ColorParser.ParseHexColor("00156E");
        this.schemeTable[OptionFlags.Checked] = gradients;
        // The panel table is rebuilt with the same sharing as the blue load: three keys share one
        // ColorSet and two keys share another.
        this.panelTable = new System.Collections.Hashtable();
        // The members are assigned in a different order from the blue load, which has no effect
        // because each is an independent assignment.
        ColorSet box = new ColorSet();
        box.LightColor = ColorParser.ParseHexColor("");
        box.DarkColor = ColorParser.ParseHexColor("898989");
        box.MediumColor = ColorParser.ParseHexColor("");
        this.panelTable[StyleFlags.Normal] = box;
        this.panelTable[StyleFlags.Focused] = box;
        this.panelTable[StyleFlags.Default] = box;
        box = new ColorSet();
        box.LightColor = ColorParser.ParseHexColor("");
        box.MediumColor = ColorParser.ParseHexColor("567DB1");
        box.DarkColor = ColorParser.ParseHexColor("898989");
        this.panelTable[StyleFlags.Hot] = box;
        this.panelTable[StyleFlags.Pressed] = box;

        // Replacing the object clears every HeaderStyle member not set below back to
        // HeaderStyleSettings defaults. Code holding the previous instance keeps the old values.
        this.HeaderStyle = new HeaderStyleSettings();
        this.HeaderStyle.SortArrowGradient = new ColorGradient(ColorParser.ParseHexColor("535353"), ColorParser.ParseHexColor("535353"));
        this.HeaderStyle.BackGradient = new ColorGradient(ColorParser.ParseHexColor("D7DADF"), ColorParser.ParseHexColor(""));
        this.HeaderStyle.BorderGradient = new ColorGradient(ColorParser.ParseHexColor("BEBEBE"), ColorParser.ParseHexColor("BEBEBE"));
        this.HeaderStyle.TextColor = ColorParser.ParseHexColor("414141");
        this.HeaderStyle.GridLineColor = ColorParser.ParseHexColor("666666");
        this.HeaderStyle.HotGradient = new ColorGradient(ColorParser.ParseHexColor("D7DBE0"), ColorParser.ParseHexColor("C1C6CF"));
        this.HeaderStyle.PressedGradient = new ColorGradient(ColorParser.ParseHexColor("B4BBC5"), ColorParser.ParseHexColor("EBEBEB"));
        // StatusBarStyle is written in place, and only this load does so.
        this.StatusBarStyle.TopGradient = new ColorGradient(ColorParser.ParseHexColor("D6DEDF"), ColorParser.ParseHexColor("DBE2E4"));
        this.StatusBarStyle.BottomGradient = new ColorGradient(ColorParser.ParseHexColor("D3D8DA"), ColorParser.ParseHexColor(""));
        this.StatusBarStyle.HoverGradient = new ColorGradient(ColorParser.ParseHexColor("DFE6E6"), ColorParser.ParseHexColor("EDF0F1"));
        this.StatusBarStyle.PressedGradient = new ColorGradient(ColorParser.ParseHexColor("ADB7BB"), ColorParser.ParseHexColor("8C959A"));
        // Color.FromArgb(196, parsed) keeps the parsed RGB and sets alpha to 196 of 255, about 77%
        // opaque.
        this.StatusBarStyle.BorderColor = Color.FromArgb(196, ColorParser.ParseHexColor("CECECE"));
        // Alpha 128 is about 50% opaque, whatever RGB the parsed colour has.
        this.StatusBarStyle.ShadowColor = Color.FromArgb(128, ColorParser.ParseHexColor(""));
        this.TitleBarStyle.HoverGradient = new ColorGradient(ColorParser.ParseHexColor("333333"), ColorParser.ParseHexColor(""));
        this.TitleBarStyle.PressedGradient = new ColorGradient(ColorParser.ParseHexColor("2F3030"), ColorParser.ParseHexColor("454545"));
        this.TitleBarStyle.BorderColor = ColorParser.ParseHexColor("");
        this.TitleBarStyle.CheckedGradient = new ColorGradient(ColorParser.ParseHexColor("FAFAFA"), Color.Empty);
        this.TitleBarStyle.DisabledColor = ColorParser.ParseHexColor("");
        this.ControlStyle.BackGradient = new ColorGradient(ColorParser.ParseHexColor("FAFAFA"), Color.Empty);
        this.ControlStyle.BorderGradient = new ColorGradient(ColorParser.ParseHexColor("868686"), Color.Empty);
        this.ControlStyle.DisabledGradient = new ColorGradient(ColorParser.ParseHexColor("E9EEEE"), Color.Empty);
        this.ControlStyle.HotGradient = new ColorGradient(ColorParser.ParseHexColor(""), Color.Empty);
        this.ControlStyle.PressedGradient = new ColorGradient(ColorParser.ParseHexColor(""), Color.Empty);
        this.ControlStyle.FocusGradient = new ColorGradient(ColorParser.ParseHexColor(""), Color.Empty);
        // Cleared first for the same reason as in the blue load. This theme then adds only two
        // stops, at offsets 0 and 1.
        this.ControlStyle.ButtonStops.Clear();
        this.ControlStyle.ButtonStops.AddRange(new ColorStop[] { new ColorStop(ColorParser.ParseHexColor("515050"), 0f), new ColorStop(ColorParser.ParseHexColor(""), 1f) });
        this.ControlStyle.HighlightColor = ColorParser.ParseHexColor("");
        this.ControlStyle.ShadowColor = ColorParser.ParseHexColor("");
        this.ControlStyle.BackColor = ColorParser.ParseHexColor("FAFAFA");
        this.ControlStyle.HotBackColor = ColorParser.ParseHexColor("");
        this.ControlStyle.DisabledBackColor = ColorParser.ParseHexColor("E9EAEE");
        // Cleared and refilled with four stops at 0, 0.4, 0.4 and 1, the same offset pattern the
        // blue load uses.
        this.ControlStyle.PressedButtonStops.Clear();
        this.ControlStyle.PressedButtonStops.AddRange(new ColorStop[] { new ColorStop(ColorParser.ParseHexColor("434652"), 0f), new ColorStop(ColorParser.ParseHexColor("3C404A"), 0.4f), new ColorStop(ColorParser.ParseHexColor(""), 0.4f), new ColorStop(ColorParser.ParseHexColor("404040"), 1f) });
        this.TabStyle.NormalHeader.BorderColor = ColorParser.ParseHexColor("656870");
        this.TabStyle.NormalHeader.InnerBorderColor = ColorParser.ParseHexColor("EBEBEB");
        this.TabStyle.HoverHeader.BorderColor = ColorParser.ParseHexColor("656870");
        this.TabStyle.HoverHeader.InnerBorderColor = ColorParser.ParseHexColor("EBEBEB");
        this.TabStyle.HoverHeader.TopGradient = new ColorGradient(ColorParser.ParseHexColor(""), ColorParser.ParseHexColor("FFEFA7"));
        this.TabStyle.HoverHeader.BottomGradient = new ColorGradient(ColorParser.ParseHexColor("FFD975"), ColorParser.ParseHexColor("FFE398"));
        this.TabStyle.HoverHeader.InnerTopGradient = new ColorGradient(ColorParser.ParseHexColor(""), ColorParser.ParseHexColor("FFFBF2"));
        this.TabStyle.HoverHeader.InnerBottomGradient = new ColorGradient(ColorParser.ParseHexColor("DBCE99"), ColorParser.ParseHexColor(""));
        this.TabStyle.PressedHeader.BorderColor = ColorParser.ParseHexColor("656870");
        this.TabStyle.PressedHeader.InnerBorderColor = ColorParser.ParseHexColor("EBEBEB");
        this.TabStyle.PressedHeader.TopGradient = new ColorGradient(ColorParser.ParseHexColor("E8DEBD"), ColorParser.ParseHexColor("EAC68D"));
        this.TabStyle.PressedHeader.BottomGradient = new ColorGradient(ColorParser.ParseHexColor("FFA738"), ColorParser.ParseHexColor("FFCC4E"));
        this.TabStyle.PressedHeader.InnerTopGradient = new ColorGradient(ColorParser.ParseHexColor("F0EAD4"), ColorParser.ParseHexColor("FFE391"));
        this.TabStyle.PressedHeader.InnerBottomGradient = new ColorGradient(ColorParser.ParseHexColor(""), ColorParser.ParseHexColor("B0A472"));
        // New item objects again, so the silver values do not mix with the blue ones for any
        // member this load skips.
        this.ToolStripStyle.NormalItem = new ToolStripItemSettings();
        this.ToolStripStyle.NormalItem.BorderGradient = new ColorGradient(ColorParser.ParseHexColor("848C95"), ColorParser.ParseHexColor(""));
        this.ToolStripStyle.NormalItem.HighlightColor = ColorParser.ParseHexColor("");
        this.ToolStripStyle.NormalItem.BorderColor = ColorParser.ParseHexColor("818080");
        this.ToolStripStyle.HotItem = new ToolStripItemSettings();
        this.ToolStripStyle.HotItem.BorderGradient = new ColorGradient(ColorParser.ParseHexColor("363535"), ColorParser.ParseHexColor("4F5763"));
        this.ToolStripStyle.HotItem.HighlightColor = ColorParser.ParseHexColor("");
        this.ToolStripStyle.HotItem.BorderColor = ColorParser.ParseHexColor("454C56");
        this.ToolStripStyle.HotItem.TopGradient = new ColorGradient(ColorParser.ParseHexColor(""), ColorParser.ParseHexColor("8894A1"));
        this.ToolStripStyle.HotItem.BottomGradient = new ColorGradient(ColorParser.ParseHexColor("687585"), ColorParser.ParseHexColor(""));
        this.ToolStripStyle.HotItem.TopGlow = new ColorGradient(ColorParser.ParseHexColor("CDD3DA"), Color.Transparent);
        this.ToolStripStyle.HotItem.BottomGlow = new ColorGradient(ColorParser.ParseHexColor("B5DDF4"), Color.Transparent);
        this.ToolStripStyle.HotItem.InnerBorderGradient = new ColorGradient(ColorParser.ParseHexColor("57606D"), ColorParser.ParseHexColor("5C6269"));
        this.ToolStripStyle.HotItem.InnerGradient = new ColorGradient(ColorParser.ParseHexColor("CDD3DA"), ColorParser.ParseHexColor("DADFE3"));
        this.ToolStripStyle.PressedItem = new ToolStripItemSettings();
        this.ToolStripStyle.PressedItem.BorderGradient = new ColorGradient(ColorParser.ParseHexColor(""), ColorParser.ParseHexColor(""));
        this.ToolStripStyle.PressedItem.HighlightColor = ColorParser.ParseHexColor("7F8894");
        this.ToolStripStyle.PressedItem.BorderColor = ColorParser.ParseHexColor("");
        this.ToolStripStyle.PressedItem.TopGradient = new ColorGradient(ColorParser.ParseHexColor("373737"), ColorParser.ParseHexColor(""));
        this.ToolStripStyle.PressedItem.TopGlow = new ColorGradient(ColorParser.ParseHexColor("686868"), Color.Transparent);
        this.ToolStripStyle.PressedItem.BottomGradient = new ColorGradient(ColorParser.ParseHexColor("000000"), ColorParser.ParseHexColor("07090B"));
        this.ToolStripStyle.PressedItem.BottomGlow = new ColorGradient(ColorParser.ParseHexColor("516982"), Color.Transparent);
        this.ToolStripStyle.PressedItem.InnerBorderGradient = new ColorGradient(ColorParser.ParseHexColor("222429"), ColorParser.ParseHexColor("191919"));
        this.ToolStripStyle.PressedItem.InnerGradient = new ColorGradient(ColorParser.ParseHexColor("464646"), ColorParser.ParseHexColor("333333"));
        // These are the same NormalColors and SelectedColors objects the blue load wrote. Every
        // member the blue load set is overwritten here.
        this.ToolbarStyle.NormalColors.OuterBorderColor = ColorParser.ParseHexColor("");
        this.ToolbarStyle.NormalColors.InnerBorderColor = ColorParser.ParseHexColor("818081");
        this.ToolbarStyle.SelectedColors.OuterBorderColor = ColorParser.ParseHexColor("929292");
        this.ToolbarStyle.SelectedColors.InnerBorderColor = ColorParser.ParseHexColor("");
        this.ToolbarStyle.NormalColors.TopGradient = new ColorGradient(ColorParser.ParseHexColor("434752"), ColorParser.ParseHexColor(""));
        this.ToolbarStyle.NormalColors.BottomGradient = new ColorGradient(ColorParser.ParseHexColor("2F3030"), ColorParser.ParseHexColor(""));
        this.ToolbarStyle.NormalColors.TextColor = ColorParser.ParseHexColor("AED1FF");
        this.ToolbarStyle.SelectedColors.TopGradient = new ColorGradient(ColorParser.ParseHexColor(""), ColorParser.ParseHexColor("97989C"));
        this.ToolbarStyle.SelectedColors.BottomGradient = new ColorGradient(ColorParser.ParseHexColor("929292"), ColorParser.ParseHexColor(""));
        this.ToolbarStyle.SelectedColors.TextColor = ColorParser.ParseHexColor("AED1FF");
        this.ToolbarStyle.SeparatorColor = ColorParser.ParseHexColor("");
        // All five members of NormalButton and HotButton are reassigned, so nothing from an
        // earlier load survives on those two objects.
        this.DropDownStyle.NormalButton.BackGradient = new ColorGradient(ColorParser.ParseHexColor(""), ColorParser.ParseHexColor(""));
        this.DropDownStyle.NormalButton.BorderGradient = new ColorGradient(ColorParser.ParseHexColor(""), ColorParser.ParseHexColor("464E59"));
        this.DropDownStyle.NormalButton.HighlightColor = ColorParser.ParseHexColor("494949");
        this.DropDownStyle.NormalButton.ShadowColor = ColorParser.ParseHexColor("818081");
        this.DropDownStyle.NormalButton.InnerBorderColor = ColorParser.ParseHexColor("");
        this.DropDownStyle.HotButton.BackGradient = new ColorGradient(ColorParser.ParseHexColor(""), ColorParser.ParseHexColor(""));
        this.DropDownStyle.HotButton.BorderGradient = new ColorGradient(ColorParser.ParseHexColor(""), ColorParser.ParseHexColor(""));
        this.DropDownStyle.HotButton.HighlightColor = ColorParser.ParseHexColor("");
        this.DropDownStyle.HotButton.ShadowColor = ColorParser.ParseHexColor("");
        this.DropDownStyle.HotButton.InnerBorderColor = ColorParser.ParseHexColor("");
        // As in the blue load, PressedButton's BackGradient comes from ColorGradient's
        // parameterless constructor.
        this.DropDownStyle.PressedButton.BackGradient = new ColorGradient();
        this.DropDownStyle.PressedButton.BorderGradient = new ColorGradient(ColorParser.ParseHexColor("8D9093"), ColorParser.ParseHexColor("858789"));
        this.DropDownStyle.PressedButton.HighlightColor = ColorParser.ParseHexColor("5D6064");
        this.DropDownStyle.PressedButton.ShadowColor = Color.Empty;
        this.DropDownStyle.PressedButton.InnerBorderColor = ColorParser.ParseHexColor("");
        // The state objects are recreated with all five members set, as in the blue load.
        this.CheckBoxStyle.Normal = new CheckBoxStateSettings();
        this.CheckBoxStyle.Normal.BorderGradient = new ColorGradient(ColorParser.ParseHexColor("D8DCE2"), ColorParser.ParseHexColor("B4BDC7"));
        this.CheckBoxStyle.Normal.BackGradient = new ColorGradient(ColorParser.ParseHexColor("D4D9DF"), ColorParser.ParseHexColor("EBEBEB"));
        this.CheckBoxStyle.Normal.InnerColor = ColorParser.ParseHexColor("EBEBEB");
        this.CheckBoxStyle.Normal.BorderColor = ColorParser.ParseHexColor("AEB0B4");
        this.CheckBoxStyle.Normal.TextColor = ColorParser.ParseHexColor("303030");
        this.CheckBoxStyle.Hot = new CheckBoxStateSettings();
        this.CheckBoxStyle.Hot.BorderGradient = new ColorGradient(ColorParser.ParseHexColor("BAC1CC"), ColorParser.ParseHexColor(""));
        this.CheckBoxStyle.Hot.BackGradient = new ColorGradient(ColorParser.ParseHexColor(""), ColorParser.ParseHexColor(""));
        this.CheckBoxStyle.Hot.InnerColor = ColorParser.ParseHexColor("EBEBEB");
        this.CheckBoxStyle.Hot.BorderColor = ColorParser.ParseHexColor("464646");
        this.CheckBoxStyle.Hot.TextColor = ColorParser.ParseHexColor("363636");
        this.CheckBoxStyle.Pressed = new CheckBoxStateSettings();
        this.CheckBoxStyle.Pressed.BorderGradient = new ColorGradient(ColorParser.ParseHexColor(""), ColorParser.ParseHexColor("BAC1CC"));
        this.CheckBoxStyle.Pressed.BackGradient = new ColorGradient(ColorParser.ParseHexColor("DCE0E5"), ColorParser.ParseHexColor(""));
        this.CheckBoxStyle.Pressed.InnerColor = ColorParser.ParseHexColor("EBEBEB");
        this.CheckBoxStyle.Pressed.BorderColor = ColorParser.ParseHexColor("464646");
        this.CheckBoxStyle.Pressed.TextColor = ColorParser.ParseHexColor("272727");
        // CheckGradient and CheckBorderGradient are shared by all three states, as in the blue
        // load.
        this.CheckBoxStyle.CheckGradient = new ColorGradient(ColorParser.ParseHexColor(""), ColorParser.ParseHexColor(""));
        this.CheckBoxStyle.CheckBorderGradient = new ColorGradient(ColorParser.ParseHexColor(""), ColorParser.ParseHexColor(""));
        this.CheckBoxStyle.CheckMarkColor = ColorParser.ParseHexColor("464646");
    }

    /// <summary>
    /// Rebuilds only schemeTable and panelTable. Every public style object keeps the values from
    /// the constructor and earlier loads. After Silver then Graphite, ControlStyle still holds the
    /// silver stops; after a fresh construction then Graphite, it holds the blue ones.
    /// </summary>
    internal void LoadGraphiteTheme()
    {
        // The values below match LoadSilverTheme's scheme table set for set, but they are new
        // objects, so changes made to silver's sets do not carry over.
        this.schemeTable = new System.Collections.Hashtable();
        ThemeGradientSet gradients = new ThemeGradientSet();
        gradients.Background = new ColorGradient(ColorParser.ParseHexColor("ECF0F5"), ColorParser.ParseHexColor("E4E9EF"));
        gradients.Pressed = new ColorGradient(ColorParser.ParseHexColor("DAE0E7"), ColorParser.ParseHexColor("EFF2F6"));
        gradients.Selected = new ColorGradient(ColorParser.ParseHexColor(""), ColorParser.ParseHexColor(""));
        gradients.TextColor = ColorParser.ParseHexColor("000000");
        this.schemeTable[OptionFlags.Normal] = gradients;
        this.schemeTable[OptionFlags.Inactive] = gradients;
        gradients = new ThemeGradientSet();
        gradients.Selected = new ColorGradient(ColorParser.ParseHexColor("DDCF9B"), ColorParser.ParseHexColor("C0A776"));
        gradients.Checked = new ColorGradient(ColorParser.ParseHexColor("FFFFF7"), ColorParser.ParseHexColor("FFF796"));
        gradients.Background = new ColorGradient(ColorParser.ParseHexColor("FFFCD9"), ColorParser.ParseHexColor("FFE78D"));
        gradients.Hover = new ColorGradient(Color.FromArgb(192, Color.White), Color.Transparent);
        gradients.Pressed = new ColorGradient(ColorParser.ParseHexColor("FFD748"), ColorParser.ParseHexColor("FFE793"));
        gradients.Disabled = new ColorGradient(Color.FromArgb(164, Color.White), Color.Transparent);
        gradients.Focus = new ColorGradient(ColorParser.ParseHexColor("DBC374"), ColorParser.ParseHexColor("C8BB8C"));
        gradients.Border = new ColorGradient(ColorParser.ParseHexColor("FFF0BF"), ColorParser.ParseHexColor("FFF6DF"));
        gradients.TextColor = ColorParser.ParseHexColor("15428B");
        this.schemeTable[OptionFlags.Highlighted] = gradients;
        this.schemeTable[OptionFlags.Hot] = gradients;
        gradients = new ThemeGradientSet();
        gradients.Selected = new ColorGradient(ColorParser.ParseHexColor("8B7654"), ColorParser.ParseHexColor(""));
        gradients.Checked = new ColorGradient(ColorParser.ParseHexColor("E9A861"), ColorParser.ParseHexColor("FDAD11"));
        gradients.Background = new ColorGradient(ColorParser.ParseHexColor("F8B56A"), ColorParser.ParseHexColor("FCA060"));
        gradients.Hover = new ColorGradient(Color.FromArgb(64, Color.White), Color.Transparent);
        gradients.Pressed = new ColorGradient(ColorParser.ParseHexColor("FB8A3C"), ColorParser.ParseHexColor("FEBD62"));
        gradients.Disabled = new ColorGradient(ColorParser.ParseHexColor("FFE0AF"), Color.Transparent);
        gradients.Focus = new ColorGradient(ColorParser.ParseHexColor("B07D4B"), ColorParser.ParseHexColor("907853"));
        gradients.Border = new ColorGradient(ColorParser.ParseHexColor("FAC094"), ColorParser.ParseHexColor("FFD9AC"));
        gradients.TextColor = ColorParser.ParseHexColor("00156E");
        this.schemeTable[OptionFlags.Pressed] = gradients;
        this.schemeTable[OptionFlags.PressedHot] = gradients;
        gradients = new ThemeGradientSet();
        gradients.Selected = new ColorGradient(ColorParser.ParseHexColor("9F7559"), ColorParser.ParseHexColor("FFCF2D"));
        gradients.Checked = new ColorGradient(ColorParser.ParseHexColor("EBD1B4"), Color.Transparent);
        gradients.Background = new ColorGradient(ColorParser.ParseHexColor("FBDBB5"), ColorParser.ParseHexColor("FEC778"));
        gradients.Hover = new ColorGradient(Color.FromArgb(32, Color.White), Color.Transparent);
        gradients.Pressed = new ColorGradient(ColorParser.ParseHexColor("FEB456"), ColorParser.ParseHexColor("FDEB9F"));
        gradients.Disabled = new ColorGradient(ColorParser.ParseHexColor("FFF59F"), Color.Transparent);
        gradients.Focus = new ColorGradient(Color.Empty, Color.Empty);
        gradients.Border = new ColorGradient(Color.Empty, Color.Empty);
        gradients.TextColor = ColorParser.ParseHexColor("00156E");
        this.schemeTable[OptionFlags.Checked] = gradients;
        // Only the panel colours differ from the silver load. The key sharing is the same: Normal,
        // Focused and Default share one ColorSet, and Hot and Pressed share another.
        this.panelTable = new System.Collections.Hashtable();
        ColorSet box = new ColorSet();
        box.LightColor = ColorParser.ParseHexColor("E8EAEC");
        box.DarkColor = ColorParser.ParseHexColor("");
        box.MediumColor = ColorParser.ParseHexColor("000000");
        this.panelTable[StyleFlags.Normal] = box;
        this.panelTable[StyleFlags.Focused] = box;
        this.panelTable[StyleFlags.Default] = box;
        // Hot and Pressed get their own ColorSet, which shares only its MediumColor source string
        // with the first set.
        box = new ColorSet();
        box.LightColor = ColorParser.ParseHexColor("");
        box.DarkColor = ColorParser.ParseHexColor("");
        box.MediumColor = ColorParser.ParseHexColor("000000");
        this.panelTable[StyleFlags.Hot] = box;
        this.panelTable[StyleFlags.Pressed] = box;
    }

    /// <summary>
    /// Always returns the single instance created in the constructor. There is no setter, and no
    /// load replaces it.
    /// </summary>
    public BaseStyleSettings Base
    {
        get
        {
            return this.baseStyle;
        }
    }

    /// <summary>
    /// Returns the same GeneralSettings instance for the object's whole lifetime.
    /// </summary>
    public GeneralSettings General
    {
        get
        {
            return this.general;
        }
    }

    /// <summary>
    /// Returns whichever table the most recent load built. A caller that caches the result keeps
    /// reading the older table after the next load. Entries added or overwritten through it last
    /// only until then.
    /// </summary>
    public System.Collections.Hashtable SchemeTable
    {
        get
        {
            return this.schemeTable;
        }
    }

    /// <summary>
    /// Same caching rule as SchemeTable: each load swaps in a new table, so read this property
    /// again after changing themes.
    /// </summary>
    public System.Collections.Hashtable PanelTable
    {
        get
        {
            return this.panelTable;
        }
    }
}
