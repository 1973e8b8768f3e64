using System.Drawing;
using System.Windows.Forms;
using C1.Framework;
using C1.Win.Ribbon;

/// <summary>
/// The strip of the title bar above the tabs: a leading spacer (widened so the contextual groups'
/// headers line up over their tabs) and the element the tabs' position is measured from.
/// </summary>
internal class ActiveTab : XRibbonElement
{
    internal ActiveTab(MellaRa owner)
        : base(owner)
    {
        Orientation = Orientation.Horizontal;
        LeadingSpacer = new Element();
        TabsElement = new Element();
        Children.Add(LeadingSpacer);
        Children.Add(TabsElement);
    }

    /// <summary>The space before the tabs' part of the strip.</summary>
    internal Element LeadingSpacer { get; private set; }

    /// <summary>The part of the strip above the tabs.</summary>
    internal Element TabsElement { get; private set; }
}

/// <summary>The row the ribbon's tabs sit in (the first child of the tab headers).</summary>
internal class RibbonTabHost : RowPanel
{
}

/// <summary>
/// The tab headers: the row of the tabs (<see cref="MainTabPanel"/>), followed by the rows of the
/// contextual tab groups (<see cref="RibbonTabGroupPanel"/>).
/// </summary>
internal class IsMaximized : RowPanel
{
    private readonly MellaRa _ribbon;

    internal IsMaximized(MellaRa ribbon)
    {
        _ribbon = ribbon;
        MainTabPanel = new RibbonTabHost();
        Children.Add(MainTabPanel);
    }

    internal RibbonTabHost MainTabPanel { get; private set; }

    /// <summary>Whether the tab headers are shown.</summary>
    internal bool IsVisible
    {
        get { return Visible && !_ribbon.HideTabHeaderRow; }
    }

    /// <summary>Styles the tabs of every row.</summary>
    internal void ApplyStyle(XStyleSet styles)
    {
        foreach (Element row in Children)
        {
            foreach (Element e in row.Children)
            {
                C1.Win.Ribbon.XRibbonTab tab = e as C1.Win.Ribbon.XRibbonTab;
                if (tab != null)
                    tab.ApplyStyles(styles, null);
            }
        }
    }
}

/// <summary>The scrolling area the tab headers sit in, with buttons when they don't fit.</summary>
internal class BorderStyle2 : ScrollableStackPanel
{
    internal BorderStyle2(IsMaximized tabHeaders, MellaRa ribbon)
    {
        Orientation = Orientation.Horizontal;
        ContentElement = tabHeaders;
    }

    internal void ScrollToStart()
    {
        ScrollablePanel.ScrollPosition = Point.Empty;
    }

    /// <summary>Scrolls the given tab (if any) into view.</summary>
    internal void EnsureTabVisible(C1.Win.Ribbon.XRibbonTab tab)
    {
        if (tab != null && tab.Visible)
            ScrollablePanel.ScrollIntoView(tab);
    }

    internal void ApplyStyle(XStyleSet styles)
    {
        Style = styles[XRibbonStyles.TabScrollableArea];
    }
}

/// <summary>The area at the right of the tab row (the form's own buttons when the ribbon is its title bar).</summary>
internal class LeftQatSpacer : XRibbonElement
{
    internal LeftQatSpacer(MellaRa owner)
        : base(owner)
    {
        Orientation = Orientation.Horizontal;
    }

    /// <summary>Whether the area is shown and holds anything.</summary>
    internal bool IsVisible
    {
        get { return Visible && Children.Count > 0; }
    }
}
