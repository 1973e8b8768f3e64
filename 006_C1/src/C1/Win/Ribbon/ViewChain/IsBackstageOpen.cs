using System.Windows.Forms;
using C1.Framework;
using C1.Win.Ribbon;

/// <summary>
/// A tab's page: the area holding the tab's groups (<see cref="ContentArea"/>). In the full view the
/// page shows it; in simplified view it moves into <see cref="SimplifiedPanel"/>, the one-row page.
/// Only the selected tab's page is shown (<see cref="SetActive"/>).
/// </summary>
internal class IsBackstageOpen : DockPanel
{
    private readonly RowPanel _content = new RowPanel();
    private readonly DockPanel _simplified = new DockPanel();
    private bool _fullView;

    internal IsBackstageOpen(XRibbonTab tab)
    {
        Tab = tab;
        IsFullView = true;
    }

    internal XRibbonTab Tab { get; private set; }

    /// <summary>The panel the tab puts its groups in.</summary>
    internal Element ContentArea
    {
        get { return _content; }
    }

    internal Element SimplifiedPanel
    {
        get { return _simplified; }
    }

    /// <summary>Whether the groups are shown in this page (true) or in the simplified page.</summary>
    internal bool IsFullView
    {
        get { return _fullView; }
        set
        {
            if (_fullView == value && _content.Parent != null)
                return;
            _fullView = value;
            if (_content.Parent is DockPanel)
                _content.Parent.Children.Remove(_content);
            (value ? (DockPanel)this : _simplified).AddChild(_content, DockStyle.Fill);
        }
    }

    /// <summary>Styles the page and its simplified page as the tab content's background.</summary>
    internal void ApplyStyle(XStyleSet styleSet)
    {
        Style = styleSet[XRibbonStyles.TabContentBackgroundArea];
        _simplified.Style = Style;
    }

    /// <summary>Shows the page (and its simplified page) for the selected tab, hides it for the others.</summary>
    internal void SetActive(bool active)
    {
        Visible = active;
        _simplified.Visible = active;
    }
}
