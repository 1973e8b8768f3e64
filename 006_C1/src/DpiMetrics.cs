/*
 * Computes the ribbon window's frame and layout metrics for a given DPI. The constructor seeds the
 * frame border width from system metrics at system DPI. UpdateMetrics then recomputes that border
 * and fills every margin and item size from one of four sets: classic (visual styles off),
 * standard (pre-Vista), non-composited, or composited. Each size goes through the owner's
 * LogicalToDeviceUnits, so the owner must already use the target DPI when UpdateMetrics runs.
 * Values stay as last computed until the next call.
 */
using System.Windows.Forms;
using System.Windows.Forms.VisualStyles;

using C1.Util.Win;
using C1.Win.Ribbon;
using C1.Win.Util;

internal class DpiMetrics
{
    #region Fields

    /// <summary>
    /// GetSystemMetrics indices for the sizing frame width and the extra padded border width.
    /// </summary>
    const int SM_CXSIZEFRAME = 32;
    const int SM_CXPADDEDBORDER = 92;

    private readonly ISupportDpi _owner;

    #endregion

    #region Ctor

    public DpiMetrics(ISupportDpi owner)
    {
        // Dpi starts at the system DPI. UpdateMetrics never writes it, so callers keep it in step
        // themselves.
        Dpi = DpiHelper.SystemDpi;
        _owner = owner;
        int frame = Win32.GetSystemMetrics(SM_CXSIZEFRAME);
        int padding = Win32.GetSystemMetrics(SM_CXPADDEDBORDER);
        // The border is the sizing frame plus the padding, e.g. 4 + 4 = 8. A non-zero padding is
        // what HasPaddedBorder records.
        FrameBorderWidth = frame + padding;
        HasPaddedBorder = padding > 0;
    }

    #endregion

    #region Properties

    public int FrameBorderWidth { get; private set; }

    public bool HasPaddedBorder { get; private set; }

    public int TopMargin { get; private set; }

    public int LeftMargin { get; private set; }

    public int RightMargin { get; private set; }

    public int BottomMargin { get; private set; }

    public int ItemWidth { get; private set; }

    public int ItemHeight { get; private set; }

    public int GroupSpacing { get; private set; }

    public int IconSpacing { get; private set; }

    public int SeparatorWidth { get; private set; }

    public int TextMargin { get; private set; }

    public int ArrowMargin { get; private set; }

    public int ArrowOffset { get; private set; }

    public int MenuWidth { get; private set; }

    #endregion

    public void UpdateMetrics(int dpi, bool legacyComposition)
    {
        // Per-DPI system metrics are queried only on Windows 10 RS1 or later. Elsewhere the border
        // keeps its constructor or previous value.
        if (UiHelpers.IsWin10Rs1OrLater)
        {
            int frame = Win32.GetSystemMetricsForDpi(SM_CXSIZEFRAME, (uint)dpi);
            int padding = Win32.GetSystemMetricsForDpi(SM_CXPADDEDBORDER, (uint)dpi);
            FrameBorderWidth = frame + padding;
            HasPaddedBorder = padding > 0;
        }

        // Classic look: fixed scaled sizes, then return early, so none of the later branches run.
        if (!VisualStyleInformation.IsEnabledByUser)
        { // classic
            TopMargin = _owner.LogicalToDeviceUnits(24);
            LeftMargin = _owner.LogicalToDeviceUnits(4);
            RightMargin = _owner.LogicalToDeviceUnits(2);
            BottomMargin = _owner.LogicalToDeviceUnits(4);
            ItemWidth = _owner.LogicalToDeviceUnits(18);
            ItemHeight = _owner.LogicalToDeviceUnits(18);
            GroupSpacing = _owner.LogicalToDeviceUnits(4);
            IconSpacing = _owner.LogicalToDeviceUnits(4);
            SeparatorWidth = _owner.LogicalToDeviceUnits(5);
            TextMargin = _owner.LogicalToDeviceUnits(5);
            ArrowMargin = _owner.LogicalToDeviceUnits(5);
            ArrowOffset = _owner.LogicalToDeviceUnits(5);
            MenuWidth = _owner.LogicalToDeviceUnits(16);
            return;
        }

        if (!UiHelpers.IsVistaOrLater)
        { // standard
            TopMargin = _owner.LogicalToDeviceUnits(30);
            LeftMargin = _owner.LogicalToDeviceUnits(4);
            RightMargin = _owner.LogicalToDeviceUnits(2);
            BottomMargin = _owner.LogicalToDeviceUnits(4);
            ItemWidth = _owner.LogicalToDeviceUnits(25);
            ItemHeight = _owner.LogicalToDeviceUnits(25);
            GroupSpacing = _owner.LogicalToDeviceUnits(4);
            IconSpacing = _owner.LogicalToDeviceUnits(3);
            SeparatorWidth = _owner.LogicalToDeviceUnits(5);
            TextMargin = _owner.LogicalToDeviceUnits(8);
            ArrowMargin = _owner.LogicalToDeviceUnits(5);
            ArrowOffset = _owner.LogicalToDeviceUnits(3);
            MenuWidth = _owner.LogicalToDeviceUnits(22);
            return;
        }

        // Any of these forces the non-composited set: the legacy flag, DWM composition being off,
        // or visual styles not covering both client and non-client areas. The same test picks the
        // composited mode in RibbonRegions.TrySetTheme.
        if (legacyComposition || !Win32.DwmIsCompositionEnabled() ||
            (Application.VisualStyleState & VisualStyleState.ClientAndNonClientAreasEnabled) != VisualStyleState.ClientAndNonClientAreasEnabled)
        { // non-composited
            TopMargin = _owner.LogicalToDeviceUnits(27);
            LeftMargin = _owner.LogicalToDeviceUnits(4);
            RightMargin = _owner.LogicalToDeviceUnits(2);
            BottomMargin = _owner.LogicalToDeviceUnits(4);
            ItemWidth = _owner.LogicalToDeviceUnits(35);
            ItemHeight = _owner.LogicalToDeviceUnits(21);
            GroupSpacing = _owner.LogicalToDeviceUnits(4);
            IconSpacing = _owner.LogicalToDeviceUnits(4);
            SeparatorWidth = _owner.LogicalToDeviceUnits(5);
            TextMargin = _owner.LogicalToDeviceUnits(7);
            ArrowMargin = _owner.LogicalToDeviceUnits(5);
            ArrowOffset = _owner.LogicalToDeviceUnits(3);
            MenuWidth = _owner.LogicalToDeviceUnits(22);
            return;
        }

        // composited
        int captionHeight;
        // The caption height depends on the Windows version; it is checked newest first so that a
        // later version wins.
        if (UiHelpers.IsWin8OrLater)
            captionHeight = _owner.LogicalToDeviceUnits(23);
        else if (UiHelpers.IsWin7OrLater)
            captionHeight = _owner.LogicalToDeviceUnits(22);
        else
            captionHeight = _owner.LogicalToDeviceUnits(20);

        // Composited margins follow the real frame border. With a caption of 23 and a border of 8,
        // TopMargin is 31, RightMargin and BottomMargin are 8, and LeftMargin is 0.
        TopMargin = captionHeight + FrameBorderWidth;
        LeftMargin = 0;
        RightMargin = FrameBorderWidth;
        BottomMargin = FrameBorderWidth;
        ItemWidth = _owner.LogicalToDeviceUnits(25);
        ItemHeight = _owner.LogicalToDeviceUnits(23);
        GroupSpacing = _owner.LogicalToDeviceUnits(8);
        IconSpacing = _owner.LogicalToDeviceUnits(4);
        SeparatorWidth = _owner.LogicalToDeviceUnits(5);
        TextMargin = _owner.LogicalToDeviceUnits(8);
        ArrowMargin = _owner.LogicalToDeviceUnits(5);
        ArrowOffset = _owner.LogicalToDeviceUnits(3);
        // Only in this branch does the menu width also include the frame border, e.g. 14 + 8 = 22.
        MenuWidth = _owner.LogicalToDeviceUnits(14) + FrameBorderWidth;
    }

    public int Dpi { get; set; }
}
