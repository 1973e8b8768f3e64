/*
 * Builds a horizontal flow of the owner's item elements inside one inner flow panel and sizes it
 * during layout. RefreshItems fills the inner panel from the owner's Items, and both child-list
 * methods read that same panel. Layout runs only while the element is dirty: it lays out each
 * child to find the widest, works out width and height, sizes the inner panel and this element to
 * match, then clears the dirty flag.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;
using C1.Framework;
using C1.Win.BrataRel;

/// <summary>
/// Arranges the items of an <see cref="InputFlowPanel"/> in a flow.
/// </summary>
internal class FlowPanelElement : LayoutPanelElement
{
    /// <summary>
    /// The component that owns this element.
    /// </summary>
    private readonly InputFlowPanel _owner;

    /// <summary>
    /// Holds the elements of the flow.
    /// </summary>
    private readonly FlowPanel m_;

    internal FlowPanelElement(InputFlowPanel owner) : base(owner)
    {
        _owner = owner;
        // The inner panel gets its own Style instance because Layout writes the scaled
        // ChildSpacing into it.
        m_ = new FlowPanel() { Orientation = System.Windows.Forms.Orientation.Horizontal, Style = new C1.Framework.Style()};
        Children.Add(m_);
    }

    /// <summary>
    /// Returns an <see cref="ElementList"/> object that represents the render element list of the component.
    /// </summary>
    internal ElementList GetChildElements2()
    {
        return m_.Children;
    }

    /// <summary>
    /// Forms a list of elements that are processed by a auxilary visual style for the InputFlowPanel object.
    /// </summary>
    internal override System.Collections.Generic.List<C1.Framework.Element> GetChildElements()
    {
        // Returns a new list, so callers that change it leave the flow panel's children untouched.
        var ss = new System.Collections.Generic.List<C1.Framework.Element>();
        foreach (Element e in m_.Children)
        {
            ss.Add(e);
        }

        return ss;
    }

    internal void RefreshItems()
    {
        // Children are cleared and re-added, so their order follows the owner's Items.
        m_.Children?.Clear();

        foreach (InputComponent component in _owner.Items)
        {
            m_.Children.Add(component.XInputElement);
        }
    }

    /// <include file='..\..\Doc\Overrides.xml' path='Overrides/Layout'/>
    /// 
    public override void Layout(Graphics g)
    {
        if (IsDirty)
        {
            BrataRel inputPanel = _owner.InputPanel;
            InputPanelStyles styles = inputPanel.TooltipElement;
            XInputPanel panel = inputPanel.XInputPanel;

            m_.Style.ChildSpacing = styles.ScaleSize(_owner.ChildSpacing);

            int maxChildWidth = 0;
            // Each child is laid out first so its Width is current before the widest one is
            // picked.
            foreach (Element child in m_.Children)
            {
                child.Layout(g);
                if (child.Width > maxChildWidth)
                {
                    maxChildWidth = child.Width;
                }
            }

            int __width = styles.ApplyZoom(_owner.Width);
            // A width of -1 fills the free client width but never goes below the widest child. For
            // example, a deflated width of 300, Location.X of 20 and a 17-pixel vertical scrollbar
            // give 300 - 20 - 19 = 261; a 280-wide child raises this to 280.
            if (_owner.Width == -1)
            {
                __width = panel.RenderStyle.Deflate(inputPanel.ClientRectangle).Width - Location.X;
                if (panel.ScrollBarVertical.Visible)
                {
                    __width -= panel.ScrollBarVertical.Width + 2;
                }
                if (maxChildWidth > __width)
                {
                    __width = maxChildWidth;
                }
            }

            int __height = styles.ApplyZoom(_owner.Height);
            if (_owner.Height == -1)
            {
                // The panel is laid out here at its current size only to read its natural height.
                m_.Layout(g);
                __height = m_.Height;
                // Only a panel holding a single item is stretched to the free client height.
                if (inputPanel.Items.Count == 1)
                {
                    var __maxHeight = panel.RenderStyle.Deflate(inputPanel.ClientRectangle).Height;
                    if (panel.ScrollBarHorizontal.Visible)
                    {
                        __maxHeight -= panel.ScrollBarHorizontal.Height + 2;
                    }
                    if (__maxHeight > __height)
                    {
                        __height = __maxHeight;
                    }
                }
            }

            m_.SetSize(__width, __height);

            SetSize(__width, __height);
            // The panel is laid out again after SetSize so that child positions use the final
            // width and height.
            m_.Layout(g);
            SetDirty(false);
        }
    }
}
