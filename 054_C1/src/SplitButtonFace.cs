/*
 * Acts as the main clickable part of a split button, beside its drop-down arrow. It tracks a
 * left-button press, lets the pressed look follow the pointer while the button is held, and on
 * release over itself focuses the owner and runs the owner's click. Every change to its hot or
 * pressed bits is copied onto the owning SplitButtonItem, which then restyles itself.
 */
using System;
using System.Windows.Forms;
using C1.Framework;
using C1.Win.BrataRel;

internal class SplitButtonFace : InputComponentPanel
{
    /// <summary>
    /// Set only by a left press on a clickable face, so OnMouseMove and OnMouseUp ignore drags that
    /// started somewhere else.
    /// </summary>
    private bool _ButtonDown = false;
    private SplitButtonItem _InputSplitButton = null;

    internal SplitButtonFace(SplitButtonItem inputSplitButton)
      : base(inputSplitButton.InputComponent)
    {
        this._InputSplitButton = inputSplitButton;
    }
    internal SplitButtonItem Owner
    {
        get { return this._InputSplitButton; }
    }

    public override void OnMouseLeave(EventArgs e)
    {
        // While the owner has focus the face keeps its hot look after the pointer leaves;
        // otherwise the owner recomputes its own hot state, staying hot if its drop-down is open.
        if (!this._InputSplitButton.Focused)
        {
            base.IsHot = false;
            this._InputSplitButton.UpdateHotState(this._InputSplitButton.IsDropDownOpen);
        }
    }

    public override void OnMouseDown(MouseEventArgs e)
    {
        if (e.Button == MouseButtons.Left && this.IsClickable())
        {
            this._ButtonDown = true;
            this.IsPressed = true;
        }
    }

    public override void OnMouseMove(MouseEventArgs e)
    {
        if (this._ButtonDown)
        {
            // While held, pressed follows IsElementHot, so dragging off un-presses the face and
            // dragging back presses it again.
            this.IsPressed = InputUtil.IsElementHot(this);
        }
    }

    public override void OnMouseUp(MouseEventArgs e)
    {
        if (e.Button == MouseButtons.Left && this._ButtonDown)
        {
            this._ButtonDown = false;
            // A release where the face is not hot cancels the press: pressed is cleared and no
            // action runs.
            if (InputUtil.IsElementHot(this))
            {
                this._InputSplitButton.TryFocus(true);
                this.ExecuteAction();
            }
            this.IsPressed = false;
        }
    }

    protected override void ExecuteAction()
    {
        if (this.IsClickable())
        {
            if (this._InputSplitButton.IsPointerDriven == true || this._InputSplitButton.IsElementFlagSet == false ||
            this._InputSplitButton.Focused == true)
            {
                this.IsPressed = false;
                // Without pointer input, hot is cleared before the click and recomputed afterwards
                // from focus or the pointer, unless the click disposed the input component.
                if (_InputSplitButton.IsPointerDriven == false)
                {
                    this.IsHot = false;
                }
                this._InputSplitButton.OnClick();
                if (_InputSplitButton.IsPointerDriven == false &&
                    this._InputSplitButton.InputComponent.IsDisposed == false)
                {
                    this.IsHot = _InputSplitButton.Focused || InputUtil.IsElementHot(this);
                }
            }
        }
    }

    /// <summary>
    /// flag holds the previous state bits. The owner is updated only for bits that actually
    /// changed, which avoids extra OnHotChanged and OnPressedChanged calls.
    /// </summary>
    protected override void OnStateChanged(ElementFlags flag)
    {
        base.OnStateChanged(flag);
        // Skips mirroring while the owner reference is still null.
        if (this._InputSplitButton != null)
        {
            if (this.IsPressed != ((flag & ElementFlags.Pressed) == ElementFlags.Pressed))
            {
                this._InputSplitButton.IsPressed = this.IsPressed;
                this._InputSplitButton.OnPressedChanged();
            }
            if (this.IsHot != ((flag & ElementFlags.Hot) == ElementFlags.Hot))
            {
                this._InputSplitButton.IsHot = this.IsHot;
                this._InputSplitButton.OnHotChanged();
            }
        }
    }
}
