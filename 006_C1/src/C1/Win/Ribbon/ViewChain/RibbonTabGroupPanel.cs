using C1.Framework;
using C1.Win.Ribbon;

/// <summary>
/// The row of tab headers of one contextual tab group, in the ribbon's tab row beside the
/// ribbon's own tabs; its tabs draw their lines in the group's colour.
/// </summary>
internal class RibbonTabGroupPanel : RowPanel
{
    private readonly XRibbonContextualTabGroup _group;

    internal RibbonTabGroupPanel(XRibbonContextualTabGroup group)
    {
        _group = group;
    }

    /// <summary>Gets the header of the contextual group whose tabs the panel holds.</summary>
    internal XRibbonContextualTabGroup ContextualGroup
    {
        get { return _group; }
    }
}
