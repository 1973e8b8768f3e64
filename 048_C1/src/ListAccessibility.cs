/*
 * Exposes the list control to accessibility clients as a root object whose children are the
 * control's splits, each wrapped in a new ViewAccessibility on every request rather than cached.
 * Child lookup, hit testing, focus and first/last navigation all go through the control's Splits
 * collection and Layout. Each returned pane object carries this root as its parent. Hit testing
 * takes screen coordinates, finds the pane under the point, and passes the same screen coordinates
 * to that pane's own HitTest.
 */
using System.Drawing;
using System.Windows.Forms;

using C1.Win.CybeLor;
using ListBase = C1.Win.CybeLor.ListBase;

internal class ListAccessibility : Control.ControlAccessibleObject
{
    public ListAccessibility(CybeLor owner)
        :
        base(owner)
    {
    }

    internal CybeLor List
    {
        get { return base.Owner as CybeLor; }
    }

    public override int GetChildCount()
    {
        return List.Splits.Count;
    }

    public override AccessibleObject GetChild(int index)
    {
        // Only negative indexes are rejected here; an index at or past Splits.Count goes straight
        // to the Splits indexer.
        if (index < 0)
            return null;

        ListBase.View v = List.Splits[index];

        return new ViewAccessibility(this, v); 
    }

    public override AccessibleObject HitTest(int x, int y)
    {
        Point pt = new Point(x, y);
        pt = List.PointToClient(pt);

        ListBase.View v = List.Layout.ViewAtPoint(pt);
        
        if (v != null)
        {
            ViewAccessibility obj = new ViewAccessibility(this, v);
            return obj.HitTest(x, y);
        }

        return base.HitTest(x, y);
    }

    public override AccessibleObject GetFocused()
    {
        if (List.Focused)
        {
            ListBase.View v = List.Layout.FocusedView;
            if (v != null)
                return new ViewAccessibility(this, v);
        }

        return null;
    }

    public override AccessibleObject GetSelected()
    {
        // Selection is reported as the focused pane, so this is null whenever the control lacks
        // focus.
        return GetFocused();
    }

    public override AccessibleObject Navigate(AccessibleNavigation navigationDirection)
    {
        // With no splits, every direction gives null, and only FirstChild and LastChild are
        // answered at all.
        if (List.Splits.Count > 0)
        {
            switch (navigationDirection)
            {
                case AccessibleNavigation.FirstChild:
                    return new ViewAccessibility(this, List.Splits[0]);

                case AccessibleNavigation.LastChild:
                    return new ViewAccessibility(this, List.Splits[List.Splits.Count - 1]);
            }
        }

        return null;
    }
}
