using System.Collections;
using System.Windows.Forms;
using C1.Framework;

/// <summary>
/// The accessibility object of a control that shows ribbon elements: its children are the outermost accessible
/// elements of its element tree (the parent <see cref="FloatieAccessibleObject"/> reports for them).
/// </summary>
internal class FloatieAccessibleHost : Control.ControlAccessibleObject
{
    private readonly XView _view;

    internal FloatieAccessibleHost(XView view)
        : base(view)
    {
        _view = view;
    }

    /// <summary>
    /// The outermost accessible elements, in order; toolbar and collapsible groups are looked through, as
    /// <see cref="FloatieAccessibleObject.Parent"/> skips them.
    /// </summary>
    internal ArrayList GetChildAccessibles()
    {
        ArrayList items = new ArrayList();
        if (_view.Element != null)
            Collect(_view.Element, items);
        return items;
    }

    private static void Collect(Element element, ArrayList items)
    {
        foreach (Element child in element.Children)
        {
            IAccessibleItem item = child as IAccessibleItem;
            if (item != null && !(item is ToolBarGroup) && !(item is CollapsibleGroup))
                items.Add(item);
            else
                Collect(child, items);
        }
    }

    public override int GetChildCount()
    {
        return GetChildAccessibles().Count;
    }

    public override AccessibleObject GetChild(int index)
    {
        ArrayList items = GetChildAccessibles();
        return index >= 0 && index < items.Count ? ((IAccessibleItem)items[index]).AccessibilityObject : null;
    }
}

namespace C1.Win.Ribbon
{
    public abstract partial class RibbonControl
    {
        /// <summary>The control's accessible children are the accessible elements of its items.</summary>
        protected override AccessibleObject CreateAccessibilityInstance()
        {
            return new FloatieAccessibleHost(this);
        }
    }
}
