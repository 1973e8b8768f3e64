using System;
using System.ComponentModel;
using C1.Framework;

namespace C1.Win.Ribbon
{
    /// <summary>
    /// A button that stays pressed after a click until it is clicked again (unless it can't be depressed). Pressing
    /// it releases the other buttons of its toggle group: the buttons of the same list with the same
    /// <see cref="ToggleGroupName"/>, or all buttons of the <see cref="RibbonToggleGroup"/> it stands in.
    /// </summary>
    public class RibbonToggleButton : RibbonButton
    {
        private bool _pressed;
        private string _toggleGroupName = string.Empty;
        private bool _canDepress = true;

        internal RibbonToggleButton(bool canDepress)
        {
            _canDepress = canDepress;
        }

        /// <summary>Creates a toggle button.</summary>
        public RibbonToggleButton()
        {
        }

        /// <summary>Gets or sets the name of the button's toggle group (not used inside a <see cref="RibbonToggleGroup"/>).</summary>
        [DefaultValue("")]
        public string ToggleGroupName
        {
            get { return _toggleGroupName; }
            set { _toggleGroupName = value ?? string.Empty; }
        }

        /// <summary>Gets or sets whether a click on the pressed button releases it.</summary>
        public bool CanDepress
        {
            get { return _canDepress; }
            set { _canDepress = value; }
        }

        /// <summary>True when the button stands in a <see cref="RibbonToggleGroup"/>, which is its toggle group.</summary>
        internal bool HostedInToggleGroup
        {
            get { return ((IRibbonItem)this).Owner is RibbonToggleGroup; }
        }

        /// <summary>True when the other button belongs to this button's toggle group.</summary>
        internal virtual bool InToggleGroupWith(RibbonToggleButton other)
        {
            return HostedInToggleGroup || (_toggleGroupName.Length > 0 && other._toggleGroupName == _toggleGroupName);
        }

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
                if (value)
                    ReleaseToggleGroup();
                PressedChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        private void ReleaseToggleGroup()
        {
            RibbonItem owner = ((IRibbonItem)this).Owner as RibbonItem;
            RibbonItemCollectionBase items = owner != null ? owner.GetItems(ItemListType.Items) : null;
            if (items == null)
                return;
            foreach (RibbonItem item in items)
            {
                RibbonToggleButton other = item as RibbonToggleButton;
                if (other != null && other != this && InToggleGroupWith(other))
                    other.Pressed = false;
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
            if (item != null && !_button.Checked && !item.CanDepress)
                _button.Checked = true;
            else if (item != null)
                item.Pressed = _button.Checked;
        }

        /// <summary>The clickable part was pressed or released: the button is drawn again.</summary>
        internal void OnPressedChanged()
        {
            Invalidate();
        }
    }
}
