/*
 * Draws a ribbon group's caption label: the full caption when the group's ShowCaption is true,
 * otherwise the caption cut down with a trailing ellipsis until it fits the element's width. In
 * the cut-down case the caption, without accelerator markers, is offered as tooltip text. Mouse
 * presses and releases go to the owning group.
 */
using System.Drawing;
using System.Text;
using System.Windows.Forms;

using C1.Framework;
using C1.Win.Ribbon;

internal class GroupLabelElement : TextElement, IToolTipElement
{
    private XRibbonGroup _xgroup;
    /// <summary>
    /// Set during rendering, so the tooltip reflects the most recent paint.
    /// </summary>
    private bool _trimmed;
    internal GroupLabelElement(XRibbonGroup xgroup)
    {
        this._xgroup = xgroup;
        HitTestable = true;
    }

    string IToolTipElement.ToolTipText
    {
        get
        {
            if (_trimmed)
            {
                return UiHelpers.RemoveAccelerators(_xgroup.Text);
            }
            return string.Empty;
        }
    }

    public override void RenderContent(Graphics g, Rectangle rect)
    {
        _trimmed = false;
        if (_xgroup.ShowCaption)
        {
            base.RenderContent(g, rect);
            return;
        }
        string s = _xgroup.Text;
        Style rs = RenderStyle;
        StringBuilder sb = new StringBuilder(s);
        int len = s.Length;
        bool cont = false;
        // Each pass measures the single-line text with style insets and, if it is too wide, drops
        // a character and turns the new last one into an ellipsis; it stops once the text fits or
        // one character is left.
        while (len > 1 && !cont)
        {
            cont = true;
            // Determine the content rectangle assuming single line text
            Rectangle cr = Rectangle.Empty;
            cr.Size = Measure(rs, g, s, -1);
            cr = rs.Inflate(cr);

            if (cr.Width > Width)
            {
                len--;
                _trimmed = true;
                // If the text ends with an uneven number of &-characters, remove one additional character
                bool evenAmp = true;
                // Example: "Ta&bc" cuts to length 4, finds one & at index 2, cuts to 3 and renders
                // "Ta…" rather than "Ta&…".
                int pos = len - 2;
                while (pos >= 0 && sb[pos] == '&')
                {
                    pos--;
                    evenAmp = !evenAmp;
                }
                if (!evenAmp)
                {
                    len--;
                }
                sb.Length = len;
                sb[len - 1] = '…';
                s = sb.ToString();
                cont = false;
            }
        }
        base.RenderContent(rs, g, s, rect);
    }

    public override void OnMouseDown(MouseEventArgs e)
    {
        _xgroup.OnMouseDown(e);
    }

    public override void OnMouseUp(MouseEventArgs e)
    {
        _xgroup.OnMouseUp(e);
    }
}
