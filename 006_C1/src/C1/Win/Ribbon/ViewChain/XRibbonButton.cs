using System;
using C1.Framework;

namespace C1.Win.Ribbon
{
    /// <summary>
    /// The element of a <see cref="RibbonButton"/> in the ribbon's view chain: its clickable part
    /// (<see cref="InternalButton"/>: image and label) raises the item's click; the element turns hot with it.
    /// </summary>
    public class XRibbonButton : XRibbonElement
    {
        private readonly ClickPart _button;
        private readonly ImageElement _image = new ImageElement();
        private readonly LabelElement _label;

        /// <summary>The part the keyboard and the mouse light (the clickable part).</summary>
        internal readonly Element _active;

        /// <summary>The clickable part, as the gallery layout names it.</summary>
        internal readonly Element _innerButton;

        internal XRibbonButton(IRibbonItem item)
            : base(item)
        {
            _button = new ClickPart(this);
            _label = new LabelElement(this);
            _image.Visible = false;
            _button.Children.Add(_image);
            _button.Children.Add(_label);
            Children.Add(_button);
            _active = _button;
            _innerButton = _button;
        }

        /// <summary>The clickable part.</summary>
        internal ButtonElement InternalButton
        {
            get { return _button; }
        }

        /// <summary>The clickable part, as a drop-down list names it.</summary>
        internal ButtonElement ButtonElement
        {
            get { return _button; }
        }

        /// <summary>The button's text (what a combo box's edit shows when the button is picked).</summary>
        internal string Text
        {
            get { return _label.Text; }
        }

        /// <summary>Whether the button can be picked in a list: it is shown and enabled.</summary>
        internal bool IsSelectable
        {
            get { return Visible && Enabled; }
        }

        internal void Update(System.Drawing.Image image, string text)
        {
            _image.Image = image;
            _image.Visible = image != null;
            _label.Text = text;
            Invalidate();
        }

        /// <summary>Lights or darkens the button in a drop-down list (the keyboard moved there), raising no hover events.</summary>
        internal void SetListHover(bool hot)
        {
            SetHotWithoutEvents(_button, hot);
            IsHot = hot;
        }

        internal override void RaiseClicked()
        {
            base.RaiseClicked();
            RibbonItem item = RibbonItem as RibbonItem;
            if (item != null)
                item.PerformClick();
        }

        /// <summary>The clickable part: a click is the button's click, its hot state the button's.</summary>
        private sealed class ClickPart : ButtonElement
        {
            private readonly XRibbonButton _owner;

            internal ClickPart(XRibbonButton owner)
            {
                _owner = owner;
            }

            public override void OnClick(EventArgs e)
            {
                base.OnClick(e);
                _owner.RaiseClick();
            }

            protected override void OnStateChanged(ElementFlags changed)
            {
                base.OnStateChanged(changed);
                if ((changed & ElementFlags.Hot) != 0 && _owner.IsHot != IsHot)
                {
                    _owner.IsHot = IsHot;
                    _owner.UpdateHotState();
                }
            }
        }
    }
}
