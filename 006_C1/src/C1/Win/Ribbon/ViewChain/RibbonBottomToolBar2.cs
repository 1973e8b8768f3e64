using System.Windows.Forms;
using C1.Framework;
using C1.Win.Ribbon;

/// <summary>
/// The element of the ribbon's bottom toolbar (the items at the right of the bottom bar, beside the
/// quick access toolbar when that is below the ribbon).
/// </summary>
internal class RibbonBottomToolBar2 : XRibbonElement
{
    internal RibbonBottomToolBar2(IRibbonItem item)
        : base(item)
    {
        Orientation = Orientation.Horizontal;
    }

    public override bool IsDraggable { get { return false; } }

    /// <summary>Whether the toolbar holds any item.</summary>
    internal bool HasItems
    {
        get { return Children.Count > 0; }
    }

    /// <summary>Whether the toolbar is shown: visible and holding items.</summary>
    internal bool IsVisible
    {
        get { return Visible && HasItems; }
    }

    internal override void ApplyStyle2(XStyleSet styleSet)
    {
        Style = styleSet[XCommonStyles.ToolBar];
        base.ApplyStyle2(styleSet);
    }
}
