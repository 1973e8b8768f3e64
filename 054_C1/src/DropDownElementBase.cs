/*
 * Base for drop-down content panels: it keeps the owning drop-down element, exposes that element's
 * active input style and mode flag, and runs popup release and styling over whatever a subclass
 * returns from GetElements. Every item in that list must be an XInputElement, because each loop
 * casts it.
 */
using C1.Framework;
using C1.Win.BrataRel;

internal abstract class DropDownElementBase : ColumnPanel
{
    private DropDownElement2 owner;

    internal abstract ElementList GetElements();

    internal DropDownElementBase(DropDownElement2 owner)
    {
        this.owner = owner;
    }

    internal virtual void ReleaseResources()
    {
        ElementList elements = this.GetElements();
        for (int index = 0; index < elements.Count; index++)
        {
            XInputElement element = (XInputElement)elements[index];
            element.ReleasePopup();
        }
    }

    internal DropDownElement2 OwnerControl
    {
        get
        {
            return this.owner;
        }
    }

    internal InputStyle InputStyle
    {
        get
        {
            return this.owner.ActiveInputStyle;
        }
    }

    internal bool IsDropDownMode
    {
        get
        {
            return this.owner.IsPanelFocusBorderEnabled;
        }
    }

    internal void ApplyCurrentStyle()
    {
        // The style source depends on the input panel's IsStyleApplied flag: TooltipElement when
        // it is set, PointerState otherwise. The matching ApplyStyles overload is picked by the
        // static type of that value.
        BrataRel panel = this.owner.InputComponent.InputPanel;
        if (panel.IsStyleApplied)
        {
            this.ApplyStyles(panel.TooltipElement);
            return;
        }

        this.ApplyStyles(panel.PointerState);
    }

    internal virtual void ApplyStyles(InputPanelStyles styles)
    {
        ElementList elements = this.GetElements();
        for (int index = 0; index < elements.Count; index++)
        {
            XInputElement element = (XInputElement)elements[index];
            element.ApplyStyles(styles);
        }

        // After every item is styled, the popup's rounded corners are set from the DropDownCorners
        // constant of the input style.
        this.OwnerControl.Popup.RoundedCorners = (Corners)styles.InputStyle.ConstSet[StyleConst.DropDownCorners];
    }

    internal virtual void ApplyStyles(StyleHost.StyleSet styleSet)
    {
        ElementList elements = this.GetElements();
        for (int index = 0; index < elements.Count; index++)
        {
            XInputElement element = (XInputElement)elements[index];
            element.ApplyStyles(styleSet);
        }
    }
}
