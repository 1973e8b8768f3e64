using System;
using System.ComponentModel;
using C1.Framework;

namespace C1.Win.Ribbon
{
    /// <summary>
    /// A button that stays pressed after a click until it is clicked again.
    /// </summary>
    public class RibbonToggleButton : RibbonButton
    {
        private bool _pressed;

        /// <summary>Occurs when <see cref="Pressed"/> changes.</summary>
        public event EventHandler PressedChanged;

        /// <summary>Gets or sets whether the button is pressed.</summary>
        [DefaultValue(false)]
        public bool Pressed
        {
            get { return _pressed; }
            set
            {
                if (_pressed == value)
                    return;
                _pressed = value;
                if (HasElement)
                    ((XRibbonToggleButton)XRibbonElement).InternalButton.Checked = value;
                PressedChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        internal override Element CreateElement()
        {
            return new XRibbonToggleButton(this);
        }

        internal override void UpdateElement()
        {
            XRibbonToggleButton e = (XRibbonToggleButton)XRibbonElement;
            e.Update(SmallImage, Text);
            e.InternalButton.Checked = _pressed;
        }
    }

    /// <summary>
    /// The element of a <see cref="RibbonToggleButton"/>: its clickable part (<see cref="InternalButton"/>) checks
    /// and unchecks the item.
    /// </summary>
    public class XRibbonToggleButton : XRibbonElement
    {
        private readonly ToggleButtonElement _button = new ToggleButtonElement();
        private readonly ImageElement _image = new ImageElement();
        private readonly LabelElement _label;

        internal XRibbonToggleButton(IRibbonItem item)
            : base(item)
        {
            _label = new LabelElement(this);
            _button.Children.Add(_image);
            _button.Children.Add(_label);
            Children.Add(_button);
        }

        /// <summary>The clickable part.</summary>
        internal ToggleButtonElement InternalButton
        {
            get { return _button; }
        }

        internal void Update(System.Drawing.Image image, string text)
        {
            _image.Image = image;
            _image.Visible = image != null;
            _label.Text = text;
            Invalidate();
        }

        /// <summary>The clickable part was checked or unchecked: the item follows it.</summary>
        internal void OnCheckedChanged()
        {
            RibbonToggleButton item = RibbonItem as RibbonToggleButton;
            if (item != null)
                item.Pressed = _button.Checked;
        }

        /// <summary>The clickable part was pressed or released: the button is drawn again.</summary>
        internal void OnPressedChanged()
        {
            Invalidate();
        }
    }
}
