/*
 * Holds per-component overrides for font, font padding, fore color and horizontal and vertical
 * alignment, and writes them into framework styles, cloning the top-level style before writing to
 * it. Each setter that changes a value calls OnChanged, which reapplies the owning element's theme
 * and marks it dirty, unless this adapter is a copy made by CreateClone. The font override is
 * zoomed by the input panel's FontZoom in GetZoomedFont, which caches the last zoomed font and its
 * factor; setting Font resets that cache.
 */
using System.Drawing;
using C1.Win.BrataRel;

internal class InputStyleAdapter
{
    private InputComponent owner;
    private Font font;
    private InputContentAlignment horizontalAlignment;
    private InputContentAlignment verticalAlignment;
    private bool fontPadding;
    /// <summary>
    /// Cache of the last zoomed font; it is only valid while zoomedFactor equals the panel's
    /// current FontZoom.
    /// </summary>
    private Font zoomedFont;
    /// <summary>
    /// Zoom factor the cached font was built for; 0 marks the cache as stale after a font change.
    /// </summary>
    private float zoomedFactor;
    /// <summary>
    /// True on copies made by CreateClone, which keeps OnChanged from touching the owner.
    /// </summary>
    private bool isClone;
    /// <summary>
    /// Color.Empty means there is no fore color override.
    /// </summary>
    private Color foreColor = Color.Empty;

    internal InputStyleAdapter(InputComponent inputComponent)
    {
        this.owner = inputComponent;
    }

    internal Font Font
    {
        get
        {
            return this.font;
        }

        set
        {
            // Only a different instance counts as a change, so setting the same Font object again
            // does nothing; resetting zoomedFactor makes the next GetZoomedFont rebuild from the
            // new font.
            if (object.ReferenceEquals(value, this.Font) == false)
            {
                this.font = value;
                this.zoomedFactor = 0;
                this.OnChanged();
            }
        }
    }

    internal bool FontPadding
    {
        get
        {
            return this.fontPadding;
        }

        set
        {
            if (value != this.FontPadding)
            {
                this.fontPadding = value;
                this.OnChanged();
            }
        }
    }

    internal Color ForeColor
    {
        get
        {
            return this.foreColor;
        }

        set
        {
            if (value != this.ForeColor)
            {
                this.foreColor = value;
                this.OnChanged();
            }
        }
    }

    internal InputContentAlignment HorizontalAlignment
    {
        get
        {
            return this.horizontalAlignment;
        }

        set
        {
            if (value != this.HorizontalAlignment)
            {
                this.horizontalAlignment = value;
                this.OnChanged();
            }
        }
    }

    internal InputContentAlignment VerticalAlignment
    {
        get
        {
            return this.verticalAlignment;
        }

        set
        {
            if (value != this.VerticalAlignment)
            {
                this.verticalAlignment = value;
                this.OnChanged();
            }
        }
    }

    internal C1.Framework.Style ApplyElementStyle(XInputElement element, C1.Framework.Style style)
    {
        style = style.Clone();
        System.Windows.Forms.Padding padding = element.InputComponent.Padding;
        // The component's Padding always replaces the style padding, copied side by side from the
        // WinForms Padding into a Thickness.
        style.Padding = new C1.Framework.Thickness(padding.Left, padding.Top, padding.Right, padding.Bottom);
        if (this.HorizontalAlignment != InputContentAlignment.NotSet)
        {
            // NotSet leaves the style's alignment as it is; any other value is cast through byte,
            // so the enum's numeric value is reused as the Alignment value.
            style.HorizontalAlignment = (C1.Framework.Alignment)(byte)this.HorizontalAlignment;
        }

        if (this.VerticalAlignment != InputContentAlignment.NotSet)
        {
            style.VerticalAlignment = (C1.Framework.Alignment)(byte)this.VerticalAlignment;
        }

        return style;
    }

    internal C1.Framework.Style ApplyFontOverrides(C1.Framework.Style style, bool clone)
    {
        // cloned records whether style is already a private copy, so at most one clone is made;
        // with clone false and no overrides, the same instance is returned.
        bool cloned = false;
        if (clone)
        {
            style = style.Clone();
            cloned = true;
        }

        if (this.Font != null)
        {
            if (cloned == false)
            {
                style = style.Clone();
                cloned = true;
            }

            style.Font = this.GetZoomedFont();
        }

        if (this.FontPadding)
        {
            if (cloned == false)
            {
                style = style.Clone();
                cloned = true;
            }

            style.FontPadding = true;
        }

        return style;
    }

    internal Color ResolveForeColor(Color color)
    {
        // An empty override passes the given color through unchanged; otherwise the override wins.
        if (this.ForeColor.IsEmpty)
        {
            return color;
        }

        return this.ForeColor;
    }

    internal C1.Framework.Style ApplyToAllStates(C1.Framework.Style style)
    {
        // The top-level style is cloned, then the same overrides go to it and to its Hot, Pressed,
        // HotPressed and Disabled states; ApplyToState skips any state that is null.
        style = style.Clone();
        this.ApplyToState(style);
        this.ApplyToState(style.Hot);
        this.ApplyToState(style.Pressed);
        this.ApplyToState(style.HotPressed);
        this.ApplyToState(style.Disabled);
        return style;
    }

    private void ApplyToState(C1.Framework.Style style)
    {
        if ((object)style != null)
        {
            if (this.Font != null)
            {
                style.Font = this.GetZoomedFont();
            }

            if (this.ForeColor.IsEmpty == false)
            {
                style.ForeColor = this.ForeColor;
            }

            if (this.FontPadding)
            {
                style.FontPadding = true;
            }

            if (this.HorizontalAlignment != InputContentAlignment.NotSet)
            {
                style.HorizontalAlignment = (C1.Framework.Alignment)(byte)this.HorizontalAlignment;
            }

            if (this.VerticalAlignment != InputContentAlignment.NotSet)
            {
                style.VerticalAlignment = (C1.Framework.Alignment)(byte)this.VerticalAlignment;
            }
        }
    }

    internal C1.Framework.Style GetTextStyle(StyleHost.StyleSet styleSet, XInputElement element, bool outer)
    {
        // outer selects the OuterText style; otherwise InnerText is used.
        C1.Framework.Style style = outer ? styleSet[CoreStyles.OuterText] : styleSet[CoreStyles.InnerText];
        style = style.Clone();
        if (this.Font != null)
        {
            Font zoomed = this.GetZoomedFont();
            style.Font = zoomed;
            // The Disabled sub-style also receives the font and the font padding, but keeps its
            // own fore color.
            if ((object)style.Disabled != null)
            {
                style.Disabled.Font = zoomed;
            }
        }

        if (this.FontPadding)
        {
            style.FontPadding = true;
            if ((object)style.Disabled != null)
            {
                style.Disabled.FontPadding = true;
            }
        }

        // Fore color precedence: this adapter's ForeColor first, then the input panel's ForeColor
        // if it is set, else the style's own color.
        if (this.ForeColor.IsEmpty == false)
        {
            style.ForeColor = this.ForeColor;
        }
        else
        {
            BrataRel panel = element.InputComponent.InputPanel;
            if ((object)panel != null)
            {
                if (panel.ForeColor.IsEmpty == false)
                {
                    style.ForeColor = panel.ForeColor;
                }
            }
        }

        return style;
    }

    internal InputStyleAdapter CreateClone()
    {
        // MemberwiseClone copies every field, so the clone shares the owner and the font objects;
        // isClone stops its setters from reapplying the owner's theme.
        InputStyleAdapter clone = (InputStyleAdapter)this.MemberwiseClone();
        clone.isClone = true;
        return clone;
    }

    private Font GetZoomedFont()
    {
        // Without an input panel, the unzoomed font is returned.
        Font zoomed = this.font;
        BrataRel panel = this.owner.InputPanel;
        if ((object)panel != null)
        {
            float zoom = panel.FontZoom;
            // A cache hit returns the stored font. Otherwise a zoom that differs from 1 by more
            // than 0.00001 builds a new font with its size rounded to three decimals: for example,
            // 9 pt at a zoom of 1.3333 gives 11.9997, which rounds to 12. A zoom of about 1
            // returns the base font and leaves the cache as it is.
            if (this.zoomedFactor == zoom)
            {
                zoomed = this.zoomedFont;
            }
            else if (System.Math.Abs(zoom - 1F) > 0.00001F)
            {
                float size = (float)(System.Math.Round((zoomed.Size * zoom) * 1000D) / 1000D);
                zoomed = new Font(zoomed.FontFamily, size, zoomed.Style, zoomed.Unit, zoomed.GdiCharSet, zoomed.GdiVerticalFont);
                this.zoomedFont = zoomed;
                this.zoomedFactor = zoom;
            }
        }

        return zoomed;
    }

    private void OnChanged()
    {
        // Clones skip this step; for the original adapter, the owner element's theme is reapplied
        // first and then the element is marked dirty.
        if (this.isClone == false)
        {
            this.owner.XInputElement.ReapplyTheme();
            ((C1.Framework.Element)this.owner.XInputElement).SetDirty();
        }
    }
}
