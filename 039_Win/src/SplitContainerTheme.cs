/*
 * A theme holding the split container's default style for each `ScStyles` element, along with
 * static colors and images. The static constructor picks PNG resources whose names end with a part
 * name plus the `ScUtil.DpiMode` name, so the loaded images match the display scale, and then
 * creates the shared `Instance`. Each instance fills an array of styles indexed by enum value; the
 * indexer reads and replaces entries in it.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Security.Permissions;
using System.Reflection;
using Size = System.Drawing.Size;

using C1.Framework;
using C1.Win.C1SplitContainer;
using C1.Util.Win;


internal class SplitContainerTheme : Theme
{
    internal static readonly SplitContainerTheme Instance;
    internal static readonly Image CloseButtonImage;
    internal static readonly Image HorizontalHandleLargeImage;
    internal static readonly Image HorizontalHandleSmallImage;
    internal static readonly Image VerticalHandleLargeImage;
    internal static readonly Image VerticalHandleSmallImage;
    internal static readonly Color FrameColor;
    internal static readonly Color BackgroundColor;
    internal static readonly Color ShadowColor;
    internal static readonly Color PanelBorderColor;
    internal static readonly Color BlackColor;

    /// <summary>
    /// One slot per `ScStyles` value, addressed by the enum's integer value.
    /// </summary>
    private Style[] styles;
    // initialize theme parts
    static SplitContainerTheme()
    {
        FrameColor = Color.FromArgb(255, 160, 160, 180);
        BackgroundColor = Color.FromArgb(255, 248, 248, 255);
        ShadowColor = Color.FromArgb(255, 133, 133, 150);
        PanelBorderColor = Color.FromArgb(255, 160, 160, 180);
        BlackColor = Color.FromArgb(255, 0, 0, 0);
        Assembly asm = Assembly.GetExecutingAssembly();
        string[] resNames = asm.GetManifestResourceNames();
        // For `DpiMode.Dpi144`, the close button suffix becomes ".CloseBtnDpi144.png"; any part
        // without a matching resource leaves its image null.
        var searchSuffix = ScUtil.DpiMode.ToString();
        var searchSuffixCloseBtn = ".CloseBtn" + searchSuffix + ".png";
        var searchSuffixHCL = ".HCLarge" + searchSuffix + ".png";
        var searchSuffixHCS = ".HCSmall" + searchSuffix + ".png";
        var searchSuffixVCL = ".VCLarge" + searchSuffix + ".png";
        var searchSuffixVCS = ".VCSmall" + searchSuffix + ".png";
        // Each resource name is tested against the suffixes in order, and a match loads a bitmap
        // from the manifest stream. If several names share a suffix, the last one wins.
        for (int i = 0; i < resNames.Length; i++)
        {
            string resName = resNames[i];
            // base theme images
            if (resName.EndsWith(searchSuffixCloseBtn))
                CloseButtonImage = new Bitmap(asm.GetManifestResourceStream(resName));
            else if (resName.EndsWith(searchSuffixHCL))
                HorizontalHandleLargeImage = new Bitmap(asm.GetManifestResourceStream(resName));
            else if (resName.EndsWith(searchSuffixHCS))
                HorizontalHandleSmallImage = new Bitmap(asm.GetManifestResourceStream(resName));
            else if (resName.EndsWith(searchSuffixVCL))
                VerticalHandleLargeImage = new Bitmap(asm.GetManifestResourceStream(resName));
            else if (resName.EndsWith(searchSuffixVCS))
                VerticalHandleSmallImage = new Bitmap(asm.GetManifestResourceStream(resName));
        }
        // Created last, after all static colors and images have been assigned.
        Instance = new SplitContainerTheme();
    }
    // initialize style by style theme data
    public SplitContainerTheme()
    {
        // Indexing by cast works only while the enum values run from 0 to count − 1.
        styles = new Style[Enum.GetNames(typeof(ScStyles)).Length];
        // These two brushes are shared by the disabled variants set below.
        Brush disabledForeBrush = new SolidBrush(
            Color.FromArgb(122, 134, 153));
        Brush disabledBackBrush = new SolidBrush(
            Color.FromArgb(193, 193, 193));

        Style style;
        // prepare ScStyles.CollapsingArea style defaults
        style = new Style();
        style.HorizontalAlignment = Alignment.Center;
        style.VerticalAlignment = Alignment.Center;
        this[ScStyles.CollapsingArea] = style;
        
        // prepare ScStyles.CollapsingHandle style defaults
        style = new Style();
        style.BackImageAlignment = ImageAlignment.MiddleCenter;
        style.BackImageScaling = ImageScaling.None;
        style.Cursor = Cursors.Hand;
        this[ScStyles.CollapsingHandle] = style;

        // prepare ScStyles.FixedLine style defaults
        style = new Style();
        this[ScStyles.FixedLine] = style;

        // prepare ScStyles.OuterPanel style defaults
        style = new Style();
        this[ScStyles.OuterPanel] = style;

        // prepare ScStyles.PanelHeader style defaults
        style = new Style();
        style.VerticalAlignment = Alignment.Center;
        style.HorizontalAlignment = Alignment.Near;
        this[ScStyles.PanelHeader] = style;

        // prepare ScStyles.PanelHeaderText style defaults
        style = new Style();
        style.VerticalAlignment = Alignment.Match;
        style.HorizontalAlignment = Alignment.Match;
        style.MarginAlignment = Alignment.Center;
        style.HotkeyPrefix = System.Drawing.Text.HotkeyPrefix.None;
        style.WordWrap = false;
        // The disabled variant is cloned after the settings above, so it keeps them and differs
        // only in its fore brush.
        style.Disabled = style.Clone();
        style.Disabled.ForeBrush = disabledForeBrush;
        this[ScStyles.PanelHeaderText] = style;

        // prepare ScStyles.PanelHost style defaults
        style = new Style();
        this[ScStyles.PanelHost] = style;


        // prepare ScStyles.PanelTextCell style defaults
        style = new Style();
        style.HorizontalAlignment = Alignment.Center;
        style.VerticalAlignment = Alignment.Center;
        this[ScStyles.PanelTextCell] = style;

        // prepare ScStyles.CloseButtonCell style defaults
        style = new Style();
        style.VerticalAlignment = Alignment.Center;
        this[ScStyles.CloseButtonCell] = style;

        // prepare ScStyles.CloseButton style defaults
        style = new Style();
        style.BackImage = null;
        style.BackImageAlignment = ImageAlignment.MiddleCenter;
        style.BackImageScaling = ImageScaling.None;
        this[ScStyles.CloseButton] = style;
        // The style object is already stored, so attaching Hot and Pressed afterwards still
        // affects the stored entry; both start as exact copies.
        style.Hot = style.Clone();
        style.Pressed = style.Clone();

        // prepare ScStyles.Splitter style defaults
        style = new Style();
        this[ScStyles.Splitter] = style;

        // change style for disabled state
        style.Disabled = style.Clone();
        style.Disabled.BackBrush = disabledBackBrush;

        // prepare ScStyles.ViewPanel style defaults
        style = new Style();
        style.HorizontalAlignment = Alignment.Stretch;
        style.VerticalAlignment = Alignment.Stretch;
        this[ScStyles.ViewPanel] = style;
    }

    internal Style this[ScStyles styleElement]
    {
        get
        {
            return styles[(int)styleElement];
        }
        set
        {
            styles[(int)styleElement] = value;
        }
    }

    protected override string ComponentType
    {
        // The component type name this theme reports to the base `Theme`.
        get { return "C1SplitContainer"; }
    }
}
