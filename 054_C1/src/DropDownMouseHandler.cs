/*
 * Clickable inner element of a DropDownElement2. A left mouse button press toggles the owner's
 * drop-down and raises the component's Click only when the drop-down ends up open. When its hot or
 * pressed state changes, it copies the state to the owner's layout element and notifies the owner.
 * Mouse-leave keeps the hot look while a pointer-opened drop-down is open or the owner has focus.
 * For split buttons, it moves the hot state between this handler and the split part.
 */
using System;
using System.Windows.Forms;
using C1.Framework;
using C1.Win.BrataRel;

internal class DropDownMouseHandler : InputComponentPanel
{
    private const int HotFlag = 512;
    private const int PressedFlag = 1024;

    protected DropDownElement2 owner;

    internal DropDownMouseHandler(DropDownElement2 owner) : base(owner.InputComponent)
    {
        this.owner = owner;
    }

    public override void OnMouseEnter(EventArgs e)
    {
        if (owner is SplitButtonItem)
        {
            SplitButtonItem splitButton = (SplitButtonItem)owner;
            ((Element)splitButton.SplitButtonElement).IsHot = false;
            splitButton.UpdateHotState(((DropDownElement2)splitButton).IsDropDownOpen);
        }
        base.OnMouseEnter(e);
    }

    public override void OnMouseLeave(EventArgs e)
    {
        // If a pointer-opened drop-down is open, hot is left unchanged. Otherwise hot is cleared
        // when the owner is not focused. A focused, closed split button instead passes the hot
        // state to its split part.
        if (!owner.IsPointerDriven || !owner.IsDropDownOpen)
        {
            if (!owner.Focused)
            {
                base.IsHot = false;
                return;
            }
            if (owner is SplitButtonItem && !owner.IsDropDownOpen)
            {
                base.IsHot = false;
                ((Element)((SplitButtonItem)owner).SplitButtonElement).IsHot = true;
            }
        }
    }

    public override void OnMouseEnterHover(EventArgs e)
    {
    }

    public override void OnMouseLeaveHover(EventArgs e)
    {
    }

    public override void OnMouseDown(MouseEventArgs e)
    {
        if (e.Button == MouseButtons.Left)
        {
            this.ExecuteAction();
        }
    }

    public override void OnMouseUp(MouseEventArgs e)
    {
    }

    protected override void ExecuteAction()
    {
        if (this.IsClickable())
        {
            owner.ToggleDropDown();
            if (owner.IsDropDownOpen)
            {
                owner.InputComponent.RaiseClick(true);
            }
        }
    }

    protected override void OnStateChanged(Element.ElementFlags oldFlags)
    {
        base.OnStateChanged(oldFlags);
        // A state counts as changed when the current value differs from its bit in the old flags.
        // For example, old flags of 512 (hot only) followed by pressed give bit 1024 = 0 against
        // IsPressed true, so only the pressed branch runs.
        if (base.IsPressed ^ (((int)oldFlags & PressedFlag) == PressedFlag))
        {
            owner.LayoutElement.IsPressed = base.IsPressed;
            owner.OnPressedChanged();
        }
        if (base.IsHot ^ (((int)oldFlags & HotFlag) == HotFlag))
        {
            owner.LayoutElement.IsHot = base.IsHot;
            owner.OnHotChanged();
        }
    }
}
